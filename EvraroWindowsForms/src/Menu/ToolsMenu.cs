/*
 * Lays out the items of every registered group as a grid of 16-pixel icons, wraps rows inside the
 * padding, and sets its own height to fit. Hover tooltips and clicks hit-test against the Bounds
 * that MainPaint stores on each item, so items only respond after a paint. Mouse move keeps the
 * hovered item on exactly one group and shows a tooltip once for each new text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Evraro.Windows.Forms.Menu
{
    public class ToolsMenu : MenuList
    {
        protected ToolTip toolTip;
        private String tipText;

        public ToolsMenu()
        {
            toolTip = new ToolTip();
            toolTip.UseFading = true;
        }

        public override void AddGroup(ToolItemGroup group)
        {
            group.ToolStrip = this;
            // A group with a name that is already registered replaces the earlier group.
            this.Groups[group.Name] = group;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            Boolean over = false;
            foreach (ToolItemGroup group in Groups.Values)
            {
                if (!group.Visible) continue;
                // Once an earlier group holds the hovered item, every later group has its hover
                // cleared, so only one group holds MouseItem.
                if (over)
                {
                    group.MouseItem = null;
                    continue;
                }
                foreach (ToolItem item in group.Items.Values)
                {
                    if (!item.Visible) continue;
                    if (item.Bounds.Contains(e.Location))
                    {
                        group.MouseItem = item;

                        // Comparing text stops the tooltip from being shown again on every move
                        // inside the same item, so it stays where it first appeared.
                        if (tipText != item.Text)
                        {
                            tipText = item.Text;
                            toolTip.Show(tipText, this, e.X, e.Y + 20);
                        }

                        over = true;
                        break;
                    }
                }
                if (!over)
                    group.MouseItem = null;
            }
            // Over nothing the tooltip is hidden, and clearing the text lets the same tooltip show
            // again on the next hover.
            if (!over && tipText != null)
            {
                toolTip.Hide(this);
                tipText = null;
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            foreach (ToolItemGroup group in Groups.Values)
            {
                if (!group.Visible) continue;
                foreach (ToolItem item in group.Items.Values)
                {
                    if (!item.Visible) continue;
                    if (item.Bounds.Contains(e.Location))
                    {
                        OnToolItemClick(item);
                        return;
                    }
                }
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            toolTip.Hide(this);
            tipText = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) toolTip.Dispose();
            base.Dispose(disposing);
        }

        protected override void MainPaint(Graphics g)
        {
            int left, top;
            if (Groups.Count == 0)
            {
                // With no groups, the strip shrinks to its vertical padding alone.
                Height = Padding.Vertical;
                return;
            }

            left = Padding.Left;
            top = Padding.Top;

            foreach (ToolItemGroup group in Groups.Values)
            {
                foreach (ToolItem item in group.Items.Values)
                {
                    // Each icon steps 28 pixels (16 plus a 12 gap). With Padding.Left 4,
                    // Padding.Right 4 and Width 100, icons go at 4, 32 and 60; then left becomes
                    // 88, and 104 > 96 wraps to the next row.
                    item.Bounds = new RectangleF(left, top, 16, 16);
                    // Only the top-left 16x16 pixels of each image are drawn.
                    g.DrawImage(item.Image, item.Bounds, new Rectangle(0, 0, 16, 16), GraphicsUnit.Pixel);
                    left += 16 + 12;
                    if (left + 16 > Width - Padding.Right)
                    {
                        left = Padding.Left;
                        top += 16 + 12;
                    }
                }
            }
            // A wrap after the last icon leaves top on an empty row.
            if (left == Padding.Left && top > Padding.Top) top -= 16 + 12;
            // The height is the top of the last row plus one icon plus the bottom padding.
            Height = top + 16 + Padding.Bottom;
        }
    }
}
