using System.Windows.Forms;

namespace GalneVan.Tools.SysCheckBox
{
    /// <summary>
    /// CheckBox of the GalneVan UI kit (callers use only the standard CheckBox members).
    /// </summary>
    public class SysCheckBox : CheckBox
    {
    }
}
