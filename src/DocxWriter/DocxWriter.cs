namespace DocxWriter
{
    using System;
    using TORTEZA.SysMessagingItems;
    using TORTEZA.Writer;
    using TORTEZA.Writer.SysWriterCommon;

    /// <summary>
    /// Abstract Dll with generic methodss.
    /// </summary>
    public abstract class DocxWriter : IWriter
    {

       /// <summary>
       /// Backs DiskFullContinue and is false until set. Because it is public, it can also be set
       /// directly.
       /// </summary>
       public  bool m_blDiskFullContinue;

        #region Function Sigantures
        /// <summary>
        /// Add a folder to the store.
        /// </summary>
        /// <param name="p_objFolder">Folder Object</param>
        /// <returns>whether the CreateFolder operation is successful or not</returns>
        public abstract bool AddFolder(Folder p_objFolder);

        /// <summary>
        /// Save the GenericMessageItem to the folder paths.
        /// </summary>
        public abstract bool AddFolderItems(Folder p_objFolder, GenericMessageItem[] p_objItems);

        /// <summary>
        ///  Save the CreateParams to the folder paths.
        /// </summary>
        public abstract bool AddFolderItems(Folder p_objFolder, CreateParams[] p_objParams);

        /// <summary>
        /// Add an item to the specified folder.
        /// </summary>
        /// <param name="p_objFolder">Folder object where to save the CagenericItem</param>
        /// <param name="p_objParams">Params of the generic item to be saved.</param>
        /// <returns>whether the AddItem operation is successful or not</returns>
        public abstract bool AddItem(Folder p_objFolder, CreateParams p_objParams);

        /// <summary>
        /// Returns the Writer ID.
        /// </summary>
        /// <returns>Writer Id</returns>
        public abstract Guid GetWriterID();

        /// <summary>
        /// Closes any pending operations of the dll
        /// </summary>
        public abstract void Release();
        #endregion Function Sigantures

        #region Event_Declaration
        /// <summary>
        /// Event_ImplementationOf_ExportSuccess
        /// </summary>
        public event ExportSuccess OnExportSuccess;
        /// <summary>
        /// Fired only through RaiseOnFileNameChanged, whose name does not match this event's.
        /// </summary>
        public event ExportFileNameChanged onExportFileNameChanged;
        /// <summary>
        /// Event_ImplementationOf_ExportFailure
        /// </summary>
        public event ExportFailure OnExportFailure;
        /// <summary>
        /// Event_ImplementationOf_ExportDriveFull
        /// </summary>
        public event ExportDriveFull OnExportDriveFull;
        #endregion Event_Declaration

        #region Events_Rasing
        /// <summary>
        /// Events can only be invoked inside the declaring class, so these public methods let
        /// derived writers and other callers fire them.
        /// </summary>
        public void RaiseOnExportSuccess(ItemInfo p_Info)
        {
            // Invoking an event with no subscribers throws, so each raise is skipped when nothing
            // is attached and the notification is simply dropped.
            if (OnExportSuccess != null)
            {
               OnExportSuccess(p_Info);
            }
        }
        public void RaiseOnExportFailure(ItemInfo p_Info)
        {
            if (OnExportFailure != null)
            {
              OnExportFailure(p_Info);
            }
        }
        /// <summary>
        /// Carries no item details, unlike the success and failure events.
        /// </summary>
        public void RaiseOnExportDriveFull()
        {
            if (OnExportDriveFull != null)
            {
                OnExportDriveFull();
            }
        }

        public void RaiseOnFileNameChanged(ExportFileInfo p_objEptFileInfo)
        {
            if (onExportFileNameChanged != null)
            {
                onExportFileNameChanged(p_objEptFileInfo);
            }
        }
        #endregion Events_Rasing

        /// <summary>
        /// On Serializing,Whether to continue or not.
        /// </summary>
        public bool DiskFullContinue
        {
            get { return m_blDiskFullContinue; }
            set { m_blDiskFullContinue = value; }
        }

    }
}
