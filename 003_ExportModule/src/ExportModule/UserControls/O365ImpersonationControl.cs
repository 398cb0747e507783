using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using GalneVan.Tools.SysCheckBox;
using GalneVan.Tools.SysGroupBox;
using GalneVan.Tools.SysLabel;
using GalneVan.Tools.SysTextBox;

namespace ExportModule.UserControls
{
    /// <summary>
    /// An Office 365 administrator who acts for (impersonates) the mailboxes exported to.
    /// The password is never read back from the XML (it is stored encrypted).
    /// </summary>
    public class O365ImpersonationControl : UserControl
    {
        public SysCheckBox sysChkUseImpersonation = new SysCheckBox { Location = new Point(15, 22), AutoSize = true };
        public SysTextBox sysTxtAdminName = new SysTextBox { Location = new Point(170, 48), Width = 250, CueText = "admin@example.onmicrosoft.com" };
        public SysTextBox sysTxtAdminPass = new SysTextBox { Location = new Point(170, 76), Width = 250, UseSystemPasswordChar = true };

        public O365ImpersonationControl(XmlNode p_xmlNode)
        {
            Size = new Size(620, 110);
            BackColor = Color.White;
            SysGroupBox l_objGroup = new SysGroupBox { Text = "Office 365 administrator", Dock = DockStyle.Fill };
            l_objGroup.Controls.AddRange(new Control[] { sysChkUseImpersonation, sysTxtAdminName, sysTxtAdminPass,
                new SysLabel { Text = "Administrator", Location = new Point(35, 51), AutoSize = true }, new SysLabel { Text = "Password", Location = new Point(35, 79), AutoSize = true } });
            Controls.Add(l_objGroup);
            sysChkUseImpersonation.Text = XmlSetting.DisplayName(p_xmlNode);
            sysChkUseImpersonation.CheckedChanged += (s, e) => Settings.GeneralSettings.m_UseImpersonationO365 = sysTxtAdminName.Enabled = sysTxtAdminPass.Enabled = sysChkUseImpersonation.Checked;
            sysChkUseImpersonation.Checked = XmlSetting.IsTrue(p_xmlNode);
            sysTxtAdminName.Enabled = sysTxtAdminPass.Enabled = sysChkUseImpersonation.Checked;
            foreach (XmlNode l_xmlChild in p_xmlNode.ChildNodes)
            {
                string l_strName = XmlSetting.Attribute(l_xmlChild, Settings.XMLDoc.m_strAttribName);
                if (l_strName.Contains("Email") || l_strName.Contains("SMTP"))
                    sysTxtAdminName.Text = XmlSetting.Value(l_xmlChild);
            }
        }
    }
}
