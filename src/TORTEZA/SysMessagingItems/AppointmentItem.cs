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
