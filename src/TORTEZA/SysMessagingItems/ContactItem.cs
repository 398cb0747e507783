using System;
using System.Collections;
using System.Collections.Generic;

namespace TORTEZA.SysMessagingItems
{
    /// <summary>A contact.</summary>
    [Serializable]
    public class ContactItem : GenericMessageItem
    {
        public GenericItemID Contact_ID { get; set; }
        /// <summary>The folder path under the spelling some parts use.</summary>
        public string FoldePath { get { return FolderPath; } set { FolderPath = value; } }
        public string Account { get; set; }
        public string AssistantName { get; set; }
        public string AssistantTelephoneNumber { get; set; }
        public string Business2TelephoneNumber { get; set; }
        public string BusinessAddress { get; set; }
        public string BusinessAddressCity { get; set; }
        public string BusinessAddressCountry { get; set; }
        public string BusinessAddressPostalCode { get; set; }
        public string BusinessAddressPostOfficeBox { get; set; }
        public string BusinessAddressState { get; set; }
        public string BusinessAddressStreet { get; set; }
        public string BusinessFaxNumber { get; set; }
        public string BusinessHomePage { get; set; }
        public string BusinessTelephoneNumber { get; set; }
        public string CallbackTelephoneNumber { get; set; }
        public string CarTelephoneNumber { get; set; }
        public string Children { get; set; }
        public string CompanyMainTelephoneNumber { get; set; }
        public string CompanyName { get; set; }
        public string ComputerNetworkName { get; set; }
        public string ContactAccount { get; set; }
        public string CustomerID { get; set; }
        public string Department { get; set; }
        public string Email1Address { get; set; }
        public string Email1AddressType { get; set; }
        public string Email1DisplayName { get; set; }
        public string Email2Address { get; set; }
        public string Email2AddressType { get; set; }
        public string Email2DisplayName { get; set; }
        public string Email3Address { get; set; }
        public string Email3AddressType { get; set; }
        public string Email3DisplayName { get; set; }
        public string FileAs { get; set; }
        public string FirstName { get; set; }
        public string FTPSite { get; set; }
        public string FullName { get; set; }
        public string GovernmentIDNumber { get; set; }
        public string Hobby { get; set; }
        public string Home2TelephoneNumber { get; set; }
        public string HomeAddress { get; set; }
        public string HomeAddressCity { get; set; }
        public string HomeAddressCountry { get; set; }
        public string HomeAddressPostalCode { get; set; }
        public string HomeAddressPostOfficeBox { get; set; }
        public string HomeAddressState { get; set; }
        public string HomeAddressStreet { get; set; }
        public string HomeFaxNumber { get; set; }
        public string HomeTelephoneNumber { get; set; }
        public string IMAddress { get; set; }
        public string Initials { get; set; }
        public string InternetFreeBusyAddress { get; set; }
        public string ISDNNumber { get; set; }
        public string JobTitle { get; set; }
        public string Language { get; set; }
        public string LastName { get; set; }
        public string Location { get; set; }
        public string MailingAddress { get; set; }
        public string MailingAddressCity { get; set; }
        public string MailingAddressCountry { get; set; }
        public string MailingAddressPostalCode { get; set; }
        public string MailingAddressPostOfficeBox { get; set; }
        public string MailingAddressState { get; set; }
        public string MailingAddressStreet { get; set; }
        public string ManagerName { get; set; }
        public string MiddleName { get; set; }
        public string MobileTelephoneNumber { get; set; }
        public string NetMeetingAlias { get; set; }
        public string NetMeetingServer { get; set; }
        public string NickName { get; set; }
        public string OfficeLocation { get; set; }
        public string OrganizationalIDNumber { get; set; }
        public string OtherAddress { get; set; }
        public string OtherAddressCity { get; set; }
        public string OtherAddressCountry { get; set; }
        public string OtherAddressPostalCode { get; set; }
        public string OtherAddressPostOfficeBox { get; set; }
        public string OtherAddressState { get; set; }
        public string OtherAddressStreet { get; set; }
        public string OtherFaxNumber { get; set; }
        public string OtherTelephoneNumber { get; set; }
        public string PagerNumber { get; set; }
        public string PersonalHomePage { get; set; }
        public string PrimaryTelephoneNumber { get; set; }
        public string Profession { get; set; }
        public string RadioTelephoneNumber { get; set; }
        public string ReferredBy { get; set; }
        public string ReminderSoundFile { get; set; }
        public string School { get; set; }
        public string Spouse { get; set; }
        public string Suffix { get; set; }
        public string TelexNumber { get; set; }
        public string Title { get; set; }
        public string TTYTDDTelephoneNumber { get; set; }
        public string User1 { get; set; }
        public string User2 { get; set; }
        public string User3 { get; set; }
        public string User4 { get; set; }
        public string UserCertificate { get; set; }
        public string WebPage { get; set; }
        public string YomiCompanyName { get; set; }
        public string YomiFirstName { get; set; }
        public string YomiLastName { get; set; }
        public bool Journal { get; set; }
        public bool ReminderOverrideDefault { get; set; }
        public bool ReminderPlaySound { get; set; }
        public bool ReminderSet { get; set; }
        public bool Sent { get; set; }
        public DateTime Anniversary { get; set; }
        public DateTime Birthday { get; set; }
        public DateTime ReminderTime { get; set; }
        public int FileUnderId { get; set; }
        public int Gender { get; set; }
        public int SelectedMailingAddress { get; set; }
        /// <summary>The vCard version the contact is written in ("2.1", "3.0", "4.0").</summary>
        public string OutlookVersion { get; set; }
        public string Notes { get; set; }
        public string AIM { get; set; }
        public string Yahoo { get; set; }
        public string QQ { get; set; }
        public string MSN { get; set; }
        public string ICQ { get; set; }
        public string JabberID { get; set; }
        public string Skype { get; set; }
        public string GoogleTalk { get; set; }
        public string FaceBook { get; set; }
        public string GaduGadu { get; set; }
        public string Fax1OriginalDisplayName { get; set; }
        public string HomeAddressCountryCode { get; set; }
        public string OtherAddressCountryCode { get; set; }
        public string PHOTOURL { get; set; }
        public string UID { get; set; }
        public string XIPhone { get; set; }
        public string XKIND { get; set; }
        public string XMEMBER { get; set; }
        public string XMainPhone { get; set; }
        public string XMS_OL_DEFAULT_POSTAL_ADDRESS { get; set; }
        public string XPRODID { get; set; }
        public string XROLE { get; set; }
        public string XSKYPE_COUNTRY { get; set; }
        public string XSKYPE_PROFILE { get; set; }
        public string XSKYPE_SEX { get; set; }
        public string XSKYPE_USERNAME { get; set; }
        public string XTimeZone { get; set; }
        public DateTime XREV { get; set; }
        public IList ContactList { get; set; }
        public IList EmailList { get; set; }
        public IList URLList { get; set; }
        public IList XSOCIALPROFILE { get; set; }
        public ContactType m_enumContactType { get; set; }
        public string AddressCountryCode { get; set; }
        public string WorkAddressCountryCode { get; set; }
        public string CompanyAndFullName { get; set; }
        public string ContactNames { get; set; }
        public string Contacts { get; set; }
        public string Fax1EmailAddress { get; set; }
        public string Fax2EmailAddress { get; set; }
        public string Fax3EmailAddress { get; set; }
        public string TimeZone { get; set; }

        /// <summary>Where the contact was read from; Gmail contacts hold their IM fields as "service:user:domain".</summary>
        public enum ContactType { ExchangeORHotmailContact, GmailContact }

        public ContactItem()
        {
            m_objIPMClassType = IPMClassType.Contact;
            IPMClass = "IPM.Contact";
        }
    }
}
