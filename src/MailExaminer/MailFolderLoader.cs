using System;
using System.Collections.Generic;
using System.IO;
using TORTEZA.MailExaminerCommon;
using TORTEZA.MessagingHelper;
using TORTEZA.SysMessagingItems;

namespace MailExaminer
{
    /// <summary>A folder read from disk with the mails its files hold.</summary>
    public class LoadedFolder
    {
        public Folder Folder;
        public List<Mail> Mails = new List<Mail>();
        public List<LoadedFolder> SubFolders = new List<LoadedFolder>();
    }

    /// <summary>
    /// Reads a folder tree: every folder becomes a Folder, every .eml file a Mail through
    /// MailManipulator.MailHeaderPropertiesMapping and every .msg file through MailHeaderPropertyMapping_MSG,
    /// with the file's MD5 and SHA1 from HashCodeCalculator. A file that is no mail is logged and skipped.
    /// </summary>
    public static class MailFolderLoader
    {
        private const string READER_ID = "FileSystem";
        private static readonly Logger.ExceptionLogger m_objLogFile = new Logger.ExceptionLogger("MailFolderLoader");

        public static LoadedFolder Load(string p_strRootPath)
        {
            string strRoot = Path.GetFullPath(p_strRootPath).TrimEnd(Path.DirectorySeparatorChar);
            string strTemp = Path.Combine(Path.GetTempPath(), "MailExaminer", Guid.NewGuid().ToString());
            Directory.CreateDirectory(strTemp);
            try
            {
                return LoadFolder(strRoot, Path.GetFileName(strRoot), strTemp);
            }
            finally
            {
                try { Directory.Delete(strTemp, true); } catch (IOException) { }
            }
        }

        private static LoadedFolder LoadFolder(string p_strPath, string p_strMailboxName, string p_strTemp)
        {
            LoadedFolder loaded = new LoadedFolder();
            loaded.Folder = new Folder
            {
                m_folderPath = FolderPathInMailbox(p_strPath, p_strMailboxName),
                m_strFolderName = Path.GetFileName(p_strPath),
                m_strMailboxName = p_strMailboxName,
                m_objFolderID = new FolderID { m_strFolderID = p_strPath },
            };
            loaded.Folder.m_objFolderID.m_objMailboxId.m_strReaderID = READER_ID;
            loaded.Folder.m_objFolderID.m_objMailboxId.m_strMailboxID = p_strMailboxName;

            string[] arrFiles = Directory.GetFiles(p_strPath);
            Array.Sort(arrFiles, StringComparer.Ordinal);
            foreach (string strFile in arrFiles)
            {
                string strExt = Path.GetExtension(strFile).ToLowerInvariant();
                if (strExt != ".eml" && strExt != ".msg")
                    continue;
                Mail mail = ReadMail(strFile, loaded.Folder, p_strTemp);
                if (mail != null)
                    loaded.Mails.Add(mail);
            }
            string[] arrDirs = Directory.GetDirectories(p_strPath);
            Array.Sort(arrDirs, StringComparer.Ordinal);
            foreach (string strDir in arrDirs)
                loaded.SubFolders.Add(LoadFolder(strDir, p_strMailboxName, p_strTemp));
            return loaded;
        }

        /// <summary>The folder's path inside its mailbox as the readers give it: each part after a '\' (the mailbox's own name first).</summary>
        private static string FolderPathInMailbox(string p_strPath, string p_strMailboxName)
        {
            List<string> parts = new List<string>();
            for (DirectoryInfo dir = new DirectoryInfo(p_strPath); dir != null && parts.Count < 256; dir = dir.Parent)
            {
                parts.Insert(0, dir.Name);
                if (dir.Name == p_strMailboxName)
                    break;
            }
            return "\\" + string.Join("\\", parts);
        }

        /// <summary>One .eml or .msg file as a Mail; null (and a log line) when the file holds no mail.</summary>
        public static Mail ReadMail(string p_strFile, Folder p_objFolder, string p_strTemp)
        {
            MailID objMailID = new MailID(READER_ID, p_objFolder.m_strMailboxName, p_objFolder.m_objFolderID.m_strFolderID, p_strFile);
            Mail mail = null;
            try
            {
                MailManipulator objManipulator = new MailManipulator();
                if (Path.GetExtension(p_strFile).ToLowerInvariant() == ".msg")
                {
                    mail = new Mail { m_objMailID = objMailID };
                    if (!objManipulator.MailHeaderPropertyMapping_MSG(p_strFile, p_objFolder.m_folderPath, p_strTemp, new AttachFilterOptions(), ref mail))
                        mail = null;
                }
                else
                {
                    objManipulator.m_objMail.m_objMailID = objMailID;
                    objManipulator.MailHeaderPropertiesMapping(p_strFile, p_objFolder.m_folderPath, p_strTemp, new AttachFilterOptions());
                    mail = objManipulator.m_objMail;
                }
                //The readers log and swallow their own failures: a mail read from a file has its header
                if (mail != null && Path.GetExtension(p_strFile).ToLowerInvariant() == ".eml" && string.IsNullOrEmpty(mail.TransportMessageHeader) && string.IsNullOrEmpty(mail.Subject) && string.IsNullOrEmpty(mail.SenderEmailAddress))
                    mail = null;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("MailFolderLoader", "ReadMail " + p_strFile, ex);
                mail = null;
            }
            if (mail == null)
            {
                m_objLogFile.LogError("MailFolderLoader", "ReadMail", "Skipped, no mail in the file: " + p_strFile);
                return null;
            }

            mail.SourceFilePath = p_strFile;
            mail.FileName = Path.GetFileName(p_strFile);
            mail.m_strEMLFilePath = mail.m_strEMLFilePath ?? (Path.GetExtension(p_strFile).ToLowerInvariant() == ".eml" ? p_strFile : null);
            if (mail.Size == 0)
                mail.Size = (int)new FileInfo(p_strFile).Length;
            if (mail.AttachmentCount == 0 && mail.Attachments != null)
                mail.AttachmentCount = mail.Attachments.Count;
            Dictionary<enum_hash, string> dictHash = new HashCodeCalculator().ComputeAllHashForFile(p_strFile);
            string strHash;
            mail.MD5 = dictHash.TryGetValue(enum_hash.eMD5, out strHash) ? strHash : null;
            mail.SHA1 = dictHash.TryGetValue(enum_hash.eSHA1, out strHash) ? strHash : null;
            return mail;
        }
    }
}
