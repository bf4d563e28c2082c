/*
 * About dialog that shows the installed version and home address from Program.InstallInfo over a
 * painted background image, opens that address in a browser when clicked, and undoes any attempt
 * to maximize the window.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Evraro.Windows.Forms;
using Valvoro.Resources;

namespace Project {
	public class AboutForm : Evraro.Windows.Forms.FormBase {

		/// <summary>
		/// Prevent maximize the form
		/// </summary>
		/// <param name="e">args</param>
		protected override void OnResize(EventArgs e) {
			if (WindowState == FormWindowState.Maximized) {
				// Reset to normal
				WindowState = FormWindowState.Normal;
			}
			base.OnResize(e);
		}

		private Label verLabel;
		private Label homeLabel;

		private System.ComponentModel.IContainer components = null;

		public AboutForm() {
			InitializeComponent();
			this.TitleBackColor = Style.TitleBackColor;
			// With no install info, the labels stay empty and the window icon is never set,
			// because this return also skips the icon line.
			if (Program.InstallInfo == null) return;
			this.verLabel.Text = Program.InstallInfo.Version;
			this.homeLabel.Text = Program.InstallInfo.HomeUrl;
			Icon = Style.MainIcon1;
		}

		private void homeLabel_Click(object sender, EventArgs e) {
			try {
				Process.Start("http://" + homeLabel.Text);
			} catch {
			}
		}

		protected override void OnPaint(PaintEventArgs e) {
			Image im = Style.AboutFormBack;
			// The image is drawn at natural size just below the top padding, before base.OnPaint,
			// so Paint handlers draw over it.
			e.Graphics.DrawImage(im, new Rectangle(0, this.Padding.Top, im.Width, im.Height),
				new Rectangle(0, 0, im.Width, im.Height), GraphicsUnit.Pixel);
			
			base.OnPaint(e);
		}


		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutForm));
			this.verLabel = new System.Windows.Forms.Label();
			this.homeLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// verLabel
			// 
			this.verLabel.AutoSize = true;
			this.verLabel.BackColor = System.Drawing.Color.Transparent;
			this.verLabel.Location = new System.Drawing.Point(128, 190);
			this.verLabel.Name = "verLabel";
			this.verLabel.Size = new System.Drawing.Size(0, 12);
			this.verLabel.TabIndex = 0;
			// 
			// homeLabel
			// 
			this.homeLabel.AutoSize = true;
			this.homeLabel.BackColor = System.Drawing.Color.Transparent;
			this.homeLabel.Cursor = System.Windows.Forms.Cursors.Hand;
			this.homeLabel.Location = new System.Drawing.Point(89, 211);
			this.homeLabel.Name = "homeLabel";
			this.homeLabel.Size = new System.Drawing.Size(0, 12);
			this.homeLabel.TabIndex = 1;
			this.homeLabel.Click += new System.EventHandler(this.homeLabel_Click);
			// 
			// AboutForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(520, 290);
			this.CloseButton.Image = ((System.Drawing.Image)(resources.GetObject("AboutForm.CloseButton.Image")));
			this.CloseButton.Text = "关闭";
			this.CloseButton.Visible = true;
			this.Controls.Add(this.homeLabel);
			this.Controls.Add(this.verLabel);
			this.LogoButton.Image = ((System.Drawing.Image)(resources.GetObject("AboutForm.LogoButton.Image")));
			this.LogoButton.Text = "关于我们";
			this.LogoButton.Visible = true;
			this.MaxButton.Image = null;
			this.MaxButton.Text = null;
			this.MaxButton.Visible = false;
			this.MaximumSize = new System.Drawing.Size(1600, 870);
			this.MinButton.Image = ((System.Drawing.Image)(resources.GetObject("AboutForm.MinButton.Image")));
			this.MinButton.Text = null;
			this.MinButton.Visible = false;
			this.Name = "AboutForm";
			this.SizeChangedMode = Evraro.Windows.Forms.SizeChangedMode.Both;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "关于我们";
			this.TitleBackColor = System.Drawing.Color.Empty;
			this.ResumeLayout(false);
			this.PerformLayout();

		}



	}
}
