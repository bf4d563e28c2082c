/*
 * Shows a borderless splash that polls a MainForm every 100 ms. It takes its progress from
 * UpdataFileCount and UpdataCurrent and closes itself once isEnter is set or the main form is
 * disposed. It only reads MainForm and never writes to it. The Windows Forms timer ticks on this
 * form's message loop, so the label and the bar are only touched on its own thread.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Valvoro.Resources;

namespace Project
{
    /// <summary>
    /// The splash the main window shows from its own thread while it starts: it shows the
    /// update's progress and closes once the main window has entered, or has gone.
    /// </summary>
    public class WelcomeFrm : Form
    {
        private readonly MainForm mainForm;
        private readonly Label info;
        private readonly ProgressBar progress;
        private readonly Timer timer;

        public WelcomeFrm(MainForm mainForm)
        {
            this.mainForm = mainForm;
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            BackColor = Style.TitleBackColor;
            Size = new Size(400, 120);

            info = new Label();
            info.ForeColor = Color.White;
            info.Font = new Font("微软雅黑", 12F);
            info.Text = "正在启动...";
            info.SetBounds(20, 30, 360, 30);
            progress = new ProgressBar();
            progress.SetBounds(20, 75, 360, 12);
            Controls.Add(info);
            Controls.Add(progress);

            timer = new Timer();
            timer.Interval = 100;
            timer.Tick += OnTick;
            timer.Start();
        }

        private void OnTick(object sender, EventArgs e)
        {
            // This check runs before the count, so the splash closes even when no update is under
            // way.
            if (mainForm.isEnter || mainForm.IsDisposed)
            {
                timer.Stop();
                Close();
                return;
            }
            int count = mainForm.UpdataFileCount;
            // A count of zero or less shows nothing and leaves the bar at its defaults, which also
            // keeps Maximum from being set to zero.
            if (count <= 0) return;
            progress.Maximum = count;
            // The value is clamped because setting it above Maximum throws. For example, current 7
            // of 5 shows "5/5".
            progress.Value = Math.Min(mainForm.UpdataCurrent, count);
            info.Text = string.Format("正在更新({0}/{1})", progress.Value, count);
        }

        protected override void Dispose(bool disposing)
        {
            // The timer belongs to no components container, so this form disposes it itself.
            if (disposing) timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
