using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GalneVan.Tools.SysPrerequesite;
using MailExaminer;
using Microsoft.Win32;
using Xunit;

// The internet and Google Apps checks ask outside hosts: these tests leave them off.
// They write the registry values of a Notes install, as the NSF tests do: not beside those.
[Collection("Notes install")]
public class PrerequisiteTests
{
    static readonly string BinDir = AppDomain.CurrentDomain.BaseDirectory;

    [Fact]
    public void TheFormListsEachComponentWithItsStatusShowsARowsDetailsAndOkGoesOn()
    {
        Requisite requisite = new Requisite { AccessToFileSystem = true, Outlook = true, OutlookConfigured = true, Redemption = true, LotusNotes = true, NLSXBE = true, DsoFramer = true, AdobeReader = true, FrameWork35 = true };
        using (Prerequesite form = new Prerequesite(requisite, false))
        {
            // this machine: no Outlook, Redemption, Notes or Adobe Reader; DSOFramer has no row of its own
            Assert.Equal(new[] { "Access To File System=TRUE", "Outlook=FALSE", "Outlook Profile Configured=FALSE", "IBM Notes=FALSE", "IBM Notes Component=FALSE",
                                 "Adobe Reader=FALSE", "Outlook Component=FALSE", ".Net Framework 3.5=TRUE" }, Rows(form));
            form.Show();
            Assert.False(Find<DataGridView>(form, "PrerequisteDataGridView").Columns[2].Visible);

            ClickRow(form, 3);
            Assert.Equal("IBM Notes is not installed on the System (Required for \"Export to NSF\" only)", Find<Label>(form, "ActionLabel").Text);
            Assert.Equal("http://support.vendor.example/help/how-to-install-and-configure-ibm-notes.html", Find<LinkLabel>(form, "ActionLinkLabel").Links[0].LinkData);
            ClickRow(form, 5);
            Assert.Equal("Adobe Reader is not installed on the machine.", Find<Label>(form, "ActionLabel").Text);

            Find<Button>(form, "sysButton_Ok").PerformClick();
            Assert.True(form.m_OkButtonClick);
            Assert.False(form.Visible);
        }
        File.Delete(Path.Combine(Application.StartupPath, "test.txt"));   // the file system check leaves it behind
    }

    [Fact]
    public void TheStartGoesOnOnlyWhenOkIsPressed()
    {
        bool goesOn = true;
        var forms = Dialogs.CloseEach(() => goesOn = Program.CheckPrerequisites());
        File.Delete(Path.Combine(Application.StartupPath, "test.txt"));

        Assert.False(goesOn);
        Assert.Contains(forms, f => f.Contains("Check for Prerequisites"));
    }

    [Fact]
    public void ComponentsAreFoundByTheRegistryValuesTheirInstallsLeave()
    {
        Requisite notes = new Requisite { LotusNotes = true, NLSXBE = true };
        using (new RegValue(Registry.ClassesRoot, @"Lotus.NotesSession\CurVer", "", "Lotus.NotesSession.7.0"))
        {
            // registered, but without a data directory the Notes session does not start
            Assert.Equal(new[] { "IBM Notes=TRUE", "IBM Notes Component=FALSE" }, Rows(notes));
            using (new RegValue(Registry.LocalMachine, @"Software\Lotus\Notes", "DataPath", BinDir))
                Assert.Equal(new[] { "IBM Notes=TRUE", "IBM Notes Component=TRUE" }, Rows(notes));
        }

        Requisite adobe = new Requisite { AdobeReader = true };
        using (new RegValue(Registry.CurrentUser, @"Software\Adobe\Acrobat Reader", null, null))
            Assert.Equal(new[] { "Adobe Reader=TRUE" }, Rows(adobe));

        Requisite framework = new Requisite { FrameWork35 = true };
        using (new RegValue(Registry.LocalMachine, @"Software\Microsoft\NET Framework Setup\NDP\v2.0.50727", null, null))
        {
            Assert.Equal(new[] { ".Net Framework 3.5=FALSE" }, Rows(framework));
            using (new RegValue(Registry.LocalMachine, @"Software\Microsoft\NET Framework Setup\NDP\v3.5", null, null))
                Assert.Equal(new[] { ".Net Framework 3.5=TRUE" }, Rows(framework));
        }
    }

    [Fact]
    public void OfficeCountsFrom2007ByWordsFileVersionOrTheOffice12Or14Key()
    {
        Requisite office = new Requisite { OfficeUpgrade = true };
        const string row = "Microsoft Office 2007 or Above Version";
        string version2 = Path.Combine(BinDir, "log4net.dll");                                      // file version 2.x
        string version17 = Path.Combine(BinDir, "Microsoft.VisualStudio.TestPlatform.ObjectModel.dll"); // file version 17.x
        string missing = Path.Combine(BinDir, "WINWORD.EXE");
        string winword = @"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\Winword.exe";

        Assert.Equal(new[] { row + "=FALSE" }, Rows(office));
        using (new RegValue(Registry.CurrentUser, winword, "", version2))
            Assert.Equal(new[] { row + "=FALSE" }, Rows(office));
        using (new RegValue(Registry.CurrentUser, winword, "", version17))
            Assert.Equal(new[] { row + "=TRUE" }, Rows(office));
        using (new RegValue(Registry.LocalMachine, winword, "", version17))
            Assert.Equal(new[] { row + "=TRUE" }, Rows(office));

        using (new RegValue(Registry.LocalMachine, @"SOFTWARE\Microsoft\Office\12.0\Word", "", missing))
            Assert.Equal(new[] { row + "=FALSE" }, Rows(office));
        using (new RegValue(Registry.LocalMachine, @"SOFTWARE\Microsoft\Office\12.0\Word", "", version2))
            Assert.Equal(new[] { row + "=TRUE" }, Rows(office));
        using (new RegValue(Registry.LocalMachine, @"SOFTWARE\Microsoft\Office\14.0\Word", "", version2))
            Assert.Equal(new[] { row + "=TRUE" }, Rows(office));
    }

    static string[] Rows(Requisite requisite)
    {
        using (Prerequesite form = new Prerequesite(requisite, false))
            return Rows(form);
    }

    static string[] Rows(Prerequesite form)
    {
        return Find<DataGridView>(form, "PrerequisteDataGridView").Rows.Cast<DataGridViewRow>()
            .Select(r => r.Cells[0].Value + "=" + r.Cells[2].Value).ToArray();
    }

    static T Find<T>(Form form, string name) where T : Control
    {
        return (T)form.Controls.Find(name, true).Single();
    }

    static void ClickRow(Prerequesite form, int row)
    {
        typeof(DataGridView).GetMethod("OnCellClick", BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(Find<DataGridView>(form, "PrerequisteDataGridView"), new object[] { new DataGridViewCellEventArgs(0, row) });
    }

    /// <summary>Writes a registry value (or only its key, name null) as an install leaves it; Dispose removes what it added.</summary>
    sealed class RegValue : IDisposable
    {
        readonly RegistryKey m_root;
        readonly string m_path, m_name, m_created;

        public RegValue(RegistryKey root, string path, string name, string value)
        {
            m_root = root; m_path = path; m_name = name;
            string[] parts = path.Split('\\');
            for (int i = 1; i <= parts.Length && m_created == null; i++)
                using (RegistryKey key = root.OpenSubKey(string.Join("\\", parts, 0, i)))
                    if (key == null) m_created = string.Join("\\", parts, 0, i);
            using (RegistryKey key = root.CreateSubKey(path))
                if (name != null) key.SetValue(name, value);
        }

        public void Dispose()
        {
            if (m_created != null)
                m_root.DeleteSubKeyTree(m_created);
            else if (m_name != null)
                using (RegistryKey key = m_root.OpenSubKey(m_path, true)) key.DeleteValue(m_name);
        }
    }
}
