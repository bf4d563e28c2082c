using System;
using System.IO;

namespace Evraro.Tools
{
    /// <summary>
    /// 系统日志，写在程序旁的SysLog.log
    /// </summary>
    public class SysLog
    {
        private static readonly object _lock = new object();

        private static string LogFile
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SysLog.log"); }
        }

        /// <summary>
        /// 追加一条日志
        /// </summary>
        /// <param name="message">内容</param>
        /// <param name="detail">详细信息</param>
        public static void WriteLog(string message, string detail)
        {
            lock (_lock)
            {
                try
                {
                    File.AppendAllText(LogFile, string.Format("{0:yyyy-MM-dd HH:mm:ss} {1} {2}{3}", DateTime.Now, message, detail, Environment.NewLine));
                }
                catch (IOException) { }
                catch (UnauthorizedAccessException) { }
            }
        }
    }
}
