using System;
using TORTEZA.SysMessagingItems;

namespace TORTEZA.Writer
{
    public delegate void ExportSuccess(ItemInfo p_objItemInfo);
    public delegate void ExportFailure(ItemInfo p_objItemInfo);
    public delegate void ExportDriveFull();
    public delegate void ExportFileNameChanged(ExportFileInfo p_objExportFileInfo);

    /// <summary>What every writer does: takes folders and items and reports each item's outcome.</summary>
    public interface IWriter
    {
        event ExportSuccess OnExportSuccess;
        event ExportFailure OnExportFailure;
        event ExportDriveFull OnExportDriveFull;
        event ExportFileNameChanged onExportFileNameChanged;

        bool AddFolder(Folder p_objFolder);
        bool AddItem(Folder p_objFolder, CreateParams p_objParams);
        Guid GetWriterID();
        void Release();
        bool DiskFullContinue { get; set; }

        void RaiseOnExportSuccess(ItemInfo p_objItemInfo);
        void RaiseOnExportFailure(ItemInfo p_objItemInfo);
        void RaiseOnExportDriveFull();
        void RaiseOnFileNameChanged(ExportFileInfo p_objExportFileInfo);
    }

    /// <summary>Creates a writer from the export's parameters.</summary>
    public abstract class IWriterFactory
    {
        public abstract IWriter CreateInstance(SysWriterCommon.CreateWriterParams p_objCreateParam);
    }

    /// <summary>One item handed to a writer, with where it goes.</summary>
    public class CreateParams
    {
        public GenericMessageItem objGenericMsgItem { get; set; }
        public GenericEntity objGenericItem { get; set; }
        public string DestinationFolderPath { get; set; }
        public string DestinationFileNameWithoutExtension { get; set; }
        public string TempStorageFolderPath { get; set; }
        public string ShortFolderPath { get; set; }
        public string CssStyleSheetFilePath { get; set; }
        public PdfPageDetails pdfPageDetails { get; set; }
        public DemoLimitationDetails demoLimitationDetails { get; set; }
    }

    /// <summary>What a demo version does to an export: its flag and the text it adds.</summary>
    public class DemoLimitationDetails
    {
        public bool IS_DEMO_VERSION;
        public string HTMLDEMOTEXT;
    }

    /// <summary>How a writer lays out an item's pages and attachments.</summary>
    public class PdfPageDetails
    {
        /// <summary>Save the attachments as files of their own (beside the exported item).</summary>
        public bool SaveAttachNativeFormat;
    }

    /// <summary>The outcome of one item, as the writers report it.</summary>
    public class ItemInfo
    {
        public string Subject;
        public string MD5;
        public string SHA1;
        public string ReaderID;
        public string ExportedEntryID;
        public string EmlPath;
        public string SavedFilePath;
        public string OriginalFilePath;
        public string ErrorMsg;
        public string FolderPath;
        public bool FileNameChanged;
        public ItemType Type;
    }

    public enum ItemType
    {
        Mail, Appointment, Contact, Task, Journal, StickyNote, DistributionList, Chat, Call, SMS,
        Email = Mail, DistList = DistributionList,
        MAIL = Mail, CALENDAR = Appointment, CONTACT = Contact, TASK = Task, JOURNAL = Journal, NOTE = StickyNote
    }

    public class ExportFileInfo
    {
        public string OriginalFileName;
        public string ChangedFileName;
    }
}
