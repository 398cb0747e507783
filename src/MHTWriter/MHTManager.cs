/*
 * Exports messaging items (mail, appointments, contacts, journal entries, notes and tasks) as
 * files under one destination folder, with one converter object for each item type. AddFolder
 * rebuilds a source folder path as nested directories under that destination. AddItem and
 * AddFolderItems pass each CreateParams to Add, which picks a converter by the item's runtime type
 * name, saves the item and fills an ItemInfo; the callers then raise the base writer's success or
 * failure event with that ItemInfo. Drive-full signals from the helper and from every converter
 * are forwarded to the writer's own drive-full event. The constructor builds and subscribes all of
 * these objects once, and every later call reuses them.
 */
using System;
using System.Collections.Generic;
using log4net;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer;

namespace MHTWriter
{
    /// <summary>
    /// Pairs a property's internal name with a display name; the constructor sets ShowInMHT to
    /// true, so a property counts as shown unless a caller clears the flag.
    /// </summary>
    class PropertyDetails
    {
        public string Name;
        public string DisplayName;
        public bool ShowInMHT;

        public PropertyDetails()
        {
            ShowInMHT = true;
        }
    }

    /// <summary>
    /// Concrete writer built on the MHTWriter base; the events it raises are declared and
    /// dispatched by that base class.
    /// </summary>
    class MHTManager: MHTWriter
    {
        /// <summary>
        /// Shared helper used to clean file names, create directories and build contact names; it
        /// is also a source of drive-full signals.
        /// </summary>
        Methods m_objMethods = null;
        CalendarToMHTConverter m_objCalToMHTConverter = null;
        ContactToMHTConverter m_objContactToMHTConverter = null;
        TaskToMHTConverter m_objTaskToMHTConverter = null;
        JournalToMHTConverter m_objJournalToMHTConverter = null;
        StickyNoteToMHTConverter m_objStickyNoteMHTConverter = null;
        MailToMHTConverter m_objMailToMHTConverter = null;
        /// <summary>
        /// Root under which AddFolder creates directories; any trailing backslash is trimmed when
        /// it is used.
        /// </summary>
        string m_DestinationFolderPath;

        /// <summary>
        /// Generated once in the constructor and returned unchanged by GetWriterID, so the ID is
        /// fixed for the life of the instance.
        /// </summary>
        System.Guid m_guid;

        public MHTManager(string DestinationFolderPath)
        {
            try
            {
                // Logging is configured first, so that errors from the steps below are written
                // using that configuration.
                log4net.Config.XmlConfigurator.Configure();
                m_DestinationFolderPath = DestinationFolderPath;
                m_objMethods = new Methods();
                // Each subscription links one component's drive-full signal to a handler that
                // calls RaiseOnExportDriveFull, so listeners on this writer hear about low disk
                // space from any converter.
                m_objMethods.eDriveFullInfo += new Methods.ExportDriveFullInfo(m_objMethods_eDriveFullInfo);
                m_objCalToMHTConverter = new CalendarToMHTConverter();
                m_objCalToMHTConverter.eDriveFullInfo += new CalendarToMHTConverter.ExportDriveFullInfo(m_objCalToMHTConverter_eDriveFullInfo);
                m_objContactToMHTConverter = new ContactToMHTConverter();
                m_objContactToMHTConverter.eDriveFullInfo += new ContactToMHTConverter.ExportDriveFullInfo(m_objContactToMHTConverter_eDriveFullInfo);
                m_objTaskToMHTConverter = new TaskToMHTConverter();
                m_objTaskToMHTConverter.eDriveFullInfo += new TaskToMHTConverter.ExportDriveFullInfo(m_objTaskToMHTConverter_eDriveFullInfo);
                m_objJournalToMHTConverter = new JournalToMHTConverter();
                m_objJournalToMHTConverter.eDriveFullInfo += new JournalToMHTConverter.ExportDriveFullInfo(m_objJournalToMHTConverter_eDriveFullInfo);
                m_objStickyNoteMHTConverter = new StickyNoteToMHTConverter();
                m_objStickyNoteMHTConverter.eDriveFullInfo += new StickyNoteToMHTConverter.ExportDriveFullInfo(m_objStickyNoteMHTConverter_eDriveFullInfo);
                m_objMailToMHTConverter = new MailToMHTConverter();
                m_objMailToMHTConverter.eDriveFullInfo += new MailToMHTConverter.ExportDriveFullInfo(m_objMailToMHTConverter_eDriveFullInfo);
                m_guid = System.Guid.NewGuid();

                // A failed license check is thrown into the catch below, so it is logged there
                // like any other construction error instead of reaching the caller.
                if (!ValidateLic()) throw new Exception();
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("MHTManager->MHTManager :: " + ex.Message);
                MessageClass.ObjLogger.Error("StackTrace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Builds a path to a file in the application's startup folder and asks FileProtection
        /// whether it holds a valid Aspose license; any exception is logged, and the method then
        /// returns false.
        /// </summary>
        private bool ValidateLic()
        {
            TORTEZA.MailExaminerCommon.FileProtection objLic = new TORTEZA.MailExaminerCommon.FileProtection();
            string strFileName = null;
            bool r = false;
            try
            {
                strFileName = System.Windows.Forms.Application.StartupPath + "\\unis000.dat";
                r = objLic.IsValidAsposeLicense(strFileName);
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("MHTManager ===>  ValidateLic  :: " + ex.Message);
                MessageClass.ObjLogger.Error("StackTrace :: " + ex.StackTrace);
            }
            return r;
        }

        /// <summary>
        /// This handler and the five after it only forward to RaiseOnExportDriveFull; of these six,
        /// only the mail handler catches exceptions, so an exception thrown by an OnExportDriveFull
        /// subscriber propagates back into every other converter that raised the signal.
        /// </summary>
        void m_objMethods_eDriveFullInfo()
        {
            RaiseOnExportDriveFull();
        }

        void m_objMailToMHTConverter_eDriveFullInfo()
        {
            try
            {
                RaiseOnExportDriveFull();
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("MHTManager->m_objMailToMHTConverter_eDriveFullInfo :: " + ex.Message);
                MessageClass.ObjLogger.Error("Stack Strace :: " + ex.StackTrace);
            }
        }

        void m_objStickyNoteMHTConverter_eDriveFullInfo()
        {
            RaiseOnExportDriveFull();
        }

        void m_objJournalToMHTConverter_eDriveFullInfo()
        {
            RaiseOnExportDriveFull();
        }

        void m_objTaskToMHTConverter_eDriveFullInfo()
        {
            RaiseOnExportDriveFull();
        }

        void m_objContactToMHTConverter_eDriveFullInfo()
        {
            RaiseOnExportDriveFull();
        }

        void m_objCalToMHTConverter_eDriveFullInfo()
        {
            RaiseOnExportDriveFull();
        }

        #region MHTWriter Overrides

        /// <summary>
        /// Example: m_folderPath "\Inbox\Work\" with destination "D:\Out\" becomes
        /// ["Inbox","Work"]; the method creates D:\Out\Inbox and then D:\Out\Inbox\Work, each
        /// CreateFolder result becoming the parent for the next segment. A null folder or an empty
        /// path is logged and returns false.
        /// </summary>
        public override bool AddFolder(TORTEZA.SysMessagingItems.Folder p_objFolder)
        {
            string strFunName = "AddFolder";
            Boolean boolRes = false;
            string[] arrFolders = null;

            try
            {
                if (p_objFolder == null)
                {
                    MessageClass.ObjLogger.Error("MHTManager->" + strFunName + " :: " + MessageClass.ErrMsg_FolderObject_Is_Null);
                }
                else
                {
                    try
                    {
                        if (!string.IsNullOrEmpty(p_objFolder.m_folderPath))
                        {
                            // Trimming backslashes at both ends keeps the split from producing
                            // empty first or last segments; a doubled backslash inside the path
                            // still yields an empty segment.
                            arrFolders = p_objFolder.m_folderPath.Trim('\\').Split('\\');
                            string strParentFolderPath = m_DestinationFolderPath;
                            strParentFolderPath = strParentFolderPath.TrimEnd('\\');
                            for (int i = 0; i < arrFolders.Length; i++)
                            {
                                try
                                {
                                    // Cleaning each segment on its own keeps characters that file
                                    // names cannot contain out of each directory name.
                                    string strFolderName = m_objMethods.RemoveInvalidCharsFromFileName(arrFolders[i]);
                                    strParentFolderPath = m_objMethods.CreateFolder(strParentFolderPath, strFolderName, out boolRes);
                                }
                                catch (Exception)
                                {
                                    // After a failure the loop continues with strParentFolderPath
                                    // unchanged, so any later segments are created under the last
                                    // parent that succeeded.
                                    MessageClass.ObjLogger.Error("MHTManager->" + strFunName + " :: " + MessageClass.ErrMsg_FolderCreation_Failed);
                                }
                            }
                        }
                        else
                        {
                            MessageClass.ObjLogger.Error("MHTManager->" + strFunName + " :: " + MessageClass.ErrMsg_FolderPath_Is_Null);
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageClass.ObjLogger.Error("MHTManager->" + strFunName + " :: " + ex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("MHTManager->" + strFunName + " :: " + ex.Message);
                MessageClass.ObjLogger.Error("StackTrace :: " + ex.Message);
            }
            finally
            {
                p_objFolder = null;
                arrFolders = null;
            }

            // Holds only the result of the last CreateFolder call, so it does not show whether
            // earlier segments were created.
            return boolRes;
        }

        /// <summary>
        /// This overload exports nothing and returns false for any input; items are exported
        /// through the CreateParams overloads.
        /// </summary>
        public override bool AddFolderItems(Folder p_objFolder, GenericMessageItem[] p_objItems)
        {
            return false;
        }

        /// <summary>
        /// Returns the converter's result, not boolRes. If Add throws, for example because the item
        /// is null, the exception is logged, neither event is raised and the method returns false.
        /// </summary>
        public override bool AddItem(Folder p_objFolder, CreateParams p_Params)
        {
            Boolean boolRes = false;
            ItemInfo objItemInfo = new ItemInfo();
            bool boolIsItemcreated = false;
            try
            {
                Add(p_Params, ref boolIsItemcreated, ref boolRes, ref objItemInfo);
                if (boolIsItemcreated)
                {
                    RaiseOnExportSuccess(objItemInfo);
                }
                else
                {
                    // ErrorMsg is set before the failure event is raised, so listeners receive the
                    // message together with the subject and type that Add filled in.
                    objItemInfo.ErrorMsg = "Fail To Export";
                    RaiseOnExportFailure(objItemInfo);
                }
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("MHTManager->AddItem :: " + ex.Message);
                MessageClass.ObjLogger.Error("StackTrace :: " + ex.Message);
            }
            finally
            {
                p_objFolder = null;
                p_Params = null;
                objItemInfo = null;
            }
            return boolIsItemcreated;
        }

        /// <summary>
        /// Each element is handled in its own try/catch, so one bad item does not stop the rest.
        /// boolRes starts true and is set false only by Add after a failed save, or by the outer
        /// catch, for example when p_Params is null. An entry whose item is null logs an error and
        /// raises a failure event but leaves boolRes true.
        /// </summary>
        public override bool AddFolderItems(Folder p_objFolder, CreateParams[] p_Params)
        {
            string strFunName = "AddFolderItems";
            Boolean boolRes = true;
            ItemInfo objItemInfo = null;
            bool boolIsItemcreated = false;
            try
            {
                for (int i = 0; i < p_Params.Length; i++)
                {
                    try
                    {
                        // Both values are reset on each pass, so a previous item's success cannot
                        // carry over and each event gets its own ItemInfo object.
                        boolIsItemcreated = false;
                        objItemInfo = new ItemInfo();
                        if (p_Params[i].objGenericMsgItem != null)
                        {
                            Add(p_Params[i], ref boolIsItemcreated, ref boolRes, ref objItemInfo);
                        }
                        else
                        {
                            MessageClass.ObjLogger.Error("MHTManager->" + strFunName + " :: " + MessageClass.ErrMsg_GenericMsgClassObj_Is_Null);
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageClass.ObjLogger.Error("MHTManager->" + strFunName + " :: " + ex.Message);
                        MessageClass.ObjLogger.Error("StackTrace :: " + ex.StackTrace);
                    }
                    finally
                    {
                        // Because this runs in finally, an element that threw still gets a failure
                        // event: a null p_Params[i] fails at the null check, is logged, and then
                        // reaches this block.
                        if (boolIsItemcreated)
                        {
                            RaiseOnExportSuccess(objItemInfo);
                        }
                        else
                        {
                            objItemInfo.ErrorMsg = "Fail To Export";
                            RaiseOnExportFailure(objItemInfo);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                boolRes = false;
                MessageClass.ObjLogger.Error("MHTManager->" + strFunName + " :: " + ex.Message);
                MessageClass.ObjLogger.Error("StackTrace :: " + ex.StackTrace);
            }
            finally
            {
                p_objFolder = null;
                p_Params = null;
            }

            return boolRes;
        }

        /// <summary>
        /// Add only ever sets created to false, so each caller must set it beforehand. In each
        /// branch the item is saved first and ItemInfo is filled afterwards, so a failed save still
        /// reports the subject and type. A type that matches no branch leaves itemCreated false and
        /// f_InfoObj empty.
        /// </summary>
        private void Add(CreateParams p_Params, ref bool itemCreated, ref bool created, ref ItemInfo f_InfoObj)
        {
            string strFilePath = null;
            TORTEZA.SysMessagingItems.Mail objMail;
            TORTEZA.SysMessagingItems.AppointmentItem objAppointmentItem;
            TORTEZA.SysMessagingItems.ContactItem objContactItem;
            TORTEZA.SysMessagingItems.JournalItem objJournalItem;
            TORTEZA.SysMessagingItems.NoteItem objNoteItem;
            TORTEZA.SysMessagingItems.TaskItem objTaskItem;

            // The full type name is lower-cased and compared exactly; for example, a Mail gives
            // "torteza.sysmessagingitems.mail". A subclass of any listed type has a different
            // name, so it matches none of the branches.
            if (p_Params.objGenericMsgItem.GetType().ToString().ToLower() == "torteza.sysmessagingitems.mail")
            {
                itemCreated = m_objMailToMHTConverter.SaveMail(p_Params, out strFilePath);
                if (!itemCreated)
                    created = false;
                objMail = (TORTEZA.SysMessagingItems.Mail)p_Params.objGenericMsgItem;
                f_InfoObj.Subject = objMail.Subject;
                f_InfoObj.Type = ItemType.MAIL;
                // Only mail records an EML source path; every other branch sets EmlPath to null.
                f_InfoObj.EmlPath = objMail.m_strEMLFilePath;
                f_InfoObj.SavedFilePath = strFilePath;
                // ReaderID is read through the item's ID, then its folder ID, then its mailbox ID;
                // a null link in that chain throws to the caller's catch after the file has
                // already been saved.
                f_InfoObj.ReaderID = objMail.m_objMail_ID.m_objFolderID.m_objMailboxId.m_strReaderID;
            }

            else if (p_Params.objGenericMsgItem.GetType().ToString().ToLower() == "torteza.sysmessagingitems.appointmentitem")
            {
                itemCreated = m_objCalToMHTConverter.SaveCalendar(p_Params, out strFilePath);
                if (!itemCreated)
                    created = false;
                objAppointmentItem = (TORTEZA.SysMessagingItems.AppointmentItem)p_Params.objGenericMsgItem;
                f_InfoObj.Subject = objAppointmentItem.Subject;
                f_InfoObj.Type = ItemType.CALENDAR;
                f_InfoObj.EmlPath = null;
                f_InfoObj.SavedFilePath = strFilePath;
                f_InfoObj.ReaderID = objAppointmentItem.Appointment_ID.m_objFolderID.m_objMailboxId.m_strReaderID;
            }

            else if (p_Params.objGenericMsgItem.GetType().ToString().ToLower() == "torteza.sysmessagingitems.contactitem")
            {
                itemCreated = m_objContactToMHTConverter.SaveContact(p_Params, out strFilePath);
                if (!itemCreated)
                    created = false;
                objContactItem = (TORTEZA.SysMessagingItems.ContactItem)p_Params.objGenericMsgItem;
                // Contacts take their Subject from the helper's contact file name instead of from
                // a subject property.
                f_InfoObj.Subject = m_objMethods.GetContactFileName(objContactItem);
                f_InfoObj.Type = ItemType.CONTACT;
                f_InfoObj.EmlPath = null;
                f_InfoObj.SavedFilePath = strFilePath;
                f_InfoObj.ReaderID = objContactItem.Contact_ID.m_objFolderID.m_objMailboxId.m_strReaderID;
            }

            else if (p_Params.objGenericMsgItem.GetType().ToString().ToLower() == "torteza.sysmessagingitems.journalitem")
            {
                itemCreated = m_objJournalToMHTConverter.SaveJournal(p_Params, out strFilePath);
                if (!itemCreated)
                    created = false;
                objJournalItem = (TORTEZA.SysMessagingItems.JournalItem)p_Params.objGenericMsgItem;
                f_InfoObj.Subject = objJournalItem.Subject;
                f_InfoObj.Type = ItemType.JOURNAL;
                f_InfoObj.EmlPath = null;
                f_InfoObj.SavedFilePath = strFilePath;
                f_InfoObj.ReaderID = objJournalItem.Journal_ID.m_objFolderID.m_objMailboxId.m_strReaderID;
            }

            else if (p_Params.objGenericMsgItem.GetType().ToString().ToLower() == "torteza.sysmessagingitems.noteitem")
            {
                itemCreated = m_objStickyNoteMHTConverter.SaveStickyNotes(p_Params, out strFilePath);
                if (!itemCreated)
                    created = false;
                objNoteItem = (TORTEZA.SysMessagingItems.NoteItem)p_Params.objGenericMsgItem;
                f_InfoObj.Subject = objNoteItem.Subject;
                f_InfoObj.Type = ItemType.NOTE;
                f_InfoObj.EmlPath = null;
                f_InfoObj.SavedFilePath = strFilePath;
                f_InfoObj.ReaderID = objNoteItem.Note_ID.m_objFolderID.m_objMailboxId.m_strReaderID;
            }

            else if (p_Params.objGenericMsgItem.GetType().ToString().ToLower() == "torteza.sysmessagingitems.taskitem")
            {
                itemCreated = m_objTaskToMHTConverter.SaveTask(p_Params, out strFilePath);
                if (!itemCreated)
                    created = false;
                objTaskItem = (TORTEZA.SysMessagingItems.TaskItem)p_Params.objGenericMsgItem;
                f_InfoObj.Subject = objTaskItem.Subject;
                f_InfoObj.Type = ItemType.TASK;
                f_InfoObj.EmlPath = null;
                f_InfoObj.SavedFilePath = strFilePath;
                f_InfoObj.ReaderID = objTaskItem.Task_ID.m_objFolderID.m_objMailboxId.m_strReaderID;
            }
        }

        public override System.Guid GetWriterID()
        {
            return m_guid;
        }

        /// <summary>
        /// Has an empty body, so the converters and the helper stay referenced for as long as the
        /// manager does.
        /// </summary>
        public override void Release()
        {
        }
        #endregion

    }
}
