/*
 * Describes one menu entry: its key Name, its text, an optional image key, and its Type, which
 * decides what a click does. Bounds is set while painting and used for hit testing.
 */
using System;
using System.Drawing;

namespace Evraro.Windows.Forms
{
    public class ToolItem
    {
        public ToolItemGroup Group { get; internal set; }
        public string ImageKey { get; set; }
        public Image Image { get; set; }
        public string Name { get; private set; }
        public string Text { get; set; }
        public ToolItemType Type { get; set; }
        public object Tag { get; set; }
        internal RectangleF Bounds { get; set; }
        public bool Visible { get; set; }
        public ToolItem(string name, string text, ToolItemType type)
        {
            Visible = true;
            this.ImageKey = "";
            this.Name = name;
            this.Text = text;
            this.Type = type;
        }
    }

    /// <summary>
    /// Receives the clicked or newly selected item.
    /// </summary>
    public delegate void ToolItemClickEventHandler(ToolItem item);

    public enum ToolItemType
    {
        Button,
        RadioButton,
        Label
    }
}
