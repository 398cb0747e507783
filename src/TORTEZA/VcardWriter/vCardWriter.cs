/*
 * Turns contact and distribution-list items into vCard text and writes it to .vcf files in a
 * folder tree that mirrors the source folders. AddItem is the entry point: it compares the
 * incoming folder and mailbox with instance fields, builds or reuses an output directory through
 * CreateNewFolder and CreateFolder, assembles the card as one string, and hands it to SavevCard.
 * When the parameters are a CreateParamsEx, all cards of one mailbox are appended to a single
 * shared file; otherwise each contact gets its own file. A dictionary keyed by folder ID records
 * where each folder was written, so child folders nest inside their parent's directory.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.IO;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer;

namespace TORTEZA.VcardWriter
{
    /// <summary>
    /// One instance keeps export state across many AddItem calls, so the result of a call depends
    /// on the calls before it. Items of one folder are expected together: a change of folder ID
    /// clears the folder-created flag, and a change of mailbox restarts the shared-file setup. The
    /// IWriter events are raised through the Raise methods near the end.
    /// </summary>
    class vCardWriter : IWriter
    {
        /// <summary>
        /// Identity returned by GetWriterID, created once in either constructor with Guid.NewGuid,
        /// so it differs between instances.
        /// </summary>
        private Guid m_guid;
        /// <summary>
        /// Directory that the next card is written into. AddItem overwrites it whenever it sets up
        /// a new folder or a new shared file, so its value at any moment comes from the latest
        /// setup, not from the current item alone.
        /// </summary>
        private string m_DestinationFolderPath;
        /// <summary>
        /// Folder of the previous item. AddItem compares its folder ID with the incoming one to
        /// detect a folder switch and clear m_FlagFolderCreated.
        /// </summary>
        private Folder m_Folder;
        /// <summary>
        /// Mailbox name of the previous CreateParamsEx item; when the incoming mailbox differs,
        /// m_FlagToSameFile is cleared so the next card chooses a new shared destination.
        /// </summary>
        private string m_MailBoxString;
        /// <summary>
        /// True once the output directory for m_Folder has been chosen and registered, so the setup
        /// in AddItem runs once per folder rather than once per contact.
        /// </summary>
        private bool m_FlagFolderCreated;
        /// <summary>
        /// True once the shared-file destination for the current mailbox has been taken from
        /// CreateParamsEx; while it stays true, later cards keep using m_DestinationFolderPath.
        /// </summary>
        private bool m_FlagToSameFile;
        /// <summary>
        /// Root export folder passed to the constructor. CreateNewFolder builds subfolders starting
        /// here, and SavevCard places a file here when a path is too long to shorten by cutting the
        /// file name.
        /// </summary>
        private string m_ShortFilePath;
        /// <summary>
        /// Folder path recorded by AddFolder. When it is non-empty, CreateNewFolder uses it instead
        /// of the folder object's own m_folderPath.
        /// </summary>
        private string m_DestinationPath;
        /// <summary>
        /// Maps a source folder ID to the disk directory chosen for it. A folder whose parent ID is
        /// already present is created directly inside the parent's directory. Only the constructor
        /// with a path creates the dictionary, and Release sets it back to null.
        /// </summary>
        private Dictionary<string, string> m_ExportFilePath = null;

        #region Constructors

        /// <summary>
        /// Leaves the folder dictionary and the root path null, so an instance made this way can
        /// run only the CreateParamsEx branches of AddItem; the per-folder branch reads
        /// m_ExportFilePath and m_ShortFilePath.
        /// </summary>
        public vCardWriter()
        {
            this.m_DestinationFolderPath = null;
            this.m_Folder = null;
            this.m_MailBoxString = null;
            this.m_FlagFolderCreated = false;
            this.m_FlagToSameFile = false;
            this.m_ShortFilePath = null;
            this.m_DestinationPath = null;
            this.m_ExportFilePath = null;
            this.m_guid = Guid.NewGuid();
        }

        /// <summary>
        /// Uses the given folder both as the working destination and as the root for rebuilt folder
        /// trees, and creates the folder-ID dictionary the per-folder branch of AddItem needs.
        /// </summary>
        public vCardWriter(string p_DestinationFolderPath)
        {
            this.m_DestinationFolderPath = null;
            this.m_Folder = null;
            this.m_MailBoxString = null;
            this.m_FlagFolderCreated = false;
            this.m_FlagToSameFile = false;
            this.m_ShortFilePath = null;
            this.m_DestinationPath = null;
            this.m_ExportFilePath = null;

            // The two paths start equal, but only m_DestinationFolderPath moves as folders are
            // exported; m_ShortFilePath stays the root.
            this.m_DestinationFolderPath = p_DestinationFolderPath;
            this.m_ShortFilePath = p_DestinationFolderPath;
            this.m_ExportFilePath = new Dictionary<string, string>();

            this.m_guid = Guid.NewGuid();
        }

        #endregion

        #region Events

        /// <summary>
        /// Each event is invoked through its matching Raise method, which checks for subscribers
        /// first, so raising with none attached does nothing.
        /// </summary>
        public event ExportDriveFull OnExportDriveFull;
        public event ExportFailure OnExportFailure;
        public event ExportSuccess OnExportSuccess;

        #endregion

        #region AddFolder

        /// <summary>
		/// Creates a new folder to export items to.
		/// </summary>
		/// <param name="p_objFolder">Folder object contains the Exchange Folder path and identifier  to create same as folder path in the disk.</param>
		/// <returns>true for success else false.</returns>
        public bool AddFolder(Folder p_objFolder)
        {
            // Only records the folder path for CreateNewFolder to use later; no directory is
            // created here. A null folder is logged, and the method returns true in every case,
            // including after an exception, so the return value cannot signal failure.
            Folder oFolder = p_objFolder;
            try
            {
                if (oFolder == null)
                {
                    MessageClass.m_ObjLogger.Error("vCardWriter->AddFolder :: Folder Object is null");
                }
                else
                    m_DestinationPath = oFolder.m_folderPath;
            }
            catch (Exception ex)
            {
                MessageClass.m_ObjLogger.Error("vCardWriter->AddFolder :: " + ex.Message);
                MessageClass.m_ObjLogger.Error("StackTrace :: " + ex.Message);
            }
            finally
            {
                oFolder = null;
            }
            return true;
        }

        #endregion

        #region CreateNewFolder

        /// <summary>
		/// Creates Path of Folder
		/// </summary>
		/// <param name="p_objFolder">folder object</param>
		/// <param name="f_folderCreated">folder creation success or not</param>
		/// <param name="Folders">Array of Folders</param>
		/// <param name="FolderPath">Folder path of the destination folder object</param>
		/// <param name="p_ShortFolderPath">Equivelant short folder path</param>
		/// <returns>Destination path string</returns>
        private string CreateNewFolder(Folder p_objFolder, ref bool f_folderCreated, ref string[] Folders, ref string FolderPath, string p_ShortFolderPath)
        {
            // Starts at the root export path; each pass of the loop below replaces it with the
            // directory just made, so the returned path is the deepest level built. If the path to
            // rebuild is empty, the root comes back unchanged.
            string strOutputFolder = m_ShortFilePath;
            try
            {
                string l_DestinationPath = null;
                // The path recorded by AddFolder takes priority over the path carried by the
                // folder object itself.
                if (!string.IsNullOrEmpty(m_DestinationPath))
                    l_DestinationPath = m_DestinationPath;
                else
                    l_DestinationPath = p_objFolder.m_folderPath;

                if (!String.IsNullOrEmpty(l_DestinationPath))
                {
                    // Leading and trailing backslashes are stripped before splitting so no empty
                    // segment appears at either end. Example: \Inbox\Friends\ becomes
                    // Inbox\Friends and splits into Inbox and Friends, producing root\Inbox and
                    // then root\Inbox\Friends.
                    FolderPath = l_DestinationPath.Trim(new char[] { '\\' });
                    Folders = FolderPath.Split('\\');
                    // Removes a trailing backslash from the root so joining it with a backslash
                    // below gives exactly one separator.
                    strOutputFolder = strOutputFolder.TrimEnd('\\');
                    for (int i = 0; i < Folders.Length; i++)
                    {
                        try
                        {
                            // Each segment is made file-name safe before use, so a folder named
                            // a:b is created as a_b.
                            string strFolderToCreate = RemoveInvalidCharsFromFileName(Folders[i]);
                            string strFolder = strOutputFolder + "\\" + strFolderToCreate;

                            // Intermediate levels are reused when they already exist, but the last
                            // level is not merged into an existing directory: if its name is
                            // taken, it receives the first free numbered suffix.
                            if (i == Folders.Length - 1)//last directory
                            {
                                if (Directory.Exists(strFolder))
                                {
                                    // Example: if Friends and Friends(1) both exist, the loop
                                    // tests Friends(1), then Friends(2), stops at the first
                                    // missing name with retryc equal to 2, and the folder becomes
                                    // Friends(2).
                                    int retryc = 0;
                                    while (Directory.Exists(strFolder + "(" + ++retryc + ")")) { }
                                    strFolder = strFolder + "(" + retryc + ")";
                                    if (!Directory.Exists(strFolder))
                                    {
                                        Directory.CreateDirectory(strFolder);
                                    }
                                    strOutputFolder = strFolder;
                                }
                                else
                                    strOutputFolder = this.CreateFolder(strOutputFolder, strFolderToCreate, out f_folderCreated);
                            }
                            else
                                strOutputFolder = this.CreateFolder(strOutputFolder, strFolderToCreate, out f_folderCreated);
                        }
                        catch (Exception)
                        {
                            // An exception at one level is logged and the loop carries on with
                            // strOutputFolder unchanged, so the remaining segments are created
                            // under the last directory that succeeded.
                            MessageClass.m_ObjLogger.Error("vCardWriter->CreateNewFolder :: Folder creation error.");
                        }
                    }
                }
                else
                {
                    MessageClass.m_ObjLogger.Error("vCardWriter->CreateNewFolder :: Folder path is null.");
                }
            }
            catch (Exception ex)
            {
                MessageClass.m_ObjLogger.Error("vCardWriter->CreateNewFolder :: " + ex.Message);
            }
            // The caller stores this as the new destination folder for the contacts of this source
            // folder.
            return strOutputFolder;
        }

        #endregion

        #region CreateFolder

        /// <summary>
		/// Creates directory
		/// </summary>
		/// <param name="PathToCreateFolderIn">directory path where we have to create</param>
		/// <param name="FolderName">directory name to create</param>
		/// <param name="FolderCreated">boolean variable for error occurence</param>
		/// <returns>output folder path</returns>
        internal string CreateFolder(string PathToCreateFolderIn, string FolderName, out bool FolderCreated)
        {
            // Returns the joined path whether the directory already existed or was just created,
            // with FolderCreated true in both cases; only an exception leaves the result null and
            // the flag false.
            string outputfolder = null;
            FolderCreated = false;
            try
            {
                string strFolderPath = PathToCreateFolderIn + "\\" + FolderName;

                if (!Directory.Exists(strFolderPath))
                {
                    Directory.CreateDirectory(strFolderPath);
                    outputfolder = strFolderPath;
                    FolderCreated = true;
                }
                else
                {
                    outputfolder = strFolderPath;
                    FolderCreated = true;
                }
            }
            catch (Exception ex)
            {
                MessageClass.m_ObjLogger.Error("vCardWriter->CreateFolder :: ", ex);
                MessageClass.m_ObjLogger.Error("StackTrace :: " + ex.StackTrace);
            }
            return outputfolder;
        }

        #endregion

        #region RemoveInvalidCharsFromFileName

        /// <summary>
		/// To Remove Invalid Chars from File Name
		/// </summary>
		/// <param name="filename">file name that may hold invalid characters</param>
		/// <returns>returns string file name</returns>
        public string RemoveInvalidCharsFromFileName(string filename)
        {
            // Replaces every character from Path.GetInvalidFileNameChars with an underscore, so
            // the length never changes. Example: a contact named Smith/Jones is saved as
            // Smith_Jones. A null input makes Replace throw; the catch logs it and the method
            // returns null.
            string Filename = filename;
            try
            {
                char[] invalidchars = Path.GetInvalidFileNameChars();
                foreach (char invalidchar in invalidchars)
                {
                    Filename = Filename.Replace(invalidchar, '_');
                }
            }
            catch (Exception ex)
            {
                MessageClass.m_ObjLogger.Error("vCardWriter->RemoveInvalidCharsFromFileName :: ", ex);
                MessageClass.m_ObjLogger.Error("StackTrace :: " + ex.StackTrace);
            }
            return Filename;
        }

        #endregion

        #region AddFolderItems

        /// <summary>
		/// Writes a generic item (Contact item) to the destination file/folder.
		/// </summary>
		/// <param name="p_objFolder">contains Exchange Folder path and identifier to create same as folder path in the disk.</param>
		/// <param name="p_objParams">Object to create parameters.</param>
		/// <returns>true if this operation is successful, false otherwise.</returns>
        
        //-----------------------------------------------------------------
        // To Add Single Item
        //-----------------------------------------------------------------
        public bool AddItem(Folder p_objFolder, CreateParams p_objParams)
        {
            // Becomes true only after SavevCard returns without an exception; unsupported item
            // types, groups without members and any caught error leave it false.
            bool blResult = false;

            bool blnFolderCreated = false;
            string[] Folders = null;
            string FolderPath = null;

            string[] Data = null;
            // Only the newline character is used, to fold line breaks inside address components
            // into ADR separators.
            string[] MyLineSeparator = { "\n" };
            try
            {
                // Contacts and distribution lists take separate branches with their own error
                // handling; any other item type returns false without writing anything.
                if (p_objParams.objGenericMsgItem is ContactItem)
                {
                    try
                    {
                        // Raises OnExportDriveFull when the drive of DestinationFolderPath is
                        // nearly full, but the conversion continues either way.
                        CheckFreeSpaceIfFull(p_objParams.DestinationFolderPath);

                        ContactItem objContact = p_objParams.objGenericMsgItem as ContactItem;
                        // The full name becomes the base file name and is sanitized just before
                        // saving; an empty full name leaves only the extension. In shared-file
                        // mode the first card after a mailbox change is named Contact instead.
                        p_objParams.DestinationFileNameWithoutExtension = objContact.FullName;

                        string strVCardData = "";
                        string strValue = "";

                        // A different folder ID means a new source folder, so its output directory
                        // must be set up again. With either constructor m_Folder starts null, so
                        // the first call always enters this block.
                        if (m_Folder == null || !p_objFolder.m_objFolderID.m_strFolderID.Equals(m_Folder.m_objFolderID.m_strFolderID))
                        {
                            m_FlagFolderCreated = false;
                            m_Folder = p_objFolder;
                        }

                        // Shared-file mode builds no directories here; it only tracks the mailbox
                        // name, whose change forces a fresh destination when the card is saved.
                        if (p_objParams is CreateParamsEx)
                        {
                            // The first CreateParamsEx item after construction adopts its mailbox
                            // name and clears the same-file flag.
                            if (m_MailBoxString == null)
                            {
                                m_MailBoxString = p_objFolder.m_strMailboxName;
                                m_FlagToSameFile = false;
                            }

                            // A different mailbox restarts the shared file, so cards from
                            // different mailboxes are saved under their own destination.
                            if (!m_MailBoxString.Equals(p_objFolder.m_strMailboxName))
                            {
                                m_MailBoxString = p_objFolder.m_strMailboxName;
                                m_FlagToSameFile = false;
                            }
                        }
                        else
                        {
                            // Runs once per source folder: chooses the directory for its contacts
                            // and records it in m_ExportFilePath so later child folders can be
                            // nested inside it.
                            if (!m_FlagFolderCreated)
                            {
                                m_FlagFolderCreated = true;
                                m_Folder = p_objFolder;

                                // When the parent folder was already exported, this folder is
                                // created directly inside the parent's directory instead of
                                // rebuilding its whole path from the root.
                                if (m_ExportFilePath.ContainsKey(p_objFolder.m_parentFolderID))
                                {

                                    string strExportedFilePath = "";
                                    string strNameOfExportedFolder = "";
                                    if (m_ExportFilePath.TryGetValue(p_objFolder.m_parentFolderID, out strExportedFilePath))
                                    {
                                        // The folder name is sanitized in place on the Folder
                                        // object, so any later reader of m_strFolderName sees the
                                        // underscored form.
                                        p_objFolder.m_strFolderName = RemoveInvalidCharsFromFileName(p_objFolder.m_strFolderName);
                                        strNameOfExportedFolder = strExportedFilePath + "\\" + p_objFolder.m_strFolderName;
                                        if (Directory.Exists(strNameOfExportedFolder))
                                        {
                                            // Same numbering rule as CreateNewFolder: a name
                                            // already on disk gets the first free suffix, such as
                                            // Friends(1) or Friends(2).
                                            int retryc = 0;
                                            while (Directory.Exists(strNameOfExportedFolder + "(" + ++retryc + ")")) { }
                                            strNameOfExportedFolder = strNameOfExportedFolder + "(" + retryc + ")";
                                        }
                                        if (Directory.Exists(strNameOfExportedFolder) == true)
                                        {
                                            Directory.Delete(strNameOfExportedFolder);
                                        }
                                        // The chosen directory is created and becomes the
                                        // destination for this folder's cards.
                                        Directory.CreateDirectory(strNameOfExportedFolder);
                                        m_DestinationFolderPath = strNameOfExportedFolder;
                                        // Dictionary.Add throws when the ID is already present;
                                        // the catch around this branch then logs the contact as a
                                        // conversion error and AddItem returns false.
                                        m_ExportFilePath.Add(p_objFolder.m_objFolderID.m_strFolderID, m_DestinationFolderPath);
                                    }
                                }
                                else
                                {

                                    // The existence test joins the two paths with no separator, so
                                    // it matches only when m_folderPath begins with a backslash.
                                    // An existing directory is reused; otherwise CreateNewFolder
                                    // rebuilds the folder tree under m_ShortFilePath.
                                    if (!Directory.Exists(m_DestinationFolderPath + p_objFolder.m_folderPath))
                                    {
                                        m_DestinationFolderPath = CreateNewFolder(p_objFolder, ref blnFolderCreated, ref Folders, ref FolderPath, p_objParams.ShortFolderPath);
                                    }
                                    else
                                        m_DestinationFolderPath = m_DestinationFolderPath + p_objFolder.m_folderPath;

                                    // Registered so that subfolders of this folder are later
                                    // created inside this directory.
                                    m_ExportFilePath.Add(p_objFolder.m_objFolderID.m_strFolderID, m_DestinationFolderPath);
                                }
                            }
                        }

                        {
                            // The card is built as one string; every property after BEGIN is
                            // prefixed with Environment.NewLine, so each line ends with the
                            // platform line break and the card ends with one more after END.
                            strVCardData = "";
                            strValue = "";

                            strVCardData += "BEGIN:VCARD";

                            // The contact's own version string is used when present; otherwise
                            // VERSION:2.1 is written.
                            if (!string.IsNullOrEmpty(objContact.OutlookVersion))
                            {
                                strVCardData += Environment.NewLine + "VERSION:" + objContact.OutlookVersion;
                            }
                            else
                                strVCardData += Environment.NewLine + "VERSION:2.1";

                            //Name
                            if (!string.IsNullOrEmpty(objContact.LastName))
                            {
                                // The structured name is built in the order
                                // family;given;middle;title;suffix. Each present part is
                                // right-trimmed and its semicolons escaped as backslash-semicolon
                                // so they are not read as separators. Example: last name Doe and
                                // first name Jane with nothing else give Doe;Jane;;; .
                                strValue += objContact.LastName.ToString().TrimEnd(null).Replace(";", @"\;") + ";";
                            }
                            else
                            {
                                strValue += ";";
                            }
                            if (!string.IsNullOrEmpty(objContact.FirstName))
                            {
                                strValue += objContact.FirstName.ToString().TrimEnd(null).Replace(";", @"\;") + ";";
                            }
                            else
                            {
                                strValue += ";";
                            }
                            if (!string.IsNullOrEmpty(objContact.MiddleName))
                            {
                                strValue += objContact.MiddleName.ToString().TrimEnd(null).Replace(";", @"\;") + ";";
                            }
                            else
                            {
                                strValue += ";";
                            }
                            if (!string.IsNullOrEmpty(objContact.Title))
                            {
                                strValue += objContact.Title.ToString().TrimEnd(null).Replace(";", @"\;") + ";";
                            }
                            else
                            {
                                strValue += ";";
                            }
                            if (!string.IsNullOrEmpty(objContact.Suffix))
                            {
                                strValue += objContact.Suffix.ToString().TrimEnd(null).Replace(";", @"\;");
                            }
                            // When family, given and middle names are all empty, N is written with
                            // no value, even if a title or suffix exists.
                            if (!String.IsNullOrEmpty(objContact.LastName) || !String.IsNullOrEmpty(objContact.FirstName) || !String.IsNullOrEmpty(objContact.MiddleName))
                            {
                                strVCardData += Environment.NewLine + "N:" + strValue;
                            }
                            else
                            {
                                strVCardData += Environment.NewLine + "N:";
                            }

                            // FN appears in every card, with an empty value when the contact has
                            // no full name.
                            if (!string.IsNullOrEmpty(objContact.FullName))
                            {
                                strValue = objContact.FullName.ToString().TrimEnd(null).Replace(";", @"\;");
                                strVCardData += Environment.NewLine + "FN:" + strValue;
                            }
                            else
                            {
                                strVCardData += Environment.NewLine + "FN:";
                            }

                            //Company
                            if (!string.IsNullOrEmpty(objContact.CompanyName))
                            {
                                // The company is written with a trailing semicolon so the
                                // department can follow as the second ORG component.
                                strValue = objContact.CompanyName.ToString().TrimEnd(null).Replace(";", @"\;") + ";";
                                strVCardData += Environment.NewLine + "ORG:" + strValue;
                            }

                            //Department
                            if (!string.IsNullOrEmpty(objContact.Department))
                            {
                                strValue = objContact.Department.ToString().TrimEnd(null).Replace(";", @"\;");
                                // The department is appended to the ORG line written just above;
                                // with no company, a new ORG line with an empty first component is
                                // started. Examples: Acme with Sales gives ORG:Acme;Sales, and
                                // Sales alone gives ORG:;Sales.
                                strVCardData += (string.IsNullOrEmpty(objContact.CompanyName) ? Environment.NewLine + "ORG:;" : "") + strValue;
                            }


                            //XSKYPE_USERNAME
                            if (!string.IsNullOrEmpty(objContact.XSKYPE_USERNAME))
                            {
                                // This and the following single-value fields are each written only
                                // when non-empty, right-trimmed and semicolon-escaped the same way
                                // as the name parts.
                                strValue = objContact.XSKYPE_USERNAME.ToString().TrimEnd(null).Replace(";", @"\;");
                                strVCardData += Environment.NewLine + "X-SKYPE-USERNAME:" + strValue;
                            }

                            //XSKYPE_SEX
                            if (!string.IsNullOrEmpty(objContact.XSKYPE_SEX))
                            {
                                strValue = objContact.XSKYPE_SEX.ToString().TrimEnd(null).Replace(";", @"\;");
                                // Only the exact, case-sensitive text Male maps to 1; any other
                                // non-empty value, including male in lower case, maps to 2.
                                if (strValue.Equals("Male"))
                                    strValue = "1";
                                else
                                    strValue = "2";

                                strVCardData += Environment.NewLine + "X-SKYPE-SEX:" + strValue;
                            }

                            //Language
                            if (!string.IsNullOrEmpty(objContact.Language))
                            {
                                strValue = objContact.Language.ToString().TrimEnd(null).Replace(";", @"\;");
                                strVCardData += Environment.NewLine + "X-SKYPE-LANGUAGE:" + strValue;
                            }

                            //XSKYPE_COUNTRY
                            if (!string.IsNullOrEmpty(objContact.XSKYPE_COUNTRY))
                            {
                                strValue = objContact.XSKYPE_COUNTRY.ToString().TrimEnd(null).Replace(";", @"\;");
                                strVCardData += Environment.NewLine + "X-SKYPE-COUNTRY:" + strValue;
                            }

                            //XTimeZone
                            if (!string.IsNullOrEmpty(objContact.XTimeZone))
                            {
                                strValue = objContact.XTimeZone.ToString().TrimEnd(null).Replace(";", @"\;");
                                strVCardData += Environment.NewLine + "TZ:" + strValue;
                            }

                            //YomiFirstName
                            if (!string.IsNullOrEmpty(objContact.YomiFirstName))
                            {
                                strValue = objContact.YomiFirstName.ToString().TrimEnd(null).Replace(";", @"\;");
                                strVCardData += Environment.NewLine + "X-PHONETIC-FIRST-NAME:" + strValue;
                            }

                            //YomiLastName
                            if (!string.IsNullOrEmpty(objContact.YomiLastName))
                            {
                                strValue = objContact.YomiLastName.ToString().TrimEnd(null).Replace(";", @"\;");
                                strVCardData += Environment.NewLine + "X-PHONETIC-LAST-NAME:" + strValue;
                            }

                            //YomiCompanyName
                            if (!String.IsNullOrEmpty(objContact.YomiCompanyName) && !String.IsNullOrEmpty(objContact.YomiCompanyName))
                            {
                                strValue = objContact.YomiCompanyName.ToString();
                                strVCardData += Environment.NewLine + "ORG:" + strValue;
                            }

                            //X-PHONETIC-ORG
                            if (!String.IsNullOrEmpty(objContact.Fax1OriginalDisplayName))
                            {
                                strValue = objContact.Fax1OriginalDisplayName.ToString().TrimEnd(null).Replace(";", @"\;");
                                strVCardData += Environment.NewLine + "X-PHONETIC-ORG:" + strValue;
                            }


                            //Nick Name
                            if (!string.IsNullOrEmpty(objContact.NickName))
                            {
                                strValue = objContact.NickName.ToString().Replace(";", @"\;").TrimEnd(null);
                                strVCardData += Environment.NewLine + "NICKNAME:" + strValue;
                            }

                            // Birthday
                            if (objContact.Birthday != null && !Object.Equals(objContact.Birthday, DateTime.MinValue))
                            {
                                strValue = objContact.Birthday.Year.ToString() + "-";
                                strValue += objContact.Birthday.Month < 10 ? "0" + objContact.Birthday.Month.ToString() + "-" : objContact.Birthday.Month.ToString() + "-";
                                strValue += objContact.Birthday.Day < 10 ? "0" + objContact.Birthday.Day.ToString() : objContact.Birthday.Day.ToString();
                                strVCardData += Environment.NewLine + "BDAY;VALUE=date:" + strValue;
                            }

                            //Title
                            if (!string.IsNullOrEmpty(objContact.JobTitle))
                            {
                                strValue = objContact.JobTitle.ToString().TrimEnd(null).Replace(";", @"\;");
                                strVCardData += Environment.NewLine + "TITLE:" + strValue;
                            }
                            //Notes
                            if (!String.IsNullOrEmpty(objContact.Notes))
                            {
                                // Carriage returns and line feeds become spaces, because a raw
                                // line break would split the value across card lines; a CR LF pair
                                // becomes two spaces.
                                strValue = objContact.Notes.ToString().TrimEnd(null).Replace(";", @"\;").Replace('\n', ' ').Replace('\r', ' ');
                                strVCardData += Environment.NewLine + "NOTE:" + strValue;
                            }

                            //Googletalk
                            if (!String.IsNullOrEmpty(objContact.GoogleTalk))
                            {
                                strValue = objContact.GoogleTalk.ToString().TrimEnd(null).Replace(";", @"\;");
                                // Gmail values are expected as at least three colon-separated
                                // parts; the second and third are rejoined with a colon after a
                                // leading space. Example: a:b:c gives googletalk: b:c. Fewer parts
                                // make the indexing throw, and the catch around the contact then
                                // drops the whole card. Other contact types write no GoogleTalk
                                // line.
                                if (objContact.m_enumContactType.Equals(ContactItem.ContactType.ExchangeORHotmailContact))
                                    strVCardData += Environment.NewLine + "X-GTALK:" + strValue;
                                if (objContact.m_enumContactType.Equals(ContactItem.ContactType.GmailContact))
                                {
                                    Data = strValue.Split(':');
                                    strVCardData += Environment.NewLine + "X-IMPP;X-SERVICE-TYPE=googletalk: " + Data[1] + ":" + Data[2];
                                }
                            }
                            //AIM
                            if (!String.IsNullOrEmpty(objContact.AIM))
                            {
                                strValue = objContact.AIM.ToString().TrimEnd(null).Replace(";", @"\;");
                                // AIM and the messenger handlers that follow use the same Gmail
                                // splitting rule; every other contact type writes the whole value
                                // under its X- property.
                                if (objContact.m_enumContactType.Equals(ContactItem.ContactType.GmailContact))
                                {
                                    Data = strValue.Split(':');
                                    strVCardData += Environment.NewLine + "IMPP;X-SERVICE-TYPE=aim: " + Data[1] + ":" + Data[2];
                                }
                                else
                                    strVCardData += Environment.NewLine + "X-AIM:" + strValue;

                            }
                            //Yahoo
                            if (!String.IsNullOrEmpty(objContact.Yahoo))
                            {
                                strValue = objContact.Yahoo.ToString().TrimEnd(null).Replace(";", @"\;");
                                if (objContact.m_enumContactType.Equals(ContactItem.ContactType.GmailContact))
                                {
                                    Data = strValue.Split(':');
                                    strVCardData += Environment.NewLine + "IMPP;X-SERVICE-TYPE=yahoo: " + Data[1] + ":" + Data[2];
                                }
                                else
                                    strVCardData += Environment.NewLine + "X-YAHOO:" + strValue;
                            }
                            //QQ
                            if (!String.IsNullOrEmpty(objContact.QQ))
                            {
                                strValue = objContact.QQ.ToString().TrimEnd(null).Replace(";", @"\;");
                                if (objContact.m_enumContactType.Equals(ContactItem.ContactType.GmailContact))
                                {
                                    Data = strValue.Split(':');
                                    strVCardData += Environment.NewLine + "IMPP;X-SERVICE-TYPE=qq: " + Data[1] + ":" + Data[2];
                                }
                                else
                                    strVCardData += Environment.NewLine + "X-QQ:" + strValue;
                            }
                            //MSN
                            if (!String.IsNullOrEmpty(objContact.MSN))
                            {
                                strValue = objContact.MSN.ToString().TrimEnd(null).Replace(";", @"\;");
                                if (objContact.m_enumContactType.Equals(ContactItem.ContactType.GmailContact))
                                {
                                    Data = strValue.Split(':');
                                    strVCardData += Environment.NewLine + "IMPP;X-SERVICE-TYPE=msn: " + Data[1] + ":" + Data[2];
                                }
                                else
                                    strVCardData += Environment.NewLine + "X-MSN:" + strValue;
                            }
                            //ICQ
                            if (!String.IsNullOrEmpty(objContact.ICQ))
                            {
                                strValue = objContact.ICQ.ToString().TrimEnd(null).Replace(";", @"\;");
                                if (objContact.m_enumContactType.Equals(ContactItem.ContactType.GmailContact))
                                {
                                    Data = strValue.Split(':');
                                    strVCardData += Environment.NewLine + "IMPP;X-SERVICE-TYPE=icq: " + Data[1] + ":" + Data[2];
                                }
                                else
                                strVCardData += Environment.NewLine + "X-ICQ:" + strValue;
                            }
                            //JabberID
                            if (!String.IsNullOrEmpty(objContact.JabberID))
                            {
                                strValue = objContact.JabberID.ToString().TrimEnd(null).Replace(";", @"\;");
                                if (objContact.m_enumContactType.Equals(ContactItem.ContactType.GmailContact))
                                {
                                    Data = strValue.Split(':');
                                    strVCardData += Environment.NewLine + "IMPP;X-SERVICE-TYPE=jabber: " + Data[1] + ":" + Data[2];
                                }
                                else
                                    strVCardData += Environment.NewLine + "X-JABBER:" + strValue;
                            }
                            //Skype
                            if (!String.IsNullOrEmpty(objContact.Skype))
                            {
                                strValue = objContact.Skype.ToString().TrimEnd(null).Replace(";", @"\;");
                                if (objContact.m_enumContactType.Equals(ContactItem.ContactType.GmailContact))
                                {
                                    Data = strValue.Split(':');
                                    strVCardData += Environment.NewLine + "IMPP;X-SERVICE-TYPE=skype: " + Data[1] + ":" + Data[2];
                                }
                                else
                                    strVCardData += Environment.NewLine + "X-SKYPE:" + strValue;
                            }
                            //FaceBook
                            if (!String.IsNullOrEmpty(objContact.FaceBook))
                            {
                                strValue = objContact.FaceBook.ToString().TrimEnd(null).Replace(";", @"\;");
                                Data = strValue.Split(':');
                                // Facebook values are split for every contact type, and the split
                                // form is used only when there are more than two parts, so shorter
                                // values are written whole and never throw here.
                                if (Data.Length > 2)
                                    strVCardData += Environment.NewLine + "IMPP;X-SERVICE-TYPE=facebook: " + Data[1] + ":" + Data[2];
                                else
                                    strVCardData += Environment.NewLine + "IMPP;X-SERVICE-TYPE=facebook:" + strValue;
                            }
                            //GaduGadu
                            if (!String.IsNullOrEmpty(objContact.GaduGadu))
                            {
                                // GaduGadu writes an IMPP line in both cases; only the Gmail form
                                // is split into its second and third parts.
                                strValue = objContact.GaduGadu.ToString().TrimEnd(null).Replace(";", @"\;");
                                if (objContact.m_enumContactType.Equals(ContactItem.ContactType.GmailContact))
                                {
                                    Data = strValue.Split(':');
                                    strVCardData += Environment.NewLine + "IMPP;X-SERVICE-TYPE=gadugadu: " + Data[1] + ":" + Data[2];
                                }
                                else
                                    strVCardData += Environment.NewLine + "IMPP;X-SERVICE-TYPE=gadugadu:" + strValue;
                            }

                            //XROLE
                            if (!string.IsNullOrEmpty(objContact.XROLE))
                            {
                                strValue = objContact.XROLE.ToString().TrimEnd(null).Replace(";", @"\;");
                                strVCardData += Environment.NewLine + "ROLE:" + strValue;
                            }

                            //Body
                            if (!String.IsNullOrEmpty(objContact.Body))
                            {
                                // Body is written as a further NOTE line, with line breaks
                                // flattened to spaces exactly like Notes.
                                strValue = objContact.Body.ToString().TrimEnd(null).Replace(";", @"\;").Replace('\n', ' ').Replace('\r', ' ');
                                strVCardData += Environment.NewLine + "NOTE:" + strValue;
                            }

                            //Kind
                            if (!String.IsNullOrEmpty(objContact.XKIND))
                            {
                                // KIND, MEMBER, UID and the photo URL below are each flattened
                                // onto one line the same way as the notes.
                                strValue = objContact.XKIND.ToString().TrimEnd(null).Replace(";", @"\;").Replace('\n', ' ').Replace('\r', ' ');
                                strVCardData += Environment.NewLine + "KIND:" + strValue;
                            }

                            //Member
                            if (!String.IsNullOrEmpty(objContact.XMEMBER))
                            {
                                strValue = objContact.XMEMBER.ToString().TrimEnd(null).Replace(";", @"\;").Replace('\n', ' ').Replace('\r', ' ');
                                strVCardData += Environment.NewLine + "MEMBER:" + strValue;
                            }

                            //UID
                            if (!String.IsNullOrEmpty(objContact.UID))
                            {
                                strValue = objContact.UID.ToString().TrimEnd(null).Replace(";", @"\;").Replace('\n', ' ').Replace('\r', ' ');
                                strVCardData += Environment.NewLine + "UID:" + strValue;
                            }

                            //PHOTOURL
                            if (!String.IsNullOrEmpty(objContact.PHOTOURL))
                            {
                                strValue = objContact.PHOTOURL.ToString().TrimEnd(null).Replace(";", @"\;").Replace('\n', ' ').Replace('\r', ' ');
                                strVCardData += Environment.NewLine + "PHOTO URL:" + strValue;
                            }

                            //Street & Address 
                            //Business
                            strValue = "";
                            // The ADR value lists PO box;street;city;state;postal code;country,
                            // and each missing part leaves an empty slot. Example: street 1 Main
                            // and city Springfield alone give ;1 Main;Springfield;;; . The country
                            // slot has no trailing separator, so an absent business country simply
                            // ends the string.
                            if (!string.IsNullOrEmpty(objContact.BusinessAddressPostOfficeBox))
                            {
                                strValue = objContact.BusinessAddressPostOfficeBox.ToString().TrimEnd(null).Replace(";", @"\;") + ";";
                            }
                            else
                            {
                                strValue += ";";
                            }
                            if (!string.IsNullOrEmpty(objContact.BusinessAddressStreet))
                            {
                                strValue += objContact.BusinessAddressStreet.ToString().TrimEnd(null).Replace(";", @"\;") + ";";
                            }
                            else
                            {
                                strValue += ";";
                            }
                            if (!string.IsNullOrEmpty(objContact.BusinessAddressCity))
                            {
                                strValue += objContact.BusinessAddressCity.ToString().TrimEnd(null).Replace(";", @"\;") + ";";
                            }
                            else
                            {
                                strValue += ";";
                            }
                            if (!string.IsNullOrEmpty(objContact.BusinessAddressState))
                            {
                                strValue += objContact.BusinessAddressState.ToString().TrimEnd(null).Replace(";", @"\;") + ";";
                            }
                            else
                            {
                                strValue += ";";
                            }
                            if (!string.IsNullOrEmpty(objContact.BusinessAddressPostalCode))
                            {
                                strValue += objContact.BusinessAddressPostalCode.ToString().TrimEnd(null).Replace(";", @"\;") + ";";
                            }
                            else
                            {
                                strValue += ";";
                            }
                            if (!string.IsNullOrEmpty(objContact.BusinessAddressCountry))
                            {
                                strValue += objContact.BusinessAddressCountry.ToString().TrimEnd(null).Replace(";", @"\;");
                            }

                            // The business address is written when a PO box, street, city or
                            // postal code is present; a state or country on its own is not enough.
                            if (!(string.IsNullOrEmpty(objContact.BusinessAddressPostOfficeBox) && string.IsNullOrEmpty(objContact.BusinessAddressStreet) && string.IsNullOrEmpty(objContact.BusinessAddressCity)) || !string.IsNullOrEmpty(objContact.BusinessAddressPostalCode))
                            {
                                // A newline inside any component, such as a two-line street, turns
                                // into a semicolon, which moves the following values into later
                                // ADR slots.
                                if (strValue.Contains(MyLineSeparator[0]))
                                {
                                    strValue = strValue.Replace(MyLineSeparator[0], ";");
                                }
                                strVCardData += Environment.NewLine + "item1.ADR;TYPE=WORK:" + strValue;
                                // The X-ABADR line shares the item1 group with the ADR line and
                                // carries the country as stored, without trimming or escaping.
                                strVCardData += Environment.NewLine + "item1.X-ABADR:" + objContact.BusinessAddressCountry;

                                if (!String.IsNullOrEmpty(objContact.BusinessAddress))
                                {
                                    strValue = objContact.BusinessAddress;
                                    AddVCardSymbolsForAddress(ref strValue);
                                }
                                
                            }
                            

                            //Home
                            strValue = "";
                            // Built with the same slot layout as the business address.
                            if (!string.IsNullOrEmpty(objContact.HomeAddressPostOfficeBox))
                            {
                                strValue = objContact.HomeAddressPostOfficeBox.ToString().TrimEnd(null).Replace(";", @"\;") + ";";
                            }
                            else
                            {
                                strValue += ";";
                            }
                            if (!string.IsNullOrEmpty(objContact.HomeAddressStreet))
                            {
                                strValue += objContact.HomeAddressStreet.ToString().TrimEnd(null).Replace(";", @"\;") + ";";
                            }
                            else
                            {
                                strValue += ";";
                            }
                            if (!string.IsNullOrEmpty(objContact.HomeAddressCity))
                            {
                                strValue += objContact.HomeAddressCity.ToString().TrimEnd(null).Replace(";", @"\;") + ";";
                            }
                            else
                            {
                                strValue += ";";
                            }
                            if (!string.IsNullOrEmpty(objContact.HomeAddressState))
                            {
                                strValue += objContact.HomeAddressState.ToString().TrimEnd(null).Replace(";", @"\;") + ";";
                            }
                            else
                            {
                                strValue += ";";
                            }
                            if (!string.IsNullOrEmpty(objContact.HomeAddressPostalCode))
                            {
                                strValue += objContact.HomeAddressPostalCode.ToString().TrimEnd(null).Replace(";", @"\;") + ";";
                            }
                            else
                            {
                                strValue += ";";
                            }
                            if (!string.IsNullOrEmpty(objContact.HomeAddressCountry))
                            {
                                strValue += objContact.HomeAddressCountry.ToString().TrimEnd(null).Replace(";", @"\;");
                            }
                            else
                            {
                                // Unlike the business address, a missing home country still
                                // appends a semicolon, so the value then ends in an extra
                                // separator.
                                strValue += ";";
                            }

                            // The home address is written when a PO box, street, city, country
                            // code or postal code is present.
                            if (!(string.IsNullOrEmpty(objContact.HomeAddressPostOfficeBox) && string.IsNullOrEmpty(objContact.HomeAddressStreet) && string.IsNullOrEmpty(objContact.HomeAddressCity) && string.IsNullOrEmpty(objContact.HomeAddressCountryCode)) || !string.IsNullOrEmpty(objContact.HomeAddressPostalCode))
                            {
                                if (strValue.Contains(MyLineSeparator[0]))
                                {
                                    strValue = strValue.Replace(MyLineSeparator[0], ";");
                                }
                                strVCardData += Environment.NewLine + "item2.ADR;TYPE=HOME:" + strValue;
                                strVCardData += Environment.NewLine + "item2.X-ABADR:" + objContact.HomeAddressCountry;

                                if (!String.IsNullOrEmpty(objContact.HomeAddress))
                                {
                                    strValue = objContact.HomeAddress;
                                    AddVCardSymbolsForAddress(ref strValue);
                                }
                            }

                            //Other
                            strValue = "";
                            if (!string.IsNullOrEmpty(objContact.OtherAddressPostOfficeBox))
                            {
                                strValue = objContact.OtherAddressPostOfficeBox.ToString().TrimEnd(null).Replace(";", @"\;") + ";";
                            }
                            else
                            {
                                strValue += ";";
                            }
                            if (!string.IsNullOrEmpty(objContact.OtherAddressStreet))
                            {
                                strValue += objContact.OtherAddressStreet.ToString().TrimEnd(null).Replace(";", @"\;") + ";";
                            }
                            else
                            {
                                strValue += ";";
                            }
                            if (!string.IsNullOrEmpty(objContact.OtherAddressCity))
                            {
                                strValue += objContact.OtherAddressCity.ToString().TrimEnd(null).Replace(";", @"\;") + ";";
                            }
                            else
                            {
                                strValue += ";";
                            }
                            if (!string.IsNullOrEmpty(objContact.OtherAddressState))
                            {
                                strValue += objContact.OtherAddressState.ToString().TrimEnd(null).Replace(";", @"\;") + ";";
                            }
                            else
                            {
                                strValue += ";";
                            }
                            if (!string.IsNullOrEmpty(objContact.OtherAddressPostalCode))
                            {
                                strValue += objContact.OtherAddressPostalCode.ToString().TrimEnd(null).Replace(";", @"\;") + ";";
                            }
                            else
                            {
                                strValue += ";";
                            }
                            if (!string.IsNullOrEmpty(objContact.OtherAddressCountry))
                            {
                                strValue += objContact.OtherAddressCountry.ToString().TrimEnd(null).Replace(";", @"\;");
                            }
                            // For the other address the test checks OtherAddress, street, city,
                            // country code and postal code; a PO box alone does not cause output.
                            if (!(string.IsNullOrEmpty(objContact.OtherAddress) && string.IsNullOrEmpty(objContact.OtherAddressStreet) && string.IsNullOrEmpty(objContact.OtherAddressCity) && string.IsNullOrEmpty(objContact.OtherAddressCountryCode)) || !string.IsNullOrEmpty(objContact.OtherAddressPostalCode))
                            {
                                if (strValue.Contains(MyLineSeparator[0]))
                                {
                                    strValue = strValue.Replace(MyLineSeparator[0], ";");
                                }

                                strVCardData += Environment.NewLine + "item3.ADR;TYPE=OTHER:" + strValue;
                                strVCardData += Environment.NewLine + "item3.X-ABADR:" + objContact.OtherAddressCountry;
                            }

                            if (!string.IsNullOrEmpty(objContact.XMS_OL_DEFAULT_POSTAL_ADDRESS))
                            {
                                strValue = objContact.XMS_OL_DEFAULT_POSTAL_ADDRESS.ToString().TrimEnd(null).Replace(";", @"\;");
                            }

                            //Mobile
                            if (!string.IsNullOrEmpty(objContact.MobileTelephoneNumber))
                            {
                                // Each telephone number below becomes its own TEL or X-MS-TEL line
                                // whose type parameters are fixed per field; only non-empty
                                // numbers are written, always in this order.
                                strValue = objContact.MobileTelephoneNumber.ToString().TrimEnd(null).Replace(";", @"\;");
                                strVCardData += Environment.NewLine + "TEL;TYPE=CELL:" + strValue;
                            }

                            // Iphone Number
                            if (!string.IsNullOrEmpty(objContact.XIPhone))
                            {
                                strValue = objContact.XIPhone.ToString().TrimEnd(null).Replace(";", @"\;");
                                strVCardData += Environment.NewLine + "TEL;TYPE=IPHONE:" + strValue;
                            }

                            //Home
                            if (!string.IsNullOrEmpty(objContact.HomeTelephoneNumber))
                            {
                                strValue = objContact.HomeTelephoneNumber.ToString().TrimEnd(null).Replace(";", @"\;");
                                strVCardData += Environment.NewLine + "TEL;TYPE=HOME:" + strValue;
                            }
                            //Work
                            if (!string.IsNullOrEmpty(objContact.BusinessTelephoneNumber))
                            {
                                strValue = objContact.BusinessTelephoneNumber.ToString().TrimEnd(null).Replace(";", @"\;");
                                strVCardData += Environment.NewLine + "TEL;TYPE=WORK:" + strValue;
                            }
                            //Work 2
                            if (!string.IsNullOrEmpty(objContact.Business2TelephoneNumber))
                            {
                                strValue = objContact.Business2TelephoneNumber.ToString().TrimEnd(null).Replace(";", @"\;");
                                strVCardData += Environment.NewLine + "TEL;WORK;VOICE:" + strValue;
                            }
                            //Main Phone
                            if (!string.IsNullOrEmpty(objContact.XMainPhone))
                            {
                                strValue = objContact.XMainPhone.ToString().TrimEnd(null).Replace(";", @"\;");
                                strVCardData += Environment.NewLine + "TEL;TYPE=MAIN:" + strValue;
                            }
                            //Home Fax
                            if (!string.IsNullOrEmpty(objContact.HomeFaxNumber))
                            {
                                strValue = objContact.HomeFaxNumber.ToString().TrimEnd(null).Replace(";", @"\;");
                                strVCardData += Environment.NewLine + "TEL;TYPE=HOME;TYPE=FAX:" + strValue;
                            }
                            //Work Fax
                            if (!string.IsNullOrEmpty(objContact.BusinessFaxNumber))
                            {
                                strValue = objContact.BusinessFaxNumber.ToString().TrimEnd(null).Replace(";", @"\;");
                                strVCardData += Environment.NewLine + "TEL;TYPE=WORK;TYPE=FAX:" + strValue;
                            }
                            //Pager
                            if (!string.IsNullOrEmpty(objContact.PagerNumber))
                            {
                                strValue = objContact.PagerNumber.ToString().TrimEnd(null).Replace(";", @"\;");
                                strVCardData += Environment.NewLine + "TEL;TYPE=PAGER:" + strValue;
                            }
                            //Car
                            if (!string.IsNullOrEmpty(objContact.CarTelephoneNumber))
                            {
                                strValue = objContact.CarTelephoneNumber.ToString().TrimEnd(null).Replace(";", @"\;");
                                strVCardData += Environment.NewLine + "TEL;CAR:" + strValue;
                            }
                            //Other
                            if (!string.IsNullOrEmpty(objContact.OtherTelephoneNumber))
                            {
                                strValue = objContact.OtherTelephoneNumber.ToString().TrimEnd(null).Replace(";", @"\;");
                                strVCardData += Environment.NewLine + "TEL;VOICE:" + strValue;
                            }
                            //Other Fax
                            if (!string.IsNullOrEmpty(objContact.OtherFaxNumber))
                            {
                                strValue = objContact.OtherFaxNumber.ToString().TrimEnd(null).Replace(";", @"\;");
                                strVCardData += Environment.NewLine + "TEL;FAX:" + strValue;
                            }
                            //Home 2 
                            if (!string.IsNullOrEmpty(objContact.Home2TelephoneNumber))
                            {
                                strValue = objContact.Home2TelephoneNumber.ToString().TrimEnd(null).Replace(";", @"\;");
                                strVCardData += Environment.NewLine + "TEL;HOME:" + strValue;
                            }
                            //Isdn
                            if (!string.IsNullOrEmpty(objContact.ISDNNumber))
                            {
                                strValue = objContact.ISDNNumber.ToString().TrimEnd(null).Replace(";", @"\;");
                                strVCardData += Environment.NewLine + "TEL;ISDN:" + strValue;
                            }
                            //PrimaryTelephoneNumber
                            if (!string.IsNullOrEmpty(objContact.PrimaryTelephoneNumber))
                            {
                                strValue = objContact.PrimaryTelephoneNumber.ToString().TrimEnd(null).Replace(";", @"\;");
                                strVCardData += Environment.NewLine + "TEL;PREF:" + strValue;
                            }
                            //ContactList
                            try
                            {
                                // Every ContactList entry becomes an extra OTHER VOICE number. An
                                // exception in this loop ends the list but keeps the lines already
                                // added and the rest of the card.
                                if (objContact.ContactList != null && objContact.ContactList.Count != 0)
                                {
                                    for (int i = 0; i < objContact.ContactList.Count; i++)
                                    {
                                        strValue = objContact.ContactList[i].ToString().TrimEnd(null).Replace(";", @"\;");
                                        strVCardData += Environment.NewLine + "TEL;TYPE=OTHER;TYPE=VOICE:" + strValue;
                                    }
                                }
                            }
                            catch { }

                            //AssistantTelephoneNumber
                            if (!string.IsNullOrEmpty(objContact.AssistantTelephoneNumber))
                            {
                                strValue = objContact.AssistantTelephoneNumber.ToString().TrimEnd(null).Replace(";", @"\;");
                                strVCardData += Environment.NewLine + "X-MS-TEL;VOICE;ASSISTANT:" + strValue;
                            }
                            //CompanyMainTelephoneNumber
                            if (!string.IsNullOrEmpty(objContact.CompanyMainTelephoneNumber))
                            {
                                strValue = objContact.CompanyMainTelephoneNumber.ToString().TrimEnd(null).Replace(";", @"\;");
                                strVCardData += Environment.NewLine + "X-MS-TEL;VOICE;COMPANY:" + strValue;
                            }

                            //callback
                            if (!string.IsNullOrEmpty(objContact.CallbackTelephoneNumber))
                            {
                                strValue = objContact.CallbackTelephoneNumber.ToString().TrimEnd(null).Replace(";", @"\;");
                                strVCardData += Environment.NewLine + "X-MS-TEL;VOICE;CALLBACK:" + strValue;
                            }
                            //radio
                            if (!string.IsNullOrEmpty(objContact.RadioTelephoneNumber))
                            {
                                strValue = objContact.RadioTelephoneNumber.ToString().TrimEnd(null).Replace(";", @"\;");
                                strVCardData += Environment.NewLine + "X-MS-TEL;VOICE;RADIO:" + strValue;
                            }
                            //ttytdd
                            if (!string.IsNullOrEmpty(objContact.TTYTDDTelephoneNumber))
                            {
                                strValue = objContact.TTYTDDTelephoneNumber.ToString().TrimEnd(null).Replace(";", @"\;");
                                strVCardData += Environment.NewLine + "X-MS-TEL;TTYTDD:" + strValue;
                            }

                            // URL
                            if (!String.IsNullOrEmpty(objContact.PersonalHomePage))
                            {
                                strValue = objContact.PersonalHomePage.ToString().TrimEnd(null).Replace(";", @"\;");
                                strVCardData += Environment.NewLine + "URL;HOME:" + strValue;
                            }

                            if (!String.IsNullOrEmpty(objContact.BusinessHomePage))
                            {
                                strValue = objContact.BusinessHomePage.ToString().TrimEnd(null).Replace(";", @"\;");
                                strVCardData += Environment.NewLine + "URL;WORK:" + strValue;
                            }
                            //Role
                            if (!string.IsNullOrEmpty(objContact.Profession))
                            {
                                strValue = objContact.Profession.ToString().TrimEnd(null).Replace(";", @"\;");
                                strVCardData += Environment.NewLine + "URL;ROLE:" + strValue;
                            }

                            // Each extra URL is written as a plain URL line. This loop has no
                            // catch of its own, so an exception here ends conversion of the whole
                            // contact.
                            if (objContact.URLList != null && objContact.URLList.Count != 0)
                            {
                                for (int i = 0; i < objContact.URLList.Count; i++)
                                {
                                    strValue = objContact.URLList[i].ToString().TrimEnd(null).Replace(";", @"\;");
                                    strVCardData += Environment.NewLine + "URL:" + strValue;
                                }
                            }
                            //Anniversary
                            if (objContact.Anniversary != null && !Object.Equals(objContact.Anniversary, DateTime.MinValue))
                            {
                                // Uses the same padded year-month-day format as the birthday and
                                // writes the date under both X-MS-ANNIVERSARY and X-ABDATE.
                                strValue = objContact.Anniversary.Year.ToString() + "-";
                                strValue += objContact.Anniversary.Month < 10 ? "0" + objContact.Anniversary.Month.ToString() + "-" : objContact.Anniversary.Month.ToString() + "-";
                                strValue += objContact.Anniversary.Day < 10 ? "0" + objContact.Anniversary.Day.ToString() : objContact.Anniversary.Day.ToString();
                                strVCardData += Environment.NewLine + "X-MS-ANNIVERSARY:" + strValue;
                                strVCardData += Environment.NewLine + "X-ABDATE:" + strValue;
                            }

                            //Email
                            string strToSendMailID = "";
                            // The three numbered addresses are written in reverse order, Email3
                            // first, and every one is marked PREF.
                            if (!String.IsNullOrEmpty(objContact.Email3Address))
                            {
                                strValue = objContact.Email3Address.ToString().TrimEnd(null).Replace(";", @"\;");
                                strToSendMailID = objContact.Email3Address.ToString();
                                strVCardData += Environment.NewLine + "EMAIL;PREF;INTERNET:" + strValue;
                            }

                            if (!String.IsNullOrEmpty(objContact.Email2Address))
                            {
                                strValue = objContact.Email2Address.ToString().TrimEnd(null).Replace(";", @"\;");
                                strToSendMailID = objContact.Email2Address.ToString();
                                strVCardData += Environment.NewLine + "EMAIL;PREF;INTERNET:" + strValue;
                            }

                            if (!String.IsNullOrEmpty(objContact.Email1Address))
                            {
                                strValue = objContact.Email1Address.ToString().TrimEnd(null).Replace(";", @"\;");
                                strToSendMailID = objContact.Email1Address.ToString();
                                strVCardData += Environment.NewLine + "EMAIL;PREF;INTERNET:" + strValue;
                            }

                            //EmailList
                            try
                            {
                                // Every EmailList entry adds one more EMAIL line; as with
                                // ContactList, an exception stops only this list.
                                if (objContact.EmailList != null && objContact.EmailList.Count != 0)
                                {
                                    for (int i = 0; i < objContact.EmailList.Count; i++)
                                    {
                                        strValue = objContact.EmailList[i].ToString().TrimEnd(null).Replace(";", @"\;");
                                        strVCardData += Environment.NewLine + "EMAIL;PREF;INTERNET:" + strValue;
                                    }
                                }
                            }
                            catch { }
                            //TelexNumber
                            if (!string.IsNullOrEmpty(objContact.TelexNumber))
                            {
                                // The telex number is written as an EMAIL line with a TLX
                                // parameter.
                                strValue = objContact.TelexNumber.ToString().TrimEnd(null).Replace(";", @"\;");
                                strVCardData += Environment.NewLine + "EMAIL;TLX:" + strValue;
                            }
                            //imaddress
                            if (!string.IsNullOrEmpty(objContact.IMAddress))
                            {
                                strValue = objContact.IMAddress.ToString().TrimEnd(null).Replace(";", @"\;");
                                // The IM address and the four user fields carry CHARSET=utf-8,
                                // matching the UTF-8 text that SavevCard writes.
                                strVCardData += Environment.NewLine + "X-MS-IMADDRESS;CHARSET=utf-8:" + strValue;
                            }
                            //USER1
                            if (!string.IsNullOrEmpty(objContact.User1))
                            {
                                strValue = objContact.User1.ToString().TrimEnd(null).Replace(";", @"\;");
                                strVCardData += Environment.NewLine + "X-MS-TEXT;CUSTOM1;CHARSET=utf-8:" + strValue;
                            }
                            //USER2
                            if (!string.IsNullOrEmpty(objContact.User2))
                            {
                                strValue = objContact.User2.ToString().TrimEnd(null).Replace(";", @"\;");
                                strVCardData += Environment.NewLine + "X-MS-TEXT;CUSTOM2;CHARSET=utf-8:" + strValue;
                            }
                            //USER3
                            if (!string.IsNullOrEmpty(objContact.User3))
                            {
                                strValue = objContact.User3.ToString().TrimEnd(null).Replace(";", @"\;");
                                strVCardData += Environment.NewLine + "X-MS-TEXT;CUSTOM3;CHARSET=utf-8:" + strValue;
                            }
                            //USER4
                            if (!string.IsNullOrEmpty(objContact.User4))
                            {
                                strValue = objContact.User4.ToString().TrimEnd(null).Replace(";", @"\;");
                                strVCardData += Environment.NewLine + "X-MS-TEXT;CUSTOM4;CHARSET=utf-8:" + strValue;
                            }

                            //Contact Photo
                            if (objContact.Attachments != null && objContact.Attachments.Count > 0)
                            {
                                // Only attachments flagged as contact photos are encoded. A
                                // failing cast or read is swallowed for that attachment alone, so
                                // the loop continues with the next one.
                                for (int intAttchCount = 0; intAttchCount < objContact.Attachments.Count; intAttchCount++)
                                {
                                    try
                                    {
                                        Attachment objAttch = (Attachment)objContact.Attachments[intAttchCount];
                                        if (objAttch.AttachmentContactPhoto)
                                        {
                                            strValue = "";
                                            strValue = Convert.ToBase64String(objAttch.AsArray);

                                            // The Base64 text is one unbroken line after the
                                            // property name, however large the image, and a blank
                                            // line follows it.
                                            strVCardData += Environment.NewLine + "PHOTO;TYPE=JPEG;ENCODING=BASE64:" + Environment.NewLine + strValue + Environment.NewLine;
                                            strVCardData += Environment.NewLine + "PHOTO;ENCODING=BASE64;TYPE=JPEG:" + Environment.NewLine + strValue + Environment.NewLine;
                                        }
                                    }
                                    catch (Exception) { }
                                }
                            }

                            //Contact Manager
                            if (!String.IsNullOrEmpty(objContact.ManagerName))
                            {
                                strValue = objContact.ManagerName.ToString().TrimEnd(null).Replace(";", @"\;")
                                    ;
                                strVCardData += Environment.NewLine + "X-MS-MANAGER:" + strValue;
                            }
                            //Assistant Name
                            if (!String.IsNullOrEmpty(objContact.AssistantName))
                            {
                                strValue = objContact.AssistantName.ToString().TrimEnd(null).Replace(";", @"\;")
                                    ;
                                strVCardData += Environment.NewLine + "X-MS-ASSISTANT:" + strValue;
                            }
                            //Spouse
                            if (!String.IsNullOrEmpty(objContact.Spouse))
                            {
                                strValue = objContact.Spouse.ToString().TrimEnd(null).Replace(";", @"\;")
                                    ;
                                strVCardData += Environment.NewLine + "X-MS-SPOUSE:" + strValue;
                            }
                            //InternetFreeBusyAddress
                            if (!String.IsNullOrEmpty(objContact.InternetFreeBusyAddress))
                            {
                                // FBURL carries the free/busy address, escaped like the other
                                // single values.
                                strValue = objContact.InternetFreeBusyAddress.ToString().TrimEnd(null).Replace(";", @"\;");
                                strVCardData += Environment.NewLine + "FBURL:" + strValue;
                            }

                            //m_strProfile
                            if (!String.IsNullOrEmpty(objContact.XSKYPE_PROFILE))
                            {
                                strValue = objContact.XSKYPE_PROFILE.ToString().TrimEnd(null).Replace(";", @"\;");
                                strVCardData += Environment.NewLine + "X-SKYPE-PROFILE:" + strValue;
                            }

                            //m_strProfile
                            if (!String.IsNullOrEmpty(objContact.AIM) && !String.IsNullOrEmpty(objContact.XSKYPE_PROFILE))
                            {
                                strValue = objContact.XSKYPE_PROFILE.ToString().TrimEnd(null).Replace(";", @"\;");
                                strVCardData += Environment.NewLine + "X-SKYPE-PROFILE:" + strValue;
                            }

                            //SocialProfile
                            if (objContact.XSOCIALPROFILE != null && objContact.XSOCIALPROFILE.Count != 0)
                            {
                                // Each social profile entry becomes its own X-SOCIALPROFILE line,
                                // in list order.
                                for (int i = 0; i < objContact.XSOCIALPROFILE.Count; i++)
                                {
                                    strValue = objContact.XSOCIALPROFILE[i].ToString().TrimEnd(null).Replace(";", @"\;");
                                    strVCardData += Environment.NewLine + "X-SOCIALPROFILE:" + strValue;
                                }
                            }

                            //PRODID
                            if (!String.IsNullOrEmpty(objContact.XPRODID))
                            {
                                // PRODID is copied from the contact when it has one.
                                strValue = objContact.XPRODID.ToString().TrimEnd(null).Replace(";", @"\;");
                                strVCardData += Environment.NewLine + "PRODID:" + strValue;
                            }

                            //Revision (REV)
                            if (!Object.Equals(objContact.XREV, DateTime.MinValue))
                            {
                                // DateTime.MinValue means no revision. The date is printed with
                                // ToString, so its text follows the current culture's format
                                // instead of a fixed timestamp layout.
                                strValue = objContact.XREV.ToString().TrimEnd(null).Replace(";", @"\;");
                                strVCardData += Environment.NewLine + "REV:" + strValue;
                            }

                            // END closes the card, and a final line break follows. The append
                            // paths in SavevCard use WriteLine, which adds another, so appended
                            // cards in a shared file are separated by a blank line.
                            strVCardData += Environment.NewLine + "END:VCARD";
                            strVCardData += Environment.NewLine;

                            // The first card after a mailbox change sets the destination to the
                            // CreateParamsEx path and the name to Contact. Later cards pass their
                            // own names, but SavevCard appends to the first .vcf already in that
                            // folder, so cards for Ann and Bob both end up in Contact.vcf.
                            if (p_objParams is CreateParamsEx)
                            {
                                CreateParamsEx vCreateParamEx = p_objParams as CreateParamsEx;
                                if (!m_FlagToSameFile)
                                {
                                    m_FlagToSameFile = true;
                                    m_DestinationFolderPath = vCreateParamEx.m_DestinationPath;
                                    p_objParams.DestinationFileNameWithoutExtension = "Contact";
                                }

                                p_objParams.DestinationFileNameWithoutExtension =
                                RemoveInvalidCharsFromFileName(p_objParams.DestinationFileNameWithoutExtension);
                                SavevCard(((string)(m_DestinationFolderPath + "\\" + p_objParams.DestinationFileNameWithoutExtension + ".vcf")), strVCardData, true);
                            }
                            else
                            {
                                // Per-folder mode: each contact goes to its own file named after
                                // its sanitized full name, and SavevCard numbers the name when a
                                // file already uses it.
                                p_objParams.DestinationFileNameWithoutExtension =
                                RemoveInvalidCharsFromFileName(p_objParams.DestinationFileNameWithoutExtension);
                                SavevCard(((string)(m_DestinationFolderPath + "\\" + p_objParams.DestinationFileNameWithoutExtension + ".vcf")), strVCardData, false);
                            }

                            blResult = true;
                            strVCardData = "";
                            strValue = "";

                            blResult = true;
                        }
                    }
                    catch (Exception exAddItems)
                    {
                        MessageClass.m_ObjLogger.Error("Error while converting contact.");
                        MessageClass.m_ObjLogger.Error("vCardWriter=>AddItem=>" + exAddItems.Message);
                    }
                }
                else if (p_objParams.objGenericMsgItem is DistListItem)
                {
                    //Group
                    try
                    {
                        // A group is written only when it has members; each member becomes its own
                        // minimal card, and all of them go into one file named after the group's
                        // FileAs.
                        DistListItem objDist = p_objParams.objGenericMsgItem as DistListItem;

                        if (objDist.Members != null && objDist.Members.Count > 0)
                        {
                            //Save as vCard
                            string strMainFolder = m_DestinationFolderPath + p_objFolder.m_folderPath;

                            string strVCardData = "";
                            string strValue = "";
                            // Same folder-switch rule as in the contact branch, sharing the same
                            // fields, so contacts and groups of one folder share one setup.
                            if (m_Folder == null || !p_objFolder.m_objFolderID.m_strFolderID.Equals(m_Folder.m_objFolderID.m_strFolderID))
                            {
                                m_FlagFolderCreated = false;
                                m_Folder = p_objFolder;
                            }

                            if (p_objParams is CreateParamsEx)
                            {

                            }
                            else
                            {
                                if (!m_FlagFolderCreated)
                                {
                                    m_FlagFolderCreated = true;
                                    m_Folder = p_objFolder;
                                    // Unlike the contact branch, the destination is the
                                    // ShortFolderPath from the parameters and no directory is
                                    // built here. The folder ID is still registered, so
                                    // Dictionary.Add throws if that ID is already present.
                                    m_DestinationFolderPath = p_objParams.ShortFolderPath;
                                    m_ExportFilePath.Add(p_objFolder.m_objFolderID.m_strFolderID, m_DestinationFolderPath);
                                    
                                }
                            }

                            // Member cards are concatenated into one string, each with VERSION:2.1
                            // and only the fields that are present.
                            foreach (DistListEntry objEntry in objDist.Members)
                            {
                                strVCardData += "BEGIN:VCARD";
                                strVCardData += Environment.NewLine + "VERSION:2.1";
                                //Name
                                if (!string.IsNullOrEmpty(objEntry.Name))
                                {
                                    // The member name goes into the given-name slot: the leading
                                    // semicolon leaves the family name empty. Example: Ann Lee
                                    // gives a value of ;Ann Lee; after the colon.
                                    strVCardData += Environment.NewLine + "N;ENCODING=QUOTED-PRINTABLE;CHARSET=utf-8:;" + objEntry.Name.TrimEnd(null).Replace(";", @"\;") + ";";
                                }

                                //mail
                                if (!string.IsNullOrEmpty(objEntry.EmailID))
                                {
                                    strVCardData += Environment.NewLine + "EMAIL;PREF;INTERNET;CHARSET=utf-8:" + objEntry.EmailID.TrimEnd(null).Replace(";", @"\;");
                                }

                                //eid
                                if (!string.IsNullOrEmpty(objEntry.EntryID))
                                {
                                    // The entry ID and the type below are written with a trailing
                                    // semicolon after the escaped value.
                                    strVCardData += Environment.NewLine + "X-ENTRYID:" + objEntry.EntryID.TrimEnd(null).Replace(";", @"\;") + ";";
                                }

                                //type
                                if (!string.IsNullOrEmpty(objEntry.Type))
                                {
                                    strVCardData += Environment.NewLine + "X-TYPE:" + objEntry.Type.TrimEnd(null).Replace(";", @"\;") + ";";
                                }

                                strVCardData += Environment.NewLine + "END:VCARD";
                                strVCardData += Environment.NewLine;
                            }

                            // Groups are saved in a GroupConact subfolder, created on demand. In
                            // shared-file mode, the first group after a mailbox change resets the
                            // destination as the contact branch does, and later groups are
                            // appended to the first .vcf in that subfolder.
                            if (p_objParams is CreateParamsEx)
                            {
                                CreateParamsEx vCreateParamEx = p_objParams as CreateParamsEx;
                                if (!m_FlagToSameFile)
                                {
                                    m_FlagToSameFile = true;
                                    m_DestinationFolderPath = vCreateParamEx.m_DestinationPath;
                                    if (!Directory.Exists(m_DestinationFolderPath + "\\" + "GroupConact"))
                                        Directory.CreateDirectory(m_DestinationFolderPath + "\\" + "GroupConact");
                                }

                                SavevCard(((string)(m_DestinationFolderPath + "\\" + "GroupConact" + "\\" + RemoveInvalidCharsFromFileName(objDist.FileAs) + ".vcf")), strVCardData, true);
                            }
                            else
                            {

                                // Per-folder mode: each group gets its own file in the subfolder,
                                // numbered when the name is already taken.
                                if (!Directory.Exists(m_DestinationFolderPath + "\\" + "GroupConact"))
                                    Directory.CreateDirectory(m_DestinationFolderPath + "\\" + "GroupConact");
                                SavevCard(((string)(m_DestinationFolderPath + "\\" + "GroupConact" + "\\" + RemoveInvalidCharsFromFileName(objDist.FileAs) + ".vcf")), strVCardData, false);
                            }

                            blResult = true;
                        }
                        else
                        {
                            // A group without members writes nothing and reports false.
                            blResult = false;
                            MessageClass.m_ObjLogger.Error("No members in the group contact.");
                        }
                    }
                    catch (Exception exAddItems)
                    {
                        MessageClass.m_ObjLogger.Error("Error while converting contact.");
                        MessageClass.m_ObjLogger.Error("vCardWriter=>AddItem=>" + exAddItems.Message);
                    }

                }
                else
                {
                    blResult = false;
                }
            }
            catch (Exception ex)
            {
                // Each branch catches its own errors, so this handler receives errors from the
                // type checks themselves, such as a null p_objParams.
                blResult = false;
                MessageClass.m_ObjLogger.Error("vCardWriter=>AddItem=>"+ex.Message);
                MessageClass.m_ObjLogger.Error("vCardWriter=>AddItem=>"+ex.StackTrace);
            }

            return blResult;
        }

        /// <summary>
        /// Encodes each line feed as =0A and follows it with a soft line break, an equals sign
        /// before the real newline, as in quoted-printable text; the result goes back through the
        /// ref parameter.
        /// </summary>
        private void AddVCardSymbolsForAddress(ref string address)
        {
            address = address.Replace("\n", @"=0A=" + "\n");
        }

        #endregion

        #region SavevCard

        /// <summary>
		/// To Save Single Contact as vCard file
		/// </summary>
		/// <param name="p_DestinationbPath">saving Path</param>
		/// <param name="f_strVCardData">VCard data string</param>
		/// <param name="p_AllContactInSingleVcf">all contact save in single vcf or not</param>
        private void SavevCard(string p_DestinationbPath, string f_strVCardData, bool p_AllContactInSingleVcf)
        {
            // Only the create branches open these two objects; the append branches use their own
            // using blocks. Whichever branch runs, the finally block closes them.
            FileStream ContactFile = null;
            System.IO.BinaryWriter w = null;
            try
            {
                // Paths longer than 254 characters are shortened by cutting the excess from the
                // end of the file name. Example: a 270-character path has an excess of 16, so a
                // 30-character name keeps its first 14 characters. When the name is too short to
                // absorb the excess, the file goes straight into m_ShortFilePath. Any error here
                // keeps the original path.
                if (p_DestinationbPath.Length > 254)
                {
                    int fullPath = p_DestinationbPath.Length - 254;
                    try
                    {
                        string fileExtension = Path.GetExtension(p_DestinationbPath);
                        string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(p_DestinationbPath);
                        string folderPath = p_DestinationbPath.Replace(p_DestinationbPath.Substring(p_DestinationbPath.LastIndexOf(@"\")), "");
                        if (fileNameWithoutExtension.Length > fullPath)
                        {
                            fileNameWithoutExtension = fileNameWithoutExtension.Substring(0, (fileNameWithoutExtension.Length - (fullPath)));
                            p_DestinationbPath = folderPath + "\\" + fileNameWithoutExtension + fileExtension;
                        }
                        else
                        {
                            p_DestinationbPath = m_ShortFilePath + @"\" + fileNameWithoutExtension + fileExtension;
                        }
                    }
                    catch { }
                }

                // Shared-file mode ignores the file name once the target folder holds any .vcf
                // file: the card is appended to the first file Directory.GetFiles returns, and
                // that method does not specify an order.
                if (p_AllContactInSingleVcf)
                {
                    string strFolderPath = Path.GetDirectoryName(p_DestinationbPath);

                    // Directory.GetFiles throws for a missing directory, so the folder is created
                    // first.
                    if (!Directory.Exists(strFolderPath))
                    {
                        Directory.CreateDirectory(strFolderPath);
                    }
                    string[] strPath = Directory.GetFiles(strFolderPath, "*.vcf");

                    if (strPath.Length != 0)
                    {
                        string strFilePath = strPath[0];
                        using (StreamWriter sw = File.AppendText(strFilePath))
                        {
                            sw.WriteLine(f_strVCardData);
                        }
                    }
                    else
                    {
                        // The first card in an empty folder creates the file and writes the raw
                        // UTF-8 bytes; BinaryWriter.Write of a byte array adds no length prefix
                        // and no byte order mark.
                        if (!File.Exists(p_DestinationbPath))
                        {
                            ContactFile = File.Create(p_DestinationbPath);
                            w = new System.IO.BinaryWriter(ContactFile, Encoding.UTF8);
                            w.Write(System.Text.Encoding.UTF8.GetBytes(f_strVCardData));

                        }
                        else
                        {
                            using (StreamWriter sw = File.AppendText(p_DestinationbPath))
                            {
                                sw.WriteLine(f_strVCardData);
                            }
                        }
                    }
                }
                else
                {
                    // Per-contact mode does not overwrite an existing file: the name gets the
                    // first free (n) suffix. Example: with Ann.vcf and Ann(1).vcf present, the
                    // card goes to Ann(2).vcf.
                    if (File.Exists(p_DestinationbPath))
                    {
                        int retryc = 0;
                        string strorgFile = p_DestinationbPath;
                        string strextn = Path.GetExtension(p_DestinationbPath);
                        p_DestinationbPath = Path.GetFileNameWithoutExtension(strorgFile);
                        string strdirectpath = Path.GetDirectoryName(strorgFile);
                        while (System.IO.File.Exists(strorgFile))
                        {
                            strorgFile = strdirectpath + "\\" + p_DestinationbPath + "(" + ++retryc + ")" + strextn;
                        }
                        ContactFile = File.Create(strorgFile);
                        w = new System.IO.BinaryWriter(ContactFile, Encoding.UTF8);
                        w.Write(System.Text.Encoding.UTF8.GetBytes(f_strVCardData));
                    }
                    else
                    {
                        ContactFile = File.Create(p_DestinationbPath);
                        w = new System.IO.BinaryWriter(ContactFile, Encoding.UTF8);
                        w.Write(System.Text.Encoding.UTF8.GetBytes(f_strVCardData));
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and rethrown, so the catch in AddItem sees them and the item
                // is reported as not written.
                MessageClass.m_ObjLogger.Error("vCardWriter=>SavevCard=>" + ex.Message);
                MessageClass.m_ObjLogger.Error("vCardWriter=>SavevCard=>" + ex.StackTrace);
                throw;
            }
            finally
            {
                // Closing the writer also closes the file stream it wraps; closing the stream
                // again afterwards has no further effect.
                if (w != null)
                {
                    w.Close();
                    w = null;
                }

                if (ContactFile != null)
                {
                    ContactFile.Close();
                    ContactFile = null;
                }
            }
        }

        #endregion

        #region CheckFreeSpaceIfFull

        /// <summary>
		/// Check Free Space and raise the drive full event if hard disk is full
		/// </summary>
        private void CheckFreeSpaceIfFull(string p_path)
        {
            // The path is treated as a file, and the root of its directory names the drive. Free
            // space at or under 10000 bytes raises OnExportDriveFull, but nothing is stopped here.
            // A null or unusable path ends in the catch and is only logged, with no event.
            try
            {
                FileInfo f = new FileInfo(p_path);
                DriveInfo drives = new DriveInfo(f.Directory.Root.FullName);
                long availableFreeSpace = drives.AvailableFreeSpace;
                if (availableFreeSpace <= 10000L)
                {
                    RaiseOnExportDriveFull();
                }
            }
            catch (Exception exCheckDrive)
            {
                MessageClass.m_ObjLogger.Error("vCardWriter=>CheckFreeSpaceIfFull=>" + exCheckDrive.Message);
            }
        }

        #endregion

        #region GetWriterID

        /// <summary>
        /// Gets the writer id.
        /// </summary>
        /// <returns>unique identifier</returns>
        public Guid GetWriterID()
        {
            // Returns the Guid made in the constructor, the same value for every call on this
            // instance.
            return m_guid;
        }

        #endregion

        #region Events

        /// <summary>
        /// Raises the on export drive full.
        /// </summary>
        public void RaiseOnExportDriveFull()
        {
            // The drive-full event carries no arguments; with no subscribers nothing happens.
            if (OnExportDriveFull != null)
            {
                OnExportDriveFull();
            }
        }

        /// <summary>
        /// Raises the on export failure.
        /// </summary>
        /// <param name="p_Info">The item info.</param>
        public void RaiseOnExportFailure(ItemInfo p_Info)
        {
            // Passes the item information through unchanged; with no subscribers nothing happens.
            if (OnExportFailure != null)
            {
                OnExportFailure(p_Info);
            }
        }

        /// <summary>
        /// Raises the on export success.
        /// </summary>
        /// <param name="p_Info">The item info.</param>
        public void RaiseOnExportSuccess(ItemInfo p_Info)
        {
            // Same pattern as the failure event, for items written successfully.
            if (OnExportSuccess != null)
            {
                OnExportSuccess(p_Info);
            }
        }

        /// <summary>
        /// Releases this instance.
        /// </summary>
        public void Release()
        {
            // Drops only the folder map; every other field keeps its value. After this, the next
            // time a new folder needs setting up, the per-folder branch of AddItem touches the
            // null dictionary and that item fails with false.
            if (m_ExportFilePath != null)
            {
                m_ExportFilePath = null;
            }
        }

        #endregion

        #region DiskFullContinueFlag

        /// <summary>
        /// Backing field for DiskFullContinue; it starts false, and within this class it is read
        /// and written only through the property.
        /// </summary>
        internal bool m_blDiskFullContinue = false;

        /// <summary>
        /// Plain read and write access to m_blDiskFullContinue, with no checks or side effects.
        /// </summary>
        public bool DiskFullContinue
        {
            get
            {
                return m_blDiskFullContinue;
            }
            set
            {
                m_blDiskFullContinue = value;
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Raises the on export file name changed.
        /// </summary>
        /// <param name="p_objEptFileInfo">export file info.</param>
        public void RaiseOnFileNameChanged(ExportFileInfo p_objEptFileInfo)
        {
            // Forwards the export file information to subscribers of onExportFileNameChanged; with
            // none attached nothing happens.
            if (onExportFileNameChanged != null)
            {
                onExportFileNameChanged(p_objEptFileInfo);
            }
        }

        /// <summary>
        /// Declared after the method that raises it, which C# allows because member order within a
        /// class does not matter.
        /// </summary>
        public event ExportFileNameChanged onExportFileNameChanged;

        #endregion
    }
}
