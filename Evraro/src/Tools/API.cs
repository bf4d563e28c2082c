using System.Runtime.InteropServices;

namespace Evraro.Tools
{
    /// <summary>
    /// Windows API
    /// </summary>
    public class API
    {
        [StructLayout(LayoutKind.Sequential)]
        public struct SystemTime
        {
            public ushort wYear;
            public ushort wMonth;
            public ushort wDayOfWeek;
            public ushort wDay;
            public ushort wHour;
            public ushort wMinute;
            public ushort wSecond;
            public ushort wMilliseconds;
        }

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool SetLocalTime(ref SystemTime time);
    }

    /// <summary>
    /// MSXML2.XMLHTTP 的 COM 接口（按名称调用）
    /// </summary>
    [ComImport, Guid("ED8C108D-4349-11D2-91A4-00C04F7969E8"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IXMLHttpRequest
    {
        void open(string method, string url, object async, object user, object password);
        void setRequestHeader(string header, string value);
        string getAllResponseHeaders();
        void send(object body);
        int readyState { get; }
    }
}
