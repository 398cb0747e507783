/*
 * Builds iCalendar (.ics) text for one appointment and either writes it to a file or returns it as
 * UTF-8 bytes. AddItem, str_CreateICSText and mainitem put together the same run of VCALENDAR,
 * VTIMEZONE and VEVENT lines from the appointment in m_objAppoitment, using private get*Data
 * helpers that each return one block of property lines, or an empty string or null when there is
 * nothing to emit. The two file-writing paths pick an unused file name with saveICS and write the
 * header, summary and attachments in a first addToFile call, then append the remaining properties
 * in a second. AddFolder and CreateFolder rebuild a folder's backslash-separated path under the
 * destination folder. Every helper reads and writes shared instance fields, including METHOD_NAME,
 * so one instance should serve one call at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TORTEZA.SysMessagingItems;
using TORTEZA.MessagingHelper;
using System.IO;
using Logger;
using System.Runtime.CompilerServices;
using ICSWriter;

namespace TORTEZA.ICSWriter
{
    /// <summary>
    /// Derives from ICSWriter and overrides its AddFolder, AddItem and Release members; the
    /// conversion itself is driven by the appointment and path fields below.
    /// </summary>
    public class ConvertToICS : ICSWriter
    {
        //Declare place holders
        AppointmentItem m_objAppoitment = null;
        /// <summary>
        /// Output file name including ".ics". It is set by the two-argument constructor or by
        /// AddItem and stays empty otherwise.
        /// </summary>
        string m_strIcsFileNameWithExt = "";
        public GenericMessageItem objGenericMsgItem = null;
        /// <summary>
        /// Root folder under which AddFolder nests folders and AddItem saves files. It is null
        /// unless the path constructor or AddItem has set it, and AddFolder needs it: with null,
        /// its TrimEnd call throws and the error is only logged.
        /// </summary>
        string m_DestinationFolderPath = null;

        /// <summary>
        /// One logger shared by every instance, created once by the static constructor, so it
        /// exists before any instance method logs.
        /// </summary>
        public static ExceptionLogger m_objLogFile = null;
        /// <summary>
        /// Label passed as the class name to every LogError call in this class.
        /// </summary>
        public string CLASS_NAME = "ZipFile Class";
        /// <summary>
        /// Every method overwrites this on entry except AddFolder, which shadows it with a local.
        /// Because helpers overwrite it too, a caller that logs after a helper has returned reports
        /// the helper's name.
        /// </summary>
        public string METHOD_NAME = "";

        /// <summary>
        /// The static constructor runs once, before the first instance is created or any static
        /// member is used, which guarantees m_objLogFile is set for all logging below.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static ConvertToICS()
        {
            //SettingUp LogFile
            m_objLogFile = new ExceptionLogger("TORTEZA.OLMReader");                    
        }

        /// <summary>
        /// constructor accepting the appointment to convert
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ConvertToICS(AppointmentItem p_objAppoitment)
        {
            METHOD_NAME = "ConvertToICS";
            try
            {
                // A null appointment is rejected with ICSWriterException(ObjectNull). Any other
                // exception is logged, the constructor returns normally, and m_objAppoitment stays
                // null.
                if (p_objAppoitment != null)
                {
                    m_objAppoitment = p_objAppoitment;
                }
                else
                {
                    throw new ICSWriterException(ICSErrorCode.ObjectNull);
                }
            }
            catch (ICSWriterException exp)
            {
                // This clause lets the null-appointment error reach the caller; without it, the
                // general handler below would catch it, log it and swallow it.
                throw exp;
            }
            catch (Exception e)
            {
                // After logging, the object is still created, with whatever state was set before
                // the failure.
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, "ConvertToICS class -> ConvertToICS() : " + e.Message);
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, "Stack Strace :: " + e.StackTrace);
            }
        }

        /// <summary>
        /// Overloaded constructor to accept destination path
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ConvertToICS(string p_DestinationPath)
        {
            // Starts with an empty appointment and file name; AddItem later replaces both with
            // values taken from its CreateParams.
            m_objAppoitment = new AppointmentItem();
            m_strIcsFileNameWithExt = "";
            // Kept as the root that AddFolder and AddItem build on.
            m_DestinationFolderPath = p_DestinationPath;
        }

        /// <summary>
        /// Overloaded constructor 2
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ConvertToICS(AppointmentItem p_objAppoitment, string p_strIcsFileNameWithExt)
        {
            METHOD_NAME = "ConvertToICS";
            try
            {
                if (p_objAppoitment != null)
                {
                    m_objAppoitment = p_objAppoitment;
                    // The file name is copied only when it is non-empty; otherwise the field keeps
                    // its initial empty string.
                    if (!(String.IsNullOrEmpty(p_strIcsFileNameWithExt)))
                    {
                        m_strIcsFileNameWithExt = p_strIcsFileNameWithExt;
                    }
                }
                else
                {
                    throw new ICSWriterException(ICSErrorCode.ObjectNull);
                }
            }
            catch (ICSWriterException exp)
            {
                // Same as in the single-argument constructor: ObjectNull propagates, while other
                // errors are only logged.
                throw exp;
            }
            catch (Exception e)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, "ConvertToICS class -> ConvertToICS() : " + e.Message);
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, "Stack Strace :: " + e.StackTrace);
            }
        }

        // Recreates the folder path below the destination folder
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool AddFolder(Folder p_objFolder)
        {
            // This local hides the instance field, so every log line written here says "AddFolder"
            // even after CreateFolder has run.
            string METHOD_NAME = "AddFolder";
            // Holds the result of the last CreateFolder call only. Once one level fails,
            // CreateFolder returns null and the next Path.Combine(null, ...) throws inside
            // CreateFolder, so every deeper level fails as well and the method returns false.
            bool success = false;
            string[] foldernames = null;
            try
            {
                if (p_objFolder != null)
                {
                    try
                    {
                        if (!String.IsNullOrEmpty(p_objFolder.m_folderPath))
                        {
                            //Remove the last slash if any
                            foldernames = p_objFolder.m_folderPath.Trim('\\').Split('\\');
                            // For a folder path such as "\Mailbox\Inbox\", the Trim and Split
                            // above give {"Mailbox","Inbox"}. Building starts at the destination
                            // root with any trailing backslash removed, then each name is cleaned
                            // and added one level deeper.
                            string strNewFolderName = m_DestinationFolderPath;
                            strNewFolderName = strNewFolderName.TrimEnd('\\');
                            // Each iteration feeds the path returned by the previous one. For root
                            // "C:\Out", the steps give "C:\Out\Mailbox" and then
                            // "C:\Out\Mailbox\Inbox". An empty segment from a doubled backslash
                            // cleans to "", and Path.Combine(path, "") returns path unchanged.
                            for (int iCounter = 0; iCounter < foldernames.Length; iCounter++)
                            {
                                string strTemp = "";
                                try
                                {
                                    // RemoveInvalidCharsFromFileName turns any backslash inside a
                                    // name into '_', so a cleaned segment never adds extra
                                    // nesting.
                                    strTemp = RemoveInvalidCharsFromFileName(foldernames[iCounter]);
                                    //Create directory at location
                                    strNewFolderName = CreateFolder(strNewFolderName, strTemp, out success); 
                                }
                                catch (Exception exp) 
                                {
                                    // A failing segment is logged and the loop moves on to the
                                    // next one, which is then built on the path CreateFolder
                                    // returned.
                                    m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, exp.Message);
                                }
                            }
                        }
                        else
                        {
                            // With an empty folder path nothing is created and the method returns
                            // false.
                            m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, "Folder Path Is null");
                        }
                    }
                    catch (Exception e) 
                    {
                        m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, e.Message);
                    }
                }
                else
                {
                    // A null folder is logged and returns false straight away; the finally block
                    // still runs.
                    m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, "ConvertToICS class -> AddFolder() : Invalid Folder Path");
                    return success;
                }
            }
            catch (Exception)
            {
            }
            finally 
            {
                // Setting the parameter and the array to null only drops this method's own
                // references; the caller's Folder object and variable are unchanged.
                p_objFolder = null;
                foldernames = null;
            }
            // Returns true only if the deepest CreateFolder call reported success.
            return success;
        }

        /// <summary>
        /// Combines the parent path and the name, creates that directory if it does not exist, and
        /// returns the combined path. For example ("C:\Out", "Inbox") gives "C:\Out\Inbox".
        /// FolderCreated is true both when the directory was created and when it already existed.
        /// Any exception, including a null parent path, is logged and leaves null and false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal string CreateFolder(string PathToCreateFolderIn, string FolderName, out bool FolderCreated)
        {
            string strNewFolderPath = null;
            FolderCreated = false;
            try
            {
                string strPath = Path.Combine(PathToCreateFolderIn, FolderName);

                //create folder at new location
                if (!Directory.Exists(strPath))
                {
                    Directory.CreateDirectory(strPath);
                    strNewFolderPath = strPath;
                    FolderCreated = true;
                }
                else
                {
                    strNewFolderPath = strPath;
                    FolderCreated = true;
                }
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, "CreateFolder", exp.Message);
            }
            finally 
            {
                // These assignments run after the return value has been computed and do not affect
                // the caller's strings.
                PathToCreateFolderIn = null;
                FolderName = null;
            }
            return strNewFolderPath;
        }
        
        /// <summary>
        /// Saves the appointment carried in p_objItems as a .ics file in
        /// p_objItems.DestinationFolderPath. It returns true when both writes finish and false when
        /// a general exception was logged. PathNull and ObjectNull errors are thrown to the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool AddItem(Folder p_objFolder, TORTEZA.Writer.CreateParams p_objItems)
        {
            // Log label for this method; the helpers called below overwrite it.
            METHOD_NAME = "CreateICSText";
            string strPath = null;
            // These lines run before the try block, so a null p_objFolder or CreateParams throws
            // NullReferenceException straight to the caller instead of being logged.
            string oldfolderpath = p_objFolder.m_folderPath;
            string strtmpfolder = p_objFolder.m_strMailboxName + @"\" + p_objFolder.m_strFolderName;
            // The caller's Folder is changed to "mailbox\folder name" and is not restored. The old
            // path is kept only for the non-empty check below.
            p_objFolder.m_folderPath = strtmpfolder;
            m_DestinationFolderPath = p_objItems.DestinationFolderPath;
            // The file name is cleaned and cut to 250 characters before ".ics" is added. For
            // example, "Team: sync" becomes "Team_ sync.ics", because ':' is an invalid file-name
            // character on Windows. A null name throws from Replace outside the try.
            m_strIcsFileNameWithExt = RemoveInvalidCharsFromFileName(p_objItems.DestinationFileNameWithoutExtension);
            m_strIcsFileNameWithExt += ".ics";
            try
            {
                // A generic item that is not an AppointmentItem makes the cast throw; the general
                // handler then logs it and returns false. A null item casts to null and leads to
                // ObjectNull.
                m_objAppoitment = (AppointmentItem)p_objItems.objGenericMsgItem;
                if (m_objAppoitment != null)
                {
                    // Only the original folder path is tested here: an empty one raises PathNull,
                    // even though the path just assigned to the folder is not empty.
                    if (!String.IsNullOrEmpty(oldfolderpath))
                    {
                        //Save .ICS file
                        strPath = saveICS(m_DestinationFolderPath +@"\"+ m_strIcsFileNameWithExt);

                        // The full file path is the destination folder, a backslash and the file
                        // name. saveICS may add a counter to it when that file exists, or return
                        // null on failure; a null path makes the first addToFile throw, and that
                        // ends in false. The header has VERSION:2.0 and METHOD:PUBLISH and one
                        // VTIMEZONE with a single STANDARD block, whose TZOFFSETFROM and
                        // TZOFFSETTO come from the appointment's start and end offsets.
                        string strContent = "BEGIN:VCALENDAR\r\n" + "PRODID:-//Microsoft Corporation//Outlook 12.0 MIMEDIR//EN\r\nVERSION:2.0\r\n\n" + "METHOD:PUBLISH\r\n" +
                            "X-MS-OLK-FORCEINSPECTOROPEN:TRUE\r\n" + "BEGIN:VTIMEZONE\r\nTZID:" + m_objAppoitment.TimeZone + "\r\nBEGIN:STANDARD\r\n"
                            + "DTSTART:16010101T000000\r\nTZOFFSETFROM:" + m_objAppoitment.StartTimeZoneOffset + "\r\nTZOFFSETTO:" + m_objAppoitment.EndTimeZoneOffset + "\r\n"
                            + "END:STANDARD\r\n" + "END:VTIMEZONE\r\n" + "BEGIN:VEVENT\r\n";

                        //get details
                        strContent += getSubjectData();
                        // The first addToFile call creates the file with the header, SUMMARY and
                        // ATTACH lines. The string is then emptied, so the second write holds only
                        // the properties that follow and the file ends up with both parts in
                        // order.
                        strContent += getAttchmentData();
                        
                        //Adding to .ICS file  - as new
                        addToFile(strPath, strContent);
                        
                        //appending generic details
                        strContent = string.Empty;
                        // The attendee block opens with a line break, so the file has an empty
                        // line between the attachments and the ATTENDEE lines.
                        strContent += getAttendeeData();
                        try
                        {
                            // Each optional property has its own try block, so a failure reading
                            // one is logged and the rest of the event is still written.
                            if (!String.IsNullOrEmpty(m_objAppoitment.Categories))
                            {
                                strContent += "CATEGORIES:" + m_objAppoitment.Categories + "\r\n";
                            }
                        }
                        catch (Exception exp)
                        {
                            m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, "ConvertToICS class -> CreateICSText() : " + exp.Message);
                            m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, "Stack Strace :: " + exp.StackTrace);
                        }

                        try
                        {
                            // The code compares the text form of Sensitivity with "0". Value 0
                            // gives CLASS:PUBLIC; any other value, such as 2, gives CLASS:PRIVATE.
                            if ((m_objAppoitment.Sensitivity.ToString()).Equals("0"))
                            {
                                strContent += @"CLASS:PUBLIC" + "\r\n";
                            }
                            else
                            {
                                strContent += @"CLASS:PRIVATE" + "\r\n";
                            }
                        }
                        catch (Exception exp)
                        {
                            m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, "ConvertToICS class -> CreateICSText() : " + exp.Message);
                            m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, "Stack Strace :: " + exp.StackTrace);
                        }

                        //check for creation date
                        if (m_objAppoitment.Start != DateTime.MinValue)
                        {
                            // CREATED uses the start time with its start time-zone ID and local
                            // digits without "Z". It is skipped when Start is DateTime.MinValue.
                            strContent += "CREATED;TZID=" + m_objAppoitment.StartTimeZone + ":" + changeDatetimeFormat(m_objAppoitment.Start, false) + "\r\n";
                        }

                        //get details
                        strContent += getBodyData();
                        // The DTEND, DTSTAMP and DTSTART lines come from getTimeData; see that
                        // method for all-day and timed output.
                        strContent += getTimeData();
                        // LOCATION is written even when it is empty; the value is not escaped.
                        strContent += "LOCATION:" + m_objAppoitment.Location + "\r\n";
                        strContent += getChairData();
                        // For an appointment that does not recur this returns null, and adding
                        // null to a string adds nothing.
                        strContent += getReccurringData();
                        strContent += "TRANSP:OPAQUE\r\n";
                        // Importance is written in its default ToString form. The remaining lines
                        // are fixed constants.
                        strContent += "X-MICROSOFT-CDO-IMPORTANCE:" + m_objAppoitment.Importance + "\r\n" + "X-MICROSOFT-DISALLOW-COUNTER:FALSE\r\n" + "X-MS-OLK-ALLOWEXTERNCHECK:TRUE\r\n"
                            + "X-MS-OLK-AUTOFILLLOCATION:FALSE\r\n" + "X-MS-OLK-CONFTYPE:0\r\n";
                        strContent += getAlarmData();
                        strContent += getStatusData();
                        strContent += getHTMLBodyData();
                        // Closes the VEVENT and VCALENDAR opened in the header. The second
                        // addToFile call appends this whole block to the file made by the first.
                        strContent += "END:VEVENT\r\n" + "END:VCALENDAR\r\n";
                        //appending generic details
                        addToFile(strPath, strContent);
                       
                    }
                    else
                    {
                        // PathNull and ObjectNull are ICSWriterExceptions, so the handler below
                        // passes them on to the caller instead of returning false.
                        throw new ICSWriterException(ICSErrorCode.PathNull);
                    }
                }
                else
                {
                    throw new ICSWriterException(ICSErrorCode.ObjectNull);
                }
            }
            catch (ICSWriterException exp)
            {
                throw exp;
            }
            catch (Exception e)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, "ConvertToICS class -> CreateICSText(): " + e.Message);
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, "Stack Strace :: " + e.StackTrace);
                // Any other failure, including an exception that addToFile rethrew, is logged and
                // reported as false.
                return false;
            }

            // A null or empty path would already have made addToFile throw, so getting here after
            // both writes gives true.
            if (!(String.IsNullOrEmpty(strPath)))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Does the same as AddItem, but uses the appointment set by a constructor. The argument is
        /// the full target file path, which goes straight to saveICS. It returns the path used; if
        /// a later write fails, that path is still returned, because strPath is assigned before
        /// writing and the general handler only logs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string str_CreateICSText(String p_DestinationFolder)
        {
            METHOD_NAME = "CreateICSText";
            string strPath = null;
            try
            {
                if (m_objAppoitment != null)
                {
                    // A null or empty argument raises PathNull. A null appointment, for example
                    // after the single-argument constructor swallowed an error, raises ObjectNull.
                    if (String.IsNullOrEmpty(p_DestinationFolder) == false)
                    {
                        //Save .ICS file
                        strPath = saveICS(p_DestinationFolder);

                        // Same header as in AddItem, with the same two-write split between the
                        // attachments and the remaining properties.
                        string strContent = "BEGIN:VCALENDAR\r\n" + "PRODID:-//Microsoft Corporation//Outlook 12.0 MIMEDIR//EN\r\nVERSION:2.0\r\n\n" + "METHOD:PUBLISH\r\n" +
                            "X-MS-OLK-FORCEINSPECTOROPEN:TRUE\r\n" + "BEGIN:VTIMEZONE\r\nTZID:" + m_objAppoitment.TimeZone + "\r\nBEGIN:STANDARD\r\n"
                            + "DTSTART:16010101T000000\r\nTZOFFSETFROM:" + m_objAppoitment.StartTimeZoneOffset + "\r\nTZOFFSETTO:" + m_objAppoitment.EndTimeZoneOffset + "\r\n"
                            + "END:STANDARD\r\n" + "END:VTIMEZONE\r\n" + "BEGIN:VEVENT\r\n";

                        //get details
                        strContent += getSubjectData();
                        strContent += getAttchmentData();

                        //Adding to .ICS file  - as new
                        addToFile(strPath, strContent);

                        //appending generic details
                        strContent = string.Empty;
                        // From here to the end of the VEVENT, the lines match AddItem's second
                        // write in the same order.
                        strContent += getAttendeeData();
                        try
                        {
                            if (!String.IsNullOrEmpty(m_objAppoitment.Categories))
                            {
                                strContent += "CATEGORIES:" + m_objAppoitment.Categories + "\r\n";
                            }
                        }
                        catch (Exception exp)
                        {
                            m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, "ConvertToICS class -> CreateICSText() : " + exp.Message);
                            m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, "Stack Strace :: " + exp.StackTrace);
                        }
                        
                        try
                        {
                            if ((m_objAppoitment.Sensitivity.ToString()).Equals("0"))
                            {
                                strContent += @"CLASS:PUBLIC" + "\r\n";
                            }
                            else
                            {
                                strContent += @"CLASS:PRIVATE" + "\r\n";
                            }
                        }
                        catch (Exception exp)
                        {
                            m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, "ConvertToICS class -> CreateICSText() : " + exp.Message);
                            m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, "Stack Strace :: " + exp.StackTrace);
                        }
                        

                        //check for creation date
                        if (m_objAppoitment.Start != DateTime.MinValue)
                        {
                            strContent += "CREATED;TZID=" + m_objAppoitment.StartTimeZone + ":" + changeDatetimeFormat(m_objAppoitment.Start, false) + "\r\n";
                        }

                        //get details
                        strContent += getBodyData();
                        strContent += getTimeData();
                        strContent += "LOCATION:" + m_objAppoitment.Location + "\r\n";
                        strContent += getChairData();
                        strContent += getReccurringData();
                        strContent += "TRANSP:OPAQUE\r\n";
                        strContent += "X-MICROSOFT-CDO-IMPORTANCE:" + m_objAppoitment.Importance + "\r\n" + "X-MICROSOFT-DISALLOW-COUNTER:FALSE\r\n" + "X-MS-OLK-ALLOWEXTERNCHECK:TRUE\r\n"
                            + "X-MS-OLK-AUTOFILLLOCATION:FALSE\r\n" + "X-MS-OLK-CONFTYPE:0\r\n";
                        strContent += getAlarmData();
                        strContent += getStatusData();
                        strContent += getHTMLBodyData();
                        strContent += "END:VEVENT\r\n" + "END:VCALENDAR\r\n";
                        //appending generic details
                        addToFile(strPath, strContent);
                    }
                    else
                    {
                        // Propagated to the caller by the ICSWriterException handler below.
                        throw new ICSWriterException(ICSErrorCode.PathNull);
                    }
                }
                else
                {
                    throw new ICSWriterException(ICSErrorCode.ObjectNull);
                }
            }
            catch (ICSWriterException exp)
            {
                throw exp;
            }
            catch (Exception e)
            {
                // Other errors are logged, and strPath, which may already be set, is returned.
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, "ConvertToICS class -> CreateICSText(): " + e.Message);
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, "Stack Strace :: " + e.StackTrace);
            }
            return strPath;
        }

        //Converts the entire Appointment Item into a byte[]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte[] mainitem(AppointmentItem p_objAppoitment)
        {
            // Builds the whole calendar in memory and returns it as bytes without touching the
            // file system. It returns null when a general exception was logged and throws
            // ObjectNull for a null argument.
            METHOD_NAME = "CreateICSText";
            byte[] ics = null;
            try
            {
                m_objAppoitment = null;
                // Replaces the appointment held by this instance, so later calls to
                // str_CreateICSText on the same object convert this appointment.
                m_objAppoitment = p_objAppoitment;
                if (m_objAppoitment != null)
                {
                    string strContent = "BEGIN:VCALENDAR\r\n" + "PRODID:-//Microsoft Corporation//Outlook 12.0 MIMEDIR//EN\r\nVERSION:2.0\r\n\n" + "METHOD:PUBLISH\r\n" +
                        "X-MS-OLK-FORCEINSPECTOROPEN:TRUE\r\n" + "BEGIN:VTIMEZONE\r\nTZID:" + m_objAppoitment.TimeZone + "\r\nBEGIN:STANDARD\r\n"
                        + "DTSTART:16010101T000000\r\nTZOFFSETFROM:" + m_objAppoitment.StartTimeZoneOffset + "\r\nTZOFFSETTO:" + m_objAppoitment.EndTimeZoneOffset + "\r\n"
                        + "END:STANDARD\r\n" + "END:VTIMEZONE\r\n" + "BEGIN:VEVENT\r\n";

                    //get details        
                    strContent += getSubjectData();
                    strContent += getAttchmentData();
                    // With no file split here, attendee lines follow the attachment lines directly
                    // in the one string.
                    strContent += getAttendeeData();
                    try
                    {
                        if (!String.IsNullOrEmpty(m_objAppoitment.Categories))
                        {
                            strContent += "CATEGORIES:" + m_objAppoitment.Categories + "\r\n";
                        }
                    }
                    catch (Exception exp)
                    {
                        m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, "ConvertToICS class -> CreateICSText() : " + exp.Message);
                        m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, "Stack Strace :: " + exp.StackTrace);
                    }
                    
                    try
                    {
                        if ((m_objAppoitment.Sensitivity.ToString()).Equals("0"))
                        {
                            strContent += @"CLASS:PUBLIC" + "\r\n";
                        }
                        else
                        {
                            strContent += @"CLASS:PRIVATE" + "\r\n";
                        }
                    }
                    catch (Exception exp)
                    {
                        m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, "ConvertToICS class -> CreateICSText() : " + exp.Message);
                        m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, "Stack Strace :: " + exp.StackTrace);
                    }
                    
                    //check for creation date
                    if (m_objAppoitment.Start != DateTime.MinValue)
                    {
                        strContent += "CREATED;TZID=" + m_objAppoitment.StartTimeZone + ":" + changeDatetimeFormat(m_objAppoitment.Start, false) + "\r\n";
                    }

                    //get details
                    strContent += getBodyData();
                    strContent += getTimeData();
                    strContent += "LOCATION:" + m_objAppoitment.Location + "\r\n";
                    strContent += getChairData();
                    strContent += getReccurringData();
                    strContent += "TRANSP:OPAQUE\r\n";
                    strContent += "X-MICROSOFT-CDO-IMPORTANCE:" + m_objAppoitment.Importance + "\r\n" + "X-MICROSOFT-DISALLOW-COUNTER:FALSE\r\n" + "X-MS-OLK-ALLOWEXTERNCHECK:TRUE\r\n"
                        + "X-MS-OLK-AUTOFILLLOCATION:FALSE\r\n" + "X-MS-OLK-CONFTYPE:0\r\n";
                    strContent += getAlarmData();
                    strContent += getStatusData();
                    strContent += getHTMLBodyData();
                    strContent += "END:VEVENT\r\n" + "END:VCALENDAR\r\n";
                    // Encoding.UTF8.GetBytes adds no byte-order mark. Files written by addToFile
                    // through a StreamWriter with Encoding.UTF8 start with one.
                    ics = System.Text.Encoding.UTF8.GetBytes(strContent); 
                   
                }
                else
                {
                    throw new ICSWriterException(ICSErrorCode.ObjectNull);
                }
            }
            catch (ICSWriterException exp)
            {
                throw exp;
            }
            catch (Exception e)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, "ConvertToICS class -> CreateICSText(): " + e.Message);
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, "Stack Strace :: " + e.StackTrace);
            }
            // ics is still null if any general exception occurred before the encoding step.
            return ics;
        }
        
        /// <summary>
        /// Opens the file in append mode, creating it if it does not exist, and writes the text in
        /// UTF-8. Calling it twice on the same path adds the second text after the first, which the
        /// two-part writes in AddItem and str_CreateICSText depend on.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void addToFile(string f_FileName, string f_IcsText)
        {
            METHOD_NAME = "addToFile";
            try
            {
                StreamWriter wrtr = new StreamWriter(f_FileName, true, System.Text.Encoding.UTF8);
                wrtr.Write(f_IcsText);
                wrtr.Flush();
                wrtr.Close();
            }
            catch (Exception e)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, "ConvertToICS class -> SaveIcs() : " + e.Message);
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, "Stack Strace :: " + e.StackTrace);
                // Rethrowing with "throw;" keeps the original stack trace, so the calling
                // builder's handler decides the outcome.
                throw;
            }
        }

        /// <summary>
        /// Despite the parameter name, the input is a full file path. The method returns a path
        /// that does not exist yet, by adding a counter before ".ics", or null if an exception was
        /// logged. It only checks existence; the file is created later by addToFile.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string saveICS(string p_DestinationFolder)
        {
            METHOD_NAME = "saveICS";
            string strTemp = null;
            Random rand = null;
            try
            {
                rand = new Random();
                int counter = 0;

                //Added - As a precautionary measure in case email sub > 255 chars
                if (p_DestinationFolder.Length > 200)
                {
                    p_DestinationFolder = p_DestinationFolder.Remove(150) + ".ics";
                    strTemp = p_DestinationFolder;
                }
                else if (!(String.IsNullOrEmpty(p_DestinationFolder)))
                {
                    strTemp = p_DestinationFolder;
                }
                else
                {
                    // Reached only for an empty string. The name becomes a backslash, a random
                    // non-negative integer and ".ics".
                    strTemp = p_DestinationFolder + @"\" + rand.Next() + ".ics";
                }

                //rename while the file already exists
                string strBase = strTemp;
                // Counters are added to the base name, not to the previous attempt. If
                // "C:\Out\Mtg.ics" exists, the next try is "C:\Out\Mtg1.ics", then
                // "C:\Out\Mtg2.ics", until a free name is found.
                while (File.Exists(strTemp) == true)
                {
                    strTemp = Path.Combine(Path.GetDirectoryName(strBase), Path.GetFileNameWithoutExtension(strBase) + Convert.ToString(++counter) + ".ics");
                }
            }
            catch (ICSWriterException ex)
            {
                throw ex;
            }
            catch (Exception excp)
            {
                // Errors such as an invalid character in the path are logged, and null goes back
                // to the caller, whose first addToFile call then fails.
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, excp);
                return null;
            }

            return strTemp;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string getAlarmData()
        {
            METHOD_NAME = "getAlarmData";
            string strAlarm = string.Empty;

            try
            {
                // A VALARM is emitted only for a positive reminder time. For example, 15 minutes
                // gives "TRIGGER:-PT15M", meaning 15 minutes before start. Zero or a negative
                // value leaves the string empty.
                if (m_objAppoitment.ReminderMinutesBeforeStart > 0)
                {
                    try
                    {
                        strAlarm += "BEGIN:VALARM\r\n";
                        strAlarm += "TRIGGER:-PT" + Math.Abs(m_objAppoitment.ReminderMinutesBeforeStart) + "M\r\n";
                        strAlarm += "ACTION:DISPLAY\r\nDESCRIPTION:Reminder\r\n" + "END:VALARM\r\n";
                    }
                    catch (Exception exp)
                    {
                        m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, exp);
                    }
                }
            }
            catch (Exception excp)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, excp);
            }
            return strAlarm;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string getStatusData()
        {
            METHOD_NAME = "getStatusData";
            string strstatus = string.Empty;
            try
            {
                int busystatus = m_objAppoitment.BusyStatus;

                if (!(String.IsNullOrEmpty(busystatus.ToString())))
                {
                    try
                    {
                        busystatus = m_objAppoitment.BusyStatus;
                        // Values 0 to 3 map to FREE, TENTATIVE, BUSY and OOF. Any other value
                        // gives an empty string, so no BUSYSTATUS line is written.
                        switch (busystatus)
                        {

                            case 0:
                                strstatus += "X-MICROSOFT-CDO-BUSYSTATUS:" + "FREE" + "\r\n";
                                break;
                            case 1:
                                strstatus += "X-MICROSOFT-CDO-BUSYSTATUS:" + "TENTATIVE" + "\r\n";
                                break;
                            case 2:
                                strstatus += "X-MICROSOFT-CDO-BUSYSTATUS:" + "BUSY" + "\r\n";
                                break;
                            case 3:
                                strstatus += "X-MICROSOFT-CDO-BUSYSTATUS:" + "OOF" + "\r\n";
                                break;

                        }
                    }
                    catch (Exception exp)
                    {
                        m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, exp);
                    }
                }
            }
            catch (Exception excp)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, excp);
            }
            return strstatus;
        }

        /// <summary>
        /// get sibject data
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string getSubjectData()
        {
            METHOD_NAME = "getSubjectData";
            string strSub = string.Empty;
            try
            {
                string subject = m_objAppoitment.Subject;
                // The language parameter is fixed to en-us. An empty or null subject still gives a
                // SUMMARY line whose value is a single space.
                if (!(String.IsNullOrEmpty(subject)))
                {
                    strSub += "SUMMARY;LANGUAGE=en-us:" + subject + "\r\n";
                }
                else
                {
                    strSub += "SUMMARY;LANGUAGE=en-us: " + "\r\n";
                }
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, exp);
            }
            return strSub;
        }

        /// <summary>
        /// gets start and end dates.
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string getTimeData()
        {
            METHOD_NAME = "getTimeData";
            string strTime = string.Empty;
            // For all-day events, DTSTART and DTEND are written as date-only values, and each one
            // is skipped and noted in the log when it is DateTime.MinValue. DTSTAMP reuses the
            // start with its time part and is left out, without logging, when the start is
            // missing.
            if (m_objAppoitment.AllDayEvent)
            {
                if (m_objAppoitment.End != DateTime.MinValue)
                {
                    strTime += "DTEND;VALUE=DATE:" + changeDatetimeFormat(m_objAppoitment.End, true) + "\r\n";
                }
                else
                {
                    m_objLogFile.LogInformation("End Date is null");
                }
                if (m_objAppoitment.Start != DateTime.MinValue)
                {
                    strTime += "DTSTAMP:" + changeDatetimeFormat(m_objAppoitment.Start, false) + "\r\n";
                }

                if (m_objAppoitment.Start != DateTime.MinValue)
                {
                    strTime += "DTSTART;VALUE=DATE:" + changeDatetimeFormat(m_objAppoitment.Start, true) + "\r\n";
                }
                else
                {
                    m_objLogFile.LogInformation("Start Date is null");
                }
            }
            else
            {
                // ToUniversalTime treats Local and Unspecified kinds as local time and leaves Utc
                // values as they are. The converted digits then get a "Z" suffix, while the TZID
                // parameter is written next to them. This branch does not check for
                // DateTime.MinValue.
                DateTime dtmAppStartTime = m_objAppoitment.Start.ToUniversalTime();
                DateTime dtmAppEndTime = m_objAppoitment.End.ToUniversalTime();
                strTime += "DTEND;TZID=" + m_objAppoitment.EndTimeZone + ":" + changeDatetimeFormat(dtmAppEndTime, false) + "Z" + "\r\n";                
                strTime += "DTSTAMP:" + changeDatetimeFormat(dtmAppStartTime, false) + "Z" + "\r\n";
                strTime += "DTSTART;TZID=" + m_objAppoitment.StartTimeZone + ":" + changeDatetimeFormat(dtmAppStartTime, false) + "Z" + "\r\n";

            }
            return strTime;
        }

        /// <summary>
        /// Turns a DateTime into its digits with no time-zone conversion. Month, day, hour, minute
        /// and second are padded to two digits; the year is written as Year.ToString. For example,
        /// month 3, day 7 and 9:05:00 give the year followed by "0307T090500". With p_boolonlydate
        /// the text ends after the day. Errors are logged and the partial string is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string changeDatetimeFormat(DateTime p_datetime, Boolean p_boolonlydate)
        {
            METHOD_NAME = "changeDatetimeFormat";
            string strdate = "";
            try
            {
                strdate = p_datetime.Year.ToString();
                if (p_datetime.Month < 10)
                {
                    strdate += "0" + p_datetime.Month.ToString();
                }
                else
                {
                    strdate += p_datetime.Month.ToString();
                }
                if (p_datetime.Day < 10)
                {
                    strdate += "0" + p_datetime.Day.ToString();
                }
                else
                {
                    strdate += p_datetime.Day.ToString();
                }
                if (p_boolonlydate)
                {
                    return strdate;
                }
                strdate += "T";
                if (p_datetime.Hour < 10)
                {
                    strdate += "0" + p_datetime.Hour.ToString();
                }
                else
                {
                    strdate += p_datetime.Hour.ToString();
                }
                if (p_datetime.Minute < 10)
                {
                    strdate += "0" + p_datetime.Minute.ToString();
                }
                else
                {
                    strdate += p_datetime.Minute.ToString();
                }
                if (p_datetime.Second < 10)
                {
                    strdate += "0" + p_datetime.Second.ToString();
                }
                else
                {
                    strdate += p_datetime.Second.ToString();
                }
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, "ConvertToICS  -> changeDateFormat() : " + exp.Message);
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, " Stack Strace : " + exp.StackTrace);
            }
            return strdate;
        }

        /// <summary>
        /// Get  Body data
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string getBodyData()
        {
            METHOD_NAME = "getBodyData";
            string strBodyTxt = string.Empty;
            string strReturnVal = string.Empty;
            try
            {
                // No DESCRIPTION line is written for a missing appointment or an empty body.
                if ((m_objAppoitment == null) || (string.IsNullOrEmpty(m_objAppoitment.Body)))
                {
                    return strReturnVal;
                }

                strBodyTxt = m_objAppoitment.Body;
                // Carriage returns and line feeds become the two-character texts backslash-r and
                // backslash-n, so a body of "Hi", CR, LF, "All" is written on one line as
                // Hi\r\nAll. The line ends with an extra line feed before its CRLF.
                strBodyTxt = strBodyTxt.Replace("\r", "\\r");
                strBodyTxt = strBodyTxt.Replace("\n", "\\n");
                strReturnVal += "DESCRIPTION:" + strBodyTxt + "\n\r\n";
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, "ConvertToICS  -> getBodyData() : " + exp.Message);
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, " Stack Strace : " + exp.StackTrace);
            }
            return strReturnVal;
        }

        /// <summary>
        /// Get Body data
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string getHTMLBodyData()
        {
            METHOD_NAME = "getBodyData";
            string strBodyTxt = string.Empty;
            string strReturnVal = string.Empty;
            try
            {
                // Uses the plain Body, not an HTML field, with the same escaping as getBodyData,
                // and writes it as the X-ALT-DESC property.
                if ((m_objAppoitment == null) || (string.IsNullOrEmpty(m_objAppoitment.Body)))
                {
                    return strReturnVal;
                }

                strBodyTxt = m_objAppoitment.Body;
                strBodyTxt = strBodyTxt.Replace("\r", "\\r");
                strBodyTxt = strBodyTxt.Replace("\n", "\\n");
                strReturnVal += "X-ALT-DESC:" + strBodyTxt + "\n\r\n";
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, "ConvertToICS  -> getBodyData() : " + exp.Message);
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, " Stack Strace : " + exp.StackTrace);
            }
            return strReturnVal;
        }

        /// <summary>
        /// Get reccurring data
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string getReccurringData()
        {
            METHOD_NAME = "getRecurringData";
            // Read before the try block. The builders only call this with a non-null appointment.
            // If RecurrenceObject is null for a recurring item, the switch throws, and the error
            // is logged with only the leading line break returned.
            Recurrence m_objRecurrence = m_objAppoitment.RecurrenceObject;
            string strReccurTxt = null;
            string strDays = null;

            try
            {
                // Returns null when the appointment does not recur. Otherwise the text starts with
                // a line break followed by one RRULE line; a RecurrencePattern not handled below
                // yields only that line break.
                if (m_objAppoitment.IsRecurring)
                {                    
                    strReccurTxt = "\r\n";
                    switch (m_objRecurrence.RecurrencePattern)
                    {
                        case RecType.RecDaily:
                            Daily objDaily = m_objRecurrence.DailyRecurrence;
                            strReccurTxt += "RRULE:FREQ=DAILY;";
                            // INTERVAL and COUNT come from the daily pattern. For example,
                            // Interval 2 and Occurrence 5 give
                            // "RRULE:FREQ=DAILY;INTERVAL=2;COUNT=5". The else branch instead takes
                            // COUNT from the recurrence Duration with INTERVAL=1.
                            if (!(String.IsNullOrEmpty(objDaily.Interval.ToString())))
                            {
                                strReccurTxt += "INTERVAL=" + objDaily.Interval + ";COUNT=" + objDaily.Occurrence.ToString() + "\r\n";
                            }
                            else
                            {
                                strReccurTxt += "INTERVAL=1;COUNT=" + m_objRecurrence.Duration.ToString() + "\r\n";
                            }
                            break;
                        case RecType.RecWeekly:
                            Weekly objWeekly = m_objRecurrence.WeeklyRecurrence;
                            strReccurTxt += "RRULE:FREQ=WEEKLY;";
                            strReccurTxt += "INTERVAL=" + objWeekly.Interval.ToString() + ";COUNT=" + objWeekly.Occurrence.ToString();
                            
                            // WeekDays is a ';'-separated list of day numbers. For example,
                            // "1;3;5" gives ";BYDAY=MO,WE,FR;WKST=SU" once the trailing comma from
                            // getWeekDays is trimmed. An empty list writes no BYDAY or WKST.
                            if (!String.IsNullOrEmpty(objWeekly.WeekDays))
                            {
                                strReccurTxt += ";BYDAY=";
                                strDays = getWeekDays(objWeekly.WeekDays);
                                strReccurTxt += strDays;
                                strReccurTxt = strReccurTxt.TrimEnd(',');
                                strReccurTxt += ";WKST=SU";                                   
                            }
                            strReccurTxt += "\r\n";
                            break;
                        case RecType.RecMonthly:
                            Monthly objMonthly = m_objRecurrence.MonthlyRecurrence;                            
                            
                            strReccurTxt += "RRULE:FREQ=MONTHLY;";
                            strReccurTxt += "INTERVAL=" + objMonthly.Interval +
                                ";COUNT=" + objMonthly.Occurrence;
                           
                            // Without a Week_Day value, the rule repeats on a fixed day number.
                            // For example, DayOfMonth 15 gives ";BYMONTHDAY=15".
                            if (String.IsNullOrEmpty(objMonthly.Week_Day))
                            {                                
                                strReccurTxt += ";BYMONTHDAY=" + objMonthly.DayOfMonth;                               
                            }
                            else
                            {
                                // Week_Day is read as "position.day", where day 1 to 7 maps MO to
                                // SU; here 7 means Sunday, while getWeekDays uses 0. For example,
                                // "2.3" gives ";BYDAY=WE;BYSETPOS=2". Text without a '.' or with a
                                // non-numeric day throws; the error is logged and the partial
                                // RRULE is returned without its line ending.
                                string[] arrDayWeeek = objMonthly.Week_Day.Split('.');

                                switch (int.Parse(arrDayWeeek[1].ToString()))
                                {
                                    case 1:
                                        strReccurTxt += ";BYDAY=MO";
                                        break;
                                    case 2:
                                        strReccurTxt += ";BYDAY=TU";
                                        break;
                                    case 3:
                                        strReccurTxt += ";BYDAY=WE";
                                        break;
                                    case 4:
                                        strReccurTxt += ";BYDAY=TH";
                                        break;
                                    case 5:
                                        strReccurTxt += ";BYDAY=FR";
                                        break;
                                    case 6:
                                        strReccurTxt += ";BYDAY=SA";
                                        break;
                                    case 7:
                                        strReccurTxt += ";BYDAY=SU";
                                        break;
                                }

                                if (!String.IsNullOrEmpty(arrDayWeeek[0].ToString()))
                                {
                                    strReccurTxt += ";BYSETPOS=" + arrDayWeeek[0].ToString();
                                }
                            }
                            
                            strReccurTxt += "\r\n";
                            break;
                        case RecType.RecYearly:
                            Yearly objYearly = m_objRecurrence.YearlyRecurrence;
                            strReccurTxt += "RRULE:FREQ=YEARLY;";
                            if (objYearly.RecSubType == RecSubType.SubTypeByDay)
                            {

                                // Month and week come from the yearly pattern's enums as numbers.
                                // A week value above 4 is written as BYSETPOS=-1, which in
                                // iCalendar selects the last matching day in the month. For
                                // example, week 5 of month 3 gives "BYMONTH=3;BYSETPOS=-1". This
                                // branch writes no INTERVAL or COUNT.
                                int month = Convert.ToInt16(objYearly.MonthOfYearEnum);
                                int week = (int)objYearly.WeekEnum;
                                if (week > 4)
                                {
                                    week = -1;
                                }
                                // getWeekDaysText returns its BYDAY part with a trailing ';' so
                                // that BYMONTH can follow directly. For an enum value it does not
                                // list, it returns null and adds nothing.
                                strReccurTxt += getWeekDaysText(objYearly.WeekDaysEnum);

                                strReccurTxt += "BYMONTH=" + month + ";";
                                strReccurTxt += "BYSETPOS=" + week + "\r\n";
                            }
                            else
                            {

                                // Yearly rules that are not by day carry only COUNT and INTERVAL;
                                // no BYMONTH or BYMONTHDAY is written.
                                strReccurTxt += "COUNT=" + objYearly.Occurrence.ToString() +";INTERVAL=" + objYearly.Interval + "\r\n";                             
                            }
                            break;
                    }
                }
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, "ConvertToICS  -> getBodyData() : " + exp.Message);
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, " Stack Strace : " + exp.StackTrace);
            }
            return strReccurTxt;
        }

        /// <summary>
        /// get week days
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string getWeekDaysText(WeekDays p_objWeekdays)
        {
            string result = null;
            METHOD_NAME = "getWeekDaysText";
            try
            {
                // Maps the enum to a complete BYDAY part ending in ';'. For example,
                // WeekDayEveryWeek gives "BYDAY=MO,TU,WE,TH,FR;". Values not listed leave the
                // result null.
                switch (p_objWeekdays)
                {
                    case WeekDays.EveryDay:                        
                        result = "BYDAY=SU,MO,TU,WE,TH,FR,SA;";                        
                        break;

                    case WeekDays.WeekDayEveryWeek:                        
                        result = "BYDAY=MO,TU,WE,TH,FR;";
                        break;

                    case WeekDays.WeekEndDayEveryWeek:                        
                        result = "BYDAY=SU,SA;";
                        break;

                    case WeekDays.Sunday:                        
                        result = "BYDAY=SU;";
                        break;
                                                
                    case WeekDays.Monday:                        
                        result = "BYDAY=MO;";                        
                        break;

                    case WeekDays.Tuesday:                        
                        result = "BYDAY=TU;";                        
                        break;

                    case WeekDays.Wednesday:                        
                        result = "BYDAY=WE;";                        
                        break;

                    case WeekDays.Thursday:                       
                        result = "BYDAY=TH;";                        
                        break;

                    case WeekDays.Friday:                        
                        result = "BYDAY=FR;";                        
                        break;

                    case WeekDays.Saturday:                       
                        result = "BYDAY=SA;";                        
                        break;
                }
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, "ConvertToICS  -> getBodyData() : " + exp.Message);
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, " Stack Strace : " + exp.StackTrace);
            }
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string getWeekDays(string p_WeekDays)
        {
            METHOD_NAME = "getWeekDays";
            string result = null;
            try
            {
                string[] delemetor = new string[] { ";" };
                // Empty entries are dropped, so "1;3;5;" gives three items. Each item is parsed
                // with Convert.ToInt32 and mapped with 0 as Sunday and 1 to 6 as Monday to
                // Saturday; each day code is followed by a comma, so "1;3;5;" becomes "MO,WE,FR,".
                string[] arrStrDay = p_WeekDays.Split(delemetor, StringSplitOptions.RemoveEmptyEntries);                
                if (arrStrDay != null)
                {
                    for (int iCounter = 0; iCounter < arrStrDay.Length; iCounter++)
                    {
                        // Numbers outside 0 to 6 are ignored. A non-numeric item throws
                        // FormatException; it is logged and the codes built so far are returned,
                        // or null if there were none.
                        switch (Convert.ToInt32(arrStrDay[iCounter].ToString()))                        
                        {
                            case 1:
                                result += "MO" + ",";
                                break;

                            case 2:
                                result += "TU" + ",";
                                break;

                            case 3:
                                result += "WE" + ",";
                                break;

                            case 4:
                                result += "TH" + ",";
                                break;

                            case 5:
                                result += "FR" + ",";
                                break;

                            case 6:
                                result += "SA" + ",";
                                break;

                            case (0): //Sun:                            
                                result += "SU" + ","; 
                                break;
                        }
                    }
                }
            }            
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, "ConvertToICS  -> getBodyData() : " + exp.Message);
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, " Stack Strace : " + exp.StackTrace);
            }
            return result;
        }
        /// <summary>
        /// gets chair data
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string getChairData()
        {
            METHOD_NAME = "getChairData";            
            // Read outside the try blocks, so the method depends on a non-null appointment, which
            // the builders guarantee.
            string chair = m_objAppoitment.Organizer;
            string text = string.Empty;
            try
            {
                // The organizer text is used both as the common name and after "mailto:". For
                // example, "a@x" gives "ORGANIZER;CN=a@x:mailto:a@x". No organizer gives an empty
                // string.
                if (!String.IsNullOrEmpty(chair))
                {                    
                    try
                    {                        
                        text += "ORGANIZER;CN=" + chair + ":mailto:" + chair + "\r\n";
                    }
                    catch (Exception exp)
                    {
                        m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, "Message::" + exp.Message);
                        m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, "Stack Trace::" + exp.StackTrace);
                    }

                }
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, "Message::" + exp.Message);
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, "Stack Trace::" + exp.StackTrace);
            }
            return text;
        }

        /// <summary>
        /// gets attendee data
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string getAttendeeData()
        {
            METHOD_NAME = "getAttendeeData";

            string subject = string.Empty;
            // Without any To recipients the result starts with this single line break, and the CC
            // and BCC blocks are added after it. A non-empty To replaces it below.
            subject = "\r\n";

            if (!(String.IsNullOrEmpty(m_objAppoitment.To)))
            {
                try
                {
                    // Each ';'-separated entry becomes one ATTENDEE line with RSVP=TRUE, and an
                    // empty line follows the block. Entries are not trimmed, and a trailing ';'
                    // adds an entry with an empty name. For example, "a@x;b@x;" gives three lines,
                    // the last with an empty CN and mailto.
                    string[] m_to = m_objAppoitment.To.Split(';');
                    string tmpstr = null;                     
                    foreach (string str in m_to)
                    {
                        tmpstr += "ATTENDEE;CN=" + str + ";RSVP=TRUE:mailto:" + str + "\r\n";
                    }
                    subject = tmpstr + "\r\n";
                    tmpstr = null;                     
                }
                catch (Exception exp)
                {
                    m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, "Message::" + exp.Message);
                    m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, "Stack Trace::" + exp.StackTrace);
                }
            }
            if (!(String.IsNullOrEmpty(m_objAppoitment.CC)))
            {
                string tmpstr = null;                  
                try
                {
                    string[] m_cc = m_objAppoitment.CC.Split(';');
                    tmpstr = null;                     
                    foreach (string str in m_cc)
                    {
                        // CC recipients differ only by ROLE=OPT-PARTICIPANT, and an empty line
                        // again follows their block.
                        tmpstr += "ATTENDEE;CN=" + str + ";ROLE=OPT-PARTICIPANT;RSVP=TRUE:mailto:" + str + "\r\n"; 
                    }
                    subject += tmpstr + "\r\n";
                    tmpstr = null;                     
                }
                catch (Exception exp)
                {
                    m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, "Message::" + exp.Message);
                    m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, "Stack Trace::" + exp.StackTrace);
                }
            }
            if (!(String.IsNullOrEmpty(m_objAppoitment.BCC)))
            {
                try
                {
                    string[] m_bcc = m_objAppoitment.BCC.Split(';');
                    string tmpstr = null;
                    foreach (string str in m_bcc)
                    {
                        // BCC entries are written like To entries, with no empty line after the
                        // block.
                        tmpstr += "ATTENDEE;CN=" + str + ";RSVP=TRUE:mailto:" + str + "\r\n";
                    }
                    subject += tmpstr;
                    tmpstr = null; 
                }
                catch (Exception exp)
                {
                    m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, "Message::" + exp.Message);
                    m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, "Stack Trace::" + exp.StackTrace);
                }
            }
            return subject;
        }
       
        /// <summary>
        ///  Removing special characters from file name  
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string RemoveInvalidCharsFromFileName(string filename)
        {
            // Static and stateless: it replaces each character from Path.GetInvalidFileNameChars
            // with '_' and then keeps at most 250 characters. For example, "a/b?c" on Windows
            // becomes "a_b_c". A null name throws NullReferenceException from Replace.
            string result = filename;
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                result = result.Replace(c, '_');
            }
            if (result.Length > 250) {
                result = result.Substring(0, 250);
            }
            return result;
        }

        /// <summary>
        /// Gets attachment data
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string getAttchmentData()
        {
            METHOD_NAME = "getAttchmentData";
            string strAttach = string.Empty;
            StringBuilder build = new StringBuilder();

            Attachment m_attachment = null;

            if (m_objAppoitment.Attachments != null)
            {
                int attach_count = m_objAppoitment.Attachments.Count;
                if (attach_count != 0)
                {
                    try
                    {
                        for (int i = 0; i < attach_count; i++)
                        {
                            m_attachment = null;                                
                            try
                            {
                                strAttach = null;                                     
                                // The check is on the exact type, so an Attachment instance goes
                                // to the first branch, while any other entry, including a
                                // subclass, is treated as a file path taken from its ToString.
                                if (m_objAppoitment.Attachments[i].GetType() == typeof(Attachment))
                                {
                                    m_attachment = (Attachment)m_objAppoitment.Attachments[i];
                                }

                                byte[] tempArray = null;
                                // tempArray was set to null just above, so the embedded branch
                                // depends only on IsEmbeded. Path entries use only the file-name
                                // part of the path. Embedded attachments use the cleaned FileName
                                // with Extension, and others use the cleaned FileName alone.
                                if (m_attachment == null)
                                    strAttach = "ATTACH;ENCODING=BASE64;VALUE=BINARY;X-FILENAME=\"" + Path.GetFileName(m_objAppoitment.Attachments[i].ToString()) + "\":";
                                else if (tempArray == null && m_attachment.IsEmbeded)
                                {
                                    // The cleaned name is written back to the attachment object
                                    // itself, and the File.Exists check below uses it.
                                    m_attachment.FileName = RemoveInvalidCharsFromFileName(m_attachment.FileName);
                                    strAttach = "ATTACH;ENCODING=BASE64;VALUE=BINARY;X-FILENAME=\"" + m_attachment.FileName + m_attachment.Extension + "\":";
                                }

                                else
                                {
                                    m_attachment.FileName = RemoveInvalidCharsFromFileName(m_attachment.FileName);
                                    strAttach = "ATTACH;ENCODING=BASE64;VALUE=BINARY;X-FILENAME=\"" + m_attachment.FileName + "\":";
                                }

                                

                                if (m_attachment == null)
                                {
                                    // Reads path entries in full; a missing file throws, and the
                                    // handler below skips that attachment.
                                    tempArray = File.ReadAllBytes(m_objAppoitment.Attachments[i].ToString());
                                }
                                else if (File.Exists(m_attachment.FileName))
                                {
                                    tempArray = File.ReadAllBytes(m_attachment.FileName);
                                }
                                else
                                {
                                    tempArray = m_attachment.AsArray;
                                }

                                // An embedded attachment with no bytes falls back to its embedded
                                // message. With no extension or ".eml", the message's
                                // ByteArrHtmlBody is used. With ".msg", the message is converted
                                // to a file and read back. With any other extension tempArray
                                // stays null, and the base64 step below throws, so the attachment
                                // is skipped.
                                if (tempArray == null && m_attachment.IsEmbeded)
                                {
                                    MailManipulator objManipulate = new MailManipulator();
                                    if (String.IsNullOrEmpty(m_attachment.Extension) || m_attachment.Extension.ToLower() == ".eml")
                                    {
                                        tempArray = ((Mail)m_attachment.EmbeddedMessage).ByteArrHtmlBody;


                                    }
                                    else if (String.IsNullOrEmpty(m_attachment.Extension) || m_attachment.Extension.ToLower() == ".msg")
                                    {
                                        Mail m_tempMail = (Mail)m_attachment.EmbeddedMessage;
                                        tempArray = m_tempMail.ByteArrHtmlBody;
                                        // The .msg conversion works through a Temp folder under
                                        // the process's current directory, which is created if it
                                        // is missing.
                                        string newfilepath = Environment.CurrentDirectory + @"\Temp";
                                        if (!(Directory.Exists(newfilepath)))
                                        {
                                            Directory.CreateDirectory(newfilepath);
                                        }

                                        //remove special characters from string
                                        newfilepath = Path.Combine(newfilepath, RemoveInvalidCharsFromFileName(m_tempMail.Subject));
                                        // The temporary file is named after the cleaned subject of
                                        // the embedded message plus the attachment's extension, so
                                        // two embedded messages with the same subject use the same
                                        // temporary path one after the other.
                                        objManipulate.convertEmailItemToMsg(ref m_tempMail, newfilepath + m_attachment.Extension, newfilepath + m_attachment.Extension);
                                        tempArray = File.ReadAllBytes(newfilepath + m_attachment.Extension);
                                        // The file is deleted after its bytes have been read, so
                                        // its content lives on only in tempArray.
                                        File.Delete(newfilepath + m_attachment.Extension);
                                        objManipulate = null;
                                    }
                                }
                               
                                //Attachment Content
                                strAttach += Convert.ToBase64String(tempArray);
                                strAttach += "\r\n";

                                // The header and data are added to the builder only after encoding
                                // has succeeded, so a failed attachment leaves no half-written
                                // ATTACH line.
                                build.Append(strAttach);
                                strAttach = null;                                    
                            }
                            catch (Exception exp)
                            {
                                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, exp);
                            }
                        }
                        // Only reached when the loop completes. If the outer handler fires,
                        // strAttach keeps its last value, possibly null, and adding null to the
                        // caller's string adds nothing.
                        strAttach = build.ToString();
                    }
                    catch (Exception exp)
                    {
                        m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, exp);
                    }
                }
                build = null;                
            }

            return strAttach;
        }

        /// <summary>
        /// Empty override of the base class's release hook; this class has nothing of its own to
        /// release here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] 
        public override void Release()
        {
            
        }
    } 
}
