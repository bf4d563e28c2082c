/*
 * Subclasses a drop-down and a control host with empty OnPaint overrides, so neither runs the base
 * class painting.
 */
using System.Windows.Forms;

namespace Evraro.Windows.Forms
{
    public class ToolStripDropDown : System.Windows.Forms.ToolStripDropDown
    {
        protected override void OnPaint(PaintEventArgs e)
        {
        }
    }

    public class ToolStripControlHost : System.Windows.Forms.ToolStripControlHost
    {
        public ToolStripControlHost(Control c) : base(c) { }

        protected override void OnPaint(PaintEventArgs e)
        {
        }
    }
}
