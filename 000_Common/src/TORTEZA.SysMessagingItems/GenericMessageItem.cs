using System;
using System.Collections;

namespace TORTEZA.SysMessagingItems
{
    /// <summary>Base of every mailbox item: its attachments, message class and custom properties.</summary>
    [Serializable]
    public class GenericMessageItem
    {
        public ArrayList Attachments = new ArrayList();
        public IPMClassType m_objIPMClassType;
        public string IPMClass { get; set; }
        public string FileName { get; set; }
        public Hashtable m_objCustomPropertiesHash = new Hashtable();
        /// <summary>The item was recovered from the mailbox's deleted items (the list views show it in red).</summary>
        public bool IsDeleted { get; set; }
    }

    /// <summary>Base of the non-mailbox entities (chat, call and SMS records) the CSV writer exports by reflection.</summary>
    [Serializable]
    public class GenericEntity
    {
    }
}
