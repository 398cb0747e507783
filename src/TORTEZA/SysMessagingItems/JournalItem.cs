using System;
using System.Collections;
using System.Collections.Generic;

namespace TORTEZA.SysMessagingItems
{
    /// <summary>A journal entry.</summary>
    [Serializable]
    public class JournalItem : GenericMessageItem
    {
        public GenericItemID Journal_ID { get; set; }
        public string Type { get; set; }
        public string EntryID { get; set; }
        public string TaskMode { get; set; }
        public string Priority { get; set; }
        public string LogFlags { get; set; }
        public bool DocPosted { get; set; }
        public bool DocPrinted { get; set; }
        public bool DocRouted { get; set; }
        public bool DocSaved { get; set; }
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public int Duration { get; set; }
        /// <summary>The start under the name the TXT writer reads.</summary>
        public DateTime StartDate { get { return Start; } set { Start = value; } }

        public JournalItem()
        {
            m_objIPMClassType = IPMClassType.Journal;
            IPMClass = "IPM.Activity";
        }
    }
}
