/*
 * A shared store of fixed settings and message texts: one log4net logger, file and folder names,
 * attribute name strings, prefixes and error message strings. The static constructor assigns every
 * field once, before any member is first read. The fields are internal and not readonly, so any
 * code in the assembly can read them and can also reassign them. Only IssueFilePath is left null.
 */
using log4net;

namespace MHTWriter
{
    /// <summary>
    /// Being static, the class cannot be created; callers read its fields directly, e.g.
    /// MessageClass.FileExtension.
    /// </summary>
    static class MessageClass
    {
        internal static ILog ObjLogger;
        internal static string TempEmlFolderName;
        internal static string CalendarPropertiesXmlFileName;
        internal static string ContactPropertiesXmlFileName;
        internal static string TaskPropertiesXmlFileName;
        internal static string JournalPropertiesXmlFileName;
        internal static string StickyNotePropertiesXmlFileName;
        internal static string Attribute_Name;
        internal static string Attribute_DisplayName;
        internal static string Attribute_ShowInPDF;
        internal static string IssueFileFolderName;
        /// <summary>
        /// Starts null and is never set here, so readers must handle null until other code assigns
        /// a path.
        /// </summary>
        internal static string IssueFilePath;
        /// <summary>
        /// The leading dot is part of the value, so appending it to a base name such as "report"
        /// gives "report.mht" with no separator to add.
        /// </summary>
        internal static string FileExtension;
        internal static string NoName;
        /// <summary>
        /// CID and ChilkatCID differ in both case and separator ("cid:" against "CID-"), so an
        /// ordinal comparison or a replace must use the exact field rather than a hand-typed
        /// prefix.
        /// </summary>
        internal static string CID;
        internal static string ChilkatCID;
        internal static string ValueNotSet;

        /// <summary>
        /// These messages hold no format placeholders, so any detail such as a path has to be
        /// appended by the caller.
        /// </summary>
        internal static string ErrMsg_HtmlFormat_Is_Null;
        internal static string ErrMsg_DestinationFolderPath_Is_Null;
        internal static string ErrMsg_DestFileName_Is_Null;
        internal static string ErrMsg_AppointmentObj_Is_Null;
        internal static string ErrMsg_TempStoragePath_Is_Null;
        internal static string ErrMsg_ContactItemObj_Is_Null;
        internal static string ErrMsg_GenericMsgClassObj_Is_Null;
        internal static string ErrMsg_UnableToSaveHtmlFormat_To_File;
        internal static string ErrMsg_UnableToCreateEmlFolder;
        internal static string ErrMsg_UnableToCreateEmlFile;
        internal static string ErrMsg_UnableToExportFile;
        internal static string ErrMsg_SourceFileDoesNotExists;
        internal static string ErrMsg_CalendarToPDFObject_Is_Null;
        internal static string ErrMsg_ContactToPDFObject_Is_Null;
        internal static string ErrMsg_TaskToPDFObject_Is_Null;
        internal static string ErrMSG_JournalToPDFObject_Is_Null;
        internal static string ErrMSG_StickyNoteToPDFObject_Is_Null;
        internal static string ErrMsg_UnableToFindXMLFile;
        internal static string ErrMsg_FilePath_Is_Long;
        internal static string ErrMsg_MailToPDFObject_Is_Null;
        internal static string ErrMsg_FolderObject_Is_Null;
        internal static string ErrMsg_FolderPath_Is_Null;
        internal static string ErrMsg_FolderCreation_Failed;

        /// <summary>
        /// The runtime runs this constructor once, before the first static member is used. If it
        /// throws, every later access to the class fails with TypeInitializationException.
        /// </summary>
        static MessageClass()
        {
            // log4net returns the same logger instance for the same name, so every caller that
            // uses this field logs through one shared logger.
            ObjLogger = LogManager.GetLogger("");

            TempEmlFolderName = "PrinoVexEmlFiles";
            CalendarPropertiesXmlFileName = "CalendarProperties.xml";
            ContactPropertiesXmlFileName = "ContactProperties.xml";
            TaskPropertiesXmlFileName = "TaskProperties.xml";
            JournalPropertiesXmlFileName = "JournalProperties.xml";
            StickyNotePropertiesXmlFileName = "StickyNoteProperties.xml";

            Attribute_Name = "Name";
            Attribute_DisplayName = "DisplayName";
            Attribute_ShowInPDF = "ShowInPDF";
            IssueFileFolderName = "CDTPL";
            // Assigning null here only restates the default value of a string field.
            IssueFilePath = null;
            FileExtension = ".mht";
            // Unlike FileExtension, this value is a full file name with its ".eml" extension
            // already attached.
            NoName = "NoName.eml";
            CID = "cid:";
            ChilkatCID = "CID-";
            ValueNotSet = "NA";
            ErrMsg_HtmlFormat_Is_Null = "Html format is null.";
            ErrMsg_DestinationFolderPath_Is_Null = "DestinationFolderPath is null.";
            ErrMsg_DestFileName_Is_Null = "DestinationFileName is null.";
            ErrMsg_AppointmentObj_Is_Null = "AppointmentItem object is null.";
            ErrMsg_TempStoragePath_Is_Null = "Temp storage path is null.";
            ErrMsg_ContactItemObj_Is_Null = "ContactItem object is null.";
            ErrMsg_GenericMsgClassObj_Is_Null = "Generic msg class object is null.";
            ErrMsg_UnableToSaveHtmlFormat_To_File = "Unable to save html format to file";
            ErrMsg_UnableToCreateEmlFolder = "Unable to create eml folder.";
            ErrMsg_UnableToCreateEmlFile = "Unable to create eml file.";
            ErrMsg_UnableToExportFile = "Unable to export file";
            ErrMsg_SourceFileDoesNotExists = "Source file does not exists";
            ErrMsg_CalendarToPDFObject_Is_Null = "Calendar to odf object is null.";
            ErrMsg_ContactToPDFObject_Is_Null = "Contact to pdf object is null.";
            ErrMsg_TaskToPDFObject_Is_Null = "Task to pdf object is null.";
            ErrMSG_JournalToPDFObject_Is_Null = "Journal to pdf object is null.";
            ErrMSG_StickyNoteToPDFObject_Is_Null = "Sticky note to pdf object is null.";
            ErrMsg_UnableToFindXMLFile = "Unable to find xml file";
            ErrMsg_FilePath_Is_Long = "FilePath is long. ShortFolderPath not specified.";
            ErrMsg_MailToPDFObject_Is_Null = "Mail to pdf object is null";
            ErrMsg_FolderObject_Is_Null = "Folder object is null.";
            ErrMsg_FolderPath_Is_Null = "Folder path is null.";
            ErrMsg_FolderCreation_Failed = "Error while creating folder";
        }
    }
}
