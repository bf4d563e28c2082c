using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace URunApp
{
    /// <summary>
    /// 升级启动器：等待程序退出，把工作目录中同步好的文件移入程序目录，再按需启动程序。
    /// 参数：产品标识|版本|主文件|启动参数|是否启动|程序路径(空格为_)|是否显示窗口
    /// </summary>
    static class Program
    {
        static int Main(string[] args)
        {
            string[] vals = string.Join(" ", args).Split('|');
            if (vals.Length < 7) return 1;

            string exePath = vals[5];
            if (!File.Exists(exePath) && File.Exists(exePath.Replace('_', ' '))) exePath = exePath.Replace('_', ' ');
            string targetFolder = Path.GetDirectoryName(Path.GetFullPath(exePath));

            WaitForExit(Path.GetFileNameWithoutExtension(exePath), 30000);

            string sourceFolder = Environment.CurrentDirectory;
            string self = Path.GetFullPath(typeof(Program).Assembly.Location);
            foreach (string file in Directory.GetFiles(sourceFolder, "*", SearchOption.AllDirectories))
            {
                if (Path.GetFullPath(file) == self) continue;
                string target = Path.Combine(targetFolder, file.Substring(sourceFolder.Length).TrimStart(Path.DirectorySeparatorChar));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                if (File.Exists(target)) File.Delete(target);
                File.Move(file, target);
            }

            if (bool.Parse(vals[4]))
            {
                ProcessStartInfo info = new ProcessStartInfo(exePath, vals[3]);
                info.WorkingDirectory = targetFolder;
                if (!bool.Parse(vals[6]))
                {
                    info.WindowStyle = ProcessWindowStyle.Hidden;
                    info.CreateNoWindow = true;
                }
                Process.Start(info);
            }
            return 0;
        }

        /// <summary>
        /// 等待同名进程退出，最多timeout毫秒
        /// </summary>
        private static void WaitForExit(string processName, int timeout)
        {
            int self = Process.GetCurrentProcess().Id;
            Stopwatch watch = Stopwatch.StartNew();
            foreach (Process process in Process.GetProcessesByName(processName))
            {
                if (process.Id == self) continue;
                try { process.WaitForExit(Math.Max(timeout - (int)watch.ElapsedMilliseconds, 0)); }
                catch (InvalidOperationException) { }
            }
        }
    }
}
