/*
 * Supplies the news client's title colour and its images and icons. Images are new, empty bitmaps
 * of fixed sizes, and icons are built in memory by BlankIcon. Every getter returns a fresh object
 * on each read, so callers never share one.
 */
using System.Drawing;
using System.IO;

namespace Valvoro.Resources
{
    /// <summary>
    /// The news client's look: its colours, and blank placeholders for the missing art.
    /// </summary>
    public static class Style
    {
        public static Color TitleBackColor { get { return Color.FromArgb(0x25, 0x87, 0xe2); } }
        public static Icon MainIcon { get { return BlankIcon(); } }
        public static Icon MainIcon1 { get { return BlankIcon(); } }
        public static Image MainFormLogo { get { return new Bitmap(120, 40); } }
        public static Image SelectMenuBack { get { return new Bitmap(78, 78); } }
        public static Image Menu1 { get { return new Bitmap(78, 78); } }
        public static Image Menu2 { get { return new Bitmap(78, 78); } }
        public static Image Menu3 { get { return new Bitmap(78, 78); } }
        public static Image Menu4 { get { return new Bitmap(78, 78); } }
        public static Image Menu5 { get { return new Bitmap(78, 78); } }
        public static Image Menu6 { get { return new Bitmap(78, 78); } }
        public static Image Menu8 { get { return new Bitmap(78, 78); } }
        public static Image AboutFormBack { get { return new Bitmap(520, 261); } }

        /// <summary>
        /// A transparent 16x16, 32-bit icon.
        /// </summary>
        private static Icon BlankIcon()
        {
            // The pixels take 16 x 16 x 4 = 1024 bytes; the 1-bit mask rows of 2 bytes pad to 4,
            // so the mask is 16 x 4 = 64 bytes.
            const int size = 16, pixels = size * size * 4, mask = size * 4;
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            // ICO header: reserved zero, type 1 for an icon, and one image, followed by that
            // image's 16-byte directory entry.
            w.Write((ushort)0);
            w.Write((ushort)1);
            w.Write((ushort)1);
            w.Write((byte)size);
            w.Write((byte)size);
            w.Write((ushort)0);
            w.Write((ushort)1);
            w.Write((ushort)32);
            // Image size is 40 + 1024 + 64 = 1128 bytes, placed at offset 22, right after the
            // 6-byte header and the 16-byte entry.
            w.Write(40 + pixels + mask);
            w.Write(22);
            w.Write(40);
            w.Write(size);
            // The bitmap height is doubled because an icon's bitmap stacks the colour rows and the
            // mask rows.
            w.Write(size * 2);
            w.Write((ushort)1);
            w.Write((ushort)32);
            // The other 24 header bytes and all pixel and mask bytes stay zero, so every pixel has
            // alpha 0.
            w.Write(new byte[24 + pixels + mask]);
            // Rewinds the stream so Icon reads it from the first byte.
            ms.Position = 0;
            return new Icon(ms);
        }
    }
}
