using System.Windows.Forms;

namespace GalneVan.Tools.SysRichTextBox
{
    /// <summary>
    /// RichTextBox of the GalneVan UI kit (callers use only the standard RichTextBox members).
    /// </summary>
    public class SysRichTextBox : RichTextBox
    {
    }
}
