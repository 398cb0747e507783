/*
 * Converts mail, contact, calendar, task and distribution-list items from the application's
 * generic message model into Exchange Web Services items and saves them into Office 365 or
 * Exchange mailbox folders. A caller first gets an ExchangeService from Authenticate, creates or
 * finds the target folders with an AddFolder overload, then passes each item to addItem. addItem
 * picks a converter from the item's runtime type name and saves the result, retrying on a fixed
 * set of transient error messages. The converters remove invalid path characters from strings
 * through the shared m_regEx built in the constructor, and turn embedded messages into temporary
 * .eml or .msg files under m_strTempPath. SerializeParams objects can be appended to a binary file
 * with SeriliazeFailedObject and replayed later through DeSerializeObjects, which raises
 * eve_ExportDeserialisedObj for each one until StopExportProcess sets isExportStopped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Net;
using System.Windows.Forms;
using System.IO;
using Microsoft.Exchange.WebServices.Data;
using TORTEZA.SystemConfiguration;
using TORTEZA.Writer;
using Logger;
using TORTEZA.MessagingHelper;

namespace Office365EWSWriter
{
    /// <summary>
    /// Each instance has its own regex, temp path, stop flag and serialization counter, but the
    /// logger is static and shared by all instances. The serialize and deserialize pair must run on
    /// the same instance, because the number of stored objects is kept only in memory in
    /// m_noOfSerItem.
    /// </summary>
    public class Office365Engine
    {
        // Public Variable(s)

        public static ExceptionLogger m_objLogFile = new ExceptionLogger("");
        private List<Item> m_ObjArrOfItems;
        public FolderId m_CurrentFolderID;
        /// <summary>
        /// Set to true at the start of every SeriliazeFailedObject call, even when the write then
        /// fails; nothing in this class sets it back to false.
        /// </summary>
        public bool m_IsPaused;

        // Delegate(s) & Event(s)

        public delegate void ExportDeserialisedObj(SerializeParams m_objSerializeParams);
        /// <summary>
        /// Raised once per object read in DeSerializeObjects, in file order. With no subscriber the
        /// objects are still read, and the file is still deleted on success, but
        /// m_isItemDeSerialised stays false.
        /// </summary>
        public event ExportDeserialisedObj eve_ExportDeserialisedObj;
        
        // Internal Variable(s)

        private bool m_isItemSerialised;
        /// <summary>
        /// Set to true just before the event is raised for a deserialized object, so it only tells
        /// that at least one object reached a handler.
        /// </summary>
        internal bool m_isItemDeSerialised;
        /// <summary>
        /// Counts the successful writes to the serialization file. DeSerializeObjects reads exactly
        /// this many objects, so the count and the file must stay in step and both must belong to
        /// this instance.
        /// </summary>
        internal int m_noOfSerItem;

        /// <summary>
        /// Checked before each read in DeSerializeObjects. Once true it stays true: it ends the
        /// replay and keeps the serialization file from being deleted.
        /// </summary>
        internal bool isExportStopped;
        /// <summary>
        /// Holds the most recently deserialized object; it is overwritten for each item just before
        /// the event fires.
        /// </summary>
        internal SerializeParams m_objSerializeParams;
        /// <summary>
        /// Directory for the temporary .eml and .msg files made from embedded messages. It starts
        /// empty, and embedded attachments are written under whatever path it holds at conversion
        /// time.
        /// </summary>
        internal string m_strTempPath;
        //The name the internet check looks up: the app setting InternetCheckHost, else www.google.com
        internal static string m_strInternetCheckHost = System.Configuration.ConfigurationManager.AppSettings["InternetCheckHost"] ?? "www.google.com";
        
        // Private Variable(s)

        string m_strInvalidCharacters;
        /// <summary>
        /// Shared by every converter: each source string goes through m_regEx.Replace before it is
        /// stored on an EWS item.
        /// </summary>
        Regex m_regEx;
        /// <summary>
        /// Always the empty string, so every character matched by m_regEx is deleted rather than
        /// replaced with something else.
        /// </summary>
        string m_replacementString;


        #region constructor(s)
        /// <summary>
        /// Resets all state and builds the cleaning regex. Its pattern is the platform's invalid
        /// path characters minus '&lt;' and '&gt;', wrapped in square brackets.
        /// </summary>
        public Office365Engine()
        {
            m_ObjArrOfItems = new List<Item>();
            m_CurrentFolderID = null;
            
            m_IsPaused = false;
            m_isItemSerialised = false;
            m_isItemDeSerialised = false;
            m_noOfSerItem = 0;
            isExportStopped = false;
            // A fresh SerializeParams keeps m_objSerializeParams from being null before the first
            // replay.
            m_objSerializeParams = new SerializeParams();
            m_strTempPath = "";
            // Path.GetInvalidPathChars includes the control characters below 32, so a subject such
            // as "Weekly", a tab and "Report" comes out as "WeeklyReport".
            m_strInvalidCharacters = new string(Path.GetInvalidPathChars());
            m_regEx = null;
            m_replacementString = "";
            //To ignore "Cross Site Scheuling" char we just need to remove "<"& ">" from list;
            m_strInvalidCharacters = m_strInvalidCharacters.Replace("<", "");
            m_strInvalidCharacters = m_strInvalidCharacters.Replace(">", "");
            // The brackets turn the remaining characters into a single-character class, so Replace
            // removes each invalid character where it stands instead of matching a sequence.
            m_strInvalidCharacters = "[" + m_strInvalidCharacters + "]";
            m_regEx = new Regex(m_strInvalidCharacters);
        }
        #endregion



        #region authenticate methods
        /// <summary>
        /// Returns a ready ExchangeService for the mailbox, or null when the version is not one of
        /// the six handled, autodiscovery fails, or the root-folder probe throws. With an empty
        /// user ID or password the service object is returned without credentials or a URL, not
        /// null.
        /// </summary>
        internal ExchangeService Authenticate(string p_office365UserId, string p_office365UserPassword, ExchangeVersion p_serverVersion)
        {
            ExchangeService objExchangeService = null;
            try
            {
                // ServicePointManager's callback applies to the whole process, so this assignment
                // replaces certificate checking for every HTTPS request made by the application,
                // not only for this service.
                System.Net.ServicePointManager.ServerCertificateValidationCallback = RemoteCertificateValidationCallback;
                // Any ExchangeVersion outside these six cases leaves objExchangeService null, and
                // the method then returns null without contacting a server.
                switch (p_serverVersion)
                {
                    case ExchangeVersion.Exchange2007_SP1:
                        objExchangeService = new ExchangeService(ExchangeVersion.Exchange2007_SP1);
                        break;
                    case ExchangeVersion.Exchange2010:
                        objExchangeService = new ExchangeService(ExchangeVersion.Exchange2010);
                        break;
                    case ExchangeVersion.Exchange2010_SP1:
                        objExchangeService = new ExchangeService(ExchangeVersion.Exchange2010_SP1);
                        break;
                    case ExchangeVersion.Exchange2010_SP2:
                        objExchangeService = new ExchangeService(ExchangeVersion.Exchange2010_SP2);
                        break;
                    case ExchangeVersion.Exchange2013:
                        objExchangeService = new ExchangeService(ExchangeVersion.Exchange2013);
                        break;
                    case ExchangeVersion.Exchange2013_SP1:
                        objExchangeService = new ExchangeService(ExchangeVersion.Exchange2013_SP1);
                        break;
                }
                if (objExchangeService != null)
                {
                    if (!string.IsNullOrEmpty(p_office365UserId) && !string.IsNullOrEmpty(p_office365UserPassword))
                    {
                        // With TraceEnabled false, no EWS request or response XML is passed to the
                        // trace listener.
                        objExchangeService.TraceEnabled = false;

                        // Disabling SCP lookup keeps autodiscovery from querying Active Directory
                        // for service connection points.
                        objExchangeService.EnableScpLookup = false;

                        objExchangeService.Credentials = new WebCredentials(p_office365UserId, p_office365UserPassword);
                        // AutodiscoverUrl finds the EWS endpoint from the user's SMTP address and
                        // follows a redirect only when RedirectionUrlValidationCallback returns
                        // true. A refused redirect or a failed lookup throws, and the catches
                        // below turn that into null.
                        objExchangeService.AutodiscoverUrl(p_office365UserId, RedirectionUrlValidationCallback);

                        // objExchangeService cannot be null at this point, so the test that
                        // matters is whether autodiscovery produced a URL.
                        if (objExchangeService != null && objExchangeService.Url != null)
                        {
                            HttpWebRequest objHttpWebReq = (HttpWebRequest)WebRequest.Create(objExchangeService.Url);
                            if (objHttpWebReq != null)
                            {
                                objHttpWebReq.KeepAlive = false;
                                objHttpWebReq.SendChunked = true;
                                objHttpWebReq.ReadWriteTimeout = int.MaxValue;
                                objHttpWebReq.Timeout = int.MaxValue;

                                // The service's own Timeout governs its EWS calls; int.MaxValue
                                // milliseconds is about 24.8 days, so long item uploads are not
                                // cut short by the client.
                                objExchangeService.Timeout = int.MaxValue;
                                objExchangeService.TraceEnabled = false;
                            }
                            // Binding the mailbox root makes a real EWS call, so bad credentials
                            // or an unreachable endpoint show up here as an exception and the
                            // method returns null instead of an unusable service.
                            Folder objFoler = Folder.Bind(objExchangeService, WellKnownFolderName.MsgFolderRoot);
                        }
                    }
                }
            }
            catch (AutodiscoverLocalException)
            {
                return null;
            }
            catch (Exception)
            {
                return null;
            }
            return objExchangeService;
        }

        /// <summary>
        /// Same sequence as the three-argument overload, plus EWS impersonation: after discovering
        /// the endpoint with the service account it sets ImpersonatedUserId to the target SMTP
        /// address and runs autodiscovery again for that address, so Url ends up pointing at the
        /// impersonated mailbox's endpoint.
        /// </summary>
        internal ExchangeService Authenticate(string p_office365UserId, string p_office365UserPassword, ExchangeVersion p_serverVersion, string p_ImpersonatedUserID)
        {
            ExchangeService objExchangeService = null;
            try
            {
                System.Net.ServicePointManager.ServerCertificateValidationCallback = RemoteCertificateValidationCallback;
                switch (p_serverVersion)
                {
                    case ExchangeVersion.Exchange2007_SP1:
                        objExchangeService = new ExchangeService(ExchangeVersion.Exchange2007_SP1);
                        break;
                    case ExchangeVersion.Exchange2010:
                        objExchangeService = new ExchangeService(ExchangeVersion.Exchange2010);
                        break;
                    case ExchangeVersion.Exchange2010_SP1:
                        objExchangeService = new ExchangeService(ExchangeVersion.Exchange2010_SP1);
                        break;
                    case ExchangeVersion.Exchange2010_SP2:
                        objExchangeService = new ExchangeService(ExchangeVersion.Exchange2010_SP2);
                        break;
                    case ExchangeVersion.Exchange2013:
                        objExchangeService = new ExchangeService(ExchangeVersion.Exchange2013);
                        break;
                    case ExchangeVersion.Exchange2013_SP1:
                        objExchangeService = new ExchangeService(ExchangeVersion.Exchange2013_SP1);
                        break;
                }
                if (objExchangeService != null)
                {
                    if (!string.IsNullOrEmpty(p_office365UserId) && !string.IsNullOrEmpty(p_office365UserPassword))
                    {
                        objExchangeService.TraceEnabled = false;
                        objExchangeService.EnableScpLookup = false;

                        objExchangeService.Credentials = new WebCredentials(p_office365UserId, p_office365UserPassword);
                        objExchangeService.AutodiscoverUrl(p_office365UserId, RedirectionUrlValidationCallback);

                        //impersonated user
                        ImpersonatedUserId impersonatedUserId = new ImpersonatedUserId(ConnectingIdType.SmtpAddress, p_ImpersonatedUserID);
                        // Impersonation makes every later call on this service act on the given
                        // mailbox. The account in the credentials needs the impersonation right;
                        // without it the root bind below throws and null is returned.
                        objExchangeService.ImpersonatedUserId = impersonatedUserId;
                        // This second lookup replaces the URL found for the service account; if it
                        // throws, the whole method returns null.
                        objExchangeService.AutodiscoverUrl(p_ImpersonatedUserID , RedirectionUrlValidationCallback);

                        if (objExchangeService != null && objExchangeService.Url != null)
                        {
                            HttpWebRequest objHttpWebReq = (HttpWebRequest)WebRequest.Create(objExchangeService.Url);
                            if (objHttpWebReq != null)
                            {
                                objHttpWebReq.KeepAlive = false;
                                objHttpWebReq.SendChunked = true;
                                objHttpWebReq.ReadWriteTimeout = int.MaxValue;
                                objHttpWebReq.Timeout = int.MaxValue;

                                objExchangeService.Timeout = int.MaxValue;
                                objExchangeService.TraceEnabled = false;
                            }
                            // The root bind runs with impersonation already set, so it tests
                            // access to the impersonated mailbox rather than to the service
                            // account's own.
                            Folder objFoler = Folder.Bind(objExchangeService, WellKnownFolderName.MsgFolderRoot);
                        }
                    }
                }
            }
            catch (AutodiscoverLocalException)
            {
                return null;
            }
            catch (Exception)
            {
                return null;
            }
            return objExchangeService;
        }
        #endregion authenticate methods

        #region Add Objects
        /// <summary>
        /// Converts one generic item to its EWS counterpart and saves it into f_tempFolderID,
        /// filling Type, Subject and FolderPath of f_itemInfo; returns true only if the save
        /// succeeded. Returns false at once when the connectivity check fails, and false without
        /// saving for note items, journal items and any type not listed.
        /// </summary>
        internal bool addItem(FolderId f_tempFolderID, TORTEZA.SysMessagingItems.GenericMessageItem f_genMsgItem, ref ItemInfo f_itemInfo, ExchangeService p_ObjExchangeService)
        {
            bool ret = false;
            string funcName = "addItem";
            string msgType = "";
            EmailMessage objMessage = null;
            TORTEZA.SysMessagingItems.Mail objGenericEmail;
            Contact objContact = null;
            TORTEZA.SysMessagingItems.ContactItem objGenericContact;
            Appointment objAppointment = null;
            TORTEZA.SysMessagingItems.AppointmentItem objGenericAppointment;
            Task objTask = null;
            TORTEZA.SysMessagingItems.TaskItem objGenericTask;
            ContactGroup objContactGroup = null;
            TORTEZA.SysMessagingItems.DistListItem objGenericDistList;
            MeetingMessage objMeetingMessage = null;
            try
            {
                // The connectivity check is a DNS lookup; failing it means no save attempt at all,
                // not a wait and retry.
                if (!InternetConnection())
                {
                    return ret;
                }
                // Up to three passes. A pass whose conversion returns null, or whose type has no
                // case, leaves ret false, so the next pass converts the item again; after a
                // success the check at the top of the next pass breaks out.
                for (int i = 1; i <= 3; i++)
                {
                    if (ret) break;

                    if (f_genMsgItem != null && p_ObjExchangeService != null && f_tempFolderID != null)
                    {
                        // Type.ToString gives the full name with namespace, upper-cased here, so
                        // only these exact types match; a subclass of one of them matches no case
                        // and is treated like an unknown type.
                        msgType = f_genMsgItem.GetType().ToString().ToUpperInvariant();
                        try
                        {
                            switch (msgType)
                            {
                                case "TORTEZA.SYSMESSAGINGITEMS.MAIL":
                                    objGenericEmail = f_genMsgItem as TORTEZA.SysMessagingItems.Mail;
                                    //Disabling trace flag is somehow failing in all scenarios, so Writing eml content message
                                    //with no trace flag passed
                                    p_ObjExchangeService.TraceEnabled = false;
                                    // For mail the save goes through SaveMail, which makes its own
                                    // three tries with waits; a false result from it ends addItem
                                    // at once instead of starting another pass here.
                                    objMessage = ConvertGenericEmailToEWSEmail(objGenericEmail, p_ObjExchangeService);
                                    // Type is recorded before the conversion result is checked, so
                                    // f_itemInfo carries the type even when nothing is saved.
                                    f_itemInfo.Type = ItemType.Email;
                                    if (objMessage != null)
                                    {
                                        f_itemInfo.Subject = objGenericEmail.Subject;
                                        f_itemInfo.FolderPath = objGenericEmail.FolderPath;
                                        ret = SaveMail(objMessage,f_tempFolderID);
                                        if (!ret)
                                            return ret;

                                        if (ret)
                                        {
                                            try
                                            {
                                                // The EML file is removed only after a successful
                                                // save, so an item that failed keeps its source file
                                                // for a later attempt; a deletion error is logged
                                                // and does not change the result.
                                                if (File.Exists(objGenericEmail.m_strEMLFilePath))
                                                    File.Delete(objGenericEmail.m_strEMLFilePath);
                                            }
                                            catch (Exception ex2)
                                            {
                                                m_objLogFile.LogError("Office365Engine", funcName + ":EMLPATH: ", ex2);
                                            }
                                        }
                                    }                                  
                                    break;

                                case "TORTEZA.SYSMESSAGINGITEMS.CONTACTITEM":
                                    objGenericContact = f_genMsgItem as TORTEZA.SysMessagingItems.ContactItem;
                                    objContact = ConvertContactToEWSContact(objGenericContact, p_ObjExchangeService);
                                    f_itemInfo.Type = ItemType.Contact;
                                    if (objContact != null)
                                    {
                                        f_itemInfo.Subject = objGenericContact.Subject;
                                        f_itemInfo.FolderPath = objGenericContact.FoldePath;
                                        // Save runs against the server; an exception from it falls
                                        // into the catch handlers below and decides whether
                                        // another pass is made.
                                        objContact.Save(f_tempFolderID);
                                        ret = true;
                                    }
                                    break;

                                case "TORTEZA.SYSMESSAGINGITEMS.APPOINTMENTITEM":
                                    objGenericAppointment = f_genMsgItem as TORTEZA.SysMessagingItems.AppointmentItem;
                                    //Disabling trace flag is somehow failing in all scenarios, so Writing eml content message
                                    //with no trace flag passed
                                    p_ObjExchangeService.TraceFlags = TraceFlags.None;
                                    p_ObjExchangeService.TraceEnabled = false;
                                    objAppointment = ConvertCalendarTOEWSCalendar(objGenericAppointment, p_ObjExchangeService);
                                    f_itemInfo.Type = ItemType.Appointment;
                                    if (objAppointment != null)
                                    {
                                        f_itemInfo.Subject = objGenericAppointment.Subject;
                                        f_itemInfo.FolderPath = objGenericAppointment.FolderPath;
                                        // SendToNone stores the appointment without mailing
                                        // invitations to its attendees.
                                        objAppointment.Save(f_tempFolderID, SendInvitationsMode.SendToNone);

                                        // The all-day flag is applied in a second round trip after
                                        // the first save, resolving change conflicts automatically
                                        // and again sending nothing to attendees.
                                        if (objGenericAppointment.AllDayEvent)
                                        {
                                            objAppointment.IsAllDayEvent = true;
                                            objAppointment.Update(ConflictResolutionMode.AutoResolve, SendInvitationsOrCancellationsMode.SendToNone);
                                        }
                                        ret = true;

                                        // The ICS file is deleted only after the save and the
                                        // optional all-day update have both succeeded; a deletion
                                        // error is logged and ignored.
                                        if (ret)
                                        {
                                            try
                                            {
                                                if (File.Exists(objGenericAppointment.ICSPath))
                                                    File.Delete(objGenericAppointment.ICSPath);
                                            }
                                            catch (Exception ex2)
                                            {
                                                m_objLogFile.LogError("Office365Engine", funcName + ":ICSPath: ", ex2);
                                            }
                                        }
                                    }

                                    break;

                                case "TORTEZA.SYSMESSAGINGITEMS.TASKITEM":
                                    objGenericTask = f_genMsgItem as TORTEZA.SysMessagingItems.TaskItem;
                                    objTask = ConvertTaskToEWSTask(objGenericTask, p_ObjExchangeService);
                                    f_itemInfo.Type = ItemType.Task;
                                    if (objTask != null)
                                    {
                                        f_itemInfo.Subject = objGenericTask.Subject;
                                        f_itemInfo.FolderPath = objGenericTask.FolderPath;
                                        objTask.Save(f_tempFolderID);

                                        // A completion date later than DateTime.MinValue is
                                        // written by an Update once the task exists on the server;
                                        // without one the task is saved a single time.
                                        DateTime dateCompleted = objGenericTask.DateCompleted;
                                        if (objGenericTask.DateCompleted > DateTime.MinValue)
                                        {
                                            objTask.CompleteDate = objGenericTask.DateCompleted;
                                            objTask.Update(ConflictResolutionMode.AutoResolve);
                                        }

                                        ret = true;
                                    }
                                    break;

                                case "TORTEZA.SYSMESSAGINGITEMS.DISTLISTITEM":
                                    objGenericDistList = f_genMsgItem as TORTEZA.SysMessagingItems.DistListItem;
                                    objContactGroup = ConvertDistListToEWSContactGroup(objGenericDistList, p_ObjExchangeService);
                                    f_itemInfo.Type = ItemType.DistributionList;
                                    if (objContactGroup != null)
                                    {
                                        f_itemInfo.Subject = "" + f_itemInfo + objContactGroup.DisplayName;
                                        f_itemInfo.FolderPath = objGenericDistList.FolderPath;
                                        // Contact groups are saved once; a Save failure goes to
                                        // the handlers below like the other types.
                                        objContactGroup.Save(f_tempFolderID);
                                        ret = true;
                                    }
                                    break;
                                // Notes and journal items are not written: ret stays false, so all
                                // three passes run and the method returns false.
                                case "TORTEZA.SYSMESSAGINGITEMS.NOTEITEM":
                                    break;
                                case "TORTEZA.SYSMESSAGINGITEMS.JOURNALITEM":
                                    break;
                            }
                        }
                        catch (ServerBusyException ex1)
                        {
                            // This catch has to stay ahead of the general Exception catch, since
                            // C# requires the more specific type first. A server-busy error waits
                            // three minutes (180000 ms) before the next pass, but only while the
                            // connectivity check passes and the message names one of the listed
                            // transient conditions; anything else returns false at once.
                            m_objLogFile.LogError("Office365Engine", funcName, (Exception)ex1);
                            if (InternetConnection())
                            {
                                m_objLogFile.LogError("Office365Engine", funcName, ": " + ex1.Message + " : " + i);
                                if (ex1.Message.Contains("The underlying connection was closed") ||
                                    ex1.Message.Contains("Unable to read data from the transport connection") ||
                                    ex1.Message.Contains("The mailbox database is temporarily unavailable"))
                                {
                                    Thread.Sleep(180000);
                                }
                                else if (ex1.Message.Contains("Try again later."))
                                {
                                    Thread.Sleep(180000);
                                }
                                else
                                {
                                    return ret;
                                }
                            }
                            else
                            {
                                return ret;
                            }
                        }
                        catch (Exception ex)
                        { 
                            // Other errors follow the same rules with a one-minute (60000 ms)
                            // wait. The sleep runs after the failed pass even on the third pass,
                            // so three server-busy failures block the calling thread for up to
                            // nine minutes before false comes back.
                            m_objLogFile.LogError("Office365Engine", funcName, ex);
                            if (InternetConnection())
                            {
                                m_objLogFile.LogError("Office365Engine", funcName, ": " + ex.Message + " : " + i);
                                if (ex.Message.Contains("The underlying connection was closed") ||
                                    ex.Message.Contains("Unable to read data from the transport connection") ||
                                    ex.Message.Contains("The mailbox database is temporarily unavailable"))
                                {
                                    Thread.Sleep(60000);
                                }
                                else if (ex.Message.Contains("Try again later."))
                                {
                                    Thread.Sleep(60000);
                                }
                                else
                                {
                                    return ret;
                                }
                            }
                            else
                            {
                                return ret;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only errors from outside the per-pass try, such as from the connectivity check,
                // reach this catch; they are logged and the current result, false, is returned.
                m_objLogFile.LogError("Office365Engine", funcName, ex);
            }
            return ret;
        }
        #endregion

        #region SaveMail Method 

        /// <summary>
        /// Saves an already converted message into the folder with up to three tries and returns
        /// whether one succeeded; a null message or folder returns false without any request.
        /// </summary>
        private bool SaveMail(EmailMessage p_objEWSMailItem,FolderId p_objFoderID)
        {
            string funcName = "SaveMail";
            bool ret = false;
            try
            {
                if (p_objEWSMailItem != null && p_objFoderID != null)
                {
                    // A successful Save breaks out at once. A recognized transient error sleeps
                    // and lets the loop try again, while any other error returns false
                    // immediately.
                    for (int retrycount = 1; retrycount <= 3; retrycount++)
                    {
                        try
                        {
                            if (!ret)
                            {
                                p_objEWSMailItem.Save(p_objFoderID);
                                ret = true;
                                break;
                            }
                        }
                        catch (ServerBusyException serverBusyError)
                        {
                            // Catches are tried in order, so the general Exception catch must stay
                            // last. Server-busy errors wait three minutes for the listed transient
                            // messages and do not check connectivity first.
                            m_objLogFile.LogError("Office365Engine", funcName, (Exception)serverBusyError);
                            if (serverBusyError.Message.Contains("The underlying connection was closed") ||
                                serverBusyError.Message.Contains("Unable to read data from the transport connection") ||
                                serverBusyError.Message.Contains("The mailbox database is temporarily unavailable"))
                            {
                                Thread.Sleep(180000);
                            }
                            else if (serverBusyError.Message.Contains("Try again later."))
                            {
                                Thread.Sleep(180000);
                            }
                            else
                            {
                                return ret;
                            }
                        }
                        catch (ServiceLocalException serverBusyError)
                        {
                            // Local EWS errors use the same three-minute rule as server-busy
                            // errors but are not written to the log.
                            if (serverBusyError.Message.Contains("The underlying connection was closed") ||
                            serverBusyError.Message.Contains("Unable to read data from the transport connection") ||
                            serverBusyError.Message.Contains("The mailbox database is temporarily unavailable"))
                            {
                                Thread.Sleep(180000);
                            }
                            else if (serverBusyError.Message.Contains("Try again later."))
                            {
                                Thread.Sleep(180000);
                            }
                            else
                            {
                                return ret;
                            }
                        }
                        catch (Exception Exception1)
                        {
                            // Any other error waits one minute, and only when the connectivity
                            // check passes and the message names a listed transient condition;
                            // otherwise false is returned.
                            if (InternetConnection())
                            {
                                m_objLogFile.LogError("Office365Engine", funcName, ": " + Exception1.Message + " : " + retrycount);
                                if (Exception1.Message.Contains("The underlying connection was closed") ||
                                    Exception1.Message.Contains("Unable to read data from the transport connection") ||
                                    Exception1.Message.Contains("The mailbox database is temporarily unavailable"))
                                {
                                    Thread.Sleep(60000);
                                }
                                else if (Exception1.Message.Contains("Try again later."))
                                {
                                    Thread.Sleep(60000);
                                }
                                else
                                {
                                    return ret;
                                }
                            }
                            else
                            {
                                return ret;
                            }
                        }
                    }
                }
            }
            catch (Exception Exception1)
            {
                // Only failures outside the retry loop land here; they are logged and false is
                // returned.
                m_objLogFile.LogError("Office365Engine", funcName, Exception1);
            }
            finally 
            {
                p_objEWSMailItem = null;
            }
            return ret;
        }

        #endregion

        #region internet connection
        /// <summary>
        /// Treats a successful DNS resolution of m_strInternetCheckHost as being online; it does
        /// not contact that host or the Exchange endpoint. Any exception, including an unknown host
        /// or no network, gives false.
        /// </summary>
        private bool InternetConnection()
        {
            try
            {
                // Dns.GetHostEntry blocks until the resolver answers or gives up, so each call can
                // take as long as a DNS timeout.
                System.Net.IPHostEntry hostEntry = System.Net.Dns.GetHostEntry(m_strInternetCheckHost);
                return true;
            }
            catch (Exception Exception1) 
            {
                return false;
            }
        }
        #endregion
        #region AddFolder
        /// <summary>
        /// Creates missing folders as supplied.
        /// </summary>
        /// <param name="p_objFolder">The folder we need create</param>
        /// <param name="p_objExchangeService">The exchange session in which the operation is required to take place.</param>
        /// <returns _memName="">Folder instance of folder that was missing.</returns>
        internal Folder AddFolder(TORTEZA.SysMessagingItems.Folder p_objFolder, ExchangeService p_objExchangeService)
        {
            //for target if root folder with same name exist in target then it should used for migration exist
            string funcName = "AddFolder";
            // Walks a backslash-separated path from the mailbox root, creating each segment under
            // the previous one or reusing an existing folder of that name, and returns the deepest
            // folder reached.
            string[] folderArr = null;
            char[] charac = { '\\' };
            Folder objNewFolder = null;
            Folder objSearchedFolder = null;
            try
            {
                // An empty or null path returns null without binding anything; a null p_objFolder
                // throws here and is logged by the outer catch.
                if (string.IsNullOrEmpty(p_objFolder.m_folderPath)) return objNewFolder;
                // RemoveEmptyEntries makes leading, trailing or doubled backslashes harmless. For
                // "Inbox\Projects\Alpha" the loop creates or finds Inbox under the root, then
                // Projects under Inbox, then Alpha under Projects, and returns Alpha.
                folderArr = p_objFolder.m_folderPath.Split(charac, StringSplitOptions.RemoveEmptyEntries);
                objSearchedFolder = Folder.Bind(p_objExchangeService, WellKnownFolderName.MsgFolderRoot);

                if (folderArr != null)
                {
                    for (int i = 0; i < folderArr.Length; i++)
                    {
                        string folderName = folderArr[i];
                        try
                        {
                            if (!string.IsNullOrEmpty(folderName))
                            {
                                objNewFolder = new Folder(p_objExchangeService);
                                // The folder class comes from the source folder's type through
                                // GetFolderType and is applied to every segment created along the
                                // path, the parent folders included.
                                if (!string.IsNullOrEmpty(p_objFolder.m_FolderType.ToString()))
                                {
                                    objNewFolder.FolderClass = GetFolderType(p_objFolder.m_FolderType.ToString());
                                }
                                objNewFolder.DisplayName = folderName;
                                // Save under the current parent. When the server rejects it, for
                                // example because the name is already taken there, the catch below
                                // looks for an existing folder instead.
                                objNewFolder.Save(objSearchedFolder.Id);
                                // The new folder becomes the parent for the next segment.
                                objSearchedFolder = objNewFolder;
                            }
                        }
                        catch (Exception ex)
                        {
                            // The lookup asks the server for child folders whose display name
                            // contains the segment, then keeps only a case-insensitive exact
                            // match, so "Projects" is not confused with "Old Projects".
                            List<SearchFilter> searchFilterCollection = new List<SearchFilter>();
                            searchFilterCollection.Add(new SearchFilter.ContainsSubstring(FolderSchema.DisplayName,folderName));
                            SearchFilter.SearchFilterCollection orSearchFilter =
                                new SearchFilter.SearchFilterCollection(LogicalOperator.Or, searchFilterCollection.ToArray());
                            // FolderView(10) returns at most ten candidates, and only those are
                            // compared.
                            FindFoldersResults results = p_objExchangeService.FindFolders(objSearchedFolder.Id, orSearchFilter, new FolderView(10));
                            if (results != null)
                            {
                                foreach (Folder oFolder in results.Folders)
                                {
                                    try
                                    {
                                        if (oFolder.DisplayName.ToUpper() == folderArr[i].ToUpper())
                                        {
                                            // The matched folder becomes both the result and the
                                            // parent for the next segment.
                                            objNewFolder = oFolder;
                                            objSearchedFolder = oFolder;
                                            break;
                                        }
                                    }
                                    catch (Exception in_ex)
                                    {
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures of the root bind, or of the lookup inside the catch above, end the walk
                // here; the method then returns the last folder reached.
                m_objLogFile.LogError("Office365Engine", funcName, ex);
            }
            return objNewFolder;
        }
        /// <summary>
        /// Creates an in-exist Microsoft Exchange folder at the global or purposeful location of your choice as instructed.
        /// </summary>
        /// <param name="p_ParentFolderID">The ID of the folder within which this new folder is expected to be created.</param>
        /// <param name="p_FolderName">The name of the folder that needs to be created.</param>
        /// <param name="p_FolderClass">The type of folder that needs to be created.</param>
        /// <param name="p_objExchangeService">The exchange session in which the operation is required to take place.</param>
        /// <returns _memName="">Folder instance of the newly created folder</returns>
        internal Folder AddFolder(FolderId p_ParentFolderID, string p_FolderName, string p_FolderClass, ExchangeService p_objExchangeService)
        {
            // Creates a single folder under the given parent and returns it, or returns the
            // existing folder of that name when the create throws.
            string funcName = "AddFolder";
            Folder NewFolder = null;
            try
            {
                // An empty or null name returns null with nothing created.
                if (!string.IsNullOrEmpty(p_FolderName))
                {
                    // The class string picks the EWS folder type: "APPOINTMENT" gives a calendar
                    // folder, "CONTACT" and "CONTACTGROUP" a contacts folder, "TASK" a tasks
                    // folder; any other value, null included, gives a generic folder with class
                    // IPF.Note. Matching is case-sensitive, so "Task" gets IPF.Note.
                    switch (p_FolderClass)
                    {
                        case "APPOINTMENT":
                            NewFolder = new CalendarFolder(p_objExchangeService);
                            break;
                        case "CONTACT":
                        case "CONTACTGROUP":
                            NewFolder = new ContactsFolder(p_objExchangeService);
                            break;
                        case "TASK":
                            NewFolder = new TasksFolder(p_objExchangeService);
                            break;
                        default:
                            NewFolder = new Folder(p_objExchangeService);
                            NewFolder.FolderClass = "IPF.Note";
                            break;
                    }
                    NewFolder.DisplayName = p_FolderName;
                    // If Save throws for any reason, the catch below looks under the parent for a
                    // folder with the same name.
                    NewFolder.Save(p_ParentFolderID);
                }
            }
            catch (Exception ex)
            {
                // This lookup is outside any try, so an error while searching propagates to the
                // caller; an error while reading one result's name is logged and the next result
                // is checked.
                List<SearchFilter> searchFilterCollection = new List<SearchFilter>();
                searchFilterCollection.Add(new SearchFilter.ContainsSubstring(FolderSchema.DisplayName, p_FolderName));
                SearchFilter.SearchFilterCollection orSearchFilter =
                    new SearchFilter.SearchFilterCollection(LogicalOperator.Or, searchFilterCollection.ToArray());
                FindFoldersResults results = p_objExchangeService.FindFolders(p_ParentFolderID, orSearchFilter, new FolderView(10));
                if (results != null)
                {
                    foreach (Folder oFolder in results.Folders)
                    {
                        try
                        {
                            // Exact name match ignoring case; the server-side substring filter
                            // only narrows the candidates.
                            if (oFolder.DisplayName.ToUpper() == p_FolderName.ToUpper())
                            {
                                NewFolder = oFolder;                                
                                break;
                            }
                        }
                        catch (Exception in_ex)
                        {
                            m_objLogFile.LogError("Office365Engine", funcName, ex);
                        }
                    }
                }
            }
            return NewFolder;
        }
        /// <summary>
        /// Creates an in-exist Microsoft Exchange folder at the global or purposeful location of your choice as instructed.
        /// </summary>
        /// <param name="p_FolderName">The name of the folder that needs to be created.</param>
        /// <param name="p_FolderClass">The type of folder that needs to be created.</param>
        /// <param name="p_objExchangeService">The exchange session in which the operation is required to take place.</param>
        /// <returns _memName="">Folder instance of the newly created folder</returns>
        internal Folder AddFolder(string p_FolderName, string p_FolderClass, ExchangeService p_objExchangeService)
        {
            // Same as the parent-ID overload, but the folder is always created at the mailbox
            // root.
            string funcName = "AddFolder";
            Folder objNewFolder = null;
            Folder objRootFolder = null;

            try
            {
                // The root is bound again on every call; the bind is inside the try, so its
                // failure also goes to the catch.
                objRootFolder = Folder.Bind(p_objExchangeService, WellKnownFolderName.MsgFolderRoot);
                if (!string.IsNullOrEmpty(p_FolderName))
                {
                    switch (p_FolderClass)
                    {
                        case "APPOINTMENT":
                            objNewFolder = new CalendarFolder(p_objExchangeService);
                            break;
                        case "CONTACT":
                        case "CONTACTGROUP":
                            objNewFolder = new ContactsFolder(p_objExchangeService);
                            break;
                        case "TASK":
                            objNewFolder = new TasksFolder(p_objExchangeService);
                            break;
                        default:
                            objNewFolder = new Folder(p_objExchangeService);
                            objNewFolder.FolderClass = "IPF.Note";
                            break;
                    }
                    objNewFolder.DisplayName = p_FolderName;
                    objNewFolder.Save(objRootFolder.Id);
                }
            }
            catch (Exception ex)
            {
                List<SearchFilter> searchFilterCollection = new List<SearchFilter>();
                searchFilterCollection.Add(new SearchFilter.ContainsSubstring(FolderSchema.DisplayName, p_FolderName));
                SearchFilter.SearchFilterCollection orSearchFilter =
                    new SearchFilter.SearchFilterCollection(LogicalOperator.Or, searchFilterCollection.ToArray());
                // Looks for an existing root-level folder with the same name, comparing names
                // case-insensitively among at most ten candidates.
                FindFoldersResults results = p_objExchangeService.FindFolders(objRootFolder.Id, orSearchFilter, new FolderView(10));
                if (results != null)
                {
                    foreach (Folder oFolder in results.Folders)
                    {
                        try
                        {
                            if (oFolder.DisplayName.ToUpper() == p_FolderName.ToUpper())
                            {
                                objNewFolder = oFolder;
                                
                                break;
                            }
                        }
                        catch (Exception in_ex)
                        {
                            m_objLogFile.LogError("Office365Engine", funcName, ex);
                        }
                    }
                }
            }
            return objNewFolder;
        }
        #endregion AddFolder

        #region Convert Methods

        #region GenericEmail to EWS
        /// <summary>
        /// Builds an unsaved EmailMessage from a generic mail. When the mail's EML file exists, its
        /// bytes become the MIME content and only recipients, subject, sender name and categories
        /// are set on top; otherwise the message is assembled field by field, body and attachments
        /// included. Importance, sensitivity, read state, dates and flags follow on both paths.
        /// Returns null only when the EML path throws; other errors are logged and the partly
        /// filled message is returned, and a null mail gives an empty message.
        /// </summary>
        internal EmailMessage ConvertGenericEmailToEWSEmail(TORTEZA.SysMessagingItems.Mail p_tempMail, ExchangeService p_objExchangeService)
        {
            EmailMessage objEWSMessage = new EmailMessage(p_objExchangeService);
            Char[] splitChar = { ';' };
            string strData = "";
            try
            {
                if (p_tempMail != null)
                {
                    // File.Exists returns false for a null or empty path, so a mail without an EML
                    // file takes the field-by-field branch.
                    if (File.Exists(p_tempMail.m_strEMLFilePath))
                    {
                        try
                        {
                            // The whole file is read into memory with one Read call; the stream is
                            // disposed in the finally even if reading throws.
                            Byte[] tempByte = null; FileStream objsfile = new FileStream(p_tempMail.m_strEMLFilePath, FileMode.Open);
                            try
                            {
                                tempByte = new Byte[objsfile.Length];
                                objsfile.Read(tempByte, 0, tempByte.Length);
                            }
                            finally
                            { objsfile.Dispose(); }
                            // The MIME content carries the original message as read from disk; the
                            // assignments after it set individual properties on the same item.
                            objEWSMessage.MimeContent = new MimeContent("UTF8", tempByte);

                            // Recipients from the generic fields replace those from the MIME
                            // content: the list is cleared, then filled from the
                            // semicolon-separated string. A value with two entries separated by
                            // ";;" gives two recipients, since empty entries are dropped; a value
                            // without a semicolon is added whole as one recipient.
                            if (!String.IsNullOrEmpty(p_tempMail.To))
                            {
                                objEWSMessage.ToRecipients.Clear();
                                if (p_tempMail.To.Contains(";"))
                                {
                                    string[] toArr = p_tempMail.To.Split(splitChar, StringSplitOptions.RemoveEmptyEntries);

                                    foreach (string toMail in toArr)
                                    {
                                        objEWSMessage.ToRecipients.Add(m_regEx.Replace(toMail, m_replacementString));
                                    }
                                }
                                else
                                    objEWSMessage.ToRecipients.Add(m_regEx.Replace(p_tempMail.To, m_replacementString));
                            }
                            // CC and BCC follow the same clear-then-split rule as To.
                            if (!String.IsNullOrEmpty(p_tempMail.CC))
                            {
                                objEWSMessage.CcRecipients.Clear();
                                if (p_tempMail.CC.Contains(";"))
                                {
                                    string[] ccArr = p_tempMail.CC.Split(splitChar, StringSplitOptions.RemoveEmptyEntries);

                                    foreach (string CcMail in ccArr)
                                    {
                                        objEWSMessage.CcRecipients.Add(m_regEx.Replace(CcMail, m_replacementString));
                                    }
                                }
                                else
                                    objEWSMessage.CcRecipients.Add(m_regEx.Replace(p_tempMail.CC, m_replacementString));
                            }
                            if (!String.IsNullOrEmpty(p_tempMail.BCC))
                            {
                                objEWSMessage.BccRecipients.Clear();
                                if (p_tempMail.BCC.Contains(";"))
                                {
                                    string[] bccArr = p_tempMail.BCC.Split(splitChar, StringSplitOptions.RemoveEmptyEntries);

                                    foreach (string bccMail in bccArr)
                                    {
                                        objEWSMessage.BccRecipients.Add(m_regEx.Replace(bccMail, m_replacementString));
                                    }
                                }
                                else
                                    objEWSMessage.BccRecipients.Add(m_regEx.Replace(p_tempMail.BCC, m_replacementString));
                            }

                            if (!String.IsNullOrEmpty(p_tempMail.Subject))
                            {
                                objEWSMessage.Subject = null;
                                objEWSMessage.Subject = m_regEx.Replace(p_tempMail.Subject, m_replacementString);
                            }
                            // Only the display name of From is set here; the address object is
                            // created empty apart from that name.
                            if (!String.IsNullOrEmpty(p_tempMail.SenderName))                            
                            {
                                objEWSMessage.From = new Microsoft.Exchange.WebServices.Data.EmailAddress();
                                objEWSMessage.From.Name = m_regEx.Replace(p_tempMail.SenderName, m_replacementString);
                            }

                            // Categories may be separated by commas or semicolons. Each trimmed
                            // token is kept only if it consists of letters and digits alone, so
                            // "Blue, Red Team;Q4" keeps "Blue" and "Q4" and drops "Red Team" for
                            // its space; a token of only spaces trims to empty and fails the empty
                            // check.
                            if (!String.IsNullOrEmpty(p_tempMail.Categories))
                            {
                                Char[] charSeparators = new Char[] { ',', ';' };
                                String[] catArr = p_tempMail.Categories.Split(charSeparators, StringSplitOptions.RemoveEmptyEntries);
                                objEWSMessage.Categories.Clear();
                                foreach (String catValue in catArr)
                                {
                                    String cleanedValue = catValue.Trim();
                                    Boolean isLetterOrDigit = cleanedValue.All(c => Char.IsLetterOrDigit(c));
                                    cleanedValue = m_regEx.Replace(cleanedValue, m_replacementString);
                                    if (isLetterOrDigit && !string.IsNullOrEmpty(cleanedValue))
                                    {
                                        objEWSMessage.Categories.Add(cleanedValue);
                                    }
                                }
                            }

                        }
                        catch (Exception ex1)
                        {
                            m_objLogFile.LogError("Office365Engine", "ConvertGenericEmailToEWSEmail", (ex1));
                            return null;
                        }
                    }
                    else
                    {
                        // Without an EML file the message is built from the individual fields,
                        // starting from a new item, so nothing needs clearing first.
                        m_objLogFile.LogError("Office365Engine", "ConvertGenericEmailToEWSEmail", ("EML Not Exist"));
                        // A non-empty sender address is converted to EmailAddress from the cleaned
                        // string, which gives an address with no display name.
                        if (p_tempMail.SenderEmailAddress != null && p_tempMail.SenderEmailAddress != "")
                        {
                            objEWSMessage.Sender = (EmailAddress)(m_regEx.Replace(p_tempMail.SenderEmailAddress, m_replacementString));
                        }
                        else if (p_tempMail.SenderEmailAddress == "")
                        {
                        }
                        // Recipients on this branch are added to the new message without clearing,
                        // using the same semicolon rules as above.
                        if (!String.IsNullOrEmpty(p_tempMail.To))
                        {
                            if (p_tempMail.To.Contains(";"))
                            {
                                string[] toArr = p_tempMail.To.Split(splitChar, StringSplitOptions.RemoveEmptyEntries);

                                foreach (string toMail in toArr)
                                {
                                    objEWSMessage.ToRecipients.Add(m_regEx.Replace(toMail, m_replacementString));
                                }
                            }
                            else
                                objEWSMessage.ToRecipients.Add(m_regEx.Replace(p_tempMail.To, m_replacementString));
                        }
                        if (!String.IsNullOrEmpty(p_tempMail.CC))
                        {
                            if (p_tempMail.CC.Contains(";"))
                            {
                                string[] ccArr = p_tempMail.CC.Split(splitChar, StringSplitOptions.RemoveEmptyEntries);

                                foreach (string CcMail in ccArr)
                                {
                                    objEWSMessage.CcRecipients.Add(m_regEx.Replace(CcMail, m_replacementString));
                                }
                            }
                            else
                                objEWSMessage.CcRecipients.Add(m_regEx.Replace(p_tempMail.CC, m_replacementString));
                        }
                        if (!String.IsNullOrEmpty(p_tempMail.BCC))
                        {
                            if (p_tempMail.BCC.Contains(";"))
                            {
                                string[] bccArr = p_tempMail.BCC.Split(splitChar, StringSplitOptions.RemoveEmptyEntries);

                                foreach (string bccMail in bccArr)
                                {
                                    objEWSMessage.BccRecipients.Add(m_regEx.Replace(bccMail, m_replacementString));
                                }
                            }
                            else
                                objEWSMessage.BccRecipients.Add(m_regEx.Replace(p_tempMail.BCC, m_replacementString));
                        }

                        if (!String.IsNullOrEmpty(p_tempMail.Subject))
                        {
                            objEWSMessage.Subject = m_regEx.Replace(p_tempMail.Subject, m_replacementString);
                        }
                        if (!String.IsNullOrEmpty(p_tempMail.SenderName))
                        {
                            objEWSMessage.From = new Microsoft.Exchange.WebServices.Data.EmailAddress();
                            objEWSMessage.From.Name = m_regEx.Replace(p_tempMail.SenderName, m_replacementString);
                        }

                        if (!String.IsNullOrEmpty(p_tempMail.Categories))
                        {
                            Char[] charSeparators = new Char[]{',',';'};
                            String[] catArr = p_tempMail.Categories.Split(charSeparators, StringSplitOptions.RemoveEmptyEntries);
                            foreach (String catValue in catArr)
                            {
                                String cleanedValue = catValue.Trim();
                                Boolean isLetterOrDigit = cleanedValue.All(c => Char.IsLetterOrDigit(c));
                                cleanedValue = m_regEx.Replace(cleanedValue, m_replacementString);
                                if (isLetterOrDigit && !string.IsNullOrEmpty(cleanedValue))
                                {
                                    objEWSMessage.Categories.Add(cleanedValue);
                                }
                            }
                        }
                        // Body precedence: raw HTML bytes first, then the HTML string, then RTF,
                        // then plain text; only the first available source is used.
                        if (p_tempMail.ByteArrHtmlBody != null)
                        {
                            if (p_tempMail.ByteArrHtmlBody != null)
                            {
                                Byte[] databyte = p_tempMail.ByteArrHtmlBody;
                                // The bytes are decoded first with the item's internet code page
                                // when it is positive, otherwise with the system default encoding,
                                // mainly so the text can be searched for a charset declaration.
                                if (p_tempMail.InternetCodepage > 0)
                                    strData = System.Text.Encoding.GetEncoding(Convert.ToInt32(p_tempMail.InternetCodepage)).GetString(databyte);
                                else
                                    strData = System.Text.Encoding.Default.GetString(databyte).ToString();
                                // A declared charset wins over the code page. For charset=utf-8">
                                // the start moves 8 past "charset=" to the value; the terminator
                                // search begins at 9, past any opening quote, finds '"' at 13, and
                                // 13 - 8 = 5 gives "utf-8". For charset="utf-8" the length 6 gives
                                // a leading quote, which is then removed. With no terminator the
                                // value runs to the end of the text.
                                if (strData.Contains("charset="))
                                {
                                    int indexOfcharset = strData.IndexOf("charset=");
                                    string strdata = strData.Substring(indexOfcharset, (strData.Length - indexOfcharset));
                                    indexOfcharset = indexOfcharset + 8;
                                    int lengthofCharSet = strdata.IndexOfAny(new char[] { '"', ' ', ';', '/', '>' }, 9);
                                    lengthofCharSet = (lengthofCharSet == -1 ? strdata.Length : lengthofCharSet) - 8;
                                    string strCharSet = strData.Substring(indexOfcharset, lengthofCharSet);
                                    if (strCharSet.Contains("\""))
                                    {
                                        strCharSet = strCharSet.Replace("\"", "");
                                    }
                                    // An unknown charset name makes GetEncoding throw; the outer
                                    // catch then logs it, and everything after this point,
                                    // attachments and flags included, is skipped.
                                    strData = System.Text.Encoding.GetEncoding(strCharSet).GetString(databyte);
                                }
                                // Invalid path characters are removed after decoding, so they are
                                // matched in the text and not in the raw bytes.
                                strData = m_regEx.Replace(strData, m_replacementString);
                                objEWSMessage.Body = strData;
                                objEWSMessage.Body.BodyType = BodyType.HTML;
                            }
                        }
                        else if (p_tempMail.HTMLBody != null)
                        {
                            if (p_tempMail.HTMLBody != null)
                            {
                                if (p_tempMail.ByteArrHtmlBody != null)
                                {
                                    Byte[] databyte = p_tempMail.ByteArrHtmlBody;

                                    if (p_tempMail.InternetCodepage > 0)
                                        strData = System.Text.Encoding.GetEncoding(Convert.ToInt32(p_tempMail.InternetCodepage)).GetString(databyte);
                                    else
                                        strData = System.Text.Encoding.Default.GetString(databyte).ToString();
                                    objEWSMessage.Body = m_regEx.Replace(strData, m_replacementString);
                                }
                                else
                                {
                                    objEWSMessage.Body = m_regEx.Replace(p_tempMail.HTMLBody, m_replacementString);
                                }
                                objEWSMessage.Body.BodyType = BodyType.HTML;
                            }
                        }
                        else if (p_tempMail.RTFBody != null)
                        {
                            // The RTF is first handed to MailManipulator.convertRTF_To_HTML; only
                            // when that returns null is it loaded into a RichTextBox, and the
                            // control's Rtf markup is then stored as the body.
                            if (p_tempMail.RTFBody != null && p_tempMail.RTFBody != "" && objEWSMessage.Body == null)
                            {
                                System.Windows.Forms.RichTextBox objRTB = new System.Windows.Forms.RichTextBox();
                                MailManipulator objManip = new MailManipulator();
                                objEWSMessage.Body = objManip.convertRTF_To_HTML(p_tempMail.RTFBody);
                                if (objEWSMessage.Body == null)
                                {
                                    objRTB.Rtf = m_regEx.Replace(p_tempMail.RTFBody, m_replacementString);
                                    if (!String.IsNullOrEmpty(objRTB.Rtf))
                                    {
                                        Byte[] databyte = System.Text.UTF8Encoding.UTF8.GetBytes(objRTB.Rtf);
                                        objEWSMessage.Body = objRTB.Rtf;
                                        databyte = null;
                                    }
                                    objRTB.Dispose();
                                }
                            }
                        }
                        else
                        {
                            // Plain text is cleaned and stored; any U+FFFE characters, which are
                            // Unicode noncharacters, are then stripped from the body text.
                            if (p_tempMail.Body != null && p_tempMail.Body != "")
                                objEWSMessage.Body = m_regEx.Replace(p_tempMail.Body, m_replacementString);
                            if (!string.IsNullOrEmpty(p_tempMail.Body) && objEWSMessage.Body.Text.Contains("\uFFFE"))
                            {
                                objEWSMessage.Body.Text = objEWSMessage.Body.Text.Replace("\uFFFE", "");
                            }
                        }

                        // Each attachment is handled inside its own try, so one bad attachment is
                        // logged and skipped without losing the others.
                        if (p_tempMail.Attachments != null && p_tempMail.Attachments.Count > 0)
                        {
                            objEWSMessage.Attachments.Clear();
                            foreach (TORTEZA.SysMessagingItems.Attachment oclAttach in p_tempMail.Attachments)
                            {
                                try
                                {
                                    // An embedded message is written by MailManipulator to a
                                    // temporary file, read back as bytes, attached under the
                                    // computed name and then deleted; a failure to delete is
                                    // ignored.
                                    if (oclAttach.IsEmbeded)
                                    {
                                        string attachName = "";

                                        // The embedded message is cast to Mail, so any other
                                        // embedded type throws here and only that attachment is
                                        // skipped after logging.
                                        TORTEZA.SysMessagingItems.Mail emailMsg = (TORTEZA.SysMessagingItems.Mail)oclAttach.EmbeddedMessage;
                                        MailManipulator objManip = new MailManipulator();
                                        // When the file name has no extension the separate
                                        // Extension value is appended, so "Report" with ".msg"
                                        // becomes "Report.msg". The final extension picks the
                                        // format, .eml for ".eml" and .msg for anything else, and
                                        // the comparison is case-sensitive, so ".EML" is written
                                        // as .msg.
                                        if (string.IsNullOrEmpty(Path.GetExtension(oclAttach.FileName)))
                                            attachName = oclAttach.FileName + oclAttach.Extension;
                                        else
                                            attachName = oclAttach.FileName;
                                        string strTempAttachPath = "";
                                        Byte[] byteArr = null;
                                        if (Path.GetExtension(attachName) == ".eml")
                                        {
                                            // A new GUID per attachment keeps the temporary file
                                            // names apart even when several attachments share the
                                            // same name.
                                            strTempAttachPath = m_strTempPath + "\\" + Guid.NewGuid().ToString() + ".eml";
                                            objManip.convertEmailItemToEml(ref emailMsg, strTempAttachPath, m_strTempPath);
                                        }
                                        else
                                        {
                                            strTempAttachPath = m_strTempPath + "\\" + Guid.NewGuid().ToString() + ".msg";
                                            objManip.convertEmailItemToMsg(ref emailMsg, strTempAttachPath, m_strTempPath);
                                        }

                                        // If the conversion produced no file, the attachment is
                                        // left out without any log entry.
                                        if (File.Exists(strTempAttachPath))
                                        {
                                            //create attachments
                                            byteArr = File.ReadAllBytes(strTempAttachPath);
                                            // The attachment keeps its original name, not the GUID
                                            // name of the temporary file.
                                            objEWSMessage.Attachments.AddFileAttachment(attachName, byteArr);
                                            byteArr = null;
                                        }
                                        //delete temp file
                                        try
                                        {
                                            if (File.Exists(strTempAttachPath))
                                            {
                                                File.Delete(strTempAttachPath);
                                            }
                                        }
                                        catch (Exception Exception1)
                                        {
                                        }

                                    }
                                    else
                                    {
                                        // Ordinary attachments need a file name and at least one
                                        // byte; when the name has no extension, the separate
                                        // Extension value is appended.
                                        if (!String.IsNullOrEmpty(oclAttach.FileName) && oclAttach.AsArray != null && oclAttach.AsArray.Length > 0)
                                        {
                                            string strEXT = Path.GetExtension(oclAttach.FileName);//blank "" with .url
                                            if (String.IsNullOrEmpty(strEXT) && !String.IsNullOrEmpty(oclAttach.Extension))
                                            {
                                                string strNAME = oclAttach.FileName + oclAttach.Extension;
                                                objEWSMessage.Attachments.AddFileAttachment(strNAME, oclAttach.AsArray);
                                            }
                                            else
                                            {
                                                objEWSMessage.Attachments.AddFileAttachment(oclAttach.FileName, oclAttach.AsArray);
                                            }
                                        }
                                    }
                                }
                                catch (Exception ex1)
                                {
                                    m_objLogFile.LogError("Office365Engine", "ConvertGenericEmailToEWSEmailAttach in Mail", (ex1));
                                }
                            }
                        }
                        else
                        {
                            objEWSMessage.Attachments.Clear();
                        }
                    }
                        // Importance codes 0, 1 and 2 map to Low, Normal and High; any other value
                        // keeps the EWS default.
                        if (p_tempMail.Importance >= 0 && p_tempMail.Importance < 3)
                        {
                            switch (p_tempMail.Importance)
                            {
                                case 2:
                                    objEWSMessage.Importance = Importance.High;
                                    break;
                                case 1:
                                    objEWSMessage.Importance = Importance.Normal;
                                    break;
                                case 0:
                                    objEWSMessage.Importance = Importance.Low;
                                    break;
                                default:
                                    objEWSMessage.Importance = Importance.Normal;
                                    break;
                            }
                        }
                        // Sensitivity codes 0 to 3 map to Normal, Personal, Private and
                        // Confidential; any other value leaves it unset.
                        switch (p_tempMail.Sensitivity)
                        {
                            case 0:
                                objEWSMessage.Sensitivity = Sensitivity.Normal;
                                break;
                            case 1:
                                objEWSMessage.Sensitivity = Sensitivity.Personal;
                                break;
                            case 2:
                                objEWSMessage.Sensitivity = Sensitivity.Private;
                                break;
                            case 3:
                                objEWSMessage.Sensitivity = Sensitivity.Confidential;
                                break;
                        }
                        // IsRead is always written and is the opposite of UnRead.
                        if (p_tempMail.UnRead)
                            objEWSMessage.IsRead = false;
                        else
                            objEWSMessage.IsRead = true;

                        // The received and sent times are written as extended MAPI properties of
                        // type SystemTime, as UTC strings ending in a literal Z; DateTime.MinValue
                        // counts as unknown and is skipped. ToUniversalTime treats a value of
                        // unspecified kind as local time.
                        if (p_tempMail.ReceivedDateTime > DateTime.MinValue)
                        {
                            objEWSMessage.SetExtendedProperty(new ExtendedPropertyDefinition(0x0E06, Microsoft.Exchange.WebServices.Data.MapiPropertyType.SystemTime), p_tempMail.ReceivedDateTime.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ"));
                        }
                        if (p_tempMail.SentOn > DateTime.MinValue)
                        {
                            objEWSMessage.SetExtendedProperty(new ExtendedPropertyDefinition(0x0039, Microsoft.Exchange.WebServices.Data.MapiPropertyType.SystemTime), p_tempMail.SentOn.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ"));
                        }
                        // This integer property is set to 1 on every message that reaches this
                        // point, whichever branch built it.
                        objEWSMessage.SetExtendedProperty(new ExtendedPropertyDefinition(0x0E07, Microsoft.Exchange.WebServices.Data.MapiPropertyType.Integer), "1");

                        // Flag code 1 means Complete and 2 means Flagged; any other positive code
                        // clears the flag, while zero or negative leaves it untouched.
                        if (p_tempMail.FlagStatus > 0)
                        {
                            switch (p_tempMail.FlagStatus)
                            {
                                case 1:
                                    objEWSMessage.Flag.FlagStatus = Microsoft.Exchange.WebServices.Data.ItemFlagStatus.Complete;
                                    break;
                                case 2:
                                    objEWSMessage.Flag.FlagStatus = Microsoft.Exchange.WebServices.Data.ItemFlagStatus.Flagged;
                                    break;
                                default:
                                    objEWSMessage.Flag.FlagStatus = Microsoft.Exchange.WebServices.Data.ItemFlagStatus.NotFlagged;
                                    break;
                            }
                        }
                        // A due date is set only when the source has one later than
                        // DateTime.MinValue.
                        if (p_tempMail.FlagDueBy > DateTime.MinValue)
                            objEWSMessage.Flag.DueDate = p_tempMail.FlagDueBy;
                }
            }
            catch (Exception Exception1)
            {
                // Errors are logged and the partly built message is still returned, so the caller
                // can save a message that lacks the properties set after the failure.
                m_objLogFile.LogError("Office365Engine", "ConvertGenericEmailToEWSEmail", Exception1);
            }
            return objEWSMessage;
        }
        #endregion

        #region  Contact to EWS Contact
        /// <summary>
        /// Builds an unsaved Contact field by field; every string except the phone numbers goes
        /// through m_regEx. Errors are logged and the partly filled contact is returned; a null
        /// source gives an empty contact.
        /// </summary>
        internal Contact ConvertContactToEWSContact(TORTEZA.SysMessagingItems.ContactItem f_sysContactItem, ExchangeService p_objExchangeService)
        {
            string funcName = "ConvertContactToEWSContact";
            // The Contact is created before the try, so something is returned even when conversion
            // fails midway.
            Contact objContact = new Contact(p_objExchangeService);
            try
            {
                if (f_sysContactItem != null)
                {
                    try
                    {
                        // Body precedence is HTML, then RTF reduced to plain text by a
                        // RichTextBox, then plain text; a failure here is ignored and the contact
                        // is built without a body.
                        if (f_sysContactItem.HTMLBody != null)
                            objContact.Body = m_regEx.Replace(f_sysContactItem.HTMLBody, m_replacementString);
                        else if (f_sysContactItem.RTFBody != null)
                        {
                            System.Windows.Forms.RichTextBox objRTB = new System.Windows.Forms.RichTextBox();
                            objRTB.Rtf = m_regEx.Replace(f_sysContactItem.RTFBody, m_replacementString);
                            objContact.Body = objRTB.Text;
                            objRTB.Dispose();
                        }
                        else
                        {
                            if (f_sysContactItem.Body != null && f_sysContactItem.Body != "")
                            {
                                objContact.Body = m_regEx.Replace(f_sysContactItem.Body, m_replacementString);
                            }
                        }
                    }
                    catch(Exception exc)
                    { }
                    // Business, home and other addresses are always assigned, even when every part
                    // is empty, so each contact carries all three entries.
                    PhysicalAddressEntry objAddressEntry = new PhysicalAddressEntry();
                    if (!string.IsNullOrEmpty(f_sysContactItem.BusinessAddressCity))
                        objAddressEntry.City = m_regEx.Replace(f_sysContactItem.BusinessAddressCity, m_replacementString);
                    if (!string.IsNullOrEmpty(f_sysContactItem.BusinessAddressState))
                        objAddressEntry.State = m_regEx.Replace(f_sysContactItem.BusinessAddressState, m_replacementString);
                    if (!string.IsNullOrEmpty(f_sysContactItem.BusinessAddressStreet))
                        objAddressEntry.Street = m_regEx.Replace(f_sysContactItem.BusinessAddressStreet, m_replacementString);
                    if (!string.IsNullOrEmpty(f_sysContactItem.BusinessAddressPostalCode))
                        objAddressEntry.PostalCode = m_regEx.Replace(f_sysContactItem.BusinessAddressPostalCode, m_replacementString);
                    if (!string.IsNullOrEmpty(f_sysContactItem.BusinessAddressCountry))
                        objAddressEntry.CountryOrRegion = m_regEx.Replace(f_sysContactItem.BusinessAddressCountry, m_replacementString);
                    if (!string.IsNullOrEmpty(f_sysContactItem.BusinessHomePage))
                        objContact.BusinessHomePage = m_regEx.Replace(f_sysContactItem.BusinessHomePage, m_replacementString);

                    //Added for physical addresses
                    objContact.PhysicalAddresses[PhysicalAddressKey.Business] = objAddressEntry;

                    PhysicalAddressEntry objHomeAddressEntry = new PhysicalAddressEntry();
                    if (!string.IsNullOrEmpty(f_sysContactItem.HomeAddressCity))
                        objHomeAddressEntry.City = m_regEx.Replace(f_sysContactItem.HomeAddressCity, m_replacementString);
                    if (!string.IsNullOrEmpty(f_sysContactItem.HomeAddressState))
                        objHomeAddressEntry.State = m_regEx.Replace(f_sysContactItem.HomeAddressState, m_replacementString);
                    if (!string.IsNullOrEmpty(f_sysContactItem.HomeAddressStreet))
                        objHomeAddressEntry.Street = m_regEx.Replace(f_sysContactItem.HomeAddressStreet, m_replacementString);
                    if (!string.IsNullOrEmpty(f_sysContactItem.HomeAddressPostalCode))
                        objHomeAddressEntry.PostalCode = m_regEx.Replace(f_sysContactItem.HomeAddressPostalCode, m_replacementString);
                    if (!string.IsNullOrEmpty(f_sysContactItem.HomeAddressCountry))
                        objHomeAddressEntry.CountryOrRegion = m_regEx.Replace(f_sysContactItem.HomeAddressCountry, m_replacementString);

                    objContact.PhysicalAddresses[PhysicalAddressKey.Home] = objHomeAddressEntry;

                    PhysicalAddressEntry objOtherAddressEntry = new PhysicalAddressEntry();
                    if (!string.IsNullOrEmpty(f_sysContactItem.OtherAddressCity))
                        objOtherAddressEntry.City = m_regEx.Replace(f_sysContactItem.OtherAddressCity, m_replacementString);
                    if (!string.IsNullOrEmpty(f_sysContactItem.OtherAddressState))
                        objOtherAddressEntry.State = m_regEx.Replace(f_sysContactItem.OtherAddressState, m_replacementString);
                    if (!string.IsNullOrEmpty(f_sysContactItem.OtherAddressStreet))
                        objOtherAddressEntry.Street = m_regEx.Replace(f_sysContactItem.OtherAddressStreet, m_replacementString);
                    if (!string.IsNullOrEmpty(f_sysContactItem.OtherAddressPostalCode))
                        objOtherAddressEntry.PostalCode = m_regEx.Replace(f_sysContactItem.OtherAddressPostalCode, m_replacementString);
                    if (!string.IsNullOrEmpty(f_sysContactItem.OtherAddressCountry))
                        objOtherAddressEntry.CountryOrRegion = m_regEx.Replace(f_sysContactItem.OtherAddressCountry, m_replacementString);

                    objContact.PhysicalAddresses[PhysicalAddressKey.Other] = objOtherAddressEntry;


                    // Importance 2, 1 and 0 map to High, Normal and Low; any other value becomes
                    // Normal.
                    switch (f_sysContactItem.Importance)
                    {
                        case 2:
                            objContact.Importance = Importance.High;
                            break;
                        case 1:
                            objContact.Importance = Importance.Normal;
                            break;
                        case 0:
                            objContact.Importance = Importance.Low;
                            break;
                        default:
                            objContact.Importance = Importance.Normal;
                            break;
                    }
                    // Only the first IM address slot is filled.
                    if (!string.IsNullOrEmpty(f_sysContactItem.IMAddress))
                    {
                        objContact.ImAddresses[ImAddressKey.ImAddress1] = m_regEx.Replace(f_sysContactItem.IMAddress, m_replacementString);
                    }
                    if (!string.IsNullOrEmpty(f_sysContactItem.JobTitle))
                        objContact.JobTitle = m_regEx.Replace(f_sysContactItem.JobTitle, m_replacementString);
                    if (!string.IsNullOrEmpty(f_sysContactItem.ManagerName))
                        objContact.Manager = m_regEx.Replace(f_sysContactItem.ManagerName, m_replacementString);
                    if (!string.IsNullOrEmpty(f_sysContactItem.Suffix))
                    {
                        // Suffix, hobby, location, school, personal home page and title are
                        // written as extended MAPI string properties; location and school are
                        // named properties in the appointment and address property sets, the
                        // others use plain property tags.
                        ExtendedPropertyDefinition extDefSuffix = new ExtendedPropertyDefinition(0x3A05, Microsoft.Exchange.WebServices.Data.MapiPropertyType.String);
                        objContact.SetExtendedProperty(extDefSuffix, m_regEx.Replace(f_sysContactItem.Suffix, m_replacementString));
                    }
                    if (!string.IsNullOrEmpty(f_sysContactItem.FirstName))
                    {
                        objContact.GivenName = m_regEx.Replace(f_sysContactItem.FirstName, m_replacementString);
                    }
                    if (!string.IsNullOrEmpty(f_sysContactItem.LastName))
                    {
                        objContact.Surname = m_regEx.Replace(f_sysContactItem.LastName, m_replacementString);
                    }
                    if (!string.IsNullOrEmpty(f_sysContactItem.MiddleName))
                    {
                        objContact.MiddleName = m_regEx.Replace(f_sysContactItem.MiddleName, m_replacementString);
                    }
                    if (!string.IsNullOrEmpty(f_sysContactItem.NickName))
                    {
                        objContact.NickName = m_regEx.Replace(f_sysContactItem.NickName, m_replacementString);
                    }
                    if (!string.IsNullOrEmpty(f_sysContactItem.FileAs))
                    {
                        objContact.FileAs = m_regEx.Replace(f_sysContactItem.FileAs, m_replacementString);
                    }
                    if (!string.IsNullOrEmpty(f_sysContactItem.Department))
                    {
                        objContact.Department = m_regEx.Replace(f_sysContactItem.Department, m_replacementString);
                    }
                    if (!string.IsNullOrEmpty(f_sysContactItem.ManagerName))
                    {
                        objContact.Manager = m_regEx.Replace(f_sysContactItem.ManagerName, m_replacementString);
                    }
                    if (!string.IsNullOrEmpty(f_sysContactItem.Spouse))
                    {
                        objContact.SpouseName = m_regEx.Replace(f_sysContactItem.Spouse, m_replacementString);
                    }
                    if (!string.IsNullOrEmpty(f_sysContactItem.Children))
                    {
                        objContact.Children.Add(m_regEx.Replace(f_sysContactItem.Children, m_replacementString));
                    }
                    if (!string.IsNullOrEmpty(f_sysContactItem.OfficeLocation))
                    {
                        objContact.OfficeLocation = m_regEx.Replace(f_sysContactItem.OfficeLocation, m_replacementString);
                    }
                    if (!string.IsNullOrEmpty(f_sysContactItem.Hobby))
                    {
                        ExtendedPropertyDefinition extDefHobby = new ExtendedPropertyDefinition(0x3A43, Microsoft.Exchange.WebServices.Data.MapiPropertyType.String);
                        objContact.SetExtendedProperty(extDefHobby, m_regEx.Replace(f_sysContactItem.Hobby, m_replacementString));
                    }
                    if (!string.IsNullOrEmpty(f_sysContactItem.Location))
                    {
                        ExtendedPropertyDefinition extDefLocExt = new ExtendedPropertyDefinition(DefaultExtendedPropertySet.Appointment, 0x8208, Microsoft.Exchange.WebServices.Data.MapiPropertyType.String);
                        objContact.SetExtendedProperty(extDefLocExt, m_regEx.Replace(f_sysContactItem.Location, m_replacementString));
                    }
                    if (!string.IsNullOrEmpty(f_sysContactItem.School))
                    {
                        ExtendedPropertyDefinition extDefSchool = new ExtendedPropertyDefinition(DefaultExtendedPropertySet.Address, 0x80E9, Microsoft.Exchange.WebServices.Data.MapiPropertyType.String);
                        objContact.SetExtendedProperty(extDefSchool, m_regEx.Replace(f_sysContactItem.School, m_replacementString));
                    }
                    if (!string.IsNullOrEmpty(f_sysContactItem.PersonalHomePage))
                    {
                        ExtendedPropertyDefinition extDefPersonalHome = new ExtendedPropertyDefinition(0x3A50, Microsoft.Exchange.WebServices.Data.MapiPropertyType.String);
                        objContact.SetExtendedProperty(extDefPersonalHome, m_regEx.Replace(f_sysContactItem.PersonalHomePage, m_replacementString));
                    }
                    if (!string.IsNullOrEmpty(f_sysContactItem.Title))
                    {
                        ExtendedPropertyDefinition extDefTitle = new ExtendedPropertyDefinition(0x3A45, Microsoft.Exchange.WebServices.Data.MapiPropertyType.String);
                        objContact.SetExtendedProperty(extDefTitle, m_regEx.Replace(f_sysContactItem.Title, m_replacementString));
                    }
                    if (!string.IsNullOrEmpty(f_sysContactItem.Profession))
                    {
                        objContact.Profession = m_regEx.Replace(f_sysContactItem.Profession, m_replacementString);	                
                    }
                    // Birthday and anniversary are skipped when they hold DateTime.MinValue or
                    // DateTime.MaxValue; both extremes count as unset.
                    if (f_sysContactItem.Birthday != DateTime.MaxValue && f_sysContactItem.Birthday != DateTime.MinValue)
                    {
                        objContact.Birthday = f_sysContactItem.Birthday;
                    }
                    if (f_sysContactItem.Anniversary != DateTime.MaxValue && f_sysContactItem.Anniversary != DateTime.MinValue)
                    {
                        objContact.WeddingAnniversary = f_sysContactItem.Anniversary;
                    }
                    // Phone numbers are copied as they are, without the m_regEx cleaning that the
                    // other strings get.
                    if (!string.IsNullOrEmpty(f_sysContactItem.AssistantTelephoneNumber))
                        objContact.PhoneNumbers[PhoneNumberKey.AssistantPhone] = f_sysContactItem.AssistantTelephoneNumber;
                    if (!string.IsNullOrEmpty(f_sysContactItem.BusinessFaxNumber))
                        objContact.PhoneNumbers[PhoneNumberKey.BusinessFax] = f_sysContactItem.BusinessFaxNumber;
                    if (!string.IsNullOrEmpty(f_sysContactItem.BusinessTelephoneNumber))
                        objContact.PhoneNumbers[PhoneNumberKey.BusinessPhone] = f_sysContactItem.BusinessTelephoneNumber;
                    if (!string.IsNullOrEmpty(f_sysContactItem.Business2TelephoneNumber))
                        objContact.PhoneNumbers[PhoneNumberKey.BusinessPhone2] = f_sysContactItem.Business2TelephoneNumber;
                    if (!string.IsNullOrEmpty(f_sysContactItem.CallbackTelephoneNumber))
                        objContact.PhoneNumbers[PhoneNumberKey.Callback] = f_sysContactItem.CallbackTelephoneNumber;
                    if (!string.IsNullOrEmpty(f_sysContactItem.CarTelephoneNumber))
                        objContact.PhoneNumbers[PhoneNumberKey.CarPhone] = f_sysContactItem.CarTelephoneNumber;
                    if (!string.IsNullOrEmpty(f_sysContactItem.CompanyMainTelephoneNumber))
                        objContact.PhoneNumbers[PhoneNumberKey.CompanyMainPhone] = f_sysContactItem.CompanyMainTelephoneNumber;
                    if (!string.IsNullOrEmpty(f_sysContactItem.HomeFaxNumber))
                        objContact.PhoneNumbers[PhoneNumberKey.HomeFax] = f_sysContactItem.HomeFaxNumber;
                    if (!string.IsNullOrEmpty(f_sysContactItem.HomeTelephoneNumber))
                        objContact.PhoneNumbers[PhoneNumberKey.HomePhone] = f_sysContactItem.HomeTelephoneNumber;
                    if (!string.IsNullOrEmpty(f_sysContactItem.Home2TelephoneNumber))
                        objContact.PhoneNumbers[PhoneNumberKey.HomePhone2] = f_sysContactItem.Home2TelephoneNumber;
                    if (!string.IsNullOrEmpty(f_sysContactItem.ISDNNumber))
                        objContact.PhoneNumbers[PhoneNumberKey.Isdn] = f_sysContactItem.ISDNNumber;
                    if (!string.IsNullOrEmpty(f_sysContactItem.MobileTelephoneNumber))
                        objContact.PhoneNumbers[PhoneNumberKey.MobilePhone] = f_sysContactItem.MobileTelephoneNumber;
                    if (!string.IsNullOrEmpty(f_sysContactItem.OtherFaxNumber))
                        objContact.PhoneNumbers[PhoneNumberKey.OtherFax] = f_sysContactItem.OtherFaxNumber;
                    if (!string.IsNullOrEmpty(f_sysContactItem.OtherTelephoneNumber))
                        objContact.PhoneNumbers[PhoneNumberKey.OtherTelephone] = f_sysContactItem.OtherTelephoneNumber;
                    if (!string.IsNullOrEmpty(f_sysContactItem.PagerNumber))
                        objContact.PhoneNumbers[PhoneNumberKey.Pager] = f_sysContactItem.PagerNumber;
                    if (!string.IsNullOrEmpty(f_sysContactItem.PrimaryTelephoneNumber))
                        objContact.PhoneNumbers[PhoneNumberKey.PrimaryPhone] = f_sysContactItem.PrimaryTelephoneNumber;
                    if (!string.IsNullOrEmpty(f_sysContactItem.RadioTelephoneNumber))
                        objContact.PhoneNumbers[PhoneNumberKey.RadioPhone] = f_sysContactItem.RadioTelephoneNumber;
                    if (!string.IsNullOrEmpty(f_sysContactItem.TelexNumber))
                        objContact.PhoneNumbers[PhoneNumberKey.Telex] = f_sysContactItem.TelexNumber;
                    if (!string.IsNullOrEmpty(f_sysContactItem.TTYTDDTelephoneNumber))
                        objContact.PhoneNumbers[PhoneNumberKey.TtyTddPhone] = f_sysContactItem.TTYTDDTelephoneNumber;
                    if (!string.IsNullOrEmpty(f_sysContactItem.AssistantName))
                        objContact.AssistantName = m_regEx.Replace(f_sysContactItem.AssistantName, m_replacementString);
                    if (!string.IsNullOrEmpty(f_sysContactItem.CompanyName))
                    {
                        objContact.CompanyName = m_regEx.Replace(f_sysContactItem.CompanyName, m_replacementString);
                    }

                    // Each of the three email slots is filled only when its address is non-empty;
                    // a display name without an address is dropped.
                    EmailAddress email1 = new EmailAddress();
                    if (!string.IsNullOrEmpty(f_sysContactItem.Email1Address))
                    {
                        email1.Address = m_regEx.Replace(f_sysContactItem.Email1Address, m_replacementString);
                    }
                    if (!string.IsNullOrEmpty(f_sysContactItem.Email1DisplayName))
                    {
                        email1.Name = m_regEx.Replace(f_sysContactItem.Email1DisplayName, m_replacementString);
                    }

                    if (email1 != null && !string.IsNullOrEmpty(email1.Address))
                        objContact.EmailAddresses[EmailAddressKey.EmailAddress1] = email1;

                    EmailAddress email2 = new EmailAddress();
                    if (!string.IsNullOrEmpty(f_sysContactItem.Email2Address))
                    {
                        email2.Address = m_regEx.Replace(f_sysContactItem.Email2Address, m_replacementString);
                    }
                    if (!string.IsNullOrEmpty(f_sysContactItem.Email2DisplayName))
                    {
                        email2.Name = m_regEx.Replace(f_sysContactItem.Email2DisplayName, m_replacementString);
                    }

                    if (email2 != null && !string.IsNullOrEmpty(email2.Address))
                        objContact.EmailAddresses[EmailAddressKey.EmailAddress2] = email2;

                    EmailAddress email3 = new EmailAddress();
                    if (!string.IsNullOrEmpty(f_sysContactItem.Email3Address))
                    {
                        email3.Address = m_regEx.Replace(f_sysContactItem.Email3Address, m_replacementString);
                    }
                    if (!string.IsNullOrEmpty(f_sysContactItem.Email3DisplayName))
                    {
                        email3.Name = m_regEx.Replace(f_sysContactItem.Email3DisplayName, m_replacementString);
                    }

                    if (email3 != null && !string.IsNullOrEmpty(email3.Address))
                        objContact.EmailAddresses[EmailAddressKey.EmailAddress3] = email3;

                    // Children and Companies may list several names separated by semicolons or
                    // commas; each name becomes its own entry.
                    if (!string.IsNullOrEmpty(f_sysContactItem.Children))
                    {
                        Char[] charSeparators = new Char[] { ';', ',' };
                        String[] childArr = f_sysContactItem.Children.Split(charSeparators, StringSplitOptions.RemoveEmptyEntries);
                        foreach (String child in childArr)
                        {
                            objContact.Children.Add(m_regEx.Replace(child, m_replacementString));
                        }
                    }
                    if (!string.IsNullOrEmpty(f_sysContactItem.Companies))
                    {
                        Char[] charSeparators = new Char[] { ';', ',' };
                        String[] compArr = f_sysContactItem.Companies.Split(charSeparators, StringSplitOptions.RemoveEmptyEntries);
                        foreach (String comp in compArr)
                        {
                            objContact.Companies.Add(m_regEx.Replace(comp, m_replacementString));
                        }
                    }

                    // Embedded messages become file attachments through temporary .eml or .msg
                    // files as in the mail converter; every other attachment's bytes are passed to
                    // SetContactPicture.
                    if (f_sysContactItem.Attachments != null && f_sysContactItem.Attachments.Count > 0)
                    {
                        foreach (TORTEZA.SysMessagingItems.Attachment oclAttach in f_sysContactItem.Attachments)
                        {
                            try
                            {
                                if (oclAttach.IsEmbeded)
                                {
                                    string attachName = "";
                                    // As in the mail converter, an embedded item that is not a
                                    // Mail throws at this cast and only this attachment is
                                    // skipped.
                                    TORTEZA.SysMessagingItems.Mail emailMsg = (TORTEZA.SysMessagingItems.Mail)oclAttach.EmbeddedMessage;
                                    MailManipulator objManip = new MailManipulator();
                                    if (string.IsNullOrEmpty(Path.GetExtension(oclAttach.FileName)))
                                        attachName = oclAttach.FileName + oclAttach.Extension;
                                    else
                                        attachName = oclAttach.FileName;
                                    string strTempAttachPath = "";
                                    Byte[] byteArr = null;
                                    if (Path.GetExtension(attachName) == ".eml")
                                    {
                                        strTempAttachPath = m_strTempPath + "\\" + Guid.NewGuid().ToString() + ".eml";
                                        objManip.convertEmailItemToEml(ref emailMsg, strTempAttachPath, m_strTempPath);
                                    }
                                    else
                                    {
                                        strTempAttachPath = m_strTempPath + "\\" + Guid.NewGuid().ToString() + ".msg";
                                        objManip.convertEmailItemToMsg(ref emailMsg, strTempAttachPath, m_strTempPath);
                                    }

                                    if (File.Exists(strTempAttachPath))
                                    {
                                        //create attachments
                                        byteArr = File.ReadAllBytes(strTempAttachPath);
                                        objContact.Attachments.AddFileAttachment(attachName, byteArr);
                                        byteArr = null;
                                    }
                                    //delete temp file
                                    try
                                    {
                                        if (File.Exists(strTempAttachPath))
                                        {
                                            File.Delete(strTempAttachPath);
                                        }
                                    }
                                    catch (Exception Exception1)
                                    {
                                    }
                                }
                                else
                                {
                                    // No name or length check is made on this path; whatever
                                    // SetContactPicture throws is logged and the next attachment
                                    // is processed.
                                    objContact.SetContactPicture(oclAttach.AsArray);
                                }
                            }
                            catch (Exception ex1)
                            {
                                m_objLogFile.LogError("Office365Engine", funcName + "Attach in Contact", (ex1));
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("Office365Engine", funcName, ex);
            }
            return objContact;
        }
        #endregion

        #region Dist List to EWS Contact Group
        /// <summary>
        /// Builds an unsaved ContactGroup with display name, body, subject, members and categories.
        /// Errors are logged under the contact converter's function name and the partly filled
        /// group is returned.
        /// </summary>
        internal ContactGroup ConvertDistListToEWSContactGroup(TORTEZA.SysMessagingItems.DistListItem p_sysDistListItem, ExchangeService p_objExchangeService)
        {
            string funcName = "ConvertContactToEWSContact";
            // The group is created before the try, so a failure still returns it with whatever was
            // set so far.
            ContactGroup objContactGroup = new ContactGroup(p_objExchangeService);
            try
            {
                if (p_sysDistListItem != null)
                {
                    if (!string.IsNullOrEmpty(p_sysDistListItem.DLName))
                    {
                        objContactGroup.DisplayName = m_regEx.Replace(p_sysDistListItem.DLName, m_replacementString);
                    }

                    {
                        // Body precedence is HTML, then RTF through
                        // MailManipulator.convertRTF_To_HTML with the cleaned raw RTF as fallback,
                        // then plain text.
                        if (p_sysDistListItem.HTMLBody != null && p_sysDistListItem.HTMLBody != "")
                        {
                            objContactGroup.Body = m_regEx.Replace(p_sysDistListItem.HTMLBody, m_replacementString);
                            objContactGroup.Body.BodyType = BodyType.HTML;
                        }
                        else if (p_sysDistListItem.RTFBody != null && p_sysDistListItem.RTFBody != "")
                        {
                            MailManipulator objManip = new MailManipulator();
                            objContactGroup.Body = objManip.convertRTF_To_HTML(p_sysDistListItem.RTFBody);
                            if (objContactGroup.Body == null)
                            {
                                objContactGroup.Body = m_regEx.Replace(p_sysDistListItem.RTFBody, m_replacementString);
                                objContactGroup.Body.BodyType = BodyType.HTML;
                            }
                        }
                        else
                        {
                            if (p_sysDistListItem.Body != null && p_sysDistListItem.Body != "")
                            {
                                objContactGroup.Body = m_regEx.Replace(p_sysDistListItem.Body, m_replacementString);
                                objContactGroup.Body.BodyType = BodyType.Text;
                            }
                        }

                        try
                        {
                            // When the source has any subject, the group's subject is taken from
                            // DLName rather than from Subject; an error from this assignment is
                            // ignored.
                            if (p_sysDistListItem.Subject != null && p_sysDistListItem.Subject != "")
                                objContactGroup.Subject = p_sysDistListItem.DLName;
                        }
                        catch (Exception Exception1) 
                        {
                        }

                        // Members are added in source order.
                        if (p_sysDistListItem.Members != null)
                        {
                            foreach (TORTEZA.SysMessagingItems.DistListEntry oclMember in p_sysDistListItem.Members)
                            {
                                GroupMember gpMem = null;
                                // A member needs both a name and an address; entries missing
                                // either are skipped without logging.
                                if (!string.IsNullOrEmpty(oclMember.Name) && !string.IsNullOrEmpty(oclMember.EmailID))
                                {
                                    gpMem = new GroupMember(m_regEx.Replace(oclMember.Name, m_replacementString), m_regEx.Replace(oclMember.EmailID, m_replacementString));
                                    objContactGroup.Members.Add(gpMem);
                                }
                            }
                        }
                        // Categories are split on semicolons only and are not filtered to letters
                        // and digits as in the other converters; each non-empty piece is trimmed
                        // and cleaned.
                        if (p_sysDistListItem.Categories != null)
                        {
                            string[] catArr = p_sysDistListItem.Categories.Split(new char[]{';'});
                            foreach (string s in catArr)
                            {
                                if (!string.IsNullOrEmpty(s))
                                {
                                    string trimmedValue = s.Trim();
                                    objContactGroup.Categories.Add(m_regEx.Replace(trimmedValue, m_replacementString));
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("Office365Engine", funcName, ex);
            }
            return objContactGroup;
        }
        #endregion

        #region Calender to EWSCalender
        /// <summary>
        /// Builds an unsaved Appointment. With an ICS path whose file exists, the file bytes become
        /// the MIME content; with no ICS path, body, times, recurrence and attachments come from
        /// the fields; with an ICS path whose file is missing, neither is used. Subject, location,
        /// reminder, time zones, busy status, categories, sensitivity, flags and attendees are then
        /// applied in every case.
        /// </summary>
        internal Appointment ConvertCalendarTOEWSCalendar(TORTEZA.SysMessagingItems.AppointmentItem p_sysAppointmentItem, ExchangeService p_objExchangeService)
        {
            string funcName = "ConvertCalendarTOEWSCalendar";
            Appointment objEWSAppointmentItem = new Appointment(p_objExchangeService);
            Char[] splitChar = { ';' };
            try
            {
                // ICSPath is read before any null check, so a null item throws here; the outer
                // catch logs it and an empty Appointment is returned.
                if (!String.IsNullOrEmpty(p_sysAppointmentItem.ICSPath))
                {
                    if (File.Exists(p_sysAppointmentItem.ICSPath))
                    {
                        FileInfo objFileInfo = new FileInfo(p_sysAppointmentItem.ICSPath);
                        // The ICS file is read whole into a buffer sized from its length, and the
                        // stream is disposed in the finally.
                        byte[] tempByte = new byte[(int)objFileInfo.Length]; FileStream objsfile = new FileStream(p_sysAppointmentItem.ICSPath, FileMode.Open);
                        try
                        {
                            objsfile.Read(tempByte, 0, tempByte.Length);
                        }
                        finally
                        { objsfile.Dispose(); }

                        // The ICS bytes become the appointment's MIME content; on this path the
                        // body, times, recurrence and attachments of the else branch are not set,
                        // but the properties after it still are.
                        objEWSAppointmentItem.MimeContent = new MimeContent("UTF8", tempByte);
                    }
                }
                else
                {
                    if (p_sysAppointmentItem != null)
                    {
                        try
                        {
                            // Body precedence is HTML, then RTF, then plain text; errors here are
                            // ignored so the rest of the appointment is still built.
                            if (p_sysAppointmentItem.HTMLBody != null && p_sysAppointmentItem.HTMLBody != "")
                            {
                                objEWSAppointmentItem.Body = m_regEx.Replace(p_sysAppointmentItem.HTMLBody, m_replacementString);
                                objEWSAppointmentItem.Body.BodyType = BodyType.HTML;
                            }
                            else if (p_sysAppointmentItem.RTFBody != null && p_sysAppointmentItem.RTFBody != "")
                            {
                                System.Windows.Forms.RichTextBox objRTB = new System.Windows.Forms.RichTextBox();
                                objRTB.Rtf = m_regEx.Replace(p_sysAppointmentItem.RTFBody, m_replacementString);
                                // For RTF only the plain text is kept, so formatting is lost and
                                // the body type stays at its default.
                                objEWSAppointmentItem.Body = objRTB.Text;
                                objRTB.Dispose();
                            }
                            else
                            {
                                if (p_sysAppointmentItem.Body != null && p_sysAppointmentItem.Body != "")
                                {
                                    objEWSAppointmentItem.Body = m_regEx.Replace(p_sysAppointmentItem.Body, m_replacementString);
                                    objEWSAppointmentItem.Body.BodyType = BodyType.Text;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                        }
                        // Start and end are copied only when they lie strictly between
                        // DateTime.MinValue and DateTime.MaxValue.
                        if (p_sysAppointmentItem.Start > DateTime.MinValue && p_sysAppointmentItem.Start < DateTime.MaxValue)
                        {
                            // For all-day events the time of day is subtracted, so a start at
                            // 14:30:00 becomes 00:00:00 on the same day. The truncated value is
                            // also written back into the source item's Start.
                            if (p_sysAppointmentItem.AllDayEvent)
                            {
                                // Create a time span of the same time as specified by apnt.
                                System.TimeSpan timeSpan =
                                    new System.TimeSpan(p_sysAppointmentItem.Start.Hour, p_sysAppointmentItem.Start.Minute, p_sysAppointmentItem.Start.Second);

                                p_sysAppointmentItem.Start = p_sysAppointmentItem.Start.Subtract(timeSpan);

                                objEWSAppointmentItem.Start = p_sysAppointmentItem.Start;
                            }
                            else
                                objEWSAppointmentItem.Start = p_sysAppointmentItem.Start;
                        }
                        if (p_sysAppointmentItem.End > DateTime.MinValue && p_sysAppointmentItem.End < DateTime.MaxValue)
                        {
                            if (p_sysAppointmentItem.AllDayEvent)
                            {
                                // The end is cut to midnight of its own day, so an end at 09:00
                                // becomes 00:00 of that day.
                                objEWSAppointmentItem.End = p_sysAppointmentItem.End.Date;
                            }
                            else
                                objEWSAppointmentItem.End = p_sysAppointmentItem.End;
                        }
                        // Recurrence is attached only when setRecurrenceForAppointment returns a
                        // pattern; a null result saves the item without recurrence.
                        if (p_sysAppointmentItem.IsRecurring)
                        {
                            Recurrence objRecurrence = setRecurrenceForAppointment(p_sysAppointmentItem);
                            if (objRecurrence != null)
                                objEWSAppointmentItem.Recurrence = objRecurrence;
                        }
                        if (p_sysAppointmentItem.Attachments != null && p_sysAppointmentItem.Attachments.Count > 0)
                        {
                            foreach (TORTEZA.SysMessagingItems.Attachment oclAttach in p_sysAppointmentItem.Attachments)
                            {
                                try
                                {
                                    // Embedded messages become temporary .eml or .msg files as in
                                    // the mail converter; other attachments need a name and at
                                    // least one byte, and get Extension appended when the name has
                                    // none.
                                    if (oclAttach.IsEmbeded)
                                    {
                                        string attachName = "";
                                        TORTEZA.SysMessagingItems.Mail emailMsg = (TORTEZA.SysMessagingItems.Mail)oclAttach.EmbeddedMessage;
                                        MailManipulator objManip = new MailManipulator();
                                        if (string.IsNullOrEmpty(Path.GetExtension(oclAttach.FileName)))
                                            attachName = oclAttach.FileName + oclAttach.Extension;
                                        else
                                            attachName = oclAttach.FileName;
                                        string strTempAttachPath = "";
                                        Byte[] byteArr = null;
                                        if (Path.GetExtension(attachName) == ".eml")
                                        {
                                            strTempAttachPath = m_strTempPath + "\\" + Guid.NewGuid().ToString() + ".eml";
                                            objManip.convertEmailItemToEml(ref emailMsg, strTempAttachPath, m_strTempPath);
                                        }
                                        else
                                        {
                                            strTempAttachPath = m_strTempPath + "\\" + Guid.NewGuid().ToString() + ".msg";
                                            objManip.convertEmailItemToMsg(ref emailMsg, strTempAttachPath, m_strTempPath);
                                        }

                                        if (File.Exists(strTempAttachPath))
                                        {
                                            //create attachments
                                            byteArr = File.ReadAllBytes(strTempAttachPath);
                                            objEWSAppointmentItem.Attachments.AddFileAttachment(attachName, byteArr);
                                            byteArr = null;
                                        }
                                        //delete temp file
                                        try
                                        {
                                            if (File.Exists(strTempAttachPath))
                                            {
                                                File.Delete(strTempAttachPath);
                                            }
                                        }
                                        catch (Exception Exception1)
                                        {
                                        }

                                    }
                                    else
                                    {
                                        if (!String.IsNullOrEmpty(oclAttach.FileName) && oclAttach.AsArray != null && oclAttach.AsArray.Length > 0)
                                        {
                                            string strEXT = Path.GetExtension(oclAttach.FileName);//blank "" with .url
                                            if (String.IsNullOrEmpty(strEXT) && !String.IsNullOrEmpty(oclAttach.Extension))
                                            {
                                                string strNAME = oclAttach.FileName + oclAttach.Extension;
                                                objEWSAppointmentItem.Attachments.AddFileAttachment(strNAME, oclAttach.AsArray);
                                            }
                                            else
                                            {
                                                objEWSAppointmentItem.Attachments.AddFileAttachment(oclAttach.FileName, oclAttach.AsArray);
                                            }
                                        }
                                    }
                                }
                                catch (Exception ex1)
                                {
                                    m_objLogFile.LogError("Office365Engine", funcName + "Attach in Calender", (ex1));
                                }
                            }
                        }
                    }
                }

                // This block also runs for ICS-based appointments, so these source values are set
                // on top of the MIME content.
                if (p_sysAppointmentItem != null)
                {
                    if (p_sysAppointmentItem.Subject != null && p_sysAppointmentItem.Subject != "")
                    {
                        objEWSAppointmentItem.Subject = m_regEx.Replace(p_sysAppointmentItem.Subject, m_replacementString);
                    }

                    if (p_sysAppointmentItem.Location != null && p_sysAppointmentItem.Location != "")
                    {
                        objEWSAppointmentItem.Location = m_regEx.Replace(p_sysAppointmentItem.Location, m_replacementString);
                    }

                    // IsReminderSet is always copied; the minutes and the due time are set only
                    // when a reminder exists.
                    objEWSAppointmentItem.IsReminderSet = p_sysAppointmentItem.ReminderSet;

                    if (p_sysAppointmentItem.ReminderSet)
                    {
                        objEWSAppointmentItem.ReminderMinutesBeforeStart = p_sysAppointmentItem.ReminderMinutesBeforeStart;
                        // ReminderDueBy is skipped for DateTime.MinValue or DateTime.MaxValue.
                        if (DateTime.MinValue != p_sysAppointmentItem.ReminderTime && DateTime.MaxValue != p_sysAppointmentItem.ReminderTime)
                            objEWSAppointmentItem.ReminderDueBy = p_sysAppointmentItem.ReminderTime;
                    }
                    // Any non-null source time zone is replaced by the machine's local zone; the
                    // source value itself is not used.
                    if (p_sysAppointmentItem.StartTimeZone != null)
                    {
                        objEWSAppointmentItem.StartTimeZone = TimeZoneInfo.Local;
                    }
                    if (p_sysAppointmentItem.EndTimeZone != null)
                    {
                        objEWSAppointmentItem.EndTimeZone = TimeZoneInfo.Local;
                    }

                    // Busy codes 0 to 5 map to Free, Tentative, Busy, OOF, WorkingElsewhere and
                    // NoData; any other non-negative code becomes Free.
                    if (p_sysAppointmentItem.BusyStatus >= 0)
                    {
                        switch (p_sysAppointmentItem.BusyStatus)
                        {
                            case 0:
                                objEWSAppointmentItem.LegacyFreeBusyStatus = LegacyFreeBusyStatus.Free;
                                break;
                            case 1:
                                objEWSAppointmentItem.LegacyFreeBusyStatus = LegacyFreeBusyStatus.Tentative;
                                break;
                            case 2:
                                objEWSAppointmentItem.LegacyFreeBusyStatus = LegacyFreeBusyStatus.Busy;
                                break;
                            case 3:
                                objEWSAppointmentItem.LegacyFreeBusyStatus = LegacyFreeBusyStatus.OOF;
                                break;
                            case 4:
                                objEWSAppointmentItem.LegacyFreeBusyStatus = LegacyFreeBusyStatus.WorkingElsewhere;
                                break;
                            case 5:
                                objEWSAppointmentItem.LegacyFreeBusyStatus = LegacyFreeBusyStatus.NoData;
                                break;
                            default:
                                objEWSAppointmentItem.LegacyFreeBusyStatus = LegacyFreeBusyStatus.Free;
                                break;
                        }
                    }
                    // Only importance codes 0 to 2 are mapped; others keep the EWS default.
                    if (p_sysAppointmentItem.Importance >= 0 && p_sysAppointmentItem.Importance < 3)
                    {
                        switch (p_sysAppointmentItem.Importance)
                        {
                            case 2:
                                objEWSAppointmentItem.Importance = Importance.High;
                                break;
                            case 1:
                                objEWSAppointmentItem.Importance = Importance.Normal;
                                break;
                            case 0:
                                objEWSAppointmentItem.Importance = Importance.Low;
                                break;
                            default:
                                objEWSAppointmentItem.Importance = Importance.Normal;
                                break;
                        }
                    }

                }


                // Categories split on semicolons or commas; a trimmed token is kept only when it
                // is made of letters, digits and underscores, so "Team_A" stays and "Team A" is
                // dropped. Empty tokens pass the character test but fail the empty check.
                if (p_sysAppointmentItem.Categories != null)
                {
                    Char[] charSeparators = new Char[] { ';', ',' };
                    String[] catArr = p_sysAppointmentItem.Categories.Split(charSeparators);
                    foreach (String catValue in catArr)
                    {
                        Boolean isLetterOrDigitOrUnderscore = catValue.Trim().All(c => Char.IsLetterOrDigit(c) || c.Equals('_'));
                        if (isLetterOrDigitOrUnderscore)
                        {
                            String cleanedValue = catValue.Trim();
                            cleanedValue = m_regEx.Replace(cleanedValue, m_replacementString);
                            if (!string.IsNullOrEmpty(cleanedValue))
                            {
                                objEWSAppointmentItem.Categories.Add(cleanedValue);
                            }
                        }
                    }

                }
                // Codes 0 to 3 map as for mail; other non-negative codes become Normal.
                if (p_sysAppointmentItem.Sensitivity >= 0)
                {
                    switch (p_sysAppointmentItem.Sensitivity)
                    {
                        case 0:
                            objEWSAppointmentItem.Sensitivity = Sensitivity.Normal;
                            break;
                        case 1:
                            objEWSAppointmentItem.Sensitivity = Sensitivity.Personal;
                            break;
                        case 2:
                            objEWSAppointmentItem.Sensitivity = Sensitivity.Private;
                            break;
                        case 3:
                            objEWSAppointmentItem.Sensitivity = Sensitivity.Confidential;
                            break;
                        default:
                            objEWSAppointmentItem.Sensitivity = Sensitivity.Normal;
                            break;
                    }
                }
                // Only a true value is copied; false leaves the EWS default.
                if (p_sysAppointmentItem.ResponseRequested)
                    objEWSAppointmentItem.IsResponseRequested = true;
                // Errors setting the flag are ignored so that the attendees below are still added.
                try
                {
                    if (p_sysAppointmentItem.FlagStatus >= 0)
                    {
                        switch (p_sysAppointmentItem.FlagStatus)
                        {
                            case 0:
                                objEWSAppointmentItem.Flag.FlagStatus = Microsoft.Exchange.WebServices.Data.ItemFlagStatus.NotFlagged;
                                break;
                            case 1:
                                objEWSAppointmentItem.Flag.FlagStatus = Microsoft.Exchange.WebServices.Data.ItemFlagStatus.Complete;
                                break;
                            case 2:
                                objEWSAppointmentItem.Flag.FlagStatus = Microsoft.Exchange.WebServices.Data.ItemFlagStatus.Flagged;
                                break;
                            default:
                                objEWSAppointmentItem.Flag.FlagStatus = Microsoft.Exchange.WebServices.Data.ItemFlagStatus.NotFlagged;
                                break;
                        }
                    }
                }
                catch (Exception ex)
                {
                }

                // A non-empty CC list takes precedence over OptionalAttendees; both are semicolon
                // lists.
                if (!string.IsNullOrEmpty(p_sysAppointmentItem.CC))
                {
                    // Split keeps empty entries, so "a;;b" yields an empty middle entry, which the
                    // check below skips.
                    string[] arrCC = p_sysAppointmentItem.CC.Split(splitChar);
                    foreach (string mailID in arrCC)
                    {
                        if (!string.IsNullOrEmpty(mailID))
                        {
                            objEWSAppointmentItem.OptionalAttendees.Add(m_regEx.Replace(mailID, m_replacementString));
                        }
                    }
                }
                else if (p_sysAppointmentItem.OptionalAttendees != null)
                {
                    string[] arrCC = p_sysAppointmentItem.OptionalAttendees.Split(splitChar);
                    foreach (string mailID in arrCC)
                    {
                        if (!string.IsNullOrEmpty(mailID))
                        {
                            objEWSAppointmentItem.OptionalAttendees.Add(m_regEx.Replace(mailID, m_replacementString));
                        }
                    }
                }
                // For required attendees the test is only for null, so a non-null To wins even
                // when empty, and RequiredAttendees is then ignored.
                if (p_sysAppointmentItem.To != null)
                {
                    string[] arrTO = p_sysAppointmentItem.To.Split(splitChar);
                    foreach (string mailID in arrTO)
                    {
                        if (!string.IsNullOrEmpty(mailID))
                        {
                            objEWSAppointmentItem.RequiredAttendees.Add(m_regEx.Replace(mailID, m_replacementString));
                        }
                    }
                }
                else if (p_sysAppointmentItem.RequiredAttendees != null)
                {
                    string[] arrTO = p_sysAppointmentItem.RequiredAttendees.Split(splitChar);
                    foreach (string mailID in arrTO)
                    {
                        if (!string.IsNullOrEmpty(mailID))
                        {
                            objEWSAppointmentItem.RequiredAttendees.Add(m_regEx.Replace(mailID, m_replacementString));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A logged error still returns the partly built appointment.
                m_objLogFile.LogError("Office365Engine", funcName, ex);
            }
            return objEWSAppointmentItem;
        }
        #endregion

        #region Task to EWS Task

        /// <summary>
        /// Represent an item in Task Folder of a mailbox,
        /// And this method converts the source system(e.g Lotus Domino) based instance of TORTEZA.SystemMessaging.TaskItem(from Lotus Domino) into 
        /// converts to Microsoft.Exchange.WebServices.Data.Task,
        /// So that it can be saved at Exchange 2010 - Mailbox Task Folder;
        /// </summary>
        /// <param name="p_sysTaskItem">The TORTEZA.SystemMessaging.TaskItem Instance</param>
        /// <param name="p_objExchangeService">The exchange session in which the operation is required to take place.</param>
        /// <returns _memName="">The equivalent of old target instance</returns>
        internal Task ConvertTaskToEWSTask(TORTEZA.SysMessagingItems.TaskItem p_sysTaskItem, ExchangeService p_objExchangeService)
        {
            // Fills an unsaved Task field by field; strings go through m_regEx, and dates at
            // DateTime.MinValue are treated as unset. Errors are logged and the partly filled task
            // is returned.
            string funcName = "ConvertTaskToEWSTask";
            // Created before the try, so a task object is returned even after an error.
            Task objTask = new Task(p_objExchangeService);
            try
            {
                if (p_sysTaskItem != null)
                {
                    // CommonStart seeds StartDate; a known StartDate further down overrides it.
                    DateTime dt = p_sysTaskItem.CommonStart;
                    if (p_sysTaskItem.CommonStart != DateTime.MinValue)
                        objTask.StartDate = p_sysTaskItem.CommonStart;
                    try
                    {
                        // Body precedence is HTML, then RTF reduced to plain text by a
                        // RichTextBox, then plain text; failures are ignored.
                        if (p_sysTaskItem.HTMLBody != null && p_sysTaskItem.HTMLBody != "")
                        {
                            objTask.Body = m_regEx.Replace(p_sysTaskItem.HTMLBody, m_replacementString);
                            objTask.Body.BodyType = BodyType.HTML;
                        }
                        else if (p_sysTaskItem.RTFBody != null && p_sysTaskItem.RTFBody != "")
                        {
                            System.Windows.Forms.RichTextBox objRTB = new System.Windows.Forms.RichTextBox();
                            objRTB.Rtf = m_regEx.Replace(p_sysTaskItem.RTFBody, m_replacementString);
                            objTask.Body = objRTB.Text;
                            objRTB.Dispose();
                        }
                        else
                        {

                            if (p_sysTaskItem.Body != null && p_sysTaskItem.Body != "")
                            {
                                objTask.Body = m_regEx.Replace(p_sysTaskItem.Body, m_replacementString);
                                objTask.Body.BodyType = BodyType.Text;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                    }

                    // Codes 0 to 2 map to Low, Normal and High; other non-negative codes become
                    // Normal, negative ones keep the default.
                    if (p_sysTaskItem.Importance >= 0)
                    {
                        switch (p_sysTaskItem.Importance)
                        {
                            case 0:
                                objTask.Importance = Importance.Low;
                                break;
                            case 1:
                                objTask.Importance = Importance.Normal;
                                break;
                            case 2:
                                objTask.Importance = Importance.High;
                                break;
                            default:
                                objTask.Importance = Importance.Normal;
                                break;
                        }
                    }

                    // Status values other than the five listed leave the EWS default.
                    switch (p_sysTaskItem.Status)
                    {
                        case TORTEZA.SysMessagingItems.Status.NotStarted: //0 :
                            objTask.Status = TaskStatus.NotStarted;
                            break;
                        case TORTEZA.SysMessagingItems.Status.InProgress://1 :
                            objTask.Status = TaskStatus.InProgress;
                            break;
                        case TORTEZA.SysMessagingItems.Status.Completed://2:
                            objTask.Status = TaskStatus.Completed;
                            break;
                        case TORTEZA.SysMessagingItems.Status.WaitingOnSomeoneElse://3:
                            objTask.Status = TaskStatus.WaitingOnOthers;
                            break;
                        case TORTEZA.SysMessagingItems.Status.Deferred://4:
                            objTask.Status = TaskStatus.Deferred;
                            break;
                    }

                    if (p_sysTaskItem.Sensitivity >= 0)
                    {
                        switch (p_sysTaskItem.Sensitivity)
                        {
                            case 0:
                                objTask.Sensitivity = Sensitivity.Normal;
                                break;
                            case 1:
                                objTask.Sensitivity = Sensitivity.Personal;
                                break;
                            case 2:
                                objTask.Sensitivity = Sensitivity.Private;
                                break;
                            case 3:
                                objTask.Sensitivity = Sensitivity.Confidential;
                                break;
                            default:
                                objTask.Sensitivity = Sensitivity.Normal;
                                break;
                        }
                    }

                    // IsReminderSet is always copied; the minutes are set only when positive and
                    // the due time only when it differs from DateTime.MinValue.
                    if (p_sysTaskItem.ReminderSet == true)
                        objTask.IsReminderSet = true;
                    else
                        objTask.IsReminderSet = false;

                    if (p_sysTaskItem.ReminderMinutesBeforeStart > 0)
                    {
                        objTask.ReminderMinutesBeforeStart = p_sysTaskItem.ReminderMinutesBeforeStart;
                    }
                     DateTime rTime = p_sysTaskItem.ReminderTime;
                    if (p_sysTaskItem.ReminderTime != DateTime.MinValue)
                    {
                        objTask.ReminderDueBy = p_sysTaskItem.ReminderTime;
                    }

                    if (p_sysTaskItem.Subject != null && p_sysTaskItem.Subject != "")
                    {
                        objTask.Subject = m_regEx.Replace(p_sysTaskItem.Subject, m_replacementString);
                    }

                    // Due and start dates are copied only when later than DateTime.MinValue.
                    DateTime dueDate = p_sysTaskItem.DueDate;
                    if (p_sysTaskItem.DueDate > DateTime.MinValue)
                        objTask.DueDate = p_sysTaskItem.DueDate;

                    DateTime startDate = p_sysTaskItem.StartDate;
                    if (p_sysTaskItem.StartDate > DateTime.MinValue)
                        objTask.StartDate = p_sysTaskItem.StartDate;

                    // The completion date is set here and again by addItem through an Update after
                    // the task has been saved.
                    DateTime dateCompleted = p_sysTaskItem.DateCompleted;
                    if (p_sysTaskItem.DateCompleted > DateTime.MinValue)
                        objTask.CompleteDate = p_sysTaskItem.DateCompleted;

                    // Category tokens follow the appointment rule: letters, digits and underscores
                    // only, empty ones dropped.
                    if (p_sysTaskItem.Categories != null)
                    {
                        Char[] charSeparators = new Char[] { ',', ';' };
                        String[] catArr = p_sysTaskItem.Categories.Split(charSeparators);
                        foreach (String catValue in catArr)
                        {
                            Boolean isLetterOrDigitOrUnderscore = catValue.Trim().All(c => Char.IsLetterOrDigit(c) || c.Equals('_'));
                            if (isLetterOrDigitOrUnderscore)
                            {
                                String cleanedValue = catValue.Trim();
                                cleanedValue = m_regEx.Replace(cleanedValue, m_replacementString);
                                if (cleanedValue != "")
                                {
                                    objTask.Categories.Add(cleanedValue);
                                }
                            }
                        }
                    }

                    // PercentComplete, ActualWork and TotalWork are copied only when positive, so
                    // a zero value keeps the EWS default.
                    if (p_sysTaskItem.PercentComplete > 0)
                        objTask.PercentComplete = Convert.ToDouble(p_sysTaskItem.PercentComplete);
                    if (p_sysTaskItem.ActualWork > 0)
                        objTask.ActualWork = p_sysTaskItem.ActualWork;
                    if (p_sysTaskItem.TotalWork > 0)
                        objTask.TotalWork = p_sysTaskItem.TotalWork;

                    if (!string.IsNullOrEmpty(p_sysTaskItem.Mileage))
                        objTask.Mileage = p_sysTaskItem.Mileage;
                    // Companies here split on semicolons only, unlike the contact converter, which
                    // also accepts commas.
                    if (!string.IsNullOrEmpty(p_sysTaskItem.Companies))
                    {
                        Char[] charSeparators = new Char[] { ';' };
                        String[] compArr = p_sysTaskItem.Companies.Split(charSeparators, StringSplitOptions.RemoveEmptyEntries);
                        foreach (String comp in compArr)
                        {
                            objTask.Companies.Add(m_regEx.Replace(comp, m_replacementString));
                        }
                    }

                    if (!string.IsNullOrEmpty(p_sysTaskItem.BillingInformation))
                    {
                        objTask.BillingInformation = m_regEx.Replace(p_sysTaskItem.BillingInformation, m_replacementString);
                    }

                    // Recurrence needs both the recurring flag and a recurrence object; the result
                    // of setRecurrenceForTask, null included, is assigned as it is.
                    if (p_sysTaskItem.IsRecurring)
                    {
                        if (p_sysTaskItem.ObjectRecurrence != null)
                        {
                            Recurrence objRecurrence = setRecurrenceForTask(p_sysTaskItem);
                                objTask.Recurrence = objRecurrence;
                        }
                    }

                    // Attachments follow the same rules as in the mail converter, each inside its
                    // own try.
                    if (p_sysTaskItem.Attachments != null && p_sysTaskItem.Attachments.Count > 0)
                    {
                        foreach (TORTEZA.SysMessagingItems.Attachment oclAttach in p_sysTaskItem.Attachments)
                        {
                            try
                            {
                                if (oclAttach.IsEmbeded)
                                {
                                    string attachName = "";
                                    TORTEZA.SysMessagingItems.Mail emailMsg = (TORTEZA.SysMessagingItems.Mail)oclAttach.EmbeddedMessage;
                                    MailManipulator objManip = new MailManipulator();
                                    if (string.IsNullOrEmpty(Path.GetExtension(oclAttach.FileName)))
                                        attachName = oclAttach.FileName + oclAttach.Extension;
                                    else
                                        attachName = oclAttach.FileName;
                                    string strTempAttachPath = "";
                                    Byte[] byteArr = null;
                                    if (Path.GetExtension(attachName) == ".eml")
                                    {
                                        strTempAttachPath = m_strTempPath + "\\" + Guid.NewGuid().ToString() + ".eml";
                                        objManip.convertEmailItemToEml(ref emailMsg, strTempAttachPath, m_strTempPath);
                                    }
                                    else
                                    {
                                        strTempAttachPath = m_strTempPath + "\\" + Guid.NewGuid().ToString() + ".msg";
                                        objManip.convertEmailItemToMsg(ref emailMsg, strTempAttachPath, m_strTempPath);
                                    }

                                    if (File.Exists(strTempAttachPath))
                                    {
                                        //create attachments
                                        byteArr = File.ReadAllBytes(strTempAttachPath);
                                        objTask.Attachments.AddFileAttachment(attachName, byteArr);
                                        byteArr = null;
                                    }
                                    //delete temp file
                                    try
                                    {                                        
                                        if (File.Exists(strTempAttachPath))
                                        {
                                            File.Delete(strTempAttachPath);
                                        }
                                    }
                                    catch (Exception Exception1)
                                    {
                                    }
    
                                }
                                else
                                {
                                    if (!String.IsNullOrEmpty(oclAttach.FileName) && oclAttach.AsArray!=null &&  oclAttach.AsArray.Length > 0)
                                    {
                                        string strEXT =  Path.GetExtension(oclAttach.FileName);//blank "" with .url
                                        if (String.IsNullOrEmpty(strEXT) && !String.IsNullOrEmpty(oclAttach.Extension))
                                        {
                                            string strNAME = oclAttach.FileName + oclAttach.Extension;
                                            objTask.Attachments.AddFileAttachment(strNAME, oclAttach.AsArray);
                                        }
                                        else
                                        {
                                            objTask.Attachments.AddFileAttachment(oclAttach.FileName, oclAttach.AsArray);
                                        }
                                    }
                                }
                            }
                            catch (Exception ex1)
                            {
                                m_objLogFile.LogError("Office365Engine", funcName + "Attach in Task", (ex1));
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("Office365Engine", funcName, ex);
            }
            return objTask;
        }
        #endregion

        #region Method(s) "SetRecurrenceForAppointment" + "getWeekIndex"+"getWeekDays"  in relation to Appointment+Task Recurrence + "setMonthForAppointment"

        /// <summary>
        /// Translates the source recurrence into an EWS pattern, daily, weekly, monthly or yearly,
        /// with absolute and relative monthly and yearly forms, and then applies the end rule.
        /// Returns null for a missing or custom pattern; errors are logged, and one raised before
        /// the pattern object exists leaves null as the result.
        /// </summary>
        private Recurrence setRecurrenceForAppointment(TORTEZA.SysMessagingItems.AppointmentItem p_sysAppointmentItem)
        {
            string funcName = "setRecurrenceForAppointment";
            Recurrence objRecurrence = null;
            DayOfTheWeek[] weekDays = null;
            try
            {
                if (p_sysAppointmentItem.RecurrenceObject != null)
                {
                    switch (p_sysAppointmentItem.RecurrenceObject.m_RecurrencePattern)
                    {
                        case TORTEZA.SysMessagingItems.RecType.DAILY: //recur type for daily is 0
                            // A non-positive interval falls back to the parameterless daily
                            // pattern, whose start date is then set below only if it is known.
                            if (p_sysAppointmentItem.RecurrenceObject.DailyRecurrence.Interval > 0)
                                objRecurrence = new Recurrence.DailyPattern(p_sysAppointmentItem.RecurrenceObject.RecurrenceStartDate, p_sysAppointmentItem.RecurrenceObject.DailyRecurrence.Interval);
                            else
                                objRecurrence = new Recurrence.DailyPattern();

                            // Known start and end dates overwrite what the constructor set;
                            // DateTime.MinValue counts as unknown and is skipped.
                            if (p_sysAppointmentItem.RecurrenceObject.RecurrenceStartDate != DateTime.MinValue)
                                objRecurrence.StartDate = p_sysAppointmentItem.RecurrenceObject.RecurrenceStartDate;
                            if (p_sysAppointmentItem.RecurrenceObject.RecurrenceEndDate != DateTime.MinValue)
                                objRecurrence.EndDate = p_sysAppointmentItem.RecurrenceObject.RecurrenceEndDate;

                            // End rules are tested in order. Never-ending, or an end before the
                            // start, comes first: an unset end date is DateTime.MinValue, earlier
                            // than any real start, so it lands here and uses the occurrence count
                            // when positive. Then a fixed count, then an end date.
                            if (p_sysAppointmentItem.RecurrenceObject.DailyRecurrence.NoEndDate
                                || p_sysAppointmentItem.RecurrenceObject.RecurrenceStartDate > p_sysAppointmentItem.RecurrenceObject.RecurrenceEndDate)
                            {
                                if (p_sysAppointmentItem.RecurrenceObject.DailyRecurrence.NoEndDate)
                                {
                                    objRecurrence.NeverEnds();
                                }
                                else ////IF the user unCheck the no End date then case create with occurance
                                {
                                    if (p_sysAppointmentItem.RecurrenceObject.DailyRecurrence.Occurrence > 0)
                                    {
                                        objRecurrence.NumberOfOccurrences = p_sysAppointmentItem.RecurrenceObject.DailyRecurrence.Occurrence;
                                    }
                                }
                            }
                            else if (p_sysAppointmentItem.RecurrenceObject.DailyRecurrence.EndAfter)
                            {
                                // The occurrence count is copied here without a positive check.
                                objRecurrence.NumberOfOccurrences = p_sysAppointmentItem.RecurrenceObject.DailyRecurrence.Occurrence;
                            }
                            else if (p_sysAppointmentItem.RecurrenceObject.DailyRecurrence.EndBy)
                            {
                                // End-by copies both source dates onto the pattern again.
                                objRecurrence.StartDate = p_sysAppointmentItem.RecurrenceObject.RecurrenceStartDate;
                                objRecurrence.EndDate = p_sysAppointmentItem.RecurrenceObject.RecurrenceEndDate;
                            }
                            break;

                        case TORTEZA.SysMessagingItems.RecType.MONTHLY:// recur type for Monthly is 2
                            // Type1 is a fixed day of the month parsed with int.Parse; a
                            // non-numeric value throws before the pattern exists, so null is
                            // returned. Otherwise the nth-weekday form is built.
                            if (p_sysAppointmentItem.RecurrenceObject.MonthlyRecurrence.RecSubType == TORTEZA.SysMessagingItems.RecSubType.Type1)// for every e.g for each 
                            {
                                objRecurrence = new Recurrence.MonthlyPattern(p_sysAppointmentItem.RecurrenceObject.RecurrenceStartDate, p_sysAppointmentItem.RecurrenceObject.MonthlyRecurrence.Interval, int.Parse(p_sysAppointmentItem.RecurrenceObject.MonthlyRecurrence.DayOfMonth));
                            }
                            else/// for type 2 eg 2nd thrusday every 5 month
                            {
                                // The relative form reads weekday text from Week_Day and the week
                                // number from Week; only the first listed weekday is used, and an
                                // empty list gives null from getWeekDays, so the indexing throws
                                // and null is returned.
                                weekDays = getWeekDays(p_sysAppointmentItem.RecurrenceObject.MonthlyRecurrence.Week_Day);
                                DayOfTheWeekIndex weekIndex = getWeekIndex(p_sysAppointmentItem.RecurrenceObject.MonthlyRecurrence.Week);

                                //second parameter initial start date ; third param  day of the week ;fourth paramater   now week index eg 1st/2nd
                                objRecurrence = new Recurrence.RelativeMonthlyPattern(p_sysAppointmentItem.RecurrenceObject.RecurrenceStartDate, p_sysAppointmentItem.RecurrenceObject.MonthlyRecurrence.Interval, weekDays[0], weekIndex);
                            }
                            // Unlike the daily and weekly cases, the fixed count is tested before
                            // the never-ending rule here.
                            if (p_sysAppointmentItem.RecurrenceObject.MonthlyRecurrence.EndAfter)
                            {
                                // The count is copied without a positive check in this branch.
                                objRecurrence.NumberOfOccurrences = p_sysAppointmentItem.RecurrenceObject.MonthlyRecurrence.Occurrence;
                            }
                            else if (p_sysAppointmentItem.RecurrenceObject.MonthlyRecurrence.NoEndDate || p_sysAppointmentItem.RecurrenceObject.RecurrenceStartDate > p_sysAppointmentItem.RecurrenceObject.RecurrenceEndDate)
                            {
                                if (p_sysAppointmentItem.RecurrenceObject.MonthlyRecurrence.NoEndDate)
                                    objRecurrence.NeverEnds();
                                else ////IF the user unCheck the no End date then case create with occurance
                                {
                                    if (p_sysAppointmentItem.RecurrenceObject.MonthlyRecurrence.Occurrence > 0)
                                    {
                                        objRecurrence.NumberOfOccurrences = p_sysAppointmentItem.RecurrenceObject.MonthlyRecurrence.Occurrence;
                                    }
                                }
                            }
                            else if (p_sysAppointmentItem.RecurrenceObject.MonthlyRecurrence.EndBy)
                            {
                                objRecurrence.StartDate = p_sysAppointmentItem.RecurrenceObject.RecurrenceStartDate;
                                objRecurrence.EndDate = p_sysAppointmentItem.RecurrenceObject.RecurrenceEndDate;
                            }
                            break;


                        case TORTEZA.SysMessagingItems.RecType.WEEKLY://recur type for weekly is 1
                            // Weekly patterns take every listed weekday, so "1;3;5" gives Monday,
                            // Wednesday and Friday.
                            weekDays = getWeekDays(p_sysAppointmentItem.RecurrenceObject.WeeklyRecurrence.WeekDays);
                            // An empty WeekDays string gives a null array from getWeekDays, which
                            // is passed on to the WeeklyPattern constructor as it is.
                            objRecurrence = new Recurrence.WeeklyPattern(p_sysAppointmentItem.RecurrenceObject.RecurrenceStartDate, p_sysAppointmentItem.RecurrenceObject.WeeklyRecurrence.Interval, weekDays);

                            if (p_sysAppointmentItem.RecurrenceObject.WeeklyRecurrence.NoEndDate || p_sysAppointmentItem.RecurrenceObject.RecurrenceStartDate > p_sysAppointmentItem.RecurrenceObject.RecurrenceEndDate)
                            {
                                if (p_sysAppointmentItem.RecurrenceObject.WeeklyRecurrence.NoEndDate)
                                {
                                    objRecurrence.NeverEnds();
                                }
                                else ////IF the user unCheck the no End date then case create with occurance
                                {
                                    if (p_sysAppointmentItem.RecurrenceObject.WeeklyRecurrence.Occurrence > 0)
                                    {
                                        objRecurrence.NumberOfOccurrences = p_sysAppointmentItem.RecurrenceObject.WeeklyRecurrence.Occurrence;
                                    }
                                }
                            }
                            else if (p_sysAppointmentItem.RecurrenceObject.WeeklyRecurrence.EndAfter)
                            {
                                objRecurrence.NumberOfOccurrences = p_sysAppointmentItem.RecurrenceObject.WeeklyRecurrence.Occurrence;
                            }
                            else if (p_sysAppointmentItem.RecurrenceObject.WeeklyRecurrence.EndBy)
                            {
                                objRecurrence.StartDate = p_sysAppointmentItem.RecurrenceObject.RecurrenceStartDate;
                                objRecurrence.EndDate = p_sysAppointmentItem.RecurrenceObject.RecurrenceEndDate;
                            }
                            break;


                        case TORTEZA.SysMessagingItems.RecType.YEARLY: //recur type for YEARLY is 3
                            // A month that setMonthForAppointment does not map comes back as the
                            // default Month value.
                            Month month = default(Month);
                            month = setMonthForAppointment(p_sysAppointmentItem.RecurrenceObject.YearlyRecurrence.MonthOfYearEnum);

                            if (p_sysAppointmentItem.RecurrenceObject.YearlyRecurrence.RecSubType == TORTEZA.SysMessagingItems.RecSubType.Type1)//for every e.g for each 
                            {
                                // DayOfMonth is parsed with int.Parse; a non-numeric value throws
                                // before the pattern exists, so null is returned.
                                objRecurrence = new Recurrence.YearlyPattern(p_sysAppointmentItem.RecurrenceObject.RecurrenceStartDate, month, int.Parse(p_sysAppointmentItem.RecurrenceObject.YearlyRecurrence.DayOfMonth));
                            }
                            else///for type 2 eg 2nd thrusday every 5 month
                            {
                                // The weekday enum is turned into its name, which getWeekDays
                                // matches against the English day names.
                                weekDays = getWeekDays(p_sysAppointmentItem.RecurrenceObject.YearlyRecurrence.WeekDaysEnum.ToString());
                                DayOfTheWeekIndex weekIndex = getWeekIndex((int)p_sysAppointmentItem.RecurrenceObject.YearlyRecurrence.WeekEnum);

                                //last param is  now week index eg 1st/2nd
                                objRecurrence = new Recurrence.RelativeYearlyPattern(p_sysAppointmentItem.RecurrenceObject.RecurrenceStartDate, month, weekDays[0], weekIndex);
                            }

                            // Yearly end rules check never-ending, then a positive count, then the
                            // end date; an end date before the start gets no special handling
                            // here.
                            if (p_sysAppointmentItem.RecurrenceObject.YearlyRecurrence.NoEndDate)
                            {
                                if (p_sysAppointmentItem.RecurrenceObject.YearlyRecurrence.NoEndDate)
                                    objRecurrence.NeverEnds();
                            }
                            else if (p_sysAppointmentItem.RecurrenceObject.YearlyRecurrence.EndAfter)
                            {
                                if (p_sysAppointmentItem.RecurrenceObject.YearlyRecurrence.Occurrence > 0)
                                {
                                    objRecurrence.NumberOfOccurrences = p_sysAppointmentItem.RecurrenceObject.YearlyRecurrence.Occurrence;
                                }
                            }
                            else if (p_sysAppointmentItem.RecurrenceObject.YearlyRecurrence.EndBy)
                            {
                                objRecurrence.StartDate = p_sysAppointmentItem.RecurrenceObject.RecurrenceStartDate;
                                objRecurrence.EndDate = p_sysAppointmentItem.RecurrenceObject.RecurrenceEndDate;
                            }
                            break;

                        // Custom patterns are not converted, so null is returned and the item is
                        // saved without recurrence.
                        case TORTEZA.SysMessagingItems.RecType.CUSTOM:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("Office365Engine", funcName, ex);
            }
            return objRecurrence;
        }

        /// <summary>
        /// Same translation for tasks, read from ObjectRecurrence. It differs from the appointment
        /// version in these ways: the absolute monthly start and the monthly end-by date keep only
        /// their date parts, the monthly count needs a positive occurrence value, and weekly and
        /// yearly patterns also copy known start and end dates before the end rules. Patterns with
        /// no case, custom included, return null.
        /// </summary>
        private Recurrence setRecurrenceForTask(TORTEZA.SysMessagingItems.TaskItem p_sysTaskItem)
        {
            string funcName = "setRecurrenceForTask";
            Recurrence objRecurrence = null;
            DayOfTheWeek[] weekDays = null;
            try
            {
                if (p_sysTaskItem.ObjectRecurrence != null)
                {
                    DayOfTheWeekIndex weekIndex;
                    Month month;
                    DayOfTheWeekIndex weekIndexYearly;
                    switch (p_sysTaskItem.ObjectRecurrence.RecurrencePattern)
                    {
                        case TORTEZA.SysMessagingItems.RecType.DAILY: //recur type for daily is 0
                            // As for appointments, a non-positive interval falls back to the
                            // parameterless daily pattern.
                            if (p_sysTaskItem.ObjectRecurrence.DailyRecurrence.Interval > 0)
                                objRecurrence = new Recurrence.DailyPattern(p_sysTaskItem.ObjectRecurrence.RecurrenceStartDate, p_sysTaskItem.ObjectRecurrence.DailyRecurrence.Interval);
                            else
                                objRecurrence = new Recurrence.DailyPattern();

                            if (p_sysTaskItem.ObjectRecurrence.RecurrenceStartDate != DateTime.MinValue)
                                objRecurrence.StartDate = p_sysTaskItem.ObjectRecurrence.RecurrenceStartDate;
                            if (p_sysTaskItem.ObjectRecurrence.RecurrenceEndDate != DateTime.MinValue)
                                objRecurrence.EndDate = p_sysTaskItem.ObjectRecurrence.RecurrenceEndDate;

                            if (p_sysTaskItem.ObjectRecurrence.DailyRecurrence.NoEndDate
                                || p_sysTaskItem.ObjectRecurrence.RecurrenceStartDate > p_sysTaskItem.ObjectRecurrence.RecurrenceEndDate)
                            {
                                if (p_sysTaskItem.ObjectRecurrence.DailyRecurrence.NoEndDate)
                                {
                                    objRecurrence.NeverEnds();
                                }
                                else ////IF the user unCheck the no End date then case create with occurance
                                {
                                    if (p_sysTaskItem.ObjectRecurrence.DailyRecurrence.Occurrence > 0)
                                    {
                                        objRecurrence.NumberOfOccurrences = p_sysTaskItem.ObjectRecurrence.DailyRecurrence.Occurrence;
                                    }
                                }
                            }
                            else if (p_sysTaskItem.ObjectRecurrence.DailyRecurrence.EndAfter)
                            {
                                objRecurrence.NumberOfOccurrences = p_sysTaskItem.ObjectRecurrence.DailyRecurrence.Occurrence;
                            }
                            else if (p_sysTaskItem.ObjectRecurrence.DailyRecurrence.EndBy)
                            {
                                objRecurrence.StartDate = p_sysTaskItem.ObjectRecurrence.RecurrenceStartDate;
                                objRecurrence.EndDate = p_sysTaskItem.ObjectRecurrence.RecurrenceEndDate;
                            }
                            break;

                        case TORTEZA.SysMessagingItems.RecType.MONTHLY:// recur type for Monthly is 2
                            if (p_sysTaskItem.ObjectRecurrence.MonthlyRecurrence.RecSubType == TORTEZA.SysMessagingItems.RecSubType.Type1)// for every e.g for each 
                            {
                                // The task's absolute monthly pattern starts at the date part of
                                // the start, dropping its time of day.
                                objRecurrence = new Recurrence.MonthlyPattern(p_sysTaskItem.ObjectRecurrence.RecurrenceStartDate.Date, p_sysTaskItem.ObjectRecurrence.MonthlyRecurrence.Interval, int.Parse(p_sysTaskItem.ObjectRecurrence.MonthlyRecurrence.DayOfMonth));
                            }
                            else/// for type 2 eg 2nd thrusday every 5 month
                            {
                                weekDays = getWeekDays(p_sysTaskItem.ObjectRecurrence.MonthlyRecurrence.Week_Day);
                                weekIndex = getWeekIndex(p_sysTaskItem.ObjectRecurrence.MonthlyRecurrence.Week);

                                //second parameter initial start date ; third param  day of the week ;fourth paramater   now week index eg 1st/2nd
                                objRecurrence = new Recurrence.RelativeMonthlyPattern(p_sysTaskItem.ObjectRecurrence.RecurrenceStartDate, p_sysTaskItem.ObjectRecurrence.MonthlyRecurrence.Interval, weekDays[0], weekIndex);
                            }
                            if (p_sysTaskItem.ObjectRecurrence.MonthlyRecurrence.EndAfter && p_sysTaskItem.ObjectRecurrence.MonthlyRecurrence.Occurrence > 0)
                            {
                                objRecurrence.NumberOfOccurrences = p_sysTaskItem.ObjectRecurrence.MonthlyRecurrence.Occurrence;
                            }
                            else if (p_sysTaskItem.ObjectRecurrence.MonthlyRecurrence.NoEndDate || p_sysTaskItem.ObjectRecurrence.RecurrenceStartDate > p_sysTaskItem.ObjectRecurrence.RecurrenceEndDate)
                            {
                                if (p_sysTaskItem.ObjectRecurrence.MonthlyRecurrence.NoEndDate)
                                    objRecurrence.NeverEnds();
                                else ////IF the user unCheck the no End date then case create with occurance
                                {
                                    if (p_sysTaskItem.ObjectRecurrence.MonthlyRecurrence.Occurrence > 0)
                                    {
                                        objRecurrence.NumberOfOccurrences = p_sysTaskItem.ObjectRecurrence.MonthlyRecurrence.Occurrence;
                                    }
                                }
                            }
                            else if (p_sysTaskItem.ObjectRecurrence.MonthlyRecurrence.EndBy)
                            {
                                objRecurrence.StartDate = p_sysTaskItem.ObjectRecurrence.RecurrenceStartDate;
                                // The end-by date is likewise cut to its date part.
                                objRecurrence.EndDate = p_sysTaskItem.ObjectRecurrence.RecurrenceEndDate.Date;
                            }
                            break;


                        case TORTEZA.SysMessagingItems.RecType.WEEKLY://recur type for weekly is 1
                            weekDays = getWeekDays(p_sysTaskItem.ObjectRecurrence.WeeklyRecurrence.WeekDays);
                            objRecurrence = new Recurrence.WeeklyPattern(p_sysTaskItem.ObjectRecurrence.RecurrenceStartDate, p_sysTaskItem.ObjectRecurrence.WeeklyRecurrence.Interval, weekDays);

                            // Known start and end dates are copied onto the weekly pattern before
                            // the end rules run; DateTime.MinValue is skipped.
                            if (p_sysTaskItem.ObjectRecurrence.RecurrenceStartDate != DateTime.MinValue)
                                objRecurrence.StartDate = p_sysTaskItem.ObjectRecurrence.RecurrenceStartDate;
                            if (p_sysTaskItem.ObjectRecurrence.RecurrenceEndDate != DateTime.MinValue)
                                objRecurrence.EndDate = p_sysTaskItem.ObjectRecurrence.RecurrenceEndDate;

                            if (p_sysTaskItem.ObjectRecurrence.WeeklyRecurrence.NoEndDate || p_sysTaskItem.ObjectRecurrence.RecurrenceStartDate > p_sysTaskItem.ObjectRecurrence.RecurrenceEndDate)
                            {
                                if (p_sysTaskItem.ObjectRecurrence.WeeklyRecurrence.NoEndDate)
                                {
                                    objRecurrence.NeverEnds();
                                }
                                else ////IF the user unCheck the no End date then case create with occurance
                                {
                                    if (p_sysTaskItem.ObjectRecurrence.WeeklyRecurrence.Occurrence > 0)
                                    {
                                        objRecurrence.NumberOfOccurrences = p_sysTaskItem.ObjectRecurrence.WeeklyRecurrence.Occurrence;
                                    }
                                }
                            }
                            else if (p_sysTaskItem.ObjectRecurrence.WeeklyRecurrence.EndAfter)
                            {
                                objRecurrence.NumberOfOccurrences = p_sysTaskItem.ObjectRecurrence.WeeklyRecurrence.Occurrence;
                            }
                            else if (p_sysTaskItem.ObjectRecurrence.WeeklyRecurrence.EndBy)
                            {
                                objRecurrence.StartDate = p_sysTaskItem.ObjectRecurrence.RecurrenceStartDate;
                                objRecurrence.EndDate = p_sysTaskItem.ObjectRecurrence.RecurrenceEndDate;
                            }
                            break;


                        case TORTEZA.SysMessagingItems.RecType.YEARLY: //recur type for YEARLY is 3
                            month = default(Month);
                            month = setMonthForAppointment(p_sysTaskItem.ObjectRecurrence.YearlyRecurrence.MonthOfYearEnum);

                            if (p_sysTaskItem.ObjectRecurrence.YearlyRecurrence.RecSubType == TORTEZA.SysMessagingItems.RecSubType.Type1)//for every e.g for each 
                            {
                                objRecurrence = new Recurrence.YearlyPattern(p_sysTaskItem.ObjectRecurrence.RecurrenceStartDate, month, int.Parse(p_sysTaskItem.ObjectRecurrence.YearlyRecurrence.DayOfMonth));
                            }
                            else///for type 2 eg 2nd thrusday every 5 month
                            {
                                weekDays = getWeekDays(p_sysTaskItem.ObjectRecurrence.YearlyRecurrence.WeekDaysEnum.ToString());
                                weekIndexYearly = getWeekIndex((int)p_sysTaskItem.ObjectRecurrence.YearlyRecurrence.WeekEnum);

                                //last param is  now week index eg 1st/2nd
                                objRecurrence = new Recurrence.RelativeYearlyPattern(p_sysTaskItem.ObjectRecurrence.RecurrenceStartDate, month, weekDays[0], weekIndexYearly);

                            }

                            if (p_sysTaskItem.ObjectRecurrence.RecurrenceStartDate != DateTime.MinValue)
                                objRecurrence.StartDate = p_sysTaskItem.ObjectRecurrence.RecurrenceStartDate;
                            if (p_sysTaskItem.ObjectRecurrence.RecurrenceEndDate != DateTime.MinValue)
                                objRecurrence.EndDate = p_sysTaskItem.ObjectRecurrence.RecurrenceEndDate;

                            // Yearly end rules: never-ending, then a positive count, then the end
                            // date.
                            if (p_sysTaskItem.ObjectRecurrence.YearlyRecurrence.NoEndDate)
                            {
                                if (p_sysTaskItem.ObjectRecurrence.YearlyRecurrence.NoEndDate)
                                    objRecurrence.NeverEnds();
                            }
                            else if (p_sysTaskItem.ObjectRecurrence.YearlyRecurrence.EndAfter)
                            {
                                if (p_sysTaskItem.ObjectRecurrence.YearlyRecurrence.Occurrence > 0)
                                {
                                    objRecurrence.NumberOfOccurrences = p_sysTaskItem.ObjectRecurrence.YearlyRecurrence.Occurrence;
                                }
                            }
                            else if (p_sysTaskItem.ObjectRecurrence.YearlyRecurrence.EndBy)
                            {
                                objRecurrence.StartDate = p_sysTaskItem.ObjectRecurrence.RecurrenceStartDate;
                                objRecurrence.EndDate = p_sysTaskItem.ObjectRecurrence.RecurrenceEndDate;
                            }
                            break;
                    }
                }
            }

            catch (Exception ex)
            {
                m_objLogFile.LogError("Office365Engine", funcName, ex);
            }
            return objRecurrence;
        }

        /// <summary>
        /// Maps the source month enum to the EWS Month by name; any value not listed returns
        /// default(Month). Static, so the appointment and task paths share it.
        /// </summary>
        private static Month setMonthForAppointment(TORTEZA.SysMessagingItems.Months p_Months)
        {
            string funcName = "setMonthForAppointment";
            // default(Month) is the enum's zero value, returned for any month the switch does not
            // list.
            Month out_Month = default(Month);
            try
            {
                switch (p_Months)
                {
                    case TORTEZA.SysMessagingItems.Months.April: out_Month = Month.April; break;
                    case TORTEZA.SysMessagingItems.Months.August: out_Month = Month.August; break;
                    case TORTEZA.SysMessagingItems.Months.December: out_Month = Month.December; break;
                    case TORTEZA.SysMessagingItems.Months.February: out_Month = Month.February; break;
                    case TORTEZA.SysMessagingItems.Months.January: out_Month = Month.January; break;
                    case TORTEZA.SysMessagingItems.Months.July: out_Month = Month.July; break;
                    case TORTEZA.SysMessagingItems.Months.June: out_Month = Month.June; break;
                    case TORTEZA.SysMessagingItems.Months.March: out_Month = Month.March; break;
                    case TORTEZA.SysMessagingItems.Months.May: out_Month = Month.May; break;
                    case TORTEZA.SysMessagingItems.Months.November: out_Month = Month.November; break;
                    case TORTEZA.SysMessagingItems.Months.October: out_Month = Month.October; break;
                    case TORTEZA.SysMessagingItems.Months.September: out_Month = Month.September; break;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("Office365Engine", funcName, ex);
            }
            return out_Month;
        }

        /// <summary>
        /// Maps a week number to the EWS week index: 1 to 4 give First to Fourth and 5 gives Last.
        /// </summary>
        private DayOfTheWeekIndex getWeekIndex(int p_WeekIndex)
        {
            string funcName = "getWeekIndex";
            // First is also the fallback for any number the switch does not list, 0 included.
            DayOfTheWeekIndex out_weekIndex = DayOfTheWeekIndex.First;
            try
            {
                switch (p_WeekIndex)
                {
                    case 1: out_weekIndex = DayOfTheWeekIndex.First; break;
                    case 2: out_weekIndex = DayOfTheWeekIndex.Second; break;
                    case 3: out_weekIndex = DayOfTheWeekIndex.Third; break;
                    case 4: out_weekIndex = DayOfTheWeekIndex.Fourth; break;
                    case 5: out_weekIndex = DayOfTheWeekIndex.Last; break;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("Office365Engine", funcName, ex);
            }
            return out_weekIndex;
        }

        /// <summary>
        /// Parses a semicolon-separated list of weekdays given as digits 0 to 6, with 0 for Sunday,
        /// or as English day names; "1;Wednesday" gives Monday and Wednesday. An empty or null
        /// string returns null.
        /// </summary>
        private DayOfTheWeek[] getWeekDays(string p_WeekDays)
        {
            DayOfTheWeek[] out_weekDays = null;
            int count = 0;
            try
            {
                if (String.IsNullOrEmpty(p_WeekDays))
                {
                    return out_weekDays;
                }
                string[] sWeekday = { ";" };
                // Empty pieces, such as the one after a trailing semicolon, are dropped before
                // counting.
                string[] strWeek = p_WeekDays.Split(sWeekday, StringSplitOptions.RemoveEmptyEntries);

                count = strWeek.Length;

                // The array length equals the token count, so an unrecognized token still takes a
                // slot and keeps the enum's default value.
                out_weekDays = new DayOfTheWeek[count];

                for (int i = 0; i < count; i++)
                {
                    // Tokens are matched exactly and case-sensitively; a space, as in "1; 3",
                    // makes " 3" unrecognized.
                    switch (strWeek[i].ToString())
                    {
                        case "1"://Monday = 1,
                        case "Monday":
                            out_weekDays[i] = DayOfTheWeek.Monday;
                            break;
                        case "2"://Tuesday = 2,
                        case "Tuesday": out_weekDays[i] = DayOfTheWeek.Tuesday;
                            break;
                        case "3"://Wednesday = 3,
                        case "Wednesday": out_weekDays[i] = DayOfTheWeek.Wednesday;
                            break;
                        case "4"://Thursday = 4,
                        case "Thursday": out_weekDays[i] = DayOfTheWeek.Thursday;
                            break;
                        case "5"://Friday = 5,
                        case "Friday": out_weekDays[i] = DayOfTheWeek.Friday;
                            break;
                        case "6"://Saturday = 6,
                        case "Saturday": out_weekDays[i] = DayOfTheWeek.Saturday;
                            break;
                        case "0"://Sunday = 0,
                        case "Sunday": out_weekDays[i] = DayOfTheWeek.Sunday;
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("Office365Engine", "getWeekDays", ex);
            }
            return out_weekDays;
        }
        #endregion

        #region Folder Type Get
        /// <summary>
        /// Maps a message type name to an Exchange folder class: all, note and "OTHERS" give
        /// IPF.Note; appointment, contact, contact group, task, journal and sticky note get their
        /// own classes; anything else gives IPF.Note. An empty or null input returns the empty
        /// string.
        /// </summary>
        private string GetFolderType(string p_objFolderType)
        {
            string funcName = "GetFolderType";
            string p_objFolder = "";
            try
            {
                // These case labels compile only if the MsgType members are string constants with
                // distinct values.
                if (!string.IsNullOrEmpty(p_objFolderType))
                {
                    switch (p_objFolderType)
                    {
                        case TORTEZA.SystemConfiguration.ValueTable.MsgType.All:
                        case TORTEZA.SystemConfiguration.ValueTable.MsgType.NOTE:
                        case "OTHERS":
                            p_objFolder = "IPF.Note";
                            break;
                        case TORTEZA.SystemConfiguration.ValueTable.MsgType.APPOINTMENT:
                            p_objFolder = "IPF.Appointment";
                            break;
                        case TORTEZA.SystemConfiguration.ValueTable.MsgType.CONTACT:
                        case TORTEZA.SystemConfiguration.ValueTable.MsgType.CONTACTGROUP:
                            p_objFolder = "IPF.Contact";
                            break;
                        case TORTEZA.SystemConfiguration.ValueTable.MsgType.TASK:
                            p_objFolder = "IPF.Task";
                            break;
                        case TORTEZA.SystemConfiguration.ValueTable.MsgType.JOURNAL:
                            p_objFolder = "IPF.Journal";
                            break;
                        case TORTEZA.SystemConfiguration.ValueTable.MsgType.STICKYNOTE:
                            p_objFolder = "IPF.StickyNote";
                            break;
                        default:
                            p_objFolder = "IPF.Note";
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("Office365Engine", funcName, ex);
            }
            return p_objFolder;
        }
        #endregion

        #region SSL callback handling
        /// <summary>
        /// Installed as the process-wide certificate check: a server certificate is accepted only
        /// when the SSL layer reports no policy errors.
        /// </summary>
        bool RemoteCertificateValidationCallback(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {
            bool validationOfServerCertificateResult = sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
            return validationOfServerCertificateResult;
        }
        #endregion

        #region redirect url validation callback
        /// <summary>
        /// Autodiscovery follows a redirect only when this returns true. The comparison is an
        /// exact, case-sensitive match against one fixed address, so any other redirect target is
        /// refused and AutodiscoverUrl throws.
        /// </summary>
        bool RedirectionUrlValidationCallback(string redirectionUrl)
        {
            return redirectionUrl == "https://autodiscover-s.outlook.com/autodiscover/autodiscover.xml";
        }
        #endregion

        #endregion        

        #region Serialize and De-Serialize Methods
        /// <summary>
        /// Replays objects written by SeriliazeFailedObject: reads m_noOfSerItem objects in file
        /// order, stores each in m_objSerializeParams and raises eve_ExportDeserialisedObj for it.
        /// Returns true when the loop ends without an exception, and then deletes the file unless a
        /// stop was requested.
        /// </summary>
        internal bool DeSerializeObjects(string SerializeobjPath)
        {
            string funcName = "DeSerializeObjects";
            bool bFlag = false;

            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bFormatter = null;
            Stream objStream = null;
            try
            {
                bFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                // A missing file returns false before anything is read.
                if (!File.Exists(SerializeobjPath)) return false;
                // If opening fails, objStream stays null and the first Deserialize throws, which
                // is logged and gives false. With a count of zero nothing is read, the result is
                // true and the file is deleted.
                objStream = File.Open(SerializeobjPath, FileMode.Open);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("Office365Engine", funcName, ex);
            }
            try
            {
                // The count lives only in memory, so the file must be read by the same instance
                // that wrote it; it is not reset after reading.
                for (int i = 0; i < m_noOfSerItem; i++)
                {
                    // The stop flag is checked before each read, so an item already handed to the
                    // event finishes first.
                    if (!isExportStopped)
                    {
                        // Each Deserialize call reads one object graph from the current stream
                        // position, so objects come back in the order they were appended.
                        m_objSerializeParams = (SerializeParams)bFormatter.Deserialize(objStream);

                        if (eve_ExportDeserialisedObj != null)
                        {
                            m_isItemDeSerialised = true;
                            // The handler runs synchronously on this thread; an exception from it
                            // ends the replay, gives false and leaves the file in place.
                            eve_ExportDeserialisedObj(m_objSerializeParams);
                        }
                    }
                    else
                    {
                        break;
                    }
                }
                // True means the loop finished, or was stopped, without an exception; it does not
                // mean any item was handled.
                bFlag = true;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("Office365Engine", funcName, ex);
            }
            finally
            {
                // The stream is closed before the delete so the file is no longer held open.
                if (objStream != null)
                    objStream.Close();
                // A stopped or failed replay keeps the file, so items not yet handled are still on
                // disk.
                if (bFlag && !isExportStopped && File.Exists(SerializeobjPath))
                {
                    File.Delete(SerializeobjPath);
                }
            }
            return bFlag;
        }

        /// <summary>
        /// Appends one SerializeParams to the binary file and raises m_noOfSerItem, returning true
        /// on success.
        /// </summary>
        internal bool SeriliazeFailedObject(string SerializeobjPath, SerializeParams p_ObjSerializeParam)
        {
            string funcName = "SeriliazeFailedObject";
            bool bFlag = false;
            // The pause flag is set before any check, so even an empty path leaves it true.
            m_IsPaused = true;
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bFormatter;
            Stream objStream = null; 
            bFormatter = null;
            try
            {
                bFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();

                // An empty path is refused with a log entry and false; the count is not changed.
                if (String.IsNullOrEmpty(SerializeobjPath))
                {
                    m_objLogFile.LogError("Office365Engine", funcName, "SerializeFilePath is null.");
                    return false;
                }
                if (!File.Exists(SerializeobjPath))
                {
                    //write mode first and then append mode while applying multi thread concept
                    objStream = File.Open(SerializeobjPath, FileMode.OpenOrCreate);
                }
                else
                {
                    // Append mode places each new object after the earlier ones, which
                    // DeSerializeObjects then reads back one Deserialize call at a time.
                    objStream = File.Open(SerializeobjPath, FileMode.Append);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("Office365Engine", funcName, ex);
            }
            try
            {
                // If opening failed, objStream is null and Serialize throws. The count goes up
                // only after a successful write, so it stays equal to the number of objects
                // written.
                bFormatter.Serialize(objStream, p_ObjSerializeParam);
                m_noOfSerItem++;
                bFlag = true;
                m_isItemSerialised = true;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("Office365Engine", funcName, ex);
            }
            finally
            {
                // Closing after every write flushes the object to disk, so the next open in append
                // mode starts after it.
                if (objStream != null)
                    objStream.Close();
            }
            return bFlag;
        }

        /// <summary>
        /// Asks DeSerializeObjects to stop before its next read. It returns false in every case, so
        /// the result tells nothing about success. Nothing in this class resets the flag, so later
        /// replays on the same instance stop at once.
        /// </summary>
        internal bool StopExportProcess()
        {
            string funcName = "StopExportProcess";
            bool bFlag = false;
            try
            {
                isExportStopped = true;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("Office365Engine", funcName, ex);
            }
            return bFlag;
        }
        #endregion
    }
}
