/*
 * Adds task field names to the shared item names. CopyTo and Importance repeat texts that are also
 * held as separate fields in other literal classes.
 */
namespace TORTEZA.NSFWriter
{
    internal class CommonTaskLiterals : CommonItemLiterals
    {
        internal static string CopyTo = "CopyTo";
        internal static string Task = "Task";
        internal static string DueDate = "DueDate";
        internal static string Importance = "Importance";
    }
}
