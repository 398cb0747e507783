using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using System.Xml;
using GalneVan.Tools.SysCheckBox;
using GalneVan.Tools.SysGroupBox;
using GalneVan.Tools.SysLabel;

namespace ExportModule.UserControls
{
    /// <summary>
    /// Exports only items dated from one day to another. The settings are invalid when the filter is on and the from date is after the to date.
    /// </summary>
    public class DateFilterControl : UserControl
    {
        public bool m_bInvalidSettings = false;
        public SysCheckBox sysCheckBoxDateFilter = new SysCheckBox { Text = "Apply the date filter", Location = new Point(15, 22), AutoSize = true };
        public DateTimePicker dateTimePickerFromDate = new DateTimePicker { Format = DateTimePickerFormat.Short, Location = new Point(80, 52), Width = 120 };
        public DateTimePicker dateTimePickerToDate = new DateTimePicker { Format = DateTimePickerFormat.Short, Location = new Point(280, 52), Width = 120 };
        private SysLabel sysLblError = new SysLabel { Text = "The from date is after the to date.", ForeColor = Color.Red, Location = new Point(80, 82), AutoSize = true, Visible = false };

        public DateFilterControl(XmlNode p_xmlNode)
        {
            Size = new Size(620, 115);
            BackColor = Color.White;
            SysGroupBox l_objGroup = new SysGroupBox { Text = XmlSetting.DisplayName(p_xmlNode), Dock = DockStyle.Fill };
            l_objGroup.Controls.AddRange(new Control[] { sysCheckBoxDateFilter, new SysLabel { Text = "From", Location = new Point(35, 55), AutoSize = true }, dateTimePickerFromDate,
                new SysLabel { Text = "To", Location = new Point(245, 55), AutoSize = true }, dateTimePickerToDate, sysLblError });
            Controls.Add(l_objGroup);
            sysCheckBoxDateFilter.Checked = XmlSetting.IsTrue(p_xmlNode);
            dateTimePickerFromDate.Value = ParseDate(p_xmlNode, "FromDate", new DateTime(2000, 1, 1));
            dateTimePickerToDate.Value = ParseDate(p_xmlNode, "ToDate", DateTime.Today);
            sysCheckBoxDateFilter.CheckedChanged += (s, e) => Apply();
            dateTimePickerFromDate.ValueChanged += (s, e) => Apply();
            dateTimePickerToDate.ValueChanged += (s, e) => Apply();
            Apply();
        }

        /// <summary>The date ("d-M-yyyy", with "-H-m-s" when it has a time) of the child element p_strName.</summary>
        private static DateTime ParseDate(XmlNode p_xmlNode, string p_strName, DateTime p_dtDefault)
        {
            DateTime l_dtDate;
            return DateTime.TryParseExact(XmlSetting.Value(p_xmlNode[p_strName]), new[] { "d-M-yyyy", "d-M-yyyy-H-m-s" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out l_dtDate) ? l_dtDate : p_dtDefault;
        }

        /// <summary>Hands the filter to the export settings and checks it.</summary>
        private void Apply()
        {
            dateTimePickerFromDate.Enabled = dateTimePickerToDate.Enabled = sysCheckBoxDateFilter.Checked;
            Settings.GeneralSettings.m_bApplyDateFilter = sysCheckBoxDateFilter.Checked;
            Settings.GeneralSettings.m_FromDate = dateTimePickerFromDate.Value.Date;
            Settings.GeneralSettings.m_ToDate = dateTimePickerToDate.Value.Date;
            m_bInvalidSettings = sysCheckBoxDateFilter.Checked && dateTimePickerFromDate.Value.Date > dateTimePickerToDate.Value.Date;
            sysLblError.Visible = m_bInvalidSettings;
        }
    }
}
