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
        public string DLName { get; set; }
        public string FileAs { get; set; }
        public string Contacts { get; set; }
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
        public int Importance { get; set; }
        public int Sensitivity { get; set; }
        public int FlagIcon { get; set; }
        public int FlagStatus { get; set; }
        public int BodyFormat { get; set; }
        public int InternetCodepage { get; set; }
        public int Size { get; set; }
        public int AttachmentCount { get; set; }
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
