/*
 * Holds the subject, recipients, sender, date, attachment, body and a tag of one mail item as
 * public string fields that other code fills and reads.
 */
using System.IO.Compression;
using System.Windows.Forms;
using System.Security.Cryptography;


using Microsoft.Office.Interop;
using PreviewHandlers;

namespace MailPreview
{
    class MailProperty
    {
        public string StrSubject;
        public string StrTo;
        public string StrCc;
        public string StrFrom;
        public string StrDate;
        public string StrAttachment;
        public string StrBody;
        public string strTag;
        /// <summary>
        /// Starts every field as an empty string rather than null, so a fresh instance can be read
        /// before anything is assigned.
        /// </summary>
        public MailProperty()
        {
            StrSubject = "";
            StrTo = "";
            StrCc = "";
            StrFrom = "";
            StrDate = "";
            StrAttachment = "";
            StrBody = "";
            strTag = "";
        }
    }
}
