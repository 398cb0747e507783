using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ExportModule;
using ExportModule.UserControls;
using TORTEZA.SysMessagingItems;
using Xunit;

// The user check of the live-mailbox exports through the dialogs: the Office 365 administrator checked before his
// settings are saved, the destination mailbox checked before the export runs (EWS stand-in's mailboxes on disk).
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

    static string ExportToOffice365(string mailbox)
    {
        using (ExportOptionView view = new ExportOptionView(new Folder { m_folderPath = "\\Export\\Inbox", m_strMailboxName = "Export", m_strFolderName = "Inbox" }, new GenericMessageItem[] { new TaskItem { Subject = "t" } }))
        {
            view.Show();
            view.sysCmbExportAs.SelectedItem = Settings.ExportAs.Office365;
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

        Assert.Contains(Settings.Message.m_InvalidUser, ExportToOffice365("nobody@contoso.com"));
        Assert.False(Directory.Exists(Path.Combine(root, "nobody@contoso.com")));

        Assert.Contains("item(s) exported", ExportToOffice365(Jane)); // the items themselves need the writer's internet check
        Assert.True(File.Exists(Path.Combine(root, Jane, "Export", "Inbox", "folder.xml")));
    }
}
