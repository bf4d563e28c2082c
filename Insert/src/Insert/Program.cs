using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Evraro.ProjectManage;

namespace Insert
{
    public static class Program
    {
        /// <summary>
        /// The installer: connects to the product's update server, then runs the updater and
        /// uninstaller for /u and the setup wizard for any other argument.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            // The product key is the executable's Comments, as SyncUpdate reads it.
            string key = FileVersionInfo.GetVersionInfo(Application.ExecutablePath).Comments;
            IPEndPoint[] servers;
            try
            {
                servers = Array.ConvertAll(Dns.GetHostAddresses("soft.updates.example"), ip => new IPEndPoint(ip, 1224));
            }
            catch (SocketException)
            {
                servers = new IPEndPoint[0];
            }
            if (!Client.Init(key, servers))
            {
                MessageBox.Show("服务器连接失败!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            Application.EnableVisualStyles();
            if (args.Length > 0 && args[0] == "/u")
                Application.Run(new UninstallForm());
            else
                Application.Run(new SetupForm(args.Length > 0 ? args[0] : null));
        }

        /// <summary>
        /// Starts a file; a showCmd of 0 (SW_HIDE) starts it without a window.
        /// </summary>
        public static void ProcessStart(string fileName, int showCmd)
        {
            ProcessStartInfo info = new ProcessStartInfo(fileName);
            if (showCmd == 0)
            {
                info.WindowStyle = ProcessWindowStyle.Hidden;
                info.CreateNoWindow = true;
            }
            try
            {
                Process.Start(info);
            }
            catch (Exception) { }
        }
    }
}
