/*
 * Carries an ICS writer error as a message and numeric code, built from free text or from a fixed
 * ICSErrorCode mapping.
 */
using System;

namespace ICSWriter
{
    class ICSWriterException : Exception
    {
        /// <summary>
        /// Held here only; the base Exception message is never set from it.
        /// </summary>
        private string f_Message;
        private int f_ErrorCode;

        public String WriterMessage
        {
            get { return f_Message; }
        }

        public int ErrorCode
        {
            get { return f_ErrorCode; }
        }

        /// <summary>
        /// ErrorCode stays 0 here.
        /// </summary>
        internal ICSWriterException(string p_Message)
        {
            f_Message = p_Message;
        }

        internal ICSWriterException(ICSErrorCode p_objErrorCode)
        {
            // PathNull, ObjectNull and FileNotSaved give codes 1, 2 and 3; any other value leaves
            // the message null and the code 0.
            switch (p_objErrorCode)
            {
                case ICSErrorCode.PathNull:
                    f_Message = "Path is Null";
                    f_ErrorCode = 1;
                    break;

                case ICSErrorCode.ObjectNull:
                    f_Message = "Object is Null";
                    f_ErrorCode = 2;
                    break;

                case ICSErrorCode.FileNotSaved:
                    f_Message = "File Not Saved";
                    f_ErrorCode = 3;
                    break;
            }
        }
    }
}
