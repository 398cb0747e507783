using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ExportModule;
using MailExaminer;
using Redemption;
using TORTEZA.ExchangeWriter;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer;
using TORTEZA.Writer.SysWriterCommon;
using Xunit;

/// <summary>Export to PST and to an Exchange mailbox, read back through the Redemption stand-in.</summary>
public class PstExchangeExportTests
{
    static readonly DateTime Day = new DateTime(2026, 3, 2, 9, 0, 0);
    readonly string m_root = Path.Combine(Path.GetTempPath(), "pstexchtests", Guid.NewGuid().ToString());

    public PstExchangeExportTests()
    {
        Environment.SetEnvironmentVariable("REDEMPTION_MAILBOX_ROOT", Path.Combine(m_root, "mailboxes"));
    }

    static AppointmentItem Appointment(Recurrence recurrence) =>
        new AppointmentItem { Subject = "Review", Start = Day, End = Day.AddHours(1), Organizer = "ann@example.com", IsRecurring = true, RecurrenceObject = recurrence };

    static Mail MailWithAttachments() =>
        new Mail
        {
            Subject = "Plan",
            SenderEmailAddress = "ann@example.com",
            FlagRequest = "Follow up",
            Attachments = new System.Collections.ArrayList
            {
                new Attachment { FileName = "plan.txt", Extension = ".txt", AsArray = new byte[] { 1, 2, 3 } },
                new Attachment { FileName = "earlier", IsEmbeded = true, EmbeddedMessage = new Mail { Subject = "Earlier mail" } },
            },
        };

    static RDOFolder Child(RDOFolder folder, string name) => folder.Folders.Single(f => f.Name == name);

    RDOFolder PstRoot() => new RDOSession().LogonPstStore(Path.Combine(m_root, "pst", "MailExaminer.pst")).IPMRootFolder;

    void ExportToPst(string path, FolderType type, params GenericMessageItem[] items)
    {
        ExportEngine engine = new ExportEngine(Settings.ExportAs.PST, Path.Combine(m_root, "pst"));
        engine.Export(new Folder { m_folderPath = path, m_FolderType = type }, items);
        Assert.Equal(items.Length, engine.Exported);
    }

    /// <summary>The Exchange writer as its factory leaves it after creating a user's mailbox on a named server.</summary>
    ExchangeWriter LoggedOnExchangeWriter()
    {
        ExchangeWriter writer = new ExchangeWriter(Path.Combine(m_root, "temp"));
        Assert.True(writer.LogonExchangeMailbox("jdoe", "localhost", "jdoe@example.com"));
        return writer;
    }

    RDOFolder MailboxRoot()
    {
        RDOSession session = new RDOSession();
        session.LogonExchangeMailbox("jdoe", "localhost");
        return session.GetFolderFromPath(@"\\");
    }

    [Fact]
    public void PstJobWritesEachItemKindIntoItsFolderOfTheStore()
    {
        DistListItem list = new DistListItem { DLName = "Team", Subject = "Team" };
        list.Members.Add(new DistListEntry { Name = "Bob", EmailID = "bob@example.com", Type = "SMTP" });
        AppointmentItem meeting = Appointment(null);
        meeting.IsRecurring = false;
        meeting.Attachments.Add(new Attachment { FileName = "agenda.txt", AsArray = new byte[] { 7 } });
        meeting.Attachments.Add(new Attachment { FileName = "minutes", IsEmbeded = true, EmbeddedMessage = new Mail { Subject = "Minutes" } });
        TaskItem task = new TaskItem
        {
            Subject = "Report", Status = Status.InProgress, IsRecurring = true,
            ObjectRecurrence = new Recurrence { RecurrencePattern = RecType.Weekly, RecurrenceStartDate = Day, WeeklyRecurrence = new Weekly { Interval = 1, WeekDays = "5", NoEndDate = true } },
        };

        ExportToPst(@"Inbox\Projects", FolderType.Inbox, MailWithAttachments(), list);
        ExportToPst("Calendar", FolderType.Calendar, meeting);
        ExportToPst("Contacts", FolderType.Contact, new ContactItem { FullName = "Carl Dunn", HomeAddressPostalCode = "12345", HomeAddressPostOfficeBox = "PO 7" });
        ExportToPst("Tasks", FolderType.Tasks, task);
        ExportToPst("Notes", FolderType.Notes, new NoteItem { Subject = "Call back", Body = "Tuesday" });
        ExportToPst("Journal", FolderType.Journal, new JournalItem { Subject = "Phone call", Type = "Phone call", Duration = 15 });

        RDOFolder root = PstRoot();
        Assert.Equal(new[] { "Calendar", "Contacts", "Inbox", "Journal", "Notes", "Tasks" }, root.Folders.Select(f => f.Name).OrderBy(n => n));
        RDOMail[] inbox = Child(Child(root, "Inbox"), "Projects").Items.ToArray();
        Assert.Equal(new[] { "IPM.Note", "IPM.DistList" }, inbox.Select(i => i.MessageClass));
        Assert.Equal("Follow up", inbox[0].FlagRequest);
        Assert.Equal(new byte[] { 1, 2, 3 }, inbox[0].Attachments[1].Fields["Data"]);
        Assert.Equal("plan.txt", inbox[0].Attachments[1].FileName);
        Assert.Equal("Earlier mail", inbox[0].Attachments[2].EmbeddedMsg.Subject);
        Assert.Equal("bob@example.com", ((RDODistListItem)inbox[1]).Members.Single().Address);
        RDOAppointmentItem appointment = (RDOAppointmentItem)Child(root, "Calendar").Items.Single();
        Assert.Equal(60, appointment.Duration);
        Assert.Equal(new[] { "agenda.txt", "minutes" }, appointment.Attachments.Select(a => a.FileName));
        Assert.Equal("Minutes", appointment.Attachments[2].EmbeddedMsg.Subject);
        Assert.Equal("PO 7", ((RDOContactItem)Child(root, "Contacts").Items.Single()).HomeAddressPostOfficeBox);
        RDOTaskItem savedTask = (RDOTaskItem)Child(root, "Tasks").Items.Single();
        Assert.Equal((int)Status.InProgress, savedTask.Status);
        Assert.Equal(rdoRecurrenceType.rptWeekly, savedTask.GetRecurrencePattern().RecurrenceType);
        Assert.Equal(32, savedTask.GetRecurrencePattern().DayOfWeekMask);
        Assert.Equal("IPM.StickyNote", Child(root, "Notes").Items.Single().MessageClass);
        Assert.Equal(15, ((RDOJournalItem)Child(root, "Journal").Items.Single()).Duration);
    }

    public static IEnumerable<object[]> Recurrences()
    {
        // writer, recurrence, expected type, interval, day-of-week mask, instance, month of year, day of month
        foreach (string writer in new[] { "PST", "Exchange" })
        {
            yield return new object[] { writer, new Recurrence { RecurrencePattern = RecType.Daily, RecurrenceStartDate = Day, DailyRecurrence = new Daily { Interval = 2, Occurrence = 5, EndAfter = true, EveryWeekDay = true } }, rdoRecurrenceType.rptDaily, 2, 62, 0, 0, 0 };
            yield return new object[] { writer, new Recurrence { RecurrencePattern = RecType.Weekly, RecurrenceStartDate = Day, WeeklyRecurrence = new Weekly { Interval = 1, WeekDays = "1;3", NoEndDate = true } }, rdoRecurrenceType.rptWeekly, 1, 10, 0, 0, 0 };
            yield return new object[] { writer, new Recurrence { RecurrencePattern = RecType.Monthly, RecurrenceStartDate = Day, MonthlyRecurrence = new Monthly { RecSubType = RecSubType.ABSOLUTE, Interval = 1, DayOfMonth = "15", NoEndDate = true } }, rdoRecurrenceType.rptMonthly, 1, 0, 0, 0, 15 };
            yield return new object[] { writer, new Recurrence { RecurrencePattern = RecType.Yearly, RecurrenceStartDate = Day, YearlyRecurrence = new Yearly { RecSubType = RecSubType.ABSOLUTE, Interval = 1, MonthOfYearEnum = Months.March, NoEndDate = true } }, rdoRecurrenceType.rptYearly, 1, 0, 0, 3, 0 };
            yield return new object[] { writer, new Recurrence { RecurrencePattern = RecType.Yearly, RecurrenceStartDate = Day, YearlyRecurrence = new Yearly { RecSubType = RecSubType.SubTypeByDay, Interval = 1, WeekEnum = Weeks.LAST, WeekDaysEnum = WeekDays.Friday, NoEndDate = true } }, rdoRecurrenceType.rptYearNth, 1, 32, 5, 0, 0 };
        }
        // the n-th week day of the month: the PST writer reads the week and the day mask, the Exchange writer "week.day"
        yield return new object[] { "PST", new Recurrence { RecurrencePattern = RecType.Monthly, RecurrenceStartDate = Day, MonthlyRecurrence = new Monthly { RecSubType = RecSubType.SubTypeByDay, Interval = 1, Week = 2, WeekDaysInNumber = 4, NoEndDate = true } }, rdoRecurrenceType.rptMonthNth, 1, 4, 2, 0, 0 };
        yield return new object[] { "PST", new Recurrence { RecurrencePattern = RecType.Monthly, RecurrenceStartDate = Day, MonthlyRecurrence = new Monthly { RecSubType = RecSubType.SubTypeByDay, Interval = 1, Week = 2, Week_Day = "1;3", NoEndDate = true } }, rdoRecurrenceType.rptMonthNth, 1, 10, 2, 0, 0 };
        yield return new object[] { "Exchange", new Recurrence { RecurrencePattern = RecType.Monthly, RecurrenceStartDate = Day, MonthlyRecurrence = new Monthly { RecSubType = RecSubType.SubTypeByDay, Interval = 1, Week_Day = "2.2", NoEndDate = true } }, rdoRecurrenceType.rptMonthNth, 1, 4, 2, 0, 0 };
    }

    [Theory]
    [MemberData(nameof(Recurrences))]
    public void EachRecurrenceKindBecomesItsPattern(string writer, Recurrence recurrence, rdoRecurrenceType type, int interval, int mask, int instance, int month, int dayOfMonth)
    {
        RDOAppointmentItem saved;
        if (writer == "PST")
        {
            ExportToPst("Calendar", FolderType.Calendar, Appointment(recurrence));
            saved = (RDOAppointmentItem)Child(PstRoot(), "Calendar").Items.Single();
        }
        else
        {
            ExchangeWriter exchange = LoggedOnExchangeWriter();
            Folder folder = new Folder { m_folderPath = "Calendar", m_FolderType = FolderType.Calendar };
            Assert.True(exchange.AddItem(folder, new CreateParams { objGenericMsgItem = Appointment(recurrence) }));
            exchange.Release();
            saved = (RDOAppointmentItem)Child(MailboxRoot(), "Calendar").Items.Single();
        }
        RDORecurrencePattern pattern = saved.GetRecurrencePattern();
        Assert.Equal(type, pattern.RecurrenceType);
        Assert.Equal(interval, pattern.Interval);
        Assert.Equal(mask, pattern.DayOfWeekMask);
        Assert.Equal(instance, pattern.Instance);
        Assert.Equal(month, pattern.MonthOfYear);
        Assert.Equal(dayOfMonth, pattern.DayOfMonth);
        Assert.Equal(Day, pattern.PatternStartDate);
    }

    [Fact]
    public void ARecurrenceKeptAsMapiStateIsWrittenAsItsNamedProperties()
    {
        const string state = "http://schemas.microsoft.com/mapi/id/{00062002-0000-0000-C000-000000000046}/82160102";
        const string type = "http://schemas.microsoft.com/mapi/id/{00062002-0000-0000-C000-000000000046}/82310003";
        AppointmentItem appointment = Appointment(null);
        appointment.RecurrenceState = "04300430";
        appointment.RecurrenceType = 2;

        ExportToPst("Calendar", FolderType.Calendar, appointment);
        ExchangeWriter exchange = LoggedOnExchangeWriter();
        Assert.True(exchange.AddItem(new Folder { m_folderPath = "Calendar" }, new CreateParams { objGenericMsgItem = appointment }));

        foreach (RDOFolder root in new[] { PstRoot(), MailboxRoot() })
        {
            RDOMail saved = Child(root, "Calendar").Items.Single();
            Assert.Equal("04300430", saved.Fields[state]);
            Assert.Equal(2, saved.Fields[type]);
        }
    }

    [Fact]
    public void AMonthlyRuleOnSeveralWeekDaysBecomesOneExchangeAppointmentPerWeekDay()
    {
        AppointmentItem appointment = Appointment(new Recurrence { RecurrencePattern = RecType.Monthly, RecurrenceStartDate = Day, MonthlyRecurrence = new Monthly { RecSubType = RecSubType.SubTypeByDay, Interval = 1, Week_Day = "1.1;3.5", NoEndDate = true } });

        ExchangeWriter exchange = LoggedOnExchangeWriter();
        Assert.True(exchange.AddItem(new Folder { m_folderPath = "Calendar" }, new CreateParams { objGenericMsgItem = appointment }));

        RDORecurrencePattern[] patterns = Child(MailboxRoot(), "Calendar").Items.Cast<RDOAppointmentItem>().Select(a => a.GetRecurrencePattern()).ToArray();
        Assert.Equal(new[] { (1, 2), (3, 32) }, patterns.Select(p => (p.Instance, p.DayOfWeekMask)).OrderBy(p => p.Item1));
    }

    [Fact]
    public void ADistributionListIsSavedToExchangeUnderACultureOfAnotherCalendar()
    {
        DistListItem list = new DistListItem { DLName = "Team", Subject = "Team" };
        list.Members.Add(new DistListEntry { Name = "Bob", EmailID = "bob@example.com", Type = "SMTP" });
        System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
        System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("ar-SA");
        try
        {
            Assert.True(LoggedOnExchangeWriter().AddItem(new Folder { m_folderPath = "Inbox" }, new CreateParams { objGenericMsgItem = list }));
        }
        finally
        {
            System.Threading.Thread.CurrentThread.CurrentCulture = culture;
        }
        Assert.Equal("bob@example.com", ((RDODistListItem)Child(MailboxRoot(), "Inbox").Items.Single()).Members.Single().Address);
    }

    [Fact]
    public void LogonFallsBackToRpcOverHttpAndFailsWhenThatFailsToo()
    {
        ExchangeWriter remote = new ExchangeWriter(m_root);
        Assert.True(remote.LogonExchangeMailbox("jdoe", "exchange.elsewhere.example", "jdoe@example.com"));
        Assert.True(remote.AddFolder(new Folder { m_folderPath = "Inbox" }));
        Assert.Equal("Inbox", MailboxRoot().Folders.Single().Name);

        Assert.ThrowsAny<Exception>(() => new ExchangeWriter(m_root).LogonExchangeMailbox("jdoe", "exchange.elsewhere.example", ""));
        Assert.False(new ExchangeWriter(m_root).LogonExchangeMailbox("jdoe", "", "jdoe@example.com"));
    }

    [Fact]
    public void ExchangeJobWithoutAnAnsweringDirectoryFailsEachItemAndWritesNothing()
    {
        Settings.GeneralSettings.m_objExchangeUserCredentials = new ExchangeUserCredentials { UserAdmin = new Credentials("admin", "secret"), ExchangeActDirIP = "127.0.0.1:" + MailboxUserCheckTests.FreePort(), ExchangeServerIP = "127.0.0.1" };
        ExportEngine engine = new ExportEngine(Settings.ExportAs.EXCHANGE, "jdoe@example.com");

        engine.Export(new Folder { m_folderPath = "Inbox" }, new GenericMessageItem[] { MailWithAttachments(), new NoteItem { Subject = "n" } });

        Assert.Equal(0, engine.Exported);
        Assert.Equal(2, engine.Failed);
        Assert.False(Directory.Exists(Path.Combine(m_root, "mailboxes")));
        Assert.False(Directory.Exists("jdoe@example.com"));
    }
}
