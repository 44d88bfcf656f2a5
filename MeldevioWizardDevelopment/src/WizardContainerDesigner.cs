/*
 * Adds design-time support to UCWizardContainer. On initialization it registers the container's
 * tab control, split container and tree view as named child controls, so each can be selected and
 * edited on the design surface. A node-editing handler moves the nodes of the WizardNodeCollection
 * property into a modal FormWizardNodeEditor. It fills the editor's combo box with the user
 * controls found on the tab pages, then moves the edited nodes back inside one pair of change
 * notifications.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Meldevio.Wizard.Development {
    internal class WizardContainerDesigner : ControlDesigner {
        public TreeNodeCollection treeNodes;





        public override void Initialize(IComponent component) {
            base.Initialize(component);

            // The cast throws InvalidCastException if the designer is attached to anything other
            // than UCWizardContainer.
            UCWizardContainer container = (UCWizardContainer)component;
            // Each string is the name under which the child is registered for design-time editing.
            EnableDesignMode(container.tabControl, "tabControl");
            EnableDesignMode(container.splitContainer, "splitContainer");
            EnableDesignMode(container.TreeObjectView, "TreeObjectView");

        }


        private void EnableDesignModeToolStripItem(INestedContainer service, TabPage item, string itemName) {
            if (service == null) { return; }
            for (int i = 0; i < service.Components.Count; i++) {
                if (service.Components[i].Equals(item))
                    return;
            }
            service.Add(item, itemName);

        }



        /// <summary>
        /// Only the first TabControl among the control's direct children is scanned, because of the
        /// break. Only direct UserControl children of each page are listed, so controls nested
        /// deeper are skipped. Items are the control objects, so the combo box shows their ToString
        /// text.
        /// </summary>
        private void GetUserControls(ComboBox cb) {
            foreach (Control c in this.Control.Controls) {
                if (c is TabControl) {
                    foreach (TabPage tp in (c as TabControl).TabPages) {
                        for (int i = 0; i < tp.Controls.Count; i++) {
                            if (tp.Controls[i] is UserControl) {
                                cb.Items.Add(tp.Controls[i]);
                            }

                        }
                    }
                    break;
                }
            }

        }
        private void EditTagObjClicked(object sender, EventArgs e) {

            FormWizardNodeEditor fwne = new FormWizardNodeEditor();

            PropertyDescriptor propDescr = TypeDescriptor.GetProperties(typeof(UCWizardContainer))["WizardNodeCollection"];
            if (propDescr != null) {
                TreeNodeCollection tnc = (TreeNodeCollection)propDescr.GetValue(Component);
                GetUserControls(fwne.comboBox1);
                // Announced before the nodes leave the collection, so an undo keeps the old nodes.
                this.RaiseComponentChanging(propDescr);

                // A TreeNode can belong to only one tree at a time, so the nodes are copied out
                // and the collection cleared before they are added to the editor; adding them
                // while still attached would throw.
                TreeNode[] tn = new TreeNode[tnc.Count];
                tnc.CopyTo(tn, 0);
                tnc.Clear();
                fwne.treeView1.Nodes.AddRange(tn);
                fwne.ShowDialog();
                // The editor's tree is emptied before the form is disposed, which detaches the
                // edited nodes so they can be added back to the container's collection.
                TreeNode[] editedNodes = new TreeNode[fwne.treeView1.Nodes.Count];
                fwne.treeView1.Nodes.CopyTo(editedNodes, 0);
                fwne.treeView1.Nodes.Clear();
                fwne.Dispose();
                tnc.AddRange(editedNodes);


                // The same collection instance is written back, and the changed event reports it
                // as the new value.
                propDescr.SetValue(Control, tnc);
                this.RaiseComponentChanged(propDescr, null, tnc);
                TypeDescriptor.Refresh(Control);
            }
        }





    }


}
