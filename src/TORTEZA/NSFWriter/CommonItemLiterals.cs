/*
 * Defines the field names shared by every item kind. CommonCalLiterals, CommonContactsLiterals,
 * CommonJournalLiterals, CommonMailLiterals and CommonTaskLiterals all derive from it, so, for
 * example, CommonMailLiterals.Subject is this same field.
 */
namespace TORTEZA.NSFWriter
{
    internal class CommonItemLiterals
    {
        internal static string Subject = "Subject";
        internal static string Body = "Body";
        internal static string From = "From";
        internal static string Form = "Form";
        internal static string Type = "Type";
        internal static string Categories = "Categories";
        internal static string CalendarDateTime = "CalendarDateTime";
        /// <summary>
        /// STARTDATETIME and STARTDATE are upper-case while EndDateTime and EndDate are mixed-case.
        /// Each value copies its field name's casing exactly.
        /// </summary>
        internal static string STARTDATETIME = "STARTDATETIME";
        internal static string EndDateTime = "EndDateTime";
        internal static string STARTDATE = "STARTDATE";
        internal static string EndDate = "EndDate";
        internal static string StartTime = "StartTime";
        internal static string EndTime = "EndTime";
        internal static string Attachment = "Attachment";

    }
}
