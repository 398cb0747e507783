using System.IO;
using System.Linq;
using ExportModule;
using MailExaminer;
using TORTEZA.SysMessagingItems;
using Xunit;

public class TxtExportTests
{
    [Fact]
    public void EachKindBecomesATextFileOfItsFieldsAndAMailsAttachmentsGoBesideIt()
    {
        string dest = WriterItems.NewDestination();
        Mail mail = WriterItems.Mail("Plan");
        mail.HTMLBody = "<html><body><style>p { margin: 0 }</style><p>Hello <b>Bob</b>, see&nbsp;the plan.</p><style>b { color: red }</style></body></html>";
        mail.Attachments.Add(new Attachment { FileName = "note", DisplayName = "note.eml", Extension = ".eml", IsEmbeded = true, EmbeddedMessage = new Mail { Subject = "Inner note", SenderEmailAddress = "ann@example.com", To = "bob@example.com", Body = "The inner mail." } });
        ExportEngine engine = new ExportEngine(Settings.ExportAs.TXT, dest);
        engine.Export(WriterItems.Folder("Inbox"), new GenericMessageItem[] { mail, WriterItems.Contact("Carl", "Dunn"), WriterItems.Appointment("Weekly review"), WriterItems.Task(), WriterItems.Journal(), WriterItems.Note(), WriterItems.List("Team") });

        Assert.Equal(6, engine.Exported);
        Assert.Equal(1, engine.Failed); // a distribution list has no text form
        string folder = Path.Combine(dest, "Inbox");
        string text = File.ReadAllText(Path.Combine(folder, "Plan.txt"));
        Assert.Contains("From:        Ann Lee", text);
        Assert.Contains("Importance:  High", text);
        Assert.Contains("Attachments: plan.txt; note.eml;", text);
        Assert.Contains("Hello Bob, see the plan.", text);
        Assert.Equal("the plan", File.ReadAllText(Path.Combine(folder, "Plan", "0.txt")));
        MimeKit.MimeMessage inner = MimeKit.MimeMessage.Load(Path.Combine(folder, "Plan", "1.eml"));
        Assert.Equal("Inner note", inner.Subject);
        Assert.Equal("Normal", inner.Headers["X-Priority"]); // an item's importance is Normal unless it says otherwise
        string contact = File.ReadAllText(Path.Combine(folder, "Carl Dunn.txt"));
        Assert.Contains("Email1Address: carl@example.com", contact);
        Assert.Contains("Met at the fair", contact);
        string appointment = File.ReadAllText(Path.Combine(folder, "Weekly review.txt"));
        Assert.Contains("Location:    Room 4", appointment);
        Assert.Contains("Organizer:   ann@example.com", appointment);
        Assert.Contains("PercentComplete: 50", File.ReadAllText(Path.Combine(folder, "File report.txt")));
        Assert.Contains("Type:        Phone call", File.ReadAllText(Path.Combine(folder, "Call with Bob.txt")));
        Assert.Contains("Buy milk and bread", File.ReadAllText(Path.Combine(folder, "Buy milk.txt")));
    }

    [Fact]
    public void FileNamesLoseInvalidCharactersAreNotOverwrittenAndTooLongPathsGoToTheShortFolder()
    {
        string dest = WriterItems.NewDestination();
        string longSubject = new string('x', 240);
        ExportEngine engine = new ExportEngine(Settings.ExportAs.TXT, dest);
        engine.Export(WriterItems.Folder("Inbox"), new GenericMessageItem[] { WriterItems.Mail("Q1/Q2"), WriterItems.Mail("Q1/Q2"), WriterItems.Mail(longSubject) });

        Assert.Equal(3, engine.Exported);
        string[] names = Directory.GetFiles(Path.Combine(dest, "Inbox"), "*.txt").Select(Path.GetFileName).OrderBy(n => n).ToArray();
        Assert.Equal(2, names.Length);
        Assert.Equal("Q1_Q2.txt", names[1]);
        Assert.StartsWith("Q1_Q2", names[0]);
        string[] moved = Directory.GetFiles(Path.Combine(dest, "CDTPL"), "*.txt");
        Assert.Single(moved);
        Assert.True(moved[0].Length <= 242 + ".txt".Length);
        Assert.Contains("Subject:     " + longSubject, File.ReadAllText(moved[0]));
    }
}
