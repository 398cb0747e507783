using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using ExportModule;
using ExportModule.UserControls;
using MailExaminer;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer;
using Xunit;
using CreateParams = TORTEZA.Writer.CreateParams;

// The export settings are static (Settings.GeneralSettings): a test that sets them must not run beside an export that reads them.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The export dialogs: ExportOptionView runs the engine, ExportSettings saves the settings XML, the export reads them back.</summary>
public class ExportSettingsTests : IDisposable
{
    static readonly string XmlPath = Path.Combine(Path.GetDirectoryName(typeof(ExportSettings).Assembly.Location), "XML", "BasicExportSettings2.xml");
    readonly byte[] m_bytShippedXml = File.ReadAllBytes(XmlPath);

    public void Dispose()
    {
        File.WriteAllBytes(XmlPath, m_bytShippedXml);
        Settings.GeneralSettings.m_bApplyDateFilter = Settings.GeneralSettings.m_bApplyCategories = Settings.GeneralSettings.m_bAsSaveOnDisk = false;
        Settings.GeneralSettings.m_strNamingConvention = "";
        Settings.GeneralSettings.FromDateRange.Clear();
        Settings.GeneralSettings.ToDateRange.Clear();
    }

    static string NewFolder()
    {
        string dir = Path.Combine(Path.GetTempPath(), "exporttests", Guid.NewGuid().ToString());
        Directory.CreateDirectory(dir);
        return dir;
    }

    static Mail NewMail(string subject, DateTime sent)
    {
        return new Mail { Subject = subject, SenderName = "Ann Lee", SenderEmailAddress = "ann@example.com", To = "bob@example.com", Body = "About " + subject, SentOn = sent, m_objMailID = new MailID("r", "m", "Inbox", subject) };
    }

    static T Find<T>(Control root) where T : Control
    {
        return root.Controls.Cast<Control>().Select(c => c as T ?? Find<T>(c)).FirstOrDefault(c => c != null);
    }

    /// <summary>Exports the items through the export form to CSV and returns the alerts it showed.</summary>
    static List<string> ExportThroughTheForm(IList<GenericMessageItem> items, string dest)
    {
        using (ExportOptionView view = new ExportOptionView(new Folder { m_folderPath = "Inbox", m_strFolderName = "Inbox" }, items))
        {
            view.Show();
            view.sysCmbExportAs.SelectedItem = Settings.ExportAs.CSV;
            view.sysTxtDestination.Text = dest;
            return Dialogs.CloseEach(() => view.sysBtnExport.PerformClick());
        }
    }

    /// <summary>Opens the settings of a format, lets the test set them, presses Save and returns the alerts.</summary>
    static List<string> SaveSettings(string format, Action<ExportSettings> set)
    {
        using (ExportSettings settings = new ExportSettings(false, format))
        {
            settings.Show();
            set(settings);
            return Dialogs.CloseEach(() => ((Button)settings.Controls.Find("sysBtnSave", true)[0]).PerformClick());
        }
    }

    static string Value(string xpath)
    {
        XmlDocument doc = new XmlDocument();
        doc.Load(XmlPath);
        return doc.SelectSingleNode(xpath).Value;
    }

    [Fact]
    public void TheTickedMailsExportedToCsvGiveOneRowEachAndTheCounts()
    {
        string dest = NewFolder();

        var alerts = ExportThroughTheForm(new GenericMessageItem[] { NewMail("One", new DateTime(2024, 1, 5)), NewMail("Two", new DateTime(2024, 2, 5)), NewMail("Three", new DateTime(2024, 3, 5)) }, dest);

        Assert.Contains("3 item(s) exported, 0 failed.", Assert.Single(alerts));
        string[] rows = File.ReadAllLines(Path.Combine(dest, "Mails.csv"));
        Assert.Equal(new[] { "One", "Two", "Three" }, rows.Skip(1).Select(r => r.Split(',')[0]));
    }

    [Fact]
    public void SavedCsvSettingsGoIntoTheXmlAndDecideWhichItemsAreExported()
    {
        var saved = SaveSettings("CSV", settings =>
        {
            DateFilterControl dates = Find<DateFilterControl>(settings);
            dates.sysCheckBoxDateFilter.Checked = true;
            dates.dateTimePickerFromDate.Value = new DateTime(2024, 2, 1);
            dates.dateTimePickerToDate.Value = new DateTime(2024, 2, 29);
            CategoryControl kinds = Find<CategoryControl>(settings);
            kinds.sysChkFilterCategories.Checked = true;
            kinds.sysChkBxContacts.Checked = false;
        });
        string dest = NewFolder();
        var exported = ExportThroughTheForm(new GenericMessageItem[] { NewMail("January", new DateTime(2024, 1, 31)), NewMail("February", new DateTime(2024, 2, 29, 23, 0, 0)),
            new ContactItem { FullName = "Carl Dunn", CreationTime = new DateTime(2024, 2, 10), Contact_ID = new GenericItemID("r", "m", "Contacts", "c") } }, dest);

        Assert.Contains("Settings saved successfully.", Assert.Single(saved));
        Assert.Equal("True", Value("//CSVSettings/DateFilterControl/@value"));
        Assert.Equal("1-2-2024", Value("//CSVSettings/DateFilterControl/FromDate/@value"));
        Assert.Equal("29-2-2024", Value("//CSVSettings/DateFilterControl/ToDate/@value"));
        Assert.Equal("True", Value("//CSVSettings/CategoriesFilterControl/@value"));
        Assert.Equal("false", Value("//CSVSettings/CategoriesFilterControl/Category[@name='Contacts']/@value"));
        Assert.Equal("true", Value("//CSVSettings/CategoriesFilterControl/Category[@name='Mails']/@value"));
        Assert.Contains("1 item(s) exported, 0 failed.", Assert.Single(exported));
        Assert.Equal(2, File.ReadAllLines(Path.Combine(dest, "Mails.csv")).Length);
        Assert.StartsWith("February,", File.ReadAllLines(Path.Combine(dest, "Mails.csv"))[1]);
        Assert.False(File.Exists(Path.Combine(dest, "Contacts.csv")));
    }

    [Theory]
    [InlineData("from after to")]
    [InlineData("no kind ticked")]
    public void InvalidSettingsAreRefusedAndNothingIsSaved(string fault)
    {
        var alerts = SaveSettings("PDF", settings =>
        {
            DateFilterControl dates = Find<DateFilterControl>(settings);
            CategoryControl kinds = Find<CategoryControl>(settings);
            dates.sysCheckBoxDateFilter.Checked = kinds.sysChkFilterCategories.Checked = true;
            if (fault == "from after to")
            {
                dates.dateTimePickerFromDate.Value = new DateTime(2024, 3, 1);
                dates.dateTimePickerToDate.Value = new DateTime(2024, 2, 1);
            }
            else
                foreach (CheckBox kind in new[] { kinds.sysChkBxMail, kinds.sysChkBxContacts, kinds.sysChkBxCalenders, kinds.sysChkBxTask, kinds.sysChkBxNotes, kinds.sysChkBxJournals })
                    kind.Checked = false;
        });

        Assert.Contains("Some settings are invalid, please check the settings and try again.", Assert.Single(alerts));
        Assert.Equal(m_bytShippedXml, File.ReadAllBytes(XmlPath));
    }

    [Fact]
    public void ADateRangeIsAddedOnlyWhenItEndsOnOrAfterItsStart()
    {
        XmlDocument doc = new XmlDocument();
        doc.Load(XmlPath);
        DateRangeControl ranges = new DateRangeControl(doc.SelectSingleNode("//ICSSettings/DateRangeControl"));
        using (DateRange dialog = new DateRange())
        {
            dialog.Show();
            dialog.dateTimePickerStart.Value = new DateTime(2024, 5, 2);
            dialog.dateTimePickerEnd.Value = new DateTime(2024, 5, 1);
            var refused = Dialogs.CloseEach(() => dialog.sysBtnAdd.PerformClick());
            dialog.dateTimePickerEnd.Value = new DateTime(2024, 5, 31);
            dialog.sysBtnAdd.PerformClick();
            dialog.dateTimePickerEnd.Value = new DateTime(2024, 6, 30);
            dialog.sysBtnAdd.PerformClick();

            Assert.Contains("The start date is after the end date.", Assert.Single(refused));
        }
        Assert.Equal(2, ranges.DataGrid_DateRange.Rows.Count);
        // a range that shares its start with another keeps its own end
        Assert.Equal(new[] { new DateTime(2024, 5, 2), new DateTime(2024, 5, 2) }, Settings.GeneralSettings.FromDateRange);
        Assert.Equal(new[] { new DateTime(2024, 5, 31), new DateTime(2024, 6, 30) }, Settings.GeneralSettings.ToDateRange);
    }

    [Theory]
    [InlineData("MB", "500", 500L * 1024 * 1024 - 100 * 1024)]
    [InlineData("GB", "2", 2L * 1024 * 1024 * 1024 - 100 * 1024 * 1024)]
    [InlineData("GB", "45", 45L * 1024 * 1024 * 1024 - 100 * 1024 * 1024)]
    [InlineData("GB", "46", -1L)]
    [InlineData("GB", "0", -1L)]
    public void TheSavedPstSettingsAreReadBackForTheExport(string unit, string size, long splitBytes)
    {
        XmlDocument doc = new XmlDocument();
        doc.Load(XmlPath);
        doc.SelectSingleNode("//PSTSettings/SplitPSTControl/@value").Value = "true";
        doc.SelectSingleNode("//PSTSettings/SplitPSTControl/SplitType/@value").Value = unit;
        doc.SelectSingleNode("//PSTSettings/SplitPSTControl/SplitNumericValue/@value").Value = size;
        doc.SelectSingleNode("//PSTSettings/CategoriesFilterControl/@value").Value = "true";
        doc.SelectSingleNode("//PSTSettings/CategoriesFilterControl/Category[@name='Notes']/@value").Value = "false";
        doc.SelectSingleNode("//PSTSettings/DateFilterControl/@value").Value = "true";
        doc.SelectSingleNode("//PSTSettings/DateFilterControl/FromDate/@value").Value = "7-3-2023";
        doc.Save(XmlPath);
        Settings.GeneralSettings.m_lngPSTSplitLimit = -1;

        using (ExportSettings settings = new ExportSettings(true, ""))
            settings.GetAllExportSettings(Settings.ExportAs.PST);

        Assert.Equal(splitBytes, Settings.GeneralSettings.m_lngPSTSplitLimit);
        Assert.True(Settings.GeneralSettings.m_bApplySplitLimit);
        Assert.True(Settings.GeneralSettings.m_bApplyCategories);
        Assert.True(Settings.GeneralSettings.ExportMails && Settings.GeneralSettings.ExportJournals);
        Assert.False(Settings.GeneralSettings.ExportNotes);
        Assert.Equal(new DateTime(2023, 3, 7), Settings.GeneralSettings.m_FromDate);
    }

    [Fact]
    public void TheNamingConventionNamesTheFilesAndTheAttachmentChoiceReachesTheWriter()
    {
        List<CreateParams> received = new List<CreateParams>();
        ExportEngine.Writers[Settings.ExportAs.HTML] = p => new RecordingWriter(received);
        Settings.GeneralSettings.m_strNamingConvention = "From_Subject_Date";
        Settings.GeneralSettings.m_bAsSaveOnDisk = true;
        try
        {
            new ExportEngine(Settings.ExportAs.HTML, NewFolder()).Export(new Folder { m_folderPath = "Inbox" }, new GenericMessageItem[] { NewMail("Plan", new DateTime(2024, 3, 10, 9, 30, 0)), new NoteItem() });
        }
        finally
        {
            ExportEngine.Writers.Remove(Settings.ExportAs.HTML);
        }

        Assert.Equal(new[] { "Ann Lee_Plan_2024-03-10 0930", "NoteItem_2" }, received.Select(p => p.DestinationFileNameWithoutExtension));
        Assert.All(received, p => Assert.True(p.pdfPageDetails.SaveAttachNativeFormat));
    }

    /// <summary>A writer that keeps what it is handed.</summary>
    class RecordingWriter : IWriter
    {
        readonly List<CreateParams> m_lstReceived;
        public RecordingWriter(List<CreateParams> received) { m_lstReceived = received; }
        public event ExportSuccess OnExportSuccess;
        public event ExportFailure OnExportFailure;
        public event ExportDriveFull OnExportDriveFull;
        public event ExportFileNameChanged onExportFileNameChanged;
        public bool DiskFullContinue { get; set; }
        public bool AddFolder(Folder folder) { return true; }
        public bool AddFolderItems(Folder folder, GenericMessageItem[] items) { return false; }
        public bool AddFolderItems(Folder folder, CreateParams[] items) { return false; }
        public bool AddItem(Folder folder, CreateParams item) { m_lstReceived.Add(item); OnExportSuccess?.Invoke(new ItemInfo()); return true; }
        public Guid GetWriterID() { return Guid.Empty; }
        public void Release() { }
        public void RaiseOnExportSuccess(ItemInfo info) { }
        public void RaiseOnExportFailure(ItemInfo info) { }
        public void RaiseOnExportDriveFull() { }
        public void RaiseOnFileNameChanged(ExportFileInfo info) { }
    }
}
