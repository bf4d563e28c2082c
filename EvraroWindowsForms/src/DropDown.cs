using System.Drawing;
using System.Windows.Forms;

namespace Evraro.Windows.Forms
{
    /// <summary>
    /// Shows a control as a pop-up, on the project's ToolStripDropDown.
    /// </summary>
    public class DropDown
    {
        private readonly ToolStripDropDown dropDown = new ToolStripDropDown();

        public DropDown()
        {
            dropDown.Padding = Padding.Empty;
            dropDown.AutoSize = true;
        }

        /// <summary>
        /// Pops the control up with its top-left corner at location (screen coordinates).
        /// </summary>
        public void PopupControl(Control control, Point location)
        {
            dropDown.Items.Clear();
            control.Visible = true;
            ToolStripControlHost host = new ToolStripControlHost(control);
            host.Margin = Padding.Empty;
            host.Padding = Padding.Empty;
            host.AutoSize = false;
            host.Size = control.Size;
            dropDown.Items.Add(host);
            dropDown.Show(location);
        }

        public void Close()
        {
            dropDown.Close();
        }
    }
}
