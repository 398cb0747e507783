using System;
using TORTEZA.Writer.IMailboxWriter;
using Redemption;
using TORTEZA.Writer;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer.SysWriterCommon;
using Logger;

namespace TORTEZA.ExchangeWriter
{
    /// <summary>
    /// Instances of this class will be provided by class so that any number of writers can be instantiated.
    /// </summary>
    internal partial class ExchangeWriter : IMailboxWriter, IWriter
    {
        public static ExceptionLogger m_objLogFile = new ExceptionLogger("");

        #region "IWriter's Event Declarations"
        /// <summary>
        /// This event will be raised if there is no drive space to add attachment
        /// </summary>
        public event ExportDriveFull OnExportDriveFull;

        /// <summary>
        /// This event will be raised if writer failed to add item 
        /// </summary>
        public event ExportFailure OnExportFailure;

        /// <summary>
        /// This event will be raised if writer successfully added item
        /// </summary>
        public event ExportSuccess OnExportSuccess;

        public event ExportFileNameChanged onExportFileNameChanged;

        #endregion

        #region "IMailboxWriter's Event Declaration"

        public event UserAuthentication eve_UserAuthentication;

        #endregion

        #region "IMailbox Variables"

        private RedemptionMethods m_redemptionMethods;

        #endregion

        #region "IWriter's Variable"

        internal System.Guid m_writerGUID;
        private string m_tempPath;

        public Boolean m_blDiskFullContinue = false;

        #endregion

        #region "EventHandler Functions"

        /// <summary>
        /// This constructor is to ensure automatic assignment of a GUID when a new instance of WriterEngine is created
        /// </summary>
        internal ExchangeWriter(string p_tempPath)
        {
            m_writerGUID = Guid.NewGuid();
            m_tempPath = p_tempPath;

            m_redemptionMethods = new RedemptionMethods(p_tempPath);   
        }

        #endregion

        #region "IWriter's Fuctions"

        /// <summary>
        /// This function will add folder in the specified destination
        /// </summary>
        /// <param name="p_objFolder"></param>
        /// <returns>Flag</returns>
        public bool AddFolder(Folder p_objFolder)
        {
            return (m_redemptionMethods.AddFolder(p_objFolder));
        }

        /// <summary>
        /// This function will add item into the folder provided in parameter
        /// </summary>
        /// <param name="p_objFolder"></param>
        /// <param name="p_objParams"></param>
        /// <returns>Flag</returns>
        public bool AddItem(Folder p_objFolder, CreateParams p_objParams)
        {
            bool returnVal = false;
            try
            {
                if ((p_objFolder != null) && (p_objParams != null))
                {
                    ItemInfo ItemInfo = new ItemInfo();
                    ItemInfo.ReaderID = m_writerGUID.ToString();

                    if (m_redemptionMethods.addItem(m_redemptionMethods.getFolder(p_objFolder), p_objParams.objGenericMsgItem, ref ItemInfo))
                    {
                        returnVal = true;
                        RaiseOnExportSuccess(ItemInfo);
                    }
                    else
                    {
                        RaiseOnExportFailure(ItemInfo);
                    }
                }
            }
            catch (Exception objex)
            {
                m_objLogFile.LogError("ExchangeWriter", "AddItem", objex.Message);
                m_objLogFile.LogError("ExchangeWriter", "AddItem", objex.StackTrace);
                return false;
            }
            return returnVal;
        }

        /// <summary>
        /// This function will returns the writer unique id
        /// </summary>
        /// <returns>System.Guid</returns>
        public System.Guid GetWriterID()
        {
            return m_writerGUID;
        }

        /// <summary>
        /// This function will raise exportdrivefull  event
        /// </summary>
        public void RaiseOnExportDriveFull()
        {
            if (OnExportDriveFull != null)
            {
                OnExportDriveFull();
            }
        }

        /// <summary>
        /// This function will raise on export failure event
        /// </summary>
        /// <param name="p_Info"></param>
        public void RaiseOnExportFailure(ItemInfo p_Info)
        {
            if (OnExportFailure != null)
            {
                OnExportFailure(p_Info);
            }
        }

        /// <summary>
        /// This function will raise onexport success event
        /// </summary>
        /// <param name="p_Info"></param>
        public void RaiseOnExportSuccess(ItemInfo p_Info)
        {
            if (OnExportSuccess != null)
            {
                OnExportSuccess(p_Info);
            }
        }

        /// <summary>
        /// This function will close current instance of writer
        /// </summary>
        public void Release()
        {
            m_redemptionMethods.Release();
        }

        #endregion

        #region "Exchange Specific funtions"

        internal bool LogonExchangeMailbox(ExchangeUserCredentials f_exchUserCred)
        {
            return (m_redemptionMethods.LogonExchangeMailbox(f_exchUserCred));
        }

        internal bool LogonExchangeMailbox(string SamAccountName, string ExchangeServerName, string Email)
        {
            return (m_redemptionMethods.LogonExchangeMailbox(SamAccountName, ExchangeServerName, Email));
        }

        #endregion

        #region "IMailboxWriter's Fuctions"

        /// <summary>
        /// set if disk full we need to continue or if true then need to stop. 
        /// </summary>
        public bool DiskFullContinue
        {
            set
            {
                m_blDiskFullContinue = value;
            }
            get
            {
                return m_blDiskFullContinue;
            }
        }

        #endregion
    }
}
