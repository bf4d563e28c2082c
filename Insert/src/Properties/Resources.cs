/*
 * Supplies the installer's named images as new, empty bitmaps of fixed sizes, and every property
 * read builds a fresh Bitmap.
 */
using System.Drawing;

namespace Insert.Properties
{
    /// <summary>
    /// The installer's images: blank placeholders for the missing art.
    /// </summary>
    internal class Resources
    {
        /// <summary>
        /// Each call allocates a new Bitmap, which the caller then owns and may dispose.
        /// </summary>
        private static Bitmap Blank(int width, int height)
        {
            return new Bitmap(width, height);
        }

        internal static Bitmap 关闭 { get { return Blank(16, 16); } }
        internal static Bitmap 关闭按下 { get { return Blank(16, 16); } }
        internal static Bitmap 安装启动图片 { get { return Blank(622, 268); } }
        internal static Bitmap 下拉箭头 { get { return Blank(12, 12); } }
        internal static Bitmap 正在工作 { get { return Blank(32, 32); } }
    }
}
