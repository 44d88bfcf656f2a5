using System.ComponentModel;
using System.Windows.Forms;

namespace Meldevio.Wizard.Development {
    /// <summary>
    /// Wizard container: the step tree in the left panel of the split container, the pages on the
    /// TabPages of the tab control in the right panel.
    /// </summary>
    [Designer(typeof(WizardContainerDesigner))]
    public partial class UCWizardContainer : UserControl {
        public UCWizardContainer() {
            InitializeComponent();
        }

        /// <summary>
        /// The nodes of the step tree. Setting another collection moves its nodes into the tree in
        /// place of the tree's own.
        /// </summary>
        public TreeNodeCollection WizardNodeCollection {
            get { return TreeObjectView.Nodes; }
            set {
                if (value == TreeObjectView.Nodes) { return; }
                TreeNode[] tn = new TreeNode[value.Count];
                value.CopyTo(tn, 0);
                value.Clear();
                TreeObjectView.Nodes.Clear();
                TreeObjectView.Nodes.AddRange(tn);
            }
        }
    }
}
