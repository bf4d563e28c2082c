/*
 * Draws a borderless form's own title bar, logo, caption buttons and outline, and gives them mouse
 * behavior. Caption buttons sit in a list that ButtonStyleChanged lays out from the right edge
 * whenever the size or a button changes. OnMouseMove tracks the hovered button for tooltips and
 * highlights, OnMouseDown runs Close, Max and Min by name and passes other buttons to
 * OnFormButtonClick, and OnPaint draws the title, then MainDraw, then the outline. A companion
 * BorderForm window, holding the border color and resize mode, is shown in OnShown and resynced on
 * every move and resize.
 */
namespace Evraro.Windows.Forms
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Ax.Properties;

    public partial class FormBase : Form
    {
        protected StringFormat strFormat;
        /// <summary>
        /// Caption buttons in right-to-left order; layout, hit testing and drawing all walk this
        /// list, so the first entry sits at the right edge. The logo button is not in it.
        /// </summary>
        private List<FormButton> ButtonList;
        /// <summary>
        /// Separate window created with this form; SizeChangedMode and BorderColor read and write
        /// through it, so it must exist before either property is used.
        /// </summary>
        private BorderForm borderForm;
        /// <summary>
        /// Set once OnShown has shown the border window; until then OnVisibleChanged leaves that
        /// window alone.
        /// </summary>
        private bool isShowBorder;
        protected ToolTip toolTip;
        private string tipText;
        private float rightSpacer;
        private int borderWidth;
        /// <summary>
        /// Button under the cursor, or null; MainDraw highlights it, and derived classes may also
        /// set it to their own buttons.
        /// </summary>
        protected FormButton overButton = null;
        private FormButton minButton;
        private FormButton maxButton;
        private FormButton closeButton;
        private FormButton logoButton;
        private Color titleBackColor;
        private Size buttonSize;
        private Image selectButtonBack;
        private int topSpacer;
        private Padding shadow;

        /// <summary>
        /// MainDraw sets this to the left edge of the leftmost visible caption button, the x where
        /// the button row begins.
        /// </summary>
        protected float RightSpacer
        {
            get
            {
                return this.rightSpacer;
            }
            set
            {
                this.rightSpacer = value;
            }
        }

        [Category("行为"), Description("窗体大小改变方式")]
        public virtual SizeChangedMode SizeChangedMode
        {
            get
            {
                return this.borderForm.SizeChangedMode;
            }
            set
            {
                this.borderForm.SizeChangedMode = value;
            }
        }
        public int BorderWidth
        {
            get
            {
                return this.borderWidth;
            }
            set
            {
                this.borderWidth = value;
            }
        }

        [Category("窗口样式"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Description("最小化按钮")]
        public FormButton MinButton
        {
            get
            {
                return this.minButton;
            }
            private set
            {
                this.minButton = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Description("最大化按钮"), Category("窗口样式")]
        public FormButton MaxButton
        {
            get
            {
                return this.maxButton;
            }
            private set
            {
                this.maxButton = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Description("关闭按钮"), Category("窗口样式")]
        public FormButton CloseButton
        {
            get
            {
                return this.closeButton;
            }
            private set
            {
                this.closeButton = value;
            }
        }

        [Category("窗口样式"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Description("徽标")]
        public FormButton LogoButton
        {
            get
            {
                return this.logoButton;
            }
            private set
            {
                this.logoButton = value;
            }
        }

        [Description("标题栏背景色"), Category("外观")]
        public Color TitleBackColor
        {
            get
            {
                return this.titleBackColor;
            }
            set
            {
                this.titleBackColor = value;
            }
        }

        [Description("边框线条色"), Category("外观")]
        public Color BorderColor
        {
            get
            {
                return this.borderForm.BorderColor;
            }
            set
            {
                this.borderForm.BorderColor = value;
            }
        }

        [Category("窗口样式"), Description("按钮大小")]
        public Size ButtonSize
        {
            get
            {
                return this.buttonSize;
            }
            set
            {
                this.buttonSize = value;
            }
        }

        [Category("外观"), Description("按钮选中状态背景图")]
        public Image SelectButtonBack
        {
            get
            {
                return this.selectButtonBack;
            }
            set
            {
                this.selectButtonBack = value;
            }
        }

        [Description("顶部留白"), Category("外观")]
        public int TopSpacer
        {
            get
            {
                return this.topSpacer;
            }
            set
            {
                this.topSpacer = value;
            }
        }

        [Category("外观"), Description("窗体阴影边距")]
        public Padding Shadow
        {
            get
            {
                return this.shadow;
            }
            set
            {
                this.shadow = value;
            }
        }

        public FormBase()
        {
            base.SetStyle(ControlStyles.Selectable, true);
            base.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            base.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            base.SetStyle(ControlStyles.DoubleBuffer, true);
            base.SetStyle(ControlStyles.UserPaint, true);
            base.SetStyle(ControlStyles.EnableNotifyMessage, false);
            this.toolTip = new System.Windows.Forms.ToolTip();
            this.toolTip.UseFading = true;
            base.MaximizeBox = false;
            this.TitleBackColor = Color.FromArgb(0x25, 0x87, 0xe2);
            this.ButtonSize = new Size(0x18, 0x18);
            // Padding.Top is the title bar height (29 px here): OnPaint fills it with
            // TitleBackColor, centers the logo in it and uses it as the double-click area that
            // toggles maximize.
            base.Padding = new Padding(2, 0x1d, 2, 2);
            base.FormBorderStyle = FormBorderStyle.None;
            this.strFormat = new StringFormat();
            this.strFormat.LineAlignment = StringAlignment.Center;
            this.strFormat.Alignment = StringAlignment.Near;
            this.strFormat.FormatFlags = StringFormatFlags.NoWrap;
            this.strFormat.Trimming = StringTrimming.EllipsisWord;
            this.SelectButtonBack = Resources.highlightButton;
            // The logo is kept out of ButtonList, so it is never laid out, hit tested or
            // highlighted like the caption buttons; OnPaint places it from its image size instead.
            this.LogoButton = new FormButton(null, "&Logo", "");
            this.LogoButton.Text = base.Name;
            this.ButtonList = new List<FormButton>();
            // Added Close, Max, Min in that order, so Close lands at the far right with Max and
            // Min to its left.
            this.CloseButton = new FormButton(Resources.closeButton, "&Close", "关闭");
            this.ButtonList.Add(this.CloseButton);
            this.MaxButton = new FormButton(Resources.maxButton, "&Max", "最大化");
            this.ButtonList.Add(this.MaxButton);
            this.MinButton = new FormButton(Resources.minButton, "&Min", "最小化");
            this.ButtonList.Add(this.MinButton);
            this.Shadow = new Padding(4, 3, 4, 6);
            // Created after Shadow is set; nothing earlier in the constructor touches the
            // border-backed properties.
            this.borderForm = new BorderForm(this);
        }

        /// <summary>
        /// Names starting with &amp; belong to the built-in buttons that OnMouseDown handles by
        /// name, so such a button is ignored without error. Others go to the end of the list, which
        /// places them left of the existing ones. They also get this form as owner, so later Image,
        /// Text or Visible changes relayout the caption.
        /// </summary>
        protected virtual void AddButton(FormButton button)
        {
            if (button.Name.StartsWith("&"))
                return;
            this.ButtonList.Add(button);
            button.form = this;
        }

        /// <summary>
        /// Places visible buttons right to left from the inner right edge, each ButtonSize wide,
        /// touching, at y = BorderWidth + TopSpacer; hidden ones take no space. Example: Width 400,
        /// BorderWidth 0, TopSpacer 0 and 24x24 buttons give Close at x 376, Max at 352 and Min at
        /// 328.
        /// </summary>
        internal virtual void ButtonStyleChanged()
        {
            int left = base.Width - this.BorderWidth;
            foreach (FormButton button in this.ButtonList)
            {
                if (!button.Visible)
                    continue;
                button.Bounds = new Rectangle(new Point(left - this.ButtonSize.Width, this.BorderWidth + this.TopSpacer), this.ButtonSize);

                left = button.Bounds.Left;
            }
            base.Invalidate(true);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (base.DesignMode)
                return;
            // Shadow is copied to the border window only here, so changing Shadow after the form
            // is shown does not reach it.
            this.borderForm.Padding = this.Shadow;
            this.borderForm.Show(this);
            this.borderForm.SyncToMe();
            this.isShowBorder = true;
            // Showing the owned border window can take activation, so pending messages are pumped
            // first and then focus and activation are given back to this form.
            System.Windows.Forms.Application.DoEvents();
            this.Focus();
            this.Activate();
        }

        /// <summary>
        /// Each resize resyncs the border window and lays the caption buttons out again from the
        /// new width.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            this.borderForm.SyncToMe();
            this.ButtonStyleChanged();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left)
                return;
            // Only the first visible button containing the point reacts: the built-in names act
            // directly, and any other button goes to OnFormButtonClick.
            foreach (FormButton button in this.ButtonList)
            {
                if (!button.Visible)
                    continue;
                if (button.Bounds.Contains(e.Location))
                {
                    switch (button.Name)
                    {
                        case "&Close":
                            base.Close();
                            break;
                        case "&Max":
                            base.WindowState = (base.WindowState == FormWindowState.Maximized) ? FormWindowState.Normal : FormWindowState.Maximized;
                            break;
                        case "&Min":
                            // Forms without a taskbar entry are hidden rather than minimized;
                            // setting Visible again brings them back.
                            if (base.ShowInTaskbar)
                            {
                                base.WindowState = FormWindowState.Minimized;
                            }
                            else
                            {
                                base.Visible = false;
                            }
                            break;
                        default:
                            OnFormButtonClick(button);
                            break;
                    }
                    break;
                }
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            FormButton overbtn = null;
            foreach (FormButton button in this.ButtonList)
            {
                if (!button.Visible)
                    continue;
                if (button.Bounds.Contains(e.Location))
                {
                    overbtn = button;
                    break;
                }
            }

            if (overbtn == null)
            {
                tipText = null;
                toolTip.Hide(this);
            }
            else
            {
                // The tooltip is shown again only when the hovered text changes, so it stays 20 px
                // below the point where the cursor entered the button instead of following every
                // move.
                if (overbtn.Text != tipText)
                {
                    tipText = overbtn.Text;
                    toolTip.Show(tipText, this, e.X, e.Y + 20);
                }
            }

            // Repaint only when the hovered button changes, so the highlight is redrawn without a
            // paint on every mouse move.
            if (!object.Equals(this.overButton, overbtn))
            {
                this.overButton = overbtn;
                base.Invalidate();
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            if (this.overButton == null)
                return;
            this.overButton = null;
            tipText = null;
            toolTip.Hide(this);
            base.Invalidate();
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            if (!this.MaxButton.Visible)
                return;
            // Hit area is the title bar inside the border: with Width 400, BorderWidth 1 and
            // Padding.Top 29 it starts at (1, 1) and is 398 wide and 28 high.
            if (new Rectangle(this.BorderWidth, this.BorderWidth, base.Width - (this.BorderWidth * 2), base.Padding.Top - this.BorderWidth).Contains(e.Location))
            {
                base.WindowState = (base.WindowState == FormWindowState.Maximized) ? FormWindowState.Normal : FormWindowState.Maximized;
            }
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams createParams = base.CreateParams;
                createParams.Style |= 0x20000; //, WS_MINIMIZEBOX
                return createParams;
            }
        }

        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);
            this.borderForm.SyncToMe();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // The title background is painted only when the title area is taller than the border
            // and a color is set; Color.Empty turns it off.
            if (base.Padding.Top > this.BorderWidth && this.TitleBackColor != Color.Empty)
            {
                Rectangle titleBackRect = new Rectangle(0, 0, base.Width, base.Padding.Top);
                Brush titleBackBrush = new SolidBrush(this.TitleBackColor);
                e.Graphics.FillRectangle(titleBackBrush, titleBackRect);
                titleBackBrush.Dispose();
            }

            // The logo starts at the larger of the left padding and the border width, and the text
            // starts 3 px past the image's right edge when there is an image.
            int logoX = (int)Math.Max(base.Padding.Left, (float)this.BorderWidth);
            if (this.LogoButton.Image != null)
            {
                // The image is vertically centered in the title area below the border: Padding.Top
                // 29, BorderWidth 0 and a 16 px image give y = (29 - 16) / 2 = 6.5, truncated to
                // 6.
                this.LogoButton.Bounds = new Rectangle(logoX, this.BorderWidth + (int)((base.Padding.Top - this.BorderWidth - this.LogoButton.Image.Height) / 2f), this.LogoButton.Image.Width, this.LogoButton.Image.Height);
                e.Graphics.DrawImage(this.LogoButton.Image, this.LogoButton.Bounds, new Rectangle(0, 0, LogoButton.Image.Width, LogoButton.Image.Height), GraphicsUnit.Pixel);
                logoX += LogoButton.Image.Width + 3;
            }
            // Title text is LogoButton.Text in bold white on one line, from logoX to the right;
            // MainDraw then draws the caption buttons over it.
            if (this.LogoButton.Text.Length > 0)
            {
                using (Font textFont = new Font(this.Font, FontStyle.Bold))
                using (SolidBrush textBrush = new SolidBrush(Color.White))
                    e.Graphics.DrawString(LogoButton.Text, textFont, textBrush, new Rectangle(logoX, BorderWidth, base.Width, base.Padding.Top - this.BorderWidth), strFormat);
            }

            // MainDraw runs after the title and before the outline, so the border line stays on
            // top of whatever derived classes draw.
            this.MainDraw(e.Graphics);

            if (this.BorderWidth > 0 && this.BorderColor != Color.Empty)
            {
                using (Pen borderPen = new Pen(this.BorderColor))
                {
                    borderPen.Alignment = System.Drawing.Drawing2D.PenAlignment.Center;
                    borderPen.Width = this.BorderWidth;
                    // A center-aligned pen of BorderWidth on a Width-1 by Height-1 rectangle
                    // straddles the outer edge, so part of the stroke falls outside the client
                    // area.
                    e.Graphics.DrawRectangle(borderPen, 0, 0, Width - 1, Height - 1);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The border window, the tooltip and the text format belong to this form and go with it.
            this.borderForm.Dispose();
            if (disposing)
            {
                this.toolTip.Dispose();
                this.strFormat.Dispose();
            }
            base.Dispose(disposing);
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // The border window follows visibility only after OnShown has shown it once, and is
            // left as it is while the form is maximized.
            if (!this.isShowBorder)
                return;
            if (base.WindowState == FormWindowState.Maximized)
                return;
            this.borderForm.Visible = base.Visible;
        }

        #region UI

        /// <summary>
        /// Draws each visible caption button's image centered in its Bounds, with the highlight
        /// behind the hovered one. RightSpacer ends at the left edge of the last visible button in
        /// the list, or at Width - Padding.Right when none is visible.
        /// </summary>
        protected virtual void MainDraw(Graphics g)
        {
            float btnLeft = base.Width - base.Padding.Right;
            float spaceBackX = (this.ButtonSize.Width - this.ButtonSize.Height) / 2f;
            foreach (FormButton button in this.ButtonList)
            {
                if (!button.Visible)
                    continue;
                btnLeft = button.Bounds.Left;

                if (object.Equals(button, overButton))
                {
                    // The whole highlight image is stretched to ButtonSize.
                    if (this.SelectButtonBack != null && button.Image != null)
                        g.DrawImage(this.SelectButtonBack, new RectangleF((float)button.Bounds.Left + ((button.Bounds.Width - button.Image.Width) / 2f), (float)button.Bounds.Top + ((button.Bounds.Height - button.Image.Height) / 2f),ButtonSize.Width,ButtonSize.Height), new Rectangle(0, 0, SelectButtonBack.Width, SelectButtonBack.Height), GraphicsUnit.Pixel);
                }
                if(button.Image!=null)
                    g.DrawImage(button.Image, new RectangleF(button.Bounds.Left + ((button.Bounds.Width - button.Image.Width) / 2f), button.Bounds.Top + ((button.Bounds.Height - button.Image.Height) / 2f),button.Image.Width, button.Image.Height), new Rectangle(0, 0, button.Image.Width, button.Image.Height), GraphicsUnit.Pixel);
            }

            this.RightSpacer = btnLeft;
        }
        /// <summary>
        /// Hook for clicks on buttons other than Close, Max and Min; it does nothing here.
        /// </summary>
        protected virtual void OnFormButtonClick(FormButton button)
        {
        }
        #endregion

        private void InitializeComponent()
        {
            base.SuspendLayout();
            this.BackColor = Color.White;
            base.ClientSize = new Size(284, 262);
            this.ForeColor = Color.Black;
            base.FormBorderStyle = FormBorderStyle.None;
            base.Name = "FormBase";
            base.ResumeLayout(false);
        }
    }
}
