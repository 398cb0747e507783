using System;
using System.Collections;
using System.Collections.Generic;

namespace TORTEZA.SysMessagingItems
{
    /// <summary>A calendar item.</summary>
    [Serializable]
    public class AppointmentItem : GenericMessageItem
    {
        public GenericItemID Appointment_ID { get; set; }
        public Recurrence RecurrenceObject { get; set; }
        public AppoinmentType AppoinmentType { get; set; }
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
        public string Location { get; set; }
        public string Organizer { get; set; }
        public string RequiredAttendees { get; set; }
        public string OptionalAttendees { get; set; }
        public string Resources { get; set; }
        public string RecurrenceState { get; set; }
        public string RecurrenceString { get; set; }
        public string TimeZone { get; set; }
        public string StartTimeZone { get; set; }
        public string EndTimeZone { get; set; }
        public string StartTimeZoneOffset { get; set; }
        public string EndTimeZoneOffset { get; set; }
        public string MeetingWorkspaceURL { get; set; }
        public string ReminderSoundFile { get; set; }
        public string GlobalAppointmentID { get; set; }
        public string ICSPath { get; set; }
        public string NetMeetingDocPathName { get; set; }
        public string NetMeetingOrganizerAlias { get; set; }
        public string NetMeetingServer { get; set; }
        public string NetShowURL { get; set; }
        public string ConferenceServerPassword { get; set; }
        public string ReceivedByEntryID { get; set; }
        public string ReceivedOnBehalfOfEntryID { get; set; }
        public string SenderEntryID { get; set; }
        public string SentOnBehalfOfEntryID { get; set; }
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
        public bool AllDayEvent { get; set; }
        public bool IsRecurring { get; set; }
        public bool ReminderSet { get; set; }
        public bool ResponseRequested { get; set; }
        public bool SendAsICal { get; set; }
        public bool ReminderOverrideDefault { get; set; }
        public bool ReminderPlaySound { get; set; }
        public bool IsOnlineMeeting { get; set; }
        public bool IsPrivate { get; set; }
        public bool NetMeetingAutoStart { get; set; }
        public bool ConferenceServerAllowExternal { get; set; }
        public DateTime DeferredDeliveryTime { get; set; }
        public DateTime ExpiryTime { get; set; }
        public DateTime FlagDueBy { get; set; }
        public DateTime ReceivedTime { get; set; }
        public DateTime SentOn { get; set; }
        public DateTime CreationTime { get; set; }
        public DateTime LastModificationTime { get; set; }
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public DateTime StartUTC { get; set; }
        public DateTime EndUTC { get; set; }
        public DateTime StartInStartTimeZone { get; set; }
        public DateTime EndInEndTimeZone { get; set; }
        public DateTime ReminderTime { get; set; }
        public DateTime ReplyTime { get; set; }
        public DateTime ClipStart { get; set; }
        public DateTime ClipEnd { get; set; }
        public int Importance { get; set; }
        public int Sensitivity { get; set; }
        public int FlagIcon { get; set; }
        public int FlagStatus { get; set; }
        public int BodyFormat { get; set; }
        public int InternetCodepage { get; set; }
        public int Size { get; set; }
        public int AttachmentCount { get; set; }
        public int BusyStatus { get; set; }
        public int MeetingStatus { get; set; }
        public int ReminderMinutesBeforeStart { get; set; }
        public int RecurrenceType { get; set; }
        public int NetMeetingType { get; set; }
        public int Duration { get; set; }

        public AppointmentItem()
        {
            m_objIPMClassType = IPMClassType.Appointment;
            IPMClass = "IPM.Appointment";
        }
    }
}
