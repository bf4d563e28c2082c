/*
 * Paints a vertically scrolling calendar as up to four stacked tables, whose rows come from the
 * owning CalendarView under the keys "EconomicCalendars", "ImportThings", "HolidayNotices" and
 * "NationalDebts". MainPaint walks the tables top to bottom and keeps two running positions. One
 * is the scrolled y used for drawing. The other is the unscrolled totalY, which it hands back as
 * the content height through fullSize. Economic rows get an effect column: its tags are filtered
 * by the ShowForexEffect, ShowBullionEffect and ShowOilEffect switches and drawn by WriteEffect.
 * Mouse moves record a hover point and request a repaint, and MainPaint then fills whichever row
 * contains that point.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using Evraro.Entity;

namespace Evraro.Windows.Forms
{
    /// <summary>
    /// Draws through the MainPaint override and tracks the mouse through ThisMouseMove, both hooks
    /// of ScrollBarControlBase. It keeps no item data of its own: every paint asks calendarView for
    /// the lists again, and column widths are recomputed from the current Width each time.
    /// </summary>
    internal class CalendarData : ScrollBarControlBase
    {
        #region ------------------>Private variable

        /// <summary>
        /// Source of the item lists, the NatureImages map, and the TitleFont and ColumnFont used
        /// for section titles and header cells. It is set once by the constructor and never
        /// replaced.
        /// </summary>
        private CalendarView calendarView;

        /// <summary>
        /// One StringFormat shared by every rectangle-bound text draw in MainPaint and WriteEffect.
        /// Its LineAlignment stays Center from the constructor, while Alignment is overwritten
        /// before each column from that column's TxtAlign. A TxtAlign other than 0, 1 or 2
        /// therefore inherits whatever alignment the previous draw left behind.
        /// </summary>
        private StringFormat strFormat;

        /// <summary>
        /// Last mouse position in client coordinates. Each row rectangle is already shifted by the
        /// scroll offset, so the hover test compares the two directly with no conversion.
        /// OnMouseLeave parks this point at (-1, -1).
        /// </summary>
        private Point MousePoint;

        /// <summary>
        /// Pixels by which header and cell text rectangles are pushed down. The rectangle keeps its
        /// full height, so text sits 3 px lower without changing the row height or where the
        /// separator lines fall.
        /// </summary>
        int topFix = 3;

        #endregion

        #region

        /// <summary>
        /// Together with ShowBullionEffect and ShowOilEffect, decides which words of EffectGood and
        /// EffectBad survive the filter in the Effect column. This switch covers every word that is
        /// neither the bullion word nor one of the two oil words.
        /// </summary>
        public bool ShowForexEffect { get; set; }

        /// <summary>
        /// Keeps the word "金银" when the effect lists of economic rows are filtered.
        /// </summary>
        public bool ShowBullionEffect { get; set; }

        /// <summary>
        /// Keeps both "石油" and "原油" when the effect lists are filtered, because the two words share
        /// one switch case.
        /// </summary>
        public bool ShowOilEffect { get; set; }

        /// <summary>
        /// Font for every effect tag and for the minimum economic row height. It has no default
        /// here and is measured for every economic row, so it must be set before the first paint
        /// that has economic items.
        /// </summary>
        public Font EffectFont { get; set; }
        
        /// <summary>
        /// 时间，国家列表宽度
        /// </summary>
        public int TimeWidth { get; set; }

        #endregion

        #region ------------------->Construction
        /// <summary>
        /// Only sets defaults here; items, fonts and images are read from view at paint time, so
        /// the view may fill them after construction.
        /// </summary>
        public CalendarData(CalendarView view)
        {
            TimeWidth = 60;
            calendarView = view;

            // Starts centered on both axes. Later code only ever changes Alignment, so text stays
            // vertically centered in every rectangle it is drawn into.
            strFormat = new StringFormat();
            strFormat.LineAlignment = StringAlignment.Center;
            strFormat.Alignment = StringAlignment.Center;

            Padding = new Padding(0, 0, 0, 0);
        }

        /// <summary>
        /// Scrolls back to the top before calling Init, so reloaded content starts at its first row
        /// rather than at the old scroll offset.
        /// </summary>
        internal void ResLoad()
        {
            scrollPanel.SetVScroll(0);
            Init();
        }

        #endregion

        #region ------------->MainPaint 绘制主界面

        /// <summary>
        /// Draws all four tables in one pass and reports the content height. y is where things are
        /// drawn, starting at 10 minus the scroll offset yOrigin. totalY is the same running sum
        /// without the offset. Both grow together by every title, header and row height, so they
        /// always stay exactly yOrigin apart.
        /// </summary>
        protected override void MainPaint(Graphics g, float xOrigin, float yOrigin, ref  SizeF fullSize)
        {
            // Without the importance image map, nothing is drawn and fullSize is left as the
            // caller passed it. The content height is then not updated on this paint.
            if (calendarView.NatureImages == null) return;

            // Example: with yOrigin 40 the first title is drawn at y = -30, partly above the top
            // edge, while totalY still counts from 10.
            float y = 10f - yOrigin, totalY = 10f, x = 0f;

            // Stretch width of the indicator column: whatever the seven fixed columns leave of
            // Width. With Width 800 and TimeWidth 60 it is 235. At that TimeWidth it goes negative
            // once Width drops below 565.
            int Width1 = Width - 505 - TimeWidth;

            // Economic table layout. Each column holds its header text, the mapping name the cell
            // switch below selects values by, a width, and a TxtAlign that the alignment switches
            // map as 0 center, 1 near, 2 far.
            Column[] Columns = new Column[]{
                new Column("时间"	, "PredictTime",TimeWidth, 0),                      
                new Column("国家"	, "State",      70, 1),
                new Column("指标名称","NFI",         Width1, 1),
                new Column("重要",	"Nature",       45, 0),                      
                new Column("前值",	"Before",       70, 2),                       
                new Column("预测值","Forecast",     70, 2),                    
                new Column("公布值","Reality",      70, 2),
                new Column("影响",  "Effect",       190, 1)
            };

            // Stretch width of the event column shared by the "ImportThings" and "NationalDebts"
            // tables; 515 with Width 800 and TimeWidth 60.
            int Width2 = Width - 225 - TimeWidth;

            // Five columns used by both the "ImportThings" and "NationalDebts" tables, so both
            // render and measure their rows the same way.
            Column[] Columns1 = new Column[]{
                new Column("时间"	,"PredictTime", TimeWidth, 0),                       
                new Column("国家"	,"State",       70, 1),                       
                new Column("地点"	,"Site",        100, 1),                       
                new Column("要性"	,"Nature",      45, 0),
                new Column("事件"	,"Nfi",         Width2, 1)
            };

            // Running sum of the current table's column widths. It is filled while the header is
            // drawn, then used as the width of every row's hover fill and separator line. It is
            // reset before each table's header, so one table's total never leaks into the next.
            float width = 0f;

            // Dotted light pen shared by the header underlines, the header cell borders and the
            // row separators of all four tables.
            using (Pen pen = new Pen(Color.FromArgb(231, 231, 231)))
            {
                pen.Alignment = PenAlignment.Center;
                pen.DashStyle = DashStyle.Dot;

                // blueBrush paints every time cell in all four tables. foreBrush, in the control's
                // ForeColor, paints the headers and ordinary cell text. Both live for the whole
                // paint.
                using (Brush blueBrush = new SolidBrush(Color.FromArgb(28, 134, 222)))
                {
                    using (Brush foreBrush = new SolidBrush(ForeColor))
                    {

                        List<CjInfo> items;

                        // An absent or empty economic list does not end the paint. The else branch
                        // writes a one-line notice, and the remaining tables are still drawn below
                        // it.
                        items = calendarView.GetItems("EconomicCalendars");//经济数据表数据

                        if (items != null && items.Count > 0)
                        {
                            using (Brush headBrush = new SolidBrush(Color.FromArgb(67, 152, 212)))
                            {
                                // The title sits 6 px in from the left edge, unlike the empty-list
                                // notice further down, which starts at x itself.
                                g.DrawString("经济数据", calendarView.TitleFont, headBrush, x + 6, y);
                                headBrush.Dispose();
                            }

                            // 25 px for the title line; the header row then takes another 25.
                            y += 25;
                            totalY += 25;

                            //列标题

                            using (Brush headBackBrush = new SolidBrush(Color.FromArgb(238, 238, 238)))
                            {
                                width = 0;
                                // Header pass: each cell gets a grey fill and a dotted underline
                                // only. The header cells of the later tables are fully outlined
                                // instead.
                                foreach (Column c in Columns)
                                {
                                    width += c.Width;

                                    RectangleF hitem = new RectangleF(x, y, c.Width, 25);
                                    g.FillRectangle(headBackBrush, hitem);

                                    g.DrawLine(pen, hitem.X, hitem.Bottom, hitem.Right, hitem.Bottom);

                                    // Text is nudged down by topFix only after the underline is
                                    // drawn, so the line stays on the cell's true bottom.
                                    hitem.Offset(0f, topFix);

                                    // Maps TxtAlign to horizontal alignment. The same switch is
                                    // repeated before every text draw because strFormat is shared,
                                    // and the Effect cell and WriteEffect change it.
                                    switch (c.TxtAlign)
                                    {
                                        case 0:
                                            strFormat.Alignment = StringAlignment.Center;
                                            break;
                                        case 1:
                                            strFormat.Alignment = StringAlignment.Near;
                                            break;
                                        case 2:
                                            strFormat.Alignment = StringAlignment.Far;
                                            break;
                                    }

                                    // The effect header is pushed 26 px right so it sits over the
                                    // tags, which the Effect cell also starts 26 px in (xOffset).
                                    if (c.Text == "影响")
                                    {
                                        hitem.Offset(26, 0);
                                    }

                                    g.DrawString(c.Text, calendarView.ColumnFont, foreBrush, hitem, strFormat);

                                    // x walks across the columns and is reset to 0 once the header
                                    // is done, so each row starts at the left edge.
                                    x += c.Width;
                                }
                                headBackBrush.Dispose();
                            }

                            // With no scrolling, the first economic row's top lands at 60: 10
                            // start, 25 title, 25 header.
                            y += 25;
                            totalY += 25;
                            x = 0;

                            // Rows are drawn in list order with no sorting or grouping. Each row's
                            // height is computed first because the hover fill and separator need
                            // it before any cell is drawn.
                            foreach (CjInfo item in items)
                            {
                                // Row height is the larger of two values: the wrapped indicator
                                // text plus 14, or room for two stacked effect tags plus 14.
                                // Example: if "测" is 16 px high in EffectFont, each tag is 20 px
                                // and the minimum row is 54 px; a name wrapping to three 15 px
                                // lines gives 59 instead. The text is measured at Width1 + 10, the
                                // same width it is drawn in.
                                float h = Math.Max(g.MeasureString(item.Nfi, this.Font, Width1 + 10).Height + 14,
                                  (g.MeasureString("测", EffectFont).Height + 4) * 2 + 14);
                                // Full-width row rectangle used both for the hover test and for
                                // the hover fill. The fill is drawn before any cell text, so the
                                // text lands on top of it.
                                RectangleF r = new RectangleF(x, y, width, h);

                                if (r.Contains(MousePoint))
                                {
                                    using (Brush hoverBrush = new SolidBrush(Color.FromArgb(238, 238, 238)))
                                    {
                                        g.FillRectangle(hoverBrush, r);
                                        hoverBrush.Dispose();
                                    }
                                }

                                // Separator along the row's bottom edge, y + h, which is also
                                // where the next row starts.
                                g.DrawLine(pen, x, y + h, x + width, y + h);

                                foreach (Column c in Columns)
                                {
                                    // Cell rectangle for this column: moved down by topFix but
                                    // keeping the full row height.
                                    RectangleF irect = new RectangleF(x, y + topFix, c.Width, h);

                                    switch (c.TxtAlign)
                                    {
                                        case 0:
                                            strFormat.Alignment = StringAlignment.Center;
                                            break;
                                        case 1:
                                            strFormat.Alignment = StringAlignment.Near;
                                            break;
                                        case 2:
                                            strFormat.Alignment = StringAlignment.Far;
                                            break;
                                    }

                                    // Selects the value by MappingName. A column whose mapping
                                    // name matches no case leaves its cell empty, while x still
                                    // advances past it.
                                    switch (c.MappingName)
                                    {
                                        case "NFI":
                                            
                                            // The indicator text gets 10 px more than its column,
                                            // so it may run into the next cell. This matches the
                                            // width used for the row height, so wrapping and
                                            // height agree.
                                            g.DrawString(item.Nfi, this.Font, foreBrush, new RectangleF(
                                                irect.X,irect.Y,irect.Width+10,irect.Height), strFormat);
                                            break;
                                        case "Nature":
                                            Image image = null;
                                            // An importance value with no entry in NatureImages
                                            // leaves the cell blank rather than failing.
                                            if (calendarView.NatureImages.ContainsKey(item.Nature))
                                                image = calendarView.NatureImages[item.Nature];

                                            // The image is drawn at its own pixel size, centered
                                            // in the cell with the offsets truncated to whole
                                            // pixels. An image larger than the cell overflows it
                                            // rather than being scaled.
                                            if (image != null)
                                                g.DrawImage(image,
                                                       new Rectangle((int)(irect.Left + (irect.Width - image.Width) / 2),
                                                       (int)(irect.Top + (irect.Height - image.Height) / 2),
                                                       image.Width, image.Height),
                                                       new Rectangle(0, 0, image.Width, image.Height), GraphicsUnit.Pixel);
                                            break;
                                        // Draws at most two tags, in this order of preference.
                                        // EffectMid alone wins if it has text. Otherwise the
                                        // filtered EffectGood and EffectBad lists are drawn. If
                                        // both of those end up empty, a single tag is built from
                                        // item.Effect.
                                        case "Effect":
                                            // Tags start 26 px into the cell, matching the header
                                            // offset. Centering is forced here because WriteEffect
                                            // draws with the shared strFormat exactly as it finds
                                            // it.
                                            int xOffset = 26;
                                            strFormat.Alignment = StringAlignment.Center;

                                            // Tag labels are written in the control's BackColor
                                            // over the tag's solid fill, so this brush goes to
                                            // WriteEffect as its text brush.
                                            using (Brush backBrush = new SolidBrush(this.BackColor))
                                            {

                                                // Every first tag box uses this two-character
                                                // label's size, plus 6 wide and 4 high, whatever its
                                                // own label is. Only the default branch further down
                                                // measures its own text.
                                                SizeF size = g.MeasureString("利多", EffectFont);

                                                // A neutral effect takes over the cell, and the good
                                                // and bad lists are not consulted. It is centered
                                                // vertically. Example: irect.Y 103, height 54 and a
                                                // 16 px label give a top of 103 + (54 - 20) / 2 =
                                                // 120.
                                                if (item.EffectMid != null && item.EffectMid.Length > 0)
                                                {
                                                    // The neutral tag's position ignores the count
                                                    // below, since it is the only tag drawn in the cell.
                                                    WriteEffect("中性", item.EffectMid, new Rectangle((int)irect.X + xOffset,
                                                        (int)(irect.Y + (irect.Height - (size.Height + 4)) / 2),
                                                        (int)size.Width + 6, (int)size.Height + 4), backBrush, g);
                                                }
                                                else
                                                {
                                                    // Number of non-empty filtered lists, from 0 to 2.
                                                    // It decides between stacking the two tags and
                                                    // centering one.
                                                    int n = 0;

                                                    string effect1 = item.EffectGood;
                                                    string effect2 = item.EffectBad;

                                                    #region effect1 effect2

                                                    // A null or empty list skips the filter, keeps its
                                                    // value, and is not counted.
                                                    if (effect1 != null && effect1.Length > 0)
                                                    {
                                                        // Filter pass: the list is split on spaces with
                                                        // empty pieces dropped. Each word is kept only if
                                                        // its switch allows it, and each kept word gets a
                                                        // leading space. Example: "美元 金银" with
                                                        // ShowForexEffect off and ShowBullionEffect on
                                                        // becomes " 金银".
                                                        string[] strs = effect1.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                                                        effect1 = "";
                                                        foreach (string str in strs)
                                                        {
                                                            switch (str)
                                                            {
                                                                case "金银":
                                                                    if (ShowBullionEffect)
                                                                    {
                                                                        effect1 += " " + str;
                                                                    }
                                                                    break;
                                                                case "石油":
                                                                case "原油":
                                                                    if (ShowOilEffect)
                                                                    {
                                                                        effect1 += " " + str;
                                                                    }
                                                                    break;
                                                                default:
                                                                    if (ShowForexEffect) //如果显示外汇市场影响
                                                                    {
                                                                        effect1 += " " + str;
                                                                    }
                                                                    break;
                                                            }
                                                        }
                                                        // Drops the single leading space, so " 金银" becomes
                                                        // "金银". If every word was filtered out, the string
                                                        // stays empty, and this list is then neither counted
                                                        // nor drawn.
                                                        if (effect1.Length > 0)
                                                        {
                                                            effect1 = effect1.Remove(0, 1);
                                                        }
                                                    }

                                                    if (effect2 != null && effect2.Length > 0)
                                                    {
                                                        // Same filter for the bearish list, governed by the
                                                        // same three switches.
                                                        string[] strs = effect2.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                                                        effect2 = "";
                                                        foreach (string str in strs)
                                                        {
                                                            switch (str)
                                                            {
                                                                case "金银":
                                                                    if (ShowBullionEffect)
                                                                    {
                                                                        effect2 += " " + str;
                                                                    }
                                                                    break;
                                                                case "石油":
                                                                case "原油":
                                                                    if (ShowOilEffect)
                                                                    {
                                                                        effect2 += " " + str;
                                                                    }
                                                                    break;
                                                                default:
                                                                    if (ShowForexEffect)
                                                                    {
                                                                        effect2 += " " + str;
                                                                    }
                                                                    break;
                                                            }
                                                        }

                                                        if (effect2.Length > 0)
                                                        {
                                                            effect2 = effect2.Remove(0, 1);
                                                        }
                                                    }

                                                    if (effect1 != null && effect1.Length > 0) n++;

                                                    if (effect2 != null && effect2.Length > 0) n++;

                                                    // With two lists, the bullish tag sits 2 px below
                                                    // the cell top and the bearish one starts at the
                                                    // cell's vertical midpoint; with one list, that tag
                                                    // is centered. Example: irect.Y 103 and height 54
                                                    // put them at 105 and 130, each 20 px tall for a 16
                                                    // px label.
                                                    if (effect1 != null && effect1.Length > 0)
                                                    {
                                                        WriteEffect("利多", effect1, new Rectangle((int)irect.X + xOffset,
                                                            n > 1 ? (int)irect.Y + 2 : (int)(irect.Y + (irect.Height - (size.Height + 4)) / 2),
                                                            (int)size.Width + 6, (int)size.Height + 4), backBrush, g);
                                                    }

                                                    if (effect2 != null && effect2.Length > 0)
                                                    {
                                                        WriteEffect("利空", effect2, new Rectangle((int)irect.X + xOffset,
                                                            n > 1 ? (int)(irect.Y + irect.Height / 2) :
                                                            (int)(irect.Y + (irect.Height - (size.Height + 4)) / 2),
                                                            (int)size.Width + 6, (int)size.Height + 4), backBrush, g);
                                                    }

                                                    // Fallback for when neither list survived the
                                                    // filter, including when every one of their words
                                                    // was switched off.
                                                    if (n == 0)
                                                    {
                                                        if (item.Effect != null && item.Effect.Length > 0)
                                                        {
                                                            // Only the first two characters pick the branch; a
                                                            // one-character Effect goes to the default. The
                                                            // bullish and bearish branches always label the tag
                                                            // "金银", regardless of ShowBullionEffect.
                                                            switch (item.Effect.Substring(0, Math.Min(2, item.Effect.Length)))
                                                            {
                                                                case "利多":
                                                                    // The bullish and bearish fallbacks reuse the
                                                                    // two-part WriteEffect tag, sized by the label width
                                                                    // and centered in the cell.
                                                                    WriteEffect("利多", "金银", new Rectangle((int)irect.X + xOffset,
                                                                        (int)(irect.Y + (irect.Height - (size.Height + 4)) / 2),
                                                                        (int)size.Width + 6, (int)size.Height + 4), backBrush, g);
                                                                    break;
                                                                case "利空":
                                                                    WriteEffect("利空", "金银", new Rectangle((int)irect.X + xOffset,
                                                                        (int)(irect.Y + (irect.Height - (size.Height + 4)) / 2),
                                                                        (int)size.Width + 6, (int)size.Height + 4), backBrush, g);
                                                                    break;
                                                                default:
                                                                    // The default branch measures item.Effect itself, so
                                                                    // its box fits the whole string rather than the
                                                                    // two-character label width.
                                                                    size = g.MeasureString(item.Effect, EffectFont);
                                                                    Rectangle effectRect = new Rectangle((int)irect.X + xOffset,
                                                                        (int)(irect.Y + (irect.Height - (size.Height + 4)) / 2),
                                                                       (int)size.Width + 6, (int)size.Height + 4);

                                                                    // Drawn as a single orange outlined box with orange
                                                                    // text and no fill, unlike the two-part tags
                                                                    // WriteEffect draws.
                                                                    using (Pen effectPen = new Pen(Color.FromArgb(242, 145, 73)))
                                                                    {
                                                                        g.DrawRectangle(effectPen, effectRect);
                                                                        effectPen.Dispose();
                                                                    }

                                                                    using (Brush effectBrush = new SolidBrush(Color.FromArgb(242, 145, 73)))
                                                                    {
                                                                        g.DrawString(item.Effect, EffectFont, effectBrush, effectRect, strFormat);
                                                                    }
                                                                    break;
                                                            }
                                                        }
                                                    }

                                                    #endregion
                                                }

                                            }

                                            strFormat.Alignment = StringAlignment.Near;

                                            break;
                                        case "PredictTime":
                                            // The time is the only economic column drawn with
                                            // blueBrush.
                                            g.DrawString(item.PredictTime, this.Font, blueBrush, irect, strFormat);
                                            break;
                                        case "State":
                                            g.DrawString(item.State, this.Font, foreBrush, irect, strFormat);
                                            break;
                                        case "Before":
                                            g.DrawString(item.Before, this.Font, foreBrush, irect, strFormat);
                                            break;
                                        case "Forecast":
                                            g.DrawString(item.Forecast, this.Font, foreBrush, irect, strFormat);
                                            break;
                                        case "Reality":
                                            g.DrawString(item.Reality, this.Font, foreBrush, irect, strFormat);
                                            break;
                                    }

                                    // Resets to centered after each economic cell. The next
                                    // column's TxtAlign switch overrides this, so it matters only
                                    // for a TxtAlign outside 0 to 2.
                                    strFormat.Alignment = StringAlignment.Center;
                                    x += c.Width;
                                }

                                // Both positions grow by the row height, keeping the scrolled and
                                // unscrolled values exactly yOrigin apart.
                                y += h;
                                totalY += h;
                                x = 0f;
                            }
                     
                        }
                        else
                        {
                            // Notice for an absent or empty economic list. It is drawn at x
                            // without the 6 px title indent and is followed by 28 px, instead of
                            // the 50 px a title plus header would take.
                            using (Brush headBrush = new SolidBrush(Color.FromArgb(67, 152, 212)))
                            {
                                g.DrawString("今日无经济数据公布", calendarView.TitleFont, headBrush, x, y);
                                headBrush.Dispose();
                            }
                            y += 28;
                            totalY += 28;
                        }

                        //以下是大事列表
                        {
                            // ImportThings table: drawn only when it has items, after a 10 px gap,
                            // with its own title and header.
                            width = 0;

                            items = calendarView.GetItems("ImportThings");

                            if (items != null && items.Count > 0)
                            {
                                y += 10;
                                totalY += 10;

                                using (Brush headBrush = new SolidBrush(Color.FromArgb(67, 152, 212)))
                                {
                                    g.DrawString("财经大事", calendarView.TitleFont, headBrush, x + 6, y);
                                    headBrush.Dispose();
                                }

                                y += 25;
                                totalY += 25;

                                using (Brush headBackBrush = new SolidBrush(Color.FromArgb(238, 238, 238)))
                                {
                                    // Header cells here are filled and fully outlined with the
                                    // dotted pen, and the width total is rebuilt from Columns1.
                                    foreach (Column c in Columns1)
                                    {
                                        switch (c.TxtAlign)
                                        {
                                            case 0:
                                                strFormat.Alignment = StringAlignment.Center;
                                                break;
                                            case 1:
                                                strFormat.Alignment = StringAlignment.Near;
                                                break;
                                            case 2:
                                                strFormat.Alignment = StringAlignment.Far;
                                                break;
                                        }

                                        width += c.Width;

                                        RectangleF hitem = new RectangleF(x, y, c.Width, 25);

                                        g.FillRectangle(headBackBrush, hitem);
                                        g.DrawRectangle(pen, hitem.X, hitem.Y, hitem.Width, hitem.Height);
                                        hitem.Offset(0, topFix);
                                        if (c.Text == "事件")
                                        {
                                            g.DrawString(c.Text, calendarView.ColumnFont, foreBrush, new RectangleF(hitem.X,hitem.Y,hitem.Width,hitem.Height), strFormat);
                                        }
                                        else
                                        {
                                            g.DrawString(c.Text, calendarView.ColumnFont, foreBrush, hitem, strFormat);
                                        }
                                        x += c.Width;
                                    }
                                    headBackBrush.Dispose();
                                }

                                y += 25;
                                totalY += 25;
                                x = 0;

                                foreach (CjInfo item in items)
                                {
                                    // Height comes from the wrapped event text at Width2 + 10,
                                    // plus 14. These rows have no effect tags, so there is no
                                    // minimum beyond that.
                                    float h = g.MeasureString(item.Nfi, this.Font, Width2 + 10).Height + 14;

                                    RectangleF r = new RectangleF(x, y, width, h);

                                    // Same hover test as the economic rows, but against this
                                    // table's own width total.
                                    if (r.Contains(MousePoint))
                                    {
                                        using (Brush hoverBrush = new SolidBrush(Color.FromArgb(238, 238, 238)))
                                        {
                                            g.FillRectangle(hoverBrush, r);
                                            hoverBrush.Dispose();
                                        }
                                    }

                                    g.DrawLine(pen, x, y + h, x + width, y + h);

                                    foreach (Column c in Columns1)
                                    {
                                        switch (c.TxtAlign)
                                        {
                                            case 0:
                                                strFormat.Alignment = StringAlignment.Center;
                                                break;
                                            case 1:
                                                strFormat.Alignment = StringAlignment.Near;
                                                break;
                                            case 2:
                                                strFormat.Alignment = StringAlignment.Far;
                                                break;
                                        }

                                        RectangleF irect = new RectangleF(x, y + topFix, c.Width, h);

                                        // Each of the five Columns1 mapping names has a case here,
                                        // so every cell of these rows is drawn.
                                        switch (c.MappingName)
                                        {
                                            case "Nfi":
                                                g.DrawString(item.Nfi, this.Font, foreBrush, new RectangleF(
                                                        irect.X,irect.Y,irect.Width+10,irect.Height), strFormat); 
                                                break;
                                            case "Nature":
                                                Image image = null;
                                                if (calendarView.NatureImages.ContainsKey(item.Nature))
                                                    image = calendarView.NatureImages[item.Nature];

                                                if (image != null)
                                                    g.DrawImage(image,
                                                           new Rectangle((int)(irect.Left + (irect.Width - image.Width) / 2),
                                                           (int)(irect.Top + (irect.Height - image.Height) / 2),
                                                           image.Width, image.Height),
                                                           new Rectangle(0, 0, image.Width, image.Height), GraphicsUnit.Pixel);
                                                break;
                                            case "PredictTime":
                                                g.DrawString(item.PredictTime, this.Font, blueBrush, irect, strFormat);
                                                break;
                                            case "State":
                                                g.DrawString(item.State, this.Font, foreBrush, irect, strFormat);
                                                break;
                                            case "Site":
                                                g.DrawString(item.Site, this.Font, foreBrush, irect, strFormat);
                                                break;
                                        }

                                        x += c.Width;
                                    }

                                    y += h;
                                    totalY += h;
                                    x = 0;
                                }
                            }
                        }

                        // Resets the width total before the holiday table builds its own.
                        width = 0;

                        //以下是假期预告

                        {
                            // HolidayNotices table: four columns, with no importance image and no
                            // effect tags.
                            items = calendarView.GetItems("HolidayNotices");

                            if (items != null && items.Count > 0)
                            {
                                // Event column width: 560 with Width 800 and TimeWidth 60.
                                int Width3 = Width - 180 - TimeWidth;

                                // These columns have empty mapping names, so the row loop below
                                // selects values by header text instead.
                                Column[] Columns2 = new Column[]{
                                new Column("时间","",	TimeWidth,0),                       
                                new Column("国家","",	70,1),                       
                                new Column("地点","",100,1),                       
                                new Column("事件","",	Width3,1)
                            };


                                y += 10;
                                totalY += 10;

                                using (Brush headBrush = new SolidBrush(Color.FromArgb(67, 152, 212)))
                                {
                                    g.DrawString("假期预告", calendarView.TitleFont, headBrush, x + 6, y);
                                    headBrush.Dispose();
                                }

                                y += 25;
                                totalY += 25;

                                using (Brush headBackBrush = new SolidBrush(Color.FromArgb(238, 238, 238)))
                                {
                                    foreach (Column c in Columns2)
                                    {
                                        switch (c.TxtAlign)
                                        {
                                            case 0:
                                                strFormat.Alignment = StringAlignment.Center;
                                                break;
                                            case 1:
                                                strFormat.Alignment = StringAlignment.Near;
                                                break;
                                            case 2:
                                                strFormat.Alignment = StringAlignment.Far;
                                                break;
                                        }

                                        width += c.Width;

                                        RectangleF hitem = new RectangleF(x, y, c.Width, 25);

                                        g.FillRectangle(headBackBrush, hitem);
                                        g.DrawRectangle(pen, hitem.X, hitem.Y, hitem.Width, hitem.Height);
                                        hitem.Offset(0, topFix);
                                        if (c.Text == "事件")
                                        {
                                            g.DrawString(c.Text, calendarView.ColumnFont, foreBrush, new RectangleF(hitem.X,hitem.Y,hitem.Width,hitem.Height), strFormat);
                                        }
                                        else
                                        {
                                            g.DrawString(c.Text, calendarView.ColumnFont, foreBrush, hitem, strFormat);
                                        }
                                        x += c.Width;
                                    }
                                    headBackBrush.Dispose();
                                }

                                y += 25;
                                totalY += 25;
                                x = 0;

                                foreach (CjInfo item in items)
                                {
                                    // The row height is measured at the width the event is drawn
                                    // in, this table's event column plus 10.
                                    float h = g.MeasureString(item.Nfi, this.Font, Width3 + 10).Height + 14;

                                    // The hover fill spans the four holiday columns, whose widths
                                    // the header loop just summed into width.
                                    RectangleF r = new RectangleF(x, y, width, h);

                                    if (r.Contains(MousePoint))
                                    {
                                        using (Brush hoverBrush = new SolidBrush(Color.FromArgb(238, 238, 238)))
                                        {
                                            g.FillRectangle(hoverBrush, r);
                                            hoverBrush.Dispose();
                                        }
                                    }

                                    g.DrawLine(pen, x, y + h, x + width, y + h);

                                    foreach (Column c in Columns2)
                                    {
                                        RectangleF irect = new RectangleF(x, y + topFix, c.Width, h);
                                        switch (c.TxtAlign)
                                        {
                                            case 0:
                                                strFormat.Alignment = StringAlignment.Center;
                                                break;
                                            case 1:
                                                strFormat.Alignment = StringAlignment.Near;
                                                break;
                                            case 2:
                                                strFormat.Alignment = StringAlignment.Far;
                                                break;
                                        }

                                        // Matched on header text, because every mapping name in
                                        // Columns2 is empty.
                                        switch (c.Text)
                                        {
                                            case "事件":
                                                g.DrawString(item.Nfi, this.Font, foreBrush, new RectangleF(
                                                    irect.X, irect.Y, irect.Width + 10, irect.Height), strFormat);
                                                break;
                                            case "时间":
                                                g.DrawString(item.PredictTime, this.Font, blueBrush, irect, strFormat);
                                                break;
                                            case "国家":
                                                g.DrawString(item.State, this.Font, foreBrush, irect, strFormat);
                                                break;                                    
                                            case "地点":
                                                g.DrawString(item.Site, this.Font, foreBrush, irect, strFormat);
                                                break;
                                        }

                                        x += c.Width;
                                    }

                                    y += h;
                                    totalY += h;
                                    x = 0;
                                }

                            }
                        }

                        // Width total reset before the national debt table.
                        width = 0;

                        //以下是国债发行

                        {
                            // The NationalDebts table reuses Columns1 and Width2, so its header,
                            // column layout and row heights match the ImportThings table.
                            items = calendarView.GetItems("NationalDebts");

                            if (items != null && items.Count > 0)
                            {

                                y += 10;
                                totalY += 10;

                                using (Brush headBrush = new SolidBrush(Color.FromArgb(67, 152, 212)))
                                {
                                    g.DrawString("国债发行预告", calendarView.TitleFont, headBrush, x + 6, y);
                                    headBrush.Dispose();
                                }

                                y += 25;
                                totalY += 25;

                                using (Brush headBackBrush = new SolidBrush(Color.FromArgb(238, 238, 238)))
                                {
                                    foreach (Column c in Columns1)
                                    {
                                        switch (c.TxtAlign)
                                        {
                                            case 0:
                                                strFormat.Alignment = StringAlignment.Center;
                                                break;
                                            case 1:
                                                strFormat.Alignment = StringAlignment.Near;
                                                break;
                                            case 2:
                                                strFormat.Alignment = StringAlignment.Far;
                                                break;
                                        }

                                        width += c.Width;

                                        RectangleF hitem = new RectangleF(x, y, c.Width, 25);

                                        g.FillRectangle(headBackBrush, hitem);
                                        g.DrawRectangle(pen, hitem.X, hitem.Y, hitem.Width, hitem.Height);
                                        hitem.Offset(0, topFix);
                                        if (c.Text == "事件")
                                        {
                                            g.DrawString(c.Text, calendarView.ColumnFont, foreBrush, new RectangleF(hitem.X, hitem.Y, hitem.Width, hitem.Height), strFormat);
                                        }
                                        else
                                        {
                                            g.DrawString(c.Text, calendarView.ColumnFont, foreBrush, hitem, strFormat);
                                        }
                                        x += c.Width;
                                    }
                                    headBackBrush.Dispose();
                                }

                                y += 25;
                                totalY += 25;
                                x = 0;

                                foreach (CjInfo item in items)
                                {
                                    // Measured at Width2 + 10, matching the event column width
                                    // shared with the ImportThings table.
                                    float h = g.MeasureString(item.Nfi, this.Font, Width2 + 10).Height + 14;

                                    RectangleF r = new RectangleF(x, y, width, h);

                                    if (r.Contains(MousePoint))
                                    {
                                        using (Brush hoverBrush = new SolidBrush(Color.FromArgb(238, 238, 238)))
                                        {
                                            g.FillRectangle(hoverBrush, r);
                                            hoverBrush.Dispose();
                                        }
                                    }

                                    g.DrawLine(pen, x, y + h, x + width, y + h);

                                    foreach (Column c in Columns1)
                                    {
                                        switch (c.TxtAlign)
                                        {
                                            case 0:
                                                strFormat.Alignment = StringAlignment.Center;
                                                break;
                                            case 1:
                                                strFormat.Alignment = StringAlignment.Near;
                                                break;
                                            case 2:
                                                strFormat.Alignment = StringAlignment.Far;
                                                break;
                                        }

                                        RectangleF irect = new RectangleF(x, y + topFix, c.Width, h);

                                        switch (c.MappingName)
                                        {
                                            case "Nfi":
                                                g.DrawString(item.Nfi, this.Font, foreBrush, new RectangleF(
                                                        irect.X,irect.Y,irect.Width+10,irect.Height), strFormat);
                                                break;
                                            case "Nature":
                                                Image image = null;
                                                if (calendarView.NatureImages.ContainsKey(item.Nature))
                                                    image = calendarView.NatureImages[item.Nature];

                                                if (image != null)
                                                    g.DrawImage(image,
                                                           new Rectangle((int)(irect.Left + (irect.Width - image.Width) / 2),
                                                           (int)(irect.Top + (irect.Height - image.Height) / 2),
                                                           image.Width, image.Height),
                                                           new Rectangle(0, 0, image.Width, image.Height), GraphicsUnit.Pixel);
                                                break;
                                            case "PredictTime":
                                                g.DrawString(item.PredictTime, this.Font, blueBrush, irect, strFormat);
                                                break;
                                            case "State":
                                                g.DrawString(item.State, this.Font, foreBrush, irect, strFormat);
                                                break;
                                            case "Site":
                                                g.DrawString(item.Site, this.Font, foreBrush, irect, strFormat);
                                                break;
                                        }

                                        x += c.Width;
                                    }

                                    y += h;
                                    totalY += h;
                                    x = 0;
                                }
                            }
                        }
                    }
                }
            }

            // Reports the unscrolled content height, with width 0. Example: an economic table with
            // two 54 px rows and no other tables gives 10 + 25 + 25 + 108 = 168.
            fullSize = new SizeF(0f, totalY);
        }

        #endregion

        #region --------------->利多 利空 中性 条纹绘制

        /// <summary>
        /// Draws a two-part tag. The first box is filled with the title's color and holds title in
        /// foreBrush. Directly to its right, an outlined box in the same color holds effect,
        /// written in that color. bound sets the first box and the shared height, and text
        /// alignment comes from strFormat as the caller left it.
        /// </summary>
        protected void WriteEffect(string title, string effect, Rectangle bound,
         Brush foreBrush, Graphics g)
        {
            int y = bound.Y;
            Color color;

            // Picks the color by title. Any other title falls to the same orange used for the
            // fallback Effect box in MainPaint.
            switch (title)
            {
                case "利多":
                    color = Color.FromArgb(204, 51, 51);
                    break;
                case "利空":
                    color = Color.FromArgb(106, 179, 78);
                    break;
                case "中性":
                    color = Color.FromArgb(255, 168, 0);
                    break;
                default:
                    color = Color.FromArgb(242, 145, 73);
                    break;
            }

            using (Brush backBrush = new SolidBrush(color))
            {
                g.FillRectangle(backBrush, bound);

                using (Pen borderPen = new Pen(color))
                {
                    borderPen.Alignment = PenAlignment.Center;

                    // The border is drawn after the fill so it stays visible along the edge.
                    g.DrawRectangle(borderPen, bound);
                    g.DrawString(title, EffectFont, foreBrush, bound, strFormat);

                    // Second box width is the measured effect text plus 6; for example, text 30 px
                    // wide gives 36.
                    int width = (int)g.MeasureString(effect, EffectFont).Width + 6;

                    // The second box starts exactly at the first box's right edge and reuses its
                    // top and height, so the two boxes share a border line.
                    bound = new Rectangle(bound.Right, y, width, bound.Height);

                    g.DrawRectangle(borderPen, bound);

                    // The effect text is painted with the fill brush, so it appears in the tag
                    // color over whatever lies under the unfilled second box.
                    g.DrawString(effect, EffectFont, backBrush, bound, strFormat);

                    borderPen.Dispose();
                }

                backBrush.Dispose();
            }
        }

        #endregion

        #region --------->Mouse Action

        /// <summary>
        /// The base class gets first claim on the move; when it reports the move handled, the hover
        /// point is not updated and no repaint is requested here. Otherwise the whole control is
        /// invalidated so MainPaint can move the highlight, and false is returned.
        /// </summary>
        protected override bool ThisMouseMove(MouseEventArgs e)
        {
            if (base.ThisMouseMove(e)) return true;

            MousePoint = e.Location;
            Invalidate();
            return false;
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            // Moves the hover point off the control when the mouse leaves it, and repaints without
            // the hover highlight.
            MousePoint = new Point(-1, -1);
            Invalidate();
            base.OnMouseLeave(e);
        }

        #endregion
    }
}
