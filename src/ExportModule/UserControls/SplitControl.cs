using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using GalneVan.Tools.SysCheckBox;
using GalneVan.Tools.SysComboBox;
using GalneVan.Tools.SysGroupBox;

namespace ExportModule.UserControls
{
    /// <summary>
    /// Splits an output file at a size: a number of MB (100 to 1023) or GB (1 to 45), the units listed in the node's first child.
    /// </summary>
    public class SplitControl : UserControl
    {
        public SysCheckBox sysChkPST_Split = new SysCheckBox { Location = new Point(15, 30), AutoSize = true };
        public NumericUpDown numericUpDownSplitLimit = new NumericUpDown { Location = new Point(250, 28), Width = 70 };
        public SysComboBox cmbSplitType = new SysComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(330, 28), Width = 60 };

        public SplitControl(XmlNode p_xmlNode)
        {
            Size = new Size(620, 70);
            BackColor = Color.White;
            SysGroupBox l_objGroup = new SysGroupBox { Text = "Split", Dock = DockStyle.Fill };
            l_objGroup.Controls.AddRange(new Control[] { sysChkPST_Split, numericUpDownSplitLimit, cmbSplitType });
            Controls.Add(l_objGroup);
            sysChkPST_Split.Text = XmlSetting.DisplayName(p_xmlNode);
            foreach (XmlNode l_xmlType in p_xmlNode.ChildNodes[0])
                cmbSplitType.Items.Add(XmlSetting.Attribute(l_xmlType, Settings.XMLDoc.m_strAttribName));
            cmbSplitType.SelectedIndexChanged += (s, e) => SetRange();
            cmbSplitType.SelectedItem = XmlSetting.Value(p_xmlNode["SplitType"]);
            if (cmbSplitType.SelectedIndex < 0)
                cmbSplitType.SelectedIndex = cmbSplitType.Items.Count - 1;
            decimal l_decLimit;
            decimal.TryParse(XmlSetting.Value(p_xmlNode["SplitNumericValue"]), out l_decLimit);
            numericUpDownSplitLimit.Value = System.Math.Min(System.Math.Max(l_decLimit, numericUpDownSplitLimit.Minimum), numericUpDownSplitLimit.Maximum);
            sysChkPST_Split.CheckedChanged += (s, e) => numericUpDownSplitLimit.Enabled = cmbSplitType.Enabled = sysChkPST_Split.Checked;
            sysChkPST_Split.Checked = XmlSetting.IsTrue(p_xmlNode);
            numericUpDownSplitLimit.Enabled = cmbSplitType.Enabled = sysChkPST_Split.Checked;
        }

        /// <summary>MB from 100 and GB below 100 (the split size is read that way), at most 45 GB.</summary>
        private void SetRange()
        {
            bool l_bMB = cmbSplitType.SelectedItem.ToString() == "MB";
            numericUpDownSplitLimit.Minimum = l_bMB ? 100 : 1;
            numericUpDownSplitLimit.Maximum = l_bMB ? 1023 : 45;
        }
    }
}
