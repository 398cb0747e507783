/*
 * Exports one task item to a .txt file, plus a sibling folder holding its attachments. SaveTask
 * cleans the file name and builds the target path. It renders the text with getTasksFormattedTxt,
 * then lets GetShortFilePathIfExceedsLongPath pick a unique and, if needed, shorter path. After
 * that it writes the text with writeFileToDisk and the attachments with saveAttachmentToDisk. The
 * Helper passed to the constructor supplies the ordered column list, name cleaning, body
 * conversion and unique-name generation. Both writers report a full disk through eExportDriveFull,
 * path relocations go out through eExportFileNameChanged, and most failures are logged and turned
 * into a false result.
 */
using System;
using System.Text;
using System.IO;
using log4net;
using TORTEZA.Writer;
using TORTEZA.SysMessagingItems;
using TORTEZA.MessagingHelper;
using System.Reflection;

namespace TxtWriter
{
    /// <summary>
    /// TaskTxt class, defines  content and save functionalities for the  .txt file.
    /// </summary>
    internal class TaskTxt
    {
        #region Declaration(s) and Event(s)

        //Class name used in log messages.
        private string CLASS_NAME;
        /// <summary>
        /// Raised when an over-long path moves the export into the issue folder; OriginalFileName
        /// holds the path before the move and ChangedFileName holds the new folder path, not a full
        /// file path.
        /// </summary>
        public delegate void ExportFileNameChanged(ExportFileInfo p_ObjFileInfo);
        public event ExportFileNameChanged eExportFileNameChanged;

        /// <summary>
        /// Raised through raiseEvent when a write fails with an exception whose message contains
        /// the disk-space text.
        /// </summary>
        public delegate void ExportDriveFull();
        public event ExportDriveFull eExportDriveFull;
        //Object of Helper Class
        Helper m_objHelper;
        #endregion Declaration(s) and Event(s)

        #region Method(s)

        /// <summary>
        /// Default Constructor
        /// </summary>
        public TaskTxt(Helper p_objHelper)
        {
            // Used as the prefix of every log message written by this class.
            CLASS_NAME = "TaskTxt";
            //Assign Helper Class object to member
            m_objHelper = p_objHelper;
        }

        /// <summary>Exports Task item properties along with attachments.</summary>
        /// <param name="p_objParams">Struct having Task related values.</param>
        /// <param name="SavedFilePath">Path of the saved file.</param>
        /// <param name="FileNameChanged">Always false.</param>
        /// <param name="f_diskFullInfo">Flag that allows writing to disk.</param>
        /// 
        /// <returns>A boolean value signifying success or failure.</returns>
        internal bool SaveTask(CreateParams p_objParams, out string SavedFilePath, out bool FileNameChanged, bool f_diskFullInfo)
        {
            // Stays false unless both the text file and the attachments are written successfully.
            bool blnReturnValue = false;
            SavedFilePath = string.Empty;
            FileNameChanged = false;
            string content = string.Empty;
            string strFileNameWithoutExtension = string.Empty;
            try
            {
                // Builds the target from the destination folder and the cleaned name; TrimEnd
                // keeps a single separator, so "C:\Out\" and "Task1" give "C:\Out\Task1.txt".
                strFileNameWithoutExtension = m_objHelper.RemoveInvalidCharsFromFileName(p_objParams.DestinationFileNameWithoutExtension);
                SavedFilePath = p_objParams.DestinationFolderPath.TrimEnd('\\') + "\\" + strFileNameWithoutExtension + ".txt";
                // The content does not depend on the final path, so it is built before the path is
                // adjusted.
                content = getTasksFormattedTxt(p_objParams);
                // May replace SavedFilePath with a numbered name if the file exists, or a
                // shortened one if it exceeds 242 chars; the flag is true only in the length case,
                // not for a plain rename.
                FileNameChanged = GetShortFilePathIfExceedsLongPath(p_objParams.ShortFolderPath, ref SavedFilePath);
                // When f_diskFullInfo is false nothing is written and this returns false.
                blnReturnValue = writeFileToDisk(SavedFilePath, f_diskFullInfo, content);
                //As we are exporting properties to txt files, we need to export ,if any Attachments found..
                blnReturnValue = saveAttachmentToDisk(SavedFilePath, p_objParams.objGenericMsgItem, f_diskFullInfo) && blnReturnValue;
            }
            catch (Exception ex)
            {
                // The path and content steps run before any assignment to blnReturnValue, so an
                // exception from them leaves the result false.
                Message.m_objLogger.Error(CLASS_NAME + "->SaveTask :: ", ex);
                Message.m_objLogger.Error("StackTrace :: " + ex.StackTrace);
            }

            return blnReturnValue;
        }

        /// <summary>
        ///  Return Formatted Task Text
        /// </summary>
        /// <param name="p_objParams">Struct having Task related values.</param>
        /// <returns>Formatted Task Text</returns>

        private string getTasksFormattedTxt(CreateParams p_objParams)
        {
            // Method name used in log messages.
            string strMethodNameString = "getTasksFormattedTxt";
            StringBuilder sbExportList = null;
            string Task = string.Empty;
            object val = null;
            TaskItem objTaskItem = null;
            // Only the first non-null body among HTMLBody, RTFBody and Body is written, in
            // column-list order; if RTFBody precedes Body and both have values, only the RTF body
            // appears.
            bool firstTimeBody = true;
            try
            {

                // A non-TaskItem gives null here; each reflection call then throws inside the
                // inner try, so every val is null and only the Attachments row can be produced.
                objTaskItem = p_objParams.objGenericMsgItem as TaskItem;
                sbExportList = new StringBuilder();

                #region Loop Through all selected items.

                // Output rows follow the order of the helper's task column list.
                foreach (string strColumn in m_objHelper.m_ObjTaskList)
                {
                    Task = strColumn;

                    #region Get Data.
                    //Get the Object Data.
                    try
                    {
                        // Reads the property named by the column through reflection; an unknown
                        // name makes GetProperty return null, the call throws, and the column is
                        // skipped via val = null.
                        val = objTaskItem.GetType().GetProperty(Task).GetValue(objTaskItem, null);
                    }
                    catch (Exception)
                    {
                        val = null;
                    }
                    #endregion Get Data.

                    #region Get and Build the first Body found.

                    //Append the HTML body left aligned.
                    if ((Task == "HTMLBody") && (val != null) && firstTimeBody)
                    {
                        sbExportList.AppendLine().AppendLine();
                        // The HTML body is converted to text by the helper using the temp folder;
                        // {0,-12} pads only strings shorter than 12 chars, so a long body is
                        // written unchanged.
                        sbExportList.AppendFormat("{0,-12}", m_objHelper.getHtmlBodyToTxtFormat(val.ToString(), p_objParams.TempStorageFolderPath, Message.HtmlFileExtension)).AppendLine();
                        firstTimeBody = false;
                    }

                    //Append the RTF body left aligned.
                    if (Task == "RTFBody" && (val != null) && firstTimeBody)
                    {
                        sbExportList.AppendLine().AppendLine();
                        // The RTF body goes through the same helper conversion as HTML, only with
                        // the RTF extension.
                        sbExportList.AppendFormat("{0,-12}", m_objHelper.getHtmlBodyToTxtFormat(val.ToString(), p_objParams.TempStorageFolderPath, Message.RtfFileExtension)).AppendLine();
                        firstTimeBody = false;
                    }

                    //Append the plain text body left aligned.
                    if ((Task == "Body") && (val != null) && firstTimeBody)
                    {
                        sbExportList.AppendLine().AppendLine();
                        sbExportList.AppendFormat("{0,-12}", val.ToString()).AppendLine();
                        firstTimeBody = false;
                    }

                    #endregion Get and Build the first Body found.

                    #region Get and Build  Attachments if Any

                    // Uses the item's Attachments collection directly, so this row is written even
                    // when the reflected value was null; it is followed by three line breaks.
                    if ((Task == "Attachments") && (p_objParams.objGenericMsgItem.Attachments != null) && (p_objParams.objGenericMsgItem.Attachments.Count > 0))
                    {
                        sbExportList.AppendFormat(getFormattedValue(), "Attachments:", m_objHelper.getAttchmentName(p_objParams.objGenericMsgItem)).AppendLine().AppendLine().AppendLine();
                    }
                    #endregion Get and Build Attachments if Any

                    #region Get All other Types.

                    // Every other non-null column becomes a "label value" row; the body and
                    // attachment columns are excluded because they were handled above.
                    if (((val != null) && (Task != "HTMLBody")) && (Task != "RTFBody") && (Task != "Body") && (Task != "Attachments"))
                    {
                        if (Task == "SenderEmailAddress")
                        {
                            // The sender address is written under the label "From:" instead of its
                            // property name.
                            sbExportList.AppendFormat(getFormattedValue(), "From:", val.ToString()).AppendLine();
                        }
                        else if (Task == "Priority")
                        {
                            //AppendFormat Priority value as per properties file
                            sbExportList.AppendFormat(getFormattedValue(), Task + ConcatenateColon(), m_objHelper.getPriority(val.ToString())).AppendLine();
                        }
                        else
                        {
                            // The label is the property name plus a colon; "Subject:" is 8 chars,
                            // so it is padded with 4 spaces, then a separating space precedes the
                            // value.
                            sbExportList.AppendFormat(getFormattedValue(), Task + ConcatenateColon(), val.ToString()).AppendLine();
                        }

                    }

                    #endregion Get All other Types.
                }

                #endregion Loop Through all selected items.

            }
            catch (System.Exception objEx)
            {
                // On failure the text built so far is still returned, so the export can contain
                // only the leading rows.
                Message.m_objLogger.Error(CLASS_NAME + "->" + strMethodNameString + " :: ", objEx);
                Message.m_objLogger.Error("StackTrace :: " + objEx.StackTrace);
            }
            finally
            {

            }
            return sbExportList.ToString();
        }

        /// <summary>
        /// Supplies the colon appended to property-name labels.
        /// </summary>
        private string ConcatenateColon()
        {
            return ":";
        }

        /// <summary>
        /// This method is used to write file to disk.
        /// </summary>
        /// <param name="SavedFilePath">SaveFilePath</param>
        /// <param name="p_diskFullInfo">As disk full is been raised application should not raise multiple exceptions.
        /// so added this flag to determine if disk is full.</param>
        /// <param name="p_strTaskContent">String having Task Content.</param>
        /// <returns>Returns boolean true when write to disk is processed without exceptions.</returns>
        private bool writeFileToDisk(string SavedFilePath, bool p_diskFullInfo, string p_strTaskContent)
        {
            bool blnReturnValue = false;
            // Acts as an if gated by the flag: every path breaks after one pass, and a false flag
            // returns false without touching the disk.
            while (p_diskFullInfo)
            {
                //write data to file.
                try
                {
                    // WriteAllText creates or overwrites the file; the path was already made
                    // unique by GetShortFilePathIfExceedsLongPath.
                    File.WriteAllText(SavedFilePath, p_strTaskContent);
                    blnReturnValue = true;
                }
                catch (Exception exWrite)
                {
                    Message.m_objLogger.Error(CLASS_NAME + "->writeFileToDisk :: ", exWrite);
                    Message.m_objLogger.Error("StackTrace :: " + exWrite.StackTrace);
                    // A full disk is detected by matching the exception message text rather than
                    // the exception type.
                    if (exWrite.Message.Contains("There is not enough space on the disk"))
                    {
                        // Notifies listeners so the caller can react to the full disk; other write
                        // errors only return false.
                        raiseEvent();
                        blnReturnValue = false;
                        break;
                    }
                    else
                    {
                        blnReturnValue = false;
                    }
                }
                break;
            }
            return blnReturnValue;
        }

        /// <summary>
        /// Saves item attachments to Disk.
        /// </summary>
        /// <param name="p_savePath">File path where attachment needs to be stored.</param>
        /// <param name="p_GenericMessageItem">Object of GenericMessageItem.</param>
        /// <param name="p_blDiskFullInfo">As disk full is been raised application should not raise multiple exceptions.
        /// so added this flag to determine if disk is full.</param>
        /// <returns>True if no exception encountered while saving else false.</returns>
        public bool saveAttachmentToDisk(string p_savePath, GenericMessageItem p_GenericMessageItem, bool p_blDiskFullInfo)
        {
            #region Variable Declaration.
            string strMethodNameString = "saveAttachmentToDisk";
            // Declared once and reassigned by each using block, which disposes every attachment
            // stream.
            FileStream fStr = null;
            // Attachments are named by position, so a .pdf and a .jpg are saved as "0.pdf" and
            // "1.jpg", and their original names cannot collide.
            int iIndex = 0;
            bool blReturnValue = false;
            #endregion Variable Declaration.
            try
            {
                string baseFileName = Path.GetFileNameWithoutExtension(p_savePath);
                // The attachment folder is the saved path without its extension;
                // "C:\Out\Task1.txt" gives "C:\Out\Task1".
                string baseFilePath = Path.GetDirectoryName(p_savePath) + Path.DirectorySeparatorChar + baseFileName;
                // Runs at most once because both the success path and the catch break; a false
                // flag skips everything and returns false.
                while (p_blDiskFullInfo)
                {
                    try
                    {
                        // An item without attachments creates no folder and still counts as
                        // success.
                        if (p_GenericMessageItem.Attachments != null && p_GenericMessageItem.Attachments.Count > 0)
                        {
                            if (!Directory.Exists(baseFilePath))
                            {
                                Directory.CreateDirectory(baseFilePath);
                            }

                            #region Process Attachments.
                            foreach (Attachment attachment in p_GenericMessageItem.Attachments)
                            {
                                //Built file name for atachment.
                                string savePath = baseFilePath + Path.DirectorySeparatorChar + iIndex++ + attachment.Extension;
                                //Check for the condition if the attachment is an eml/msg file then call its API to export it.
                                if (attachment.IsEmbeded && attachment.EmbeddedMessage != null && attachment.EmbeddedMessage.GetType().ToString() == "TORTEZA.SysMessagingItems.Mail")
                                {
                                    // Embedded mails are exported in mail format instead of as raw
                                    // bytes; an embedded mail whose extension is neither empty,
                                    // ".eml" nor ".msg" produces no file.
                                    MailManipulator objMailManipulator = new MailManipulator();
                                    // An empty extension is treated as EML.
                                    if (string.IsNullOrEmpty(attachment.Extension)
                                        || attachment.Extension.ToLower() == ".eml")
                                    {
                                        Mail tempMailObj = (Mail)attachment.EmbeddedMessage;
                                        // The same savePath is passed for both path arguments.
                                        objMailManipulator.convertEmailItemToEml(ref tempMailObj,
                                                                                            savePath,
                                                                                            savePath);
                                    }
                                    else if (string.IsNullOrEmpty(attachment.Extension)
                                        || attachment.Extension.ToLower() == ".msg")
                                    {
                                        Mail tempMailObj = (Mail)attachment.EmbeddedMessage;
                                        objMailManipulator.convertEmailItemToMsg(ref tempMailObj,
                                                                                            savePath,
                                                                                            savePath);
                                    }
                                }
                                else
                                {
                                    // FileMode.Create truncates any existing file; an attachment
                                    // with null AsArray leaves an empty file.
                                    using (fStr = new FileStream(savePath, FileMode.Create, FileAccess.ReadWrite, FileShare.Write))
                                    {
                                        if (attachment.AsArray != null)
                                        {
                                            fStr.Write(attachment.AsArray, 0, attachment.AsArray.Length);
                                        }
                                    }
                                }
                            }
                            #endregion Process Attachments.
                        }
                        // Reached only after every attachment was processed without an exception.
                        blReturnValue = true;
                        break;
                    }
                    catch (Exception exWrite)
                    {
                        Message.m_objLogger.Error(CLASS_NAME + "->" + strMethodNameString + " :: ", exWrite);
                        Message.m_objLogger.Error("StackTrace :: " + exWrite.StackTrace);
                        // Any exception stops the remaining attachments; only a full disk also
                        // raises the event.
                        if (exWrite.Message.Contains("There is not enough space on the disk"))
                        {
                            raiseEvent();
                            blReturnValue = false;
                            break;
                        }
                        blReturnValue = false;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches failures in the path computation above the loop, such as an invalid save
                // path.
                blReturnValue = false;
                Message.m_objLogger.Error(CLASS_NAME + "->" + strMethodNameString + " :: ", ex);
                Message.m_objLogger.Error("StackTrace :: " + ex.StackTrace);
            }

            return blReturnValue;
        }

        /// <summary>
        /// Raises the event signalling that the export drive is full.
        /// </summary>

        private void raiseEvent()
        {
            // With no subscribers the disk-full condition is only visible through the false result
            // and the log.
            if (eExportDriveFull != null)
                eExportDriveFull();
        }

        /// <summary>
        /// Returns formatter..
        /// </summary>
        /// <returns>Formatter</returns>

        private static string getFormattedValue()
        {
            // Two left-aligned columns: the label padded to 12 chars, a space, then the value
            // padded to 46.
            return "{0,-12} {1,-46}";
        }

        /// <summary>
        /// Gets the Short file path if the path exceeds 242 chars.
        /// </summary>
        /// <param name="ShortFolderPath">Sting having short folder path.</param>
        /// <param name="DestinationFilePath">string having destination File path.</param>
        /// <returns>Boolean:True if File name has changed else false.</returns>
        public bool GetShortFilePathIfExceedsLongPath(string ShortFolderPath, ref string DestinationFilePath)
        {
            // Defaultly set File name has not changed.
            bool blReturnValue = false;
            // Holds the path reported as OriginalFileName; it is updated after a rename so the
            // event shows the renamed path.
            string strOriginalDestinationFilePath = DestinationFilePath;
            string strFileName = null;
            string strExtension = null;
            string strShortFilePath = DestinationFilePath;
            try
            {
                // A null or empty path skips all work; DestinationFilePath is reassigned its own
                // value and false is returned.
                if (!string.IsNullOrEmpty(strOriginalDestinationFilePath))
                {
                    // If the file already exists, create new file name with number appended to it.
                    if (File.Exists(strOriginalDestinationFilePath))
                    {
                        // An existing file gets a new name from the helper; this rename alone does
                        // not make the method return true.
                        DestinationFilePath = m_objHelper.CreateNewFileIfFileExistAlready(strOriginalDestinationFilePath);
                        strOriginalDestinationFilePath = DestinationFilePath;
                    }

                    // Splits off the file name; "C:\Out\Report.v2.txt" gives the name "Report.v2"
                    // and the extension ".txt".
                    strFileName = DestinationFilePath.Substring(DestinationFilePath.LastIndexOf('\\') + 1);
                    try
                    {
                        // With no dot, LastIndexOf returns -1 and Substring throws; the catch
                        // keeps the full name and leaves strExtension null, which concatenates as
                        // empty.
                        strFileName = strFileName.Substring(0, strFileName.LastIndexOf('.'));
                        strExtension = DestinationFilePath.Substring(DestinationFilePath.LastIndexOf('.'));
                    }
                    catch (Exception)
                    {
                        // There is no extension in this file.
                    }

                    // Set it such that if the path length exceeds 242.
                    if (DestinationFilePath.Length > 242)
                    {
                        // The 242-char limit is checked on the full path including the extension.
                        blReturnValue = true;
                    }

                    // If it is, then do all the needful and set short file name.
                    if (blReturnValue)
                    {
                        // if sent short name is null then Destination folder path is considered..
                        if (string.IsNullOrEmpty(ShortFolderPath))
                        {
                            // Without a short folder the file stays in its own folder, so only
                            // name trimming below can shorten it.
                            ShortFolderPath = DestinationFilePath.Substring(0, DestinationFilePath.LastIndexOf('\\'));
                        }
                        else
                        {
                            // Both branches append the issue folder and raise the event with the
                            // folder path; they differ only in whether the folder must be created
                            // first.
                            if (!Directory.Exists(ShortFolderPath.TrimEnd('\\') + "\\" + Message.IssueFileFolderName))
                            {
                                Directory.CreateDirectory(ShortFolderPath.TrimEnd('\\') + "\\" + Message.IssueFileFolderName);
                                ShortFolderPath = ShortFolderPath.TrimEnd('\\') + "\\" + Message.IssueFileFolderName;
                                ExportFileInfo objFileInfo = new ExportFileInfo();
                                objFileInfo.OriginalFileName = strOriginalDestinationFilePath;
                                objFileInfo.ChangedFileName = ShortFolderPath;
                                if (eExportFileNameChanged != null)
                                {
                                    eExportFileNameChanged(objFileInfo);
                                }
                            }
                            else
                            {
                                ShortFolderPath = ShortFolderPath.TrimEnd('\\') + "\\" + Message.IssueFileFolderName;
                                ExportFileInfo objFileInfo = new ExportFileInfo();
                                objFileInfo.OriginalFileName = strOriginalDestinationFilePath;
                                objFileInfo.ChangedFileName = ShortFolderPath;
                                if (eExportFileNameChanged != null)
                                {
                                    eExportFileNameChanged(objFileInfo);
                                }
                            }
                        }
                        // The candidate path uses the name without its extension.
                        strShortFilePath = ShortFolderPath.TrimEnd('\\') + "\\" + strFileName;
                        // t is the number of name characters currently kept.
                        int t = strFileName.Length;
                        if (strShortFilePath.Length > 242)
                        {
                            // Trims the name one char at a time until the path is at most 242
                            // chars or one char remains; a 230-char folder plus "\" and a 20-char
                            // name (251) is cut to 11 chars. The extension is added after this
                            // check.
                            while (strShortFilePath.Length > 242)
                            {
                                if (t == 1)
                                {
                                    break;
                                }
                                strShortFilePath = ShortFolderPath.TrimEnd('\\') + "\\" + strFileName.Substring(0, (t - 1));
                                t = t - 1;
                            }
                        }
                        else
                        {
                            DestinationFilePath = strShortFilePath + strExtension;
                        }

                        // The shortened path can clash with an existing file, so the helper may
                        // supply a numbered name, used as returned.
                        string TempDestinationFilePath = strShortFilePath + strExtension;
                        if (File.Exists(TempDestinationFilePath))
                        {
                            TempDestinationFilePath = m_objHelper.CreateNewFileIfFileExistAlready(TempDestinationFilePath);
                            strShortFilePath = TempDestinationFilePath;
                        }
                        else
                        {
                            strShortFilePath = strShortFilePath + strExtension;
                        }
                    }
                    else
                    {
                        // else set the Destination path to the strShortFilePath variable.
                        strShortFilePath = DestinationFilePath;
                    }
                }
                // Single exit assignment covering every branch, including the unchanged and
                // empty-path cases.
                DestinationFilePath = strShortFilePath;
            }
            catch (Exception ex)
            {
                // After an exception DestinationFilePath keeps whatever value it held at that
                // point, and the result shows whether the length limit had been exceeded.
                Message.m_objLogger.Error(CLASS_NAME + "->" + "GetShortFilePathIfExceedsLongPath" + " :: ", ex);
                Message.m_objLogger.Error("StackTrace :: " + ex.StackTrace);
            }
            return blReturnValue;
        }
        #endregion Methods
    }
}
