/*
 * Runs a small update-or-uninstall window in three stages: choice, progress and finish. Each stage
 * is a hidden panel, and Panel_to_Panel moves that panel's children onto the form when the stage
 * starts. Clicking btnUn either runs the Client update, with its progress and completion
 * callbacks, or unregisters the product and deletes the installed files. The status string Info
 * and an animated 32-pixel image are painted straight onto the form, so each change to Info is
 * followed by Invalidate. The finish button then runs a self-deleting batch script or ExeUpdate,
 * and closes the form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using Microsoft.Win32;
using Evraro.ProjectManage;
using Evraro;
using Ax.Drawing;
using Evraro.Windows;
using System.Threading;
using 控件重绘;

namespace Insert
{
    public partial class UninstallForm : FormBase
    {
        /// <summary>
        /// Status line drawn by OnPaint at (45, 12). It is not a control, so changing it needs an
        /// Invalidate to appear.
        /// </summary>
        string Info = "更新";

        Font infoFont;

        /// <summary>
        /// When set, OnShown closes the form at once and OnPaint draws nothing.
        /// </summary>
        bool isExits;// 判断是否关闭窗体

        string ImgPath;
        /// <summary>
        /// Animated icon; every frame change invalidates the form so OnPaint draws the new frame.
        /// </summary>
        AnimateImage main;



        public UninstallForm()
        {
            InitializeComponent();

            // Larger copy of the form font (18 pt), used only for the painted Info text.
            infoFont = new Font(this.Font.Name, 18, FontStyle.Regular);
            // Overrides the designer's 652x556 client size with a compact 500x225 window.
            this.Size = new Size(500, 225);

            this.Text = Evraro.ProjectManage.Client.InstallInfo.ProductName + "更新";
            //主界面的图片，可以更改为自己的图片
            Image image = Evraro.ProjectManage.Client.UnInstallImage;
            // Falls back to the built-in resource image when the client supplies none.
            if (image is null)
                image = Properties.Resources.正在工作;
            main = new AnimateImage(image);
            main.OnFrameChanged += Main_OnFrameChanged;

            // All three stage panels are docked and hidden; they only act as containers whose
            // children get moved onto the form.
            pan_process.Dock = DockStyle.Fill;
            pan_UnInstall.Dock = DockStyle.Fill;
            pan_finish.Dock = DockStyle.Fill;

            pan_UnInstall.Visible = false;
            pan_process.Visible = false;
            pan_finish.Visible = false;
            // At start no non-Panel control sits on the form, so nothing is moved out; this only
            // brings pan_UnInstall's buttons and radio buttons onto the form.
            Panel_to_Panel(pan_UnInstall, pan_UnInstall);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Playback starts only after the form is shown, so the first frames are drawn on a
            // visible window.
            if (isExits)
            {
                Close();
                return;
            }

            if (main != null)
            {
                main.Play();
            }
        }

        public void DelFile()
        {
            // Collects every file under the startup folder, subfolders included, before any is
            // deleted.
            var files = Directory.GetFiles(Application.StartupPath, "*", SearchOption.AllDirectories);
            // Sizing the bar to the file count makes each deletion one step; with zero files the
            // loop is skipped.
            processCtl.Maximum = files.Length;
            for (int i = 0; i < files.Length; i++)
            {
                try
                {
                    File.Delete(files[i]);
                }
                catch { }
                // Value is set after the delete attempt, so the bar advances even when a file
                // cannot be deleted.
                processCtl.Value = i + 1;
                Application.DoEvents();
                // DoEvents repaints the bar, and the 100 ms pause makes 50 files take at least 5
                // seconds.
                System.Threading.Thread.Sleep(100);
            }

            // 删除开始菜单上的快捷方式
            try
            {
                // Removes the whole Start Menu folder named after the product, recursively;
                // failures are ignored.
                Directory.Delete(Environment.GetFolderPath(Environment.SpecialFolder.StartMenu) + "\\" + Evraro.ProjectManage.Client.InstallInfo.ProductName, true);
            }
            catch { }
            //删除桌面上的快捷方式
            try
            {
                File.Delete(Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + "\\" + Evraro.ProjectManage.Client.InstallInfo.ProductName + ".lnk");
            }
            catch
            { }
        }
        void Main_OnFrameChanged(object sender, EventArgs e)
        {
            Invalidate();
        }

        /// <summary>
        /// 反注册添加、删除中的卸载程序
        /// </summary>
        /// <param name="productNameEnglish"></param>
        public static void UnregisterProduct(string productNameEnglish)
        {
            // 删除从添加或删除程序列表中删除此程序
            try
            {
                //CurrentUser 现有用户的配置值。
                //LocalMachine 适用于计算机的最初配置值。
                RegistryKey rkUninstall = Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Uninstall", true);
                // Deletes a value named after the product under the current user's Uninstall key.
                // Any failure, including a missing key or value, is swallowed.
                rkUninstall.DeleteValue(Evraro.ProjectManage.Client.InstallInfo.Name);
                rkUninstall.Close();
            }
            catch { }
        }

        void btnUnClick(object sender, EventArgs e)
        {
            //关闭相关正在运行的process进程
            #region 方法1.3
            string processName = Evraro.ProjectManage.Client.MainFile;
            // Drops the last four characters, e.g. "App.exe" becomes "App", because
            // GetProcessesByName matches names without an extension.
            processName = processName.Substring(0, processName.Length - 4);
            Process proCurrent = System.Diagnostics.Process.GetCurrentProcess();
            Process[] processes = System.Diagnostics.Process.GetProcessesByName(processName);//获取指定的进程名   
            foreach (Process process in processes)
            {
                // Skips this process so the updater does not kill itself when it shares the main
                // file's name.
                if(process.Id == proCurrent.Id)
                    continue;
                process.Kill(); // 关闭进程   
                process.Close();//处理为win32进程
            }
            #endregion

            if (rbtnUpdate.Checked)
            {
                Info = "正在备份当前工作环境...";
                Invalidate();
                //在线更新显示
                Panel_to_Panel(pan_UnInstall, pan_process);
                lbInfo.Text = "开始更新...";

                // Handlers are attached before VerifyVer and Synchro run, so any progress or
                // completion they report reaches this form.
                Evraro.ProjectManage.Client.ProgressChanged += OnProgressChanged;
                Evraro.ProjectManage.Client.SynchroFulfill += OnSynchroFulfill;

                Application.DoEvents();

                // When VerifyVer returns false, the form goes straight to the finish stage and
                // creates the shortcuts here instead of syncing.
                if (!Evraro.ProjectManage.Client.VerifyVer())
                {
                    Info = "正在创建索引...";
                    Invalidate();
                    Panel_to_Panel(pan_process, pan_finish);

                    var ins = Evraro.ProjectManage.Client.InstallInfo;
                    // Turns the icon path into a full path under TargetFolder before it is used
                    // for the shortcuts.
                    ins.IconPath = Evraro.ProjectManage.Client.TargetFolder + ins.IconPath;
                    var linkfiles = new List<string>();
                    linkfiles.Add(Environment.GetFolderPath(Environment.SpecialFolder.StartMenu) + "\\" + ins.ProductName + "\\" + ins.ProductName);
                    linkfiles.Add(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory) + "\\" + ins.ProductName);

                    // Creates one shortcut to the main file at two places: the Start Menu product
                    // folder and the desktop.
                    Deploy.CreateLink(Evraro.ProjectManage.Client.TargetFolder + Evraro.ProjectManage.Client.MainFile, null, ins.IconPath, 0, linkfiles.ToArray());

                    //创建应用程序快捷入口
                    Deploy.CreateLink(
                        Evraro.ProjectManage.Client.TargetFolder + Evraro.ProjectManage.Client.MainFile, // 安装参数
                        $"{Environment.GetFolderPath(Environment.SpecialFolder.StartMenu)}\\{ins.ProductName}\\卸载{ins.ProductName}", // 快捷方式全路径
                        ins.IconPath, // 快捷键图像路径
                        1,
                        new string[] { $"{Environment.GetFolderPath(Environment.SpecialFolder.StartMenu)}\\{ins.ProductName}\\卸载{ins.ProductName}" });
                }
                else
                    Evraro.ProjectManage.Client.Synchro();
            }
            else if (rbtnUninstall.Checked)
            {
                // Uninstall path: switches to the progress stage, removes the registry entries,
                // deletes the files, then shows the finish stage.
                Info = "正在工作环境...";
                Invalidate();
                Panel_to_Panel(pan_UnInstall, pan_process);

                //②删除安装相关的注册表信息
                Deploy.UnregisterProduct(Evraro.ProjectManage.Client.InstallInfo.Name);

                // Runs after Deploy.UnregisterProduct and clears the Uninstall value kept under
                // the current user.
                UnregisterProduct(Evraro.ProjectManage.Client.InstallInfo.Name);
                //删除文件(所有的运行过程中，删除文件)
                DelFile();
                // btnFinish is enabled here, only after DelFile has returned.
                btnFinish.Enabled = true;
                Info = "卸载完成！";
                Invalidate();
                Panel_to_Panel(pan_process, pan_finish);
            }
        }

        private void OnProgressChanged(int progress, int total)
        {
            // Maximum is set before Value because Value is clamped to the current Maximum. With
            // total 200, progress 150 and an old maximum of 100, the reverse order would show 100.
            processCtl.Maximum = total;
            processCtl.Value = progress;
            Application.DoEvents();
        }

        private void OnSynchroFulfill(bool isUpdate)
        {
            // true only moves on to the finish stage; false also creates the Start Menu and
            // desktop shortcuts, as the direct path in btnUnClick does.
            if (isUpdate)
            {
                Info = "准备安装...";
                Invalidate();
                Panel_to_Panel(pan_process, pan_finish);
            }
            else
            {
                Info = "正在创建索引...";
                Invalidate();
                Panel_to_Panel(pan_process, pan_finish);
                Application.DoEvents();
                var ins = Evraro.ProjectManage.Client.InstallInfo;
                ins.IconPath = Evraro.ProjectManage.Client.TargetFolder + ins.IconPath;
                var linkfiles = new List<string>();
                linkfiles.Add(Environment.GetFolderPath(Environment.SpecialFolder.StartMenu) + "\\" + ins.ProductName + "\\" + ins.ProductName);
                linkfiles.Add(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory) + "\\" + ins.ProductName);
                //创建快捷方式
                Deploy.CreateLink(Evraro.ProjectManage.Client.TargetFolder + Evraro.ProjectManage.Client.MainFile, null, ins.IconPath, 0, linkfiles.ToArray());
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (isExits)
                return;

            e.Graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
            e.Graphics.CompositingQuality = CompositingQuality.HighQuality;
            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
            if (main != null)
            {
                // Scales the whole current frame into a 32x32 box at (8, 12), whatever the source
                // size.
                e.Graphics.DrawImage(main.Image, new Rectangle(8, 12, 32, 32), new Rectangle(0, 0, main.Image.Width, main.Image.Height), GraphicsUnit.Pixel);
            }
            using (Brush brush = new SolidBrush(Color.FromArgb(49, 93, 145)))
            {
                e.Graphics.DrawString(Info, infoFont, brush, 45f, 12f);
            }
        }

        /// <summary>
        /// 将窗体上的控件移入from，再把to中的控件移到窗体上
        /// </summary>
        private void Panel_to_Panel(Control from, Control to)
        {
            // Controls are first copied into a list because adding one to another parent removes
            // it from the collection being enumerated.
            var list = new List<Control>();
            to.Dock = DockStyle.Fill;
            // Matches the exact type name, so only plain Panel instances, the stage containers,
            // stay on the form; everything else goes back into from.
            foreach (Control ctl in this.Controls)
            {
                if (ctl.GetType().Name != "Panel")
                    list.Add(ctl);
            }
            for (int i = 0; i < list.Count; i++)
            {
                from.Controls.Add(list[i]);
            }

            list.Clear();
            // Children of to are copied out before being re-parented onto the form.
            foreach (Control ctl in to.Controls)
            {
                list.Add(ctl);
            }
            for (int i = 0; i < list.Count; i++)
            {
                this.Controls.Add(list[i]);
            }
        }

        void btnFinishClick(object sender, EventArgs e)
        {
            // The batch file is written to the user's Templates folder and deletes itself as its
            // last command.
            string temporaryPath = Environment.GetFolderPath(Environment.SpecialFolder.Templates) + "\\Temporary.bat";
            //创建一个temporary.bat文件
            if (rbtnUninstall.Checked)
            {
                StreamWriter writer = new StreamWriter(temporaryPath, false, System.Text.Encoding.Default);
                // The three pings delay the rest of the script by about two seconds, which gives
                // Close() below time to end this process first.
                writer.WriteLine("ping -n 3 127.0.0.1 > nul");//每秒执行一次ping命令,使主程序挂掉，删除文件夹
                writer.WriteLine("explorer /select,\"" + Application.StartupPath + "\"");//调用资源管理器打开文件夹并定位到所打开的文件
                writer.WriteLine("del /F \"" + temporaryPath + "\"");
                writer.Close();
                // The script is started just before Close(), so it runs after the form has gone.
                Program.ProcessStart(temporaryPath, 0);
            }
            else
            {
                // The update path hands over to ExeUpdate instead of writing a script.
                Evraro.ProjectManage.Client.ExeUpdate(false, false);
            }

            Close();

        }

        void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
