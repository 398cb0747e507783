using System;
using System.IO;
using System.Linq;
using System.Text;
using Domino;
using ExportModule;
using MailExaminer;
using Microsoft.Win32;
using TORTEZA.SysMessagingItems;
using Xunit;

// The writer keeps its Notes session in a static field: these tests share one Notes install.
[Collection("Notes install")]
public class NsfExportTests : IClassFixture<NsfExportTests.NotesInstall>
{
    /// <summary>Stands in for a Notes install: the registry values it leaves, its notes.ini and its templates.</summary>
    public class NotesInstall : IDisposable
    {
        public NotesInstall()
        {
            string data = Path.Combine(Path.GetTempPath(), "nsftests", "notesdata");
            Directory.CreateDirectory(data);
            File.WriteAllText(Path.Combine(data, "notes.ini"), "[Notes]\nDefaultMailTemplate=mail85.ntf\n");
            File.WriteAllText(Path.Combine(data, "mail85.ntf"), "");
            File.WriteAllText(Path.Combine(data, "notebook9.ntf"), "");
            Registry.ClassesRoot.CreateSubKey(@"Lotus.NotesSession\CurVer").SetValue("", "Lotus.NotesSession.8");
            Registry.LocalMachine.CreateSubKey(@"Software\Lotus\Notes").SetValue("DataPath", data);
        }

        public void Dispose()
        {
            Registry.ClassesRoot.DeleteSubKeyTree("Lotus.NotesSession", false);
            Registry.LocalMachine.DeleteSubKeyTree(@"Software\Lotus", false);
        }
    }

    static string NewFolder()
    {
        string dir = Path.Combine(Path.GetTempPath(), "nsftests", Guid.NewGuid().ToString("N"), "Export");
        Directory.CreateDirectory(dir);
        return dir;
    }

    static Folder Folder(string path) => new Folder { m_folderPath = path, m_strFolderName = path, m_objFolderID = new FolderID() };

    static ExportEngine Export(string dest, string folder, params GenericMessageItem[] items)
    {
        ExportEngine engine = new ExportEngine(Settings.ExportAs.NSF, dest);
        engine.Export(Folder(folder), items);
        return engine;
    }

    static NotesDatabaseClass Open(string path)
    {
        NotesSessionClass session = new NotesSessionClass();
        session.Initialize();
        return (NotesDatabaseClass)session.GetDatabase("", path, false);
    }

    static NotesDocumentClass Doc(NotesDatabaseClass db, string subject) => db.Documents.Single(d => Values(d, "Subject").Contains(subject));

    static object[] Values(NotesDocumentClass doc, string name) => doc.Items.Where(i => i.Name == name).SelectMany(i => i.Values).ToArray();

    static T Item<T>(NotesDocumentClass doc, string name) where T : NotesItemClass => doc.Items.OfType<T>().Single(i => i.Name == name);

    static Attachment Attached(string name, string text) => new Attachment { FileName = name, AsArray = Encoding.UTF8.GetBytes(text) };

    [Fact]
    public void ExportWritesMailsAndContactsAsDocumentsOfTheDatabaseInTheirFolder()
    {
        Mail mail = new Mail { Subject = "Budget", SenderEmailAddress = "ann@example.com", To = "bob@example.com;carl@example.com", Body = "Hello Bob", SentOn = new DateTime(2024, 5, 1, 9, 0, 0), m_objMailID = new MailID("r", "m", "f", "1") };
        mail.Attachments.Add(Attached("plan.txt", "the plan"));
        ContactItem contact = new ContactItem { FirstName = "Carl", LastName = "Dunn", Email1Address = "carl@example.com", CompanyName = "Acme", Contact_ID = new GenericItemID("r", "m", "f", "2") };
        string dest = NewFolder();

        ExportEngine engine = Export(dest, @"Inbox\Projects", mail, contact);

        Assert.Equal(2, engine.Exported);
        NotesDatabaseClass db = Open(Path.Combine(dest, "Export.nsf"));
        Assert.Equal("Converted NSF", db.Title);
        NotesDocumentClass memo = Doc(db, "Budget");
        Assert.Equal(new object[] { "Memo" }, Values(memo, "Form"));
        Assert.Equal(new object[] { "bob@example.com", "carl@example.com" }, Values(memo, "SendTo"));
        Assert.Equal(new object[] { "ann@example.com" }, Values(memo, "From"));
        Assert.Equal(new object[] { new DateTime(2024, 5, 1, 9, 0, 0) }, Values(memo, "PostedDate"));
        Assert.Equal("Hello Bob", Item<NotesRichTextItemClass>(memo, "Body").Text.ToString());
        var attached = Item<NotesRichTextItemClass>(memo, "Attachment").Files.Single();
        Assert.Equal("plan.txt", attached.Key);
        Assert.Equal("the plan", Encoding.UTF8.GetString(attached.Value));
        Assert.Equal(new[] { @"Inbox\Projects" }, memo.Folders);
        NotesDocumentClass person = db.Documents.Single(d => Values(d, "Form").Contains("Person"));
        Assert.Equal(new object[] { "Dunn" }, Values(person, "LastName"));
        Assert.Equal(new object[] { "carl@example.com" }, Values(person, "dspEmail1"));
        Assert.Equal(new[] { @"Inbox\Projects" }, person.Folders);
    }

    [Fact]
    public void TheFolderDecidesTheDatesOfAMailAndEachExportStartsItsOwnDatabase()
    {
        DateTime sent = new DateTime(2024, 1, 2), created = new DateTime(2024, 1, 1), received = new DateTime(2024, 1, 3);
        Func<string, Mail> mail = s => new Mail { Subject = s, SentOn = sent, CreationTime = created, ReceivedDateTime = received, UnRead = true, m_objMailID = new MailID("r", "m", "f", s) };
        string dest = NewFolder();

        Export(dest, "Sent", mail("sent"));
        Export(dest, "Drafts", mail("draft"));

        NotesDocumentClass sentDoc = Doc(Open(Path.Combine(dest, "Export.nsf")), "sent");
        Assert.Equal(new object[] { sent }, Values(sentDoc, "PostedDate"));
        Assert.Empty(Values(sentDoc, "DeliveredDate"));
        Assert.False(sentDoc.Read);
        NotesDocumentClass draft = Doc(Open(Path.Combine(dest, "Export(1).nsf")), "draft");
        Assert.Equal(new object[] { created }, Values(draft, "DocCreatedDate"));
        Assert.Empty(Values(draft, "PostedDate"));
        Assert.Equal(new[] { "Drafts" }, draft.Folders);
    }

    [Fact]
    public void AnAttachmentThatCannotBeSavedIsLeftOutAndTheOthersAreEmbedded()
    {
        Mail mail = new Mail { Subject = "Files", Body = "see files", m_objMailID = new MailID("r", "m", "f", "1") };
        mail.Attachments.Add(Attached("", "no name"));
        mail.Attachments.Add(Attached("../notes.txt", "notes"));
        mail.Attachments.Add(Attached("b.txt", "bee"));
        string dest = NewFolder();

        ExportEngine engine = Export(dest, "Inbox", mail);

        Assert.Equal(1, engine.Exported);
        var files = Item<NotesRichTextItemClass>(Doc(Open(Path.Combine(dest, "Export.nsf")), "Files"), "Attachment").Files;
        Assert.Equal(new[] { "notes.txt", "b.txt" }, files.Select(f => f.Key));
        Assert.Equal("bee", Encoding.UTF8.GetString(files[1].Value));
        Assert.DoesNotContain(Directory.GetFiles(dest, "*", SearchOption.AllDirectories), f => !f.EndsWith(".nsf"));
    }

    [Fact]
    public void TheRecurrenceOfAnAppointmentBecomesItsRepeatItems()
    {
        Func<string, Recurrence, AppointmentItem> appointment = (s, r) => new AppointmentItem { Subject = s, Start = new DateTime(2024, 5, 2, 9, 0, 0), End = new DateTime(2024, 5, 2, 10, 0, 0), IsRecurring = true, RecurrenceObject = r, Appointment_ID = new GenericItemID("r", "m", "f", s) };
        DateTime from = new DateTime(2024, 5, 2), until = new DateTime(2024, 12, 2);
        string dest = NewFolder();

        ExportEngine engine = Export(dest, "Calendar",
            appointment("monthly", new Recurrence { RecurrencePattern = RecType.RecursMonthly, RecurrenceStartDate = from, RecurrenceEndDate = until, MonthlyRecurrence = new Monthly { RecSubType = RecSubType.RecursMthByDate, DayOfMonth = "2", Interval = 1, EndBy = true } }),
            appointment("weekly", new Recurrence { RecurrencePattern = RecType.RecursWeekly, RecurrenceStartDate = from, WeeklyRecurrence = new Weekly { WeekDays = "1;4", Interval = 2, NoEndDate = true } }),
            appointment("daily", new Recurrence { RecurrencePattern = RecType.RecursDaily, RecurrenceStartDate = from, DailyRecurrence = new Daily { Interval = 3, Occurrence = 5, EndAfter = true }, MoveRecurrence = MoveRecurrence.Following }),
            appointment("once", null));

        Assert.Equal(4, engine.Exported);
        NotesDatabaseClass db = Open(Path.Combine(dest, "Export.nsf"));
        NotesDocumentClass monthly = Doc(db, "monthly"), weekly = Doc(db, "weekly"), daily = Doc(db, "daily");
        Assert.Equal(new object[] { "Appointment" }, Values(monthly, "Form"));
        Assert.Equal(new object[] { "MD" }, Values(monthly, "RepeatUnit"));
        Assert.Equal(new object[] { "2" }, Values(monthly, "RepeatAdjust"));
        Assert.Equal(new object[] { "F" }, Values(monthly, "RepeatHow"));
        Assert.Equal(new object[] { until }, Values(monthly, "RepeatUntil"));
        Assert.Equal(new object[] { "W" }, Values(weekly, "RepeatUnit"));
        Assert.Equal(new object[] { 2.0 }, Values(weekly, "RepeatInterval"));
        Assert.Equal(new object[] { "1;4" }, Values(weekly, "RepeatAdjust"));
        Assert.Equal(new object[] { "U" }, Values(weekly, "RepeatHow"));
        Assert.Equal(new object[] { "D" }, Values(daily, "RepeatUnit"));
        Assert.Equal(new object[] { "3" }, Values(daily, "RepeatInterval"));
        Assert.Equal(new object[] { 5.0 }, Values(daily, "RepeatFor"));
        Assert.Equal(new object[] { "F" }, Values(daily, "RepeatWeekends"));
        Assert.Equal(new object[] { from }, Values(daily, "RepeatStartDate"));
        Assert.Empty(Values(Doc(db, "once"), "Repeats"));
    }
}
