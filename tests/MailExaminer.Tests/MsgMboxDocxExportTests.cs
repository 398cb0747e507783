using System.Collections.Generic;
using System;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using ExportModule;
using ExportModule.UserControls;
using Settings = ExportModule.Settings;
using MailExaminer;
using MimeKit;
using TORTEZA.SysMessagingItems;
using Xunit;
using OutlookMessage = MsgReader.Outlook.Storage.Message;

public class MsgMboxDocxExportTests
{
    static string NewFolder(string name)
    {
        string dir = Path.Combine(Path.GetTempPath(), "writers2tests", Guid.NewGuid().ToString(), name);
        Directory.CreateDirectory(dir);
        return dir;
    }

    /// <summary>A mail as the loader gives it: its EML file (with the attachments) and its fields.</summary>
    static Mail NewMail(string subject, string text, params MimeEntity[] attachments)
    {
        MimeMessage mime = new MimeMessage();
        mime.From.Add(new MailboxAddress("Ann Lee", "ann@example.com"));
        mime.To.Add(new MailboxAddress("Bob", "bob@example.com"));
        mime.Cc.Add(new MailboxAddress("", "carl@example.com"));
        mime.Subject = subject;
        mime.Date = new DateTimeOffset(2026, 3, 4, 10, 20, 0, TimeSpan.Zero);
        Multipart mixed = new Multipart("mixed") { new TextPart("plain") { Text = text } };
        foreach (MimeEntity attachment in attachments)
            mixed.Add(attachment);
        mime.Body = attachments.Length == 0 ? mixed[0] : mixed;
        string eml = Path.Combine(NewFolder("source"), Guid.NewGuid() + ".eml");
        mime.WriteTo(eml);
        Mail mail = new Mail
        {
            Subject = subject, Body = text, BodyFormat = BodyFormatType.olFormatPlain, SenderName = "Ann Lee", SenderEmailAddress = "ann@example.com",
            To = "bob@example.com", CC = "carl@example.com", BCC = "", SentOn = mime.Date.UtcDateTime, m_strEMLFilePath = eml,
            m_objMailID = new MailID("r", "m", "f", Guid.NewGuid().ToString()),
        };
        foreach (MimePart part in attachments.OfType<MimePart>())
            mail.Attachments.Add(new TORTEZA.SysMessagingItems.Attachment { FileName = part.FileName, DisplayName = part.FileName, Extension = Path.GetExtension(part.FileName), AsArray = ((MemoryStream)part.Content.Stream).ToArray() });
        return mail;
    }

    static MimePart FileAttachment(string name, string content) =>
        new MimePart("text", "plain") { FileName = name, Content = new MimeContent(new MemoryStream(System.Text.Encoding.ASCII.GetBytes(content))), ContentDisposition = new ContentDisposition(ContentDisposition.Attachment) };

    static ExportEngine Export(Settings.ExportAs format, string dest, string folder, params GenericMessageItem[] items)
    {
        ExportEngine engine = new ExportEngine(format, dest);
        engine.Export(new Folder { m_folderPath = folder, m_strFolderName = folder }, items);
        return engine;
    }

    [Fact]
    public void MailsAndAnAppointmentBecomeMsgFilesThatHoldTheirFields()
    {
        MimeMessage inner = new MimeMessage { Subject = "Minutes", Body = new TextPart("plain") { Text = "Inner text" } };
        inner.From.Add(new MailboxAddress("", "dan@example.com"));
        Mail mail = NewMail("Budget 2026", "Hello Bob", FileAttachment("plan.txt", "the plan"), new MessagePart { Message = inner, ContentDisposition = new ContentDisposition(ContentDisposition.Attachment) });
        AppointmentItem appointment = new AppointmentItem { Subject = "Review", Location = "Room 4", Body = "Agenda <i>first</i>", Start = new DateTime(2026, 3, 5, 9, 0, 0), Appointment_ID = new GenericItemID("r", "m", "f", "2") };
        appointment.Attachments.Add(new TORTEZA.SysMessagingItems.Attachment { FileName = "agenda.txt", AsArray = System.Text.Encoding.ASCII.GetBytes("1. numbers") });
        string dest = NewFolder("msg");

        ExportEngine engine = Export(Settings.ExportAs.MSG, dest, "Inbox", mail, appointment);

        Assert.Equal(2, engine.Exported);
        using (OutlookMessage msg = new OutlookMessage(Path.Combine(dest, "Inbox", "Budget 2026.msg")))
        {
            Assert.Equal("Budget 2026", msg.Subject);
            Assert.Equal("ann@example.com", msg.Sender.Email);
            Assert.Equal(new[] { "bob@example.com" }, msg.Recipients.Where(r => r.Type == MsgReader.Outlook.RecipientType.To).Select(r => r.Email));
            Assert.Equal(new[] { "carl@example.com" }, msg.Recipients.Where(r => r.Type == MsgReader.Outlook.RecipientType.Cc).Select(r => r.Email));
            Assert.Contains("Hello Bob", msg.BodyText);
            Assert.Equal(new[] { "plan.txt", "Minutes.eml" }, msg.Attachments.Cast<MsgReader.Outlook.Storage.Attachment>().Select(a => a.FileName));
        }
        using (OutlookMessage msg = new OutlookMessage(Path.Combine(dest, "Inbox", "Review.msg")))
        {
            Assert.Equal("Review", msg.Subject);
            Assert.Contains("<h1 align=center>Review</h1>", msg.BodyHtml);
            Assert.Contains("<B>Location</B></td><td>Room 4</td>", msg.BodyHtml);
            Assert.Contains("<B>Notes</B></td><td>Agenda &lt;i&gt;first&lt;/i&gt;</td>", msg.BodyHtml);
            Assert.Equal("1. numbers", System.Text.Encoding.ASCII.GetString(msg.Attachments.Cast<MsgReader.Outlook.Storage.Attachment>().Single().Data));
        }
        Assert.True(File.Exists(mail.m_strEMLFilePath));
    }

    [Theory]
    [InlineData(Settings.ExportAs.MSG, ".msg")]
    [InlineData(Settings.ExportAs.DOC, ".Docx")]
    public void AFileNameThatExistsIsNumberedAndATooLongNameMovesToTheIssueFolder(Settings.ExportAs format, string extension)
    {
        string dest = NewFolder("names");
        Settings.GeneralSettings.m_strExpAsSubType = "DOCX";
        Mail first = NewMail("Same", "one"), second = NewMail("Same", "two");
        Mail longName = NewMail(new string('x', 300), "long");

        ExportEngine engine = Export(format, dest, "Inbox", first, second, longName);

        Assert.Equal(3, engine.Exported);
        Assert.Equal(new[] { "Same(1)" + extension, "Same" + extension }, Directory.GetFiles(Path.Combine(dest, "Inbox")).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal));
        string moved = Directory.GetFiles(Path.Combine(dest, "CDTPL")).Single();
        Assert.True(moved.Length <= 254 && Path.GetFileName(moved).StartsWith("xxxx") && moved.EndsWith(extension));
    }

    [Fact]
    public void MailsOfAFolderGoIntoOneMboxThatAMboxParserReadsBack()
    {
        string dest = NewFolder("mbox");
        Mail first = NewMail("First", "Dear Bob,\r\nFrom here on we meet on Mondays.\r\n>From the minutes.");
        Mail second = NewMail("Second", "Short");
        second.m_strEMLFilePath = null;

        ExportEngine engine = Export(Settings.ExportAs.MBOX, dest, @"Archive\2026", first, second);
        Export(Settings.ExportAs.MBOX, dest, "Sent", NewMail("Third", "Other folder"));

        Assert.Equal(2, engine.Exported);
        string mbox = Path.Combine(dest, "Archive", "2026.mbox");
        Assert.StartsWith("From ann@example.com Wed Mar 4 ", File.ReadAllText(mbox));
        MimeParser parser = new MimeParser(File.OpenRead(mbox), MimeFormat.Mbox);
        MimeMessage one = parser.ParseMessage(), two = parser.ParseMessage();
        Assert.True(parser.IsEndOfStream);
        Assert.Equal("First", one.Subject);
        Assert.Contains("\n>From here on we meet on Mondays.\n>>From the minutes.", one.TextBody);
        Assert.Equal("Second", two.Subject);
        Assert.Equal("Third", new MimeParser(File.OpenRead(Path.Combine(dest, "Sent.mbox")), MimeFormat.Mbox).ParseMessage().Subject);
    }

    [Theory]
    [InlineData("DOCX", "Budget.Docx")]
    [InlineData("DOC", "Budget.Doc")]
    public void MailsBecomeWordDocumentsWithTheHeaderFieldsAndTheBody(string subType, string file)
    {
        string dest = NewFolder("doc");
        Settings.GeneralSettings.m_strExpAsSubType = subType;
        Mail mail = NewMail("Budget", "Numbers for March", FileAttachment("plan.txt", "the plan"));

        ExportEngine engine = Export(Settings.ExportAs.DOC, dest, "Inbox", mail);

        Assert.Equal(1, engine.Exported);
        using (WordprocessingDocument doc = WordprocessingDocument.Open(Path.Combine(dest, "Inbox", file), false))
        {
            string[] lines = doc.MainDocumentPart.Document.Body.Elements<Paragraph>().Select(p => p.InnerText).ToArray();
            Assert.Equal(new[] { "From: ann@example.com", "To: bob@example.com", "Cc: carl@example.com", "Bcc: ", "Subject: Budget" }, lines.Take(5));
            AltChunk chunk = doc.MainDocumentPart.Document.Body.Elements<AltChunk>().Single();
            using (StreamReader body = new StreamReader(doc.MainDocumentPart.GetPartById(chunk.Id).GetStream()))
                Assert.Equal("Numbers for March", body.ReadToEnd());
        }
        Assert.Equal("the plan", File.ReadAllText(Path.Combine(dest, "Inbox", "Attachment", "plan.txt")));
        Assert.True(File.Exists(mail.m_strEMLFilePath));
    }

    [Fact]
    public void MailsChosenAsRtfInTheExportFormBecomeRtfFilesThatHoldTheHeaderFieldsAndTheBody()
    {
        string dest = NewFolder("rtf");
        Mail mail = NewMail("Plan", "Größe {3}");

        using (ExportOptionView view = new ExportOptionView(new Folder { m_folderPath = "Inbox", m_strFolderName = "Inbox" }, new List<GenericMessageItem> { mail }))
        {
            view.Show();
            view.sysCmbExportAs.SelectedItem = Settings.ExportAs.DOC;
            view.sysCmbSubType.SelectedItem = "RTF";
            view.sysTxtDestination.Text = dest;
            Assert.Contains(Dialogs.CloseEach(() => view.sysBtnExport.PerformClick()), a => a.Contains("1 item(s) exported, 0 failed"));
        }

        string text = System.Net.WebUtility.HtmlDecode(RtfPipe.Rtf.ToHtml(File.ReadAllText(Path.Combine(dest, "Inbox", "Plan.rtf"))));
        Assert.Contains("From: ann@example.com", text);
        Assert.Contains("Subject: Plan", text);
        Assert.Contains("Größe {3}", text);
    }
}
