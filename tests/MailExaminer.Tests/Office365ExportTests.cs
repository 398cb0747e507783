using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml.Linq;
using ExportModule;
using MailExaminer;
using Office365EWSWriter;
using TORTEZA.ADExchangeManager;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer.SysWriterCommon;
using Credentials = TORTEZA.Writer.SysWriterCommon.Credentials;
using ExchangeService = Microsoft.Exchange.WebServices.Data.ExchangeService;
using ExchangeVersion = Microsoft.Exchange.WebServices.Data.ExchangeVersion;
using FolderId = Microsoft.Exchange.WebServices.Data.FolderId;
using Item = Microsoft.Exchange.WebServices.Data.Item;
using Folder = TORTEZA.SysMessagingItems.Folder;
using Xunit;

// Export to Office 365 into the EWS stand-in's mailboxes on disk, and the check of its users.
// The writer's internet check looks up the app setting InternetCheckHost: localhost in the tests' App.config.
[Collection("Office365")]
public class Office365ExportTests
{
    const string Admin = "admin@contoso.com", Jane = "jane@contoso.com", Bob = "bob@contoso.com";
    readonly string root = Path.Combine(Path.GetTempPath(), "o365tests", Guid.NewGuid().ToString());

    public Office365ExportTests()
    {
        Directory.CreateDirectory(root);
        File.WriteAllText(Path.Combine(root, "users.xml"), "<users><user address='" + Admin + "' password='pw' impersonation='true' />"
            + "<user address='" + Jane + "' password='jj' /><user address='" + Bob + "' password='bb' /></users>");
        Environment.SetEnvironmentVariable("OFFICE365_MAILBOX_ROOT", root);
    }

    static object Call(object target, string method, params object[] args)
    {
        return target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, args.Select(a => a.GetType()).ToArray(), null).Invoke(target, args);
    }

    static XElement[] Items(string dir)
    {
        return Directory.GetFiles(dir, "*.xml").Where(f => Path.GetFileName(f) != "folder.xml").Select(XElement.Load).ToArray();
    }

    static Folder Inbox()
    {
        return new Folder { m_folderPath = "\\Export\\Inbox", m_strMailboxName = "Export", m_strFolderName = "Inbox" };
    }

    static ExportEngine Export(Folder folder, string mailbox, string adminPassword, bool impersonate, params GenericMessageItem[] items)
    {
        Settings.GeneralSettings.m_objO365UserCredentials = new ExchangeUserCredentials { UserAdmin = new Credentials(Admin, adminPassword) };
        Settings.GeneralSettings.m_UseImpersonationO365 = impersonate;
        ExportEngine engine = new ExportEngine(Settings.ExportAs.Office365, mailbox);
        engine.Export(folder, items);
        return engine;
    }

    static Recurrence Weekly()
    {
        return new Recurrence { RecurrencePattern = RecType.WEEKLY, RecurrenceStartDate = new DateTime(2024, 3, 4), RecurrenceEndDate = new DateTime(2024, 6, 24), WeeklyRecurrence = new Weekly { Interval = 1, WeekDays = "1;3", EndBy = true } };
    }

    [Fact]
    public void TheEngineExportsEachKindIntoTheImpersonatedUsersMailbox()
    {
        string eml = Path.Combine(root, "source", "Export", "Inbox", "plan.eml");
        Directory.CreateDirectory(Path.GetDirectoryName(eml));
        File.WriteAllText(eml, "From: Ann <ann@example.com>\r\nTo: bob@example.com\r\nSubject: Plan\r\nMIME-Version: 1.0\r\nContent-Type: multipart/mixed; boundary=b\r\n\r\n"
            + "--b\r\nContent-Type: text/plain\r\n\r\nHi\r\n--b\r\nContent-Type: text/plain; name=plan.txt\r\nContent-Disposition: attachment; filename=plan.txt\r\n\r\nthe plan\r\n--b--\r\n");
        LoadedFolder loaded = MailFolderLoader.Load(Path.Combine(root, "source", "Export")).SubFolders.Single();
        ContactItem contact = new ContactItem { FirstName = "Carl", LastName = "Dunn", MobileTelephoneNumber = "555" };
        AppointmentItem standup = new AppointmentItem { Subject = "Standup", Start = new DateTime(2024, 3, 4, 9, 0, 0), End = new DateTime(2024, 3, 4, 9, 15, 0), IsRecurring = true, RecurrenceObject = Weekly() };
        TaskItem task = new TaskItem { Subject = "Report", DueDate = new DateTime(2024, 3, 8), Status = Status.InProgress };

        ExportEngine engine = Export(loaded.Folder, Jane, "pw", true, loaded.Mails.Single(), contact, standup, task, new NoteItem { Subject = "n" }, new JournalItem { Subject = "j" });

        string inbox = Path.Combine(root, Jane, "Export", "Inbox");
        Assert.True(File.Exists(Path.Combine(inbox, "folder.xml")));
        Assert.False(Directory.Exists(Path.Combine(root, Admin, "Export")));
        Assert.Equal(new[] { 4, 2 }, new[] { engine.Exported, engine.Failed }); // notes and journals fail, as the writer has them
        XElement[] items = Items(inbox);
        XElement message = items.Single(x => x.Name == "EmailMessage");
        Assert.Equal(new[] { "Plan", "bob@example.com" }, new[] { (string)message.Element("Subject"), (string)message.Element("ToRecipients").Element("EmailAddress").Attribute("Address") });
        Assert.Equal(File.ReadAllBytes(eml), File.ReadAllBytes(Path.Combine(inbox, (string)message.Element("MimeContent"))));
        Assert.Equal("Dunn", (string)items.Single(x => x.Name == "Contact").Element("Surname"));
        Assert.Equal("WeeklyPattern", (string)items.Single(x => x.Name == "Appointment").Element("Recurrence").Attribute("Pattern"));
        Assert.Equal("InProgress", (string)items.Single(x => x.Name == "Task").Element("Status"));
    }

    [Fact]
    public void WhereTheCheckedNameDoesNotResolveEveryItemIsRefused()
    {
        string host = Office365Engine.m_strInternetCheckHost;
        Office365Engine.m_strInternetCheckHost = "no-such-host.invalid";
        try
        {
            ExportEngine engine = Export(Inbox(), Jane, "pw", true, new Mail { Subject = "m" }, new TaskItem { Subject = "t" });
            Assert.Equal(new[] { 0, 2 }, new[] { engine.Exported, engine.Failed });
            Assert.Empty(Items(Path.Combine(root, Jane, "Export", "Inbox")));
        }
        finally
        {
            Office365Engine.m_strInternetCheckHost = host;
        }
    }

    [Fact]
    public void AWrongPasswordAnUnknownMailboxOrNoRightToImpersonateIsRefused()
    {
        Assert.Equal(2, Export(Inbox(), Jane, "bad", true, new TaskItem(), new TaskItem()).Failed);
        Assert.Equal(1, Export(Inbox(), "nobody@contoso.com", "pw", true, new TaskItem()).Failed);
        Assert.Equal(1, Export(Inbox(), Jane, "bad", false, new TaskItem()).Failed);
        Assert.Equal(new[] { "users.xml" }, Directory.GetFileSystemEntries(root).Select(Path.GetFileName));

        Office365EWSFactory factory = new Office365EWSFactory();
        Func<string, string, bool, object> login = (user, password, impersonate) => factory.CreateInstance(new CreateMailboxWriterParams
        {
            tempPath = root,
            userInfo = new ExchangeUserCredentials { UserAdmin = new Credentials(user, password), SamAccountName = Jane },
            ISOffice365UserImpersonation = impersonate,
        });
        Assert.Null(login(Bob, "bb", true));
        Assert.NotNull(login(Bob, "bb", false));
    }

    [Fact]
    public void TheUserCheckIsValidOnlyForAMailboxTheAdministratorCanReach()
    {
        ADOperations operations = new ADOperations();
        Assert.True(operations.ValidateOffice365EmailID(Jane, Admin, "pw", true));
        Assert.False(operations.ValidateOffice365EmailID("nobody@contoso.com", Admin, "pw", true));
        Assert.False(operations.ValidateOffice365EmailID(Jane, Admin, "bad", true));
        Assert.False(operations.ValidateOffice365EmailID(Jane, Bob, "bb", true));
        Assert.True(operations.ValidateOffice365EmailID(Jane, Bob, "bb", false));
        Environment.SetEnvironmentVariable("OFFICE365_MAILBOX_ROOT", Path.Combine(root, "none"));
        Assert.False(operations.ValidateOffice365EmailID(Jane, Admin, "pw", true));
    }

    // The engine's conversion of each kind, saved through the stand-in into the administrator's mailbox and read back.
    readonly Office365Engine engine = new Office365Engine();
    ExchangeService service;
    FolderId converted;
    string Converted => Path.Combine(root, Admin, "Converted");

    XElement Save(string convert, GenericMessageItem item)
    {
        if (service == null)
        {
            service = (ExchangeService)Call(engine, "Authenticate", Admin, "pw", ExchangeVersion.Exchange2013);
            converted = ((Microsoft.Exchange.WebServices.Data.Folder)Call(engine, "AddFolder", "Converted", "NOTE", service)).Id;
        }
        string[] before = Directory.GetFiles(Converted, "*.xml");
        ((Item)Call(engine, convert, item, service)).Save(converted);
        return XElement.Load(Directory.GetFiles(Converted, "*.xml").Except(before).Single());
    }

    [Fact]
    public void EachKindConvertsWithTheFieldsItCarries()
    {
        Mail mail = new Mail { Subject = "Budget", To = "a@x.com", CC = "b@x.com;c@x.com", RTFBody = @"{\rtf1\ansi Agenda \b first\b0}", Sensitivity = 3, UnRead = true, FlagStatus = 2, SentOn = new DateTime(2024, 3, 1, 10, 0, 0, DateTimeKind.Utc) };
        XElement message = Save("ConvertGenericEmailToEWSEmail", mail);
        Assert.Equal(2, message.Element("CcRecipients").Elements().Count());
        Assert.Equal("HTML", (string)message.Element("Body").Attribute("BodyType"));
        Assert.Contains("Agenda", (string)message.Element("Body"));
        Assert.Equal(new[] { "Confidential", "false", "Flagged" }, new[] { (string)message.Element("Sensitivity"), (string)message.Element("IsRead"), (string)message.Element("Flag").Attribute("FlagStatus") });
        Assert.Contains(message.Element("ExtendedProperties").Elements(), p => (string)p.Attribute("Tag") == "0x0039" && p.Value == "2024-03-01T10:00:00Z");

        string eml = Path.Combine(root, "m.eml");
        File.WriteAllText(eml, "Subject: from file\r\nTo: old@x.com\r\n\r\nbody");
        XElement fromEml = Save("ConvertGenericEmailToEWSEmail", new Mail { m_strEMLFilePath = eml, To = "new@x.com", Subject = "Kept" });
        Assert.Equal("new@x.com", (string)fromEml.Element("ToRecipients").Element("EmailAddress").Attribute("Address"));
        Assert.Equal(File.ReadAllBytes(eml), File.ReadAllBytes(Path.Combine(Converted, (string)fromEml.Element("MimeContent"))));
        using (File.Open(eml, FileMode.Open, FileAccess.Read, FileShare.None)) // an EML that cannot be read gives no message to save
            Assert.Null(Call(engine, "ConvertGenericEmailToEWSEmail", new Mail { m_strEMLFilePath = eml, Subject = "Kept" }, service));
        string html = "<html><head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" /></head><body><p>Hi</p></body></html>";
        XElement selfClosed = Save("ConvertGenericEmailToEWSEmail", new Mail { Subject = "Meta", HTMLBody = html, ByteArrHtmlBody = System.Text.Encoding.UTF8.GetBytes(html), FlagStatus = 2 });
        Assert.Contains("<p>Hi</p>", (string)selfClosed.Element("Body"));
        Assert.Equal("Flagged", (string)selfClosed.Element("Flag").Attribute("FlagStatus"));

        XElement contact = Save("ConvertContactToEWSContact", new ContactItem { FirstName = "Ann", Suffix = "Jr.", Email1Address = "ann@x.com", Email1DisplayName = "Ann L", BusinessAddressCity = "Oslo", HomeFaxNumber = "9", Companies = "A;B" });
        Assert.Equal("Ann", (string)contact.Element("GivenName"));
        Assert.Equal("Oslo", (string)contact.Element("PhysicalAddresses").Elements().Single(e => (string)e.Attribute("Key") == "Business").Attribute("City"));
        Assert.Equal("HomeFax", (string)contact.Element("PhoneNumbers").Element("Entry").Attribute("Key"));
        Assert.Equal("Ann L", (string)contact.Element("EmailAddresses").Element("Entry").Attribute("Name"));
        Assert.Equal(new[] { "A", "B" }, contact.Element("Companies").Elements().Select(e => e.Value));
        Assert.Equal("Jr.", contact.Element("ExtendedProperties").Elements().Single(p => (string)p.Attribute("Tag") == "0x3A05").Value);

        XElement group = Save("ConvertDistListToEWSContactGroup", new DistListItem { DLName = "Team", Members = new List<DistListEntry> { new DistListEntry { Name = "Ann", EmailID = "ann@x.com" }, new DistListEntry { Name = "No address" } } });
        Assert.Equal("Team", (string)group.Element("DisplayName"));
        Assert.Single(group.Element("Members").Elements());

        XElement task = Save("ConvertTaskToEWSTask", new TaskItem { Subject = "Call", Status = Status.WaitingOnSomeoneElse, PercentComplete = 50, Companies = "X;Y", DateCompleted = new DateTime(2024, 1, 2), Categories = "Red, Blue" });
        Assert.Equal(new[] { "Red", "Blue" }, task.Element("Categories").Elements().Select(e => e.Value));
        Assert.Equal(new[] { "WaitingOnOthers", "50", "2024-01-02T00:00:00" }, new[] { (string)task.Element("Status"), (string)task.Element("PercentComplete"), (string)task.Element("CompleteDate") });

        XElement allDay = Save("ConvertCalendarTOEWSCalendar", new AppointmentItem { Subject = "Holiday", AllDayEvent = true, Start = new DateTime(2024, 5, 1, 8, 30, 0), End = new DateTime(2024, 5, 2, 8, 30, 0), BusyStatus = 3, CC = "x@y.com", Categories = "Red, Blue" });
        Assert.Equal(new[] { "Red", "Blue" }, allDay.Element("Categories").Elements().Select(e => e.Value));
        Assert.Equal(new[] { "2024-05-01T00:00:00", "2024-05-02T00:00:00", "OOF" }, new[] { (string)allDay.Element("Start"), (string)allDay.Element("End"), (string)allDay.Element("LegacyFreeBusyStatus") });
        Assert.Equal("x@y.com", (string)allDay.Element("OptionalAttendees").Element("EmailAddress").Attribute("Address"));
    }

    [Fact]
    public void RecurrencesConvertToTheirPatternsAndEnds()
    {
        Func<AppointmentItem, XElement> appointment = a => { a.IsRecurring = true; a.Subject = "r"; return Save("ConvertCalendarTOEWSCalendar", a).Element("Recurrence"); };
        DateTime start = new DateTime(2024, 3, 4);

        XElement daily = appointment(new AppointmentItem { RecurrenceObject = new Recurrence { RecurrencePattern = RecType.DAILY, RecurrenceStartDate = start, RecurrenceEndDate = start.AddDays(30), DailyRecurrence = new Daily { Interval = 2, EndAfter = true, Occurrence = 5 } } });
        Assert.Equal(new[] { "DailyPattern", "2", "5", null }, new[] { (string)daily.Attribute("Pattern"), (string)daily.Attribute("Interval"), (string)daily.Attribute("NumberOfOccurrences"), (string)daily.Attribute("EndDate") });

        XElement weekly = appointment(new AppointmentItem { RecurrenceObject = Weekly() });
        Assert.Equal(new[] { "Monday Wednesday", "2024-06-24T00:00:00" }, new[] { (string)weekly.Attribute("DaysOfTheWeek"), (string)weekly.Attribute("EndDate") });

        XElement relative = appointment(new AppointmentItem { RecurrenceObject = new Recurrence { RecurrencePattern = RecType.MONTHLY, RecurrenceStartDate = start, MonthlyRecurrence = new Monthly { RecSubType = RecSubType.SubTypeByDay, Interval = 1, Week = 2, Week_Day = "4", NoEndDate = true } } });
        Assert.Equal(new[] { "RelativeMonthlyPattern", "Thursday", "Second", null, null }, new[] { (string)relative.Attribute("Pattern"), (string)relative.Attribute("DayOfTheWeek"), (string)relative.Attribute("DayOfTheWeekIndex"), (string)relative.Attribute("EndDate"), (string)relative.Attribute("NumberOfOccurrences") });

        XElement yearly = appointment(new AppointmentItem { RecurrenceObject = new Recurrence { RecurrencePattern = RecType.YEARLY, RecurrenceStartDate = start, YearlyRecurrence = new Yearly { RecSubType = RecSubType.Type1, MonthOfYearEnum = Months.March, DayOfMonth = "15", EndAfter = true, Occurrence = 3 } } });
        Assert.Equal(new[] { "YearlyPattern", "March", "15", "3" }, new[] { (string)yearly.Attribute("Pattern"), (string)yearly.Attribute("Month"), (string)yearly.Attribute("DayOfMonth"), (string)yearly.Attribute("NumberOfOccurrences") });

        XElement task = Save("ConvertTaskToEWSTask", new TaskItem { Subject = "t", IsRecurring = true, ObjectRecurrence = new Recurrence { RecurrencePattern = RecType.MONTHLY, RecurrenceStartDate = start, RecurrenceEndDate = start.AddMonths(6), MonthlyRecurrence = new Monthly { RecSubType = RecSubType.Type1, Interval = 2, DayOfMonth = "10", EndBy = true } } }).Element("Recurrence");
        Assert.Equal(new[] { "MonthlyPattern", "2", "10", "2024-09-04T00:00:00" }, new[] { (string)task.Attribute("Pattern"), (string)task.Attribute("Interval"), (string)task.Attribute("DayOfMonth"), (string)task.Attribute("EndDate") });
    }

    [Fact]
    public void FailedItemsAreSerialisedAndResumeReplaysThemFromDisk()
    {
        Office365EWSWriter.Office365EWSWriter writer = (Office365EWSWriter.Office365EWSWriter)new Office365EWSFactory().CreateInstance(new CreateMailboxWriterParams
        {
            tempPath = root,
            userInfo = new ExchangeUserCredentials { UserAdmin = new Credentials(Admin, "pw"), SamAccountName = Jane },
            ISOffice365UserImpersonation = true,
        });
        typeof(Office365EWSWriter.Office365EWSWriter).GetField("m_MaxThreadCount", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(writer, 2);
        int exported = 0, failed = 0;
        ManualResetEvent completed = new ManualResetEvent(false);
        writer.OnExportSuccess += i => Interlocked.Increment(ref exported);
        writer.OnExportFailure += i => Interlocked.Increment(ref failed);
        writer.OnExportCompleted += () => completed.Set();
        Assert.True(writer.AddFolder(Inbox()));

        // The administrator's password changes after the log-in: every save is refused and serialised.
        string users = File.ReadAllText(Path.Combine(root, "users.xml"));
        File.WriteAllText(Path.Combine(root, "users.xml"), users.Replace("'pw'", "'changed'"));
        string eml = Path.Combine(root, "m.eml");
        File.WriteAllText(eml, "Subject: kept\r\n\r\nbody");
        foreach (GenericMessageItem item in new GenericMessageItem[] { new Mail { m_strEMLFilePath = eml, Subject = "kept" }, new ContactItem { FirstName = "Ann" }, new TaskItem { Subject = "t" } })
            Assert.True(writer.AddItem(Inbox(), new TORTEZA.Writer.CreateParams { objGenericMsgItem = item }));
        FieldInfo serialised = typeof(Office365Engine).GetField("m_noOfSerItem", BindingFlags.NonPublic | BindingFlags.Instance);
        for (int i = 0; i < 300 && (int)serialised.GetValue(writer.m_objOffice365Engine) < 3; i++)
            Thread.Sleep(100);
        Assert.Equal(3, (int)serialised.GetValue(writer.m_objOffice365Engine));
        Assert.False(File.Exists(eml));
        Assert.Equal(0, exported + failed);

        File.WriteAllText(Path.Combine(root, "users.xml"), users);
        Assert.True(writer.Resume());
        Assert.True(completed.WaitOne(30000));
        string inbox = Path.Combine(root, Jane, "Export", "Inbox");
        Assert.Equal(3, exported);
        Assert.Equal(new[] { "Contact", "EmailMessage", "Task" }, Items(inbox).Select(x => x.Name.LocalName).OrderBy(n => n));
        Assert.Equal("Subject: kept\r\n\r\nbody", File.ReadAllText(Path.Combine(inbox, (string)Items(inbox).Single(x => x.Name == "EmailMessage").Element("MimeContent"))));

        // A resume that is stopped keeps the serialised items it has not exported.
        Office365Engine stopped = new Office365Engine();
        string kept = Path.Combine(root, "stopped.dat");
        Assert.True(stopped.SeriliazeFailedObject(kept, new SerializeParams { GenericMessageItem = new TaskItem { Subject = "t" }, SysFolderObj = Inbox() }));
        stopped.StopExportProcess();
        stopped.DeSerializeObjects(kept);
        Assert.True(File.Exists(kept));
    }
}
