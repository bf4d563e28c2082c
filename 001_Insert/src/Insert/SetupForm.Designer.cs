namespace Insert
{
    partial class SetupForm
    {
        private System.Windows.Forms.Panel panelRight;
        private System.Windows.Forms.Label closeButton;
        private System.Windows.Forms.Panel panelMiddleDown;
        private System.Windows.Forms.Panel panelMiddleCancel;
        private System.Windows.Forms.Panel panelMiddlePath;
        private System.Windows.Forms.Panel panelMiddleHome;
        private System.Windows.Forms.Panel sysPanelMain;
        private System.Windows.Forms.Label labelProgress;
        private System.Windows.Forms.Label btnUp;
        private System.Windows.Forms.LinkLabel linkAgreement;
        private System.Windows.Forms.CheckBox checkBox2;
        private System.Windows.Forms.CheckBox radioAddHistory;
        private System.Windows.Forms.CheckBox checkBoxAddToDesktop;
        private System.Windows.Forms.Label label1;
        private TextBoxEx textBoxInstallPath;
        private 控件重绘.ProcessBar progressBar;
        private BtnLabel btnNext;
        private BtnLabel btnChoose;
        private BtnLabel btnOk;
        private BtnLabel btnCancel;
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
            this.panelMiddlePath = new System.Windows.Forms.Panel();
            this.closeButton = new System.Windows.Forms.Label();
            this.panelRight = new System.Windows.Forms.Panel();
            this.sysPanelMain = new System.Windows.Forms.Panel();
            this.panelMiddleCancel = new System.Windows.Forms.Panel();
            this.btnCancel = new BtnLabel();
            this.btnOk = new BtnLabel();
            this.btnChoose = new BtnLabel();
            this.textBoxInstallPath = new TextBoxEx();
            this.radioAddHistory = new System.Windows.Forms.CheckBox();
            this.checkBoxAddToDesktop = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.panelMiddleHome = new System.Windows.Forms.Panel();
            this.btnNext = new BtnLabel();
            this.btnUp = new System.Windows.Forms.Label();
            this.linkAgreement = new System.Windows.Forms.LinkLabel();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.panelMiddleDown.SuspendLayout();
            this.panelMiddlePath.SuspendLayout();
            this.sysPanelMain.SuspendLayout();
            this.panelMiddleCancel.SuspendLayout();
            this.panelMiddleHome.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelMiddleDown
            // 
            this.panelMiddleDown.Controls.Add(this.progressBar);
            this.panelMiddleDown.Controls.Add(this.labelProgress);
            this.panelMiddleDown.Controls.Add(this.label4);
            this.panelMiddleDown.Location = new System.Drawing.Point(0, 343);
            this.panelMiddleDown.Name = "panelDown";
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
            // panelMiddlePath
            // 
            this.panelMiddlePath.Controls.Add(this.closeButton);
            this.panelMiddlePath.Location = new System.Drawing.Point(3, 483);
            this.panelMiddlePath.Name = "panelMiddlePath";
            this.panelMiddlePath.Size = new System.Drawing.Size(595, 108);
            this.panelMiddlePath.TabIndex = 10;
            // 
            // closeButton
            // 
            this.closeButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(135)))), ((int)(((byte)(226)))));
            this.closeButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.closeButton.Font = new System.Drawing.Font("微软雅黑", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.closeButton.ForeColor = System.Drawing.Color.White;
            this.closeButton.Location = new System.Drawing.Point(185, 40);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(222, 49);
            this.closeButton.TabIndex = 5;
            this.closeButton.Text = "安装完成！ 退出向导";
            this.closeButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.closeButton.Click += new System.EventHandler(this.OnLinkClicked);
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
            this.sysPanelMain.Controls.Add(this.panelMiddleCancel);
            this.sysPanelMain.Controls.Add(this.panelMiddlePath);
            this.sysPanelMain.Controls.Add(this.panelMiddleHome);
            this.sysPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysPanelMain.Location = new System.Drawing.Point(1, 1);
            this.sysPanelMain.Name = "sysPanelMain";
            this.sysPanelMain.Size = new System.Drawing.Size(622, 742);
            this.sysPanelMain.TabIndex = 12;
            // 
            // panelMiddleCancel
            // 
            this.panelMiddleCancel.Controls.Add(this.btnCancel);
            this.panelMiddleCancel.Controls.Add(this.btnOk);
            this.panelMiddleCancel.Controls.Add(this.btnChoose);
            this.panelMiddleCancel.Controls.Add(this.textBoxInstallPath);
            this.panelMiddleCancel.Controls.Add(this.radioAddHistory);
            this.panelMiddleCancel.Controls.Add(this.checkBoxAddToDesktop);
            this.panelMiddleCancel.Controls.Add(this.label1);
            this.panelMiddleCancel.Location = new System.Drawing.Point(3, 168);
            this.panelMiddleCancel.Name = "panelMiddleCancel";
            this.panelMiddleCancel.Size = new System.Drawing.Size(595, 169);
            this.panelMiddleCancel.TabIndex = 12;
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.WhiteSmoke;
            this.btnCancel.BorderColor = System.Drawing.Color.Gainsboro;
            this.btnCancel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnCancel.Font = new System.Drawing.Font("微软雅黑", 10.5F);
            this.btnCancel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(100)))), ((int)(((byte)(100)))));
            this.btnCancel.HoverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(135)))), ((int)(((byte)(226)))));
            this.btnCancel.HoverFontColor = System.Drawing.Color.White;
            this.btnCancel.isChangeColor = false;
            this.btnCancel.isDrawBorder = true;
            this.btnCancel.Location = new System.Drawing.Point(476, 38);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(94, 32);
            this.btnCancel.TabIndex = 18;
            this.btnCancel.Txt = "浏览...";
            this.btnCancel.Types = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.btnCancel.Click += new System.EventHandler(this.OnRadioNoAddHistorysCheckedChanged);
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
            this.btnChoose.Click += new System.EventHandler(this.OnNextClicked);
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
            this.radioAddHistory.Name = "checkBoxAddToDesktop";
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
            this.checkBoxAddToDesktop.Name = "radioAddHistory";
            this.checkBoxAddToDesktop.Size = new System.Drawing.Size(123, 21);
            this.checkBoxAddToDesktop.TabIndex = 4;
            this.checkBoxAddToDesktop.Text = "创建桌面快捷方式";
            this.checkBoxAddToDesktop.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(110)))), ((int)(((byte)(110)))), ((int)(((byte)(110)))));
            this.label1.Location = new System.Drawing.Point(16, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(68, 17);
            this.label1.TabIndex = 0;
            this.label1.Text = "请选择安装文件夹：";
            // 
            // panelMiddleHome
            // 
            this.panelMiddleHome.Controls.Add(this.btnNext);
            this.panelMiddleHome.Controls.Add(this.btnUp);
            this.panelMiddleHome.Controls.Add(this.linkAgreement);
            this.panelMiddleHome.Controls.Add(this.checkBox2);
            this.panelMiddleHome.Location = new System.Drawing.Point(3, 3);
            this.panelMiddleHome.Name = "panelMiddleDown";
            this.panelMiddleHome.Size = new System.Drawing.Size(588, 159);
            this.panelMiddleHome.TabIndex = 11;
            // 
            // btnNext
            // 
            this.btnNext.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(57)))), ((int)(((byte)(150)))), ((int)(((byte)(236)))));
            this.btnNext.BorderColor = System.Drawing.Color.Empty;
            this.btnNext.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnNext.Font = new System.Drawing.Font("微软雅黑", 15.75F);
            this.btnNext.ForeColor = System.Drawing.Color.White;
            this.btnNext.HoverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(120)))), ((int)(((byte)(227)))));
            this.btnNext.HoverFontColor = System.Drawing.Color.White;
            this.btnNext.isChangeColor = true;
            this.btnNext.isDrawBorder = false;
            this.btnNext.Location = new System.Drawing.Point(183, 41);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(222, 50);
            this.btnNext.TabIndex = 15;
            this.btnNext.Txt = "快速安装";
            this.btnNext.Types = System.Drawing.Text.TextRenderingHint.AntiAlias;
            this.btnNext.Click += new System.EventHandler(this.OnRadioAddHistoryCheckedChanged);
            // 
            // btnUp
            // 
            this.btnUp.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnUp.Font = new System.Drawing.Font("微软雅黑", 11.75F);
            this.btnUp.ForeColor = System.Drawing.Color.DodgerBlue;
            this.btnUp.Image = Properties.Resources.下拉箭头;
            this.btnUp.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnUp.Location = new System.Drawing.Point(465, 132);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(110, 22);
            this.btnUp.TabIndex = 14;
            this.btnUp.Text = "自定义安装";
            this.btnUp.Click += new System.EventHandler(this.OnRadioNoAddHistoryCheckedChanged);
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
            // checkBox2
            // 
            this.checkBox2.AutoSize = true;
            this.checkBox2.BackColor = System.Drawing.Color.Transparent;
            this.checkBox2.Checked = true;
            this.checkBox2.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox2.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.checkBox2.ForeColor = System.Drawing.Color.Gray;
            this.checkBox2.Location = new System.Drawing.Point(17, 134);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new System.Drawing.Size(15, 14);
            this.checkBox2.TabIndex = 12;
            this.checkBox2.UseVisualStyleBackColor = false;
            this.checkBox2.CheckedChanged += new System.EventHandler(this.OnCheckedChanged);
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
            this.panelMiddlePath.ResumeLayout(false);
            this.sysPanelMain.ResumeLayout(false);
            this.panelMiddleCancel.ResumeLayout(false);
            this.panelMiddleCancel.PerformLayout();
            this.panelMiddleHome.ResumeLayout(false);
            this.panelMiddleHome.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
