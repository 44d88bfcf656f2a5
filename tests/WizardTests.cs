/*
 * Drives the wizard designers on a live design surface and checks what a maintainer sees in a
 * forms designer. The constructor builds a Form root holding a UCWizardContainer with two pages on
 * its tab control and the node tree Start → (Welcome, Finish → Done), then shows the surface view
 * in a real window so the controls get handles and paint. Each test reaches the tree's designer
 * through the designer host. They invoke its verbs or feed it a raw mouse message, then read back
 * the tree, the node tags and the painted pixels. Dispose closes the window and the surface.
 */
using System;
using System.ComponentModel.Design;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Meldevio.Wizard.Development;
using Xunit;

/// <summary>
/// Empty subclasses give the two pages distinct types, so the designer host can create each as its
/// own component.
/// </summary>
public class WizardPageWelcome : UCWizardBasePageClass { }
public class WizardPageFinish : UCWizardBasePageClass { }

/// <summary>
/// The wizard designers on a design surface, the way a forms designer hosts them: a form holding a
/// UCWizardContainer with two pages and the nodes Start (Welcome, Finish).
/// </summary>
public class WizardTests : IDisposable
{
    readonly DesignSurface surface = new DesignSurface(typeof(Form));
    readonly IDesignerHost host;
    readonly UCWizardContainer wizard;
    readonly UserControl pageWelcome, pageFinish;
    /// <summary>
    /// The surface view must sit in a shown window, or the tree gets no handle, node bounds and
    /// painting for the later tests.
    /// </summary>
    readonly Form window = new Form();

    public WizardTests()
    {
        host = (IDesignerHost)surface.GetService(typeof(IDesignerHost));
        wizard = (UCWizardContainer)host.CreateComponent(typeof(UCWizardContainer), "wizard");
        wizard.Dock = DockStyle.Fill;
        ((Form)host.RootComponent).Controls.Add(wizard);
        pageWelcome = AddPage(typeof(WizardPageWelcome), "pageWelcome");
        pageFinish = AddPage(typeof(WizardPageFinish), "pageFinish");
        // Finish gets a child (Done) so that expanding it can be checked; a node without children
        // would have nothing to expand.
        TreeNode start = wizard.WizardNodeCollection.Add("Start");
        start.Nodes.Add("Welcome");
        start.Nodes.Add("Finish").Nodes.Add("Done");

        Control view = (Control)surface.View;
        view.Dock = DockStyle.Fill;
        window.Size = new Size(700, 500);
        window.Controls.Add(view);
        window.Show();
        // Pumps the pending layout and paint messages so node bounds are valid before any test
        // reads them.
        Application.DoEvents();
    }

    UserControl AddPage(Type pageType, string name)
    {
        UserControl page = (UserControl)host.CreateComponent(pageType, name);
        TabPage tp = new TabPage(name);
        tp.Controls.Add(page);
        wizard.tabControl.TabPages.Add(tp);
        return page;
    }

    TreeView Tree => wizard.TreeObjectView;

    ComponentDesigner TreeDesigner => (ComponentDesigner)host.GetDesigner(Tree);

    void InvokeVerb(string text) => TreeDesigner.Verbs.Cast<DesignerVerb>().Single(v => v.Text == text).Invoke();

    public void Dispose()
    {
        window.Dispose();
        surface.Dispose();
    }

    [Fact]
    public void ExpandAllNodesVerbExpandsTheWholeTree()
    {
        InvokeVerb("Expand all Nodes");

        TreeNode start = Tree.Nodes[0];
        Assert.True(start.IsExpanded);
        Assert.True(start.Nodes[1].IsExpanded);
    }

    [Fact]
    public void EditWizardNodesVerbHandsTheNodesToTheEditorAndTakesThemBack()
    {
        TreeNode start = Tree.Nodes[0];
        // Starts at -1 so that the later check for 0 proves the idle handler really read the
        // count.
        int nodesLeftInTree = -1;
        TreeNode[] nodesInEditor = null;
        string[] pagesOffered = null;
        bool editorSeen = false;
        EventHandler onIdle = null;
        // The checks and the edit run from Application.Idle, which fires while the verb's Invoke
        // still has the editor open; the handler removes itself on the first visible editor, so
        // the edit is made only once.
        onIdle = delegate {
            FormWizardNodeEditor editor = Application.OpenForms.OfType<FormWizardNodeEditor>().FirstOrDefault();
            if (editor == null || !editor.Visible)
                return;
            Application.Idle -= onIdle;
            editorSeen = true;
            nodesLeftInTree = Tree.Nodes.Count;
            nodesInEditor = editor.treeView1.Nodes.Cast<TreeNode>().ToArray();
            pagesOffered = editor.comboBox1.Items.Cast<object>().Select(o => o.ToString()).ToArray();
            // An edit: a new node, and the Finish node given the page chosen in the combo box.
            editor.treeView1.Nodes.Add("Summary");
            editor.treeView1.SelectedNode = start.Nodes[1];
            editor.comboBox1.SelectedItem = pageFinish;
            editor.Close();
        };
        // The change is announced while the tree still holds the old nodes, as an undo takes them from there.
        string[] nodesWhenChanging = null;
        var changes = (IComponentChangeService)host.GetService(typeof(IComponentChangeService));
        ComponentChangingEventHandler changing = (sender, e) => nodesWhenChanging = Tree.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
        changes.ComponentChanging += changing;
        Application.Idle += onIdle;
        try { InvokeVerb("Edit Wizard Nodes..."); }
        finally { Application.Idle -= onIdle; changes.ComponentChanging -= changing; }

        Assert.True(editorSeen);
        // The tree still holds only Start when ComponentChanging fires, before the editor takes
        // the nodes.
        Assert.Equal(new[] { "Start" }, nodesWhenChanging);
        Assert.Equal(0, nodesLeftInTree);
        // The editor holds the very same Start node object, not a copy, and the tree is left empty
        // while the editor is open.
        Assert.Equal(new[] { start }, nodesInEditor);
        Assert.Equal(new[] { pageFinish.ToString(), pageWelcome.ToString() }, pagesOffered);
        Assert.Equal(new[] { "Start", "Summary" }, Tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
        // After the editor closes, the original node objects come back to the tree; it keeps its
        // expanded state too.
        Assert.Same(start, Tree.Nodes[0]);
        Assert.Same(pageFinish, start.Nodes[1].Tag);
        Assert.True(start.IsExpanded);
    }

    [Fact]
    public void AddUserControlMenuPutsThePageInTheNodeTagAndItsNameIsDrawnInRedBesideIt()
    {
        Tree.ExpandAll();
        Application.DoEvents();
        TreeNode welcome = Tree.Nodes[0].Nodes[0];
        Assert.Equal(0, RedPixelsRightOf(welcome));

        // A right click on the node's label, as the design surface passes it to the tree designer.
        Rectangle label = welcome.Bounds;
        int x = label.Left + label.Width / 2, y = label.Top + label.Height / 2;
        // 0x0204 is the Windows right-button-down message, and its lParam packs y in the high word
        // and x in the low word; for a label at Left 40, Width 60, Top 18, Height 16 this gives x
        // 70, y 26 and lParam (26 << 16) | 70.
        Message m = Message.Create(Tree.Handle, 0x0204, IntPtr.Zero, (IntPtr)((y << 16) | x));
        Tree.WindowTarget.OnMessage(ref m);

        // The menu is read from the designer's non-public contextMenuStrip field, as there is no
        // public way to reach it.
        ContextMenuStrip menu = (ContextMenuStrip)TreeDesigner.GetType()
            .GetField("contextMenuStrip", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(TreeDesigner);
        Assert.Same(welcome, Tree.SelectedNode);
        ToolStripMenuItem add = (ToolStripMenuItem)menu.Items[0];
        Assert.Equal("Add UserControl", add.Text);
        Assert.Equal(new[] { pageFinish.ToString(), pageWelcome.ToString() },
            add.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
        // Index 1 is pageWelcome, following the order asserted just above.
        add.DropDownItems[1].PerformClick();
        menu.Close();

        Assert.Same(pageWelcome, welcome.Tag);
        Application.DoEvents();
        Assert.True(RedPixelsRightOf(welcome) > 20);
    }

    /// <summary>
    /// Renders the whole tree to a bitmap and counts strongly red pixels (R above 180, G and B
    /// below 90). It scans only the rows of the node's bounds and only from its right edge to the
    /// bitmap's edge, so the node's own label is not counted.
    /// </summary>
    int RedPixelsRightOf(TreeNode node)
    {
        using (Bitmap bmp = new Bitmap(Tree.Width, Tree.Height))
        {
            Tree.DrawToBitmap(bmp, new Rectangle(0, 0, bmp.Width, bmp.Height));
            int red = 0;
            for (int x = node.Bounds.Right; x < bmp.Width; x++)
                for (int y = node.Bounds.Top; y < node.Bounds.Bottom; y++)
                {
                    Color c = bmp.GetPixel(x, y);
                    if (c.R > 180 && c.G < 90 && c.B < 90)
                        red++;
                }
            return red;
        }
    }
}
