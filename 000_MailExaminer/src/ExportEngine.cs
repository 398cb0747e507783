using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CSVWriter;
using ExportModule;
using Office365EWSWriter;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer;
using TORTEZA.Writer.IMailboxWriter;
using TORTEZA.Writer.SysWriterCommon;

namespace MailExaminer
{
    /// <summary>The export engine: runs the writer of a format over selected items and counts the outcome.</summary>
    public class ExportEngine
    {
        /// <summary>The formats that have a writer, and how each writer is created.</summary>
        public static readonly Dictionary<Settings.ExportAs, Func<CreateWriterParams, IWriter>> Writers = new Dictionary<Settings.ExportAs, Func<CreateWriterParams, IWriter>>
        {
            { Settings.ExportAs.CSV, p => new CSV_Writer_Factory().CreateInstance(p) },
            { Settings.ExportAs.Office365, p => new Office365EWSFactory().CreateInstance(MailboxWriterParams(p)) },
        };

        /// <summary>The formats whose destination is a mailbox on a server rather than a folder.</summary>
        public static readonly HashSet<Settings.ExportAs> MailboxFormats = new HashSet<Settings.ExportAs> { Settings.ExportAs.Office365 };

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
            return new CreateWriterParams
            {
                p_strPath = Destination,
                objMode = Mode.Create,
                csv_headers = CsvHeaders(),
            };
        }

        /// <summary>Exports the items of one folder; Exported and Failed count each item's outcome.</summary>
        public void Export(Folder p_objFolder, IEnumerable<GenericMessageItem> p_items)
        {
            if (!MailboxFormats.Contains(Format))
                Directory.CreateDirectory(Destination);
            string l_strTemp = Path.Combine(Path.GetTempPath(), "MailExaminer", Guid.NewGuid().ToString());
            Directory.CreateDirectory(l_strTemp);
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
            foreach (GenericMessageItem l_objItem in p_items)
            {
                CreateParams l_objParams = new CreateParams
                {
                    objGenericMsgItem = l_objItem,
                    DestinationFolderPath = Path.Combine(Destination, p_objFolder.m_folderPath ?? ""),
                    DestinationFileNameWithoutExtension = FileName(l_objItem, ++l_intIndex),
                    TempStorageFolderPath = l_strTemp,
                };
                try
                {
                    l_objWriter.AddItem(p_objFolder, l_objParams);
                }
                catch (Exception)
                {
                    lock (this)
                        Failed++;
                }
            }
            (l_objWriter as ImailBoxWriter2)?.Resume();
            l_objWriter.Release();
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

        /// <summary>The output file name of an item: its subject, else its kind and its number.</summary>
        static string FileName(GenericMessageItem p_objItem, int p_intIndex)
        {
            object l_objSubject = p_objItem.GetType().GetProperty("Subject")?.GetValue(p_objItem, null);
            return string.IsNullOrEmpty(l_objSubject as string) ? p_objItem.GetType().Name + "_" + p_intIndex : (string)l_objSubject;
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
