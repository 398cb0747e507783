// Stands in for Outlook Redemption's RDOMail (a MAPI message in a PST or an Exchange mailbox). Not the real
// library: Save() writes the item, with its properties, recipients, recurrence and attachments (embedded
// items nested), as one XML file "<EntryID>.xml" in its folder's directory on this machine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace Redemption
{
    public class RDOMail : RDOProps
    {
        internal RDOFolder m_folder;
        internal rdoItemType m_kind;
        internal RDORecurrencePattern m_recurrence;
        internal readonly List<RDOAddressEntry> m_members = new List<RDOAddressEntry>();

        public RDOAttachments Attachments { get; } = new RDOAttachments();
        public RDORecipients Recipients { get; } = new RDORecipients();
        /// <summary>Name of the item's file in its folder; empty until the item is saved.</summary>
        public string EntryID { get; internal set; } = "";

        public bool AlternateRecipientAllowed { get => Get<bool>(); set => Set(value); }
        public bool AutoForwarded { get => Get<bool>(); set => Set(value); }
        public string BCC { get => Get<string>(); set => Set(value); }
        public string BillingInformation { get => Get<string>(); set => Set(value); }
        public string Body { get => Get<string>(); set => Set(value); }
        public int BodyFormat { get => Get<int>(); set => Set(value); }
        public string Categories { get => Get<string>(); set => Set(value); }
        public string CC { get => Get<string>(); set => Set(value); }
        public string Companies { get => Get<string>(); set => Set(value); }
        public string ConversationIndex { get => Get<string>(); set => Set(value); }
        public string ConversationTopic { get => Get<string>(); set => Set(value); }
        public DateTime DeferredDeliveryTime { get => Get<DateTime>(); set => Set(value); }
        public bool DeleteAfterSubmit { get => Get<bool>(); set => Set(value); }
        public bool DownloadPictures { get => Get<bool>(); set => Set(value); }
        public DateTime ExpiryTime { get => Get<DateTime>(); set => Set(value); }
        public DateTime FlagDueBy { get => Get<DateTime>(); set => Set(value); }
        public int FlagIcon { get => Get<int>(); set => Set(value); }
        public string FlagRequest { get => Get<string>(); set => Set(value); }
        public int FlagStatus { get => Get<int>(); set => Set(value); }
        public bool HidePaperClip { get => Get<bool>(); set => Set(value); }
        public string HTMLBody { get => Get<string>(); set => Set(value); }
        public int Importance { get => Get<int>(); set => Set(value); }
        public int InternetCodepage { get => Get<int>(); set => Set(value); }
        public string MessageClass { get => Get<string>(); set => Set(value); }
        public string Mileage { get => Get<string>(); set => Set(value); }
        public bool NoAging { get => Get<bool>(); set => Set(value); }
        public bool OriginatorDeliveryReportRequested { get => Get<bool>(); set => Set(value); }
        public bool ReadReceiptRequested { get => Get<bool>(); set => Set(value); }
        public string ReceivedByEntryID { get => Get<string>(); set => Set(value); }
        public string ReceivedByName { get => Get<string>(); set => Set(value); }
        public string ReceivedOnBehalfOfEntryID { get => Get<string>(); set => Set(value); }
        public string ReceivedOnBehalfOfName { get => Get<string>(); set => Set(value); }
        public DateTime ReceivedTime { get => Get<DateTime>(); set => Set(value); }
        public bool RecipientReassignmentProhibited { get => Get<bool>(); set => Set(value); }
        public bool ReminderOverrideDefault { get => Get<bool>(); set => Set(value); }
        public bool ReminderPlaySound { get => Get<bool>(); set => Set(value); }
        public bool ReminderSet { get => Get<bool>(); set => Set(value); }
        public string ReminderSoundFile { get => Get<string>(); set => Set(value); }
        public DateTime ReminderTime { get => Get<DateTime>(); set => Set(value); }
        public string RTFBody { get => Get<string>(); set => Set(value); }
        public string SenderEmailAddress { get => Get<string>(); set => Set(value); }
        public string SenderEmailType { get => Get<string>(); set => Set(value); }
        public string SenderEntryID { get => Get<string>(); set => Set(value); }
        public string SenderName { get => Get<string>(); set => Set(value); }
        public int Sensitivity { get => Get<int>(); set => Set(value); }
        public bool Sent { get => Get<bool>(); set => Set(value); }
        public DateTime SentOn { get => Get<DateTime>(); set => Set(value); }
        public string SentOnBehalfOfEmailAddress { get => Get<string>(); set => Set(value); }
        public string SentOnBehalfOfEmailType { get => Get<string>(); set => Set(value); }
        public string SentOnBehalfOfEntryID { get => Get<string>(); set => Set(value); }
        public string SentOnBehalfOfName { get => Get<string>(); set => Set(value); }
        public string Subject { get => Get<string>(); set => Set(value); }
        public string To { get => Get<string>(); set => Set(value); }
        public bool UnRead { get => Get<bool>(); set => Set(value); }
        public string VotingOptions { get => Get<string>(); set => Set(value); }
        public string VotingResponse { get => Get<string>(); set => Set(value); }

        public void Save()
        {
            if (m_folder == null) return; // an embedded copy lives in its parent's file
            if (EntryID.Length == 0) EntryID = DateTime.UtcNow.ToString("yyyyMMddHHmmssfffffff") + "-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            try
            {
                XmlWriterSettings settings = new XmlWriterSettings { Indent = true, NewLineHandling = NewLineHandling.Entitize };
                using (XmlWriter w = XmlWriter.Create(Path.Combine(m_folder.m_dir, EntryID + ".xml"), settings))
                    ToXml().Save(w);
            }
            catch (IOException ex) when ((ex.HResult & 0xFFFF) == 0x70 || (ex.HResult & 0xFFFF) == 0x27 || ex.Message.IndexOf("disk full", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                throw MapiError("MAPI_E_NOT_ENOUGH_DISK", unchecked((int)0x8004010D), ex.Message);
            }
        }

        public void Delete(redDeleteFlags DeleteFlags)
        {
            if (m_folder != null && EntryID.Length > 0) File.Delete(Path.Combine(m_folder.m_dir, EntryID + ".xml"));
        }

        internal static RDOMail Create(rdoItemType kind)
        {
            RDOMail item;
            switch (kind)
            {
                case rdoItemType.olAppointment: item = new RDOAppointmentItem { MessageClass = "IPM.Appointment" }; break;
                case rdoItemType.olContact: item = new RDOContactItem { MessageClass = "IPM.Contact" }; break;
                case rdoItemType.olTask: item = new RDOTaskItem { MessageClass = "IPM.Task" }; break;
                case rdoItemType.olJournal: item = new RDOJournalItem { MessageClass = "IPM.Activity" }; break;
                case rdoItemType.olNote: item = new RDONoteItem { MessageClass = "IPM.StickyNote" }; break;
                case rdoItemType.olDistributionList: item = new RDODistListItem { MessageClass = "IPM.DistList" }; break;
                default: item = new RDOMail { MessageClass = "IPM.Note" }; kind = rdoItemType.olMail; break;
            }
            item.m_kind = kind;
            return item;
        }

        internal XElement ToXml()
        {
            XElement e = new XElement("item", new XAttribute("kind", m_kind));
            WriteProps(e);
            if (m_recurrence != null) { XElement r = new XElement("recurrence"); m_recurrence.WriteProps(r); e.Add(r); }
            foreach (RDORecipient rec in Recipients.m_list) { XElement r = new XElement("recipient"); rec.WriteProps(r); e.Add(r); }
            foreach (RDOAddressEntry m in m_members) { XElement r = new XElement("member"); m.WriteProps(r); e.Add(r); }
            foreach (RDOAttachment att in Attachments.m_list)
            {
                XElement a = new XElement("attachment");
                att.WriteProps(a);
                if (att.m_embedded != null) a.Add(att.m_embedded);
                e.Add(a);
            }
            return e;
        }

        internal static RDOMail FromXml(XElement e, RDOFolder folder)
        {
            RDOMail item = Create((rdoItemType)Enum.Parse(typeof(rdoItemType), (string)e.Attribute("kind")));
            item.m_folder = folder;
            item.ReadProps(e);
            XElement r = e.Element("recurrence");
            if (r != null) { item.m_recurrence = new RDORecurrencePattern(); item.m_recurrence.ReadProps(r); }
            foreach (XElement x in e.Elements("recipient")) { RDORecipient rec = new RDORecipient(); rec.ReadProps(x); item.Recipients.m_list.Add(rec); }
            foreach (XElement x in e.Elements("member")) { RDOAddressEntry m = new RDOAddressEntry(); m.ReadProps(x); item.m_members.Add(m); }
            foreach (XElement x in e.Elements("attachment"))
            {
                RDOAttachment att = new RDOAttachment();
                att.ReadProps(x);
                att.m_embedded = x.Element("item");
                item.Attachments.m_list.Add(att);
            }
            return item;
        }
    }
}
