using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using TORTEZA.SysMessagingItems;

namespace MSGWriter
{
    /// <summary>The MSG converters' helpers: paths and file names, the HTML property table of an item,
    /// the temporary EML of an item and its conversion to MSG.</summary>
    class Methods
    {
        public delegate void ExportDriveFullInfo();
        public event ExportDriveFullInfo eDriveFullInfo;

        /// <summary>Longest path a file is saved under; longer ones move to the short folder.</summary>
        const int MaxFilePath = 242;
        /// <summary>Free space kept at the destination beyond the item's size.</summary>
        const long MinimumFreeSpace = 1024 * 1024;
        static readonly object s_objSaveLock = new object();

        public Methods()
        {
        }

        #region Paths and files

        internal string getApplicationPath()
        {
            return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        }

        internal bool ValidateParameters(string DestinationFolderPath, string DestinationFileName, GenericMessageItem objGenericMsgItem, string TempStoragePath)
        {
            bool result = ValidateParameters(DestinationFolderPath, DestinationFileName, objGenericMsgItem);
            if (string.IsNullOrEmpty(TempStoragePath))
            {
                MessageClass.ObjLogger.Error("Methods->ValidateParameters :: Temp storage path is null.");
                result = false;
            }
            return result;
        }

        internal bool ValidateParameters(string DestinationFolderPath, string DestinationFileName, GenericMessageItem objGenericMsgItem)
        {
            if (string.IsNullOrEmpty(DestinationFolderPath) || string.IsNullOrEmpty(DestinationFileName) || objGenericMsgItem == null)
            {
                MessageClass.ObjLogger.Error("Methods->ValidateParameters :: destination folder, file name or item is null.");
                return false;
            }
            return true;
        }

        internal string RemoveInvalidCharsFromFileName(string filename)
        {
            foreach (char invalidChar in Path.GetInvalidFileNameChars())
                filename = filename.Replace(invalidChar, '_');
            return filename;
        }

        internal bool IsLongFilePath(string DestinationFilePath)
        {
            return !string.IsNullOrEmpty(DestinationFilePath) && DestinationFilePath.Length > 254;
        }

        /// <summary>A path that is too long (or any path, when SaveInShortFolderPath) becomes a path in the issue
        /// folder of the short folder (else in its own folder) with the file name cut to fit.</summary>
        internal string GetShortFilePathIfExceedsLongPath(string ShortFolderPath, string DestinationFilePath, bool SaveInShortFolderPath, out bool FilePathChanged)
        {
            FilePathChanged = false;
            try
            {
                if (string.IsNullOrEmpty(DestinationFilePath) || (!SaveInShortFolderPath && DestinationFilePath.Length <= MaxFilePath))
                    return DestinationFilePath;
                string l_strFolder = string.IsNullOrEmpty(ShortFolderPath) ? Path.GetDirectoryName(DestinationFilePath) : Path.Combine(ShortFolderPath, MessageClass.IssueFileFolderName);
                Directory.CreateDirectory(l_strFolder);
                string l_strName = Path.GetFileNameWithoutExtension(DestinationFilePath);
                string l_strExtension = Path.GetExtension(DestinationFilePath);
                int l_intLength = Math.Max(1, Math.Min(l_strName.Length, MaxFilePath - l_strFolder.Length - 1 - l_strExtension.Length));
                string l_strShortPath = Path.Combine(l_strFolder, l_strName.Substring(0, l_intLength) + l_strExtension);
                FilePathChanged = l_strShortPath != DestinationFilePath;
                return l_strShortPath;
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("Methods->GetShortFilePathIfExceedsLongPath :: ", ex);
                return DestinationFilePath;
            }
        }

        /// <summary>The path itself, or "name(n).ext" with the first n that names no file yet.</summary>
        internal string GetNewFilePathIfFileAlreadyExists(string DestinationFilePath)
        {
            string l_strFolder = Path.GetDirectoryName(DestinationFilePath);
            string l_strName = Path.GetFileNameWithoutExtension(DestinationFilePath);
            string l_strExtension = Path.GetExtension(DestinationFilePath);
            string l_strPath = DestinationFilePath;
            for (int i = 1; File.Exists(l_strPath); i++)
                l_strPath = Path.Combine(l_strFolder, l_strName + "(" + i + ")" + l_strExtension);
            return l_strPath;
        }

        /// <summary>Raises eDriveFullInfo and marks the export failed when the destination's drive lacks room for the item.</summary>
        internal void checkIfMinimumSpaceAvailableAtDestination(string DestinationFolderPath, long Size)
        {
            try
            {
                DriveInfo l_objDrive = new DriveInfo(Path.GetPathRoot(Path.GetFullPath(DestinationFolderPath)));
                if (l_objDrive.AvailableFreeSpace >= Size + MinimumFreeSpace)
                    return;
                MailToMSGConverter.m_ExportFaildDueToDriveFullError = true;
                if (eDriveFullInfo != null)
                    eDriveFullInfo();
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("Methods->checkIfMinimumSpaceAvailableAtDestination :: ", ex);
            }
        }

        internal string CreateFolderForTempStoringEmlFiles(string TempStoragePath, out bool FolderCreated)
        {
            FolderCreated = false;
            try
            {
                string l_strFolder = Path.Combine(TempStoragePath, MessageClass.TempEmlFolderName);
                Directory.CreateDirectory(l_strFolder);
                FolderCreated = true;
                return l_strFolder;
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("Methods->CreateFolderForTempStoringEmlFiles :: ", ex);
                return null;
            }
        }

        internal bool DeleteFile(string FilePath)
        {
            try
            {
                if (!string.IsNullOrEmpty(FilePath) && File.Exists(FilePath))
                    File.Delete(FilePath);
                return true;
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("Methods->DeleteFile :: ", ex);
                return false;
            }
        }

        #endregion

        #region EML and MSG

        /// <summary>Writes an EML whose body is the HTML, its subject the HTML's heading, with the attachments
        /// (an embedded mail as its EML) unless p_blnWithAttachments is false.</summary>
        internal string CreateTemporaryEmlFileWithHtmlBody(string HtmlString, ArrayList Attachments, string TempStorageFolderPath, string TemporaryEmlStorageFolderPath, string FileNameWithoutExtension, out bool FileCreated, bool p_blnWithAttachments = true)
        {
            Chilkat.Email l_objEmail = new Chilkat.Email();
            l_objEmail.Subject = System.Net.WebUtility.HtmlDecode(Regex.Match(HtmlString, "<h1[^>]*>(.*?)</h1>", RegexOptions.Singleline).Groups[1].Value);
            l_objEmail.AddHtmlAlternativeBody(HtmlString);
            if (p_blnWithAttachments && Attachments != null)
            {
                foreach (TORTEZA.SysMessagingItems.Attachment l_objAttachment in Attachments)
                {
                    Mail l_objEmbedded = l_objAttachment.EmbeddedMessage as Mail;
                    if (l_objAttachment.IsEmbeded && l_objEmbedded != null)
                    {
                        string l_strEml = Path.Combine(TempStorageFolderPath, Guid.NewGuid() + ".eml");
                        if (new TORTEZA.MessagingHelper.MailManipulator().convertEmailItemToEml(ref l_objEmbedded, l_strEml, TempStorageFolderPath))
                            l_objEmail.AddDataAttachment(Path.GetFileNameWithoutExtension(l_objAttachment.FileName ?? l_objEmbedded.Subject ?? "Mail") + ".eml", File.ReadAllBytes(l_strEml));
                        DeleteFile(l_strEml);
                    }
                    else if (l_objAttachment.AsArray != null)
                        l_objEmail.AddDataAttachment(l_objAttachment.FileName, l_objAttachment.AsArray);
                }
            }
            string l_strEmlPath = Path.Combine(TemporaryEmlStorageFolderPath, FileNameWithoutExtension + ".eml");
            FileCreated = l_objEmail.SaveEml(l_strEmlPath);
            return l_strEmlPath;
        }

        /// <summary>An EML that holds attached mails is written as MSG here (they become its attachments);
        /// returns false for any other EML, which ConvertEmlToMSG then writes.</summary>
        internal bool CheckEmbededAttachment(string EmlFilePath, string TempStoragePath, string DestinationFilePath, bool DiskFullInfo)
        {
            try
            {
                Chilkat.Email l_objEmail = new Chilkat.Email();
                return !string.IsNullOrEmpty(DestinationFilePath) && l_objEmail.LoadEml(EmlFilePath) && l_objEmail.NumAttachedMessages > 0
                    && ConvertEmlToMSG(EmlFilePath, ref DestinationFilePath, DiskFullInfo);
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("Methods->CheckEmbededAttachment :: ", ex);
                return false;
            }
        }

        /// <summary>Writes the EML as an Outlook MSG; a file of the same name is kept and the MSG numbered.</summary>
        internal bool ConvertEmlToMSG(string EmlFilePath, ref string DestinationFilePath, bool DiskFullInfo)
        {
            try
            {
                using (Aspose.Email.MailMessage l_objMessage = Aspose.Email.MailMessage.Load(EmlFilePath, new Aspose.Email.EmlLoadOptions()))
                {
                    lock (s_objSaveLock)
                    {
                        DestinationFilePath = GetNewFilePathIfFileAlreadyExists(DestinationFilePath);
                        l_objMessage.Save(DestinationFilePath, Aspose.Email.SaveOptions.DefaultMsgUnicode);
                    }
                }
                return true;
            }
            catch (IOException ex)
            {
                int l_intError = Marshal.GetHRForException(ex) & ushort.MaxValue;
                if (DiskFullInfo && (l_intError == 39 || l_intError == 112) && eDriveFullInfo != null)
                    eDriveFullInfo();
                MessageClass.ObjLogger.Error("Methods->ConvertEmlToMSG :: ", ex);
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("Methods->ConvertEmlToMSG :: ", ex);
            }
            return false;
        }

        #endregion

        #region Property table

        /// <summary>The properties listed in the (encrypted) property-list XML: Name, DisplayName, ShowInPDF.</summary>
        internal Dictionary<string, PropertyDetails> GetPropertyDetailsFromXMLFile(string XmlFilePath)
        {
            Dictionary<string, PropertyDetails> l_dictProperties = new Dictionary<string, PropertyDetails>();
            try
            {
                if (!File.Exists(XmlFilePath))
                {
                    MessageClass.ObjLogger.Error("Methods->GetPropertyDetailsFromXMLFile :: Unable to find xml file at location " + XmlFilePath);
                    return l_dictProperties;
                }
                XmlDocument l_objXml = new XmlDocument { XmlResolver = null };
                l_objXml.LoadXml(new TORTEZA.MailExaminerCommon.FileProtection().DecryptXMLFile(XmlFilePath));
                foreach (XmlNode l_objNode in l_objXml.GetElementsByTagName("Property"))
                {
                    XmlAttribute l_objName = l_objNode.Attributes["Name"], l_objDisplay = l_objNode.Attributes["DisplayName"], l_objShow = l_objNode.Attributes["ShowInPDF"];
                    if (l_objName == null || l_objDisplay == null || l_objShow == null || l_dictProperties.ContainsKey(l_objName.Value))
                        continue;
                    bool l_blnShow;
                    bool.TryParse(l_objShow.Value, out l_blnShow);
                    l_dictProperties.Add(l_objName.Value, new PropertyDetails { Name = l_objName.Value, DisplayName = l_objDisplay.Value, ShowInMSG = l_blnShow });
                }
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("Methods->GetPropertyDetailsFromXMLFile :: ", ex);
            }
            return l_dictProperties;
        }

        internal void AddHtmlHeaderDetails(string CSSFilePath, ref StringBuilder sb)
        {
            sb.Append("<html><head>");
            if (!string.IsNullOrEmpty(CSSFilePath) && File.Exists(CSSFilePath))
                sb.Append("<link rel='stylesheet' type='text/css' href='" + CSSFilePath + "'>");
            sb.Append("</head>");
        }

        internal void AddHtmlFooterDetails(ref StringBuilder sb)
        {
            sb.Append("</table></html>");
        }

        /// <summary>One table row "name | value"; an empty value or an unset date gives no row.</summary>
        internal void AppendPropertyNameAndValue(string PropertyName, object objPropertyValue, ref StringBuilder objStringBuilder, bool IsHtml = false)
        {
            if (objPropertyValue is DateTime && (DateTime)objPropertyValue == DateTime.MinValue)
                return;
            string l_strValue = IsHtml ? Convert.ToString(objPropertyValue) : System.Net.WebUtility.HtmlEncode(Convert.ToString(objPropertyValue));
            if (!string.IsNullOrEmpty(l_strValue))
                objStringBuilder.Append("<tr><td nowrap><B>" + PropertyName + "</B></td><td>" + l_strValue + "</td></tr>");
        }

        internal object GetFieldValue(object objectToCheck, string PropertyName)
        {
            PropertyInfo l_objProperty = objectToCheck.GetType().GetProperty(PropertyName);
            return l_objProperty == null ? null : l_objProperty.GetValue(objectToCheck, null);
        }

        /// <summary>The rows of the recurrence's own values and of its kind (daily, weekly, ...) that the list names.</summary>
        internal void AppendRecurrenceProperties(Recurrence rec, ref StringBuilder sb, Dictionary<string, PropertyDetails> dict_PropertyDetails)
        {
            if (rec == null)
                return;
            foreach (object l_objPart in new object[] { rec, rec.CustomRecurrence, rec.DailyRecurrence, rec.WeeklyRecurrence, rec.MonthlyRecurrence, rec.YearlyRecurrence })
            {
                if (l_objPart == null)
                    continue;
                foreach (PropertyInfo l_objProperty in l_objPart.GetType().GetProperties())
                {
                    PropertyDetails l_objDetails;
                    if ((l_objProperty.PropertyType.IsValueType || l_objProperty.PropertyType == typeof(string)) && dict_PropertyDetails.TryGetValue(l_objProperty.Name, out l_objDetails))
                        AppendPropertyNameAndValue(l_objDetails.DisplayName, l_objProperty.GetValue(l_objPart, null), ref sb);
                }
            }
        }

        internal string GetAppointmentString(AppoinmentType objAppointment)
        {
            return objAppointment == AppoinmentType.AlldayEvent ? "All day event" : objAppointment == AppoinmentType.Appointment ? "Appoinment" : objAppointment.ToString();
        }

        internal string GetAttachmentNames(ArrayList Attachments)
        {
            List<string> l_lstNames = new List<string>();
            if (Attachments != null)
                foreach (TORTEZA.SysMessagingItems.Attachment l_objAttachment in Attachments)
                    if (l_objAttachment != null && !string.IsNullOrEmpty(l_objAttachment.FileName))
                        l_lstNames.Add(l_objAttachment.FileName);
            return l_lstNames.Count == 0 ? null : string.Join(", ", l_lstNames.ToArray());
        }

        internal string GetBusyString(int Busy)
        {
            return Busy == 1 ? "Busy" : "Free";
        }

        internal string GetImportanceString(int p_Importance)
        {
            return p_Importance == Importance.Low ? "Low" : p_Importance == Importance.Normal ? "Normal" : p_Importance == Importance.High ? "High" : null;
        }

        internal string GetIPMClassString(string Type)
        {
            switch ((Type ?? "").ToLower())
            {
                case "ipm.appointment":
                case "torteza.sysmessagingitems.appointmentitem":
                    return "AppointmentItem";
                case "ipm.note":
                case "torteza.sysmessagingitems.mail":
                    return "MailItem";
                default:
                    return Type;
            }
        }

        internal string GetRecurrenceTypeString(int RecurrenceType)
        {
            string[] l_strTypes = { "Daily", "Weekly", "Monthly", "Yearly", "Custom" };
            return RecurrenceType >= 0 && RecurrenceType < l_strTypes.Length ? l_strTypes[RecurrenceType] : null;
        }

        internal string ConvertRtfToHtml(string RtfScript)
        {
            try
            {
                return string.IsNullOrEmpty(RtfScript) ? null : RtfPipe.Rtf.ToHtml(RtfScript.Replace("\0", ""));
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("Methods->ConvertRtfToHtml :: ", ex);
                return null;
            }
        }

        internal string GetPlainTextFromRtfScript(string RtfScript)
        {
            try
            {
                using (RichTextBox l_objRichTextBox = new RichTextBox())
                {
                    l_objRichTextBox.Rtf = RtfScript;
                    return l_objRichTextBox.Text;
                }
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("Methods->GetPlainTextFromRtfScript :: ", ex);
                return RtfScript;
            }
        }

        #endregion
    }
}
