/*
 * Draws tool strips in the system style but leaves out their border.
 */
using System.Windows.Forms;

namespace GalneVan.Widgets.BriroNex.Contacts
{
    public class MySR : ToolStripSystemRenderer
    {
        public MySR()
        {
        }
        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
            // Not calling the base method is what keeps the border from being drawn.
            return;
        }
    }
}
