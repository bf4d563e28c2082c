/*
 * Hides the form against the top, left or right edge of the primary screen's working area, leaving
 * a one-pixel sliver, and slides it back when the cursor returns. OnOverMoveForm records which 5
 * px edge strip the cursor is in, in mouseDock. The constructor registers the form as an
 * application-wide message filter. While an edge is recorded, PreFilterMessage calls OnAutoDock to
 * hide the form on messages 674 or 675 with the cursor outside it, and to restore it on message
 * 512 with the cursor inside it. IsDock reports the last state applied.
 */
namespace Evraro.Windows.Forms
{
    using System;
    using System.Windows.Forms;

    public class DockForm : FormBase, System.Windows.Forms.IMessageFilter
    {
        /// <summary>
        /// Edge the cursor was last found in: 0 top, 1 left, 2 right, -1 none; it picks the edge
        /// OnAutoDock works against, and while it is negative PreFilterMessage does nothing.
        /// </summary>
        private int mouseDock
        {
            get;
            set;
        }

        public bool IsDock
        {
            get;
            private set;
        }

        /// <summary>
        /// The filter is registered for the whole application until the form is disposed, so every
        /// queued message passes through PreFilterMessage.
        /// </summary>
        public DockForm()
        {
            System.Windows.Forms.Application.AddMessageFilter(this);
            this.mouseDock = -1;
        }

        protected override void Dispose(bool disposing)
        {
            // The application-wide filter goes with the form.
            if (disposing) System.Windows.Forms.Application.RemoveMessageFilter(this);
            base.Dispose(disposing);
        }

        protected override void OnOverMoveForm()
        {
            var screen = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea;

            // Strips are 5 px deep, and the top strip is tested first, so a cursor at (2, 2),
            // which lies inside both the top and left strips, selects the top edge.
            if (new System.Drawing.Rectangle(0, 0, screen.Width, 5).Contains(System.Windows.Forms.Control.MousePosition))
            {
                this.mouseDock = 0;
            }
            else if (new System.Drawing.Rectangle(0, 0, 5, screen.Height).Contains(System.Windows.Forms.Control.MousePosition))
            {
                this.mouseDock = 1;
            }
            else if (new System.Drawing.Rectangle(screen.Width - 5, 0, 5, screen.Height).Contains(System.Windows.Forms.Control.MousePosition))
            {
                this.mouseDock = 2;
            }
            else
            {
                this.mouseDock = -1;
            }
        }

        public bool PreFilterMessage(ref Message m)
        {
            if (this.mouseDock < 0)
                return false;
            // The filter returns false in every branch, so no message is ever swallowed; it only
            // watches them to trigger hiding or restoring.
            if (m.Msg == 674 || m.Msg == 675)
            {
                if (this.Bounds.Contains(Control.MousePosition))
                    return false;
                OnAutoDock(true);
            }
            else if (m.Msg == 512)
            {
                if (!this.Bounds.Contains(Control.MousePosition))
                    return false;
                OnAutoDock(false);
            }
            return false;
        }

        protected virtual void OnAutoDock(bool isDock)
        {
            var screen = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea;

            this.IsDock = isDock;
            if (isDock)
            {
                switch (this.mouseDock)
                {
                    case 0:
                        // Leaves one pixel row on screen: with Height 300, Top becomes -299.
                        this.Top = -this.Height + 1;
                        break;
                    case 1:
                        this.Left = -this.Width + 1;
                        break;
                    case 2:
                        this.Left = screen.Width - 1;
                        break;
                }
            }
            else
            {
                switch (this.mouseDock)
                {
                    case 0:
                        this.Top = 0;
                        break;
                    case 1:
                        this.Left = 0;
                        break;
                    case 2:
                        this.Left = Screen.GetWorkingArea(this).Size.Width - this.Width;
                        break;
                }
            }
        }
    }
}
