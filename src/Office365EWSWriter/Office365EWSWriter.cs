/*
 * Pushes mail, appointments and other items into an Exchange mailbox through Exchange Web
 * Services, with an engine object doing the actual server calls. Folders are created segment by
 * segment and their ids cached in a dictionary keyed by path. Items are then added to a cached
 * folder, either inline when one thread is allowed or through the thread pool, throttled by a
 * shared counter and an auto-reset event. An item that fails in the pool path has its temp file
 * read back and handed to the engine, which writes it to a per-instance file and pauses; Resume
 * reads that file back, and the engine calls ExportSerializdsItem for each item, which recreates
 * the temp file and calls AddItem again. Both slots of m_objArrParams must hold a ThreadParams
 * with an ExchangeService before AddFolder or AddItem runs, and AddFolder must run for a path
 * before items are added to it.
 */
#region NameSpaces
using System;
using System.Collections.Generic;

using ItemInfo = TORTEZA.Writer.ItemInfo;
using CreateParams = TORTEZA.Writer.CreateParams;
using ExportCompleted = TORTEZA.Writer.IMailboxWriter.ExportCompleted;
using CurrentMBStatus = TORTEZA.Writer.IMailboxWriter.CurrentMBStatus;
using UserAuthentication = TORTEZA.Writer.IMailboxWriter.UserAuthentication;
using ExportFileInfo = TORTEZA.Writer.ExportFileInfo;
using ExportDriveFull = TORTEZA.Writer.ExportDriveFull;
using ExportFailure = TORTEZA.Writer.ExportFailure;
using ExportSuccess = TORTEZA.Writer.ExportSuccess;
using ExportFileNameChanged = TORTEZA.Writer.ExportFileNameChanged;

using SysMessage = TORTEZA.SysMessagingItems.GenericMessageItem;
using Folder = TORTEZA.SysMessagingItems.Folder;
using Attachment = TORTEZA.SysMessagingItems.Attachment;
using Mail = TORTEZA.SysMessagingItems.Mail;
using Appointment = TORTEZA.SysMessagingItems.AppointmentItem;
using Contact = TORTEZA.SysMessagingItems.ContactItem;
using DistList = TORTEZA.SysMessagingItems.DistListItem;
using Journal = TORTEZA.SysMessagingItems.JournalItem;
using Note = TORTEZA.SysMessagingItems.NoteItem;
using Task = TORTEZA.SysMessagingItems.TaskItem;

using IMailboxWriter = TORTEZA.Writer.IMailboxWriter.ImailBoxWriter2;
using FolderID = Microsoft.Exchange.WebServices.Data.FolderId;
using System.Collections;
using System.IO;
using System.Net.Mail;
using Microsoft.Exchange.WebServices.Data;

using Logger;
using System.Net;
using System.Configuration; 
#endregion

namespace Office365EWSWriter
{
    /// <summary>
    /// Results are reported only through the success, failure and completion events, so callers
    /// must subscribe before adding items.
    /// </summary>
    public class Office365EWSWriter:IMailboxWriter
    {
        #region Global
        /// <summary>
        /// Logger used for all exceptions of this writer.
        /// </summary>
        public static Logger.ExceptionLogger m_objLogFile = new Logger.ExceptionLogger("");
        public ExchangeService m_objExhangeService;
        /// <summary>
        /// Single engine instance shared by the inline path, every pool worker and the resume path;
        /// its temp path and current folder id are set from this class.
        /// </summary>
        public Office365Engine m_objOffice365Engine;

        #endregion

        #region PublicEvents
        public event UserAuthentication eve_UserAuthentication;
        /// <summary>
        /// Raised when the re-export of serialized items is done, or straight away by DeSerialize
        /// when nothing was serialized.
        /// </summary>
        public event ExportCompleted OnExportCompleted;
        #endregion

        #region PublicVariables
        /// <summary>
        /// Two slots whose contents are set by the caller; m_intFlag alternates between them, and
        /// slot 0's ExchangeService is also used by AddFolder and the inline AddItem path.
        /// </summary>
        public ThreadParams[] m_objArrParams = new ThreadParams[2];
        #endregion

        /// <summary>
        /// The unique GUID of the writer, generated in the constructor.
        /// </summary>
        internal Guid m_writerGUID;
        #region Private variables
        /// <summary>
        /// Per-instance file under SerializedObjects next to the assembly, named by a fresh GUID so
        /// separate writers never share a file.
        /// </summary>
        private string SerializeobjPath = null;
        private Queue m_objQueue = new Queue();
        private bool m_IsPaused = false;
        /// <summary>
        /// Overwritten by the engine's result on every failed pool item, so it reflects only the
        /// most recent serialization attempt; DeSerialize checks it.
        /// </summary>
        private bool m_isItemSerialised = false;
        /// <summary>
        /// Copied from the engine in DeSerialize and compared with m_noOfExpoertedSerItem to decide
        /// when the resumed export is complete.
        /// </summary>
        private int m_noOfSerItem = 0;
        /// <summary>
        /// Incremented atomically for each item handled while the engine is in deserialised mode,
        /// whether or not addItem succeeded.
        /// </summary>
        private int m_noOfExpoertedSerItem = 0;
        private List<string[]> m_SkippedMailList = new List<string[]>();
        /// <summary>
        /// Upper bound on concurrent pool work items, clamped to at most 5; a value of exactly 1
        /// selects the inline path in AddItem.
        /// </summary>
        private int m_MaxThreadCount = 1;
        private string m_strTempPath = "";

        #region ThreadPool variables
        /// <summary>
        /// Dictionary to store the Folder IDs.
        /// </summary>
        private Dictionary<string, FolderID> m_objFolderColl=new Dictionary<string, FolderID>();
        /// <summary>
        /// Wait handlers. Every thread issues a resetevent.WaitOne.
        /// </summary>
        private System.Threading.AutoResetEvent m_objResetEvent = null;
        /// <summary>
        /// Thread count to check free threads in pool.
        /// </summary>
        private int m_intThreadCount = 0;
        /// <summary>
        /// Counter for arr index.
        /// </summary>
        private int m_intFlag = 0;

        #endregion
        #endregion

        #region Constructor/Destructor
        /// <summary>
        /// Constructor - initializes all members
        /// </summary>
        /// <param name="p_strTempPath"></param>
        public Office365EWSWriter(string p_strTempPath)
        {
            // A failure to create the directory is swallowed; SerializeobjPath is still assigned
            // below, so later serialization depends on the directory existing.
            try
            {
                if (!Directory.Exists(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\SerializedObjects\\"))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\SerializedObjects\\");
                }
            }
            catch (Exception)
            {

            }
            SerializeobjPath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\SerializedObjects\\" + Guid.NewGuid().ToString() + ".dat";
            // A second GUID, separate from the file name; it is written as ReaderID into every
            // ItemInfo passed to the events.
            m_writerGUID = Guid.NewGuid();
            m_strTempPath = p_strTempPath;
            m_objOffice365Engine = new Office365Engine();
            m_objOffice365Engine.m_strTempPath = m_strTempPath;
            // Starts non-signalled, so a caller that reaches the thread limit blocks until a
            // worker finishes and calls Set.
            m_objResetEvent = new System.Threading.AutoResetEvent(false);
            m_objResetEvent.Reset();
            try
            {
                // A missing key makes ToString throw and a non-numeric value makes Convert throw;
                // both fall back to 1. Values of 5 or less, zero or negative included, are kept as
                // given.
                m_MaxThreadCount = Convert.ToInt32(ConfigurationManager.AppSettings["MaxThreadCount"].ToString());
                if (m_MaxThreadCount > 5) m_MaxThreadCount = 5;
            }
            catch (Exception)
            {
                m_MaxThreadCount = 1;
            }
        }
        #endregion

        #region PublicInterfaces
        /// <summary>
        /// Returns the engine's result, or false if the engine throws.
        /// </summary>
        public bool StopMailboxWriter()
        {
            bool result=false;
            try
            {
              result=  m_objOffice365Engine.StopExportProcess();
            }
            catch (Exception)
            {

            }
            return result;
        }
        /// <summary>
        /// The list is returned as object, so callers must cast it back to List&lt;string[]&gt;.
        /// </summary>
        public object GetSkippedMailList()
        {
            return m_SkippedMailList;
        }
        /// <summary>
        /// Reads the same file this instance writes failures to. It returns true whenever
        /// DeSerialize returns, whatever its result, because DeSerialize logs and absorbs its own
        /// exceptions.
        /// </summary>
        public bool Resume()
        {
            string strName = "Serialize";
            try
            {
                DeSerialize(SerializeobjPath);
                return true;
            }            
            catch (System.Exception e)
            {
                m_objLogFile.LogError("Office365EWSWriter", strName, e);
                return false;
            }
        }
        public bool Serialize(string SerializeobjPath)
        {
            string strName = "Serialize";
            bool retval = false;
            try
            {
            }

            catch (System.Exception exp)
            {
                m_objLogFile.LogError("Office365EWSWriter", strName, exp);
            }
            return retval;
        }

        /// <summary>
        /// When nothing was serialized, completion is raised at once so callers still receive
        /// OnExportCompleted.
        /// </summary>
        public bool DeSerialize(string SerializeobjPath)
        {
            string strName = "DeSerialize";
            bool retval = false;
            try
            {
                if (m_isItemSerialised)
                {
                    // Removing before adding keeps exactly one subscription across repeated Resume
                    // calls; a second one would re-export every item twice.
                    m_objOffice365Engine.eve_ExportDeserialisedObj -= new Office365Engine.ExportDeserialisedObj(ExportSerializdsItem);
                    m_objOffice365Engine.eve_ExportDeserialisedObj += new Office365Engine.ExportDeserialisedObj(ExportSerializdsItem);
                    // Copied before DeSerializeObjects runs, so the completion check uses the
                    // engine's count as it stands at that moment.
                    m_noOfSerItem = m_objOffice365Engine.m_noOfSerItem;
                    retval = m_objOffice365Engine.DeSerializeObjects(SerializeobjPath);
                }
                else
                {                   
                    RaiseExportCompleted();
                }
            }

            catch (Exception exp)
            {
                m_objLogFile.LogError("Office365EWSWriter", strName, exp);
            }
            return retval;
        }

        /// <summary>
        /// Called by the engine once per item read back from the file. It rewrites the saved bytes
        /// to the item's original temp path and sends the item through AddItem again. Nothing
        /// happens once the engine reports the export stopped.
        /// </summary>
        private void ExportSerializdsItem(SerializeParams p_objSerializeParams)
        {
            System.IO.FileStream f = null;
            try
            {

                if (!m_objOffice365Engine.isExportStopped)
                {
                    SysMessage p_objAnyMessageItem = p_objSerializeParams.GenericMessageItem;
                    Folder p_folder = p_objSerializeParams.SysFolderObj;
                    try
                    {
                        // Dispatch is on the item's full type name upper-cased; only mail and
                        // appointment items have a backing file, so other types leave f null and
                        // go straight to AddItem.
                        switch (p_objAnyMessageItem.GetType().ToString().ToUpperInvariant())
                        {

                            case "TORTEZA.SYSMESSAGINGITEMS.MAIL":
                                // FileMode.Create truncates any existing file at that path, so the
                                // rewritten file holds exactly the saved bytes.
                                f = new System.IO.FileStream(((Mail)p_objAnyMessageItem).m_strEMLFilePath, System.IO.FileMode.Create, System.IO.FileAccess.Write);
                                break;
                            case "TORTEZA.SYSMESSAGINGITEMS.APPOINTMENTITEM":
                                f = new System.IO.FileStream(((Appointment)p_objAnyMessageItem).ICSPath, System.IO.FileMode.Create, System.IO.FileAccess.Write);
                                break;
                            case "TORTEZA.SYSMESSAGINGITEMS.CONTACTITEM":
                            case "TORTEZA.SYSMESSAGINGITEMS.TASKITEM":
                            case "TORTEZA.SYSMESSAGINGITEMS.JOURNALITEM":
                            case "TORTEZA.SYSMESSAGINGITEMS.DISTLISTITEM":
                            case "TORTEZA.SYSMESSAGINGITEMS.NOTEITEM":
                                break;
                        }
                        if (f != null)
                        {
                            // A failed write is logged by the inner catch and the item is still
                            // passed to AddItem below.
                            f.Write(p_objSerializeParams.TempEmlBytes, 0, p_objSerializeParams.TempEmlBytes.Length);
                            f.Close();
                        }
                    }
                    catch (System.Exception exp)
                    {
                        m_objLogFile.LogError("Office365EWSWriter", "-> ExportSerializdsItem: ", exp);
                    }

                    CreateParams p_objParam = new CreateParams();
                    p_objParam.objGenericMsgItem = p_objAnyMessageItem;
                    // With more than one thread this queues the item again, and a second failure
                    // serializes it again.
                    AddItem(p_folder, p_objParam);
                    
                }
                
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError("Office365EWSWriter", "-> ExportSerializdsItem: ", exp);
            }


        }

        /// <summary>
        /// Splits the path on backslashes and walks the segments, reusing cached ids and creating
        /// missing folders under the previous one. For example, "Box\\Inbox\\Sub" caches "\\Box",
        /// "\\Box\\Inbox" and "\\Box\\Inbox\\Sub", each key mapping to its folder id.
        /// </summary>
        public bool AddFolder(Folder p_objFolder)
        {
            string strName = "AddFolder";
            bool retval = false;
            Microsoft.Exchange.WebServices.Data.Folder objFolder = null;
            char[] seperators = { '\\' };
            string[] strarr = null;
            try
            {
                // An empty or null path returns false without any server call.
                if (string.IsNullOrEmpty(p_objFolder.m_folderPath))
                    return retval;

                // Up to three attempts; the check at the top of each pass leaves the loop once one
                // attempt has succeeded.
                for (int i = 1;  i <= 3; i++)
                {
                    try
                    {
                        if (retval)
                        {
                            break;
                        }
                        strarr = p_objFolder.m_folderPath.Split(seperators, StringSplitOptions.RemoveEmptyEntries);
                        string parentPath = "";
                        Microsoft.Exchange.WebServices.Data.FolderId parentFolderID = null;
                        string strFolderType = null;
                        foreach (string strfolder in strarr)
                        {
                            // A segment equal to the mailbox name is created with type "Note";
                            // every other segment uses the folder's own type.
                            if (string.Equals(strfolder, p_objFolder.m_strMailboxName))
                                strFolderType = "Note";
                            else
                                strFolderType = p_objFolder.m_FolderType.ToString();

                            parentPath = parentPath + "\\" + strfolder;

                            if (m_objFolderColl.ContainsKey(parentPath))
                            {
                                parentFolderID = m_objFolderColl[parentPath];
                            }
                            else
                            {
                                // Only the first uncached segment with no cached parent goes to
                                // the root-level overload; every later one nests under
                                // parentFolderID.
                                if (parentFolderID == null)
                                {
                                    objFolder = m_objOffice365Engine.AddFolder(strfolder, strFolderType, m_objArrParams[0].f_objExchangeService);
                                }
                                else
                                {
                                    objFolder = m_objOffice365Engine.AddFolder(parentFolderID, strfolder, strFolderType, m_objArrParams[0].f_objExchangeService);
                                }
                                // Each prefix is cached as soon as it is created, so a retry after
                                // a partial failure reuses the folders already made instead of
                                // creating them again.
                                parentFolderID = objFolder.Id;
                                m_objFolderColl.Add(parentPath, objFolder.Id);
                            }
                        }

                        // objFolder is declared outside the retry loop, so success here means some
                        // segment was created through the engine in this attempt or an earlier
                        // one.
                        if (objFolder != null)
                            retval = true;
                    }
                    catch (ServerBusyException exchange365)
                    {
                        retval = false;
                        m_objLogFile.LogError("Office365EWSWriter", strName, exchange365);
                        // Server-busy errors wait 180000 ms (three minutes) before the next
                        // attempt.
                        System.Threading.Thread.Sleep(60000 * 3);
                    }
                    catch (System.Exception exp)
                    {
                        retval = false;
                        // With DNS resolution working, the error is logged, and three
                        // connection-related messages add a 60-second wait. Without it, nothing is
                        // logged and the next attempt starts at once.
                        if (InternetConnection())
                        {
                            m_objLogFile.LogError("Office365EWSWriter", strName, ": " + exp.Message + " : " + i);
                            if (exp.Message.Contains("The underlying connection was closed") || exp.Message.Contains("Unable to read data from the transport connection") || exp.Message.Contains("The mailbox database is temporarily unavailable"))
                            {
                                System.Threading.Thread.Sleep(60000);
                            }
                        }
                    }
                }
            }
            catch (System.Exception exp)
            {
                m_objLogFile.LogError("Office365EWSWriter", strName, exp);
            }
            return retval;
        }





        public bool AddFolderItems(Folder p_objFolder, CreateParams[] p_objParams)
        {
            throw new NotImplementedException();
        }
        public bool AddFolderItems(Folder p_objFolder, SysMessage[] p_objItems)
        {
            throw new NotImplementedException();
        }

        public bool AddItem(Folder p_objFolder, CreateParams p_objParams)
        {
            string strName = "AddItem";
            // Starts true and the pool path never changes it, so a queued item returns true; its
            // real outcome arrives later through the events.
            bool retval = true;


            try
            {
                // A null folder or null params returns true without raising any event.
                if (p_objFolder != null && p_objParams != null)
                {
                    if (m_MaxThreadCount == 1)
                    {
                        ItemInfo objInfo = new ItemInfo();
                        objInfo.ReaderID = m_writerGUID.ToString();
                        retval = false;
                        // Lookup is an exact match on m_folderPath, so the path must have the same
                        // form AddFolder caches, a single leading backslash and no empty segments.
                        Microsoft.Exchange.WebServices.Data.FolderId objExFolder = GetFolderID(p_objFolder.m_folderPath);
                        if (objExFolder != null)
                        {
                            // Only the first item sets the engine's current folder; later items
                            // leave it unchanged.
                            if (m_objOffice365Engine.m_CurrentFolderID == null)
                                m_objOffice365Engine.m_CurrentFolderID = objExFolder;

                            retval = m_objOffice365Engine.addItem(objExFolder, p_objParams.objGenericMsgItem, ref objInfo, m_objArrParams[0].f_objExchangeService);
                        }
                        if (objExFolder == null)
                        {
                            // A missing id is logged here, and since retval stays false the
                            // failure event is raised below.
                            m_objLogFile.LogError("Office365EWSWriter", "p_objFolder.m_folderPath is getting null at writer side " + p_objFolder.m_folderPath, "");
                        }
                        if (retval)
                        {
                            RaiseOnExportSuccess(objInfo);
                        }
                        else
                        {
                            RaiseOnExportFailure(objInfo);
                        }

                    }
                    else
                    {
                        CreateParams objTempParams = p_objParams;
                        // Increment returns the new count. For example, with a limit of 3 the
                        // first two callers see 1 and 2 and proceed, while the third sees 3,
                        // re-checks, and waits on the event until a worker decrements and calls
                        // Set. An auto-reset event releases one waiter per Set.
                        if (System.Threading.Interlocked.Increment(ref m_intThreadCount) < m_MaxThreadCount)
                        {

                        }
                        else
                        {
                            if (m_intThreadCount < m_MaxThreadCount)
                            {
                            }
                            else
                            {
                                m_objResetEvent.WaitOne();
                            }
                        }
                        // The lock keeps slot filling, queueing and the flag flip together, so
                        // concurrent callers never queue from a half-filled slot.
                        lock (this)
                        {
                            if (m_intFlag == 0)
                            {
                                m_objArrParams[0].f_Folder = p_objFolder;
                                m_objArrParams[0].f_objCreateParams = objTempParams;
                                // A copy is queued so the next call can overwrite the slot while
                                // this worker still reads its own parameters.
                                System.Threading.ThreadPool.QueueUserWorkItem(ThreadPoolCallBack, CopyThreadParams(m_objArrParams[0]));
                                m_intFlag = 1;
                            }
                            else
                            {
                                m_objArrParams[1].f_Folder = p_objFolder;
                                m_objArrParams[1].f_objCreateParams = objTempParams;
                                System.Threading.ThreadPool.QueueUserWorkItem(ThreadPoolCallBack, CopyThreadParams(m_objArrParams[1]));
                                m_intFlag = 0;
                            }
                        }
                    }

                }
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError("Office365EWSWriter", strName, exp);
            }
            return retval;
        }

        /// <summary>
        /// Shallow copy: the CreateParams, Folder, service and item references are shared with the
        /// slot, and only the fields themselves are duplicated.
        /// </summary>
        private ThreadParams CopyThreadParams(ThreadParams p_objSource)
        {
            ThreadParams objCopy = new ThreadParams();
            objCopy.f_objFolderID = p_objSource.f_objFolderID;
            objCopy.f_objCreateParams = p_objSource.f_objCreateParams;
            objCopy.f_Result = p_objSource.f_Result;
            objCopy.f_Folder = p_objSource.f_Folder;
            objCopy.IsProcessing = p_objSource.IsProcessing;
            objCopy.f_objExchangeService = p_objSource.f_objExchangeService;
            objCopy.f_objMail = p_objSource.f_objMail;
            objCopy.f_objCal = p_objSource.f_objCal;
            objCopy.f_objContact = p_objSource.f_objContact;
            return objCopy;
        }

        private void ThreadPoolCallBack(object p_objThreadParams)
        {
            string strName = "ThreadPoolCallBack";
            ThreadParams p_objThread = (ThreadParams)p_objThreadParams;
            bool retval = false;
            try
            {
                try
                {
                    Microsoft.Exchange.WebServices.Data.FolderId objExFolder = GetFolderID(p_objThread.f_Folder.m_folderPath);
                    // An uncached folder raises a failure carrying only ReaderID and returns; the
                    // finally block still releases the thread slot.
                    if (objExFolder == null)
                    {
                        ItemInfo objNoFolderInfo = new ItemInfo();
                        objNoFolderInfo.ReaderID = m_writerGUID.ToString();
                        RaiseOnExportFailure(objNoFolderInfo);
                        return;
                    }
                    if (m_objOffice365Engine.m_CurrentFolderID == null)
                        m_objOffice365Engine.m_CurrentFolderID = objExFolder;

                    ItemInfo objInfo = new ItemInfo();
                    objInfo.ReaderID = m_writerGUID.ToString();

                    SysMessage p_objAnyMessageItem = p_objThread.f_objCreateParams.objGenericMsgItem;
                    if (objExFolder != null)
                    {
                        retval = m_objOffice365Engine.addItem(objExFolder, p_objAnyMessageItem, ref objInfo, p_objThread.f_objExchangeService);
                        // Counted whether addItem succeeded or failed, so the completion check
                        // below is met once every re-exported item has been tried.
                        if (m_objOffice365Engine.m_isItemDeSerialised)
                        {
                            System.Threading.Interlocked.Increment(ref m_noOfExpoertedSerItem);
                        }
                    }
                    if (retval)
                    {
                        RaiseOnExportSuccess(objInfo);
                        // Completion is checked only in deserialised mode and only when the counts
                        // match exactly. For example, three serialized items complete when the
                        // third item is handled, in whichever order the threads finish.
                        if (m_objOffice365Engine.m_isItemDeSerialised && m_noOfExpoertedSerItem == m_noOfSerItem)
                        {
                            RaiseExportCompleted();
                        }
                    }
                    else
                    {
                        // Failure path: the item's file is read into memory and then deleted, and
                        // the engine persists the bytes so Resume can recreate the file later.
                        SerializeParams  p_SerializeParams = new SerializeParams();
                        p_SerializeParams.SysFolderObj = p_objThread.f_Folder;
                        p_SerializeParams.GenericMessageItem = p_objAnyMessageItem;
                        p_SerializeParams.TempEmlBytes =null;
                        switch (p_objAnyMessageItem.GetType().ToString().ToUpperInvariant())
                        {

                            case "TORTEZA.SYSMESSAGINGITEMS.MAIL":
                                // The bytes are read before the delete, because the delete removes
                                // the only copy on disk.
                                p_SerializeParams.TempEmlBytes = System.IO.File.ReadAllBytes(((Mail)p_objAnyMessageItem).m_strEMLFilePath);
                                if (File.Exists(((Mail)p_objAnyMessageItem).m_strEMLFilePath))
                                {
                                    System.IO.File.Delete(((Mail)p_objAnyMessageItem).m_strEMLFilePath);
                                }
                                break;
                            case "TORTEZA.SYSMESSAGINGITEMS.APPOINTMENTITEM":
                                p_SerializeParams.TempEmlBytes = System.IO.File.ReadAllBytes(((Appointment)p_objAnyMessageItem).ICSPath);
                                if (File.Exists(((Appointment)p_objAnyMessageItem).ICSPath))
                                {
                                    System.IO.File.Delete(((Appointment)p_objAnyMessageItem).ICSPath);
                                }
                                break;
                            case "TORTEZA.SYSMESSAGINGITEMS.CONTACTITEM":
                            case "TORTEZA.SYSMESSAGINGITEMS.TASKITEM":
                            case "TORTEZA.SYSMESSAGINGITEMS.JOURNALITEM":
                            case "TORTEZA.SYSMESSAGINGITEMS.DISTLISTITEM":
                            case "TORTEZA.SYSMESSAGINGITEMS.NOTEITEM":
                                break;
                        }

                        // The lock lets only one worker write the shared file at a time.
                        lock (this)
                        {
                            m_isItemSerialised = m_objOffice365Engine.SeriliazeFailedObject(SerializeobjPath, p_SerializeParams);
                            // Any failure that reaches this point pauses the engine.
                            m_objOffice365Engine.m_IsPaused = true;
                            if (!m_isItemSerialised)
                            {
                                // Failure is reported only when persisting failed; a persisted
                                // item is retried through Resume instead.
                                RaiseOnExportFailure(objInfo);
                            }

                        }
                        // The completion check is repeated on the failure path, so a last
                        // re-exported item that fails still triggers completion.
                        if (m_objOffice365Engine.m_isItemDeSerialised && m_noOfExpoertedSerItem == m_noOfSerItem)
                        {
                            RaiseExportCompleted();
                        }
                    }

                }
                catch (Exception exp)
                {
                    m_objLogFile.LogError("Office365EWSWriter", strName, exp);
                }
            }
            finally
            {
                //First decrement Thread Count
                System.Threading.Interlocked.Decrement(ref m_intThreadCount);
                //Then set the event.
                m_objResetEvent.Set();
                // This clears the flag on the copy only; the slots in m_objArrParams keep their
                // own value.
                p_objThread.IsProcessing = false;

                GC.Collect();
            }

        }
        /// <summary>
        /// Only resolves the engine's check host through DNS, and any exception counts as no
        /// connection; no connection to the host is opened.
        /// </summary>
        bool InternetConnection()
        {
            try
            {
                System.Net.IPHostEntry host = Dns.GetHostEntry(Office365Engine.m_strInternetCheckHost);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }







        /// <summary>
        /// Internal method to get Exchange ID for Folder.
        /// </summary>
        /// <param name="p_folderPath">Path of the folder.</param>
        /// <returns>Exchange ID.</returns>
        internal FolderID GetFolderID(string p_folderPath)
        {
            // Returns null for an unknown path; the inline path and the pool path both rely on
            // that null to report a failure.
            string strName = "GetFolderID";
            FolderID objExFolder = null;
            try
            {
                if (m_objFolderColl.ContainsKey(p_folderPath))
                    objExFolder = m_objFolderColl[p_folderPath];
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError("Office365EWSWriter", strName, exp);

            }
            return objExFolder;
        }

        public bool DiskFullContinue
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        #region AboutWriter
        /// <summary>
        /// Returns GUID of this Writer.
        /// </summary>
        /// <returns></returns>
        /// <remarks>No Exceptions thrown</remarks>
        public Guid GetWriterID()
        {
            return m_writerGUID;
        }
        #endregion
        #region Event Handling
        public event ExportDriveFull OnExportDriveFull;
        public event ExportFailure OnExportFailure;
        public event ExportSuccess OnExportSuccess;

        public void RaiseOnExportDriveFull()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// No-op when nobody has subscribed; pool workers call it from their own threads.
        /// </summary>
        public void RaiseOnExportFailure(ItemInfo p_Info)
        {
            if (OnExportFailure != null)
                OnExportFailure(p_Info);
        }

        /// <summary>
        /// Called from DeSerialize on the caller's thread and from pool workers after the last
        /// re-exported item.
        /// </summary>
        public void RaiseExportCompleted()
        {
            if (OnExportCompleted != null)
                OnExportCompleted();
        }

        /// <summary>
        /// Like the other raise methods, handlers run on whichever thread made the call, a pool
        /// worker in the multithreaded path.
        /// </summary>
        public void RaiseOnExportSuccess(ItemInfo p_Info)
        {
            if (OnExportSuccess != null)
                OnExportSuccess(p_Info);
        }
        #endregion




        public void RaiseOnFileNameChanged(ExportFileInfo p_objEptFileInfo)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// This function releases the object.
        /// </summary>
        /// <returns>Nothing.</returns>
        public void Release()
        {
            // Clears only the folder cache, so after Release every AddItem fails until AddFolder
            // caches the paths again.
            if (m_objFolderColl != null)
                m_objFolderColl.Clear();
        }
        public event ExportFileNameChanged onExportFileNameChanged;


        #endregion


    }

    #region ClassForHelperFunctions
    internal class Office365HelperClass
    {
        #region Constructor/Destructor
        /// <summary>
        /// Constructor.
        /// </summary>
        public Office365HelperClass()
        {
        }
        #endregion

    }
    #endregion
    #region UsefulStructures
    /// <summary>
    /// Per-work-item bundle copied by CopyThreadParams; in this class the worker reads only
    /// f_Folder, f_objCreateParams and f_objExchangeService.
    /// </summary>
    public class ThreadParams
    {
        #region Variables
        /// <summary>
        /// Folder ID
        /// </summary>
        public Microsoft.Exchange.WebServices.Data.FolderId f_objFolderID;
        /// <summary>
        /// CreateParams where info about items to be added is present
        /// </summary>
        public CreateParams f_objCreateParams;
        public bool f_Result;
        /// <summary>
        /// The source folder whose m_folderPath selects the target Exchange folder through the
        /// cache.
        /// </summary>
        public Folder f_Folder;
		 /// <summary>
        /// Bool to indicate whether thread is free
        /// </summary>
        public bool IsProcessing;
        /// <summary>
        /// Exchange Service Object
        /// </summary>
        public Microsoft.Exchange.WebServices.Data.ExchangeService f_objExchangeService;

        /// <summary>
        /// Mail
        /// </summary>
        public Microsoft.Exchange.WebServices.Data.EmailMessage f_objMail;
        /// <summary>
        /// Appointment
        /// </summary>
        public Microsoft.Exchange.WebServices.Data.Appointment f_objCal;
        public Microsoft.Exchange.WebServices.Data.Contact f_objContact;

        #endregion
    }



    /// <summary>
    /// Holds one failed item, its source folder and the raw bytes of its temp file; the engine
    /// persists it and hands it back through eve_ExportDeserialisedObj.
    /// </summary>
    [Serializable]
    public class SerializeParams
    {
        #region Variables
        public SysMessage GenericMessageItem; 
        public Folder SysFolderObj;
        /// <summary>
        /// Filled only for mail and appointment items; ExportSerializdsItem writes it back to disk
        /// only for those two types.
        /// </summary>
        public byte[] TempEmlBytes;

        #endregion
        #region Constructor/Destructor

        public SerializeParams()
        {
            GenericMessageItem = null;
            SysFolderObj = null;
            TempEmlBytes = null;
        }
        #endregion
    }
    #endregion
}
