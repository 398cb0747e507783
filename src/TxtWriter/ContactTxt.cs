/*
 * Turns a contact message item into a plain-text file plus a folder of its attachments.
 * SaveContact cleans the file name and builds the target path, formats the contact's properties
 * into aligned label/value text, then lets GetShortFilePathIfExceedsLongPath swap in a unique or
 * shorter path before writing the text and the attachments. Callers learn of a relocated output
 * through eExportFileNameChanged and of an out-of-space write through eExportDriveFull. Errors are
 * logged and folded into a boolean result, and the Helper given to the constructor supplies the
 * property order, name cleaning, body conversion and unique-name generation.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer;
using TORTEZA.MessagingHelper;

namespace TxtWriter
{
    class ContactTxt
    {
        /// <summary>
        /// Prefix for every log line this class writes, set once in the constructor.
        /// </summary>
        public string CLASS_NAME;
        /// <summary>
        /// Shared by all methods, so it must be non-null before SaveContact runs.
        /// </summary>
        private Helper m_objHelper;

        # region Events        
        //Event points to files whose name got changed
        public event ExportFileNameChanged eExportFileNameChanged;
        /// <summary>
        /// The ExportFileInfo passed here holds the original file path and, as ChangedFileName, the
        /// issue folder path rather than a full file path.
        /// </summary>
        public delegate void ExportFileNameChanged(ExportFileInfo p_ObjFileInfo);

        //Event points Disk Full
        public event ExportDriveFull eExportDriveFull;
        /// <summary>
        /// Raised through raiseEvent when a text or attachment write fails with the out-of-space
        /// message.
        /// </summary>
        public delegate void ExportDriveFull();
        # endregion

        #region constructor       
        public ContactTxt(Helper p_objHelper)
        {
            CLASS_NAME = "ContactTxt";
            m_objHelper = p_objHelper;
        }
        #endregion

        #region Main Method
        /// <summary>
        /// Method to save contact item as text
        /// </summary>
        /// <param name="p_objParams"></param>
        /// <returns></returns>
        internal bool SaveContact(CreateParams p_objParams, out string SavedFilePath, out bool FileNameChanged, bool f_diskFullInfo)
        {
            string strMethodName = "SaveContact";
            bool blSaveFile = false;
            SavedFilePath = string.Empty;
            FileNameChanged = false;
            string strContactstxt = string.Empty;
            string FileNameWithoutExt = string.Empty;
            try
            {
                FileNameWithoutExt = m_objHelper.RemoveInvalidCharsFromFileName(p_objParams.DestinationFileNameWithoutExtension);
                // Trailing backslashes are trimmed so the separator is never doubled: folder
                // "C:\out\" and name "Bob" give "C:\out\Bob.txt".
                SavedFilePath = p_objParams.DestinationFolderPath.TrimEnd('\\') + '\\' + FileNameWithoutExt + ".txt";

                // The text is built before the path is adjusted because the formatting does not
                // depend on the final file name.
                strContactstxt = getContatcsFormattedTxt(p_objParams);

                // May replace SavedFilePath with a unique or shortened path; the flag is true only
                // when the path was longer than 242 characters.
                FileNameChanged = GetShortFilePathIfExceedsLongPath(p_objParams.ShortFolderPath, ref SavedFilePath);

                // With f_diskFullInfo false nothing is written and false comes back.
                blSaveFile = writeFileToDisk(SavedFilePath, f_diskFullInfo, strContactstxt);

                // The attachment call sits left of && so it always runs, even after a failed text
                // write; the result is true only if both succeed. Attachments land in a folder
                // named after the final text path.
                blSaveFile = saveAttachmentToDisk(SavedFilePath,p_objParams.objGenericMsgItem, f_diskFullInfo) && blSaveFile;
            }
            catch (Exception ex)
            {
                Message.m_objLogger.Error(CLASS_NAME + "->" + strMethodName + " :: ", ex);
                Message.m_objLogger.Error("StackTrace :: " + ex.StackTrace);
            }
            // Stays false if an exception is thrown before either write reports success.
            return blSaveFile;
        }
        #endregion

        #region Helper Methods       
        /// <summary>
        /// Method to get contacts as formatted string
        /// </summary>
        /// <param name="p_objParams"></param>
        /// <returns></returns>
        private string getContatcsFormattedTxt(CreateParams p_objParams)
        {
            string strMethodName = "getContatcsFormattedTxt";
            StringBuilder ContactAsText = null;
            string propName = string.Empty;
            Object objPropVal = null;
            ContactItem objContactItem = null;
            bool blBodyEmpty = true;

            try
            {
                // If the item is not a ContactItem the cast yields null, the next line throws, and
                // the StringBuilder stays null, so the return line throws on to SaveContact, which
                // logs it and returns false.
                objContactItem = p_objParams.objGenericMsgItem as ContactItem;
                System.Reflection.PropertyInfo[] objMsgItemPropArr = objContactItem.GetType().GetProperties();
                ContactAsText = new StringBuilder();

                //formating text                
                foreach (string val in m_objHelper.m_ObjContactList)
                {
                    // Output order follows the helper's list, not the declaration order of the
                    // item's properties.
                    propName = val;
                    try
                    {
                        // A name with no matching property throws here; the exception is swallowed
                        // so the loop carries on with the next name.
                        objPropVal = objContactItem.GetType().GetProperty(propName).GetValue(objContactItem);
                    }
                    catch (Exception)
                    { 
                    }

                    // blBodyEmpty lets only the first non-null body in list order be written: if
                    // HTMLBody comes before Body and both are set, only the converted HTML text
                    // appears.
                    if (propName == "HTMLBody" && objPropVal != null && blBodyEmpty)
                    {
                        ContactAsText.AppendLine().AppendLine();
                        // The HTML is turned into text by the helper using the temp folder;
                        // "{0,-12}" only pads short bodies to twelve characters, left-aligned.
                        ContactAsText.AppendFormat("{0,-12}", m_objHelper.getHtmlBodyToTxtFormat(objPropVal.ToString(), p_objParams.TempStorageFolderPath, Message.HtmlFileExtension)).AppendLine();
                        blBodyEmpty = false;
                    }

                    if (propName == "RTFBody" && objPropVal != null && blBodyEmpty)
                    {
                        ContactAsText.AppendLine().AppendLine();
                        // Same conversion path as HTML, with the RTF extension telling the helper
                        // which input format it is handling.
                        ContactAsText.AppendFormat("{0,-12}", m_objHelper.getHtmlBodyToTxtFormat(objPropVal.ToString(), p_objParams.TempStorageFolderPath, Message.RtfFileExtension)).AppendLine();
                        blBodyEmpty = false;
                    }

                    if (propName == "Body" && objPropVal != null && blBodyEmpty)
                    {
                        ContactAsText.AppendLine().AppendLine();
                        // A plain Body is written as it stands, without conversion.
                        ContactAsText.AppendFormat("{0,-12}", objPropVal.ToString()).AppendLine();
                        blBodyEmpty = false;
                    }


                    // The attachment row reads the item's own collection instead of the reflected
                    // value, and adds blank lines to separate it from what follows.
                    if (propName == "Attachments" && p_objParams.objGenericMsgItem.Attachments != null && p_objParams.objGenericMsgItem.Attachments.Count > 0)
                    {
                        ContactAsText.AppendFormat(getFormattedValue(), "Attachments:", m_objHelper.getAttchmentName(p_objParams.objGenericMsgItem)).AppendLine().AppendLine().AppendLine();
                    }

                    if (objPropVal != null)
                    {
                        // Body and attachment names were handled above and are excluded so they
                        // are not printed a second time as ordinary rows.
                        if (propName != "HTMLBody" && propName != "RTFBody" && propName != "Body" && propName != "Attachments")
                        {
                            if (propName == "SenderEmailAddress")
                            {
                                // The sender address gets the label "From:" instead of its
                                // property name.
                                ContactAsText.AppendFormat(getFormattedValue(), "From:", objPropVal.ToString()).AppendLine();
                            }
                            else
                            {
                                // Label is the property name plus a colon, e.g. "FullName:" padded
                                // to 12 characters, then the value padded to 46.
                                ContactAsText.AppendFormat(getFormattedValue(), propName + ConcatenateColon(), objPropVal.ToString()).AppendLine();
                            }
                        }
                    }
                }

            }

            catch (Exception ex)
            {
                Message.m_objLogger.Error(CLASS_NAME + "->" + strMethodName + " :: ", ex);
                Message.m_objLogger.Error("StackTrace :: " + ex.StackTrace);
            }
            finally
            {
            }

            return ContactAsText.ToString();
        }
 
        /// <summary>
        /// Assigns the ":" text
        /// </summary>
        /// <returns></returns>
        private string ConcatenateColon()
        {
            return ":";
        }


        /// <summary>
        /// Method to write contact content to text files
        /// </summary>
        /// <param name="SavedFilePath"></param>
        /// <param name="p_diskFullInfo"></param>
        /// <param name="p_strContactsContent"></param>
        /// <returns></returns>
        private bool writeFileToDisk(string SavedFilePath, bool p_diskFullInfo, string p_strContactsContent)
        {
            bool blIsFileSaved = false;
            // Every path through the body breaks, so the loop runs at most once and acts as an if
            // on the flag.
            while (p_diskFullInfo == true)
            {
                try
                {
                    // WriteAllText overwrites an existing file; an existing name was already
                    // replaced by GetShortFilePathIfExceedsLongPath.
                    File.WriteAllText(SavedFilePath, p_strContactsContent);
                    blIsFileSaved = true;
                    break;
                }
                catch (Exception ex)
                {
                    Message.m_objLogger.Error(CLASS_NAME + "->writeFileToDisk :: ", ex);
                    Message.m_objLogger.Error("StackTrace :: " + ex.StackTrace);
                    // Out-of-space is recognised by the English exception text, so the event fires
                    // only when that wording matches.
                    if (ex.Message.Contains("There is not enough space on the disk"))
                    {
                        raiseEvent();
                        blIsFileSaved = false;
                        break;
                    }
                    // Any other write error returns false without raising the event.
                    blIsFileSaved = false;
                }
                break;
            }
            return blIsFileSaved;
        }

        /// <summary>
        /// Method to save attachments into respective folder
        /// </summary>
        /// <param name="p_savePath"></param>
        /// <param name="p_GenericMessageItem"></param>
        /// <returns></returns>
        public bool saveAttachmentToDisk(string p_savePath, GenericMessageItem p_GenericMessageItem, bool p_blDiskFullInfo)
        {
            // Saves the attachments of the message
            string strMethodName = "saveAttachmentToDisk";
            FileStream objAttachStream = null;
            // Attachments are named by their zero-based position, so the first one with extension
            // ".pdf" is saved as "0.pdf".
            int icount = 0;
            bool blIsFileSaved = false;
            try
            {
                string strFileNameWithoutExtn = Path.GetFileNameWithoutExtension(p_savePath);
                string strDirPath = Path.GetDirectoryName(p_savePath);
                // The folder sits beside the text file with the same base name: "C:\out\Bob.txt"
                // gives "C:\out\Bob".
                string strAttachmentPath = strDirPath + Path.DirectorySeparatorChar + strFileNameWithoutExtn;

                // Runs at most once; with the flag false nothing is saved and false is returned.
                while (p_blDiskFullInfo == true)
                {
                    try
                    {
                        // No attachments means no folder is created and the method still reports
                        // success.
                        if (p_GenericMessageItem.Attachments != null && p_GenericMessageItem.Attachments.Count > 0)
                        {
                            if (!(System.IO.Directory.Exists(strAttachmentPath)))
                            {
                                Directory.CreateDirectory(strAttachmentPath);
                            }

                            foreach (Attachment objAttchment in p_GenericMessageItem.Attachments)
                            {
                                // icount advances before the embedded-mail check, so embedded
                                // mails also use up an index.
                                string strAttchmentSavePath = strAttachmentPath + Path.DirectorySeparatorChar + icount++ + objAttchment.Extension;
                                // Embedded mails are recognised by the full type name string and
                                // converted instead of copied as bytes.
                                if (objAttchment.IsEmbeded && objAttchment.EmbeddedMessage != null && objAttchment.EmbeddedMessage.GetType().ToString() == "TORTEZA.SysMessagingItems.Mail")
                                {
                                    MailManipulator objMailManipulator = new MailManipulator();
                                    // An empty extension takes the EML branch; ".msg" takes the
                                    // MSG branch; any other extension writes nothing for this
                                    // embedded mail.
                                    if (string.IsNullOrEmpty(objAttchment.Extension) || objAttchment.Extension.ToLower() == ".eml")
                                    {
                                        Mail objMailItem = (Mail)objAttchment.EmbeddedMessage;
                                        objMailManipulator.convertEmailItemToEml(ref objMailItem, strAttchmentSavePath, strAttchmentSavePath);
                                    }
                                    else if (string.IsNullOrEmpty(objAttchment.Extension) || objAttchment.Extension.ToLower() == ".msg")
                                    {
                                        Mail objMailItem = (Mail)objAttchment.EmbeddedMessage;
                                        objMailManipulator.convertEmailItemToMsg(ref objMailItem, strAttchmentSavePath, strAttchmentSavePath);
                                    }
                                    objMailManipulator = null;

                                    // Skips the raw byte write below, which applies only to
                                    // non-mail attachments.
                                    continue;
                                }

                                // FileMode.Create overwrites a file of the same name; when AsArray
                                // is null an empty file is left behind.
                                using (objAttachStream = new FileStream(strAttchmentSavePath, FileMode.Create, FileAccess.ReadWrite, FileShare.Write))
                                {
                                    if (objAttchment.AsArray != null)
                                    {
                                        objAttachStream.Write(objAttchment.AsArray, 0, objAttchment.AsArray.Length);
                                    }
                                }
                            }
                        }
                        // Reached only after every attachment has been processed without an
                        // exception.
                        blIsFileSaved = true;
                        break;
                    }
                    catch (Exception ex)
                    {
                        Message.m_objLogger.Error(CLASS_NAME + "->" + strMethodName + " :: ", ex);
                        Message.m_objLogger.Error("StackTrace :: " + ex.StackTrace);
                        // Same English-text check as the text write; a full disk fires the event
                        // before returning false.
                        if (ex.Message.Contains("There is not enough space on the disk"))
                        {
                            raiseEvent();
                            blIsFileSaved = false;
                            break;
                        }
                        blIsFileSaved = false;
                        // Other errors stop the loop with false; the outer catch covers failures
                        // in the path calculations above the loop.
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                blIsFileSaved = false;
                Message.m_objLogger.Error(CLASS_NAME + "->" + strMethodName + " :: ", ex);
                Message.m_objLogger.Error("StackTrace :: " + ex.StackTrace);
            }
            return blIsFileSaved;
        }

        /// <summary>
        /// Function to handle disk full event
        /// </summary>
        private void raiseEvent()
        {
            // Event to trigger when disk is full.
            if (eExportDriveFull != null)
            {
                // The null check makes this a no-op when nobody has subscribed.
                eExportDriveFull();
            }
        }
         
        /// <summary>
        /// Returns text format
        /// </summary>
        /// <returns></returns>
        private static string getFormattedValue()
        {
            // Column 0 is left-aligned in 12 characters, then a space, then column 1 left-aligned
            // in 46.
            return "{0,-12} {1,-46}";
        }

        /// <summary>
        /// Check File Path exceeds MAX LIMIT of file path
        /// Changing File Name if path exceeds LongPath
        /// </summary>
        /// <param name="ShortFolderPath"></param>
        /// <param name="DestinationFilePath"></param>
        /// <returns></returns>
        public bool GetShortFilePathIfExceedsLongPath(string ShortFolderPath ,ref string DestinationFilePath)
        {
            bool IsFileNameChanged = false;
            string strFilePath = DestinationFilePath;
            string strFileNameWithoutExt = null;
            string strFileExt = null;
            try
            {
                if (!string.IsNullOrEmpty(strFilePath))
                {
                    // An existing file is first swapped for a unique name from the helper; that
                    // alone does not count as a name change in the return value.
                    if (File.Exists(strFilePath))
                    {
                        DestinationFilePath = m_objHelper.CreateNewFileIfFileExistAlready(strFilePath);
                        strFilePath = DestinationFilePath;
                    }

                    // Takes the text after the last backslash, i.e. the file name with its
                    // extension.
                    strFileNameWithoutExt = DestinationFilePath.Substring(DestinationFilePath.LastIndexOf('\\') + 1);
                    try
                    {
                        // With no dot LastIndexOf gives -1 and Substring throws; the catch leaves
                        // the full name and a null extension.
                        strFileNameWithoutExt = strFileNameWithoutExt.Substring(0, strFileNameWithoutExt.LastIndexOf('.'));
                        strFileExt = DestinationFilePath.Substring(DestinationFilePath.LastIndexOf('.'));
                    }
                    catch (Exception) { }

                    // The 242-character limit is the only trigger for a true result and for the
                    // relocation below.
                    if (DestinationFilePath.Length > 242)
                    { IsFileNameChanged = true; }

                    if (IsFileNameChanged)
                    {
                        if (string.IsNullOrEmpty(ShortFolderPath))
                        {
                            // Without a short folder the file stays in its own folder and is only
                            // shortened there.
                            ShortFolderPath = DestinationFilePath.Substring(0, DestinationFilePath.LastIndexOf('\\'));
                        }
                        else
                        {
                            // Otherwise the issue subfolder under the short folder is created if
                            // missing; both branches then raise the rename event with that folder.
                            if (!(System.IO.Directory.Exists(ShortFolderPath.TrimEnd('\\') + '\\' + Message.IssueFileFolderName)))
                            {
                                System.IO.Directory.CreateDirectory(ShortFolderPath.TrimEnd('\\') + '\\' + Message.IssueFileFolderName);
                                ShortFolderPath = ShortFolderPath.TrimEnd('\\') + '\\' + Message.IssueFileFolderName;
                                ExportFileInfo objFileName = new ExportFileInfo();
                                objFileName.OriginalFileName = strFilePath;
                                objFileName.ChangedFileName = ShortFolderPath;
                                if (eExportFileNameChanged != null)
                                {
                                    eExportFileNameChanged(objFileName);
                                }
                            }
                            else
                            {
                                ShortFolderPath = ShortFolderPath.TrimEnd('\\') + '\\' + Message.IssueFileFolderName;
                                ExportFileInfo objFileName = new ExportFileInfo();
                                objFileName.OriginalFileName = strFilePath;
                                objFileName.ChangedFileName = ShortFolderPath;
                                if (eExportFileNameChanged != null)
                                {
                                    eExportFileNameChanged(objFileName);
                                }
                            }
                        }

                        // Rebuilt without the extension so the length loop measures the name part
                        // only.
                        strFilePath = ShortFolderPath.TrimEnd('\\') + '\\' + strFileNameWithoutExt;
                        int Length = strFileNameWithoutExt.Length;

                        if (strFilePath.Length > 242)
                        {
                            // Each pass drops one more trailing character until the path fits or
                            // one character remains: a 200-character folder plus "\" plus a
                            // 50-character name is 251, and after nine passes the name is 41
                            // characters, giving 242.
                            while (strFilePath.Length > 242)
                            {
                                if (Length == 1)
                                    break;
                                strFilePath = ShortFolderPath.TrimEnd('\\') + '\\' + strFileNameWithoutExt.Substring(0, Length - 1);
                                Length--;
                            }
                        }
                        else
                        {
                            // Only set when no trimming was needed; the final assignment after
                            // this block replaces it in any case.
                            DestinationFilePath = strFilePath + strFileExt;
                        }

                        string tempString = strFilePath + strFileExt;

                        // A clash with an existing file in the new location is again resolved by
                        // the helper's unique name.
                        if (File.Exists(tempString))
                        {
                            tempString = m_objHelper.CreateNewFileIfFileExistAlready(tempString);
                            strFilePath = tempString;
                        }
                        else
                        {
                            strFilePath = strFilePath + strFileExt;
                        }
                    }
                    else
                    {
                        // A path within the limit is kept as is, including any unique name chosen
                        // above.
                        strFilePath = DestinationFilePath;
                    }
                }
                //To Avoid Existing Filepath overriding       
                DestinationFilePath = strFilePath;
            }
            catch (Exception ex)
            {
                Message.m_objLogger.Error(CLASS_NAME + "->GetShortFilePathIfExceedsLongPath :: ", ex);
                Message.m_objLogger.Error("StackTrace :: " + ex.StackTrace);
            }
            // On an exception the error is logged and DestinationFilePath keeps whatever value it
            // held when the failure happened.
            return IsFileNameChanged;
        }
        #endregion
    }
}
