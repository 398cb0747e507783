/*
 * Queues mail export requests and converts them to documents on background worker threads,
 * reporting results through the base writer's events. AddItem and AddFolderItems pass each
 * CreateParams to Add, which calls EnqueMail; EnqueMail makes the caller wait while more than four
 * requests are pending. Worker threads started by the two-argument constructor poll the shared
 * queue under m_QueueLock and pass each request to SaveMail, which runs the mail converter and
 * raises OnExportSuccess or OnExportFailure. AddFolder builds the destination folder tree from a
 * folder path, and Release waits for the queue to drain before setting the flag that stops the
 * workers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using TORTEZA.Writer;
using TORTEZA.Writer.SysWriterCommon;
using TORTEZA.SysMessagingItems;
using TORTEZA.MessagingHelper;
using Logger;

namespace DocxWriter
{
    class DocxManager : DocxWriter
    {
        #region PrivateMembers
        #region ExportToDoc_ObjentCommon

        private MailToDocxConverter m_objMailToDocConverter;
        private MailToRtfConverter m_objMailToRtfConverter;
        /// <summary>
        /// Shared by the callers of EnqueMail and every worker thread; Enqueue and Dequeue happen
        /// only while m_QueueLock is held.
        /// </summary>
        private Queue m_MailQueue = null;
        private object m_QueueLock = new object();
        /// <summary>
        /// Stop flag read by each worker loop on every pass; only Release sets it to true.
        /// </summary>
        private bool m_iscompleted = false;
        /// <summary>
        /// Inclusive upper bound of the loop in StartDequeu, so the value 3 starts four worker
        /// threads.
        /// </summary>
        private int m_MaxCount = 3;
        private string m_DestinationFolderPath;
        /// <summary>
        /// Passed unchanged to the mail converter on every SaveMail call as the export document
        /// type.
        /// </summary>
        public string m_DocumentType = string.Empty;
        private Methods m_objMethods;
        private static string Temp_Directory = string.Empty;
        private Guid m_guid;
        Queue queueitmems = new Queue();
        private CreateWriterParams p_objCreateParam;
        #endregion
        #endregion

        #region Constructos
        public DocxManager()
        {
        }

        /// <summary>
        /// Wires the helper and converter events first, so that notifications raised during any
        /// conversion reach this writer's subscribers, then starts the workers. If any step throws,
        /// the exception is logged and the object is left only partly set up, with no queue or
        /// workers.
        /// </summary>
        public DocxManager(string DestinationFolderPath, string p_ExportDcoumentType)
        {
            try
            {
                m_DestinationFolderPath = DestinationFolderPath;
                m_DocumentType = p_ExportDcoumentType;
                m_objMethods = new Methods();
                m_objMethods.eDriveFullInfo += new Methods.ExportDriveFullInfo(m_objMethods_eDriveFullInfo);
                m_objMethods.onExportFileNameChanged += new Methods.ExportFileNameChanged(m_objMethods_onExportFileNameChanged);

                m_objMailToDocConverter = new MailToDocxConverter();
                m_objMailToDocConverter.eDriveFullInfo += new MailToDocxConverter.ExportDriveFullInfo(m_objMailToDocxConverter_eDriveFullInfo);
                m_objMailToDocConverter.onExportFileNameChanged += new MailToDocxConverter.ExportFileNameChanged(m_objMailToDocxConverter_onExportFileNameChanged);

                m_guid = System.Guid.NewGuid();
                StartDequeu();
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("DOCManager->DocxManager :: " + ex.Message);
                MessageClass.ObjLogger.Error("StackTrace :: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Creates a new, empty queue and starts m_MaxCount + 1 threads, each named by its index,
        /// "0" to "3". These are foreground threads by default, so they keep the process alive
        /// until Release sets m_iscompleted.
        /// </summary>
        internal void StartDequeu()
        {
            try
            {
                m_MailQueue = new Queue();
                for (int i = 0; i <= m_MaxCount; i++)
                {
                    ThreadStart objTstart = new ThreadStart(DequeMails);
                    Thread objThread = new Thread(objTstart) { Name = i.ToString() };
                    objThread.Start();
                }
            }
            catch (Exception ex)
            {

            }
        }
        #endregion
        #region Events To Fire
        /// <summary>
        /// The handlers in this region only forward helper and converter notifications to the base
        /// class Raise methods. Only the mail converter and Methods handlers are subscribed in the
        /// constructor.
        /// </summary>
        private void m_objMailToDocxConverter_onExportFileNameChanged(ExportFileInfo p_objExportFileInfo)
        {
            this.RaiseOnFileNameChanged(p_objExportFileInfo);
        }
        private void m_objJournalToDocxConverter_onExportFileNameChanged(ExportFileInfo p_objExportFileInfo)
        {
            this.RaiseOnFileNameChanged(p_objExportFileInfo);
        }
        private void m_objTaskToDocxConverter_onExportFileNameChanged(ExportFileInfo p_objExportFileInfo)
        {
            this.RaiseOnFileNameChanged(p_objExportFileInfo);
        }
        private void m_objStickyNoteToDocxConverter_onExportFileNameChanged(ExportFileInfo p_objExportFileInfo)
        {
            this.RaiseOnFileNameChanged(p_objExportFileInfo);
        }
        private void m_objMethods_onExportFileNameChanged(ExportFileInfo p_exportFileNameChangedInfo)
        {
            this.RaiseOnFileNameChanged(p_exportFileNameChangedInfo);
        }
        private void m_objMethods_eDriveFullInfo()
        {
            this.RaiseOnExportDriveFull();
        }
        private void m_objCalToDocxConverter_eDriveFullInfo()
        {
            this.RaiseOnExportDriveFull();
        }
        private void m_objStickyNoteToDocxConverter_eDriveFullInfo()
        {
            this.RaiseOnExportDriveFull();
        }
        private void m_objJournalItem_eDriveFullInfo()
        {
            this.RaiseOnExportDriveFull();
        }
        private void m_objTaskToDocxConverter_eDriveFullInfo()
        {
            this.RaiseOnExportDriveFull();

        }

        private void m_objContactToDocxConverter_eDriveFullInfo()
        {
            this.RaiseOnExportDriveFull();

        }
        /// <summary>
        /// Any exception thrown by a subscriber of OnExportDriveFull is swallowed here, so it never
        /// reaches the mail converter that raised the event.
        /// </summary>
        private void m_objMailToDocxConverter_eDriveFullInfo()
        {
            try
            {
                this.RaiseOnExportDriveFull();
            }
            catch (Exception ex)
            {
            }
        }


        #endregion
        #region AddFolder
        /// <summary>
        /// Returns the created flag from the last CreateFolder call, or false if the folder is
        /// null, its path is empty, or no call completed.
        /// </summary>
        public override bool AddFolder(Folder p_objFolder)
        {
            string _FunctionName = "AddFolder";
            bool blnFolderCreated = false;
            string[] strSubFolders = null;
            try
            {
                if (p_objFolder == null)
                {
                    MessageClass.ObjLogger.Error(("DOCManager->" + _FunctionName + " :: " + MessageClass.ErrMsg_FoderObject_Is_Null));
                }
                else
                {
                    try
                    {
                        if (!string.IsNullOrEmpty(p_objFolder.m_folderPath))
                        {

                            // Outer backslashes are trimmed before splitting, so "\Inbox\Work\"
                            // gives the segments "Inbox" and "Work" with no empty entries at the
                            // ends.
                            strSubFolders = p_objFolder.m_folderPath.Trim(('\\')).Split('\\');

                            string strDestFolderPath = m_DestinationFolderPath;
                            strDestFolderPath = strDestFolderPath.TrimEnd('\\');

                            // A destination containing no backslash at all, such as "D:", gets a
                            // separator appended so the first segment is created under the drive
                            // root.
                            if (m_DestinationFolderPath.Split('\\').Length == 1)
                            {
                                strDestFolderPath = strDestFolderPath + System.IO.Path.DirectorySeparatorChar;
                            }


                            // Each CreateFolder result becomes the parent for the next segment. If
                            // a segment throws, the error is logged and the path stays at the
                            // earlier parent, so later segments are created there.
                            for (int i = 0; i < strSubFolders.Length; i++)
                            {
                                try
                                {
                                    string strReplacedChar = m_objMethods.RemoveInvalidCharsFromFileName(strSubFolders[i]);
                                    strDestFolderPath = m_objMethods.CreateFolder(strDestFolderPath, strReplacedChar, out blnFolderCreated); ;
                                }
                                catch (Exception ex)
                                {
                                    MessageClass.ObjLogger.Error(("DOCManager->" + _FunctionName + " :: " + MessageClass.ErrMsg_FolderCreation_Failed));
                                }
                            }
                        }
                        else
                        {
                            MessageClass.ObjLogger.Error(("DOCManager->" + _FunctionName + " :: " + MessageClass.ErrMsg_FolderPath_Is_Null));
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageClass.ObjLogger.Error(("DOCManager->" + _FunctionName + " :: " + ex.Message));
                    }
                }
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error(("DOCManager->" + _FunctionName + " :: " + ex.Message));
                MessageClass.ObjLogger.Error(("StackTrace :: " + ex.Message));
            }
            finally
            {
                p_objFolder = null;
                strSubFolders = null;
            }
            return blnFolderCreated;
        }
        #endregion AddFolder

        #region AddItem
        /// <summary>
        /// Both folders are created up front, each in its own try, so a failure on one is logged
        /// and does not stop the other or the queueing. The method returns true once Add returns.
        /// That only means the request was queued; the real outcome is reported later by the events
        /// SaveMail raises.
        /// </summary>
        public override bool AddItem(Folder p_objFolder, CreateParams p_Params)
        {
            bool l_blnDiskFull = false;
            ItemInfo f_objInfo = new ItemInfo();
            bool l_blnItemCreated = false;
            try
            {
                try
                {
                    if (!System.IO.Directory.Exists(p_Params.DestinationFolderPath))
                    {
                        System.IO.Directory.CreateDirectory(p_Params.DestinationFolderPath);
                    }
                }
                catch (Exception ex)
                {
                    MessageClass.ObjLogger.Error("DOCManager->AddItem :: Temp path no created");
                }
                try
                {
                    if (!System.IO.Directory.Exists(p_Params.TempStorageFolderPath))
                    {
                        System.IO.Directory.CreateDirectory(p_Params.TempStorageFolderPath);
                    }
                }
                catch (Exception ex)
                {
                    MessageClass.ObjLogger.Error("DOCManager->AddItem :: Temp path no created");
                }
                Add(p_Params, ref l_blnItemCreated, ref l_blnDiskFull, ref f_objInfo);
                l_blnItemCreated = true;
                p_objFolder = null;
                p_Params = null;
                f_objInfo = null;
            }
            catch (Exception ex)
            {
            }
            return l_blnItemCreated;
        }


        #endregion AddItem
        #region Add_Mail_to_Queue
        /// <summary>
        /// Applies back-pressure: with five or more requests pending, the caller polls once a
        /// second until a worker has taken enough requests to leave four or fewer. The count is
        /// read without the lock, and every exception is swallowed, so callers never see a failure
        /// from here.
        /// </summary>
        internal void EnqueMail(CreateParams p_Params)
        {
            try
            {
                if (m_MailQueue.Count > 4)
                {
                    while (m_MailQueue.Count > 4)
                    {
                        Thread.Sleep(1000);
                    }
                }
                lock (m_QueueLock)
                {
                    m_MailQueue.Enqueue(p_Params);
                }

            }
            catch (Exception ex)
            {
            }

        }
        /// <summary>
        /// Loops until Release sets m_iscompleted. Each pass sleeps one second, then takes at most
        /// one request. SaveMail runs while m_QueueLock is held, so only one mail is converted at a
        /// time across all workers. Enqueuing and Release also wait for the lock meanwhile. Errors
        /// are logged and the loop continues.
        /// </summary>
        internal void DequeMails()
        {
            string _FunctionName = "DequeMails";
            
            bool _Loop = true;

            while (_Loop && !m_iscompleted)
            {
                try
                {
                    Thread.Sleep(1000);
                    CreateParams p_Params = new CreateParams();
                    lock (m_QueueLock)
                    {
                        if (m_MailQueue != null && m_MailQueue.Count > 0)
                        {
                            try
                            {
                                p_Params = (CreateParams)m_MailQueue.Dequeue();
                                SaveMail(p_Params);
                            }
                            catch (Exception ex)
                            {
                                MessageClass.ObjLogger.Error(("DOCManager->" + _FunctionName + " :: " + ex.Message));
                                MessageClass.ObjLogger.Error(("StackTrace :: " + ex.StackTrace));
                            }
                        }

                    }

                }
                catch (Exception ex)
                {
                    MessageClass.ObjLogger.Error(("DOCManager->" + _FunctionName + " :: " + ex.Message));
                    MessageClass.ObjLogger.Error(("StackTrace :: " + ex.StackTrace));
                }
            }

        }

        /// <summary>
        /// Converts one request and reports it through OnExportSuccess or OnExportFailure.
        /// </summary>
        internal void SaveMail(CreateParams p_Params)
        {
            string _FunctionName = "SaveMail";
            bool blnSuccess = false;
            string l_strOutPutFilePath = null;
            bool _blnDiskFull;

            bool blnDiskFullContinue = this.DiskFullContinue;
            ItemInfo l_objInfo = null;
            Mail l_objMail = null;
            string l_strTemppath = null;

            try
            {
                
                // Rebuilds the expected target path from the request. For example, folder
                // "C:\out\" and name "msg1" give "C:\out\msg1" followed by
                // MessageClass.FileExtension. It stays null if either part is empty or p_Params is
                // null.
                if (p_Params != null && !string.IsNullOrEmpty(p_Params.DestinationFolderPath)
                    && !string.IsNullOrEmpty(p_Params.DestinationFileNameWithoutExtension))
                {
                    l_strTemppath = p_Params.DestinationFolderPath.TrimEnd('\\') + "\\" + p_Params.DestinationFileNameWithoutExtension + MessageClass.FileExtension;
                }

                // The converter returns the path it actually wrote, which becomes SavedFilePath,
                // and its disk-full flag is not used here.
                blnSuccess = m_objMailToDocConverter.SaveMail(p_Params, out l_strOutPutFilePath, out _blnDiskFull, m_DocumentType, blnDiskFullContinue);

                // objGenericMsgItem must be a Mail. If the cast or any later property access
                // throws, the exception is only logged and neither event is raised for this item.
                l_objMail = (Mail)p_Params.objGenericMsgItem;

                l_objInfo = new ItemInfo();
                l_objInfo.Subject = l_objMail.Subject;
                l_objInfo.Type = ItemType.Mail;
                l_objInfo.EmlPath = l_objMail.m_strEMLFilePath;
                l_objInfo.SavedFilePath = l_strOutPutFilePath;
                l_objInfo.OriginalFilePath = l_strTemppath;
                l_objInfo.ReaderID = l_objMail.m_objMail_ID.m_objFolderID.m_objMailboxId.m_strReaderID;
                l_objInfo.MD5 = l_objMail.MD5;
                l_objInfo.SHA1 = l_objMail.SHA1;
                l_objInfo.FolderPath = l_objMail.FolderPath;
                l_objInfo.ExportedEntryID = l_objMail.m_objMailID.GetUniqueID();
                if (blnSuccess)
                {
                    RaiseOnExportSuccess(l_objInfo);
                }
                else
                {

                    l_objInfo.ErrorMsg = "Fail To Export";
                    RaiseOnExportFailure(l_objInfo);
                }
                

            }
            catch (Exception e)
            {
                MessageClass.ObjLogger.Error(("DOCManager->" + _FunctionName + " :: " + e.Message));
                MessageClass.ObjLogger.Error(("StackTrace :: " + e.StackTrace));
            }
        }



        #endregion
        #region Add_Stub_CommonMethod_For_Protected_and_Private
        /// <summary>
        /// Only queues the request and sets itemCreated. EnqueMail catches its own exceptions, so
        /// itemCreated always ends up true here. The created and f_InfoObj arguments are left
        /// unchanged.
        /// </summary>
        private void Add(CreateParams p_Params, ref bool itemCreated, ref bool created, ref ItemInfo f_InfoObj)
        {
            string _FunctionName = "Add";
            try
            {
                EnqueMail(p_Params);
                itemCreated = true;
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("DOCManager->" + _FunctionName + " EnqueMail:: " + ex.Message);
                MessageClass.ObjLogger.Error("StackTrace :: " + ex.StackTrace);
            }

        }
        #endregion

        #region AddFolderItems_For_GenericMessageItem
        public override bool AddFolderItems(Folder p_objFolder, GenericMessageItem[] p_objItems)
        {
            return false;
        }
        #endregion
        #region AddFolderItems_CreateParams
        /// <summary>
        /// blnDiskFull is passed as Add's itemCreated argument, so it becomes true whenever an item
        /// is queued. The finally block then raises OnExportSuccess with a new, empty ItemInfo.
        /// Items with a null message, or an element that throws, get OnExportFailure instead. The
        /// return value is false only if the outer loop itself throws, for example when p_Params is
        /// null.
        /// </summary>
        public override bool AddFolderItems(Folder p_objFolder, CreateParams[] p_Params)
        {
            string _FunctionName = "AddFolderItems";
            string _OutputPath = string.Empty;
            bool blnSuccess = true;
            ItemInfo objInfo = null;
            bool blnDiskFull = false;
            try
            {
                for (int index = 0; index < p_Params.Length; index++)
                {
                    try
                    {
                        objInfo = new ItemInfo();
                        blnDiskFull = false;

                        if (p_Params[index].objGenericMsgItem != null)
                        {

                            Add(p_Params[index], ref blnDiskFull, ref blnSuccess, ref objInfo);
                        }
                    }
                    catch (Exception e)
                    {
                        MessageClass.ObjLogger.Error(("DOCManager->" + _FunctionName + " :: " + e.Message));
                        MessageClass.ObjLogger.Error(("StackTrace :: " + e.StackTrace));
                    }
                    finally
                    {
                        if (blnDiskFull)
                        {
                            RaiseOnExportSuccess(objInfo);
                        }
                        else
                        {
                            objInfo.ErrorMsg = "Fail To Export";
                            RaiseOnExportFailure(objInfo);
                        }
                    }


                }
            }
            catch (Exception ex)
            {
                blnSuccess = false;
                MessageClass.ObjLogger.Error(("DOCManager->" + _FunctionName + " :: " + ex.Message));
                MessageClass.ObjLogger.Error(("StackTrace :: " + ex.StackTrace));
            }
            finally
            {
                p_objFolder = null;
                p_Params = null;
            }
            return blnSuccess;
        }
        #endregion AddFolderItems_CreateParams
        #region IWriter Members
        /// <summary>
        /// Get the writer id of the dll
        /// </summary>
        /// <returns>GUID of the writer</returns>
        public override Guid GetWriterID()
        {
            return new Guid();
        }

        /// <summary>
        /// Release the component
        /// </summary>
        public override void Release()
        {
            try
            {
                // The queue empties as soon as the last request is dequeued, but setting the flag
                // needs m_QueueLock, which a worker holds during SaveMail. So Release returns only
                // after any conversion in progress has finished. If m_MailQueue was never created,
                // Count throws and the catch returns without setting the flag.
                while (m_MailQueue.Count > 0)
                {
                    Thread.Sleep(1000);

                }
                lock (m_QueueLock) m_iscompleted = true;
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Deletes files first, after resetting their attributes so that read-only files can be
        /// removed. It then deletes each subfolder recursively and finally the now-empty folder. On
        /// any error it retries with a recursive Directory.Delete, which is outside a try, so that
        /// error reaches the caller.
        /// </summary>
        public static void DeleteDirectory(string target_dir)
        {
            try
            {
                string[] files = System.IO.Directory.GetFiles(target_dir);
                string[] dirs = System.IO.Directory.GetDirectories(target_dir);

                foreach (string file in files)
                {
                    File.SetAttributes(file, FileAttributes.Normal);
                    File.Delete(file);
                }

                foreach (string dir in dirs)
                {
                    DeleteDirectory(dir);
                }

                System.IO.Directory.Delete(target_dir, false);
            }
            catch (Exception ex)
            {
                Thread.Sleep(0);
                System.IO.Directory.Delete(target_dir, true);
            }
        }

        #endregion IWriter Members


        /// <summary>
        /// Like the parameterless constructor, this leaves every field at its default; neither one
        /// creates the queue or starts worker threads.
        /// </summary>
        public DocxManager(CreateWriterParams p_objCreateParam)
        {
        }
    }
}
