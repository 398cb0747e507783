using System;
using System.Collections.Generic;
using System.Diagnostics;
using Chilkat;
using TORTEZA.SysMessagingItems;
using System.IO;
using System.Runtime.InteropServices;
using TORTEZA.MessagingHelper;
using Aspose.Email.Mapi;
using TORTEZA.Writer;

namespace MHTWriter
{
    /// <summary>
    /// This class contains methods for providing Converting MHT item to MHT format. 
    /// </summary>
    class MailToMHTConverter
    {
        private bool m_isRaiseLongFilePath = true;
        private Methods objMethods;
        public delegate void ExportDriveFullInfo();
        public event ExportDriveFullInfo eDriveFullInfo;        

        /// <summary>
        /// Constructor
        /// </summary>
        public MailToMHTConverter()
        {
            try
            {
                log4net.Config.XmlConfigurator.Configure();
                objMethods = new Methods();
                objMethods.eDriveFullInfo += new Methods.ExportDriveFullInfo(objMethods_eDriveFullInfo);
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("MailToMHTConverter->MailToMHTConverter :: ", ex);
                MessageClass.ObjLogger.Error(" StackTrace:: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// If drive is full, an error-message is displayed by this delegate method
        /// </summary>
        private void objMethods_eDriveFullInfo()
        {
            try
            {
                if (eDriveFullInfo != null)
                    eDriveFullInfo();
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("MailToMHTConverter->objMethods_eDriveFullInfo :: ", ex);
                MessageClass.ObjLogger.Error(" StackTrace:: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// This function is called from connector to convert passed msg item to MHT file
        /// </summary>
        /// <param name="ObjParams">Contains all details about Msg Item, MHT output folder path etc.</param>
        /// <param name="SavedFilePath">Out parameter used for returning the path where MHT file is saved</param>
        /// <returns>Returns true or false depending on whether mail was saved successfully or not</returns>
        internal bool SaveMail(CreateParams ObjParams, out string SavedFilePath)
        {
            List<string> AttchList = new List<string>();
            bool isSaved = false;
            SavedFilePath = null;
            try
            {
                isSaved = convertMailToMHT(ObjParams, out SavedFilePath);

                //If mail saved successfully, then save each attachment to destination folder
                if (isSaved && ObjParams != null)
                {
                    isSaved = SaveAllAttachmentsToDestFolder(ObjParams, AttchList, SavedFilePath);
                }
            }
            catch (Exception ex)
            {                
                MessageClass.ObjLogger.Error("MailToMHTConverter->SaveMail :: ", ex);
                MessageClass.ObjLogger.Error(" StackTrace:: " + ex.StackTrace);
            }
            finally
            {
                ObjParams = null;
            }
            return isSaved;
        }

        /// <summary>
        /// Get the file path where file needs to be saved
        /// </summary>
        /// <param name="p_filepath"></param>
        /// <returns></returns>
        private string GetFileNameifAlreadyExists(string p_filepath)
        {
            string strPath = null;
            int Count = 0;
            string DirectoryPath = string.Empty;

            string strFileFullName = string.Empty;
            string strExtension = string.Empty;
            string strNewFileNameOnly = string.Empty;
            try
            {
                if (!(String.IsNullOrEmpty(p_filepath)))
                {
                    DirectoryPath = System.IO.Path.GetDirectoryName(p_filepath);
                    if (!(Directory.Exists(DirectoryPath)))
                    {
                        Directory.CreateDirectory(DirectoryPath);
                    }
                    strFileFullName = Path.GetFileNameWithoutExtension(p_filepath);
                    strFileFullName = RemoveInvalidCharsFromFileName(strFileFullName);
                    strExtension = System.IO.Path.GetExtension(p_filepath);
                    strNewFileNameOnly = strFileFullName;
                    strPath = strFileFullName;
                    while (File.Exists(DirectoryPath.TrimEnd('\\') + "\\" + strNewFileNameOnly + strExtension))
                    {
                        Count++;
                        strNewFileNameOnly = strFileFullName + "(" + Count + ")";

                    }
                    strPath = DirectoryPath + System.IO.Path.DirectorySeparatorChar + strNewFileNameOnly + strExtension;
                }

            }
            catch (Exception e)
            {
                MessageClass.ObjLogger.Error("MailToMHTConverterGetFileNameifAlreadyExists", e);
            }
            return strPath;
        }

        /// <summary>
        /// This function is used to Remove InvalidChar From file Name
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public string RemoveInvalidCharsFromFileName(string filename)
        {
            string FixFileName = filename;
            try
            {
                foreach (char c in System.IO.Path.GetInvalidFileNameChars())
                {
                    FixFileName = FixFileName.Replace(c, '_');
                }
            }
            catch (Exception)
            {
            }
            return FixFileName;
        }

        /// <summary>
        /// This function will save the attachment to destination folder...folder is folder name is SaveFilePath + FileName as Folder+Attachments
        /// </summary>
        /// <param name="ObjParams"></param>
        /// <param name="AttchList"></param>
        /// <param name="SavedFilePath"></param>
        /// <returns>Returns true if attachment saved else returns false</returns>
        private bool SaveAllAttachmentsToDestFolder(CreateParams ObjParams, List<string> AttchList, string SavedFilePath)
        {
            FileStream fs = default(FileStream);
            int Count = 0;

            bool isWritten = false;
            bool isSaved = true;

            try
            {
                string FileName = System.IO.Path.GetFileNameWithoutExtension(SavedFilePath);
                string DirectoryPath = System.IO.Path.GetDirectoryName(SavedFilePath) + Path.DirectorySeparatorChar + FileName;

                while (isSaved)
                {
                    try
                    {
                        if (ObjParams.objGenericMsgItem.Attachments != null && ObjParams.objGenericMsgItem.Attachments.Count > 0)
                        {
                            foreach (Attachment ObjAttachment in ObjParams.objGenericMsgItem.Attachments)
                            {
                                string FilePath = DirectoryPath + Path.DirectorySeparatorChar + RemoveInvalidCharsFromFileName(ObjAttachment.DisplayName);                                

                                //If file path does not end with the attachment extension, then append the extension
                                if (!String.IsNullOrEmpty(ObjAttachment.Extension) && FilePath.EndsWith(ObjAttachment.Extension) == false)
                                    FilePath = FilePath + ObjAttachment.Extension;

                                FilePath = GetFileNameifAlreadyExists(FilePath);

                                if (ObjAttachment.IsEmbeded == true && ObjAttachment.EmbeddedMessage != null &&
                                                    ObjAttachment.EmbeddedMessage.GetType().ToString() == "TORTEZA.SysMessagingItems.Mail")
                                {
                                    if (!(Directory.Exists(DirectoryPath)))
                                        Directory.CreateDirectory(DirectoryPath);
                                    MailManipulator objMailManipulator = new MailManipulator();

                                    if (String.IsNullOrEmpty(ObjAttachment.Extension) || ObjAttachment.Extension.ToLower() == ".eml")
                                    {
                                        Mail objMail = (TORTEZA.SysMessagingItems.Mail)ObjAttachment.EmbeddedMessage;
                                        objMailManipulator.convertEmailItemToEml(ref objMail, FilePath, FilePath);
                                    }
                                    else if (String.IsNullOrEmpty(ObjAttachment.Extension) || ObjAttachment.Extension.ToLower() == ".msg")
                                    {
                                        if (!(Directory.Exists(DirectoryPath)))
                                            Directory.CreateDirectory(DirectoryPath);
                                        Mail objMail = (TORTEZA.SysMessagingItems.Mail)ObjAttachment.EmbeddedMessage;
                                        objMailManipulator.convertEmailItemToMsg(ref objMail, FilePath, FilePath);
                                    }
                                    objMailManipulator = null;
                                }
                                else if (ObjAttachment.AsArray != null)
                                {
                                    if (!(Directory.Exists(DirectoryPath)))
                                        Directory.CreateDirectory(DirectoryPath);
                                    if (!File.Exists(FilePath))
                                    {
                                        if (FilePath.Length > 250)
                                        {
                                            FilePath = objMethods.GetShortFilePathIfExceedsLongPath(DirectoryPath, FilePath);
                                            using (fs = new FileStream(FilePath, FileMode.Create, FileAccess.ReadWrite, FileShare.Write))
                                            {
                                                fs.Write(ObjAttachment.AsArray, 0, ObjAttachment.AsArray.Length);
                                            }
                                        }
                                        else
                                        {
                                            using (fs = new FileStream(FilePath, FileMode.Create, FileAccess.ReadWrite, FileShare.Write))
                                            {
                                                fs.Write(ObjAttachment.AsArray, 0, ObjAttachment.AsArray.Length);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        FilePath = DirectoryPath + Path.DirectorySeparatorChar + RemoveInvalidCharsFromFileName(ObjAttachment.DisplayName) + Count++;
                                        using (fs = new FileStream(FilePath, FileMode.Create, FileAccess.ReadWrite, FileShare.Write))
                                        {
                                            fs.Write(ObjAttachment.AsArray, 0, ObjAttachment.AsArray.Length);
                                        }
                                    }
                                }
                            }
                        }
                        isWritten = true;
                        break;

                    }
                    catch (Exception)
                    {
                        isWritten = false;
                        break;
                    }
                }

            }
            catch (Exception)
            {
                isWritten = false;
            }
            return isWritten;
        }

        /// <summary>
        ///  This function is used to do long file path handling
        /// </summary>
        /// <param name="ShortFolderPath"></param>
        /// <param name="DestinationFilePath"></param>
        /// <returns></returns>
        internal bool GetShortFilePathIfExceedsLongPath(string ShortFolderPath, ref string DestinationFilePath)
        {
            bool isFileNameChanged = false;
            string FileDestPath = DestinationFilePath;
            string FileName = null;
            string Extension = null;

            try
            {
                if (!string.IsNullOrEmpty(FileDestPath))
                {
                    if (File.Exists(FileDestPath))
                    {
                        DestinationFilePath = CreateNewFileIsFileExistAlready(FileDestPath);
                        FileDestPath = DestinationFilePath;
                    }
                   FileName = DestinationFilePath.Substring(DestinationFilePath.LastIndexOf('\\') + 1);
                    try
                    {
                        FileName = FileName.Substring(0, FileName.LastIndexOf('.'));
                        Extension = DestinationFilePath.Substring(DestinationFilePath.LastIndexOf('.'));
                    }
                    catch (Exception)
                    {
                    }
                    if (DestinationFilePath.Length > 242)
                    {
                        isFileNameChanged = true;
                    }

                    //if file name has crossed max limit then file name will be kept short
                    if (isFileNameChanged)
                    {
                        if (String.IsNullOrEmpty(ShortFolderPath))
                        {
                            ShortFolderPath = DestinationFilePath.Substring(0, DestinationFilePath.LastIndexOf('\\'));
                        }
                        else
                        {
                            if (!Directory.Exists(ShortFolderPath.TrimEnd('\\') + "\\" + MessageClass.IssueFileFolderName))
                            {
                                try
                                {
                                    Directory.CreateDirectory(ShortFolderPath.TrimEnd('\\') + "\\" + MessageClass.IssueFileFolderName);
                                }
                                catch (IOException)
                                {
                                }
                                ShortFolderPath = ShortFolderPath.TrimEnd('\\') + "\\" + MessageClass.IssueFileFolderName;
                                if (m_isRaiseLongFilePath)
                                {
                                    ExportFileInfo objExportFileInfo = new ExportFileInfo();
                                    objExportFileInfo.OriginalFileName = FileDestPath;
                                    objExportFileInfo.ChangedFileName = ShortFolderPath;
                                }
                            }
                            else
                            {
                                ShortFolderPath = ShortFolderPath.TrimEnd('\\') + "\\" + MessageClass.IssueFileFolderName;
                                if (m_isRaiseLongFilePath)
                                {
                                    ExportFileInfo objExportFileInfo = new ExportFileInfo();
                                    objExportFileInfo.OriginalFileName = FileDestPath;
                                    objExportFileInfo.ChangedFileName = ShortFolderPath;
                                }
                            }
                        }
                        FileDestPath = ShortFolderPath.TrimEnd('\\') + "\\" + FileName;
                        int FileNameLength = FileName.Length;
                        if (FileDestPath.Length > 242)
                        {
                            while (FileDestPath.Length > 242)
                            {
                                if (FileNameLength == 1)
                                    break;
                                FileDestPath = ShortFolderPath.TrimEnd('\\') + "\\" + FileName.Substring(0, FileNameLength - 1);
                                FileNameLength--; //For the given Directory, removing one charater at last due to invalid file name length
                                //till the length is now diminsishing to maximum file length
                            }
                        }
                        else
                        {
                            DestinationFilePath = FileDestPath + Extension;
                        }
                        string StrFileName = FileDestPath + Extension;
                        if (File.Exists(StrFileName))
                        {
                            StrFileName = CreateNewFileIsFileExistAlready(StrFileName);
                            FileDestPath = StrFileName;
                        }
                        else
                        {
                            FileDestPath = FileDestPath + Extension;
                        }
                    }
                    else
                    {
                        FileDestPath = DestinationFilePath;
                    }
                }
                DestinationFilePath = FileDestPath;
            }
            catch (Exception)
            {
            }
            m_isRaiseLongFilePath = true;
            return isFileNameChanged;
        }

        /// <summary>
        ///  This function will return a filepath which has similar name of file name given in 'p_strFilePath'
        ///  but here the function will check in the given path if any file has similar name , if found then
        ///  it will append 'filename(1).msg' this is done in loop until a non existing file is found
        /// </summary>
        /// <param name="p_strFilePath">Actual File Path</param>
        /// <returns>Returns file path which does not exist</returns>
        internal string CreateNewFileIsFileExistAlready(string p_strFilePath)
        {
            string newFileNameOnly = string.Empty;
            string strFileFullName = string.Empty;
            string strExtension = string.Empty;
            string DesFolder = string.Empty;
            int j = 1;
            try
            {
                strFileFullName = Path.GetFileNameWithoutExtension(p_strFilePath);
                DesFolder = Path.GetDirectoryName((p_strFilePath));
                strExtension = System.IO.Path.GetExtension(p_strFilePath);
                while (File.Exists(p_strFilePath))
                {
                    p_strFilePath = DesFolder + "\\" + strFileFullName + "(" + (j++) + ")" + strExtension;
                }
            }
            catch (Exception)
            {
            }

            return p_strFilePath;
        }

        /// <summary>
        /// Remove invalid char from file path
        /// </summary>
        /// <param name="p_strFilePath">p_strFilePath</param>
        /// <returns>strPath</returns>
        public string RemoveInvalidCharsFromFilePath(string p_strFilePath)
        {
            string strPath = null;
            string strFilePath = null;
            try
            {
                strPath = p_strFilePath.Substring(0, p_strFilePath.IndexOf("\\", 0));
                strFilePath = p_strFilePath.Substring(p_strFilePath.IndexOf("\\", 0));
                foreach (char c in System.IO.Path.GetInvalidPathChars())
                {
                    strFilePath = strFilePath.Replace(c, '_');
                }
                //For Characters suchs as: ", *. ?, / etc.
                strFilePath = strFilePath.Replace("*", "_");
                strFilePath = strFilePath.Replace("\"", "_");
                strFilePath = strFilePath.Replace("?", "_");
                strFilePath = strFilePath.Replace("/", "_");
                strFilePath = strFilePath.Replace(">", "_");
                strFilePath = strFilePath.Replace("<", "_");
                strFilePath = strFilePath.Replace(":", "_");
            }
            catch (Exception)
            {
            }
            return strPath + strFilePath;
        }

        /// <summary>
        /// This function converts mail msg to MHT file, when a msg item is received from connector
        /// </summary>
        /// <param name="ObjParams">It is a class containing object of all details required for conversion</param>
        /// <param name="SavedFilePath">It is an out parameter where it will return the path where MHT file is saved</param>
        /// <returns>Returns true or false depending on whether connversion is successful or failed</returns>
        private bool convertMailToMHT(CreateParams ObjParams, out string SavedFilePath)
        {
            bool MHTSaved = false;
            string ShortFileDestPath = null;
            SavedFilePath = null;
            
            try
            {
                //Step1: Checking whether user inputed proper folder path where msg has to be saved during conversion
                if (objMethods.ValidateParameters(ObjParams.DestinationFolderPath, ObjParams.DestinationFileNameWithoutExtension,
                               ObjParams.objGenericMsgItem) == false)
                {
                    return MHTSaved;
                }
                ObjParams.DestinationFileNameWithoutExtension = objMethods.RemoveInvalidCharsFromFileName(ObjParams.DestinationFileNameWithoutExtension);

                //Step2: Checking whether msg file path exceeds the max limit, if so then changing the file path
                ShortFileDestPath = objMethods.GetShortFilePathIfExceedsLongPath(ObjParams.ShortFolderPath,
                    ObjParams.DestinationFolderPath.TrimEnd('\\') + "\\" + ObjParams.DestinationFileNameWithoutExtension + MessageClass.FileExtension);
                //Step3: Convert Eml File into MHT format
                MHTSaved = objMethods.ConvertToMHT(((TORTEZA.SysMessagingItems.Mail)(ObjParams.objGenericMsgItem)).m_strEMLFilePath, ShortFileDestPath, out SavedFilePath);
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("MailToMHTConverter->convertMailToMHT :: ", ex);
                MessageClass.ObjLogger.Error("Stack Strace :: " + ex.StackTrace);
            }
            finally
            {
                ObjParams = null;
                ShortFileDestPath = null;
            }
            return MHTSaved;
        }
    }
}
