/*
 * Opens a window showing a Windows Forms design surface with a form root. On that form is a wizard
 * container holding two pages, one per tab, and a tree with a Start node and two children. Every
 * designed component is created through the designer host, so each one is sited and gets its
 * designer. A menu rebuilds its items from the tree view's designer verbs each time it opens.
 */
using System;
using System.ComponentModel.Design;
using System.Windows.Forms;
using Meldevio.Wizard.Development;

namespace WizardDesignerExample {
    /// <summary>
    /// These empty subclasses give the two pages distinct types for the host to create.
    /// </summary>
    public class PageWelcome : UCWizardBasePageClass { }
    public class PageFinish : UCWizardBasePageClass { }

    /// <summary>
    /// Puts a UCWizardContainer with two pages on a form inside a design surface. The menu
    /// "Wizard tree" lists the tree designer's verbs; a right click on a node opens its node menu.
    /// </summary>
    static class Program {
        [STAThread]
        static void Main() {
            DesignSurface surface = new DesignSurface(typeof(Form));
            IDesignerHost host = (IDesignerHost)surface.GetService(typeof(IDesignerHost));
            Form root = (Form)host.RootComponent;
            root.Size = new System.Drawing.Size(600, 400);

            // Creating the component through the host rather than with new sites it on the surface
            // and attaches its designer.
            UCWizardContainer wizard = (UCWizardContainer)host.CreateComponent(typeof(UCWizardContainer), "wizard");
            wizard.Dock = DockStyle.Fill;
            root.Controls.Add(wizard);
            AddPage(host, wizard, typeof(PageWelcome), "pageWelcome");
            AddPage(host, wizard, typeof(PageFinish), "pageFinish");

            // The tree nodes are added directly to the collection, not through the designer.
            TreeNode start = wizard.WizardNodeCollection.Add("Start");
            start.Nodes.Add("Welcome");
            start.Nodes.Add("Finish");

            Form main = new Form();
            main.Text = "Wizard designer example";
            main.Size = new System.Drawing.Size(660, 480);
            Control view = (Control)surface.View;
            view.Dock = DockStyle.Fill;
            main.Controls.Add(view);

            MenuStrip menu = new MenuStrip();
            ToolStripMenuItem verbs = new ToolStripMenuItem("Wizard tree");
            // This placeholder gives the drop-down an item, so it can open and raise
            // DropDownOpening.
            verbs.DropDownItems.Add("(verbs)");
            verbs.DropDownOpening += delegate {
                // The list is cleared and refilled on every opening, so it shows the verbs the
                // designer offers at that moment.
                verbs.DropDownItems.Clear();
                foreach (DesignerVerb dv in ((ComponentDesigner)host.GetDesigner(wizard.TreeObjectView)).Verbs) {
                    // Copying into a local gives each click handler its own verb, whatever foreach
                    // capture rules the compiler applies.
                    DesignerVerb verb = dv;
                    verbs.DropDownItems.Add(verb.Text, null, delegate { verb.Invoke(); });
                }
            };
            menu.Items.Add(verbs);
            main.Controls.Add(menu);
            main.MainMenuStrip = menu;

            Application.Run(main);
        }

        static void AddPage(IDesignerHost host, UCWizardContainer wizard, Type pageType, string name) {
            // Only the page is created through the host; the TabPage that holds it is a plain
            // control.
            UserControl page = (UserControl)host.CreateComponent(pageType, name);
            page.Dock = DockStyle.Fill;
            TabPage tp = new TabPage(name);
            tp.Controls.Add(page);
            wizard.tabControl.TabPages.Add(tp);
        }
    }
}
