using System;
using System.IO;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer;

namespace MSGWriter
{
    /// <summary>The MSG writer: each mail goes to MailToMSGConverter, each appointment to CalendarToMSGConverter.</summary>
    public class MSGManager : WriterBase
    {
        private readonly string m_DestinationFolderPath;
        private readonly MailToMSGConverter m_objMailToMSGConverter = new MailToMSGConverter();
        private readonly CalendarToMSGConverter m_objCalendarToMSGConverter = new CalendarToMSGConverter();

        public MSGManager(string p_strDestinationFolderPath)
        {
            m_DestinationFolderPath = p_strDestinationFolderPath;
            m_objMailToMSGConverter.eDriveFullInfo += RaiseOnExportDriveFull;
            m_objMailToMSGConverter.eOnLongPathToExport += RaiseOnFileNameChanged;
            m_objCalendarToMSGConverter.eDriveFullInfo += RaiseOnExportDriveFull;
            m_objCalendarToMSGConverter.eOnLongPathToExport += RaiseOnFileNameChanged;
        }

        public override bool AddFolder(Folder p_objFolder)
        {
            Directory.CreateDirectory(Path.Combine(m_DestinationFolderPath, p_objFolder.m_folderPath ?? ""));
            return true;
        }

        public override bool AddItem(Folder p_objFolder, CreateParams p_objParams)
        {
            ItemInfo l_objInfo = new ItemInfo { FolderPath = p_objFolder.m_folderPath };
            string l_strSavedFilePath = null;
            bool l_blnSaved = false;
            Directory.CreateDirectory(p_objParams.DestinationFolderPath);
            switch (p_objParams.objGenericMsgItem.GetType().ToString())
            {
                case "TORTEZA.SysMessagingItems.Mail":
                    Mail l_objMail = (Mail)p_objParams.objGenericMsgItem;
                    l_objInfo.Type = ItemType.Mail;
                    l_objInfo.Subject = l_objMail.Subject;
                    l_objInfo.EmlPath = l_objMail.m_strEMLFilePath;
                    l_objInfo.MD5 = l_objMail.MD5;
                    l_objInfo.SHA1 = l_objMail.SHA1;
                    l_blnSaved = m_objMailToMSGConverter.SaveMailUsingAspose(p_objParams, out l_strSavedFilePath, out l_objInfo.FileNameChanged, DiskFullContinue, out l_objInfo.OriginalFilePath);
                    break;
                case "TORTEZA.SysMessagingItems.AppointmentItem":
                    l_objInfo.Type = ItemType.Appointment;
                    l_objInfo.Subject = ((AppointmentItem)p_objParams.objGenericMsgItem).Subject;
                    l_blnSaved = m_objCalendarToMSGConverter.SaveCalendar(p_objParams, out l_strSavedFilePath, DiskFullContinue);
                    break;
            }
            l_objInfo.SavedFilePath = l_strSavedFilePath;
            if (l_blnSaved)
                RaiseOnExportSuccess(l_objInfo);
            else
            {
                l_objInfo.ErrorMsg = "Fail To Export";
                RaiseOnExportFailure(l_objInfo);
            }
            return l_blnSaved;
        }

        public override void Release()
        {
        }
    }
}
