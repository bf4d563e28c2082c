/*
 * Connects to the update service and then either starts a file sync or hands control to a restart.
 * SyncFile resolves the update host, initializes ProjectManage.Client with those endpoints and
 * checks the version. If the check passes, it starts Synchro and returns true, and
 * FileSync_SynchroFulfill later runs the update and exits. If the check fails, it hooks Reboot,
 * sends a message and returns false. The two GetIPEndPoint overloads turn the client's
 * "address:port" server strings into endpoints.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Diagnostics;
using System.Windows.Forms;


namespace Evraro
{
    /// <summary>
    /// 更新读取请求
    /// </summary>
    public class SyncUpdate
    {
        /// <summary>
        /// 更新请求
        /// </summary>
        public static bool SyncFile()
        {
            List<IPEndPoint> iPEndPointList = new List<IPEndPoint>();
            // Loops until DNS resolution succeeds. The list is cleared on each pass, so a partial
            // fill from a failed try is not kept.
            while (true)
            {
                try
                {
                    iPEndPointList.Clear();
                    // Every resolved address is paired with the same fixed port.
                    IPAddress[] addressList = Dns.GetHostAddresses("soft.update-server.example");
                    foreach (IPAddress address in addressList)
                        iPEndPointList.Add(new IPEndPoint(address, 1224));
                    break;
                }
                catch
                {
                    // Answering No kills the process. Any other result of the timed prompt,
                    // including Yes, runs the lookup again.
                    if (MessageBoxTimeout.Show(10000, "初始化产品信息时发生异常，是否尝试重新连接？", "连接失败", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        Process.GetCurrentProcess().Kill();
                    continue;
                }
            }

            FileVersionInfo fi = FileVersionInfo.GetVersionInfo(Application.ExecutablePath);
            // The Comments field of the running executable's version info is passed as the first
            // argument to Init. A false result shows a message and kills the process, so the lines
            // below run only after Init succeeds.
            if (!ProjectManage.Client.Init(fi.Comments, iPEndPointList.ToArray(), false, 0))
            {
                MessageBoxTimeout.Show(10000, "服务器连接失败!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                Process.GetCurrentProcess().Kill();
            }

            if (ProjectManage.Client.VerifyVer())
            {
                // The completion handler is attached before Synchro is called, so a completion
                // raised during the call is not missed.
                ProjectManage.Client.SynchroFulfill += FileSync_SynchroFulfill;
                ProjectManage.Client.Synchro();
                return true;
            }
            else
            {
                ProjectManage.Client.Reboot += Client_Reboot;
                // The message text joins the action code, the executable path and a flag with '|'.
                // This branch sends ACTION_GO with "true", while Client_Reboot and Dispose send
                // ACTION_SUCCESSGO with an empty flag.
                WINMessageUtil.SendMessage("快讯通无人值守", string.Format("{0}|{1}|{2}", (int)CommonParameter.WINMESSACTION.ACTION_GO, Application.ExecutablePath, "true"));
                return false;
            }
        }

        private static void Client_Reboot()
        {
            WINMessageUtil.SendMessage("快讯通无人值守",
                string.Format("{0}|{1}|{2}", (int)CommonParameter.WINMESSACTION.ACTION_SUCCESSGO, Application.ExecutablePath, ""));
            ProjectManage.Client.ExeUpdate(true, true, "true");
            Application.Exit();
        }

        static void FileSync_SynchroFulfill(bool isError)
        {
            // If the sync failed, the handler returns and the application keeps running without
            // updating.
            if (isError)
                return;
            ProjectManage.Client.ExeUpdate(true, true, "true");
            Application.Exit();
        }

        public static void Dispose()
        {
            WINMessageUtil.SendMessage("快讯通无人值守",
                string.Format("{0}|{1}|{2}", (int)CommonParameter.WINMESSACTION.ACTION_SUCCESSGO, Application.ExecutablePath, ""));
            ProjectManage.Client.Dispose();
        }

        /// <summary>
        /// 获取最优更新服务器
        /// </summary>
        /// <param name="key">暗号</param>
        /// <returns></returns>
        public static IPEndPoint[] GetIPEndPoint(string key)
        {
            // Returns null both when the server list is null and when no entry parses, so the
            // result is never an empty array.
            var svrs = ProjectManage.Client.GetServerList(key);
            if (svrs == null)
                return null;
            List<IPEndPoint> iPEndPointList = new List<IPEndPoint>();
            foreach (string str in svrs)
            {
                try
                {
                    string[] ipp = str.Split(':');
                    // An entry with no colon, or with an address or port that fails to parse,
                    // throws inside the try and is skipped. A port outside the range IPEndPoint
                    // accepts is skipped the same way.
                    iPEndPointList.Add(new IPEndPoint(IPAddress.Parse(ipp[0]), int.Parse(ipp[1])));
                }
                catch { }
            }
            if (iPEndPointList.Count == 0)
                return null;
            return iPEndPointList.ToArray();
        }

        /// <summary>
        /// 用缺省暗号获取最优服务
        /// </summary>
        /// <returns></returns>
        public static IPEndPoint[] GetIPEndPoint()
        {
            // Works like GetIPEndPoint(key), but asks the client for its server list without a
            // key.
            var svrs = ProjectManage.Client.GetServerList();
            if (svrs == null)
                return null;
            List<IPEndPoint> iPEndPointList = new List<IPEndPoint>();
            foreach (string str in svrs)
            {
                try
                {
                    string[] ipp = str.Split(':');
                    iPEndPointList.Add(new IPEndPoint(IPAddress.Parse(ipp[0]), int.Parse(ipp[1])));
                }
                catch { }
            }
            if (iPEndPointList.Count == 0)
                return null;
            return iPEndPointList.ToArray();
        }
    }
    public class Common
    {

    }
}
