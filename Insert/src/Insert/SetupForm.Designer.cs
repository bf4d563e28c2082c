namespace Insert
{
    partial class SetupForm
    {
        private System.Windows.Forms.Panel panelRight;
        private System.Windows.Forms.Label btnFinish;
        private System.Windows.Forms.Panel panelMiddleDown;
        private System.Windows.Forms.Panel panelMiddlePath;
        private System.Windows.Forms.Panel panelMiddleFinish;
        private System.Windows.Forms.Panel panelMiddleHome;
        private System.Windows.Forms.Panel sysPanelMain;
        private System.Windows.Forms.Label labelProgress;
        private System.Windows.Forms.Label btnCustomInstall;
        private System.Windows.Forms.LinkLabel linkAgreement;
        private System.Windows.Forms.CheckBox checkBoxAgreement;
        private System.Windows.Forms.CheckBox radioAddHistory;
        private System.Windows.Forms.CheckBox checkBoxAddToDesktop;
        private System.Windows.Forms.Label labelChooseFolder;
        private TextBoxEx textBoxInstallPath;
        private 控件重绘.ProcessBar progressBar;
        private BtnLabel btnQuickInstall;
        private BtnLabel btnChoose;
        private BtnLabel btnOk;
        private BtnLabel btnBrowse;
        private ProgressLabel label4;
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SetupForm));
            this.panelMiddleDown = new System.Windows.Forms.Panel();
            this.progressBar = new 控件重绘.ProcessBar();
            this.labelProgress = new System.Windows.Forms.Label();
            this.label4 = new ProgressLabel();
            this.panelMiddleFinish = new System.Windows.Forms.Panel();
            this.btnFinish = new System.Windows.Forms.Label();
            this.panelRight = new System.Windows.Forms.Panel();
            this.sysPanelMain = new System.Windows.Forms.Panel();
            this.panelMiddlePath = new System.Windows.Forms.Panel();
            this.btnBrowse = new BtnLabel();
            this.btnOk = new BtnLabel();
            this.btnChoose = new BtnLabel();
            this.textBoxInstallPath = new TextBoxEx();
            this.radioAddHistory = new System.Windows.Forms.CheckBox();
            this.checkBoxAddToDesktop = new System.Windows.Forms.CheckBox();
            this.labelChooseFolder = new System.Windows.Forms.Label();
            this.panelMiddleHome = new System.Windows.Forms.Panel();
            this.btnQuickInstall = new BtnLabel();
            this.btnCustomInstall = new System.Windows.Forms.Label();
            this.linkAgreement = new System.Windows.Forms.LinkLabel();
            this.checkBoxAgreement = new System.Windows.Forms.CheckBox();
            this.panelMiddleDown.SuspendLayout();
            this.panelMiddleFinish.SuspendLayout();
            this.sysPanelMain.SuspendLayout();
            this.panelMiddlePath.SuspendLayout();
            this.panelMiddleHome.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelMiddleDown
            // 
            this.panelMiddleDown.Controls.Add(this.progressBar);
            this.panelMiddleDown.Controls.Add(this.labelProgress);
            this.panelMiddleDown.Controls.Add(this.label4);
            this.panelMiddleDown.Location = new System.Drawing.Point(0, 343);
            this.panelMiddleDown.Name = "panelMiddleDown";
            this.panelMiddleDown.Size = new System.Drawing.Size(599, 134);
            this.panelMiddleDown.TabIndex = 8;
            // 
            // progressBar
            // 
            this.progressBar.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(222)))), ((int)(((byte)(222)))));
            this.progressBar.BorderColor = System.Drawing.Color.Empty;
            this.progressBar.isDrawBorder = false;
            this.progressBar.Location = new System.Drawing.Point(21, 69);
            this.progressBar.Maximum = 100;
            this.progressBar.Minimum = 0;
            this.progressBar.Name = "progressBar";
            this.progressBar.ProgressBarColor = System.Drawing.Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(132)))), ((int)(((byte)(215)))));
            this.progressBar.Size = new System.Drawing.Size(550, 8);
            this.progressBar.TabIndex = 15;
            this.progressBar.Value = 0;
            // 
            // labelProgress
            // 
            this.labelProgress.AutoSize = true;
            this.labelProgress.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelProgress.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(110)))), ((int)(((byte)(110)))), ((int)(((byte)(110)))));
            this.labelProgress.Location = new System.Drawing.Point(19, 42);
            this.labelProgress.Name = "labelProgress";
            this.labelProgress.Size = new System.Drawing.Size(82, 17);
            this.labelProgress.TabIndex = 13;
            this.labelProgress.Text = "正在下载...";
            // 
            // label4
            // 
            this.label4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(116)))), ((int)(((byte)(232)))), ((int)(((byte)(99)))));
            this.label4.Location = new System.Drawing.Point(17, 67);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(550, 21);
            this.label4.TabIndex = 14;
            this.label4.Visible = false;
            // 
            // panelMiddleFinish
            // 
            this.panelMiddleFinish.Controls.Add(this.btnFinish);
            this.panelMiddleFinish.Location = new System.Drawing.Point(3, 483);
            this.panelMiddleFinish.Name = "panelMiddleFinish";
            this.panelMiddleFinish.Size = new System.Drawing.Size(595, 108);
            this.panelMiddleFinish.TabIndex = 10;
            // 
            // btnFinish
            // 
            this.btnFinish.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(135)))), ((int)(((byte)(226)))));
            this.btnFinish.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnFinish.Font = new System.Drawing.Font("微软雅黑", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnFinish.ForeColor = System.Drawing.Color.White;
            this.btnFinish.Location = new System.Drawing.Point(185, 40);
            this.btnFinish.Name = "btnFinish";
            this.btnFinish.Size = new System.Drawing.Size(222, 49);
            this.btnFinish.TabIndex = 5;
            this.btnFinish.Text = "安装完成！ 退出向导";
            this.btnFinish.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnFinish.Click += new System.EventHandler(this.OnFinishClicked);
            // 
            // panelRight
            // 
            this.panelRight.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelRight.Location = new System.Drawing.Point(1, 743);
            this.panelRight.Name = "panelRight";
            this.panelRight.Size = new System.Drawing.Size(622, 31);
            this.panelRight.TabIndex = 9;
            this.panelRight.Visible = false;
            // 
            // sysPanelMain
            // 
            this.sysPanelMain.Controls.Add(this.panelMiddleDown);
            this.sysPanelMain.Controls.Add(this.panelMiddlePath);
            this.sysPanelMain.Controls.Add(this.panelMiddleFinish);
            this.sysPanelMain.Controls.Add(this.panelMiddleHome);
            this.sysPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysPanelMain.Location = new System.Drawing.Point(1, 1);
            this.sysPanelMain.Name = "sysPanelMain";
            this.sysPanelMain.Size = new System.Drawing.Size(622, 742);
            this.sysPanelMain.TabIndex = 12;
            // 
            // panelMiddlePath
            // 
            this.panelMiddlePath.Controls.Add(this.btnBrowse);
            this.panelMiddlePath.Controls.Add(this.btnOk);
            this.panelMiddlePath.Controls.Add(this.btnChoose);
            this.panelMiddlePath.Controls.Add(this.textBoxInstallPath);
            this.panelMiddlePath.Controls.Add(this.radioAddHistory);
            this.panelMiddlePath.Controls.Add(this.checkBoxAddToDesktop);
            this.panelMiddlePath.Controls.Add(this.labelChooseFolder);
            this.panelMiddlePath.Location = new System.Drawing.Point(3, 168);
            this.panelMiddlePath.Name = "panelMiddlePath";
            this.panelMiddlePath.Size = new System.Drawing.Size(595, 169);
            this.panelMiddlePath.TabIndex = 12;
            // 
            // btnBrowse
            // 
            this.btnBrowse.BackColor = System.Drawing.Color.WhiteSmoke;
            this.btnBrowse.BorderColor = System.Drawing.Color.Gainsboro;
            this.btnBrowse.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnBrowse.Font = new System.Drawing.Font("微软雅黑", 10.5F);
            this.btnBrowse.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(100)))), ((int)(((byte)(100)))));
            this.btnBrowse.HoverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(135)))), ((int)(((byte)(226)))));
            this.btnBrowse.HoverFontColor = System.Drawing.Color.White;
            this.btnBrowse.isChangeColor = false;
            this.btnBrowse.isDrawBorder = true;
            this.btnBrowse.Location = new System.Drawing.Point(476, 38);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(94, 32);
            this.btnBrowse.TabIndex = 18;
            this.btnBrowse.Txt = "浏览...";
            this.btnBrowse.Types = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.btnBrowse.Click += new System.EventHandler(this.OnBrowseClicked);
            // 
            // btnOk
            // 
            this.btnOk.BackColor = System.Drawing.Color.WhiteSmoke;
            this.btnOk.BorderColor = System.Drawing.Color.Gainsboro;
            this.btnOk.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnOk.Font = new System.Drawing.Font("微软雅黑", 10.5F);
            this.btnOk.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(100)))), ((int)(((byte)(100)))));
            this.btnOk.HoverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(135)))), ((int)(((byte)(226)))));
            this.btnOk.HoverFontColor = System.Drawing.Color.White;
            this.btnOk.isChangeColor = false;
            this.btnOk.isDrawBorder = true;
            this.btnOk.Location = new System.Drawing.Point(488, 118);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(83, 32);
            this.btnOk.TabIndex = 17;
            this.btnOk.Txt = "开始安装";
            this.btnOk.Types = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.btnOk.Click += new System.EventHandler(this.OnOkClicked);
            // 
            // btnChoose
            // 
            this.btnChoose.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(120)))), ((int)(((byte)(227)))));
            this.btnChoose.BorderColor = System.Drawing.Color.Gainsboro;
            this.btnChoose.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnChoose.Font = new System.Drawing.Font("微软雅黑", 10.5F);
            this.btnChoose.ForeColor = System.Drawing.Color.White;
            this.btnChoose.HoverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(135)))), ((int)(((byte)(226)))));
            this.btnChoose.HoverFontColor = System.Drawing.Color.White;
            this.btnChoose.isChangeColor = false;
            this.btnChoose.isDrawBorder = true;
            this.btnChoose.Location = new System.Drawing.Point(384, 118);
            this.btnChoose.Name = "btnChoose";
            this.btnChoose.Size = new System.Drawing.Size(93, 32);
            this.btnChoose.TabIndex = 16;
            this.btnChoose.Txt = "重新选择";
            this.btnChoose.Types = System.Drawing.Text.TextRenderingHint.AntiAlias;
            this.btnChoose.Click += new System.EventHandler(this.OnChooseAgainClicked);
            // 
            // textBoxInstallPath
            // 
            this.textBoxInstallPath.BackColor = System.Drawing.Color.Transparent;
            this.textBoxInstallPath.BorderColor = System.Drawing.Color.Gainsboro;
            this.textBoxInstallPath.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.textBoxInstallPath.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.textBoxInstallPath.ForeColor = System.Drawing.Color.Transparent;
            this.textBoxInstallPath.Location = new System.Drawing.Point(17, 38);
            this.textBoxInstallPath.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.textBoxInstallPath.Name = "textBoxInstallPath";
            this.textBoxInstallPath.Padding = new System.Windows.Forms.Padding(5, 6, 1, 1);
            this.textBoxInstallPath.Size = new System.Drawing.Size(460, 32);
            this.textBoxInstallPath.TabIndex = 7;
            this.textBoxInstallPath.TextColor = System.Drawing.Color.FromArgb(((int)(((byte)(87)))), ((int)(((byte)(87)))), ((int)(((byte)(87)))));
            // 
            // radioAddHistory
            // 
            this.radioAddHistory.AutoSize = true;
            this.radioAddHistory.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.radioAddHistory.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(110)))), ((int)(((byte)(110)))), ((int)(((byte)(110)))));
            this.radioAddHistory.Location = new System.Drawing.Point(177, 78);
            this.radioAddHistory.Name = "radioAddHistory";
            this.radioAddHistory.Size = new System.Drawing.Size(111, 21);
            this.radioAddHistory.TabIndex = 4;
            this.radioAddHistory.Text = "将此方法添加到历史";
            this.radioAddHistory.UseVisualStyleBackColor = true;
            // 
            // checkBoxAddToDesktop
            // 
            this.checkBoxAddToDesktop.AutoSize = true;
            this.checkBoxAddToDesktop.Checked = true;
            this.checkBoxAddToDesktop.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxAddToDesktop.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.checkBoxAddToDesktop.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(110)))), ((int)(((byte)(110)))), ((int)(((byte)(110)))));
            this.checkBoxAddToDesktop.Location = new System.Drawing.Point(20, 78);
            this.checkBoxAddToDesktop.Name = "checkBoxAddToDesktop";
            this.checkBoxAddToDesktop.Size = new System.Drawing.Size(123, 21);
            this.checkBoxAddToDesktop.TabIndex = 4;
            this.checkBoxAddToDesktop.Text = "创建桌面快捷方式";
            this.checkBoxAddToDesktop.UseVisualStyleBackColor = true;
            // 
            // labelChooseFolder
            // 
            this.labelChooseFolder.AutoSize = true;
            this.labelChooseFolder.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelChooseFolder.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(110)))), ((int)(((byte)(110)))), ((int)(((byte)(110)))));
            this.labelChooseFolder.Location = new System.Drawing.Point(16, 10);
            this.labelChooseFolder.Name = "labelChooseFolder";
            this.labelChooseFolder.Size = new System.Drawing.Size(68, 17);
            this.labelChooseFolder.TabIndex = 0;
            this.labelChooseFolder.Text = "请选择安装文件夹：";
            // 
            // panelMiddleHome
            // 
            this.panelMiddleHome.Controls.Add(this.btnQuickInstall);
            this.panelMiddleHome.Controls.Add(this.btnCustomInstall);
            this.panelMiddleHome.Controls.Add(this.linkAgreement);
            this.panelMiddleHome.Controls.Add(this.checkBoxAgreement);
            this.panelMiddleHome.Location = new System.Drawing.Point(3, 3);
            this.panelMiddleHome.Name = "panelMiddleHome";
            this.panelMiddleHome.Size = new System.Drawing.Size(588, 159);
            this.panelMiddleHome.TabIndex = 11;
            // 
            // btnQuickInstall
            // 
            this.btnQuickInstall.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(150)))), ((int)(((byte)(236)))));
            this.btnQuickInstall.BorderColor = System.Drawing.Color.Empty;
            this.btnQuickInstall.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnQuickInstall.Font = new System.Drawing.Font("微软雅黑", 15.75F);
            this.btnQuickInstall.ForeColor = System.Drawing.Color.White;
            this.btnQuickInstall.HoverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(120)))), ((int)(((byte)(227)))));
            this.btnQuickInstall.HoverFontColor = System.Drawing.Color.White;
            this.btnQuickInstall.isChangeColor = true;
            this.btnQuickInstall.isDrawBorder = false;
            this.btnQuickInstall.Location = new System.Drawing.Point(183, 41);
            this.btnQuickInstall.Name = "btnQuickInstall";
            this.btnQuickInstall.Size = new System.Drawing.Size(222, 50);
            this.btnQuickInstall.TabIndex = 15;
            this.btnQuickInstall.Txt = "快速安装";
            this.btnQuickInstall.Types = System.Drawing.Text.TextRenderingHint.AntiAlias;
            this.btnQuickInstall.Click += new System.EventHandler(this.OnQuickInstallClicked);
            // 
            // btnCustomInstall
            // 
            this.btnCustomInstall.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnCustomInstall.Font = new System.Drawing.Font("微软雅黑", 11.75F);
            this.btnCustomInstall.ForeColor = System.Drawing.Color.DodgerBlue;
            this.btnCustomInstall.Image = Properties.Resources.下拉箭头;
            this.btnCustomInstall.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnCustomInstall.Location = new System.Drawing.Point(465, 132);
            this.btnCustomInstall.Name = "btnCustomInstall";
            this.btnCustomInstall.Size = new System.Drawing.Size(110, 22);
            this.btnCustomInstall.TabIndex = 14;
            this.btnCustomInstall.Text = "自定义安装";
            this.btnCustomInstall.Click += new System.EventHandler(this.OnCustomInstallClicked);
            // 
            // linkAgreement
            // 
            this.linkAgreement.ActiveLinkColor = System.Drawing.Color.RoyalBlue;
            this.linkAgreement.AutoSize = true;
            this.linkAgreement.BackColor = System.Drawing.Color.Transparent;
            this.linkAgreement.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.linkAgreement.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linkAgreement.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(150)))), ((int)(((byte)(240)))));
            this.linkAgreement.Location = new System.Drawing.Point(155, 134);
            this.linkAgreement.Name = "linkAgreement";
            this.linkAgreement.Size = new System.Drawing.Size(56, 17);
            this.linkAgreement.TabIndex = 13;
            this.linkAgreement.TabStop = true;
            this.linkAgreement.Text = "XXXXXX";
            // 
            // checkBoxAgreement
            // 
            this.checkBoxAgreement.AutoSize = true;
            this.checkBoxAgreement.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxAgreement.Checked = true;
            this.checkBoxAgreement.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxAgreement.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.checkBoxAgreement.ForeColor = System.Drawing.Color.Gray;
            this.checkBoxAgreement.Location = new System.Drawing.Point(17, 134);
            this.checkBoxAgreement.Name = "checkBoxAgreement";
            this.checkBoxAgreement.Size = new System.Drawing.Size(15, 14);
            this.checkBoxAgreement.TabIndex = 12;
            this.checkBoxAgreement.UseVisualStyleBackColor = false;
            this.checkBoxAgreement.CheckedChanged += new System.EventHandler(this.OnAgreementCheckedChanged);
            // 
            // SetupForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(624, 775);
            this.ControlBox = false;
            this.Controls.Add(this.sysPanelMain);
            this.Controls.Add(this.panelRight);
            this.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetupForm";
            this.Padding = new System.Windows.Forms.Padding(1);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "XXXXXX - InstallShield Wizard";
            this.TopMost = true;
            this.panelMiddleDown.ResumeLayout(false);
            this.panelMiddleDown.PerformLayout();
            this.panelMiddleFinish.ResumeLayout(false);
            this.sysPanelMain.ResumeLayout(false);
            this.panelMiddlePath.ResumeLayout(false);
            this.panelMiddlePath.PerformLayout();
            this.panelMiddleHome.ResumeLayout(false);
            this.panelMiddleHome.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
