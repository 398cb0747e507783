/*
 * Writes mail, appointment and contact items, plus chat, call and SMS records, as rows in CSV
 * files, keeping one CSVExport per item-type key and creating each one the first time that key is
 * seen. AddItem picks the key from the message item's IPM class type, or from the generic item's
 * full type name. It reads each configured header property by reflection into a column dictionary,
 * turning HTML and RTF bodies into plain text through UseOffice and temporary files. It then asks
 * the exporter to split the file at the size limit and appends the row. Each item's outcome is
 * reported through OnExportSuccess or OnExportFailure with a filled ItemInfo. Release must come
 * after the last AddItem: it disposes the converter, deletes the temp folder and saves every open
 * CSV file.
 */
using TORTEZA.Writer;
using TORTEZA.Writer.SysWriterCommon;
using TORTEZA.SysMessagingItems;
using Logger;
using System;
using System.Collections.Generic;
using System.IO;
using CSVExport;
using SautinSoft;
using System.Linq;

namespace CSVWriter
{
    

    /// <summary>
    /// IWriter implementation for CSV output. Many of its IWriter members throw
    /// NotSupportedException. The working ones are AddItem, DiskFullContinue, the success and
    /// failure raisers, the two text converters and Release.
    /// </summary>
    public class CSV_Writer : IWriter
    {
        /// <summary>
        /// Converter created on the first HTML or RTF conversion, shared by both converters across
        /// items, and disposed in Release.
        /// </summary>
        UseOffice m_objOffice;
        /// <summary>
        /// These four stream fields hold a stream only during one conversion; each converter's
        /// finally sets them back to null.
        /// </summary>
        FileStream m_destination_file_stream = null;
        StreamReader m_destination_stream_reader = null;
        FileStream m_source_file_stream = null;
        StreamWriter m_source_stream_writer = null;
        string m_DestinationFolderPath = null;
        /// <summary>
        /// Exporter chosen for the current item by the TryGetValue in each branch, then used for
        /// the size split and AddEntry.
        /// </summary>
        CSVExport.CSVExport m_add_item_csv_export;
        /// <summary>
        /// The CSV_Export subfolder under the caller's temp path, set again on every AddItem and
        /// deleted with all its contents in Release.
        /// </summary>
        string temp_storage = string.Empty;
        /// <summary>
        /// These four temp file paths get fresh GUID names on each AddItem call, so every item's
        /// conversions use their own file names.
        /// </summary>
        string m_source_html_file = null;
        string m_destination_text_file_for_html = null;
        string m_destination_text_file_for_rtf = null;
        string m_source_rtf_file = null;
        /// <summary>
        /// Result of the current AddItem; its finally reads it to choose between the success and
        /// failure events.
        /// </summary>
        bool m_item_bool;
        /// <summary>
        /// Key is the IPM class type name for message items, or the full type name for generic
        /// entities; filled only by createCSVFiles.
        /// </summary>
        Dictionary<string,CSVExport.CSVExport> exportInstance;
        /// <summary>
        /// Same dictionary as the create parameters' csv_headers; each entry's properties keys give
        /// the columns and the property names read by reflection.
        /// </summary>
        Dictionary<string,CSVParams> m_header_content;
        /// <summary>
        /// Size limit copied from m_WP.SizeLimit whenever a CSV file is created; it is zero until
        /// the first createCSVFiles call.
        /// </summary>
        long m_CSV_Size;

        string m_Saved_file_path = string.Empty;
        string m_Original_file_path = string.Empty;
        /// <summary>
        /// Static, so every writer instance logs through the same "CSVWriter" logger.
        /// </summary>
        public static ExceptionLogger m_objLogFile = new ExceptionLogger("CSVWriter");
        CreateWriterParams m_WP;
        /// <summary>
        /// Backs DiskFullContinue and starts false; while false, message items are not written,
        /// though generic entities still are.
        /// </summary>
        public bool m_blDiskFullContinue;
 
        /// <summary>
        /// Stores the create parameters. If p_objCreateParam is null, the error is logged, not
        /// rethrown, and the writer keeps an empty exportInstance with m_WP and m_header_content
        /// unset.
        /// </summary>
        public CSV_Writer(CreateWriterParams p_objCreateParam)
        {   
            try
            {
                exportInstance = new Dictionary<string, CSVExport.CSVExport>();
                m_header_content = p_objCreateParam.csv_headers;
                m_WP = p_objCreateParam;
            }
            catch (Exception csvexception)
            {
                m_objLogFile.LogError("CSVWriter", "CSVWriter Constructor", "Exception : " + csvexception);
            }
        }

        /// <summary>
        /// To create the csv file and attach the headers if it dont exist 
        /// </summary>
        /// <param name="pString_key">csv file name</param>
        void createCSVFiles(string pString_key)
        {
            // Builds and registers an exporter for pString_key only when that key has header
            // configuration. Otherwise nothing is added, and the caller's TryGetValue sets
            // m_add_item_csv_export to null.
            CSVExportParams pParam = null;
            try
            {
                // The check uses m_WP.csv_headers and the file name comes from m_header_content;
                // the constructor sets both from the same dictionary.
                if (m_WP.csv_headers.ContainsKey(pString_key))
                {
                    CSVExport.CSVExport pExport = null;
                    pParam = new CSVExportParams();
                    pParam.sDestinationPath = m_WP.p_strPath;
                    pParam.sFileName = m_header_content[pString_key].csv_file_name;
                    // The size limit is read again each time a new type's file is created, so all
                    // exporters share the latest value.
                    m_CSV_Size = m_WP.SizeLimit;
                    if (pParam != null)
                    {
                        // The destination folder is remembered in m_Saved_file_path and assigned
                        // back, so the exporter still writes to m_WP.p_strPath.
                        m_Saved_file_path = pParam.sDestinationPath;
                    }
                    pParam.sDestinationPath = m_Saved_file_path;
                    pExport = new CSVExport.CSVExport(pParam);
                    // In Create mode a header row is written from the configured properties. In
                    // Append mode the existing file is reopened with no header. Any other mode
                    // does neither.
                    if (m_WP.objMode == Mode.Create) //create
                    {
                        if (m_WP.csv_headers[pString_key].properties != null)
                            pExport.AddCSVHeader(m_WP.csv_headers[pString_key].properties);
                    }
                    else if (m_WP.objMode == Mode.Append) //append
                        pExport.appendCSVFile();

                    // Dictionary.Add would throw on a duplicate key, but callers only reach here
                    // after ContainsKey returned false. Any exception in this method is caught
                    // without logging, so the caller just finds no exporter.
                    exportInstance.Add(pString_key, pExport);
                }
            }
            catch (Exception e)
            {
            }
        }
        #region "IWRITER MEMBERS"

        public event ExportDriveFull OnExportDriveFull;
        /// <summary>
        /// Raised from AddItem's finally for every item that did not produce a row.
        /// </summary>
        public event ExportFailure OnExportFailure;
        /// <summary>
        /// Raised from AddItem's finally for every item whose row AddEntry reported as added.
        /// </summary>
        public event ExportSuccess OnExportSuccess;

        /// <summary>
        /// Writes one item as a CSV row and returns true only when AddEntry reports success. Its
        /// finally always raises exactly one event, even when an exception was caught. The caller's
        /// TempStorageFolderPath is changed in place by appending the CSV_Export subfolder.
        /// </summary>
        public bool AddItem(Folder p_objFolder, CreateParams p_objParams)
        {
            // Column values keyed by header property name, built in header key order and handed to
            // AddEntry as one row.
            Dictionary<string, string> object_dict = new Dictionary<string, string>();
            ItemInfo itemInfoObj = new ItemInfo();
            p_objParams.TempStorageFolderPath = p_objParams.TempStorageFolderPath + "\\CSV_Export";
            temp_storage = p_objParams.TempStorageFolderPath;
            // Creating a folder that already exists does nothing, so repeated calls reuse the same
            // subfolder.
            Directory.CreateDirectory(temp_storage);
            m_source_html_file = temp_storage + "\\" + System.Guid.NewGuid().ToString() + ".html";
            m_destination_text_file_for_html = temp_storage + "\\" + System.Guid.NewGuid().ToString() + ".txt";
            m_destination_text_file_for_rtf = temp_storage + "\\" + System.Guid.NewGuid().ToString() + ".txt";
            m_source_rtf_file = temp_storage + "\\" + System.Guid.NewGuid().ToString() + ".rtf";
            // Reset so an item is reported as failed unless a row is actually written in this
            // call.
            m_item_bool = false;

            object temp = null;
            try
            {
                if (p_objParams.objGenericMsgItem != null)
                {
                    // The runtime type, not the declared one, so properties of derived item
                    // classes can be found by name.
                    var pType = p_objParams.objGenericMsgItem.GetType();

                    switch (p_objParams.objGenericMsgItem.m_objIPMClassType)
                    {
                        case IPMClassType.Appointment:
                            {
                                // Looks up this type's exporter, or creates it on first use; if
                                // the type has no header configuration the result is null.
                                if (exportInstance.ContainsKey(IPMClassType.Appointment.ToString()))
                                {
                                    exportInstance.TryGetValue(IPMClassType.Appointment.ToString(), out m_add_item_csv_export);
                                }
                                else
                                {
                                    createCSVFiles(IPMClassType.Appointment.ToString());
                                    exportInstance.TryGetValue(IPMClassType.Appointment.ToString(), out m_add_item_csv_export);
                                }
                                // If the type is missing from m_header_content, the indexer throws
                                // KeyNotFoundException, the outer catch logs it, and the item is
                                // reported as failed.
                                foreach (string myString in m_header_content[IPMClassType.Appointment.ToString()].properties.Keys)
                                {
                                    temp = new object();
                                    temp = "";
                                    try
                                    {

                                        // Joins attachment names, using FileName or else
                                        // DisplayName, with " , " between them and none after the
                                        // last. Example: a file "a.pdf" and an attachment with
                                        // only the display name "Note" give "a.pdf , Note". An
                                        // attachment with neither name adds nothing.
                                        if (myString == "AttachmentNames")
                                        {
                                            for (int counter = 0; counter < p_objParams.objGenericMsgItem.Attachments.Count; counter++)
                                            {
                                                Attachment attch = p_objParams.objGenericMsgItem.Attachments[counter] as Attachment;
                                                if (counter == p_objParams.objGenericMsgItem.Attachments.Count - 1)
                                                {
                                                    if (!string.IsNullOrEmpty(attch.FileName))
                                                        temp = temp + Convert.ToString(attch.FileName);
                                                    else if (!string.IsNullOrEmpty(attch.DisplayName))
                                                        temp = temp + Convert.ToString(attch.DisplayName);
                                                }
                                                else
                                                {
                                                    if (!string.IsNullOrEmpty(attch.FileName))
                                                        temp = temp + Convert.ToString(attch.FileName) + " , ";
                                                    else if (!string.IsNullOrEmpty(attch.DisplayName))
                                                        temp = temp + attch.DisplayName + " , ";
                                                }


                                            }
                                        }
                                        else if (myString == "HTMLBody")
                                        {
                                            // A null body makes the converter's first ToString
                                            // throw before its try. The catch below then leaves
                                            // this column empty.
                                            temp = pType.GetProperty(myString).GetValue(p_objParams.objGenericMsgItem, null);
                                            temp = get_html_content_to_plain_text(temp);
                                        }
                                        else if (myString == "RTFBody")
                                        {
                                            temp = pType.GetProperty(myString).GetValue(p_objParams.objGenericMsgItem, null);
                                            temp = get_rtf_content_to_plaint_text(temp);
                                        }
                                        else
                                        {
                                            // GetProperty returns null for a name the type lacks,
                                            // so GetValue throws and the column falls back to an
                                            // empty string.
                                            temp = pType.GetProperty(myString).GetValue(p_objParams.objGenericMsgItem, null);
                                        }
                                        if (temp == null)
                                            temp = "";
                                    }
                                    catch (Exception outlook_item_temp_exception)
                                    {
                                        // The Add sits after the try, so each header key gets
                                        // exactly one entry whether or not reading succeeded.
                                        temp = "";
                                    }

                                    object_dict.Add(myString, Convert.ToString(temp.ToString()));
                                }

                                if (p_objParams.objGenericMsgItem != null)
                                {
                                    // If the class type says Appointment but the object is another
                                    // type, this cast throws and the item is reported as failed.
                                    AppointmentItem appointment_item = (AppointmentItem)p_objParams.objGenericMsgItem;

                                    itemInfoObj.Subject = appointment_item.Subject;
                                    itemInfoObj.MD5 = appointment_item.MD5;
                                    itemInfoObj.Type = ItemType.Appointment;
                                    // The reader ID comes from the appointment ID's folder and
                                    // mailbox IDs; a null link throws and the item is reported as
                                    // failed.
                                    itemInfoObj.ReaderID = appointment_item.Appointment_ID.m_objFolderID.m_objMailboxId.m_strReaderID;
                                    itemInfoObj.SHA1 = appointment_item.SHA1;
                                    itemInfoObj.ExportedEntryID = appointment_item.Appointment_ID.GetUniqueID();
                                }
                                break;
                            }
                        case IPMClassType.Mail:
                            {
                                if (exportInstance.ContainsKey(IPMClassType.Mail.ToString()))
                                {
                                    exportInstance.TryGetValue(IPMClassType.Mail.ToString(), out m_add_item_csv_export);
                                }
                                else
                                {
                                    createCSVFiles(IPMClassType.Mail.ToString());
                                    exportInstance.TryGetValue(IPMClassType.Mail.ToString(), out m_add_item_csv_export);
                                }

                                // Same column rules as for appointments, but here the Add runs
                                // inside both the try and the catch, so each key is still added
                                // once.
                                foreach (string myString in m_header_content[IPMClassType.Mail.ToString()].properties.Keys)
                                {
                                    temp = new object();
                                    try
                                    {
                                        temp = "";
                                        if (myString == "AttachmentNames")
                                        {
                                            for (int counter = 0; counter < p_objParams.objGenericMsgItem.Attachments.Count; counter++)
                                            {
                                                Attachment attch = p_objParams.objGenericMsgItem.Attachments[counter] as Attachment;
                                                if (counter == p_objParams.objGenericMsgItem.Attachments.Count - 1)
                                                {
                                                    if (!string.IsNullOrEmpty(attch.FileName))
                                                        temp = temp + Convert.ToString(attch.FileName);
                                                    else if (!string.IsNullOrEmpty(attch.DisplayName))
                                                        temp = temp + Convert.ToString(attch.DisplayName);
                                                }
                                                else
                                                {
                                                    if (!string.IsNullOrEmpty(attch.FileName))
                                                        temp = temp + Convert.ToString(attch.FileName) + " , ";
                                                    else if (!string.IsNullOrEmpty(attch.DisplayName))
                                                        temp = temp + attch.DisplayName + " , ";
                                                }


                                            }
                                        }
                                        else if (myString == "HTMLBody")
                                        {
                                            temp = pType.GetProperty(myString).GetValue(p_objParams.objGenericMsgItem, null);
                                            temp = get_html_content_to_plain_text(temp);
                                        }
                                        else if (myString == "RTFBody")
                                        {
                                            temp = pType.GetProperty(myString).GetValue(p_objParams.objGenericMsgItem, null);
                                            temp = get_rtf_content_to_plaint_text(temp);
                                        }
                                        else
                                        {
                                            temp = pType.GetProperty(myString).GetValue(p_objParams.objGenericMsgItem, null);
                                        }
                                        if (temp == null)
                                            temp = "";

                                        object_dict.Add(myString, Convert.ToString(temp.ToString()));
                                    }
                                    catch (Exception outloook_mail_temp_exception)
                                    {
                                        temp = "";
                                        // temp was reset to an empty string, so the failed column
                                        // is stored as empty.
                                        object_dict.Add(myString, Convert.ToString(temp.ToString()));
                                    }
                                    finally
                                    {
                                        // Cleared after every column so AddItem's finally finds
                                        // temp already null.
                                        temp = null;
                                    }
                                }
                                if (p_objParams.objGenericMsgItem != null)
                                {
                                    Mail mail_item = (Mail)p_objParams.objGenericMsgItem;
                                    
                                    itemInfoObj.Type = ItemType.Mail;
                                    itemInfoObj.Subject = mail_item.Subject;
                                    itemInfoObj.MD5 = mail_item.MD5;
                                    // Only mail records an EML path in the ItemInfo.
                                    itemInfoObj.EmlPath = mail_item.m_strEMLFilePath;
                                    itemInfoObj.ReaderID = mail_item.m_objMailID.m_objFolderID.m_objMailboxId.m_strReaderID;
                                    itemInfoObj.SHA1 = mail_item.SHA1;
                                    itemInfoObj.ExportedEntryID = mail_item.m_objMailID.GetUniqueID();
                                }
                                break;
                            }
                        case IPMClassType.Contact:
                            {
                                if (exportInstance.ContainsKey(IPMClassType.Contact.ToString()))
                                {
                                    exportInstance.TryGetValue(IPMClassType.Contact.ToString(), out m_add_item_csv_export);
                                }
                                else
                                {
                                    createCSVFiles(IPMClassType.Contact.ToString());
                                    exportInstance.TryGetValue(IPMClassType.Contact.ToString(), out m_add_item_csv_export);
                                }

                                // Contacts get no attachment or body conversion; every column is a
                                // plain reflection read.
                                foreach (string myString in m_header_content[IPMClassType.Contact.ToString()].properties.Keys)
                                {
                                    temp = new object();
                                    temp = "";
                                    try
                                    {
                                        temp = pType.GetProperty(myString).GetValue(p_objParams.objGenericMsgItem, null);
                                        if (temp == null)
                                            temp = "";
                                        object_dict.Add(myString, Convert.ToString(temp.ToString()));
                                    }
                                    catch (Exception contact_item_temp_exception)
                                    {
                                        // Reaching here, temp is either the empty string set
                                        // before the try or a value that was read, so the column
                                        // is still stored.
                                        if (temp == null)
                                            temp = "";
                                        object_dict.Add(myString, Convert.ToString(temp.ToString()));
                                    }
                                }
                                if (p_objParams.objGenericMsgItem != null)
                                {
                                    // Contacts set no MD5 or SHA1, so those ItemInfo fields keep
                                    // their defaults.
                                    ContactItem cItem = (ContactItem)p_objParams.objGenericMsgItem;
                                    itemInfoObj.Subject = cItem.Subject;
                                    itemInfoObj.Type = ItemType.Contact;
                                    itemInfoObj.ReaderID = cItem.Contact_ID.m_objFolderID.m_objMailboxId.m_strReaderID;
                                    itemInfoObj.ExportedEntryID = cItem.Contact_ID.GetUniqueID();
                                }
                                break;
                            }
                        // An unrecognised class type is logged. When the runtime type name looks
                        // like a mail or appointment, its source path, folder path and MD5 are
                        // also logged.
                        default:
                            m_objLogFile.LogError("", "", "Default: Type not found: " + p_objParams.objGenericMsgItem.m_objIPMClassType + "Type : " + pType.FullName);
                            // This is a substring match on the full type name, so any type whose
                            // name contains "Mail" takes this branch.
                            if (pType.FullName.Contains("Mail"))
                            {
                                Mail tp_debug = (Mail)p_objParams.objGenericMsgItem;
                                m_objLogFile.LogError("", "", "source path: " + tp_debug.SourceFilePath + " Folder path : " + tp_debug.FolderPath + " md5 : " + tp_debug.MD5);
                            }
                            else if (pType.FullName.Contains("AppointmentItem"))
                            {
                                AppointmentItem tp_debug = (AppointmentItem)p_objParams.objGenericMsgItem;
                                m_objLogFile.LogError("", "", "source path: " + tp_debug.SourceFilePath + " Folder path : " + tp_debug.FolderPath + " md5 : " + tp_debug.MD5);
                            }
                            break;
                    }
                    
                    // When DiskFullContinue is false no row is written, m_item_bool stays false,
                    // and the failure event is raised.
                    if (m_blDiskFullContinue)
                    {
                        // The split check runs before AddEntry so the row lands in whichever file
                        // is current after any split. The destination path is read afterwards, so
                        // it names the file the exporter then holds.
                        m_add_item_csv_export.split_csv_ifMaxSize_exceed(m_CSV_Size);
                        m_item_bool = m_add_item_csv_export.AddEntry(object_dict);
                        itemInfoObj.SavedFilePath = m_add_item_csv_export.m_DestinationFilePath;
                        itemInfoObj.OriginalFilePath = m_add_item_csv_export.m_DestinationFilePath;
                    }
                }
                //Else condition if entities are getting exported there is no objGenericMsgItem
                else if (p_objParams.objGenericItem != null)
                {
                    // Passed by ref so the entity path fills the same ItemInfo that the finally
                    // block reports.
                    m_item_bool = ExportGenericEntities(p_objParams, ref itemInfoObj);
                }
                return m_item_bool;
            }
            catch (Exception csvItemException)
            {
                m_objLogFile.LogError("CSVWriter", "AddItem Method", "Exception : " + csvItemException);
                // The stack trace is logged separately from the exception text.
                m_objLogFile.LogError("STACK TRACE", "", csvItemException.StackTrace.ToString());
                return m_item_bool;
            }
            finally
            {
                // This runs after the return value is fixed, so the event sees the final
                // m_item_bool for this call.
                object_dict = null;
                if (temp != null)
                    temp = null;
                if (m_item_bool)
                {
                    RaiseOnExportSuccess(itemInfoObj);
                }
                else
                {
                    // Every failure carries the same fixed message, whatever the cause.
                    itemInfoObj.ErrorMsg = "Fail To Export";
                    RaiseOnExportFailure(itemInfoObj); 
                }
            }
        }

        /// <summary>
        /// To get the logical entry id for the 
        /// </summary>
        string GetExportedEntryID(GenericEntity pGenericEntity)
        {
            string temp = null;
            try
            {
                switch (pGenericEntity.GetType().FullName)
                {
                    case "FileItems.ChatRecord":
                        temp = Convert.ToString(getUniqueId(pGenericEntity,"ChatID","GetUniqueId"));
                        break;
                    case "FileItems.CallRecord":
                        temp = Convert.ToString(getUniqueId(pGenericEntity, "CallID", "GetUniqueId"));
                        break;
                    case "FileItems.SMSRecord":
                        temp =Convert.ToString(getUniqueId(pGenericEntity, "SMSID", "GetUniqueId")); 
                        break;
                }
            }
            catch (Exception unable_to_get_exported_entity_exc)
            {
                m_objLogFile.LogError("CSVWriter", " GetExportedEntryID : ", "Exception : " + unable_to_get_exported_entity_exc);
            }
            return temp;
        }

        /// <summary>
        /// Reads the named property, finds the named public parameterless method on the property's
        /// declared type, and invokes it on the value. A missing property or method, or a null
        /// value, which is an instance call on no target, is logged and returns null.
        /// </summary>
        object getUniqueId(GenericEntity pGenericEntity, string pPropertyName, string pMethodName)
        {
            object object_type = null;
            object final = null;
            try
            {
                Type type = pGenericEntity.GetType().GetProperty(pPropertyName).PropertyType;
                object_type = pGenericEntity.GetType().GetProperty(pPropertyName).GetValue(pGenericEntity, null);
                final = type.GetMethod(pMethodName).Invoke(object_type, null);
            }
            catch(Exception error)
            {
                m_objLogFile.LogError("CSVWriter", " getUniqueId : ", "Exception : " + error);
            }
            return final;
        }

        /// <summary>
        /// Method used to export generic entities
        /// </summary>
        bool ExportGenericEntities(CreateParams p_objParams,ref ItemInfo p_InfoObj)
        {
            object temp = null;
            Dictionary<string, string> object_dict = new Dictionary<string, string>();
            bool item_is_added = false;
            try
            {
                var pType = p_objParams.objGenericItem.GetType();
                Dictionary<string,string> pHeaderInfo = m_header_content[pType.FullName].properties;
                if(exportInstance.ContainsKey(pType.FullName))
                {
                    exportInstance.TryGetValue(pType.FullName, out m_add_item_csv_export);
                }
                else
                {
                    createCSVFiles(pType.FullName);
                    exportInstance.TryGetValue(pType.FullName, out m_add_item_csv_export);
                }
                // Each configured property is read by reflection. A missing or failing property is
                // logged and stored as an empty string, so the row still has every column.
                foreach (string sKeys in pHeaderInfo.Keys)
                {
                    temp = new object();
                    try
                    {
                        temp = pType.GetProperty(sKeys).GetValue(p_objParams.objGenericItem, null);
                        if (temp == null)
                            temp = "";
                        object_dict.Add(sKeys, Convert.ToString(temp.ToString()));
                    }
                    catch (Exception unable_to_get_value_in_dictionary)
                    {
                        m_objLogFile.LogError("CSVWriter", " ExportGenericEntities  Loop : ", "Exception : " + unable_to_get_value_in_dictionary);
                        temp = "";
                        object_dict.Add(sKeys, Convert.ToString(temp.ToString()));
                    }
                    temp = null;
                }
               
                // Unlike the message item path, this write is not gated by DiskFullContinue.
                m_add_item_csv_export.split_csv_ifMaxSize_exceed(m_CSV_Size);
                item_is_added = m_add_item_csv_export.AddEntry(object_dict);

                // Both paths are set to the exporter's file as it stands after the split check and
                // the write.
                p_InfoObj.OriginalFilePath = p_InfoObj.SavedFilePath = m_add_item_csv_export.m_DestinationFilePath;
                p_InfoObj.ExportedEntryID = GetExportedEntryID(p_objParams.objGenericItem);
                try
                {
                    // MessengerMD5 is optional; if the type lacks it, the error is ignored and MD5
                    // keeps its default.
                    p_InfoObj.MD5 = Convert.ToString(pType.GetProperty("MessengerMD5").GetValue(p_objParams.objGenericItem, null));
                }
                catch (Exception md5_error) { }
                try
                {
                    // Only the three known record types set an item type; any other leaves Type at
                    // its default.
                    switch (pType.FullName)
                    {
                        case "FileItems.ChatRecord":
                            p_InfoObj.Type = ItemType.Chat;
                            break;
                        case "FileItems.CallRecord":
                            p_InfoObj.Type = ItemType.Call;
                            break;
                        case "FileItems.SMSRecord":
                            p_InfoObj.Type = ItemType.SMS;
                            break;
                    }
                }
                catch (Exception unable_to_set_itemtype)
                {
                    m_objLogFile.LogError("CSVWriter", " ExportGenericEntities : ", " Unable to set the Item type : Exception : " + unable_to_set_itemtype);
                }
                object_dict = null;
                temp = null;
            }
            catch (Exception csv_export_generic_entities)
            {
                m_objLogFile.LogError("CSVWriter", " ExportGenericEntities : ", "Exception : " + csv_export_generic_entities);
            }
            return item_is_added;
        }

        /// <summary>
        /// Writes the RTF text to a temp .rtf file, converts it to a .txt file, and returns the
        /// text read back. A null argument throws before the try and goes to the caller. Conversion
        /// runs only when either temp file is missing. Since the finally deletes both when both
        /// exist, each call normally converts afresh.
        /// </summary>
        public object get_rtf_content_to_plaint_text(object p_temp_data)
        {
            string convert_string = p_temp_data.ToString();
            try
            {
                // Lazily creates the converter, which the HTML path shares.
                if (m_objOffice == null)
                {
                    m_objOffice = new UseOffice();
                    //INPUT SERIAL NO FOR SAUTINSOFT 
                    m_objOffice.Serial = "YOUR_SAUTINSOFT_SERIAL";
                }
                if (!File.Exists(m_source_rtf_file) || !File.Exists(m_destination_text_file_for_rtf))
                {
                    // Creating then reopening in append mode leaves a file holding just this text
                    // plus a line break.
                    m_source_file_stream = File.Create(m_source_rtf_file);
                    m_source_file_stream.Dispose();
                    m_source_file_stream.Close();
                    m_source_file_stream = new FileStream(m_source_rtf_file, FileMode.Append, FileAccess.Write);
                    m_source_stream_writer = new StreamWriter(m_source_file_stream);
                    m_source_stream_writer.WriteLine(convert_string);
                    m_source_stream_writer.Dispose();
                    m_source_stream_writer.Close();
                    // UseOffice writes the plain text into the destination .txt file.
                    m_objOffice.ConvertFile(m_source_rtf_file, m_destination_text_file_for_rtf, UseOffice.eDirection.RTF_to_TXT);
                    m_destination_file_stream = new FileStream(m_destination_text_file_for_rtf, FileMode.Open, FileAccess.Read);
                    m_destination_stream_reader = new StreamReader(m_destination_file_stream);
                    convert_string = m_destination_stream_reader.ReadToEnd();
                    m_destination_stream_reader.Dispose();
                    m_destination_stream_reader.Close();
                    m_destination_file_stream.Dispose();
                    m_destination_file_stream.Close();
                }
                if (convert_string != null)
                {
                   return convert_string;
                }
                else
                {
                    convert_string = string.Empty;
                    return convert_string;
                }
            }
            catch (Exception rtf_to_plain_text_exception)
            {
                // On any failure the unconverted RTF text is returned, so the column still gets a
                // value.
                m_objLogFile.LogError("CSVWriter", "get_rtf_content_to_plaint_text", "Exception : " + rtf_to_plain_text_exception);
                return convert_string;
            }
            finally
            {
                // Both files are deleted only when both exist. If conversion fails before the .txt
                // file appears, the .rtf file stays until Release deletes the folder.
                if ((File.Exists(m_destination_text_file_for_rtf)) && (File.Exists(m_source_rtf_file)))
                {
                    File.Delete(m_destination_text_file_for_rtf);
                    File.Delete(m_source_rtf_file);
                }
                // The fields are cleared so no stream reference outlives this call.
                m_destination_stream_reader = null;
                m_destination_file_stream = null;
                m_source_stream_writer = null;
                m_source_file_stream = null;
            }
        }

        /// <summary>
        /// Same flow as the RTF converter, but with no existence check: it always rewrites the
        /// source .html file, converts it, and reads the result back. A null argument throws before
        /// the try.
        /// </summary>
        public object get_html_content_to_plain_text(object p_temp_data)
        {
            string convert_string = p_temp_data.ToString();
            try
            {
                if (m_objOffice == null)
                {
                    m_objOffice = new UseOffice();
                    //INPUT SERIAL NO FOR SAUTINSOFT 
                    m_objOffice.Serial = "YOUR_SAUTINSOFT_SERIAL";
                }
                // File.Create makes an empty file, or empties an existing one, before the text is
                // appended.
                m_source_file_stream = File.Create(m_source_html_file);
                m_source_file_stream.Dispose();
                m_source_file_stream.Close();

                m_source_file_stream = new FileStream(m_source_html_file, FileMode.Append, FileAccess.Write);
                m_source_stream_writer = new StreamWriter(m_source_file_stream);
                m_source_stream_writer.WriteLine(convert_string);
                m_source_stream_writer.Dispose();
                m_source_stream_writer.Close();
                m_source_file_stream.Dispose();
                m_source_file_stream.Close();

                // Converts the HTML file into plain text in the destination .txt file.
                m_objOffice.ConvertFile(m_source_html_file, m_destination_text_file_for_html, UseOffice.eDirection.HTML_to_TXT);

                m_destination_file_stream = new FileStream(m_destination_text_file_for_html, FileMode.Open, FileAccess.Read);
                m_destination_stream_reader = new StreamReader(m_destination_file_stream);
                convert_string = m_destination_stream_reader.ReadToEnd();
                m_destination_stream_reader.Dispose();
                m_destination_stream_reader.Close();
                m_destination_file_stream.Dispose();
                m_destination_file_stream.Close();
                if (convert_string != null)
                {
                    return convert_string;
                }
                else
                {
                    convert_string = string.Empty;
                    return convert_string;
                }
            }
            catch (Exception html_to_plain_text_exception)
            {
                // On failure the original HTML text is returned as the column value.
                m_objLogFile.LogError("CSVWriter", "get_html_content_to_plain_text", "Exception : " + html_to_plain_text_exception);
                return convert_string;
            }
            finally
            {
                // Temp files are removed only when both exist; any leftover goes when Release
                // deletes the folder.
                if ((File.Exists(m_destination_text_file_for_html)) && (File.Exists(m_source_html_file)))
                {
                    File.Delete(m_destination_text_file_for_html);
                    File.Delete(m_source_html_file);
                }
                m_destination_stream_reader = null;
                m_destination_file_stream = null;
                m_source_stream_writer = null;
                m_source_file_stream = null;
            }
        }
        /// <summary>
        /// Folders are not exported; items must come through AddItem.
        /// </summary>
        public bool AddFolder(Folder p_objFolder)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Wraps the public field; it gates only message item writes in AddItem.
        /// </summary>
        public bool DiskFullContinue
        {
            get
            {
                return m_blDiskFullContinue;
            }
            set
            {
                m_blDiskFullContinue = value;
            }
        }

        public System.Guid GetWriterID()
        {
            throw new NotSupportedException();
        }

        public void RaiseOnFileNameChanged(ExportFileInfo p_objEptFileInfo)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Never raised here, since RaiseOnFileNameChanged throws.
        /// </summary>
        public event ExportFileNameChanged onExportFileNameChanged;

        public bool AddFolderItems(Folder p_objFolder, CreateParams[] p_objParams)
        {
            throw new NotSupportedException();
        }

        public bool AddFolderItems(Folder p_objFolder, GenericMessageItem[] p_objItems)
        {
            throw new NotSupportedException();
        }

        public void RaiseOnExportDriveFull()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// With no subscriber this does nothing.
        /// </summary>
        public void RaiseOnExportFailure(ItemInfo p_Info)
        {
            if (OnExportFailure != null)
                OnExportFailure(p_Info);
        }

        /// <summary>
        /// With no subscriber this does nothing.
        /// </summary>
        public void RaiseOnExportSuccess(ItemInfo p_Info)
        {
            if (OnExportSuccess != null)
                OnExportSuccess(p_Info);
        }


        /// <summary>
        /// Call once after the last AddItem. If AddItem was never called, temp_storage is empty and
        /// Directory.Exists returns false, so no folder is deleted.
        /// </summary>
        public void Release()
        {
            try
            {
                if (m_objOffice != null)
                {

                    m_objOffice.Dispose();
                    m_objOffice = null;
                }
                if (Directory.Exists(temp_storage))
                {
                    // A recursive delete removes any temp conversion files still left in the
                    // folder.
                    Directory.Delete(temp_storage, true);
                }
            }
            catch (Exception)
            {
                // A bare throw rethrows the error with its original stack trace.
                throw;
            }
            finally
            {
                // The save is in finally, so every CSV file is saved even when disposal or folder
                // deletion throws.
                foreach (CSVExport.CSVExport l_objExport in exportInstance.Values)
                    l_objExport.saveCSVFile();
            }
        }

        #endregion
    }
}
