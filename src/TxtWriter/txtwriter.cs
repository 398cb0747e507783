/*
 * Exports message-store items as text files under a destination folder and reports each outcome
 * through events. AddFolder rebuilds a source folder path as nested directories below the
 * destination, one segment at a time, through CreateFolder. AddItem picks a per-type writer by the
 * item's runtime type name and forwards that writer's drive-full and renamed-file events to this
 * instance's own events. It then saves once, retries once when DiskFullContinue is set, builds an
 * ItemInfo and raises success or failure. Errors are caught and logged, so callers see them only
 * as false returns or failure events.
 */
using System;
using TORTEZA.Writer.SysWriterCommon;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer;
using log4net;
using System.Runtime.CompilerServices;

namespace TxtWriter
{
    /// <summary>
    /// Internal to the assembly; outside code reaches it through TxtWriterFactory and the IWriter
    /// interface.
    /// </summary>
    class TxtWriter : IWriter
    {
        internal static ILog m_objLogger = log4net.LogManager.GetLogger("TxtWriter");

        /// <summary>
        /// A fresh GUID for each instance, returned by GetWriterID so that writers can be told
        /// apart.
        /// </summary>
        private Guid m_WriterId;
        /// <summary>
        /// Root under which AddFolder creates directories; it is taken from the creation
        /// parameters' p_strPath.
        /// </summary>
        public string m_DestinationFolderPath = "";
        /// <summary>
        /// One Helper shared by AddFolder's name cleaning and by every per-type item writer this
        /// instance creates.
        /// </summary>
        private Helper m_objHelper;
        internal CreateWriterParams m_objCreateParam;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TxtWriter(CreateWriterParams p_ObjCreateParam)
        {
            // Loads log4net settings from the application's XML configuration on every
            // construction, so creating many writers repeats the load.
            log4net.Config.XmlConfigurator.Configure();
            this.m_WriterId = System.Guid.NewGuid();
            m_objCreateParam = p_ObjCreateParam;
            // A null p_ObjCreateParam throws here; TxtWriterFactory.CreateInstance catches that
            // and returns null.
            this.m_DestinationFolderPath = p_ObjCreateParam.p_strPath;
            m_objHelper = new Helper();
        }

        /// <summary>
        /// Returns whether the last segment processed ended at an existing or newly created
        /// directory. A null folder or an empty m_folderPath is logged and returns false. Earlier
        /// segments do not affect the result. If cleaning a segment's name throws, that segment is
        /// logged and skipped, and the next segment is nested under the previous path.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool AddFolder(TORTEZA.SysMessagingItems.Folder p_objFolder)
        {
            string FUNCTION_NAME = "AddFolder";

            bool folderCreated = false;
            string[] arrayOfFolders = null;
            bool isCreated;

            try
            {
                if (p_objFolder == null)
                {
                    Message.m_objLogger.Error("TxtWriter->" + FUNCTION_NAME + " :: " + Message.Folder_Object_Is_Null);
                }
                else
                {
                    try
                    {
                        if (!string.IsNullOrEmpty(p_objFolder.m_folderPath))
                        {
                            // Leading and trailing backslashes are trimmed before splitting, so no
                            // empty segment appears at either end; for example "\Inbox\Sub\"
                            // yields ["Inbox", "Sub"]. Repeated backslashes inside the path still
                            // produce empty segments.
                            arrayOfFolders = p_objFolder.m_folderPath.Trim('\\').Split('\\');

                            string _emailFolderPath = m_DestinationFolderPath;
                            // Trailing backslashes are dropped because CreateFolder always inserts
                            // one between parent and name; "C:\Out\" becomes "C:\Out", and the
                            // first segment then gives "C:\Out\Inbox".
                            _emailFolderPath = _emailFolderPath.TrimEnd('\\');

                            // The test splits the untrimmed destination. So "D:" (one part) gets
                            // the platform separator appended, while "D:\" (two parts, the second
                            // empty) does not.
                            if (m_DestinationFolderPath.Split('\\').Length == 1)
                            {
                                _emailFolderPath = _emailFolderPath + System.IO.Path.DirectorySeparatorChar.ToString();
                            }

                            // Each segment is created inside the path returned for the previous
                            // one, so order matters: ["Inbox", "Sub"] gives Out\Inbox and then
                            // Out\Inbox\Sub.
                            for (int i = 0; i < arrayOfFolders.Length; i++)
                            {
                                try
                                {
                                    // Helper cleans segment names before use, so a directory name
                                    // on disk can differ from the source folder name.
                                    String FolderName = m_objHelper.RemoveInvalidCharsFromFileName(arrayOfFolders[i]);
                                    _emailFolderPath = CreateFolder(_emailFolderPath, FolderName, out isCreated);
                                    folderCreated = isCreated;
                                    // A null path means the directory could not be made, because
                                    // the path was too long or an error occurred, so deeper
                                    // segments are not attempted.
                                    if (_emailFolderPath == null)
                                    {
                                        break;
                                    }
                                }
                                catch (Exception)
                                {
                                    Message.m_objLogger.Error("TxtWriter->" + FUNCTION_NAME + " :: " + Message.ErrMsg_FolderCreation_Failed);
                                }
                            }
                        }
                        else
                        {
                            Message.m_objLogger.Error("TxtWriter->" + FUNCTION_NAME + " :: " + Message.ErrMsg_FolderPath_Is_Null);
                        }

                    }
                    catch (Exception ex)
                    {
                        Message.m_objLogger.Error("TxtWriter->" + FUNCTION_NAME + " :: " + ex.Message);                        
                    }
                }
            }
            catch (Exception ex)
            {
                Message.m_objLogger.Error("TxtWriter->" + FUNCTION_NAME + " :: " + ex.Message);
                Message.m_objLogger.Error("StackTrace :: " + ex.Message);
            }
            finally
            {
                p_objFolder = null;
                arrayOfFolders = null;
            }
            return folderCreated;
        }

        /// <summary>
        /// Joins parent and name with a backslash and makes sure that directory exists. On success
        /// it returns the joined path with FolderCreated true; otherwise it returns null with
        /// FolderCreated false. An existing directory counts as success. A joined path of 245
        /// characters or more is not created and yields null with no log entry; for example, a
        /// 240-character parent plus a 10-character name makes 251 characters and is refused.
        /// File-system exceptions are logged, not thrown.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal string CreateFolder(string PathToCreateFolderIn, string FolderName, out bool FolderCreated)
        {
            string CreatedFolderPath = null;
            FolderCreated = false;

            try
            {
                string PathToCreateFolder = PathToCreateFolderIn + "\\" + FolderName;
                if (!System.IO.Directory.Exists(PathToCreateFolder))
                {
                    if (PathToCreateFolder.Length < 245)
                    {
                        System.IO.Directory.CreateDirectory(PathToCreateFolder);
                        CreatedFolderPath = PathToCreateFolder;
                        FolderCreated = true;
                    }
                }
                else
                {
                    CreatedFolderPath = PathToCreateFolder;
                    FolderCreated = true;
                }
            }
            catch (Exception ex)
            {
                Message.m_objLogger.Error("TxtWriter->CreateFolder :: ", ex);
                Message.m_objLogger.Error("StackTrace :: " + ex.StackTrace);
            }
            return CreatedFolderPath;
        }

        /// <summary>
        /// Saves one item as text and reports it, returning true only if the first save or its
        /// retry succeeded. The runtime type name is compared in lower case, so only these six
        /// exact types are handled. Anything else, including subclasses, takes the default branch,
        /// is logged and returns false without raising any export event. A null generic item, or
        /// one that is not a GenericMessageItem, throws inside the try and also returns false with
        /// no event.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool AddItem(TORTEZA.SysMessagingItems.Folder p_objFolder, TORTEZA.Writer.CreateParams p_objParams)
        {
            string savedFileName = null;
            string OriginalEMLDestinationPath = null;
            bool isFileNameChanged;
            bool isItemCreated = false;
            ItemInfo itemInfoObj = null;
            EmailTxt objMailTxt = null;
            AppointmentTxt objCalTxt = null;
            ContactTxt objContactTxt = null;
            JournalTxt objJournalTxt = null;
            StickyNotesTxt objStickyNotesTxt = null;
            TaskTxt objTaskTxt = null;
            // Snapshot of DiskFullContinue, taken once and passed to both save attempts.
            bool diskFullContinue = DiskFullContinue;
            try
            {
                switch (((GenericMessageItem)p_objParams.objGenericMsgItem).GetType().ToString().ToLower())
                {
                    case "torteza.sysmessagingitems.mail":
                        {
                            // Computes the intended target path before saving, so ItemInfo can
                            // carry it beside the path actually written. It stays null when the
                            // destination folder or the file name is empty.
                            OriginalEMLDestinationPath = getOriginalDestPath(p_objParams, OriginalEMLDestinationPath);

                            objMailTxt = new EmailTxt(m_objHelper);
                            // Handlers are attached before saving, so drive-full and renamed-file
                            // notices raised during either attempt reach this instance's
                            // subscribers.
                            objMailTxt.eExportFileNameChanged += new EmailTxt.ExportFileNameChanged(objMailTxt_eExportFileNameChanged);
                            objMailTxt.eExportDriveFull += new EmailTxt.ExportDriveFull(objMailTxt_eExportDriveFull);
                            isItemCreated = objMailTxt.SaveMail(p_objParams, out savedFileName, out isFileNameChanged, diskFullContinue);

                            //RETRY
                            if (!isItemCreated && DiskFullContinue)
                            {
                                // The property is read again after the first attempt fails, so a
                                // change made meanwhile, such as one from an OnExportDriveFull
                                // subscriber, decides whether this attempt runs. This attempt
                                // still receives the snapshot taken at entry.
                                isItemCreated = objMailTxt.SaveMail(p_objParams, out savedFileName, out isFileNameChanged, diskFullContinue);
                            }

                            // Detaching removes this instance's handlers from the per-item writer
                            // before the writer is dropped, so that writer keeps no reference back
                            // to this instance.
                            objMailTxt.eExportFileNameChanged -= objMailTxt_eExportFileNameChanged;
                            objMailTxt.eExportDriveFull -= objMailTxt_eExportDriveFull;
                            objMailTxt = null;

                            // ItemInfo is built and reported whether or not the save succeeded;
                            // savedFileName holds whatever the last attempt returned.
                            itemInfoObj = getItemInfoValue(p_objParams, savedFileName, isFileNameChanged, OriginalEMLDestinationPath);
                            passObjectwithSuccessOrFailureReport(itemInfoObj, isItemCreated);
                            break;
                        }
                    // This branch and the ones below repeat the mail sequence: subscribe, save,
                    // optional retry, unsubscribe, report, each with its own writer type and save
                    // method.
                    case "torteza.sysmessagingitems.appointmentitem":
                        {
                            OriginalEMLDestinationPath = getOriginalDestPath(p_objParams, OriginalEMLDestinationPath);

                            objCalTxt = new AppointmentTxt(m_objHelper);
                            objCalTxt.eExportDriveFull += new AppointmentTxt.ExportDriveFull(objMailTxt_eExportDriveFull);
                            objCalTxt.eExportFileNameChanged += new AppointmentTxt.ExportFileNameChanged(objMailTxt_eExportFileNameChanged);
                            isItemCreated = objCalTxt.SaveCalendar(p_objParams, out savedFileName, out isFileNameChanged, diskFullContinue);

                            //RETRY
                            if (!isItemCreated && DiskFullContinue)
                            {
                                isItemCreated = objCalTxt.SaveCalendar(p_objParams, out savedFileName, out isFileNameChanged, diskFullContinue);
                            }

                            // Removing a newly built delegate has the same effect as the
                            // method-group form in the mail branch. Delegates with the same target
                            // and method compare equal, so the earlier subscription is removed.
                            objCalTxt.eExportDriveFull -= new AppointmentTxt.ExportDriveFull(objMailTxt_eExportDriveFull);
                            objCalTxt.eExportFileNameChanged -= new AppointmentTxt.ExportFileNameChanged(objMailTxt_eExportFileNameChanged);
                            objCalTxt = null;

                            itemInfoObj = getItemInfoValue(p_objParams, savedFileName, isFileNameChanged, OriginalEMLDestinationPath);
                            passObjectwithSuccessOrFailureReport(itemInfoObj, isItemCreated);
                            break;
                        }
                    case "torteza.sysmessagingitems.contactitem":
                        {
                            OriginalEMLDestinationPath = getOriginalDestPath(p_objParams, OriginalEMLDestinationPath);

                            objContactTxt = new ContactTxt(m_objHelper);
                            objContactTxt.eExportDriveFull += new ContactTxt.ExportDriveFull(objMailTxt_eExportDriveFull);
                            objContactTxt.eExportFileNameChanged += new ContactTxt.ExportFileNameChanged(objMailTxt_eExportFileNameChanged);
                            isItemCreated = objContactTxt.SaveContact(p_objParams, out savedFileName, out isFileNameChanged, diskFullContinue);

                            //RETRY
                            if (!isItemCreated && DiskFullContinue)
                            {
                                isItemCreated = objContactTxt.SaveContact(p_objParams, out savedFileName, out isFileNameChanged, diskFullContinue);
                            }

                            objContactTxt.eExportDriveFull -= new ContactTxt.ExportDriveFull(objMailTxt_eExportDriveFull);
                            objContactTxt.eExportFileNameChanged -= new ContactTxt.ExportFileNameChanged(objMailTxt_eExportFileNameChanged);
                            objContactTxt = null;

                            itemInfoObj = getItemInfoValue(p_objParams, savedFileName, isFileNameChanged, OriginalEMLDestinationPath);
                            passObjectwithSuccessOrFailureReport(itemInfoObj, isItemCreated);
                            break;
                        }
                    case "torteza.sysmessagingitems.journalitem":
                        {
                            OriginalEMLDestinationPath = getOriginalDestPath(p_objParams, OriginalEMLDestinationPath);

                            objJournalTxt = new JournalTxt(m_objHelper);
                            objJournalTxt.eExportDriveFull += new JournalTxt.ExportDriveFull(objMailTxt_eExportDriveFull);
                            objJournalTxt.eExportFileNameChanged += new JournalTxt.ExportFileNameChanged(objMailTxt_eExportFileNameChanged);
                            isItemCreated = objJournalTxt.SaveJournal(p_objParams, out savedFileName, out isFileNameChanged, diskFullContinue);

                            //RETRY
                            if (!isItemCreated && DiskFullContinue)
                            {
                                isItemCreated = objJournalTxt.SaveJournal(p_objParams, out savedFileName, out isFileNameChanged, diskFullContinue);
                            }

                            objJournalTxt.eExportDriveFull -= new JournalTxt.ExportDriveFull(objMailTxt_eExportDriveFull);
                            objJournalTxt.eExportFileNameChanged -= new JournalTxt.ExportFileNameChanged(objMailTxt_eExportFileNameChanged);
                            objJournalTxt = null;

                            itemInfoObj = getItemInfoValue(p_objParams, savedFileName, isFileNameChanged, OriginalEMLDestinationPath);
                            passObjectwithSuccessOrFailureReport(itemInfoObj, isItemCreated);
                            break;
                        }
                    // Note items go to StickyNotesTxt, and getItemInfoValue reports them as
                    // ItemType.StickyNote.
                    case "torteza.sysmessagingitems.noteitem":
                        {
                            OriginalEMLDestinationPath = getOriginalDestPath(p_objParams, OriginalEMLDestinationPath);

                            objStickyNotesTxt = new StickyNotesTxt(m_objHelper);
                            objStickyNotesTxt.eExportDriveFull += new StickyNotesTxt.ExportDriveFull(objMailTxt_eExportDriveFull);
                            objStickyNotesTxt.eExportFileNameChanged += new StickyNotesTxt.ExportFileNameChanged(objMailTxt_eExportFileNameChanged);
                            isItemCreated = objStickyNotesTxt.SaveNote(p_objParams, out savedFileName, out isFileNameChanged, diskFullContinue);

                            //RETRY
                            if (!isItemCreated && DiskFullContinue)
                            {
                                isItemCreated = objStickyNotesTxt.SaveNote(p_objParams, out savedFileName, out isFileNameChanged, diskFullContinue);
                            }

                            objStickyNotesTxt.eExportDriveFull -= new StickyNotesTxt.ExportDriveFull(objMailTxt_eExportDriveFull);
                            objStickyNotesTxt.eExportFileNameChanged -= new StickyNotesTxt.ExportFileNameChanged(objMailTxt_eExportFileNameChanged);
                            objStickyNotesTxt = null;

                            itemInfoObj = getItemInfoValue(p_objParams, savedFileName, isFileNameChanged, OriginalEMLDestinationPath);
                            passObjectwithSuccessOrFailureReport(itemInfoObj, isItemCreated);
                            break;
                        }
                    case "torteza.sysmessagingitems.taskitem":
                        {
                            OriginalEMLDestinationPath = getOriginalDestPath(p_objParams, OriginalEMLDestinationPath);

                            objTaskTxt = new TaskTxt(m_objHelper);
                            objTaskTxt.eExportDriveFull += new TaskTxt.ExportDriveFull(objMailTxt_eExportDriveFull);
                            objTaskTxt.eExportFileNameChanged += new TaskTxt.ExportFileNameChanged(objMailTxt_eExportFileNameChanged);
                            isItemCreated = objTaskTxt.SaveTask(p_objParams, out savedFileName, out isFileNameChanged, diskFullContinue);

                            //RETRY
                            if (!isItemCreated && DiskFullContinue)
                            {
                                isItemCreated = objTaskTxt.SaveTask(p_objParams, out savedFileName, out isFileNameChanged, diskFullContinue);
                            }

                            objTaskTxt.eExportDriveFull -= new TaskTxt.ExportDriveFull(objMailTxt_eExportDriveFull);
                            objTaskTxt.eExportFileNameChanged -= new TaskTxt.ExportFileNameChanged(objMailTxt_eExportFileNameChanged);
                            objTaskTxt = null;

                            itemInfoObj = getItemInfoValue(p_objParams, savedFileName, isFileNameChanged, OriginalEMLDestinationPath);
                            passObjectwithSuccessOrFailureReport(itemInfoObj, isItemCreated);
                            break;
                        }
                    // No ItemInfo is built here, so OnExportFailure is not raised for unsupported
                    // types; only the log entry records them.
                    default:
                        {
                            isItemCreated = false;
                            Message.m_objLogger.Error("TxtWriter->Add :: ErrMsg_Invalid_GenericItem");
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                // Exceptions such as a throw from a save call land here. The result stays as last
                // set, which is false unless a save had already succeeded.
                Message.m_objLogger.Error("TxtWriter->Add :: ", ex);
                Message.m_objLogger.Error("StackTrace :: " + ex.StackTrace);
            }
            return isItemCreated;
        }

        /// <summary>
        /// Forwards a per-item writer's drive-full notice to OnExportDriveFull; all six writer
        /// types share this handler.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void objMailTxt_eExportDriveFull()
        {
            RaiseOnExportDriveFull();
        }

        /// <summary>
        /// Forwards a per-item writer's renamed-file notice unchanged to onExportFileNameChanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void objMailTxt_eExportFileNameChanged(ExportFileInfo p_ObjFileInfo)
        {
            RaiseOnFileNameChanged(p_ObjFileInfo);
        }

        /// <summary>
        /// Raises OnExportSuccess when itemCreated is true and OnExportFailure otherwise, passing
        /// the same ItemInfo either way. An exception from a subscriber is logged here and does not
        /// reach AddItem, so it cannot change AddItem's result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void passObjectwithSuccessOrFailureReport(ItemInfo f_ObjInfo, bool itemCreated)
        {
            try
            {
                if (itemCreated)
                {
                    RaiseOnExportSuccess(f_ObjInfo);
                }
                else
                {
                    RaiseOnExportFailure(f_ObjInfo);
                }
            }
            catch (Exception ex)
            {
                Message.m_objLogger.Error("TxtWriter->passObjectwithSuccessOrFailureReport :: ", ex);
                Message.m_objLogger.Error("StackTrace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Returns the destination folder with trailing backslashes removed, then a backslash, the
        /// file name without extension and Message.FileExtension. For example, folder "C:\Out\" and
        /// name "msg1" give "C:\Out\msg1" followed by that extension. If the params are null or
        /// either part is empty, OriginalFilePath comes back unchanged, and AddItem passes it in as
        /// null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string getOriginalDestPath(CreateParams p_objParams, string OriginalFilePath)
        {
            try
            {
                if (p_objParams != null)
                {
                    if (!string.IsNullOrEmpty(p_objParams.DestinationFolderPath))
                    {
                        if (!string.IsNullOrEmpty(p_objParams.DestinationFileNameWithoutExtension))
                        {
                            OriginalFilePath = p_objParams.DestinationFolderPath.TrimEnd('\\') + "\\" + p_objParams.DestinationFileNameWithoutExtension + Message.FileExtension;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Message.m_objLogger.Error("TxtWriter->getOriginalDestPath :: ", ex);
                Message.m_objLogger.Error("StackTrace :: " + ex.StackTrace);
            }

            return OriginalFilePath;
        }

        /// <summary>
        /// Copies reporting fields from the item into a new ItemInfo, choosing the cast by the same
        /// lowercased type name as AddItem. Only mail sets EmlPath, and only mail and appointments
        /// set MD5, SHA1 and ExportedEntryID; other types leave those at their defaults. An
        /// unmatched type yields an empty ItemInfo. Any exception is swallowed, and the object
        /// filled so far is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ItemInfo getItemInfoValue(CreateParams p_objParams, string SavedFilePath, bool FileNameChanged, string OriginalFilePath)
        {
            ItemInfo infoObj = null;
            TORTEZA.SysMessagingItems.Mail mailItem = null;
            TORTEZA.SysMessagingItems.AppointmentItem apptItem = null;
            TORTEZA.SysMessagingItems.ContactItem contactItem = null;
            TORTEZA.SysMessagingItems.JournalItem journalItem = null;
            TORTEZA.SysMessagingItems.NoteItem noteItem = null;
            TORTEZA.SysMessagingItems.TaskItem taskItem = null;

            try
            {
                infoObj = new ItemInfo();

                switch (((GenericMessageItem)p_objParams.objGenericMsgItem).GetType().ToString().ToLower())
                {
                    case "torteza.sysmessagingitems.mail":
                        {
                            mailItem = ((TORTEZA.SysMessagingItems.Mail)p_objParams.objGenericMsgItem);
                            infoObj.Subject = mailItem.Subject;
                            infoObj.Type = TORTEZA.Writer.ItemType.Mail;
                            infoObj.EmlPath = mailItem.m_strEMLFilePath;
                            infoObj.SavedFilePath = SavedFilePath;
                            // ReaderID is read through the item's ID chain to its folder's
                            // mailbox. A null link there throws, and the fields set after it,
                            // including MD5, SHA1 and ExportedEntryID, stay unset.
                            infoObj.ReaderID = mailItem.m_objMail_ID.m_objFolderID.m_objMailboxId.m_strReaderID;
                            infoObj.FileNameChanged = FileNameChanged;
                            infoObj.OriginalFilePath = OriginalFilePath;
                            infoObj.MD5 = mailItem.MD5;
                            infoObj.SHA1 = mailItem.SHA1;
                            infoObj.ExportedEntryID = mailItem.m_objMailID.GetUniqueID();
                            break;
                        }
                    case "torteza.sysmessagingitems.appointmentitem":
                        {
                            apptItem = ((TORTEZA.SysMessagingItems.AppointmentItem)p_objParams.objGenericMsgItem);
                            infoObj.Subject = apptItem.Subject;
                            infoObj.Type = TORTEZA.Writer.ItemType.Appointment;
                            infoObj.SavedFilePath = SavedFilePath;
                            infoObj.ReaderID = apptItem.Appointment_ID.m_objFolderID.m_objMailboxId.m_strReaderID;
                            infoObj.FileNameChanged = FileNameChanged;
                            infoObj.OriginalFilePath = OriginalFilePath;
                            infoObj.MD5 = apptItem.MD5;
                            infoObj.SHA1 = apptItem.SHA1;
                            infoObj.ExportedEntryID = apptItem.Appointment_ID.GetUniqueID();
                            break;
                        }
                    case "torteza.sysmessagingitems.contactitem":
                        {
                            contactItem = ((TORTEZA.SysMessagingItems.ContactItem)p_objParams.objGenericMsgItem);
                            infoObj.Subject = contactItem.Subject;
                            infoObj.Type = TORTEZA.Writer.ItemType.Contact;
                            infoObj.SavedFilePath = SavedFilePath;
                            infoObj.ReaderID = contactItem.Contact_ID.m_objFolderID.m_objMailboxId.m_strReaderID;
                            infoObj.FileNameChanged = FileNameChanged;
                            infoObj.OriginalFilePath = OriginalFilePath;
                            break;
                        }
                    case "torteza.sysmessagingitems.journalitem":
                        {
                            journalItem = ((TORTEZA.SysMessagingItems.JournalItem)p_objParams.objGenericMsgItem);
                            infoObj.Subject = journalItem.Subject;
                            infoObj.Type = TORTEZA.Writer.ItemType.Journal;
                            infoObj.SavedFilePath = SavedFilePath;
                            infoObj.ReaderID = journalItem.Journal_ID.m_objFolderID.m_objMailboxId.m_strReaderID;
                            infoObj.FileNameChanged = FileNameChanged;
                            infoObj.OriginalFilePath = OriginalFilePath;
                            break;
                        }
                    case "torteza.sysmessagingitems.noteitem":
                        {
                            noteItem = ((TORTEZA.SysMessagingItems.NoteItem)p_objParams.objGenericMsgItem);
                            infoObj.Subject = noteItem.Subject;
                            infoObj.Type = TORTEZA.Writer.ItemType.StickyNote;
                            infoObj.SavedFilePath = SavedFilePath;
                            infoObj.ReaderID = noteItem.Note_ID.m_objFolderID.m_objMailboxId.m_strReaderID;
                            infoObj.FileNameChanged = FileNameChanged;
                            infoObj.OriginalFilePath = OriginalFilePath;
                            break;
                        }
                    case "torteza.sysmessagingitems.taskitem":
                        {
                            taskItem = ((TORTEZA.SysMessagingItems.TaskItem)p_objParams.objGenericMsgItem);
                            infoObj.Subject = taskItem.Subject;
                            infoObj.Type = TORTEZA.Writer.ItemType.Task;
                            infoObj.SavedFilePath = SavedFilePath;
                            infoObj.ReaderID = taskItem.Task_ID.m_objFolderID.m_objMailboxId.m_strReaderID;
                            infoObj.FileNameChanged = FileNameChanged;
                            infoObj.OriginalFilePath = OriginalFilePath;
                            break;
                        }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                mailItem = null;
                apptItem = null;
                contactItem = null;
                journalItem = null;
                noteItem = null;
                taskItem = null;
            }
            return infoObj;
        }

        /// <summary>
        /// Returns the GUID fixed at construction; each instance has its own.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Guid GetWriterID()
        {
            return m_WriterId;
        }

        #region Events
        /// <summary>
        /// Success and failure are raised synchronously from AddItem once a save has finished, so
        /// their handlers run inside AddItem's call.
        /// </summary>
        public event ExportDriveFull OnExportDriveFull;
        public event ExportFailure OnExportFailure;
        public event ExportSuccess OnExportSuccess;
        /// <summary>
        /// Its name starts in lower case, unlike the other three events, and subscribers must use
        /// that exact spelling.
        /// </summary>
        public event ExportFileNameChanged onExportFileNameChanged;

        /// <summary>
        /// Each Raise method invokes its event only when it has subscribers, so raising one with
        /// none attached does nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RaiseOnExportDriveFull()
        {
            if (OnExportDriveFull != null)
            {
                OnExportDriveFull();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RaiseOnExportFailure(ItemInfo p_Info)
        {
            if (OnExportFailure != null)
            {
                OnExportFailure(p_Info);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RaiseOnExportSuccess(ItemInfo p_Info)
        {
            if (OnExportSuccess != null)
            {
                OnExportSuccess(p_Info);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RaiseOnFileNameChanged(ExportFileInfo p_objEptFileInfo)
        {
            if (onExportFileNameChanged != null)
            {
                onExportFileNameChanged(p_objEptFileInfo);
            }
        }

        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Release()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool AddFolderItems(TORTEZA.SysMessagingItems.Folder p_objFolder, TORTEZA.Writer.CreateParams[] p_objParams)
        {
            throw new NotImplementedException();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool AddFolderItems(TORTEZA.SysMessagingItems.Folder p_objFolder, TORTEZA.SysMessagingItems.GenericMessageItem[] p_objItems)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Controls the single extra save attempt in AddItem. AddItem reads it at entry for the
        /// argument passed to both save calls, and again after a failed first attempt. It defaults
        /// to false through its backing field.
        /// </summary>
        public Boolean DiskFullContinue
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_blDiskFullContinue; }            
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.m_blDiskFullContinue = value; }
        }
        /// <summary>
        /// Backing field of DiskFullContinue; being public, it can also be set directly, with the
        /// same effect.
        /// </summary>
        public bool m_blDiskFullContinue;
    }
}
