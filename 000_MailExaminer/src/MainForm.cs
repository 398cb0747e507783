using System.IO;
using System.Windows.Forms;

namespace MailExaminer
{
    /// <summary>The main window: the loaded folders, the list of the selected folder's items and the preview.</summary>
    public class MainForm : Form
    {
        public MainForm(string p_strFolder)
        {
            Text = "MailExaminer - " + Path.GetFileName((p_strFolder ?? "").TrimEnd('/', '\\'));
            Width = 1200;
            Height = 800;
        }
    }
}
