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

        // The Outlook fields every item kind has.
        public string Subject { get; set; }
        public string Body { get; set; }
        public string HTMLBody { get; set; }
        public string RTFBody { get; set; }
        public string To { get; set; }
        public string CC { get; set; }
        public string BCC { get; set; }
        public string Categories { get; set; }
        public string Companies { get; set; }
        public string ConversationTopic { get; set; }
        public string ConversationIndex { get; set; }
        public string BillingInformation { get; set; }
        public string Mileage { get; set; }
        public string FlagRequest { get; set; }
        public string ReceivedByName { get; set; }
        public string ReceivedOnBehalfOfName { get; set; }
        public string SenderName { get; set; }
        public string SenderEmailAddress { get; set; }
        public string SenderEmailType { get; set; }
        public string SentOnBehalfOfName { get; set; }
        public string SentOnBehalfOfEmailAddress { get; set; }
        public string SentOnBehalfOfEmailType { get; set; }
        public string VotingOptions { get; set; }
        public string VotingResponse { get; set; }
        public string FolderPath { get; set; }
        public string SourceFilePath { get; set; }
        public string MD5 { get; set; }
        public string SHA1 { get; set; }
        public bool AlternateRecipientAllowed { get; set; }
        public bool AutoForwarded { get; set; }
        public bool DeleteAfterSubmit { get; set; }
        public bool DownloadPictures { get; set; }
        public bool HidePaperClip { get; set; }
        public bool NoAging { get; set; }
        public bool OriginatorDeliveryReportRequested { get; set; }
        public bool ReadReceiptRequested { get; set; }
        public bool RecipientReassignmentProhibited { get; set; }
        public bool UnRead { get; set; }
        public DateTime DeferredDeliveryTime { get; set; }
        public DateTime ExpiryTime { get; set; }
        public DateTime FlagDueBy { get; set; }
        public DateTime ReceivedTime { get; set; }
        public DateTime SentOn { get; set; }
        public DateTime CreationTime { get; set; }
        public DateTime LastModificationTime { get; set; }
        /// <summary>0 low, 1 normal (unless the item says otherwise), 2 high.</summary>
        public int Importance { get; set; } = 1;
        public int Sensitivity { get; set; }
        public int FlagIcon { get; set; }
        public int FlagStatus { get; set; }
        public int BodyFormat { get; set; }
        public int InternetCodepage { get; set; }
        public int Size { get; set; }
        public int AttachmentCount { get; set; }
        /// <summary>The item was recovered from the mailbox's deleted items (the list views show it in red).</summary>
        public bool IsDeleted { get; set; }
    }

    /// <summary>Base of the non-mailbox entities (chat, call and SMS records) the CSV writer exports by reflection.</summary>
    [Serializable]
    public class GenericEntity
    {
    }
}
