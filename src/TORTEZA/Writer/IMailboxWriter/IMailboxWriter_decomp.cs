/*
 * Defines mailbox writer contracts: a base interface raising an authentication-result event, an
 * extension adding export-completion notice, resume, stop and skipped-mail retrieval, and an
 * abstract factory for creating writers.
 */
using TORTEZA.Writer.SysWriterCommon;

namespace TORTEZA.Writer.IMailboxWriter
{
    public delegate void ExportCompleted();

    public delegate void UserAuthentication(CreateParams p_objCreateParam, bool result);

    public interface IMailboxWriter : IWriter
    {
        event UserAuthentication eve_UserAuthentication;
    }

    public interface ImailBoxWriter2 : IMailboxWriter, IWriter
    {
        event ExportCompleted OnExportCompleted;

        bool Resume();

        bool StopMailboxWriter();

        /// <summary>
        /// Typed as object, so callers must cast to the concrete type.
        /// </summary>
        object GetSkippedMailList();
    }

    public abstract class IMailboxWriterFactory
    {
        public abstract IMailboxWriter CreateInstance(CreateMailboxWriterParams p_objCreateParam);
    }
}
