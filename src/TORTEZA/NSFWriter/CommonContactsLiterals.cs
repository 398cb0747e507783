/*
 * Holds contact and group field names as static strings, added to the shared names from
 * CommonItemLiterals so that one class name reaches both sets. Most values equal their field
 * names, and the exceptions are marked below. Because the fields are static and writable, a change
 * made anywhere in the assembly is seen by all later readers.
 */
namespace TORTEZA.NSFWriter
{
    internal class CommonContactsLiterals : CommonItemLiterals
    {
        internal static string FirstName = "FirstName";
        internal static string MiddleInitial = "MiddleInitial";
        internal static string LastName = "LastName";
        internal static string AltFullName = "AltFullName";
        internal static string Comment = "Comment";
        internal static string Department = "Department";
        internal static string CompanyName = "CompanyName";
        internal static string JobTitle = "JobTitle";
        internal static string InternetAddress = "InternetAddress";
        internal static string PhoneNumber_6 = "PhoneNumber_6";
        internal static string OfficePhoneNumber = "OfficePhoneNumber";
        internal static string OfficeFaxPhoneNumber = "OfficeFaxPhoneNumber";
        internal static string OfficeCity = "OfficeCity";
        internal static string OfficeZip = "OfficeZip";
        internal static string OfficeState = "OfficeState";
        internal static string OfficeStreetAddress = "OfficeStreetAddress";
        internal static string OfficeCountry = "OfficeCountry";
        internal static string PhoneNumber = "PhoneNumber";
        internal static string HomePhoneNumber2 = "HomePhoneNumber2";
        internal static string HomeFaxPhoneNumber = "HomeFaxPhoneNumber";
        internal static string City = "City";
        internal static string Country = "Country";
        internal static string Zip = "Zip";
        internal static string State = "State";
        internal static string StreetAddress = "StreetAddress";
        internal static string OtherCity = "OtherCity";
        internal static string OtherCountry = "OtherCountry";
        internal static string OtherZip = "OtherZip";
        internal static string OtherState = "OtherState";
        internal static string OtherStreetAddress = "OtherStreetAddress";
        internal static string MailAddress = "MailAddress";
        /// <summary>
        /// dspEmail1 and dspEmail2 keep their lower-case prefix in the value. Ordinary string
        /// equality is case-sensitive, so matches must use that exact casing.
        /// </summary>
        internal static string dspEmail1 = "dspEmail1";
        internal static string dspEmail2 = "dspEmail2";
        internal static string MiscPhone1 = "MiscPhone1";
        internal static string MiscPhone2 = "MiscPhone2";
        internal static string CellPhoneNumber = "CellPhoneNumber";
        internal static string Group = "Group";
        /// <summary>
        /// GroupForm and Group hold the same text "Group" in two separate fields. Code using either
        /// one gets an equal string, but reassigning one does not change the other.
        /// </summary>
        internal static string GroupForm = "Group";
        internal static string ListName = "ListName";
        internal static string DisplayName = "DisplayName";
        internal static string Members = "Members";
        internal static string Spouse = "Spouse";
        /// <summary>
        /// From here to the end, the value differs from the field name: ManagerName holds
        /// "Manager", AssistantName "Assistant", BirthdayDate "Birthday" and AniversryDate
        /// "Anniversary". Search by the value, not the field name, when tracing these.
        /// </summary>
        internal static string ManagerName = "Manager";
        internal static string AssistantName = "Assistant";
        internal static string BirthdayDate = "Birthday";
        internal static string AniversryDate = "Anniversary";
    }
}
