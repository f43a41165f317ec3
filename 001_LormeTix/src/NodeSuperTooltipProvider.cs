using System;
using System.Drawing;
using DevComponents.AdvTree;
using DevComponents.DotNetBar;

namespace LormeTix
{
    /// <summary>
    /// Lets a node of a tree show a super tooltip: the tooltip that SetSuperTooltip gives this
    /// provider is shown under the node by Show.
    /// </summary>
    public class NodeSuperTooltipProvider : ISuperTooltipInfoProvider
    {
        private readonly Node mNode;

        public NodeSuperTooltipProvider(Node node)
        {
            mNode = node;
        }

        public Rectangle ComponentRectangle
        {
            get { return mNode.TreeControl.RectangleToScreen(mNode.TreeControl.GetNodeBounds(mNode)); }
        }

        public event EventHandler DisplayTooltip;

        public event EventHandler HideTooltip;

        public void Show()
        {
            if (DisplayTooltip != null)
            {
                DisplayTooltip(this, EventArgs.Empty);
            }
        }
    }
}
