using System;
using TORTEZA.Writer;

namespace PSTWriter
{
    /// <summary>
    /// Base class of the PST writers: the IWriter events, their Raise* methods and what the writers share.
    /// </summary>
    public abstract class PSTWriter : IWriter
    {
        protected Logger.ExceptionLogger m_objLogFile = new Logger.ExceptionLogger("PSTWriter");

        /// <summary>
        /// Folder where attachments are written before they are added to an item.
        /// </summary>
        protected string m_strTempFolderPath = System.IO.Path.GetTempPath();

        public abstract Boolean AddFolder(TORTEZA.SysMessagingItems.Folder p_objFolder);
        public abstract Boolean AddFolderItems(TORTEZA.SysMessagingItems.Folder p_objFolder, TORTEZA.SysMessagingItems.GenericMessageItem[] p_objItems);
        public abstract Boolean AddFolderItems(TORTEZA.SysMessagingItems.Folder p_objFolder, CreateParams[] p_objParams);
        public abstract Boolean AddItem(TORTEZA.SysMessagingItems.Folder p_objFolder, CreateParams p_objParams);
        public abstract Guid GetWriterID();
        public abstract void Release();

        public event ExportSuccess OnExportSuccess;
        public event ExportFailure OnExportFailure;
        public event ExportDriveFull OnExportDriveFull;
        public event ExportFileNameChanged onExportFileNameChanged;

        public void RaiseOnExportSuccess(ItemInfo p_Info)
        {
            if (OnExportSuccess != null)
                OnExportSuccess(p_Info);
        }

        public void RaiseOnExportFailure(ItemInfo p_Info)
        {
            if (OnExportFailure != null)
                OnExportFailure(p_Info);
        }

        public void RaiseOnExportDriveFull()
        {
            if (OnExportDriveFull != null)
                OnExportDriveFull();
        }

        public void RaiseOnFileNameChanged(ExportFileInfo p_objEptFileInfo)
        {
            if (onExportFileNameChanged != null)
                onExportFileNameChanged(p_objEptFileInfo);
        }

        /// <summary>
        /// While true, a save that finds the disk full waits for space and is tried again.
        /// </summary>
        public Boolean DiskFullContinue { get; set; }
    }
}
