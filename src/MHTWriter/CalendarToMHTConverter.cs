/*
 * Converts a calendar appointment into an MHT file by way of a temporary .eml message. The
 * constructor loads the list of properties to render from an XML file in the application's XML
 * folder. It also hooks the helper's drive-full event so that the event is raised again to this
 * class's subscribers. SaveCalendar calls convertCalToMHT, which validates the parameters, builds
 * an HTML page of the appointment's properties, writes that page as the body of a temporary .eml,
 * has the helper save the .eml as MHT and then deletes it. Failures are logged and come back as
 * false or null HTML rather than as exceptions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using log4net;

using TORTEZA.SysMessagingItems;
using TORTEZA.Writer;
using TORTEZA.MessagingHelper;

namespace MHTWriter
{
    class CalendarToMHTConverter
    {
        //-------------------------------------------------------------------------------
        #region Events
        //-------------------------------------------------------------------------------
        public delegate void ExportDriveFullInfo();
        /// <summary>
        /// Raised whenever the Methods helper raises its own drive-full event, so callers subscribe
        /// here instead of reaching into the private helper.
        /// </summary>
        public event ExportDriveFullInfo eDriveFullInfo;

        #endregion Events
        //-------------------------------------------------------------------------------
        #region Private Data Members
        //-------------------------------------------------------------------------------
        Methods objMethods = null;

        /// <summary>
        /// Property definitions keyed by name and loaded once in the constructor. Each value's
        /// ShowInMHT flag decides whether that property gets a row, and the whole dictionary is
        /// also handed to the recurrence formatter.
        /// </summary>
        private Dictionary<string, PropertyDetails> m_dictPropertyDetails = null;
        #endregion Private Data Members
        //-------------------------------------------------------------------------------
        #region Constructor
        public CalendarToMHTConverter()
        {
            try
            {
                // Configures log4net from the application's XML configuration before any of the
                // logging below can run.
                log4net.Config.XmlConfigurator.Configure();

                objMethods = new Methods();
                // The handler must be attached before any conversion runs, so that a drive-full
                // notice raised by the helper while saving reaches this class's subscribers.
                objMethods.eDriveFullInfo += new Methods.ExportDriveFullInfo(objMethods_eDriveFullInfo);

                m_dictPropertyDetails = new Dictionary<string, PropertyDetails>();
                // The path is the application folder, then \XML\, then the calendar XML file name.
                // If this call throws, the field keeps the empty dictionary created just above,
                // and every page gets only the header, title and footer.
                m_dictPropertyDetails = objMethods.GetPropertyDetailsFromXMLFile(objMethods.getApplicationPath() + "\\XML\\" + MessageClass.CalendarPropertiesXmlFileName);
            }
            catch (Exception Ex)
            {
                MessageClass.ObjLogger.Error("CalendarToMHTConverter->CalendarToMHTConverter :: ", Ex);
                MessageClass.ObjLogger.Error(" StackTrace:: " + Ex.StackTrace);

            }
        }
        private void objMethods_eDriveFullInfo()
        {
            try
            {
                // With no subscriber the notice is dropped. An exception thrown by a subscriber is
                // logged here and never propagates back into the helper.
                if (eDriveFullInfo != null) { eDriveFullInfo(); }
            }
            catch (Exception Ex)
            {
                MessageClass.ObjLogger.Error("CalendarToMHTConverter->objMethods_eDriveFullInfo :: ", Ex);
                MessageClass.ObjLogger.Error(" StackTrace:: " + Ex.StackTrace);
            }
        }
        #endregion Constructor

        /// <summary>
        /// This method converts the calendar file to MHT file.
        /// </summary>
        /// <param name="ObjParams">* CreateParams ObjParams(I) : Structure containing the MHT (destination) file path and its properties</param>
        /// <param name="SavedFilePath">* String SavedFilePath(O) : Saved File Path</param>
        /// <returns></returns>
        internal bool SaveCalendar(CreateParams ObjParams, out string SavedFilePath)
        {
            bool bOpSucceeded = false;

            SavedFilePath = null;

            try
            {
                // Returns false and leaves SavedFilePath null when the conversion fails or throws.
                // The exception is logged here and not rethrown.
                bOpSucceeded = convertCalToMHT(ObjParams, out SavedFilePath);
            }
            catch (Exception Ex)
            {
                MessageClass.ObjLogger.Error("CalendarToMHTConverter->SaveCalendar :: ", Ex);
                MessageClass.ObjLogger.Error(" StackTrace:: " + Ex.StackTrace);
            }
            finally
            {
                ObjParams = null;
            }

            return bOpSucceeded;
        }

        /// <summary>
        /// This private method takes the MHT creation parameters and returns true if MHT file is created successfully.
        /// </summary>
        /// <param name="ObjParams">* CreateParams ObjParams(I) : Structure containing the MHT (destination) file path and its properties</param>
        /// <param name="SavedFilePath">* String SavedFilePath(O) : Saved File Path</param>
        /// <returns></returns>
        private bool convertCalToMHT(CreateParams ObjParams, out string SavedFilePath)
        {
            bool bOpSucceeded = false;
            string strHtmlContent = null;
            string strShortFilePath = null;

            SavedFilePath = null;
            string strCreatedTempStoragePath = null;
            bool bPathCreated = false;
            string TempEMLFilePath = null;
            bool bResult = false;
            Chilkat.Email objEmail = null;
            try
            {
                // This single email instance goes by reference first to the HTML builder and then
                // to the .eml writer. Whatever the attachment step does to it while the rows are
                // built is therefore present when the .eml is written, so the HTML must be built
                // first.
                objEmail = new Chilkat.Email();

                //Validate properties first.
                if (!objMethods.ValidateParameters(ObjParams.DestinationFolderPath, ObjParams.DestinationFileNameWithoutExtension, ObjParams.TempStorageFolderPath, ObjParams.objGenericMsgItem)) { return bOpSucceeded; }

                // The cleaned name feeds both the final .mht path and the temporary .eml name, so
                // the two stay matched.
                ObjParams.DestinationFileNameWithoutExtension = objMethods.RemoveInvalidCharsFromFileName(ObjParams.DestinationFileNameWithoutExtension);

                // Example: folder "C:\Out\" and name "Meeting" give "C:\Out\Meeting" plus
                // MessageClass.FileExtension. TrimEnd keeps the backslash from being doubled. The
                // helper's result, not this composed path, is the target handed to SaveToMHT.
                strShortFilePath = objMethods.GetShortFilePathIfExceedsLongPath(ObjParams.ShortFolderPath, ObjParams.DestinationFolderPath.TrimEnd('\\') + "\\" + ObjParams.DestinationFileNameWithoutExtension + MessageClass.FileExtension);

                // The generic item is cast to AppointmentItem. An item of another type throws
                // here, the exception is caught below, and the method returns false.
                strHtmlContent = GetPropertiesInHtmlFormat((AppointmentItem)ObjParams.objGenericMsgItem, strShortFilePath, ObjParams.CssStyleSheetFilePath, ObjParams.TempStorageFolderPath, ref objEmail);

                // GetPropertiesInHtmlFormat returns null after any internal exception, so null or
                // empty both mean that no usable page was built.
                if (string.IsNullOrEmpty(strHtmlContent))
                {
                    MessageClass.ObjLogger.Error("CalendarToMHTConverter->convertCalToMHT :: " + MessageClass.ErrMsg_HtmlFormat_Is_Null);
                    return bOpSucceeded;
                }
                // The helper returns the folder used for temporary .eml files under
                // TempStorageFolderPath. bPathCreated reports success and gates every later step.
                strCreatedTempStoragePath = objMethods.CreateFolderForTempStoringEmlFiles(ObjParams.TempStorageFolderPath, out bPathCreated);

                if (!bPathCreated)
                {
                    // The logged path is rebuilt from TempStorageFolderPath and TempEmlFolderName,
                    // not taken from the helper's return value.
                    MessageClass.ObjLogger.Error("CalendarToMHTConverter->convertCalToMHT :: " + MessageClass.ErrMsg_UnableToCreateEmlFolder + "Eml Folder Path: '" + ObjParams.TempStorageFolderPath.TrimEnd('\\') + "\\" + MessageClass.TempEmlFolderName + "'");
                    return bOpSucceeded;
                }

                // Puts the HTML into the email body and saves the message as an .eml named after
                // the cleaned destination name. bResult reports whether that worked.
                TempEMLFilePath = objMethods.CreateTemporaryEmlFileWithHtmlBody(ref objEmail, strHtmlContent, ObjParams.TempStorageFolderPath, strCreatedTempStoragePath, ObjParams.DestinationFileNameWithoutExtension, out bResult);

                if (!bResult)
                {
                    MessageClass.ObjLogger.Error("CalendarToMHTConverter->convertCalToMHT :: " + MessageClass.ErrMsg_UnableToCreateEmlFile + "Eml File Path: " + ObjParams.TempStorageFolderPath.TrimEnd('\\') + "\\" + MessageClass.TempEmlFolderName + "\\" + ObjParams.DestinationFileNameWithoutExtension + ".eml");
                    return bOpSucceeded;
                }

                // Turns the temporary .eml into the MHT at strShortFilePath. SavedFilePath is
                // whatever path the helper reports back.
                bOpSucceeded = objMethods.SaveToMHT(TempEMLFilePath, strShortFilePath, out SavedFilePath);

                //Delete Temporary File
                objMethods.DeleteFile(TempEMLFilePath);

            }
            catch (Exception Ex)
            {
                // Any exception, including a failed cast above, is logged here and bOpSucceeded
                // stays false.
                MessageClass.ObjLogger.Error("CalendarToMHTConverter->convertCalToMHT :: ", Ex);
                MessageClass.ObjLogger.Error("Stack Strace :: " + Ex.StackTrace);
            }
            finally
            {
                ObjParams = null;
                strHtmlContent = null;
                strShortFilePath = null;
                strCreatedTempStoragePath = null;
                TempEMLFilePath = null;
                objEmail = null;
            }
            return bOpSucceeded;
        }

        /// <summary>
        /// This private method takes parameters and returns the string in HTML format. It returns null if any exception occurs.
        /// </summary>
        /// <param name="objAppointItem">* AppointmentItem objAppointItem(I) : AppointmentItem consists of message properties.</param>
        /// <param name="DestinationMHTFilePath">* String DestinationMHTFilePath(I) : Contains short file path of the target file.</param>
        /// <param name="CSSFilePath">* String CSSFilePath(I) : Contains path to stylesheet (CSS) file.</param>
        /// <param name="TempStoragePath">* String TempStoragePath(I) : Contains path to temporary storage folder.</param>
        /// <param name="objEmail">* ref Chilkat.Email objEmail(I) : Email class instance.</param>
        /// <returns></returns>
        private string GetPropertiesInHtmlFormat(AppointmentItem objAppointItem, string DestinationMHTFilePath, string CSSFilePath, string TempStoragePath, ref Chilkat.Email objEmail)
        {
            // Builds the page in this order: the helper's header with the stylesheet, the encoded
            // subject as a heading, an opening table tag, one row per shown property, and finally
            // the helper's footer.
            StringBuilder strbuildTemp = new StringBuilder();
            StringReader srReader = null;
            StringWriter swWriter = null;
            try
            {
                objMethods.AddHtmlHeaderDetails(CSSFilePath, ref strbuildTemp);
                strbuildTemp.Append("<h1 align=center>" + WebUtility.HtmlEncode(objAppointItem.Subject) + "</h1>");
                strbuildTemp.Append("<table border=1 align=center>");

                // Rows follow the dictionary's enumeration order. A null or empty dictionary skips
                // the loop and produces a page with no property rows.
                if (m_dictPropertyDetails != null && m_dictPropertyDetails.Count > 0)
                {
                    foreach (var kpr in m_dictPropertyDetails)
                    {
                        if (kpr.Value.ShowInMHT)
                        {
                            // Every call appends to the same builder. A failure inside one
                            // property is logged within that call, so the remaining properties are
                            // still rendered.
                            AppendPropertyNameAndValueInHtmlFormat(objAppointItem, kpr.Value, ref strbuildTemp, ref objEmail, DestinationMHTFilePath, TempStoragePath);
                        }
                    }
                }

                objMethods.AddHtmlFooterDetails(ref strbuildTemp);

                //----------------------------------------------------------------------
                // Format is given in string.
                // Loop through string, adding a "<br>" tag for each line break.
                srReader = new StringReader(strbuildTemp.ToString());
                swWriter = new StringWriter();
                // Every line, the last one included, gets a trailing <br>; for example, "a\r\nb"
                // becomes "a<br>b<br>". ReadLine drops the original line-break characters.
                while (srReader.Peek() > -1)
                {
                    string line = srReader.ReadLine();
                    swWriter.Write(line + "<br>");
                }
                // Get final string.
                string final = swWriter.GetStringBuilder().ToString();
                //----------------------------------------------------------------------
                return final;

            }
            catch (Exception Ex)
            {
                // After logging, control falls through to return null, which the caller treats as
                // failure.
                MessageClass.ObjLogger.Error("CalendarToMHTConverter->GetPropertiesInHtmlFormat :: ", Ex);
                MessageClass.ObjLogger.Error("StackTrace :: " + Ex.StackTrace);
            }
            finally
            {
                strbuildTemp = null;
                objAppointItem = null;
                DestinationMHTFilePath = null;
                TempStoragePath = null;
                // Both the reader and the writer are closed here, on the success path and the
                // exception path alike.
                if (srReader != null)
                {
                    srReader.Close();
                    srReader = null;
                }
                if (swWriter != null)
                {
                    swWriter.Close();
                    swWriter = null;
                }
            }
            return null;
        }

        /// <summary>
        /// This private method appends the Property Name and corresponding value in HTML format.
        /// </summary>
        /// <param name="objAppointmentItem">* AppointmentItem objAppointmentItem(I) : AppointmentItem consists of message properties.</param>
        /// <param name="objPropDetails">* PropertyDetails objPropDetails(I) : Details of the particular property</param>
        /// <param name="sb">* ref StringBuilder sb(IO) : String builder instance</param>
        /// <param name="objEmail">* ref Chilkat.Email objEmail(I) : Email class instance</param>
        /// <param name="DestinationMHTFilePath">* string DestinationMHTFilePath(I) : Destination MHT file path</param>
        /// <param name="TempStoragePath">* string TempStoragePath(I) : Temporary storage path</param>
        private void AppendPropertyNameAndValueInHtmlFormat(AppointmentItem objAppointmentItem, PropertyDetails objPropDetails, ref StringBuilder sb, ref Chilkat.Email objEmail, string DestinationMHTFilePath, string TempStoragePath)
        {
            string strValue = null;
            bool bString = false;
            object tempObj = null;
            try
            {
                // Names are lowercased before matching, so the property names in the XML match
                // regardless of case. A name not listed as a case is read from the item by name in
                // the default branch.
                switch (objPropDetails.Name.ToLower())
                {
                    case "appoinmenttype":
                        // Enumerated values are turned into display text by helper methods. Each
                        // of these cases sets bString, so the shared append after the switch
                        // writes the row.
                        strValue = objMethods.GetAppointmentString(objAppointmentItem.AppoinmentType);
                        bString = true;
                        break;

                    case "attachments":
                        bString = false;
                        // The attachment helper writes its own rows into sb and also receives the
                        // email object by reference. It does not use the shared append below.
                        objMethods.EmbedAttachmentsIntoMHTFile(objPropDetails.DisplayName, objAppointmentItem.Attachments, TempStoragePath, ref sb, ref objEmail);
                        break;

                    case "busystatus":
                        strValue = objMethods.GetBusyString(objAppointmentItem.BusyStatus);
                        bString = true;
                        break;

                    case "importance":
                        strValue = objMethods.GetImportanceString(objAppointmentItem.Importance);
                        bString = true;
                        break;

                    case "ipmclass":
                        strValue = objMethods.GetIPMClassString(objAppointmentItem.IPMClass);
                        bString = true;
                        break;

                    case "recurrencetype":
                        strValue = objMethods.GetRecurrenceTypeString(objAppointmentItem.RecurrenceType);
                        bString = true;
                        break;

                    case "recurrenceobject":
                        bString = false;
                        // The recurrence helper writes its own rows into sb. It receives the whole
                        // property dictionary along with the recurrence object.
                        objMethods.AppendRecurrenceProperties(objAppointmentItem.RecurrenceObject, ref sb, m_dictPropertyDetails);
                        break;

                    case "rtfbody":
                        bString = true;
                        // The RTF is first converted to HTML. Only when that gives null or empty
                        // is the plain text extracted from the same RTF used instead.
                        strValue = objMethods.ConvertRtfToHtml(objAppointmentItem.RTFBody);
                        if (!string.IsNullOrEmpty(strValue)) { break; }
                        strValue = objMethods.GetPlainTextFromRtfScript(objAppointmentItem.RTFBody);
                        break;

                    case "rtfscript":
                        bString = true;
                        // Shows the raw RTF string as it is, under this property's display name.
                        strValue = objAppointmentItem.RTFBody;
                        break;

                    default:
                        bString = false; 
                        // Any other property is read from the appointment by its name. A null
                        // value adds no row, unlike the string cases above, which are appended
                        // even when strValue is null.
                        tempObj = objMethods.GetFieldValue(objAppointmentItem, objPropDetails.Name);
                        if (tempObj != null)
                        {
                            objMethods.AppendPropertyNameAndValue(objPropDetails.DisplayName, tempObj, ref sb);
                        }
                        break;
                }
                // The extra flag is true only for rtfbody, whose value comes from ConvertRtfToHtml
                // or from its plain-text fallback.
                if(bString) { objMethods.AppendPropertyNameAndValue(objPropDetails.DisplayName, strValue, ref sb, objPropDetails.Name.ToLower() == "rtfbody"); }
                return;
            }
            catch (Exception Ex)
            {
                // The exception is logged and not rethrown, so the caller's loop moves on to the
                // next property.
                MessageClass.ObjLogger.Error("CalendarToMHTConverter->AppendPropertyNameAndValueInHtmlFormat :: ", Ex);
                return;
            }
            finally
            {
                objAppointmentItem = null;
                objPropDetails = null;
                DestinationMHTFilePath = null;
                TempStoragePath = null;
            }
        }


    }
}
