/*
 * Saves an email as a plain-text file and writes its attachments into a folder next to it.
 * SaveMail drives the whole process. It builds the .txt path and renders the header and body text
 * with generateEmailTxtWithMailObject. GetShortFilePathIfExceedsLongPath then renames or relocates
 * the path, writeFileToDisk writes the text, and saveAttachmentToDisk stores each attachment. All
 * of these share the injected Helper for file naming and text conversion. Two events report
 * results to the caller: one when a path is moved to a short folder, and one when a write fails
 * because the disk is full.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Diagnostics;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer;
using TORTEZA.MessagingHelper;


namespace TxtWriter
{
    /// <summary>
    /// Writes one mail per SaveMail call; its only state is the helper and the two event
    /// subscriptions.
    /// </summary>
    class EmailTxt
    {
        /// <summary>
        /// Receives the original destination path and the short folder it was moved to.
        /// </summary>
        public delegate void ExportFileNameChanged(ExportFileInfo p_ObjFileInfo);
        /// <summary>
        /// Raised with no data when a write fails with the disk-full message.
        /// </summary>
        public delegate void ExportDriveFull();

        public event ExportFileNameChanged eExportFileNameChanged;
        public event ExportDriveFull eExportDriveFull;
        /// <summary>
        /// Shared by all methods for name cleanup, collision renaming, importance text, attachment
        /// names and HTML/RTF to text conversion.
        /// </summary>
        Helper m_objHelper = null;

        public EmailTxt(Helper p_objHelper)
        {
            m_objHelper = p_objHelper;
        }
        /// <summary>
        /// Returns true only if both the text write and the attachment save succeed. SavedFilePath
        /// receives the final path, even when the text write itself failed. FileNameChanged is true
        /// when the path exceeded the length limit and was shortened. f_diskFullInfo must be true,
        /// because both writers skip all work and return false when it is false.
        /// </summary>
        internal bool SaveMail(CreateParams p_objParams, out string SavedFilePath, out bool FileNameChanged, bool f_diskFullInfo)
        {
            bool success = false;
            SavedFilePath = null;
           
            FileNameChanged = false;
            string attachmentFolderPath = string.Empty;
            string DestinationFileName = string.Empty;
            string DestinationFilePath = string.Empty;
            string strMailContent = string.Empty;
            try
            {
                // The raw name may contain characters that are not allowed in file names, so it is
                // cleaned before it is joined to the folder.
                DestinationFileName = m_objHelper.RemoveInvalidCharsFromFileName(p_objParams.DestinationFileNameWithoutExtension);
                // Trailing backslashes are trimmed so the folder and name are joined by exactly
                // one separator, e.g. "C:\Out\" plus "Mail" gives "C:\Out\Mail.txt".
                DestinationFilePath = p_objParams.DestinationFolderPath.TrimEnd('\\') + @"\" + DestinationFileName + ".txt";
                strMailContent = generateEmailTxtWithMailObject(p_objParams,f_diskFullInfo);
                // Runs after the content is built and before writing, so the text and the
                // attachments both use the final, collision-free and length-limited path.
                FileNameChanged = GetShortFilePathIfExceedsLongPath(p_objParams.ShortFolderPath, ref DestinationFilePath);
                success=writeFileToDisk(DestinationFilePath,f_diskFullInfo,strMailContent);
                SavedFilePath = DestinationFilePath;
                // Attachments go into a folder named after the final path, so they stay beside the
                // renamed file. The && keeps a failed text write from being hidden by a successful
                // attachment save.
                success = saveAttachmentToDisk(DestinationFilePath,p_objParams.objGenericMsgItem, f_diskFullInfo) && success;
            }
            catch (Exception ex)
            {
                Message.m_objLogger.Error("EmailTxt->SaveMail :: ", ex);
                Message.m_objLogger.Error("StackTrace :: " + ex.StackTrace);
            }
            return success;
        }
        /// <summary>
        /// Writes each attachment into a folder that has the .txt file's name without its
        /// extension, e.g. "C:\Out\Mail.txt" leads to "C:\Out\Mail\0.pdf", "C:\Out\Mail\1.eml".
        /// Returns true when there are no attachments. The first exception stops the remaining
        /// attachments and returns false.
        /// </summary>
        public bool saveAttachmentToDisk(String p_savePath, GenericMessageItem p_GenericMessageItem
            , bool p_blDiskFullInfo)
        {
            string funcName = "saveAttachmentToDisk";
            FileStream Stream = null;
            // The numbering counter is incremented for every attachment, including those that end
            // up not being written, so numbers can have gaps.
            int c = 0;
            bool success = false;
            try
            {
                string strFileName = Path.GetFileNameWithoutExtension(p_savePath);
                string s = Path.GetDirectoryName(p_savePath) + "" + Path.DirectorySeparatorChar +
                    "" + strFileName;
                // The loop body runs at most once, because every path through it ends with break.
                // A false flag skips it entirely and leaves success false.
                while (p_blDiskFullInfo)
                {
                    try
                    {
                        if (p_GenericMessageItem.Attachments != null && p_GenericMessageItem.Attachments.Count > 0)
                        {
                            foreach (Attachment objAttachment in p_GenericMessageItem.Attachments)
                            {
                                // Attachments are named by position rather than by their own
                                // names, so names from the message can never clash or hold bad
                                // characters.
                                string attachFilepath = s + "" + Path.DirectorySeparatorChar + c++ + objAttachment.Extension;
                                // Embedded items are converted only when their runtime type name
                                // is exactly the Mail type. Other embedded types fall through
                                // without writing anything.
                                if (objAttachment.IsEmbeded && objAttachment.EmbeddedMessage != null && objAttachment.EmbeddedMessage.GetType().ToString() == "TORTEZA.SysMessagingItems.Mail")
                                {
                                    if (!Directory.Exists(s))
                                    {
                                        Directory.CreateDirectory(s);
                                    }
                                    MailManipulator oMManipulator = new MailManipulator();
                                    // An empty extension or ".eml" picks the EML conversion;
                                    // ".msg" picks the MSG conversion; any other extension on an
                                    // embedded mail writes nothing.
                                    if (string.IsNullOrEmpty(objAttachment.Extension) || objAttachment.Extension.ToLower() == ".eml")
                                    {
                                        Mail objEmbeddedMail = (Mail)objAttachment.EmbeddedMessage;
                                        oMManipulator.convertEmailItemToEml(ref objEmbeddedMail, attachFilepath, attachFilepath);
                                    }
                                    else if (string.IsNullOrEmpty(objAttachment.Extension) || objAttachment.Extension.ToLower() == ".msg")
                                    {
                                        if (!Directory.Exists(s))
                                        {
                                            Directory.CreateDirectory(s);
                                        }
                                        Mail objEmbeddedMail = (Mail)objAttachment.EmbeddedMessage;
                                        oMManipulator.convertEmailItemToMsg(ref objEmbeddedMail, attachFilepath, attachFilepath);
                                    }
                                    oMManipulator = null;
                                }
                                else
                                {
                                    // The folder is created only when there is something to write,
                                    // so a mail whose attachments yield nothing leaves no empty
                                    // folder.
                                    if (objAttachment.AsArray != null)
                                    {
                                        if (!Directory.Exists(s))
                                        {
                                            Directory.CreateDirectory(s);
                                        }
                                        // FileMode.Create overwrites a same-named file that is
                                        // already in the folder.
                                        using (Stream = new FileStream(attachFilepath, FileMode.Create, FileAccess.ReadWrite, FileShare.Write))
                                        {
                                            Stream.Write(objAttachment.AsArray, 0, objAttachment.AsArray.Length);
                                        }
                                    }
                                }
                            }

                        }
                        success = true;
                        break;
                    }
                    catch (Exception ex)
                    {
                        // Disk-full is detected by the text of the exception message, so it
                        // depends on the wording of the system message. It is reported through the
                        // event instead of the log.
                        if (ex.Message.Contains("There is not enough space on the disk"))
                        {
                            raiseEvent();
                            success = false;
                            break;
                        }
                        else
                        {
                            Message.m_objLogger.Error("EmailTxt->" + funcName + " :: ", ex);
                            Message.m_objLogger.Error("StackTrace :: " + ex.StackTrace);
                            success = false;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                success = false;
                Message.m_objLogger.Error("EmailTxt->" + funcName + " :: ", ex);
                Message.m_objLogger.Error("StackTrace :: " + ex.StackTrace);
            }
            return success;
        }
        /// <summary>
        /// Builds the text layout: labelled header lines, an attachment list followed by two blank
        /// lines, then one body. A message that is not a Mail makes the first property access
        /// throw; the error is logged and the empty text built so far is returned.
        /// </summary>
        private string generateEmailTxtWithMailObject(TORTEZA.Writer.CreateParams p_CreateParam, bool p_DiskFullInfo)
        {
            StringBuilder strBuilder = null;
            Mail objMailItem = null;
            try
            {
                objMailItem = p_CreateParam.objGenericMsgItem as Mail;
                strBuilder = new StringBuilder();
                if (!string.IsNullOrEmpty(objMailItem.SenderName))
                {
                    // The shared format pads the label to 12 characters and the value to at least
                    // 46, so "From:" becomes "From:" plus seven spaces, then one space, then the
                    // sender.
                    strBuilder.AppendFormat(getFormattedValue(), "From:", objMailItem.SenderName).AppendLine();
                }
                if (!string.IsNullOrEmpty(objMailItem.SentOn.ToString()))
                {
                    strBuilder.AppendFormat(getFormattedValue(), "SentOn:", objMailItem.SentOn.ToString()).AppendLine();
                }
                if (!string.IsNullOrEmpty(objMailItem.To))
                {
                    strBuilder.AppendFormat(getFormattedValue(), "To:", objMailItem.To).AppendLine();
                }
                if (!string.IsNullOrEmpty(objMailItem.CC))
                {
                    strBuilder.AppendFormat(getFormattedValue(), "Cc:", objMailItem.CC).AppendLine();
                }
                if (!string.IsNullOrEmpty(objMailItem.BCC))
                {
                    strBuilder.AppendFormat(getFormattedValue(), "Bcc:", objMailItem.BCC).AppendLine();
                }
                if (!string.IsNullOrEmpty(objMailItem.Subject))
                {
                    strBuilder.AppendFormat(getFormattedValue(), "Subject:", objMailItem.Subject).AppendLine();
                }
                if (!string.IsNullOrEmpty(objMailItem.Importance.ToString()))
                {
                    // The raw importance value is passed to the helper, and the helper's text is
                    // what gets printed.
                    strBuilder.AppendFormat(getFormattedValue(), "Importance:", m_objHelper.getImportance(objMailItem.Importance.ToString())).AppendLine();
                }

                if (p_CreateParam.objGenericMsgItem.Attachments != null && p_CreateParam.objGenericMsgItem.Attachments.Count > 0)
                {
                    strBuilder.AppendFormat(getFormattedValue(), "Attachments:", m_objHelper.getAttchmentName(p_CreateParam.objGenericMsgItem)).AppendLine().AppendLine().AppendLine();
                }
                // Only one body is written, chosen in this order: HTML converted to text, then RTF
                // converted the same way, then the plain Body.
                if (!string.IsNullOrEmpty(objMailItem.HTMLBody))
                {
                    // "{0,-12}" only pads bodies shorter than 12 characters; longer text is
                    // written unchanged.
                    strBuilder.AppendFormat("{0,-12}", m_objHelper.getHtmlBodyToTxtFormat(objMailItem.HTMLBody,p_CreateParam.TempStorageFolderPath,
                         Message.HtmlFileExtension)).AppendLine();
                }

                // RTF is used only when there is no HTML body; the helper receives the RTF file
                // extension so it treats the content as RTF.
                if (string.IsNullOrEmpty(objMailItem.HTMLBody) && !string.IsNullOrEmpty(objMailItem.RTFBody))
                {

                    strBuilder.AppendFormat("{0,-12}", m_objHelper.getHtmlBodyToTxtFormat(objMailItem.RTFBody,p_CreateParam.TempStorageFolderPath,
                         Message.RtfFileExtension)).AppendLine();
                }
                if (string.IsNullOrEmpty(objMailItem.HTMLBody) && string.IsNullOrEmpty(objMailItem.RTFBody) && !string.IsNullOrEmpty(objMailItem.Body))
                {
                    strBuilder.AppendFormat("{0,-12}", objMailItem.Body).AppendLine();
                }
            }
            catch (Exception ex)
            {
                Message.m_objLogger.Error("EmailTxt->generateEmailTxtWithMailObject :: ", ex);
                Message.m_objLogger.Error("StackTrace :: " + ex.StackTrace);
            }
            return strBuilder.ToString();
        }

        /// <summary>
        /// Writes the text once and returns whether it succeeded. The loop never repeats, because
        /// it always breaks, and it does nothing when p_diskFullInfo is false. On disk-full it
        /// raises eExportDriveFull; any failure is logged and returns false.
        /// </summary>
        private bool writeFileToDisk(string SavedFilePath, bool p_diskFullInfo, string p_strMailContent)
        {
            bool success = false;
            while (p_diskFullInfo)
            {
                try
                {
                    File.WriteAllText(SavedFilePath, p_strMailContent);
                    success = true;
                }
                catch (Exception ex)
                {
                    Message.m_objLogger.Error("EmailTxt->writeFileToDisk :: ", ex);
                    Message.m_objLogger.Error("StackTrace :: " + ex.StackTrace);
                    success = false;
                    if (ex.Message.Contains("There is not enough space on the disk"))
                    {
                        raiseEvent();
                        success = false;
                        break;
                    }
                }
                break;
            }
            return success;
        }

        #region Event
        /// <summary>
        /// Invokes the drive-full event only when a handler is attached, so callers with no
        /// subscriber see just the false result.
        /// </summary>
        private void raiseEvent()
        {
            if (eExportDriveFull != null)
            {
                eExportDriveFull();
            }
        }
        #endregion

        #region Static Methods
        /// <summary>
        /// Column layout for header lines: label left-aligned in 12 characters, a space, then the
        /// value left-aligned in 46.
        /// </summary>
        private static string getFormattedValue()
        {
            return "{0,-12} {1,-46}";
        }
        #endregion Static Methods

        #region GetShortFilePath
        /// <summary>
        /// Function is used to Get Update File Path if Total File Path length is greater than long path allowed to
        /// specific folder
        /// </summary>
        /// <param name="ShortFolderPath">Short Path Folder</param>
        /// <param name="DestinationFilePath">Total File Path</param>
        public bool GetShortFilePathIfExceedsLongPath(string ShortFolderPath, ref string DestinationFilePath)
        {
            // Only becomes true when the path, including its extension, is longer than 242
            // characters. Renaming for an existing file alone leaves it false.
            bool ChangeDestFilePathFlag = false;
            string Temp_DestFilePath = DestinationFilePath;
            string FileName = null;
            string FileExtension = null;
            try
            {
                if (!string.IsNullOrEmpty(Temp_DestFilePath))
                {
                    // An existing file is never overwritten; the helper supplies a new name before
                    // any length check.
                    if (File.Exists(Temp_DestFilePath))
                    {
                        DestinationFilePath = m_objHelper.CreateNewFileIfFileExistAlready(Temp_DestFilePath);
                        Temp_DestFilePath = DestinationFilePath;
                    }
                    FileName = DestinationFilePath.Substring(DestinationFilePath.LastIndexOf('\\') + 1); //FileName
                    try
                    {
                        // A name with no '.' makes LastIndexOf return -1, so Substring throws. The
                        // empty catch then keeps the full name and leaves FileExtension null, and
                        // null appends as nothing later.
                        FileName = FileName.Substring(0, FileName.LastIndexOf('.'));
                        FileExtension = DestinationFilePath.Substring(DestinationFilePath.LastIndexOf('.'));
                    }
                    catch (Exception)
                    {
                    }
                    if (DestinationFilePath.Length > 242)
                    {
                        ChangeDestFilePathFlag = true;
                    }
                    if (ChangeDestFilePathFlag)
                    {
                        // With no short folder given, the file stays in its own folder and only
                        // its name is shortened. With one given, the file moves to the issue
                        // subfolder inside it, which is created if missing. Subscribers are then
                        // told the original path and the new folder.
                        if (string.IsNullOrEmpty(ShortFolderPath))
                        {
                            ShortFolderPath = DestinationFilePath.Substring(0, DestinationFilePath.LastIndexOf('\\'));
                        }
                        else if (!Directory.Exists(ShortFolderPath.TrimEnd('\\') + @"\" + Message.IssueFileFolderName))
                        {
                            Directory.CreateDirectory(ShortFolderPath.TrimEnd('\\') + @"\" + Message.IssueFileFolderName);
                            ShortFolderPath = ShortFolderPath.TrimEnd('\\') + @"\" + Message.IssueFileFolderName;
                            ExportFileInfo objFileInfo = new ExportFileInfo();
                            objFileInfo.OriginalFileName = Temp_DestFilePath;
                            objFileInfo.ChangedFileName = ShortFolderPath;
                            if (eExportFileNameChanged != null)
                            {
                                eExportFileNameChanged(objFileInfo);
                            }

                        }
                        else
                        {
                            ShortFolderPath = ShortFolderPath.TrimEnd('\\') + @"\" + Message.IssueFileFolderName;
                            ExportFileInfo objFileInfo = new ExportFileInfo();
                            objFileInfo.OriginalFileName = Temp_DestFilePath;
                            objFileInfo.ChangedFileName = ShortFolderPath;
                            if (eExportFileNameChanged != null)
                            {
                                eExportFileNameChanged(objFileInfo);
                            }
                        }
                        // The length test from here on excludes the extension, which is appended
                        // only after shortening.
                        Temp_DestFilePath = ShortFolderPath.TrimEnd('\\') + @"\" + FileName;
                        int strCount = FileName.Length;
                        if (Temp_DestFilePath.Length > 242)
                        {
                            // Drops one trailing character at a time until the path is at most 242
                            // or the name is one character. Example: a 240-character folder with
                            // the name "Mails" gives 246; it shrinks through "Mail" (245), "Mai"
                            // (244) and "Ma" (243) to "M" (242).
                            while (Temp_DestFilePath.Length > 242)
                            {
                                if (strCount == 1)
                                {
                                    // A one-character name is kept even if the folder alone still
                                    // leaves the path over 242.
                                    break;
                                }
                                else
                                {
                                    Temp_DestFilePath = ShortFolderPath.TrimEnd('\\') + @"\" + FileName.Substring(0, strCount - 1);
                                    strCount = strCount - 1;
                                }
                            }
                        }
                        else
                        {
                            DestinationFilePath = Temp_DestFilePath + FileExtension;
                        }
                        string strTempDestFilePath = Temp_DestFilePath + FileExtension;
                        // Shortening can make the name equal to an existing file, e.g. two long
                        // names with the same start, so the collision check is repeated on the
                        // final path.
                        if (File.Exists(strTempDestFilePath))
                        {
                            strTempDestFilePath = m_objHelper.CreateNewFileIfFileExistAlready(strTempDestFilePath);
                            Temp_DestFilePath = strTempDestFilePath;
                        }
                        else
                        {
                            Temp_DestFilePath = Temp_DestFilePath + FileExtension;
                        }
                    }
                    else
                    {
                        Temp_DestFilePath = DestinationFilePath;
                    }
                }
                // Every branch ends here, so the ref parameter always returns the last computed
                // path. On an exception the caller keeps whatever value was assigned before the
                // failure.
                DestinationFilePath = Temp_DestFilePath;
            }
            catch (Exception ex)
            {
                Message.m_objLogger.Error("EmailTxt->GetShortFilePathIfExceedsLongPath :: ", ex);
                Message.m_objLogger.Error("StackTrace :: " + ex.StackTrace);
            }
            return ChangeDestFilePathFlag;
        }
        #endregion
    }
}
