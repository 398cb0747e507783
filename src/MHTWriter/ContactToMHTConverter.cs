/*
 * Converts a contact item into an MHT file by writing its properties as an HTML page, wrapping
 * that page in a temporary .eml and saving the .eml as MHT. The constructor reads the contact
 * property list from XML and relays the helper's drive-full event to this class's own subscribers.
 * SaveContact delegates to convertContactToMHT, which validates the inputs, cleans the file name,
 * resolves the target path, builds the HTML, writes and converts the .eml and then deletes it.
 * Each row comes from AppendPropertyNameAndValueInHtmlFormat, which chooses a formatter by
 * property name, including one for the item's custom-property hash. Errors are logged and reported
 * as false or null.
 */
using System;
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
    class ContactToMHTConverter
    {
        //-------------------------------------------------------------------------------
        #region Events
        //-------------------------------------------------------------------------------
        public delegate void ExportDriveFullInfo();
        /// <summary>
        /// Re-raised from the helper's event of the same shape, so callers never need the private
        /// Methods instance.
        /// </summary>
        public event ExportDriveFullInfo eDriveFullInfo;

        #endregion Events
        //-------------------------------------------------------------------------------
        #region Private Data Members
        //-------------------------------------------------------------------------------
        Methods objMethods = null;

        /// <summary>
        /// Contact property definitions keyed by name. ShowInMHT on each value decides whether that
        /// property is rendered.
        /// </summary>
        private Dictionary<string, PropertyDetails> m_dictPropertyDetails = null;
        #endregion Private Data Members
        //-------------------------------------------------------------------------------
        #region Constructor
        public ContactToMHTConverter()
        {
            try
            {
                // log4net is configured from the application configuration before the constructor
                // can log anything.
                log4net.Config.XmlConfigurator.Configure();

                objMethods = new Methods();
                // Attached before any save runs, so that a drive-full notice raised during
                // SaveToMHT is forwarded.
                objMethods.eDriveFullInfo += new Methods.ExportDriveFullInfo(objMethods_eDriveFullInfo);

                // Reads the contact property list from the XML folder beside the application. If
                // this throws, the field stays null, and the null check in
                // GetPropertiesInHtmlFormat then yields a page with no property rows.
                m_dictPropertyDetails = m_dictPropertyDetails = objMethods.GetPropertyDetailsFromXMLFile(objMethods.getApplicationPath() + "\\XML\\" + MessageClass.ContactPropertiesXmlFileName);

            }
            catch (Exception Ex)
            {
                MessageClass.ObjLogger.Error("ContactToMHTConverter->ContactToMHTConverter :: ", Ex);
                MessageClass.ObjLogger.Error(" StackTrace:: " + Ex.StackTrace);
            }
        }
        private void objMethods_eDriveFullInfo()
        {
            // Forwards only when someone has subscribed. A subscriber's exception is logged here
            // by its message text, not as the exception object.
            try { if (eDriveFullInfo != null) { eDriveFullInfo(); } }
            catch (Exception Ex) { MessageClass.ObjLogger.Error("ContactToMHTConverter->objMethods_eDriveFullInfo :: " + Ex.Message); MessageClass.ObjLogger.Error("StackTrace :: " + Ex.StackTrace); }
        }
        #endregion Constructor

        /// <summary>
        /// This method converts the contact file to MHT file.
        /// </summary>
        /// <param name="ObjParams">* CreateParams ObjParams(I) : Structure containing the MHT (destination) file path and its properties</param>
        /// <param name="SavedFilePath">* String SavedFilePath(O) : Saved File Path</param>
        /// <returns></returns>
        internal bool SaveContact(CreateParams ObjParams, out string SavedFilePath)
        {
            bool bOpSucceeded = false;

            SavedFilePath = null;


            try
            {
                // SavedFilePath remains null unless SaveToMHT sets it. Exceptions are logged and
                // turned into a false result.
                bOpSucceeded = convertContactToMHT(ObjParams, out SavedFilePath);

            }
            catch (Exception Ex)
            {
                MessageClass.ObjLogger.Error("ContactToMHTConverter->SaveContact :: ", Ex);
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
        private bool convertContactToMHT(CreateParams ObjParams, out string SavedFilePath)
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
                // The same email object is passed by reference into the HTML builder and then into
                // the .eml writer. Whatever the attachment step does to it is therefore carried
                // into the written message, which requires building the HTML first.
                objEmail = new Chilkat.Email();

                //Validate properties first.
                if (!objMethods.ValidateParameters(ObjParams.DestinationFolderPath, ObjParams.DestinationFileNameWithoutExtension, ObjParams.TempStorageFolderPath, ObjParams.objGenericMsgItem)) { return bOpSucceeded; }

                // The sanitised name is reused for the .mht target and for the temporary .eml, so
                // the two stay in step.
                ObjParams.DestinationFileNameWithoutExtension = objMethods.RemoveInvalidCharsFromFileName(ObjParams.DestinationFileNameWithoutExtension);

                //strShortFilePath: it contains short file path if original file path is too long, else original file path.
                strShortFilePath = objMethods.GetShortFilePathIfExceedsLongPath(ObjParams.ShortFolderPath, ObjParams.DestinationFolderPath.TrimEnd('\\') + "\\" + ObjParams.DestinationFileNameWithoutExtension + MessageClass.FileExtension);

                // The generic item is cast to ContactItem here. A non-contact item throws, the
                // exception is caught below, and false is returned.
                strHtmlContent = GetPropertiesInHtmlFormat((ContactItem)ObjParams.objGenericMsgItem, strShortFilePath, ObjParams.CssStyleSheetFilePath, ObjParams.TempStorageFolderPath, ref objEmail);

                // The HTML builder yields null whenever it caught an exception, and that case
                // stops the save before any file is written.
                if (string.IsNullOrEmpty(strHtmlContent))
                {
                    MessageClass.ObjLogger.Error("ContactToMHTConverter->convertContactToMHT :: " + MessageClass.ErrMsg_HtmlFormat_Is_Null);
                    return bOpSucceeded;
                }
                // bPathCreated tells whether the temporary .eml folder is available. Without it
                // there is nowhere to write the message, so the save stops.
                strCreatedTempStoragePath = objMethods.CreateFolderForTempStoringEmlFiles(ObjParams.TempStorageFolderPath, out bPathCreated);

                if (!bPathCreated)
                {
                    // The folder named in the log is composed from TempStorageFolderPath and
                    // TempEmlFolderName.
                    MessageClass.ObjLogger.Error("ContactToMHTConverter->convertContactToMHT :: " + MessageClass.ErrMsg_UnableToCreateEmlFolder + "Eml Folder Path: '" + ObjParams.TempStorageFolderPath.TrimEnd('\\') + "\\" + MessageClass.TempEmlFolderName + "'");
                    return bOpSucceeded;
                }

                // Sets the HTML as the message body and writes the .eml under the cleaned
                // destination name. bResult is false when that write fails.
                TempEMLFilePath = objMethods.CreateTemporaryEmlFileWithHtmlBody(ref objEmail, strHtmlContent, ObjParams.TempStorageFolderPath, strCreatedTempStoragePath, ObjParams.DestinationFileNameWithoutExtension, out bResult);

                if (!bResult)
                {
                    MessageClass.ObjLogger.Error("ContactToMHTConverter->convertContactToMHT :: " + MessageClass.ErrMsg_UnableToCreateEmlFile + "Eml File Path: " + ObjParams.TempStorageFolderPath.TrimEnd('\\') + "\\" + MessageClass.TempEmlFolderName + "\\" + ObjParams.DestinationFileNameWithoutExtension + ".eml");
                    return bOpSucceeded;
                }

                // Produces the MHT from the .eml at the short or original path. The result and
                // SavedFilePath both come from the helper.
                bOpSucceeded = objMethods.SaveToMHT(TempEMLFilePath, strShortFilePath, out SavedFilePath);

                //Delete Temporary File
                objMethods.DeleteFile(TempEMLFilePath);

            }
            catch (Exception Ex)
            {
                // A cast failure or any other exception lands here, is logged, and leaves the
                // result false.
                MessageClass.ObjLogger.Error("ContactToMHTConverter->convertContactToMHT :: ", Ex);
                MessageClass.ObjLogger.Error(" StackTrace:: " + Ex.StackTrace);
            }
            finally
            {
                ObjParams = null;
                strShortFilePath = null;
                strHtmlContent = null;
                strCreatedTempStoragePath = null;
                TempEMLFilePath = null;
                objEmail = null;
            }

            return bOpSucceeded;
        }

        /// <summary>
        /// This private method takes parameters and returns the string in HTML format. It returns null if any exception occurs.
        /// </summary>
        /// <param name="objContactItem">* ContactItem objContactItem(I) : ContactItem consist of message properties.</param>
        /// <param name="DestinationMHTFilePath">* String DestinationMHTFilePath(I) : Contains short file path of the target file</param>
        /// <param name="CSSFilePath">* String CSSFilePath(I) : Contains path to stylesheet (CSS) file.</param>
        /// <param name="TempStoragePath">* String TempStoragePath(I) : Contains path to temporary storage folder.</param>
        /// <param name="objEmail">* ref Chilkat.Email objEmail(I) : Email class instance</param>
        /// <returns></returns>
        private string GetPropertiesInHtmlFormat(ContactItem objContactItem, string DestinationMHTFilePath, string CSSFilePath, string TempStoragePath, ref Chilkat.Email objEmail)
        {
            StringBuilder strbuildTemp = new StringBuilder();
            StringReader srReader = null;
            StringWriter swWriter = null;
            try
            {
                // The page is assembled as: the header with stylesheet, the subject heading, an
                // opening table tag, the shown property rows, then the footer.
                objMethods.AddHtmlHeaderDetails(CSSFilePath, ref strbuildTemp);
                // The subject is HTML-encoded, so a name such as "Lee & Co" appears as "Lee &amp;
                // Co". A null subject leaves the heading empty.
                strbuildTemp.Append("<h1 align=center>" + WebUtility.HtmlEncode(objContactItem.Subject) + "</h1>");
                strbuildTemp.Append("<table border=1 align=center>");

                // Properties are visited in the dictionary's enumeration order. A null or empty
                // dictionary skips all rows.
                if (m_dictPropertyDetails != null && m_dictPropertyDetails.Count > 0)
                {
                    foreach (var kpr in m_dictPropertyDetails)
                    {
                        if (kpr.Value.ShowInMHT)
                        {
                            // Each property writes into the shared builder. Errors in one property
                            // are logged inside that call and do not stop the loop.
                            AppendPropertyNameAndValueInHtmlFormat(objContactItem, kpr.Value, ref strbuildTemp, ref objEmail, DestinationMHTFilePath, TempStoragePath);
                        }
                    }
                }

                objMethods.AddHtmlFooterDetails(ref strbuildTemp);

                //-------------------------------------------------------------------------
                // Format is given in string.
                // Loop through string, adding a "<br>" tag for each line break.
                srReader = new StringReader(strbuildTemp.ToString());
                swWriter = new StringWriter();
                // Appends <br> after every line read, the final one included; for example, "x\ny"
                // turns into "x<br>y<br>".
                while (srReader.Peek() > -1)
                {
                    string line = srReader.ReadLine();
                    swWriter.Write(line + "<br>");
                }
                // Get final string.
                string final = swWriter.GetStringBuilder().ToString();
                //-------------------------------------------------------------------------
                return final;
            }
            catch (Exception Ex)
            {
                // Falls through to return null, which convertContactToMHT reports as an HTML
                // format error.
                MessageClass.ObjLogger.Error("ContactToMHTConverter->GetPropertiesInHtmlFormat :: ", Ex);
                MessageClass.ObjLogger.Error("StackTrace :: " + Ex.StackTrace);
            }
            finally
            {
                strbuildTemp = null;
                objContactItem = null;
                DestinationMHTFilePath = null;
                TempStoragePath = null;

                // The reader and the writer are closed whether the build succeeded or threw.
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
        /// <param name="objContactItem">* ContactItem objContactItem(I) : ContactItem consist of message properties.</param>
        /// <param name="objPropDetails">* PropertyDetails objPropDetails(I) : Details of the particular property</param>
        /// <param name="sb">* ref StringBuilder sb(IO) : String builder instance.</param>
        /// <param name="objEmail">* ref Chilkat.Email objEmail(I) : Email class instance.</param>
        /// <param name="DestinationMHTFilePath">* string DestinationMHTFilePath(I) : Destination MHT file path</param>
        /// <param name="TempStoragePath">* string TempStoragePath(I) : Temporary storage path</param>
        private void AppendPropertyNameAndValueInHtmlFormat(ContactItem objContactItem, PropertyDetails objPropDetails, ref StringBuilder sb, ref Chilkat.Email objEmail, string DestinationMHTFilePath, string TempStoragePath)
        {
            string strValue = null;
            bool bString = false;
            object tempObj = null;
            try
            {
                // The property name is lowercased before the switch, so case in the XML does not
                // matter. Unlisted names go to the default branch.
                switch (objPropDetails.Name.ToLower())
                {
                    case "attachments":
                        bString = false;
                        // The attachment helper appends its own rows to sb and receives the email
                        // object by reference. No shared append follows.
                        objMethods.EmbedAttachmentsIntoMHTFile(objPropDetails.DisplayName, objContactItem.Attachments, TempStoragePath, ref sb, ref objEmail);
                        break;

                    case "importance":
                        // Each of these cases maps an enumerated or coded value to display text
                        // and sets bString, so the row is written after the switch.
                        strValue = objMethods.GetImportanceString(objContactItem.Importance);
                        bString = true;
                        break;

                    case "ipmclass":
                        strValue = objMethods.GetIPMClassString(objContactItem.IPMClass);
                        bString = true;
                        break;

                    // This case matches the lowercased name of the item's custom-property hash
                    // field. The helper writes those entries itself, so bString stays false.
                    case "m_objcustompropertieshash":
                        bString = false;
                        objMethods.AppendCustomProperties(objContactItem.m_objCustomPropertiesHash, ref sb);
                        break;

                    case "rtfbody":
                        bString = true;
                        // HTML converted from the RTF is preferred. If that comes back null or
                        // empty, the plain text taken from the same RTF is used.
                        strValue = objMethods.ConvertRtfToHtml(objContactItem.RTFBody);
                        if (!string.IsNullOrEmpty(strValue)) { break; }
                        strValue = objMethods.GetPlainTextFromRtfScript(objContactItem.RTFBody);
                        break;

                    case "rtfscript":
                        bString = true;
                        // The raw RTF text is shown unconverted.
                        strValue = objContactItem.RTFBody;
                        break;

                    default:
                        bString = false;
                        // Reads the field of the same name from the contact. A null value writes
                        // nothing, while the string cases above still append a row when strValue
                        // is null.
                        tempObj = objMethods.GetFieldValue(objContactItem, objPropDetails.Name);
                        if (tempObj != null)
                        {
                            objMethods.AppendPropertyNameAndValue(objPropDetails.DisplayName, tempObj, ref sb);
                        }
                        break;
                }
                // Only rtfbody passes true as the extra argument, marking the value produced by
                // the RTF conversion or its plain-text fallback.
                if (bString) { objMethods.AppendPropertyNameAndValue(objPropDetails.DisplayName, strValue, ref sb, objPropDetails.Name.ToLower() == "rtfbody"); }
                return;
            }
            catch (Exception Ex)
            {
                // The exception is logged and swallowed, so the remaining properties still get
                // their rows.
                MessageClass.ObjLogger.Error("ContactToMHTConverter->AppendPropertyNameAndValueInHtmlFormat :: ", Ex);
                return;
            }
            finally
            {
                objContactItem = null;
                objPropDetails = null;
                DestinationMHTFilePath = null;
                TempStoragePath = null;
            }
        }

    }
}
