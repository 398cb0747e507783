using System;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using System.Xml;
using GalneVan.Tools.SysCheckBox;
using GalneVan.Tools.SysComboBox;
using GalneVan.Tools.SysGroupBox;
using GalneVan.Tools.SysLabel;
using GalneVan.Tools.SysTextBox;

namespace ExportModule.UserControls
{
    /// <summary>
    /// The Exchange server to export to: its IP, the Active Directory IP, the server version and, optionally, an administrator who acts for the mailboxes.
    /// The administrator's password is never read back from the XML (it is stored encrypted).
    /// </summary>
    public class LiveExchange : UserControl
    {
        public bool m_bisValidIP = false;
        public SysCheckBox sysChkUseAdminCredential = new SysCheckBox { Location = new Point(15, 22), AutoSize = true };
        public SysTextBox sysTxtBxAdminName = new SysTextBox { Location = new Point(170, 48), Width = 250, CueText = "admin@example.com" };
        public SysTextBox sysTxtBxAdminPass = new SysTextBox { Location = new Point(170, 76), Width = 250, UseSystemPasswordChar = true };
        public SysTextBox sysTxtServerIP = new SysTextBox { Location = new Point(170, 104), Width = 150 };
        public SysTextBox sysTxtActDirIP = new SysTextBox { Location = new Point(170, 132), Width = 150 };
        public SysComboBox comBxExchangeVersion = new SysComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(170, 160), Width = 150 };
        public SysLabel syslblErrorServerVersion = new SysLabel { Text = "Invalid server version.", ForeColor = Color.Red, Location = new Point(330, 163), AutoSize = true, Visible = false };

        public LiveExchange(XmlNode p_xmlNode)
        {
            Size = new Size(620, 195);
            BackColor = Color.White;
            SysGroupBox l_objGroup = new SysGroupBox { Text = "Exchange server", Dock = DockStyle.Fill };
            l_objGroup.Controls.AddRange(new Control[] { sysChkUseAdminCredential, sysTxtBxAdminName, sysTxtBxAdminPass, sysTxtServerIP, sysTxtActDirIP, comBxExchangeVersion, syslblErrorServerVersion });
            string[] l_strLabels = { "Administrator", "Password", "Server IP", "Active Directory IP", "Server version" };
            for (int i = 0; i < l_strLabels.Length; i++)
                l_objGroup.Controls.Add(new SysLabel { Text = l_strLabels[i], Location = new Point(35, 51 + 28 * i), AutoSize = true });
            Controls.Add(l_objGroup);
            //Index i of the list is the version ExportSettings maps index i to
            comBxExchangeVersion.Items.AddRange(new object[] { "Select version", "Exchange 2010 SP2", "Exchange 2010 SP1", "Exchange 2010", "Exchange 2013", "Exchange 2016" });
            sysChkUseAdminCredential.Text = XmlSetting.DisplayName(p_xmlNode);
            sysChkUseAdminCredential.CheckedChanged += (s, e) => sysTxtBxAdminName.Enabled = sysTxtBxAdminPass.Enabled = sysChkUseAdminCredential.Checked;
            sysChkUseAdminCredential.Checked = XmlSetting.IsTrue(p_xmlNode.ParentNode.ChildNodes[0]);
            sysTxtBxAdminName.Enabled = sysTxtBxAdminPass.Enabled = sysChkUseAdminCredential.Checked;
            sysTxtBxAdminName.Text = XmlSetting.Value(XmlSetting.Child(p_xmlNode, "Admin SMTP"));
            sysTxtServerIP.Text = XmlSetting.Value(XmlSetting.Child(p_xmlNode, "Server IP"));
            sysTxtActDirIP.Text = XmlSetting.Value(XmlSetting.Child(p_xmlNode, "Active Directory IP"));
            comBxExchangeVersion.SelectedItem = XmlSetting.Value(XmlSetting.Child(p_xmlNode, "Server Version"));
            if (comBxExchangeVersion.SelectedIndex < 0)
                comBxExchangeVersion.SelectedIndex = 0;
            comBxExchangeVersion.SelectedIndexChanged += (s, e) => syslblErrorServerVersion.Visible = comBxExchangeVersion.SelectedIndex == 0;
            sysTxtServerIP.TextChanged += (s, e) => CheckIP();
            sysTxtActDirIP.TextChanged += (s, e) => CheckIP();
            CheckIP();
        }

        private void CheckIP()
        {
            IPAddress l_objIP;
            Uri l_objAD;
            //The Active Directory address may name its port (127.0.0.1:389), as an LDAP path does
            m_bisValidIP = IPAddress.TryParse(sysTxtServerIP.Text, out l_objIP) && (IPAddress.TryParse(sysTxtActDirIP.Text, out l_objIP)
                || Uri.TryCreate("ldap://" + sysTxtActDirIP.Text, UriKind.Absolute, out l_objAD) && l_objAD.PathAndQuery == "/" && IPAddress.TryParse(l_objAD.DnsSafeHost, out l_objIP));
        }
    }
}
