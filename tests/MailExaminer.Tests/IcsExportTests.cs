using System.IO;
using System.Linq;
using ExportModule;
using MailExaminer;
using TORTEZA.SysMessagingItems;
using Xunit;

public class IcsExportTests
{
    static ExportEngine Export(params GenericMessageItem[] p_items)
    {
        ExportEngine engine = new ExportEngine(Settings.ExportAs.ICS, WriterItems.NewDestination());
        Folder folder = WriterItems.Folder("Calendar");
        engine.Export(folder, p_items);
        Assert.Equal("Calendar", folder.m_folderPath); // the next export of the folder finds it where it was
        return engine;
    }

    [Fact]
    public void AnAppointmentBecomesAnIcsFileThatAStandardReaderReads()
    {
        AppointmentItem appointment = WriterItems.Appointment("Weekly review");
        string agenda = Path.Combine(Path.GetTempPath(), System.Guid.NewGuid() + ".txt");
        File.WriteAllText(agenda, "the agenda");
        appointment.Attachments.Add(agenda); // an attachment given as its file's path
        ExportEngine engine = Export(appointment, WriterItems.Mail("Plan"), WriterItems.Contact("Carl", "Dunn"));

        Assert.Equal(1, engine.Exported);
        Assert.Equal(2, engine.Failed); // only appointments have an .ics form
        Assert.Equal(new[] { "SUMMARY=Weekly review|LOCATION=Room 4|START=2024-03-04T09:00:00|END=2024-03-04T10:00:00|ORGANIZER=mailto:ann@example.com|ATTENDEES=mailto:bob@example.com|RRULE=|ALARMS=1|OCCURRENCES=2024-03-04" },
            StandardReader.Read(Path.Combine(engine.Destination, "Calendar", "Weekly review.ics")));
        Assert.Contains("X-FILENAME=\"" + Path.GetFileName(agenda) + "\":" + System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("the agenda")), File.ReadAllText(Path.Combine(engine.Destination, "Calendar", "Weekly review.ics")));
    }

    [Fact]
    public void EachRecurrencePatternBecomesARuleWithItsOccurrences()
    {
        var cases = new (string name, Recurrence recurrence, string rule, string occurrences)[]
        {
            ("daily", new Recurrence { RecurrencePattern = RecType.RecDaily, DailyRecurrence = new Daily { Interval = 2, Occurrence = 3 } },
                "FREQ=DAILY;INTERVAL=2;COUNT=3", "2024-03-04,2024-03-06,2024-03-08"),
            ("weekly on days", new Recurrence { RecurrencePattern = RecType.RecWeekly, WeeklyRecurrence = new Weekly { Interval = 1, Occurrence = 4, WeekDays = "1;3" } },
                "FREQ=WEEKLY;WKST=SU;COUNT=4;BYDAY=MO,WE", "2024-03-04,2024-03-06,2024-03-11,2024-03-13"),
            ("weekly", new Recurrence { RecurrencePattern = RecType.RecWeekly, WeeklyRecurrence = new Weekly { Interval = 1, Occurrence = 2 } },
                "FREQ=WEEKLY;COUNT=2", "2024-03-04,2024-03-11"),
            ("monthly on a date", new Recurrence { RecurrencePattern = RecType.RecMonthly, MonthlyRecurrence = new Monthly { Interval = 1, Occurrence = 3, DayOfMonth = "4" } },
                "FREQ=MONTHLY;COUNT=3;BYMONTHDAY=4", "2024-03-04,2024-04-04,2024-05-04"),
            ("monthly on a week day", new Recurrence { RecurrencePattern = RecType.RecMonthly, MonthlyRecurrence = new Monthly { Interval = 1, Occurrence = 3, Week_Day = "1.1" } },
                "FREQ=MONTHLY;COUNT=3;BYDAY=MO;BYSETPOS=1", "2024-03-04,2024-04-01,2024-05-06"),
            ("yearly on a date", new Recurrence { RecurrencePattern = RecType.RecYearly, YearlyRecurrence = new Yearly { Interval = 1, Occurrence = 2 } },
                "FREQ=YEARLY;COUNT=2", "2024-03-04,2025-03-04"),
            ("yearly on a week day", new Recurrence { RecurrencePattern = RecType.RecYearly, YearlyRecurrence = new Yearly { RecSubType = RecSubType.SubTypeByDay, MonthOfYearEnum = Months.March, WeekEnum = Weeks.First, WeekDaysEnum = WeekDays.Monday } },
                "FREQ=YEARLY;BYDAY=MO;BYMONTH=3;BYSETPOS=1", "2024-03-04,2025-03-03,2026-03-02,2027-03-01,2028-03-06,2029-03-05"),
        };
        ExportEngine engine = Export(cases.Select(c => (GenericMessageItem)WriterItems.Appointment(c.name, c.recurrence)).ToArray());

        Assert.Equal(cases.Length, engine.Exported);
        string[] events = StandardReader.Read(cases.Select(c => Path.Combine(engine.Destination, "Calendar", c.name + ".ics")).ToArray());
        Assert.Equal(cases.Select(c => "SUMMARY=" + c.name + "|RRULE=" + c.rule + "|OCCURRENCES=" + c.occurrences),
            events.Select(e => e.Split('|')).Select(f => f[0] + "|" + f[6] + "|" + f[8]));
    }

    [Fact]
    public void FileNamesLoseInvalidCharactersAreNotOverwrittenAndTooLongPathsAreCut()
    {
        ExportEngine engine = Export(WriterItems.Appointment("Review: Q1/Q2"), WriterItems.Appointment("Review: Q1/Q2"), WriterItems.Appointment(new string('x', 220)));

        Assert.Equal(3, engine.Exported);
        string folder = Path.Combine(engine.Destination, "Calendar");
        string[] files = Directory.GetFiles(folder).OrderBy(f => f.Length).ToArray();
        Assert.Equal(new[] { "Review: Q1_Q2.ics", "Review: Q1_Q21.ics" }, files.Take(2).Select(Path.GetFileName));
        Assert.Equal(150 + ".ics".Length, files[2].Length);
        Assert.All(StandardReader.Read(files), e => Assert.StartsWith("SUMMARY=", e));
    }
}
