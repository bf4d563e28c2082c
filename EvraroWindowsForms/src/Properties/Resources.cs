using System.Drawing;

namespace Ax.Properties
{
    /// <summary>
    /// The controls' caption-button images: blank placeholders for the missing art.
    /// </summary>
    internal class Resources
    {
        private static Bitmap Blank()
        {
            return new Bitmap(24, 24);
        }

        internal static Bitmap highlightButton { get { return Blank(); } }
        internal static Bitmap closeButton { get { return Blank(); } }
        internal static Bitmap maxButton { get { return Blank(); } }
        internal static Bitmap minButton { get { return Blank(); } }
    }
}
