/*
 * Renders tool strips in the system style, except that the border override draws nothing, so no
 * border appears.
 */
namespace SysPreviewControls.UserControls.Journal
{
    using System.Windows.Forms;

    public class MySystemRenderer : ToolStripSystemRenderer
    {
        public MySystemRenderer() : base()
        {
        }

        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
        }
    }
}
