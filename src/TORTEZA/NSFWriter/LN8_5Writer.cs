/*
 * Writes exported message items into Lotus Notes NSF databases, mostly through the Domino COM
 * classes and in one path through native nnotes.dll calls. The items are mail, appointments,
 * tasks, contacts, contact groups and journal entries. A static NotesSession must first be created
 * by loadDominoAssembly; the constructor throws when it is missing, then opens or creates the
 * target database from the mail template. Callers send items through AddFolder, AddItem or the
 * AddFolderItems overloads. These route each item through Add to a write method for its type,
 * which creates a NotesDocument and hands it to an assigningProperties method that fills, saves
 * and files it. When a size limit is set, checkSize is consulted before each write, and a full
 * database is replaced by a new numbered file such as Box(1), Box(2), with m_DestionationPath
 * moved to match.
 */
using System;
using System.IO;
using System.Text;
using System.Diagnostics;
using System.Reflection;
using System.Collections;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;
using System.Globalization;
using TORTEZA.SysMessagingItems;
using Microsoft.Win32;
using TORTEZA.MessagingHelper;
using TORTEZA.Writer;
using Domino;
using TORTEZA.Writer.SysWriterCommon;
using TORTEZA.MailExaminerCommon;
using System.Threading.Tasks;
using Chilkat;

namespace TORTEZA.NSFWriter
{
    /// <summary>
    /// Notes writer built on NSFWriter. It keeps the current mail, names and journal databases in
    /// fields and rebinds them when the size limit forces a new file. Outcomes are reported through
    /// the base class success, failure, drive-full and renamed-folder notifications, and Release
    /// frees the COM objects, including the shared session. Most methods catch and log general
    /// exceptions themselves, so a failed write usually appears as a false result or a failure
    /// event; NSFWriterException is rethrown by several of them.
    /// </summary>
    class LN8_5Writer : NSFWriter
    {


        #region Events
        /// <summary>
        /// The new modifier hides inherited members of the same names. Per-item success and failure
        /// are reported through RaiseOnExportSuccess and RaiseOnExportFailure in the Add methods,
        /// not by invoking these two events.
        /// </summary>
        public new event ExportSuccess OnExportSuccess1;
        public new event ExportFailure OnExportFailure;
        /// <summary>
        /// Raised from Add and both createNSF overloads when an exception message contains
        /// "Insufficient disk space". The constructor subscribes LN8_5Writer_eDriveFullInfo, so
        /// raising it ends in the base class RaiseOnExportDriveFull.
        /// </summary>
        public delegate void ExportDriveFullInfo();
        public event ExportDriveFullInfo eDriveFullInfo;
        /// <summary>
        /// Raised by AddFolder and CreateOverflowNSF when a folder path longer than 130 UTF-8 bytes
        /// is replaced by an UpdatedFolder path. The constructor subscribes a handler that passes
        /// the ExportFileInfo on to RaiseOnLongPathToExport.
        /// </summary>
        public new event ExportFileNameChanged onExportFileNameChanged;
        #endregion

        #region Declaration

        //Maintain Log File
        public static Logger.ExceptionLogger m_objLogFile = new Logger.ExceptionLogger("LN8_5Writer");
        /// <summary>
        /// Write mode taken from the create parameters. For a Domino server an Overwrite request is
        /// changed to Append in the constructor, and createNSF(bool, Mode) uses the mode to choose
        /// between a fresh numbered copy and reuse of the existing database. The field after it,
        /// m_dbHandle1, holds the native database handle that createNSF fills through NSFDbOpen and
        /// that AddToView creates notes in.
        /// </summary>
        Mode m_objMode;
        //Lotus Notes Database Handle
        public UIntPtr m_dbHandle1 = UIntPtr.Zero;

        /// <summary>
        /// Numeric codes for the encryption choices, from NONE (0) to AES_256Bit (4).
        /// </summary>
        enum ENCRYPTION_TYPE
        {
            NONE = 0,
            RC2_40Bit = 1,
            DES3_168Bit = 2,
            AES_168Bit = 3,
            AES_256Bit = 4
        }
        /// <summary>
        /// Static, so one Notes session serves every writer instance in the process.
        /// loadDominoAssembly creates it only while it is null, and Release clears it; after that,
        /// constructing a writer fails with SessionNull until loadDominoAssembly runs again.
        /// </summary>
        static NotesSession m_LotusNotesSession = null;
        //Hold the Instance of Lotus NSF database like Mail/Journal/Names
        public NotesDatabase m_MailNotesDatabase = null;
        /// <summary>
        /// Names and journal databases are opened on first use by writeContactsToNsf and
        /// writeJourToNsf. On a Domino server both are taken from createNSF, which returns the mail
        /// database, instead of their own files.
        /// </summary>
        NotesDatabase m_NamesNotesDatabase = null;
        NotesDatabase m_JornalNotesDatabase = null;

        /// <summary>
        /// Destination path of the current database. Most existence checks append ".nsf" to it, and
        /// every overflow overwrites it with the newly chosen numbered path, so attachment folders
        /// and later size checks follow the latest file.
        /// </summary>
        string m_DestionationPath = null;
        /// <summary>
        /// Base file name used to build numbered file names. The constructor strips the extension
        /// and everything from the last "(", so "Box(2).nsf" gives "Box".
        /// </summary>
        string m_NSFFile = null;
        /// <summary>
        /// When true, writeEMLtoNSF returns false without converting or writing the EML.
        /// </summary>
        bool m_IsHTML = false;
        /// <summary>
        /// Size limit in bytes, compared with the destination file length by checkSize. Zero turns
        /// the size check off everywhere it is consulted, so no overflow file is ever started.
        /// </summary>
        long m_Size = 0;
        int m_Count = 0;
        /// <summary>
        /// Identity returned by GetWriterID, generated once in the constructor and kept for the
        /// life of the instance.
        /// </summary>
        Guid m_guid;

        static Hashtable m_WriterIDTable;

        /// <summary>
        /// Domino connection settings copied from NSFWriterParams. When m_IsDominoServer is true,
        /// the create methods open the database on m_DominoServerName instead of copying the local
        /// mail template.
        /// </summary>
        public string m_DominoServerName = "";
        public string m_DominoClientPassword = "";
        public bool m_IsDominoServer = false;

        /// <summary>
        /// Native handles for a database, an unread list and the note being written. AddToView
        /// stores the note it creates in m_NoteHandle and closes it there.
        /// </summary>
        UIntPtr m_dbHandle;
        UIntPtr m_thUnreadList;
        UIntPtr m_NoteHandle;
        int cnt;

        #endregion

        /// <summary>
        /// Native entry points in nnotes.dll, with strings marshalled as ANSI. The ones that return
        /// ushort give a status code; AddToView treats 0 from MIMEStreamItemize and NSFNoteUpdate
        /// as success.
        /// </summary>
        [DllImport("nnotes.dll", CharSet = CharSet.Ansi)]
        public static extern ushort NSFDbCreate([MarshalAs(UnmanagedType.LPStr)]  string path, UInt32 DbClass, bool ForceCreation);

        [DllImport("nnotes.dll", CharSet = CharSet.Ansi)]
        public static extern ushort NSFDbOpen([MarshalAs(UnmanagedType.LPStr)]  string path, ref UIntPtr phDB);

        [DllImport("nnotes.dll", CharSet = CharSet.Ansi)]
        public static extern ushort NSFNoteOpenExt(UIntPtr hDb, UInt32 NoteID, UInt32 flags, ref UIntPtr rethNote);

        [DllImport("nnotes.dll")]
        public static extern ushort NSFNoteCreate(UIntPtr dbHandle, ref UIntPtr noteHandle);

        [DllImport("nnotes.dll", CharSet = CharSet.Ansi)]
        public static extern ushort NSFItemDelete(UIntPtr note_handle, [MarshalAs(UnmanagedType.LPStr)]  string item_name, ushort name_len);

        [DllImport("nnotes.dll", CharSet = CharSet.Ansi)]
        public static extern bool NSFNoteIsSignedOrSealed(UIntPtr note_handle, ref bool signed_flag_ptr, ref bool sealed_flag_ptr);


        [DllImport("nnotes.dll", CharSet = CharSet.Ansi)]
        public static extern ushort NSFNoteDecrypt(UIntPtr hNote, ushort DecryptFlags, ref UIntPtr retKeyForAttachments);

        [DllImport("nnotes.dll", CharSet = CharSet.Ansi)]
        public static extern bool NSFNoteHasMIMEPart(UIntPtr hNote);

        [DllImport("nnotes.dll", CharSet = CharSet.Ansi)]
        public static extern ushort MMCreateConvControls(ref UIntPtr phCC);

        [DllImport("nnotes.dll", CharSet = CharSet.Ansi)]
        public static extern void MMSetMessageContentEncoding(UIntPtr phCC, ushort wMessageContentEncoding);


        [DllImport("nnotes.dll", CharSet = CharSet.Ansi)]
        public static extern void NSFNoteGetInfo(UIntPtr note_handle, ushort note_member, ref ushort value_ptr);

        [DllImport("nnotes.dll", CharSet = CharSet.Ansi)]
        public static extern ushort MIMEConvertCDParts(UIntPtr note_handle, bool bCanonical, bool bIsMIME, UIntPtr phCC);

        [DllImport("nnotes.dll", CharSet = CharSet.Ansi)]
        public static extern ushort NSFNoteUpdate(UIntPtr hNOte, ushort wMessageContentEncoding);
        [DllImport("nnotes.dll", CharSet = CharSet.Ansi)]
        public static extern ushort MMDestroyConvControls(UIntPtr phCC);


        [DllImport("nnotes.dll", CharSet = CharSet.Ansi)]
        public static extern ushort NSFNoteClose(UIntPtr note_handle);


        [DllImport("nnotes.dll", CharSet = CharSet.Ansi)]
        public static extern ushort OSTranslate(ushort TranslateMode, [MarshalAs(UnmanagedType.LPStr)] string InString, ushort InputLen, [MarshalAs(UnmanagedType.LPStr)]  ref StringBuilder OutString, ushort OutputLen);


        [DllImport("nnotes.dll", CharSet = CharSet.Ansi)]
        public static extern ushort NSFDbClose(UIntPtr hDb);




        /// <summary>
        /// Declared with the Cdecl calling convention, unlike the other imports here, which use the
        /// platform default.
        /// </summary>
        [DllImport("nnotes.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern ushort SECKFMGetUserName(StringBuilder user_name);


        [DllImport("nnotes.dll", CharSet = CharSet.Ansi)]
        public static extern ushort NSFDbGetUnreadNoteTable
        (
            UIntPtr db_handle,
            [MarshalAs(UnmanagedType.LPStr)] string user_name,
            UInt16 UserNameLength,
            bool fCreateIfNotAvailable,
            ref UIntPtr rethUnreadList
        );

        [DllImport("nnotes.dll", CharSet = CharSet.Ansi)]
        public static extern bool IDScan(

            UIntPtr hTable,
            bool fFirst,
            ref uint retID
        );


        [DllImport("nnotes.dll", CharSet = CharSet.Ansi)]
        public static extern ushort NSFDbUpdateUnread(
            UIntPtr db_handle,
            UIntPtr rethUnreadList
        );

        [DllImport("nnotes.dll", CharSet = CharSet.Ansi)]
        public static extern ushort IDDestroyTable(
            UIntPtr rethUnreadList
        );


        [DllImport("nnotes.dll", CharSet = CharSet.Ansi)]
        public static extern bool IDIsPresent(

            UIntPtr rethUnreadList,
            UInt32 note_id
        );


        [DllImport("nnotes.dll")]
        public static extern ushort OSMemFree(

           UIntPtr h
        );

        /// <summary>
        /// The MIME stream functions work together in AddToView: open a stream on a note, write raw
        /// MIME bytes into it, then itemize the stream into note items.
        /// </summary>
        [DllImport("nnotes.dll")]
        public static extern ushort MIMEStreamOpen(UIntPtr note_handle, UInt32 item_name, UInt16 itemLen, UInt32 flags, ref UIntPtr mimehandle);

        [DllImport("nnotes.dll", CharSet = CharSet.Ansi)]
        public static extern ushort MIMEStreamWrite
 (
     byte[] pchData,
     uint uiDataLen,
     UIntPtr mimeStream
 );

        [DllImport("nnotes.dll", CharSet = CharSet.Ansi)]
        public static extern ushort MIMEStreamItemize(UIntPtr m_noteHandle, uint itemName, uint itemLen, UInt32 flags, UIntPtr hMIMEStream);



        #region Constructor

        /// <summary>
        /// This is a Constructor of this class
        /// </summary>
        /// <param name="p_objCreateParam"> CreateWriterParams is an abstract class that is implemented by a single class namely</param>
        public LN8_5Writer(CreateWriterParams p_objCreateParam)
        {
            // Copies settings from the create parameters, hooks the forwarding handlers, derives
            // the base file name and opens or creates the database with createNSF(bool, Mode). The
            // static session must already exist. A non-null path with no session throws
            // SessionNull, a null path throws PathNull, and both NSFWriterExceptions propagate.
            // Any other exception is only logged, leaving a constructed writer whose
            // m_MailNotesDatabase may be null.
            m_dbHandle1 = UIntPtr.Zero;
            m_DominoServerName = "";
            m_DominoClientPassword = "";
            m_dbHandle = UIntPtr.Zero;

            m_thUnreadList = UIntPtr.Zero;

            m_NoteHandle = UIntPtr.Zero;
            NSFWriterParams p_objCreateParams = null;
            try
            {
                m_objMode = p_objCreateParam.objMode;
                // Exact type comparison, so the Domino settings are read only from an
                // NSFWriterParams instance itself, not from a subclass. Other parameter types keep
                // the empty server name and local mode set above.
                if (p_objCreateParam.GetType() == typeof(TORTEZA.Writer.SysWriterCommon.NSFWriterParams))
                {
                    p_objCreateParams = (TORTEZA.Writer.SysWriterCommon.NSFWriterParams)p_objCreateParam;
                    m_IsDominoServer = p_objCreateParams.IsDominoServer;
                    m_DominoServerName = p_objCreateParams.DominoServerName;
                    m_DominoClientPassword = p_objCreateParams.DominoClientPassword;
                    // On a Domino server an Overwrite request becomes Append, so createNSF(bool,
                    // Mode) opens the server database instead of making a numbered local copy.
                    if (m_IsDominoServer == true && m_objMode == Mode.Overwrite)
                    {
                        m_objMode = Mode.Append;
                    }
                }
                m_DestionationPath = p_objCreateParam.p_strPath;

                m_Size = p_objCreateParam.SizeLimit;
                m_IsHTML = p_objCreateParam.IsHtml;
                // These subscriptions let the class raise its own events and have them reach the
                // base class notifications. They are attached before createNSF runs below, which
                // may already raise eDriveFullInfo.
                this.eDriveFullInfo += new ExportDriveFullInfo(LN8_5Writer_eDriveFullInfo);
                this.onExportFileNameChanged += new ExportFileNameChanged(LN8_5Writer_eOnLongPathToExport);

                m_guid = Guid.NewGuid();


                bool isLarger = false;
                if (m_DestionationPath != null)
                {
                    m_NSFFile = System.IO.Path.GetFileNameWithoutExtension(m_DestionationPath);
                    // Trims a trailing copy number so numbered files restart from the same base:
                    // "Box(3)" becomes "Box". LastIndexOf picks the last bracket, so "A(b)(1)"
                    // becomes "A(b)".
                    if (m_NSFFile.Contains("("))
                    {
                        m_NSFFile = m_NSFFile.Substring(0, m_NSFFile.LastIndexOf("("));
                    }

                    if (m_LotusNotesSession == null)
                    {
                        //Registry Error NULL Version
                        throw new NSFWriterException(NSFErrorCode.SessionNull);
                    }
                }
                else
                {
                    // Destination path null
                    throw new NSFWriterException(NSFErrorCode.PathNull);
                }

                // isLarger is still false here, so only the write mode decides between reusing the
                // file and creating a numbered one.
                m_MailNotesDatabase = createNSF(isLarger, this.m_objMode);
            }
            catch (NSFWriterException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("LN8_5Writer", "LN8_5Writer (constructor)", ex);
            }
            finally
            {
                p_objCreateParam = null;
            }
        }

        #endregion

        #region onDriveFullError
        /// <summary>
        /// Passes the renamed-folder details on to the base class notification unchanged.
        /// </summary>
        private void LN8_5Writer_eOnLongPathToExport(ExportFileInfo p_objEptFileInfo)
        {
            RaiseOnLongPathToExport(p_objEptFileInfo);
        }
        /// <summary>
        /// Passes the drive-full signal on to the base class. An exception from that call is logged
        /// as message and stack trace and not rethrown, so it cannot abort the write that detected
        /// the full disk.
        /// </summary>
        void LN8_5Writer_eDriveFullInfo()
        {
            try
            {
                RaiseOnExportDriveFull();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("LN8_5Writer", "LN8_5Writer_eDriveFullInfo", ex.Message);
                m_objLogFile.LogError("LN8_5Writer", "LN8_5Writer_eDriveFullInfo", ex.StackTrace);
            }
        }
        #endregion

        #region AddFolderItems(Generic Item)
        /// <summary>
        /// This method is used to add the items from a particular folder object to a particular Lotus Notes.
        /// </summary>
        /// <param name="p_objFolder">Folder Object</param>
        /// <param name="p_objItems">Array of message items</param>
        /// <returns>bool</returns>
        public override bool AddFolderItems(Folder p_objFolder, GenericMessageItem[] p_objItems)
        {

            // Exports each item to the folder's path and reports each one with a success or
            // failure event. flag lives outside the loop, so an item's event reflects whatever Add
            // last left in it. Add assigns flag for each of the six handled item types, while a
            // null item is skipped and inherits the previous outcome. The return value is the
            // outcome of the last item, and a null folder returns true without exporting anything.
            string foldPath = null;
            bool flag = true;
            ItemInfo objItemInfo = null;
            try
            {
                if (p_objFolder != null)
                {
                    // A null p_objItems array throws here; the outer catch logs it and the method
                    // returns false.
                    foreach (GenericMessageItem p_objItem in p_objItems)
                    {

                        objItemInfo = new ItemInfo();
                        try
                        {
                            foldPath = p_objFolder.m_folderPath;
                            objItemInfo.FolderPath = foldPath;
                            // ReaderID is reached through the folder's id chain. A null link there
                            // throws into the per-item catch, which marks this item failed and
                            // continues with the next one.
                            objItemInfo.ReaderID = p_objFolder.m_objFolderID.m_objMailboxId.m_strReaderID;

                            if (p_objItem != null)
                            {
                                Add(foldPath, ref flag, ref objItemInfo, p_objItem);
                            }
                        }
                        catch (NSFWriterException ex)
                        {
                            // The finally below still runs first, so the item is reported before
                            // the exception leaves the loop, and the remaining items are not
                            // exported.
                            throw ex;
                        }
                        catch (Exception ex)
                        {
                            flag = false;
                            m_objLogFile.LogInformation("Executing foreach ->iterating genericmessageitem");
                            m_objLogFile.LogError("LN8_5Writer", "AddFolderItems", ex);
                        }
                        finally
                        {
                            // Each processed item gets exactly one event. objItemInfo is dropped
                            // afterwards, so the next iteration starts with a fresh ItemInfo.
                            if (flag == true)
                            {
                                RaiseOnExportSuccess(objItemInfo);
                            }
                            else
                            {

                                objItemInfo.ErrorMsg = "Failed to export";
                                RaiseOnExportFailure(objItemInfo);
                            }
                            objItemInfo = null;
                        }
                    }
                }
            }
            catch (NSFWriterException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                flag = false;
                m_objLogFile.LogError("LN8_5Writer", "AddFolderItems", ex);
            }
            finally
            {
                p_objFolder = null;
                p_objItems = null;
            }
            return flag;
        }
        #endregion

        /// <summary>
        /// Same per-item flow as the overload taking message items, but retflag turns false as soon
        /// as any item fails and stays false. The result is therefore true only when every reported
        /// item succeeded. Example: outcomes true, false, true leave flag true at the end, but the
        /// method returns false.
        /// </summary>
        public override bool AddFolderItems(Folder p_objFolder, CreateParams[] p_objParams)
        {

            string foldPath = null;
            bool flag = true;
            ItemInfo objItemInfo = null;
            bool retflag = true;
            try
            {
                if (p_objFolder != null)
                {
                    for (int i = 0; i < p_objParams.Length; i++)
                    {
                        objItemInfo = new ItemInfo();
                        try
                        {
                            foldPath = p_objFolder.m_folderPath;
                            objItemInfo.FolderPath = foldPath;
                            objItemInfo.ReaderID = p_objFolder.m_objFolderID.m_objMailboxId.m_strReaderID;

                            // Entries with no message item are skipped, yet still raise an event
                            // that carries the previous item's flag.
                            if (p_objParams[i].objGenericMsgItem != null)
                            {
                                Add(foldPath, ref flag, ref objItemInfo, p_objParams[i].objGenericMsgItem);
                            }
                        }
                        catch (NSFWriterException ex)
                        {
                            throw ex;
                        }
                        catch (Exception ex)
                        {
                            flag = false;
                            m_objLogFile.LogInformation("Executing foreach ->iterating genericmessageitem");
                            m_objLogFile.LogError("LN8_5Writer", "AddFolderItems", ex);
                        }
                        finally
                        {
                            if (flag == true)
                            {
                                RaiseOnExportSuccess(objItemInfo);
                            }
                            else
                            {
                                retflag = false;
                                objItemInfo.ErrorMsg = "Failed to export";
                                RaiseOnExportFailure(objItemInfo);
                            }
                            objItemInfo = null;
                        }
                    }
                }
            }
            catch (NSFWriterException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                flag = false;
                m_objLogFile.LogError("LN8_5Writer", "AddFolderItems", ex);
            }
            finally
            {
                p_objFolder = null;
                p_objParams = null;
            }
            return retflag;
        }
        /// <summary>
        /// Switches to a new numbered database when the size limit has been reached, and recreates
        /// the item's folder there before the item is written. Nothing happens when m_Size is zero
        /// or checkSize reports the file is still under the limit. Every error is logged rather
        /// than thrown, so AddItem goes on to write even when the switch failed.
        /// </summary>
        void CreateOverflowNSF(Folder p_objFolder)
        {

            string funName = "CreateOverflowNSF";
            NotesDatabase MailNotesDatabase = null;
            bool isLarger = false;
            string foldPath = string.Empty;

            try
            {
                foldPath = p_objFolder.m_folderPath;
                if (m_LotusNotesSession != null)
                {
                    if (m_Size != 0)
                    {
                        isLarger = checkSize();
                    }
                    if (isLarger)
                    {
                        // createNSF(true) moves m_DestionationPath to the next free numbered name
                        // and, for a local file, points m_MailNotesDatabase at the new copy. The
                        // returned database is used here only to enable the folder.
                        MailNotesDatabase = createNSF(isLarger);
                        //Create Folder

                        foldPath = replaceCharacters(foldPath);
                        if (!string.IsNullOrEmpty(foldPath))
                        {

                            try
                            {
                                string folderPathToCreate = "";
                                
                                // The SENT and DRAFTS checks compare the whole path, so only a
                                // top-level folder of that name is renamed. "Sent" becomes "Sent
                                // Mail", while "Inbox\Sent" is kept as is.
                                foldPath = foldPath.TrimStart('\\');
                                if (foldPath.ToUpper() == "SENT")
                                {
                                    foldPath = "Sent Mail";
                                }
                                if (foldPath.ToUpper() == "DRAFTS")
                                {
                                    foldPath = "Drafts Mail";
                                }

                                // Each segment is limited to 64 UTF-8 bytes; a longer one keeps
                                // only its first 62 bytes. Every segment is prefixed with a
                                // separator, so "Inbox\Work" builds "\Inbox\Work", and the
                                // TrimStart below turns that back into a folder name.
                                string[] subFolders = foldPath.Split(new char[] { System.IO.Path.DirectorySeparatorChar });

                                foreach (string subFolder in subFolders)
                                {
                                    byte[] strBytes = Encoding.UTF8.GetBytes(subFolder);
                                    string strFolderName;
                                    if (strBytes.Length > 64)
                                    {
                                        strFolderName = Encoding.UTF8.GetString(strBytes, 0, 62);
                                        folderPathToCreate += System.IO.Path.DirectorySeparatorChar + strFolderName;
                                    }
                                    else
                                    {
                                        folderPathToCreate += System.IO.Path.DirectorySeparatorChar + subFolder;
                                    }
                                }

                                
                                // A rebuilt path over 130 UTF-8 bytes is replaced by
                                // "\UpdatedFolder\" plus its last segment, and listeners receive
                                // both names through onExportFileNameChanged. Example: a 150-byte
                                // path ending in "Reports" is enabled as "UpdatedFolder\Reports".
                                // ChangedFileName keeps the leading backslash.
                                if (Encoding.UTF8.GetBytes(folderPathToCreate).Length > 130)
                                {
                                    string longPathToReplace = @"\UpdatedFolder\" + folderPathToCreate.Substring(folderPathToCreate.LastIndexOf("\\") + 1);
                                    MailNotesDatabase.EnableFolder(longPathToReplace.TrimStart('\\'));

                                    ExportFileInfo objExportFileInfo = new ExportFileInfo();
                                    objExportFileInfo.OriginalFileName = folderPathToCreate;
                                    objExportFileInfo.ChangedFileName = longPathToReplace;
                                    if (this.onExportFileNameChanged != null)
                                    {
                                        onExportFileNameChanged(objExportFileInfo);
                                    }
                                    

                                }
                                else
                                {
                                    MailNotesDatabase.EnableFolder(folderPathToCreate.TrimStart('\\'));
                                }
                            }
                            catch (Exception ex)
                            {
                                m_objLogFile.LogError("LN8_5Writer", funName, ex);
                            }
                        }
                        else
                        {
                            m_objLogFile.LogError("LN8_5Writer", funName, "Folder name is null or empty.");
                        }
                    }
                }
                else
                {
                    m_objLogFile.LogError("LN8_5Writer", funName, "Lotus notes session is null.");
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("LN8_5Writer", funName, ex);
            }


        }
        /// <summary>
        /// Writes one item after giving CreateOverflowNSF a chance to roll over to a new database,
        /// then raises one success or failure event for it. With a null folder or null params
        /// nothing is written, no event is raised and the method returns true.
        /// </summary>
        public override bool AddItem(Folder p_objFolder, CreateParams p_objParams)
        {
            string foldPath = null;
            bool flag = true;
            ItemInfo objItemInfo = null;

            try
            {
                if (p_objFolder != null && p_objParams != null)
                {
                    CreateOverflowNSF(p_objFolder);

                    objItemInfo = new ItemInfo();
                    try
                    {

                        foldPath = p_objFolder.m_folderPath;
                        objItemInfo.FolderPath = foldPath;
                        objItemInfo.ReaderID = p_objFolder.m_objFolderID.m_objMailboxId.m_strReaderID;
                        if (p_objParams.objGenericMsgItem != null)
                        {
                            // Add reports its outcome through flag; any other exception from the
                            // lines above marks the item failed.
                            Add(foldPath, ref flag, ref objItemInfo, p_objParams.objGenericMsgItem);
                        }
                    }
                    catch (NSFWriterException ex)
                    {
                        throw ex;
                    }
                    catch (Exception ex)
                    {
                        flag = false;
                        m_objLogFile.LogInformation("Executing foreach ->iterating genericmessageitem");
                        m_objLogFile.LogError("LN8_5Writer", "AddItem", ex);
                    }
                    finally
                    {
                        if (flag == true)
                        {
                            RaiseOnExportSuccess(objItemInfo);
                        }
                        else
                        {

                            objItemInfo.ErrorMsg = "Failed to export";
                            RaiseOnExportFailure(objItemInfo);
                        }
                    }
                }

            }
            catch (NSFWriterException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                flag = false;
                m_objLogFile.LogError("LN8_5Writer", "AddItem", ex);
            }
            finally
            {
                p_objFolder = null;
                p_objParams = null;
                objItemInfo = null;
            }
            return flag;
        }

        #region Add
        /// <summary>
        /// This method is used to check the type of the object
        /// </summary>
        /// <param name="f_Folder">destination folder path</param>
        /// <returns>bool</returns>
        /// <remarks>
        /// This method is used to Add Mail/Cal/Contact/Journal/Notes item to Generic Nsf file for this it will check the type of the object.
        /// </remarks>
        private void Add(string f_Folder, ref bool f_IsValid, ref ItemInfo f_objItemInfo, GenericMessageItem f_objMessageItem)
        {
            // Normalizes the folder path, dispatches on the item's class type to the matching
            // write method, and fills f_objItemInfo with subject, type and source path. The
            // outcome goes to f_IsValid; an unmatched class type leaves it unchanged. Because the
            // catch takes every exception, an NSFWriterException raised by a write method ends
            // here as a failed item instead of reaching the caller.
            TORTEZA.SysMessagingItems.Mail objMail = null;
            AppointmentItem objAppointment = null;
            TaskItem objTask = null;
            ContactItem objContact = null;
            DistListItem objContactGroup = null;
            JournalItem objJournal = null;
            try
            {


                string foldPath = "";

                // Segments are shortened as in CreateOverflowNSF: over 64 UTF-8 bytes keeps 62.
                // They are joined with the separator and the outer backslashes are trimmed.
                // Example: "\Inbox\Projects\" gives "Inbox\Projects", because the trailing empty
                // segment adds only a separator that Trim removes.
                f_Folder = f_Folder.TrimStart('\\');
                foreach (string subFolder in f_Folder.Split(new char[] { System.IO.Path.DirectorySeparatorChar }))
                {
                    byte[] strBytes = Encoding.UTF8.GetBytes(subFolder);
                    string strFolderName;
                    if (strBytes.Length > 64)
                    {
                        strFolderName = Encoding.UTF8.GetString(strBytes, 0, 62);
                        foldPath += System.IO.Path.DirectorySeparatorChar + strFolderName;
                    }
                    else
                    {
                        foldPath += System.IO.Path.DirectorySeparatorChar + subFolder;
                    }
                }
                foldPath = foldPath.Trim('\\');



                // Over 130 bytes, the path becomes UpdatedFolder plus its last segment. Unlike
                // AddFolder, no rename event is raised here, and the leading backslash is left for
                // the write methods to trim.
                if (Encoding.UTF8.GetBytes(foldPath).Length > 130)
                {
                    foldPath = @"\UpdatedFolder\" + foldPath.Substring(foldPath.LastIndexOf("\\") + 1);
                }
                switch (f_objMessageItem.m_objIPMClassType)
                {
                    // Writing Mail to Nsf

                    case IPMClassType.Mail:
                        objMail = (Mail)f_objMessageItem;

                        // For mail, FolderPath and ReaderID are replaced with the mail's own
                        // values, overriding what the caller set from the folder.
                        f_objItemInfo.FolderPath = "";
                        f_objItemInfo.ReaderID = "";

                        f_objItemInfo.FolderPath = objMail.m_strFolderPath;
                        f_objItemInfo.ReaderID = objMail.m_objMail_ID.m_objFolderID.m_objMailboxId.m_strReaderID;
                        // Mail without an EML file goes straight to writeMailToNsf using the
                        // trimmed but unshortened f_Folder. Mail with an EML file is first
                        // adjusted on disk and then converted by writeEMLtoNSF using the shortened
                        // foldPath.
                        if (string.IsNullOrEmpty(objMail.m_strEMLFilePath))
                        {
                            if (objMail != null)
                            {
                                if (!string.IsNullOrEmpty(f_Folder))
                                {
                                    f_IsValid = writeMailToNsf(objMail, f_Folder);
                                }
                            }
                        }
                        else
                        {
                            string strEMLPath;

                            try
                            {
                                using (Chilkat.Email oChilkatEmail = new Chilkat.Email())
                                {
                                    oChilkatEmail.LoadEml(objMail.m_strEMLFilePath);
                                    // An EML that declares no charset is given utf-8 before it is
                                    // saved back.
                                    if (string.IsNullOrEmpty(oChilkatEmail.Charset))
                                    {
                                        oChilkatEmail.Charset = "utf-8";
                                    }

                                    // Importance is mapped to header pairs: 0, 4 and 5 add
                                    // X-Priority Low with Importance 3; 3 adds Normal with 2; 1
                                    // and 2 add High with 1. Any other value adds no headers.
                                    switch (objMail.Importance)
                                    {
                                        case 0:
                                        case 5:
                                        case 4:
                                            {
                                                oChilkatEmail.AddHeaderField("X-Priority", "Low");
                                                oChilkatEmail.AddHeaderField("Importance", "3");
                                                break;
                                            }
                                        case 3:
                                            {
                                                oChilkatEmail.AddHeaderField("X-Priority", "Normal");
                                                oChilkatEmail.AddHeaderField("Importance", "2");
                                                break;
                                            }
                                        case 1:
                                        case 2:
                                            {
                                                oChilkatEmail.AddHeaderField("X-Priority", "High");
                                                oChilkatEmail.AddHeaderField("Importance", "1");
                                                break;
                                            }
                                    }
                                    try
                                    {
                                        // The EML is saved over the original file, so
                                        // writeEMLtoNSF below parses the version carrying these
                                        // headers. A failed save is only logged, and the
                                        // unmodified file is used.
                                        oChilkatEmail.SaveEml(objMail.m_strEMLFilePath);
                                    }
                                    catch (Exception ex)
                                    {
                                        m_objLogFile.LogError("LN8_5Writer", "ADD*******" + f_objMessageItem.FileName, ex);
                                    }

                                }

                            }
                            catch (Exception ex)
                            {
                                m_objLogFile.LogError("LN8_5Writer", "Add()", ex);
                            }

                            // Runs even when the Chilkat step above failed, because that failure
                            // was only logged.
                            strEMLPath = objMail.m_strEMLFilePath;
                            f_IsValid = writeEMLtoNSF(objMail, strEMLPath, foldPath);

                        }
                        f_objItemInfo.Subject = objMail.Subject;
                        f_objItemInfo.Type = Writer.ItemType.Mail;
                        f_objItemInfo.EmlPath = objMail.m_strEMLFilePath;
                        break;

                    // Writing Calendar to Nsf

                    case IPMClassType.Appointment:
                        objAppointment = (AppointmentItem)f_objMessageItem;

                        f_IsValid = writeCalsToNsf(objAppointment, foldPath);
                        f_objItemInfo.Subject = objAppointment.Subject;
                        f_objItemInfo.Type = Writer.ItemType.Appointment;
                        f_objItemInfo.EmlPath = objAppointment.ICSPath;
                        break;
                    // Writing Task to Nsf

                    case IPMClassType.Task:
                        objTask = (TaskItem)f_objMessageItem;
                        f_IsValid = writeTaskToNsf(objTask, m_DestionationPath, null, foldPath);
                        f_objItemInfo.Subject = objTask.Subject;
                        f_objItemInfo.Type = Writer.ItemType.Task;
                        break;
                    // Writing Contact to Nsf

                    case IPMClassType.Contact:
                        objContact = (ContactItem)f_objMessageItem;
                        // writeContactsToNsfNew stores contacts in the mail database, not in the
                        // separate names database that writeContactsToNsf uses.
                        f_IsValid = writeContactsToNsfNew(objContact, m_DestionationPath, null, foldPath);
                        f_objItemInfo.Subject = objContact.Subject;
                        f_objItemInfo.Type = Writer.ItemType.Contact;
                        break;
                    // Writing Contact Group to Nsf

                    case IPMClassType.DistributionList:
                        objContactGroup = (DistListItem)f_objMessageItem;
                        f_IsValid = writeContactsGroupToNsf(objContactGroup, m_DestionationPath, null, foldPath);
                        f_objItemInfo.Subject = objContactGroup.Subject;
                        f_objItemInfo.Type = Writer.ItemType.DistributionList;
                        break;
                    // Writing Journal to Nsf

                    case IPMClassType.Journal:
                        objJournal = (JournalItem)f_objMessageItem;
                        // Journals are the only item type routed to a database of their own,
                        // chosen by writeJourToNsf.
                        f_IsValid = writeJourToNsf(objJournal, m_DestionationPath, null, foldPath);
                        f_objItemInfo.Subject = objJournal.Subject;
                        f_objItemInfo.Type = Writer.ItemType.Journal;
                        break;


                }
            }


            catch (Exception ex)
            {

                f_IsValid = false;
                m_objLogFile.LogError("LN8_5Writer", "Add()", ex);
                // A full disk is recognized only by this message text. When it matches,
                // eDriveFullInfo is raised so the base class can report the condition.
                if (ex.Message.Contains("Insufficient disk space"))
                {
                    if (eDriveFullInfo != null)
                    {
                        eDriveFullInfo();
                    }

                }
            }
            objMail = null;
            objAppointment = null;
            objTask = null;
            objContact = null;
            objContactGroup = null;
            objJournal = null;
        }
        #endregion

        /// <summary>
        /// Creates a new note directly through the native API and fills it from a whole EML file as
        /// MIME, apart from the COM document path used elsewhere. It needs m_dbHandle1, which is
        /// set only by the createNSF branches that call NSFDbOpen. Returns false when there is no
        /// session or no mail database; otherwise the result rests on the itemize and update
        /// statuses alone.
        /// </summary>
        public bool AddToView(string f_path, string emlPath)
        {

            string funName = "AddToView()";
            string foldPath = "";


            UIntPtr dest_hMIMEStream = UIntPtr.Zero;
            uint MIME_ITEM_SRC;
            MIME_ITEM_SRC = 0;
            // Flag values for the native stream calls: openFlags goes to MIMEStreamOpen, and the
            // other two are combined (2 | 4 = 6) for MIMEStreamItemize.
            uint openFlags = 1;
            uint closeDontDeleteFlag = 2;
            uint completeItemFlag = 4;
            NotesView NViewMail = null;
            bool isAdded = false;
            try
            {
                if (m_LotusNotesSession == null)
                {
                    return false;
                }
                if (m_MailNotesDatabase != null)
                {
                    foldPath = f_path;
                    NViewMail = m_MailNotesDatabase.GetView(foldPath);
                    if (NViewMail != null)
                    {
                        string viewName = NViewMail.Name;
                    }


                    m_MailNotesDatabase.CreateDocument();

                    try
                    {

                        // The new note's handle is kept in the m_NoteHandle field and closed after
                        // the update below.
                        NSFNoteCreate(m_dbHandle1, ref this.m_NoteHandle);

                        MIMEStreamOpen(this.m_NoteHandle, MIME_ITEM_SRC, 0, openFlags, ref dest_hMIMEStream);

                        Chilkat.Email chilkatEmail = new Chilkat.Email();
                        chilkatEmail.LoadEml(emlPath);

                        // GetMime returns the full message text, which is sent as UTF-8 bytes. The
                        // byte count, not the character count, is passed as the length; for
                        // example "é" counts as two bytes.
                        string strmime = chilkatEmail.GetMime();

                        byte[] usrMIME = Encoding.UTF8.GetBytes(strmime);

                        uint usrMIMEBufferSize = (uint)usrMIME.Length;

                        MIMEStreamWrite(usrMIME, usrMIMEBufferSize, dest_hMIMEStream);



                        // Itemizing turns the streamed MIME into note items. NSFNoteUpdate runs
                        // only when itemizing returned 0, because && short-circuits.
                        ushort itemizeStatus = MIMEStreamItemize(this.m_NoteHandle, MIME_ITEM_SRC, 0, closeDontDeleteFlag | completeItemFlag, dest_hMIMEStream);
                        isAdded = itemizeStatus == 0 && NSFNoteUpdate(this.m_NoteHandle, 0) == 0;
                        // The note is closed even when itemize or update failed; an exception
                        // before this line skips the close and is only logged.
                        NSFNoteClose(this.m_NoteHandle);
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError("LN8_5Writer", funName, ex);
                    }

                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("LN8_5Writer", funName, ex);
            }
            return isAdded;

        }

        /// <summary>
        /// Creates or reopens the destination database and enables the folder's path in it,
        /// returning true only when EnableFolder succeeds. createNSF runs on every call: a reached
        /// size limit starts a new numbered file here, and otherwise createNSF(bool) decides
        /// between reuse and a new file. Long paths are shortened as in CreateOverflowNSF and
        /// announced through onExportFileNameChanged, but without the SENT and DRAFTS renaming.
        /// </summary>
        public override bool AddFolder(Folder p_objFolder)
        {

            NotesDatabase MailNotesDatabase = null;
            string foldPath = null;
            bool isValid = false;
            bool isLarger = false;
            string allFolder = "";
            try
            {
                if (p_objFolder != null)
                {
                    foldPath = p_objFolder.m_folderPath;
                    //create mail database

                    if (m_LotusNotesSession != null)
                    {
                        if (m_Size != 0)
                        {
                            isLarger = checkSize();
                        }
                        MailNotesDatabase = createNSF(isLarger);
                        //Create Folder

                        foldPath = replaceCharacters(foldPath);
                        // replaceCharacters has turned percent-encoded separators in the path into
                        // underscores before the split, so an escaped slash inside one folder name
                        // does not create a new level.
                        if (!string.IsNullOrEmpty(foldPath))
                        {
                            try
                            {
                                // No leading backslash is trimmed before the split; an empty first
                                // segment only adds a separator, which the Trim below removes.
                                foreach (string subFolder in foldPath.Split(new char[] { System.IO.Path.DirectorySeparatorChar }))
                                {
                                    byte[] strBytes = Encoding.UTF8.GetBytes(subFolder);
                                    string strFolderName;
                                    if (strBytes.Length > 64)
                                    {
                                        strFolderName = Encoding.UTF8.GetString(strBytes, 0, 62);
                                        allFolder += System.IO.Path.DirectorySeparatorChar + strFolderName;
                                    }
                                    else
                                    {
                                        allFolder += System.IO.Path.DirectorySeparatorChar + subFolder;
                                    }
                                }

                                allFolder = allFolder.Trim('\\');

                                if (Encoding.UTF8.GetBytes(allFolder).Length > 130)
                                {
                                    string longPathToReplace = @"\UpdatedFolder\" + allFolder.Substring(allFolder.LastIndexOf("\\") + 1);
                                    MailNotesDatabase.EnableFolder(longPathToReplace.TrimStart('\\'));

                                    ExportFileInfo objExportFileInfo = new ExportFileInfo();
                                    objExportFileInfo.OriginalFileName = allFolder;
                                    objExportFileInfo.ChangedFileName = longPathToReplace;
                                    if (this.onExportFileNameChanged != null)
                                    {
                                        onExportFileNameChanged(objExportFileInfo);
                                    }

                                }
                                else
                                {
                                    MailNotesDatabase.EnableFolder(allFolder);
                                }

                                isValid = true;
                            }
                            catch (Exception ex)
                            {
                                m_objLogFile.LogError("LN8_5Writer", "AddFolder", ex);
                            }
                        }
                        else
                        {

                            isValid = false;
                            m_objLogFile.LogError("LN8_5Writer", "AddFolder", "Folder Name is null or empty.");
                        }
                    }
                    else
                    {
                        isValid = false;
                        m_objLogFile.LogError("LN8_5Writer", "AddFolder", "Lotus notes session is null.");
                    }
                }
                else
                {
                    isValid = false;
                    m_objLogFile.LogError("LN8_5Writer", "AddFolder", "Folder Name is null or empty.");
                }
            }
            catch (NSFWriterException ex)
            {
                isValid = false;
                m_objLogFile.LogError("LN8_5Writer", "AddFolder", ex);
            }
            catch (Exception ex)
            {
                isValid = false;
                m_objLogFile.LogError("LN8_5Writer", "AddFolder", ex);
            }
            finally
            {
                MailNotesDatabase = null;
                p_objFolder = null;
            }
            return isValid;
        }

        /// <summary>
        /// Returns the same GUID for the life of the instance.
        /// </summary>
        public override Guid GetWriterID()
        {
            return this.m_guid;

        }

        #region Release
        /// <summary>
        /// This method is used to release all the notes Notes object.
        /// </summary>
        public override void Release()
        {
            // Releases the COM session and databases and nulls the fields. The session is static,
            // so releasing it affects every writer instance; afterwards, constructing a writer
            // fails with SessionNull until loadDominoAssembly creates a new session.
            try
            {
                // IsComObject guards each release, since ReleaseComObject throws ArgumentException
                // for an object that is not a COM object.
                if (m_LotusNotesSession != null && Marshal.IsComObject(m_LotusNotesSession))
                {
                    Marshal.ReleaseComObject(m_LotusNotesSession); // release  objects
                    m_LotusNotesSession = null;
                }
                if (m_MailNotesDatabase != null && Marshal.IsComObject(m_MailNotesDatabase))
                {
                    Marshal.ReleaseComObject(m_MailNotesDatabase); // release  objects
                    m_MailNotesDatabase = null;
                }
                if (m_NamesNotesDatabase != null && Marshal.IsComObject(m_NamesNotesDatabase))
                {
                    Marshal.ReleaseComObject(m_NamesNotesDatabase); // release  objects
                    m_NamesNotesDatabase = null;
                }
                if (m_JornalNotesDatabase != null && Marshal.IsComObject(m_JornalNotesDatabase))
                {
                    Marshal.ReleaseComObject(m_JornalNotesDatabase); // release  objects
                    m_JornalNotesDatabase = null;
                }
                // Directory.Delete without the recursive flag removes Attach only when it is
                // empty; otherwise it throws, and the catch logs that after the COM releases above
                // have already run.
                string dirName = Path.GetDirectoryName(m_DestionationPath);
                if (Directory.Exists(dirName + "\\Attach"))
                {
                    Directory.Delete(dirName + "\\Attach");
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("LN8_5Writer", "Release", ex);
            }
        }
        #endregion

        #region writeEMLtoNSF
        /// <summary>
        /// This method is used to write the values to mail nsf methods.
        /// </summary>
        /// <param name="p_objMail">Mail object</param>
        /// <param name="p_strEMLPath">eml file path</param>
        /// <param name="p_strFolder">destination folder path</param>
        /// <returns>bool</returns>
        private bool writeEMLtoNSF(TORTEZA.SysMessagingItems.Mail p_objMail, string p_strEMLPath, string p_strFolder)
        {

            // Parses the EML into a mail object with MailManipulator and writes it through
            // writeMailToNsf. Returns false when HTML output is selected, when a parameter is
            // empty or when parsing fails. NSFWriterException is rethrown; other errors are logged
            // and return false.
            string strfolder = string.Empty;
            string strFolder = string.Empty;
            bool flagtocon = true;
            string foldPath = string.Empty;
            MessagingHelper.MailManipulator objMail = null;
            try
            {


                // A folder string over 120 characters is replaced by its first two segments plus
                // "LongPath": "Inbox\Clients\…" becomes "Inbox\Clients\LongPath". The test counts
                // characters, not UTF-8 bytes as Add does. An empty folder yields no segments, so
                // the index lookup throws and the general catch returns false.
                string[] pathlen = (p_strFolder).Split(new char[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
                int strlength = pathlen.Length - 1;
                string foldername = pathlen[strlength];
                if (p_strFolder.Length > 120)
                {
                    string filepath = pathlen[0] + "\\" + pathlen[1];
                    p_strFolder = filepath + System.IO.Path.DirectorySeparatorChar + "LongPath";
                }

                if (!string.IsNullOrEmpty(p_strEMLPath) && !string.IsNullOrEmpty(p_strFolder))
                {
                    if (m_IsHTML == false)
                    {
                        objMail = new MessagingHelper.MailManipulator();

                        //use default value if attachmnet filter not provided
                        TORTEZA.MailExaminerCommon.AttachFilterOptions filterOptions = new MailExaminerCommon.AttachFilterOptions();
                        // The source item's mail id is copied onto the parsed mail before parsing;
                        // default attachment filter options are used.
                        objMail.m_objMail.m_objMail_ID = p_objMail.m_objMail_ID;
                        flagtocon = objMail.MailHeaderPropertiesMapping(p_strEMLPath, p_strFolder, null, filterOptions);
                        if (flagtocon)
                        {
                          
                      

                            if (objMail.m_objMail != null)
                            {
                                // The parsed mail object, not p_objMail, is what writeMailToNsf
                                // receives.
                                flagtocon = writeMailToNsf(objMail.m_objMail, p_strFolder);
                            }
                            else
                            {
                                flagtocon = false;
                                m_objLogFile.LogInformation("Mail object  is null");
                            }
                        }
                        else
                        {
                            flagtocon = false;
                            m_objLogFile.LogInformation("unsuccesfull conversion eml to mail object(sysmesagingitem)");
                        }
                    }
                    else
                    {
                        flagtocon = false;
                    }

                }
                else
                {
                    flagtocon = false;
                    m_objLogFile.LogInformation("MethodwriteEMLtoNSF parameters are empty or null");
                }
            }
            catch (NSFWriterException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                flagtocon = false;
                m_objLogFile.LogError("LN8_5Writer", "writeEMLtoNSF", ex);
            }
            finally
            {

                objMail = null;
            }
            return flagtocon;
        }

        #endregion

        #region createFolder
        /// <summary>
        /// This method is used to create the folder in mail nsf method
        /// </summary>
        /// <param name="p_strFolder">destination folder path</param>
        /// <returns>bool</returns>
        private bool createFolder(string p_strFolder)
        {
            // Enables the folder in the current mail database, creating it when missing. Returns
            // false when there is no database or EnableFolder throws.
            bool flag = false;
            try
            {
                if (m_MailNotesDatabase != null)
                {
                    m_MailNotesDatabase.EnableFolder(p_strFolder);
                    flag = true;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("LN8_5Writer", "createFolder", ex);
            }
            return flag;
        }
        #endregion

        #region createNSF

        private NotesDatabase createNSF(bool p_IsLarger)
        {

            // Returns the mail database to write into, updating m_MailNotesDatabase and
            // m_DestionationPath on the way. With p_IsLarger it first moves m_DestionationPath to
            // the next free numbered name. A Domino database is then opened by name; a missing
            // local file is created from the template; an existing file with no open database gets
            // a numbered copy; otherwise the file is reopened. On error it logs, signals a full
            // disk, and returns whatever was assigned, possibly null.
            NotesDatabase MailNotesDatabase = null;
            // Passed unchanged as the DbClass argument of NSFDbCreate.
            uint nsfDB = 0xFF01;
            string env = null;
            try
            {
                if (m_LotusNotesSession != null)
                {

                    if (p_IsLarger)
                    {
                        string sourceFile = null;
                        string sourceDir = null;
                        int count = 0;
                        m_MailNotesDatabase = null;

                        sourceFile = m_DestionationPath;
                        sourceDir = Path.GetDirectoryName(m_DestionationPath);
                        // Example with m_NSFFile "Box" in C:\Out: when Box.nsf and Box(1).nsf
                        // exist, the loop stops at C:\Out\Box(2). The counter starts at 0 on each
                        // call, so every overflow searches upward from (1).
                        while (File.Exists(sourceFile + ".nsf"))
                        {
                            sourceFile = sourceDir + @"\" + m_NSFFile + @"(" + ++count + @")";

                        }
                        m_DestionationPath = sourceFile;
                    }
                    
                    // On a Domino server the path is opened on the named server; this overload
                    // opens no native handle for it.
                    if (this.m_IsDominoServer)
                    {
                        MailNotesDatabase = m_LotusNotesSession.GetDatabase(m_DominoServerName, m_DestionationPath, false);

                        m_MailNotesDatabase = MailNotesDatabase;
                    }
                    else if (!File.Exists(m_DestionationPath + ".nsf"))
                    {

                        // The template is found through the Notes environment setting named by
                        // CommonMessageLiterals.MailTemplate, and its copy becomes the new file.
                        // NSFDbCreate and NSFDbOpen then set m_dbHandle1 for the same path.
                        string staticpath = CommonMessageLiterals.MailTemplate;
                        env = m_LotusNotesSession.GetEnvironmentString(staticpath, true);
                        MailNotesDatabase = m_LotusNotesSession.GetDatabase("", env.Trim(), false);

                        MailNotesDatabase = MailNotesDatabase.CreateCopy("", m_DestionationPath, CommonMessageLiterals.Size);
                        MailNotesDatabase.Title = CommonMessageLiterals.NSFTittle;
                        m_MailNotesDatabase = MailNotesDatabase;
                        NSFDbCreate(m_DestionationPath, nsfDB, true);
                        NSFDbOpen(m_DestionationPath, ref m_dbHandle1);
                    }
                    else if (m_MailNotesDatabase == null)
                    {
                        // Reached when the file exists but no database is open, for example after
                        // Release. Instead of reusing the existing file, the path moves to the
                        // next free numbered name and a fresh template copy is made. This branch
                        // does not call NSFDbOpen, so m_dbHandle1 keeps its previous value.
                        string sourceFile = null;
                        string sourceDir = null;
                        int count = 0;
                        m_MailNotesDatabase = null;

                        // Path from where the NSF is coming
                        sourceFile = m_DestionationPath;
                        // Path of the NSF folder
                        sourceDir = Path.GetDirectoryName(m_DestionationPath);
                        // While the source file exists, a numbered file name is tried: AddMailbox(1), AddMailbox(2)...
                        while (File.Exists(sourceFile + ".nsf"))
                        {
                            sourceFile = sourceDir + @"\" + m_NSFFile + @"(" + ++count + @")";

                        }
                        m_DestionationPath = sourceFile;
                        string staticpath = CommonMessageLiterals.MailTemplate;
                        env = m_LotusNotesSession.GetEnvironmentString(staticpath, true);
                        MailNotesDatabase = m_LotusNotesSession.GetDatabase("", env.Trim(), false);

                        if (false == File.Exists(m_DestionationPath + ".nsf"))
                        {
                            MailNotesDatabase = MailNotesDatabase.CreateCopy("", m_DestionationPath, CommonMessageLiterals.Size);
                            MailNotesDatabase.Title = CommonMessageLiterals.NSFTittle;
                        }

                        m_MailNotesDatabase = MailNotesDatabase;

                    }
                    else
                    {
                        // The file exists and a database is already open: the file is reopened by
                        // path, and a native handle is taken with ForceCreation false.
                        MailNotesDatabase = m_LotusNotesSession.GetDatabase("", m_DestionationPath, false);

                        m_MailNotesDatabase = MailNotesDatabase;
                        NSFDbCreate(m_DestionationPath, nsfDB, false);
                        NSFDbOpen(m_DestionationPath, ref m_dbHandle1);

                    }

                }
                else
                {
                    //Lotus notes session is null
                    m_objLogFile.LogError("LN8_5Writer", "createNSF", "Lotus notes session is null.");
                }
            }
            catch (Exception ex)
            {

                m_objLogFile.LogError("LN8_5Writer", "createNSF", ex);
                // A full disk is detected by message text and signalled; the database value
                // assigned so far is still returned below.
                if (ex.Message.Contains("Insufficient disk space"))
                {
                    if (eDriveFullInfo != null)
                        eDriveFullInfo();

                }
            }
            return MailNotesDatabase;
        }
        #endregion

        #region createNSF

        private NotesDatabase createNSF(bool p_IsLarger, Mode p_NSFFileMode)
        {

            // Constructor-time variant that also honours the write mode, leaving
            // m_MailNotesDatabase to the caller. Overwrite makes a new numbered file from the
            // template and leaves any existing file in place. Otherwise the database is opened on
            // a Domino server, created from the template when the path has no file, or reopened. A
            // missing session throws SessionNull, but the general catch takes it, logs it and
            // returns null.
            string funName = "createNSF";
            NotesDatabase MailNotesDatabase = null;
            string env = null;
            uint nsfDB = 0xFF01;
            try
            {
                if (m_LotusNotesSession != null)
                {

                    // With p_IsLarger the path first advances; in Overwrite mode the block below
                    // then runs its own search starting from that path.
                    if (p_IsLarger)
                    {
                        string sourceFile = null;
                        string sourceDir = null;
                        int count = 0;
                        m_MailNotesDatabase = null;

                        //path from where NSF is coming
                        sourceFile = m_DestionationPath;
                        //path of the NSF folder     
                        sourceDir = Path.GetDirectoryName(m_DestionationPath);
                        //while the source file exists, a numbered file name is tried: AddMailbox(1), AddMailbox(2)...
                        while (File.Exists(sourceFile + ".nsf"))
                        {
                            sourceFile = sourceDir + @"\" + m_NSFFile + @"(" + ++count + @")";

                        }

                        m_DestionationPath = sourceFile;
                    }

                    // Example: for C:\Out\Box with Box.nsf present, Overwrite writes to
                    // C:\Out\Box(1) and leaves Box.nsf untouched.
                    if (p_NSFFileMode == Mode.Overwrite)
                    {
                        string sourceFile = null;
                        string sourceDir = null;
                        int count = 0;
                        m_MailNotesDatabase = null;

                        //path from where NSF is coming
                        sourceFile = m_DestionationPath;
                        //path of the NSF folder     
                        sourceDir = Path.GetDirectoryName(m_DestionationPath);
                        //while the source file exists, a numbered file name is tried: AddMailbox(1), AddMailbox(2)...
                        while (File.Exists(sourceFile + ".nsf"))
                        {
                            sourceFile = sourceDir + @"\" + m_NSFFile + @"(" + ++count + @")";

                        }
                        m_DestionationPath = sourceFile;

                        string staticpath = CommonMessageLiterals.MailTemplate;
                        env = m_LotusNotesSession.GetEnvironmentString(staticpath, true);
                        MailNotesDatabase = m_LotusNotesSession.GetDatabase("", env.Trim(), false);

                        MailNotesDatabase = MailNotesDatabase.CreateCopy("", m_DestionationPath, CommonMessageLiterals.Size);
                        MailNotesDatabase.Title = CommonMessageLiterals.NSFTittle;
                        NSFDbCreate(m_DestionationPath, nsfDB, true);
                        NSFDbOpen(m_DestionationPath, ref m_dbHandle1);
                    }
                    else
                    {
                        if (this.m_IsDominoServer)
                        {
                            MailNotesDatabase = m_LotusNotesSession.GetDatabase(m_DominoServerName, m_DestionationPath, false);
                            // For a server database, NSFDbOpen is still called with the path
                            // string alone, without the server name.
                            NSFDbOpen(m_DestionationPath, ref m_dbHandle1);
                        }
                        else if (!File.Exists(m_DestionationPath))
                        {

                            // Reached when no file exists at m_DestionationPath exactly as given,
                            // since this test appends no ".nsf". A template copy is made and a
                            // native handle opened for it.
                            string staticpath = CommonMessageLiterals.MailTemplate;
                            env = m_LotusNotesSession.GetEnvironmentString(staticpath, true);
                            MailNotesDatabase = m_LotusNotesSession.GetDatabase("", env.Trim(), false);

                            MailNotesDatabase = MailNotesDatabase.CreateCopy("", m_DestionationPath, CommonMessageLiterals.Size);
                            MailNotesDatabase.Title = CommonMessageLiterals.NSFTittle;
                            NSFDbCreate(m_DestionationPath, nsfDB, true);
                            NSFDbOpen(m_DestionationPath, ref m_dbHandle1);
                        }
                        else
                        {
                            // Append to an existing file: the database is opened by path, and a
                            // native handle is taken with ForceCreation false.
                            MailNotesDatabase = m_LotusNotesSession.GetDatabase("", m_DestionationPath, false);

                            NSFDbCreate(m_DestionationPath, nsfDB, false);
                            NSFDbOpen(m_DestionationPath, ref m_dbHandle1);
                        }


                    }

                }

                else
                {
                    //registry error NULL version
                    throw new NSFWriterException(NSFErrorCode.SessionNull);
                }

            }

            catch (Exception ex)
            {
                m_objLogFile.LogError("LN8_5Writer", funName, ex);

                // Only a full disk returns early with null; other failures fall through and return
                // whatever was assigned before the exception.
                if (ex.Message.Contains("Insufficient disk space"))
                {
                    if (eDriveFullInfo != null)
                        eDriveFullInfo();

                    return null;
                }
            }
            return MailNotesDatabase;
        }
        #endregion

        #region createNameNSF
        /// <summary>
        /// This method is used to create the contacts name nsf method
        /// </summary>
        /// <param name="p_IsLarger">Bool value for Size</param>
        /// <returns>NotesDatabase</returns>
        private NotesDatabase createNameNSF(bool p_IsLarger)
        {
            // Opens or creates the personal address book beside the destination, named
            // <base>_Names.nsf. With p_IsLarger the name advances to _Names(1).nsf, _Names(2).nsf
            // and so on until a free one is found, and that file is created from pernames.ntf.
            // m_DestionationPath is not changed. A missing session throws SessionNull to the
            // caller; other errors are logged and return what was assigned so far.
            NotesDatabase MailNotesDatabase = null;

            string env = null;
            string nameNSFFilePath = null;
            string nameNotesTemplatePath = null;
            string sourceDir = null;
            try
            {
                nameNSFFilePath = m_DestionationPath;
                sourceDir = System.IO.Path.GetDirectoryName(m_DestionationPath);
                nameNSFFilePath = sourceDir + "\\" + m_NSFFile + "_Names.nsf";
                if (m_LotusNotesSession != null)
                {
                    if (p_IsLarger == true)
                    {

                        int count = 0;
                        m_NamesNotesDatabase = null;
                        while (File.Exists(nameNSFFilePath))
                        {
                            nameNSFFilePath = sourceDir + "\\" + m_NSFFile + "_Names(" + ++count + ").nsf";

                        }

                    }

                    if (!File.Exists(nameNSFFilePath))
                    {
                        string staticpath = CommonMessageLiterals.MailTemplate;
                        env = m_LotusNotesSession.GetEnvironmentString(staticpath, true);

                        nameNotesTemplatePath = "pernames.ntf";

                        MailNotesDatabase = m_LotusNotesSession.GetDatabase("", nameNotesTemplatePath, false);
                        MailNotesDatabase = MailNotesDatabase.CreateCopy("", nameNSFFilePath, CommonMessageLiterals.Size);

                        MailNotesDatabase.Title = CommonMessageLiterals.NSFNamesTittle;
                    }


                    else
                    {
                        MailNotesDatabase = m_LotusNotesSession.GetDatabase("", nameNSFFilePath, false);
                    }

                }

                else
                {
                    //registry error NULL version
                    throw new NSFWriterException(NSFErrorCode.SessionNull);
                }

            }
            catch (NSFWriterException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("LN8_5Writer", "createNameNSF", ex);
            }
            return MailNotesDatabase;
        }
        #endregion

        #region createJournalNSF
        /// <summary>
        /// This method is used to create the Journal NSF method
        /// </summary>
        /// <param name="p_IsLarger">Bool value for Size</param>
        /// <returns>NotesDatabase</returns>
        private NotesDatabase createJournalNSF(bool p_IsLarger)
        {

            // Opens or creates the journal database <base>_Journal.nsf beside the destination,
            // using notebook9.ntf as the template for a new file. A missing session throws
            // SessionNull to the caller; other errors are logged.
            NotesDatabase MailNotesDatabase = null;

            string strJournalTemplatePath = null;
            string currentDir = null;
            try
            {
                string nameNSFFilePath = m_DestionationPath;
                string sourceDir = System.IO.Path.GetDirectoryName(m_DestionationPath);
                nameNSFFilePath = sourceDir + "\\" + m_NSFFile + "_Journal.nsf";
                if (m_LotusNotesSession != null)
                {
                    if (p_IsLarger == true)
                    {

                        // With p_IsLarger the search starts from m_DestionationPath itself rather
                        // than the _Journal name, and the chosen name is written back to
                        // m_DestionationPath, which the attachment folder and later size checks
                        // read. Example: when C:\Out\Box exists, the next name tried is
                        // C:\Out\Box_Journal(1).nsf.
                        int count = 0;
                        nameNSFFilePath = m_DestionationPath;
                        sourceDir = System.IO.Path.GetDirectoryName(m_DestionationPath);
                        while (File.Exists(nameNSFFilePath))
                        {
                            nameNSFFilePath = sourceDir + "\\" + m_NSFFile + "_Journal(" + ++count + ").nsf";

                        }
                        m_DestionationPath = nameNSFFilePath;
                    }
                    if (!File.Exists(nameNSFFilePath))
                    {

                        string strJournalTemplate = "notebook9.ntf";

                        string staticpath = CommonMessageLiterals.JournalTemplate;
                        string env = m_LotusNotesSession.GetEnvironmentString(staticpath, true);
                        MailNotesDatabase = m_LotusNotesSession.GetDatabase("", strJournalTemplate, false);
                        // Exceptions from CreateCopy or the title assignment are discarded here;
                        // when CreateCopy throws, the template database opened above is what the
                        // method returns.
                        try
                        {

                            MailNotesDatabase = MailNotesDatabase.CreateCopy("", nameNSFFilePath, CommonMessageLiterals.Size);
                            MailNotesDatabase.Title = CommonMessageLiterals.NSFJournalTittle;
                            currentDir = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);

                        }
                        catch (Exception ex)
                        {
                        }
                    }
                    else
                    {
                        MailNotesDatabase = m_LotusNotesSession.GetDatabase("", nameNSFFilePath, false);

                    }
                }

                else
                {
                    //registry error NULL version
                    throw new NSFWriterException(NSFErrorCode.SessionNull);
                }

            }
            catch (NSFWriterException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("LN8_5Writer", "createJournalNSF", ex);
            }
            return MailNotesDatabase;

        }
        #endregion

        #region writeContactsToNsf

        /// <summary>
        /// This method is used to writes the Contacts to nsf method
        /// </summary>
        /// <param name="p_objContacts">ContactItem Object</param>
        /// <param name="p_strDestinationPath">Destination Path</param>
        /// <param name="p_strContactsCount">Count of a Contact</param>
        /// <param name="p_strFolder">Folder Path</param>
        /// <returns>bool</returns> 
        private bool writeContactsToNsf(ContactItem p_objContacts, string p_strDestinationPath, string p_strContactsCount, string p_strFolder)
        {
            // Writes a contact into the separate names database, created on first use and replaced
            // when the size limit is reached; on a Domino server the mail database from createNSF
            // is used instead. The folder is prefixed with the base file name, so "Contacts" is
            // filed as "Box\Contacts".
            string replace = "";
            string foldPath = "";
            string outfoldPath = null;
            bool flag = true;
            bool isLarger = false;
            try
            {
                if (m_Size != 0)
                {
                    isLarger = checkSize();
                }
                // The single | evaluates both operands; either a missing database or a reached
                // limit leads to creation.
                if (this.m_NamesNotesDatabase == null | isLarger)
                {
                    if (this.m_IsDominoServer)
                    {
                        this.m_NamesNotesDatabase = createNSF(isLarger);
                    }
                    else
                    {

                        this.m_NamesNotesDatabase = createNameNSF(isLarger);
                    }

                }
                if (m_NamesNotesDatabase != null)
                {

                    p_strFolder = p_strFolder.TrimStart('\\').TrimEnd('\\');
                    outfoldPath = m_NSFFile + "\\" + p_strFolder;
                    // The base-name prefix keeps this string non-empty even when the folder is
                    // empty.
                    if (!string.IsNullOrEmpty(outfoldPath))
                    {
                        foldPath = outfoldPath.Trim(new char[] { '\\' });
                        replace = replaceCharacters(foldPath);
                       
                    }
                    else
                    {
                        m_objLogFile.LogInformation("FOLDER PATH EMPTY");
                        flag = false;
                        return flag;
                    }
                    // assigningPropertiesToContactDoc saves the document in the database it was
                    // created from, but enables the folder in m_MailNotesDatabase.
                    NotesDocument MailDoc = m_NamesNotesDatabase.CreateDocument();
                    if (MailDoc != null)
                    {
                        flag = assigningPropertiesToContactDoc(MailDoc, p_objContacts, replace);
                    }
                    else
                    {
                        m_objLogFile.LogError("LN8_5Writer", "writeContactsToNsf", "Document Null");
                    }
                }
                else
                {
                    flag = false;
                    throw new NSFWriterException(NSFErrorCode.DatabaseNull);
                }
            }
            catch (NSFWriterException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                flag = false;
                m_objLogFile.LogError("LN8_5Writer", "writeContactsToNsf", ex);
            }
            return flag;
        }

        private bool writeContactsToNsfNew(ContactItem p_objContacts, string p_strDestinationPath, string p_strContactsCount, string p_strFolder)
        {
            // Writes a contact into the mail database, creating it or rolling it over with
            // createNSF when it is missing or the limit is reached; both branches of the Domino
            // test make the same call. An empty folder logs and returns false before any document
            // is created. A database that is still null throws DatabaseNull to the caller.
            string replace = "";
            string foldPath = "";
            string outfoldPath = null;
            bool flag = true;
            bool isLarger = false;
            try
            {
                if (m_Size != 0)
                {
                    isLarger = checkSize();
                }
                if (this.m_MailNotesDatabase == null | isLarger)
                {
                    if (this.m_IsDominoServer)
                    {
                        this.m_MailNotesDatabase = createNSF(isLarger);
                    }
                    else
                    {

                        this.m_MailNotesDatabase = createNSF(isLarger);
                    }

                }
                if (m_MailNotesDatabase != null)
                {

                    // Only outer backslashes are trimmed; replaceCharacters then swaps
                    // percent-encoded separators for underscores. Example:
                    // "\Contacts\Work%2FHome\" becomes "Contacts\Work_Home".
                    p_strFolder = p_strFolder.TrimStart('\\').TrimEnd('\\');
                    outfoldPath = p_strFolder;
                    if (!string.IsNullOrEmpty(outfoldPath))
                    {
                        foldPath = outfoldPath.Trim(new char[] { '\\' });
                        replace = replaceCharacters(foldPath);
                    }
                    else
                    {
                        m_objLogFile.LogInformation("FOLDER PATH EMPTY");
                        flag = false;
                        return flag;
                    }
                    // The document is created only after the folder check, so an empty folder
                    // leaves no document behind.
                    NotesDocument MailDoc = this.m_MailNotesDatabase.CreateDocument();
                    if (MailDoc != null)
                    {
                        flag = assigningPropertiesToContactDoc(MailDoc, p_objContacts, replace);
                    }
                    else
                    {
                        m_objLogFile.LogError("LN8_5Writer", "writeContactsToNsf", "Document Null");
                    }
                }
                else
                {
                    flag = false;
                    throw new NSFWriterException(NSFErrorCode.DatabaseNull);
                }
            }
            catch (NSFWriterException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                flag = false;
                m_objLogFile.LogError("LN8_5Writer", "writeContactsToNsf", ex);
            }
            return flag;
        }
        #endregion

        #region writeContactsGroupToNsf
        /// <summary>
        /// This method is used to writes the Contact Group to Nsf method
        /// </summary>
        /// <param name="p_objContacts">DistListItem Object</param>
        /// <param name="p_strDestinationPath">Destination Path</param>
        /// <param name="p_strContactsCount">Count of a Contact</param>
        /// <param name="p_strFolder">Folder Path</param>
        /// <returns>bool</returns>
        private bool writeContactsGroupToNsf(DistListItem p_objContacts, string p_strDestinationPath, string p_strContactsCount, string p_strFolder)
        {
            // Same database and folder handling as writeContactsToNsfNew, ending in
            // assigningPropertiesToContactGroupDoc. An empty folder returns false, and a null
            // database throws DatabaseNull.
            string replace = "";
            string foldPath = "";
            bool flag = true;
            string outfoldPath = null;
            bool isLarger = false;
            try
            {
                if (m_Size != 0)
                {
                    isLarger = checkSize();
                }
                if (this.m_MailNotesDatabase == null | isLarger)
                {
                    if (this.m_IsDominoServer)
                    {
                        this.m_MailNotesDatabase = createNSF(isLarger);
                    }
                    else
                    {

                        this.m_MailNotesDatabase = createNSF(isLarger);
                    }

                }
                if (m_MailNotesDatabase != null)
                {
                    p_strFolder = p_strFolder.TrimStart('\\').TrimEnd('\\');
                    outfoldPath = p_strFolder;

                    if (!string.IsNullOrEmpty(outfoldPath))
                    {
                        foldPath = outfoldPath.Trim(new char[] { '\\' });
                        replace = replaceCharacters(foldPath);
                    }
                    else
                    {
                        m_objLogFile.LogInformation("PATH IS EMPTY");
                        flag = false;
                        return flag;
                    }
                    NotesDocument MailDoc = this.m_MailNotesDatabase.CreateDocument();
                    if (MailDoc != null)
                    {
                        flag = assigningPropertiesToContactGroupDoc(MailDoc, p_objContacts, replace);

                    }
                    else
                    {
                        m_objLogFile.LogError("LN8_5Writer", "writeContactsGroupToNsf", "Document Null");
                    }
                }
                else
                {
                    flag = false;
                    throw new NSFWriterException(NSFErrorCode.DatabaseNull);
                }
            }
            catch (NSFWriterException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("LN8_5Writer", "writeContactsGroupToNsf", ex);
                flag = false;
            }
            return flag;
        }
        #endregion

        #region writeTaskToNsf
        /// <summary>
        /// This method is used to Writes the Task to Nsf method
        /// </summary>
        /// <param name="obj_Task">Task Object</param>
        /// <param name="p_strDestinationPath">Destination Path</param>
        /// <param name="p_strTaskCount">Count of a Task</param>
        /// <param name="p_strFolderName">Folder Path</param>
        /// <returns>bool</returns>
        private bool writeTaskToNsf(TaskItem obj_Task, string p_strDestinationPath, string p_strTaskCount, string p_strFolderName)
        {
            // Writes a task into the mail database. createNSF runs first when the database is
            // missing or checkSize reports the limit reached, which moves writing to a new
            // numbered file. An empty folder returns false, a null database throws DatabaseNull,
            // and other errors are logged and return false.
            string replace = "";
            string foldPath = "";
            bool flag = true;
            string outfoldPath = null;
            bool isLarger = false;
            try
            {

                if (m_Size != 0)
                {
                    isLarger = checkSize();
                }
                if (this.m_MailNotesDatabase == null | isLarger)
                {
                    this.m_MailNotesDatabase = createNSF(isLarger);
                }
                if (m_MailNotesDatabase != null)
                {
                    p_strFolderName = p_strFolderName.TrimStart('\\').TrimEnd('\\');
                    outfoldPath = p_strFolderName;

                    if (!string.IsNullOrEmpty(outfoldPath))
                    {
                        foldPath = outfoldPath.Trim(new char[] { '\\' });
                        replace = replaceCharacters(foldPath);
                    }
                    else
                    {
                        m_objLogFile.LogInformation("FOLDER PATH EMPTY");
                        flag = false;
                        return flag;
                    }
                    NotesDocument MailDoc = this.m_MailNotesDatabase.CreateDocument();
                    if (MailDoc != null)
                    {
                        flag = assigningPropertiesToTaskDoc(MailDoc, obj_Task, replace);

                    }
                    else
                    {
                        m_objLogFile.LogError("LN8_5Writer", "writeTaskToNsf", "Document Null");
                    }
                }
                else
                {
                    flag = false;
                    throw new NSFWriterException(NSFErrorCode.DatabaseNull);
                }
            }
            catch (NSFWriterException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("LN8_5Writer", "writeTaskToNsf", ex);
                flag = false;
            }
            return flag;
        }
        #endregion

        #region writeCalsToNsf
        /// <summary>
        /// This method is used to Writes the Calendars to Nsf method
        /// </summary>
        /// <param name="p_objCal">Calendar Object</param>
        /// <param name="p_strFolder">Folder Path</param>
        /// <returns>bool</returns>
        private bool writeCalsToNsf(AppointmentItem p_objCal, string p_strFolder)
        {
            // Writes an appointment into the mail database with the same size check, database
            // creation and folder clean-up as the other writers, then hands the document to
            // assigningPropertiesToCalDoc.
            string replace = "";
            string foldPath = null;
            bool flag = true;
            string outfoldPath = null;
            bool isLarger = false;
            try
            {
                if (m_Size != 0)
                {
                    isLarger = checkSize();
                }
                // createNSF(true) names a new file on each call, so every write that finds the
                // limit reached starts a database; checkSize then reads the new m_DestionationPath
                // for the next item.
                if (this.m_MailNotesDatabase == null | isLarger)
                {
                    this.m_MailNotesDatabase = createNSF(isLarger);
                }
                if (m_MailNotesDatabase != null)
                {
                    p_strFolder = p_strFolder.TrimStart('\\').TrimEnd('\\');
                    outfoldPath = p_strFolder;

                    if (!string.IsNullOrEmpty(outfoldPath))
                    {
                        foldPath = outfoldPath.Trim(new char[] { '\\' });
                        replace = replaceCharacters(foldPath);
                    }
                    else
                    {
                        m_objLogFile.LogInformation("path is empty");
                        flag = false;
                        return flag;
                    }
                    NotesDocument MailDoc = this.m_MailNotesDatabase.CreateDocument();
                    if (MailDoc != null)
                    {
                        flag = assigningPropertiesToCalDoc(MailDoc, p_objCal, replace);

                    }
                    else
                    {
                        m_objLogFile.LogError("LN8_5Writer", "writeCalsToNsf", "Document Null");
                    }

                }
                else
                {
                    flag = false;
                    throw new NSFWriterException(NSFErrorCode.DatabaseNull);
                }
            }
            catch (NSFWriterException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                flag = false;
                m_objLogFile.LogError("LN8_5Writer", "writeCalsToNsf", ex);
            }
            return flag;
        }
        #endregion

        #region writeJourToNsf
        /// <summary>
        /// This method is used to writes the Journal to Nsf method 
        /// </summary>
        /// <param name="p_objJournal">Journal Object</param>
        /// <param name="p_strDestinationPath">Destination Path</param>
        /// <param name="p_strJourCount">Count of Journal</param>
        /// <param name="p_strFolder">Folder Path</param>
        /// <returns>bool</returns>
        private bool writeJourToNsf(JournalItem p_objJournal, string p_strDestinationPath, string p_strJourCount, string p_strFolder)
        {
            // Writes a journal entry into the journal database, or on a Domino server into the
            // database returned by createNSF. Unlike the other writers, an empty folder returns
            // false without a log entry. NSFWriterException is rethrown.
            string replace = "";
            string foldPath = "";
            string outfoldPath = null;
            bool flag = true;
            bool isLarger = false;
            try
            {
                if (m_Size != 0)
                {
                    isLarger = checkSize();
                }

                if (this.m_JornalNotesDatabase == null | isLarger)
                {
                    if (this.m_IsDominoServer)
                    {
                        this.m_JornalNotesDatabase = createNSF(isLarger);
                    }
                    else
                    {

                        this.m_JornalNotesDatabase = createJournalNSF(isLarger);
                    }
                }
                if (m_JornalNotesDatabase != null)
                {

                    p_strFolder = p_strFolder.TrimStart('\\').TrimEnd('\\');
                    outfoldPath = p_strFolder;

                    if (!string.IsNullOrEmpty(outfoldPath))
                    {
                        foldPath = outfoldPath.Trim(new char[] { '\\' });
                        replace = replaceCharacters(foldPath);
                    }
                    else
                    {
                        flag = false;
                        return flag;
                    }
                    NotesDocument MailDoc = this.m_JornalNotesDatabase.CreateDocument();
                    if (MailDoc != null)
                    {
                        flag = assigningPropertiesToJourDoc(MailDoc, p_objJournal, replace);

                    }
                    else
                    {
                        m_objLogFile.LogError("LN8_5Writer", "writeJourToNsf", "Document Null");
                    }
                }
                else
                {
                    flag = false;
                    throw new NSFWriterException(NSFErrorCode.DatabaseNull);
                }
            }
            catch (NSFWriterException ex)
            {
                flag = false;
                throw ex;
            }
            catch (Exception ex)
            {
                flag = false;
                m_objLogFile.LogError("LN8_5Writer", "writeJourToNsf", ex);
            }
            return flag;

        }
        #endregion

        #region writeMailToNsf
        /// <summary>
        /// This method is used to Writes the Mails to Nsf method
        /// </summary>
        /// <param name="p_objMail">Mail Object</param>
        /// <param name="p_FolderPath">Folder Path</param>
        /// <returns>bool</returns>
        private bool writeMailToNsf(TORTEZA.SysMessagingItems.Mail p_objMail, string p_FolderPath)
        {
            // Writes a mail item into the mail database after the usual size check and creation.
            // The folder is trimmed of outer backslashes and cleaned by replaceCharacters for
            // filing, while the trimmed but uncleaned path is passed as well, so
            // assigningPropertiesToMailDoc can pick date fields from its last segment.
            string replace = string.Empty;
            bool flag = true;
            string outfoldPath = null;
            string foldPath = null;
            bool isLarger = false;
            try
            {
                if (m_Size != 0)
                {
                    isLarger = checkSize();

                }
                if (this.m_MailNotesDatabase == null | isLarger)
                {
                    this.m_MailNotesDatabase = createNSF(isLarger);
                }
                if (this.m_MailNotesDatabase != null)
                {

                    p_FolderPath = p_FolderPath.TrimStart('\\').TrimEnd('\\');
                    outfoldPath = p_FolderPath;

                    if (!string.IsNullOrEmpty(outfoldPath))
                    {
                        foldPath = outfoldPath.Trim(new char[] { '\\' });
                        replace = replaceCharacters(foldPath);
                    }
                    else
                    {
                        m_objLogFile.LogInformation("writeMailToNsf() ->PATH IS EMPTY");
                        flag = false;
                        return flag;
                    }
                    
                    
                    // The document is created only after the folder check passes, so an empty path
                    // leaves no document behind.
                    NotesDocument MailDoc = this.m_MailNotesDatabase.CreateDocument();
                    if (MailDoc != null)
                    {
                        flag = assigningPropertiesToMailDoc(MailDoc, p_objMail, replace, p_FolderPath);
                    }
                    else
                    {
                        m_objLogFile.LogError("LN8_5Writer", "writeMailToNsf", "Document Null");
                    }
                }
                else
                {
                    flag = false;
                    // DatabaseNull reaches Add, whose general catch records it as a failed item.
                    throw new NSFWriterException(NSFErrorCode.DatabaseNull);
                }
            }
            catch (NSFWriterException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                flag = false;
                m_objLogFile.LogError("LN8_5Writer", "writeMailToNsf", ex);
            }
            return flag;
        }
        #endregion

        /// <summary>
        /// True only when a file exists at m_DestionationPath exactly as stored and its length is
        /// at least m_Size bytes; a missing file or an I/O error gives false. Example: m_Size
        /// 1,000,000 with a 1,048,576-byte file returns true, and a 999,999-byte file returns
        /// false.
        /// </summary>
        private bool checkSize()
        {
            bool isLarger;
            try
            {
                if (File.Exists(m_DestionationPath) && new FileInfo(m_DestionationPath).Length >= m_Size)
                {
                    isLarger = true;
                }
                else
                {
                    return false;
                }

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("LN8_5Writer", "CheckSize", ex);
                return false;
            }
            return isLarger;

        }

        private static string getAttachmentFilePath(string p_attachDir, string p_fileName)
        {
            // Builds the temporary path for an attachment inside p_attachDir. Only the file-name
            // part is kept, and the combined full path must start with the directory
            // (case-insensitive), otherwise ArgumentException is thrown. Example: "..\docs\a.txt"
            // keeps "a.txt", while a name ending in a separator leaves an empty name and throws.
            // Callers catch this per attachment, so that attachment is skipped and logged.
            string fileName = Path.GetFileName(p_fileName);
            string baseDir = Path.GetFullPath(p_attachDir).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            if (string.IsNullOrEmpty(fileName) || !Path.GetFullPath(Path.Combine(baseDir, fileName)).StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException("Invalid attachment file name: " + p_fileName);
            }
            // The returned path joins the directory as given, not the normalized full path used in
            // the check.
            return p_attachDir + Path.DirectorySeparatorChar + fileName;
        }


        #region MultipleAssignments

        #region assigningPropertiesToContactDoc
        /// <summary>
        /// This method is used to assign the values to document
        /// </summary>
        /// <param name="MailDoc">Notes Document object</param>
        /// <param name="p_objContacts">ContactItem object</param>
        /// <param name="p_replace">folder name</param>
        /// <returns>bool</returns>
        private bool assigningPropertiesToContactDoc(NotesDocument MailDoc, ContactItem p_objContacts, string p_replace)
        {

            // Fills a Person document from the contact, embeds its attachments, saves it marked as
            // read and files it in p_replace. Empty values are skipped and logged by
            // assigningPropertiesToMail. Returns false when the document is null, the folder name
            // is empty, or saving or filing throws; a failed attachment is only logged.
            NotesRichTextItem RTISelectedDoc = null;
            bool flag = true;
            try
            {
                if (MailDoc != null && !string.IsNullOrEmpty(p_replace))
                {
                    // Type and Form are both set to Person, so the document is tied to the Person
                    // form.
                    MailDoc = assigningPropertiesToMail(MailDoc, CommonItemLiterals.Type, "Person");
                    MailDoc = assigningPropertiesToMail(MailDoc, CommonItemLiterals.Form, "Person");
                    MailDoc = assigningPropertiesToMail(MailDoc, CommonContactsLiterals.FirstName, p_objContacts.FirstName);
                    MailDoc = assigningPropertiesToMail(MailDoc, CommonContactsLiterals.MiddleInitial, p_objContacts.MiddleName);
                    MailDoc = assigningPropertiesToMail(MailDoc, CommonContactsLiterals.LastName, p_objContacts.LastName);
                    MailDoc = assigningPropertiesToMail(MailDoc, CommonContactsLiterals.AltFullName, p_objContacts.NickName);
                    MailDoc = assigningPropertiesToMail(MailDoc, CommonContactsLiterals.Comment, p_objContacts.Body);
                    MailDoc = assigningPropertiesToMail(MailDoc, CommonContactsLiterals.Department, p_objContacts.Department);
                    MailDoc = assigningPropertiesToMail(MailDoc, CommonContactsLiterals.CompanyName, p_objContacts.CompanyName);
                    MailDoc = assigningPropertiesToMail(MailDoc, CommonContactsLiterals.JobTitle, p_objContacts.JobTitle);
                    MailDoc = assigningPropertiesToMail(MailDoc, CommonContactsLiterals.PhoneNumber_6, p_objContacts.PrimaryTelephoneNumber);
                    MailDoc = assigningPropertiesToMail(MailDoc, CommonContactsLiterals.OfficePhoneNumber, p_objContacts.BusinessTelephoneNumber);
                    MailDoc = assigningPropertiesToMail(MailDoc, CommonContactsLiterals.OfficeFaxPhoneNumber, p_objContacts.BusinessFaxNumber);
                    MailDoc = assigningPropertiesToMail(MailDoc, CommonContactsLiterals.OfficeCity, p_objContacts.BusinessAddressCity);
                    MailDoc = assigningPropertiesToMail(MailDoc, CommonContactsLiterals.OfficeZip, p_objContacts.BusinessAddressPostalCode);
                    MailDoc = assigningPropertiesToMail(MailDoc, CommonContactsLiterals.OfficeState, p_objContacts.BusinessAddressState);
                    MailDoc = assigningPropertiesToMail(MailDoc, CommonContactsLiterals.OfficeStreetAddress, p_objContacts.BusinessAddressStreet);
                    MailDoc = assigningPropertiesToMail(MailDoc, CommonContactsLiterals.OfficeCountry, p_objContacts.BusinessAddressCountry);
                    MailDoc = assigningPropertiesToMail(MailDoc, CommonContactsLiterals.PhoneNumber, p_objContacts.PrimaryTelephoneNumber);
                    MailDoc = assigningPropertiesToMail(MailDoc, CommonContactsLiterals.HomePhoneNumber2, p_objContacts.Home2TelephoneNumber);
                    MailDoc = assigningPropertiesToMail(MailDoc, CommonContactsLiterals.HomeFaxPhoneNumber, p_objContacts.HomeFaxNumber);
                    MailDoc = assigningPropertiesToMail(MailDoc, CommonContactsLiterals.City, p_objContacts.HomeAddressCity);
                    MailDoc = assigningPropertiesToMail(MailDoc, CommonContactsLiterals.Country, p_objContacts.HomeAddressCountry);
                    MailDoc = assigningPropertiesToMail(MailDoc, CommonContactsLiterals.Zip, p_objContacts.HomeAddressPostalCode);
                    MailDoc = assigningPropertiesToMail(MailDoc, CommonContactsLiterals.State, p_objContacts.HomeAddressState);
                    MailDoc = assigningPropertiesToMail(MailDoc, CommonContactsLiterals.StreetAddress, p_objContacts.HomeAddressStreet);
                    MailDoc = assigningPropertiesToMail(MailDoc, CommonContactsLiterals.OtherCity, p_objContacts.OtherAddressCity);
                    MailDoc = assigningPropertiesToMail(MailDoc, CommonContactsLiterals.OtherCountry, p_objContacts.OtherAddressCountry);
                    MailDoc = assigningPropertiesToMail(MailDoc, CommonContactsLiterals.OtherZip, p_objContacts.OtherAddressPostalCode);
                    MailDoc = assigningPropertiesToMail(MailDoc, CommonContactsLiterals.OtherState, p_objContacts.OtherAddressState);
                    MailDoc = assigningPropertiesToMail(MailDoc, CommonContactsLiterals.OtherStreetAddress, p_objContacts.OtherAddressStreet);
                    MailDoc = assigningPropertiesToMail(MailDoc, CommonContactsLiterals.MailAddress, p_objContacts.Email3Address);
                    MailDoc = assigningPropertiesToMail(MailDoc, CommonContactsLiterals.dspEmail1, p_objContacts.Email1Address);
                    MailDoc = assigningPropertiesToMail(MailDoc, CommonContactsLiterals.dspEmail2, p_objContacts.Email2Address);
                    MailDoc = assigningPropertiesToMail(MailDoc, CommonContactsLiterals.MiscPhone1, p_objContacts.Email1Address);
                    MailDoc = assigningPropertiesToMail(MailDoc, CommonContactsLiterals.MiscPhone2, p_objContacts.Email2Address);
                    MailDoc = assigningPropertiesToMail(MailDoc, CommonContactsLiterals.CellPhoneNumber, p_objContacts.MobileTelephoneNumber);
                    MailDoc = assigningPropertiesToMail(MailDoc, CommonContactsLiterals.Spouse, p_objContacts.Spouse);
                    MailDoc = assigningPropertiesToMail(MailDoc, CommonContactsLiterals.ManagerName, p_objContacts.ManagerName);
                    MailDoc = assigningPropertiesToMail(MailDoc, CommonContactsLiterals.AssistantName, p_objContacts.AssistantName);
                    // DateTime.MinValue marks an unset date, so birthday and anniversary are added
                    // only when a real date is present.
                    if (p_objContacts.Birthday != DateTime.MinValue)
                    {
                        MailDoc.AppendItemValue(CommonContactsLiterals.BirthdayDate, p_objContacts.Birthday);
                    }
                    if (p_objContacts.Anniversary != DateTime.MinValue)
                    {
                        MailDoc.AppendItemValue(CommonContactsLiterals.AniversryDate, p_objContacts.Anniversary);
                    }

                    // Attachments share one rich-text item. Each is written to a temporary file in
                    // an Attach folder beside the destination, embedded from there and deleted; an
                    // error on one attachment is logged and the loop continues with the next.
                    if (((GenericMessageItem)p_objContacts).Attachments != null && ((GenericMessageItem)p_objContacts).Attachments.Count > 0)
                    {
                        RTISelectedDoc = MailDoc.CreateRichTextItem(CommonItemLiterals.Attachment);
                        for (int att = 0; att < ((GenericMessageItem)p_objContacts).Attachments.Count; att++)
                        {
                            try
                            {
                                TORTEZA.SysMessagingItems.Attachment objAttachment = (TORTEZA.SysMessagingItems.Attachment)((GenericMessageItem)p_objContacts).Attachments[att];
                                string currentDir = Path.GetDirectoryName(m_DestionationPath);
                                currentDir = currentDir + Path.DirectorySeparatorChar + "Attach";

                                if (!Directory.Exists(currentDir))
                                {
                                    Directory.CreateDirectory(currentDir);
                                }
                                currentDir = getAttachmentFilePath(currentDir, objAttachment.FileName);

                                byte[] stream = objAttachment.AsArray;
                                try
                                {
                                    // If writing the bytes fails, EmbedObject below still runs on
                                    // whatever file is at that path, and its own failure lands in
                                    // the per-attachment catch.
                                    File.WriteAllBytes(currentDir, stream);
                                }
                                catch (Exception e)
                                {
                                    m_objLogFile.LogError("LN8_5Writer", "assigningPropertiesToContactDoc", "Exception in write bytes", e);
                                }

                                RTISelectedDoc.EmbedObject(EMBED_TYPE.EMBED_ATTACHMENT, "", currentDir, CommonItemLiterals.Attachment);
                                if (File.Exists(currentDir))
                                {
                                    File.Delete(currentDir);
                                }

                            }
                            catch (Exception ex)
                            {
                                m_objLogFile.LogError("LN8_5Writer", "assigningPropertiesToContactDoc", ex);
                            }
                        }
                    }

                    // Save(force, createResponse, markRead) with markRead true stores the contact
                    // as read. EnableFolder creates the folder when missing, and PutInFolder's
                    // second argument also allows creation.
                    MailDoc.Save(false, false, true);
                    m_MailNotesDatabase.EnableFolder(p_replace);

                    MailDoc.PutInFolder(p_replace, true);
                    return true;
                }
                else
                {
                    flag = false;
                    m_objLogFile.LogError("LN8_5Writer", "assigningPropertiesToContactDoc", "DOCUMENT is null OR FOLDERPATH is null");
                }

            }

            catch (Exception ex)
            {
                m_objLogFile.LogError("LN8_5Writer", "assigningPropertiesToContactDoc", ex);
                flag = false;
            }
            return flag;
        }
        #endregion



        #region assigningPropertiesToContactGroupDoc
        /// <summary>
        /// This method is used to assign the values to Contact Group document
        /// </summary>
        /// <param name="MailDoc">Notes Document object</param>
        /// <param name="p_objContactGroup">DistListItem object</param>
        /// <param name="p_replace">folder name</param>
        /// <returns>bool</returns>
        private bool assigningPropertiesToContactGroupDoc(NotesDocument MailDoc, DistListItem p_objContactGroup, string p_replace)
        {

            // Fills a Group document with the list name and display name, saves it as read and
            // files it in p_replace. Returns false for a null document, an empty folder name or
            // any exception.
            bool flag = true;
            try
            {
                if (MailDoc != null && !string.IsNullOrEmpty(p_replace))
                {
                    MailDoc = assigningPropertiesToMail(MailDoc, CommonItemLiterals.Type, CommonContactsLiterals.Group);
                    MailDoc = assigningPropertiesToMail(MailDoc, CommonItemLiterals.Form, CommonContactsLiterals.Group);
                    MailDoc = assigningPropertiesToMail(MailDoc, CommonContactsLiterals.ListName, p_objContactGroup.DLName);
                    try
                    {

                        // A missing DisplayName key gives null from the Hashtable, whose ToString
                        // throws; the catch then falls back to FileAs.
                        MailDoc = assigningPropertiesToMail(MailDoc, CommonContactsLiterals.DisplayName, p_objContactGroup.m_objCustomPropertiesHash["DisplayName"].ToString());
                    }
                    catch (Exception ex)
                    {
                        MailDoc = assigningPropertiesToMail(MailDoc, CommonContactsLiterals.DisplayName, p_objContactGroup.FileAs);
                    }
                    MailDoc.Save(false, false, true);
                    m_MailNotesDatabase.EnableFolder(p_replace);

                    MailDoc.PutInFolder(p_replace, true);
                }
                else
                {
                    flag = false;
                    m_objLogFile.LogError("LN8_5Writer", "assigningPropertiesToContactGroupDoc", "DOCUMENT is null OR FOLDERPATH is null");
                }
            }

            catch (Exception ex)
            {
                m_objLogFile.LogError("LN8_5Writer", "assigningPropertiesToContactGroupDoc", ex);
                flag = false;
            }
            return flag;
        }
        #endregion

        #region assigningPropertiesToTaskDoc
        /// <summary>
        /// This method is used to assign the values to Task document
        /// </summary>
        /// <param name="TaskDoc">Notes Document object</param>
        /// <param name="obj_Task">TaskItem object</param>
        /// <param name="p_replace">folder name</param>
        /// <returns>bool</returns>
        private bool assigningPropertiesToTaskDoc(NotesDocument TaskDoc, TaskItem obj_Task, string p_replace)
        {
            // Fills a Task document with subject, body, dates, sender, importance and attachments,
            // then saves it as read and files it. Returns false for a null document, an empty
            // folder name or any exception outside the attachment loop.
            bool flag = true;
            try
            {
                NotesRichTextItem RTISelectedDoc = null;
                if (TaskDoc != null && !string.IsNullOrEmpty(p_replace))
                {
                    TaskDoc = assigningPropertiesToMail(TaskDoc, CommonItemLiterals.Subject, obj_Task.Subject);
                    // Plain text takes precedence: the HTML body is used only when the plain body
                    // is empty, and is then streamed into a MIME entity named Body as text/html in
                    // UTF-8.
                    if (!string.IsNullOrEmpty(obj_Task.Body))
                    {
                        TaskDoc.CreateRichTextItem(CommonItemLiterals.Body).AppendText(obj_Task.Body);
                    }
                    else if (string.IsNullOrEmpty(obj_Task.Body) && !string.IsNullOrEmpty(obj_Task.HTMLBody))
                    {
                        NotesStream streamSelectedDoc = null;
                        NotesStream streamSelect = m_LotusNotesSession.CreateStream();
                        streamSelect.WriteText(obj_Task.HTMLBody, EOL_TYPE.EOL_NONE);

                        NotesMIMEEntity mimeEntity = TaskDoc.CreateMIMEEntity("Body");
                        streamSelectedDoc = streamSelect;
                        string mimeType = "text/html;charset=UTF-8";
                        mimeEntity.SetContentFromText(streamSelectedDoc, mimeType, MIME_ENCODING.ENC_NONE);
                    }


                    TaskDoc = assigningPropertiesToMail(TaskDoc, CommonItemLiterals.Form, "Task");
                    if (obj_Task.StartDate != DateTime.MinValue)
                    {
                        TaskDoc.AppendItemValue(CommonItemLiterals.STARTDATE, obj_Task.StartDate);
                    }

                    if (obj_Task.DueDate != DateTime.MinValue)
                    {
                        TaskDoc.AppendItemValue(CommonTaskLiterals.DueDate, obj_Task.DueDate);
                    }
                    if (!string.IsNullOrEmpty(obj_Task.SenderEmailAddress))
                    {
                        TaskDoc.AppendItemValue(CommonItemLiterals.From, obj_Task.SenderEmailAddress);

                    }
                    // Only two importance values are mapped: 0 stores "3" and 2 stores "1". Any
                    // other value adds no Importance item.
                    if (obj_Task.Importance >= 0)
                    {

                        switch ((int)obj_Task.Importance)
                        {
                            case 0:
                                {
                                    TaskDoc.AppendItemValue(CommonTaskLiterals.Importance, "3");

                                    break;
                                }
                            case 2:
                                {
                                    TaskDoc.AppendItemValue(CommonTaskLiterals.Importance, "1");

                                    break;
                                }
                        }
                    }
                    // Attachments go into an item named with the literal "Attachment", where the
                    // other document writers use CommonItemLiterals.Attachment.
                    if (((GenericMessageItem)obj_Task).Attachments != null && ((GenericMessageItem)obj_Task).Attachments.Count > 0)
                    {
                        RTISelectedDoc = TaskDoc.CreateRichTextItem("Attachment");
                        for (int att = 0; att < ((GenericMessageItem)obj_Task).Attachments.Count; att++)
                        {
                            try
                            {
                                TORTEZA.SysMessagingItems.Attachment objAttachment = (TORTEZA.SysMessagingItems.Attachment)((GenericMessageItem)obj_Task).Attachments[att];
                                string currentDir = Path.GetDirectoryName(m_DestionationPath);
                                currentDir = currentDir + Path.DirectorySeparatorChar + "Attach";

                                if (!Directory.Exists(currentDir))
                                {
                                    Directory.CreateDirectory(currentDir);
                                }
                                currentDir = getAttachmentFilePath(currentDir, objAttachment.FileName);

                                byte[] stream = objAttachment.AsArray;
                                try
                                {
                                    File.WriteAllBytes(currentDir, stream);
                                }
                                catch (Exception e)
                                {
                                    m_objLogFile.LogError("LN8_5Writer", "assigningPropertiesToTaskDoc", "Exception in write bytes", e);
                                }

                                RTISelectedDoc.EmbedObject(EMBED_TYPE.EMBED_ATTACHMENT, "", currentDir, "Attachment");
                                if (File.Exists(currentDir))
                                {
                                    File.Delete(currentDir);
                                }
                            }
                            catch (Exception ex)
                            {
                                m_objLogFile.LogError("LN8_5Writer", "assigningPropertiesToTaskDoc", ex);
                            }

                        }
                    }


                    TaskDoc.Save(false, false, true);
                    // A folder named exactly "Tasks" is filed as "Task"; any other name, including
                    // "Inbox\Tasks", is kept.
                    if (p_replace == "Tasks")
                    {
                        p_replace = "Task";
                    }
                    m_MailNotesDatabase.EnableFolder(p_replace);
                    TaskDoc.PutInFolder(p_replace, true);

                }
                else
                {
                    flag = false;
                    m_objLogFile.LogError("LN8_5Writer", "assigningPropertiesToTaskDoc", "Document object is null");
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("LN8_5Writer", "assigningPropertiesToTaskDoc", ex);
                flag = false;
            }
            return flag;
        }
        #endregion

        #region assigningPropertiesToMailDoc
        /// <summary>
        /// This method is used to assign the values to Mail document
        /// </summary>
        /// <param name="MailDoc">Notes Document object</param>
        /// <param name="p_objMail">Mail object</param>
        /// <param name="p_replace">folder name</param>
        /// <returns>bool</returns>
        private bool assigningPropertiesToMailDoc(NotesDocument MailDoc, TORTEZA.SysMessagingItems.Mail p_objMail, string p_replace, string p_strFolder)
        {
            // Builds a memo from the mail object: recipients, body, sender, importance,
            // sensitivity, dates and attachments, then saves and files it. The read or unread
            // state decides the markRead argument of Save, and the COM objects used are released
            // before returning. Returns false for a null document or empty folder name, and when
            // saving fails in the paths described below.
            bool flag = true;
            try
            {

                NotesRichTextItem RTISelectedDoc = null;
                NotesEmbeddedObject selectedObject = null;
                if (MailDoc != null && !string.IsNullOrEmpty(p_replace))
                {
                    MailDoc = assigningPropertiesToMail(MailDoc, CommonItemLiterals.Subject, p_objMail.Subject);
                    string[] p_To;
                    // Recipient strings are split on ';' into multi-valued items: "a@x;b@y" gives
                    // two SendTo values. Empty strings add no item.
                    if (!string.IsNullOrEmpty(p_objMail.To))
                    {
                        p_To = p_objMail.To.Split(new char[] { ';' });
                        MailDoc = assigningPropertiesToMail(MailDoc, CommonMailLiterals.SendTo, p_To);
                    }
                    if (!string.IsNullOrEmpty(p_objMail.BCC))
                    {
                        string[] p_CC = p_objMail.BCC.Split(new char[] { ';' });
                        MailDoc = assigningPropertiesToMail(MailDoc, CommonMailLiterals.BlindCopyTo, p_CC);
                    }
                    if (!string.IsNullOrEmpty(p_objMail.CC))
                    {
                        string[] p_CC = p_objMail.CC.Split(new char[] { ';' });
                        MailDoc = assigningPropertiesToMail(MailDoc, CommonMailLiterals.CopyTo, p_CC);
                    }
                    // Plain text takes precedence; the HTML body is used only when the plain body
                    // is empty, and is streamed into a MIME entity named Body as text/html in
                    // UTF-8.
                    if (!string.IsNullOrEmpty(p_objMail.Body))
                    {
                        MailDoc.CreateRichTextItem(CommonItemLiterals.Body).AppendText(p_objMail.Body);
                    }
                    else if (string.IsNullOrEmpty(p_objMail.Body) && !string.IsNullOrEmpty(p_objMail.HTMLBody))
                    {
                        NotesStream streamSelectedDoc = null;
                        NotesStream streamSelect = m_LotusNotesSession.CreateStream();
                        streamSelect.WriteText(p_objMail.HTMLBody, EOL_TYPE.EOL_NONE);

                        NotesMIMEEntity mimeEntity = MailDoc.CreateMIMEEntity("Body");
                        streamSelectedDoc = streamSelect;
                        string mimeType = "text/html;charset=UTF-8";
                        mimeEntity.SetContentFromText(streamSelectedDoc, mimeType, MIME_ENCODING.ENC_NONE);

                    }

                    // With no sender address, the sender name is used and written back into
                    // p_objMail, so the caller's object changes.
                    if (string.IsNullOrEmpty(p_objMail.SenderEmailAddress) && !string.IsNullOrEmpty(p_objMail.SenderName))
                    {
                        p_objMail.SenderEmailAddress = p_objMail.SenderName;
                    }
                    MailDoc = assigningPropertiesToMail(MailDoc, CommonItemLiterals.From, p_objMail.SenderEmailAddress);
                    MailDoc = assigningPropertiesToMail(MailDoc, CommonItemLiterals.Form, CommonMailLiterals.Memo);
                    MailDoc = assigningPropertiesToMail(MailDoc, CommonItemLiterals.Type, CommonMailLiterals.Memo);
                    // Importance 0, 4 and 5 set the low delivery priority with Importance "3"; 1
                    // and 2 set high with "1". Any other value, including 3, adds neither item.
                    if ((int)p_objMail.Importance >= 0)
                    {

                        switch ((int)p_objMail.Importance)
                        {
                            case 0:
                            case 4:
                            case 5:
                                {
                                    MailDoc.AppendItemValue(CommonMailLiterals.DeliveryPriority, CommonMailLiterals.Importance_L);
                                    MailDoc.AppendItemValue(CommonMailLiterals.Importance, "3");
                                    break;
                                }
                            case 1:
                            case 2:
                                {
                                    MailDoc.AppendItemValue(CommonMailLiterals.DeliveryPriority, CommonMailLiterals.Importance_H);
                                    MailDoc.AppendItemValue(CommonMailLiterals.Importance, "1");
                                    break;
                                }
                        }
                    }
                    // Sensitivity 1, 2 and 3 each mark the memo private and confidential; 0 and
                    // other values add nothing.
                    if ((int)p_objMail.Sensitivity >= 0)
                    {

                        switch ((int)p_objMail.Sensitivity)
                        {
                            case 1:
                                {
                                    MailDoc.AppendItemValue(CommonMailLiterals.KeepPrivate, "1");
                                    MailDoc.AppendItemValue(CommonMailLiterals.OrgConfidential, "1");
                                    break;
                                }
                            case 2:
                                {
                                    MailDoc.AppendItemValue(CommonMailLiterals.KeepPrivate, "1");
                                    MailDoc.AppendItemValue(CommonMailLiterals.OrgConfidential, "1");
                                    break;
                                }
                            case 3:
                                {
                                    MailDoc.AppendItemValue(CommonMailLiterals.KeepPrivate, "1");
                                    MailDoc.AppendItemValue(CommonMailLiterals.OrgConfidential, "1");
                                    break;
                                }
                        }
                    }
                    // Form computation runs here, before the date items and attachments below are
                    // appended.
                    MailDoc.ComputeWithForm(true, false);



                    // The last segment of the uncleaned folder path picks the dates. "SENT" stores
                    // the sent time as PostedDate; "DRAFTS" stores the creation time as created
                    // and display dates; anything else stores the received time and, when set, the
                    // sent time. Example: "Archive\Sent" uses the SENT case, "Sent Items" the
                    // default.
                    string[] folderName = p_strFolder.Split('\\');

                    if (!string.IsNullOrEmpty(folderName[folderName.Length - 1]))
                    {
                        switch (folderName[folderName.Length - 1].ToUpper())
                        {
                            case "SENT":
                                MailDoc.AppendItemValue(CommonMailLiterals.PostedDate, p_objMail.SentOn);
                                break;
                            case "DRAFTS":
                                MailDoc.AppendItemValue(CommonMailLiterals.DocCreatedDate, p_objMail.CreationTime);
                                MailDoc.AppendItemValue(CommonMailLiterals.DisplayDate, p_objMail.CreationTime);
                                break;
                            default:
                                MailDoc.AppendItemValue(CommonMailLiterals.DeliveredDate, p_objMail.ReceivedDateTime);
                                if (p_objMail.SentOn != DateTime.MinValue)
                                {
                                    MailDoc.AppendItemValue(CommonMailLiterals.PostedDate, p_objMail.SentOn);
                                }
                                break;
                        }
                    }


                    // Attachments follow the shared pattern: temporary file in the Attach folder,
                    // embed, delete, and log-and-continue on failure.
                    if (((GenericMessageItem)p_objMail).Attachments != null && ((GenericMessageItem)p_objMail).Attachments.Count > 0)
                    {
                        RTISelectedDoc = MailDoc.CreateRichTextItem(CommonItemLiterals.Attachment);
                        for (int att = 0; att < ((GenericMessageItem)p_objMail).Attachments.Count; att++)
                        {
                            try
                            {
                                TORTEZA.SysMessagingItems.Attachment objAttachment = (TORTEZA.SysMessagingItems.Attachment)((GenericMessageItem)p_objMail).Attachments[att];
                                string currentDir = Path.GetDirectoryName(m_DestionationPath);
                                currentDir = currentDir + Path.DirectorySeparatorChar + "Attach";

                                if (!Directory.Exists(currentDir))
                                {
                                    Directory.CreateDirectory(currentDir);
                                }
                                currentDir = getAttachmentFilePath(currentDir, objAttachment.FileName);

                                byte[] stream = objAttachment.AsArray;
                                try
                                {
                                    File.WriteAllBytes(currentDir, stream);
                                }
                                catch (Exception e)
                                {
                                    m_objLogFile.LogError("LN8_5Writer", "assigningPropertiesToMailDoc", "Exception in write bytes", e);
                                }

                                // selectedObject keeps the last embedded object so it can be
                                // released after saving.
                                selectedObject = RTISelectedDoc.EmbedObject(EMBED_TYPE.EMBED_ATTACHMENT, "", currentDir, CommonItemLiterals.Attachment);
                                if (File.Exists(currentDir))
                                {
                                    File.Delete(currentDir);
                                }


                            }
                            catch (Exception ex)
                            {
                                ((GenericMessageItem)p_objMail).Attachments[att].ToString();
                                m_objLogFile.LogError("LN8_5Writer", "assigningPropertiesToMailDoc", ex);
                            }
                        }
                    }

                    // Save(force, createResponse, markRead): an unread mail is saved with markRead
                    // false so it stays unread, and a read mail with true. A failure in the unread
                    // branch returns false.
                    if (p_objMail.UnRead)
                    {
                        try
                        {
                            MailDoc.Save(false, false, false);
                            m_MailNotesDatabase.EnableFolder(p_replace);
                            MailDoc.PutInFolder(p_replace, true);
                        }
                        catch (Exception ex)
                        {
                            flag = false;
                            m_objLogFile.LogError("LN8_5Writer", "assigningPropertiesToMailDoc", ex);
                        }
                    }
                    else
                    {
                        try
                        {
                            MailDoc.Save(false, false, true);
                            this.m_MailNotesDatabase.EnableFolder(p_replace);
                            MailDoc.PutInFolder(p_replace, true);
                        }
                        catch (Exception ex)
                        {
                            // If saving or filing a read mail throws, the "My Emails" folder is
                            // enabled and PutInFolder is tried again with p_replace. When that
                            // succeeds the method still returns true; when it throws, the outer
                            // catch returns false.
                            string strCustPath = @"My Emails";
                            m_MailNotesDatabase.EnableFolder(strCustPath);
                            MailDoc.PutInFolder(p_replace, true);

                            m_objLogFile.LogError("LN8_5Writer", "assigningPropertiesToMailDoc", ex.Message.ToString());
                        }
                    }

                }
                else
                {
                    flag = false;
                    m_objLogFile.LogError("LN8_5Writer", "assigningPropertiesToMailDoc", "Document object is null or folder path null");
                }

                try
                {
                    // The document is released here, so callers must not use it after this method.
                    // Errors from the releases are ignored.
                    Marshal.ReleaseComObject(MailDoc);
                    if (selectedObject != null)
                        Marshal.ReleaseComObject(selectedObject);
                    if (RTISelectedDoc != null)
                        Marshal.ReleaseComObject(RTISelectedDoc);
                }
                catch (Exception ex)
                { }

            }
            catch (Exception ex)
            {
                ex.Message.Contains("Notes error: The destination network is unreachable");
                flag = false;

                m_objLogFile.LogError("LN8_5Writer", "assigningPropertiesToMailDoc", ex);
            }
            return flag;
        }
        #endregion

        #region assigningPropertiesToCalDoc
        /// <summary>
        /// This method is used to assign the values to Calendar document
        /// </summary>
        /// <param name="CalDoc">Notes Document object</param>
        /// <param name="p_objCal">CalendarItem object</param>
        /// <param name="p_replace">folder name</param>
        /// <returns>bool</returns>
        private bool assigningPropertiesToCalDoc(NotesDocument CalDoc, AppointmentItem p_objCal, string p_replace)
        {
            // Builds an Appointment document with people, location, categories, start and end
            // times, reminder, recurrence and attachments, then computes with the form, saves it
            // as read and files it. Returns false for a null document, an empty folder name or any
            // exception outside the attachment loop.
            bool flag = true;
            try
            {

                NotesRichTextItem RTISelectedDoc = null;
                NotesEmbeddedObject selectedObject = null;
                if (CalDoc != null && !string.IsNullOrEmpty(p_replace))
                {
                    CalDoc = assigningPropertiesToMail(CalDoc, CommonItemLiterals.Subject, p_objCal.Subject);
                    // The body is appended even when it is empty.
                    CalDoc.CreateRichTextItem(CommonItemLiterals.Body).AppendText(p_objCal.Body);

                    // The sender fills From, Chair and AltChair; CC and BCC are written as single
                    // strings, not split like the attendee lists below.
                    CalDoc = assigningPropertiesToMail(CalDoc, CommonItemLiterals.From, p_objCal.SenderEmailAddress);
                    CalDoc = assigningPropertiesToMail(CalDoc, CommonCalLiterals.AltChair, p_objCal.SenderEmailAddress);
                    CalDoc = assigningPropertiesToMail(CalDoc, CommonCalLiterals.Chair, p_objCal.SenderEmailAddress);
                    CalDoc = assigningPropertiesToMail(CalDoc, CommonCalLiterals.CopyTo, p_objCal.CC);
                    CalDoc = assigningPropertiesToMail(CalDoc, CommonCalLiterals.BlindCopyTo, p_objCal.BCC);
                    CalDoc = assigningPropertiesToMail(CalDoc, CommonItemLiterals.Form, "Appointment");
                    CalDoc = assigningPropertiesToMail(CalDoc, CommonItemLiterals.Type, "Appointment");
                    // Resources become FYI attendees, each ';'-separated name a separate value in
                    // four parallel items.
                    if (p_objCal.Resources != null && p_objCal.Resources != "")
                    {
                        string[] FYIAttendees = p_objCal.Resources.Split(new char[] { ';' });
                        CalDoc = assigningPropertiesToMail(CalDoc, CommonCalLiterals.AltFYINames, FYIAttendees);
                        CalDoc = assigningPropertiesToMail(CalDoc, CommonCalLiterals.FYIAttendees, FYIAttendees);
                        CalDoc = assigningPropertiesToMail(CalDoc, CommonCalLiterals.INetFYINames, FYIAttendees);
                        CalDoc = assigningPropertiesToMail(CalDoc, CommonCalLiterals.tmpFYIAttendees, FYIAttendees);

                    }
                    if (!string.IsNullOrEmpty(p_objCal.RequiredAttendees))
                    {
                        string[] RequiredAttendees = p_objCal.RequiredAttendees.Split(new char[] { ';' });
                        CalDoc = assigningPropertiesToMail(CalDoc, CommonCalLiterals.RequiredAttendees, RequiredAttendees);
                        CalDoc = assigningPropertiesToMail(CalDoc, CommonCalLiterals.AltRequiredNames, RequiredAttendees);
                        CalDoc = assigningPropertiesToMail(CalDoc, CommonCalLiterals.INetRequiredNames, RequiredAttendees);
                        CalDoc = assigningPropertiesToMail(CalDoc, CommonCalLiterals.tmpRequiredAttendees, RequiredAttendees);

                    }
                    if (!string.IsNullOrEmpty(p_objCal.OptionalAttendees))
                    {
                        string[] OptionalAttendees = p_objCal.OptionalAttendees.Split(new char[] { ';' });
                        CalDoc = assigningPropertiesToMail(CalDoc, CommonCalLiterals.AltOptionalNames, OptionalAttendees);
                        CalDoc = assigningPropertiesToMail(CalDoc, CommonCalLiterals.INetOptionalNames, OptionalAttendees);
                        CalDoc = assigningPropertiesToMail(CalDoc, CommonCalLiterals.tmpOptionalAttendees, OptionalAttendees);
                    }
                    // AppointmentType "0" is stored for every appointment written here.
                    CalDoc.AppendItemValue(CommonCalLiterals.AppointmentType, "0");
                    CalDoc = assigningPropertiesToMail(CalDoc, CommonCalLiterals.Location, p_objCal.Location);
                    CalDoc = assigningPropertiesToMail(CalDoc, CommonItemLiterals.Categories, p_objCal.Categories);
                    // Start fills four items and End three, all stored as date-time values.
                    CalDoc.AppendItemValue(CommonItemLiterals.CalendarDateTime, p_objCal.Start);
                    CalDoc.AppendItemValue(CommonItemLiterals.STARTDATETIME, p_objCal.Start);
                    CalDoc.AppendItemValue(CommonItemLiterals.EndDateTime, p_objCal.End);
                    CalDoc.AppendItemValue(CommonItemLiterals.STARTDATE, p_objCal.Start);
                    CalDoc.AppendItemValue(CommonItemLiterals.EndDate, p_objCal.End);
                    CalDoc.AppendItemValue(CommonItemLiterals.StartTime, p_objCal.Start);
                    CalDoc.AppendItemValue(CommonItemLiterals.EndTime, p_objCal.End);
                    // A set reminder stores Alarm "1", the offset in minutes and the unit "M".
                    if (p_objCal.ReminderSet)
                    {
                        CalDoc = assigningPropertiesToMail(CalDoc, CommonCalLiterals.Alarm, "1");
                        CalDoc.AppendItemValue(CommonCalLiterals.AlarmOffset, p_objCal.ReminderMinutesBeforeStart);
                        CalDoc.AppendItemValue(CommonCalLiterals.AlarmUnit, "M");

                    }
                    // Recurrence items are appended before ComputeWithForm runs further down.
                    setReccurringEntries(ref CalDoc, p_objCal);
                    if (((GenericMessageItem)p_objCal).Attachments != null && ((GenericMessageItem)p_objCal).Attachments.Count > 0)
                    {
                        RTISelectedDoc = CalDoc.CreateRichTextItem(CommonItemLiterals.Attachment);
                        for (int att = 0; att < ((GenericMessageItem)p_objCal).Attachments.Count; att++)
                        {
                            try
                            {
                                TORTEZA.SysMessagingItems.Attachment objAttachment = (TORTEZA.SysMessagingItems.Attachment)((GenericMessageItem)p_objCal).Attachments[att];
                                string currentDir = Path.GetDirectoryName(m_DestionationPath);
                                currentDir = currentDir + Path.DirectorySeparatorChar + "Attach";

                                if (!Directory.Exists(currentDir))
                                {
                                    Directory.CreateDirectory(currentDir);
                                }
                                currentDir = getAttachmentFilePath(currentDir, objAttachment.FileName);

                                byte[] stream = objAttachment.AsArray;

                                try
                                {
                                    File.WriteAllBytes(currentDir, stream);
                                }
                                catch (Exception e)
                                {
                                    m_objLogFile.LogError("LN8_5Writer", "assigningPropertiesToCalDoc", "Exception in write bytes", e);
                                }
                                selectedObject = RTISelectedDoc.EmbedObject(EMBED_TYPE.EMBED_ATTACHMENT, "", currentDir, CommonItemLiterals.Attachment);
                                if (File.Exists(currentDir))
                                {
                                    File.Delete(currentDir);
                                }

                            }
                            catch (Exception ex)
                            {
                                m_objLogFile.LogError("LN8_5Writer", "assigningPropertiesToCalDoc", ex);
                            }

                        }
                    }

                    CalDoc.ComputeWithForm(true, false);
                    CalDoc.Save(false, false, true);
                    m_MailNotesDatabase.EnableFolder(p_replace);
                    CalDoc.PutInFolder(p_replace, true);
                }
                else
                {
                    flag = false;

                    m_objLogFile.LogError("LN8_5Writer", "assigningPropertiesToCalDoc", "Document object is null or folder path is null");
                }
                // Each object is released only when it is a COM object, since ReleaseComObject
                // throws for other objects.
                if (Marshal.IsComObject(CalDoc))
                    Marshal.ReleaseComObject(CalDoc);
                if (selectedObject != null && Marshal.IsComObject(selectedObject))
                    Marshal.ReleaseComObject(selectedObject);
                if (RTISelectedDoc != null && Marshal.IsComObject(RTISelectedDoc))
                    Marshal.ReleaseComObject(RTISelectedDoc);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("LN8_5Writer", "assigningPropertiesToCalDoc", ex);
                flag = false;
            }
            return flag;
        }
        #endregion

        #region assigningPropertiesToJourDoc
        /// <summary>
        /// This method is used to assign the values to Journal document
        /// </summary>
        /// <param name="MailDoc">Notes Document object</param>
        /// <param name="p_objJournal">JournalItem object</param>
        /// <param name="p_replace">folder name</param>
        /// <returns>bool</returns>
        private bool assigningPropertiesToJourDoc(NotesDocument MailDoc, JournalItem p_objJournal, string p_replace)
        {
            // Fills a journal entry document. Body is a plain text item, not rich text, and the
            // start and creation times are stored as strings formatted in the current culture.
            // Unlike the other document writers, the folder is enabled in the journal database.
            // Returns false for a null document, an empty folder name or an exception outside the
            // attachment loop.
            NotesRichTextItem RTISelectedDoc = null;
            bool flag = true;
            try
            {

                if (MailDoc != null && !string.IsNullOrEmpty(p_replace))
                {
                    MailDoc = assigningPropertiesToMail(MailDoc, CommonItemLiterals.Type, CommonJournalLiterals.JournalEntry);
                    MailDoc = assigningPropertiesToMail(MailDoc, CommonItemLiterals.Form, CommonJournalLiterals.JournalEntry);
                    MailDoc = assigningPropertiesToMail(MailDoc, CommonItemLiterals.Subject, p_objJournal.Subject);
                    MailDoc = assigningPropertiesToMail(MailDoc, CommonItemLiterals.Body, p_objJournal.Body);
                    MailDoc = assigningPropertiesToMail(MailDoc, CommonJournalLiterals.DairyDate, p_objJournal.Start.ToString());
                    MailDoc = assigningPropertiesToMail(MailDoc, CommonJournalLiterals.TimeCreated, p_objJournal.CreationTime.ToString());
                    MailDoc = assigningPropertiesToMail(MailDoc, CommonItemLiterals.Categories, p_objJournal.Categories);
                    if (((GenericMessageItem)p_objJournal).Attachments != null && ((GenericMessageItem)p_objJournal).Attachments.Count > 0)
                    {
                        RTISelectedDoc = MailDoc.CreateRichTextItem(CommonItemLiterals.Attachment);
                        for (int att = 0; att < ((GenericMessageItem)p_objJournal).Attachments.Count; att++)
                        {
                            try
                            {
                                TORTEZA.SysMessagingItems.Attachment objAttachment = (TORTEZA.SysMessagingItems.Attachment)((GenericMessageItem)p_objJournal).Attachments[att];
                                string currentDir = Path.GetDirectoryName(m_DestionationPath);
                                currentDir = currentDir + Path.DirectorySeparatorChar + "Attach";
                                if (!Directory.Exists(currentDir))
                                {
                                    Directory.CreateDirectory(currentDir);
                                }
                                currentDir = getAttachmentFilePath(currentDir, objAttachment.FileName);

                                byte[] stream = objAttachment.AsArray;

                                try
                                {
                                    File.WriteAllBytes(currentDir, stream);
                                }
                                catch (Exception e)
                                {
                                    m_objLogFile.LogError("LN8_5Writer", "assigningPropertiesToJourDoc", "Exception in write bytes", e);
                                }

                                RTISelectedDoc.EmbedObject(EMBED_TYPE.EMBED_ATTACHMENT, "", currentDir, CommonItemLiterals.Attachment);
                                if (File.Exists(currentDir))
                                {
                                    File.Delete(currentDir);
                                }

                            }
                            catch (Exception ex)
                            {
                                m_objLogFile.LogError("LN8_5Writer", "assigningPropertiesToJourDoc", ex);
                            }
                        }
                    }

                    MailDoc.Save(false, false, true);
                    m_JornalNotesDatabase.EnableFolder(p_replace);
                    MailDoc.PutInFolder(p_replace, true);


                }
                else
                {
                    flag = false;
                    m_objLogFile.LogError("LN8_5Writer", "assigningPropertiesToJourDoc", "Document object is null or folder path is null");
                }
            }
            catch (Exception ex)
            {
                flag = false;
                m_objLogFile.LogError("LN8_5Writer", "assigningPropertiesToJourDoc", ex);
            }
            return flag;
        }
        #endregion


        #region assigningPropertiesToMail
        /// <summary>
        /// This method is used to assign a field value to a document
        /// </summary>
        /// <param name="MailDoc">Notes Document object</param>
        /// <param name="p_fieldName">Mail  Fields Name</param>
        /// <param name="p_fieldValue">Mail Fields Valuee</param>
        /// <returns>NotesDocument</returns>
        private NotesDocument assigningPropertiesToMail(NotesDocument MailDoc, string p_fieldName, string p_fieldValue)
        {
            // Appends one text item and returns the same document, so callers can chain the
            // assignments. Null or empty values are skipped and logged. AppendItemValue adds a new
            // item rather than replacing one of the same name, so repeated calls for one name
            // leave several items.
            try
            {
                if (!string.IsNullOrEmpty(p_fieldValue))
                {
                    MailDoc.AppendItemValue(p_fieldName, p_fieldValue);
                }
                else
                {
                    m_objLogFile.LogError("LN8_5Writer", "assigningPropertiesToMail", "field value null " + p_fieldName);
                }

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("LN8_5Writer", "assigningPropertiesToMail", ex);
            }
            return MailDoc;
        }
        #endregion

        /// <summary>
        /// This method is used to assign a multi-value field to a document
        /// </summary>
        /// <param name="MailDoc">Notes Document object</param>
        /// <param name="p_fieldName">Mail  Fields Name</param>
        /// <param name="p_fieldValue">Mail Fields Valuee</param>
        /// <returns>NotesDocument</returns>
        private NotesDocument assigningPropertiesToMail(NotesDocument MailDoc, string p_fieldName, string[] p_fieldValue)
        {
            // Array version without the empty check: any array is appended, even one holding empty
            // strings, such as the result of splitting "a;".
            try
            {
                MailDoc.AppendItemValue(p_fieldName, p_fieldValue);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("LN8_5Writer", "assigningPropertiesToMail(field array)", ex);
            }
            return MailDoc;
        }
        #region readRegistry
        /// <summary>
        /// This method is used to Read the registry path of Lotus Notes
        /// </summary>
        /// <returns>string</returns>
        private static string readRegistry()
        {
            // Returns the data of the first value under
            // HKEY_CLASSES_ROOT\Lotus.NotesSession\CurVer, or null when the key has no values or
            // reading fails. A missing key throws VersionNull, which is rethrown;
            // loadDominoAssembly treats a null or empty result the same way.
            string pathToLoad = null;

            string p_classesroot = "Lotus.NotesSession\\CurVer";
            try
            {

                // Check registry entry for Domino/Notes profile


                RegistryKey rkFileKey = Registry.ClassesRoot.OpenSubKey(p_classesroot);
                if (rkFileKey == null)
                {
                    // using this as this specific error of NULL version isn't specified in NSFErrorCode
                    throw new NSFWriterException(NSFErrorCode.VersionNull);
                }
                string[] listName = rkFileKey.GetValueNames();
                // The loop stops after the first value name, so only one value is read; with no
                // value names it never runs.
                for (int i = 0; i < listName.Length; i++)
                {
                    string strVersionKey = listName[i];
                    pathToLoad = rkFileKey.GetValue(strVersionKey).ToString();

                    break;
                }
            }
            catch (NSFWriterException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("LN8_5Writer", "readRegistry", ex);
            }
            return pathToLoad;
        }

        #endregion

        #region RegisterCOMdll
        /// <summary>
        /// This method is used to Registering the DLL Lotus Notes
        /// </summary>
        /// <param name="dllName">Name of the COM DLL</param>
        /// <returns>bool</returns>
        internal static bool RegisterCOMdll(string dllName)
        {
            // Copies the DLL named by dllName and four support files from this assembly's folder
            // into the Notes directory from the HKLM Software\Lotus\Notes Path value, then
            // registers the DLL silently with regsvr32. Absent source files are skipped, and an
            // existing destination file is overwritten. Returns true once regsvr32 has exited,
            // whatever its exit code; a missing Path value makes ToString throw, so the method
            // returns false.
            try
            {
                string source = System.IO.Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), dllName);
                object objvalue = Microsoft.Win32.Registry.GetValue("HKEY_LOCAL_MACHINE\\Software\\Lotus\\Notes\\", "Path", null);
                // The DLL named by dllName is stored under a fixed file name at the destination,
                // and that fixed name is what regsvr32 registers.
                string destination = System.IO.Path.Combine(objvalue.ToString(), "PrinoVexLNWriter.dll");
                if (File.Exists(source))
                {
                    File.Copy(source, destination, true);
                }

                source = System.IO.Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "lcppn.dll");
                destination = System.IO.Path.Combine(objvalue.ToString(), "lcppn.dll");
                if (File.Exists(source))
                {
                    File.Copy(source, destination, true);
                }

                source = System.IO.Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "ChilkatRelDll.lib");
                destination = System.IO.Path.Combine(objvalue.ToString(), "ChilkatRelDll.lib");
                if (File.Exists(source))
                {
                    File.Copy(source, destination, true);
                }

                source = System.IO.Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "CkBaseRelDll.lib");
                destination = System.IO.Path.Combine(objvalue.ToString(), "CkBaseRelDll.lib");
                if (File.Exists(source))
                {
                    File.Copy(source, destination, true);
                }

                source = System.IO.Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "lcppn80.dll");
                destination = System.IO.Path.Combine(objvalue.ToString(), "lcppn80.dll");
                if (File.Exists(source))
                {
                    File.Copy(source, destination, true);
                }

                destination = System.IO.Path.Combine(objvalue.ToString(), "PrinoVexLNWriter.dll");
                string args = "/s " + "\"" + destination + "\"";
                Process process = new Process();
                process.StartInfo.FileName = "regsvr32.exe";
                process.StartInfo.Arguments = args;
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.CreateNoWindow = true;
                process.StartInfo.RedirectStandardOutput = true;
                process.Start();
                // WaitForExit blocks until registration ends, so the method returns only after
                // regsvr32 has finished.
                process.WaitForExit();
                process.Close();

                return true;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("LN8_5Writer", "RegisterCOMdll", ex);
                return false;
            }
        }
        #endregion

        /// <summary>
        /// Copies nlsxbe.dll and then the writer DLL from this assembly's folder into
        /// strLotusNotesPath, registering each with a silent regsvr32 run in that order. Both
        /// registrations run even when a copy was skipped because its source was absent. Returns
        /// true after both processes exit, whatever their exit codes; any exception is logged and
        /// returns false.
        /// </summary>
        private static bool RegisterLNCOM(string strLotusNotesPath)
        {
            bool flag = false;
            try
            {

                string destination = System.IO.Path.Combine(strLotusNotesPath, "nlsxbe.dll");
                string source = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                if (File.Exists(System.IO.Path.Combine(source, "nlsxbe.dll")))
                {
                    File.Copy(System.IO.Path.Combine(source, "nlsxbe.dll"), destination, true);
                }
                string args = "/s " + "\"" + destination + "\"";
                Process process = new Process();
                process.StartInfo.FileName = "regsvr32.exe";
                process.StartInfo.Arguments = args;
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.CreateNoWindow = true;
                process.StartInfo.RedirectStandardOutput = true;
                process.Start();
                process.WaitForExit();
                process.Close();

                destination = System.IO.Path.Combine(strLotusNotesPath, "PrinoVexLNWriter.dll");
                source = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                if (File.Exists(System.IO.Path.Combine(source, "PrinoVexLNWriter.dll")))
                {
                    File.Copy(System.IO.Path.Combine(source, "PrinoVexLNWriter.dll"), destination, true);
                }
                args = "/s " + "\"" + destination + "\"";
                Process process1 = new Process();
                process1.StartInfo.FileName = "regsvr32.exe";
                process1.StartInfo.Arguments = args;
                process1.StartInfo.UseShellExecute = false;
                process1.StartInfo.CreateNoWindow = true;
                process1.StartInfo.RedirectStandardOutput = true;
                process1.Start();
                process1.WaitForExit();
                process1.Close();
                flag = true;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("LN8_5Writer", "RegisterLNCOM", ex);
            }
            return flag;
        }


        #region loadDominoAssembly
        /// <summary>
        /// This method is used to load Domino Assembly from it interop dll
        /// </summary>
        internal static void loadDominoAssembly()
        {
            // Creates the static NotesSession once per process and must run before a writer is
            // constructed. It reads the registered version, loads Interop.Domino.dll, finds the
            // type named NotesSessionClass, creates and initializes it, then opens the mail
            // template as a check. A missing or empty registry version throws VersionNull.
            // Failures creating or initializing the session are only logged, leaving it null, so
            // the constructor later throws SessionNull.
            try
            {
                if (m_LotusNotesSession == null)
                {
                    string pathToLoad = readRegistry();
                    if (!string.IsNullOrEmpty(pathToLoad))
                    {
                        // A missing Interop.Domino.dll makes LoadFrom throw; the outer catch logs
                        // it, and the session stays null.
                        Assembly assemblyInstance = Assembly.LoadFrom(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Interop.Domino.dll"));
                        if (assemblyInstance == null)
                        {
                            return;
                        }

                        Type[] AllTypes = assemblyInstance.GetTypes();

                        Type type = null;
                        string locationsForDLLS = null;

                        // When no type has that name, type stays null and Activator.CreateInstance
                        // throws ArgumentNullException, which the inner catch logs.
                        foreach (Type item in AllTypes)
                        {
                            if (item.Name == "NotesSessionClass")
                            {
                                type = item;

                                break;
                            }
                        }

                        try
                        {
                            m_LotusNotesSession = (NotesSession)Activator.CreateInstance(type);

                            // Initialize receives null, the value of locationsForDLLS.
                            m_LotusNotesSession.Initialize(locationsForDLLS);
                            string staticpath = CommonMessageLiterals.MailTemplate;
                            string env = m_LotusNotesSession.GetEnvironmentString(staticpath, true);
                            // If opening the template throws, m_LotusNotesSession has already been
                            // assigned, so the session stays available despite the logged error.
                            NotesDatabase m_db = m_LotusNotesSession.GetDatabase("", env.Trim(), false);


                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.LogError("LN8_5Writer", "loadDominoAssembly", ex);
                        }
                    }
                    else
                    {
                        throw new NSFWriterException(NSFErrorCode.VersionNull);
                    }
                }
            }
            catch (NSFWriterException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("LN8_5Writer", "loadDominoAssembly", ex);
            }
        }
        #endregion

        #region replaceCharacters
        /// <summary>
        /// Replaces the percent-encoded backslash, percent sign and slash (%5C, %25, %2F) with
        /// underscores. Only the upper-case forms match: "A%2FB" becomes "A_B", but "A%2fB" is
        /// unchanged. A null input throws inside the try, so an empty string is returned.
        /// </summary>
        private string replaceCharacters(string p_TrimText)
        {
            string ReplaceText = "";
            try
            {
                ReplaceText = p_TrimText.Replace("%5C", "_");
                if (ReplaceText.Contains("%25"))
                {
                    ReplaceText = ReplaceText.Replace("%25", "_");
                }
                if (ReplaceText.Contains("%2F"))
                {
                    ReplaceText = ReplaceText.Replace("%2F", "_");
                }

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("LN8_5Writer", "replaceCharacters", ex);
            }

            return ReplaceText;
        }
        #endregion

        #region CalculateWday
        /// <summary>
        /// Turns a seven-slot day flag array into day-index strings appended as the multi-valued
        /// RepeatAdjust item. count must equal the number of slots set to 1, as getWeekDay reports
        /// it. Example: {0,1,0,1,0,0,0} with count 2 appends {"1","3"}. A smaller count makes the
        /// write past the end throw, so nothing is appended; a larger one leaves null entries.
        /// </summary>
        private void CalculateWday(int[] arr, ref NotesDocument CalDoc, int count)
        {
            string[] mTag = new string[count];
            int r = 0;
            try
            {
                for (int i = 0; i < arr.Length; i++)
                {
                    // Slots beyond index 6 match no case and are ignored.
                    switch (i)
                    {
                        case 0:
                            if (arr[i] == 1)
                            {
                                mTag[r] = "0";
                                r++;
                            }
                            break;
                        case 1:
                            if (arr[i] == 1)
                            {
                                mTag[r] = "1";
                                r++;
                            }
                            break;
                        case 2:
                            if (arr[i] == 1)
                            {
                                mTag[r] = "2";
                                r++;
                            }
                            break;
                        case 3:
                            if (arr[i] == 1)
                            {
                                mTag[r] = "3";
                                r++;
                            }
                            break;
                        case 4:
                            if (arr[i] == 1)
                            {
                                mTag[r] = "4";
                                r++;
                            }
                            break;
                        case 5:
                            if (arr[i] == 1)
                            {
                                mTag[r] = "5";
                                r++;
                            }
                            break;
                        case 6:
                            if (arr[i] == 1)
                            {
                                mTag[r] = "6";
                                r++;
                            }
                            break;
                    }
                }
                CalDoc.AppendItemValue(CommonCalLiterals.RepeatAdjust, mTag);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("LN8_5Writer", "CalculateWday", ex);
            }
        }
        #endregion

        #region setReccurringEntries
        /// <summary>
        /// Appends recurrence items for an appointment that has a RecurrenceObject; without one
        /// nothing is added. Repeats and OrgRepeats are set to "1". The pattern chooses the unit:
        /// "D" daily, "W" weekly, "MD" monthly by date, "MP" monthly by position, "YD" yearly, each
        /// with its interval, occurrence count, for-unit and ending rule. The end date goes to both
        /// RepeatEndDates and RepeatUntil.
        /// </summary>
        private void setReccurringEntries(ref NotesDocument CalDoc, AppointmentItem p_objCal)
        {
            try
            {
                Recurrence Reccurence_Record = p_objCal.RecurrenceObject;
                if (Reccurence_Record != null)
                {
                    CalDoc.AppendItemValue(CommonCalLiterals.Repeats, "1");
                    CalDoc.AppendItemValue(CommonCalLiterals.OrgRepeats, "1");
                    switch (Reccurence_Record.RecurrencePattern)
                    {
                        case RecType.RecursDaily:
                            CalDoc.AppendItemValue(CommonCalLiterals.RepeatFor, Reccurence_Record.DailyRecurrence.Occurrence);
                            CalDoc.AppendItemValue(CommonCalLiterals.RepeatUnit, "D");
                            CalDoc.AppendItemValue(CommonCalLiterals.RepeatInterval, Reccurence_Record.DailyRecurrence.Interval.ToString());
                            // An empty RepeatforUnit falls back to the pattern's own unit letter,
                            // here "D".
                            if (string.IsNullOrEmpty(Reccurence_Record.DailyRecurrence.RepeatforUnit))
                            {
                                CalDoc.AppendItemValue(CommonCalLiterals.RepeatForUnit, "D");
                            }
                            else
                            {
                                CalDoc.AppendItemValue(CommonCalLiterals.RepeatForUnit, Reccurence_Record.DailyRecurrence.RepeatforUnit);
                            }
                            // NoEndDate selects RepeatHow_U; a recurrence with an end selects
                            // RepeatHow_F.
                            if (Reccurence_Record.DailyRecurrence.NoEndDate == true)
                            {
                                CalDoc.AppendItemValue(CommonCalLiterals.RepeatHow, CommonCalLiterals.RepeatHow_U);
                            }
                            else
                            {
                                CalDoc.AppendItemValue(CommonCalLiterals.RepeatHow, CommonCalLiterals.RepeatHow_F);
                            }
                            break;
                        case RecType.RecursWeekly:
                            CalDoc.AppendItemValue(CommonCalLiterals.RepeatUnit, "W");
                            CalDoc.AppendItemValue(CommonCalLiterals.RepeatFor, Reccurence_Record.WeeklyRecurrence.Occurrence);
                            CalDoc.AppendItemValue(CommonCalLiterals.RepeatInterval, Reccurence_Record.WeeklyRecurrence.Interval);
                            // WeekDays is appended as stored on the recurrence object, without
                            // conversion.
                            CalDoc.AppendItemValue(CommonCalLiterals.RepeatAdjust, Reccurence_Record.WeeklyRecurrence.WeekDays);
                            if (string.IsNullOrEmpty(Reccurence_Record.WeeklyRecurrence.RepeatforUnit))
                            {
                                CalDoc.AppendItemValue(CommonCalLiterals.RepeatForUnit, "W");
                            }
                            else
                            {
                                CalDoc.AppendItemValue(CommonCalLiterals.RepeatForUnit, Reccurence_Record.WeeklyRecurrence.RepeatforUnit);
                            }
                            if (Reccurence_Record.WeeklyRecurrence.NoEndDate == true)
                            {
                                CalDoc.AppendItemValue(CommonCalLiterals.RepeatHow, CommonCalLiterals.RepeatHow_U);
                            }
                            else
                            {
                                CalDoc.AppendItemValue(CommonCalLiterals.RepeatHow, CommonCalLiterals.RepeatHow_F);
                            }
                            break;
                        case RecType.RecursMonthly:
                            // By-date monthly recurrences store the day of the month; every other
                            // subtype is treated as by-position and stores Week_Day.
                            if (Reccurence_Record.MonthlyRecurrence.RecSubType == RecSubType.RecursMthByDate)
                            {
                                CalDoc.AppendItemValue(CommonCalLiterals.RepeatUnit, "MD");
                                CalDoc.AppendItemValue(CommonCalLiterals.RepeatAdjust, Reccurence_Record.MonthlyRecurrence.DayOfMonth);
                            }
                            else
                            {
                                CalDoc.AppendItemValue(CommonCalLiterals.RepeatUnit, "MP");
                                CalDoc.AppendItemValue(CommonCalLiterals.RepeatAdjust, Reccurence_Record.MonthlyRecurrence.Week_Day);
                            }
                            if (string.IsNullOrEmpty(Reccurence_Record.MonthlyRecurrence.RepeatforUnit))
                            {
                                CalDoc.AppendItemValue(CommonCalLiterals.RepeatForUnit, "M");
                            }
                            else
                            {
                                CalDoc.AppendItemValue(CommonCalLiterals.RepeatForUnit, Reccurence_Record.MonthlyRecurrence.RepeatforUnit);
                            }
                            CalDoc.AppendItemValue(CommonCalLiterals.RepeatFor, Reccurence_Record.MonthlyRecurrence.Occurrence);
                            CalDoc.AppendItemValue(CommonCalLiterals.RepeatForUnit, Reccurence_Record.MonthlyRecurrence.RepeatforUnit);
                            CalDoc.AppendItemValue(CommonCalLiterals.RepeatInterval, Reccurence_Record.MonthlyRecurrence.Interval);
                            if (Reccurence_Record.MonthlyRecurrence.NoEndDate == true)
                            {
                                CalDoc.AppendItemValue(CommonCalLiterals.RepeatHow, CommonCalLiterals.RepeatHow_U);
                            }
                            else
                            {
                                CalDoc.AppendItemValue(CommonCalLiterals.RepeatHow, CommonCalLiterals.RepeatHow_F);
                            }
                            break;
                        case RecType.RecursYearly:
                            CalDoc.AppendItemValue(CommonCalLiterals.RepeatFor, Reccurence_Record.YearlyRecurrence.Occurrence);
                            CalDoc.AppendItemValue(CommonCalLiterals.RepeatForUnit, Reccurence_Record.YearlyRecurrence.RepeatforUnit);
                            CalDoc.AppendItemValue(CommonCalLiterals.RepeatUnit, "YD");
                            CalDoc.AppendItemValue(CommonCalLiterals.RepeatInterval, Reccurence_Record.YearlyRecurrence.Interval);
                            if (Reccurence_Record.YearlyRecurrence.NoEndDate == true)
                            {
                                CalDoc.AppendItemValue(CommonCalLiterals.RepeatHow, CommonCalLiterals.RepeatHow_U);
                            }
                            else
                            {
                                CalDoc.AppendItemValue(CommonCalLiterals.RepeatHow, CommonCalLiterals.RepeatHow_F);
                            }
                            if (string.IsNullOrEmpty(Reccurence_Record.YearlyRecurrence.RepeatforUnit))
                            {
                                CalDoc.AppendItemValue(CommonCalLiterals.RepeatForUnit, "Y");

                            }
                            else
                            {
                                CalDoc.AppendItemValue(CommonCalLiterals.RepeatForUnit, Reccurence_Record.YearlyRecurrence.RepeatforUnit);
                            }
                            break;
                    }
                    // The weekend rule maps to one letter: NoDate D, Following F, Modified M,
                    // Preceding N; any other value adds no item.
                    switch (Reccurence_Record.MoveRecurrence)
                    {
                        case MoveRecurrence.NoDate:
                            CalDoc.AppendItemValue(CommonCalLiterals.RepeatWeekends, "D");
                            break;
                        case MoveRecurrence.Following:
                            CalDoc.AppendItemValue(CommonCalLiterals.RepeatWeekends, "F");
                            break;
                        case MoveRecurrence.Modified:
                            CalDoc.AppendItemValue(CommonCalLiterals.RepeatWeekends, "M");
                            break;
                        case MoveRecurrence.Preceding:
                            CalDoc.AppendItemValue(CommonCalLiterals.RepeatWeekends, "N");
                            break;
                    }
                    CalDoc.AppendItemValue(CommonCalLiterals.RepeatStartDate, Reccurence_Record.RecurrenceStartDate);
                    CalDoc.AppendItemValue(CommonCalLiterals.RepeatEndDates, Reccurence_Record.RecurrenceEndDate);
                    CalDoc.AppendItemValue(CommonCalLiterals.RepeatUntil, Reccurence_Record.RecurrenceEndDate);
                }

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("LN8_5Writer", "setReccurringEntries", ex);
            }

        }
        #endregion

        #region CalculateMday
        /// <summary>
        /// Returns, as a string, the index of the highest slot set to 1 among the first seven,
        /// since each match overwrites mTag. Example: {1,0,1,0,0,0,0} gives "2". No set slot gives
        /// an empty string; a null array throws inside the try and returns null.
        /// </summary>
        private string CalculateMday(int[] arr)
        {
            string mTag = "";
            try
            {

                for (int i = 0; i < arr.Length; i++)
                {
                    switch (i)
                    {
                        case 0:
                            if (arr[i] == 1)
                            {
                                mTag = "0";
                            }
                            break;
                        case 1:
                            if (arr[i] == 1)
                            {
                                mTag = "1";
                            }
                            break;
                        case 2:
                            if (arr[i] == 1)
                            {
                                mTag = "2";
                            }
                            break;
                        case 3:
                            if (arr[i] == 1)
                            {
                                mTag = "3";
                            }
                            break;
                        case 4:
                            if (arr[i] == 1)
                            {
                                mTag = "4";
                            }
                            break;
                        case 5:
                            if (arr[i] == 1)
                            {
                                mTag = "5";
                            }
                            break;
                        case 6:
                            if (arr[i] == 1)
                            {
                                mTag = "6";
                            }
                            break;
                    }
                }
                return mTag;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("LN8_5Writer", " CalculateMday", ex);
                return null;
            }
        }
        #endregion

        #region getWeekDay
        /// <summary>
        /// Splits the low seven bits of num into a seven-slot array of 0s and 1s, from bit value 1
        /// in slot 0 to 64 in slot 6, and reports in count how many bits were set. Example: 42 (2 +
        /// 8 + 32) sets slots 1, 3 and 5 with count 3. Higher bits are ignored, so 128 gives all
        /// zeros and count 0.
        /// </summary>
        private int[] getWeekDay(int num, out int count)
        {
            count = 0;
            int[] retArr = new int[7];
            int[] arrForClaculation = new int[] { 1, 2, 4, 8, 16, 32, 64 };
            try
            {
                if (((1 & num) == 1))
                {
                    retArr[0] = 1;
                    count++;
                }
                if (((2 & num) == 2))
                {
                    retArr[1] = 1;
                    count++;
                }
                if (((4 & num) == 4))
                {
                    retArr[2] = 1;
                    count++;
                }
                if (((8 & num) == 8))
                {
                    retArr[3] = 1;
                    count++;
                }
                if (((16 & num) == 16))
                {
                    retArr[4] = 1;
                    count++;
                }
                if (((32 & num) == 32))
                {
                    retArr[5] = 1;
                    count++;
                }
                if (((64 & num) == 64))
                {
                    retArr[6] = 1;
                    count++;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("LN8_5Writer", "getWeekDay", ex);
            }
            return retArr;
        }
        #endregion


        #region determineRecurrence
        /// <summary>
        /// Chains getWeekDay and CalculateWday to store a day bitmask as RepeatAdjust values, so
        /// the count passed on always matches the flags. Example: num 42 appends {"1","3","5"}, and
        /// num 0 appends an empty array.
        /// </summary>
        private void determineRecurrence(int num, ref NotesDocument CalDoc)
        {
            int counter = 0;
            try
            {
                int[] arr = getWeekDay(num, out counter);
                CalculateWday(arr, ref CalDoc, counter);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("LN8_5Writer", "determineRecurrence", ex);
            }
        }
        #endregion


        #endregion ends
    }
}
