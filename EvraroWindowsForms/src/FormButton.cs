/*
 * Describes one clickable caption or menu item: an image, a fixed name, a tooltip text, a
 * visibility flag, and bounds that the owning form assigns during layout. Changing the image, text
 * or visibility asks the owning form to lay its buttons out again once it has an owner.
 */
namespace Evraro.Windows.Forms
{
    using System.Drawing;

    /// <summary>
    /// 窗体按钮
    /// </summary>
    public class FormButton:System.ComponentModel.Component
    {
        /// <summary>
        /// Set by AddMenuButton; when true, a click makes the button the lasting selection rather
        /// than only a hover highlight.
        /// </summary>
        internal bool CheckStyle { get; set; }
        /// <summary>
        /// Owner told about Image, Text and Visible changes; null until AddButton or AddMenuButton
        /// sets it.
        /// </summary>
        internal FormBase form;
        private Image image;
        private string text;
        private bool visible;

        /// <summary>
        /// 按钮矩形
        /// </summary>
        public Rectangle Bounds { get; internal set; }
        /// <summary>
        /// 按钮图片
        /// </summary>
        public Image Image
        {
            get { return this.image; }
            set
            {
                this.image = value;
                if(this.form!=null)
                    this.form.ButtonStyleChanged();
            }
        }
        /// <summary>
        /// 按钮名称
        /// </summary>
        public string Name { get; private set; }
        /// <summary>
        /// 按钮提示文本
        /// </summary>
        public string Text
        {
            get { return this.text; }
            set
            {
                this.text = value;
                if(this.form!=null)
                    this.form.ButtonStyleChanged();
            }
        }
        /// <summary>
        /// 设置可见性,为true则显示,为false则不显示
        /// </summary>
        public bool Visible
        {
            get { return this.visible; }
            set
            {
                this.visible = value;
                if (this.form != null)
                    this.form.ButtonStyleChanged();
            }
        }
        /// <summary>
        /// 初始化FormButton类的新实例
        /// </summary>
        public FormButton(Image img, string name, string text)
        {
            // form is still null here, so these setters trigger no layout; every new button starts
            // visible.
            Visible = true;
            Image = img;
            Name = name;
            Text = text;
        }
    }
}
