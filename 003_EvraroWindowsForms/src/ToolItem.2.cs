using System.Windows.Forms;

namespace Evraro.Windows.Forms
{
    /// <summary>
    /// Raised with the toolbar item that was clicked.
    /// </summary>
    public delegate void ToolItemClickEventHandler(ToolItem item);

    public enum ToolItemType
    {
        Button,
        RadioButton,
        Label
    }
}
