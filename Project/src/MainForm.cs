/*
 * A tray-resident form that boots the app, keeps it updated and shows a set of stacked browser
 * pages. The constructor does the work in order: it shows a welcome window on a separate thread,
 * re-registers the uninstaller if one is pending, resolves the update server with retries, and
 * initialises the sync client. A forced update blocks until the sync finishes and then restarts
 * through the updater. Otherwise the window, menus and tips form are built and the first page is
 * loaded. That page loads the others and passes script data to WebJs_SendData, which hands results
 * to OnOtherEvent on the UI thread.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Net;
using Evraro;
using Evraro.ProjectManage;
using Evraro.Windows.Forms;
using Evraro.Tools;
using Evraro.Entity;
using Valvoro.Resources;
using Microsoft.Win32;

namespace Project
{
    public partial class MainForm : Evraro.Windows.Forms.MainFormBase
    {
        //启动参数
        internal RegistryKey regKey;
        /// <summary>
        /// Calls passed to BeginInvoke use this delegate; the int selects the branch in
        /// OnOtherEvent and the object carries that branch's payload.
        /// </summary>
        delegate void OtherEventDelegate(int key, object obj);
        OtherEventDelegate OtherEvent;

        public TipsForm tipsForm;
        InstallInfo InstallInfo;

        /// <summary>
        /// Set by FileSync_SynchroFulfill after a successful sync. OnFormClosing reads it to decide
        /// whether to launch the updater on the way out.
        /// </summary>
        bool isUpdate = false;
        public bool isEnter = false;
        /// <summary>
        /// FileSync_ProgressChanged overwrites these on every progress report; nothing in this form
        /// reads them, so any progress display must read them itself.
        /// </summary>
        public int UpdataFileCount = 0;
        public int UpdataCurrent = 0;

        //自动更新模式
        bool Forcedupdates = false;

        #region FormButton
        //显示K线图,盘口，财经，行情，ETF，设置
        public FormButton formbuttonKX, formbuttonDP, formbuttonCJ, formbuttonHQ, formbuttonETF, formbuttonSJ;
        #endregion

        /// <summary>
        /// Saved just before the form is parked off-screen for the tray menu. ShowVALVORO moves the
        /// form back here, unless it is still (0,0) because it was never saved.
        /// </summary>
        private System.Drawing.Point FrmLocation = new System.Drawing.Point(); //用来存储托盘Form显示位置
        WebJs WebJs;
        public MainForm(InstallInfo installinfo)
        {
            // InitializeComponent must run first, because everything below uses the
            // designer-created controls and the notify icon.
            InitializeComponent();
            InstallInfo = installinfo;
            
           
            //启动欢迎界面
            System.Threading.Thread th = new System.Threading.Thread(welcome);
            // The welcome dialog runs modally on its own thread, so the network and update work
            // below can block this thread while it is shown.
            th.Start();

            //卸载程序存在，则重注册卸载信息
            if (File.Exists(System.Windows.Forms.Application.StartupPath + "\\" + "UnInstall.exe"))
            {

                // This branch runs only while UnInstall.exe sits beside the executable. The file
                // is deleted at the end, so the registration happens once. From then on,
                // uninstalling means running this same executable with "/u".
                installinfo.UninstallPath = System.Windows.Forms.Application.ExecutablePath + " /u";

                // Adds a Start menu shortcut under the product's folder that starts this
                // executable with the "/u" argument.
                Deploy.CreateLink(System.Windows.Forms.Application.ExecutablePath, "/u", installinfo.IconPath, 1, new string[] { Environment.GetFolderPath(Environment.SpecialFolder.StartMenu) + "\\" + installinfo.ProductName + "\\" + "卸载" + installinfo.ProductName });
                Deploy.RegisterProduct(installinfo);

                File.Delete(System.Windows.Forms.Application.StartupPath + "\\" + "UnInstall.exe");
            }

            // The constructor resolves the update host to every address it returns, each paired
            // with port 1224, so Client.Init can be handed the full list.
            List<IPEndPoint> IPList = new List<IPEndPoint>();
            int count = 0;
            bool IsOK;
            // Retry loop: the lookup is tried up to three times. Each failure with count still
            // below 2 sleeps 300 ms and retries. On the third failure the catch falls through to
            // break with IsOK still false.
            while (true)
            {
                IsOK = false;
                try
                {
                    IPList.Clear();
                    IPAddress[] ips = Dns.GetHostAddresses("soft.updates.example");
                    foreach (IPAddress ip in ips)
                    {
                        IPList.Add(new IPEndPoint(ip, 1224));
                    }
                    IsOK = true;
                }
                catch (Exception e)
                {
                    if (count < 2)
                    {
                        count++;
                        System.Threading.Thread.Sleep(300);
                        continue;
                    }
                }
                // A successful lookup reaches this break straight from the try block.
                break;
            }

            //连接服务器同步客户端文件
            if (IsOK)
            {
                // Resolved addresses are used as they are. If Init fails, the process is killed
                // once the error box is dismissed, so the constructor never returns.
                if (!Evraro.ProjectManage.Client.Init(InstallInfo.Name, IPList.ToArray(), true, 0))
                {
                    System.Windows.Forms.MessageBox.Show("系统维护中，请稍后再试！", "初始化失败", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    System.Diagnostics.Process.GetCurrentProcess().Kill();
                }
            }
            else
            {
                // When the lookup failed, Init gets only the port and must locate the server by
                // itself; a failure again kills the process after the message box.
                if (!Evraro.ProjectManage.Client.Init(InstallInfo.Name, 1224, true, 0))
                {
                    System.Windows.Forms.MessageBox.Show("网络异常，请检查网络状态！", "连接失败", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);
                    System.Diagnostics.Process.GetCurrentProcess().Kill();
                }
            }

            //事件绑定
            Evraro.ProjectManage.Client.SynchroFulfill += new SynchroFulfillEventHandler(FileSync_SynchroFulfill);
            // These handlers are attached before VerifyVer and Synchro. WaitTime(1) below depends
            // on FileSync_SynchroFulfill being called to end its loop.
            Evraro.ProjectManage.Client.ProgressChanged += new ProgressChangedEventHandler(FileSync_ProgressChanged);
            bool SyncVerifyUpdate = false;

            // A true result means a newer version exists. The update description then decides
            // between a blocking forced update and a background sync later in the constructor.
            if (Evraro.ProjectManage.Client.VerifyVer())
            {
                string updateDesc = Evraro.ProjectManage.Client.UpdateDesc;
                // When the update description contains the marker text, the update is forced: sync
                // now, wait, run the updater and end this process.
                if (updateDesc.Contains("强制更新"))
                {
                    Forcedupdates = true;
                    Evraro.ProjectManage.Client.Synchro();
                    // Pumps messages in a busy loop until FileSync_SynchroFulfill calls
                    // WaitTime(2). Only a forced update can end the wait: on success, or on error
                    // after the message box.
                    WaitTime(1);
                    Evraro.ProjectManage.Client.Dispose();
                    Evraro.ProjectManage.Client.ExeUpdate(true, true);
                    System.Diagnostics.Process.GetCurrentProcess().Kill();
                }
                else
                {
                    // This flag defers the sync to the end of the constructor, after the window
                    // and first page are set up.
                    SyncVerifyUpdate = true;
                }
            }
            //窗口参数
            this.Size = new System.Drawing.Size(Math.Min(950, System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width), Math.Min(600, System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height));
            this.Icon = Style.MainIcon1;
            notifyIcon.Icon = Style.MainIcon;
            TitleBackColor = Style.TitleBackColor;
            this.Text = Evraro.ProjectManage.Client.InstallInfo.ProductName;
            notifyIcon.Text = Evraro.ProjectManage.Client.InstallInfo.ProductName;
            LogoButton.Image = Style.MainFormLogo;
            // Per-product key under the current user's registry hive. It stores the window handle
            // and the MainFormClose setting read by OnFormClosing.
            regKey = Registry.CurrentUser.CreateSubKey("Software\\App\\" + Evraro.ProjectManage.Client.InstallInfo.Name);
            OtherEvent = new OtherEventDelegate(OnOtherEvent);
            // InitMe builds the menu buttons, the menu list and tipsForm. It must run before any
            // page loads, because script callbacks write into tipsForm.
            InitMe();
            // Every browser fills the panel, so they lie stacked on top of each other.
            // OnFormButtonClick picks the visible one with BringToFront.
            foreach (Control cc in mainPanel.Controls)
            {
                cc.Dock = DockStyle.Fill;
            }
            // The message bar sits along the bottom edge and is 3 px wider than the panel. For
            // example, with a form height of 600 and a bar height of 27, Top is 600-27-1 = 572.
            // OnSizeChanged repeats the same layout.
            messageView.Width = mainPanel.Width + 3;
            messageView.Left = 1;
            messageView.Top = this.Height - messageView.Height - 1;
            messageView.BringToFront();
            //记录快讯通主窗体句柄
            regKey.SetValue("Handle", this.Handle.ToString());
            int previousHandle = int.Parse( regKey.GetValue("Handle", "0").ToString());
            // A null result closes the form before any page is loaded. Otherwise the news page is
            // loaded, and its DocumentCompleted handler loads the other browsers.
            IPEndPoint[] iplist = SyncUpdate.GetIPEndPoint("Valvoro");
            if (iplist==null)
            {
                System.Windows.Forms.MessageBox.Show("系统维护中，请稍后再试！", "异常", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                this.Close();
            }
            else
            {
                // The tick count is appended so that each launch requests a different URL.
                zxBrowser.Navigate("http://pc.flashnews.example?t=" + DateTime.Now.Ticks);
                WebJs = new WebJs();
                WebJs.SendData += new SendDataEventHandler(WebJs_SendData);
                zxBrowser.ObjectForScripting = WebJs;


                // A non-forced update is synced here in the background. On completion the tray
                // shows a balloon tip, and the update runs when the form closes or is disposed.
                if (SyncVerifyUpdate)
                {
                   Evraro.ProjectManage.Client.Synchro();
                }
            }
        }
               
        /// <summary>
        /// 接收Js数据
        /// </summary>
        /// <param name="data"></param>
        void WebJs_SendData(string data)
        {

            // The message kind is found by plain text search for "type":"1", "2" or "3" in the
            // JSON, not by parsing. The first match wins.
            if (data.Contains(@"""type"":""1"""))
            {
                //快讯
                ZxInfo zx = Json.JsDeserialize<ZxInfo>(data);
                ReceiveZxData(zx);
            }
            else if (data.Contains(@"""type"":""2"""))
            {
                //财经popwindow
                CjInfo cj = new CjInfo();
                // The payload is cut out by fixed offsets: it drops the first 31 and the last 24
                // characters. For example, a 100-character message yields Substring(31, 45). The
                // result is then split on '#' into at least ten fields, with field 6 split again
                // on '|'.
                string data2 = data.Substring(31, data.Length - 24-31);
                string[] caijing = data2.Split('#');

                cj.PredictTime = caijing[0];
                cj.Nfi = caijing[1];
                cj.Before = caijing[2];
                cj.Forecast = caijing[3];
                cj.Reality = caijing[4];
                cj.Nature = caijing[5];
                string[] Effects = caijing[6].Split('|');
                cj.EffectGood = Effects[0];
                cj.EffectBad = Effects[1];
                // This turns an eight-character value into a dashed date before parsing.
                // "AAAABBCC" becomes "AAAABB-CC" after the first insert, then "AAAA-BB-CC". The
                // insert at 6 comes first so that the insert at 4 does not shift it.
                string caijingtime = caijing[7].Insert(6, "-").Insert(4, "-");
                cj.Time = DateTime.Parse(caijingtime);
                cj.State = caijing[8];
                cj.ID = long.Parse(caijing[9]);


                ReceiveCjData(cj);
            }
            else if (data.Contains(@"""type"":""3"""))
            {

                // This drops the first 23 and the last 3 characters and removes every double
                // quote, leaving a comma-separated list of category names.
                string dataDesc =data.Substring(23, data.Length-23-3).Replace("\"","");
                // An empty list turns off all three effect columns. Otherwise each flag is set to
                // whether its exact name appears in the list.
                if (dataDesc.Length==0)
                {
                    tipsForm.msgListView1.ShowBullionEffect = false;
                    tipsForm.msgListView1.ShowForexEffect = false;
                    tipsForm.msgListView1.ShowOilEffect = false;
                }
                else 
                {
                    List<string> lst = new List<string>(dataDesc.Split(','));

                    tipsForm.msgListView1.ShowBullionEffect = lst.Contains("金银");
                    tipsForm.msgListView1.ShowForexEffect = lst.Contains("外汇");
                    tipsForm.msgListView1.ShowOilEffect = lst.Contains("石油");
                }


            }
        }

        void ReceiveZxData(ZxInfo zxData)
        {
            // BeginInvoke queues the work asynchronously on the thread that owns the form's
            // handle, where tipsForm can be updated safely; key 3 is handled in OnOtherEvent.
            BeginInvoke(OtherEvent, 3, zxData);
        }
        void ReceiveCjData(CjInfo cjData)
        {
            // An entry is forwarded only if it has a positive ID and an actual value that is
            // neither empty nor "---"; anything else is dropped.
            if (cjData.ID > 0 && cjData.Reality.Length>0 && cjData.Reality != "---")
            {
                BeginInvoke(OtherEvent, 5, cjData); 

            }
        }
        protected override void WndProc(ref Message m)
        {
            // When message 0x007E arrives, the form resets its size using the same clamp as the
            // constructor. For example, on an 800x600 screen the size becomes 800x600 instead of
            // 950x600.
            if (m.Msg == 0x007E)
            {

                this.Size = new System.Drawing.Size(Math.Min(950, System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width), Math.Min(600, System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height));
            }
            base.WndProc(ref m);
        }

        void InitMe()
        {
            
            SelectMenuBack = Style.SelectMenuBack;
            // The "More" title button opens the drop-down menu. Names "M1" to "M8" are the keys
            // that OnFormButtonClick switches on, so the names here and there must match.
            FormButton more = new FormButton(Properties.Resources.more, "More", "菜单");
            AddButton(more);
            formbuttonKX = new FormButton(Style.Menu1, "M1", "");
            AddMenuButton(formbuttonKX, true);
            AddMenuButton(new FormButton(Style.Menu2, "M2", "") { }, true);
            formbuttonDP = new FormButton(Style.Menu3, "M3", "");
            AddMenuButton(formbuttonDP, true);
            formbuttonCJ = new FormButton(Style.Menu4, "M4", "");
            AddMenuButton(formbuttonCJ, true);
            formbuttonHQ = new FormButton(Style.Menu5, "M5", "");
            AddMenuButton(formbuttonHQ, true);
            formbuttonETF = new FormButton(Style.Menu6, "M6", "");
            AddMenuButton(formbuttonETF, true);
            formbuttonSJ = new FormButton(Style.Menu8, "M8", "");
            // The "M8" button is added with false, unlike the others; in OnFormButtonClick it
            // opens a web page instead of switching pages.
            AddMenuButton(formbuttonSJ, false);
            ToolItemGroup group = new ToolItemGroup("Main");
            group.Spacing = 10;
            group.AddItem("feedback", "意见反馈", ToolItemType.Button).ImageKey = "feedback";
            group.AddItem("help", "帮助", ToolItemType.Button).ImageKey = "help";
            group.AddItem("about", "关于我们", ToolItemType.Button).ImageKey = "about";


            // Exit gets its own group, so the menu list shows it apart from the other items.
            ToolItemGroup exitgroup = new ToolItemGroup("Exit");
            exitgroup.Spacing = 16;
            exitgroup.AddItem("exit", "退出", ToolItemType.Button).ImageKey = "exit";

            //添加设置菜单
            menuList.AddGroup(group);
            menuList.AddGroup(exitgroup);
            menuList.BackColor = this.BackColor;
            menuList.ToolItemClick += new ToolItemClickEventHandler(menuList_ToolItemClick);
            // tipsForm is created last; WebJs_SendData and OnOtherEvent expect it to exist.
            tipsForm = new TipsForm(this);
        }

        protected override void OnFormButtonClick(FormButton button)
        {
            switch (button.Name)
            {
                case "Mini":
                    break;
                case "More":
                    // The menu pops up just below the clicked button, converted to screen
                    // coordinates and nudged 6 px right and 4 px up.
                    dropDown.PopupControl(menuList, this.PointToScreen(new Point(button.Bounds.Left + 6, button.Bounds.Bottom - 4)));
                    break;
                case "Sound":
                    break;
                case "M1":
                    zxBrowser.BringToFront();
                    zxBrowser.Focus();
                    break;
                case "M2":
                    ywBrowser.BringToFront();
                    ywBrowser.Focus();
                    break;
                case "M3":
                    dpBrowser.BringToFront();
                    dpBrowser.Focus();
                    break;
                case "M4":
                    cjBrowser.BringToFront();
                    cjBrowser.Focus();
                    break;
                case "M5":
                    hqBrowser.BringToFront();
                    hqBrowser.Focus();
                    break;
                case "M6":
                    sjBrowser.BringToFront();
                    sjBrowser.Focus();
                    break;
                case "M7":
                    break;
                case "M8":
                    try
                    {
                        // Opens the download page with the system's default handler. Any failure
                        // is caught and ignored.
                        System.Diagnostics.Process.Start("http://www.flashnews.example/down.html?desksoft");
                        return;
                    }
                    catch { }
                    break;
                default:
                    break;
            }
            
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // This keeps the bottom message bar laid out the same way as in the constructor
            // whenever the form size changes.
            messageView.Width = mainPanel.Width + 3;
            messageView.Left = 1;
            messageView.Top = this.Height - messageView.Height - 1;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            // With no MainFormClose value, or a value of "0", closing a visible form only hides it
            // and cancels the close. Any other value lets the form close. A form that is already
            // hidden always closes.
            switch ((regKey.GetValue("MainFormClose") ?? "0").ToString())
            {
                case "0":
                    if (this.Visible)
                    {//如果是前台,则设置为后台顶层窗体
                        this.Visible = false;
                        e.Cancel = true;
                    }
                    break; ;
                default:
                    break;
            }
            //隐藏到后台时不关闭
            if (e.Cancel) return;
            //清除记录快讯通主窗体句柄
            regKey.SetValue("Handle", "0");
            //关闭后自动更新
            if (isUpdate)
            {
                // The downloaded update is launched only when a sync succeeded during this run.
                Evraro.ProjectManage.Client.ExeUpdate(false,false);
            }
        }

        void OnCloseMe(bool isReboot)
        {
            // Hiding the form first makes Close succeed, because OnFormClosing cancels only while
            // the form is visible.
            this.Visible = false;//隐藏原程序
            this.Close();//强行关闭
            if (isReboot) Application.Restart();//是否重新启动本程序
        }

        /// <summary>
        /// Runs on the UI thread through BeginInvoke. Key 3 adds a news item, key 5 adds a calendar
        /// item, and key 6 shows text in the message bar; all other keys do nothing.
        /// </summary>
        void OnOtherEvent(int key, object obj)
        {
            switch (key)
            {
                case 0://tips
                    break;
                //接收快讯推送
                case 3:
                    ZxInfo zx = (ZxInfo)obj;
                    tipsForm.AddZxInfo(zx);
                    break;
                case 5:
                    CjInfo cj = (CjInfo)obj;
                    tipsForm.AddCjInfo(cj);
                    break;
                case 4://-----数据源
                    break;
                case 6:
                    messageView.BindMessage(obj.ToString());
                    break;
                case 7:
                    break;
                default:
                    break;
            }
        }
        

        #region 同步线程
        bool isWait;
        /// <summary>
        /// With type 1 the loop spins until another handler sets isWait to false through type 2.
        /// Any other type does nothing.
        /// </summary>
        void WaitTime(int type)
        {
            if (type == 1)
            {
                isWait = true;
                // Application.DoEvents keeps processing messages, so the sync client's callbacks
                // can still run while this loop waits.
                while (isWait)
                {
                    Application.DoEvents();
                }
            }
            else if (type == 2)
            {
                isWait = false;
            }
        }
        /// <summary>
        /// An error matters only in forced mode, where it shows a message and releases the waiting
        /// constructor. With no error, the update is marked pending for shutdown.
        /// </summary>
        void FileSync_SynchroFulfill(bool isError)
        {
            if (isError)
            {
                // This is only reached on error. Outside forced mode the error is silent, and
                // isUpdate stays false.
                if (Forcedupdates)
                {
                    System.Windows.Forms.MessageBox.Show("网络异常，请稍后再试！", "异常", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    WaitTime(2);
                }
            }
            else
            {
                //显示运行
                isUpdate = true;
                // In forced mode success only ends the wait. The constructor then runs the updater
                // and kills the process.
                if (Forcedupdates)
                {
                    WaitTime(2);
                }
                else
                    notifyIcon.ShowBalloonTip(10000, "快讯通", "发现新版本，将在重启后自动更新!", ToolTipIcon.Info);
            }
        }
        /// <summary>
        /// The count comes before the progress value in the parameter list, but both fields are
        /// simply overwritten on each report.
        /// </summary>
        void FileSync_ProgressChanged(int progress, int count)
        {
            UpdataFileCount = count;
            UpdataCurrent = progress;
        }
        #endregion

        #region NotifyIcon
        private void notifyIcon_MouseDown(object sender, MouseEventArgs e)
        {
            // Only non-left buttons open the menu here; a left click is handled by
            // notifyIcon_MouseClick.
            if (e.Button == MouseButtons.Left) return;
            //如果当前窗体不可见，则显示
            if (!this.Visible)
            {
                FrmLocation = this.Location;
                // A hidden form is shown off-screen at (-3000,-3000) without a taskbar entry. It
                // can then be activated and host the popup menu while staying out of sight.
                this.Location = new System.Drawing.Point(-3000, -3000);
                this.ShowInTaskbar = false;
                this.Show();
            }
            this.Activate();
            this.Focus();
            dropDown.PopupControl(menuList, new Point(MousePosition.X, MousePosition.Y));

        }

        private void notifyIcon_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            ShowVALVORO();
        }

        /// <summary>
        /// 显示快讯通
        /// </summary>
        public void ShowVALVORO()
        {
            //恢复窗体位置
            if (FrmLocation != new Point(0, 0))
            {
                // This undoes the off-screen parking from notifyIcon_MouseDown.
                this.Location = FrmLocation;
            }
            this.ShowInTaskbar = true;
            this.Visible = true;
            if (this.WindowState == FormWindowState.Minimized)
                this.WindowState = FormWindowState.Normal;
            this.Activate();
        }

        /// <summary>
        /// Guards the About dialog against being opened twice while one is still showing.
        /// </summary>
        bool isShowDialog = false;
        void menuList_ToolItemClick(ToolItem item)
        {
            dropDown.Close();

            switch (item.Name)
            {
                case "feedback":
                    try
                    {
                        System.Diagnostics.Process.Start("http://wpa.qq.com/msgrd?v=3&uin=1000000000&site=qq&menu=yes");
                    }
                    catch
                    {
                    }
                    break;
                case "help":
                    try
                    {
                        System.Diagnostics.Process.Start("http://wpa.qq.com/msgrd?v=3&uin=1000000000&site=qq&menu=yes");
                    }
                    catch
                    {
                    }
                    break;
                case "about":
                    // Returning here, rather than using break, means a second "about" click does
                    // nothing while the dialog is open.
                    if (isShowDialog) return;
                    isShowDialog = true;
                    AboutForm aboutForm = new AboutForm();
                    // When the owner form is parked off-screen, the dialog is centered on the
                    // screen instead of on the owner.
                    if (this.Location.X < -1000 && this.Location.Y < -1000) aboutForm.StartPosition = FormStartPosition.CenterScreen;
                    aboutForm.ShowDialog(this);
                    aboutForm.Dispose();
                    isShowDialog = false;
                    break;
                case "exit":
                    // Clearing the stored handle and hiding the form before Close makes
                    // OnFormClosing let the close go ahead.
                    regKey.SetValue("Handle", "0");
                    this.Visible = false;
                    this.Close();
                    break;
                default:
                    break;
            }
        }
        #endregion
        private void zxBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // This handler runs on every completed navigation of the news browser, not only the
            // first, and reloads all the other pages each time.
            isEnter = true;
            this.Visible = true;
            // Only this URL gets a tick count appended, so each load requests a different address.
            ywBrowser.Url = new Uri("http://pc.flashnews.example/news?t=" + DateTime.Now.Ticks  );
            dpBrowser.Url = new Uri("http://pc.flashnews.example/dianping");
            cjBrowser.Url = new Uri("http://pc.flashnews.example/rili");
            hqBrowser.Url = new Uri("http://pc.flashnews.example/quotes");
             sjBrowser.Url = new Uri("http://pc.flashnews.example/data");
        }
        #region 资源释放
        protected override void Dispose(bool disposing) //重载Dispose函数
        {
            // When a sync has finished, the updater runs during disposal too, independent of the
            // isUpdate check in OnFormClosing.
            if (Evraro.ProjectManage.Client.IsSyncFulfill)
            {
                Evraro.ProjectManage.Client.ExeUpdate(false,false);
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        /// <summary>
        /// Runs on the thread started in the constructor, where ShowDialog runs its own message
        /// loop until the welcome window closes.
        /// </summary>
        private void welcome()
        {
            WelcomeFrm fm = new WelcomeFrm(this);
            fm.ShowDialog();
        }

    }
}
