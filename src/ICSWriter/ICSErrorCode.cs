namespace ICSWriter
{
    /// <summary>Why the ICS writer refused an item.</summary>
    enum ICSErrorCode { PathNull = 1, ObjectNull, FileNotSaved }
}
