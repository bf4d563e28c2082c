using System;
using System.Runtime.InteropServices;

namespace Evraro
{
    /// <summary>
    /// 向其他程序的顶层窗口发送消息
    /// </summary>
    public class WINMessageUtil
    {
        private const int WM_CLOSE = 0x0010;
        private const int WM_COPYDATA = 0x004A;

        [StructLayout(LayoutKind.Sequential)]
        private struct COPYDATASTRUCT
        {
            public IntPtr dwData;
            public int cbData;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string lpData;
        }

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr FindWindow(string className, string windowName);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, ref COPYDATASTRUCT lParam);

        [DllImport("user32.dll")]
        private static extern bool PostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// 以WM_COPYDATA把文本发给标题为title的顶层窗口，找不到窗口时返回false
        /// </summary>
        public static bool SendMessage(string title, string text)
        {
            try
            {
                IntPtr hWnd = FindWindow(null, title);
                if (hWnd == IntPtr.Zero) return false;
                COPYDATASTRUCT data = new COPYDATASTRUCT();
                data.cbData = (text.Length + 1) * 2;
                data.lpData = text;
                SendMessage(hWnd, WM_COPYDATA, IntPtr.Zero, ref data);
                return true;
            }
            catch (DllNotFoundException) { return false; }
            catch (EntryPointNotFoundException) { return false; }
        }

        /// <summary>
        /// 关闭标题为title的顶层窗口
        /// </summary>
        internal static void CloseWindow(string title)
        {
            try
            {
                IntPtr hWnd = FindWindow(null, title);
                if (hWnd != IntPtr.Zero) PostMessage(hWnd, WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
            }
            catch (DllNotFoundException) { }
            catch (EntryPointNotFoundException) { }
        }
    }
}
