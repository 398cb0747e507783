using log4net;

namespace MSGWriter
{
    /// <summary>The MSG writer's logger, names and messages.</summary>
    static class MessageClass
    {
        internal static ILog ObjLogger = LogManager.GetLogger("MSGWriter");
        internal static string CalendarPropertiesXmlFileName = "CalendarProperties.xml";
        internal static string TempEmlFolderName = "PrinoVexEmlFiles";
        internal static string IssueFileFolderName = "CDTPL";
        internal static string FileExtension = ".msg";
        internal static string ErrMsg_HtmlFormat_Is_Null = "Html format is null.";
        internal static string ErrMsg_UnableToCreateEmlFolder = "Unable to create eml folder.";
        internal static string ErrMsg_UnableToCreateEmlFile = "Unable to create eml file.";
        /// <summary>MailBee's licence key: no key is made, it stays empty.</summary>
        internal static string RegKey;
        internal static string DEMO_HTML_TEXT;
        internal static bool IsDemoVersion;
    }

    /// <summary>One property of the property-list XML: its name, its display name, and whether the MSG shows it.</summary>
    class PropertyDetails
    {
        public string Name;
        public string DisplayName;
        public bool ShowInMSG;
    }

    /// <summary>An item's importance as the MSG writer compares it (Outlook's numbering).</summary>
    static class Importance
    {
        public const int Low = 0, Normal = 1, High = 2;
    }

    /// <summary>An item's sensitivity as the MSG writer compares it (Outlook's numbering).</summary>
    static class Sensitivity
    {
        public const int Normal = 0, Personal = 1, Private = 2, Confidential = 3;
    }
}
