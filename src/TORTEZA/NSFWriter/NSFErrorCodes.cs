/*
 * Numbered error kinds, starting at 1, that NSFWriterException maps to a message and the same
 * integer code.
 */
namespace TORTEZA.NSFWriter
{
    public enum NSFErrorCode
    {
        SessionNull = 1,
        DatabaseNull = 2,
        DocumentNull = 3,
        VersionNull = 4,
        PathNull = 5,
        ObjectNull = 6,
        NoMatchFound = 7
    }
}
