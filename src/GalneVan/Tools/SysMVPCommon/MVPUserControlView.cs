using System.Windows.Forms;

namespace GalneVan.Tools.SysMVPCommon
{
    /// <summary>
    /// Base of the views of the MVP widgets (item list views, preview views).
    /// </summary>
    public class MVPUserControlView : UserControl
    {
        public MVPUserControlView()
        {
        }
    }
}
