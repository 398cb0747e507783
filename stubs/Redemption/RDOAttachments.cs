// Stands in for Outlook Redemption's RDOAttachments/RDOAttachment, RDORecipients/RDORecipient,
// RDORecurrencePattern and RDOAddressEntry (a distribution list member). Not the real library: they are
// parts of an RDOMail and are written into the item's XML file when the item is saved; an attachment
// keeps its bytes (property "Data"), an embedded item is kept whole inside its attachment.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;

namespace Redemption
{
    public class RDOAttachments : IEnumerable<RDOAttachment>
    {
        internal readonly List<RDOAttachment> m_list = new List<RDOAttachment>();

        public int Count => m_list.Count;
        /// <summary>1-based, as in MAPI.</summary>
        public RDOAttachment this[int Index] => m_list[Index - 1];

        /// <summary>Source is a file path, the bytes themselves or an RDOMail to embed.</summary>
        public RDOAttachment Add(object Source, object Type, object Position, object DisplayName)
        {
            RDOAttachment att = new RDOAttachment();
            att.set_Fields("Type", Type ?? rdoAttachmentType.olByValue);
            att.set_Fields("Position", Position);
            att.DisplayName = DisplayName as string;
            if (Source is RDOMail item)
                att.m_embedded = item.ToXml();
            else if (Source is byte[] bytes)
                att.set_Fields("Data", bytes);
            else
            {
                string path = (string)Source;
                att.set_Fields("FileName", Path.GetFileName(path));
                att.set_Fields("Data", File.ReadAllBytes(path));
            }
            if (DisplayName is string name && name.Length > 0) att.set_Fields("FileName", name);
            m_list.Add(att);
            return att;
        }

        public void Remove(int Index) => m_list.RemoveAt(Index - 1);

        public IEnumerator<RDOAttachment> GetEnumerator() => m_list.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class RDOAttachment : RDOProps
    {
        internal XElement m_embedded;

        public string DisplayName { get => Get<string>(); set => Set(value); }
        public string FileName => Get<string>();
        public bool Hidden { get => Get<bool>(); set => Set(value); }
        /// <summary>The embedded item of an olEmbeddeditem attachment, for reading it back.</summary>
        public RDOMail EmbeddedMsg => m_embedded == null ? null : RDOMail.FromXml(m_embedded, null);

        /// <summary>An attachment is stored with its item: nothing to write until the item is saved.</summary>
        public void Save() { }
    }

    public class RDORecipients : IEnumerable<RDORecipient>
    {
        internal readonly List<RDORecipient> m_list = new List<RDORecipient>();

        public int Count => m_list.Count;
        /// <summary>1-based, as in MAPI.</summary>
        public RDORecipient this[int Index] => m_list[Index - 1];

        public RDORecipient AddEx(string Name, string Address, string AddressType, rdoMailRecipientType Type)
        {
            RDORecipient rec = new RDORecipient();
            rec.set_Fields("Name", Name);
            rec.set_Fields("Address", Address);
            rec.set_Fields("AddressType", AddressType);
            rec.set_Fields("Type", Type);
            m_list.Add(rec);
            rec.Index = m_list.Count;
            return rec;
        }

        public IEnumerator<RDORecipient> GetEnumerator() => m_list.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class RDORecipient : RDOProps
    {
        public int Index { get => Get<int>(); internal set => Set(value); }
    }

    public class RDORecurrencePattern : RDOProps
    {
        public int DayOfMonth { get => Get<int>(); set => Set(value); }
        public int DayOfWeekMask { get => Get<int>(); set => Set(value); }
        public int Instance { get => Get<int>(); set => Set(value); }
        public int Interval { get => Get<int>(); set => Set(value); }
        public int MonthOfYear { get => Get<int>(); set => Set(value); }
        public bool NoEndDate { get => Get<bool>(); set => Set(value); }
        public int Occurrences { get => Get<int>(); set => Set(value); }
        public DateTime PatternEndDate { get => Get<DateTime>(); set => Set(value); }
        public rdoRecurrenceEndKind PatternEndKind { get => Get<rdoRecurrenceEndKind>(); set => Set(value); }
        public DateTime PatternStartDate { get => Get<DateTime>(); set => Set(value); }
        public rdoRecurrenceType RecurrenceType { get => Get<rdoRecurrenceType>(); set => Set(value); }
    }

    public class RDOAddressEntry : RDOProps
    {
        public string Address { get => Get<string>(); set => Set(value); }
        public string Name { get => Get<string>(); set => Set(value); }
        public string Type { get => Get<string>(); set => Set(value); }
    }
}
