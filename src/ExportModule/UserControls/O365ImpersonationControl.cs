using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using ExportModule.Presenter;
using GalneVan.Tools.SysButton;
using GalneVan.Tools.SysCheckBox;
using GalneVan.Tools.SysGroupBox;
using GalneVan.Tools.SysLabel;
using GalneVan.Tools.SysTextBox;
using TORTEZA.Writer.SysWriterCommon;

namespace ExportModule.UserControls
{
    /// <summary>
    /// An Office 365 administrator who acts for (impersonates) the mailboxes exported to.
    /// The password is never read back from the XML (it is stored encrypted). "Validate" checks the administrator
    /// (Settings.GeneralSettings.m_bIsvalidAdminCredentials, which Save requires); a change of name or password undoes the check.
    /// </summary>
    public class O365ImpersonationControl : UserControl
    {
        public SysCheckBox sysChkUseImpersonation = new SysCheckBox { Location = new Point(15, 22), AutoSize = true };
        public SysTextBox sysTxtAdminName = new SysTextBox { Location = new Point(170, 48), Width = 250, CueText = "admin@example.onmicrosoft.com" };
        public SysTextBox sysTxtAdminPass = new SysTextBox { Location = new Point(170, 76), Width = 250, UseSystemPasswordChar = true };
        public SysButton sysBtnValidate = new SysButton { Text = "Validate", Location = new Point(430, 74), Size = new Size(80, 25) };
        public SysLabel sysLblValidation = new SysLabel { Location = new Point(520, 79), AutoSize = true };

        public O365ImpersonationControl(XmlNode p_xmlNode)
        {
            Size = new Size(620, 110);
            BackColor = Color.White;
            SysGroupBox l_objGroup = new SysGroupBox { Text = "Office 365 administrator", Dock = DockStyle.Fill };
            l_objGroup.Controls.AddRange(new Control[] { sysChkUseImpersonation, sysTxtAdminName, sysTxtAdminPass, sysBtnValidate, sysLblValidation,
                new SysLabel { Text = "Administrator", Location = new Point(35, 51), AutoSize = true }, new SysLabel { Text = "Password", Location = new Point(35, 79), AutoSize = true } });
            Controls.Add(l_objGroup);
            sysChkUseImpersonation.Text = XmlSetting.DisplayName(p_xmlNode);
            sysChkUseImpersonation.CheckedChanged += (s, e) => Settings.GeneralSettings.m_UseImpersonationO365 = sysTxtAdminName.Enabled = sysTxtAdminPass.Enabled = sysBtnValidate.Enabled = sysChkUseImpersonation.Checked;
            sysChkUseImpersonation.Checked = XmlSetting.IsTrue(p_xmlNode);
            sysTxtAdminName.Enabled = sysTxtAdminPass.Enabled = sysBtnValidate.Enabled = sysChkUseImpersonation.Checked;
            foreach (XmlNode l_xmlChild in p_xmlNode.ChildNodes)
            {
                string l_strName = XmlSetting.Attribute(l_xmlChild, Settings.XMLDoc.m_strAttribName);
                if (l_strName.Contains("Email") || l_strName.Contains("SMTP"))
                    sysTxtAdminName.Text = XmlSetting.Value(l_xmlChild);
            }
            EventHandler l_objChanged = (s, e) => { Settings.GeneralSettings.m_bIsvalidAdminCredentials = false; sysLblValidation.Text = ""; };
            l_objChanged(this, EventArgs.Empty);
            sysTxtAdminName.TextChanged += l_objChanged;
            sysTxtAdminPass.TextChanged += l_objChanged;
            sysBtnValidate.Click += (s, e) => ValidateAdmin();
        }

        /// <summary>The user check of an Office 365 export for the administrator's own mailbox, with his credentials.</summary>
        private void ValidateAdmin()
        {
            ExportOptionView.ExpAs = Settings.ExportAs.Office365;
            ValidateUserParam l_objParam = new ValidateUserParam();
            new UserValidationControlPresenter(new ExchangeUserCredentials { UserAdmin = new Credentials(sysTxtAdminName.Text, sysTxtAdminPass.Text), SamAccountName = sysTxtAdminName.Text }, Settings.ExportAs.Office365).ValidateUser(l_objParam);
            Settings.GeneralSettings.m_bIsvalidAdminCredentials = l_objParam.m_blResult;
            sysLblValidation.Text = l_objParam.m_blResult ? "Valid" : "Invalid";
            sysLblValidation.ForeColor = l_objParam.m_blResult ? Color.Green : Color.Red;
        }
    }
}
