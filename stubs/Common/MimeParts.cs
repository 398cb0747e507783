// Shared helper of the MIME stand-ins (Chilkat, MailBee, Aspose): sorts the parts of a MIME body
// the way those libraries present them and builds a MIME body back, all through MimeKit.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using MimeKit;
using MimeKit.IO;

namespace Stubs.Common
{
    internal class MimeParts
    {
        public TextPart Text, Html;
        public List<MimePart> Attachments = new List<MimePart>();
        public List<MimePart> Related = new List<MimePart>();
        public List<MessagePart> Messages = new List<MessagePart>();

        public static MimeParts Of(MimeEntity body)
        {
            var parts = new MimeParts();
            parts.Walk(body, false);
            return parts;
        }

        void Walk(MimeEntity entity, bool related)
        {
            if (entity is MessagePart message)
                Messages.Add(message);
            else if (entity is MultipartRelated mr)
            {
                var root = mr.Root;
                if (root != null) Walk(root, false);
                foreach (var child in mr.Where(c => c != root)) Walk(child, true);
            }
            else if (entity is Multipart multipart)
                foreach (var child in multipart) Walk(child, related);
            else if (entity is MimePart part)
            {
                bool named = !part.IsAttachment && FileName(part) == null;
                if (part is TextPart text && named && text.IsHtml && Html == null) Html = text;
                else if (part is TextPart plain && named && plain.IsPlain && Text == null) Text = plain;
                else if (related && !part.IsAttachment) Related.Add(part);
                else Attachments.Add(part);
            }
        }

        public static string FileName(MimeEntity part) => part.ContentDisposition?.FileName ?? part.ContentType.Name;

        public static byte[] Bytes(MimePart part)
        {
            using (var stream = new MemoryStream())
            {
                part.Content?.DecodeTo(stream);
                return stream.ToArray();
            }
        }

        public static byte[] Bytes(MimeMessage message)
        {
            using (var stream = new MemoryStream())
            {
                message.WriteTo(stream);
                return stream.ToArray();
            }
        }

        public static long Measure(MimeMessage message)
        {
            using (var stream = new MeasuringStream())
            {
                message.WriteTo(stream);
                return stream.Length;
            }
        }

        public static MimePart NewPart(string fileName, byte[] data, bool attachment)
        {
            return new MimePart(MimeTypes.GetMimeType(fileName ?? ""))
            {
                Content = new MimeContent(new MemoryStream(data ?? new byte[0])),
                ContentDisposition = new ContentDisposition(attachment ? ContentDisposition.Attachment : ContentDisposition.Inline),
                ContentTransferEncoding = ContentEncoding.Base64,
                FileName = fileName
            };
        }

        /// <summary>A mail file (message/rfc822) as an attached message, anything else as a plain part.</summary>
        public static MimeEntity NewEntity(string fileName, byte[] data, bool attachment)
        {
            var part = NewPart(fileName, data, attachment);
            if (part.ContentType.MimeType != "message/rfc822") return part;
            try
            {
                return new MessagePart { Message = MimeMessage.Load(new MemoryStream(data)), ContentDisposition = part.ContentDisposition };
            }
            catch (FormatException) { return part; }
        }

        public static Encoding EncodingOf(string charset)
        {
            try { return string.IsNullOrEmpty(charset) ? Encoding.UTF8 : Encoding.GetEncoding(charset); }
            catch (ArgumentException) { return Encoding.UTF8; }
        }

        public static TextPart NewText(string subtype, string text, string charset)
        {
            var part = new TextPart(subtype);
            part.SetText(EncodingOf(charset), text ?? "");
            return part;
        }

        /// <summary>text and/or html (html with its related parts), then attachments, as one MIME body.</summary>
        public static MimeEntity Build(string text, string html, string charset, IEnumerable<MimeEntity> related, IEnumerable<MimeEntity> attachments)
        {
            MimeEntity htmlNode = null;
            if (html != null)
            {
                htmlNode = NewText("html", html, charset);
                var rel = related?.ToList();
                if (rel != null && rel.Count > 0)
                {
                    var mr = new MultipartRelated { htmlNode };
                    foreach (var r in rel) mr.Add(r);
                    htmlNode = mr;
                }
            }
            MimeEntity body;
            if (html != null && text != null)
                body = new MultipartAlternative { NewText("plain", text, charset), htmlNode };
            else
                body = htmlNode ?? NewText("plain", text ?? "", charset);

            var att = attachments?.ToList();
            if (att == null || att.Count == 0) return body;
            var mixed = new Multipart("mixed") { body };
            foreach (var a in att) mixed.Add(a);
            return mixed;
        }

        /// <summary>The message's header lines, its body's Content-* lines included.</summary>
        public static string HeaderBlock(MimeMessage message)
        {
            var sb = new StringBuilder();
            foreach (var header in message.Body == null ? message.Headers : message.Headers.Concat(message.Body.Headers))
                sb.Append(header.Field).Append(": ").Append(header.Value).Append("\r\n");
            return sb.ToString();
        }

        /// <summary>Addresses separated by ',' or ';'; text that is no address is kept as a name.</summary>
        public static InternetAddressList Addresses(string text)
        {
            if (InternetAddressList.TryParse(text ?? "", out var list) || InternetAddressList.TryParse((text ?? "").Replace(';', ','), out list))
                return new InternetAddressList(list.Mailboxes);
            list = new InternetAddressList();
            if (!string.IsNullOrWhiteSpace(text)) list.Add(new MailboxAddress(text.Trim(), ""));
            return list;
        }
    }
}
