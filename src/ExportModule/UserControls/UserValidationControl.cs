using System.Windows.Forms;

namespace ExportModule.UserControls
{
    /// <summary>The place of the mailbox-user check in the export settings (ExportSettings holds one; its save step has nothing to store for it).</summary>
    public class UserValidationControl : UserControl
    {
    }
}
