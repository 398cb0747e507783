using System;
using System.Text;
using System.IO;
using System.Collections.Generic;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer;

namespace MHTWriter
{
    /// <summary>
    /// class to convert Task item in eml and then to mht format
    /// </summary>
    class TaskToMHTConverter
    {
        /// <summary>
        /// delegate to inform toward listener (UI) to take action (If drive is full)
        /// </summary>
        public delegate void ExportDriveFullInfo();
        /// <summary>
        /// variable to describe an event
        /// </summary>
        public event ExportDriveFullInfo eDriveFullInfo;

        /// <summary>
        /// instantiate the object of the class Methods
        /// </summary>
        Methods objMethods;
        /// <summary>
        /// Dictionary object to store the details of the properties of TaskItem object
        /// </summary>
        Dictionary<string, PropertyDetails> m_dictPropertyDetails;

        /// <summary>
        /// constructor of the class 'TaskToMHTConverter'
        /// </summary>
        public TaskToMHTConverter()
        {
            try
            {
                //Configure the log4net from the xml file
                log4net.Config.XmlConfigurator.Configure();

                objMethods = new Methods();
                objMethods.eDriveFullInfo += new Methods.ExportDriveFullInfo(objMethods_eDriveFullInfo);

                //Read the XML File and get the details of items in a dictionary object
                m_dictPropertyDetails = new Dictionary<string, PropertyDetails>();

                //Get the details of the properties to be appended in the file from the XML file
                m_dictPropertyDetails = objMethods.GetPropertyDetailsFromXMLFile(objMethods.getApplicationPath() + @"\XML\" + MessageClass.TaskPropertiesXmlFileName);
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("TaskToMHTConverter->TaskToMHTConverter :: ", ex);
                MessageClass.ObjLogger.Error(" StackTrace:: " + ex.StackTrace);
            }
        }

        private void objMethods_eDriveFullInfo()
        {
            try
            {
                if (eDriveFullInfo != null)
                    eDriveFullInfo();
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("TaskToMHTConverter->objMethods_eDriveFullInfo :: " + ex.Message);
                MessageClass.ObjLogger.Error("StackTrace :: " + ex.StackTrace);
            }
        }


        /// <summary>
        /// Save a Task in the specified format(eml, mht or html)
        /// </summary>
        /// <param name="ObjParams">to get the parameters required for processing</param>
        /// <param name="SavedFilePath">to give the saved file path</param>
        /// <returns>True - if no exception arises, else False</returns>
        internal bool SaveTask(CreateParams ObjParams, out string SavedFilePath)
        {
            bool bConvertStatus = false;
            SavedFilePath = null;

            try
            {
                //Convert a Task into mht format
                bConvertStatus = convertTaskToMHT(ObjParams, out SavedFilePath);
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("TaskToMHTConverter->SaveTask :: ", ex);
                MessageClass.ObjLogger.Error(" StackTrace:: " + ex.StackTrace);
            }
            finally
            {
                ObjParams = null;
            }
            return bConvertStatus;
        }

        /// <summary>
        /// Function to take a Task as input and convert into an eml file
        /// </summary>
        /// <param name="ObjParams">mail message item</param>
        /// <param name="SavedFilePath">path of the saved file</param>
        /// <returns>True - if successfully converted, else False</returns>
        private bool convertTaskToMHT(CreateParams ObjParams, out string SavedFilePath)
        {
            bool bIsSaved = false;
            string strHtmlFormatedBody = null;
            string strShortDestinationEMLFilePath = null;
            SavedFilePath = null;
            string strTempEmlFileStoragePath = null;
            bool bIsCreated = false;
            string strTempEMLFilePath = null;
            bool bIsConverted = false;
            Chilkat.Email objEmail = null;

            try
            {
                objEmail = new Chilkat.Email();

                // check whether all parameters are having appropriate values or not
                if (!objMethods.ValidateParameters(ObjParams.DestinationFolderPath, ObjParams.DestinationFileNameWithoutExtension, ObjParams.TempStorageFolderPath, ObjParams.objGenericMsgItem))
                {
                    return bIsSaved;
                }

                //Removes invalid chars from the specified file name 
                ObjParams.DestinationFileNameWithoutExtension = objMethods.RemoveInvalidCharsFromFileName(ObjParams.DestinationFileNameWithoutExtension);

                //get short file name
                strShortDestinationEMLFilePath = objMethods.GetShortFilePathIfExceedsLongPath(ObjParams.ShortFolderPath, ObjParams.DestinationFolderPath.TrimEnd('\\') + "\\" + ObjParams.DestinationFileNameWithoutExtension + MessageClass.FileExtension);

                //Convert the Task item into html (which can be successfully saved as a mht file)
                strHtmlFormatedBody = GetPropertiesInHtmlFormat((TaskItem)ObjParams.objGenericMsgItem, strShortDestinationEMLFilePath, ObjParams.CssStyleSheetFilePath, ObjParams.TempStorageFolderPath, ref objEmail);

                if (string.IsNullOrEmpty(strHtmlFormatedBody))
                {
                    MessageClass.ObjLogger.Error("TaskToMHTConverter->convertTaskToMHT :: " + MessageClass.ErrMsg_HtmlFormat_Is_Null);
                    return bIsSaved;
                }

                //Create a folder for temporarily storing eml files
                strTempEmlFileStoragePath = objMethods.CreateFolderForTempStoringEmlFiles(ObjParams.TempStorageFolderPath, out bIsCreated);
                if (!bIsCreated)
                {
                    MessageClass.ObjLogger.Error("TaskToMHTConverter->convertTaskToMHT :: " + MessageClass.ErrMsg_UnableToCreateEmlFolder + "Eml Folder Path: '" + ObjParams.TempStorageFolderPath.TrimEnd('\\') + "\\" + MessageClass.TempEmlFolderName + "'");
                    return bIsSaved;
                }

                //Create temporary eml file with html format
                strTempEMLFilePath = objMethods.CreateTemporaryEmlFileWithHtmlBody(ref objEmail, strHtmlFormatedBody, ObjParams.TempStorageFolderPath, strTempEmlFileStoragePath, ObjParams.DestinationFileNameWithoutExtension, out bIsConverted);
                if (!bIsConverted)
                {
                    MessageClass.ObjLogger.Error("TaskToMHTConverter->convertTaskToMHT :: " + MessageClass.ErrMsg_UnableToCreateEmlFile + "Eml File Path: " + ObjParams.TempStorageFolderPath.TrimEnd('\\') + "\\" + MessageClass.TempEmlFolderName + "\\" + ObjParams.DestinationFileNameWithoutExtension + ".eml");
                    return bIsSaved;
                }

                //save the mht file using the eml file
                bIsSaved = objMethods.SaveToMHT(strTempEMLFilePath, strShortDestinationEMLFilePath, out SavedFilePath);

                //temp eml file cleanup
                objMethods.DeleteFile(strTempEMLFilePath);
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("TaskToMHTConverter->convertTaskToMHT :: ", ex);
                MessageClass.ObjLogger.Error("Stack Strace :: " + ex.StackTrace);
            }
            finally
            {
                ObjParams = null;
                strHtmlFormatedBody = null;
                strShortDestinationEMLFilePath = null;
                strTempEMLFilePath = null;
                strTempEmlFileStoragePath = null;
                objEmail = null;
            }
            return bIsSaved;
        }

        /// <summary>
        /// get the properties of the Task in html format and return it
        /// </summary>
        /// <param name="objTaskItem">Task item object</param>
        /// <returns>returns Task properties in an html format</returns>
        private string GetPropertiesInHtmlFormat(TaskItem objTaskItem, string DestinationMHTFilePath, string CSSFilePath, string TempStoragePath, ref Chilkat.Email objEmail)
        {
            StringBuilder sb = new StringBuilder();
            StringReader sr = null;
            StringWriter sw = null;

            try
            {
                //Adding html styles
                objMethods.AddHtmlHeaderDetails(CSSFilePath, ref sb);

                //appending subject
                sb.Append("<h1 align=center>" + System.Net.WebUtility.HtmlEncode(objTaskItem.Subject) + "</h1>");
                sb.Append("<table border=1 align=center>");

                //checking whether the dictionary object has data
                if (m_dictPropertyDetails != null && m_dictPropertyDetails.Count > 0)
                {
                    //Iterate through all the properties in the dictionary object
                    foreach (KeyValuePair<string, PropertyDetails> strKey in m_dictPropertyDetails)
                    {
                        if (strKey.Value.ShowInMHT)
                        {
                            //get the property from the item
                            AppendPropertyNameAndValueInHtmlFormat(objTaskItem, strKey.Value, ref sb, ref objEmail, DestinationMHTFilePath, TempStoragePath);
                        }
                    }
                }
                //Adding html footer details
                objMethods.AddHtmlFooterDetails(ref sb);

                //to get the html data from StringBuilder object, we are using StringReader and StringWriter object
                sr = new StringReader(sb.ToString());
                sw = new StringWriter();

                while (sr.Peek() > -1)
                {
                    string str = sr.ReadLine();
                    sw.Write(str + "<br>");
                }
                return sw.GetStringBuilder().ToString();
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("TaskToMHTConverter->GetPropertiesInHtmlFormat :: ", ex);
                MessageClass.ObjLogger.Error("StackTrace :: " + ex.StackTrace);
            }
            finally
            {
                sb = null;
                objTaskItem = null;
                DestinationMHTFilePath = null;
                TempStoragePath = null;
                if (sr != null)
                {
                    sr.Close();
                    sr = null;
                }
                if (sw != null)
                {
                    sw.Close();
                    sw = null;
                }
            }
            return null;
        }

        /// <summary>
        /// Append the property name and value to the StringBuilder in an html format
        /// </summary>
        /// <param name="objTaskItem">Task item object</param>
        /// <param name="objPropDetails">The XML file item details</param>
        /// <param name="sb">StringBuilder object to which the details need to be appended</param>
        /// <param name="TempStoragePath">temp path used while embedding the attachments</param>
        private void AppendPropertyNameAndValueInHtmlFormat(TaskItem objTaskItem, PropertyDetails objPropDetails, ref StringBuilder sb, ref Chilkat.Email objEmail, string DestinationMHTFilePath, string TempStoragePath)
        {
            string strValue = null;
            bool bContains = false;
            object strValueWithoutSubItem = null;

            try
            {
                //Get the sub item from the dictionary object and check each and every value to add that particular details to the StringBuilder object
                //When the property name is matching, the operation to be performed to get the data is mentioned accordingly
                switch (objPropDetails.Name.ToLower())
                {
                    case "actualwork":
                        bContains = true;
                        strValue = objTaskItem.ActualWork.ToString();
                        break;

                    case "bodyformat":
                        bContains = true;
                        strValue = objTaskItem.BodyFormat.ToString();
                        break;

                    case "delegationstate":
                        bContains = true;
                        strValue = objTaskItem.DelegationState.ToString();
                        break;

                    case "flagicon":
                        bContains = true;
                        strValue = objTaskItem.FlagIcon.ToString();
                        break;

                    case "flags":
                        bContains = true;
                        strValue = objTaskItem.Flags.ToString();
                        break;

                    case "flagstatus":
                        bContains = true;
                        strValue = objTaskItem.FlagStatus.ToString();
                        break;

                    case "objectrecurrence":
                        bContains = false;
                        objMethods.AppendRecurrenceProperties(objTaskItem.ObjectRecurrence, ref sb, m_dictPropertyDetails);
                        break;

                    case "ownership":
                        bContains = true;
                        strValue = objTaskItem.Ownership.ToString();
                        break;

                    case "priority":
                        bContains = true;
                        strValue = objTaskItem.Priority.ToString();
                        break;

                    case "sensitivity":
                        bContains = true;
                        strValue = objTaskItem.Sensitivity.ToString();
                        break;

                    case "taskhistory":
                        bContains = true;
                        strValue = objTaskItem.TaskHistory.ToString();
                        break;

                    case "taskmode":
                        bContains = true;
                        strValue = objTaskItem.TaskMode.ToString();
                        break;

                    case "taskstate":
                        bContains = true;
                        strValue = objTaskItem.TaskState.ToString();
                        break;

                    case "attachments":
                        bContains = false;
                        objMethods.EmbedAttachmentsIntoMHTFile(objPropDetails.DisplayName, ((GenericMessageItem)objTaskItem).Attachments, TempStoragePath, ref sb, ref objEmail);
                        break;

                    case "importance":
                        bContains = true;
                        strValue = objMethods.GetImportanceString(objTaskItem.Importance);
                        break;

                    case "ipmclass":
                        bContains = true;
                        strValue = objMethods.GetIPMClassString(((GenericMessageItem)objTaskItem).IPMClass);
                        break;

                    case "m_objcustompropertieshash":
                        bContains = false;
                        objMethods.AppendCustomProperties(((GenericMessageItem)objTaskItem).m_objCustomPropertiesHash, ref sb);
                        break;

                    case "rtfbody":
                        bContains = true;
                        strValue = objMethods.ConvertRtfToHtml(objTaskItem.RTFBody);
                        if (string.IsNullOrEmpty(strValue))
                            strValue = objMethods.GetPlainTextFromRtfScript(objTaskItem.RTFBody);
                        break;

                    case "rtfscript":
                        bContains = true;
                        strValue = objTaskItem.RTFBody;
                        break;

                    default:
                        bContains = false;
                        strValueWithoutSubItem = objMethods.GetFieldValue(objTaskItem, objPropDetails.Name);
                        if (strValueWithoutSubItem != null)//if it is other than the provided details given in if block(for sub items), then this would be executed
                            objMethods.AppendPropertyNameAndValue(objPropDetails.DisplayName, strValueWithoutSubItem, ref sb);
                        break;
                }
                //check whether the sub item is present in the provided list or not. By default false is assigned in declaration.
                if (bContains)//if sub item is present, then the operation to be performed is mentioned in the corresponding case as above.
                    objMethods.AppendPropertyNameAndValue(objPropDetails.DisplayName, strValue, ref sb, objPropDetails.Name.ToLower() == "rtfbody");
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("TaskToMHTConverter->AppendPropertyNameAndValueInHtmlFormat :: ", ex);
            }
            finally
            {
                objTaskItem = null;
                objPropDetails = null;
                TempStoragePath = null;
                DestinationMHTFilePath = null;
            }
        }
    }
}
