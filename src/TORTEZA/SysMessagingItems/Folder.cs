using System;

namespace TORTEZA.SysMessagingItems
{
    /// <summary>A folder of a mailbox, as the writers receive it.</summary>
    [Serializable]
    public class Folder
    {
        /// <summary>Path of the folder inside its mailbox, parts separated by '\'.</summary>
        public string m_folderPath { get; set; }
        public string m_strFolderName { get; set; }
        public string m_strMailboxName { get; set; }
        public FolderID m_objFolderID { get; set; }
        public FolderType m_FolderType { get; set; }
        public string m_parentFolderID { get; set; }
    }

    [Serializable]
    public class MailboxID
    {
        public string m_strReaderID;
        public string m_strMailboxID;
    }

    [Serializable]
    public class FolderID
    {
        public MailboxID m_objMailboxId = new MailboxID();
        public string m_strFolderID;
    }

    /// <summary>Identity of an item: its own id inside a folder of a mailbox of a reader.</summary>
    [Serializable]
    public class GenericItemID
    {
        public string m_strGenericID;
        public FolderID m_objFolderID = new FolderID();

        public GenericItemID()
        {
        }

        public GenericItemID(string p_strReaderID, string p_strMailboxID, string p_strFolderID, string p_strItemID)
        {
            m_objFolderID.m_objMailboxId.m_strReaderID = p_strReaderID;
            m_objFolderID.m_objMailboxId.m_strMailboxID = p_strMailboxID;
            m_objFolderID.m_strFolderID = p_strFolderID;
            m_strGenericID = p_strItemID;
        }

        /// <summary>The id that is unique over all readers, mailboxes and folders.</summary>
        public string GetUniqueID()
        {
            return m_objFolderID.m_objMailboxId.m_strReaderID + "_" + m_objFolderID.m_objMailboxId.m_strMailboxID + "_" + m_objFolderID.m_strFolderID + "_" + m_strGenericID;
        }
    }

    [Serializable]
    public class MailID : GenericItemID
    {
        public string m_strMailID { get { return m_strGenericID; } set { m_strGenericID = value; } }

        public MailID()
        {
        }

        public MailID(string p_strReaderID, string p_strMailboxID, string p_strFolderID, string p_strMailID)
            : base(p_strReaderID, p_strMailboxID, p_strFolderID, p_strMailID)
        {
        }
    }

    [Serializable]
    public class AttachmentID
    {
        public GenericItemID m_objItemID;
        public string m_strAttachmentID;

        public AttachmentID()
        {
        }

        public AttachmentID(string p_strReaderID, string p_strMailboxID, string p_strFolderID, string p_strItemID, string p_strAttachmentID)
        {
            m_objItemID = new GenericItemID(p_strReaderID, p_strMailboxID, p_strFolderID, p_strItemID);
            m_strAttachmentID = p_strAttachmentID;
        }
    }
}
