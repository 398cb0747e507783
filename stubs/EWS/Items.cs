// Stand-in for the EWS Managed API's items (Microsoft.Exchange.WebServices.dll). Save writes an item into the
// directory of its folder as <id>.xml, holding every property the caller set (in the order set); its attachments
// go to <id>.files/ and its MIME content to <id>.eml (<id>.ics for an appointment) beside it. Update rewrites them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace Microsoft.Exchange.WebServices.Data
{
    public enum BodyType { HTML, Text }
    public enum Importance { Low, Normal, High }
    public enum Sensitivity { Normal, Personal, Private, Confidential }
    public enum ItemFlagStatus { NotFlagged, Flagged, Complete }
    public enum LegacyFreeBusyStatus { Free, Tentative, Busy, OOF, WorkingElsewhere, NoData }
    public enum TaskStatus { NotStarted, InProgress, Completed, WaitingOnOthers, Deferred }
    public enum SendInvitationsMode { SendToNone }
    public enum SendInvitationsOrCancellationsMode { SendToNone }
    public enum ConflictResolutionMode { AutoResolve }
    public enum MapiPropertyType { Integer, String, SystemTime }
    public enum DefaultExtendedPropertySet { Address, Appointment }
    public enum PhysicalAddressKey { Business, Home, Other }
    public enum EmailAddressKey { EmailAddress1, EmailAddress2, EmailAddress3 }
    public enum ImAddressKey { ImAddress1 }
    public enum PhoneNumberKey
    {
        AssistantPhone, BusinessFax, BusinessPhone, BusinessPhone2, Callback, CarPhone, CompanyMainPhone, HomeFax, HomePhone,
        HomePhone2, Isdn, MobilePhone, OtherFax, OtherTelephone, Pager, PrimaryPhone, RadioPhone, Telex, TtyTddPhone
    }

    // A property value that writes itself into the item's XML.
    internal interface IXmlValue
    {
        XElement ToXml(string name);
    }

    internal static class Store
    {
        internal static string FileName(string name)
        {
            return Regex.Replace(name ?? "", "[\\\\/:*?\"<>|\\x00-\\x1f]", "_");
        }

        internal static XAttribute Attr(string name, object value)
        {
            return value == null ? null : new XAttribute(name, value);
        }

        internal static XElement ToXml(string name, object value)
        {
            if (value is IXmlValue x)
                return x.ToXml(name);
            return new XElement(name, value is TimeZoneInfo zone ? zone.Id : value);
        }
    }

    public abstract class Item
    {
        readonly ExchangeService service;
        readonly Dictionary<string, object> properties = new Dictionary<string, object>();
        string file;

        protected Item(ExchangeService service)
        {
            this.service = service;
        }

        protected T Get<T>([CallerMemberName] string name = null)
        {
            return properties.TryGetValue(name, out object value) ? (T)value : default(T);
        }

        protected void Set(object value, [CallerMemberName] string name = null)
        {
            properties[name] = value;
        }

        // A collection-valued property, made on first use.
        protected T Part<T>([CallerMemberName] string name = null) where T : new()
        {
            if (!properties.TryGetValue(name, out object value))
                properties[name] = value = new T();
            return (T)value;
        }

        public string Subject { get => Get<string>(); set => Set(value); }
        public MessageBody Body { get => Get<MessageBody>(); set => Set(value); }
        public StringList Categories => Part<StringList>();
        public Importance Importance { get => Get<Importance>(); set => Set(value); }
        public Sensitivity Sensitivity { get => Get<Sensitivity>(); set => Set(value); }
        public bool IsReminderSet { get => Get<bool>(); set => Set(value); }
        public int ReminderMinutesBeforeStart { get => Get<int>(); set => Set(value); }
        public DateTime ReminderDueBy { get => Get<DateTime>(); set => Set(value); }
        public Flag Flag => Part<Flag>();
        public MimeContent MimeContent { get => Get<MimeContent>(); set => Set(value); }
        public AttachmentCollection Attachments => Part<AttachmentCollection>();

        public void SetExtendedProperty(ExtendedPropertyDefinition extendedPropertyDefinition, object value)
        {
            Part<ExtendedPropertyCollection>("ExtendedProperties").Set(extendedPropertyDefinition, value);
        }

        public void Save(FolderId parentFolderId)
        {
            string dir = Path.Combine(service.MailboxPath(), parentFolderId.Path);
            if (!Directory.Exists(dir))
                throw new ServiceResponseException("The specified folder could not be found in the store.");
            file = Path.Combine(dir, Guid.NewGuid().ToString("N"));
            Write();
        }

        public void Update(ConflictResolutionMode conflictResolutionMode)
        {
            if (file == null)
                throw new ServiceLocalException("This operation can't be performed because this service object doesn't have an Id.");
            service.MailboxPath();
            Write();
        }

        void Write()
        {
            string id = Path.GetFileName(file), files = file + ".files";
            if (Directory.Exists(files))
                Directory.Delete(files, true);
            XElement item = new XElement(GetType().Name);
            foreach (KeyValuePair<string, object> p in properties)
            {
                if (p.Value is MimeContent mime)
                {
                    string ext = this is Appointment ? ".ics" : ".eml";
                    File.WriteAllBytes(file + ext, mime.Content ?? new byte[0]);
                    item.Add(new XElement(p.Key, Store.Attr("CharacterSet", mime.CharacterSet), id + ext));
                }
                else if (p.Value is AttachmentCollection attachments)
                {
                    if (attachments.Count > 0)
                        Directory.CreateDirectory(files);
                    item.Add(new XElement(p.Key, attachments.Select((a, i) =>
                    {
                        string name = i + "_" + Store.FileName(a.Name);
                        File.WriteAllBytes(Path.Combine(files, name), a.Content ?? new byte[0]);
                        return new XElement("FileAttachment", Store.Attr("Name", a.Name), id + ".files/" + name);
                    })));
                }
                else if (p.Value != null)
                    item.Add(Store.ToXml(p.Key, p.Value));
            }
            item.Save(file + ".xml");
        }
    }

    public class EmailMessage : Item
    {
        public EmailMessage(ExchangeService service) : base(service) { }

        public EmailAddressCollection ToRecipients => Part<EmailAddressCollection>();
        public EmailAddressCollection CcRecipients => Part<EmailAddressCollection>();
        public EmailAddressCollection BccRecipients => Part<EmailAddressCollection>();
        public EmailAddress From { get => Get<EmailAddress>(); set => Set(value); }
        public EmailAddress Sender { get => Get<EmailAddress>(); set => Set(value); }
        public bool IsRead { get => Get<bool>(); set => Set(value); }
    }

    public class MeetingMessage : EmailMessage
    {
        MeetingMessage() : base(null) { }
    }

    public class Contact : Item
    {
        public Contact(ExchangeService service) : base(service) { }

        public string AssistantName { get => Get<string>(); set => Set(value); }
        public DateTime Birthday { get => Get<DateTime>(); set => Set(value); }
        public string BusinessHomePage { get => Get<string>(); set => Set(value); }
        public StringList Children => Part<StringList>();
        public StringList Companies => Part<StringList>();
        public string CompanyName { get => Get<string>(); set => Set(value); }
        public string Department { get => Get<string>(); set => Set(value); }
        public KeyedEntries<EmailAddressKey, EmailAddress> EmailAddresses => Part<KeyedEntries<EmailAddressKey, EmailAddress>>();
        public string FileAs { get => Get<string>(); set => Set(value); }
        public string GivenName { get => Get<string>(); set => Set(value); }
        public KeyedEntries<ImAddressKey, string> ImAddresses => Part<KeyedEntries<ImAddressKey, string>>();
        public string JobTitle { get => Get<string>(); set => Set(value); }
        public string Manager { get => Get<string>(); set => Set(value); }
        public string MiddleName { get => Get<string>(); set => Set(value); }
        public string NickName { get => Get<string>(); set => Set(value); }
        public string OfficeLocation { get => Get<string>(); set => Set(value); }
        public KeyedEntries<PhoneNumberKey, string> PhoneNumbers => Part<KeyedEntries<PhoneNumberKey, string>>();
        public KeyedEntries<PhysicalAddressKey, PhysicalAddressEntry> PhysicalAddresses => Part<KeyedEntries<PhysicalAddressKey, PhysicalAddressEntry>>();
        public string Profession { get => Get<string>(); set => Set(value); }
        public string SpouseName { get => Get<string>(); set => Set(value); }
        public string Surname { get => Get<string>(); set => Set(value); }
        public DateTime WeddingAnniversary { get => Get<DateTime>(); set => Set(value); }

        // The picture is the attachment named ContactPicture.jpg; a new one replaces the old.
        public void SetContactPicture(byte[] content)
        {
            Attachments.RemoveAll(a => a.Name == "ContactPicture.jpg");
            Attachments.AddFileAttachment("ContactPicture.jpg", content);
        }
    }

    public class ContactGroup : Item
    {
        public ContactGroup(ExchangeService service) : base(service) { }

        public string DisplayName { get => Get<string>(); set => Set(value); }
        public GroupMemberCollection Members => Part<GroupMemberCollection>();
    }

    public class Appointment : Item
    {
        public Appointment(ExchangeService service) : base(service) { }

        public DateTime Start { get => Get<DateTime>(); set => Set(value); }
        public DateTime End { get => Get<DateTime>(); set => Set(value); }
        public TimeZoneInfo StartTimeZone { get => Get<TimeZoneInfo>(); set => Set(value); }
        public TimeZoneInfo EndTimeZone { get => Get<TimeZoneInfo>(); set => Set(value); }
        public bool IsAllDayEvent { get => Get<bool>(); set => Set(value); }
        public bool IsResponseRequested { get => Get<bool>(); set => Set(value); }
        public string Location { get => Get<string>(); set => Set(value); }
        public LegacyFreeBusyStatus LegacyFreeBusyStatus { get => Get<LegacyFreeBusyStatus>(); set => Set(value); }
        public Recurrence Recurrence { get => Get<Recurrence>(); set => Set(value); }
        public EmailAddressCollection RequiredAttendees => Part<EmailAddressCollection>();
        public EmailAddressCollection OptionalAttendees => Part<EmailAddressCollection>();

        public void Save(FolderId destinationFolderId, SendInvitationsMode sendInvitationsMode)
        {
            Save(destinationFolderId);
        }

        public void Update(ConflictResolutionMode conflictResolutionMode, SendInvitationsOrCancellationsMode sendInvitationsOrCancellationsMode)
        {
            Update(conflictResolutionMode);
        }
    }

    public class Task : Item
    {
        public Task(ExchangeService service) : base(service) { }

        public int ActualWork { get => Get<int>(); set => Set(value); }
        public int TotalWork { get => Get<int>(); set => Set(value); }
        public string BillingInformation { get => Get<string>(); set => Set(value); }
        public StringList Companies => Part<StringList>();
        public DateTime StartDate { get => Get<DateTime>(); set => Set(value); }
        public DateTime DueDate { get => Get<DateTime>(); set => Set(value); }
        public DateTime CompleteDate { get => Get<DateTime>(); set => Set(value); }
        public string Mileage { get => Get<string>(); set => Set(value); }
        public double PercentComplete { get => Get<double>(); set => Set(value); }
        public TaskStatus Status { get => Get<TaskStatus>(); set => Set(value); }
        public Recurrence Recurrence { get => Get<Recurrence>(); set => Set(value); }
    }

    public class MessageBody : IXmlValue
    {
        MessageBody(string text)
        {
            Text = text;
        }

        public BodyType BodyType { get; set; } = BodyType.HTML;
        public string Text { get; set; }

        public static implicit operator MessageBody(string text)
        {
            return text == null ? null : new MessageBody(text);
        }

        XElement IXmlValue.ToXml(string name) => new XElement(name, new XAttribute("BodyType", BodyType), Text);
    }

    public class MimeContent
    {
        public MimeContent(string characterSet, byte[] content)
        {
            CharacterSet = characterSet;
            Content = content;
        }

        public string CharacterSet { get; set; }
        public byte[] Content { get; set; }
    }

    public class EmailAddress : IXmlValue
    {
        public string Name { get; set; }
        public string Address { get; set; }

        public static implicit operator EmailAddress(string smtpAddress)
        {
            return new EmailAddress { Address = smtpAddress };
        }

        XElement IXmlValue.ToXml(string name) => new XElement(name, Store.Attr("Name", Name), Store.Attr("Address", Address));
    }

    public class EmailAddressCollection : List<EmailAddress>, IXmlValue
    {
        public void Add(string smtpAddress)
        {
            Add(new EmailAddress { Address = smtpAddress });
        }

        XElement IXmlValue.ToXml(string name) => Count == 0 ? null : new XElement(name, this.Select(a => Store.ToXml("EmailAddress", a)));
    }

    public class StringList : List<string>, IXmlValue
    {
        XElement IXmlValue.ToXml(string name) => Count == 0 ? null : new XElement(name, this.Select(s => new XElement("String", s)));
    }

    // The keyed properties of a contact (phone numbers, addresses ...), written as <Entry Key="...">.
    public class KeyedEntries<TKey, TValue> : Dictionary<TKey, TValue>, IXmlValue
    {
        XElement IXmlValue.ToXml(string name) => Count == 0 ? null : new XElement(name, this.Select(e =>
        {
            XElement entry = Store.ToXml("Entry", e.Value);
            entry.SetAttributeValue("Key", e.Key);
            return entry;
        }));
    }

    public class PhysicalAddressEntry : IXmlValue
    {
        public string Street { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string PostalCode { get; set; }
        public string CountryOrRegion { get; set; }

        XElement IXmlValue.ToXml(string name) => new XElement(name, Store.Attr("Street", Street), Store.Attr("City", City),
            Store.Attr("State", State), Store.Attr("PostalCode", PostalCode), Store.Attr("CountryOrRegion", CountryOrRegion));
    }

    public class GroupMember : IXmlValue
    {
        readonly string name, smtpAddress;

        public GroupMember(string name, string smtpAddress)
        {
            this.name = name;
            this.smtpAddress = smtpAddress;
        }

        XElement IXmlValue.ToXml(string element) => new XElement(element, Store.Attr("Name", name), Store.Attr("Address", smtpAddress));
    }

    public class GroupMemberCollection : List<GroupMember>, IXmlValue
    {
        XElement IXmlValue.ToXml(string name) => Count == 0 ? null : new XElement(name, this.Select(m => Store.ToXml("Member", m)));
    }

    public class Flag : IXmlValue
    {
        public ItemFlagStatus FlagStatus { get; set; }
        public DateTime DueDate { get; set; }

        XElement IXmlValue.ToXml(string name) => new XElement(name, new XAttribute("FlagStatus", FlagStatus),
            DueDate == default(DateTime) ? null : new XAttribute("DueDate", DueDate));
    }

    public class FileAttachment
    {
        internal FileAttachment(string name, byte[] content)
        {
            Name = name;
            Content = content;
        }

        public string Name { get; }
        internal byte[] Content { get; }
    }

    public class AttachmentCollection : List<FileAttachment>
    {
        public FileAttachment AddFileAttachment(string name, byte[] content)
        {
            FileAttachment attachment = new FileAttachment(name, content);
            Add(attachment);
            return attachment;
        }
    }

    public class ExtendedPropertyDefinition
    {
        internal readonly DefaultExtendedPropertySet? PropertySet;
        internal readonly int Tag;
        internal readonly MapiPropertyType MapiType;

        public ExtendedPropertyDefinition(int tag, MapiPropertyType mapiType)
        {
            Tag = tag;
            MapiType = mapiType;
        }

        public ExtendedPropertyDefinition(DefaultExtendedPropertySet propertySet, int id, MapiPropertyType mapiType) : this(id, mapiType)
        {
            PropertySet = propertySet;
        }
    }

    // Extended properties, written as <ExtendedProperty Tag="0x0E06" Type="SystemTime"> (named ones with PropertySet and Id).
    internal class ExtendedPropertyCollection : List<KeyValuePair<ExtendedPropertyDefinition, object>>, IXmlValue
    {
        internal void Set(ExtendedPropertyDefinition definition, object value)
        {
            RemoveAll(p => p.Key.PropertySet == definition.PropertySet && p.Key.Tag == definition.Tag);
            Add(new KeyValuePair<ExtendedPropertyDefinition, object>(definition, value));
        }

        XElement IXmlValue.ToXml(string name) => new XElement(name, this.Select(p => new XElement("ExtendedProperty",
            Store.Attr("PropertySet", p.Key.PropertySet), new XAttribute(p.Key.PropertySet == null ? "Tag" : "Id", "0x" + p.Key.Tag.ToString("X4")),
            new XAttribute("Type", p.Key.MapiType), p.Value)));
    }
}
