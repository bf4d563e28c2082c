using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Evraro.Entity;
using Evraro.Windows.Forms;
using Valvoro.Resources;

namespace Project
{
    /// <summary>
    /// The pop-up in the screen's bottom-right corner that lists the news and calendar releases
    /// pushed to the main window.
    /// </summary>
    public class TipsForm : Evraro.Windows.Forms.FormBase
    {
        private readonly MainForm mainForm;
        public MsgListView msgListView1;

        public TipsForm(MainForm mainForm)
        {
            this.mainForm = mainForm;
            Text = "快讯";
            LogoButton.Text = "快讯";
            TitleBackColor = Style.TitleBackColor;
            BackColor = Color.White;
            ShowInTaskbar = false;
            TopMost = true;
            StartPosition = FormStartPosition.Manual;
            MaxButton.Visible = false;
            MinButton.Visible = false;
            Size = new Size(360, 240);

            msgListView1 = new MsgListView();
            msgListView1.Dock = DockStyle.Fill;
            msgListView1.BackColor = Color.White;
            msgListView1.MaxCount = 20;
            msgListView1.NatureImages = new Dictionary<string, Image>();
            foreach (string nature in new[] { "高", "中", "低" }) msgListView1.NatureImages[nature] = new Bitmap(16, 16);
            msgListView1.BannerList = new ImageList();
            msgListView1.BannerList.Images.Add("other", new Bitmap(16, 16));
            Controls.Add(msgListView1);
        }

        public void AddZxInfo(ZxInfo info)
        {
            msgListView1.AddInfo(string.Empty, new InfoBase[] { info }, false);
            Popup();
        }

        public void AddCjInfo(CjInfo info)
        {
            msgListView1.AddInfo(string.Empty, new InfoBase[] { info }, false);
            Popup();
        }

        /// <summary>
        /// Shows the pop-up above the taskbar's corner of the main window's screen.
        /// </summary>
        private void Popup()
        {
            if (Visible) return;
            Rectangle area = Screen.GetWorkingArea(mainForm);
            Location = new Point(area.Right - Width - 8, area.Bottom - Height - 8);
            Show();
        }

        /// <summary>
        /// Closing by its button only hides the pop-up, which the next item shows again.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (e.CloseReason != CloseReason.UserClosing) return;
            e.Cancel = true;
            Hide();
        }
    }
}
