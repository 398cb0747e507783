using System;
using System.Collections.Generic;
using System.IO;
using CSVWriter;
using ExportModule;
using TORTEZA.ExchangeWriter;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer;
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
            { Settings.ExportAs.PST, p => new PSTWriter.RedemptionWriter(p.p_strPath) },
            { Settings.ExportAs.EXCHANGE, p => new ExchangeFactory().CreateInstance(ExchangeParams(p.p_strPath)) },
        };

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
            if (Format != Settings.ExportAs.EXCHANGE)
                Directory.CreateDirectory(Destination);
            string l_strTemp = Path.Combine(Path.GetTempPath(), "MailExaminer", Guid.NewGuid().ToString());
            Directory.CreateDirectory(l_strTemp);
            IWriter l_objWriter = Writers[Format](CreateWriterParams());
            l_objWriter.OnExportSuccess += p_objInfo => { lock (this) Exported++; };
            l_objWriter.OnExportFailure += p_objInfo => { lock (this) Failed++; };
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
            l_objWriter.Release();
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
