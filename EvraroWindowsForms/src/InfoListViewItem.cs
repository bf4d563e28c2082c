using System;
using System.Drawing;
using Evraro.Entity;

namespace Evraro.Windows.Forms
{
    /// <summary>
    /// One row of a ListViewBase: the info it shows and its laid-out size.
    /// </summary>
    internal class InfoListViewItem : IComparable<InfoListViewItem>
    {
        /// <summary>
        /// The list the item arrived in, or null for items added while loading.
        /// </summary>
        internal readonly ListViewBase Owner;
        internal readonly int Index;

        public InfoBase Info { get; private set; }
        public bool IsExpand { get; set; }
        public SizeF TextSize { get; set; }
        public RectangleF Bounds { get; set; }

        public InfoListViewItem(string sites, InfoBase info, ListViewBase owner, int index)
        {
            Info = info;
            Owner = owner;
            Index = index;
        }

        /// <summary>
        /// The infos' own order (news newest first, releases by their predicted time), then the
        /// order of arrival.
        /// </summary>
        public int CompareTo(InfoListViewItem other)
        {
            IComparable info = Info as IComparable;
            int result = info == null ? 0 : info.CompareTo(other.Info);
            return result != 0 ? result : Index.CompareTo(other.Index);
        }
    }

    /// <summary>
    /// A place an info can be shared to.
    /// </summary>
    public class InfoShare
    {
    }

    /// <summary>
    /// A table column: header text, the info field it shows, width and text alignment
    /// (0 centre, 1 near, 2 far).
    /// </summary>
    internal class Column
    {
        public string Text { get; private set; }
        public string MappingName { get; private set; }
        public int Width { get; private set; }
        public int TxtAlign { get; private set; }

        public Column(string text, string mappingName, int width, int txtAlign)
        {
            Text = text;
            MappingName = mappingName;
            Width = width;
            TxtAlign = txtAlign;
        }
    }
}
