using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using GalneVan.Tools.SysCheckBox;
using GalneVan.Tools.SysGroupBox;
using GalneVan.Tools.SysLabel;

namespace ExportModule.UserControls
{
    /// <summary>
    /// Which kinds of items are exported. The settings are invalid when the filter is on and no kind is ticked.
    /// </summary>
    public class CategoryControl : UserControl
    {
        public bool m_bInvalidSettings = false;
        public SysCheckBox sysChkFilterCategories = new SysCheckBox { Location = new Point(15, 22), AutoSize = true };
        public SysCheckBox sysChkBxMail = new SysCheckBox { Location = new Point(35, 48), AutoSize = true };
        public SysCheckBox sysChkBxContacts = new SysCheckBox { Location = new Point(175, 48), AutoSize = true };
        public SysCheckBox sysChkBxCalenders = new SysCheckBox { Location = new Point(315, 48), AutoSize = true };
        public SysCheckBox sysChkBxTask = new SysCheckBox { Location = new Point(35, 74), AutoSize = true };
        public SysCheckBox sysChkBxNotes = new SysCheckBox { Location = new Point(175, 74), AutoSize = true };
        public SysCheckBox sysChkBxJournals = new SysCheckBox { Location = new Point(315, 74), AutoSize = true };
        private SysLabel sysLblError = new SysLabel { Text = "Tick at least one kind of item.", ForeColor = Color.Red, Location = new Point(455, 50), AutoSize = true, Visible = false };

        public CategoryControl(XmlNode p_xmlNode)
        {
            Size = new Size(620, 110);
            BackColor = Color.White;
            SysGroupBox l_objGroup = new SysGroupBox { Text = XmlSetting.DisplayName(p_xmlNode), Dock = DockStyle.Fill };
            sysChkFilterCategories.Text = "Export only the kinds ticked below";
            sysChkFilterCategories.Checked = XmlSetting.IsTrue(p_xmlNode);
            l_objGroup.Controls.AddRange(new Control[] { sysChkFilterCategories, sysChkBxMail, sysChkBxContacts, sysChkBxCalenders, sysChkBxTask, sysChkBxNotes, sysChkBxJournals, sysLblError });
            Controls.Add(l_objGroup);
            LoadKind(sysChkBxMail, p_xmlNode, "Mails");
            LoadKind(sysChkBxContacts, p_xmlNode, "Contacts");
            LoadKind(sysChkBxCalenders, p_xmlNode, "Calendars");
            LoadKind(sysChkBxTask, p_xmlNode, "Tasks");
            LoadKind(sysChkBxNotes, p_xmlNode, "Notes");
            LoadKind(sysChkBxJournals, p_xmlNode, "Journals");
            sysChkFilterCategories.CheckedChanged += (s, e) => Apply();
            Apply();
        }

        private void LoadKind(CheckBox p_objCheckBox, XmlNode p_xmlNode, string p_strName)
        {
            XmlNode l_xmlChild = XmlSetting.Child(p_xmlNode, p_strName);
            p_objCheckBox.Text = XmlSetting.DisplayName(l_xmlChild);
            p_objCheckBox.Checked = XmlSetting.IsTrue(l_xmlChild);
            p_objCheckBox.CheckedChanged += (s, e) => Apply();
        }

        /// <summary>Hands the choice to the export settings and checks it.</summary>
        private void Apply()
        {
            bool l_bFilter = sysChkFilterCategories.Checked;
            foreach (CheckBox l_objKind in new[] { sysChkBxMail, sysChkBxContacts, sysChkBxCalenders, sysChkBxTask, sysChkBxNotes, sysChkBxJournals })
                l_objKind.Enabled = l_bFilter;
            Settings.GeneralSettings.m_bApplyCategories = l_bFilter;
            Settings.GeneralSettings.ExportMails = !l_bFilter || sysChkBxMail.Checked;
            Settings.GeneralSettings.ExportContacts = !l_bFilter || sysChkBxContacts.Checked;
            Settings.GeneralSettings.ExportCalenders = !l_bFilter || sysChkBxCalenders.Checked;
            Settings.GeneralSettings.ExportTask = !l_bFilter || sysChkBxTask.Checked;
            Settings.GeneralSettings.ExportNotes = !l_bFilter || sysChkBxNotes.Checked;
            Settings.GeneralSettings.ExportJournals = !l_bFilter || sysChkBxJournals.Checked;
            m_bInvalidSettings = l_bFilter && !(sysChkBxMail.Checked || sysChkBxContacts.Checked || sysChkBxCalenders.Checked || sysChkBxTask.Checked || sysChkBxNotes.Checked || sysChkBxJournals.Checked);
            sysLblError.Visible = m_bInvalidSettings;
        }
    }
}
