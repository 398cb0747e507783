/*
 * Exports a calendar item as a plain-text file plus a sibling folder holding its attachments.
 * SaveCalendar drives the flow: it cleans the file name and builds the destination path, then
 * renders the item's properties to text through reflection. Next it passes the path through
 * GetShortFilePathIfExceedsLongPath, which moves it off an existing file and keeps it near 242
 * characters. Last it writes the text and the attachments. The Helper given to the constructor
 * supplies name cleaning, the ordered property list, body conversion and replacement names for
 * taken paths. Subscribers hear of a relocated file through eExportFileNameChanged and of a full
 * disk through eExportDriveFull.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace TxtWriter
{
    using System.IO;

    using TORTEZA.MessagingHelper;
    using TORTEZA.SysMessagingItems;
    using TORTEZA.Writer;
    using log4net;

    /// <summary>
    /// Holds no per-export state; the only fields are the shared helper and the two event handler
    /// lists, so one instance can serve several calls in turn.
    /// </summary>
    internal class AppointmentTxt
    {
        /// <summary>
        /// Process all data and create the Appointment Txt file.
        /// </summary>
        /// <param name="p_objParams">The p_obj params.</param>
        /// <param name="SavedFilePath">The saved file path.</param>
        /// <param name="FileNameChanged">if set to <c>true</c> [file name changed].</param>
        /// <param name="f_diskFullInfo">if set to <c>true</c> the file is written.</param>
        internal bool SaveCalendar(CreateParams p_objParams, out string SavedFilePath, out bool FileNameChanged, bool f_diskFullInfo)
        {
            // Stays false if anything throws before the write, so the caller sees a failure.
            bool success = false;
            SavedFilePath = string.Empty;
            FileNameChanged = false;
            string m_strAppointmentContent = string.Empty;

            string SFN = null;
            try
            {
                SFN = m_objHelper.RemoveInvalidCharsFromFileName(p_objParams.DestinationFileNameWithoutExtension);
                // Trailing backslashes are trimmed before one is added, so "C:\Out\" with name
                // "Meeting" gives "C:\Out\Meeting.txt" and never a double separator.
                SavedFilePath = p_objParams.DestinationFolderPath.TrimEnd(new char[] { '\\' }) + "\\" + SFN + ".txt";

                // The text does not depend on the path, so it can be built before the path is
                // final.
                m_strAppointmentContent = getAppointmentTxt(p_objParams);

                //Handle for the MAX PATH CHear....
                FileNameChanged = GetShortFilePathIfExceedsLongPath(p_objParams.ShortFolderPath, ref SavedFilePath);

                // When f_diskFullInfo is false nothing is written and success comes back false.
                success = writeFileToDisk(SavedFilePath, f_diskFullInfo, m_strAppointmentContent);

                // The &= makes the result true only when both the text and the attachments were
                // saved. The attachment folder is derived from the final path, so a renamed or
                // shortened file moves its folder with it.
                success &= saveAttachmentToDisk(SavedFilePath, p_objParams.objGenericMsgItem, f_diskFullInfo);
            }
            catch (Exception ex)
            {
                // On an exception the method returns whatever success held last, and the out
                // values keep what was assigned before the failure.
                Message.m_objLogger.Error("AppointmentTxt->SaveCalendar :: ", ex);
                Message.m_objLogger.Error("StackTrace :: " + ex.StackTrace);
            }
            return success;
        }

        /// <summary>
        /// Gets the appointment txt.
        /// </summary>
        /// <param name="p_objParams">The p_obj params.</param>
        /// <returns></returns>
        private string getAppointmentTxt(CreateParams p_objParams)
        {
            string methodName = "getAppointmentTxt";
            StringBuilder strBuilder = null;
            string CalendarPropertyName = string.Empty;
            object CalendarPropertyValue = null;
            AppointmentItem objAppointmentItem = null;
            bool appendBody = true;
            try
            {
                // The as-cast yields null for items that are not AppointmentItem instances.
                objAppointmentItem = p_objParams.objGenericMsgItem as AppointmentItem;
                objAppointmentItem.GetType().GetProperties();
                strBuilder = new StringBuilder();
                // The helper's list fixes both which properties are printed and their order in the
                // file.
                foreach (string strPropertyName in m_objHelper.m_ObjAppointmentList)
                {
                    CalendarPropertyName = strPropertyName;

                    try
                    {
                        // A name with no matching property makes GetProperty return null. The call
                        // then throws, the catch stores null, and the property is skipped below.
                        CalendarPropertyValue = objAppointmentItem.GetType().GetProperty(CalendarPropertyName).GetValue(objAppointmentItem, null);
                    }
                    catch (Exception)
                    {
                        CalendarPropertyValue = null;
                    }
                    // The appendBody flag lets only the first non-null body among HTMLBody,
                    // RTFBody and Body, in list order, reach the output. HTML and RTF are
                    // converted to text by the helper using the temp folder and the matching
                    // extension.
                    if (CalendarPropertyName == "HTMLBody" && CalendarPropertyValue != null && appendBody)
                    {
                        strBuilder.AppendLine().AppendLine();
                        // "{0,-12}" only pads a body shorter than twelve characters; longer text
                        // is written as is.
                        strBuilder.AppendFormat("{0,-12}", m_objHelper.getHtmlBodyToTxtFormat(CalendarPropertyValue.ToString(), p_objParams.TempStorageFolderPath, Message.HtmlFileExtension)).AppendLine();
                        appendBody = false;
                    }
                    if (CalendarPropertyName == "RTFBody" && CalendarPropertyValue != null && appendBody)
                    {
                        strBuilder.AppendLine().AppendLine();
                        strBuilder.AppendFormat("{0,-12}", m_objHelper.getHtmlBodyToTxtFormat(CalendarPropertyValue.ToString(), p_objParams.TempStorageFolderPath, Message.RtfFileExtension)).AppendLine();
                        appendBody = false;
                    }
                    if (CalendarPropertyName == "Body" && CalendarPropertyValue != null && appendBody)
                    {
                        strBuilder.AppendLine().AppendLine();
                        strBuilder.AppendFormat("{0,-12}", CalendarPropertyValue.ToString()).AppendLine();
                        appendBody = false;
                    }

                    // This reads the message item's own Attachments collection, not the reflected
                    // value. The three AppendLine calls end the line and leave two blank lines
                    // after it.
                    if (CalendarPropertyName == "Attachments" && p_objParams.objGenericMsgItem.Attachments != null && p_objParams.objGenericMsgItem.Attachments.Count > 0)
                    {
                        strBuilder.AppendFormat(getFormattedValue(), "Attachments:", m_objHelper.getAttchmentName(p_objParams.objGenericMsgItem)).AppendLine().AppendLine().AppendLine();
                    }

                    // Body and attachment names are excluded here because they were handled above
                    // and must not be printed again as label lines.
                    if ((CalendarPropertyValue != null && CalendarPropertyName != "HTMLBody" && (CalendarPropertyName != "RTFBody" && CalendarPropertyName != "Body" && CalendarPropertyName != "Attachments")))
                    {
                        if (CalendarPropertyName == "SenderEmailAddress")
                        {
                            strBuilder.AppendFormat(getFormattedValue(), "From:", CalendarPropertyValue.ToString()).AppendLine();
                        }
                        else if (CalendarPropertyName == "Importance")
                        {
                            // Importance is written through the helper's mapping rather than its
                            // raw ToString text.
                            strBuilder.AppendFormat(getFormattedValue(), CalendarPropertyName + ConcatenateColon(), m_objHelper.getImportance(CalendarPropertyValue.ToString())).AppendLine();
                        }
                        else
                        {
                            // For example, "Subject:" (8 characters) is padded to 12, followed by
                            // a space and the value padded to 46 characters.
                            strBuilder.AppendFormat(getFormattedValue(), CalendarPropertyName + ConcatenateColon(), CalendarPropertyValue.ToString()).AppendLine();
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                Message.m_objLogger.Error("AppointmentTxt->" + methodName + " :: ", ex);
                Message.m_objLogger.Error("StackTrace :: " + ex.StackTrace);
            }
            finally
            {
            }
            return strBuilder.ToString();
        }

        /// <summary>
        /// Concatenates the colon.
        /// </summary>
        /// <returns></returns>
        private string ConcatenateColon()
        {
            return ":";
        }

        /// <summary>
        /// Writes the file to disk.
        /// </summary>
        /// <param name="SavedFilePath">The saved file path.</param>
        /// <param name="p_diskFullInfo">if set to <c>true</c> [P_disk full info].</param>
        /// <param name="p_strAppointmentContent">Content of the p_STR appointment.</param>
        /// <returns></returns>
        private bool writeFileToDisk(string SavedFilePath, bool p_diskFullInfo, string p_strAppointmentContent)
        {
            bool success = false;
            // The loop body runs at most once, since every path ends in break. A false flag skips
            // writing and returns false.
            while (p_diskFullInfo)
            {
                try
                {
                    File.WriteAllText(SavedFilePath, p_strAppointmentContent);
                    success = true;
                }
                catch (System.Exception ex)
                {
                    Message.m_objLogger.Error("AppointmentTxt->writeFileToDisk :: ", ex);
                    Message.m_objLogger.Error("StackTrace :: " + ex.StackTrace);
                    // A full disk is recognised only by this message text. It raises
                    // eExportDriveFull, while any other error just returns false.
                    if (ex.Message.Contains("There is not enough space on the disk"))
                    {
                        raiseEvent();
                        success = false;
                        break;
                    }
                    success = false;
                }
                break;
            }
            return success;
        }

        /// <summary>
        /// Saves the attachment to disk.
        /// </summary>
        /// <param name="p_savePath"></param>
        /// <param name="p_GenericMessageItem"></param>
        /// <param name="p_blDiskFullInfo"></param>
        public bool saveAttachmentToDisk(string p_savePath, GenericMessageItem p_GenericMessageItem, bool p_blDiskFullInfo)
        {
            string methodName = "saveAttachmentToDisk";
            FileStream m_outFs = null;
            int _i = 0;
            bool result = false;
            try
            {
                string onlyFileName = Path.GetFileNameWithoutExtension(p_savePath);
                // For "C:\Out\Meeting.txt" this gives "C:\Out\Meeting", the folder that sits
                // beside the text file.
                string dirPath = Path.GetDirectoryName(p_savePath) + Path.DirectorySeparatorChar + onlyFileName;
                // As in writeFileToDisk, this runs at most once; a false flag returns false
                // without saving anything.
                while (p_blDiskFullInfo)
                {
                    try
                    {
                        // With no attachments the result is still true and no folder is created.
                        if (p_GenericMessageItem.Attachments != null && p_GenericMessageItem.Attachments.Count > 0)
                        {
                            if (!Directory.Exists(dirPath))
                            {
                                Directory.CreateDirectory(dirPath);
                            }
                            foreach (TORTEZA.SysMessagingItems.Attachment objAttachment in p_GenericMessageItem.Attachments)
                            {
                                string NewAtachmentFileName =
                                    dirPath + Path.DirectorySeparatorChar + _i++ + objAttachment.Extension;
                                // An embedded mail is detected by comparing its full runtime type
                                // name. An empty extension or ".eml" is converted to EML, and
                                // ".msg" to MSG. Any other extension produces no file.
                                if (objAttachment.IsEmbeded && objAttachment.EmbeddedMessage != null && objAttachment.EmbeddedMessage.GetType().ToString() == "TORTEZA.SysMessagingItems.Mail")
                                {
                                    MailManipulator obj_mailmanipulator = new MailManipulator();
                                    if (String.IsNullOrEmpty(objAttachment.Extension) || objAttachment.Extension.ToLower() == ".eml")
                                    {
                                        Mail objMail = (Mail)objAttachment.EmbeddedMessage;
                                        obj_mailmanipulator.convertEmailItemToEml(ref objMail, NewAtachmentFileName, NewAtachmentFileName);
                                    }
                                    else if (String.IsNullOrEmpty(objAttachment.Extension) || objAttachment.Extension.ToLower() == ".msg")
                                    {
                                        Mail objMail = (Mail)objAttachment.EmbeddedMessage;
                                        obj_mailmanipulator.convertEmailItemToMsg(ref objMail, NewAtachmentFileName, NewAtachmentFileName);
                                    }
                                    obj_mailmanipulator = null;
                                }
                                else
                                {
                                    // FileMode.Create overwrites an existing file. An attachment
                                    // with a null byte array still leaves an empty file.
                                    using (m_outFs = new FileStream(NewAtachmentFileName, FileMode.Create, FileAccess.ReadWrite, FileShare.Write))
                                    {
                                        if (objAttachment.AsArray != null)
                                        {
                                            m_outFs.Write(objAttachment.AsArray, 0, objAttachment.AsArray.Length);
                                        }
                                    }
                                }
                            }
                        }
                        result = true;
                        break;
                    }
                    catch (Exception expInner)
                    {
                        Message.m_objLogger.Error("AppointmentTxt->" + methodName + " :: ", expInner);
                        Message.m_objLogger.Error("StackTrace :: " + expInner.StackTrace);
                        // Both catch branches break, so one failed attachment stops the rest from
                        // being saved.
                        if (expInner.Message.Contains("There is not enough space on the disk"))
                        {
                            raiseEvent();
                            result = false;
                            break;
                        }
                        result = false;
                        break;
                    }
                }
            }
            catch (Exception exp)
            {
                result = false;
                Message.m_objLogger.Error("AppointmentTxt->" + methodName + " :: ", exp);
                Message.m_objLogger.Error("StackTrace :: " + exp.StackTrace);
            }
            return result;
        }

        /// <summary>
        /// Raises the event.
        /// </summary>
        private void raiseEvent()
        {
            // Does nothing when no handler is subscribed.
            if (this.ObExportDriveFull != null)
            {
                this.ObExportDriveFull();
            }
        }

        public event ExportFileNameChanged eExportFileNameChanged
        {
            add
            {
                // Custom accessors keep the handlers in private delegate fields so this class can
                // invoke them directly.
                this.ObjExportFileNameChange = (ExportFileNameChanged)Delegate.Combine(this.ObjExportFileNameChange, value);
            }
            remove
            {
                this.ObjExportFileNameChange = (ExportFileNameChanged)Delegate.Remove(this.ObjExportFileNameChange, value);
            }
        }

        public event ExportDriveFull eExportDriveFull
        {
            add
            {
                this.ObExportDriveFull = (ExportDriveFull)Delegate.Combine(this.ObExportDriveFull, value);
            }
            remove
            {
                this.ObExportDriveFull = (ExportDriveFull)Delegate.Remove(this.ObExportDriveFull, value);
            }
        }

        public delegate void ExportFileNameChanged(ExportFileInfo p_ObjFileInfo);

        public delegate void ExportDriveFull();

        private ExportFileNameChanged ObjExportFileNameChange;
        private ExportDriveFull ObExportDriveFull;
        /// <summary>
        /// Shared by every method for name cleaning, the property list, body conversion and picking
        /// new names for taken paths.
        /// </summary>
        private Helper m_objHelper;

        public AppointmentTxt(Helper p_objHelper)
        {
            this.m_objHelper = p_objHelper;
        }

        /// <summary>
        /// Gets the formatted value.
        /// </summary>
        /// <returns></returns>
        private static string getFormattedValue()
        {
            //12 is min char width for MAIL TO:
            return "{0,-12} {1,-46}";
        }

        /// <summary>
        /// Shortens the destination file path if it exceeds the maximum path length.
        /// </summary>
        /// <param name="ShortFolderPath">The short folder path.</param>
        /// <param name="DestinationFilePath">The destination file path.</param>
        public bool GetShortFilePathIfExceedsLongPath(string ShortFolderPath, ref string DestinationFilePath)
        {
            // Returned true only when the path exceeded 242 characters, and SaveCalendar reports
            // it as FileNameChanged. A rename caused only by an existing file returns false.
            bool success = false;
            string destinationfilePath = DestinationFilePath;
            string SFN = null;
            string fileExtension = null;

            try
            {
                if (!string.IsNullOrEmpty(destinationfilePath))
                {
                    // When the target exists, the helper's replacement path is used from here on,
                    // and it is also what the event reports as the original name.
                    if (File.Exists(destinationfilePath))
                    {
                        DestinationFilePath = m_objHelper.CreateNewFileIfFileExistAlready(destinationfilePath);
                        destinationfilePath = DestinationFilePath;
                    }
                    SFN = DestinationFilePath.Substring(DestinationFilePath.LastIndexOf('\\') + 1);
                    try
                    {
                        // A name without a dot makes Substring(0, -1) throw. The catch leaves SFN
                        // as the whole name and fileExtension null, and a null extension adds
                        // nothing when concatenated.
                        SFN = SFN.Substring(0, SFN.LastIndexOf('.'));
                        fileExtension = DestinationFilePath.Substring(DestinationFilePath.LastIndexOf('.'));
                    }
                    catch (Exception)
                    { }

                    // The limit is checked against the full path, extension included.
                    if (DestinationFilePath.Length > 242)
                    {
                        success = true;
                    }
                    if (success)
                    {
                        int currentLength = 0;
                        // Without a short folder the file stays in its own folder, so only
                        // trimming the name can shorten it.
                        if (String.IsNullOrEmpty(ShortFolderPath))
                        {
                            ShortFolderPath = DestinationFilePath.Substring(0, DestinationFilePath.LastIndexOf('\\'));
                        }
                        else
                        {
                            // Both branches move the file into the IssueFileFolderName subfolder,
                            // creating it when missing, and raise the event. In that event
                            // ChangedFileName holds the folder path, not a file path.
                            if (!Directory.Exists(ShortFolderPath.TrimEnd(new char[] { '\\' }) + "\\" + Message.IssueFileFolderName))
                            {

                                Directory.CreateDirectory(ShortFolderPath.TrimEnd(new char[] { '\\' }) + "\\" + Message.IssueFileFolderName);
                                ShortFolderPath = ShortFolderPath.TrimEnd(new char[] { '\\' }) + "\\" + Message.IssueFileFolderName;
                                ExportFileInfo objFileInfo = new ExportFileInfo();
                                objFileInfo.OriginalFileName = destinationfilePath;
                                objFileInfo.ChangedFileName = ShortFolderPath;
                                if (this.ObjExportFileNameChange != null)
                                {
                                    this.ObjExportFileNameChange(objFileInfo);
                                }
                            }
                            else
                            {
                                ShortFolderPath = ShortFolderPath.TrimEnd(new char[] { '\\' }) + "\\" + Message.IssueFileFolderName;
                                ExportFileInfo objFileInfo = new ExportFileInfo();
                                objFileInfo.OriginalFileName = destinationfilePath;
                                objFileInfo.ChangedFileName = ShortFolderPath;
                                if (this.ObjExportFileNameChange != null)
                                {
                                    this.ObjExportFileNameChange(objFileInfo);
                                }
                            }
                        }
                        destinationfilePath = ShortFolderPath.TrimEnd(new char[] { '\\' }) + "\\" + SFN;

                        currentLength = SFN.Length;

                        // This check leaves out the extension. For example, a 230-character folder
                        // plus "\" and a 20-character name gives 251, so the name is cut to 11
                        // characters to reach 242, and ".txt" then makes 246.
                        if (destinationfilePath.Length > 242)
                        {
                            while (destinationfilePath.Length > 242)
                            {
                                // Trimming stops at one character, so a folder longer than the
                                // limit can still give a path over 242.
                                if (currentLength == 1)
                                    break;
                                destinationfilePath = ShortFolderPath.TrimEnd(new char[] { '\\' }) + "\\" + SFN.Substring(0, currentLength - 1);
                                --currentLength;
                            }
                        }
                        else
                        {
                            DestinationFilePath = destinationfilePath + fileExtension;
                        }

                        var SFP = destinationfilePath + fileExtension;
                        // The shortened path may collide with an existing file, so the helper is
                        // asked for a free name again.
                        if (File.Exists(SFP))
                        {
                            SFP = m_objHelper.CreateNewFileIfFileExistAlready(SFP);
                            destinationfilePath = SFP;
                        }
                        else
                        {
                            destinationfilePath = destinationfilePath + fileExtension;
                        }
                    }
                    else
                    {
                        destinationfilePath = DestinationFilePath;
                    }
                }
                // An empty input path is returned unchanged and the method reports false.
                DestinationFilePath = destinationfilePath;
            }
            catch (System.Exception ex)
            {
                // After an exception DestinationFilePath keeps any value assigned before it, such
                // as the replacement name from the existing-file check.
                Message.m_objLogger.Error("AppointmentTxt->GetShortFilePathIfExceedsLongPath :: ", ex);
                Message.m_objLogger.Error("StackTrace :: " + ex.StackTrace);
            }
            return success;
        }
    }
}
