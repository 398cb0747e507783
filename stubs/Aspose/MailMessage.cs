// Stand-in for Aspose.Email (MailMessage and its parts; Aspose's commercial mail library): loads and
// builds MIME through MimeKit, saves MSG through the Aspose.Email.Mapi stand-in (MsgKit) and MHTML
// (multipart/related) through MimeKit. Only the members the project calls.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using ContentType = System.Net.Mime.ContentType;
using ContentDisposition = System.Net.Mime.ContentDisposition;
using System.Text;
using MimeKit;
using Stubs.Common;

namespace Aspose.Email
{
    public class MailAddress
    {
        public MailAddress(string address) : this(address, false) { }

        public MailAddress(string address, bool ignoreSmtpCheck)
        {
            if (MailboxAddress.TryParse(address ?? "", out var mailbox)) { Address = mailbox.Address; DisplayName = mailbox.Name ?? ""; }
            else if (ignoreSmtpCheck) { Address = (address ?? "").Trim(); DisplayName = ""; }
            else throw new FormatException("Invalid e-mail address: " + address);
        }

        public MailAddress(string address, string displayName) : this(address, displayName, false) { }

        public MailAddress(string address, string displayName, bool ignoreSmtpCheck) : this(address, ignoreSmtpCheck)
        {
            DisplayName = displayName ?? "";
        }

        public string Address { get; }
        public string DisplayName { get; private set; }

        internal MailboxAddress ToMailbox() =>
            MailboxAddress.TryParse(Address, out var mailbox) ? new MailboxAddress(DisplayName, mailbox.Address) : new MailboxAddress(DisplayName == "" ? Address : DisplayName, "");
    }

    public class MailAddressCollection : Collection<MailAddress>
    {
        public void Add(string addresses)
        {
            foreach (var mailbox in MimeParts.Addresses(addresses).Mailboxes)
                Add(mailbox.Address == "" ? new MailAddress(mailbox.Name, true) : new MailAddress(mailbox.Address, mailbox.Name ?? "", true));
        }

        internal InternetAddressList ToList() => new InternetAddressList(this.Select(a => a.ToMailbox()));

        internal static MailAddressCollection Of(InternetAddressList list)
        {
            var collection = new MailAddressCollection();
            foreach (var mailbox in list.Mailboxes) collection.Add(new MailAddress(mailbox.Address, mailbox.Name ?? "", true));
            return collection;
        }
    }

    public enum MailPriority { Normal, Low, High }

    public enum MailSensitivity { Normal, Personal, Private, CompanyConfidential }

    public class AttachmentBase : IDisposable
    {
        internal byte[] Data;
        public ContentType ContentType { get; } = new ContentType();
        public string ContentId { get; set; }
        public void Dispose() { }

        internal MimeEntity ToPart(bool attachment)
        {
            var part = MimeParts.NewEntity(ContentType.Name, Data, attachment);
            if (!string.IsNullOrEmpty(ContentId)) part.ContentId = ContentId.Trim('<', '>');
            return part;
        }
    }

    public class Attachment : AttachmentBase
    {
        public Attachment(string path)
        {
            Data = File.ReadAllBytes(path);
            Name = Path.GetFileName(path);
            ContentDisposition.FileName = Name;
        }

        internal Attachment(MimeEntity part, byte[] data)
        {
            Data = data;
            Name = MimeParts.FileName(part) ?? (part is MessagePart message ? (message.Message.Subject ?? "message") + ".eml" : "");
            ContentId = part.ContentId;
            ContentDisposition.FileName = Name;
            ContentDisposition.Inline = !part.IsAttachment;
        }

        public string Name
        {
            get => ContentType.Name;
            set => ContentType.Name = value;
        }

        public ContentDisposition ContentDisposition { get; } = new ContentDisposition();
    }

    public class LinkedResource : AttachmentBase { }

    public class HeaderCollection : NameValueCollection
    {
        public void Add_(string name, string value) => Add(name, value);
    }

    public class LoadOptions { }

    public class EmlLoadOptions : LoadOptions { }

    public class SaveOptions
    {
        internal readonly bool Mhtml;
        SaveOptions(bool mhtml) { Mhtml = mhtml; }
        public static SaveOptions DefaultMhtml => new SaveOptions(true);
        public static SaveOptions DefaultMsgUnicode => new SaveOptions(false);
    }

    public class MailMessage : IDisposable
    {
        static readonly HashSet<string> s_ownHeaders = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            { "From", "To", "Cc", "Bcc", "Reply-To", "Subject", "Date", "Message-ID", "MIME-Version", "X-Priority", "Importance", "Sensitivity" };

        public string MessageId { get; set; }
        public DateTime Date { get; set; }
        public Encoding BodyEncoding { get; set; }
        public string Subject { get; set; }
        public MailAddress From { get; set; }
        public MailAddressCollection To { get; } = new MailAddressCollection();
        public MailAddressCollection CC { get; } = new MailAddressCollection();
        public MailAddressCollection Bcc { get; } = new MailAddressCollection();
        public MailAddressCollection ReplyToList { get; } = new MailAddressCollection();
        public List<Attachment> Attachments { get; } = new List<Attachment>();
        public Collection<LinkedResource> LinkedResources { get; } = new Collection<LinkedResource>();
        public MailPriority Priority { get; set; }
        public MailSensitivity Sensitivity { get; set; }
        public string Body { get; set; }
        public string HtmlBody { get; set; }
        public bool IsBodyHtml { get; set; }
        public HeaderCollection Headers { get; } = new HeaderCollection();

        public static MailMessage Load(string path) => Load(path, new EmlLoadOptions());

        public static MailMessage Load(string path, LoadOptions options)
        {
            var mime = MimeMessage.Load(path);
            var parts = MimeParts.Of(mime.Body);
            var mail = new MailMessage
            {
                MessageId = mime.Headers[HeaderId.MessageId]?.Trim(),
                Date = mime.Headers.Contains(HeaderId.Date) ? mime.Date.LocalDateTime : DateTime.MinValue,
                Subject = mime.Subject ?? "",
                From = MailAddressCollection.Of(mime.From).FirstOrDefault(),
                Body = parts.Text?.Text ?? "",
                HtmlBody = parts.Html?.Text ?? "",
                IsBodyHtml = parts.Html != null,
            };
            string charset = (parts.Html ?? parts.Text)?.ContentType.Charset;
            if (charset != null) mail.BodyEncoding = MimeParts.EncodingOf(charset);
            foreach (var a in MailAddressCollection.Of(mime.To)) mail.To.Add(a);
            foreach (var a in MailAddressCollection.Of(mime.Cc)) mail.CC.Add(a);
            foreach (var a in MailAddressCollection.Of(mime.Bcc)) mail.Bcc.Add(a);
            foreach (var a in MailAddressCollection.Of(mime.ReplyTo)) mail.ReplyToList.Add(a);
            foreach (var part in parts.Attachments) mail.Attachments.Add(new Attachment(part, MimeParts.Bytes(part)));
            foreach (var part in parts.Messages) mail.Attachments.Add(new Attachment(part, MimeParts.Bytes(part.Message)));
            foreach (var part in parts.Related)
            {
                var resource = new LinkedResource { Data = MimeParts.Bytes(part), ContentId = part.ContentId };
                resource.ContentType.Name = MimeParts.FileName(part) ?? "";
                mail.LinkedResources.Add(resource);
            }
            string priority = (mime.Headers["X-Priority"] ?? mime.Headers["Importance"] ?? "").Trim().ToLowerInvariant();
            mail.Priority = priority.StartsWith("1") || priority.StartsWith("2") || priority == "high" ? MailPriority.High
                : priority.StartsWith("4") || priority.StartsWith("5") || priority == "low" ? MailPriority.Low : MailPriority.Normal;
            string sensitivity = (mime.Headers["Sensitivity"] ?? "").ToLowerInvariant();
            mail.Sensitivity = sensitivity == "personal" ? MailSensitivity.Personal : sensitivity == "private" ? MailSensitivity.Private
                : sensitivity == "company-confidential" ? MailSensitivity.CompanyConfidential : MailSensitivity.Normal;
            foreach (var header in mime.Headers.Where(h => !s_ownHeaders.Contains(h.Field)))
                mail.Headers.Add(header.Field, header.Value);
            return mail;
        }

        internal string PlainBody => !string.IsNullOrEmpty(Body) && Body != HtmlBody ? Body : null;
        internal string HtmlText => !string.IsNullOrEmpty(HtmlBody) ? HtmlBody : null;

        internal MimeMessage ToMime()
        {
            var mime = new MimeMessage(Headers.AllKeys.SelectMany(k => Headers.GetValues(k).Select(v => new Header(k, v))));
            if (From != null) mime.From.Add(From.ToMailbox());
            mime.To.AddRange(To.ToList());
            mime.Cc.AddRange(CC.ToList());
            mime.Bcc.AddRange(Bcc.ToList());
            mime.ReplyTo.AddRange(ReplyToList.ToList());
            mime.Subject = Subject ?? "";
            if (Date != DateTime.MinValue) mime.Date = new DateTimeOffset(Date);
            if (!string.IsNullOrEmpty(MessageId)) mime.Headers[HeaderId.MessageId] = MessageId;
            if (Priority != MailPriority.Normal)
            {
                mime.Headers["X-Priority"] = Priority == MailPriority.High ? "1 (Highest)" : "5 (Lowest)";
                mime.Importance = Priority == MailPriority.High ? MessageImportance.High : MessageImportance.Low;
            }
            if (Sensitivity != MailSensitivity.Normal)
                mime.Headers["Sensitivity"] = Sensitivity == MailSensitivity.CompanyConfidential ? "Company-Confidential" : Sensitivity.ToString();
            mime.Body = MimeParts.Build(PlainBody, HtmlText, BodyEncoding?.WebName ?? "utf-8",
                LinkedResources.Select(r => r.ToPart(false)),
                Attachments.Select(a => a.ToPart(!a.ContentDisposition.Inline)));
            return mime;
        }

        public void Save(string path, SaveOptions options)
        {
            if (options.Mhtml) SaveMhtml(path);
            else
            {
                var mapi = Mapi.MapiMessage.FromMailMessage(this, Mapi.MapiConversionOptions.UnicodeFormat);
                mapi.SetMessageFlags(mapi.Flags & ~Mapi.MapiMessageFlags.MSGFLAG_UNSENT); // a mail saved as it is, not a draft
                mapi.Save(path);
            }
        }

        /// <summary>MHTML: one HTML page (the header fields, then the body) with the inline items and
        /// attachments as the parts of a multipart/related body.</summary>
        void SaveMhtml(string path)
        {
            var head = new StringBuilder("<div style=\"font-family:Arial;font-size:10pt\">");
            void Line(string name, string value)
            {
                if (!string.IsNullOrEmpty(value))
                    head.Append("<b>").Append(name).Append(":</b> ").Append(WebUtility.HtmlEncode(value)).Append("<br/>\r\n");
            }
            Line("From", From == null ? null : From.ToMailbox().ToString());
            Line("Sent", Date == DateTime.MinValue ? null : Date.ToString("F"));
            Line("To", To.ToList().ToString());
            Line("Cc", CC.ToList().ToString());
            Line("Subject", Subject);
            Line("Attachments", string.Join("; ", Attachments.Select(a => a.Name)));
            head.Append("</div><hr/>\r\n");

            string html = HtmlText;
            if (html == null)
                html = "<html><body>" + head + "<div style=\"white-space:pre-wrap\">" + WebUtility.HtmlEncode(Body ?? "") + "</div></body></html>";
            else
            {
                int body = html.IndexOf("<body", StringComparison.OrdinalIgnoreCase);
                int at = body < 0 ? 0 : html.IndexOf('>', body) + 1;
                html = html.Insert(at, head.ToString());
            }

            var related = new MultipartRelated { MimeParts.NewText("html", html, BodyEncoding?.WebName ?? "utf-8") };
            foreach (var resource in LinkedResources) related.Add(resource.ToPart(false));
            foreach (var attachment in Attachments) related.Add(attachment.ToPart(true));
            var mhtml = new MimeMessage { Subject = Subject ?? "", Body = related };
            if (From != null) mhtml.From.Add(From.ToMailbox());
            mhtml.To.AddRange(To.ToList());
            mhtml.Cc.AddRange(CC.ToList());
            if (Date != DateTime.MinValue) mhtml.Date = new DateTimeOffset(Date);
            mhtml.WriteTo(path);
        }

        public void Dispose() { }
    }
}
