using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using GalneVan.Tools.SysComboBox;
using GalneVan.Tools.SysGroupBox;
using GalneVan.Tools.SysLabel;
using GalneVan.Tools.SysTextBox;

namespace ExportModule.UserControls
{
    /// <summary>Page size (the settings XML's "PageSizeList"), orientation, and the text of the page header and footer.</summary>
    public class PaperPreference : UserControl
    {
        public SysComboBox cmBoxPageSize = new SysComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(110, 22), Width = 150 };
        public RadioButton rdbPortrait = new RadioButton { Text = "Portrait", Location = new Point(110, 52), AutoSize = true };
        public RadioButton rdbLandscape = new RadioButton { Text = "Landscape", Location = new Point(220, 52), AutoSize = true };
        public SysTextBox sysTxtBxHeaderText = new SysTextBox { Location = new Point(110, 82), Width = 400, CueText = "Text at the top of each page" };
        public SysTextBox sysTxtBxFooterText = new SysTextBox { Location = new Point(110, 112), Width = 400, CueText = "Text at the bottom of each page" };

        public PaperPreference(XmlNode p_xmlNode)
        {
            Size = new Size(620, 150);
            BackColor = Color.White;
            SysGroupBox l_objGroup = new SysGroupBox { Text = XmlSetting.DisplayName(p_xmlNode), Dock = DockStyle.Fill };
            l_objGroup.Controls.AddRange(new Control[] { new SysLabel { Text = "Page size", Location = new Point(15, 25), AutoSize = true }, cmBoxPageSize,
                new SysLabel { Text = "Orientation", Location = new Point(15, 54), AutoSize = true }, rdbPortrait, rdbLandscape,
                new SysLabel { Text = "Header", Location = new Point(15, 85), AutoSize = true }, sysTxtBxHeaderText,
                new SysLabel { Text = "Footer", Location = new Point(15, 115), AutoSize = true }, sysTxtBxFooterText });
            Controls.Add(l_objGroup);
            cmBoxPageSize.Items.AddRange(XmlSetting.List("PageSizeList"));
            cmBoxPageSize.SelectedItem = XmlSetting.Value(p_xmlNode);
            if (cmBoxPageSize.SelectedIndex < 0)
                cmBoxPageSize.SelectedIndex = 0;
            rdbLandscape.Checked = XmlSetting.IsTrue(XmlSetting.Child(p_xmlNode, "Landscape"));
            rdbPortrait.Checked = !rdbLandscape.Checked;
        }
    }
}
