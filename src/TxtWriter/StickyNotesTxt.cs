/*
 * Saves a sticky-note item to disk as a plain-text file, with its attachments in a folder beside
 * it named after that file. SaveNote drives the sequence: it cleans the file name, builds the text
 * from the note's properties, adjusts the target path for name clashes and excess length, writes
 * the text and then the attachments. The shared Helper supplies the property list, body
 * conversion, attachment names and unique file names. Two events tell the caller when the disk is
 * full or when a long path is moved into a short folder, and most failures are logged and returned
 * as false.
 */
using System;
using System.IO;
using TORTEZA.MessagingHelper;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer;

#region NameSpace for Txt Writer
namespace TxtWriter
{
    internal class StickyNotesTxt
    {
        #region Class Variables
        /// <summary>
        /// Prefix for every log message written by this class.
        /// </summary>
        private string CLASS_NAME = "StickyNotesTxt";
        /// <summary>
        /// Raised from GetShortFilePathIfExceedsLongPath when an over-long path is moved under the
        /// short folder; the info carries the original file path and the new folder.
        /// </summary>
        public delegate void ExportFileNameChanged(ExportFileInfo p_ObjFileInfo);
        public event ExportFileNameChanged eExportFileNameChanged;
        /// <summary>
        /// Raised through raiseEvent when a text or attachment write fails with a disk-full
        /// message.
        /// </summary>
        public delegate void ExportDriveFull();
        public event ExportDriveFull eExportDriveFull;
        #endregion

        /// <summary>
        /// Helper from the constructor, used by every save step for name cleaning, the ordered note
        /// property list, body conversion and unique file names.
        /// </summary>
        private Helper m_objHelper;
        #region Constructor for Notes Writer
        /// <summary>
        /// Parametrized constructor
        /// </summary>
        /// <param name="p_objHelper">Helper object</param>   
        public StickyNotesTxt(Helper p_objHelper)
        {
            m_objHelper = p_objHelper;
        }
        #endregion

        #region Save notes text to file system

        /// <summary>
        /// f_diskFullInfo gates both writes: when it is false, neither the text nor the attachments
        /// are written and the result is false. SavedFilePath returns the final path, and
        /// FileNameChanged reports whether the long-path handling was triggered.
        /// </summary>
        internal bool SaveNote(CreateParams p_objParams, out string SavedFilePath, out bool FileNameChanged, bool f_diskFullInfo)
        {
            var blnStatus = false;
            SavedFilePath = string.Empty;
            FileNameChanged = false;
            var content = string.Empty;
            string sModifiedFileNameFromFileSystem = string.Empty;
            try
            {
                // The name is cleaned before the path is built, so the length checks later measure
                // the name as it will actually be written.
                sModifiedFileNameFromFileSystem = m_objHelper.RemoveInvalidCharsFromFileName(p_objParams.DestinationFileNameWithoutExtension);
                // Trailing backslashes are trimmed so that exactly one separator joins the folder
                // and the name; for example, "C:\out\" and "Note" give "C:\out\Note.txt".
                SavedFilePath = p_objParams.DestinationFolderPath.TrimEnd('\\') + "\\" + sModifiedFileNameFromFileSystem + ".txt";

                content = getNotesFormattedTxt(p_objParams);

                // This must run before the write: it may swap in a unique name for an existing
                // file or move the file to a shorter folder, and the attachment folder is derived
                // from the path it returns.
                FileNameChanged = GetShortFilePathIfExceedsLongPath(p_objParams.ShortFolderPath, ref SavedFilePath);

                // write content to file
                blnStatus = writeFileToDisk(SavedFilePath, f_diskFullInfo, content);

                // saving attachment to disk
                blnStatus = saveAttachmentToDisk(SavedFilePath, p_objParams.objGenericMsgItem, f_diskFullInfo) && blnStatus;
            }
            catch (Exception ex)
            {
                Message.m_objLogger.Error(CLASS_NAME + "->SaveNote :: ", ex);
                Message.m_objLogger.Error("StackTrace :: " + ex.StackTrace);
            }
            // The attachment save sits on the left of the &&, so it runs even when the text write
            // failed; the result is true only if both succeed.
            return blnStatus;
        }
        /// <summary>
        /// Builds the text by walking the helper's property-name list in order and reading each
        /// value from the note by reflection, so the list decides both which lines appear and their
        /// order.
        /// </summary>
        private string getNotesFormattedTxt(CreateParams p_objParams)
        {
            string METHOD_NAME = "getNotesFormattedTxt";
            string propertyName = string.Empty;

            System.Text.StringBuilder content = null;

            object propertyValue = null;
            NoteItem objNoteItem = null;
            // Only the first non-null body found in list order among HTMLBody, RTFBody and Body is
            // written; the flag suppresses the others.
            bool blBodyFirstUsageFlag = true;

            try
            {
                objNoteItem = p_objParams.objGenericMsgItem as NoteItem;

                var allProperties = objNoteItem.GetType().GetProperties();

                content = new System.Text.StringBuilder();
                foreach (string propStr in m_objHelper.m_ObjNotesList)
                {
                    propertyName = propStr;
                    // A name with no matching property makes the lookup throw, and that error is
                    // swallowed so the rest of the list is still processed.
                    try
                    {
                        propertyValue = objNoteItem.GetType().GetProperty(propertyName).GetValue(objNoteItem);
                    }
                    catch (Exception)
                    {
                    }

                    // HTML and RTF bodies are converted to plain text by the helper, using the
                    // temp folder and the matching extension; each body is set off by two blank
                    // lines.
                    if (propertyName == "HTMLBody" && propertyValue != null && blBodyFirstUsageFlag)
                    {
                        content.AppendLine().AppendLine();
                        content.AppendFormat("{0,-12}", m_objHelper.getHtmlBodyToTxtFormat(propertyValue.ToString(), p_objParams.TempStorageFolderPath, Message.HtmlFileExtension)).AppendLine();
                        blBodyFirstUsageFlag = false;
                    }

                    if (propertyName == "RTFBody" && propertyValue != null && blBodyFirstUsageFlag)
                    {
                        content.AppendLine().AppendLine();
                        content.AppendFormat("{0,-12}", m_objHelper.getHtmlBodyToTxtFormat(propertyValue.ToString(), p_objParams.TempStorageFolderPath, Message.RtfFileExtension)).AppendLine();
                        blBodyFirstUsageFlag = false;
                    }

                    if (propertyName == "Body" && propertyValue != null && blBodyFirstUsageFlag)
                    {
                        content.AppendLine().AppendLine();
                        content.AppendFormat("{0,-12}", propertyValue.ToString()).AppendLine();
                        blBodyFirstUsageFlag = false;
                    }

                    // The attachment names are read from the item itself rather than from the
                    // reflected value, and three line breaks follow them.
                    if (propertyName == "Attachments" && p_objParams.objGenericMsgItem.Attachments != null && p_objParams.objGenericMsgItem.Attachments.Count > 0)
                    {
                        content.AppendFormat(getFormattedValue(), "Attachments:", m_objHelper.getAttchmentName(p_objParams.objGenericMsgItem)).AppendLine().AppendLine().AppendLine();
                    }
                    // The remaining properties each become a labelled line; the four special names
                    // are excluded here because they were handled above.
                    if (propertyValue != null && propertyName != "HTMLBody" && propertyName != "RTFBody" && propertyName != "Body" && propertyName != "Attachments")
                    {
                        if (propertyName == "SenderEmailAddress")
                        {
                            content.AppendFormat(getFormattedValue(), "From:", propertyValue.ToString()).AppendLine();
                        }
                        else
                        {
                            // For example, "Subject" with value "Hi" gives "Subject:" padded to 12
                            // characters, a space, then "Hi" padded to 46.
                            content.AppendFormat(getFormattedValue(), propertyName + ConcatenateColon(), propertyValue.ToString()).AppendLine();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Message.m_objLogger.Error(CLASS_NAME + "->" + METHOD_NAME + " :: ", ex);
                Message.m_objLogger.Error("StackTrace :: " + ex.StackTrace);
            }

            return content.ToString();
        }
        private string ConcatenateColon()
        {
            return ":";
        }

        /// <summary>
        /// The while loop runs at most once, because every path ends in a break, so it acts only as
        /// a gate on p_diskFullInfo.
        /// </summary>
        private bool writeFileToDisk(string SavedFilePath, bool p_diskFullInfo, string p_strNoteContent)
        {
            bool retVal = false;
            while (p_diskFullInfo)
            {
                try
                {
                    File.WriteAllText(SavedFilePath, p_strNoteContent);
                    retVal = true;
                }
                catch (Exception ex)
                {
                    Message.m_objLogger.Error(CLASS_NAME + "->writeFileToDisk :: ", ex);
                    Message.m_objLogger.Error("StackTrace :: " + ex.StackTrace);
                    // A disk-full error is recognised only by matching the exception's message
                    // text; it then notifies listeners before the loop ends.
                    if (ex.Message.Contains("There is not enough space on the disk"))
                    {
                        raiseEvent();
                        retVal = false;
                        break;
                    }
                    retVal = false;
                }
                break;
            }
            return retVal;
        }
        /// <summary>
        /// Writes each attachment into a folder beside the text file. It returns true when all
        /// attachments were written or there were none, and false when the gate flag is false or
        /// any write throws.
        /// </summary>
        public bool saveAttachmentToDisk(string p_savePath, GenericMessageItem p_GenericMessageItem, bool p_blDiskFullInfo)
        {
            string METHOD_NAME = "saveAttachmentToDisk";
            FileStream localFile = null;
            int attCount = 0;
            string attachmentFileName = "";
            bool retVal = false;

            try
            {
                string fileNameWithoutExt = Path.GetFileNameWithoutExtension(p_savePath);
                // For "C:\out\Note.txt" the folder is "C:\out\Note".
                string folderPath = Path.GetDirectoryName(p_savePath) + Path.DirectorySeparatorChar + fileNameWithoutExt;



                // As in writeFileToDisk, the loop runs at most once; the first failing attachment
                // stops all the remaining ones.
                while (p_blDiskFullInfo)
                {
                    try
                    {
                        if (p_GenericMessageItem.Attachments != null && p_GenericMessageItem.Attachments.Count > 0)
                        {
                            if (!Directory.Exists(folderPath))
                            {
                                Directory.CreateDirectory(folderPath);
                            }
                            foreach (Attachment item in p_GenericMessageItem.Attachments)
                            {
                                // Files are named by a zero-based counter plus the attachment's
                                // extension, so for example "0.pdf" and "1.eml", which avoids
                                // clashes between attachments that share a name.
                                attachmentFileName = folderPath + Path.DirectorySeparatorChar + attCount++ + item.Extension;
                                // An embedded Mail is converted rather than copied byte for byte:
                                // it becomes .eml when the extension is empty or ".eml", and .msg
                                // for ".msg". Any other extension writes nothing, but the counter
                                // still advances.
                                if (item.IsEmbeded && item.EmbeddedMessage != null && item.EmbeddedMessage.GetType().ToString() == "TORTEZA.SysMessagingItems.Mail")
                                {
                                    MailManipulator oMailManipulator = new MailManipulator();
                                    if (String.IsNullOrEmpty(item.Extension) || item.Extension.ToLower() == ".eml")
                                    {
                                        Mail objMailItem = (Mail)item.EmbeddedMessage;
                                        oMailManipulator.convertEmailItemToEml(ref objMailItem, attachmentFileName, attachmentFileName);
                                    }
                                    else if (String.IsNullOrEmpty(item.Extension) || item.Extension.ToLower() == ".msg")
                                    {
                                        Mail objMailItem = (Mail)item.EmbeddedMessage;
                                        oMailManipulator.convertEmailItemToMsg(ref objMailItem, attachmentFileName, attachmentFileName);
                                    }
                                    oMailManipulator = null;
                                }
                                else
                                {
                                    // FileMode.Create overwrites any existing file, and when the
                                    // attachment has no byte array an empty file is left.
                                    using (localFile = new FileStream(attachmentFileName, FileMode.Create, FileAccess.ReadWrite, FileShare.Write))
                                    {
                                        if (item.AsArray != null)
                                        {
                                            localFile.Write(item.AsArray, 0, item.AsArray.Length);
                                        }
                                    }
                                }
                            }
                        }
                        retVal = true;
                        break;
                    }
                    catch (Exception sEx)
                    {
                        Message.m_objLogger.Error(CLASS_NAME + "->" + METHOD_NAME + " :: " + attachmentFileName + " :: ", sEx);
                        Message.m_objLogger.Error("StackTrace :: " + sEx.StackTrace);
                        if (sEx.Message.Contains("There is not enough space on the disk"))
                        {
                            raiseEvent();
                            retVal = false;
                            break;
                        }
                        retVal = false;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                retVal = false;
                Message.m_objLogger.Error(CLASS_NAME + "->" + METHOD_NAME + " :: ", ex);
                Message.m_objLogger.Error("StackTrace :: " + ex.StackTrace);
            }

            return retVal;
        }

        /// <summary>
        /// The null check avoids invoking the event when it has no subscribers.
        /// </summary>
        private void raiseEvent()
        {
            if (eExportDriveFull != null)
            {
                eExportDriveFull();
            }
        }
        /// <summary>
        /// The label is left-aligned in 12 characters and the value in 46, separated by one space.
        /// </summary>
        private static string getFormattedValue()
        {
            return "{0,-12} {1,-46}";
        }
        /// <summary>
        /// Returns true when the full path is longer than 242 characters. DestinationFilePath is
        /// replaced by a unique name when the file already exists, and may also be moved into a
        /// short folder and have its name truncated.
        /// </summary>
        public bool GetShortFilePathIfExceedsLongPath(string ShortFolderPath, ref string DestinationFilePath)
        {
            var retVal = false;
            var destination = DestinationFilePath;
            string file = null;
            string strExtension = null;
            try
            {
                if (!string.IsNullOrEmpty(destination))
                {
                    if (File.Exists(destination))
                    {
                        DestinationFilePath = m_objHelper.CreateNewFileIfFileExistAlready(destination);
                        destination = DestinationFilePath;
                    }
                    // The name and extension are taken from the last backslash and the last dot;
                    // if the path has no dot, Substring throws and the catch below leaves the name
                    // whole and the extension null.
                    file = DestinationFilePath.Substring(DestinationFilePath.LastIndexOf('\\') + 1);

                    try
                    {
                        file = file.Substring(0, file.LastIndexOf('.'));
                        strExtension = DestinationFilePath.Substring(DestinationFilePath.LastIndexOf('.'));
                    }
                    catch (Exception) { }

                    if (DestinationFilePath.Length > 242)
                    {
                        retVal = true;
                    }
                    if (retVal)
                    {
                        // With no short folder, the file stays in its own folder and only its name
                        // can be trimmed; otherwise an issue subfolder is created under the short
                        // folder and listeners are told about it.
                        if (string.IsNullOrEmpty(ShortFolderPath))
                        {
                            ShortFolderPath = DestinationFilePath.Substring(0, DestinationFilePath.LastIndexOf('\\'));
                        }
                        else
                        {
                            Directory.CreateDirectory(ShortFolderPath.TrimEnd('\\') + "\\" + Message.IssueFileFolderName);
                            ShortFolderPath = ShortFolderPath.TrimEnd('\\') + "\\" + Message.IssueFileFolderName;

                            ExportFileInfo objFileInfo = new ExportFileInfo();

                            objFileInfo.OriginalFileName = destination;
                            objFileInfo.ChangedFileName = ShortFolderPath;

                            if (eExportFileNameChanged != null)
                            {
                                eExportFileNameChanged(objFileInfo);
                            }
                        }
                        // The extension is left off while trimming, so the 242 limit applies to
                        // the path without it.
                        destination = ShortFolderPath.TrimEnd('\\') + "\\" + file;
                        var length = file.Length;
                        if (destination.Length > 242)
                        {
                            // Drops one character at a time from the end of the name, but never
                            // goes below one character. For example, a 230-character folder and a
                            // 20-character name give 251, which is trimmed to an 11-character
                            // name, giving 242.
                            while (destination.Length > 242)
                            {
                                if (length == 1)
                                    break;

                                destination = ShortFolderPath.TrimEnd('\\') + "\\" + file.Substring(0, length - 1);
                                length--;
                            }
                        }
                        else
                            DestinationFilePath = destination + strExtension;

                        // Shortening can create a clash with an existing file, so uniqueness is
                        // checked again on the final path.
                        var destinationPath = destination + strExtension;
                        if (File.Exists(destinationPath))
                        {
                            destinationPath = m_objHelper.CreateNewFileIfFileExistAlready(destinationPath);
                            destination = destinationPath;
                        }
                        else
                            destination += strExtension;
                    }
                    else
                        destination = DestinationFilePath;
                }
                // Whatever happened above, this assignment is the value the caller sees, so the
                // earlier else-branch assignment is overwritten. If an exception occurs first, any
                // unique name from the first check has already been stored.
                DestinationFilePath = destination;
            }
            catch (Exception ex)
            {
                Message.m_objLogger.Error(CLASS_NAME + "->GetShortFilePathIfExceedsLongPath :: ", ex);
                Message.m_objLogger.Error("StackTrace :: " + ex.StackTrace);
            }
            return retVal;
        }
        #endregion
    }
}
#endregion
