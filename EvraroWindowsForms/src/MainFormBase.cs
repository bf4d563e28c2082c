/*
 * Extends the custom-chrome form with a row of large menu buttons in a 100 px tall header. Menu
 * buttons live in their own list beside the caption buttons. Layout places them starting near x
 * 190 before the base lays out the caption buttons. Mouse handlers check the menu buttons first
 * and fall back to the base behavior, and drawing adds them after the caption buttons. The form
 * tracks one selected check-style menu button and shares overButton with the base class for hover
 * highlighting.
 */
namespace Evraro.Windows.Forms
{
    using Ax.Properties;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// 主窗体基类
    /// </summary>
    public class MainFormBase : FormBase
    {
        /// <summary>
        /// 主菜单按钮集合
        /// </summary>
        private List<FormButton> MenuButtons;
        /// <summary>
        /// 选中的按钮
        /// </summary>
        private FormButton SelectButton;
        /// <summary>
        /// 主菜单的大小
        /// </summary>
        private Size menuButtonSize;
        private Image selectMenuBack;

        /// <summary>
        /// 主菜单按钮大小
        /// </summary>
        public Size MenuButtonSize
        {
            get { return menuButtonSize; }
            set { menuButtonSize = value; }
        }

        /// <summary>
        /// 主菜单按钮背景图
        /// </summary>
        [Category("窗口样式"), Description("主菜单选中状态背景图")]
        public Image SelectMenuBack
        {
            get { return selectMenuBack; }
            set { selectMenuBack = value; }
        }
        /// <summary>
        /// 初始化MainFormBase类的新实例
        /// </summary>
        public MainFormBase()
        {
            MenuButtons = new List<FormButton>();
            Padding = new Padding(1, 100, 1, 1);
            MenuButtonSize = new Size(78, 78);
        }
        /// <summary>
        /// 添加主菜单按钮
        /// </summary>
        /// <param name="isCehckStyle">为true 则按钮按照选中样式显示，否则按照高亮样式再显示</param>
        protected FormButton AddMenuButton(FormButton button,bool isCehckStyle)
        {
            button.CheckStyle = isCehckStyle;
            // The owner is set so later Image, Text or Visible changes relayout the menu; layout
            // also runs right away.
            button.form = this;
            MenuButtons.Add(button);
            ButtonStyleChanged();

            // The first check-style button added becomes the selection, and its click handler
            // fires during this call, before the button is returned.
            if (isCehckStyle && SelectButton == null)
            {
                SelectButton = button;
                OnFormButtonClick(SelectButton);
            }

            return button;
        }
        internal override void ButtonStyleChanged()
        {
            // With no menu buttons the spacing below would divide by zero, so only the caption
            // buttons are laid out.
            if (MenuButtons.Count == 0)
            {
                base.ButtonStyleChanged();
                return;
            }
            int Margin = 0xbe;
            int cutout = 30;

            // Integer division, and Count includes hidden buttons. Example: Width 800 minus 190
            // and 30 leaves 580; with 4 buttons that gives 145, so diffX = (145 - 78) / 2 = 33,
            // clamped to 5. Buttons then land at x 195, 283, 371 and 459, all at y 23.
            float spaceX = (base.Width - Margin - cutout) / MenuButtons.Count;
            int diffX = (int)((spaceX - MenuButtonSize.Width) / 2f);
            // The gap on each side is held between 0 and 5 px, so neighbouring buttons sit 2 *
            // diffX apart.
            if (diffX < 0)
                diffX = 0;
            if (diffX > 5)
                diffX = 5;

            int menuLeft = Margin + diffX;
            int menuTop = 0x17;
            foreach (FormButton button in MenuButtons)
            {
                if (!button.Visible)
                    continue;
                button.Bounds = new Rectangle(menuLeft, menuTop, MenuButtonSize.Width, MenuButtonSize.Height);
                menuLeft = menuLeft + MenuButtonSize.Width + (diffX * 2);
            }
            base.ButtonStyleChanged();
        }
        /// <summary>
        /// Left clicks on a menu button are handled here and not passed on, so the base caption
        /// handling and the MouseDown event are skipped for them; any other click goes to the base.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                base.OnMouseDown(e);
                return;
            }      

            FormButton overbtn = null;
            foreach (FormButton button in this.MenuButtons)
            {
                if (!button.Visible)
                    continue;
                if (button.Bounds.Contains(e.Location))
                {
                    overbtn = button;
                    break;
                }
            }
            if (overbtn!=null)
            {
                // Clicking the selected button does nothing. Another check-style button takes the
                // selection and repaints, while a button that is not check-style fires its click
                // on every press.
                if (!object.Equals(this.SelectButton, overbtn))
                {
                    if (overbtn.CheckStyle)
                    {
                        SelectButton = overbtn;
                        this.Invalidate();
                    }
                    OnFormButtonClick(overbtn);                  
                }
            }
            else
                base.OnMouseDown(e);

        }
        /// <summary>
        /// Hovering a menu button stores it in the shared overButton and skips the base, so no
        /// tooltip is shown and no MouseMove event is raised. Off the menu, the hover is cleared
        /// and the base tracks the caption buttons.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            FormButton overbtn = null;
            foreach (FormButton button in this.MenuButtons)
            {
                if (!button.Visible)
                    continue;
                if (button.Bounds.Contains(e.Location))
                {
                    overbtn = button;
                    break;
                }
            }
            if (overbtn != null)
            {
                if (!object.Equals(this.overButton, overbtn))
                {
                    this.overButton = overbtn;
                    this.Invalidate();
                }                
            }
            else
            {
                if (overButton != null)
                {
                    overButton = null;
                    base.Invalidate();
                }
                base.OnMouseMove(e);
            }
        }
        protected override void MainDraw(Graphics g)
        {
            base.MainDraw(g);
            foreach (FormButton button in this.MenuButtons)
            {
                if (!button.Visible)
                    continue;
                // Selected and hovered menu buttons get SelectMenuBack behind the image, stretched
                // to MenuButtonSize and offset like the image.
                if (object.Equals(button, SelectButton) || object.Equals(button, overButton))
                {
                    if (SelectMenuBack != null)
                        g.DrawImage(SelectMenuBack, new RectangleF((float)button.Bounds.Left + ((button.Bounds.Width - button.Image.Width) / 2f), (float)button.Bounds.Top + ((button.Bounds.Height - button.Image.Height) / 2f), MenuButtonSize.Width, MenuButtonSize.Height), new Rectangle(0, 0, SelectMenuBack.Width, SelectMenuBack.Height), GraphicsUnit.Pixel);
                }
                g.DrawImage(button.Image, new RectangleF((float)button.Bounds.Left + ((button.Bounds.Width - button.Image.Width) / 2f), (float)button.Bounds.Top + ((button.Bounds.Height - button.Image.Height) / 2f), button.Image.Width, button.Image.Height), new Rectangle(0,0, button.Image.Width, button.Image.Height), GraphicsUnit.Pixel);
            }
        }
        protected override void OnFormButtonClick(FormButton button)
        {
        }

        private void InitializeComponent()
        {
            base.SuspendLayout();
            this.BackColor = Color.White;
            base.ClientSize = new Size(300, 300);
            this.ForeColor = Color.Black;
            this.MaximumSize = new Size(1920, 1040);
            base.Name = "MainFormBase";
            base.Padding = new Padding(1, 100, 1, 1);
            base.ResumeLayout(false);
        }
    }
}
