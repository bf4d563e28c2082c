/*
 * Paints a scrolled list of news and economic-data items, choosing the layout of each item by
 * Info.Alias. An Alias of 0 means a ZxInfo drawn as a time and a wrapped title. Any other value
 * means a CjInfo, drawn by CjInfoDraw as a block with time, title, banner, before, forecast and
 * actual values, a nature icon and effect tags. MainPaint lays out every item on every paint,
 * shifted by yOrigin, storing each Bounds and summing the row heights; it draws only rows that
 * reach into the control and returns the total height through fullSize. CjInfoDraw changes the
 * shared strFormat's Alignment and FormatFlags while drawing and sets them back to Near and
 * LineLimit before returning.
 */
using Evraro.Entity;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Evraro.Windows.Forms
{
    public class MsgListView : ListViewBase
    {
        public MsgListView()
        {
            // Starting width of the time column; MainPaint replaces it with a measured width on
            // every paint. Height stays 0, so the TimeSize.Height terms in the row heights add
            // nothing.
            TimeSize = new System.Drawing.Size(56,0);
        }
        protected override void MainPaint(Graphics g, float xOrigin, float yOrigin, ref SizeF fullSize)
        {
            // With no NatureImages or no items, nothing is drawn, and fullSize keeps the value it
            // came in with.
            if (NatureImages == null) return;
            if (Items.Count == 0) return;
            // Measures the format pattern text itself, not a real time, to get the width of the
            // time column.
            TimeSize = new Size((int)g.MeasureString("HH:mm", this.Font).Width, 0);
            float top = Padding.Top - yOrigin;
            float fw = 0;
            // Height of one CJK character with typographic spacing, passed on to ZxInfoDraw.
            float ch = g.MeasureString("测", Font, int.MaxValue, StringFormat.GenericTypographic).Height;
            using (Brush timeBrush=new SolidBrush(this.TimeColor))
            using (Brush brush=new SolidBrush(this.ForeColor))
            using (Pen penSplit = new Pen(Color.FromArgb(235, 235, 235)))
            {
                penSplit.Alignment = PenAlignment.Center;
                penSplit.DashStyle = DashStyle.Dot;
                InfoListViewItem item;
                for (int i = 0; i < Items.Count; i++)
                {
                    item = Items[i];
                    Font font = this.Font;
                    // An expanded Alias 0 item is measured in bold so its wrapped height fits the
                    // heavier text. A bold font made here is disposed right after measuring.
                    if (item.Info.Alias == 0)
                    {
                        if ((item as InfoListViewItem).IsExpand)
                        {
                            font = new Font(this.Font.Name, this.Font.SizeInPoints, FontStyle.Bold, this.Font.Unit);
                        }
                    }
                    // Alias 0 titles wrap at the scroll panel width minus the time column, while
                    // CjInfo text is measured on one line.
                    SetTextSize(item, g, font, scrollPanel.Bounds.Width - TimeSize.Width);
                    if (font != this.Font) font.Dispose();
                    float fh = 0;
                    // Only an Alias of exactly 1 gets four text lines, one per band in CjInfoDraw.
                    // Example: a CjInfo text height of 17 (16 measured plus 1) gives 68 + 0 + 10 =
                    // 78, and an Alias 0 title two lines high at 36 gives 46. Expansion then adds
                    // ShareHeight.
                    if (item.Info.Alias == 1)
                    {
                        fh = item.TextSize.Height * 4 + TimeSize.Height + 10f;  
                    }
                    else
                    {
                        fh = item.TextSize.Height + TimeSize.Height + 10f;  
                    }

                    if (item.IsExpand)
                    {
                        fh += ShareHeight;
                    }
                    item.Bounds = new RectangleF(Padding.Left, top, Width - Padding.Horizontal, fh);
                    top += fh;
                    // fw sums the heights of all rows, drawn or not, and becomes the content
                    // height reported in fullSize. Rows lying wholly above or below the control
                    // are skipped after this point, so their layout is still counted.
                    fw += fh;
                    //非可视区，跳出
                    if (item.Bounds.Bottom < 1 || item.Bounds.Top > Height) continue;

                    // Expanded rows are always highlighted. The row under MousePoint is
                    // highlighted too, and it becomes moveItem.
                    bool canDraw = item.IsExpand;
                    //鼠标指向
                    if (item.Bounds.Contains(MousePoint))
                    {
                        moveItem = item;
                        canDraw = true;
                    }
                    if (canDraw)
                    {
                        using (Brush bsh = new SolidBrush(SelectBackColor))
                        {
                            // The fill starts 1 pixel below the row top and is 1 pixel shorter, so
                            // the dotted line at the previous row's bottom stays visible.
                            g.FillRectangle(bsh, 0, item.Bounds.Top + 1, this.Width, item.Bounds.Height - 1);
                        }
                    }
                    //draw info
                    if (item.Info.Alias == 0)
                    {
                        //快讯
                        ZxInfoDraw(g, timeBrush, brush, item, ch);
                    }
                    else
                    {
                        CjInfoDraw(g, timeBrush, brush, item);
                    }
                    //sapace line
                    g.DrawLine(penSplit, item.Bounds.Left, item.Bounds.Bottom, item.Bounds.Right, item.Bounds.Bottom);
                }
            }
            // Width is left at 0; only the height is reported.
            fullSize = new SizeF(0, fw);
        }

        /// <summary>
        /// Sets item.TextSize, which MainPaint uses for the row height. The cast follows Alias, so
        /// an Info whose type does not match its Alias makes the cast throw.
        /// </summary>
        internal void SetTextSize(InfoListViewItem item,Graphics g,Font font,int width)
        {
            if (item.Info.Alias == 0)
            {
                ZxInfo zx = (ZxInfo)item.Info;
                item.TextSize = g.MeasureString(zx.Title, font, width);
            }
            else
            {
                CjInfo cj = (CjInfo)item.Info;
                // State and Nfi are measured together, unwrapped, with 1 pixel added to the
                // height.
                SizeF ts = g.MeasureString(cj.State + cj.Nfi, font);
                item.TextSize = new SizeF(ts.Width, ts.Height + 1);
            }
        }

        #region 快讯
        /// <summary>
        /// Draws the time 6 pixels plus topFix below the row top, and the title to the right of the
        /// time column, in red when IsStress is set.
        /// </summary>
        private void ZxInfoDraw(Graphics g,Brush timeBrush,Brush brush, InfoListViewItem item, float contentFontHeight)
        {
            ZxInfo zx = (ZxInfo)item.Info;
            g.DrawString(zx.Time.ToString("HH:mm"), this.Font, timeBrush, item.Bounds.X,
                item.Bounds.Y + 6f+topFix);

            Brush rBrush = null;
            Brush c = brush;
            if(zx.IsStress)
            {
                // The red brush is created only for stressed items and is disposed once the title
                // is drawn.
                rBrush = new SolidBrush(Color.Red);
                c = rBrush;
            }
            g.DrawString(zx.Title, this.Font, c, new RectangleF(
                item.Bounds.X + TimeSize.Width, item.Bounds.Y + topFix, item.Bounds.Width - TimeSize.Width, item.Bounds.Height), strFormat);
            if(zx.IsStress)
            {
                rBrush.Dispose();
            }
        }
        #endregion

        #region 财经数据
        /// <summary>
        /// Splits the row, minus TimeSize.Height and any ShareHeight, into four bands of height h.
        /// Band 1 holds the time and title, band 2 the data line, and bands 3 and 4 the icon and
        /// effect tags, with the banner at the left across bands 2 and 3. Example: a 78 pixel
        /// unexpanded row gives h = 19, so the data line starts 19 pixels and the effects 38 pixels
        /// below the top.
        /// </summary>
        private void CjInfoDraw(Graphics g, Brush timeBrush, Brush brush, InfoListViewItem item )
        {
            int h = (int)((item.Bounds.Height - TimeSize.Height - (item.IsExpand ? ShareHeight : 0)) / 4);
            CjInfo ci = (CjInfo)item.Info;
            Color color = ForeColor;
            Font font = this.Font;
            // "高" draws the data line in red and bold, and "中" in red only. "低" and any other
            // Nature keep ForeColor and the control font.
            switch (ci.Nature)
            {
                case "高":
                    color = Color.Red;
                    font = new Font(this.Font.FontFamily, this.Font.SizeInPoints,FontStyle.Bold);
                    break;
                case "中":
                    color = Color.Red;
                    break;
                case "低":
                    break;
            }
            Brush bshBlue = new SolidBrush(color);
            //time 
            g.DrawString(ci.Time.ToString("HH:mm"), this.Font, timeBrush, new RectangleF(item.Bounds.X,
                 item.Bounds.Y + topFix, item.Bounds.Width, h), strFormat);

            // Turns off wrapping for the title and data lines on the shared strFormat; this is
            // reset at the end of the method.
            strFormat.FormatFlags = StringFormatFlags.NoWrap;
            //title 
            int px = (int)item.Bounds.X + TimeSize.Width;
            g.DrawString(ci.State + ci.Nfi, Font, brush, new RectangleF(px, item.Bounds.Y + topFix, item.Bounds.Width - TimeSize.Width, h), strFormat);
            int py = (int)item.Bounds.Top + h;
            
            //banner
            Image banner = this.BannerList.Images["other"];
            // The "other" image is the fallback, and a banner keyed by State replaces it. Nothing
            // is drawn when neither lookup gives an image.
            if (BannerList.Images.ContainsKey(ci.State))
            {
                banner = BannerList.Images[ci.State];
            }
            if (banner != null)
            {
                // The banner is placed at the row's X plus 4, and centred across the two middle
                // lines (the data line and the effect line).
                g.DrawImage(banner, new Rectangle((int)item.Bounds.X + 4,
                     (int)(py + (h*2-BannerList.ImageSize.Height)/2f), BannerList.ImageSize.Width, BannerList.ImageSize.Height), new Rectangle(0, 0,
                     BannerList.ImageSize.Width, BannerList.ImageSize.Height), GraphicsUnit.Pixel);
            }
            //data
            string data = "前值:"+ci.Before.PadRight(8,' ') +"预测:"+
                ci.Forecast.PadRight(8,' ') + "公布:"+ci.Reality;

            // Before and Forecast are padded to 8 characters so the labels after them start at
            // similar offsets; for example, a Before of "1.2" gets five trailing spaces. The line
            // uses the colour and font chosen from Nature.
            g.DrawString(data, font, bshBlue, 
                new RectangleF(px, py,
                  item.Bounds.Width, h), strFormat);

            py += h;
            //Icon
            Image icon = null;
            // The icon is optional. When present, it is centred in the space from py to the row
            // bottom, raised by 1 pixel, and px moves past it by its width plus 20 so the tags
            // start to its right.
            if (NatureImages.ContainsKey(ci.Nature))
            {
                icon = NatureImages[ci.Nature];
            }
            if (icon!=null)
            {
                int offY = (int)((item.Bounds.Bottom - py - icon.Height) / 2) - 1;
                g.DrawImage(icon, new RectangleF(px + 3, py + offY,
                         icon.Width, icon.Height), new Rectangle(0, 0,
                         icon.Width, icon.Height), GraphicsUnit.Pixel);
                px = px + icon.Width + 20;
            }

            // Effect tag text is centred in its box until Alignment is reset at the end.
            strFormat.Alignment = StringAlignment.Center;
            Brush bshBack = new SolidBrush(BackColor);
            // Every tag box is sized from the two-character label plus 6 pixels wide and 4 tall.
            // offY2 centres such a box between py and the row bottom, raised by 1 pixel.
            SizeF sf = g.MeasureString("利多", Font);
            int offY2 = (int)((item.Bounds.Bottom - py - (sf.Height + 4)) / 2) - 1;
            // A non-empty EffectMid shows only a "中性" tag, and EffectGood and EffectBad are then
            // not shown.
            if (!string.IsNullOrEmpty(ci.EffectMid))
            {
                WriteEffect("中性", ci.EffectMid, new Rectangle(px, py + offY2, (int)sf.Width + 6, (int)sf.Height + 4), bshBack, g);
            }
            else
            {
                int eCount = 0;
                string good = ci.EffectGood;
                string bad = ci.EffectBad;
                // Keeps only the tokens whose kind is switched on: "金银" by ShowBullionEffect, "石油"
                // or "原油" by ShowOilEffect, and any other token by ShowForexEffect. Kept tokens
                // are joined with a leading space that is removed afterwards. Example: "金银 原油 X"
                // with ShowOilEffect false becomes " 金银 X" and then "金银 X".
                if (!string.IsNullOrEmpty(good))//show type
                {
                    //剔除不显示类型
                    string[] gArr = good.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    good = "";
                    foreach (var g1 in gArr)
                    {
                        switch(g1)
                        {
                            case "金银":
                                if (this.ShowBullionEffect) good += " "+g1;
                                break;
                            case "石油":
                            case "原油":
                                if (this.ShowOilEffect) good += " "+g1;
                                break;
                            default:
                                if (this.ShowForexEffect) good += " "+g1;
                                break;
                        }
                    }
                     if (good.Length > 0) good = good.Remove(0, 1);
                }
                // Applies the same filtering as the good list.
                if (!string.IsNullOrEmpty(bad)) //show type
                {
                    string[] gArr = bad.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

                    bad = "";
                    foreach (var g1 in gArr)
                    {
                        switch (g1)
                        {
                            case "金银":
                                if (this.ShowBullionEffect) bad += " " + g1;
                                break;
                            case "石油":
                            case "原油":
                                if (this.ShowOilEffect) bad += " " + g1;
                                break;
                            default:
                                if (this.ShowForexEffect) bad += " " + g1;
                                break;
                        }
                        
                    }
                    if (bad.Length > 0) bad = bad.Remove(0, 1);
                }
                // eCount counts the lists that still have tokens after filtering. With both lists,
                // the good tag goes 2 pixels above py and the bad tag one band lower. With one
                // list, its tag is centred by offY2.
                if (!string.IsNullOrEmpty(good)) eCount++;
                if (!string.IsNullOrEmpty(bad)) eCount++;
                if (!string.IsNullOrEmpty(good))
                {
                    WriteEffect("利多", good, new Rectangle(px, eCount > 1 ? py - 2 : py + offY2,
                        (int)sf.Width + 6, (int)sf.Height + 4), bshBack, g);
                }
                if (!string.IsNullOrEmpty(bad))
                {
                    WriteEffect("利空", bad, new Rectangle(px, eCount > 1 ? py + h : py + offY2,
                        (int)sf.Width + 6, (int)sf.Height + 4), bshBack, g);
                }
                //绘制默认金银
                if (eCount == 0)
                {
                    // Reached when no tag was drawn from the lists, including when filtering
                    // removed every token.
                    if (!string.IsNullOrEmpty(ci.Effect))
                    {
                        // The first two characters pick the branch; a one-character Effect goes
                        // to the default.
                        string sub = ci.Effect.Substring(0, Math.Min(2, ci.Effect.Length));
                        // "利多" and "利空" draw that tag with "金银". Any other Effect text is drawn
                        // whole in an orange box sized to the text.
                        switch (sub)
                        {
                            case "利多":
                                WriteEffect("利多", "金银", new Rectangle(px, py + offY2,
                        (int)sf.Width + 6, (int)sf.Height + 4), bshBack, g);
                                break;
                            case "利空":
                                WriteEffect("利空", "金银", new Rectangle(px, py + offY2,
                         (int)sf.Width + 6, (int)sf.Height + 4), bshBack, g);
                                break;
                            default:
                                sf = g.MeasureString(ci.Effect, Font);
                                Rectangle rect = new Rectangle(px, py + offY2, (int)sf.Width + 6, (int)sf.Height + 4);
                                using (var penOri = new Pen(Color.FromArgb(242, 145, 73)))
                                {
                                    g.DrawRectangle(penOri, rect);
                                }
                                using (var bshOri = new SolidBrush(Color.FromArgb(242, 145, 73)))
                                {
                                    // Only the text rectangle is moved down by topFix; the border
                                    // was already drawn at the unshifted position.
                                    rect.Offset(0, topFix);
                                    g.DrawString(ci.Effect, Font, bshOri, rect, strFormat);
                                }    
                                break;
                        }
                    }
                }
            }
            // Releases the brushes and any bold font made for "高", then restores strFormat for the
            // next draw.
            bshBack.Dispose();
            bshBlue.Dispose();
            if (font != this.Font) font.Dispose();
            strFormat.Alignment = StringAlignment.Near;
            strFormat.FormatFlags = StringFormatFlags.LineLimit;
        }
        #endregion
    }
}
