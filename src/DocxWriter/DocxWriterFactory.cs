/*
 * Builds the writer for an export job by constructing a DocxManager from the job's destination
 * path and its writer subtype, given as text. Errors from the constructor are logged, and null is
 * returned in their place.
 */
namespace DocxWriter
{
    using System;
    using Logger;

    /// <summary>
    /// Class to create writer instance
    /// </summary>
    public class DocxWriterFactory:TORTEZA.Writer.IWriterFactory
    {
        #region private_members
        /// <summary>
        /// ExceptionLogger instance for the mail writer.
        /// </summary>
        public static ExceptionLogger m_objLogFile = new ExceptionLogger("DocumentWriterFactory");

        #endregion private_memebers

        #region methods
        /// <summary>
        /// Function for creating writer instance
        /// </summary>
        /// <returns>Writer instance</returns>
        public override TORTEZA.Writer.IWriter CreateInstance(TORTEZA.Writer.SysWriterCommon.CreateWriterParams p_objCreateParam)
        {
            string strFunctionName = "CreateInstance";
            DocxWriter l_Writer = null;
            // Evaluated outside the try, so a null parameter object or subtype throws straight to
            // the caller instead of being logged.
            string l_ExportType = p_objCreateParam.objWriterSubTypes.ToString();
            try
            {
                // The subtype string becomes the manager's m_DocumentType, which is passed to the
                // converter for every mail. The manager's worker threads start during this call.
                l_Writer = new DocxManager( p_objCreateParam.p_strPath,l_ExportType);
            }
            catch (Exception e)
            {
                m_objLogFile.LogError("DocumentWriterFactory", strFunctionName, " Exception :" + e);
            }
            finally
            {
                p_objCreateParam = null;
            }
            return l_Writer;
        }
        #endregion methods
    }
}
