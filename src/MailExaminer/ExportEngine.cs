using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CSVWriter;
using DocxWriter;
using ExportModule;
using TORTEZA.ExchangeWriter;
using TORTEZA.NSFWriter;
using TORTEZA.ICSWriter;
using TORTEZA.MboxWriter;
using TORTEZA.MessagingHelper;
using Office365EWSWriter;
using TORTEZA.SysMessagingItems;
using TORTEZA.VcardWriter;
using TORTEZA.Writer;
using TORTEZA.Writer.IMailboxWriter;
using TORTEZA.Writer.SysWriterCommon;
using TxtWriter;

namespace MailExaminer
{
    /// <summary>The export engine: runs the writer of a format over selected items and counts the outcome.</summary>
    public class ExportEngine
    {
        /// <summary>The formats that have a writer, and how each writer is created.</summary>
        public static readonly Dictionary<Settings.ExportAs, Func<CreateWriterParams, IWriter>> Writers = new Dictionary<Settings.ExportAs, Func<CreateWriterParams, IWriter>>
        {
            { Settings.ExportAs.CSV, p => new CSV_Writer_Factory().CreateInstance(p) },
            { Settings.ExportAs.PST, p => new PSTWriter.RedemptionWriter(p.p_strPath) },
            { Settings.ExportAs.EXCHANGE, p => new ExchangeFactory().CreateInstance(ExchangeParams(p.p_strPath)) },
            { Settings.ExportAs.NSF, p => NsfWriter(p) },
            { Settings.ExportAs.TXT, p => new TxtWriterFactory().CreateInstance(p) },
            { Settings.ExportAs.vCard, p => new vCardWriter(p.p_strPath) },
            { Settings.ExportAs.SingleVCard, p => new vCardWriter(p.p_strPath) },
            { Settings.ExportAs.ICS, p => new ConvertToICS(p.p_strPath) },
            { Settings.ExportAs.MHT, p => new MHTWriter.MHTWriterFactory().CreateInstance(p) },
            { Settings.ExportAs.MSG, p => new MSGWriter.MSGManager(p.p_strPath) },
            { Settings.ExportAs.MBOX, p => new MboxWriterFactory().CreateInstance(p) },
            { Settings.ExportAs.DOC, p => new DocxWriterFactory().CreateInstance(p) },
            { Settings.ExportAs.Office365, p => new Office365EWSFactory().CreateInstance(MailboxWriterParams(p)) },
        };

        /// <summary>The formats whose destination is a mailbox on a server rather than a folder.</summary>
        public static readonly HashSet<Settings.ExportAs> MailboxFormats = new HashSet<Settings.ExportAs> { Settings.ExportAs.Office365, Settings.ExportAs.EXCHANGE };

        public Settings.ExportAs Format { get; private set; }
        public string Destination { get; private set; }
        public int Exported { get; private set; }
        public int Failed { get; private set; }

        public ExportEngine(Settings.ExportAs p_Format, string p_strDestination)
        {
            Format = p_Format;
            Destination = p_strDestination;
        }

        /// <summary>The writer's parameters, from the destination and the export settings.</summary>
        public virtual CreateWriterParams CreateWriterParams()
        {
            // the export dialog's sub-type of DOC: "DOCX" (also when unset), "DOC" or "RTF"
            WriterSubTypes l_objSubType;
            Enum.TryParse("DOCUMNET_" + Settings.GeneralSettings.m_strExpAsSubType + "_Type", true, out l_objSubType);
            return new CreateWriterParams
            {
                p_strPath = Destination,
                objMode = Mode.Create,
                csv_headers = CsvHeaders(),
                objWriterSubTypes = l_objSubType,
            };
        }

        /// <summary>Exports the items of one folder; Exported and Failed count each item's outcome.</summary>
        public void Export(Folder p_objFolder, IEnumerable<GenericMessageItem> p_items)
        {
            if (!MailboxFormats.Contains(Format))
                Directory.CreateDirectory(Destination);
            string l_strTemp = Path.Combine(Path.GetTempPath(), "MailExaminer", Guid.NewGuid().ToString());
            Directory.CreateDirectory(l_strTemp);
            string l_strFolderPath = p_objFolder.m_folderPath;
            IWriter l_objWriter = Writers[Format](CreateWriterParams());
            if (l_objWriter == null)
            {
                // The writer refused to start (e.g. the mailbox log-in failed); it has logged why.
                Failed += p_items.Count();
                return;
            }
            l_objWriter.OnExportSuccess += p_objInfo => { lock (this) Exported++; };
            l_objWriter.OnExportFailure += p_objInfo => { lock (this) Failed++; };
            if (!(l_objWriter is ImailBoxWriter2))
                l_objWriter.DiskFullContinue = true;
            try
            {
                l_objWriter.AddFolder(p_objFolder);
            }
            catch (NotSupportedException)
            {
            }
            int l_intIndex = 0;
            // The item folder, named as the writers' AddFolder names it; fixed before the first item, as some writers rename the folder.
            string l_strFolder = Destination;
            foreach (string l_strPart in (p_objFolder.m_folderPath ?? "").Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries))
                l_strFolder = Path.Combine(l_strFolder, string.Join("_", l_strPart.Split(Path.GetInvalidFileNameChars())));
            Dictionary<Mail, string> l_dictEmls = new Dictionary<Mail, string>();
            foreach (GenericMessageItem l_objItem in p_items)
            {
                if (!Selected(l_objItem))
                    continue;
                // a writer takes a mail's EML as its own temporary file (the document writer deletes it): it gets a copy of it; the
                // MSG, DOC and MBOX writers, which read each mail from its EML, get the EML made from the item when it has none (read from an MSG)
                Mail l_objMail = l_objItem as Mail;
                string l_strEml = Path.Combine(l_strTemp, Guid.NewGuid() + ".eml");
                if (l_objMail != null && File.Exists(l_objMail.m_strEMLFilePath))
                    File.Copy(l_objMail.m_strEMLFilePath, l_strEml);
                else if (l_objMail != null && (Format == Settings.ExportAs.MSG || Format == Settings.ExportAs.DOC || Format == Settings.ExportAs.MBOX))
                    new MailManipulator().convertEmailItemToEml(ref l_objMail, l_strEml, l_strTemp);
                if (File.Exists(l_strEml))
                {
                    l_dictEmls[l_objMail] = l_objMail.m_strEMLFilePath;
                    l_objMail.m_strEMLFilePath = l_strEml;
                }
                CreateParams l_objParams = Format == Settings.ExportAs.SingleVCard || Format == Settings.ExportAs.vCard && Settings.GeneralSettings.m_ExportInToSingleVcard ? new CreateParamsEx { m_DestinationPath = Destination } : new CreateParams();
                l_objParams.objGenericMsgItem = l_objItem;
                l_objParams.DestinationFolderPath = l_strFolder;
                l_objParams.DestinationFileNameWithoutExtension = FileName(l_objItem, ++l_intIndex);
                l_objParams.TempStorageFolderPath = l_strTemp;
                l_objParams.ShortFolderPath = Destination;
                l_objParams.demoLimitationDetails = Settings.GeneralSettings.m_IsDemoVersion ? new DemoLimitationDetails { IS_DEMO_VERSION = true, HTMLDEMOTEXT = "<p>Exported by the demo version of PrinoVex MailExaminer.</p>" } : null;
                l_objParams.pdfPageDetails = new PdfPageDetails { SaveAttachNativeFormat = Settings.GeneralSettings.m_bAsSaveOnDisk };
                if (l_objItem is ContactItem && VcardVersion() != null)
                    ((ContactItem)l_objItem).OutlookVersion = VcardVersion();
                int l_intReported = Exported + Failed;
                try
                {
                    bool l_blnAdded = l_objWriter.AddItem(p_objFolder, l_objParams);
                    // Writers that report no event for an item (ICS, vCard, an item kind a writer does not handle) are counted by their answer;
                    // the document writer queues the item and reports it later, from its worker threads.
                    if (Format != Settings.ExportAs.DOC && Exported + Failed == l_intReported)
                        lock (this)
                            if (l_blnAdded) Exported++; else Failed++;
                }
                catch (Exception)
                {
                    lock (this)
                        Failed++;
                }
            }
            (l_objWriter as ImailBoxWriter2)?.Resume();
            l_objWriter.Release();
            foreach (KeyValuePair<Mail, string> l_objEml in l_dictEmls)
                l_objEml.Key.m_strEMLFilePath = l_objEml.Value;
            // the ICS writer renames the folder it is given: the window's folder keeps its path for the next export
            p_objFolder.m_folderPath = l_strFolderPath;
            try
            {
                Directory.Delete(l_strTemp, true);
            }
            catch (IOException)
            {
            }
        }

        /// <summary>A mailbox writer's parameters: the destination names the mailbox (else the one the settings
        /// validated), the administrator and the impersonation come from the export settings.</summary>
        static CreateMailboxWriterParams MailboxWriterParams(CreateWriterParams p_objParams)
        {
            ExchangeUserCredentials l_objSettings = Settings.GeneralSettings.m_objO365UserCredentials ?? new ExchangeUserCredentials();
            return new CreateMailboxWriterParams
            {
                tempPath = Path.Combine(Path.GetTempPath(), "MailExaminer"),
                userInfo = new ExchangeUserCredentials
                {
                    UserAdmin = l_objSettings.UserAdmin ?? new Credentials(),
                    UseImpersonation = Settings.GeneralSettings.m_UseImpersonationO365,
                    SamAccountName = string.IsNullOrEmpty(p_objParams.p_strPath) ? l_objSettings.SamAccountName : p_objParams.p_strPath,
                },
                ISOffice365UserImpersonation = Settings.GeneralSettings.m_UseImpersonationO365,
            };
        }

        /// <summary>The NSF writer: one Notes database in the destination folder, named after the folder (the writer
        /// adds ".nsf", and a number when that database exists).</summary>
        static IWriter NsfWriter(CreateWriterParams p_objParams)
        {
            p_objParams.p_strPath = Path.Combine(p_objParams.p_strPath, Path.GetFileName(p_objParams.p_strPath.TrimEnd('/', '\\')));
            return new NSFWriterFactory().CreateInstance(p_objParams) ?? throw new InvalidOperationException("No Notes database was made: is Lotus Notes installed?");
        }

        /// <summary>The Exchange writer's parameters: the destination is the mailbox (account name or SMTP
        /// address); the server and directory addresses, version and administrator are the export settings'.</summary>
        static CreateMailboxWriterParams ExchangeParams(string p_strMailbox)
        {
            ExchangeUserCredentials l_objSettings = Settings.GeneralSettings.m_objExchangeUserCredentials ?? new ExchangeUserCredentials();
            ExchangeUserCredentials l_objUser = new ExchangeUserCredentials
            {
                UserAdmin = l_objSettings.UserAdmin ?? new Credentials("", ""),
                UseImpersonation = l_objSettings.UseImpersonation,
                SearchInSubDomain = l_objSettings.SearchInSubDomain,
                ExchangeServerIP = l_objSettings.ExchangeServerIP,
                ExchangeActDirIP = l_objSettings.ExchangeActDirIP,
                ExchangeVersion = l_objSettings.ExchangeVersion,
                SamAccountName = p_strMailbox,
                UserSMTPAdd = p_strMailbox.Contains("@") ? p_strMailbox : l_objSettings.UserSMTPAdd,
            };
            return new CreateMailboxWriterParams { tempPath = Path.Combine(Path.GetTempPath(), "MailExaminer", "Exchange"), userInfo = l_objUser };
        }

        /// <summary>Whether the export settings let an item through: its kind (category filter) and its day (date ranges, else the from and to dates).</summary>
        static bool Selected(GenericMessageItem p_objItem)
        {
            if (Settings.GeneralSettings.m_bApplyCategories && !KindSelected(p_objItem.m_objIPMClassType))
                return false;
            if (!Settings.GeneralSettings.m_bApplyDateFilter)
                return true;
            DateTime l_dtDay = ItemDate(p_objItem).Date;
            List<DateTime> l_lstFrom = Settings.GeneralSettings.FromDateRange, l_lstTo = Settings.GeneralSettings.ToDateRange;
            if (l_lstFrom.Count > 0)
                return Enumerable.Range(0, Math.Min(l_lstFrom.Count, l_lstTo.Count)).Any(i => l_dtDay >= l_lstFrom[i].Date && l_dtDay <= l_lstTo[i].Date);
            return l_dtDay >= Settings.GeneralSettings.m_FromDate.Date && l_dtDay <= Settings.GeneralSettings.m_ToDate.Date;
        }

        static bool KindSelected(IPMClassType p_Kind)
        {
            switch (p_Kind)
            {
                case IPMClassType.Mail: return Settings.GeneralSettings.ExportMails;
                case IPMClassType.Appointment: return Settings.GeneralSettings.ExportCalenders;
                case IPMClassType.Task: return Settings.GeneralSettings.ExportTask;
                case IPMClassType.StickyNote: return Settings.GeneralSettings.ExportNotes;
                case IPMClassType.Journal: return Settings.GeneralSettings.ExportJournals;
                default: return Settings.GeneralSettings.ExportContacts;
            }
        }

        /// <summary>The date of an item: when it was sent or received, its start, else its creation.</summary>
        static DateTime ItemDate(GenericMessageItem p_objItem)
        {
            foreach (string l_strProperty in new[] { "SentOn", "ReceivedDateTime", "Start", "CreationTime" })
            {
                object l_objDate = p_objItem.GetType().GetProperty(l_strProperty)?.GetValue(p_objItem, null);
                if (l_objDate is DateTime && (DateTime)l_objDate != default(DateTime))
                    return (DateTime)l_objDate;
            }
            return default(DateTime);
        }

        /// <summary>
        /// The output file name of an item by the naming convention: its parts (Subject, Date, From) joined by '_';
        /// with no part known, its kind and its number.
        /// </summary>
        static string FileName(GenericMessageItem p_objItem, int p_intIndex)
        {
            string l_strConvention = string.IsNullOrEmpty(Settings.GeneralSettings.m_strNamingConvention) ? "Subject" : Settings.GeneralSettings.m_strNamingConvention;
            List<string> l_lstParts = new List<string>();
            DateTime l_dtDate = ItemDate(p_objItem);
            foreach (string l_strPart in l_strConvention.Split('_'))
            {
                string l_strValue = l_strPart == "Date" ? (l_dtDate == default(DateTime) ? null : l_dtDate.ToString("yyyy-MM-dd HHmm"))
                    : l_strPart == "From" ? Text(p_objItem, "SenderName") ?? Text(p_objItem, "SenderEmailAddress")
                    : Text(p_objItem, l_strPart) ?? (l_strPart == "Subject" ? Text(p_objItem, "FullName") : null);
                if (l_strValue != null)
                    l_lstParts.Add(l_strValue);
            }
            return l_lstParts.Count == 0 ? p_objItem.GetType().Name + "_" + p_intIndex : string.Join("_", l_lstParts);
        }

        /// <summary>The text of a property of an item (null when it has none or it is empty).</summary>
        static string Text(GenericMessageItem p_objItem, string p_strProperty)
        {
            string l_strText = p_objItem.GetType().GetProperty(p_strProperty)?.GetValue(p_objItem, null) as string;
            return string.IsNullOrEmpty(l_strText) ? null : l_strText;
        }

        /// <summary>The vCard version chosen in the vCard settings, or null when none is chosen.</summary>
        static string VcardVersion()
        {
            return Settings.DefalutVcardSettings.Vcard4_0 ? "4.0" : Settings.DefalutVcardSettings.Vcard3_0 ? "3.0" : Settings.DefalutVcardSettings.Vcard2_1 ? "2.1" : null;
        }

        /// <summary>The CSV files and their columns (item property to header text) per item kind.</summary>
        static Dictionary<string, CSVParams> CsvHeaders()
        {
            return new Dictionary<string, CSVParams>
            {
                { IPMClassType.Mail.ToString(), Csv("Mails.csv", "Subject", "SenderName", "SenderEmailAddress", "To", "CC", "BCC", "SentOn", "ReceivedDateTime", "Body", "HTMLBody", "AttachmentNames", "MD5", "SHA1") },
                { IPMClassType.Appointment.ToString(), Csv("Appointments.csv", "Subject", "Location", "Organizer", "Start", "End", "RequiredAttendees", "OptionalAttendees", "Body", "RTFBody", "AttachmentNames") },
                { IPMClassType.Contact.ToString(), Csv("Contacts.csv", "FullName", "FileAs", "CompanyName", "JobTitle", "Email1Address", "BusinessTelephoneNumber", "MobileTelephoneNumber", "HomeAddress", "BusinessAddress", "Birthday") },
            };
        }

        static CSVParams Csv(string p_strFileName, params string[] p_strProperties)
        {
            CSVParams l_objParams = new CSVParams { csv_file_name = p_strFileName, properties = new Dictionary<string, string>() };
            foreach (string l_strProperty in p_strProperties)
                l_objParams.properties.Add(l_strProperty, l_strProperty);
            return l_objParams;
        }
    }
}
