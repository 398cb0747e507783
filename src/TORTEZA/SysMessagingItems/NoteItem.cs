using System;
using System.Collections;
using System.Collections.Generic;

namespace TORTEZA.SysMessagingItems
{
    /// <summary>A sticky note.</summary>
    [Serializable]
    public class NoteItem : GenericMessageItem
    {
        public GenericItemID Note_ID { get; set; }
        public string TaskMode { get; set; }
        public string Priority { get; set; }
        public int Color { get; set; }
        public int Height { get; set; }
        public int Width { get; set; }
        public int Left { get; set; }
        public int Top { get; set; }

        public NoteItem()
        {
            m_objIPMClassType = IPMClassType.StickyNote;
            IPMClass = "IPM.StickyNote";
        }
    }
}
