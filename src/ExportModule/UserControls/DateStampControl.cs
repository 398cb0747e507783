using System.Drawing;
using System.Windows.Forms;
using GalneVan.Tools.SysCheckBox;
using GalneVan.Tools.SysComboBox;

namespace ExportModule.UserControls
{
    /// <summary>A date stamp on each page: on or off, its position and its date format.</summary>
    public class DateStampControl : UserControl
    {
        public SysCheckBox sysChkDateStamp = new SysCheckBox { Text = "Date stamp", Location = new Point(15, 10), AutoSize = true };
        public SysComboBox sysCmbDatePosition = new SysComboBox { Location = new Point(130, 8), Width = 120 };
        public SysComboBox sysCmbDateFormat = new SysComboBox { Location = new Point(260, 8), Width = 120 };

        public DateStampControl()
        {
            Size = new Size(620, 40);
            Controls.AddRange(new Control[] { sysChkDateStamp, sysCmbDatePosition, sysCmbDateFormat });
        }
    }
}
