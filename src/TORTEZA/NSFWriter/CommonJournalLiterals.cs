/*
 * Adds journal field names to the shared item names. DairyDate holds that exact spelling as its
 * value.
 */
namespace TORTEZA.NSFWriter
{
    internal class CommonJournalLiterals : CommonItemLiterals
    {
        internal static string DairyDate = "DairyDate";
        internal static string TimeCreated = "TimeCreated";
        internal static string JournalEntry = "JournalEntry";
    }
}
