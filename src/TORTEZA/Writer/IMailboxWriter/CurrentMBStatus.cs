namespace TORTEZA.Writer.IMailboxWriter
{
    /// <summary>The state of the mailbox a mailbox writer writes; 015's writer names it (an alias), nothing reads it yet.</summary>
    public class CurrentMBStatus
    {
    }
}
