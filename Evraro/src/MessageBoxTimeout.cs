/*
 * Shows a standard message box and closes it after a delay with a WinForms timer. It returns
 * DialogResult.None when the timer closed it, otherwise the button result.
 */
using System;
using System.Windows.Forms;

namespace Evraro
{
    /// <summary>
    /// 到时自动关闭的消息框
    /// </summary>
    public class MessageBoxTimeout
    {
        /// <summary>
        /// 显示消息框，milliseconds毫秒后自动关闭并返回DialogResult.None
        /// </summary>
        public static DialogResult Show(int milliseconds, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            bool timedOut = false;
            using (Timer timer = new Timer())
            {
                // The timer needs a positive interval, so zero or a negative value becomes 1 ms.
                timer.Interval = Math.Max(milliseconds, 1);
                timer.Tick += delegate
                {
                    timer.Stop();
                    timedOut = true;
                    // The tick runs in the message loop of the modal box. It closes a modal open
                    // form whose title equals the caption, or else closes the window through
                    // WINMessageUtil by caption.
                    foreach (Form form in Application.OpenForms)
                    {
                        if (form.Modal && form.Text == caption)
                        {
                            form.Close();
                            return;
                        }
                    }
                    WINMessageUtil.CloseWindow(caption);
                };
                timer.Start();
                DialogResult result = MessageBox.Show(text, caption, buttons, icon);
                return timedOut ? DialogResult.None : result;
            }
        }
    }
}
