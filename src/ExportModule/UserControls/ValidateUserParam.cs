using System.Threading;

namespace ExportModule.UserControls
{
    /// <summary>One mailbox-user check handed to a worker: the mailbox's row, the outcome, and the signal that it is done.</summary>
    public class ValidateUserParam
    {
        public int m_RowIndex;
        public bool m_blResult;
        public ManualResetEvent m_objDone = new ManualResetEvent(false);
    }
}
