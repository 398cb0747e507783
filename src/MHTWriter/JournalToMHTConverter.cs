using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TORTEZA.SysMessagingItems;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using TORTEZA.MessagingHelper;
using Aspose.Email.Mapi;
using log4net;
using TORTEZA.Writer;

namespace MHTWriter
{
    /// <summary>
    /// This class contains methods for providing Converting Journal Msg item to MHT format.
    /// </summary>
    class JournalToMHTConverter
    {
        private Methods objMethods = null;
        public delegate void ExportDriveFullInfo();
        public event ExportDriveFullInfo eDriveFullInfo;
        //For storing keys and their corresponding DisplayNames
        private Dictionary<string, PropertyDetails> m_dictPropertyDetails;

        /// <summary>
        /// Constructor
        /// </summary>
        public JournalToMHTConverter()
        { 
            try
            {
                log4net.Config.XmlConfigurator.Configure();
                objMethods = new Methods();

                //Event of methods is added
                //If drive is full, an error-message is displayed by this delegate method
                objMethods.eDriveFullInfo += new Methods.ExportDriveFullInfo(objMethods_eDriveFullInfo);

                m_dictPropertyDetails = new Dictionary<string, PropertyDetails>();

                //This function will read all Journalitems properties with their corresponding displaynames from an XML file
                //For e.g BodyFormat is a key which may be used for retriving value corresponding to its displayname as 'Body Format'
                m_dictPropertyDetails = objMethods.GetPropertyDetailsFromXMLFile(objMethods.getApplicationPath() + "\\XML\\" + MessageClass.JournalPropertiesXmlFileName);
            }
            catch (Exception ex)
            {                
                MessageClass.ObjLogger.Error("JournalToMHTConverter->JournalToMHTConverter :: ", ex);
                MessageClass.ObjLogger.Error(" StackTrace:: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// If drive is full, an error-message is displayed by this delegate method
        /// </summary>
        private void objMethods_eDriveFullInfo()
        {
            try
            {
                if (eDriveFullInfo != null)
                    eDriveFullInfo();
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("JournalToMHTConverter->objMethods_eDriveFullInfo :: ", ex);
                MessageClass.ObjLogger.Error(" StackTrace:: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// This function is called from connector to convert passed msg item to MHT file
        /// </summary>
        /// <param name="ObjParams">Contains all details about Msg Item, MHT output folder path etc.</param>
        /// <param name="SavedFilePath">Out parameter used for returning the path where MHT file is saved</param>
        /// <returns>Returns true or false depending on whether Journal was saved successfully or not</returns>
        internal bool SaveJournal(CreateParams ObjParams, out string SavedFilePath)
        {
            bool isSaved = false;
            SavedFilePath = null;
            try
            {
                isSaved = convertJournalToMHT(ObjParams, out SavedFilePath);
            }
            catch (Exception ex)
            {                
                MessageClass.ObjLogger.Error("JournalToMHTConverter->SaveJournal :: ", ex);
                MessageClass.ObjLogger.Error(" StackTrace:: " + ex.StackTrace);
            }
            finally
            {
                ObjParams = null;
            }
            return isSaved;
        }

        /// <summary>
        /// This function converts journal msg to MHT file, when a msg item is received from connector
        /// </summary>
        /// <param name="ObjParams">It is a class containing object of all details required for conversion</param>
        /// <param name="SavedFilePath">It is an out parameter where it will return the path where MHT file is saved</param>
        /// <returns>Returns true or false depending on whether connversion is successful or failed</returns>
        private bool convertJournalToMHT(CreateParams ObjParams, out string SavedFilePath)
        {
            bool MHTSaved = false;
            string strHtmlBody = null;
            string ShortFileDestPath = null;
            SavedFilePath = null;
            string TempEmlFolderPath = null;
            bool isEmlFolderCreated = false;
            string EmlFilePath = null;
            bool isEmlFileCreated = false; ;

            TORTEZA.SysMessagingItems.JournalItem objJournalItem = null;

            Chilkat.Email objEmail = null;

            try
            {
                objEmail = new Chilkat.Email();

                //Step1: Checking whether user inputed proper folder path where msg has to be saved during conversion
                if (objMethods.ValidateParameters(ObjParams.DestinationFolderPath, ObjParams.DestinationFileNameWithoutExtension,
                    ObjParams.TempStorageFolderPath, ObjParams.objGenericMsgItem) == false)
                {
                    return MHTSaved;
                }

                ObjParams.DestinationFileNameWithoutExtension = objMethods.RemoveInvalidCharsFromFileName(ObjParams.DestinationFileNameWithoutExtension);
                //Step2: Checking whether msg file path exceeds the max limit, if so then changing the file path
                ShortFileDestPath = objMethods.GetShortFilePathIfExceedsLongPath(ObjParams.ShortFolderPath,
                    ObjParams.DestinationFolderPath.TrimEnd('\\') + "\\" + ObjParams.DestinationFileNameWithoutExtension + MessageClass.FileExtension);
                                
                //Step3: This function will get all journalmsg item properties and will store in a string format having html tags
                objJournalItem = (TORTEZA.SysMessagingItems.JournalItem)ObjParams.objGenericMsgItem;
                strHtmlBody = GetPropertiesInHtmlFormat(objJournalItem, ShortFileDestPath, ObjParams.CssStyleSheetFilePath,
                    ObjParams.TempStorageFolderPath, ref objEmail);

                if (string.IsNullOrEmpty(strHtmlBody))
                {
                    MessageClass.ObjLogger.Error("JournalToMHTConverter->convertJournalToMHT :: " + MessageClass.ErrMsg_HtmlFormat_Is_Null);
                    return MHTSaved;
                }

                //Step4: This function will create an 'TempEmlFiles' folder in given 'TempStoragePath' path....this method is called in order to
                //save Eml file temporarily in order to convert it to MHT later
                TempEmlFolderPath = objMethods.CreateFolderForTempStoringEmlFiles(ObjParams.TempStorageFolderPath
                            , out isEmlFolderCreated);

                if (isEmlFolderCreated == false)
                {
                    MessageClass.ObjLogger.Error("JournalToMHTConverter->convertJournalToMHT :: " + MessageClass.ErrMsg_UnableToCreateEmlFolder +
                        "Eml Folder Path: '" + ObjParams.TempStorageFolderPath.TrimEnd('\\') + "\\" + MessageClass.TempEmlFolderName + "'");
                    return MHTSaved;
                }

                //Step5: This function will take the html body and will create eml file using Chilkat object
                EmlFilePath = objMethods.CreateTemporaryEmlFileWithHtmlBody(ref objEmail, strHtmlBody, ObjParams.TempStorageFolderPath, TempEmlFolderPath, ObjParams.DestinationFileNameWithoutExtension, out isEmlFileCreated);

                if (isEmlFileCreated == false)
                {
                    MessageClass.ObjLogger.Error("JournalToMHTConverter->convertJournalToMHT :: " + MessageClass.ErrMsg_UnableToCreateEmlFile +
                            "Eml File Path: " + ObjParams.TempStorageFolderPath.TrimEnd('\\') + "\\" + MessageClass.TempEmlFolderName + "\\" +
                           ObjParams.DestinationFileNameWithoutExtension + ".eml");
                    return MHTSaved;
                }

                //Step6: This function will convert the eml file into MHT file and will save the file in destination folder
                MHTSaved = objMethods.SaveToMHT(EmlFilePath, ShortFileDestPath, out SavedFilePath);

                objMethods.DeleteFile(EmlFilePath);
            }
            catch (Exception ex)
            {                
                MessageClass.ObjLogger.Error("JournalToMHTConverter->convertJournalToMHT :: ", ex);
                MessageClass.ObjLogger.Error("Stack Strace :: " + ex.StackTrace);
            }
            finally
            {
                ObjParams = null;
                objJournalItem = null;
                strHtmlBody = null;
                ShortFileDestPath = null;
                TempEmlFolderPath = null;
                EmlFilePath = null;
                objEmail = null;
            }
            return MHTSaved;
        }

        /// <summary>
        /// This function will get all journalmsg item properties and will store in a string format having html tags
        /// </summary>
        /// <param name="objJournalItem">It is journalmsg item whose properties are to be converted to string format</param>
        /// <param name="CSSFilePath">It is the File path from where the CSS style will be read</param>
        /// <returns>Returns string format of journalmsg item properties with html tags</returns>
        private string GetPropertiesInHtmlFormat(TORTEZA.SysMessagingItems.JournalItem objJournalItem, string DestinationHtmlFilePath,
            string CSSFilePath,string TempStoragePath, ref Chilkat.Email objEmail)
        {
            StringBuilder sb = new StringBuilder();
            StringReader reader = null;
            StringWriter writer = null;

            try
            {
                //Step1: Add HTML header details with defined CSS styles
                objMethods.AddHtmlHeaderDetails(CSSFilePath, ref sb);

                //Step2: Add the Journal Item Subject as a heading in the protented MHT file
                sb.Append("<h1 align=center>" + System.Net.WebUtility.HtmlEncode(objJournalItem.Subject) + "</h1>");

                sb.Append("<table border=1 align=center>");

                //Step3: Read string from dictPropertyDetails, check if its boolean value is true, if yes access the property value from the message item
                // and add that value in the string
                if (m_dictPropertyDetails != null && m_dictPropertyDetails.Count > 0)
                {
                    foreach (KeyValuePair<string, PropertyDetails> TempPropertyName in m_dictPropertyDetails)
                    {
                        if (TempPropertyName.Value.ShowInMHT)
                        {
                            //This function is used to break every Property into Name and Value and then format it into html format by appending html tags
                            AppendPropertyNameAndValueInHtmlFormat(objJournalItem, TempPropertyName.Value, ref sb, ref objEmail,
                                DestinationHtmlFilePath, TempStoragePath);
                        }
                    }
                }

                //Step4: Add HTML footer details
                objMethods.AddHtmlFooterDetails(ref sb);

                reader = new StringReader(sb.ToString());
                writer = new StringWriter();
                String line;

                //Step5: If '\n' is found then replace it with '<br>' , else directly write current line, in this step we are just adding <br> in the string
                //wherever '\n' is found
                while (reader.Peek() > -1)
                {
                    line = reader.ReadLine();
                    writer.Write(line + "<br>");
                }

                //Step6: Retuning final string having html tags of journal item properties
                return writer.GetStringBuilder().ToString();
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("JournalToMHTConverter->GetPropertiesInHtmlFormat :: ", ex);
                MessageClass.ObjLogger.Error("StackTrace :: " + ex.StackTrace);
            }
            finally
            {
                sb = null;
                objJournalItem = null;
                DestinationHtmlFilePath = null;
                TempStoragePath = null;
                if (reader != null)
                {
                    reader.Close();
                    reader = null;
                }
                if (writer != null)
                {
                    writer.Close();
                    writer = null;
                }
            }
            return null;
        }

        /// <summary>
        /// This function is used to break every Property into Name and Value and then format it into html format by appending html tags
        /// </summary>
        /// <param name="objJournalItem">It is an object of TORTEZA.SysMessagingItems.JournalItem that has all details</param>
        /// <param name="objPropDetails">It is an object of PropertyDetails Class Having Name and its Display Name</param>
        /// <param name="sb">It is reference of string, having html tags</param>
        private void AppendPropertyNameAndValueInHtmlFormat(TORTEZA.SysMessagingItems.JournalItem objJournalItem, PropertyDetails objPropDetails,
            ref StringBuilder sb, ref Chilkat.Email objEmail, string DestinationMHTFilePath, string TempStoragePath)
        {
            string propVal = null;
            bool isComplexProp = false;
            object objPropertyValue = null;

            try
            {
                switch (objPropDetails.Name.ToLower())
                {
                    case "bodyformat":
                        isComplexProp = true;
                        propVal = objJournalItem.BodyFormat.ToString();
                        break;
                    case "importance":
                        isComplexProp = true;
                        propVal = objMethods.GetImportanceString(objJournalItem.Importance);
                        break;
                    case "priority":
                        isComplexProp = true;
                        propVal = objJournalItem.Priority.ToString();
                        break;
                    case "rtfbody":
                        isComplexProp = true;
                        propVal = objMethods.ConvertRtfToHtml(objJournalItem.RTFBody);
                        if (String.IsNullOrEmpty(propVal))
                            propVal = objMethods.GetPlainTextFromRtfScript(objJournalItem.RTFBody);
                        break;                    
                    case "attachments":
                        isComplexProp = false;
                        objMethods.EmbedAttachmentsIntoMHTFile(objPropDetails.DisplayName,
                                                    objJournalItem.Attachments, TempStoragePath, ref sb, ref objEmail);
                        break;
                    case "m_objcustompropertieshash":
                        isComplexProp = false;
                        objMethods.AppendCustomProperties(objJournalItem.m_objCustomPropertiesHash, ref sb);
                        break;
                    case "taskmode":
                        isComplexProp = true;
                        propVal = objJournalItem.TaskMode.ToString();
                        break;
                    case "logflags":
                        isComplexProp = true;
                        propVal = objJournalItem.LogFlags.ToString();
                        break;
                    case "rtfscript":
                        isComplexProp = true;
                        propVal = objJournalItem.RTFBody;
                        break;
                    default:
                        isComplexProp = false;
                        objPropertyValue = objMethods.GetFieldValue(objJournalItem, objPropDetails.Name);

                        if (objPropertyValue != null)
                            objMethods.AppendPropertyNameAndValue(objPropDetails.DisplayName, objPropertyValue, ref sb);
                        break;
                }

                //If it is a complex property, then it is handled separately, using above switch statement, else all
                //normal property gets  directly add in objEmail.Body
                if (isComplexProp)
                    objMethods.AppendPropertyNameAndValue(objPropDetails.DisplayName, propVal, ref sb, objPropDetails.Name.ToLower() == "rtfbody");

            }
            catch (Exception ex)
            {                
                MessageClass.ObjLogger.Error("JournalToMHTConverter->AppendPropertyNameAndValueInHtmlFormat :: ", ex);
            }
            finally
            {
                objJournalItem = null;
                objPropDetails = null;
                DestinationMHTFilePath = null;
                TempStoragePath = null;
            }
        }
    }
}
