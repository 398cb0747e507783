using System.IO;
using System.Linq;
using ExportModule;
using MailExaminer;
using MimeKit;
using TORTEZA.SysMessagingItems;
using Xunit;

public class MhtExportTests
{
    /// <summary>A mail as the loader gives it: read from its .eml file.</summary>
    static Mail MailFromEml(string p_strDestination, string p_strSubject)
    {
        Mail mail = WriterItems.Mail(p_strSubject);
        MimeMessage message = new MimeMessage();
        message.From.Add(new MailboxAddress("Ann Lee", "ann@example.com"));
        message.To.Add(new MailboxAddress("", "bob@example.com"));
        message.Subject = p_strSubject;
        BodyBuilder body = new BodyBuilder { HtmlBody = mail.HTMLBody };
        body.Attachments.Add("plan.txt", System.Text.Encoding.UTF8.GetBytes("the plan"));
        message.Body = body.ToMessageBody();
        Directory.CreateDirectory(p_strDestination + ".eml");
        mail.m_strEMLFilePath = Path.Combine(p_strDestination + ".eml", System.Guid.NewGuid() + ".eml");
        message.WriteTo(mail.m_strEMLFilePath);
        return mail;
    }

    static string Html(string p_strMhtFile)
    {
        return MimeMessage.Load(p_strMhtFile).HtmlBody;
    }

    [Fact]
    public void AMailBecomesMhtmlWithItsAttachmentsBesideAndOtherKindsTheirPropertyTable()
    {
        string dest = WriterItems.NewDestination();
        AppointmentItem appointment = WriterItems.Appointment("Weekly review");
        appointment.Body = "Agenda <i>first</i>";
        appointment.Attachments.Add(new Attachment { FileName = "agenda.txt", DisplayName = "agenda.txt", Extension = ".txt", AsArray = System.Text.Encoding.UTF8.GetBytes("the agenda") });
        ExportEngine engine = new ExportEngine(Settings.ExportAs.MHT, dest);
        engine.Export(WriterItems.Folder("Inbox"), new GenericMessageItem[] { MailFromEml(dest, "Plan"), appointment, WriterItems.Contact("Carl", "Dunn"), WriterItems.Task(), WriterItems.Journal(), WriterItems.Note(), WriterItems.List("Team") });

        Assert.Equal(6, engine.Exported);
        Assert.Equal(1, engine.Failed); // a distribution list has no MHT form
        string folder = Path.Combine(dest, "Inbox");
        MimeMessage mail = MimeMessage.Load(Path.Combine(folder, "Plan.mht"));
        Assert.Equal("Plan", mail.Subject);
        Assert.Contains("Hello <b>Bob</b>, see the plan.", mail.HtmlBody);
        Assert.Equal("the plan", File.ReadAllText(Path.Combine(folder, "Plan", "plan.txt")));
        MimeMessage calendar = MimeMessage.Load(Path.Combine(folder, "Weekly review.mht"));
        Assert.Contains("<td nowrap><B>Location</B></td><td>Room 4</td>", calendar.HtmlBody);
        Assert.Contains("<td nowrap><B>Organizer</B></td><td>ann@example.com</td>", calendar.HtmlBody);
        Assert.Contains("<td nowrap><B>Notes</B></td><td>Agenda &lt;i&gt;first&lt;/i&gt;</td>", calendar.HtmlBody);
        Assert.Equal("the agenda", calendar.Attachments.OfType<MimePart>().Select(p => new StreamReader(p.Content.Open()).ReadToEnd()).First());
        Assert.Contains("<td nowrap><B>E-mail</B></td><td>carl@example.com</td>", Html(Path.Combine(folder, "Carl Dunn.mht")));
        Assert.Contains("<td nowrap><B>Percent Complete</B></td><td>50</td>", Html(Path.Combine(folder, "File report.mht")));
        Assert.Contains("<td nowrap><B>Type</B></td><td>Phone call</td>", Html(Path.Combine(folder, "Call with Bob.mht")));
        Assert.Contains("<td nowrap><B>Notes</B></td><td>Buy milk and bread</td>", Html(Path.Combine(folder, "Buy milk.mht")));
    }

    [Fact]
    public void FileNamesLoseInvalidCharactersAreNotOverwrittenAndTooLongPathsGoToTheShortFolder()
    {
        string dest = WriterItems.NewDestination();
        string longSubject = new string('x', 240);
        ExportEngine engine = new ExportEngine(Settings.ExportAs.MHT, dest);
        engine.Export(WriterItems.Folder("Inbox"), new GenericMessageItem[] { WriterItems.Note(), WriterItems.Note(), WriterItems.Appointment("Q1/Q2"), WriterItems.Appointment(longSubject) });

        Assert.Equal(4, engine.Exported);
        string[] files = Directory.GetFiles(dest, "*.mht", SearchOption.AllDirectories).Select(f => f.Substring(dest.Length + 1)).OrderBy(f => f).ToArray();
        Assert.Equal(new[] { "Buy milk(1).mht", "Buy milk.mht", "Q1_Q2.mht" }.Select(f => Path.Combine("Inbox", f)), files.Skip(1));
        Assert.StartsWith(Path.Combine("CDTPL", "xxx"), files[0]);
        Assert.True(Path.Combine(dest, files[0]).Length <= 242 + ".mht".Length);
        Assert.All(files, f => Assert.Contains("<table", Html(Path.Combine(dest, f))));
    }
}
