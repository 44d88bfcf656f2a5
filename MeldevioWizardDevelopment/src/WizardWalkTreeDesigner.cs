/*
 * Gives WizardWalkTree design-time behaviour by intercepting raw mouse messages on the design
 * surface. A left click on a plus/minus glyph toggles that node, and a left click on a label
 * selects the node. A right click on a label rebuilds and shows a context menu that lists the user
 * controls found on the TabControl in the neighbouring split-container panel. Choosing an entry
 * stores that control in the selected node's Tag, and the remove entry clears the Tag; both then
 * raise change notifications through the TopNode property. Initialize must run before any
 * right-click, since it creates the menu items that WndProc fills.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Collections.Generic;

namespace Meldevio.Wizard.Development {






    internal class WizardWalkTreeDesigner : ControlDesigner {
        /// <summary>
        /// Created once per designer and filled in Initialize. Its visibility also decides
        /// GetHitTest.
        /// </summary>
        private ContextMenuStrip contextMenuStrip = new ContextMenuStrip();


 

        private ToolStripMenuItem tmiAddUserControl;
        private ToolStripMenuItem tmiRemoveUserControl;
        public override void Initialize(IComponent component) {
            base.Initialize(component);
            // This item gets no Click handler; its drop-down entries are rebuilt on each
            // right-click, and each entry carries its own handler.
            tmiAddUserControl = new ToolStripMenuItem();
            tmiAddUserControl.Text = "Add UserControl";

            tmiRemoveUserControl = new ToolStripMenuItem();
            tmiRemoveUserControl.Text = "Remove UserControl";
            tmiRemoveUserControl.Click += new EventHandler(tmiRemoveUserControl_Click);

            contextMenuStrip.Items.AddRange(new ToolStripItem[] {
                tmiAddUserControl, 
                tmiRemoveUserControl,
            });
        }






        protected override void WndProc(ref Message m) {
            const int WM_LBUTTONDOWN = 0x0201;
            const int WM_RBUTTONDOWN = 0x0204;
            switch (m.Msg) {
                case WM_LBUTTONDOWN:
                    WizardWalkTree tree1 = (WizardWalkTree)this.Component;
                    // The low word of LParam is x and the high word is y; for example, 0x00320064
                    // gives x = 100 and y = 50. The 0x7fff mask keeps the sign bit out of y.
                    int x = (int)m.LParam & 0xffff;
                    int y = ((int)m.LParam & 0x7fff0000) >> 16;
                    TreeViewHitTestInfo ht = tree1.HitTest(x, y);
                    if (ht.Node != null) {
                        if (ht.Location == TreeViewHitTestLocations.PlusMinus) {
                            if (ht.Node.IsExpanded)
                                ht.Node.Collapse();
                            else
                                ht.Node.Expand();
                        }
                        else if (ht.Location == TreeViewHitTestLocations.Label) {
                            tree1.SelectedNode = ht.Node;
                            tree1.DesignerSelectNode(ht.Node);
                    }
                        // Repainting lets OnPaintAdornments redraw the highlight for the new
                        // selection or expansion state.
                        tree1.Invalidate();
                    }    
                    break;
                case WM_RBUTTONDOWN:
                    WizardWalkTree tree = (WizardWalkTree)this.Component;
                    int xx = (int)m.LParam & 0xffff;
                    int yy = ((int)m.LParam & 0x7fff0000) >> 16;
                    TreeViewHitTestInfo htt = tree.HitTest(xx, yy);
                    if (htt.Node != null) {
                        if (htt.Location == TreeViewHitTestLocations.Label) {
                            // The menu is rebuilt before each showing, so it reflects the tab
                            // pages as they are now.
                            GetUserControls(tmiAddUserControl);

                            tree.SelectedNode = htt.Node;
                            tree.DesignerSelectNode(htt.Node);

                            // The menu opens at the bottom-right corner of the node's label,
                            // converted from tree client coordinates to screen coordinates.
                            Point pt = tree.PointToScreen(new Point(htt.Node.Bounds.Right, htt.Node.Bounds.Bottom));

                            contextMenuStrip.Show(pt);
                        }
                        tree.Invalidate();
                    }
                    break;
            }
            // The base handler runs after the custom handling for every message, including the two
            // clicks handled above.
            base.WndProc(ref m);
        }






        /// <summary>
        /// The selected node is painted as white text on navy over its bounds, using the tree's
        /// font, so the selection is visible on the design surface.
        /// </summary>
        protected override void OnPaintAdornments(PaintEventArgs pe) {
            TreeView tree = this.Component as TreeView;
            if (tree.SelectedNode != null) {
                pe.Graphics.FillRectangle(Brushes.Navy, tree.SelectedNode.Bounds);
                pe.Graphics.DrawString(tree.SelectedNode.Text, tree.Font, Brushes.White, tree.SelectedNode.Bounds.Location);
            }
        }

        /// <summary>
        /// Returns true only while the context menu is open, so clicks reach the control then;
        /// otherwise the designer keeps them.
        /// </summary>
        protected override bool GetHitTest(Point point) {
            return contextMenuStrip.Visible;
        }


        /// <summary>
        /// A new collection is built on every read, with two verbs that open the node editor and
        /// expand all nodes.
        /// </summary>
        public override DesignerVerbCollection Verbs {
            get {
                DesignerVerbCollection verbs = new DesignerVerbCollection();
                DesignerVerb editNodesVerb = new DesignerVerb("Edit Wizard Nodes...", new EventHandler(EditTagObjClicked));
                DesignerVerb expandNodesVerb = new DesignerVerb("Expand all Nodes", new EventHandler(expandNodesClicked));
                verbs.Add(editNodesVerb);
                verbs.Add(expandNodesVerb);
                return verbs;
            }
        }







        /// <summary>
        /// Used by List.Sort to order menu entries by their culture-sensitive ToString text.
        /// </summary>
        private static int CompareUserControlNames(UserControl x, UserControl y) {
            return String.Compare(x.ToString(), y.ToString());
        }


        /// <summary>
        /// Assumes the tree's grandparent is a SplitContainer whose Panel2 holds a TabControl as
        /// its first control; otherwise a null reference is dereferenced. Only direct UserControl
        /// children of each page are added, and Sorted orders them by display text.
        /// </summary>
        private void GetUserControls(ComboBox cb) {
            TreeView tree = this.Component as TreeView;
            SplitContainer sc = tree.Parent.Parent as SplitContainer;
            TabControl tc = sc.Panel2.Controls[0] as TabControl;
            foreach (TabPage tp in tc.TabPages) {
                for (int i = 0; i < tp.Controls.Count; i++) {
                    if (tp.Controls[i] is UserControl) {
                        cb.Items.Add(tp.Controls[i]);
                    }

                }
            }
            cb.Sorted = true;
        }

        private void GetUserControls(ToolStripMenuItem tmi) {

            // Clearing first keeps repeated right-clicks from piling up duplicate entries.
            tmi.DropDown.Items.Clear();

            TreeView tree = this.Component as TreeView;
            SplitContainer sc = tree.Parent.Parent as SplitContainer;
            TabControl tc = sc.Panel2.Controls[0] as TabControl;
            List<UserControl> userControls = new List<UserControl>();
            foreach (TabPage tp in tc.TabPages) {
                for (int i = 0; i < tp.Controls.Count; i++) {
                    if (tp.Controls[i] is UserControl) {
                        userControls.Add((UserControl)tp.Controls[i]);
                    }

                }
            }
            userControls.Sort(CompareUserControlNames);
            foreach (UserControl uc in userControls) {
                // The entry shows the control's ToString text, and its Tag holds the instance that
                // UserControltsi_Click copies into the node.
                ToolStripItem tsi = tmi.DropDown.Items.Add(uc.ToString());
                tsi.Tag = uc;
                tsi.Click += new EventHandler(UserControltsi_Click);
            }

        }



        private void tmiRemoveUserControl_Click(object sender, EventArgs e) {
            WizardWalkTree walkTree = (WizardWalkTree)this.Component;
            if (walkTree.SelectedNode != null) {
                  walkTree.SelectedNode.Tag = null;
                  // The change is reported through TopNode, and setting TopNode to the selected
                  // node scrolls it to the top of the view. The Changing and Changed calls let the
                  // designer's change service record the edit.
                  PropertyDescriptor propDescr = TypeDescriptor.GetProperties(typeof(TreeView))["TopNode"];
                  this.RaiseComponentChanging(propDescr);
                  propDescr.SetValue(Control, walkTree.SelectedNode);
                  this.RaiseComponentChanged(propDescr, null, walkTree.SelectedNode);
                  TypeDescriptor.Refresh(Control);
                  walkTree.Invalidate();
            }

        }

        private void UserControltsi_Click(object sender, EventArgs e) {
            WizardWalkTree walkTree = (WizardWalkTree)this.Component;
            if (walkTree.SelectedNode != null) {

                // The clicked entry's Tag, filled in GetUserControls, becomes the node's Tag.
                walkTree.SelectedNode.Tag = (sender as ToolStripItem).Tag;
 

                PropertyDescriptor propDescr = TypeDescriptor.GetProperties(typeof(TreeView))["TopNode"];
                this.RaiseComponentChanging(propDescr);
                propDescr.SetValue(Control, walkTree.SelectedNode);
                this.RaiseComponentChanged(propDescr, null, walkTree.SelectedNode);
                TypeDescriptor.Refresh(Control);
                walkTree.Invalidate();

            }

        }

        private void AddUserControlObjClicked(object sender, EventArgs e) {
        }

        private void RemoveUserControlClicked(object sender, EventArgs e) {
        }

        private void EditTagObjClicked(object sender, EventArgs e) {

            FormWizardNodeEditor fwne = new FormWizardNodeEditor();

            // The tree's own Nodes property supplies both the collection to edit and the
            // descriptor for the change notifications.
            PropertyDescriptor propDescr = TypeDescriptor.GetProperties(typeof(TreeView))["Nodes"];
            if (propDescr != null) {
                TreeNodeCollection tnc = (TreeNodeCollection)propDescr.GetValue(Component);
                GetUserControls(fwne.comboBox1);
                // Announced before the nodes leave the collection, so an undo keeps the old nodes.
                this.RaiseComponentChanging(propDescr);

                // Nodes must leave this tree before joining the editor's tree. For example, with 4
                // root nodes the array holds 4, the tree is emptied, and the editor shows all 4.
                TreeNode[] tn = new TreeNode[tnc.Count];
                tnc.CopyTo(tn, 0);
                tnc.Clear();
                fwne.treeView1.Nodes.AddRange(tn);
                fwne.ShowDialog();
                // Whatever the editor's tree holds when the dialog closes is copied back, however
                // the dialog was closed; if one root node was deleted, editedNodes holds 3.
                TreeNode[] editedNodes = new TreeNode[fwne.treeView1.Nodes.Count];
                fwne.treeView1.Nodes.CopyTo(editedNodes, 0);
                fwne.treeView1.Nodes.Clear();
                fwne.Dispose();
                tnc.AddRange(editedNodes);


                propDescr.SetValue(Control, tnc);
                this.RaiseComponentChanged(propDescr, null, tnc);
                TypeDescriptor.Refresh(Control);
                ((WizardWalkTree)this.Component).ExpandAll();
            }
        }

        private void expandNodesClicked(object sender, EventArgs e) {

            // Expands every level of the tree, not just the root nodes.
            TreeView tree = this.Component as TreeView;
            tree.ExpandAll();

        }
    }



}
