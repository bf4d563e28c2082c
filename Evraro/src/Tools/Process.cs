/*
 * Wraps System.Diagnostics.Process to read the current process name, check for a second running
 * instance, kill processes by name and start a program. ProcessExists() passes GetProcessName into
 * the overload that takes a name, which gives a single-instance check.
 */
using System.Text;
using System.Diagnostics;

namespace Evraro.Tools
{
    /// <summary>
	/// Process File Class
	/// </summary>
    public class Process
    {
        /// <summary>
        /// 获取当前进程名
        /// </summary>
        /// <returns></returns>
        public static string GetProcessName()
        {
            string currentProcessName = System.Diagnostics.Process.GetCurrentProcess().ProcessName;

            return currentProcessName;
        }

        /// <summary>
        /// 判断当前进程是否已存在
        /// </summary>
        /// <returns></returns>
        public static bool ProcessExists()
        {
            string currentProcessName = GetProcessName();

            return ProcessExists(currentProcessName);
        }

        /// <summary>
        /// 判断当前进程是否已存在
        /// </summary>
        /// <param name="processName"></param>
        /// <returns></returns>
        public static bool ProcessExists(string processName)
        {
            // More than one match is required because the calling process is counted when it asks
            // about its own name. For any other program, one running copy still returns false.
            return System.Diagnostics.Process.GetProcessesByName(processName).Length > 1;
        }

        /// <summary>
        /// 结束进程
        /// </summary>
        /// <param name="processName"></param>
        public static void KillProcess(string processName)
        {
            // When nothing matches, the array is empty and the loop does nothing.
            System.Diagnostics.Process[] processList = System.Diagnostics.Process.GetProcessesByName(processName);
            if (processList == null)
            {
                return;
            }

            foreach (System.Diagnostics.Process theProcess in processList)
            {
                // Kill is not guarded, so a process that has already exited, or that access rights
                // forbid ending, throws out of the loop and leaves later matches running.
                theProcess.Kill();
            }
        }

        /// <summary>
        /// 调用程序
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="args"></param>
        public static void CallProcess(string fileName, string args)
        {
            ProcessStartInfo start = new ProcessStartInfo();
            start.FileName = fileName;//exe全路径文件名
            start.Arguments = args;//相关参数
            try
            {
                // The using disposes only the returned Process handle; the started program keeps
                // running, and this method does not wait for it.
                using (System.Diagnostics.Process.Start(start)) { }//调用exe文件
            }
            catch (System.Exception ex)
            {
                // A failed start is logged with the file name and the exception message, and the
                // exception is not rethrown.
                SysLog.WriteLog(SR.GetString(SR.Process_CallErr) + fileName + SR.GetString(SR.ErrSuffix), ex.Message);
            }
        }
    }
}
