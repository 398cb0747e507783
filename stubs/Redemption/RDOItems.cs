// Stands in for Outlook Redemption's item kinds (RDOContactItem, RDOAppointmentItem, RDOTaskItem,
// RDONoteItem, RDOJournalItem, RDODistListItem). Not the real library: each is an RDOMail whose extra
// properties are kept with the item's other properties in its XML file on this machine.
using System;
using System.Collections.Generic;

namespace Redemption
{
    public class RDOContactItem : RDOMail
    {
        /// <summary>Keeps the picture as an attachment flagged as the contact photo (PR_ATTACHMENT_CONTACTPHOTO).</summary>
        public void AddPicture(string Path)
        {
            RDOAttachment att = Attachments.Add(Path, rdoAttachmentType.olByValue, 0, "ContactPicture.jpg");
            att.set_Fields(0x7FFF000B, true);
        }

        public DateTime Anniversary { get => Get<DateTime>(); set => Set(value); }
        public string AssistantName { get => Get<string>(); set => Set(value); }
        public string AssistantTelephoneNumber { get => Get<string>(); set => Set(value); }
        public DateTime Birthday { get => Get<DateTime>(); set => Set(value); }
        public string Business2TelephoneNumber { get => Get<string>(); set => Set(value); }
        public string BusinessAddress { get => Get<string>(); set => Set(value); }
        public string BusinessAddressCity { get => Get<string>(); set => Set(value); }
        public string BusinessAddressCountry { get => Get<string>(); set => Set(value); }
        public string BusinessAddressPostalCode { get => Get<string>(); set => Set(value); }
        public string BusinessAddressPostOfficeBox { get => Get<string>(); set => Set(value); }
        public string BusinessAddressState { get => Get<string>(); set => Set(value); }
        public string BusinessAddressStreet { get => Get<string>(); set => Set(value); }
        public string BusinessFaxNumber { get => Get<string>(); set => Set(value); }
        public string BusinessHomePage { get => Get<string>(); set => Set(value); }
        public string BusinessTelephoneNumber { get => Get<string>(); set => Set(value); }
        public string CallbackTelephoneNumber { get => Get<string>(); set => Set(value); }
        public string CarTelephoneNumber { get => Get<string>(); set => Set(value); }
        public string Children { get => Get<string>(); set => Set(value); }
        public string CompanyMainTelephoneNumber { get => Get<string>(); set => Set(value); }
        public string CompanyName { get => Get<string>(); set => Set(value); }
        public string ComputerNetworkName { get => Get<string>(); set => Set(value); }
        public string ContactAccount { get => Get<string>(); set => Set(value); }
        public string CustomerID { get => Get<string>(); set => Set(value); }
        public string Department { get => Get<string>(); set => Set(value); }
        public string Email1Address { get => Get<string>(); set => Set(value); }
        public string Email1AddressType { get => Get<string>(); set => Set(value); }
        public string Email1DisplayName { get => Get<string>(); set => Set(value); }
        public string Email2Address { get => Get<string>(); set => Set(value); }
        public string Email2AddressType { get => Get<string>(); set => Set(value); }
        public string Email2DisplayName { get => Get<string>(); set => Set(value); }
        public string Email3Address { get => Get<string>(); set => Set(value); }
        public string Email3AddressType { get => Get<string>(); set => Set(value); }
        public string Email3DisplayName { get => Get<string>(); set => Set(value); }
        public string FileAs { get => Get<string>(); set => Set(value); }
        public rdoFileUnderId FileUnderId { get => Get<rdoFileUnderId>(); set => Set(value); }
        public string FirstName { get => Get<string>(); set => Set(value); }
        public string FTPSite { get => Get<string>(); set => Set(value); }
        public string FullName { get => Get<string>(); set => Set(value); }
        public rdoGender Gender { get => Get<rdoGender>(); set => Set(value); }
        public string GovernmentIDNumber { get => Get<string>(); set => Set(value); }
        public string Hobby { get => Get<string>(); set => Set(value); }
        public string Home2TelephoneNumber { get => Get<string>(); set => Set(value); }
        public string HomeAddress { get => Get<string>(); set => Set(value); }
        public string HomeAddressCity { get => Get<string>(); set => Set(value); }
        public string HomeAddressCountry { get => Get<string>(); set => Set(value); }
        public string HomeAddressPostalCode { get => Get<string>(); set => Set(value); }
        public string HomeAddressPostOfficeBox { get => Get<string>(); set => Set(value); }
        public string HomeAddressState { get => Get<string>(); set => Set(value); }
        public string HomeAddressStreet { get => Get<string>(); set => Set(value); }
        public string HomeFaxNumber { get => Get<string>(); set => Set(value); }
        public string HomeTelephoneNumber { get => Get<string>(); set => Set(value); }
        public string IMAddress { get => Get<string>(); set => Set(value); }
        public string Initials { get => Get<string>(); set => Set(value); }
        public string InternetFreeBusyAddress { get => Get<string>(); set => Set(value); }
        public string ISDNNumber { get => Get<string>(); set => Set(value); }
        public string JobTitle { get => Get<string>(); set => Set(value); }
        public bool Journal { get => Get<bool>(); set => Set(value); }
        public string Language { get => Get<string>(); set => Set(value); }
        public string LastName { get => Get<string>(); set => Set(value); }
        public string MailingAddress { get => Get<string>(); set => Set(value); }
        public string MailingAddressCity { get => Get<string>(); set => Set(value); }
        public string MailingAddressCountry { get => Get<string>(); set => Set(value); }
        public string MailingAddressPostalCode { get => Get<string>(); set => Set(value); }
        public string MailingAddressPostOfficeBox { get => Get<string>(); set => Set(value); }
        public string MailingAddressState { get => Get<string>(); set => Set(value); }
        public string MailingAddressStreet { get => Get<string>(); set => Set(value); }
        public string ManagerName { get => Get<string>(); set => Set(value); }
        public string MiddleName { get => Get<string>(); set => Set(value); }
        public string MobileTelephoneNumber { get => Get<string>(); set => Set(value); }
        public string NetMeetingAlias { get => Get<string>(); set => Set(value); }
        public string NetMeetingServer { get => Get<string>(); set => Set(value); }
        public string NickName { get => Get<string>(); set => Set(value); }
        public string OfficeLocation { get => Get<string>(); set => Set(value); }
        public string OrganizationalIDNumber { get => Get<string>(); set => Set(value); }
        public string OtherAddress { get => Get<string>(); set => Set(value); }
        public string OtherAddressCity { get => Get<string>(); set => Set(value); }
        public string OtherAddressCountry { get => Get<string>(); set => Set(value); }
        public string OtherAddressPostalCode { get => Get<string>(); set => Set(value); }
        public string OtherAddressPostOfficeBox { get => Get<string>(); set => Set(value); }
        public string OtherAddressState { get => Get<string>(); set => Set(value); }
        public string OtherAddressStreet { get => Get<string>(); set => Set(value); }
        public string OtherFaxNumber { get => Get<string>(); set => Set(value); }
        public string OtherTelephoneNumber { get => Get<string>(); set => Set(value); }
        public string PagerNumber { get => Get<string>(); set => Set(value); }
        public string PersonalHomePage { get => Get<string>(); set => Set(value); }
        public string PrimaryTelephoneNumber { get => Get<string>(); set => Set(value); }
        public string Profession { get => Get<string>(); set => Set(value); }
        public string RadioTelephoneNumber { get => Get<string>(); set => Set(value); }
        public string ReferredBy { get => Get<string>(); set => Set(value); }
        public rdoMailingAddress SelectedMailingAddress { get => Get<rdoMailingAddress>(); set => Set(value); }
        public string Spouse { get => Get<string>(); set => Set(value); }
        public string Suffix { get => Get<string>(); set => Set(value); }
        public string TelexNumber { get => Get<string>(); set => Set(value); }
        public string Title { get => Get<string>(); set => Set(value); }
        public string TTYTDDTelephoneNumber { get => Get<string>(); set => Set(value); }
        public string User1 { get => Get<string>(); set => Set(value); }
        public string User2 { get => Get<string>(); set => Set(value); }
        public string User3 { get => Get<string>(); set => Set(value); }
        public string User4 { get => Get<string>(); set => Set(value); }
        public string UserCertificate { get => Get<string>(); set => Set(value); }
        public string WebPage { get => Get<string>(); set => Set(value); }
        public string YomiCompanyName { get => Get<string>(); set => Set(value); }
        public string YomiFirstName { get => Get<string>(); set => Set(value); }
        public string YomiLastName { get => Get<string>(); set => Set(value); }
    }

    public class RDOAppointmentItem : RDOMail
    {
        /// <summary>The item's recurrence; asking for it makes the item recurring.</summary>
        public RDORecurrencePattern GetRecurrencePattern() => m_recurrence ?? (m_recurrence = new RDORecurrencePattern());

        public bool AllDayEvent { get => Get<bool>(); set => Set(value); }
        public rdoBusyStatus BusyStatus { get => Get<rdoBusyStatus>(); set => Set(value); }
        public bool ConferenceServerAllowExternal { get => Get<bool>(); set => Set(value); }
        public string ConferenceServerPassword { get => Get<string>(); set => Set(value); }
        /// <summary>Minutes from Start to End unless set.</summary>
        public int Duration { get => Has(nameof(Duration)) || !Has(nameof(Start)) || !Has(nameof(End)) ? Get<int>() : (int)(End - Start).TotalMinutes; set => Set(value); }
        public DateTime End { get => Get<DateTime>(); set => Set(value); }
        public DateTime EndInEndTimeZone { get => Get<DateTime>(); set => Set(value); }
        public DateTime EndUTC { get => Get<DateTime>(); set => Set(value); }
        public string GlobalAppointmentID { get => Get<string>(); set => Set(value); }
        public bool IsOnlineMeeting { get => Get<bool>(); set => Set(value); }
        public string Location { get => Get<string>(); set => Set(value); }
        public rdoMeetingStatus MeetingStatus { get => Get<rdoMeetingStatus>(); set => Set(value); }
        public string MeetingWorkspaceURL { get => Get<string>(); set => Set(value); }
        public bool NetMeetingAutoStart { get => Get<bool>(); set => Set(value); }
        public string NetMeetingDocPathName { get => Get<string>(); set => Set(value); }
        public string NetMeetingOrganizerAlias { get => Get<string>(); set => Set(value); }
        public string NetMeetingServer { get => Get<string>(); set => Set(value); }
        public rdoNetMeetingType NetMeetingType { get => Get<rdoNetMeetingType>(); set => Set(value); }
        public string NetShowURL { get => Get<string>(); set => Set(value); }
        public string OptionalAttendees { get => Get<string>(); set => Set(value); }
        public int ReminderMinutesBeforeStart { get => Get<int>(); set => Set(value); }
        public DateTime ReplyTime { get => Get<DateTime>(); set => Set(value); }
        public string RequiredAttendees { get => Get<string>(); set => Set(value); }
        public string Resources { get => Get<string>(); set => Set(value); }
        public bool ResponseRequested { get => Get<bool>(); set => Set(value); }
        public bool SendAsICal { get => Get<bool>(); set => Set(value); }
        public DateTime Start { get => Get<DateTime>(); set => Set(value); }
        public DateTime StartInStartTimeZone { get => Get<DateTime>(); set => Set(value); }
        public DateTime StartUTC { get => Get<DateTime>(); set => Set(value); }
    }

    public class RDOTaskItem : RDOMail
    {
        /// <summary>The item's recurrence; asking for it makes the item recurring.</summary>
        public RDORecurrencePattern GetRecurrencePattern() => m_recurrence ?? (m_recurrence = new RDORecurrencePattern());

        public int ActualWork { get => Get<int>(); set => Set(value); }
        public bool Complete { get => Get<bool>(); set => Set(value); }
        public DateTime DateCompleted { get => Get<DateTime>(); set => Set(value); }
        public rdoTaskDelegationState DelegationState { get => Get<rdoTaskDelegationState>(); set => Set(value); }
        public DateTime DueDate { get => Get<DateTime>(); set => Set(value); }
        public int Ordinal { get => Get<int>(); set => Set(value); }
        public string Owner { get => Get<string>(); set => Set(value); }
        public int PercentComplete { get => Get<int>(); set => Set(value); }
        public DateTime StartDate { get => Get<DateTime>(); set => Set(value); }
        public int Status { get => Get<int>(); set => Set(value); }
        public bool TeamTask { get => Get<bool>(); set => Set(value); }
        public int TotalWork { get => Get<int>(); set => Set(value); }
    }

    public class RDOJournalItem : RDOMail
    {
        public bool DocPosted { get => Get<bool>(); set => Set(value); }
        public bool DocPrinted { get => Get<bool>(); set => Set(value); }
        public bool DocRouted { get => Get<bool>(); set => Set(value); }
        public bool DocSaved { get => Get<bool>(); set => Set(value); }
        public int Duration { get => Get<int>(); set => Set(value); }
        public DateTime End { get => Get<DateTime>(); set => Set(value); }
        public DateTime Start { get => Get<DateTime>(); set => Set(value); }
        public string Type { get => Get<string>(); set => Set(value); }
    }

    public class RDONoteItem : RDOMail
    {
        public rdoNoteColor Color { get => Get<rdoNoteColor>(); set => Set(value); }
        public int Height { get => Get<int>(); set => Set(value); }
        public int Left { get => Get<int>(); set => Set(value); }
        public int Top { get => Get<int>(); set => Set(value); }
    }

    public class RDODistListItem : RDOMail
    {
        public void AddMemberEx(string Name, string Address, string AddressType)
        {
            RDOAddressEntry member = new RDOAddressEntry { Name = Name, Address = Address, Type = AddressType };
            m_members.Add(member);
        }

        /// <summary>The members added with AddMemberEx, for reading a saved list back.</summary>
        public IList<RDOAddressEntry> Members => m_members.AsReadOnly();
        public int CheckSum { get => Get<int>(); set => Set(value); }
        public string DLName { get => Get<string>(); set => Set(value); }
    }
}
