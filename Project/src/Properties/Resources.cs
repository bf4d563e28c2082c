using System.Drawing;

namespace Project.Properties
{
    /// <summary>
    /// The news client's images: blank placeholders for the missing art.
    /// </summary>
    internal class Resources
    {
        internal static Bitmap more { get { return new Bitmap(24, 24); } }
    }
}
