/*
 * Runs an install wizard whose four pages (start, folder choice, progress, finish) are panels
 * docked into one area, with only one made visible at a time. Installation begins in DownFile,
 * which checks or creates the target folder, hands it to Client and calls Client.Synchro. Client
 * reports back through the ProgressChanged and SynchroFulfill handlers wired in the constructor.
 * OnSynchroFulfill may run and wait for a helper executable, then registers the product and
 * creates shortcuts before showing the finish page. The form paints its own animated header image
 * and close button, and the downloading flag hides and disables that button while files are being
 * prepared.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.IO;
using System.Security.AccessControl;
using System.Threading;
using System.Diagnostics;
using System.Windows.Forms;
using System.Web;
using Microsoft.Win32;
using Evraro;
using Ax.Drawing;
using Evraro.ProjectManage;
using System.Deployment.Application;

namespace Insert
{
    public partial class SetupForm : FormBase
    {
        /// <summary>
        /// Used as the value name when the install path is written under App Paths; set from the
        /// constructor argument.
        /// </summary>
        private string id = null;
        private AnimateImage flash = null;

        /// <summary>
        /// While true, OnPaint skips the close button and OnMouseDown ignores clicks on its region;
        /// set in DownFile and cleared in OnSynchroFulfill.
        /// </summary>
        private bool downloading = false;
        /// <summary>
        /// Folder used by quick install, and restored into the path box whenever an entered path is
        /// rejected.
        /// </summary>
        private string defaultInstallPath;

        private bool disposed;
        /// <summary>
        /// Signalled by OnProcessExited so OnSynchroFulfill can block until the helper executable
        /// exits; a new event is created for each run.
        /// </summary>
        private static ManualResetEvent wait;
        /// <summary>
        /// Client-area rectangle of the drawn close button, shared by OnPaint, OnMouseDown and
        /// OnMouseMove.
        /// </summary>
        private Rectangle closeRegion;
        private bool mouseInClose;

        public SetupForm(string id)
        {
            this.id = id;
            InitializeComponent();

            // Replaces the designer size with a smaller one; closeRegion below uses Width, so it
            // must be computed after this line.
            this.Size = new Size(581 + 9, 421 + 14);
            // Every page panel fills the same area, so the pages differ only by which one is
            // Visible.
            foreach (Control item in sysPanelMain.Controls)
            {
                item.Dock = DockStyle.Fill;
            }      

            // Anchors the button 12 pixels from the right edge: with Width 590 and a 30-pixel-wide
            // image, the rectangle starts at x = 590 - 12 - 30 = 548, y = 10.
            closeRegion =
                new Rectangle(Width - 12 - Properties.Resources.关闭.Width, 10,
                Properties.Resources.关闭.Width, Properties.Resources.关闭.Height);

            // The 268-pixel top padding keeps the docked pages below the header image that OnPaint
            // draws at the origin.
            this.Padding = new Padding(1, 268, 1, 1);

            panelMiddleHome.Dock = DockStyle.Fill;
            panelMiddleDown.Dock = DockStyle.Fill;
            panelMiddleFinish.Dock = DockStyle.Fill;
            panelMiddlePath.Dock = DockStyle.Fill;
            // All pages start hidden; OnShown makes the start page visible once the form is on
            // screen.
            panelMiddleHome.Visible = false;
            panelMiddleDown.Visible = false;
            panelMiddleFinish.Visible = false;
            panelMiddlePath.Visible = false;
            
            this.Text = Client.InstallInfo.ProductName + "安装";

            Image image = Client.InstallImage;
            if (image == null)
                image = Properties.Resources.安装启动图片;

            flash = new AnimateImage(image);
            // Each new animation frame repaints the whole form so OnPaint draws the current frame.
            flash.OnFrameChanged += (s, e) => this.Invalidate();

            checkBoxAgreement.Text = "不添加" + Client.InstallInfo.ProductName;
            // The checkbox auto-sizes to the text set just above, so the link is placed after that
            // final width.
            linkAgreement.Left = checkBoxAgreement.Left + checkBoxAgreement.Width;

            Client.ProgressChanged += OnProgressChanged;
            Client.SynchroFulfill += OnSynchroFulfill;

            // For an existing install the folder is the uninstall path without its file name, e.g.
            // "C:\Apps\Foo\Foo_卸载.exe" gives "C:\Apps\Foo".
            if (Client.InstallInfo.UninstallPath != null)
            {
                int index = Client.InstallInfo.UninstallPath.LastIndexOf('\\');
                defaultInstallPath = Client.InstallInfo.UninstallPath.Substring(0, index);
            }
            else
            {
                // Otherwise the default is Client.DefaultInstallPath under Program Files.
                defaultInstallPath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles)
                                      + @"\" + Client.DefaultInstallPath;
            }

            textBoxInstallPath.textBox.Text = defaultInstallPath;
        }

        /// <summary>
        /// Takes id from the first query parameter of the ClickOnce activation URI; id stays null
        /// when the app is not network-deployed or the query is empty.
        /// </summary>
        private void frontDeskDeploy()
        {
            this.id = null;

            NameValueCollection list = new NameValueCollection();
            if (ApplicationDeployment.IsNetworkDeployed)
            {
                string query = ApplicationDeployment.CurrentDeployment.ActivationUri.Query;
                list = HttpUtility.ParseQueryString(query);
            }
            if (list.Count == 0)
            {
                return;
            }
            this.id = list[0];
        }

        /// <summary>
        /// Clearing downloading brings back the drawn close button. On error the application exits
        /// before anything is registered.
        /// </summary>
        private void OnSynchroFulfill(bool hasError)
        {
            downloading = false;
            this.Invalidate();

            if (hasError)
            {
                MessageBox.Show("安装包数据错误", "安装失败", MessageBoxButtons.OK, MessageBoxIcon.Information);
                Application.Exit();
                return;
            }

            // Lets the repaint queued above run before the rest of the work blocks the UI thread.
            Application.DoEvents();
            Thread.Sleep(200);

            // A helper executable in the target folder is run with the form hidden, waited for,
            // and then deleted; any start or delete failure is ignored and installation continues.
            if (File.Exists(Client.TargetFolder + "安装.exe"))
            {
                this.Visible = false;

                Process process = new Process();
                process.EnableRaisingEvents = true;
                process.Exited += OnProcessExited;
                process.StartInfo.FileName = Client.TargetFolder + "安装.exe";

                // The event exists before Start so Exited can signal it; Exited is raised off the
                // UI thread, which is what lets WaitOne on the UI thread return.
                wait = new ManualResetEvent(false);
                try
                {
                    process.Start();
                    wait.WaitOne();
                    wait.Reset();
                    Thread.Sleep(600);
                }
                catch
                {
                }
                process.Dispose();

                try
                {
                    File.Delete(Client.TargetFolder + "安装.exe");
                }
                catch { }

                this.Visible = true;
            }

            string fileName = Client.MainFile;
            InstallInfo install = Client.InstallInfo;
            // Both paths are made absolute by prefixing the target folder before the product is
            // registered and reused by the shortcut calls below.
            install.IconPath = Client.TargetFolder + install.IconPath;
            install.UninstallPath = Client.TargetFolder + fileName + "_卸载.exe";
            Deploy.RegisterProduct(install);
            Application.DoEvents();

            // The main shortcut always goes into a Start Menu folder named after the product; the
            // desktop copy is added only when its box is checked.
            List<string> all = new List<string>{ 
                 Environment.GetFolderPath(Environment.SpecialFolder.StartMenu)
                 + @"\" + install.ProductName + @"\" + install.ProductName
            };

            if (checkBoxAddToDesktop.Checked)
            {
                all.Add(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory)
                                + @"\" + install.ProductName);
            }

            // Records the main executable under the current user's App Paths key; a registry
            // failure is ignored.
            if (radioAddHistory.Checked)
            {
                try
                {
                    using (RegistryKey key = Microsoft.Win32.Registry.CurrentUser
                        .CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\App Paths"))
                        key.SetValue(id, Client.TargetFolder + fileName);
                }
                catch { }
            }


            Deploy.CreateLink(Client.TargetFolder + fileName, null, install.IconPath, 0, all.ToArray());

            Deploy.CreateLink(install.UninstallPath, "安装{0}", install.IconPath, 1
                    , Environment.GetFolderPath(Environment.SpecialFolder.StartMenu)
                + @"\" + install.ProductName + @"\卸载" + install.ProductName
                );

            // Only after registration and shortcuts is the finish page shown.
            panelMiddleHome.Visible = false;
            panelMiddleDown.Visible = false;
            panelMiddleFinish.Visible = true;
            panelMiddlePath.Visible = false;
        }

        private void OnProcessExited(object sender, EventArgs e)
        {
            wait.Set();
        }

        /// <summary>
        /// Example: value 37 of maximum 200 gives 0.185, which "p2" formats as 18.50 % in the
        /// current culture's style; DoEvents pumps pending messages so the new value is painted.
        /// </summary>
        private void OnProgressChanged(int value, int maximum)
        {
            progressBar.Maximum = maximum;
            progressBar.Value = value;
            labelProgress.Text = string.Format("正在准备文件({0})", ((double)value / maximum).ToString("p2"));

            Application.DoEvents();
        }

        private void OnQuickInstallClicked(object sender, EventArgs e)
        {
            // Quick install always creates the desktop shortcut and never writes the App Paths
            // entry.
            checkBoxAddToDesktop.Checked = true;
            radioAddHistory.Checked = false;

            DownFile(defaultInstallPath);
        }

        /// <summary>
        /// One trailing backslash is dropped, e.g. "D:\Soft\" becomes "D:\Soft"; if the folder
        /// cannot be created the default path is restored and nothing starts.
        /// </summary>
        private void DownFile(string path)
        {
            if (path.EndsWith(@"\"))
            {
                path = path.Remove(path.Length - 1);
            }
            if (!Directory.Exists(path))
            {
                try
                {
                    Directory.CreateDirectory(path);
                }
                catch
                {
                    MessageBox.Show("输入的路径非法, 请输入盘符路径下的合法路径(一般为非空的路径)");
                    textBoxInstallPath.textBox.Text = defaultInstallPath;
                    return;
                }
            }

            // The progress page is shown and painted before Client.Synchro is called.
            downloading = true;
            this.Invalidate();

            panelMiddleHome.Visible = false;
            panelMiddleDown.Visible = true;
            panelMiddleFinish.Visible = false;
            panelMiddlePath.Visible = false;
            Application.DoEvents();

            Client.RootFolder = path;
            Client.TargetFolder = path;
            Client.Synchro();
        }

        private void OnAgreementCheckedChanged(object sender, EventArgs e)
        {
            // Unchecking the agreement box disables both install buttons; checking it re-enables
            // them.
            btnQuickInstall.Enabled = btnCustomInstall.Enabled = checkBoxAgreement.Checked;
        }

        private void OnFinishClicked(object sender, EventArgs e)
        {
            // Starts the installed main file from its own folder; a launch failure is ignored and
            // the form closes either way.
            ProcessStartInfo info = new ProcessStartInfo(Client.TargetFolder + Client.MainFile);
            info.Arguments = string.Empty;
            info.WorkingDirectory = Client.TargetFolder;

            try
            {
                Process.Start(info);
            }
            catch { }
            this.Close();
        }

        protected override void OnShown(EventArgs e)
        {
            if (disposed)
            {
                this.Close();
                return;
            }
            else
            {
                base.OnShown(e);
                // The animation starts and the start page appears only once the form is shown.
                flash.Play();
                panelMiddleHome.Visible = true;
            }
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            if (disposed)
                return;

            // The image is locked while drawn so painting cannot overlap other code that locks the
            // same image.
            lock (flash.Image)
            {
                e.Graphics.DrawImage(flash.Image, new Rectangle(0, 0, flash.Image.Width, flash.Image.Height),
                                 new Rectangle(0, 0, flash.Image.Width, flash.Image.Height),
                                 GraphicsUnit.Pixel);
            }

            // The close button is hidden during preparation; when hovered, the pressed image is
            // drawn over the normal one.
            if (!downloading)
            {
                e.Graphics.DrawImage(Properties.Resources.关闭, closeRegion);
                if (mouseInClose)
                {
                    e.Graphics.DrawImage(Properties.Resources.关闭按下, closeRegion);
                }
            }
        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Non-left clicks are dropped before reaching FormBase.
            if (e.Button != MouseButtons.Left)
                return;

            if (!downloading)
            {
                if (closeRegion.Contains(e.Location))
                {
                    this.Close();
                    return;
                }
            }

            // Left clicks outside the close button, or any left click while downloading, go to
            // FormBase.
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // Only a change in hover state invalidates, and only the button's rectangle, so
            // ordinary mouse movement causes no repaint.
            bool ret = closeRegion.Contains(e.Location);
            if (ret == mouseInClose)
                return;

            mouseInClose = ret;
            this.Invalidate(closeRegion);
        }

        private void DrawBorder(Graphics g, Color color, int x, int y, int width, int height)
        {
            Rectangle rect = new Rectangle(x, y, width, height);
            ControlPaint.DrawBorder(g, rect, color, ButtonBorderStyle.Solid);
        }

        private void OnCustomInstallClicked(object sender, EventArgs e)
        {
            panelMiddleHome.Visible = false;
            panelMiddleDown.Visible = false;
            panelMiddleFinish.Visible = false;
            panelMiddlePath.Visible = true;
        }

        private void OnChooseAgainClicked(object sender, EventArgs e)
        {
            panelMiddleHome.Visible = true;
            panelMiddleDown.Visible = false;
            panelMiddleFinish.Visible = false;
            panelMiddlePath.Visible = false;
        }

        private void OnOkClicked(object sender, EventArgs e)
        {
            string str = textBoxInstallPath.textBox.Text.Trim();
            // Rejects entries shorter than four characters or without a backslash, e.g. "C:" or
            // "abc"; "D:\a" passes and goes to DownFile.
            if (str.Length < 4 || !str.Contains(@"\"))
            { 
                MessageBox.Show("输入的路径非法, 请输入盘符路径下的合法路径(一般为非空的路径)"); 
                textBoxInstallPath.textBox.Text = defaultInstallPath;
                return;
            }

            DownFile(str);
        }

        private void OnBrowseClicked(object sender, EventArgs e)
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // Appends the default subfolder to the chosen folder, adding a separator only when
                // missing, e.g. "D:\Tools" becomes "D:\Tools\" plus Client.DefaultInstallPath.
                string str = dialog.SelectedPath;
                if (!str.EndsWith(@"\"))
                    str += @"\";

                textBoxInstallPath.textBox.Text = str + Client.DefaultInstallPath;
            }
            dialog.Dispose();
        }
    }
}
