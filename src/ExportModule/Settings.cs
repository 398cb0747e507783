using System;
using System.Reflection;
using System.Collections;
using System.Collections.Generic;

using TORTEZA.Writer.SysWriterCommon;
using System.Drawing;


namespace ExportModule
{
    /// <summary>
    /// This class defines the constant values to be used in the application.
    /// </summary>
    public static class Settings
    {
        /// <summary>
        /// All paths and names here are static and shared by the whole process. The settings file
        /// path is built once, when the type is first used, from the directory of the executing
        /// assembly plus XML\BasicExportSettings2.xml.
        /// </summary>
        internal class XMLDoc
        {

            /// <summary>
            /// Path of settings file.
            /// </summary>
            internal static string m_strBasicExportSettings = System.IO.Path.GetDirectoryName( Assembly.GetExecutingAssembly().Location ) + @"\XML\BasicExportSettings2.xml";

            /// <summary>
            /// Tag name for Header in Xml file.
            /// </summary>
            internal static string m_strTagBasicExportSettings_Header = "Header";

            /// <summary>
            /// Tag name for Footer in Xml file.
            /// </summary>
            internal static string m_strTagBasicExportSettings_Footer = "Footer";

            /// <summary>
            /// Tag name for CommonTabs in Xml file.
            /// </summary>
            internal static string m_strTagBasicExportSettings_CommonTabs = "ExportTabSettings";

            /// <summary>
            /// Holds the same string as m_strExportType, so the element tag and the attribute name
            /// match.
            /// </summary>
            internal static string m_strTagBasicExportSettings_ExportTypes = "ExportType";

            /// <summary>
            /// Attribute Visibility in Xml file.
            /// </summary>
            internal static string m_strVisibility = "visibility";

            /// <summary>
            /// Attribute name in Xml file.
            /// </summary>
            internal static string m_strAttribName = "name";

            /// <summary>
            /// Attribute Display Name in Xml file.
            /// </summary>
            internal static string m_strAttribDisplayName = "displayname";

            /// <summary>
            /// Attribute Display Value in Xml file.
            /// </summary>
            internal static string m_strAttribDisplayValue = "DisplayValue";

            /// <summary>
            /// Attribute Font in Xml file.
            /// </summary>
            internal static string m_strAttribFont = "Font";

            /// <summary>
            /// Attribute Back Color in Xml file.
            /// </summary>
            internal static string m_strAttribBackColor = "BackColor";

            /// <summary>
            /// Attribute Fore Color in Xml file.
            /// </summary>
            internal static string m_strAttribForeColor = "ForeColor";

            /// <summary>
            /// Attribute Value in Xml file.
            /// </summary>
            internal static string m_strAttribValue = "value";

            /// <summary>
            /// Attribute Color Name in Xml file.
            /// </summary>
            internal static string m_strAttribColorName = "ColorName";

            /// <summary>
            /// Attribute Same Dates in Xml file.
            /// </summary>
            internal static string m_strSameDates = "SameDates";

            /// <summary>
            /// Attribute Display Value in Xml file.
            /// </summary>
            internal static string m_strAttribDisplyValue = "DisplyValue";

            /// <summary>
            /// Attribute Setting in Xml file.
            /// </summary>
            internal static string m_strAttribSetting = "Settings";

            /// <summary>
            /// Attribute Export Type in Xml file.
            /// </summary>
            internal static string m_strExportType = "ExportType";

            /// <summary>
            /// Attribute Export Description in Xml file.
            /// </summary>
            internal static string m_strAttribDiscription = "description";

            /// <summary>
            /// Attribute General Setting in Xml file.
            /// </summary>
            internal static string m_strGeneralSettings = "General";

            /// <summary>
            /// Stays null until a document is assigned, so readers must check for null before use.
            /// </summary>
            internal static System.Xml.XmlDocument m_xmlDoc = null;

            internal static string m_ExportOptionVisibility = "ExportOptionUI";

            /// <summary>
            /// Members take the values 0 to 4 in declaration order, with None as 0. Reordering or
            /// inserting a member changes the number behind every name after it.
            /// </summary>
            public enum ImageStyle
            {
                None,
                Tile,
                Center,
                Stretch,
                Zoom
            }
        }
        internal class UserControls
        {
        }

        internal class Message
        {

            /// <summary>
            /// Message to set Invalid user name message.
            /// </summary>
            internal static string m_InvalidUser = "Please check mailbox name or advance settings and then try again.";
        }

        /// <summary>
        /// These flags are static and mutable, so one value is shared across the whole process.
        /// Each starts false until code sets it.
        /// </summary>
        internal class Constant
        {
            internal static string m_Product = "Export Module";
            internal static bool m_IsExchangeSettingsInvalid = false;
            internal static bool m_IsCSVOptonSelected = false;
            internal static bool m_IsInvalidSettings = false;
            internal static bool m_boolStopValidation = false;
            public static string m_strExchangeMailBoxCSVFilePath { get; set; }
            /// <summary>
            /// Maximum size is 45GB for a single pst file( after its splitting).
            /// Unit is in BYTES
            /// </summary>
            internal static long MAX_SPLIT_LIMIT = 48318382080; //48318382080= 45 * 1024 * 1024 * 1024; 
        }

        /// <summary>
        /// This class holds the Current General Settings for Export Module
        /// </summary>
        public class GeneralSettings
        {
            /// <summary>
            /// Destination File Path to which the exported file will be written.
            /// </summary>
            public static string m_strDestinationFolderPath = "";

            /// <summary>
            /// Export type( selected type )
            /// </summary>
            public static string m_strSelectedExportType = "";

            /// <summary>
            /// To check that Outlook has been selected or not.
            /// </summary>
            public static bool m_bUseOutlook = false;

            /// <summary>
            /// To check that System Folder should be included or not.
            /// </summary>
            public static bool m_bSkipSystemFolder = false;

            /// <summary>
            /// To check that Folder Hierarchy should be maintained or not.
            /// </summary>
            public static bool m_bMaintainFolderHirarchy = false;

            /// <summary>
            /// To check that empty Folder should be removed or not.
            /// </summary>
            public static bool m_bRemoveEmptyFolders = false;

            public static bool m_strExchEnterMailbox = false;

            public static bool m_strExchUseCSV = false;

            public static string m_strExchCSVFilePath = "";

            /// <summary>
            /// Stays null until credentials are supplied. The Office 365 credentials below follow
            /// the same rule.
            /// </summary>
            public static ExchangeUserCredentials m_objExchangeUserCredentials = null;

            public static ExchangeUserCredentials m_objO365UserCredentials = null;

            /// <summary>
            /// To check that Date Filter should be applied or not.
            /// </summary>
            public static bool m_bApplyDateFilter = false;

            /// <summary>
            /// From Date Filter, if Date Filter is applied.
            /// </summary>
            public static DateTime m_FromDate;

            /// <summary>
            /// To Date Filter, if Date Filter is applied.
            /// </summary>
            public static DateTime m_ToDate;

            public static bool m_bApplyCategories = false;

            /// <summary>
            /// When set, the split size is read from m_lngPSTSplitLimit. Constant.MAX_SPLIT_LIMIT
            /// gives the 45 GB ceiling: 45 * 1024 * 1024 * 1024 = 48318382080 bytes.
            /// </summary>
            public static bool m_bApplySplitLimit = false;

            /// <summary>
            /// Node of selected trees in UI
            /// </summary>
            public static System.Windows.Forms.TreeView m_TreeNodeView;

            /// <summary>
            /// Split Limit value in size
            /// </summary>
            public static long m_lngPSTSplitLimit;

            /// <summary>
            /// Every item type is included by default. Clearing a flag leaves that type out.
            /// </summary>
            public static bool ExportMails = true;
            public static bool ExportCalenders= true;
            public static bool ExportContacts = true;
            public static bool ExportTask= true;
            public static bool ExportNotes= true;
            public static bool ExportJournals = true;
            public static string m_strNamingConvention = "";
            public static string m_strAttachmentPreference = "";
            public static bool m_bSavePermanentlyDeletedItems = false;
            public static bool m_bChkBxSaveDeleteditemsEnable = false;

            public static string m_strPageHeaderText = "";
            public static string m_strPageFooterText = "";

            public static bool ExportToExchangServer2003 = false;

            /// <summary>
            /// Starts as an empty table with no columns defined.
            /// </summary>
            public static System.Data.DataTable m_dtMailboxInfo = new System.Data.DataTable();
            public static string m_strSamAccountName = "";
            public static bool m_bIsMailboxNameInvalid = false;

            public static bool m_UseImpersonationO365 = false;
            public static bool m_useImpersonationExch = false;

            /// <summary>
            /// Key: Mailbox Name
            /// Value: O365ExportOptions Object
            /// </summary>
            public static Dictionary<string, object> m_dictMbName_O365Object = new Dictionary<string, object>();

            public static bool m_bIsvalidAdminCredentials = false;

            public static bool m_IsDemoVersion = false;

            public static bool m_bSingleLevel = false;

            public static bool m_bAsItIs = false;

            public static bool m_bAsSaveOnPin = false;

            public static bool m_bAsSaveOnAppend = false;

            public static bool m_bAsSaveOnDisk = false;

            public static bool m_ExportInToSinglePDF = false;

            public static bool m_bCreateFolderforAttach = false;

            public static string m_strAttachmentNamingConvention = string.Empty;

            public static bool m_bInternetMessageHeader = false;

            public static bool m_boolSearchInSubdomain = false;

            public static string m_ProductName = "";

            public static bool m_ExportInToSingleVcard = false;

            /// <summary>
            /// Non-generic table with object keys and values. Calling Add with a key already
            /// present throws ArgumentException, while indexer assignment overwrites the old value.
            /// </summary>
            public static Hashtable m_mailboxName_ReaderID_MapHash = new Hashtable();

            /// <summary>
            /// FromDateRange and ToDateRange both start empty and are independent lists.
            /// </summary>
            public static List<DateTime> FromDateRange = new List<DateTime>();

            public static List<DateTime> ToDateRange = new List<DateTime>();

            public static string m_strExpAsSubType = null;
        }

        /// <summary>
        /// Defaults are Letter paper, landscape, and 2.0 on every margin. Margins are held as
        /// strings, so callers must parse them before doing arithmetic.
        /// </summary>
        internal class DefalutPDFSettings
        {
            internal static bool f_usePDFBatesNumbering = false;
            internal static PdfBatesNum f_objPDFBatesNum = new PdfBatesNum();

            internal static string PaperSize = "Letter";
            internal static string TopMargin = "2.0";
            internal static string BottomMargin = "2.0";
            internal static string LeftMargin = "2.0";
            internal static string RightMargin = "2.0";
            internal static string PaperOrientation = "Landscape";
        }

        /// <summary>
        /// This class holds the default vCard version settings for Export Module
        /// </summary>
        public class DefalutVcardSettings
        {
            /// <summary>
            /// All three versions start false, so no vCard version is selected until one is set.
            /// </summary>
            public static bool Vcard2_1 = false;

            public static bool Vcard3_0 = false;
            public static bool Vcard4_0 = false;

        }

        internal class Common
        {
            /// <summary>
            /// Represents info for nodes in TreeView in UI
            /// </summary>
            internal class NodeInfo
            {
                /// <summary>
                /// Declared as object, so callers must cast it to the actual folder type before
                /// use.
                /// </summary>
                internal object Fldr = null;

                internal NodeType Nodetype = NodeType.VMFileNode;
                internal string FilePath = "";//myExchangeMailBox,pstPath,msgfilepath,emlfilepath etc..
                internal string ParentNodePath = "";//for mailbox - myExchangeMailbox ,for folder - pstpath etc
                internal Boolean IsCntUpdated = false;
                internal string NodeText = "";
                /// <summary>
                /// Starts true, so a new node counts as processed unless code clears the flag.
                /// </summary>
                internal bool Processed = true;
                internal string FolderPath = "";
                internal bool FolderComplete = false;
            }

            internal class NodeTag
            {
                internal object Tag = null;
                internal string FilePath = "";
                /// <summary>
                /// No initializer is given, so this starts as VMFileNode, the zero value of
                /// NodeType.
                /// </summary>
                internal NodeType NodeType;
            }

            /// <summary>
            /// VMFileNode comes first, so it has the value 0. That makes it the default for
            /// NodeTag.NodeType, and NodeInfo also sets it as its initial value. Reordering these
            /// members changes both defaults.
            /// </summary>
            internal enum NodeType { VMFileNode, FileNode, Mailbox, Folder };
        }

        internal class MailBoxReaderMap
        {
            internal string FilePath;
            internal string MailboxName;
            internal string Reader_MailboxID;
            /// <summary>
            /// Commas in the mailbox name become underscores and double quotes are dropped, so the
            /// stored name never contains either character. A null mailbox name throws
            /// NullReferenceException on the first Contains call. The file path and reader ID are
            /// stored unchanged.
            /// </summary>
            internal MailBoxReaderMap(string p_FilePath, string p_MailboxName, string p_ReaderIdMailboxId)
            {
                if(p_MailboxName.Contains(","))
                    p_MailboxName = p_MailboxName.Replace(',', '_');

                if(p_MailboxName.Contains("\""))
                    p_MailboxName = p_MailboxName.Replace("\"", "");

                MailboxName = p_MailboxName;
                FilePath = p_FilePath;
                Reader_MailboxID = p_ReaderIdMailboxId;
            }
        }

        /// <summary>
        /// To set Export Type whether export type is PST or HTML or MSG etc.
        /// </summary>
        public enum ExportAs { HTML, PST, MSG, EML, EMLX, PDF, EXCHANGE, SingleVCard, vCard, Office365, PRINT, Wab, GoogleCSV, YahooCSV, CSV, MBOX, NSF, ICS, DOC, MHT, TXT };
    }
}
