using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using MailExaminer;
using MimeKit;
using SelriVel.UI.MailPreview;
using SelriVel.UI.MailPreview.Forms;
using Xunit;
using TarroRichTextBox = Tarro.Windows.Forms.RichTextBox;
using Items = TORTEZA.SysMessagingItems;

/// <summary>The preview of the selected mail (MailControl in MainForm), its search-hit highlighting and its attachment previews.</summary>
public class MailPreviewTests : IDisposable
{
    private readonly string m_strRoot = Path.Combine(Path.GetTempPath(), "MailPreviewTests-" + Guid.NewGuid().ToString("N"), "Mailbox");

    public void Dispose()
    {
        if (Directory.Exists(Path.GetDirectoryName(m_strRoot)))
            Directory.Delete(Path.GetDirectoryName(m_strRoot), true);
    }

    private static IEnumerable<Control> All(Control p_objControl)
    {
        foreach (Control child in p_objControl.Controls)
        {
            yield return child;
            foreach (Control grandChild in All(child))
                yield return grandChild;
        }
    }

    private static string Text(Control p_objControl, string p_strName) => p_objControl.Controls.Find(p_strName, true).Single().Text;

    /// <summary>The highlighted runs of a box as "text:colour".</summary>
    private static string[] Highlights(Control p_objControl, string p_strName)
    {
        TarroRichTextBox box = (TarroRichTextBox)p_objControl.Controls.Find(p_strName, true).Single();
        List<string> runs = new List<string>();
        Color previous = Color.Empty;
        for (int i = 0; i < box.TextLength; i++)
        {
            box.Select(i, 1);
            Color color = box.SelectionBackColor;
            bool highlighted = !char.IsControl(box.Text[i]) && !color.IsEmpty && color.ToArgb() != box.BackColor.ToArgb() && color.ToArgb() != Color.White.ToArgb();
            if (highlighted && color == previous)
                runs[runs.Count - 1] = runs[runs.Count - 1].Split(':')[0] + box.Text[i] + ":" + color.Name;
            else if (highlighted)
                runs.Add(box.Text[i] + ":" + color.Name);
            previous = highlighted ? color : Color.Empty;
        }
        return runs.ToArray();
    }

    private static ToolStripItem AttachmentLabel(MailControl p_objControl, string p_strName) =>
        ((ToolStrip)p_objControl.Controls.Find("toolStripAttachmentsList", true).Single()).Items.Cast<ToolStripItem>().Single(i => i.Text == p_strName);

    /// <summary>Runs an action that opens modal dialogs; each is recorded (its texts, and what p_funcWhileOpen sees) once shown, then closed.</summary>
    private static List<string> PreviewDialogs(Action p_action, Func<Form, string> p_funcWhileOpen = null)
    {
        List<string> seen = new List<string>();
        using (Timer timer = new Timer { Interval = 300 })
        {
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    seen.Add(string.Join(" ", new[] { form.Text }.Concat(All(form).Select(c => c.Text))) + (p_funcWhileOpen == null ? "" : " | " + p_funcWhileOpen(form)));
                    form.Close();
                }
            };
            timer.Start();
            p_action();
        }
        return seen;
    }

    private static MimePart FilePart(string p_strName, string p_strText) => new MimePart("application", "octet-stream")
    {
        Content = new MimeContent(new MemoryStream(Encoding.UTF8.GetBytes(p_strText))),
        ContentDisposition = new ContentDisposition(ContentDisposition.Attachment),
        ContentTransferEncoding = ContentEncoding.Base64,
        FileName = p_strName
    };

    private void WriteEml(string p_strName, string p_strSubject, params MimeEntity[] p_arrParts)
    {
        MimeMessage inner = new MimeMessage { Subject = "Travel plans", Body = new TextPart("plain") { Text = "inside" } };
        inner.From.Add(MailboxAddress.Parse("carol@example.org"));
        Multipart mixed = new Multipart("mixed") { new TextPart("plain") { Text = "Hello Bob,\nthe Budget for 2021 is ready (see budget.pdf)." } };
        foreach (MimeEntity part in p_arrParts)
            mixed.Add(part);
        mixed.Add(new MessagePart { Message = inner, ContentDisposition = new ContentDisposition(ContentDisposition.Attachment) { FileName = "travel.eml" } });
        MimeMessage message = new MimeMessage { Subject = p_strSubject, Body = mixed, Date = new DateTimeOffset(2021, 3, 4, 5, 6, 7, TimeSpan.Zero) };
        message.From.Add(new MailboxAddress("Alice Smith", "alice@example.org"));
        message.To.Add(MailboxAddress.Parse("bob@example.org"));
        message.Cc.Add(MailboxAddress.Parse("carol@example.org"));
        Directory.CreateDirectory(Path.Combine(m_strRoot, "Inbox"));
        message.WriteTo(Path.Combine(m_strRoot, "Inbox", p_strName));
    }

    [Fact]
    public void TheSelectedMailFillsThePreviewItsSearchWordsAreHighlightedAndItsAttachmentsOpen()
    {
        WriteEml("budget.eml", "Budget 2021", FilePart("notes.txt", "Notes on the budget"));

        using (MainForm form = new MainForm(m_strRoot))
        {
            form.Show();
            MailControl preview = All(form).OfType<MailControl>().Single();

            Assert.Equal("Alice Smith <alice@example.org>", Text(preview, "richTextBoxFrom").Replace("  ", " "));
            Assert.Contains("bob@example.org", Text(preview, "txtTo"));
            Assert.Contains("carol@example.org", Text(preview, "txtCC"));
            Assert.Contains(All(preview).OfType<RichTextBox>(), b => b.Visible && b.Text == "Budget 2021");
            Assert.Equal(MailFolderLoader.Load(m_strRoot).SubFolders[0].Mails[0].SentOn.ToString(), Text(preview, "lblSentOn"));
            Assert.Equal("Hello Bob,\nthe Budget for 2021 is ready (see budget.pdf).", Text(preview, "richTextBoxBody"));
            Assert.Equal("\\Mailbox\\Inbox", Text(preview, "richTextBox_FolderPath"));

            form.SearchText = "budget hello";

            Assert.Equal(new[] { "Hello:LightGreen", "Budget:Yellow", "budget:Yellow" }, Highlights(preview, "richTextBoxBody"));
            Assert.Equal(new[] { "Budget:Yellow" }, Highlights(preview, "txtSubj"));
            Assert.Empty(Highlights(preview, "txtTo"));

            List<string> dialogs = PreviewDialogs(() =>
            {
                preview.AttachmentPreview_Click(AttachmentLabel(preview, "notes.txt"), EventArgs.Empty);
                preview.AttachmentPreview_Click(AttachmentLabel(preview, "travel.eml"), EventArgs.Empty);
            }, f => string.Join(",", Directory.GetFiles(MailControl.m_strPreViewFolderPath).Select(Path.GetFileName)));

            Assert.Equal(2, dialogs.Count);
            Assert.StartsWith("Attachment Preview(notes.txt)", dialogs[0]);
            Assert.Contains("Notes on the budget", dialogs[0]);
            Assert.EndsWith("| Attachment.txt", dialogs[0]);
            //the embedded mail is shown as the item itself, not from a copy of its file
            Assert.StartsWith("Attachment Preview(travel.eml)", dialogs[1]);
            Assert.Contains("Travel plans", dialogs[1]);
            Assert.EndsWith("| ", dialogs[1]);

            //another kind's items leave nothing of the mail in the preview
            form.SearchText = "";
            form.ShowFolderItems(new Items.Folder { m_folderPath = "Mailbox\\Contacts" }, new[] { new Items.ContactItem { FullName = "Ann", Contact_ID = new Items.GenericItemID("r", "m", "f", "c1") } });
            Assert.DoesNotContain(All(preview), c => c.Visible && c.Text.Contains("Budget"));
        }
    }

    [Fact]
    public void AnAttachmentIsPreviewedFromAFreshTempCopyWithAPreviewableExtensionThatIsRemovedAfterwards()
    {
        WriteEml("files.eml", "Files", FilePart("server.log", "log line"), FilePart("forward.eml", "Subject: fwd\r\n\r\nforwarded"), FilePart("data.bin", "binary"));

        using (MainForm form = new MainForm(m_strRoot))
        {
            form.Show();
            MailControl preview = All(form).OfType<MailControl>().Single();
            string folder = MailControl.m_strPreViewFolderPath;
            Directory.CreateDirectory(Path.Combine(folder, "sub"));
            File.WriteAllText(Path.Combine(folder, "Attachment.txt"), "an earlier preview's copy");
            File.WriteAllText(Path.Combine(folder, "sub", "left.tmp"), "left over");
            Func<string> copies = () => string.Join(",", Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal));

            List<string> dialogs = PreviewDialogs(() =>
            {
                foreach (string name in new[] { "server.log", "forward.eml", "data.bin" })
                    preview.AttachmentPreview_Click(AttachmentLabel(preview, name), EventArgs.Empty);
            }, f => copies() + (All(f).Single(c => c.Name == "pnlBack").BackgroundImage == null ? "" : " no preview"));

            //a .log is shown as .txt (beside the existing copy), an .eml as .mht
            Assert.EndsWith("| Attachment.txt,Attachment0.txt", dialogs[0]);
            Assert.Contains("log line", dialogs[0]);
            Assert.EndsWith("| Attachment.mht,Attachment.txt", dialogs[1]);
            Assert.Contains("forwarded", dialogs[1]);
            //an extension the preview cannot show gets the no-preview image
            Assert.StartsWith("Attachment Preview(data.bin)", dialogs[2]);
            Assert.EndsWith("| Attachment.bin,Attachment.txt no preview", dialogs[2]);

            Assert.Equal("Attachment.txt", copies());
            Assert.Empty(Directory.GetFiles(Path.Combine(folder, "sub")));
            File.Delete(Path.Combine(folder, "Attachment.txt"));
        }
    }

    [Fact]
    public void TokensAreFoundAsTextOrAsRegularExpressionsByTheirSearchModeAndTemplate()
    {
        using (Form form = new Form())
        {
            MailControl preview = new MailControl { Dock = DockStyle.Fill };
            form.Controls.Add(preview);
            form.Show();
            string body = "re: report (draft) C++ and re-read [re]";
            Func<HighlightTokens[], string[]> highlight = tokens =>
            {
                preview.AddBody(body, MailControl.BodyType.NORMAL, tokens);
                return Highlights(preview, "richTextBoxBody");
            };

            //plain text: special characters are literal, quotes around a phrase are dropped, every hit counts
            Assert.Equal(new[] { "(draft):Yellow", "C++:Orange" }, highlight(new[] {
                new HighlightTokens("(draft)", Color.Yellow, RegularExpressionTemplate.None, SearchMode.None),
                new HighlightTokens("\"C++\"", Color.Orange, RegularExpressionTemplate.Contains, SearchMode.FuzzySearch) }));
            Assert.Equal(Enumerable.Repeat("re:Yellow", 5), highlight(new[] { new HighlightTokens("RE", Color.Yellow, RegularExpressionTemplate.None, SearchMode.StemSearch) }));

            //regular expressions: anywhere, or only at the start or the end of the text
            Assert.Equal(new[] { "report:Yellow", "read:Yellow" }, highlight(new[] { new HighlightTokens("re[a-z]{2,}", Color.Yellow, RegularExpressionTemplate.None, SearchMode.RegularExpressionSearch) }));
            Assert.Equal(new[] { "re:Yellow" }, highlight(new[] { new HighlightTokens("re", Color.Yellow, RegularExpressionTemplate.StartsWith, SearchMode.RegularExpressionSearch) }));
            Assert.Equal(new[] { "[re]:Yellow" }, highlight(new[] { new HighlightTokens("\\[re\\]", Color.Yellow, RegularExpressionTemplate.EndsWith, SearchMode.RegularExpressionSearch) }));
            Assert.Equal(new[] { "C++:Yellow" }, highlight(new[] { new HighlightTokens("c\\+\\+", Color.Yellow, RegularExpressionTemplate.None, SearchMode.WildcardSearch) }));

            //a broken expression is skipped, the other tokens still count; no tokens clears the highlights
            Assert.Equal(new[] { "report:LightGreen" }, highlight(new[] {
                new HighlightTokens("(re", Color.Yellow, RegularExpressionTemplate.None, SearchMode.RegularExpressionSearch),
                new HighlightTokens("report", Color.LightGreen, RegularExpressionTemplate.None, SearchMode.None) }));
            Assert.Empty(highlight(null));

            //an RTF body is highlighted in its text
            preview.AddBody("{\\rtf1\\ansi{\\fonttbl{\\f0 Arial;}}\\f0 A {\\b bold} budget\\par}", MailControl.BodyType.RTF, new[] { new HighlightTokens("budget", Color.Yellow, RegularExpressionTemplate.None, SearchMode.None) });
            Assert.Equal(new[] { "budget:Yellow" }, Highlights(preview, "richTextBoxBody"));
        }
    }

    [Fact]
    public void AnAttachmentNameLosesTheCharactersAFileNameCannotHoldAndKeepsItsExtensionWhenCut()
    {
        using (AttachmentPreview dialog = new AttachmentPreview("x", null, MailControl.PreviewAttachmentInControl.ActivexControl, null))
        {
            Assert.Equal("a_b.txt", dialog.RemoveInvalidCharsFromFileName("a/b.txt"));
            string cut = dialog.RemoveInvalidCharsFromFileName(new string('n', 300) + ".pdf");
            Assert.Equal(249, cut.Length);
            Assert.EndsWith("n.pdf", cut);
        }
    }
}
