using System.ComponentModel;
using System.Drawing;

namespace ExportModule.UserControls
{
    /// <summary>
    /// The export dialog's resources: no resource file came with it, so each image or icon it asks for is a blank placeholder.
    /// </summary>
    public class BlankResources : ComponentResourceManager
    {
        public override object GetObject(string p_strName)
        {
            Bitmap l_objImage = new Bitmap(16, 16);
            return p_strName.EndsWith("Icon") ? (object)Icon.FromHandle(l_objImage.GetHicon()) : l_objImage;
        }
    }
}
