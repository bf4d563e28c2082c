namespace Evraro.Windows.Forms
{
    using System.Drawing;
    using System.Windows.Forms;

    public partial class FormBase
    {
        private const int WM_MOUSEMOVE = 0x200, WM_LBUTTONDOWN = 0x201, WM_LBUTTONUP = 0x202;
        private bool moving;
        private Point moveStart;
        private Point moveOrigin;

        /// <summary>
        /// Called once the user has finished moving the window by its title band.
        /// </summary>
        protected virtual void OnOverMoveForm()
        {
        }

        /// <summary>
        /// The borderless window moves by dragging its title band (above Padding.Top, off the
        /// buttons); mouse messages still reach the usual handlers.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case WM_LBUTTONDOWN:
                    Point p = PointToClient(Control.MousePosition);
                    if (WindowState == FormWindowState.Normal && p.Y >= 0 && p.Y < Padding.Top && !ButtonList.Exists(b => b.Visible && b.Bounds.Contains(p)))
                    {
                        moving = true;
                        moveStart = Control.MousePosition;
                        moveOrigin = Location;
                        Capture = true;
                    }
                    break;
                case WM_MOUSEMOVE:
                    if (moving)
                    {
                        Point now = Control.MousePosition;
                        Location = new Point(moveOrigin.X + now.X - moveStart.X, moveOrigin.Y + now.Y - moveStart.Y);
                    }
                    break;
                case WM_LBUTTONUP:
                    if (moving)
                    {
                        moving = false;
                        Capture = false;
                        OnOverMoveForm();
                    }
                    break;
            }
            base.WndProc(ref m);
        }
    }
}
