namespace Project
{
    partial class MainForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.mainPanel = new System.Windows.Forms.Panel();
            this.ywBrowser = new Evraro.Windows.Forms.WebBrowser();
            this.zxBrowser = new Evraro.Windows.Forms.WebBrowser();
            this.hqBrowser = new Evraro.Windows.Forms.WebBrowser();
            this.sjBrowser = new Evraro.Windows.Forms.WebBrowser();
            this.cjBrowser = new Evraro.Windows.Forms.WebBrowser();
            this.dpBrowser = new Evraro.Windows.Forms.WebBrowser();
            this.dropDown = new Evraro.Windows.Forms.DropDown();
            this.messageView = new Evraro.Windows.Forms.MessageView();
            this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.menuList = new Evraro.Windows.Forms.MenuList();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.mainPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainPanel
            // 
            this.mainPanel.Controls.Add(this.ywBrowser);
            this.mainPanel.Controls.Add(this.zxBrowser);
            this.mainPanel.Controls.Add(this.hqBrowser);
            this.mainPanel.Controls.Add(this.sjBrowser);
            this.mainPanel.Controls.Add(this.cjBrowser);
            this.mainPanel.Controls.Add(this.dpBrowser);
            this.mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainPanel.Location = new System.Drawing.Point(1, 100);
            this.mainPanel.Name = "mainPanel";
            this.mainPanel.Padding = new System.Windows.Forms.Padding(1);
            this.mainPanel.Size = new System.Drawing.Size(948, 494);
            this.mainPanel.TabIndex = 1;
            // 
            // ywBrowser
            // 
            this.ywBrowser.AllowWebBrowserDrop = false;
            this.ywBrowser.Location = new System.Drawing.Point(369, 0);
            this.ywBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.ywBrowser.Name = "ywBrowser";
            this.ywBrowser.ScrollBarsEnabled = false;
            this.ywBrowser.Size = new System.Drawing.Size(124, 98);
            this.ywBrowser.TabIndex = 13;
            // 
            // zxBrowser
            // 
            this.zxBrowser.AllowWebBrowserDrop = false;
            this.zxBrowser.Location = new System.Drawing.Point(342, 159);
            this.zxBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.zxBrowser.Name = "zxBrowser";
            this.zxBrowser.ScrollBarsEnabled = false;
            this.zxBrowser.Size = new System.Drawing.Size(124, 98);
            this.zxBrowser.TabIndex = 12;
            this.zxBrowser.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.zxBrowser_DocumentCompleted);
            // 
            // hqBrowser
            // 
            this.hqBrowser.Location = new System.Drawing.Point(271, 4);
            this.hqBrowser.Name = "hqBrowser";
            this.hqBrowser.ScrollBarsEnabled = false;
            this.hqBrowser.Size = new System.Drawing.Size(92, 82);
            this.hqBrowser.TabIndex = 11;
            // 
            // sjBrowser
            // 
            this.sjBrowser.AllowWebBrowserDrop = false;
            this.sjBrowser.Location = new System.Drawing.Point(141, 4);
            this.sjBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.sjBrowser.Name = "sjBrowser";
            this.sjBrowser.ScrollBarsEnabled = false;
            this.sjBrowser.Size = new System.Drawing.Size(124, 98);
            this.sjBrowser.TabIndex = 10;
            // 
            // cjBrowser
            // 
            this.cjBrowser.AllowWebBrowserDrop = false;
            this.cjBrowser.Location = new System.Drawing.Point(499, 0);
            this.cjBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.cjBrowser.Name = "cjBrowser";
            this.cjBrowser.ScrollBarsEnabled = false;
            this.cjBrowser.Size = new System.Drawing.Size(124, 98);
            this.cjBrowser.TabIndex = 8;
            // 
            // dpBrowser
            // 
            this.dpBrowser.AllowWebBrowserDrop = false;
            this.dpBrowser.Location = new System.Drawing.Point(11, 4);
            this.dpBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.dpBrowser.Name = "dpBrowser";
            this.dpBrowser.ScrollBarsEnabled = false;
            this.dpBrowser.Size = new System.Drawing.Size(124, 98);
            this.dpBrowser.TabIndex = 7;
            // 
            // messageView
            // 
            this.messageView.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.messageView.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(153)))), ((int)(((byte)(146)))));
            this.messageView.ForeColor = System.Drawing.Color.Black;
            this.messageView.Location = new System.Drawing.Point(75, 567);
            this.messageView.Name = "messageView";
            this.messageView.Padding = new System.Windows.Forms.Padding(6);
            this.messageView.Size = new System.Drawing.Size(61, 27);
            this.messageView.TabIndex = 6;
            this.messageView.Visible = false;
            // 
            // notifyIcon
            // 
            this.notifyIcon.Visible = true;
            this.notifyIcon.MouseClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon_MouseClick);
            this.notifyIcon.MouseDown += new System.Windows.Forms.MouseEventHandler(this.notifyIcon_MouseDown);
            // 
            // menuList
            // 
            this.menuList.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.menuList.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.menuList.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(73)))), ((int)(((byte)(73)))), ((int)(((byte)(73)))));
            this.menuList.ImageList = this.imageList;
            this.menuList.LineSpacing = 1;
            this.menuList.Location = new System.Drawing.Point(5, 0);
            this.menuList.Name = "menuList";
            this.menuList.Padding = new System.Windows.Forms.Padding(6, 2, 6, 3);
            this.menuList.SelectBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(237)))), ((int)(((byte)(237)))), ((int)(((byte)(237)))));
            this.menuList.SeparatorColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.menuList.Size = new System.Drawing.Size(110, 13);
            this.menuList.TabIndex = 7;
            this.menuList.Text = "menuList1";
            this.menuList.Visible = false;
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "mini");
            this.imageList.Images.SetKeyName(1, "sound");
            this.imageList.Images.SetKeyName(2, "sound1");
            this.imageList.Images.SetKeyName(3, "feedback");
            this.imageList.Images.SetKeyName(4, "help");
            this.imageList.Images.SetKeyName(5, "about");
            this.imageList.Images.SetKeyName(6, "exit");
            this.imageList.Images.SetKeyName(7, "user");
            this.imageList.Images.SetKeyName(8, "pwd");
            this.imageList.Images.SetKeyName(9, "logout");
            this.imageList.Images.SetKeyName(10, "set");
            this.imageList.Images.SetKeyName(11, "upgrade");
            // 
            // MainForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(950, 595);
            this.CloseButton.Image = ((System.Drawing.Image)(resources.GetObject("MainForm.CloseButton.Image")));
            this.CloseButton.Text = "关闭";
            this.CloseButton.Visible = true;
            this.Controls.Add(this.menuList);
            this.Controls.Add(this.messageView);
            this.Controls.Add(this.mainPanel);
            this.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.LogoButton.Image = null;
            this.LogoButton.Text = "";
            this.LogoButton.Visible = true;
            this.MaxButton.Image = ((System.Drawing.Image)(resources.GetObject("MainForm.MaxButton.Image")));
            this.MaxButton.Text = "最大化";
            this.MaxButton.Visible = false;
            this.MinButton.Image = ((System.Drawing.Image)(resources.GetObject("MainForm.MinButton.Image")));
            this.MinButton.Text = "最小化";
            this.MinButton.Visible = true;
            this.MinimumSize = new System.Drawing.Size(950, 595);
            this.Name = "MainForm";
            this.Shadow = new System.Windows.Forms.Padding(6, 6, 6, 8);
            this.SizeChangedMode = Evraro.Windows.Forms.SizeChangedMode.AutoFontScale;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.TitleBackColor = System.Drawing.Color.Empty;
            this.mainPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private  System.Windows.Forms.Panel mainPanel;
        private  Evraro.Windows.Forms.DropDown dropDown;
        private  Evraro.Windows.Forms.MessageView messageView;
        private  System.Windows.Forms.NotifyIcon notifyIcon;
        private Evraro.Windows.Forms.MenuList menuList;
        private System.Windows.Forms.ImageList imageList;





        private Evraro.Windows.Forms.WebBrowser dpBrowser;
        private Evraro.Windows.Forms.WebBrowser sjBrowser;
        private Evraro.Windows.Forms.WebBrowser hqBrowser;
        private Evraro.Windows.Forms.WebBrowser cjBrowser;
        
        private Evraro.Windows.Forms.WebBrowser zxBrowser;
        private Evraro.Windows.Forms.WebBrowser ywBrowser;
    }
}
