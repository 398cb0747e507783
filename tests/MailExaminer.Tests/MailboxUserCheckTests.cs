using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using ExportModule;
using ExportModule.UserControls;
using Redemption;
using TORTEZA.SysMessagingItems;
using Xunit;

// The user check of the live-mailbox exports through the dialogs: the Office 365 administrator checked before his
// settings are saved, the destination mailbox checked before the export runs (EWS stand-in's mailboxes on disk; for
// Exchange, in the directory stand-in stubs/ActiveDirectory, and the Redemption stand-in's mailboxes).
[Collection("Office365")]
public class MailboxUserCheckTests : IDisposable
{
    const string Admin = "admin@contoso.com", Jane = "jane@contoso.com";
    static readonly string XmlPath = Path.Combine(Path.GetDirectoryName(typeof(ExportSettings).Assembly.Location), "XML", "BasicExportSettings2.xml");
    readonly byte[] m_bytShippedXml = File.ReadAllBytes(XmlPath);
    readonly string root = Path.Combine(Path.GetTempPath(), "o365checks", Guid.NewGuid().ToString());

    public MailboxUserCheckTests()
    {
        Directory.CreateDirectory(root);
        File.WriteAllText(Path.Combine(root, "users.xml"), "<users><user address='" + Admin + "' password='pw' impersonation='true' /><user address='" + Jane + "' password='jj' /></users>");
        Environment.SetEnvironmentVariable("OFFICE365_MAILBOX_ROOT", root);
        Settings.GeneralSettings.m_objO365UserCredentials = null;
    }

    public void Dispose()
    {
        File.WriteAllBytes(XmlPath, m_bytShippedXml);
        Settings.GeneralSettings.m_objO365UserCredentials = null;
        Settings.GeneralSettings.m_UseImpersonationO365 = Settings.GeneralSettings.m_bIsvalidAdminCredentials = false;
    }

    static T Find<T>(Control parent) where T : Control
    {
        return parent.Controls.Cast<Control>().Select(c => c as T ?? Find<T>(c)).FirstOrDefault(c => c != null);
    }

    /// <summary>Opens the Office 365 settings, ticks impersonation, enters and validates the administrator, lets the test change more, presses Save.</summary>
    static List<string> SaveAdmin(string password, Action<O365ImpersonationControl> after = null)
    {
        using (ExportSettings settings = new ExportSettings(false, "Office365"))
        {
            settings.Show();
            O365ImpersonationControl admin = Find<O365ImpersonationControl>(settings);
            admin.sysChkUseImpersonation.Checked = true;
            admin.sysTxtAdminName.Text = Admin;
            admin.sysTxtAdminPass.Text = password;
            admin.sysBtnValidate.PerformClick();
            after?.Invoke(admin);
            return Dialogs.CloseEach(() => ((Button)settings.Controls.Find("sysBtnSave", true)[0]).PerformClick());
        }
    }

    static string Export(string mailbox, Settings.ExportAs format = Settings.ExportAs.Office365, params GenericMessageItem[] items)
    {
        using (ExportOptionView view = new ExportOptionView(new Folder { m_folderPath = "\\Export\\Inbox", m_strMailboxName = "Export", m_strFolderName = "Inbox" }, items.Length > 0 ? items : new GenericMessageItem[] { new TaskItem { Subject = "t" } }))
        {
            view.Show();
            view.sysCmbExportAs.SelectedItem = format;
            view.sysTxtDestination.Text = mailbox;
            return Dialogs.CloseEach(() => view.sysBtnExport.PerformClick()).Single();
        }
    }

    [Fact]
    public void TheOffice365SettingsAreSavedOnlyWithAnAdministratorWhoPassedTheCheck()
    {
        Assert.Contains("Some settings are invalid", SaveAdmin("bad").Single());
        Assert.Null(Settings.GeneralSettings.m_objO365UserCredentials);
        Assert.Contains("Some settings are invalid", SaveAdmin("pw", admin => admin.sysTxtAdminPass.Text = "pw2").Single());

        Assert.Contains("Settings saved successfully.", SaveAdmin("pw").Single());
        Assert.Equal(new[] { Admin, "pw" }, new[] { Settings.GeneralSettings.m_objO365UserCredentials.UserAdmin.UserName, Settings.GeneralSettings.m_objO365UserCredentials.UserAdmin.Password });
        Assert.True(Settings.GeneralSettings.m_objO365UserCredentials.UseImpersonation);
    }

    [Fact]
    public void AnExportToAnUnknownOffice365MailboxIsRefusedAndOneToAnExistingMailboxRuns()
    {
        SaveAdmin("pw");

        Assert.Contains(Settings.Message.m_InvalidUser, Export("nobody@contoso.com"));
        Assert.False(Directory.Exists(Path.Combine(root, "nobody@contoso.com")));

        Assert.Contains("item(s) exported", Export(Jane)); // the items themselves need the writer's internet check
        Assert.True(File.Exists(Path.Combine(root, Jane, "Export", "Inbox", "folder.xml")));
    }

    /// <summary>A port of 127.0.0.1 that nothing listens on.</summary>
    internal static int FreePort()
    {
        TcpListener free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        int port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        return port;
    }

    [Fact]
    public void AnExchangeExportIsRefusedForAMailboxNotInTheDirectoryAndReachesTheMailboxOfAUserInIt()
    {
        Environment.SetEnvironmentVariable("REDEMPTION_MAILBOX_ROOT", root);
        int port = FreePort();
        File.WriteAllText(Path.Combine(root, "users.ldif"), "dn: dc=example,dc=com\nobjectClass: organization\nobjectClass: dcObject\no: example\ndc: example\n\n"
            + "dn: cn=admin,dc=example,dc=com\nobjectClass: person\ncn: admin\nsn: admin\nuserPassword: secret\n\n"
            + "dn: cn=jdoe,dc=example,dc=com\nobjectClass: user\ncn: jdoe\nsAMAccountName: jdoe\nmail: jdoe@example.com\n");
        string directory = StandardReader.Run("sh", Path.Combine(StandardReader.Tests(), "..", "stubs", "ActiveDirectory", "start.sh") + " " + port + " " + Path.Combine(root, "users.ldif")).Last();
        try
        {
            using (ExportSettings settings = new ExportSettings(false, "EXCHANGE"))
            {
                settings.Show();
                LiveExchange exchange = Find<LiveExchange>(settings);
                exchange.sysChkUseAdminCredential.Checked = true;
                exchange.sysTxtBxAdminName.Text = "cn=admin,dc=example,dc=com";
                exchange.sysTxtBxAdminPass.Text = "secret";
                exchange.sysTxtServerIP.Text = "127.0.0.1";
                exchange.sysTxtActDirIP.Text = "127.0.0.1:" + port;
                exchange.comBxExchangeVersion.SelectedItem = "Exchange 2013";
                Assert.Contains("Settings saved successfully.", Dialogs.CloseEach(() => ((Button)settings.Controls.Find("sysBtnSave", true)[0]).PerformClick()).Single());
            }
            Assert.Contains(Settings.Message.m_InvalidUser, Export("nobody", Settings.ExportAs.EXCHANGE));
            Mail mail = WriterItems.Mail("Plan");
            mail.HTMLBody = "<html><head><meta charset=\"utf-8\"></head><body><p>Hello Bob</p></body></html>";
            mail.ByteArrHtmlBody = System.Text.Encoding.UTF8.GetBytes(mail.HTMLBody);
            Assert.Contains("3 item(s) exported, 0 failed.", Export("jdoe", Settings.ExportAs.EXCHANGE, mail, WriterItems.Contact("Carl", "Dunn"), WriterItems.Appointment("Review")));
        }
        finally
        {
            Process.GetProcessById(int.Parse(File.ReadAllText(Path.Combine(directory, "slapd.pid")))).Kill();
            Directory.Delete(directory, true);
        }

        RDOSession session = new RDOSession();
        session.LogonExchangeMailbox("jdoe", "localhost");
        RDOMail[] saved = session.GetFolderFromPath(@"Export\Inbox").Items.ToArray();
        Assert.Equal(new[] { "IPM.Note", "IPM.Contact", "IPM.Appointment" }, saved.Select(i => i.MessageClass));
        Assert.Equal(new[] { "Plan", "ann@example.com", "plan.txt" }, new[] { saved[0].Subject, saved[0].SenderEmailAddress, saved[0].Attachments[1].FileName });
        Assert.Contains("<p>Hello Bob</p>", saved[0].HTMLBody); // its meta tag names the charset in quotes
        Assert.Equal("carl@example.com", ((RDOContactItem)saved[1]).Email1Address);
        Assert.Equal(new[] { "Review", "Room 4" }, new[] { saved[2].Subject, ((RDOAppointmentItem)saved[2]).Location });
    }
}
