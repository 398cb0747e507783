using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using GalneVan.Tools.SysDataGridView;
using MailExaminer;
using MimeKit;
using TORTEZA.MessagingHelper;
using TORTEZA.SysMessagingItems;
using Xunit;

/// <summary>Loading a folder tree of EML and MSG files into folders and mails, and listing them.</summary>
public class MailLoadTests : IDisposable
{
    private readonly string m_strRoot = Path.Combine(Path.GetTempPath(), "MailLoadTests-" + Guid.NewGuid().ToString("N"), "Mailbox");

    public void Dispose()
    {
        if (Directory.Exists(Path.GetDirectoryName(m_strRoot)))
            Directory.Delete(Path.GetDirectoryName(m_strRoot), true);
    }

    private string WriteEml(string p_strRelativePath, MimeMessage p_objMessage)
    {
        string path = Path.Combine(m_strRoot, p_strRelativePath);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        p_objMessage.WriteTo(path);
        return path;
    }

    private static MimeMessage Message(string p_strSubject, string p_strFrom, string p_strTo, MimeEntity p_objBody)
    {
        MimeMessage message = new MimeMessage { Subject = p_strSubject, Body = p_objBody, Date = new DateTimeOffset(2021, 3, 4, 5, 6, 7, TimeSpan.Zero) };
        message.From.Add(MailboxAddress.Parse(p_strFrom));
        message.To.Add(MailboxAddress.Parse(p_strTo));
        return message;
    }

    private static MimeEntity WithAttachments(string p_strText, params MimeEntity[] p_arrParts)
    {
        Multipart mixed = new Multipart("mixed") { new TextPart("plain") { Text = p_strText } };
        foreach (MimeEntity part in p_arrParts)
            mixed.Add(part);
        return mixed;
    }

    private static MimePart FilePart(string p_strName, byte[] p_arrData)
    {
        return new MimePart("application", "octet-stream")
        {
            Content = new MimeContent(new MemoryStream(p_arrData)),
            ContentDisposition = new ContentDisposition(ContentDisposition.Attachment),
            ContentTransferEncoding = ContentEncoding.Base64,
            FileName = p_strName
        };
    }

    private string WriteMsg(string p_strRelativePath)
    {
        string path = Path.Combine(m_strRoot, p_strRelativePath);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        using (var email = new MsgKit.Email(new MsgKit.Sender("boss@example.org", "Der Chef"), "Bericht über Köln ✓"))
        {
            email.Recipients.AddTo("anna@example.org", "Anna");
            email.Recipients.AddCc("carl@example.org", "Carl");
            email.BodyText = "Hallo Anna";
            email.BodyHtml = "<html><body><p>Hallo Anna</p></body></html>";
            email.SentOn = new DateTime(2020, 1, 2, 3, 4, 5, DateTimeKind.Utc);
            email.Attachments.Add(new MemoryStream(Encoding.UTF8.GetBytes("Zahlen")), "zahlen.csv");
            email.Save(path);
        }
        return path;
    }

    private static string Hash(HashAlgorithm p_objAlgorithm, string p_strPath)
    {
        using (p_objAlgorithm)
            return BitConverter.ToString(p_objAlgorithm.ComputeHash(File.ReadAllBytes(p_strPath))).Replace("-", "");
    }

    [Fact]
    public void AFolderTreeOfEmlAndMsgFilesLoadsAsFoldersAndMailsWithTheirFieldsAndHashes()
    {
        string eml = WriteEml("Inbox/grüße.eml", Message("Grüße aus Köln", "Jörg <joerg@example.org>", "anna@example.org",
            WithAttachments("Hallo", FilePart("bericht.txt", Encoding.UTF8.GetBytes("Inhalt")))));
        string msg = WriteMsg("Inbox/Sent/bericht.msg");
        File.WriteAllText(Path.Combine(m_strRoot, "Inbox", "notes.eml"), "just some words, no mail");
        File.WriteAllBytes(Path.Combine(m_strRoot, "Inbox", "broken.msg"), new byte[] { 1, 2, 3, 4 });

        LoadedFolder root = MailFolderLoader.Load(m_strRoot);

        LoadedFolder inbox = root.SubFolders.Single();
        LoadedFolder sent = inbox.SubFolders.Single();
        Assert.Equal("\\Mailbox\\Inbox\\Sent", sent.Folder.m_folderPath);
        Assert.Equal("Mailbox", sent.Folder.m_strMailboxName);
        Mail fromEml = inbox.Mails.Single();
        Assert.Equal("Grüße aus Köln", fromEml.Subject);
        Assert.Equal("joerg@example.org", fromEml.SenderEmailAddress);
        Assert.Equal("bericht.txt", ((Attachment)fromEml.Attachments[0]).FileName);
        Assert.Equal("Inhalt", Encoding.UTF8.GetString(((Attachment)fromEml.Attachments[0]).AsArray));
        Assert.Equal(Hash(MD5.Create(), eml), fromEml.MD5);
        Assert.Equal(Hash(SHA1.Create(), eml), fromEml.SHA1);
        Mail fromMsg = sent.Mails.Single();
        Assert.Equal("Bericht über Köln ✓", fromMsg.Subject);
        Assert.Equal("Der Chef", fromMsg.SenderName);
        Assert.Equal("Anna", fromMsg.To);
        Assert.Equal("Carl", fromMsg.CC);
        Assert.Equal("zahlen.csv", ((Attachment)fromMsg.Attachments.Cast<Attachment>().Single()).FileName);
        Assert.Equal(Hash(MD5.Create(), msg), fromMsg.MD5);
    }

    [Fact]
    public void MainFormListsTheFirstFolderWithMailsAndShowsAnotherFolderOnRequest()
    {
        WriteEml("A/one.eml", Message("One", "a@example.org", "b@example.org", new TextPart("plain") { Text = "1" }));
        WriteEml("B/two.eml", Message("Two", "a@example.org", "b@example.org", new TextPart("plain") { Text = "2" }));
        WriteEml("B/three.eml", Message("Three", "a@example.org", "b@example.org", new TextPart("plain") { Text = "3" }));

        using (MainForm form = new MainForm(m_strRoot))
        {
            form.Show();
            SysDataGridView grid = (SysDataGridView)form.Controls.Find("sysDataGridViewMails", true).Single();
            Assert.Equal(new[] { "One" }, grid.m_dtCacheSource.Rows.Cast<DataRow>().Select(r => (string)r["Subject"]));

            LoadedFolder b = MailFolderLoader.Load(m_strRoot).SubFolders[1];
            form.ShowFolderItems(b.Folder, b.Mails);

            Assert.Equal(2, grid.RowCount);
            Assert.Equal(new[] { "Three", "Two" }, grid.m_dtCacheSource.Rows.Cast<DataRow>().Select(r => (string)r["Subject"]));
        }
    }

    [Fact]
    public void ExportSelectedInTheMailListExportsTheTickedMails()
    {
        foreach (string subject in new[] { "One", "Two", "Three" })
            WriteEml("A/" + subject + ".eml", Message(subject, "a@example.org", "b@example.org", new TextPart("plain") { Text = subject }));
        string dest = Path.Combine(Path.GetDirectoryName(m_strRoot), "out");

        using (MainForm form = new MainForm(m_strRoot))
        {
            form.Show();
            SysDataGridView grid = (SysDataGridView)form.Controls.Find("sysDataGridViewMails", true).Single();
            foreach (DataRow row in grid.m_dtCacheSource.Rows)
                row["Select All"] = (string)row["Subject"] != "Two";
            List<string> alerts = new List<string>();
            Dialogs.CloseEach(() => ((Button)form.Controls.Find("sysBtnExport", true).Single()).PerformClick(), dialog =>
            {
                ExportModule.UserControls.ExportOptionView view = dialog as ExportModule.UserControls.ExportOptionView;
                view.sysCmbExportAs.SelectedItem = ExportModule.Settings.ExportAs.CSV;
                view.sysTxtDestination.Text = dest;
                alerts = Dialogs.CloseEach(() => view.sysBtnExport.PerformClick());
            });

            Assert.Contains(alerts, a => a.Contains("2 item(s) exported, 0 failed"));
        }
        Assert.Equal(new[] { "One", "Three" }, File.ReadAllLines(Path.Combine(dest, "Mails.csv")).Skip(1).Select(l => l.Split(',')[0]).OrderBy(x => x));
    }

    [Fact]
    public void AnAttachedMailAndAnInlineImageOfAnEmlBecomeAnEmbeddedMailAndAHiddenAttachment()
    {
        MimeMessage inner = Message("Inner mail", "c@example.org", "d@example.org", new TextPart("plain") { Text = "inner" });
        MimePart image = new MimePart("image", "png") { Content = new MimeContent(new MemoryStream(new byte[] { 137, 80, 78, 71 })), ContentId = "img1@x" };
        MultipartRelated related = new MultipartRelated { new TextPart("html") { Text = "<img src=\"cid:img1@x\">" }, image };
        string path = WriteEml("outer.eml", Message("Outer", "a@example.org", "b@example.org",
            WithAttachments("see attached", related, new MessagePart { Message = inner, ContentDisposition = new ContentDisposition(ContentDisposition.Attachment) })));

        Mail mail = MailFolderLoader.Load(m_strRoot).Mails.Single();

        Attachment embedded = mail.Attachments.Cast<Attachment>().Single(a => a.IsEmbeded);
        Assert.Equal("Inner mail", ((Mail)embedded.EmbeddedMessage).Subject);
        Assert.Equal("Inner mail.eml", embedded.FileName);
        Attachment inline = mail.Attachments.Cast<Attachment>().Single(a => a.Hidden);
        Assert.Equal("img1@x", inline.ContentID);
        Assert.Equal("attachment.png", inline.FileName);
    }

    [Fact]
    public void TheFileHashesHoldForAFileLargerThanOneReadChunk()
    {
        byte[] big = new byte[8 * 1024 * 1024];
        new Random(7).NextBytes(big);
        string path = WriteEml("big.eml", Message("Big", "a@example.org", "b@example.org", WithAttachments("big", FilePart("big.bin", big))));
        Assert.True(new FileInfo(path).Length > 10240000);

        Mail mail = MailFolderLoader.Load(m_strRoot).Mails.Single();

        Assert.Equal(Hash(MD5.Create(), path), mail.MD5);
        Assert.Equal(Hash(SHA1.Create(), path), mail.SHA1);
    }

    [Fact]
    public void TheItemHashCoversMailsOnlyAndChangesWithTheSubject()
    {
        MailManipulator manipulator = new MailManipulator();
        Mail mail = new Mail { Subject = "Hello", SenderEmailAddress = "a@example.org", To = "b@example.org", SentOn = new DateTime(2021, 1, 1) };
        string first = manipulator.GetSHA1ValueGeneric(mail);
        mail.Subject = "Hello again";

        Assert.NotEqual("", first);
        Assert.NotEqual(first, manipulator.GetSHA1ValueGeneric(mail));
        Assert.Equal("", manipulator.GetSHA1ValueGeneric(new NoteItem()));
    }

    [Fact]
    public void TheNumericFilterShowsTheRowsDataRetrieverSelectsAndClearsAgain()
    {
        DataTable table = new DataTable();
        table.Columns.Add("Subject", typeof(string));
        table.Columns.Add("Size", typeof(int));
        foreach (int size in new[] { 500, 1000, 1500, 2000 })
            table.Rows.Add("mail " + size, size);
        using (SysDataGridView grid = new SysDataGridView())
        {
            grid.SetVirtualDataSource(table);

            grid.SetNumericFilter("Size", true, ">", "1000", null);
            Assert.Equal(new[] { 1500, 2000 }, grid.m_dtCacheSource.Rows.Cast<DataRow>().Select(r => (int)r["Size"]));

            grid.SetNumericFilter("Size", true, "BETWEEN", "1000", "1500");
            Assert.Equal(new[] { 1000, 1500 }, grid.m_dtCacheSource.Rows.Cast<DataRow>().Select(r => (int)r["Size"]));
            Assert.Equal(2, grid.RowCount);

            grid.SetNumericFilter("Size", false, null, null, null);
            Assert.Equal(4, grid.RowCount);
        }
    }
}
