using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using log4net;
using Aspose.Email.Mapi;
using TORTEZA.SysMessagingItems;
using TORTEZA.MailExaminerCommon;

namespace TORTEZA.MessagingHelper
{
    /// <summary>
    /// The members of MailManipulator that its three slices use and none of them declares: the mail the
    /// readers fill (m_objMail), the logger, the name helpers, and the Chilkat/MailBee reading steps.
    /// </summary>
    public partial class MailManipulator
    {
        private readonly ILog m_objLogFile = LogManager.GetLogger(typeof(MailManipulator));
        private const string CLASS_NAME = "MailManipulator::";

        /// <summary>The mail that MailHeaderPropertiesMapping fills; set its m_objMailID before reading.</summary>
        public Mail m_objMail = new Mail { m_objMailID = new MailID() };

        /// <summary>Names of the properties hashed by GetSHA256Value (the fixed fields when empty).</summary>
        public List<string> MD5PropertyList = new List<string>();

        private List<string> m_tempPathAttachment = new List<string>();

        /// <summary>Raised for each attachment a reader adds to the mail.</summary>
        public event Action<Attachment> x;

        #region Reading steps

        private bool MailHeaderPropertiesMappingUsingChilkat(byte[] p_mimeContent, string p_strFolderPath, string p_strTempPath)
        {
            using (Chilkat.Email f_objMail = new Chilkat.Email())
            {
                f_objMail.SetFromMimeBytes(p_mimeContent);
                CreateSysMailUsingChilkat(p_strFolderPath, p_strTempPath, f_objMail);
            }
            return true;
        }

        private bool MailHeaderPropertiesMappingUsingChilkat(string p_strEMLFilePath, string p_strFolderPath, string p_strTempPath)
        {
            using (Chilkat.Email f_objMail = new Chilkat.Email())
            {
                f_objMail.LoadEml(p_strEMLFilePath);
                m_objMail.m_strEMLFilePath = p_strEMLFilePath;
                CreateSysMailUsingChilkat(p_strFolderPath, p_strTempPath, f_objMail);
            }
            return true;
        }

        /// <summary>Maps the MailBee message through the Chilkat mapping of its MIME, then adds what MailBee reads
        /// beyond it (Message-ID, received date) and the attachment filter.</summary>
        private void CreateSysMailUsingMailBee(string p_strFolderPath, string p_strTempPath, AttachFilterOptions p_oAttachmentFilter, MailBee.Mime.MailMessage p_objMailMessage)
        {
            using (Chilkat.Email f_objMail = new Chilkat.Email())
            {
                f_objMail.SetFromMimeBytes(p_objMailMessage.GetMessageRawData());
                CreateSysMailUsingChilkat(p_strFolderPath, p_strTempPath, f_objMail);
            }
            m_objMail.InternetMessageID = p_objMailMessage.MessageID;
            if (p_objMailMessage.DateReceived != DateTime.MinValue)
                m_objMail.ReceivedDateTime = p_objMailMessage.DateReceived;
            if (p_oAttachmentFilter != null && p_oAttachmentFilter.ExcludeAll)
                foreach (Attachment pAttachment in m_objMail.Attachments)
                    pAttachment.EmbeddedMessage = null;
            m_objMail.AttachmentCount = m_objMail.Attachments.Count;
            m_objMail.BodyFormat = string.IsNullOrEmpty(m_objMail.HTMLBody) ? BodyFormatType.olFormatPlain : BodyFormatType.olFormatHTML;
        }

        /// <summary>Reads an attached mail into a Mail of its own, beside the mail being read.</summary>
        private bool GetEmbededMailPropertiesUsingChilkat(Chilkat.Email p_objEmail, out Mail p_objEmbededMail, string p_strAttachmentID, string p_strFolderPath, string p_strTempPath)
        {
            Mail f_objParent = m_objMail;
            FolderID f_objFolderID = f_objParent.m_objMailID == null ? new FolderID() : f_objParent.m_objMailID.m_objFolderID;
            m_objMail = new Mail();
            m_objMail.m_objMailID = new MailID(f_objFolderID.m_objMailboxId.m_strReaderID, f_objFolderID.m_objMailboxId.m_strMailboxID,
                f_objFolderID.m_strFolderID, p_strAttachmentID ?? Guid.NewGuid().ToString());
            try
            {
                CreateSysMailUsingChilkat(p_strFolderPath, p_strTempPath, p_objEmail);
                p_objEmbededMail = m_objMail;
                return true;
            }
            finally
            {
                m_objMail = f_objParent;
            }
        }

        private Attachment GetAttachmentInfoFromEmbededMail(ref Mail p_objEmbededMail)
        {
            Attachment pAttachment = new Attachment();
            pAttachment.FileName = string.IsNullOrEmpty(p_objEmbededMail.EmbededFileName) ? p_objEmbededMail.Subject + ".eml" : p_objEmbededMail.EmbededFileName;
            pAttachment.DisplayName = pAttachment.FileName;
            pAttachment.Extension = Path.GetExtension(pAttachment.FileName);
            pAttachment.IsEmbeded = true;
            pAttachment.Attachment_ID = p_objEmbededMail.Attachment_ID;
            pAttachment.FileSize = p_objEmbededMail.Size;
            return pAttachment;
        }

        private void GetDataForEmbeded(Attachment p_objAttachment, Chilkat.Email p_objEmail, string p_strTempPath)
        {
            p_objAttachment.AsArray = p_objEmail.GetMimeBinary();
            p_objAttachment.FileSize = p_objAttachment.AsArray.Length;
        }

        private bool IsInlineAttachment(MapiAttachment p_objAttachment, BodyContentType p_objBodyType)
        {
            return p_objBodyType == BodyContentType.Html && !string.IsNullOrEmpty(p_objAttachment.GetPropertyString(0x3712001F));
        }

        #endregion

        #region Header helpers

        /// <summary>Splits a header block into its fields (folded lines joined); Content-Type only when asked for.</summary>
        public void getInternetHeaderProps(string p_strHeader, out Dictionary<string, ArrayList> p_dictProps, bool p_bContentTypeRequired)
        {
            p_dictProps = new Dictionary<string, ArrayList>(StringComparer.OrdinalIgnoreCase);
            string strName = null;
            foreach (string strLine in (p_strHeader ?? "").Replace("\r\n", "\n").Split('\n'))
            {
                if (strLine.Length > 0 && (strLine[0] == ' ' || strLine[0] == '\t') && strName != null)
                {
                    ArrayList values = p_dictProps[strName];
                    values[values.Count - 1] = (string)values[values.Count - 1] + " " + strLine.Trim();
                    continue;
                }
                int iColon = strLine.IndexOf(':');
                strName = iColon > 0 ? strLine.Substring(0, iColon).Trim() : null;
                if (strName == null || (!p_bContentTypeRequired && strName.Equals("Content-Type", StringComparison.OrdinalIgnoreCase)))
                {
                    strName = null;
                    continue;
                }
                if (!p_dictProps.ContainsKey(strName))
                    p_dictProps.Add(strName, new ArrayList());
                p_dictProps[strName].Add(strLine.Substring(iColon + 1).Trim());
            }
        }

        /// <summary>Copies header fields into the EML, except the address and subject fields it writes itself.</summary>
        private void addDictValuesToEmlHeader(Dictionary<string, ArrayList> p_dictInternetHeadProps, ref Chilkat.Email p_objEmail, bool p_bAddContenTypeToHeader)
        {
            List<string> unwantedHeaders = new List<string>() { "to", "from", "cc", "bcc", "subject" };
            foreach (KeyValuePair<string, ArrayList> f_keyValuePair in p_dictInternetHeadProps)
            {
                if (unwantedHeaders.Contains(f_keyValuePair.Key.ToLower()) || (!p_bAddContenTypeToHeader && f_keyValuePair.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase)))
                    continue;
                foreach (object value in f_keyValuePair.Value)
                    if (!string.IsNullOrEmpty(value as string))
                        p_objEmail.AddHeaderField(f_keyValuePair.Key, (string)value);
            }
        }

        #endregion

        #region Name and text helpers

        public string RemoveInvalidCharsFromFileName(string p_strFileName)
        {
            if (string.IsNullOrEmpty(p_strFileName))
                return p_strFileName;
            foreach (char c in Path.GetInvalidFileNameChars())
                p_strFileName = p_strFileName.Replace(c, '_');
            return Regex.Replace(p_strFileName, "[\\\\/:*?\"<>|\\r\\n\\t]", "_");
        }

        public string removeInvalidChar(string p_strFileName) => RemoveInvalidCharsFromFileName(p_strFileName);

        private string GetFileExtension(string p_strFileName) => Path.GetExtension(p_strFileName ?? "");

        /// <summary>The file name with an extension told by the data's first bytes (".dat" when unknown).</summary>
        private string GetFileExtensionFromByteArray(byte[] p_arrData, string p_strFileName)
        {
            string strStart = p_arrData == null ? "" : BitConverter.ToString(p_arrData, 0, Math.Min(4, p_arrData.Length));
            string strExt = strStart.StartsWith("89-50-4E-47") ? ".png" : strStart.StartsWith("FF-D8") ? ".jpg" : strStart.StartsWith("47-49-46-38") ? ".gif"
                : strStart.StartsWith("25-50-44-46") ? ".pdf" : strStart.StartsWith("50-4B") ? ".zip" : strStart.StartsWith("42-4D") ? ".bmp" : ".dat";
            return (string.IsNullOrEmpty(p_strFileName) ? "attachment" : p_strFileName) + strExt;
        }

        private string MakeAttachmentID(string p_strKind, string p_strIndex) => p_strKind + "_" + p_strIndex;

        /// <summary>The charset named by an HTML meta tag, "" when none.</summary>
        private string getCharSet(string p_strHtml)
        {
            Match match = Regex.Match(p_strHtml ?? "", "<meta[^>]*charset\\s*=\\s*[\"']?([A-Za-z0-9_\\-:.]+)", RegexOptions.IgnoreCase);
            return match.Success ? match.Groups[1].Value.ToLower() : "";
        }

        /// <summary>An RTF body as HTML (through RtfPipe), "" when it cannot be read.</summary>
        public string convertRTF_To_HTML(string p_strRtf)
        {
            try
            {
                return RtfPipe.Rtf.ToHtml(p_strRtf);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error(CLASS_NAME + "convertRTF_To_HTML", ex);
                return "";
            }
        }

        #endregion
    }
}
