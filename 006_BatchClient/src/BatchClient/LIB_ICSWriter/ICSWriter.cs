using System;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer;

namespace TORTEZA.ICSWriter
{
    /// <summary>Base of the ICS writer: the events and plumbing of IWriter; the writer itself adds folders and items.</summary>
    public abstract class ICSWriter : IWriter
    {
        private readonly Guid m_guid = Guid.NewGuid();

        public abstract bool AddFolder(Folder p_objFolder);
        public abstract bool AddItem(Folder p_objFolder, CreateParams p_objParams);
        public abstract void Release();

        public event ExportSuccess OnExportSuccess;
        public event ExportFailure OnExportFailure;
        public event ExportDriveFull OnExportDriveFull;
        public event ExportFileNameChanged onExportFileNameChanged;

        public bool DiskFullContinue { get; set; }

        public Guid GetWriterID()
        {
            return m_guid;
        }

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
    }
}
