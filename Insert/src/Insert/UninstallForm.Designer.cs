namespace Insert
{
    partial class UninstallForm
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.CheckBox ckbShowPath;
        private System.Windows.Forms.Panel pan_process;
        private System.Windows.Forms.Panel pan_UnInstall;
        private Insert.RadioButtonEx rbtnUninstall;
        private Insert.RadioButtonEx rbtnUpdate;
        private System.Windows.Forms.Label lbInfo;
        private Insert.LineProgressBar processBar;
        private System.Windows.Forms.Panel pan_finish;
        private 控件重绘.ProcessBar processCtl;
        private Insert.BtnLabel btnUn;
        private Insert.BtnLabel btnCancel;
        private Insert.BtnLabel btnFinish;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UninstallForm));
            this.ckbShowPath = new System.Windows.Forms.CheckBox();
            this.pan_process = new System.Windows.Forms.Panel();
            this.processCtl = new 控件重绘.ProcessBar();
            this.processBar = new Insert.LineProgressBar();
            this.lbInfo = new System.Windows.Forms.Label();
            this.pan_finish = new System.Windows.Forms.Panel();
            this.btnFinish = new Insert.BtnLabel();
            this.pan_UnInstall = new System.Windows.Forms.Panel();
            this.btnCancel = new Insert.BtnLabel();
            this.btnUn = new Insert.BtnLabel();
            this.rbtnUninstall = new Insert.RadioButtonEx();
            this.rbtnUpdate = new Insert.RadioButtonEx();
            this.pan_process.SuspendLayout();
            this.pan_finish.SuspendLayout();
            this.pan_UnInstall.SuspendLayout();
            this.SuspendLayout();
            // 
            // ckbShowPath
            // 
            this.ckbShowPath.AutoSize = true;
            this.ckbShowPath.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ckbShowPath.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(104)))), ((int)(((byte)(126)))), ((int)(((byte)(150)))));
            this.ckbShowPath.Location = new System.Drawing.Point(37, 187);
            this.ckbShowPath.Name = "ckbShowPath";
            this.ckbShowPath.Size = new System.Drawing.Size(159, 21);
            this.ckbShowPath.TabIndex = 2;
            this.ckbShowPath.Text = "显示安装目录文件夹";
            this.ckbShowPath.UseVisualStyleBackColor = true;
            this.ckbShowPath.Visible = false;
            // 
            // pan_process
            // 
            this.pan_process.BackColor = System.Drawing.Color.Transparent;
            this.pan_process.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pan_process.Controls.Add(this.processCtl);
            this.pan_process.Controls.Add(this.processBar);
            this.pan_process.Controls.Add(this.lbInfo);
            this.pan_process.Location = new System.Drawing.Point(4, 366);
            this.pan_process.Name = "pan_process";
            this.pan_process.Size = new System.Drawing.Size(489, 174);
            this.pan_process.TabIndex = 5;
            // 
            // processCtl
            // 
            this.processCtl.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(208)))), ((int)(((byte)(208)))));
            this.processCtl.isDrawBorder = true;
            this.processCtl.Location = new System.Drawing.Point(32, 115);
            this.processCtl.Maximum = 100;
            this.processCtl.Minimum = 0;
            this.processCtl.Name = "processCtl";
            this.processCtl.ProgressBarColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(93)))), ((int)(((byte)(146)))));
            this.processCtl.Size = new System.Drawing.Size(437, 6);
            this.processCtl.TabIndex = 9;
            this.processCtl.Value = 0;
            // 
            // processBar
            // 
            this.processBar.BackColor = System.Drawing.Color.White;
            this.processBar.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(93)))), ((int)(((byte)(144)))));
            this.processBar.Location = new System.Drawing.Point(32, 115);
            this.processBar.Name = "processBar";
            this.processBar.Size = new System.Drawing.Size(437, 6);
            this.processBar.TabIndex = 8;
            // 
            // lbInfo
            // 
            this.lbInfo.AutoSize = true;
            this.lbInfo.BackColor = System.Drawing.Color.Transparent;
            this.lbInfo.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbInfo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(106)))), ((int)(((byte)(123)))), ((int)(((byte)(150)))));
            this.lbInfo.Location = new System.Drawing.Point(32, 90);
            this.lbInfo.Name = "lbInfo";
            this.lbInfo.Size = new System.Drawing.Size(76, 20);
            this.lbInfo.TabIndex = 7;
            this.lbInfo.Text = "......";
            // 
            // pan_finish
            // 
            this.pan_finish.BackColor = System.Drawing.Color.Transparent;
            this.pan_finish.Controls.Add(this.btnFinish);
            this.pan_finish.Location = new System.Drawing.Point(499, 104);
            this.pan_finish.Name = "pan_finish";
            this.pan_finish.Size = new System.Drawing.Size(130, 436);
            this.pan_finish.TabIndex = 8;
            // 
            // btnFinish
            // 
            this.btnFinish.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnFinish.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(91)))), ((int)(((byte)(193)))), ((int)(((byte)(2)))));
            this.btnFinish.BorderColor = System.Drawing.Color.Empty;
            this.btnFinish.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnFinish.ForeColor = System.Drawing.Color.White;
            this.btnFinish.HoverBackColor = System.Drawing.Color.Empty;
            this.btnFinish.HoverFontColor = System.Drawing.Color.Empty;
            this.btnFinish.isChangeColor = false;
            this.btnFinish.isDrawBorder = false;
            this.btnFinish.Location = new System.Drawing.Point(15, 338);
            this.btnFinish.Name = "btnFinish";
            this.btnFinish.Size = new System.Drawing.Size(100, 35);
            this.btnFinish.TabIndex = 12;
            this.btnFinish.Txt = "立即更新";
            this.btnFinish.Types = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.btnFinish.Click += new System.EventHandler(this.btnFinishClick);
            // 
            // pan_UnInstall
            // 
            this.pan_UnInstall.BackColor = System.Drawing.Color.Transparent;
            this.pan_UnInstall.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pan_UnInstall.Controls.Add(this.btnCancel);
            this.pan_UnInstall.Controls.Add(this.btnUn);
            this.pan_UnInstall.Controls.Add(this.rbtnUninstall);
            this.pan_UnInstall.Controls.Add(this.rbtnUpdate);
            this.pan_UnInstall.Controls.Add(this.ckbShowPath);
            this.pan_UnInstall.Location = new System.Drawing.Point(4, 116);
            this.pan_UnInstall.Name = "pan_UnInstall";
            this.pan_UnInstall.Size = new System.Drawing.Size(489, 226);
            this.pan_UnInstall.TabIndex = 7;
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(214)))), ((int)(((byte)(214)))));
            this.btnCancel.BorderColor = System.Drawing.Color.Empty;
            this.btnCancel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnCancel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(50)))), ((int)(((byte)(50)))));
            this.btnCancel.HoverBackColor = System.Drawing.Color.Empty;
            this.btnCancel.HoverFontColor = System.Drawing.Color.Empty;
            this.btnCancel.isChangeColor = false;
            this.btnCancel.isDrawBorder = false;
            this.btnCancel.Location = new System.Drawing.Point(386, 180);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(86, 31);
            this.btnCancel.TabIndex = 11;
            this.btnCancel.Txt = "取消";
            this.btnCancel.Types = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnUn
            // 
            this.btnUn.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(93)))), ((int)(((byte)(144)))));
            this.btnUn.BorderColor = System.Drawing.Color.Empty;
            this.btnUn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnUn.ForeColor = System.Drawing.Color.White;
            this.btnUn.HoverBackColor = System.Drawing.Color.Empty;
            this.btnUn.HoverFontColor = System.Drawing.Color.Empty;
            this.btnUn.isChangeColor = false;
            this.btnUn.isDrawBorder = false;
            this.btnUn.Location = new System.Drawing.Point(287, 180);
            this.btnUn.Name = "btnUn";
            this.btnUn.Size = new System.Drawing.Size(86, 31);
            this.btnUn.TabIndex = 10;
            this.btnUn.Txt = "立即更新";
            this.btnUn.Types = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            this.btnUn.Click += new System.EventHandler(this.btnUnClick);
            // 
            // rbtnUninstall
            // 
            this.rbtnUninstall.AutoSize = true;
            this.rbtnUninstall.BackColor = System.Drawing.Color.Transparent;
            this.rbtnUninstall.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.rbtnUninstall.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(104)))), ((int)(((byte)(126)))), ((int)(((byte)(150)))));
            this.rbtnUninstall.Location = new System.Drawing.Point(37, 116);
            this.rbtnUninstall.Name = "rbtnUninstall";
            this.rbtnUninstall.Size = new System.Drawing.Size(87, 24);
            this.rbtnUninstall.TabIndex = 9;
            this.rbtnUninstall.Text = "不再打开";
            this.rbtnUninstall.UseVisualStyleBackColor = false;
            // 
            // rbtnUpdate
            // 
            this.rbtnUpdate.AutoSize = true;
            this.rbtnUpdate.BackColor = System.Drawing.Color.Transparent;
            this.rbtnUpdate.Checked = true;
            this.rbtnUpdate.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.rbtnUpdate.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(104)))), ((int)(((byte)(126)))), ((int)(((byte)(150)))));
            this.rbtnUpdate.Location = new System.Drawing.Point(37, 86);
            this.rbtnUpdate.Name = "rbtnUpdate";
            this.rbtnUpdate.Size = new System.Drawing.Size(157, 24);
            this.rbtnUpdate.TabIndex = 8;
            this.rbtnUpdate.TabStop = true;
            this.rbtnUpdate.Text = "更新后立即启动程序";
            this.rbtnUpdate.UseVisualStyleBackColor = false;
            // 
            // UninstallForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(652, 556);
            this.ControlBox = false;
            this.Controls.Add(this.pan_process);
            this.Controls.Add(this.pan_finish);
            this.Controls.Add(this.pan_UnInstall);
            this.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "UninstallForm";
            this.Padding = new System.Windows.Forms.Padding(1);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "AX Framework developer shell-update";
            this.TopMost = true;
            this.pan_process.ResumeLayout(false);
            this.pan_process.PerformLayout();
            this.pan_finish.ResumeLayout(false);
            this.pan_UnInstall.ResumeLayout(false);
            this.pan_UnInstall.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
