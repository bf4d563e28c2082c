/*
 * Holds a named set of ToolItems keyed by Name, along with the hovered and selected items, and
 * pushes changes to its owning MenuList. A change of MouseItem invalidates the control. A new
 * SelectItem goes through the control's click handling, while clearing it only refreshes.
 * ToolStrip is set by MenuList.AddGroup and must be set before either setter changes a value.
 */
using System;
using System.Collections.Generic;

namespace Evraro.Windows.Forms
{
    public class ToolItemGroup
    {
        private ToolItem mouseItem, selectItem;

        public MenuList ToolStrip { get; internal set; }
        public int Spacing { get; set; }

        public ToolItem MouseItem
        {
            get
            {
                return mouseItem;
            }
            set
            {
                if (value == null)
                {
                    if (mouseItem == null) return;
                    mouseItem = null;
                    ToolStrip.Invalidate();
                }
                else
                {
                    // Equals is reference equality for ToolItem, so only a different item object
                    // counts as a change and triggers a repaint.
                    if (value.Equals(mouseItem)) return;
                    mouseItem = value;
                    this.ToolStrip.Invalidate();
                }
            }
        }
        public ToolItem SelectItem
        {
            get
            {
                return selectItem;
            }
            set
            {
                if (value == null)
                {
                    if (selectItem == null) return;
                    selectItem = null;
                    ToolStrip.Refresh();
                }
                else
                {
                    if (value.Equals(selectItem)) return;
                    // Items that are not in this group are ignored, so the selection always stays
                    // inside the group.
                    if (!this.Items.ContainsValue(value)) return;
                    selectItem = value;
                    // Repaints and raises ToolItemClick for the new selection.
                    this.ToolStrip.OnToolItemClick(selectItem);
                }
            }
        }
        public int SelectIndex
        {
            set
            {
                // Out of range indexes are ignored, and the current selection is kept.
                if (value < 0) return;
                if (value > this.Items.Count - 1) return;
                this.SelectItem = GetItem(value);
            }
            get
            {
                if (selectItem == null) return -1;
                else
                {
                    int i = 0;
                    // The position is found by matching keys against the selected item's Name, in
                    // dictionary enumeration order.
                    foreach (string key in this.Items.Keys)
                    {
                        if (key == selectItem.Name) return i;
                        i++;
                    }
                    return -1;
                }
            }
        }
        public string Name { get; private set; }
        public bool Visible { get; set; }
        internal Dictionary<string, ToolItem> Items { get; private set; }

        #region Open
        
        /// <summary>
        /// An item with an existing Name replaces the earlier entry. The first RadioButton added
        /// becomes selected by setting the field directly, so nothing repaints and no event is
        /// raised.
        /// </summary>
        public ToolItem AddItem(ToolItem item)
        {
            item.Group=this;
            Items[item.Name]=item;
            if (item.Type == ToolItemType.RadioButton)
            {
                if(selectItem==null)selectItem = item;
            }
            return item;
        }
        public ToolItem AddItem(string name, string text, ToolItemType type)
        {
            ToolItem item = new ToolItem(name, text, type);
            item.Group = this;
            Items[name]=item;
            if (type == ToolItemType.RadioButton)
            {
                if (selectItem == null) selectItem = item;
            }
            return Items[name];
        }
        /// <summary>
        /// Walks the keys to reach the index, so the cost grows with the item count; an out of
        /// range index gives null.
        /// </summary>
        public ToolItem GetItem(int index)
        {
            if (index < 0) return null;
            int i = 0;
            foreach (string key in Items.Keys)
            {
                ToolItem item = Items[key];
                if (i == index)
                {
                    return item;
                }
                i++;
            }
            return null;
        }
        public ToolItem GetItem(string name)
        {
            if(!Items.ContainsKey(name))return null;
            return Items[name];
        }
        #endregion 

        public ToolItemGroup(string name)
        {
            Visible = true;
            Name = name;
            Items = new Dictionary<string,ToolItem>(); 
            // Extra height that MenuList adds to each row of this group.
            Spacing = 4;
        }
    }
}
