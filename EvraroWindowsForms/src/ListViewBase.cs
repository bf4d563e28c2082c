/*
 * Holds the shared state and helpers for a scrolling control that lists info entries. It keeps a
 * sorted, size-capped item list, with IDs recorded per alias so that a repeated entry replaces its
 * earlier copy. It also supplies text wrapping and effect-badge drawing for subclasses to use when
 * painting. AddInfo and ClearInfo change the item list and then call Init. The three click events
 * are raised through protected helpers that do nothing when no handler is attached. Fonts,
 * colours, line spacing and the item cap are plain properties that subclasses read.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;
using Evraro.Entity;

namespace Evraro.Windows.Forms
{
    /// <summary>
    /// 信息浏览控件基类
    /// </summary>
    public abstract class ListViewBase : ScrollBarControlBase
    {
        /// <summary>
        /// 周边间距
        /// </summary>
        protected Rectangle topRect;
        /// <summary>
        /// 分享图标高度
        /// </summary>
        protected int ShareHeight = 30;
        /// <summary>
        /// 时间标志大小
        /// </summary>
        private Size _TimeSize;
        public Size TimeSize
        {
            get { return _TimeSize; }
            set { _TimeSize = value; }
        }
        /// <summary>
        /// 默认正文图片
        /// </summary>
        private Image _DefaultBanner = null;
        public Image DefaultBanner
        {
            get { return _DefaultBanner; }
            set { _DefaultBanner = value; }
        }
        /// <summary>
        /// 移动的子项
        /// </summary>
        internal InfoListViewItem moveItem = null;
        /// <summary>
        /// 子项集合
        /// </summary>
        internal List<InfoListViewItem> Items = new List<InfoListViewItem>();
        /// <summary>
        /// 子项info集合
        /// </summary>
        private Dictionary<int, List<long>> ItemIds = new Dictionary<int, List<long>>();
        /// <summary>
        /// 默认字符格式
        /// </summary>
        protected StringFormat strFormat = new StringFormat();
        /// <summary>
        /// 重要性图标
        /// </summary>
        private Dictionary<string, Image> _NatureImage = new Dictionary<string, Image>();
        [Category("外观")]
        [Description("重要性图标")]
        public Dictionary<string, Image> NatureImages
        {
            get { return _NatureImage; }
            set { _NatureImage = value; }
        }
        /// <summary>
        /// 鼠标位置
        /// </summary>
        protected Point MousePoint = new Point(-100, -100);
        /// <summary>
        /// 选中条目
        /// </summary>
        internal InfoListViewItem selectItem;
        /// <summary>
        /// 外汇效果
        /// </summary>
        private bool _ShowForexEffect;
        public bool ShowForexEffect
        {
            get { return _ShowForexEffect; }
            set { _ShowForexEffect = value; }
        }
        /// <summary>
        /// 贵金属效果
        /// </summary>
        private bool _ShowBullionEffect;
        public bool ShowBullionEffect
        {
            get { return _ShowBullionEffect; }
            set { _ShowBullionEffect = value; }
        }
        /// <summary>
        /// 原油效果
        /// </summary>
        private bool _ShowOilEffect;
        public bool ShowOilEffect
        {
            get { return _ShowOilEffect; }
            set { _ShowOilEffect = value; }
        }
        /// <summary>
		/// 获取最后一个Info
		/// </summary>
		public InfoBase GetLastInfo
		{
			get 
			{
				// Returns null rather than throwing when the list is empty; GetFirstInfo does the
				// same.
				if (Items.Count == 0) return null;
				return Items[Items.Count - 1].Info;
			}
        }
        /// <summary>
		/// 获取第一个Info
		/// </summary>
        public InfoBase GetFirstInfo
        {
            get
            {
                if (Items.Count == 0) return null;
                return Items[0].Info;
            }
        }
        /// <summary>
        /// 待定区字体
        /// </summary>
        private Font _ContentFont = null;
        public Font ContentFont
        {
            get { return _ContentFont; }
            set { _ContentFont = value; }
        }
        /// <summary>
        /// 分享文本字体
        /// </summary>
        private Font _ShareFont = null;
        public Font ShareFont
        {
            get { return _ShareFont; }
            set { _ShareFont = value; }
        }
        /// <summary>
        /// 分享列表
        /// </summary>
        private InfoShare[] _ShareList;
        public InfoShare[] ShareList
        {
            get { return _ShareList; }
            set { _ShareList = value; }
        }
        /// <summary>
        /// 行间距
        /// </summary>
        private int _LineSpace = 8;
        protected int LineSpace
        {
            get { return _LineSpace; }
            set { _LineSpace = value; }
        }
        /// <summary>
        /// 时间符合颜色
        /// </summary>
        private Color _TimeColor = Color.FromArgb(28, 134, 222);
        public Color TimeColor
        {
            get { return _TimeColor; }
            set { _TimeColor = value; }
        }
        /// <summary>
        /// 子项最大数量
        /// </summary>
        private int _MaxCount = 100;
        /// <summary>
        /// Read only inside AddInfo, so lowering it trims the list at the next add, not at once.
        /// </summary>
        public int MaxCount
        {
            get { return _MaxCount; }
            set { _MaxCount = value; }
        }
        /// <summary>
        /// 子项数量
        /// </summary>
        public int ItemCount
        {
            get 
            {
                return Items.Count;
            }
        }
        /// <summary>
        /// 选中背景颜色
        /// </summary>
        private Color _SelectBackColor = Color.FromArgb(238, 238, 238);
        protected Color SelectBackColor
        {
            get { return _SelectBackColor; }
            set { _SelectBackColor = value; }
        }
        /// <summary>
        /// 图片集合
        /// </summary>
        private ImageList _BannerList;
        public ImageList BannerList
        {
            get { return _BannerList; }
            set { _BannerList = value; }
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        public ListViewBase()
        {
            this.SelectBackColor = Color.FromArgb(238, 238, 238);
            // Both fonts take the control's Font object as it is at construction. A later change
            // to Font does not carry over to them.
            this.ContentFont = this.Font;
            this.ShareFont = this.Font;
            this.LineSpace = 8;
            this.MaxCount = 100;
            this.TimeColor = Color.FromArgb(28, 134, 222);
            // This format is used for the badge text in WriteEffect: the text sits at the left and
            // is centred vertically, and long text is cut at a word with an ellipsis.
            strFormat.Alignment = StringAlignment.Near;
            strFormat.LineAlignment = StringAlignment.Center;
            strFormat.Trimming = StringTrimming.EllipsisWord;
        }
        /// <summary>
        /// 添加Info
        /// </summary>
        /// <param name="infos">Info集合</param>
        /// <returns>true 表示有信息被添加 false 表示没有信息被添加</returns>
        public bool AddInfo(string sites, InfoBase[] infos, bool isInit)
        {
            // An empty array adds nothing and skips Init entirely.
            if (infos.Length == 0) return false;
            bool addSuccess = false;
            // The alias map and the item list are changed together under this lock, so each info
            // is handled as a remove-then-add pair.
            lock (this)
            {
                foreach (InfoBase info in infos)
                {
                    if (!ItemIds.ContainsKey(info.Alias))
                    {
                        ItemIds[info.Alias] = new List<long>();
                    }
                    List<long> ids = ItemIds[info.Alias];
                    // A known ID means this info is an update. The old item and its ID are dropped
                    // first, so the info ends up in the list at most once.
                    if (ids.Contains(info.ID))
                    {
                        ids.Remove(info.ID);
                        foreach (InfoListViewItem item in Items)
                        {
                            // The item search matches on ID and Alias, as the ids are kept.
                            if (item.Info.ID == info.ID && item.Info.Alias == info.Alias)
                            {
                                Items.Remove(item);
                                break;
                            }
                        }
                    }

                    // A deletion record only removes the earlier copy and is never shown. A batch
                    // made only of deletions therefore returns false even though items were
                    // removed.
                    if (!info.IsDel)
                    {
                        ids.Add(info.ID);
                        // When isInit is true the item gets null instead of this control. The last
                        // argument is the list size at insertion, taken before the add.
                        Items.Add(new InfoListViewItem(sites, info, isInit ? null : this, Items.Count));
                        addSuccess = true;
                    }
                }
                // The sort uses the ordering that InfoListViewItem defines. Trimming then drops
                // entries from the end of that order: with MaxCount 100 and 103 items, the last
                // three sorted items are removed.
                Items.Sort();
                while (Items.Count > MaxCount)
                {
                    Items.RemoveAt(Items.Count - 1);
                }
            }
            // Init runs after the lock is released, and it runs even when nothing was added.
            this.Init();
            return addSuccess;
        }
        /// <summary>
        /// 清空信息框
        /// </summary>
        public void ClearInfo()
        {
            // Both collections are cleared so that a later AddInfo treats every ID as new rather
            // than searching for an item that is gone.
            ItemIds.Clear();
            Items.Clear();
            this.Init();
        }
        /// <summary>
        /// 当鼠标离开
        /// </summary>
        /// <param name="e">事件</param>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            MousePoint = new Point(-100, -100);
        }
        /// <summary>
        /// 单击子项事件
        /// </summary>
        public event ClickInfoEventHandler ClickInfo;
        /// <summary>
        /// 触发单击子项事件
        /// </summary>
        /// <param name="info">info</param>
        protected void OnClickItem(string sites, InfoBase info)
        {
            // With no subscriber, the click is ignored. The same check guards ClickSites and
            // ClickShare.
            if (ClickInfo == null)
                return;
            ClickInfo(sites, info);
        }
        /// <summary>
        /// 点击来源事件
        /// </summary>
        public event ClickInfoEventHandler ClickSites;
        /// <summary>
        /// 触发单击来源事件
        /// </summary>
        /// <param name="info">info</param>
        protected void OnClickSites(string sites, InfoBase info)
        {
            if (ClickSites == null)
                return;
            ClickSites(sites, info);
        }
        /// <summary>
        /// 外链
        /// </summary>
        public event ClickShareEventHandler ClickShare;
        /// <summary>
        /// 触发外链事件
        /// </summary>
        /// <param name="share">info</param>
        protected void OnClickShare(InfoBase info, InfoShare share)
        {
            if (ClickShare == null)
                return;
            ClickShare(info, share);
        }
        /// <summary>
        /// Wraps text into display lines no wider than width pixels. It returns null for null
        /// content, and each blank line is dropped by the split.
        /// </summary>
        protected string[] GetLines(string content, Graphics g, Font font, int width)
        {
            if (content == null) return null;
            string str = content;
            string[] lines = str.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);

            List<string> strings = new List<string>();
            // A single full-width glyph is measured to estimate how many characters fit on a line.
            SizeF charSize = g.MeasureString("国", font, int.MaxValue, StringFormat.GenericDefault);
            // Two characters are taken off the estimate as a margin. With width 300 and a 15-pixel
            // glyph this gives 18. A width under about three glyphs still takes one character per
            // chunk, so the loop below always advances.
            int countPerLine = Math.Max(1, (int)(width / charSize.Width) - 2);
            foreach (string line in lines)
            {
                string lineTxt = line.Trim();
                int pos = 0;
                float lineWidth = 0;
                while (pos < lineTxt.Length)
                {
                    // Each line begins with a block of up to countPerLine characters taken without
                    // measuring. The inner loop then adds one character at a time until the next
                    // one would push the width past width.
                    int next = Math.Min(lineTxt.Length - pos, countPerLine);
                    string lineStr = lineTxt.Substring(pos, next);
                    pos += next;
                    // For example, a 25-character line with countPerLine 18 takes 18 characters
                    // here. Characters 19 to 25 are then tried one by one, and the line stops
                    // before the first one that would exceed width.
                    lineWidth = g.MeasureString(lineStr, font).Width;
                    while (pos < lineTxt.Length)
                    {
                        string c = lineTxt.Substring(pos, 1);
                        lineWidth = g.MeasureString(lineStr + c, font, int.MaxValue, StringFormat.GenericDefault).Width;
                        if (lineWidth > width)
                        {
                            break;
                        }
                        lineStr += c;
                        pos++;
                    }
                    strings.Add(lineStr);
                    lineWidth = 0;
                    lineStr = "";
                }
            }
            return strings.ToArray();
        }
        /// <summary>
        /// 相关影响
        /// </summary>
        /// <param name="title"></param>
        /// <param name="effect"></param>
        protected void WriteEffect(string title, string effect, Rectangle bound, Brush foreBrush, Graphics g)
        {
            int y = bound.Y;
            // The background colour is chosen by matching title against three fixed strings. Any
            // other title gets the fourth colour.
            Color backColor = title == "利多" ? Color.FromArgb(204, 51, 51) :
                               title == "利空" ? Color.FromArgb(106, 179, 78) :
                               title == "中性" ? Color.FromArgb(255, 168, 0) : Color.FromArgb(242, 145, 73);
            using (SolidBrush backBrush = new SolidBrush(backColor))
            {
                // The first box is filled and outlined in the badge colour, and the title is drawn
                // over it with foreBrush.
                g.FillRectangle(backBrush, bound);
                using (Pen backPen = new Pen(backColor))
                {
                    backPen.Alignment = PenAlignment.Center;
                    g.DrawRectangle(backPen, bound);
                    // The offset moves only the text box down by topFix, after the outline is
                    // already drawn.
                    bound.Offset(0 ,topFix);
                    g.DrawString(title, this.Font, foreBrush, bound, strFormat);
                    // The second box is 6 pixels wider than the measured effect text. Text
                    // measuring 40 pixels gives a 46-pixel box placed right after the first one.
                    int width = (int)g.MeasureString(effect, this.Font).Width + 6;
                    // The box is rebuilt at the saved y so that the topFix offset from the title
                    // does not carry into the second outline. That box is only outlined, and its
                    // text is drawn in the badge colour.
                    bound = new Rectangle(bound.Right, y, width, bound.Height);
                    g.DrawRectangle(backPen, bound);
                    bound.Offset(0, topFix);
                    g.DrawString(effect, this.Font, backBrush, bound, strFormat);
                }
            }
        }
        protected int topFix
        {
            get
            {
                // The shift is 0 only when the control's font name equals this one exact string;
                // every other font name gives a shift of 2.
                if (this.Font.Name != "微软雅黑")
                {
                    return 2;
                }
                else
                {
                    return 0;
                }
            }
        }
    }
}
