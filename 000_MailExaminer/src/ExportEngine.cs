using System;
using System.Collections.Generic;
using System.IO;
using CSVWriter;
using ExportModule;
using TORTEZA.ICSWriter;
using TORTEZA.SysMessagingItems;
using TORTEZA.VcardWriter;
using TORTEZA.Writer;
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
            { Settings.ExportAs.TXT, p => new TxtWriterFactory().CreateInstance(p) },
            { Settings.ExportAs.vCard, p => new vCardWriter(p.p_strPath) },
            { Settings.ExportAs.SingleVCard, p => new vCardWriter(p.p_strPath) },
            { Settings.ExportAs.ICS, p => new ConvertToICS(p.p_strPath) },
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
            // The item folder, named as the writers' AddFolder names it; fixed before the first item, as some writers rename the folder.
            string l_strFolder = Destination;
            foreach (string l_strPart in (p_objFolder.m_folderPath ?? "").Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries))
                l_strFolder = Path.Combine(l_strFolder, string.Join("_", l_strPart.Split(Path.GetInvalidFileNameChars())));
            foreach (GenericMessageItem l_objItem in p_items)
            {
                CreateParams l_objParams = Format == Settings.ExportAs.SingleVCard ? new CreateParamsEx { m_DestinationPath = Destination } : new CreateParams();
                l_objParams.objGenericMsgItem = l_objItem;
                l_objParams.DestinationFolderPath = l_strFolder;
                l_objParams.DestinationFileNameWithoutExtension = FileName(l_objItem, ++l_intIndex);
                l_objParams.TempStorageFolderPath = l_strTemp;
                l_objParams.ShortFolderPath = Destination;
                if (l_objItem is ContactItem && VcardVersion() != null)
                    ((ContactItem)l_objItem).OutlookVersion = VcardVersion();
                int l_intReported = Exported + Failed;
                try
                {
                    bool l_blnAdded = l_objWriter.AddItem(p_objFolder, l_objParams);
                    // Writers that report no event for an item (ICS, vCard, an item kind a writer does not handle) are counted by their answer.
                    if (Exported + Failed == l_intReported)
                        lock (this)
                            if (l_blnAdded) Exported++; else Failed++;
                }
                catch (Exception)
                {
                    lock (this)
                        Failed++;
                }
            }
            l_objWriter.Release();
        }

        /// <summary>The output file name of an item: its subject (a contact's full name), else its kind and its number.</summary>
        static string FileName(GenericMessageItem p_objItem, int p_intIndex)
        {
            object l_objSubject = p_objItem.GetType().GetProperty(p_objItem is ContactItem ? "FullName" : "Subject")?.GetValue(p_objItem, null);
            return string.IsNullOrEmpty(l_objSubject as string) ? p_objItem.GetType().Name + "_" + p_intIndex : (string)l_objSubject;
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
