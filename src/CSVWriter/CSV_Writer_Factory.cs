/*
 * Builds CSV writers for the TORTEZA writer framework. A static constructor creates one shared
 * exception logger before any factory use, and constructor failures are logged and returned as a
 * null writer. A second class holds string constants for record type names, ID field names and a
 * method name.
 */
using System;
using TORTEZA;
using Logger;

namespace CSVWriter
{
    public class CSV_Writer_Factory : TORTEZA.Writer.IWriterFactory
    {
        /// <summary>
        /// Shared by every factory instance and assigned in the static constructor, so it exists
        /// before CreateInstance runs.
        /// </summary>
        public static ExceptionLogger m_objLogFile;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override TORTEZA.Writer.IWriter CreateInstance(TORTEZA.Writer.SysWriterCommon.CreateWriterParams p_objCreateParam)
        {
            CSV_Writer pinstWriter = null;
            try
            {
                pinstWriter = new CSV_Writer(p_objCreateParam);
            }
            catch (Exception _ex)
            {
                // The exception is logged and not rethrown, so callers must check for a null
                // result.
                m_objLogFile.LogError("CSV_Writer_Factory", "CreateInstance", "Exception : " + _ex);
            }
            finally
            {
                // This clears only the local parameter reference and leaves the caller's object
                // untouched.
                p_objCreateParam = null;
            }
            return pinstWriter;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static CSV_Writer_Factory()
        {
            m_objLogFile = new ExceptionLogger("CSV_Writer_Factory");
        }
    }

    public class Message
    {
        public const string _CHAT = "FileItems.ChatRecord";
        public const string _CALL = "FileItems.CallRecord";
        public const string _SMS = "FileItems.SMSRecord";
        public const string _ChatID = "ChatID";
        public const string _CallID = "CallID";
        public const string _SMSID = "SMSID";
        public const string _MethodName = "GetUniqueId";
        public const string UseOffice_RegKey = "YOUR_USEOFFICE_REG_KEY";
        public const string _String_Md5_messanger = "MessengerMD5";

        public Message()
        { }
    }
}
