namespace TORTEZA.Writer.IMailboxWriter
{
    /// <summary>The state of the mailbox a mailbox writer writes; the Office 365 writer names it (an alias), nothing reads it yet.</summary>
    public class CurrentMBStatus
    {
    }
}
