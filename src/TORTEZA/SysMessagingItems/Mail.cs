using System;
using System.Collections;
using System.Collections.Generic;

namespace TORTEZA.SysMessagingItems
{
    /// <summary>An e-mail message.</summary>
    [Serializable]
    public class Mail : GenericMessageItem
    {
        public string m_strEMLFilePath;
        public string m_strFolderPath;
        public Dictionary<string, ArrayList> m_dictInternetHeaderProps;
        public MailID m_objMailID;
        /// <summary>The same ID under the spelling some parts use.</summary>
        public MailID m_objMail_ID { get { return m_objMailID; } set { m_objMailID = value; } }
        public AttachmentID Attachment_ID { get; set; }
        public byte[] ByteArrHtmlBody { get; set; }
        public DateTime ReceivedDateTime { get; set; }
        public DateTime? FlagStartBy { get; set; }
        public string BodyPrefix { get; set; }
        public string InternetMessageID { get; set; }
        public string TransportMessageHeader { get; set; }
        public string XMailer { get; set; }
        public string ReplyTo { get; set; }
        public string EmbededFileName { get; set; }

        public Mail()
        {
            m_objIPMClassType = IPMClassType.Mail;
            IPMClass = "IPM.Note";
        }
    }
}
