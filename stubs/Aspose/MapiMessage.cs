// Stand-in for Aspose.Email.Mapi (MapiMessage and its properties; Aspose's commercial MSG library):
// reads Outlook MSG files through MsgReader and writes them through MsgKit. Only the members the
// project calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using MsgKit;
using MsgKit.Enums;
using Storage = MsgReader.Outlook.Storage;
using RecipientType = MsgReader.Outlook.RecipientType;

namespace Aspose.Email.Mapi
{
    public enum BodyContentType { PlainText = 1, Html = 2, Rtf = 3 }

    public enum OutlookMessageFormat { Ascii, Unicode }

    [Flags]
    public enum MapiMessageFlags { MSGFLAG_UNSENT = 0x8 }

    public enum MapiPropertyType { PT_MV_UNICODE = 0x101F }

    /// <summary>Property tags: id in the high word, type in the low word.</summary>
    public static class MapiPropertyTag
    {
        public const long PR_SENSITIVITY = 0x00360003;
        public const long PR_TRANSPORT_MESSAGE_HEADERS = 0x007D001F;
        public const long PR_HTML = 0x10130102;
        public const long PR_CREATION_TIME = 0x30070040;
        public const long PR_LAST_MODIFICATION_TIME = 0x30080040;
        public const long PR_KEYWORD = 0x3A0B001F;
        public const long PR_KEYWORD_W = 0x3A0B001F;
    }

    public class MapiConversionOptions
    {
        public bool UseBodyCompression { get; set; }
        public OutlookMessageFormat Format { get; set; }
        public static MapiConversionOptions UnicodeFormat => new MapiConversionOptions { Format = OutlookMessageFormat.Unicode };
    }

    public class MapiProperty
    {
        internal readonly long Tag;
        internal readonly byte[] Data;
        internal readonly IList Values;

        public MapiProperty(long tag, byte[] data) { Tag = tag; Data = data; }
        public MapiProperty(long tag, IList values) { Tag = tag; Values = values; }

        internal ushort Id => (ushort)(Tag >> 16);
        internal ushort Type => (ushort)(Tag & 0xFFFF);

        /// <summary>The value in the form MsgKit takes for the property's type.</summary>
        internal object Value
        {
            get
            {
                switch (Type)
                {
                    case 0x001F: return Encoding.Unicode.GetString(Data).TrimEnd('\0');
                    case 0x0003: return BitConverter.ToInt32(Data, 0);
                    case 0x000B: return Data[0] != 0;
                    case 0x0040: return DateTime.FromFileTimeUtc(BitConverter.ToInt64(Data, 0));
                    case 0x101F: return Values.Cast<object>().Select(v => v?.ToString()).ToArray();
                    default: return Data;
                }
            }
        }
    }

    public class MapiPropertyCollection
    {
        readonly MapiPropertyContainer m_owner;
        internal readonly Dictionary<long, MapiProperty> Items = new Dictionary<long, MapiProperty>();
        internal MapiPropertyCollection(MapiPropertyContainer owner) { m_owner = owner; }

        public bool Remove(long tag)
        {
            if (tag == MapiPropertyTag.PR_HTML && m_owner is MapiMessage message) message.m_html = null;
            return Items.Remove(tag);
        }
    }

    public class MapiPropertyContainer
    {
        public MapiPropertyContainer() { Properties = new MapiPropertyCollection(this); }
        public MapiPropertyCollection Properties { get; }
        public void SetProperty(MapiProperty property) => Properties.Items[property.Tag] = property;
    }

    public class MapiNamedPropertyMappingStorage
    {
        internal readonly Dictionary<long, KeyValuePair<string, Guid>> Names = new Dictionary<long, KeyValuePair<string, Guid>>();
        int m_next = 0x8000;

        public long GetNextAvailablePropertyId(MapiPropertyType type) => ((long)m_next++ << 16) | (long)type;

        public void AddNamedPropertyMapping(MapiProperty property, string name, Guid guid) =>
            Names[property.Tag] = new KeyValuePair<string, Guid>(name, guid);
    }

    public class MapiMessageItemBase : MapiPropertyContainer, IDisposable
    {
        public MapiNamedPropertyMappingStorage NamedPropertyMapping { get; } = new MapiNamedPropertyMappingStorage();
        public void Dispose() { }
    }

    public class FollowUpOptions
    {
        internal readonly string Request;
        internal readonly DateTime Start, Due;
        public FollowUpOptions(string flagRequest, DateTime startDate, DateTime dueDate) { Request = flagRequest; Start = startDate; Due = dueDate; }
    }

    public static class FollowUpManager
    {
        public static void SetOptions(MapiMessage message, FollowUpOptions options) => message.m_followUp = options;
    }

    public class MapiAttachment
    {
        // string properties by property id (0x3707 long name, 0x3704 short name, 0x3001 display name, 0x3703 extension, 0x3712 content id)
        readonly Dictionary<int, string> m_strings = new Dictionary<int, string>();
        internal byte[] Data;
        internal bool Inline;

        internal MapiAttachment(string longName, string shortName, string displayName, string extension, string contentId, byte[] data, bool inline)
        {
            m_strings[0x3707] = longName;
            m_strings[0x3704] = shortName;
            m_strings[0x3001] = displayName;
            m_strings[0x3703] = extension;
            m_strings[0x3712] = contentId;
            Data = data;
            Inline = inline;
        }

        public string LongFileName => m_strings[0x3707];
        public string FileName => m_strings[0x3704];
        public string DisplayName => m_strings[0x3001];
        public string Extension => m_strings[0x3703];
        public byte[] BinaryData => Data;
        public void Save(string path) => File.WriteAllBytes(path, Data);
        public string GetPropertyString(long tag) => m_strings.TryGetValue((int)(tag >> 16), out var value) ? value : null;
    }

    public class MapiAttachmentCollection : List<MapiAttachment> { }

    public class MapiMessage : MapiMessageItemBase
    {
        class Recipient { public string Name, Email; public RecipientType Type; }

        string m_subject, m_topic, m_text, m_rtf, m_senderEmail, m_senderName, m_senderType, m_messageId, m_headers;
        internal string m_html;
        string m_displayTo, m_displayCc, m_displayBcc;
        readonly List<Recipient> m_recipients = new List<Recipient>();
        internal FollowUpOptions m_followUp;
        BodyContentType m_bodyType = BodyContentType.PlainText;
        NameValueCollection m_headerValues = new NameValueCollection();
        MessageImportance m_importance = MessageImportance.IMPORTANCE_NORMAL;

        public string Subject => m_subject ?? "";
        public string ConversationTopic => m_topic ?? "";
        public DateTime ClientSubmitTime { get; set; }
        public DateTime DeliveryTime { get; set; }
        public BodyContentType BodyType => m_bodyType;
        public string Body => m_text ?? "";
        public string BodyHtml => m_html ?? (m_rtf != null ? RtfPipe.Rtf.ToHtml(m_rtf) : null);
        public string BodyRtf => m_rtf;
        public string DisplayTo => m_displayTo ?? Display(RecipientType.To);
        public string DisplayCc => m_displayCc ?? Display(RecipientType.Cc);
        public string DisplayBcc => m_displayBcc ?? Display(RecipientType.Bcc);
        public string SenderEmailAddress => m_senderEmail ?? "";
        public string SenderName => m_senderName ?? "";
        public string SenderAddressType => m_senderType ?? "";
        public string SentRepresentingEmailAddress { get; set; }
        public string SentRepresentingName { get; set; }
        public string[] Categories { get; set; }
        public MapiMessageFlags Flags { get; private set; }
        public MapiAttachmentCollection Attachments { get; } = new MapiAttachmentCollection();
        public string InternetMessageId => m_messageId ?? "";
        public string TransportMessageHeaders => m_headers ?? "";
        public NameValueCollection Headers => m_headerValues;

        string Display(RecipientType type) =>
            string.Join("; ", m_recipients.Where(r => r.Type == type).Select(r => string.IsNullOrEmpty(r.Name) ? r.Email : r.Name));

        public void SetMessageFlags(MapiMessageFlags flags) => Flags = flags;

        public void SetBodyContent(string content, BodyContentType type)
        {
            m_bodyType = type;
            if (type == BodyContentType.PlainText) m_text = content;
            else if (type == BodyContentType.Html) m_html = content;
            else m_rtf = content;
        }

        public static MapiMessage FromFile(string path)
        {
            var mapi = new MapiMessage();
            using (var msg = new Storage.Message(path, FileAccess.Read))
            {
                mapi.m_subject = msg.Subject;
                mapi.m_topic = msg.ConversationTopic;
                mapi.ClientSubmitTime = msg.SentOn?.UtcDateTime ?? DateTime.MinValue;
                mapi.DeliveryTime = msg.ReceivedOn?.UtcDateTime ?? DateTime.MinValue;
                mapi.m_text = msg.BodyText;
                mapi.m_rtf = msg.BodyRtf;
                bool rtfOnly = mapi.m_rtf != null && !mapi.m_rtf.Contains("\\fromtext") && !mapi.m_rtf.Contains("\\fromhtml");
                bool html = msg.GetMapiProperty("1013") != null || (mapi.m_rtf != null && mapi.m_rtf.Contains("\\fromhtml"));
                mapi.m_bodyType = html ? BodyContentType.Html : rtfOnly ? BodyContentType.Rtf : BodyContentType.PlainText;
                if (html) mapi.m_html = msg.BodyHtml;
                mapi.m_senderEmail = msg.Sender?.Email;
                mapi.m_senderName = msg.Sender?.DisplayName;
                mapi.m_senderType = msg.GetMapiProperty("0C1E") as string;
                mapi.m_displayTo = msg.GetMapiProperty("0E04") as string;
                mapi.m_displayCc = msg.GetMapiProperty("0E03") as string;
                mapi.m_displayBcc = msg.GetMapiProperty("0E02") as string;
                foreach (var r in msg.Recipients)
                    mapi.m_recipients.Add(new Recipient { Name = r.DisplayName, Email = r.Email, Type = r.Type ?? RecipientType.To });
                mapi.m_headers = msg.TransportMessageHeaders;
                mapi.m_messageId = msg.GetMapiProperty("1035") as string ?? msg.Headers?.MessageId;
                if (msg.Headers != null) mapi.m_headerValues = msg.Headers.RawHeaders;
                foreach (var item in msg.Attachments)
                {
                    if (item is Storage.Attachment a)
                        mapi.Attachments.Add(new MapiAttachment(a.FileName, a.GetMapiProperty("3704") as string, a.GetMapiProperty("3001") as string,
                            a.GetMapiProperty("3703") as string, a.ContentId, a.Data, a.IsInline));
                    else if (item is Storage.Message embedded)
                    {
                        var data = new MemoryStream();
                        embedded.Save(data);
                        string name = embedded.FileName ?? (embedded.Subject ?? "message") + ".msg";
                        mapi.Attachments.Add(new MapiAttachment(name, null, Path.GetFileNameWithoutExtension(name), ".msg", null, data.ToArray(), false));
                    }
                }
            }
            return mapi;
        }

        public static MapiMessage FromMailMessage(MailMessage mail, MapiConversionOptions options)
        {
            var mapi = new MapiMessage
            {
                m_subject = mail.Subject,
                m_senderEmail = mail.From?.Address,
                m_senderName = mail.From?.DisplayName,
                m_senderType = "SMTP",
                m_text = mail.PlainBody,
                m_html = mail.HtmlText,
                m_messageId = mail.MessageId,
                ClientSubmitTime = mail.Date == DateTime.MinValue ? DateTime.MinValue : mail.Date.ToUniversalTime(),
                DeliveryTime = mail.Date == DateTime.MinValue ? DateTime.MinValue : mail.Date.ToUniversalTime(),
                Flags = MapiMessageFlags.MSGFLAG_UNSENT,
                m_importance = mail.Priority == MailPriority.High ? MessageImportance.IMPORTANCE_HIGH
                    : mail.Priority == MailPriority.Low ? MessageImportance.IMPORTANCE_LOW : MessageImportance.IMPORTANCE_NORMAL,
            };
            mapi.m_bodyType = mapi.m_html != null ? BodyContentType.Html : BodyContentType.PlainText;
            void AddAll(MailAddressCollection list, RecipientType type)
            {
                foreach (var a in list) mapi.m_recipients.Add(new Recipient { Name = a.DisplayName, Email = a.Address, Type = type });
            }
            AddAll(mail.To, RecipientType.To);
            AddAll(mail.CC, RecipientType.Cc);
            AddAll(mail.Bcc, RecipientType.Bcc);
            var mime = mail.ToMime();
            mime.Body = null;
            mapi.m_headers = Stubs.Common.MimeParts.HeaderBlock(mime);
            if (mail.Sensitivity != MailSensitivity.Normal)
                mapi.SetProperty(new MapiProperty(MapiPropertyTag.PR_SENSITIVITY, BitConverter.GetBytes((int)mail.Sensitivity)));
            foreach (var a in mail.Attachments)
                mapi.Attachments.Add(new MapiAttachment(a.Name, null, a.Name, Path.GetExtension(a.Name ?? ""), a.ContentId, a.Data, a.ContentDisposition.Inline));
            foreach (var r in mail.LinkedResources)
                mapi.Attachments.Add(new MapiAttachment(r.ContentType.Name, null, r.ContentType.Name, Path.GetExtension(r.ContentType.Name ?? ""), r.ContentId, r.Data, true));
            return mapi;
        }

        static readonly ConstructorInfo s_tagConstructor = typeof(PropertyTags.PropertyTag).GetConstructors(BindingFlags.NonPublic | BindingFlags.Instance)[0];

        static PropertyTags.PropertyTag Tag(ushort id, PropertyType type) => (PropertyTags.PropertyTag)s_tagConstructor.Invoke(new object[] { id, type });

        public void Save(string path, SaveOptions options) => Save(path);

        /// <summary>Writes the message as an Outlook MSG file through MsgKit.</summary>
        public void Save(string path)
        {
            var sender = new Sender(m_senderEmail ?? "", m_senderName ?? "", AddressType.Smtp, MessageFormat.TextAndHtml, false, true);
            var representing = string.IsNullOrEmpty(SentRepresentingEmailAddress) && string.IsNullOrEmpty(SentRepresentingName) ? null
                : new Representing(SentRepresentingEmailAddress ?? "", SentRepresentingName ?? "", AddressType.Smtp);
            bool draft = (Flags & MapiMessageFlags.MSGFLAG_UNSENT) != 0;
            using (var email = new MsgKit.Email(sender, representing, m_subject ?? "", draft, false, false))
            {
                foreach (var r in m_recipients)
                    email.Recipients.AddRecipient(r.Email ?? "", r.Name ?? "", AddressType.Smtp,
                        r.Type == RecipientType.Cc ? MsgKit.Enums.RecipientType.Cc : r.Type == RecipientType.Bcc ? MsgKit.Enums.RecipientType.Bcc : MsgKit.Enums.RecipientType.To,
                        MapiObjectType.MAPI_MAILUSER, RecipientRowDisplayType.MessagingUser);
                email.BodyText = m_text;
                email.BodyHtml = m_html;
                if (m_rtf != null) { email.BodyRtf = m_rtf; email.BodyRtfCompressed = true; }
                if (ClientSubmitTime != DateTime.MinValue) email.SentOn = ClientSubmitTime;
                if (DeliveryTime != DateTime.MinValue) email.ReceivedOn = DeliveryTime;
                if (!string.IsNullOrEmpty(m_messageId)) email.InternetMessageId = m_messageId;
                if (!string.IsNullOrEmpty(m_headers)) email.TransportMessageHeadersText = m_headers;
                email.Importance = m_importance;
                foreach (var a in Attachments)
                    email.Attachments.Add(new MemoryStream(a.Data ?? new byte[0]), a.LongFileName ?? a.DisplayName ?? "attachment", -1, a.Inline, a.GetPropertyString(0x3712001F));

                // MsgKit writes named properties by number only: the categories ("Keywords" of PS_PUBLIC_STRINGS)
                // go under their numbered twin PidLidCategories; PR_KEYWORD_W holds them too where the caller sets it
                object categories = Categories != null && Categories.Length > 0 ? Categories : null;
                foreach (var p in Properties.Items.Values)
                {
                    if (p.Tag == MapiPropertyTag.PR_TRANSPORT_MESSAGE_HEADERS)
                        email.TransportMessageHeadersText = (string)p.Value;
                    else if (NamedPropertyMapping.Names.TryGetValue(p.Tag, out var name))
                    {
                        if (name.Key == "Keywords" && name.Value == NamedPropertyTags.PidLidCategories.Guid) categories = p.Value;
                    }
                    else
                        email.AddProperty(Tag(p.Id, (PropertyType)p.Type), p.Value, PropertyFlags.PROPATTR_READABLE | PropertyFlags.PROPATTR_WRITABLE);
                }
                if (categories != null)
                    email.AddProperty(new NamedPropertyTag(0x9000, "PidLidCategories", NamedPropertyTags.PidLidCategories.Guid, PropertyType.PT_MV_UNICODE), categories);
                if (m_followUp != null)
                {
                    email.AddProperty(new NamedPropertyTag(0x8530, "PidLidFlagRequest", new Guid("00062008-0000-0000-C000-000000000046"), PropertyType.PT_UNICODE), m_followUp.Request ?? "");
                    if (m_followUp.Start != DateTime.MinValue) email.AddProperty(NamedPropertyTags.PidLidTaskStartDate, m_followUp.Start);
                    if (m_followUp.Due != DateTime.MinValue) email.AddProperty(NamedPropertyTags.PidLidTaskDueDate, m_followUp.Due);
                    email.AddProperty(Tag(0x1090, PropertyType.PT_LONG), 2, PropertyFlags.PROPATTR_READABLE | PropertyFlags.PROPATTR_WRITABLE);
                }
                email.Save(path);
            }
            PatchFixedSizeProperties(path);
        }

        /// <summary>MsgKit writes its own creation/modification times over the ones set here: put the fixed-size
        /// values set by the caller (numbers, dates, flags) back into the saved file's property stream.</summary>
        void PatchFixedSizeProperties(string path)
        {
            var values = Properties.Items.Values.Where(p => p.Data != null && p.Data.Length <= 8 && (p.Type == 0x0003 || p.Type == 0x000B || p.Type == 0x0014 || p.Type == 0x0040))
                .ToDictionary(p => (uint)p.Tag);
            if (values.Count == 0) return;
            using (var root = OpenMcdf.RootStorage.Open(path, FileMode.Open))
            using (var stream = root.OpenStream("__properties_version1.0"))
            {
                var entry = new byte[16];
                for (long at = 32; at + 16 <= stream.Length; at += 16)
                {
                    stream.Position = at;
                    stream.Read(entry, 0, 16);
                    if (!values.TryGetValue(BitConverter.ToUInt32(entry, 0), out var p)) continue;
                    var value = new byte[8];
                    Array.Copy(p.Data, value, p.Data.Length);
                    stream.Position = at + 8;
                    stream.Write(value, 0, 8);
                }
            }
        }
    }
}
