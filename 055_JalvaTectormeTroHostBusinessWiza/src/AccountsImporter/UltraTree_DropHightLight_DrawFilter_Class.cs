using System.Drawing;
using Infragistics.Win;
using Infragistics.Win.UltraWinTree;

namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.AccountsImporter
{
    /// <summary>
    /// Draw filter of the cost centers tree: marks the node a dragged cost center would be dropped
    /// on (a filled highlight) or next to (a line above or below it).
    /// </summary>
    public class UltraTree_DropHightLight_DrawFilter_Class : IUIElementDrawFilter
    {
        /// <summary>
        /// Node under the drag, or null when nothing is being dropped.
        /// </summary>
        public UltraTreeNode DropHightLightNode { get; set; }

        /// <summary>
        /// Where the dragged node would land relative to <see cref="DropHightLightNode"/>.
        /// </summary>
        public DropLinePositionEnum DropLinePosition { get; set; }

        public DrawPhase GetPhasesToFilter(ref UIElementDrawParams drawParams)
        {
            if (DropHightLightNode == null || drawParams.Element == null)
                return DrawPhase.None;

            return drawParams.Element.GetContext(typeof(UltraTreeNode)) == DropHightLightNode
                ? DrawPhase.AfterDrawElement
                : DrawPhase.None;
        }

        public bool DrawElement(DrawPhase drawPhase, ref UIElementDrawParams drawParams)
        {
            Rectangle area = drawParams.ElementArea;
            switch (DropLinePosition)
            {
                case DropLinePositionEnum.OnNode:
                    using (Brush brush = new SolidBrush(Color.FromArgb(80, SystemColors.Highlight)))
                        drawParams.Graphics.FillRectangle(brush, area);
                    break;
                case DropLinePositionEnum.AboveNode:
                    drawParams.Graphics.DrawLine(SystemPens.Highlight, area.Left, area.Top, area.Right, area.Top);
                    break;
                case DropLinePositionEnum.BelowNode:
                    drawParams.Graphics.DrawLine(SystemPens.Highlight, area.Left, area.Bottom - 1, area.Right, area.Bottom - 1);
                    break;
            }
            return false;
        }
    }
}
