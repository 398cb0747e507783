using System.Windows.Forms;

namespace GalneVan.Tools.SysPictureBox
{
    /// <summary>
    /// PictureBox of the GalneVan UI kit (callers use only the standard PictureBox members).
    /// </summary>
    public class SysPictureBox : PictureBox
    {
    }
}
