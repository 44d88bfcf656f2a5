/*
 * Declares two delegate types, one for a page with BeforeNodeEventArgs and one for a TreeNode.
 */
using System.Windows.Forms;

namespace Meldevio.Wizard.Development {
    public delegate void BeforeNode(UCWizardBasePageClass sender, BeforeNodeEventArgs e);
    public delegate void NodeSelected(TreeNode node);

}
