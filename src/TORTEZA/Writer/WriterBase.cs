using System;
using TORTEZA.SysMessagingItems;

namespace TORTEZA.Writer
{
    /// <summary>What writers share alike: the IWriter events and their Raise methods, DiskFullContinue and an id.</summary>
    public abstract class WriterBase : IWriter
    {
        private readonly Guid m_guidWriterID = Guid.NewGuid();

        public event ExportSuccess OnExportSuccess;
        public event ExportFailure OnExportFailure;
        public event ExportDriveFull OnExportDriveFull;
        public event ExportFileNameChanged onExportFileNameChanged;

        public bool DiskFullContinue { get; set; }

        public abstract bool AddFolder(Folder p_objFolder);
        public abstract bool AddItem(Folder p_objFolder, CreateParams p_objParams);
        public abstract void Release();

        public virtual Guid GetWriterID()
        {
            return m_guidWriterID;
        }

        public void RaiseOnExportSuccess(ItemInfo p_objItemInfo)
        {
            if (OnExportSuccess != null)
                OnExportSuccess(p_objItemInfo);
        }

        public void RaiseOnExportFailure(ItemInfo p_objItemInfo)
        {
            if (OnExportFailure != null)
                OnExportFailure(p_objItemInfo);
        }

        public void RaiseOnExportDriveFull()
        {
            if (OnExportDriveFull != null)
                OnExportDriveFull();
        }

        public void RaiseOnFileNameChanged(ExportFileInfo p_objExportFileInfo)
        {
            if (onExportFileNameChanged != null)
                onExportFileNameChanged(p_objExportFileInfo);
        }
    }
}
