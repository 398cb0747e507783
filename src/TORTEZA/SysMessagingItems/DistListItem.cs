using System;
using System.Collections;
using System.Collections.Generic;

namespace TORTEZA.SysMessagingItems
{
    /// <summary>A distribution list (contact group).</summary>
    [Serializable]
    public class DistListItem : GenericMessageItem
    {
        public GenericItemID DistList_ID { get; set; }
        public List<DistListEntry> Members { get; set; }
        public string DLName { get; set; }
        public string FileAs { get; set; }
        public string Contacts { get; set; }
        public int CheckSum { get; set; }
        public int Flags { get; set; }

        public DistListItem()
        {
            m_objIPMClassType = IPMClassType.DistributionList;
            IPMClass = "IPM.DistList";
            Members = new List<DistListEntry>();
        }
    }

    /// <summary>A member of a distribution list.</summary>
    [Serializable]
    public class DistListEntry
    {
        public string Name { get; set; }
        public string EmailID { get; set; }
        public string EntryID { get; set; }
        public string Type { get; set; }
    }
}
