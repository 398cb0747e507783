using System.Windows.Forms;

namespace GalneVan.Tools.SysButton
{
    /// <summary>
    /// Button of the GalneVan UI kit (callers use only the standard Button members).
    /// </summary>
    public class SysButton : Button
    {
    }
}
