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
        public string Type { get; set; }
        public string EntryID { get; set; }
        public string TaskMode { get; set; }
        public string Priority { get; set; }
        public string LogFlags { get; set; }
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
        public bool DocPosted { get; set; }
        public bool DocPrinted { get; set; }
        public bool DocRouted { get; set; }
        public bool DocSaved { get; set; }
        public DateTime DeferredDeliveryTime { get; set; }
        public DateTime ExpiryTime { get; set; }
        public DateTime FlagDueBy { get; set; }
        public DateTime ReceivedTime { get; set; }
        public DateTime SentOn { get; set; }
        public DateTime CreationTime { get; set; }
        public DateTime LastModificationTime { get; set; }
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public int Importance { get; set; }
        public int Sensitivity { get; set; }
        public int FlagIcon { get; set; }
        public int FlagStatus { get; set; }
        public int BodyFormat { get; set; }
        public int InternetCodepage { get; set; }
        public int Size { get; set; }
        public int AttachmentCount { get; set; }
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
