/*
 * A borderless, docked multiline TextBox sits inside a one-pixel padded user control that paints
 * its own border and its own centred Text. TextColor feeds both the inner box's ForeColor and the
 * painted Text.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Insert
{
    public partial class TextBoxEx
    {
        private Color textColor = Color.FromArgb(87, 87, 87);
        private Color borderColor = Color.FromArgb(203, 203, 203);

        public TextBoxEx()
        {
            InitializeComponent();
            this.BackColor = Color.FromArgb(246, 246, 246);
        }

        /// <summary>
        /// 文本颜色
        /// </summary>
        public Color TextColor
        {
            get { return this.textColor; }
            // The setter also pushes the colour to the inner textBox, so typed text and the
            // centred Text painted in OnPaint stay the same colour.
            set { this.textColor = value; this.textBox.ForeColor = value; }
        }

        /// <summary>
        /// 边框颜色
        /// </summary>
        public Color BorderColor
        {
            get { return this.borderColor; }
            // Nothing is invalidated here, so a new border colour shows only after the next
            // repaint.
            set { this.borderColor = value; }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            //控件的text非常简易，就没有弄很复杂的属性处理
            Size TextSize = TextRenderer.MeasureText(this.Text, this.Font);
            // Centring example: Width 162 and a measured text width of 60 give x = (162 - 60) / 2
            // = 51.
            using (SolidBrush brush = new SolidBrush(TextColor)) e.Graphics.DrawString(this.Text, this.Font, brush, new Point((this.Width - TextSize.Width) / 2, (this.Height - TextSize.Height) / 2));

            using (Pen pen = new Pen(BorderColor)) e.Graphics.DrawRectangle(pen, 0, 0, this.Width - 1, this.Height - 1);
            base.OnPaint(e);
        }

    }
}
