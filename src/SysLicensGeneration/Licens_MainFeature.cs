/*
 * Manages a product license stored as an encrypted *.Lic file. The file is decrypted through
 * SecurityManager, its XML is loaded via the path XMLDetails.ReadXMLData returns, fields under
 * DATA are read and rewritten, and the result is saved as Updated.xml, encrypted and turned back
 * into a license through CreateXML.GenerateLicense. IsFullVersion first runs UpdateLicensFile,
 * which refills the shared objLicenseInfo, then ValidateLicenseFile, which checks the license
 * GUID's dates in a JobTable. It maps both results, and a disk serial check, to a LicenseStatus.
 * CreateFullVersion issues a new license from a decrypted XML and needs m_objSecurityMgr set by
 * GetXMLDetails first. Failures are logged through ExceptionLogger and turned into default return
 * values instead of exceptions.
 */
using System;
using System.Linq;
using System.Xml;
using System.IO;
using System.Data;
using log4net;
using System.Management;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace SysLicensGeneration
{
    /// <summary>
    /// Class handles the license control for application. This class encrypt the decryption of *.Lic file and create
    /// control the license feature. This class will create the license file for the application. When creating 
    /// license file it take the information from the xml file like Demo, version, inistalled date, productname,etc
    /// 
    /// </summary>
    public class LicenseDetails
    {
        #region Private Member Variables
        /// <summary>
        /// Class name
        /// </summary>
        private string m_strClassName;
        /// <summary>
        ///  Property to handle encrypt and decrypt the *.lic
        /// </summary>
        private  SecurityManager m_objSecurityMgr;
        /// <summary>
        /// Instance of class XMLDetails
        /// </summary>
        private  XMLDetails objXMLDetails;
        /// <summary>
        /// Instance of the LicenseInfo
        /// </summary>
        private  LicenseInfo objLicenseInfo;

        #endregion Private Member Variables

        /// <summary>
        /// Initializes the license details
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public LicenseDetails()
        {
            // Used as the class label in several ExceptionLogger.LogError calls below.
            m_strClassName = "ValidateLicens";
            // Starts empty; CreateFullVersion calls EncryptXMLFile on this field, so GetXMLDetails
            // (or GetProductName) must assign it before that call, or the call throws and
            // CreateFullVersion logs the error and returns false.
            m_objSecurityMgr = null;
            objXMLDetails = null;
        }


        #region public method Update the license file
        /// <summary>
        /// Method to update the license file. When updating the license file concern information update in xml file and 
        /// encrypt into license file again.
        /// </summary>
        /// <param name="p_String"> String object for retun any msg</param>
        /// <returns>UpdateLicens</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool UpdateLicensFile(out string  p_strMessage)
        {
            // Finds the single *.Lic file next to the executing assembly and decrypts it. It reads
            // the XML into objLicenseInfo, stamps CHECKDATE, fills STARTDATE, ENDDATE, MACHINEID
            // and PAINDINGDAY when they are empty, and recalculates remaining days. It then
            // writes, encrypts and regenerates the license. It returns true only when the final
            // EncryptLicensFile gives a non-empty name. p_strMessage is non-null only when the
            // stored check date is not earlier than now, which IsFullVersion treats as tampering.
            string strApplicationPath = null;
            string strDecryptedXMLFile = null;
            string strUpdatedXML = null;
            string strEncryptedFile = null;
            string strClientName = null;
            string strLicenseFilePath = null;
            string strLicenseFileName = null;
            SecurityManager objSecurity = null;
            XMLDetails objXML = null;
            p_strMessage = null;
            int licFileSize = 0;

            int intNoOfDays = 0; ;
            bool blnResult = false;
            
            // Both the license search and the DecryptTemp work folder are based on the folder
            // holding the executing assembly.
            string strFilePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            // The folder path is joined with a backslash, so it follows Windows path form.
            string strTempFlder = strFilePath + @"\" + "DecryptTemp";
            try
            {
                //Check wheather Decrypt  folder is exist.
                //If so Decrypt folder is delete
                DeleteDecryptFolder(strTempFlder);
                
                //Path of the application.
                strApplicationPath = strFilePath;
                //Get the license file
                string[] fileEntries = Directory.GetFiles(strApplicationPath, "*.Lic", SearchOption.TopDirectoryOnly);   
                // Continues only when exactly one license file is present. With zero or several
                // files the method returns false and leaves the message null, which IsFullVersion
                // reports as UnableToUpdateLicensFile.
                if (fileEntries.Length == 1)
                {
                    // Replaces the shared license info, so later calls such as
                    // GetRemainingDayForExpiration and CheckHDNumber see the values read in this
                    // run.
                    objLicenseInfo = new LicenseInfo();
                    objSecurity = new SecurityManager();
                    // Decrypt the license 
                    for (int j = 0; j < fileEntries.Length; j++)
                    {
                        //DecryptLicensFile
                        strDecryptedXMLFile = objSecurity.DecryptLicensFile(fileEntries[j].ToString());
                        // Check wheather the Decrypted file is not empty or null
                        if (!string.IsNullOrEmpty(strDecryptedXMLFile))
                        {

                            // Instance of XMLDetails
                            objXML = new XMLDetails();
                            // Read the xml file
                            strDecryptedXMLFile = objXML.ReadXMLData();
                            // Check wheather the xml file is not empty or null
                            if (!string.IsNullOrEmpty(strDecryptedXMLFile))
                            {
                                // The XML loaded here comes from the path returned by ReadXMLData.
                                // The DecryptLicensFile result above only decides whether to go
                                // on.
                                XmlDocument XmlDoc = new XmlDocument();
                                // If loading fails, the error is logged and the document stays
                                // empty. The guarded lookups then find nothing, and the first
                                // unguarded InnerText access, on CHECKDATE, throws into the outer
                                // catch, so the method returns false.
                                try
                                {
                                    XmlDoc.Load(strDecryptedXMLFile);

                                }
                                catch (Exception exc)
                                {
                                    ExceptionLogger.LogError("ValidateLicen", "UpdateLicenFile", exc);
                                }

                                /*
                               // Xml File sample. 
                               //XML sample.
                               <GUID>9294039920294</GUID>
                               <PRODUCTNAME></PRODUCTNAME>
                               <DEMOPERIOD></DEMOPERIOD> -- 10 Days 
                               <VERSION></VERSION> -- DEMO, FULL  
                               <MACHINEID></MACHINEID>
                               <STARTDATE></STARTDATE>
                               <CHECKDATE></CHECKDATE> -- Current date time  
                                <RENEWDATE></RENEWDATE>  should be user as End date -- After Installation therefore it can be write as 
                                <ENDDATE></ENDDATE>
                                <PAINDINGDAY></PAINDINGDAY> -- No of days count from the value in demo period 
                                <UNLIMITEDPERIOD></UNLIMITEDPERIOD>
                                <BUSINESSLICENSE></BUSINESSLICENSE>
                               */
                                /*----------------------------------------
                                * Get GUID
                                ------------------------------------------*/
                                XmlNode XmlNodeGUID = XmlDoc.SelectSingleNode("DATA/GUID");
                                // GUID is optional here. When it is missing, LicenseGuid keeps its
                                // default and ValidateLicenseFile skips its date check.
                                if (null != XmlNodeGUID)
                                {
                                    //Get the LicenseGuid
                                    objLicenseInfo.LicenseGuid = XmlNodeGUID.InnerText.ToString();
                                }
                                /*----------------------------------------
                                * Get Product Name
                                ------------------------------------------*/
                                XmlNode XmlNodeProductName = XmlDoc.SelectSingleNode("DATA/PRODUCTNAME");
                                // Both a raw and a trimmed copy are kept. The trimmed one is
                                // passed to GenerateLicense as the client name when the license is
                                // regenerated.
                                if (null != XmlNodeProductName)
                                {
                                    //Get the Product name
                                    objLicenseInfo.productName = XmlNodeProductName.InnerText;

                                    strClientName = XmlNodeProductName.InnerText.Trim();

                                }
                                /*----------------------------------------
                                * Get the Demo period
                                ------------------------------------------*/
                                XmlNode XmlNodeDemoPeriod = XmlDoc.SelectSingleNode("DATA/DEMOPERIOD");
                                // DemoPeriod is kept as text and parsed later with Convert.ToInt32
                                // and Convert.ToInt16, so a non-numeric value makes those steps
                                // throw into the outer catch.
                                if (null != XmlNodeDemoPeriod)
                                {
                                    //Get the Demo period value
                                    objLicenseInfo.DemoPeriod = XmlNodeDemoPeriod.InnerText;
                                }
                                /*----------------------------------------
                                * Get the Version
                                ------------------------------------------*/
                                XmlNode XmlNodeVersion = XmlDoc.SelectSingleNode("DATA/VERSION");
                                /*----------------------------------------
                                * Get the Machine ID
                                ------------------------------------------*/
                                XmlNode XmlNodeMachineID = XmlDoc.SelectSingleNode("DATA/MACHINEID");
                                /*----------------------------------------
                                * Get the Installed date
                                ------------------------------------------*/
                                XmlNode XmlNodeStartDate = XmlDoc.SelectSingleNode("DATA/STARTDATE");
                                /*----------------------------------------
                                * Get the Check Date
                                ------------------------------------------*/
                                XmlNode XmlNodeCheckDate = XmlDoc.SelectSingleNode("DATA/CHECKDATE");
                                /*----------------------------------------
                                * Get the Buz Licen
                                ------------------------------------------*/
                                XmlNode XmlNodeBuzLicen = XmlDoc.SelectSingleNode("DATA/BUSINESSLICENSE");
                                // LicenseType is set only when BUSINESSLICENSE exists and has
                                // text. CheckHDNumber compares it with "YES" to skip the machine
                                // check.
                                if(XmlNodeBuzLicen!=null)
                                    if (!string.IsNullOrEmpty(XmlNodeBuzLicen.InnerText))
                                    {
                                        objLicenseInfo.LicenseType = XmlNodeBuzLicen.InnerText.ToString();
                                    }
                                /*----------------------------------------
                                * Check the Available License
                                ------------------------------------------*/
                                if (!string.IsNullOrEmpty(XmlNodeCheckDate.InnerText))
                                {
                                    // Dates are written with DateTime.Now.ToString() and read back
                                    // with Convert.ToDateTime, and both use the current culture.
                                    DateTime strChkDate = Convert.ToDateTime(XmlNodeCheckDate.InnerText);

                                    // Every run stores the current time in CHECKDATE, so a stored
                                    // check date at or after now means the clock now reads earlier
                                    // than at the last run. For example, if CHECKDATE holds June 5
                                    // and the clock shows June 4, the message is set and
                                    // IsFullVersion returns InvalidLicense.
                                    if (strChkDate >= DateTime.Now)
                                    {
                                        //Get the Product version
                                        objLicenseInfo.Version = XmlNodeVersion.InnerText;

                                        // CHECKDATE is reset to now in all three branches, so the
                                        // next run compares against this run's time.
                                        p_strMessage = "Trying to change installed date";
                                        XmlNodeCheckDate.InnerText = DateTime.Now.ToString();
                                    }
                                    else
                                        XmlNodeCheckDate.InnerText = DateTime.Now.ToString();
                                }
                                else
                                    XmlNodeCheckDate.InnerText = DateTime.Now.ToString();

                                /*----------------------------------------
                                * Get the Installed date 
                                ------------------------------------------*/

                                if (!string.IsNullOrEmpty(XmlNodeStartDate.InnerText))
                                {
                                    //Get the installed date
                                    objLicenseInfo.InstalledDate = Convert.ToDateTime(XmlNodeStartDate.InnerText);
                                    /*----------------------------------------
                                    * Get the Painding day
                                    ------------------------------------------*/
                                    XmlNode XmlNodePaindingDay = XmlDoc.SelectSingleNode("DATA/PAINDINGDAY");

                                    //Check the Paindig days count
                                    if (!string.IsNullOrEmpty(XmlNodePaindingDay.InnerText))
                                    {
                                        // The day count is not allowed to grow between runs. The
                                        // recalculated value is stored only when it is at or below
                                        // the stored count; otherwise the stored count is kept.
                                        int intDBPaindingCount = 0, intCalNoOfDays = 0;
                                        intDBPaindingCount = Convert.ToInt32(XmlNodePaindingDay.InnerText);
                                        // Convert.ToInt32 rounds the fractional day count to the
                                        // nearest integer, so 11.6 days used counts as 12.
                                        intCalNoOfDays = Convert.ToInt32((DateTime.Now - objLicenseInfo.InstalledDate).TotalDays);

                                        intNoOfDays = (Convert.ToInt32(objLicenseInfo.DemoPeriod)) - intCalNoOfDays;
                                        // Example: DemoPeriod 30 and 12 days since install give
                                        // 18. If PAINDINGDAY holds 20, 18 is written back. If the
                                        // clock was moved back and the result is 25, the stored 20
                                        // stays.
                                        if (intNoOfDays <= intDBPaindingCount)
                                        {

                                            XmlNodePaindingDay.InnerText = intNoOfDays.ToString();
                                            objLicenseInfo.RemainingDays = intNoOfDays;
                                            licFileSize = intNoOfDays;
                                        }
                                        else
                                        {
                                            objLicenseInfo.RemainingDays = intDBPaindingCount;
                                            licFileSize = intDBPaindingCount;
                                        }
                                    }
                                }
                                else
                                {
                                    //Set the installed date as the Current date time
                                    objLicenseInfo.InstalledDate = DateTime.Now;
                                    // This is the first run after CreateFullVersion cleared
                                    // STARTDATE. The install date becomes now and is written to
                                    // the XML.
                                    XmlNodeStartDate.InnerText = DateTime.Now.ToString();

                                    // CreateFullVersion has already filled PAINDINGDAY with the
                                    // licence period, so the stored value is normally used as is.
                                    // The calculated branch only runs when the node is empty.
                                    XmlNode XmlNodePaindingDay = XmlDoc.SelectSingleNode("DATA/PAINDINGDAY");

                                    //Check the painding day is not empty
                                    if (string.IsNullOrEmpty(XmlNodePaindingDay.InnerText))
                                    {
                                        int intCalNoOfDays = 0;
                                        // The install date was just set to now, so about zero days
                                        // are used and the remaining days equal DemoPeriod. For
                                        // example, 30 gives 30.
                                        intCalNoOfDays = Convert.ToInt32((DateTime.Now - objLicenseInfo.InstalledDate).TotalDays);
                                        intNoOfDays = (Convert.ToInt32(objLicenseInfo.DemoPeriod)) - intCalNoOfDays;
                                        XmlNodePaindingDay.InnerText = intNoOfDays.ToString();
                                        objLicenseInfo.RemainingDays = intNoOfDays;
                                        licFileSize = intNoOfDays;
                                    }
                                    else
                                    {
                                        //Assign the paining days from the DB to the v object
                                        objLicenseInfo.RemainingDays = Convert.ToInt32(XmlNodePaindingDay.InnerText);
                                    }
                                }

                                // Get the End date
                                XmlNode XmlNodeEndDate = XmlDoc.SelectSingleNode("DATA/ENDDATE");
                                // ENDDATE is empty on the first run of a newly created license. It
                                // then becomes now plus DemoPeriod days; for example, 30 gives a
                                // date 30 days ahead.
                                if (!string.IsNullOrEmpty(XmlNodeEndDate.InnerText))
                                {
                                    objLicenseInfo.ExpiryDate = Convert.ToDateTime(XmlNodeEndDate.InnerText);
                                }
                                else
                                {

                                    // Convert.ToInt16 limits DemoPeriod to 32767 here. A larger
                                    // value throws OverflowException into the outer catch, and the
                                    // update fails.
                                    TimeSpan t = new TimeSpan((int)Convert.ToInt16(objLicenseInfo.DemoPeriod), 0, 0, 0);
                                    objLicenseInfo.ExpiryDate = DateTime.Now.Add(t);
                                    XmlNodeEndDate.InnerText = objLicenseInfo.ExpiryDate.ToString();
                                }

                                /*----------------------------------------
                                * Get the MAchine ID
                                ------------------------------------------*/
                                if (!string.IsNullOrEmpty(XmlNodeMachineID.InnerText))
                                {
                                    //Get the machine Id
                                    objLicenseInfo.machineID = XmlNodeMachineID.InnerText;
                                }
                                else
                                {
                                    // strLicenseFileName holds the disk serial number here. An
                                    // empty MACHINEID is filled once from it, which binds the
                                    // license to this disk on the first run.
                                    strLicenseFileName = HDDNumber();
                                    // If no serial can be read, MACHINEID stays empty. A FULL
                                    // license then fails CheckHDNumber unless it is a business
                                    // license.
                                    if (!string.IsNullOrEmpty(strLicenseFileName))
                                    {
                                        //Get the machine Id
                                        objLicenseInfo.machineID = strLicenseFileName.Trim();

                                        XmlNodeMachineID.InnerText = objLicenseInfo.machineID;
                                    }
                                }
                                /*----------------------------------------
                                * Check the Version
                                ------------------------------------------*/
                                if (!string.IsNullOrEmpty(XmlNodeVersion.InnerText))
                                {
                                    //Get the Product version
                                    objLicenseInfo.Version = XmlNodeVersion.InnerText;
                                }
                                // The updated XML is saved into the DecryptTemp folder, which the
                                // finally block removes after the license is rebuilt.
                                strUpdatedXML = Path.Combine(strTempFlder, "Updated.xml");
                                //Save the XMl file
                                XmlDoc.Save(strUpdatedXML);
                                
                            }
                            //Encrypt the xml file
                            bool blnEncrypted = objSecurity.EncryptXMLFile(strUpdatedXML);
                            // The license is regenerated only after the XML encrypted
                            // successfully. GenerateLicense returns a file that EncryptLicensFile
                            // then processes.
                            if (blnEncrypted)
                            {
                                CreateXML objCreateXML = new CreateXML();

                                // The regenerated license is written to the executing assembly's
                                // folder, where the next run looks for it.
                                strLicenseFilePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

                                strEncryptedFile = objCreateXML.GenerateLicense(strUpdatedXML, strLicenseFilePath, strClientName);
                                //Encrypt the file
                                strLicenseFileName = objSecurity.EncryptLicensFile(strEncryptedFile);
                                // Success depends only on EncryptLicensFile returning a non-empty
                                // name.
                                if (!string.IsNullOrEmpty(strLicenseFileName))
                                {
                                    blnResult = true;

                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                // Any exception ends the update with false. A message already set before the
                // exception is still passed back to the caller.
                ExceptionLogger.LogError(m_strClassName, "UpdateLicensFile", exp);
            }
            finally
            {
                //Delete all files in the  DecrypeTemp folder and Remove it
                DeleteDecryptFolder(strTempFlder);
            }
            return blnResult;
        }
        /// <summary>
        /// To get the product name from selected license file
        /// </summary>
        /// <param name="p_LicFileName"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal string GetProductName(string p_LicFileName)
        {
            // Decrypts the given license file and returns the trimmed PRODUCTNAME from its XML. It
            // returns null when the file name is empty, decryption yields nothing, or the node is
            // missing. It also replaces objLicenseInfo and m_objSecurityMgr. The DecryptTemp
            // folder is cleared on entry only.
            string strApplicationPath = null;
            string strDecryptedXMLFile = null;
            string strDecryptedFilePath = null;
            string strClientName = null;
            XMLDetails objXML = null;
            // The temporary folder is next to the executing assembly, not next to the license file
            // passed in.
            string strFilePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string strTempFlder = strFilePath + @"\" + "DecryptTemp";
            try
            {
                //Check wheather Decrypt  folder is exist.
                //If so Decrypt folder is delete
                DeleteDecryptFolder(strTempFlder);
                
                //Path of the application.
                strApplicationPath = strFilePath;
                //Get the license file
                if (!string.IsNullOrEmpty(p_LicFileName))
                {
                    // Resets shared state. After this call objLicenseInfo holds only the product
                    // name until UpdateLicensFile runs again.
                    objLicenseInfo = new LicenseInfo();
                    m_objSecurityMgr = new SecurityManager();
                    // Decrypt the license 

                    //DecryptLicensFile
                    strDecryptedXMLFile = m_objSecurityMgr.DecryptLicensFile(p_LicFileName.ToString());
                    // Check wheather the Decrypted file is not empty or null
                    if (!string.IsNullOrEmpty(strDecryptedXMLFile))
                    {
                        /*
                       // Xml File sample. 
                       <GUID>9294039920294</GUID>
                       <PRODUCTNAME></PRODUCTNAME>
                       <DEMOPERIOD></DEMOPERIOD> -- 10 Days 
                       <VERSION></VERSION> -- DEMO, FULL  
                       <MACHINEID></MACHINEID>
                       <STARTDATE></STARTDATE>
                       <CHECKDATE></CHECKDATE> -- Current date time  
                        <RENEWDATE></RENEWDATE>  should be user as End date -- After Installation therefore it can be write as 
                        <ENDDATE></ENDDATE>
                        <PAINDINGDAY></PAINDINGDAY> -- No of days count from the value in demo period 
                        <UNLIMITEDPERIOD></UNLIMITEDPERIOD>
                        <BUSINESSLICENSE></BUSINESSLICENSE>
                        */

                        // Instance of XMLDetails
                        objXML = new XMLDetails();
                        // Read the xml file
                        strDecryptedFilePath = objXML.ReadXMLData();
                        // Check wheather the xml file is not empty or null
                        if (!string.IsNullOrEmpty(strDecryptedFilePath))
                        {
                            // A failed load is logged and leaves an empty document. The product
                            // name lookup then returns null, so the method returns null.
                            XmlDocument XmlDoc = new XmlDocument();
                            try
                            {
                                XmlDoc.Load(strDecryptedFilePath);

                            }
                            catch (Exception exc)
                            {
                                ExceptionLogger.LogError("ValidateLicen", "UpdateLicenFile", exc);
                            }



                            /*----------------------------------------
                            * Get Product Name
                            ------------------------------------------*/
                            XmlNode XmlNodeProductName = XmlDoc.SelectSingleNode("DATA/PRODUCTNAME");
                            if (null != XmlNodeProductName)
                            {
                                //Get the Product name
                                objLicenseInfo.productName = XmlNodeProductName.InnerText;

                                strClientName = XmlNodeProductName.InnerText.Trim();

                            }
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                ExceptionLogger.LogError(m_strClassName, "GetProductName", exp);
            }

            // strClientName stays null unless the product name node was found.
            return strClientName;
        }
        /// <summary>
        /// Delete all files in the  DecrypeTemp folder and Remove it
        /// </summary>
        /// <param name="f_strApplicationPath"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void DeleteDecryptFolder(string f_strApplicationPath)
        {
            // Removes a folder and its contents without throwing. Each file is deleted on its own,
            // so one locked file is logged and the rest are still removed. If the folder does not
            // exist, nothing happens.
            string[] strFilesInDecryptTempFolder;

            try
            {
                //Decrpyted file is exist
                if (Directory.Exists(f_strApplicationPath))
                {
                    strFilesInDecryptTempFolder = Directory.GetFiles(f_strApplicationPath);
                    for (int intFileCount = 0; intFileCount < strFilesInDecryptTempFolder.Length; intFileCount++)
                    {
                        try
                        {
                            File.Delete(strFilesInDecryptTempFolder[intFileCount]);
                        }
                        catch (Exception exp)
                        {
                            ExceptionLogger.LogError("LicenseDetails", "DeleteFile", exp);
                        }
                    }

                    // The recursive delete also removes subfolders. If a file from the loop above
                    // could not be deleted, this call fails and the error is logged by the outer
                    // catch.
                    Directory.Delete(f_strApplicationPath, true);
                    ExceptionLogger.LogInformation("Temp Folder Deleted Successfully!!");

                }
            }
            catch (Exception Exp)
            {
                ExceptionLogger.LogError("LicenseDetails", "DeleteDecrptFolder", Exp);
            }
        }
        #endregion

        #region public method Get XML details from *.lic file

        /// <summary>
        /// Method to retrive value from *.Lic file
        /// </summary>
        /// <param name="p_strSourcesLicenseFilePath"></param>
        /// <returns> DecryptedXMLFile</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetXMLDetails(string p_strSourcesLicenseFilePath)
        {
            // Decrypts the license at the given path and returns the XML path from ReadXMLData, or
            // null on failure. It leaves m_objSecurityMgr set for a following CreateFullVersion
            // call.
            string strDecryptedXMLFile = null;
            string strDecryptedLicensFile = null;
            string file = Path.GetDirectoryName(p_strSourcesLicenseFilePath);
            // The work folder here is next to the supplied license file, not next to the executing
            // assembly.
            string strTemplDecryptFlder = file + @"\" + "DecryptTemp";
            try
            {
                // Clears leftovers in that folder before decrypting into it.
                DeleteDecryptFolder(strTemplDecryptFlder);
                //Create instance of LicensInformation
                objLicenseInfo = new LicenseInfo();
                m_objSecurityMgr = new SecurityManager();
                // Decrpt the license file
                strDecryptedLicensFile = m_objSecurityMgr.DecryptLicensFile(p_strSourcesLicenseFilePath);
                // Check wheather the decrypted file is not empty or null
                if (!string.IsNullOrEmpty(strDecryptedLicensFile))
                {
                    // Create instance of XML details
                    objXMLDetails = new XMLDetails();
                    // Read the xml file
                    strDecryptedXMLFile = objXMLDetails.ReadXMLData();
                }
            }
            catch (Exception exp)
            {
                // On error the method returns whatever path was obtained before the exception,
                // usually null.
                ExceptionLogger.LogError(m_strClassName, "GetXMLDetails", exp);
            }
            // Return the Decrypted XML file
            return strDecryptedXMLFile;
        }

        /// <summary>
        /// Rewrites a decrypted license XML into a new license written to p_strDestPath. It sets a
        /// new GUID, the given period in DEMOPERIOD and PAINDINGDAY, DEMO or FULL in VERSION, and
        /// optional YES flags. It clears STARTDATE, ENDDATE and CHECKDATE so the first
        /// UpdateLicensFile run fills them. Call GetXMLDetails first so m_objSecurityMgr is set. In
        /// all cases the folder holding the XML is deleted afterwards, together with every file in
        /// it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CreateFullVersion(bool f_blnExtendedDemo,bool f_blnUnLimitedPeriodFullVer, bool f_blnBusinessLicense, string p_strDcrptedLicensXMlFilePath, int p_intLicenPeriod, string p_strDestPath, out string p_ProductName)
        {

            string strDecryptedXMLFile = null;
            string strEncryptedFile = null;
            string strClientName = null;
            bool blnResult = false;
            p_ProductName = null;
            // Taken before the null check. Path.GetDirectoryName returns null for a null path, and
            // the finally block then has no folder to delete.
            string file = Path.GetDirectoryName(p_strDcrptedLicensXMlFilePath);
            try
            {
                //Create instance of LicensInformation
                objLicenseInfo = new LicenseInfo();
                // Check wheather the decrypted file is not empty or null
                if (!string.IsNullOrEmpty(p_strDcrptedLicensXMlFilePath))
                {
                    // Xml Document object
                    XmlDocument XmlDoc = new XmlDocument();
                    // Try to load the xml file
                    try
                    {
                        // A failed load is logged and leaves an empty document. Every guarded
                        // lookup below is then skipped, and an XML without those fields is still
                        // saved.
                        XmlDoc.Load(p_strDcrptedLicensXMlFilePath);
                    }
                    // Catch the exception while loading the xml file 
                    catch (Exception exp)
                    {
                        ExceptionLogger.LogError("Licensedetails", "CreateFullVersion", exp);
                    }
                    /*----------------------------------------
                  * Get GUID
                  ------------------------------------------*/
                    XmlNode XmlNodeGUID = XmlDoc.SelectSingleNode("DATA/GUID");
                    if (null != XmlNodeGUID)
                    {
                        // A new GUID means ValidateLicenseFile finds no JobTable row for the new
                        // license. It therefore adds a fresh row with new start and end dates
                        // instead of reusing the old period.
                        Guid gid = Guid.NewGuid();
                        XmlNodeGUID.InnerText = gid.ToString();
                    }
                    /*----------------------------------------
                    * Get the Product name
                    ------------------------------------------*/
                    XmlNode XmlNodeProductName = XmlDoc.SelectSingleNode("DATA/PRODUCTNAME");
                    // If the product name is missing or empty, p_ProductName stays null and a null
                    // client name is passed to GenerateLicense.
                    if (null != XmlNodeProductName && !string.IsNullOrEmpty(XmlNodeProductName.InnerText))
                    {
                        objLicenseInfo.productName = XmlNodeProductName.InnerText;

                        strClientName = XmlNodeProductName.InnerText.Trim();

                        p_ProductName = strClientName;
                    }

                    /*----------------------------------------
                    * Get the Demo Period
                    ------------------------------------------*/
                    XmlNode XmlNodeDemoPeriod = XmlDoc.SelectSingleNode("DATA/DEMOPERIOD");

                    if (null != XmlNodeDemoPeriod)
                    {
                        //Get the demo - full version
                        objLicenseInfo.DemoPeriod = p_intLicenPeriod.ToString();
                        // The same period goes into DEMOPERIOD and PAINDINGDAY. On the first
                        // UpdateLicensFile run the stored pending days are used as the remaining
                        // days. For example, 365 gives 365 remaining days and an end date 365 days
                        // after that run.
                        XmlNodeDemoPeriod.InnerText = p_intLicenPeriod.ToString();

                    }
                    /*----------------------------------------
                    * Get the Installation date
                    ------------------------------------------*/
                    XmlNode XmlNodeStartDate = XmlDoc.SelectSingleNode("DATA/STARTDATE");

                    if (null != XmlNodeStartDate)
                    {
                        // An empty STARTDATE makes UpdateLicensFile take its first-run branch and
                        // set the install date to the time it runs.
                        XmlNodeStartDate.InnerText = string.Empty;
                    }
                    /*----------------------------------------
                   * Get the Painding day
                   ------------------------------------------*/
                    XmlNode XmlNodePaindingDay = XmlDoc.SelectSingleNode("DATA/PAINDINGDAY");

                    //Check the painding day is not empty
                    if (null != XmlNodePaindingDay)
                    {
                        // PAINDINGDAY also caps later recalculations in UpdateLicensFile, so
                        // remaining days start at this period.
                        XmlNodePaindingDay.InnerText = p_intLicenPeriod.ToString();
                        
                    }
                    /*----------------------------------------
                    * Get the End Date
                    ------------------------------------------*/
                    XmlNode XmlNodeEndDate = XmlDoc.SelectSingleNode("DATA/ENDDATE");
                    if (null != XmlNodeEndDate)
                    {


                        // An empty ENDDATE makes the next UpdateLicensFile set the expiry to now
                        // plus DEMOPERIOD days.
                        XmlNodeEndDate.InnerText = string.Empty;
                    }

                    /*----------------------------------------
                    * Get the Version
                    ------------------------------------------*/
                    XmlNode XmlNodeVersion = XmlDoc.SelectSingleNode("DATA/VERSION");
                    //Check the Full Version
                    if (null != XmlNodeVersion)
                    {

                        // The period above is used either way. This flag only chooses whether
                        // IsFullVersion treats the license as DEMO or FULL.
                        if (f_blnExtendedDemo)
                        {
                            objLicenseInfo.Version = "DEMO";
                                //Get the Product version
                            XmlNodeVersion.InnerText = "DEMO";
                            
                        }
                        else
                        {
                            // FULL licenses also have to pass CheckHDNumber in IsFullVersion.
                            objLicenseInfo.Version = "FULL";

                            XmlNodeVersion.InnerText = "FULL";
                        }
                    }
                    /*----------------------------------------
                     * Check the Unlimited Period
                     ------------------------------------------*/
                        if (f_blnUnLimitedPeriodFullVer)
                    {
                        // When the flag is false, any value already in UNLIMITEDPERIOD is left
                        // unchanged.
                        XmlNode XmlNodeUnLimiterPeriod = XmlDoc.SelectSingleNode("DATA/UNLIMITEDPERIOD");

                        if (null != XmlNodeUnLimiterPeriod)
                        {
                               // Set the information as it is a Unlimited period
                            XmlNodeUnLimiterPeriod.InnerText = "YES";
                           
                        }
                    }

                    /*----------------------------------------
                     * Check the Buz License
                     ------------------------------------------*/
                    if (f_blnBusinessLicense)
                    {
                        // YES here becomes LicenseType in UpdateLicensFile, and CheckHDNumber then
                        // accepts any machine.
                        XmlNode XmlNodeBuzLicense = XmlDoc.SelectSingleNode("DATA/BUSINESSLICENSE");

                        if (null != XmlNodeBuzLicense)
                        {
                            // Set the information as it is a business license
                            XmlNodeBuzLicense.InnerText = "YES";
                        }
                    }
                    /*----------------------------------------
                   * Get the Effected Date
                   ------------------------------------------*/
                    XmlNode XmlNodeEffectedDate = XmlDoc.SelectSingleNode("DATA/CHECKDATE");
                    if (null != XmlNodeEffectedDate)
                    {

                        // An empty CHECKDATE skips the date-rollback test on the next update,
                        // which just stamps the current time.
                        XmlNodeEffectedDate.InnerText = string.Empty;
                    }

                    // Updated.xml is saved into the same folder as the decrypted XML, which the
                    // finally block deletes once the license has been generated.
                    strDecryptedXMLFile = Path.Combine(file, "Updated.xml");
                    // Creates the folder when it is missing, so the save does not fail on a path
                    // that was already removed.
                    if (!Directory.Exists(file))
                        Directory.CreateDirectory(file);
                    //Save the XMl file
                    XmlDoc.Save(strDecryptedXMLFile);

                    //Encrypt the file
                    bool blnEncrypted = m_objSecurityMgr.EncryptXMLFile(strDecryptedXMLFile);
                    // Check the Result
                    if (blnEncrypted)
                    {
                        // Create Instance of CreateXMl
                        CreateXML objXML = new CreateXML();
                        //Generate the Lic file
                        strEncryptedFile = objXML.GenerateLicense(strDecryptedXMLFile, p_strDestPath, strClientName);
                        //Encrypt the file
                        strDecryptedXMLFile = m_objSecurityMgr.EncryptLicensFile(strEncryptedFile);
                        // Success depends only on EncryptLicensFile returning a non-empty name.
                        // p_ProductName may already be set even when the result is false.
                        if (!string.IsNullOrEmpty(strDecryptedXMLFile))
                        {
                            blnResult = true;

                        }
                    }
                }
            }
           

            catch (Exception exp)
            {
                // On error the result stays false. p_ProductName keeps any value set before the
                // failure.
                ExceptionLogger.LogError(m_strClassName, "UpdateLicensFile", exp);
            }
            finally
            {
                //Delete all files in the  DecrypeTemp folder and Remove it
                DeleteDecryptFolder(file);
            }
            // Returned after the finally block has removed the working folder.
            return blnResult;
        }

        #endregion

        #region Private Member Functions

        /// <summary>
        /// Method to get serial number for C Drive
        /// </summary>
        /// <returns>strSerialNo</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string HDDNumber()
        {

            // Returns the disk serial from HDDSerialNumber.getSerialNumber, or null when that call
            // throws. Callers treat null or empty as "no serial".
            string strSerialNo = null;
            try
            {
                HDDSerialNumber objHDD = new HDDSerialNumber();

                strSerialNo = objHDD.getSerialNumber();

            }
            catch (Exception exp)
            {
                //Custom exception log

                ExceptionLogger.LogError("ValidateLicens", "HDDNumber", exp);
            }
            return strSerialNo;
        }
        #endregion


        #region public member functions

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetRemainingDayForExpiration()
        {
            // Returns the remaining days from the last UpdateLicensFile or ValidateLicenseFile
            // run. Negative values are reported as 0. If objLicenseInfo has not been filled, the
            // error is logged and 0 is returned.
            int strReminDays = 0;

            String strLicenseFilePath = null;
            try
            {
                if (objLicenseInfo.RemainingDays >= 0)
                {
                    strReminDays = objLicenseInfo.RemainingDays;
                }
            }
            catch (Exception exp)
            {
                //Custom exception log
                ExceptionLogger.LogError("LicenseDetails", "RemainingDayForExpiration", exp);
            }
            return strReminDays;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public DateTime GetProductInstalledDate()
        {

            // The fallback is the current time. It is returned when reading the shared license
            // info throws, for example before any method has filled it.
            DateTime lstrInstallationDate = DateTime.Now;

            String strLicenseFilePath = null;
            try
            {
                // Gives the install date stored by the last UpdateLicensFile run, which is
                // STARTDATE or the time of the first run.
                lstrInstallationDate = objLicenseInfo.InstalledDate;
                
            }
            catch (Exception exp)
            {
                //Custom exception log
                ExceptionLogger.LogError("LicenseDetails", "RemainingDayForExpiration", exp);
            }
            return lstrInstallationDate;
        }
        /// <summary>
        /// Method to check wether the full version
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public LicenseStatus IsFullVersion()
        {
            // UpdateLicensFile must run first because it fills objLicenseInfo, which
            // ValidateLicenseFile and the version checks below read.
            string strMessage = null;
            bool blnUpdateLicensFile = UpdateLicensFile(out strMessage);
            // ValidateLicenseFile runs even when the update failed. Its result is replaced by the
            // branches below.
            LicenseStatus status = ValidateLicenseFile();
            try
            {
                //If license file is tempared
                if (!string.IsNullOrEmpty(strMessage))
                {
                    // The rollback message takes priority over every other outcome, even when the
                    // update itself succeeded.
                    status = LicenseStatus.InvalidLicense;
                }
                
                else if (!blnUpdateLicensFile && string.IsNullOrEmpty(strMessage))
                {
                    //Proble while updating license file
                    status = LicenseStatus.UnableToUpdateLicensFile;
                }

                else if (LicenseStatus.ValidLicense == status && objLicenseInfo.Version.ToUpper() == "DEMO")
                {
                    //is a Demo version
                    status = LicenseStatus.DemoVersion;
                }
                else if (LicenseStatus.ValidLicense == status && objLicenseInfo.Version.ToUpper() == "FULL")
                {
                    // A valid FULL license is accepted only when the machine check passes. For
                    // example, if MACHINEID holds a serial from another disk and there is no
                    // business license, the result is InvalidLicense.
                    if (!CheckHDNumber())
                    {
                        status = LicenseStatus.InvalidLicense;
                    }
                    else
                    {
                        status = LicenseStatus.FullVersion;
                    }
                }
                else if (LicenseStatus.LicenseExpired == status && objLicenseInfo.Version.ToUpper() == "DEMO")
                {
                    // An expired license whose version is neither DEMO nor FULL stays
                    // LicenseExpired and goes through the last branch.
                    status = LicenseStatus.DemoVersionExpired;
                }
                else if (LicenseStatus.LicenseExpired == status && objLicenseInfo.Version.ToUpper() == "FULL")
                {
                    status = LicenseStatus.FullVersionExpired;
                }

                else if(! CheckHDNumber())
                {
                    status = LicenseStatus.InvalidLicense;
                }

            }
            catch (Exception exp)
            {
                ExceptionLogger.LogError("LicenseDetails", "IsFullVersion", exp);
            }
            return status;
        }


        /// <summary>
        /// Looks up the current license GUID in the JobTable data. If a row exists, the status
        /// comes from comparing now with that row's stored start and end dates. If none exists, a
        /// row is added from objLicenseInfo and saved, and the result is ValidLicense. Errors are
        /// logged and give ValidLicense or the last status computed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private LicenseStatus ValidateLicenseFile()
        {
            LicenseStatus LicenStatus = LicenseStatus.ValidLicense;
            string strGuid = null;
            JobTable objJobTab = new JobTable();
            DataTable dtSource = null;
            DateTime dtpStartDate = DateTime.Now;
            DateTime dtpEndDate = DateTime.Now;
            try
            {
                // A license without a GUID skips the lookup and counts as ValidLicense.
                if (objLicenseInfo.LicenseGuid != null && objLicenseInfo.InstalledDate != null && objLicenseInfo.ExpiryDate != null)
                {

                    strGuid = objLicenseInfo.LicenseGuid;
                    dtSource = objJobTab.GetJobDetail();
                    // Single quotes in the GUID are doubled so the value stays one quoted literal
                    // in the DataTable filter expression.
                    DataRow[] foundRows = dtSource.Select("Id='" + strGuid.Replace("'", "''") + "'");

                    if (foundRows.Length > 0)
                    {
                        // When several rows match, each one overwrites the status, so the last row
                        // decides.
                        foreach (DataRow dr in foundRows)
                        {
                            object[] foundObject = dr.ItemArray;
                            // Columns 1 and 2 of the row are read by position as start and end
                            // date, matching the StartDate and EndDate columns filled by name
                            // below.
                            dtpStartDate = Convert.ToDateTime(foundObject[1]);
                            dtpEndDate = Convert.ToDateTime(foundObject[2]);

                            LicenStatus = ComapareDate(dtpStartDate, dtpEndDate);
                        }
                    }
                    // Is new wizrard
                    else
                    {
                        // This is the first time this GUID is seen. The dates from
                        // UpdateLicensFile become the stored period, so later changes to the XML
                        // dates do not move the checked period.
                        DataRow newRow = dtSource.NewRow();
                        newRow["Id"] = strGuid;
                        newRow["StartDate"] = objLicenseInfo.InstalledDate;
                        newRow["EndDate"] = objLicenseInfo.ExpiryDate;
                        dtSource.Rows.Add(newRow);
                        objJobTab.SaveJobDetail(dtSource);
                    }
                }
            }
            catch (Exception exp)
            {
                ExceptionLogger.LogError(m_strClassName, "ValidateLicenseFile", exp);
            }
            return LicenStatus;
        }



        /// <summary>
        /// Compares now with the stored period. Inside the period, the result is ValidLicense if
        /// recalculated remaining days are above zero, else LicenseExpired. After the end date it
        /// is LicenseExpired. Before both dates, which a clock set back would cause, it is
        /// InvalidLicense. Any other combination, such as now equal to only one bound, is
        /// ValidLicense.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private LicenseStatus ComapareDate(DateTime P_StartDate, DateTime P_EndDate)
        {
            try
            {
                DateTime curDate = DateTime.Now;
                int resStart = DateTime.Compare(curDate, P_StartDate);
                int resEnd = DateTime.Compare(curDate, P_EndDate);
                int intRemainDays = 0;

                // Example: start 10 days ago, end 20 days ahead, DemoPeriod 30 and positive stored
                // days give 20 remaining days, so ValidLicense.
                if ((resStart > 0) && (resEnd < 0))
                {
                    //Valid period
                    intRemainDays = CalCulateRemainingDays(P_StartDate);
                    if (intRemainDays > 0)
                        return LicenseStatus.ValidLicense;
                    else
                        return LicenseStatus.LicenseExpired;
                }

                else if ((resStart == 0) && (resEnd == 0))
                {
                    //Valid period
                    intRemainDays = CalCulateRemainingDays(P_StartDate);
                    if (intRemainDays > 0)
                        return LicenseStatus.ValidLicense;
                    else
                        return LicenseStatus.LicenseExpired;
                }

                else if ((resStart > 0) && (resEnd > 0))
                {
                    //Expiry date is before to end date
                    CalCulateRemainingDays(P_StartDate);
                    // The remaining-days call still runs here because it updates
                    // objLicenseInfo.RemainingDays, which GetRemainingDayForExpiration reports.
                    return LicenseStatus.LicenseExpired;
                }

                else if ((resStart < 0) && (resEnd < 0))
                {
                    //Incase of entering invalid installation date like 1/1/2008
                    //System licen to invalid
                    CalCulateRemainingDays(P_StartDate);
                    // Now is earlier than the start date, for example after the clock was set
                    // back. The license is treated as invalid instead of expired.
                    return LicenseStatus.InvalidLicense;
                }

                else
                {
                    return LicenseStatus.ValidLicense;
                }
            }
            catch (Exception exp)
            {
                ExceptionLogger.LogError(m_strClassName, "ComapreDate", exp);
            }
            // Reached only when an exception was caught above. Failures in this method count as a
            // valid license.
            return LicenseStatus.ValidLicense;
        }

        /// <summary>
        /// Computes DemoPeriod minus the whole days since the given date and stores it in
        /// objLicenseInfo.RemainingDays. This happens only when the stored remaining days are still
        /// positive. Once they reach 0 or below, they are clamped to 0 and 0 is returned, so an
        /// exhausted count stays exhausted.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int CalCulateRemainingDays(DateTime P_InstalledDate)
        {
            int intCalNoOfDays = 0;
            try
            {


                // Convert.ToInt32 rounds to the nearest whole day, so 10.4 days counts as 10 and
                // 10.6 days as 11.
                int intDaysUsed = Convert.ToInt32((DateTime.Now - P_InstalledDate).TotalDays);
                int intNoOfDays = (Convert.ToInt32(objLicenseInfo.DemoPeriod)) - intDaysUsed;

                if ((objLicenseInfo.RemainingDays) > 0)
                {
                    // The new value may be negative. For example, DemoPeriod 30 and 35 days used
                    // store and return -5, and ComapareDate then reports LicenseExpired.
                    objLicenseInfo.RemainingDays = intNoOfDays;
                    intCalNoOfDays = intNoOfDays;
                }
                else
                {
                    objLicenseInfo.RemainingDays = 0;
                    intNoOfDays = 0;
                }

            }
            catch (Exception exp)
            {
                ExceptionLogger.LogError(m_strClassName, "CalCulateRemainingDays", exp);
            }
            return intCalNoOfDays;
        }

        /// <summary>
        /// Check the HD number and the retrive number
        /// </summary>
        /// <returns>True while machine ID and physical ID matching</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CheckHDNumber()
        {
            // Returns true for a business license, or when the stored MACHINEID equals the trimmed
            // current disk serial by exact, case-sensitive comparison. It returns false when no
            // serial can be read or an error occurs.
            bool blnHDNUmber = false;
            try
            {
                //if Buz licen becomes access automatically and no need to check the HD number anymore. because, this is the hypothesis case
                if (objLicenseInfo.LicenseType == "YES")
                {
                    // LicenseType is YES only for business licenses, which are accepted on any
                    // machine without reading the disk serial.
                    blnHDNUmber = true;
                    return blnHDNUmber;
                }

                string strSerialNo = HDDNumber();
                if(!string.IsNullOrEmpty(strSerialNo))
                {
                // The stored machine ID was trimmed when written by UpdateLicensFile, so only the
                // current serial needs trimming before the comparison.
                if (objLicenseInfo.machineID == strSerialNo.Trim())
                    blnHDNUmber = true;
                }

            }
            catch (Exception exp)
            {
                ExceptionLogger.LogError("LicenseDetails", "CheckHDNumber", exp);
            }
            return blnHDNUmber;
        }


        #endregion public member functions
    }
}
