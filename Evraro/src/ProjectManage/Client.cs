/*通过Tcp，客户端与服务器交互*/
using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using Ax.Net;
using System.Threading;
using Evraro.Tools;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Xml;
using System.IO;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Resources;

namespace Evraro.ProjectManage
{
    /// <summary>
    /// Static facade over one shared connection that works as request and reply. A method sends a
    /// packet, then SyncSignal(0) blocks until _client_Received stores the reply in _revBody and
    /// signals, or a 30-second timer gives up. Because _revBody and _mre are single shared fields,
    /// only one request may be outstanding at a time.
    /// </summary>
    public class Client
    {
        /// <summary>
        /// Set by _Close to mark a pending close. CheckConnect and Dispose clear it, which makes
        /// DoCloseThread give up.
        /// </summary>
        private static bool _disposing;
        /// <summary>
        /// Captured by Synchro, so progress and completion events from the sync thread are posted
        /// back to the caller's context.
        /// </summary>
        private static SynchronizationContext _syncContext;
        /// <summary>
        /// The one event that blocks request callers; SyncSignal(0) resets it after each wait.
        /// </summary>
        private static ManualResetEvent _mre;
        /// <summary>
        /// The TcpWork learned from the first ConnectChanged event; null until then.
        /// </summary>
        private static TcpWork _client;
        private static Evraro.Net.TcpClient _tcpClient;
        /// <summary>
        /// "path|time" entries built by VerifyVer and consumed by SyncFiles.
        /// </summary>
        private static string[] _files;
        private static byte _broadcastType;

        private static List<string> _exclude;
        private static string _rootFolder;
        private static string _targetFolder;

        /// <summary>
        /// Reply to the last request, typed by mark: byte[] for FileData, string for ProductVer,
        /// string[] for GetServerList and int for upload replies. _client_Received clears it to
        /// null first, so a reply without data reads as failure.
        /// </summary>
        private static object _revBody;
        /// <summary>
        /// True while a caller is blocked. Whoever clears it first under the lock calls Set, so a
        /// reply and a timeout never both release the event.
        /// </summary>
        private static bool _timerEnabled;
        /// <summary>
        /// Counts waits, so a timeout item from an earlier wait can see it is stale.
        /// </summary>
        private static int _waitCount;
        /// <summary>
        /// Set by Synchro when no file list exists yet. It changes the version request and keeps
        /// all entries in VerifyVer, and allows one special entry in SyncFiles.
        /// </summary>
        private static bool _getDebug;
        private static bool _autoClose;

        /// <summary>
        /// Sets default folders and subscribes the three connection handlers once for the process.
        /// RootFolder is a staging folder whose name ends in the current tick count, so each
        /// process gets its own.
        /// </summary>
        static Client()
        {
            _files = null;
            TargetFolder = Application.StartupPath;
            RootFolder = Environment.GetEnvironmentVariable(u.eg(333657621)) + u.eg(333657602) + DateTime.Now.Ticks.ToString();

            _mre = new ManualResetEvent(false);
            _tcpClient = new Evraro.Net.TcpClient();
            _tcpClient.ConnectChanged += _client_ConnectChanged;
            _tcpClient.Reconnected += _client_Reconnected;
            _tcpClient.Received += _client_Received;
        }

        public Client() { }

        /// <summary>
        /// Debug调试时是否进行调试连接
        /// </summary>
        public static bool DebugUpdata
        {
            get { return _debugUpdata; }
            set { _debugUpdata = value; }
        }

        private static bool _debugUpdata;

        /// <summary>
        /// 安装信息
        /// </summary>
        public static InstallInfo InstallInfo 
        {
            get { return _installInfo; }
        }

        private static InstallInfo _installInfo;

        private static void SetInstallInfo(InstallInfo installInfo)
        {
            _installInfo = installInfo;
        }

        /// <summary>
        /// 更新说明
        /// </summary>
        public static string UpdateDesc
        {
            get { return _updateDesc; }
        }

        private static string _updateDesc;

        private static void SetUpdateDesc(string value)
        {
            _updateDesc = value;
        }

        /// <summary>
        /// 产品的主文件
        /// </summary>
        public static string MainFile
        {
            get { return _mainFile; }
        }

        private static string _mainFile;

        private static void SetMainFile(string value)
        {
            _mainFile = value;
        }

        /// <summary>
        /// 默认安装路径
        /// </summary>
        public static string DefaultInstallPath
        {
            get { return _defaultInstallPath; }
        }

        private static string _defaultInstallPath;

        private static void SetDefaultInstallPath(string value)
        {
            _defaultInstallPath = value;
        }

        /// <summary>
        /// 安装界面的背景图片
        /// </summary>
        public static System.Drawing.Image InstallImage
        {
            get { return _installImage; }
        }

        private static System.Drawing.Image _installImage;

        private static void SetInstallImage(System.Drawing.Image image)
        {
            _installImage = image;
        }

        /// <summary>
        /// 卸载界面的背景图片
        /// </summary>
        public static System.Drawing.Image UnInstallImage
        {
            get { return _unInstallImage; }
        }

        private static System.Drawing.Image _unInstallImage;

        private static void SetUnInstallImage(System.Drawing.Image image)
        {
            _unInstallImage = image;
        }

        /// <summary>
        /// 获取或设置根文件夹
        /// </summary>
        public static string RootFolder 
        {
            get { return _rootFolder; }
            set
            {
                // Appends the u.eg(333657602) suffix unless it is already there, so later code can
                // concatenate relative paths directly. A null value throws.
                if (!value.EndsWith(u.eg(333657602))) value += u.eg(333657602);
                _rootFolder = value;
            }
        }

        /// <summary>
        /// 获取或设置目标文件夹
        /// </summary>
        public static string TargetFolder
        {
            get { return _targetFolder; }
            set
            {
                if (!value.EndsWith(u.eg(333657602))) value += u.eg(333657602);
                _targetFolder = value;
            }
        }

        /// <summary>
        /// 文件同步完成
        /// </summary>
        public static bool IsSyncFulfill
        {
            get { return _isSyncFulfill; }
        }

        private static bool _isSyncFulfill;

        private static void SetSyncFulfill(bool isSyncFulfill)
        {
            _isSyncFulfill = isSyncFulfill;
        }

        /// <summary>
        /// 连接到服务器
        /// </summary>
        /// <param name="ipEP">服务端的网络地址</param>
        /// <returns>返回true为成功</returns>
        private static bool ConnectServer(IPEndPoint[] ipEP)
        {
            // Returns false when a work is already known.
            if (_client != null) return false;
            _tcpClient.Connect(ipEP, _broadcastType);

            // Blocks until the install info exchange ends or fails. A Connect event sends
            // InstInfo; the server's InstInfo reply makes _client_Received send the product name
            // without signalling. The UpdateDesc reply is parsed and then signals. Failure signals
            // at once. Otherwise the 30-second timeout releases it.
            SyncSignal(0);
            if (_client == null) return false;

            return _client.State == SocketState.Connect;
        }

        /// <summary>
        /// Runs on TcpWork's pool or reader thread.
        /// </summary>
        private static void _client_ConnectChanged(WorkBase work, SocketState state)
        {
            switch (state)
            {
                case SocketState.Connect:
                    // The first Connect remembers the work. Later Connect events on the same work
                    // (after CheckConnect reopens it) go to _ConnectedServer.
                    if (_client == null)
                    {
                        _client = (TcpWork)work;

                        // Mark 11 is sent only when the line is meant to stay open.
                        if (!_autoClose) _client.SendPacket(string.Empty, 11, null);

                    }
                    else _ConnectedServer();

                    // Install info is requested on every connect; its reply drives the exchange
                    // that ends ConnectServer's or CheckConnect's wait.
                    _client.SendPacket(string.Empty, (byte)EMark.InstInfo, null);
                    break;
                case SocketState.Abnormal:
                    // Wakes any waiting request early; the caller then checks State or _revBody.
                    SyncSignal(1);
                    break;
                case SocketState.Failure://连接服务器失败
                    SyncSignal(1);
                    // With autoClose a failure is final.
                    if (_autoClose) break;

                    // The failed work is kept, so _client is non-null afterwards.
                    if (_client == null)_client = (TcpWork)work;
                    // Once install info has arrived before, the same work retries at once; each
                    // further failure comes back here and tries again.
                    if (InstallInfo.Version != null) work.Connect();
                    break;
            }
        }

        /// <summary>
        /// 新增（或重新连接完成）
        /// </summary>
        private static void _client_Reconnected(WorkBase work)
        {
            _ConnectedServer();
        }

        /// <summary>
        /// After a reconnect, asks for install info if it never arrived, otherwise resends mark 11
        /// unless autoClose.
        /// </summary>
        private static void _ConnectedServer()
        {
            if (InstallInfo.Version == null)
            {
                _client.SendPacket(string.Empty, (byte)EMark.InstInfo, null);
            }
            else
            {
                if (!_autoClose) _client.SendPacket(string.Empty, 11, null);
            }
        }

        /// <summary>
        /// 收到数据包
        /// </summary>
        private static void _client_Received(WorkBase work, ReceiveData e)
        {
            // Marks above 99 are application packets. They go to Received without touching
            // _revBody or waking a waiter.
            if (e.Mark > 99)
            {
                _RaiseReceived(work, e);
                return;
            }
            // Cleared first, so a reply without usable data leaves null, which waiting callers
            // treat as failure.
            _revBody = null;
            EMark mark = (EMark)e.Mark;
            TcpWork worker = (TcpWork)work;
            switch (mark)
            {
                case EMark.InstInfo://提交安装产品名称,服务端应接着发更新说明
                    // Answers with the product name under the UpdateDesc mark and returns without
                    // signalling, so the waiter keeps waiting for the description. ASCII turns
                    // non-ASCII characters into '?'. An empty name falls through and signals.
                    if (InstallInfo.Name.Length > 0)
                    {
                        if (!worker.SendPacket(string.Empty, (byte)EMark.UpdateDesc, Encoding.ASCII.GetBytes(InstallInfo.Name)))
                        { SyncSignal(1); }
                        return;
                    }
                    break;
                case EMark.UpdateDesc://安装信息
                    if (e.Data != null)
                    {
                        // The payload is compressed UTF-8 XML that ParseXml turns into InstallInfo
                        // fields.
                        string description = Encoding.UTF8.GetString(Encryption.ZipDecompress(e.Data));
                        ParseXml(description);
                    }
                    break;
                case EMark.FileData://服务端根据产品名称和文件路径，返回指定文件的二进制数据
                    _revBody = e.Data;
                    break;
                case EMark.ProductVer://接收到文件版本列表
                    // A ';'-separated list that VerifyVer takes apart.
                    if (e.Data != null)
                        _revBody = Encoding.UTF8.GetString(e.Data);
                    break;
                case EMark.GetServerList://接收到服务端列表
                    if (e.Data != null)
                    {
                        // One entry per line; blank lines are dropped.
                        string[] vals = Encoding.ASCII.GetString(e.Data).Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                        _revBody = vals;
                    }
                    break;
                case EMark.Uploadin:
                case EMark.UploadEnd:
                case EMark.UploadinAndEnd:
                case EMark.UploadinAndEnd_Yes:
                    // The first byte is the status, or 0 without data. Upload callers treat 0 as
                    // refused.
                    if (e.Data == null) _revBody = 0;
                    else _revBody = (int)e.Data[0];
                    break;
                case EMark.Reboot://服务端通知重启
                    // A restart notice also falls through to the signal below.
                    _OnReboot();
                    break;
            }
            // Every path except the InstInfo exchange wakes the waiter. When nobody waits,
            // _timerEnabled is false and SyncSignal(1) does nothing.
            SyncSignal(1);
        }

        /// <summary>
        /// 同步线程阻塞
        /// </summary>
        private static void SyncSignal(int state)
        {
            // 0 waits, 1 releases, 2 shuts down. A Set that lands before WaitOne still releases
            // the waiter, because Reset only follows the wait.
            switch (state)
            {
                case 0:
                    _timerEnabled = true;
                    // The timeout item carries the new wait number.
                    ThreadPool.QueueUserWorkItem(new WaitCallback(_closeWaitOne), ++_waitCount);
                    _mre.WaitOne();
                    _mre.Reset();
                    break;
                case 1:
                    lock (_mre)
                    {
                        // A reply or timeout with no active wait is ignored, so a stray Set cannot
                        // let the next wait pass at once.
                        if (!_timerEnabled) break;

                        _timerEnabled = false;
                        _mre.Set();
                    }
                    break;
                case 2:
                    _timerEnabled = false;
                    // After Close, any later WaitOne throws ObjectDisposedException.
                    _mre.Close();
                    break;
            }
        }

        /// <summary>
        /// Releases the wait it was queued for after 30 s. If wait 3 got its reply and wait 4 has
        /// started, the old item sees 3 != 4 and returns, so it cannot cut wait 4 short.
        /// </summary>
        private static void _closeWaitOne(object state)
        {
            Thread.Sleep(30000);

            if (!_timerEnabled || (int)state != _waitCount) return;

            SyncSignal(1);
        }

        /// <summary>
        /// 分析xml字符串
        /// </summary>
        private static void ParseXml(string xmlString)
        {
            // Wrapping the reply in a root element lets a fragment load. Text that still fails to
            // parse leaves InstallInfo unchanged, with Version still null.
            string xml = string.Format("<root>{0}</root>", xmlString);
            XmlDocument doc = new XmlDocument();
            try
            {
                doc.LoadXml(xml);
            }
            catch
            {
                return;
            }

            // All settings come from attributes of the first element.
            XmlNode root = doc.SelectSingleNode("root").ChildNodes[0];
            SetMainFile(root.Attributes["MainFile"].Value);
            InstallInfo.CompanyName = root.Attributes["CompanyName"].Value;
            InstallInfo.HomeUrl = root.Attributes["HomeUrl"].Value;
            string iconPath = root.Attributes["IconPath"].Value; ;
            // An empty IconPath falls back to the main file.
            InstallInfo.IconPath = iconPath == null || iconPath.Length == 0 ? MainFile : iconPath;
            InstallInfo.ProductName = root.Attributes["ProductName"].Value;
            InstallInfo.Version = root.Attributes["Version"].Value;
            SetDefaultInstallPath(root.Attributes["DefaultInstallPath"].Value);

            // Lowercased first-level folder names, one per line, that SyncFiles and VerifyVer
            // compare with the first segment of each path.
            string exclude = root.Attributes["Exclude"].Value.ToLower();
            _exclude = new List<string>(exclude.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries));

            string image = root.Attributes["InstallImage"].Value;
            if (image.Length > 0)
            {
                MemoryStream image_stream = new MemoryStream(Convert.FromBase64String(image));
                // The decoded bitmap is copied so the stored image does not depend on the stream,
                // which GDI+ needs open and which is disposed next.
                using (Bitmap bitmap = new Bitmap(image_stream)) SetInstallImage(new Bitmap(bitmap));
                image_stream.Dispose();
            }
            image = root.Attributes["UnInstallImage"].Value;
            if (image.Length > 0)
            {
                MemoryStream image_stream = new MemoryStream(Convert.FromBase64String(image));
                using (Bitmap bitmap = new Bitmap(image_stream)) SetUnInstallImage(new Bitmap(bitmap));
                image_stream.Dispose();
            }
        }

        /// <summary>
        /// 客户端是否正在同步
        /// </summary>
        public static bool Syncing
        {
            get { return _syncing; }
        }

        private static bool _syncing;

        private static void SetSyncing(bool value)
        {
            _syncing = value;
        }

        /// <summary>
        /// 同步工作
        /// </summary>
        private static void SyncWork(object state)
        {
            SyncFiles();
            SetSyncing(false);
        }

        /// <summary>
        /// Downloads every listed file that needs it into the staging RootFolder, stamped with the
        /// server time. Up-to-date or excluded files are only counted. Any failure raises
        /// SynchroFulfill(true) and stops; a full pass raises it with false. The target folder
        /// itself is not written here.
        /// </summary>
        private static void SyncFiles()
        {
            int fileCount = _files.Length;
            int curIndex = 0;
            foreach (string str in _files)
            {
                string[] fi = str.Split(new char[] { '|' });
                // Entries without a time are skipped and not counted, so progress may then end
                // below fileCount.
                if (fi.Length < 2)
                    continue;
                // Paths that resolve outside RootFolder, such as "..\x", are skipped.
                if (!IsInsideFolder(RootFolder, fi[0]))
                    continue;

                //创建不存在的目录
                int k = fi[0].LastIndexOf('\\');
                // For "a\b\c.dll", k is the last backslash, so RootFolder + "a\b" is created.
                if (k > -1)
                {
                    string dir = fi[0].Substring(0, k);
                    if (!Directory.Exists(RootFolder + dir))
                        Directory.CreateDirectory(RootFolder + dir);
                }

                // The entry equal to u.eg(333658102) is fetched only on a _getDebug pass.
                if (fi[0] == u.eg(333658102))
                {
                    if (!_getDebug) continue;
                }
                // Only files already present in the target can be skipped; missing ones are always
                // downloaded.
                if (File.Exists(TargetFolder + fi[0]))
                {
                    //是否排除同步
                    if (_exclude.Count > 0)
                    {
                        // Takes the lowercased first segment, for example "Data\x.db" gives
                        // "data". An excluded file counts as done without a download.
                        string tstr = fi[0].ToLower();
                        k = tstr.IndexOf('\\');
                        if (k > 0) tstr = tstr.Substring(0, k);
                        if (_exclude.Contains(tstr))
                        {
                            curIndex++;
                            _sendOrPostCallback(_progressChanged, new int[] { curIndex, fileCount });
                            continue;
                        }
                    }

                    //时间未改变
                    if (new FileInfo(TargetFolder + fi[0]).LastWriteTime >= DateTime.Parse(fi[1]))
                    {
                        // A target at least as new as the listed time counts as done.
                        curIndex++;
                        _sendOrPostCallback(_progressChanged, new int[] { curIndex, fileCount });
                        continue;
                    }
                }

                // SynchroFile is raised before each request, posted to the captured context.
                _sendOrPostCallback(_syncFile, fi[0]);

                // The request is "product|path". A failed send ends the sync as failed.
                if (!_client.SendPacket(string.Empty, (byte)EMark.FileData, Encoding.UTF8.GetBytes(InstallInfo.Name + '|' + fi[0])))
                {
                    _sendOrPostCallback(_syncFulfill, true);
                    return;
                }

                SyncSignal(0);
                // With no data returned, the whole staging folder is deleted. Remove strips the
                // trailing separator so Directory.Delete gets the folder path.
                if (_revBody == null)
                {
                    Directory.Delete(RootFolder.Remove(RootFolder.Length - 1), true);//删除同步文件夹

                    _sendOrPostCallback(_syncFulfill, true);
                    return;
                }

                byte[] buf = (byte[])_revBody;
                if (buf.Length == 0)
                {
                    Directory.Delete(RootFolder.Remove(RootFolder.Length - 1), true); //删除同步文件夹

                    _sendOrPostCallback(_syncFulfill, true);
                    return;
                }
                string fileName = fi[0];
                // A name ending in u.eg(333658076) whose part before the last four characters
                // parses as a float is written to MainFile's path instead of its own.
                if (fileName.EndsWith(u.eg(333658076)))//通讯录增量，追加文件
                {
                    float ver = 0F;
                    if (Single.TryParse(fileName.Remove(fileName.Length - 4), out ver))
                    {
                        fileName = MainFile;
                    }
                }
                // Checked again because the name may now be MainFile, which comes from the
                // server's XML.
                if (!IsInsideFolder(RootFolder, fileName))
                {
                    _sendOrPostCallback(_syncFulfill, true);
                    return;
                }
                try
                {
                    File.WriteAllBytes(RootFolder + fileName, Encryption.ZipDecompress(buf));
                    // Stamps the server time, so the next comparison treats the file as current.
                    new FileInfo(RootFolder + fileName).LastWriteTime = DateTime.Parse(fi[1]);
                }
                catch
                {
                    _sendOrPostCallback(_syncFulfill, true);
                    return;
                }

                curIndex++;
                _sendOrPostCallback(_progressChanged, new int[] { curIndex, fileCount });
            }
            _sendOrPostCallback(_syncFulfill, false);

            // Only a complete pass closes the line under autoClose.
            if (_autoClose) _Close();
        }

        /// <summary>
        /// 判断相对路径是否位于指定文件夹内
        /// </summary>
        private static bool IsInsideFolder(string folder, string relativePath)
        {
            // For folder C:\r\ and "..\x" the full path is C:\x, which lacks the prefix, so false.
            // The separator added to the base stops C:\r2 from matching C:\r. Bad path characters
            // throw and give false.
            try
            {
                string basePath = Path.GetFullPath(folder);
                if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    basePath += Path.DirectorySeparatorChar;
                string fullPath = Path.GetFullPath(folder + relativePath);
                return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 下载文件
        /// </summary>
        public static bool DownFile(string file)
        {
            // Unlike SyncFiles, writes straight into the program folder and stamps the current
            // time. False when the send fails, no data comes back or the write fails.
            if (!_client.SendPacket(string.Empty, (byte)EMark.FileData, Encoding.UTF8.GetBytes(InstallInfo.Name + '|' + file))) return false;

            SyncSignal(0);
            if (_revBody == null) return false;
            byte[] buf = (byte[])_revBody;
            try
            {
                File.WriteAllBytes(Application.StartupPath + '\\' + file, Encryption.ZipDecompress(buf));
                new FileInfo(Application.StartupPath + '\\' + file).LastWriteTime = DateTime.Now;
            }
            catch { return false; }
            return true;
        }

        public static void Close()
        {
            _Close();
        }

        private static void _Close()
        {
            // Only the first call queues the close; repeats while it is pending are ignored.
            if (_disposing) return;

            _disposing = true;
            ThreadPool.QueueUserWorkItem(new WaitCallback(DoCloseThread));
        }

        private static void DoCloseThread(object state)
        {
            if (_autoClose)
            {
                // With autoClose, waits up to 30 s (60 × 500 ms). A new request through
                // CheckConnect, or Dispose, clears _disposing and cancels the close, so quick
                // follow-up calls keep the line open.
                for (int i = 0; i < 60; i++)
                {
                    if (!_disposing) return;
                    Thread.Sleep(500);
                }
            }

            if (!_disposing || _client == null) return;

            // Closing sets Dispose, which CheckConnect can reopen later.
            _client.Close(true);
        }

        /// <summary>
        /// 检查有否变化，同时 检查服务端和客户端是否连接
        /// </summary>
        private static bool CheckConnect()
        {
            // Cancels a pending close, so DoCloseThread does not close the line under this
            // request.
            _disposing = false;
            if (Syncing)
            {
                SysLog.WriteLog(u.eg(333658057), string.Empty);
                return false;
            }

            if (_client == null) return false;

            // Only a closed (Dispose) line is reopened here. Reconnecting (Abnormal) or Failure
            // return false.
            if (_client.State == SocketState.Connect) return true;
            if (_client.State != SocketState.Dispose) return false;

            // Reopening fires Connect with _client set, which runs _ConnectedServer and the
            // InstInfo request; the reply ends the wait.
            _client.Connect();

            SyncSignal(0);
            return _client.State == SocketState.Connect;
        }

        private static void _sendOrPostCallback(SendOrPostCallback callback, object state)
        {
            // Without a captured context the callback runs directly on the calling thread.
            if (_syncContext == null)
                callback(state);
            else
                _syncContext.Post(callback, state);
        }

        [Category("行为")]
        [Description("文件同步之前触发")]
        public static event SynchroFileEventHandler SynchroFile;

        private static void _syncFile(string value)
        {
            if (SynchroFile == null) return;
            SynchroFile(value);
        }

        /// <summary>
        /// This overload matches SendOrPostCallback, so it can be posted.
        /// </summary>
        private static void _syncFile(object state)
        {
            _syncFile(state.ToString());
        }

        [Category("行为")]
        [Description("文件同步进度值改变后触发")]
        public static event ProgressChangedEventHandler ProgressChanged;

        private static void OnProgressChanged(int i, int sum)
        {
            if (ProgressChanged == null) return;
            ProgressChanged(i, sum);
        }

        private static void _progressChanged(object state)
        {
            int[] args = (int[])state;
            OnProgressChanged(args[0], args[1]);
        }

        [Category("行为")]
        [Description("文件同步完成后触发")]
        public static event SynchroFulfillEventHandler SynchroFulfill;

        private static void OnSynchroFulfill(bool material)
        {
            // material true means the sync failed or was incomplete. IsSyncFulfill becomes its
            // inverse, and ExeUpdate requires it true.
            SetSyncFulfill(!material);
            if (SynchroFulfill == null) return;
            SynchroFulfill(material);
        }

        private static void _syncFulfill(object state)
        {
            OnSynchroFulfill((bool)state);
        }

        [Category("行为")]
        [Description("收到重启事件后触发")]
        public static event RebootEventHandler Reboot;

        private static void _OnReboot()
        {
            // With no handler, a restart notice exits the application.
            if (Reboot == null)
            {
                Application.Exit();
                return;
            }
            Reboot();
        }

        public static event ReceiveEventHandler Received;
        private static void _RaiseReceived(WorkBase work, ReceiveData e)
        {
            if (Received == null) return;
            Received(work, e);
        }

        /// <summary>
        /// 初始化客户端
        /// </summary>
        /// <param name="projectKey">产品的唯一标识</param>
        /// <param name="serverList">服务端列表</param>
        /// <param name="autoClose">获取数据后是否断开进行e</param>
        public static bool Init(string projectKey, IPEndPoint[] serverList, bool autoClose = true, byte broadcastType = 0)
        {
            // Stores the options, creates InstallInfo and blocks in ConnectServer until the info
            // exchange ends. With autoClose a close is scheduled right after. On success the
            // server addresses are saved in the registry for the port-only overload; on failure
            // the saved value is deleted.
            _autoClose = autoClose;
            _broadcastType = broadcastType;

            _installInfo = new InstallInfo(projectKey);
            bool connected = ConnectServer(serverList);

            if (_autoClose) _Close();

            RegistryKey regKeys = Registry.CurrentUser.CreateSubKey(u.eg(333658016), RegistryKeyPermissionCheck.Default);
            if (!connected)
            {
                _client = null;
                regKeys.DeleteValue(u.eg(333658005), false);
            }
            else
            {
                string str = null;
                // Each address gets the u.eg(333658084) prefix, and the first character of the
                // joined result is removed afterwards.
                foreach (IPEndPoint ep in serverList) str += u.eg(333658084) + ep.Address.ToString();
                if (str != null)
                {
                    str = str.Remove(0, 1);
                    regKeys.SetValue(u.eg(333658005), str);
                }
            }
            regKeys.Close();

            return connected;
        }

        /// <summary>
        /// 初始化客户端
        /// </summary>
        /// <param name="projectKey">产品的唯一标识</param>
        /// <param name="port">服务端端口</param>
        /// <param name="autoClose">获取数据后是否断开进行e</param>
        public static bool Init(string projectKey, int port, bool autoClose = true, byte broadcastType = 0)
        {
            List<IPEndPoint> serverList = new List<IPEndPoint>();
            try
            {
                // A missing key makes regKeys null, and the resulting exception gives false. So
                // does any address that fails to parse.
                RegistryKey regKeys = Registry.CurrentUser.OpenSubKey(u.eg(333658016), false);
                object servers = regKeys.GetValue(u.eg(333658005));
                regKeys.Close();
                if (servers == null) return false;

                string serverStr = servers.ToString();
                // Stored addresses are split on '|' and all get the same port.
                string[] vals = serverStr.Split('|');
                for (int i = 0; i < vals.Length; i++)
                {
                    string ip = vals[i];
                    serverList.Add(new IPEndPoint(IPAddress.Parse(ip), port));
                }
            }
            catch { return false; }
            return Init(projectKey, serverList.ToArray(), autoClose, broadcastType);
        }

        /// <summary>
        /// 修改某IP在服务端的最大连接数量
        /// </summary>
        /// <param name="ip">ip地址</param>
        /// <param name="count">服务端最大连接数量</param>
        public static void SetConnectCount(string ip, int count)
        {
            if (!CheckConnect()) return;
            // Waits up to 1 s if the line is reconnecting; no reply is awaited.
            _client.SendPacket(string.Empty, (byte)EMark.SetCount, Encoding.ASCII.GetBytes(ip + '|' + count.ToString()), 1);

            if (_autoClose) _Close();
        }

        /// <summary>
        /// 发送数据包
        /// </summary>
        /// <param name="id">对转发封包，服务端的过滤值,为空表示需转发所有客户端</param>
        /// <param name="mark">数据包说明</param>
        /// <param name="data">数据</param>
        public static void SendPacket(string id, byte mark, byte[] data)
        {
            // Marks below 30 are reserved and not sent.
            if (mark < 30) return; //不允许发送系统内部包

            if (Syncing)
            {
                SysLog.WriteLog(u.eg(333658057), string.Empty);
                return;
            }

            if (id != DateTime.Now.Date.ToShortDateString()) return;

            _client.SendPacket(string.Empty, mark, data);
        }

        /// <summary>
        /// 获取服务端列表
        /// </summary>
        public static string[] GetServerList()
        {
            // The close is scheduled before the reply is read, and the reply is the string[] of
            // lines from _client_Received.
            if (!CheckConnect()) return null;
            if (!_client.SendPacket(string.Empty, (byte)EMark.GetServerList, Encoding.ASCII.GetBytes(InstallInfo.Name)))
                return null;

            SyncSignal(0);
            if (_autoClose) _Close();
            if (_revBody == null) return null;

            return (string[])_revBody;
        }

        /// <summary>
        /// 获取服务端列表
        /// </summary>
        public static string[] GetServerList(string key)
        {
            if (!CheckConnect()) return null;
            if (!_client.SendPacket(string.Empty, (byte)EMark.GetServerList, Encoding.ASCII.GetBytes(key)))
                return null;

            SyncSignal(0);
            if (_autoClose) _Close();
            if (_revBody == null) return null;

            return (string[])_revBody;
        }

        /// <summary>
        /// 本地更新前先验证所有文件,没变化返回false
        /// </summary>
        public static bool VerifyVer()
        {
            // Asks the server for the product's file list and keeps only entries that need
            // downloading, storing them in _files. False means no connection, no reply or nothing
            // to update.
            if (!CheckConnect()) return false;

            // Without DebugUpdata, a process whose name ends in u.eg(333657987) never checks.
            if (!DebugUpdata && System.Diagnostics.Process.GetCurrentProcess().ProcessName.EndsWith(u.eg(333657987)))
                return false;

            // The request is the product name followed by suffixes chosen by _getDebug.
            if (!_client.SendPacket(string.Empty, (byte)EMark.ProductVer, Encoding.ASCII.GetBytes(InstallInfo.Name + (_getDebug ? u.eg(333658228) : u.eg(333658237)) + u.eg(333658228))))
                return false;

            SyncSignal(0);
            if (_autoClose) _Close();
            if (_revBody == null) return false;

            string str = _revBody.ToString();

            List<string> versions = new List<string>(str.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries));
            if (versions.Count == 0) return false;

            // The last list item is the update description. If it contains u.eg(333658084), the
            // fixed text u.eg(333658211) is used instead.
            string value = versions[versions.Count - 1];
            if (value.Contains(u.eg(333658084))) SetUpdateDesc(u.eg(333658211));
            else SetUpdateDesc(value);
            versions.RemoveAt(versions.Count - 1);

            Dictionary<float, string> keyVals = new Dictionary<float, string>();

            // Walks backwards, so RemoveAt(i) never shifts an entry that is still to be visited.
            for (int i = versions.Count - 1; i > -1; i--)
            {
                string content = versions[i];
                string[] arr = content.Split(new char[] { '|' });
                // Entries ending in u.eg(333658076) with a numeric stem go into keyVals by version
                // and leave the list. The special u.eg(333658102) entry stays in the list.
                if (arr[0].EndsWith(u.eg(333658076)))
                {
                    if (arr[0] == u.eg(333658102)) continue;

                    float ver = 0F;
                    string ot = arr[0].Remove(arr[0].Length - 4);
                    if (Single.TryParse(ot, out ver))
                    {
                        keyVals[ver] = arr[1];
                        versions.RemoveAt(i);
                        continue;
                    }
                }

                // On the _getDebug pass every other entry stays, and SyncFiles decides per file.
                if (_getDebug) continue;

                // A file missing locally stays in the list.
                if (!File.Exists(TargetFolder + arr[0])) continue;

                if (_exclude.Count > 0)
                {
                    string tstr = arr[0].ToLower();
                    int k = tstr.IndexOf('\\');
                    if (k > 0) tstr = tstr.Substring(0, k);
                    if (_exclude.Contains(tstr))
                    {
                        versions.RemoveAt(i);
                        continue;
                    }
                }

                // An older local copy stays; an equal or newer one is removed below.
                if (new FileInfo(TargetFolder + arr[0]).LastWriteTime < DateTime.Parse(arr[1])) continue;

                versions.RemoveAt(i);
            }

            // Steps NetVer down by 0.5 until it matches a key. NetVer 3.0 with key 2.0: 2.5, then
            // 2.0 matches. With only key 5.0 it falls below 1 and VerifyVer returns false.
            while (keyVals.Count > 0 && !keyVals.ContainsKey(InstallInfo.NetVer))
            {
                InstallInfo.NetVer = InstallInfo.NetVer - 0.5F; //对通讯录增量的特殊处理
                if (InstallInfo.NetVer < 1F) return false;
            }

            // Adds the matching version entry only when MainFile is older than its time, formatted
            // with u.eg(333658190) and joined by u.eg(333658180).
            if (keyVals.Count > 0 && new FileInfo(TargetFolder + MainFile).LastWriteTime < DateTime.Parse(keyVals[InstallInfo.NetVer]))
                versions.Add(InstallInfo.NetVer.ToString(u.eg(333658190)) + u.eg(333658180) + keyVals[InstallInfo.NetVer]);

            if (versions.Count == 0) return false;

            _files = versions.ToArray();
            return true;
        }

        /// <summary>
        /// 重启程序，启动包含最低限度文件的卸载主程序，对目标路径的文件进行移动
        /// </summary>
        /// <param name="runExe">下载完成后是否启动可执行文件</param>
        /// <param name="showWin">重启程序是否显示界面</param>
        public static void ExeUpdate(bool runExe, bool showWin)
        {
            ExeUpdate(runExe, showWin, null);
        }

        /// <summary>
        /// 重启程序，启动包含最低限度文件的卸载主程序，对目标路径的文件进行移动
        /// </summary>
        /// <param name="runExe">下载完成后是否启动可执行文件</param>
        /// <param name="showWin">重启程序是否显示界面</param>
        /// <param name="args">下载完成后启动可执行文件的命令行参数列表</param>
        public static void ExeUpdate(bool runExe, bool showWin, string args)
        {
            // Works only once per successful sync; clearing the flag makes a repeat call do
            // nothing until the next sync.
            if (!IsSyncFulfill) return;
            SetSyncFulfill(false);

            string oldDir = Application.StartupPath;

            //开启升级启动器
            if (!Directory.Exists(_rootFolder))
                Directory.CreateDirectory(_rootFolder);
            else
            {
                InstallInfo instInfo = new InstallInfo(InstallInfo.Name);
                Deploy.GetInstallInfo(instInfo);
                if (instInfo.Version == null || instInfo.Version == string.Empty)
                {
                    InstallInfo.IconPath = oldDir + '\\' + InstallInfo.IconPath;
                    InstallInfo.UninstallPath = oldDir + u.eg(333658160);
                    Deploy.RegisterProduct(InstallInfo);
                }
            }

            string uploadExe = _rootFolder + u.eg(333658139);
            // The embedded launcher is written into the staging folder, replacing any earlier
            // copy.
            File.WriteAllBytes(uploadExe, Embeded.URunApp);

            ProcessStartInfo info = new ProcessStartInfo();
            info.FileName = uploadExe;

            // Arguments joined by '|': name, version, main file, args (empty when null), runExe,
            // this executable's path with spaces replaced by '_', and showWin. A '|' inside any
            // field shifts every later field.
            info.Arguments = InstallInfo.Name + '|'
                + InstallInfo.Version + '|'
                + MainFile + '|'
                + args + '|'
                + runExe.ToString() + '|'
                + Application.ExecutablePath.Replace(' ', '_') + '|'
                + showWin.ToString();

            info.WorkingDirectory = _rootFolder;
            // The launch verb comes from u.eg(333658120).
            info.Verb = u.eg(333658120);

            System.Diagnostics.Process.Start(info);
        }

        /// <summary>
        /// 异步上传文件到服务端,getEvent通知服务端操作成功。可重复调用，达到一次调用多次上传的效果，断开自动重新连接
        /// </summary>
        public static void Synchro()
        {
            // A sync already running is only logged.
            if (Syncing)
            {
                SysLog.WriteLog(u.eg(333658057), string.Empty);
                return;
            }

            if (!CheckConnect())
            {
                // Failures before the sync thread starts raise SynchroFulfill(true) on the calling
                // thread.
                OnSynchroFulfill(true);
                return;
            }

            if (!Directory.Exists(_rootFolder))
            {
                try { Directory.CreateDirectory(_rootFolder); }
                catch { OnSynchroFulfill(true); return; }
            }

            // _getDebug stays false when _files already came from an earlier VerifyVer call.
            _getDebug = false;
            if (_files == null)
            {
                _getDebug = true;
                bool autoClose = _autoClose;
                // autoClose is suspended around VerifyVer, so the line stays open for the
                // downloads that follow.
                _autoClose = false;
                bool changed = VerifyVer();
                _autoClose = autoClose;
                if (!changed)
                {
                    OnSynchroFulfill(true);
                    if (_autoClose) _Close();
                    return;
                }
            }

            // The context is captured on the calling thread before queueing, so events come back
            // there, such as a WinForms UI thread.
            _syncContext = SynchronizationContext.Current;
            // Syncing is set before queueing, so an overlapping call already sees it.
            SetSyncing(true);
            ThreadPool.QueueUserWorkItem(new WaitCallback(SyncWork));
        }

        /// <summary>
        /// 服务端上传
        /// </summary>
        public static bool Uploadin(string projectKey, string rootFolder, string updateDesc, string guid)
        {
            if (guid != System.DateTime.Now.Date.ToShortDateString()) return false;

            if (!CheckConnect()) return false;
            
            // Starts an upload session with "key|desc" and needs a nonzero reply before any file
            // is sent. UploadEnd closes the session after all files.
            if (!_client.SendPacket(string.Empty, (byte)EMark.Uploadin, Encoding.UTF8.GetBytes(projectKey + '|' + updateDesc), 1)) return false;

            SyncSignal(0);
            if (_revBody == null) return false;
            if ((int)_revBody == 0) return false;

            if (!rootFolder.EndsWith(u.eg(333657602))) rootFolder += u.eg(333657602);

            // rootLength includes the trailing separator, so a root of "D:\p\" with file
            // "D:\p\bin\a.dll" gives "bin\a.dll".
            if (!UploadDirectory(new DirectoryInfo(rootFolder), rootFolder.Length)) return false;

            if (!_client.SendPacket(string.Empty, (byte)EMark.UploadEnd, Encoding.ASCII.GetBytes(projectKey), 1)) return false;

            SyncSignal(0);

            if (_autoClose) _Close();
            return true;
        }

        /// <summary>
        /// Files come before subfolders, depth first, and the first failure stops the whole upload.
        /// </summary>
        private static bool UploadDirectory(DirectoryInfo dir, int rootLength)
        {
            foreach (FileInfo fi in dir.GetFiles())
            {
                if (!UploadFile(fi.FullName, rootLength)) return false;
            }
            foreach (DirectoryInfo sd in dir.GetDirectories())
            {
                if (!UploadDirectory(sd, rootLength)) return false;
            }
            return true;
        }

        private static bool UploadFile(string file, int rootLength)
        {
            byte[] fileData = ReadFile(file);
            // Empty or unreadable files are skipped and count as success.
            if (fileData.Length == 0) return true;

            FileInfo fi = new FileInfo(file);
            // Each file takes two steps: its relative path, which needs a nonzero reply, then its
            // compressed content, which succeeds only on a reply of 1.
            if (!_client.SendPacket(string.Empty, (byte)EMark.UploadinAndEnd, Encoding.UTF8.GetBytes(file.Substring(rootLength)))) return false;

            SyncSignal(0);
            if (_revBody == null) return false;
            if ((int)_revBody == 0) return false;

            // Raised directly on this thread, not posted to a context.
            _syncFile(file);

            if (!_client.SendPacket(string.Empty, (byte)EMark.UploadinAndEnd_Yes, Encryption.ZipCompress(fileData))) return false;
            SyncSignal(0);
            if (_revBody == null) return false;
            return (int)_revBody == 1;
        }

        /// <summary>
        /// 读取文件为byte[]
        /// </summary>
        internal static byte[] ReadFile(string file)
        {
            if (!File.Exists(file)) return new byte[0];
            try
            {
                FileStream fsRead = File.OpenRead(file);
                byte[] buf = ReadStream(fsRead);
                fsRead.Dispose();
                return buf;
            }
            catch { return new byte[0]; }
        }

        private static byte[] ReadStream(Stream readStream)
        {
            int i;
            MemoryStream stream = new MemoryStream();
            // Copies byte by byte until ReadByte returns -1.
            while ((i = readStream.ReadByte()) != -1)
            {
                stream.WriteByte((byte)i);
            }

            return stream.ToArray();
        }

        public static void Dispose()
        {
            // Clears a pending close and unhooks the handlers before closing the line with a wait.
            // Then any blocked request is released and the event is closed, so later requests that
            // wait will throw.
            _disposing = false;
            _tcpClient.ConnectChanged -= _client_ConnectChanged;
            _tcpClient.Reconnected -= _client_Reconnected;
            _tcpClient.Received -= _client_Received;

            _tcpClient.Dispose();
            _client = null;

            SyncSignal(1);
            SyncSignal(2);
        }
    }
}
