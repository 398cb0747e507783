using System.Windows.Forms;

namespace GalneVan.Tools.SysComboBox
{
    /// <summary>
    /// ComboBox of the GalneVan UI kit (callers use only the standard ComboBox members).
    /// </summary>
    public class SysComboBox : ComboBox
    {
    }
}
