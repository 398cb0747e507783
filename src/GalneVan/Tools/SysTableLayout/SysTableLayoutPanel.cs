using System.Windows.Forms;

namespace GalneVan.Tools.SysTableLayout
{
    /// <summary>
    /// TableLayoutPanel of the GalneVan UI kit (callers use only the standard TableLayoutPanel members).
    /// </summary>
    public class SysTableLayoutPanel : TableLayoutPanel
    {
    }
}
