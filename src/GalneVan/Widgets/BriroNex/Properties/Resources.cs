using System.Drawing;

namespace GalneVan.Widgets.BriroNex.Properties
{
    /// <summary>The list views' icons: blank placeholders (no image came with the code).</summary>
    internal class Resources
    {
        internal static Bitmap file_convert => new Bitmap(16, 16);
        internal static Bitmap mail => new Bitmap(16, 16);
        internal static Bitmap calendar => new Bitmap(16, 16);
        internal static Bitmap tasks => new Bitmap(16, 16);
        internal static Bitmap notes => new Bitmap(16, 16);
        internal static Bitmap journal => new Bitmap(16, 16);
    }
}
