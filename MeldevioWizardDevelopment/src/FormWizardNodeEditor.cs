using System;
using System.Windows.Forms;

namespace Meldevio.Wizard.Development {
    /// <summary>
    /// Modal editor of the wizard nodes: nodes are added, removed and renamed here, and the page
    /// chosen in the combo box is put in the selected node's Tag. The caller fills comboBox1 with
    /// the pages and treeView1 with the nodes before ShowDialog, and takes the nodes back after.
    /// </summary>
    public partial class FormWizardNodeEditor : Form {
        public FormWizardNodeEditor() {
            InitializeComponent();
        }

        private TreeNode NewNode() {
            return new TreeNode("Node" + treeView1.GetNodeCount(true));
        }

        private void buttonAdd_Click(object sender, EventArgs e) {
            TreeNode tn = NewNode();
            treeView1.Nodes.Add(tn);
            treeView1.SelectedNode = tn;
        }

        /// <summary>
        /// The new node goes under the selected node; with no node selected it goes at the top.
        /// </summary>
        private void buttonAddChild_Click(object sender, EventArgs e) {
            TreeNode parent = treeView1.SelectedNode;
            TreeNode tn = NewNode();
            if (parent == null)
                treeView1.Nodes.Add(tn);
            else {
                parent.Nodes.Add(tn);
                parent.Expand();
            }
            treeView1.SelectedNode = tn;
        }

        private void buttonRemove_Click(object sender, EventArgs e) {
            if (treeView1.SelectedNode != null)
                treeView1.SelectedNode.Remove();
        }

        /// <summary>
        /// Shows the selected node's text and page; a node without a page leaves the combo box empty.
        /// </summary>
        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e) {
            textBoxText.Text = e.Node.Text;
            if (e.Node.Tag == null)
                comboBox1.SelectedIndex = -1;
            else
                comboBox1.SelectedItem = e.Node.Tag;
        }

        private void textBoxText_TextChanged(object sender, EventArgs e) {
            if (treeView1.SelectedNode != null)
                treeView1.SelectedNode.Text = textBoxText.Text;
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e) {
            if (treeView1.SelectedNode != null)
                treeView1.SelectedNode.Tag = comboBox1.SelectedItem;
        }
    }
}
