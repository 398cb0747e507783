/*
 * Exports one journal item as a plain-text file, with its attachments saved in a sibling folder
 * named after that file. SaveJournal drives the work in order: it cleans the file name and builds
 * the target path, gets the text from getJournalFormattedTxt, lets
 * GetShortFilePathIfExceedsLongPath rename or relocate the path, writes the text, and then saves
 * the attachments. The journal text comes from reading, by reflection, the properties named in the
 * helper's list. Two events tell subscribers when a path is moved to a shorter folder and when the
 * disk is found full. Failures are logged through Message's logger and reported as a false result.
 */
using System;
using System.Text;
using System.Reflection;

using System.IO;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Timers;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer;
using TORTEZA.MessagingHelper;

namespace TxtWriter
{
    class JournalTxt
    {
        /// <summary>
        /// Prefix put on every log entry written by this class.
        /// </summary>
        string CLASS_NAME;

        /// <summary>
        /// Raised when an over-long path is moved under the short folder; carries the original path
        /// and the new folder.
        /// </summary>
        public delegate void ExportFileNameChanged(ExportFileInfo p_ObjFileInfo);
        public event ExportFileNameChanged eExportFileNameChanged;

        /// <summary>
        /// Raised when a write fails because the disk is out of space.
        /// </summary>
        public delegate void ExportDriveFull();
        public event ExportDriveFull eExportDriveFull;

        /// <summary>
        /// Supplies file-name cleanup, HTML/RTF-to-text conversion, attachment names, unique file
        /// names and the ordered list of journal property names.
        /// </summary>
        Helper m_objHelper;

        public JournalTxt(Helper p_objHelper)
        {
            CLASS_NAME = "JournalTxt";
            m_objHelper = p_objHelper;
        }


        /// <summary>
        /// Returns true only if both the text file and the attachments were saved. SavedFilePath
        /// holds the final path, which may differ from the requested one. FileNameChanged is true
        /// when the path was over the length limit. f_diskFullInfo must be true, or nothing is
        /// written and false is returned.
        /// </summary>
        internal bool SaveJournal(TORTEZA.Writer.CreateParams p_objParams, out string SavedFilePath, out bool FileNameChanged, bool f_diskFullInfo)
        {
            bool TxtFileCreationSucceeded = false;
            SavedFilePath = string.Empty;
            FileNameChanged = false;
            string journalFormattedTxt = string.Empty;
            string strSaveFileNameWithoutExtn = string.Empty;
            try
            {
                // The cleaned name is used to build the path on the next line, where the folder's
                // trailing backslashes are trimmed so that only one separator joins folder and
                // name.
                strSaveFileNameWithoutExtn = m_objHelper.RemoveInvalidCharsFromFileName(p_objParams.DestinationFileNameWithoutExtension);

                //txt file creation 
                SavedFilePath = p_objParams.DestinationFolderPath.TrimEnd(new char[] { '\\' }) + @"\" + strSaveFileNameWithoutExtn + ".txt";
                // The text is built before the path is adjusted, so formatting does not depend on
                // where the file ends up.
                journalFormattedTxt = getJournalFormattedTxt(p_objParams);
                // May replace SavedFilePath with a unique or shortened path, so it must run before
                // the write and before the attachment folder is derived from that path.
                FileNameChanged = GetShortFilePathIfExceedsLongPath(p_objParams.ShortFolderPath, ref SavedFilePath);
               // The attachments are saved next, even if this write failed, and their result is
               // combined with &= so that either failure makes the whole save false.
               TxtFileCreationSucceeded = writeFileToDisk(SavedFilePath, f_diskFullInfo, journalFormattedTxt);

                //attachment saving 
                TxtFileCreationSucceeded &= saveAttachmentToDisk(SavedFilePath, p_objParams.objGenericMsgItem, f_diskFullInfo);
               
            }
            catch (Exception excGeneralError)
            {
                Message.m_objLogger.Error(CLASS_NAME + "->SaveJournal :: ", excGeneralError);
                Message.m_objLogger.Error("StackTrace :: " + excGeneralError.StackTrace);

            }

            return TxtFileCreationSucceeded;
        }

        /// <summary>
        /// Builds the text by walking the helper's property-name list in order, so that list
        /// decides both which fields appear and their sequence. If an exception escapes the loop,
        /// the text built so far is kept and returned.
        /// </summary>
        private string getJournalFormattedTxt(TORTEZA.Writer.CreateParams p_objParams)
        {
            string sFuncName = "getJournalFormattedTxt";
            StringBuilder JournalFormattedTxt = null;
            string sMethodProName = string.Empty;
            object objValue = null;
            JournalItem objGenericMsgItem = null;
            bool isHMLorRTFbodyValueEnabled = true;
            try
            {

                // The item is cast with 'as'. Properties are then looked up on its runtime type.
                objGenericMsgItem = p_objParams.objGenericMsgItem as JournalItem;
                Type tGenericMsgType = objGenericMsgItem.GetType();
                PropertyInfo[] pInfoGenericMsg = tGenericMsgType.GetProperties();
                JournalFormattedTxt = new StringBuilder();

                foreach (string AddPropertyTxt in m_objHelper.m_ObjJournalList)
                {
                    sMethodProName = AddPropertyTxt;
                    objValue = null;
                    try
                    {
                        // A name with no matching property makes GetProperty return null. The
                        // resulting exception is swallowed, objValue stays null, and that name is
                        // skipped.
                        objValue = tGenericMsgType.GetProperty(sMethodProName).GetValue(objGenericMsgItem);
                    }
                    catch (Exception)
                    {

                    }
                    // Only the first body form in list order that has a value is written. The
                    // shared flag blocks the other two, so a list that puts HTMLBody first outputs
                    // the converted HTML and ignores RTFBody and Body.
                    if (sMethodProName == "HTMLBody" && objValue != null && isHMLorRTFbodyValueEnabled)
                    {
                        JournalFormattedTxt.AppendLine().AppendLine();
                        JournalFormattedTxt.AppendFormat("{0,-12}", m_objHelper.getHtmlBodyToTxtFormat(objValue.ToString(), p_objParams.TempStorageFolderPath, Message.HtmlFileExtension)).AppendLine();
                        isHMLorRTFbodyValueEnabled = false;
                    }

                    if (sMethodProName == "RTFBody" && objValue != null && isHMLorRTFbodyValueEnabled)
                    {
                        JournalFormattedTxt.AppendLine().AppendLine();
                        JournalFormattedTxt.AppendFormat("{0,-12}", m_objHelper.getHtmlBodyToTxtFormat(objValue.ToString(), p_objParams.TempStorageFolderPath, Message.RtfFileExtension)).AppendLine();
                        isHMLorRTFbodyValueEnabled = false;
                    }

                    if (sMethodProName == "Body" && objValue != null && isHMLorRTFbodyValueEnabled)
                    {
                        JournalFormattedTxt.AppendLine().AppendLine();
                        JournalFormattedTxt.AppendFormat("{0,-12}", objValue.ToString()).AppendLine();
                        isHMLorRTFbodyValueEnabled = false;
                    }

                    // Tests the item's Attachments collection directly rather than objValue, so
                    // the line appears whenever attachments exist, even if the reflected value was
                    // null.
                    if (sMethodProName == "Attachments" && p_objParams.objGenericMsgItem.Attachments != null && p_objParams.objGenericMsgItem.Attachments.Count > 0)
                    {
                        JournalFormattedTxt.AppendFormat(getFormattedValue(), @"Attachments:", m_objHelper.getAttchmentName(p_objParams.objGenericMsgItem)).AppendLine().AppendLine().AppendLine();



                    }
                    // Every other non-null property is written as a label and a value. For
                    // "Subject" with "Hi", the format in getFormattedValue pads "Subject:" to 12
                    // characters, adds one space, and then pads "Hi" to 46.
                    if (objValue != null && sMethodProName != "HTMLBody" && sMethodProName != "RTFBody" && sMethodProName != "Body" && sMethodProName != "Attachments")
                    {
                        // This property is labelled "From:" instead of its own name.
                        if (sMethodProName == "SenderEmailAddress")
                        {
                            JournalFormattedTxt.AppendFormat(getFormattedValue(), @"From:", objValue.ToString()).AppendLine();
                        }
                        else
                        {
                            JournalFormattedTxt.AppendFormat(getFormattedValue(), sMethodProName + ConcatenateColon(), objValue.ToString()).AppendLine();
                        }                        
                    }
                }

            }
            catch (Exception excError)
            {
                Message.m_objLogger.Error(CLASS_NAME + "->" + sFuncName + " :: ", excError);
                Message.m_objLogger.Error("StackTrace :: " + excError.StackTrace);
            }
            finally
            {

            }
            return JournalFormattedTxt.ToString();
        }

        private string ConcatenateColon()
        {
            return @":";
        }

        /// <summary>
        /// The while loop runs at most once, because every path ends in a break. It serves only as
        /// a guard, so a false p_diskFullInfo skips the write and returns false.
        /// </summary>
        private bool writeFileToDisk(String SavedFilePath, bool p_diskFullInfo,String p_strJournalContent)
        {
            bool TxtFileCreationSucceeded = false;
            while (p_diskFullInfo)
            {
                try
                {
                    System.IO.File.WriteAllText(SavedFilePath, p_strJournalContent);
                    TxtFileCreationSucceeded = true;
                }
                catch (Exception excError)
                {
                    Message.m_objLogger.Error(CLASS_NAME + "->writeFileToDisk :: ", excError);
                    Message.m_objLogger.Error("StackTrace :: " + excError.StackTrace);
                    // Disk-full is detected by matching this exact text in the exception message.
                    // Only then is eExportDriveFull raised. Any other error just logs and returns
                    // false.
                    if (excError.Message.Contains("There is not enough space on the disk"))
                    {
                        raiseEvent();
                        TxtFileCreationSucceeded = false;
                        break;
                    }
                    TxtFileCreationSucceeded = false;
                }
                break;
            }
            return TxtFileCreationSucceeded;
        }

        /// <summary>
        /// Attachments go into a folder beside the text file. For C:\out\a.txt that folder is
        /// C:\out\a, and the files are named 0, 1, 2 and so on, plus each attachment's Extension.
        /// Returns true when there is nothing to save. Returns false if p_blDiskFullInfo is false
        /// or any save fails.
        /// </summary>
        public bool saveAttachmentToDisk(string p_savePath, GenericMessageItem p_GenericMessageItem, bool p_blDiskFullInfo)
        {
            string sFuncName = "saveAttachmentToDisk";
            FileStream writer = null;
            int sCounter = 0;
            bool blReturnValue = false;
            try
            {
                string sFileAttachmentfolder = System.IO.Path.GetFileNameWithoutExtension(p_savePath);
                string sParentFolderName = System.IO.Path.GetDirectoryName(p_savePath);
                string AttachmentFolder = sParentFolderName + System.IO.Path.DirectorySeparatorChar + sFileAttachmentfolder;
                // The loop body always breaks after a single pass, whether it succeeds or fails.
                while (p_blDiskFullInfo)
                {
                    try
                    {
                        if (p_GenericMessageItem.Attachments != null && p_GenericMessageItem.Attachments.Count > 0)
                        {
                            if (!System.IO.Directory.Exists(AttachmentFolder))
                            {
                                System.IO.Directory.CreateDirectory(AttachmentFolder);
                            }
                            foreach (Attachment attFile in p_GenericMessageItem.Attachments)
                            {
                                // The counter goes up for every attachment, including embedded
                                // mails that end up not being written, so the numbers stay in
                                // attachment order.
                                string sSavePath = AttachmentFolder + System.IO.Path.DirectorySeparatorChar + sCounter++ + attFile.Extension; ;
                                // Embedded mail items are converted rather than copied as raw
                                // bytes. The runtime type is compared by its full type-name
                                // string.
                                if (attFile.IsEmbeded == true && attFile.EmbeddedMessage != null && attFile.EmbeddedMessage.GetType().ToString() == "TORTEZA.SysMessagingItems.Mail")
                                {
                                    TORTEZA.MessagingHelper.MailManipulator MailManipulator = new MailManipulator();
                                    // An empty extension or .eml gives an EML file, and .msg gives
                                    // an MSG file. An embedded mail with any other extension is
                                    // not written.
                                    if (string.IsNullOrEmpty(attFile.Extension) || attFile.Extension.ToLower() == ".eml")
                                    {

                                        TORTEZA.SysMessagingItems.Mail objMailItem = (TORTEZA.SysMessagingItems.Mail)attFile.EmbeddedMessage;
                                        MailManipulator.convertEmailItemToEml(ref objMailItem, sSavePath, sSavePath);
                                    }
                                    else if (string.IsNullOrEmpty(attFile.Extension) || attFile.Extension.ToLower() == ".msg")
                                    {
                                        TORTEZA.SysMessagingItems.Mail objMailItem = (TORTEZA.SysMessagingItems.Mail)attFile.EmbeddedMessage;
                                        MailManipulator.convertEmailItemToMsg(ref objMailItem, sSavePath, sSavePath);
                                    }
                                    MailManipulator = null;
                                }
                                else
                                {
                                    // FileMode.Create overwrites an existing file of the same
                                    // name. An attachment with null AsArray still leaves an empty
                                    // file behind.
                                    using (writer = new System.IO.FileStream(sSavePath, FileMode.Create, FileAccess.ReadWrite, FileShare.Write))
                                    {
                                        if (attFile.AsArray != null)
                                        {
                                            writer.Write(attFile.AsArray, 0, attFile.AsArray.Length);
                                        }
                                    }
                                }

                            }
                        }
                        blReturnValue = true;
                        break;
                    }
                    catch (Exception excError)
                    {
                        Message.m_objLogger.Error(CLASS_NAME + "->" + sFuncName + " :: ", excError);
                        Message.m_objLogger.Error("StackTrace :: " + excError.StackTrace);
                        // Uses the same message-text test as writeFileToDisk, so a disk-full
                        // failure here also raises eExportDriveFull.
                        if (excError.Message.Contains("There is not enough space on the disk"))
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
            catch (Exception excError)
            {
                blReturnValue = false;
                Message.m_objLogger.Error(CLASS_NAME + "->" + sFuncName + " :: ", excError);
                Message.m_objLogger.Error("StackTrace :: " + excError.StackTrace);
            }
            return blReturnValue;
        }

        /// <summary>
        /// Raises the event only when it has subscribers, since invoking a null delegate would
        /// throw.
        /// </summary>
        private void raiseEvent()
        {
            if (eExportDriveFull != null)
            { eExportDriveFull(); }
        }

        /// <summary>
        /// Composite format for one line: the label left-aligned in 12 columns, a space, then the
        /// value left-aligned in 46 columns.
        /// </summary>
        private static string getFormattedValue()
        {
            return "{0,-12} {1,-46}";
        }

        



        /// <summary> 
        /// Check if the path is with in long path lenght (MAX_PATH is 260 characters, minus room for null terminator) , 
        /// if not get short name 
        /// </summary> 
        /// <param name="DestinationFilePath">Long file path; returns short file path</param> 
        /// <returns>True if file path exceeds MAX_PATH</returns> 
        public bool GetShortFilePathIfExceedsLongPath(string ShortFolderPath, ref string DestinationFilePath)
        {
            // Set to true only when the path, after any rename for an existing file, is longer
            // than 242 characters.
            bool blFlag = false;
            String destFilePath = DestinationFilePath;
            String sFileNameWithOutExtn = null;
            string sFileNameExtn = null;
            try
            {
                if (!String.IsNullOrEmpty(destFilePath))
                {
                    // An existing file is never overwritten: the helper supplies another name
                    // first, and all later length checks use that name.
                    if (File.Exists(destFilePath))
                    {
                        DestinationFilePath = m_objHelper.CreateNewFileIfFileExistAlready(destFilePath);
                        destFilePath = DestinationFilePath;
                    }
                    sFileNameWithOutExtn = DestinationFilePath.Substring(DestinationFilePath.LastIndexOf('\\') + 1);
                    try
                    {
                        // If the name has no dot, this throws and the exception is swallowed, so
                        // the whole name is kept and the extension stays null. The later
                        // concatenations then simply add nothing for it.
                        sFileNameWithOutExtn = sFileNameWithOutExtn.Substring(0, sFileNameWithOutExtn.LastIndexOf('.'));
                        sFileNameExtn = DestinationFilePath.Substring(DestinationFilePath.LastIndexOf('.'));
                    }
                    catch (Exception)
                    {

                    }
                    if (DestinationFilePath.Length > 242)
                    {
                        blFlag = true;
                    }

                    if (blFlag)
                    {
                        // With no short folder given, the file's own folder is kept and only the
                        // name gets trimmed. Otherwise the file moves into the IssueFileFolderName
                        // subfolder, which is created if needed, and eExportFileNameChanged
                        // reports the original path and the new folder.
                        if (String.IsNullOrEmpty(ShortFolderPath))
                        {
                            ShortFolderPath = DestinationFilePath.Substring(0, DestinationFilePath.LastIndexOf('\\'));
                        }
                        else
                        {

                            if (!Directory.Exists(ShortFolderPath.TrimEnd('\\') + @"\" + Message.IssueFileFolderName))
                            {
                                Directory.CreateDirectory(ShortFolderPath.TrimEnd('\\') + @"\" + Message.IssueFileFolderName);
                                ShortFolderPath = ShortFolderPath.TrimEnd('\\') + @"\" + Message.IssueFileFolderName;

                                ExportFileInfo objFileInfo = new ExportFileInfo();
                                objFileInfo.OriginalFileName = destFilePath;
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
                                objFileInfo.OriginalFileName = destFilePath;
                                objFileInfo.ChangedFileName = ShortFolderPath;

                                if (eExportFileNameChanged != null)
                                {
                                    eExportFileNameChanged(objFileInfo);
                                }
                            }
                        }

                        // The 242 limit is checked here without the extension. For example, a
                        // folder of C:\S\CDTPL plus a 240-character name is 251 characters, so the
                        // name is cut to 231 characters, giving 242, and ".txt" then makes 246.
                        destFilePath = ShortFolderPath.TrimEnd('\\') + @"\" + sFileNameWithOutExtn;
                        int iCountofFile = sFileNameWithOutExtn.Length;

                        if (destFilePath.Length > 242)
                        {
                            // Drops one trailing character per pass and stops at a one-character
                            // name even if the path is still too long.
                            while (destFilePath.Length > 242)
                            {
                                if (iCountofFile == 1)
                                {
                                    break;
                                }
                                destFilePath = ShortFolderPath.TrimEnd('\\') + @"\" + sFileNameWithOutExtn.Substring(0, iCountofFile - 1);
                                iCountofFile--;
                            }
                        }
                        else
                        {

                            DestinationFilePath = destFilePath + sFileNameExtn;
                        }

                        // The shortened path can collide with an existing file, so the helper is
                        // asked again for a unique name.
                        string sFinalPath = destFilePath + sFileNameExtn;
                        if (File.Exists(sFinalPath))
                        {

                            sFinalPath = m_objHelper.CreateNewFileIfFileExistAlready(sFinalPath);
                            destFilePath = sFinalPath;
                        }
                        else
                        {
                            destFilePath = destFilePath + sFileNameExtn;
                        }
                    }
                    else
                    {
                        destFilePath = DestinationFilePath;
                    }
                }
                // Overwrites the caller's path with the final result. An empty input leaves the
                // path unchanged and returns false.
                DestinationFilePath = destFilePath;
            }
            catch (Exception excError)
            {
                Message.m_objLogger.Error(CLASS_NAME + "->GetShortFilePathIfExceedsLongPath :: ", excError);
                Message.m_objLogger.Error("StackTrace :: " + excError.StackTrace);
            }
            return blFlag;
        }


    }
}
