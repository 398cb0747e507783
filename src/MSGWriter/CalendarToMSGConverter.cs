/*
 * Turns a calendar appointment into an .msg file in three stages. It renders the appointment's
 * properties as an HTML table, writes that HTML and the appointment's attachments into a temporary
 * .eml file, and converts the .eml to .msg. SaveCalendar is the entry point: it can first check
 * free space at the destination, then calls convertCalToMSG, which validates the parameters,
 * builds the HTML through GetPropertiesInHtmlFormat and AppendPropertyNameAndValueInHtmlFormat,
 * and hands all file work to the Methods helper. Which properties appear, and under which display
 * names, comes from a property list loaded from XML in the constructor. Static fields on
 * MailToMSGConverter share the destination path and the drive-full failure state with other
 * converters.
 */
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer;
using log4net;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;

namespace MSGWriter
{
    /// <summary>
    /// Each instance owns one Methods helper and one loaded property list. Both are set up in the
    /// constructor and reused for every appointment saved through it.
    /// </summary>
    internal class CalendarToMSGConverter
    {
        #region events

        /// <summary>
        /// Raised again whenever the Methods helper reports that the destination drive is full, so
        /// callers only need to subscribe here.
        /// </summary>
        public delegate void ExportDriveFullInfo();
        public event ExportDriveFullInfo eDriveFullInfo;

        /// <summary>
        /// Raised only when the output path had to be shortened and the conversion succeeded. It
        /// carries the intended full path and the path actually written.
        /// </summary>
        public event ExportFileNameChanged eOnLongPathToExport;

        #endregion

        #region Local Variable Declaration
        
        /// <summary>
        /// Copy of the flag passed to the latest SaveCalendar call. convertCalToMSG reads it later
        /// and passes it on to the attachment and .eml-to-.msg steps.
        /// </summary>
        bool m_DiskFullInfo = false;
        Methods objMethods = null;
        /// <summary>
        /// Maps property keys to their display details. Its enumeration order is the row order of
        /// the HTML table, and ShowInMSG decides which entries become rows.
        /// </summary>
        Dictionary<string, PropertyDetails> m_dictPropertyDetails = null;

        #endregion

        #region Constructor
        
        /// <summary>
        /// Failures here are only logged. If the XML load throws, the dictionary stays the empty
        /// one created just before it, and the HTML then shows only the subject heading.
        /// </summary>
        public CalendarToMSGConverter()
        {
            try
            {
                log4net.Config.XmlConfigurator.Configure();
                objMethods = new Methods();
                // Subscribing before any save ensures drive-full notices raised during space
                // checks or conversion reach this class's own subscribers.
                objMethods.eDriveFullInfo += new Methods.ExportDriveFullInfo(objMethods_eDriveFullInfo);
                m_dictPropertyDetails = new Dictionary<string, PropertyDetails>();
                // The properties file is looked up in an XML subfolder under the application path.
                // A missing or unreadable file leaves no properties to render.
                m_dictPropertyDetails = objMethods.GetPropertyDetailsFromXMLFile(objMethods.getApplicationPath() + "\\XML\\" + MessageClass.CalendarPropertiesXmlFileName);
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("CalendarToMSGConverter->CalendarToMSGConverter :: ", ex);
                MessageClass.ObjLogger.Error(" StackTrace:: " + ex.StackTrace);
            }
        }
        #endregion

        #region eDriveFullInfo Event

        /// <summary>
        /// Relays the helper's drive-full notice. A subscriber that throws is logged rather than
        /// stopping the export.
        /// </summary>
        void objMethods_eDriveFullInfo()
        {
            try
            {
                if (eDriveFullInfo != null)
                    eDriveFullInfo();
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("CalendarToMSGConverter->objMethods_eDriveFullInfo :: ", ex);
                MessageClass.ObjLogger.Error(" StackTrace:: " + ex.StackTrace);
            }
        }

        #endregion

        #region Save Calendar

        /// <summary>
        /// Returns true only when the .msg was written. Exceptions are logged and give false, so
        /// callers must check the result and SavedFilePath rather than catch errors.
        /// </summary>
        internal bool SaveCalendar(CreateParams ObjParams, out string SavedFilePath, bool p_DiskFullInfo)
        {
            bool retVal = false;
            m_DiskFullInfo = p_DiskFullInfo;
            SavedFilePath = null;
            try
            {
                if (m_DiskFullInfo)
                    objMethods.checkIfMinimumSpaceAvailableAtDestination(ObjParams.DestinationFolderPath, ((AppointmentItem)ObjParams.objGenericMsgItem).Size);

                // A drive-full failure recorded in the shared static flag makes this call skip the
                // conversion and return false.
                if (!MailToMSGConverter.m_ExportFaildDueToDriveFullError)
                    retVal = convertCalToMSG(ObjParams, out SavedFilePath);

                // The flag is cleared on every call that gets this far, so a drive-full failure
                // affects only the current appointment and the next save starts fresh.
                MailToMSGConverter.m_ExportFaildDueToDriveFullError = false;
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("CalendarToMSGConverter->SaveCalendar :: ", ex);
                MessageClass.ObjLogger.Error(" StackTrace:: " + ex.StackTrace);
            }
            finally
            {
                ObjParams = null;
            }
            return retVal;
        }

        #endregion

        #region Convert Calendar To MSG

        /// <summary>
        /// The steps run in a fixed order: validate, build the HTML, create the temp folder, write
        /// the .eml, then convert. Each failing step logs and returns false before any later step
        /// runs.
        /// </summary>
        private bool convertCalToMSG(CreateParams ObjParams, out string SavedFilePath)
        {
            string strMessage = null;
            bool isEmlToMsgSuccess = false;
            bool isTempStorageFolderPath = false;
            bool isTempEmlFolderCreated = false;
            string strEmlFolderPath = null;
            string strEmlFilePathWithFileName = null;
            string strSavedFilePath = null;
            SavedFilePath = null;
            bool isEmlFilePathShorted = false;
            try
            {
                bool isValid = objMethods.ValidateParameters(ObjParams.DestinationFolderPath, ObjParams.DestinationFileNameWithoutExtension, ObjParams.objGenericMsgItem, ObjParams.TempStorageFolderPath);
                // The destination is published to the shared static field before the validity
                // check, so it is updated even when validation fails.
                MailToMSGConverter.m_CreateParam_DestPath = ObjParams.DestinationFolderPath;
                if (!isValid)
                {
                    return false;
                }

                // Invalid characters are stripped before the name is used in the .eml and .msg
                // paths. Both files therefore share the cleaned base name.
                ObjParams.DestinationFileNameWithoutExtension = objMethods.RemoveInvalidCharsFromFileName(ObjParams.DestinationFileNameWithoutExtension);

                /*1.Update Properties*/

                strMessage = GetPropertiesInHtmlFormat((AppointmentItem)ObjParams.objGenericMsgItem, ObjParams.CssStyleSheetFilePath);
                // A null result means building the HTML threw. Without a body there is nothing to
                // write, so the conversion stops here.
                if (string.IsNullOrEmpty(strMessage))
                {
                    MessageClass.ObjLogger.Error(("CalendarToMSGConverter->convertCalToMSG :: " + MessageClass.ErrMsg_HtmlFormat_Is_Null));
                    return false;
                }

                /*7.Create Temporary Folder for storing eml and msg files*/

                strEmlFolderPath = objMethods.CreateFolderForTempStoringEmlFiles(ObjParams.TempStorageFolderPath, out isTempEmlFolderCreated);
                if (!isTempEmlFolderCreated)
                {
                    MessageClass.ObjLogger.Error("CalendarToMSGConverter->convertCalToMSG :: " + MessageClass.ErrMsg_UnableToCreateEmlFolder + "Eml Folder Path: '" + ObjParams.TempStorageFolderPath.TrimEnd('\\') + "\\" + MessageClass.TempEmlFolderName + "'");
                    return false;
                }

                /*8.Create Temporary Eml File with HTML Body*/
                try
                {
                    // The appointment is cast to its GenericMessageItem base to reach its
                    // attachment collection, which is embedded in the .eml next to the HTML body.
                    strEmlFilePathWithFileName = objMethods.CreateTemporaryEmlFileWithHtmlBody(strMessage, ((GenericMessageItem)(AppointmentItem)ObjParams.objGenericMsgItem).Attachments, ObjParams.TempStorageFolderPath, strEmlFolderPath, ObjParams.DestinationFileNameWithoutExtension, out isTempStorageFolderPath);
                }
                catch
                {
                    // If the first attempt throws before reporting success, the same call is
                    // retried once with a trailing false argument. An exception from this retry
                    // falls through to the outer catch.
                    if (!isTempStorageFolderPath)
                    {
                        strEmlFilePathWithFileName = objMethods.CreateTemporaryEmlFileWithHtmlBody(strMessage, ((GenericMessageItem)(AppointmentItem)ObjParams.objGenericMsgItem).Attachments, ObjParams.TempStorageFolderPath, strEmlFolderPath, ObjParams.DestinationFileNameWithoutExtension, out isTempStorageFolderPath, false);
                    }
                }
                // The out flag, not the returned path, decides success. The logged path is rebuilt
                // from the temp folder, the temp .eml folder name and the cleaned file name.
                if (!isTempStorageFolderPath)
                {
                    MessageClass.ObjLogger.Error("CalendarToMSGConverter->convertCalToMSG :: " + MessageClass.ErrMsg_UnableToCreateEmlFile + "Eml File Path: " + ObjParams.TempStorageFolderPath.TrimEnd('\\') + "\\" + MessageClass.TempEmlFolderName + "\\" + ObjParams.DestinationFileNameWithoutExtension + ".eml");
                    return false;
                }

                /*9.Check and Add other attachment i.e. embedded attachments*/
                isEmlToMsgSuccess = objMethods.CheckEmbededAttachment(strEmlFilePathWithFileName, ObjParams.TempStorageFolderPath, strSavedFilePath, m_DiskFullInfo);

                /*10.When CheckEmbededAttachment fails, convert the eml file to MSG */
                if (!isEmlToMsgSuccess)
                {
                    /*1.Validate Parameters*/

                    bool isCreateMailMessageValid = objMethods.ValidateParameters(ObjParams.DestinationFolderPath, ObjParams.DestinationFileNameWithoutExtension, ObjParams.objGenericMsgItem);
                    if (!isValid)
                    {
                        return isEmlToMsgSuccess;
                    }

                    ObjParams.DestinationFileNameWithoutExtension = objMethods.RemoveInvalidCharsFromFileName(ObjParams.DestinationFileNameWithoutExtension);


                    isEmlFilePathShorted = false;
                    /*2.Check if destination path is too long*/
                    strSavedFilePath = objMethods.GetShortFilePathIfExceedsLongPath(ObjParams.ShortFolderPath, ObjParams.DestinationFolderPath.TrimEnd('\\') + "\\" + ObjParams.DestinationFileNameWithoutExtension + MessageClass.FileExtension, false, out isEmlFilePathShorted);
                    /*12.Convert Eml to MSG*/
                    isEmlToMsgSuccess = objMethods.ConvertEmlToMSG(strEmlFilePathWithFileName, ref strSavedFilePath, m_DiskFullInfo);
                    SavedFilePath = strSavedFilePath;
                }

                /*15.Return File Information with Long Path and Short Path*/
                if (isEmlFilePathShorted && isEmlToMsgSuccess)
                {
                    ExportFileInfo ObjFileInfo = new ExportFileInfo();
                    ObjFileInfo.OriginalFileName = ObjParams.DestinationFolderPath.TrimEnd('\\') + "\\" + ObjParams.DestinationFileNameWithoutExtension + MessageClass.FileExtension;
                    ObjFileInfo.ChangedFileName = strSavedFilePath;
                    if (null != eOnLongPathToExport)
                    {
                        eOnLongPathToExport(ObjFileInfo);
                    }
                }

                // The temporary .eml is deleted only when no exception occurred. A thrown step
                // leaves the file in the temp folder.
                objMethods.DeleteFile(strEmlFilePathWithFileName);
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("CalendarToMSGConverter->convertCalToMSG :: ", ex);
                MessageClass.ObjLogger.Error("Stack Strace :: " + ex.StackTrace);
            }
            finally
            {
                // These assignments only clear locals. The out value has already been copied to
                // SavedFilePath, so the caller is unaffected.
                ObjParams = null;
                strMessage = null;
                strEmlFolderPath = null;
                strEmlFilePathWithFileName = null;
                strSavedFilePath = null;
            }
            return isEmlToMsgSuccess;
        }
        #endregion

        /// <summary>
        /// Returns the HTML page used as the message body, or null if any step throws. The page has
        /// a header, the HTML-encoded subject as a heading, one table row per property marked
        /// ShowInMSG, and a footer.
        /// </summary>
        private string GetPropertiesInHtmlFormat(AppointmentItem objAppointItem, string CSSFilePath)
        {
            StringBuilder strBldrProperties = new StringBuilder();
            StringReader strReader = null;
            StringWriter strWriter = null;
            try
            {
                /*1.HTML Header*/
                objMethods.AddHtmlHeaderDetails(CSSFilePath, ref strBldrProperties);
                // Encoding the subject keeps characters such as < or & from being read as markup
                // in the heading.
                strBldrProperties.Append("<h1 align=center>" + System.Net.WebUtility.HtmlEncode(objAppointItem.Subject) + "</h1>");
                strBldrProperties.Append("<table border=1 align=center>");

                /*2.HTML Body*/
                /*1.For each property*/
                if (m_dictPropertyDetails != null && m_dictPropertyDetails.Count > 0)
                {
                    foreach (KeyValuePair<string, PropertyDetails> keyValPair in m_dictPropertyDetails)
                    {
                        if (keyValPair.Value.ShowInMSG)
                        {
                            AppendPropertyNameAndValueInHtmlFormat(objAppointItem, keyValPair.Value, ref strBldrProperties);
                        }
                    }
                }

                /*3.HTML Footer*/
                objMethods.AddHtmlFooterDetails(ref strBldrProperties);

                // The built text is re-read line by line and each line gets a trailing <br>. For
                // example "a\r\nb" becomes "a<br>b<br>", so line breaks inside values and the
                // header still show in the rendered page.
                strReader = new StringReader(strBldrProperties.ToString());
                strWriter = new StringWriter();
                string strLineTxt;
                // Peek returns -1 only at the end of the text, so the loop reads every line,
                // including a last line with no newline after it.
                while (strReader.Peek() > -1)
                {
                    strLineTxt = strReader.ReadLine();
                    strWriter.Write(strLineTxt + "<br>");
                }

                // The builder is read before the finally block closes the writer, so the returned
                // string is already complete.
                return strWriter.GetStringBuilder().ToString();

            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("CalendarToMSGConverter->GetPropertiesInHtmlFormat :: ", ex);
                MessageClass.ObjLogger.Error("StackTrace :: " + ex.StackTrace);
            }
            finally
            {
                strBldrProperties = null;
                objAppointItem = null;
                if (strReader != null)
                {
                    strReader.Close();
                    strReader = null;
                }
                if (strWriter != null) 
                {
                    strWriter.Close();
                    strWriter = null;
                }
            }
            return null;
        }

        /// <summary>
        /// Appends one or more table rows for a single property, chosen by its lower-cased key. A
        /// property that throws is logged and skipped, and the caller's loop goes on to the next
        /// property.
        /// </summary>
        private void AppendPropertyNameAndValueInHtmlFormat(AppointmentItem objAppointmentItem, PropertyDetails objPropDetails, ref StringBuilder sb)
        {
            string strPropertyValueStringRepresentation = null;
            bool isStringRepresentation = false;
            object objPropertyValue = null;
            try
            {
                switch (objPropDetails.Name.ToLower())
                {
                    // The enumerated and collection properties below are turned into readable
                    // strings by the helper, then appended as one row after the switch.
                    case "appoinmenttype":
                        {
                            strPropertyValueStringRepresentation = objMethods.GetAppointmentString(objAppointmentItem.AppoinmentType);
                            isStringRepresentation = true;
                            break;
                        }
                    case "attachments":
                        {
                            strPropertyValueStringRepresentation = objMethods.GetAttachmentNames(((GenericMessageItem)objAppointmentItem).Attachments);
                            isStringRepresentation = true;
                            break;
                        }
                    case "busystatus":
                        {
                            strPropertyValueStringRepresentation = objMethods.GetBusyString(objAppointmentItem.BusyStatus);
                            isStringRepresentation = true;
                            break;
                        }
                    case "importance":
                        {
                            strPropertyValueStringRepresentation = objMethods.GetImportanceString(objAppointmentItem.Importance);
                            isStringRepresentation = true;
                            break;
                        }
                    case "ipmclass":
                        {
                            strPropertyValueStringRepresentation = objMethods.GetIPMClassString(((GenericMessageItem)objAppointmentItem).IPMClass);
                            isStringRepresentation = true;
                            break;
                        }
                    case "recurrencetype":
                        {
                            strPropertyValueStringRepresentation = objMethods.GetRecurrenceTypeString(objAppointmentItem.RecurrenceType);
                            break;
                        }
                    case "recurrenceobject":
                        {
                            // Recurrence details are written straight into the builder by the
                            // helper, which also receives the property list. No row is appended
                            // after the switch for this case.
                            isStringRepresentation = false;
                            objMethods.AppendRecurrenceProperties(objAppointmentItem.RecurrenceObject, ref sb, m_dictPropertyDetails);
                            break;
                        }
                    case "rtfbody":
                        {
                            // Changes to display HTML definition from RTF body   
                            isStringRepresentation = true;
                            // RTF is converted to HTML first. If that yields nothing, the plain
                            // text pulled from the RTF is used so the row is not left blank.
                            strPropertyValueStringRepresentation = objMethods.ConvertRtfToHtml(objAppointmentItem.RTFBody);
                            if (string.IsNullOrEmpty(strPropertyValueStringRepresentation))
                                strPropertyValueStringRepresentation = objMethods.GetPlainTextFromRtfScript(objAppointmentItem.RTFBody);
                            break;
                        }
                    case "rtfscript":
                        {
                            isStringRepresentation = true;
                            // Shows the raw RTF markup itself, not a rendering of it.
                            strPropertyValueStringRepresentation = objAppointmentItem.RTFBody;
                            break;
                        }
                    default:
                        {
                            isStringRepresentation = false;
                            // Any other property is read from the appointment by its configured
                            // name. A null value means no row is written for it.
                            objPropertyValue = objMethods.GetFieldValue(objAppointmentItem, objPropDetails.Name);
                            if (null == objPropertyValue)
                                return;
                                                        
                            // Matched by display name rather than key. When the appointment is
                            // recurring, a RecurrenceString row is added right after the Is
                            // Recurring row.
                            if (objPropDetails.DisplayName == "Is Recurring" && objPropertyValue.Equals(true))
                            {
                                objMethods.AppendPropertyNameAndValue(objPropDetails.DisplayName, objPropertyValue, ref sb);
                                objMethods.AppendPropertyNameAndValue("RecurrenceString", objAppointmentItem.RecurrenceString, ref sb);
                            }
                            else
                                objMethods.AppendPropertyNameAndValue(objPropDetails.DisplayName, objPropertyValue, ref sb);
                            break;
                        }
                }
                if (isStringRepresentation)
                {
                    // The last argument is true only for the rtfbody key, so the helper can treat
                    // that value, which may hold HTML, differently from plain strings.
                    objMethods.AppendPropertyNameAndValue(objPropDetails.DisplayName, strPropertyValueStringRepresentation, ref sb, objPropDetails.Name.ToLower() == "rtfbody");
                }
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("CalendarToMSGConverter->AppendPropertyNameAndValueInHtmlFormat :: ", ex);
            }
            finally
            {
                objAppointmentItem = null;
                objPropDetails = null;
            }
        }

    }
}
