using System.Drawing;
using System.IO;

namespace SelriVel.UI.MailPreview.Properties
{
    /// <summary>
    /// The preview's images, read from the Images folder beside the program.
    /// </summary>
    internal static class Resources
    {
        internal static Image home1
        {
            get { return Load("home1.png"); }
        }

        internal static Image no_preview_available
        {
            get { return Load("NoPreviewAvailable.gif"); }
        }

        private static Image Load(string p_strFileName)
        {
            return Image.FromFile(Path.Combine(Path.GetDirectoryName(typeof(Resources).Assembly.Location), "Images", p_strFileName));
        }
    }
}
