/*
 * Converts a mail item into a Word document by handing the work to a Methods instance, and passes
 * that instance's drive-full and file-name-changed events on to this class's own subscribers.
 * SaveMail stores the disk-full flag and calls convertMailToDocx. That method resolves a valid
 * destination path, writes the folder and file name back onto CreateParams and runs the
 * conversion. If the conversion fails on a long path and a short folder path exists, the path is
 * resolved again with the retry flag set and the conversion is repeated. A successful export under
 * a changed name raises onExportFileNameChanged with the original and saved paths.
 */
using System;
using System.Collections.Generic;

using TORTEZA.Writer;
using TORTEZA.SysMessagingItems;

using System.Collections;
using TORTEZA.MessagingHelper;

using ChilkatProj = Chilkat;
using debug = System.Diagnostics.Debug;

namespace DocxWriter
{
    class MailToDocxConverter
    {
        /// <summary>
        /// Raised through objMethods_eDriveFullInfo whenever the inner Methods object raises its
        /// own eDriveFullInfo event.
        /// </summary>
        public delegate void ExportDriveFullInfo();
        public event ExportDriveFullInfo eDriveFullInfo;

        public delegate void ExportFileNameChanged(ExportFileInfo p_objExportFileInfo);
        public event ExportFileNameChanged onExportFileNameChanged;
        public event ExportFileNameChanged eOnLongPathToExport;
        /// <summary>
        /// Each SaveMail call overwrites this value, and it is passed to every ConvertEmailToDocx
        /// call, so the most recent caller's setting applies.
        /// </summary>
        public bool m_diskFullInfo = true;
        Methods objMethods;

        public MailToDocxConverter()
        {
            try
            {
                // The subscriptions are made once here, so every conversion through this instance
                // forwards events from the same Methods object.
                objMethods = new Methods();
                objMethods.eDriveFullInfo += new Methods.ExportDriveFullInfo(objMethods_eDriveFullInfo);
                objMethods.onExportFileNameChanged += new Methods.ExportFileNameChanged(objMethods_onExportFileNameChanged);
            }
            catch (Exception err)
            {
                MessageClass.ObjLogger.Error("MailToDocxConverter->MailToPDFConverter :: ", err);
                MessageClass.ObjLogger.Error(" StackTrace:: " + err.StackTrace);
            }
        }

        /// <summary>
        /// Forwards the inner object's rename notification unchanged; if nothing has subscribed,
        /// the notification is dropped.
        /// </summary>
        private void objMethods_onExportFileNameChanged(ExportFileInfo p_exportFileNameChangedInfo)
        {
            if (onExportFileNameChanged != null)
            {
                onExportFileNameChanged(p_exportFileNameChangedInfo);
            }
        }

        private void objMethods_eDriveFullInfo()
        {
            try
            {
                // The null check skips the call when there are no subscribers, and exceptions
                // thrown by a subscriber are logged rather than propagated.
                if (eDriveFullInfo != null)
                {
                    eDriveFullInfo();
                }
            }
            catch (Exception err)
            {
                MessageClass.ObjLogger.Error("MailToDocxConverter->objMethods_eDriveFullInfo :: ", err);
                MessageClass.ObjLogger.Error(" StackTrace:: " + err.StackTrace);
            }
        }

        /// <summary>
        /// This function saves the mail in docx format
        /// </summary>
        internal bool SaveMail(CreateParams p_ObjParams, out string p_SavedFilePath, out bool FileNameChanged, string p_ExportType, bool p_diskFullInfo)
        {
            // The outputs are preset so that callers get false, a null path and no rename if the
            // conversion throws; the exception is logged here and not rethrown.
            bool retVal = false;
            m_diskFullInfo = p_diskFullInfo;
            p_SavedFilePath = null;
            FileNameChanged = false;
            try
            {
                retVal = convertMailToDocx(p_ObjParams, out p_SavedFilePath, p_ExportType, out FileNameChanged);
            }
            catch (Exception err)
            {
                MessageClass.ObjLogger.Error("MailToDocxConverter->SaveMail :: ", err);
                MessageClass.ObjLogger.Error(" StackTrace:: " + err.StackTrace);
            }

            return retVal;
        }

        private bool convertMailToDocx(CreateParams ObjParams, out string SavedFilePath, string p_ExportType, out bool FileNameChanged)
        {
            bool retVal = false;
            String tbName = null;
            SavedFilePath = null;
            FileNameChanged = false;
            try
            {
                bool bCopyAttachToFolder = false;
                if (ObjParams.pdfPageDetails != null)
                {
                    bCopyAttachToFolder = ObjParams.pdfPageDetails.SaveAttachNativeFormat;
                }
                // Example: folder "C:\Out\" and name "Mail1" give "C:\Out\Mail1" followed by the
                // extension, and TrimEnd prevents a doubled backslash. GetValidPathName returns
                // the path actually used, which may differ from the request, and reports any
                // change through FileNameChanged.
                tbName = objMethods.GetValidPathName(ObjParams.DestinationFolderPath, (ObjParams.DestinationFolderPath.TrimEnd('\\') + "\\" + ObjParams.DestinationFileNameWithoutExtension + MessageClass.FileExtension),
                    ObjParams.ShortFolderPath, bCopyAttachToFolder, false, out FileNameChanged);
                // CreateParams is updated in place, so the converter and the retry below both read
                // the resolved name and folder. For example, a resolved path in "C:\Out" yields
                // the folder "C:\Out". A path with no backslash makes Substring throw, and the
                // exception is caught and logged below.
                ObjParams.DestinationFileNameWithoutExtension = objMethods.GetFileNameWithoutExtension(tbName);
                ObjParams.DestinationFolderPath = tbName.Substring(0, tbName.LastIndexOf('\\'));

                retVal = objMethods.ConvertEmailToDocx(((Mail)ObjParams.objGenericMsgItem).m_strEMLFilePath, ObjParams, out SavedFilePath, p_ExportType, m_diskFullInfo);
                // The retry happens only for a failure on a long path, and only when a short
                // folder path is available; it passes true instead of false as GetValidPathName's
                // last flag and then converts again.
                if (!retVal && objMethods.IsLongFilePath(tbName))
                {
                    if (!string.IsNullOrEmpty(ObjParams.ShortFolderPath))
                    {
                        tbName = objMethods.GetValidPathName(ObjParams.DestinationFolderPath, (ObjParams.DestinationFolderPath.TrimEnd('\\') + "\\" + ObjParams.DestinationFileNameWithoutExtension + MessageClass.FileExtension),
                                                ObjParams.ShortFolderPath, bCopyAttachToFolder, true, out FileNameChanged);
                        ObjParams.DestinationFileNameWithoutExtension = objMethods.GetFileNameWithoutExtension(tbName);
                        ObjParams.DestinationFolderPath = tbName.Substring(0, tbName.LastIndexOf('\\'));
                        retVal = objMethods.ConvertEmailToDocx(((Mail)ObjParams.objGenericMsgItem).m_strEMLFilePath, ObjParams, out SavedFilePath, p_ExportType, m_diskFullInfo);

                    }
                }


                // The notification is sent only after success, so a failed export never reports a
                // rename. The original name is rebuilt from ShortFolderPath plus the resolved file
                // name, and the changed name is the path the converter actually saved.
                if (FileNameChanged && retVal)
                {
                    ExportFileInfo objExportFileInfo = new ExportFileInfo();
                    objExportFileInfo.OriginalFileName = ObjParams.ShortFolderPath.TrimEnd('\\') + "\\" + ObjParams.DestinationFileNameWithoutExtension + MessageClass.FileExtension;
                    objExportFileInfo.ChangedFileName = SavedFilePath;
                    if (onExportFileNameChanged != null)
                    {
                        onExportFileNameChanged(objExportFileInfo);
                    }
                }
            }

            catch (Exception err)
            {
                MessageClass.ObjLogger.Error("MailToDocxConverter->convertMailToPDF :: ", err);
                MessageClass.ObjLogger.Error("Stack Strace :: " + err.StackTrace);
            }
            finally
            {
                tbName = null;
            }
            return retVal;
        }

    }
}
