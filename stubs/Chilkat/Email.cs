// Stand-in for Chilkat.Email and Chilkat.Mht (Chilkat's commercial MIME library): reads, builds
// and writes EML and MHTML through MimeKit. Only the members the project calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MimeKit;
using MimeKit.Utils;
using Stubs.Common;

namespace Chilkat
{
    public class Email : IDisposable
    {
        MimeMessage m_msg;
        string m_text, m_html, m_charset;
        List<MimePart> m_attachments = new List<MimePart>();
        List<MimePart> m_related = new List<MimePart>();
        List<MessagePart> m_messages = new List<MessagePart>();
        long m_loadedSize = -1;

        public Email() { m_msg = new MimeMessage(); }

        Email(MimeMessage message, long size) { Load(message, size); }

        void Load(MimeMessage message, long size)
        {
            m_msg = message;
            var parts = MimeParts.Of(message.Body);
            m_text = parts.Text?.Text;
            m_html = parts.Html?.Text;
            m_charset = (parts.Html ?? parts.Text)?.ContentType.Charset ?? ((parts.Html ?? parts.Text) != null ? "us-ascii" : "");
            m_attachments = parts.Attachments;
            m_related = parts.Related;
            m_messages = parts.Messages;
            m_loadedSize = size;
        }

        public bool SetFromMimeBytes(byte[] mime)
        {
            Load(MimeMessage.Load(new MemoryStream(mime)), mime.Length);
            return true;
        }

        public bool LoadEml(string path)
        {
            Load(MimeMessage.Load(path), new FileInfo(path).Length);
            return true;
        }

        MimeMessage Built()
        {
            m_msg.Body = MimeParts.Build(m_text, m_html, m_charset, m_related,
                m_attachments.Cast<MimeEntity>().Concat(m_messages));
            return m_msg;
        }

        T Changed<T>(T result) { m_loadedSize = -1; return result; }

        public int Size => (int)(m_loadedSize >= 0 ? m_loadedSize : MimeParts.Measure(Built()));

        public DateTime LocalDate
        {
            get => m_msg.Headers.Contains(HeaderId.Date) ? m_msg.Date.LocalDateTime : DateTime.MinValue;
            set => m_msg.Date = Changed(new DateTimeOffset(value));
        }

        public string Header => MimeParts.HeaderBlock(m_msg);
        public string GetHeaderField(string name) => m_msg.Headers[name] ?? "";
        public int NumHeaderFields => m_msg.Headers.Count;
        public string GetHeaderFieldName(int index) => m_msg.Headers[index].Field;
        public void AddHeaderField(string name, string value) => m_msg.Headers[name] = Changed(value);

        public int NumTo => m_msg.To.Mailboxes.Count();
        public int NumCC => m_msg.Cc.Mailboxes.Count();
        public int NumBcc => m_msg.Bcc.Mailboxes.Count();
        public string GetTo(int index) => m_msg.To.Mailboxes.ElementAt(index).ToString();
        public string GetCC(int index) => m_msg.Cc.Mailboxes.ElementAt(index).ToString();
        public string GetBcc(int index) => m_msg.Bcc.Mailboxes.ElementAt(index).ToString();

        static bool Add(InternetAddressList list, string name, string address)
        {
            if (!MailboxAddress.TryParse(address ?? "", out var mailbox)) mailbox = new MailboxAddress(name ?? address, "");
            else if (!string.IsNullOrEmpty(name)) mailbox.Name = name;
            list.Add(mailbox);
            return true;
        }

        static bool AddMultiple(InternetAddressList list, string addresses)
        {
            list.AddRange(MimeParts.Addresses(addresses));
            return true;
        }

        public bool AddTo(string name, string address) => Changed(Add(m_msg.To, name, address));
        public bool AddCC(string name, string address) => Changed(Add(m_msg.Cc, name, address));
        public bool AddBcc(string name, string address) => Changed(Add(m_msg.Bcc, name, address));
        public bool AddMultipleTo(string addresses) => Changed(AddMultiple(m_msg.To, addresses));
        public bool AddMultipleCC(string addresses) => Changed(AddMultiple(m_msg.Cc, addresses));
        public bool AddMultipleBcc(string addresses) => Changed(AddMultiple(m_msg.Bcc, addresses));

        MailboxAddress FromBox => m_msg.From.Mailboxes.FirstOrDefault();

        public string From
        {
            get => FromBox?.ToString() ?? "";
            set
            {
                m_msg.From.Clear();
                m_msg.From.AddRange(Changed(MimeParts.Addresses(value)));
            }
        }

        public string FromName
        {
            get => FromBox?.Name ?? "";
            set
            {
                if (FromBox == null) m_msg.From.Add(new MailboxAddress(value, ""));
                else FromBox.Name = value;
                Changed(value);
            }
        }

        public string FromAddress => FromBox?.Address ?? "";

        public string Subject
        {
            get => m_msg.Subject ?? "";
            set => m_msg.Subject = Changed(value);
        }

        public string ReplyTo => m_msg.ReplyTo.ToString();
        public string Mailer => m_msg.Headers[HeaderId.XMailer] ?? "";

        public string Charset
        {
            get => m_charset ?? "";
            set => m_charset = Changed(value);
        }

        public string Body
        {
            get => m_html ?? m_text ?? "";
            set => m_text = Changed(value);
        }

        public bool HasHtmlBody() => m_html != null;
        public string GetHtmlBody() => m_html ?? "";
        public bool HasPlainTextBody() => m_text != null;
        public string GetPlainTextBody() => m_text ?? "";
        public bool AddHtmlAlternativeBody(string html) { m_html = Changed(html); return true; }

        public int NumAttachments => m_attachments.Count;
        public string GetAttachmentFilename(int index) => MimeParts.FileName(m_attachments[index]);
        public string GetAttachmentContentID(int index) => m_attachments[index].ContentId ?? "";
        public byte[] GetAttachmentData(int index) => MimeParts.Bytes(m_attachments[index]);
        public int GetAttachmentSize(int index) => GetAttachmentData(index).Length;

        public bool SaveAttachedFile(int index, string directory)
        {
            if (index < 0 || index >= m_attachments.Count) return false;
            Directory.CreateDirectory(directory);
            File.WriteAllBytes(Path.Combine(directory, GetAttachmentFilename(index) ?? "attachment" + index), GetAttachmentData(index));
            return true;
        }

        public bool AddDataAttachment(string fileName, byte[] data) => AddAttachment(fileName, data) != null;

        public string AddFileAttachment(string path) => AddAttachment(Path.GetFileName(path), File.ReadAllBytes(path));

        string AddAttachment(string fileName, byte[] data)
        {
            var entity = Changed(MimeParts.NewEntity(fileName, data, true));
            if (entity is MessagePart message) m_messages.Add(message);
            else m_attachments.Add((MimePart)entity);
            return entity.ContentType.MimeType;
        }

        public void AddAttachmentHeader(int index, string name, string value)
        {
            if (index < 0 || index >= m_attachments.Count) return;
            if (string.Equals(name, "Content-ID", StringComparison.OrdinalIgnoreCase))
                m_attachments[index].ContentId = value.Trim('<', '>');
            else
                m_attachments[index].Headers[name] = value;
            Changed(value);
        }

        public int NumRelatedItems => m_related.Count;
        public string GetRelatedFilename(int index) => MimeParts.FileName(m_related[index]);
        public string GetRelatedContentID(int index) => m_related[index].ContentId ?? "";
        public byte[] GetRelatedData(int index) => MimeParts.Bytes(m_related[index]);

        public string SaveRelatedItem(int index, string directory)
        {
            Directory.CreateDirectory(directory);
            string path = Path.Combine(directory, GetRelatedFilename(index) ?? "related" + index);
            File.WriteAllBytes(path, GetRelatedData(index));
            return path;
        }

        /// <summary>Adds an inline item for the HTML body and returns its Content-ID ("CID-..." as the callers expect).</summary>
        public string AddRelatedData(string fileName, byte[] data)
        {
            var part = MimeParts.NewPart(fileName, data, false);
            part.ContentId = "CID-" + MimeUtils.GenerateMessageId();
            m_related.Add(Changed(part));
            return part.ContentId;
        }

        public int NumAttachedMessages => m_messages.Count;
        public string GetAttachedMessageFilename(int index) => MimeParts.FileName(m_messages[index]);

        public Email GetAttachedMessage(int index)
        {
            var message = m_messages[index].Message;
            return new Email(message, MimeParts.Measure(message));
        }

        public byte[] GetMimeBinary() => MimeParts.Bytes(Built());

        public string GetMime() => System.Text.Encoding.UTF8.GetString(MimeParts.Bytes(Built()));

        public bool SaveEml(string path)
        {
            try
            {
                Built().WriteTo(path);
                return true;
            }
            catch (Exception) { return false; }
        }

        public void Dispose() { }
    }

    /// <summary>Stand-in for Chilkat.Mht: writes an HTML text as an MHTML (multipart/related) file.</summary>
    public class Mht
    {
        public bool HtmlToMHTFile(string html, string mhtPath)
        {
            var message = new MimeMessage { Body = new MultipartRelated { MimeParts.NewText("html", html, "utf-8") } };
            message.WriteTo(mhtPath);
            return true;
        }
    }
}
