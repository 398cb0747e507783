using System;
using System.IO;
using System.Linq;
using Redemption;
using TORTEZA.ExchangeWriter;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer;

namespace PSTWriter
{
    /// <summary>
    /// The PST writer's IWriter members: opens or creates the PST through RDOSession.LogonPstStore,
    /// creates the folders and writes each item (appointments through setProperties, the other kinds
    /// through the item savers of the Exchange writer's RedemptionMethods).
    /// </summary>
    public partial class RedemptionWriter : PSTWriter
    {
        private readonly Guid m_writerGUID = Guid.NewGuid();
        private RDOSession m_rdoSession;
        private RDOStore m_rdoStore;
        private RDOFolder m_rdoCurrentFolder;

        /// <summary>
        /// p_strPath is the PST file, or the folder that gets "MailExaminer.pst".
        /// </summary>
        public RedemptionWriter(string p_strPath)
        {
            string l_strPstPath = p_strPath.EndsWith(".pst", StringComparison.OrdinalIgnoreCase) ? p_strPath : Path.Combine(p_strPath, "MailExaminer.pst");
            m_rdoSession = new RDOSession();
            m_rdoStore = m_rdoSession.LogonPstStore(l_strPstPath);
        }

        public override bool AddFolder(Folder p_objFolder)
        {
            try
            {
                return getFolder(p_objFolder) != null;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("RedemptionWriter", "AddFolder", ex);
                return false;
            }
        }

        public override bool AddItem(Folder p_objFolder, CreateParams p_objParams)
        {
            ItemInfo l_objInfo = new ItemInfo { ReaderID = m_writerGUID.ToString() };
            bool l_blResult = false;
            try
            {
                if (!string.IsNullOrEmpty(p_objParams.TempStorageFolderPath))
                    m_strTempFolderPath = p_objParams.TempStorageFolderPath;
                Directory.CreateDirectory(m_strTempFolderPath);
                m_rdoCurrentFolder = getFolder(p_objFolder);
                if (p_objParams.objGenericMsgItem is AppointmentItem l_objAppointment)
                {
                    l_objInfo.Type = ItemType.Appointment;
                    l_blResult = setProperties(l_objAppointment, m_rdoCurrentFolder);
                }
                else
                {
                    l_blResult = new RedemptionMethods(m_strTempFolderPath).addItem(m_rdoCurrentFolder, p_objParams.objGenericMsgItem, ref l_objInfo);
                }
            }
            catch (Exception ex)
            {
                l_objInfo.ErrorMsg = ex.Message;
                m_objLogFile.LogError("RedemptionWriter", "AddItem", ex);
            }
            if (l_blResult)
                RaiseOnExportSuccess(l_objInfo);
            else
                RaiseOnExportFailure(l_objInfo);
            return l_blResult;
        }

        public override Guid GetWriterID()
        {
            return m_writerGUID;
        }

        public override void Release()
        {
            if (m_rdoSession != null && m_rdoSession.LoggedOn)
                m_rdoSession.Logoff();
            m_rdoSession = null;
        }

        /// <summary>
        /// The PST folder of p_objFolder's path (parts separated by '\'), created where missing; the last
        /// part gets the folder type of the items it holds.
        /// </summary>
        private RDOFolder getFolder(Folder p_objFolder)
        {
            RDOFolder l_rdoFolder = m_rdoStore.IPMRootFolder;
            string[] l_strParts = (p_objFolder.m_folderPath ?? "").Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < l_strParts.Length; i++)
            {
                string l_strName = l_strParts[i];
                l_rdoFolder = l_rdoFolder.Folders.FirstOrDefault(f => string.Equals(f.Name, l_strName, StringComparison.OrdinalIgnoreCase))
                    ?? l_rdoFolder.Folders.Add(l_strName, i == l_strParts.Length - 1 ? FolderTypeOf(p_objFolder.m_FolderType) : rdoDefaultFolders.olFolderInbox);
            }
            return l_rdoFolder;
        }

        private static rdoDefaultFolders FolderTypeOf(FolderType p_objType)
        {
            switch (p_objType)
            {
                case FolderType.Calendar: return rdoDefaultFolders.olFolderCalendar;
                case FolderType.Contact: return rdoDefaultFolders.olFolderContacts;
                case FolderType.Journal: return rdoDefaultFolders.olFolderJournal;
                case FolderType.Notes: return rdoDefaultFolders.olFolderNotes;
                case FolderType.Tasks: return rdoDefaultFolders.olFolderTasks;
                default: return rdoDefaultFolders.olFolderInbox;
            }
        }

        private string removeInvalidChar(string p_strFileName)
        {
            foreach (char l_chInvalid in Path.GetInvalidFileNameChars())
                p_strFileName = p_strFileName.Replace(l_chInvalid, '_');
            return p_strFileName;
        }

        /// <summary>
        /// Writes the embedded item of p_objAttachment into the current folder with the Exchange writer's
        /// item savers, attaches it to the parent item as an embedded item and removes it from the folder.
        /// </summary>
        private void MapToRDOEmbeddedAttachmentObject(string p_strParentType, ref object p_objParentItem, ref RDOAttachment p_rdoAttachment, Attachment p_objAttachment)
        {
            ItemInfo l_objInfo = new ItemInfo();
            RDOItems l_rdoItems = m_rdoCurrentFolder.Items;
            if (!new RedemptionMethods(m_strTempFolderPath).addItem(m_rdoCurrentFolder, p_objAttachment.EmbeddedMessage as GenericMessageItem, ref l_objInfo))
                return;
            RDOMail l_rdoEmbedded = l_rdoItems[l_rdoItems.Count];
            p_rdoAttachment = ((RDOMail)p_objParentItem).Attachments.Add(l_rdoEmbedded, rdoAttachmentType.olEmbeddeditem, p_objAttachment.Position, p_objAttachment.FileName);
            l_rdoEmbedded.Delete(redDeleteFlags.dfHardDelete);
        }
    }
}
