using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SelriVel.UI.MailPreview;
using TORTEZA.SysMessagingItems;

namespace MailExaminer
{
    /// <summary>The preview of the selected mail (MailControl, right of the list) and the search box whose words it highlights.</summary>
    public partial class MainForm
    {
        /// <summary>Attachments the preview dialog can show (upper-case extensions, as MailControl looks them up).</summary>
        private static readonly string[] PREVIEW_EXTENSIONS = { ".TXT", ".LOG", ".CSV", ".XML", ".HTM", ".HTML", ".EML", ".MHT", ".PDF", ".BMP", ".GIF", ".JPG", ".JPEG", ".PNG" };

        private MailControl m_mailControl;
        private readonly TextBox m_txtSearch = new TextBox { Dock = DockStyle.Fill };
        /// <summary>The list of the shown folder's items on the left, the mail preview on the right.</summary>
        private readonly SplitContainer m_splitPreview = new SplitContainer { Dock = DockStyle.Fill };

        private void InitPreview()
        {
            ListDictionary dictExtensions = new ListDictionary();
            foreach (string strExt in PREVIEW_EXTENSIONS)
                dictExtensions.Add(strExt, strExt);
            m_mailControl = new MailControl(Path.Combine(Path.GetTempPath(), "MailExaminer", "Preview"), dictExtensions) { Dock = DockStyle.Fill };
            //the dialog's WebBrowser mode shows nothing: attachments go to the preview controls
            m_mailControl.ShowAttachmentPreviewInControl = MailControl.PreviewAttachmentInControl.ActivexControl;
            m_mailControl.EventGetSelectedAttachmentData += tag => tag is Attachment a && a.EmbeddedMessage == null ? a.AsArray : null;
            m_mailControl.EventGetPreviewData += p => p._SelectedAttachmentTag is Attachment a && a.EmbeddedMessage != null ? new Event_Attachment_ReturnParams { _PreviewObject = a.EmbeddedMessage } : null;

            m_split.Panel2.Controls.Remove(m_mailsView);
            m_splitPreview.Panel1.Controls.Add(m_mailsView);
            m_splitPreview.Panel2.Controls.Add(m_mailControl);
            m_split.Panel2.Controls.Add(m_splitPreview);

            Panel searchBar = new Panel { Dock = DockStyle.Top, Height = m_txtSearch.PreferredHeight + 4, Padding = new Padding(2) };
            searchBar.Controls.Add(m_txtSearch);
            searchBar.Controls.Add(new Label { Text = "Search:", Dock = DockStyle.Left, AutoSize = true, TextAlign = System.Drawing.ContentAlignment.MiddleLeft });
            m_txtSearch.TextChanged += (sender, e) => ShowPreview();
            Controls.Add(searchBar);
        }

        /// <summary>The words to highlight in the preview (the search box's words, each in the next colour).</summary>
        public string SearchText
        {
            get { return m_txtSearch.Text; }
            set { m_txtSearch.Text = value; }
        }

        private HighlightTokens[] SearchTokens()
        {
            string[] arrWords = m_txtSearch.Text.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            return arrWords.Select((w, i) => new HighlightTokens(w, m_mailControl.colorHighlightSequence[i % m_mailControl.colorHighlightSequence.Length],
                RegularExpressionTemplate.None, SearchMode.None)).ToArray();
        }

        /// <summary>Fills the preview with the selected mail through MailControl's own calls.</summary>
        private void ShowPreview()
        {
            Mail mail = SelectedItem as Mail;
            m_mailControl.ResetMailControl();
            if (mail == null)
                return;
            HighlightTokens[] tokens = SearchTokens();
            m_mailControl.AddValue(MailControl.AttributeName.FolderPath, m_objShownFolder == null ? null : m_objShownFolder.m_folderPath, tokens);
            string strFrom = string.IsNullOrEmpty(mail.SenderName) || mail.SenderName == mail.SenderEmailAddress ? mail.SenderEmailAddress
                : string.IsNullOrEmpty(mail.SenderEmailAddress) ? mail.SenderName : mail.SenderName + " <" + mail.SenderEmailAddress + ">";
            m_mailControl.AddValue(MailControl.AttributeName.FROM, strFrom ?? "", tokens);
            m_mailControl.AddValue(MailControl.AttributeName.TO, mail.To ?? "", tokens);
            m_mailControl.AddValue(MailControl.AttributeName.CC, mail.CC ?? "", tokens);
            m_mailControl.AddValue(MailControl.AttributeName.BCC, mail.BCC ?? "", tokens);
            m_mailControl.AddValue(MailControl.AttributeName.SUBJECT, mail.Subject ?? "", tokens);
            m_mailControl.AddValue(MailControl.AttributeName.SENT_DATE, mail.SentOn == DateTime.MinValue ? "" : mail.SentOn.ToString(), tokens);
            if (!string.IsNullOrEmpty(mail.HTMLBody))
                m_mailControl.AddBody(mail.HTMLBody, MailControl.BodyType.HTML, tokens);
            else if (!string.IsNullOrEmpty(mail.RTFBody))
                m_mailControl.AddBody(mail.RTFBody, MailControl.BodyType.RTF, tokens);
            else
                m_mailControl.AddBody(mail.Body ?? "", MailControl.BodyType.NORMAL, tokens);
            foreach (Attachment attachment in mail.Attachments.OfType<Attachment>().Where(a => !a.Hidden))
            {
                string strName = attachment.FileName ?? attachment.DisplayName ?? "";
                HighlightTokens hit = tokens.FirstOrDefault(t => strName.IndexOf(t.value, StringComparison.OrdinalIgnoreCase) >= 0);
                m_mailControl.AddAttachment(strName, attachment, hit != null, hit == null ? default(System.Drawing.Color) : hit.objColor);
            }
            m_mailControl.AddTags((mail.Categories ?? "").Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries).Select(c => c.Trim()).ToList(), mail.m_objMailID);
        }
    }
}
