using System;

namespace TORTEZA.NSFWriter
{
    /// <summary>
    /// Base Class for NSF Writer
    /// </summary>
    public abstract class NSFWriter : Writer.IWriter
    {
        #region Events
        /// <summary>
        /// Export success event
        /// </summary>
        public event Writer.ExportSuccess OnExportSuccess;

        /// <summary>
        /// Export failure event
        /// </summary>
        public event Writer.ExportFailure OnExportFailure;

        /// <summary>
        /// Export Drive Full
        /// </summary>
        public event Writer.ExportDriveFull OnExportDriveFull;

        /// <summary>
        /// Export Event to intimate long path for export
        /// </summary>
        public event Writer.ExportFileNameChanged eOnLongPathToExport;

        /// <summary>
        /// Event to be called on export file name changed
        /// </summary>
        public event Writer.ExportFileNameChanged onExportFileNameChanged;

        #endregion Events

        #region Constructor
        /// <summary>
        /// Default Constructor
        /// </summary>
        public NSFWriter()
        {
        }
        #endregion Constructor

        #region Methods

        #region Public Methods
        /// <summary>
        /// Add folder to be implemented by specific writer class.
        /// </summary>
        /// <param name="p_objFolder">Folder to be exported</param>
        public abstract bool AddFolder(SysMessagingItems.Folder p_objFolder);

        /// <summary>
        /// Add folder items to be implemented by specific writer class.
        /// </summary>
        /// <param name="p_objFolder">Folder to be exported</param>
        /// <param name="p_objItems">messages to be export</param>
        public abstract bool AddFolderItems(SysMessagingItems.Folder p_objFolder, SysMessagingItems.GenericMessageItem[] p_objItems);

        /// <summary>
        /// Add folder items to be implemented by specific writer class
        /// </summary>
        /// <param name="p_objFolder">Folder to containing items to be exported</param>
        /// <param name="p_objParams">objParam</param>
        public abstract bool AddFolderItems(SysMessagingItems.Folder p_objFolder, Writer.CreateParams[] p_objParams);

        /// <summary>
        /// Add message 
        /// </summary>
        /// <param name="p_objFolder">Folder to export</param>
        /// <param name="p_objParams">Details of message to be exported</param>
        /// <returns></returns>
        public abstract bool AddItem(SysMessagingItems.Folder p_objFolder, Writer.CreateParams p_objParams);

        /// <summary>
        /// Used to get the writer ID
        /// </summary>
        /// <returns>returns NSFWriter ID</returns>
        public abstract Guid GetWriterID();

        /// <summary>
        /// Release all resources
        /// </summary>
        public abstract void Release();

        #region NSF Writer Custom Events and Delegates

        /// <summary>
        /// Method to be called for OnExportSuccess Event
        /// </summary>
        /// <param name="p_Info">Item Info object</param>
        public void RaiseOnExportSuccess(Writer.ItemInfo p_Info)
        {
            if (OnExportSuccess != null)
            {
                OnExportSuccess(p_Info);
            }
        }

        /// <summary>
        /// Method to be called for OnExportFailure Event
        /// </summary>
        /// <param name="p_Info">Item Info object</param>
        public void RaiseOnExportFailure(Writer.ItemInfo p_Info)
        {
            if (OnExportFailure != null)
            {
                OnExportFailure(p_Info);
            }
        }

        /// <summary>
        /// method to be called on OnExportDriveFull Event
        /// </summary>
        public void RaiseOnExportDriveFull()
        {
            if (OnExportDriveFull != null)
            {
                OnExportDriveFull();
            }
        }

        /// <summary>
        /// method to be called to intimate long path for export
        /// </summary>
        /// <param name="p_Info">long path file info</param>
        public void RaiseOnLongPathToExport(Writer.ExportFileInfo p_Info)
        {
            if (onExportFileNameChanged != null)
            {
                onExportFileNameChanged(p_Info);
            }
        }
        /// <summary>
        /// IWriter's file name changed event: the long path event of this writer
        /// </summary>
        /// <param name="p_Info">long path file info</param>
        public void RaiseOnFileNameChanged(Writer.ExportFileInfo p_Info)
        {
            RaiseOnLongPathToExport(p_Info);
        }
        /// <summary>
        /// Ascess variable to prompt for user action in the event of DriveFull condition
        /// </summary>
        public bool DiskFullContinue
        {
            get { return m_blDiskFullContinue; }
            set { m_blDiskFullContinue = value; }
        }
        public bool m_blDiskFullContinue;
        #endregion NSF Writer Custom Events and Delegates

        #endregion Public Methods

        #endregion Methods
    }

    /// <summary>
    /// Class used to hold NSF Writer exceptions
    /// </summary>
    class NSFWriterException : Exception
    {
        private string f_Message;
        private int f_ErrorCode;

        /// <summary>
        /// Gets the message related to WriterException
        /// </summary>
        public string WriterMessage
        {
            get { return f_Message; }
        }

        /// <summary>
        /// Gets the message code related to WriterException
        /// </summary>
        public int ErrorCode
        {
            get { return f_ErrorCode; }
        }

        /// <summary>
        /// To throw WriterException with the specified message
        /// </summary>
        /// <param name="p_Message">Message to be set</param>
        internal NSFWriterException(string p_Message)
        {
            f_Message = p_Message;
        }

        /// <summary>
        /// To throw WriterException with the specified message from Enum
        /// </summary>
        /// <param name="p_objErrorCode">WriterError enum</param>
        internal NSFWriterException(NSFErrorCode p_objErrorCode)
        {
            switch (p_objErrorCode)
            {
                case NSFErrorCode.SessionNull:
                    f_Message = CommonMessageLiterals.SessionNull;
                    f_ErrorCode = 1;
                    break;
                case NSFErrorCode.DatabaseNull:
                    f_Message = CommonMessageLiterals.DBNull;
                    f_ErrorCode = 2;
                    break;
                case NSFErrorCode.DocumentNull:
                    f_Message = CommonMessageLiterals.DocumentNull;
                    f_ErrorCode = 3;
                    break;
                case NSFErrorCode.VersionNull:
                    f_Message = CommonMessageLiterals.VersionNull;
                    f_ErrorCode = 4;
                    break;
                case NSFErrorCode.PathNull:
                    f_Message = CommonMessageLiterals.PathNull;
                    f_ErrorCode = 5;
                    break;
                case NSFErrorCode.ObjectNull:
                    f_Message = CommonMessageLiterals.ObjectNull;
                    f_ErrorCode = 6;
                    break;
                case NSFErrorCode.NoMatchFound:
                    f_Message = CommonMessageLiterals.NoMatchFound;
                    f_ErrorCode = 7;
                    break;
            }
        }
    }
}
