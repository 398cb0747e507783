using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using System.Xml;
using GalneVan.Tools.SysGroupBox;
using GalneVan.Tools.SysLabel;
using GalneVan.Tools.SysTextBox;

namespace ExportModule.UserControls
{
    /// <summary>Page margins (inches). The settings are invalid when a margin is not a number from 0 to 5.</summary>
    public class PaperMargin : UserControl
    {
        public bool m_boolInvalidSettings = false;
        public SysTextBox tbxTopMargin = new SysTextBox { Location = new Point(70, 25), Width = 60 };
        public SysTextBox tbxBottomMargin = new SysTextBox { Location = new Point(220, 25), Width = 60 };
        public SysTextBox tbxLeftMargin = new SysTextBox { Location = new Point(70, 55), Width = 60 };
        public SysTextBox tbxRightMargin = new SysTextBox { Location = new Point(220, 55), Width = 60 };
        private SysLabel sysLblError = new SysLabel { Text = "A margin must be a number from 0 to 5.", ForeColor = Color.Red, Location = new Point(300, 40), AutoSize = true, Visible = false };

        public PaperMargin(XmlNode p_xmlNode)
        {
            Size = new Size(620, 95);
            BackColor = Color.White;
            SysGroupBox l_objGroup = new SysGroupBox { Text = XmlSetting.DisplayName(p_xmlNode), Dock = DockStyle.Fill };
            l_objGroup.Controls.Add(sysLblError);
            AddMargin(l_objGroup, tbxTopMargin, p_xmlNode, "Top");
            AddMargin(l_objGroup, tbxBottomMargin, p_xmlNode, "Bottom");
            AddMargin(l_objGroup, tbxLeftMargin, p_xmlNode, "Left");
            AddMargin(l_objGroup, tbxRightMargin, p_xmlNode, "Right");
            Controls.Add(l_objGroup);
        }

        private void AddMargin(Control p_objGroup, TextBox p_objTextBox, XmlNode p_xmlNode, string p_strName)
        {
            p_objGroup.Controls.Add(new SysLabel { Text = p_strName, Location = new Point(p_objTextBox.Left - 55, p_objTextBox.Top + 3), AutoSize = true });
            p_objGroup.Controls.Add(p_objTextBox);
            p_objTextBox.Text = XmlSetting.Value(XmlSetting.Child(p_xmlNode, p_strName));
            p_objTextBox.TextChanged += (s, e) => Check();
        }

        private void Check()
        {
            m_boolInvalidSettings = false;
            foreach (TextBox l_objMargin in new[] { tbxTopMargin, tbxBottomMargin, tbxLeftMargin, tbxRightMargin })
            {
                decimal l_decMargin;
                if (!decimal.TryParse(l_objMargin.Text, NumberStyles.Number, CultureInfo.InvariantCulture, out l_decMargin) || l_decMargin < 0 || l_decMargin > 5)
                    m_boolInvalidSettings = true;
            }
            sysLblError.Visible = m_boolInvalidSettings;
        }
    }
}
