/*
 * A TreeView that draws its own node labels: selected nodes are painted white on navy, and any
 * node with a Tag gets the Tag's text in small red type to the right of its label. Selection
 * requests from a designer are passed on through a custom event, but only in design mode.
 * BeforeNodeEventArgs carries a next page control and an Allow flag.
 */
namespace Meldevio.Wizard.Development
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;

    [Designer(typeof(WizardWalkTreeDesigner))]
    [DefaultEvent("")]
    class WizardWalkTree : TreeView
    {
        private NodeSelected designerNodeSelected;
        private Font tagFont = new Font("Helvetica", 8, FontStyle.Regular);

        /// <summary>
        /// Constructor.
        /// </summary>
        public WizardWalkTree()
        {
            // OwnerDrawText sends each label through DoDrawNode, which draws selected nodes itself
            // and hands all others back to default drawing.
            DrawMode = TreeViewDrawMode.OwnerDrawText;
            DrawNode += new DrawTreeNodeEventHandler(DoDrawNode);
            // Invalidate repaints the whole control, including Tag text drawn past each node's
            // bounds.
            AfterExpand += new TreeViewEventHandler(OnAfterExpand);
        }

        public event NodeSelected DesignerNodeSelected
        {
            add
            {
                designerNodeSelected += value;
            }
            remove
            {
                designerNodeSelected -= value;
            }
        }

        public void DesignerSelectNode(TreeNode node)
        {
            // Outside design mode, or with no subscriber, the call does nothing.
            if (designerNodeSelected != null && DesignMode)
            {
                designerNodeSelected(node);
            }
        }

        // Determine the node bounds including its Tag
        private Rectangle NodeBounds(TreeNode node)
        {
            Rectangle bounds = node.Bounds;

            if (node.Tag != null)
            {
                Graphics graphics = CreateGraphics();
                // The Tag's width plus a 6-pixel margin. For a tag 40 wide, tagWidth is 46: the
                // offset moves the rectangle 23 right, and inflating by 23 on each side puts the
                // left edge back where it was while the width grows by 46.
                int tagWidth = (int)graphics.MeasureString(node.Tag.ToString(), tagFont).Width + 6;
                bounds.Offset(tagWidth / 2, 0);
                bounds = Rectangle.Inflate(bounds, tagWidth / 2, 0);
                graphics.Dispose();
            }
            return bounds;
        }

        private void DoDrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            Font nodeFont;
            if ((e.State & TreeNodeStates.Selected) != 0)
            {
                e.Graphics.FillRectangle(Brushes.Navy, e.Node.Bounds);
                nodeFont = e.Node.NodeFont;
                if (nodeFont == null)
                    nodeFont = ((TreeView)sender).Font;
                e.Graphics.DrawString(e.Node.Text, nodeFont, Brushes.White, e.Node.Bounds.Location);
            }
            else
            {
                e.DrawDefault = true;
            }
            if (e.Node.Tag != null)
            {
                // Drawn whatever the selection state, starting 2 pixels past the label's right
                // edge, at the label's top.
                e.Graphics.DrawString(e.Node.Tag.ToString(), tagFont, Brushes.Red, e.Bounds.Right + 2, e.Bounds.Top);
            }
        }

        private void OnAfterExpand(object sender, TreeViewEventArgs e)
        {
            Invalidate();
        }
    }

    public class BeforeNodeEventArgs : EventArgs
    {
        public UCWizardBasePageClass NextUserControl;
        public bool Allow;
        public BeforeNodeEventArgs(UCWizardBasePageClass NextUserControl, bool Allow)
        {
            this.NextUserControl = NextUserControl;
            this.Allow = Allow;
        }
    }
}
