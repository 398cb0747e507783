using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using GalneVan.Tools.SysComboBox;
using GalneVan.Tools.SysGroupBox;
using GalneVan.Tools.SysLabel;

namespace ExportModule.UserControls
{
    /// <summary>How exported files are named: one of the settings XML's "NamingConventionList".</summary>
    public class NamingConvention : UserControl
    {
        public SysComboBox cmbNamingConvention = new SysComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(150, 30), Width = 220 };

        public NamingConvention(XmlNode p_xmlNode)
        {
            Size = new Size(620, 90);
            BackColor = Color.White;
            SysGroupBox l_objGroup = new SysGroupBox { Text = XmlSetting.DisplayName(p_xmlNode), Dock = DockStyle.Fill };
            l_objGroup.Controls.Add(new SysLabel { Text = "Name each file by", Location = new Point(15, 33), AutoSize = true });
            l_objGroup.Controls.Add(cmbNamingConvention);
            Controls.Add(l_objGroup);
            cmbNamingConvention.Items.AddRange(XmlSetting.List("NamingConventionList"));
            cmbNamingConvention.SelectedIndexChanged += (s, e) => Settings.GeneralSettings.m_strNamingConvention = cmbNamingConvention.SelectedItem.ToString();
            cmbNamingConvention.SelectedItem = XmlSetting.Value(p_xmlNode);
            if (cmbNamingConvention.SelectedIndex < 0 && cmbNamingConvention.Items.Count > 0)
                cmbNamingConvention.SelectedIndex = 0;
        }
    }
}
