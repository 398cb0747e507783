/*
 * Collects message texts, template names, database titles and one integer. Unlike the other
 * literal classes, it does not derive from CommonItemLiterals. With no access modifier written, it
 * defaults to internal.
 */
namespace TORTEZA.NSFWriter
{
    class CommonMessageLiterals
    {
        internal static int Size = 13369344;
        internal static string DBNull = "Lotus Notes Database Null";
        internal static string SessionNull = "Lotus Notes Session Null";
        internal static string DocumentNull = "Lotus Notes Document Null";
        internal static string VersionNull = "Lotus Notes Version Null";
        /// <summary>
        /// The value has two spaces after "Path", so an exact comparison against this text must
        /// include both.
        /// </summary>
        internal static string PathNull = "Path  Null or Empty";
        internal static string NoMatchFound = "No Match Found";
        internal static string ObjectNull = "Object Null";
        internal static string MailTemplate = "DefaultMailTemplate";
        internal static string NSFTittle = "Converted NSF";
        internal static string NSFNamesTittle = "Converted Names NSF";
        internal static string NSFJournalTittle = "Converted Journal NSF";
        internal static string ContactsTemplate = "Names";
        internal static string JournalTemplate = "JOURNAL";

    }
}
