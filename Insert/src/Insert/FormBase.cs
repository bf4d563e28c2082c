using System.Drawing;
using System.Windows.Forms;

namespace Insert
{
    /// <summary>
    /// The installer forms' base: a borderless window that the user moves by dragging it.
    /// </summary>
    public class FormBase : Form
    {
        private Point dragStart;
        private Point dragOrigin;
        private bool dragging;

        public FormBase()
        {
            FormBorderStyle = FormBorderStyle.None;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left) return;
            dragging = true;
            dragStart = Control.MousePosition;
            dragOrigin = Location;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (!dragging || e.Button != MouseButtons.Left) return;
            Point now = Control.MousePosition;
            Location = new Point(dragOrigin.X + now.X - dragStart.X, dragOrigin.Y + now.Y - dragStart.Y);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            dragging = false;
        }
    }
}
