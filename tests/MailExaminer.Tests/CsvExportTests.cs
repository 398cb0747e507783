using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ExportModule;
using MailExaminer;
using TORTEZA.SysMessagingItems;
using Xunit;

public class CsvExportTests
{
    static string NewFolder()
    {
        string dir = Path.Combine(Path.GetTempPath(), "csvtests", Guid.NewGuid().ToString());
        Directory.CreateDirectory(dir);
        return dir;
    }

    [Fact]
    public void ExportWritesOneRowPerItemIntoTheFileOfItsKind()
    {
        Mail mail = new Mail { Subject = "Budget, 2026", SenderEmailAddress = "ann@example.com", To = "bob@example.com", HTMLBody = "<html><body><p>Hello <b>Bob</b> &amp; team</p></body></html>", m_objMailID = new MailID("r", "m", "f", "1") };
        mail.Attachments.Add(new Attachment { FileName = "plan.xlsx" });
        AppointmentItem appointment = new AppointmentItem { Subject = "Review", Location = "Room 4", RTFBody = @"{\rtf1\ansi Agenda \b first\b0  item}", Appointment_ID = new GenericItemID("r", "m", "f", "2") };
        ContactItem contact = new ContactItem { FullName = "Carl Dunn", Email1Address = "carl@example.com", Contact_ID = new GenericItemID("r", "m", "f", "3") };
        string dest = NewFolder();

        ExportEngine engine = new ExportEngine(Settings.ExportAs.CSV, dest);
        engine.Export(new Folder { m_folderPath = "Inbox", m_strFolderName = "Inbox" }, new GenericMessageItem[] { mail, appointment, contact });

        Assert.Equal(3, engine.Exported);
        Assert.Equal(0, engine.Failed);
        string[] mails = File.ReadAllLines(Path.Combine(dest, "Mails.csv"));
        Assert.StartsWith("Subject,SenderName,SenderEmailAddress,To,", mails[0]);
        Assert.StartsWith("\"Budget, 2026\",,ann@example.com,bob@example.com,", mails[1]);
        Assert.Contains(",Hello Bob & team,plan.xlsx,", mails[1]);
        string[] appointments = File.ReadAllLines(Path.Combine(dest, "Appointments.csv"));
        Assert.StartsWith("Review,Room 4,", appointments[1]);
        Assert.Contains("Agenda first item", appointments[1]);
        string[] contacts = File.ReadAllLines(Path.Combine(dest, "Contacts.csv"));
        Assert.StartsWith("Carl Dunn,,,,carl@example.com,", contacts[1]);
    }

    [Fact]
    public void ValuesAreQuotedAndCollapsedToOneLine()
    {
        string dest = NewFolder();
        CSVExport.CSVExport export = new CSVExport.CSVExport(new CSVExport.CSVExportParams { sDestinationPath = dest, sFileName = "q.csv" });
        export.AddCSVHeader(new Dictionary<string, string> { { "a", "A" }, { "b", "B" }, { "c", "C" }, { "d", "D" } });
        export.AddEntry(new Dictionary<string, string> { { "a", "x, y" }, { "b", "say \"hi\"" }, { "c", "two\r\nlines" }, { "d", "\"hi\", he said" } });
        export.saveCSVFile();

        Assert.Equal(new[] { "A,B,C,D,", "\"x, y\",say \"\"hi\"\",two lines,\"\"\"hi\"\", he said\"," }, File.ReadAllLines(Path.Combine(dest, "q.csv")));
    }

    [Fact]
    public void AFileThatReachesTheSizeLimitContinuesInANumberedFileWithTheHeader()
    {
        string dest = NewFolder();
        CSVExport.CSVExport export = new CSVExport.CSVExport(new CSVExport.CSVExportParams { sDestinationPath = dest, sFileName = "big.csv" });
        export.AddCSVHeader(new Dictionary<string, string> { { "a", "A" } });
        export.AddEntry(new Dictionary<string, string> { { "a", new string('x', 1024 * 1024) } });

        Assert.True(export.split_csv_ifMaxSize_exceed(1));
        export.AddEntry(new Dictionary<string, string> { { "a", "next" } });
        Assert.False(export.split_csv_ifMaxSize_exceed(1));
        export.saveCSVFile();

        Assert.Equal(new[] { "A,", "next," }, File.ReadAllLines(Path.Combine(dest, "big(1).csv")));
        Assert.Equal(2, File.ReadAllLines(Path.Combine(dest, "big.csv")).Length);
    }
}
