/*
 * Draws a vertical, owner-painted menu of named groups of items with separator lines between
 * groups, and turns hover and clicks into highlighting, radio selection or a ToolItemClick event.
 * AddGroup links each group back to this control and resizes Height to fit every row. MainPaint
 * lays out every item and stores its Bounds, and the mouse handlers hit-test against those Bounds,
 * so hit testing only finds items after a paint. Groups keep their own hover and selection state
 * and ask this control to repaint when it changes. Radio selection goes through the group's
 * SelectItem setter, which calls back into OnToolItemClick.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;

namespace Evraro.Windows.Forms
{
    public class MenuList : Control
    {
        /// <summary>
        /// Groups keyed by group Name; adding a group with an existing name replaces the earlier
        /// one. Layout, painting and index lookups all follow this dictionary's enumeration order.
        /// </summary>
        protected Dictionary<string, ToolItemGroup> Groups;
        /// <summary>
        /// Shared by every item's text: vertically centred and left aligned within the item's
        /// rectangle.
        /// </summary>
        protected StringFormat strFormat;

        #region Property
        /// <summary>
        /// Used both as the separator pen width and as the gap left between groups.
        /// </summary>
        public int LineSpacing { get; set; }
        public Color SeparatorColor { get; set; }
        public Color SelectBackColor { get; set; }
        public ImageList ImageList { get; set; }
        #endregion

        public MenuList()
        {
            this.SetStyle(ControlStyles.Selectable, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            // UserPaint with double buffering means MainPaint draws everything, and hover repaints
            // do not flicker.
            this.SetStyle(
                    ControlStyles.OptimizedDoubleBuffer |
                    ControlStyles.DoubleBuffer |
                    ControlStyles.UserPaint |
                    ControlStyles.EnableNotifyMessage, true);

            SeparatorColor = Color.Black;
            SelectBackColor = SystemColors.MenuHighlight;
            LineSpacing = 1;
            Groups = new Dictionary<string, ToolItemGroup>();
            strFormat = new StringFormat();
            strFormat.LineAlignment = StringAlignment.Center;
            strFormat.Alignment = StringAlignment.Near;
            this.Width = 60;
        }
        public virtual void AddGroup(ToolItemGroup group)
        {
            // The back link lets the group repaint this control and raise ToolItemClick when its
            // hover or selection changes.
            group.ToolStrip = this;
            Groups[group.Name] = group;
            // Row height is the larger of one text line and the image height, plus the group's
            // Spacing. Example: text height 15, no ImageList, LineSpacing 1, no padding, and
            // groups of 3 and 2 items with Spacing 4. Rows are 19 high, ph becomes 1+57=58 and
            // then 58+1+38=97, and Height is 96, which matches MainPaint's 57, plus one separator,
            // plus 38.
            int h = TextRenderer.MeasureText("B", this.Font).Height;
            if (ImageList != null)
            {
                h = Math.Max(h, ImageList.ImageSize.Height);
            }
            int ph = this.Padding.Vertical;
            foreach (ToolItemGroup tg in Groups.Values)
            {
                int ith = h+ tg.Spacing;
                ph = ph+ this.LineSpacing + tg.Items.Count * ith; 
            }
            // One LineSpacing was added per group, but only the gaps between groups are drawn, so
            // one is taken back. Height is set only here in this class, so items added to a group
            // later do not resize the control.
            this.Height = ph-this.LineSpacing;
        }
        /// <summary>
        /// Position follows the dictionary's enumeration order; a negative or too large index gives
        /// null.
        /// </summary>
        internal virtual ToolItemGroup GetGroup(int index)
        {
            if (index < 0) return null;
            int i = 0;
            foreach (ToolItemGroup tg in Groups.Values)
            {
                if (i == index) return tg;
                i++;
            }
            return null;
        }
        public virtual ToolItemGroup GetGroup(string group)
        {
            if (!Groups.ContainsKey(group)) return null;
            return Groups[group];
        }
        /// <summary>
        /// id is a position within the group, not a key.
        /// </summary>
        public virtual ToolItem GetItem(string group, int id)
        {
            if (!Groups.ContainsKey(group)) return null;
            return Groups[group].GetItem(id);
        }
        public virtual ToolItem GetItem(string group, string item)
        {
            if (!Groups.ContainsKey(group)) return null;
            return Groups[group].GetItem(item);
        }

        public virtual ToolItem GetSelectItem(string group)
        {
            if (!Groups.ContainsKey(group)) return null;
            return Groups[group].SelectItem;
        }
        /// <summary>
        /// group must be non-null, and it is not checked against this control's groups. The setter
        /// ignores items that are not in the group and raises ToolItemClick for a new selection.
        /// </summary>
        public virtual void SetSelectItem(ToolItemGroup group, ToolItem item)
        {
            group.SelectItem = item;
        }
        public virtual void SetSelectItem(string group, ToolItem item)
        {
            if (!Groups.ContainsKey(group)) return;
            Groups[group].SelectItem = item;
        }
        public virtual void SetSelectItem(string group, string item)
        {
            if (!Groups.ContainsKey(group)) return;
            ToolItemGroup tg = Groups[group];
            tg.SelectItem = tg.GetItem(item);
        }
        public virtual int GetSelectIndex(string group)
        {
            if (!Groups.ContainsKey(group)) return -1;
            return Groups[group].SelectIndex;
        }
        public virtual void SetSelectIndex(string group, int index)
        {
            if (!Groups.ContainsKey(group)) return;
            Groups[group].SelectIndex = index;
        }
        /// <summary>
        /// Removes the groups only; Height and the displayed content stay as they are until the
        /// next resize or repaint.
        /// </summary>
        public void ClearItem()
        {
            this.Groups.Clear();
        }
        #region event
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            //one move
            bool isFind = false;
            // At most one item across all visible groups is hovered: the first match sets its
            // group's MouseItem, and every later visible group is cleared. Hidden groups keep
            // their MouseItem. The setter repaints only on a change, so moving within one item
            // does not repaint.
            foreach (var g in Groups.Values)
            {
                if (!g.Visible) continue;
                if (isFind)
                {
                    g.MouseItem = null;
                    continue;
                }
                foreach (var item in g.Items.Values)
                {
                    if (!item.Visible) continue;
                    if (item.Bounds.Contains(e.Location))
                    {
                        g.MouseItem = item;
                        isFind = true;
                        break;
                    }
                }
                if (!isFind) g.MouseItem = null;
            }
        }
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            foreach (var g in Groups.Values)
            {
                if (!g.Visible) continue;
                foreach (ToolItem item in g.Items.Values)
                {
                    if (!item.Visible) continue;
                    if (item.Bounds.Contains(e.Location))
                    {
                        // Labels swallow the click. A RadioButton becomes the group's selection,
                        // which raises ToolItemClick only if it was not already selected. Any
                        // other type raises the event on every click.
                        if (item.Type == ToolItemType.Label) return;
                        if (item.Type == ToolItemType.RadioButton)
                        {
                            g.SelectItem = item;
                        }
                        else
                        {
                            this.OnToolItemClick(item);
                        }
                        return;
                    }
                }
            }
        }
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            // Clears hover in the visible groups so no highlight remains after the pointer leaves.
            foreach (var g in Groups.Values)
            {
                if (!g.Visible) continue;
                g.MouseItem = null;
                
            }
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // An exception thrown while painting is swallowed, so painting stops early and the
            // exception does not propagate.
            try
            {
                MainPaint(e.Graphics);
            }
            catch { }
        }
        /// <summary>
        /// Lays out and draws in one pass. Each item's Bounds is recomputed here, with top
        /// advancing by the row height and by LineSpacing after each separator. Layout covers every
        /// group and item, whatever their Visible flags.
        /// </summary>
        protected virtual void MainPaint(Graphics g)
        {
            int h = TextRenderer.MeasureText("B", Font).Height;
            if (ImageList != null)
            {
                h = Math.Max(h, ImageList.ImageSize.Height);
            }
            float top = this.Padding.Top ;

            using (Brush brush = new SolidBrush(this.ForeColor))
            using (Pen pen = new Pen(SeparatorColor,LineSpacing))
            {
                pen.Alignment = System.Drawing.Drawing2D.PenAlignment.Center;
                //draw 
                int i = 0;
                foreach (var g1 in Groups.Values)
                {
                    foreach (var item in g1.Items.Values)
                    {
                        int ih = h + g1.Spacing;
                        // Bounds stays inside the padding, while the highlight fill below spans
                        // the full control width.
                        item.Bounds = new RectangleF(this.Padding.Left, top,
                            Width - this.Padding.Horizontal, ih);

                        //draw list item color
                        if (item.Equals(g1.SelectItem) || item.Equals(g1.MouseItem))
                        {
                            using (Brush bsh = new SolidBrush(SelectBackColor))
                            {
                                g.FillRectangle(bsh, 0, top, this.Width, ih);
                            }
                        }
                        if (ImageList != null)
                        {
                            // The image sits 2 pixels in from the left, centred vertically and
                            // then moved 1 pixel lower. The text starts 6 pixels past the image
                            // width, and this offset applies even when the item's key has no
                            // image.
                            if (ImageList.Images.ContainsKey(item.ImageKey))
                                g.DrawImage(ImageList.Images[item.ImageKey], new Rectangle((int)item.Bounds.X + 2,
                                    (int)(item.Bounds.Top+(item.Bounds.Height-ImageList.ImageSize.Height)/2)+1, ImageList.ImageSize.Width,
                                    ImageList.ImageSize.Height), new Rectangle(0, 0,
                                   ImageList.ImageSize.Width, ImageList.ImageSize.Height), GraphicsUnit.Pixel);
                            g.DrawString(item.Text, Font, brush,
                            new RectangleF(item.Bounds.Left + 6 + ImageList.ImageSize.Width,
                            item.Bounds.Top, item.Bounds.Width, item.Bounds.Height),
                            strFormat);
                        }else
                        {
                            g.DrawString(item.Text, Font, brush, item.Bounds, strFormat);
                        }
                        top += ih;
                    }
                    i++;
                    // A separator follows every group except the last.
                    if (i < Groups.Count)
                    {
                        g.DrawLine(pen, this.Padding.Left, top, this.Width - this.Padding.Right, top);
                        top += LineSpacing;
                    }
                }
            }
        }
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Refresh repaints at once, so item Bounds match the new width before the next mouse
            // event.
            Refresh();
        }
        #endregion
        #region event
        /// <summary>
        /// ToolItem被点击时发生
        /// </summary>
        public event ToolItemClickEventHandler ToolItemClick;
        /// <summary>
        /// Internal so that ToolItemGroup's selection setter can raise the event. Repaints first so
        /// the new selection is drawn, then invokes the subscribers with the item.
        /// </summary>
        internal virtual void OnToolItemClick(ToolItem item)
        {
            Refresh();
            if (ToolItemClick == null) return;
            this.ToolItemClick(item);
        }

        #endregion
    }
}
