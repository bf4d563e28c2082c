/*
 * A flat progress bar control that fills the left part of its client area in proportion to (Value
 * - Minimum) / (Maximum - Minimum), with an optional one-pixel border. The three range setters
 * keep Minimum <= Value <= Maximum by moving whichever bound or value would break it. The Value
 * setter repaints only the strip between the old and new fill edges, not the whole bar.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace 控件重绘
{
    public class ProcessBar : UserControl
    {
        /// <summary>
        /// The border is drawn only when this is true; changing it does not repaint.
        /// </summary>
        private Boolean isDrawborder = false;
        private Color borderColor;


        private int minimum = 0;
        /// <summary>
        /// Default range 0 to 100 with Value 0, so the bar starts empty.
        /// </summary>
        private int maximum = 100;
        private int value = 0;

        private Color color = Color.Blue;

        private System.ComponentModel.IContainer components = null;

        public ProcessBar()
        {
            this.InitializeComponent();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // The fill width depends on the client width, so a resize needs a full repaint.
            this.Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            //for progressbar colors
            SolidBrush forebrush = new SolidBrush(color);
            //find how far along the Progressbar should draw according to
            //Value intKeyword and minKeyword and maxKeyword
            float fillPercentage = ((float)(value - minimum)) / ((float)(maximum - minimum));
            //determine how long the internal bounding Rectangle must be
            Rectangle foreBounds = this.ClientRectangle;
            // Example: Value 30 in 0 to 100 on a 437-pixel bar gives 0.3 * 437 = 131.1, truncated
            // to 131 pixels of fill.
            foreBounds.Width = (int)(foreBounds.Width * fillPercentage);
            g.FillRectangle(forebrush, foreBounds);
            // The border is drawn after the fill so it lies on top of the filled edge.
            if (isDrawBorder == true)
                this.DrawBorder(g);

            forebrush.Dispose();
        }

        /// <summary>
        /// 最小值
        /// </summary>
        public int Minimum
        {
            get
            {
                int result = minimum;
                return result;
            }
            set
            {
                //minimum is at least 0, and a Minimum above
                //Maximum raises Maximum to it
                if (value < 0)
                    value = 0;
                // Raising Minimum above Maximum drags Maximum up with it. With Maximum 100 and
                // Value 20, setting Minimum 150 leaves all three at 150.
                if (value > maximum)
                {
                    maximum = value;
                }
                minimum = value;
                if (this.value < minimum)
                    this.value = minimum;
                Invalidate();
            }
        }

        /// <summary>
        /// 最大值
        /// </summary>
        public int Maximum
        {
            get
            {
                int result = maximum;
                return result;
            }
            set
            {
                //minimum must be smaller than Maximum
                if (value < minimum)
                    minimum = value;
                // Example: with Minimum 0 and Value 80, setting Maximum 50 clamps Value to 50, and
                // setting it to -5 also lowers Minimum to -5.
                maximum = value;
                //and must be greater than current value
                if (this.value > maximum)
                    this.value = maximum;
                Invalidate();
            }
        }

        /// <summary>
        /// 当前值
        /// </summary>
        public int Value
        {
            get
            {
                int result = this.value;
                return result;
            }
            set
            {
                // The old value is kept so the pixel width of the old fill can be compared with
                // the new one.
                int oldValue = this.value;
                //Value ranges from minimum to Maximum
                if (value < minimum)
                    this.value = minimum;
                else if (value > maximum)
                    this.value = maximum;
                else
                    this.value = value;
                Rectangle newRect = this.ClientRectangle;
                Rectangle oldFillValueRect = this.ClientRectangle;
                //only update part of the screen, namely the forego plus the new area forgrand
                float newPercent = (float)(this.value - minimum) / (float)(maximum - minimum);
                newRect.Width = (int)(newRect.Width * newPercent);
                float prevPercent = (float)(oldValue - minimum) / (float)(maximum - minimum);
                oldFillValueRect.Width = (int)(oldFillValueRect.Width * prevPercent);

                Rectangle updateRect = new Rectangle();
                // Growing: the strip starts at the old fill edge. Width 400, range 0 to 100, old
                // 25 (100 px) and new 40 (160 px) give X 100 and width 60.
                if (newRect.Width > oldFillValueRect.Width)
                {
                    updateRect.X = oldFillValueRect.Size.Width;
                    updateRect.Width = newRect.Width - oldFillValueRect.Width;
                }
                else
                {
                    // Shrinking: the strip starts at the new, shorter edge, so the region that is
                    // no longer filled gets repainted.
                    updateRect.X = newRect.Size.Width;
                    updateRect.Width = oldFillValueRect.Width - newRect.Width;
                }
                updateRect.Height = this.Height;

                // Only this strip is invalidated, so OnPaint runs clipped to it.
                this.Invalidate(updateRect);
            }
        }

        /// <summary>
        /// 进度条的颜色
        /// </summary>
        public Color ProgressBarColor
        {
            get
            {
                Color result = color;
                return result;
            }
            set
            {
                color = value;
                // Unlike the border properties, a colour change repaints the whole bar at once.
                this.Invalidate();
            }
        }

        /// <summary>
        /// 是否显示边框
        /// </summary>
        public Boolean isDrawBorder
        {
            get { return this.isDrawborder; }
            set { this.isDrawborder = value; }
        }

        /// <summary>
        /// 边框颜色
        /// </summary>
        public Color BorderColor
        {
            get { return this.borderColor; }
            // Read only when DrawBorder runs, so a new colour shows on the next repaint.
            set { this.borderColor = value; }
        }

        /// <summary> 
        /// 画控件边框 
        /// </summary> 
        /// <param name="g">Graphics对象</param> 
        private void DrawBorder(Graphics g)
        {
            int penWidth = (int)Pens.White.Width;
            // Width - 1 and Height - 1 keep the right and bottom edges inside the client area,
            // because DrawRectangle covers one pixel more than the given size.
            using (Pen pen = new Pen(BorderColor)) g.DrawRectangle(pen, 0, 0, this.Width - 1, this.Height - 1);
        }

        /// <summary> 
        /// 画控件的EdgePainting边框 
        /// </summary> 
        /// <param name="g">Graphics对象</param> 
        private void PaintEdgePainting(Graphics g)
        {
            // Pens.White is one pixel wide, so every edge line ends one pixel inside the right and
            // bottom sides.
            int penWidth = (int)Pens.White.Width;
            // Dark top and left lines with white bottom and right lines give a sunken look.
            g.DrawLine(Pens.DarkGray, new Point(this.ClientRectangle.Left, this.ClientRectangle.Top),
                new Point(this.ClientRectangle.Width - penWidth, this.ClientRectangle.Top));//顶部灰色线

            g.DrawLine(Pens.DarkGray, new Point(this.ClientRectangle.Left, this.ClientRectangle.Top),
                new Point(this.ClientRectangle.Left, this.ClientRectangle.Height - penWidth));//左边灰色线

            g.DrawLine(Pens.White, new Point(this.ClientRectangle.Left, this.ClientRectangle.Height - penWidth),
                new Point(this.ClientRectangle.Width - penWidth, this.ClientRectangle.Height - penWidth));//底部白色线

            g.DrawLine(Pens.White, new Point(this.ClientRectangle.Width - penWidth, this.ClientRectangle.Top),
                new Point(this.ClientRectangle.Width - penWidth, this.ClientRectangle.Height - penWidth));//右边白色线
        }

        /// <summary> 
        /// Clean up any resources being used. 
        /// </summary> 
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor. 
        /// </summary> 
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ProcessBar 
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Name = "ProcessBar";
            this.Size = new System.Drawing.Size(361, 15);
            this.ResumeLayout(false);
        }
    }
}
