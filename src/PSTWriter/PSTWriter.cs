using System;
using TORTEZA.Writer;

namespace PSTWriter
{
    /// <summary>
    /// Base class of the PST writers: what they share beside the IWriter plumbing of WriterBase.
    /// </summary>
    public abstract class PSTWriter : WriterBase
    {
        protected Logger.ExceptionLogger m_objLogFile = new Logger.ExceptionLogger("PSTWriter");

        /// <summary>
        /// Folder where attachments are written before they are added to an item.
        /// </summary>
        protected string m_strTempFolderPath = System.IO.Path.GetTempPath();
    }
}
