using System;
using System.Linq;
using TORTEZA.Writer;

namespace MHTWriter
{
    /// <summary>
    /// Supplies the IWriter events and the helpers that raise them. Subclasses implement folder
    /// creation, item export and the writer id.
    /// </summary>
    public abstract class MHTWriter: IWriter
    {
        public abstract Boolean AddFolder(TORTEZA.SysMessagingItems.Folder p_objFolder);
        public abstract Boolean AddFolderItems(TORTEZA.SysMessagingItems.Folder p_objFolder, TORTEZA.SysMessagingItems.GenericMessageItem[] p_objItems);
        public abstract Boolean AddFolderItems(TORTEZA.SysMessagingItems.Folder p_objFolder, CreateParams[] p_objParams);
        public abstract Boolean AddItem(TORTEZA.SysMessagingItems.Folder p_objFolder, TORTEZA.Writer.CreateParams p_objParams);
        public abstract Guid GetWriterID();
        public abstract void Release();
        /// <summary>
        /// Event for Export Success.
        /// The Info that may be required can be got from the object Info.
        /// </summary>
        public event ExportSuccess OnExportSuccess;
        /// <summary>
        /// Event for Export Failure.
        /// The Info that may be required can be got from the object Info.
        /// </summary>
        public event ExportFailure OnExportFailure;
        /// <summary>
        /// Event for notifiying low disk space.
        /// </summary>
        public event ExportDriveFull OnExportDriveFull;
        /// <summary>
        /// Method for notifying Export Success.
        /// </summary>
        /// <param name="p_Info">Information Object</param>
        public void RaiseOnExportSuccess(ItemInfo p_Info)
        {
            // The null check skips raising when there are no subscribers.
            if (OnExportSuccess != null)
                OnExportSuccess(p_Info);
        }
        /// <summary>
        /// Method for notifying Export Failure.
        /// </summary>
        /// <param name="p_Info">Information Object.</param>
        public void RaiseOnExportFailure(ItemInfo p_Info)
        {
            if (OnExportFailure != null)
                OnExportFailure(p_Info);
        }
        /// <summary>
        /// Method invoked if Drive is full.
        /// </summary>
        public void RaiseOnExportDriveFull()
        {
            if (OnExportDriveFull != null)
                OnExportDriveFull();
        }
        /// <summary>
        /// Dealing if the Drive is full.
        /// You need to decided whether u can export with
        /// minimal space available
        /// </summary>
        public Boolean DiskFullContinue
        {
            // Always reports false, and assignments to it are ignored.
            get { return false; }
            set { }
        }

        #region IWriter Members

        /// <summary>
        /// Raises nothing, and this class never invokes onExportFileNameChanged.
        /// </summary>
        public void RaiseOnFileNameChanged(ExportFileInfo p_objEptFileInfo)
        {
        }

        public event ExportFileNameChanged onExportFileNameChanged;
        #endregion

    }
}
