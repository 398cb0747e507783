/*
 * Copies one source appointment into a new Redemption appointment item created in a given folder,
 * then saves it and returns the blnResult flag that the save steps and the outer catch set. Plain
 * properties are copied first. Date values equal to DateTime.MinValue or DateTime.MaxValue are
 * skipped, and several other fields are guarded by range or emptiness checks. Ordinary and OLE
 * attachments are written to a file under m_strTempFolderPath, added from that file, and the file
 * is deleted; embedded items are handed to MapToRDOEmbeddedAttachmentObject. Recurrence is stored
 * either as raw named properties or through the item's recurrence pattern, and most paths end in a
 * save loop that retries on a full disk while DiskFullContinue allows it. COM objects obtained
 * along the way, including the folder passed in, are released before returning.
 */
using System;
using System.Security.Cryptography;
using TORTEZA.SysMessagingItems;
using TORTEZA;
using Redemption;
using System.IO;
using System.Windows.Forms;

namespace PSTWriter
{
    public partial class RedemptionWriter : PSTWriter
    {
        /// <summary>
        /// Creates one appointment in p_RdoFolder from p_AppointmentItem. It returns false when a
        /// save loop ends without a successful Save, or when an exception reaches the outer catch.
        /// Errors while copying properties, categories, reminders, single attachments and parts of
        /// the recurrence are logged or ignored and do not by themselves make the result false. The
        /// result starts as true, so a path that never calls Save also returns true.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool setProperties(AppointmentItem p_AppointmentItem, Redemption.RDOFolder p_RdoFolder)
        {
            // Passed as the method name in every log entry written here, so all errors from this
            // routine are grouped under one name in the log.
            const string m_strMethodName = "setProperties";

            // Every local starts as null so the finally block can tell which COM objects were
            // actually obtained before an exception.
            Redemption.RDOAppointmentItem objRedRDOAppointmentItem = null;
            Redemption.RDORecurrencePattern objRedRDORecurrencePattern = null;
            Redemption.RDOFolder objRedRDOFolder = null;
            Redemption.RDOAttachments objRedRDOAttachments = null;
            AppointmentItem objAppointmentItem = null;
            Recurrence objRecurrence = null;
            // Starts true. Only the save retry loops and the outer catch change it, so it reflects
            // the last save attempt or a fatal exception.
            bool blnResult = true;

            // The outer try/finally guarantees the item and folder releases at the end. The inner
            // try catches and logs anything the local handlers below let through.
            try
            {
                try
                {
                    // This is the same object the caller passed in, not a copy. The finally block
                    // releases it as well, which also affects the caller's reference.
                    objRedRDOFolder = p_RdoFolder;

                    objAppointmentItem = (AppointmentItem)p_AppointmentItem;

                    // Adds a new appointment to the folder's item collection, and every later step
                    // writes to it. If this call throws, the outer catch logs the error and
                    // returns false before any property is set.
                    objRedRDOAppointmentItem = (RDOAppointmentItem)objRedRDOFolder.Items.Add(Redemption.rdoItemType.olAppointmentItem);

                    // An exception anywhere in this block stops copying the remaining plain
                    // properties and is logged by the matching catch. The method then still goes
                    // on to attachments, recurrence and saving, so an item can be saved with only
                    // part of its properties filled.
                    try
                    {
                        // The message class is set explicitly, whatever the source item holds, so
                        // the stored item is always treated as an appointment.
                        objRedRDOAppointmentItem.MessageClass = "IPM.Appointment";

                        objRedRDOAppointmentItem.AlternateRecipientAllowed = objAppointmentItem.AlternateRecipientAllowed;

                        objRedRDOAppointmentItem.AutoForwarded = objAppointmentItem.AutoForwarded;

                        objRedRDOAppointmentItem.BCC = objAppointmentItem.BCC;

                        objRedRDOAppointmentItem.BillingInformation = objAppointmentItem.BillingInformation;

                        // The enum cast is by numeric value, so the source BusyStatus must use the
                        // same numbering as rdoBusyStatus for the meaning to carry over.
                        objRedRDOAppointmentItem.BusyStatus = (Redemption.rdoBusyStatus)objAppointmentItem.BusyStatus;

                        // Categories has its own try, so a failure here is logged and the rest of
                        // the property copy continues instead of jumping to the block's catch.
                        try
                        {
                            objRedRDOAppointmentItem.Categories = objAppointmentItem.Categories;
                        }
                        catch (Exception exp)
                        {
                            m_objLogFile.LogError("RedemptionWriter", m_strMethodName, "error in setting categories", exp);
                        }

                        // CC is set here from the source CC and may be replaced further down by
                        // OptionalAttendees or CC again, in the attendee step.
                        objRedRDOAppointmentItem.CC = objAppointmentItem.CC;

                        objRedRDOAppointmentItem.Companies = objAppointmentItem.Companies;

                        objRedRDOAppointmentItem.ConferenceServerAllowExternal = objAppointmentItem.ConferenceServerAllowExternal;

                        objRedRDOAppointmentItem.ConferenceServerPassword = objAppointmentItem.ConferenceServerPassword;

                        objRedRDOAppointmentItem.ConversationTopic = objAppointmentItem.ConversationTopic;

                        // DateTime.MinValue and DateTime.MaxValue mark an unset date in the
                        // source, so such values are not written and the new item keeps its own
                        // value. The same guard is applied to every date property below.
                        if (objAppointmentItem.DeferredDeliveryTime != DateTime.MaxValue && objAppointmentItem.DeferredDeliveryTime != DateTime.MinValue)
                        {
                            objRedRDOAppointmentItem.DeferredDeliveryTime = objAppointmentItem.DeferredDeliveryTime;
                        }

                        objRedRDOAppointmentItem.DeleteAfterSubmit = objAppointmentItem.DeleteAfterSubmit;

                        objRedRDOAppointmentItem.DownloadPictures = objAppointmentItem.DownloadPictures;

                        if (objAppointmentItem.EndInEndTimeZone != DateTime.MinValue && objAppointmentItem.EndInEndTimeZone != DateTime.MaxValue)
                        {
                            objRedRDOAppointmentItem.EndInEndTimeZone = objAppointmentItem.EndInEndTimeZone;
                        }

                        if (objAppointmentItem.EndUTC != DateTime.MinValue && objAppointmentItem.EndUTC != DateTime.MaxValue)
                        {
                            objRedRDOAppointmentItem.EndUTC = objAppointmentItem.EndUTC;
                        }

                        if (objAppointmentItem.FlagDueBy != DateTime.MinValue && objAppointmentItem.FlagDueBy != DateTime.MaxValue)
                        {
                            objRedRDOAppointmentItem.FlagDueBy = objAppointmentItem.FlagDueBy;
                        }

                        objRedRDOAppointmentItem.FlagIcon = objAppointmentItem.FlagIcon;

                        objRedRDOAppointmentItem.FlagRequest = objAppointmentItem.FlagRequest;

                        objRedRDOAppointmentItem.FlagStatus = objAppointmentItem.FlagStatus;

                        objRedRDOAppointmentItem.GlobalAppointmentID = objAppointmentItem.GlobalAppointmentID;

                        objRedRDOAppointmentItem.HidePaperClip = objAppointmentItem.HidePaperClip;

                        // BodyFormat is set before any body text. The three bodies follow in RTF,
                        // HTML, plain order, each written only when it is non-empty, so an empty
                        // source body never overwrites one already written.
                        objRedRDOAppointmentItem.BodyFormat = objAppointmentItem.BodyFormat;

                        if (!(string.IsNullOrEmpty((objAppointmentItem.RTFBody))))
                        {
                            objRedRDOAppointmentItem.RTFBody = objAppointmentItem.RTFBody;
                        }

                        if (!(string.IsNullOrEmpty(objAppointmentItem.HTMLBody)))
                        {
                            objRedRDOAppointmentItem.HTMLBody = objAppointmentItem.HTMLBody;
                        }

                        if (!(string.IsNullOrEmpty(objAppointmentItem.Body)))
                        {
                            objRedRDOAppointmentItem.Body = objAppointmentItem.Body;
                        }

                        // Only importance values 0 through 2 are copied. Anything else, for
                        // example 5 or -1, is skipped and the new item keeps its default
                        // importance.
                        if ((objAppointmentItem.Importance >= 0) && (objAppointmentItem.Importance <= 2))
                        {
                            objRedRDOAppointmentItem.Importance = objAppointmentItem.Importance;
                        }

                        objRedRDOAppointmentItem.InternetCodepage = objAppointmentItem.InternetCodepage;

                        objRedRDOAppointmentItem.IsOnlineMeeting = objAppointmentItem.IsOnlineMeeting;

                        objRedRDOAppointmentItem.Location = objAppointmentItem.Location;

                        // This is an enum cast by number, like BusyStatus, so the source numbering
                        // must match rdoMeetingStatus.
                        objRedRDOAppointmentItem.MeetingStatus = (Redemption.rdoMeetingStatus)objAppointmentItem.MeetingStatus;

                        objRedRDOAppointmentItem.MeetingWorkspaceURL = objAppointmentItem.MeetingWorkspaceURL;

                        objRedRDOAppointmentItem.Mileage = objAppointmentItem.Mileage;

                        objRedRDOAppointmentItem.NetMeetingAutoStart = objAppointmentItem.NetMeetingAutoStart;

                        objRedRDOAppointmentItem.NetMeetingDocPathName = objAppointmentItem.NetMeetingDocPathName;

                        objRedRDOAppointmentItem.NetMeetingOrganizerAlias = objAppointmentItem.NetMeetingOrganizerAlias;

                        objRedRDOAppointmentItem.NetMeetingServer = objAppointmentItem.NetMeetingServer;

                        // This is a numeric cast to rdoNetMeetingType, so the source value must
                        // use the same numbering.
                        objRedRDOAppointmentItem.NetMeetingType = (Redemption.rdoNetMeetingType)objAppointmentItem.NetMeetingType;

                        objRedRDOAppointmentItem.NetShowURL = objAppointmentItem.NetShowURL;

                        objRedRDOAppointmentItem.NoAging = objAppointmentItem.NoAging;

                        // OptionalAttendees is copied to its own property here and is reused below
                        // as a candidate value for CC.
                        objRedRDOAppointmentItem.OptionalAttendees = objAppointmentItem.OptionalAttendees;

                        objRedRDOAppointmentItem.OriginatorDeliveryReportRequested = objAppointmentItem.OriginatorDeliveryReportRequested;

                        objRedRDOAppointmentItem.ReadReceiptRequested = objAppointmentItem.ReadReceiptRequested;

                        objRedRDOAppointmentItem.ReceivedByEntryID = objAppointmentItem.ReceivedByEntryID;

                        objRedRDOAppointmentItem.ReceivedByName = objAppointmentItem.ReceivedByName;

                        objRedRDOAppointmentItem.ReceivedOnBehalfOfEntryID = objAppointmentItem.ReceivedOnBehalfOfEntryID;

                        objRedRDOAppointmentItem.ReceivedOnBehalfOfName = objAppointmentItem.ReceivedOnBehalfOfName;

                        // This uses the same unset-date guard; ReceivedTime is only written when
                        // it holds a real date.
                        if (objAppointmentItem.ReceivedTime != DateTime.MinValue && objAppointmentItem.ReceivedTime != DateTime.MaxValue)
                        {
                            objRedRDOAppointmentItem.ReceivedTime = objAppointmentItem.ReceivedTime;
                        }

                        objRedRDOAppointmentItem.RecipientReassignmentProhibited = objAppointmentItem.RecipientReassignmentProhibited;

                        // Reminder fields are copied only when the source has a reminder set. The
                        // empty catch means a failure on any one of them silently skips the rest
                        // of this block, with nothing logged.
                        if (objAppointmentItem.ReminderSet)
                        {
                            try
                            {
                                objRedRDOAppointmentItem.ReminderMinutesBeforeStart = objAppointmentItem.ReminderMinutesBeforeStart;

                                objRedRDOAppointmentItem.ReminderOverrideDefault = objAppointmentItem.ReminderOverrideDefault;

                                objRedRDOAppointmentItem.ReminderPlaySound = objAppointmentItem.ReminderPlaySound;

                                objRedRDOAppointmentItem.ReminderSet = objAppointmentItem.ReminderSet;

                                objRedRDOAppointmentItem.ReminderSoundFile = objAppointmentItem.ReminderSoundFile;

                                objRedRDOAppointmentItem.AllDayEvent = true;

                                if (objAppointmentItem.ReminderTime != DateTime.MinValue && objAppointmentItem.ReminderTime != DateTime.MaxValue)
                                    objRedRDOAppointmentItem.ReminderMinutesBeforeStart = objAppointmentItem.ReminderMinutesBeforeStart;
                            }
                            catch (Exception)
                            {
                            }
                        }

                        // ReplyTime follows the same unset-date rule as the other dates.
                        if (objAppointmentItem.ReplyTime != DateTime.MinValue && objAppointmentItem.ReplyTime != DateTime.MaxValue)
                        {
                            objRedRDOAppointmentItem.ReplyTime = objAppointmentItem.ReplyTime;
                        }

                        // A non-empty organizer is added as an originator-type recipient with
                        // address type SMTP and an empty display name. The returned recipient's
                        // Index is then used to reach the same recipient in the collection and set
                        // its flags field.
                        if (!(string.IsNullOrEmpty(objAppointmentItem.Organizer)))
                        {
                            Redemption.RDORecipient rdoRecipient = objRedRDOAppointmentItem.Recipients.AddEx(objAppointmentItem.Organizer, "",
                                                                        "SMTP", Redemption.rdoMailRecipientType.olOriginator);
                            // PR_RECIPIENT_FLAGS: sendable organizer
                            objRedRDOAppointmentItem.Recipients[rdoRecipient.Index].Fields[0x5FFD0003] = 3;
                        }

                        // RequiredAttendees fills To first, then a non-empty To replaces it, so To
                        // wins when both are present. For example, RequiredAttendees "a" and To
                        // "b" leaves To as "b", and if both are empty To is not touched here.
                        if (!(string.IsNullOrEmpty(objAppointmentItem.RequiredAttendees)))
                        {  
                            objRedRDOAppointmentItem.To = objAppointmentItem.RequiredAttendees;
                        }

                        if (!(string.IsNullOrEmpty(objAppointmentItem.To)))
                        {  
                           objRedRDOAppointmentItem.To = objAppointmentItem.To;
                        }

                        // CC follows the same pattern: OptionalAttendees first, then a non-empty
                        // CC replaces it. If both are empty, CC keeps the value assigned from the
                        // source CC earlier in the copy.
                        if (!(string.IsNullOrEmpty(objAppointmentItem.OptionalAttendees)))
                        {
                            objRedRDOAppointmentItem.CC = objAppointmentItem.OptionalAttendees;
                        }
                        
                        if (!(string.IsNullOrEmpty(objAppointmentItem.CC)))
                        {
                            objRedRDOAppointmentItem.CC = objAppointmentItem.CC;
                        }
                                     

                        objRedRDOAppointmentItem.Resources = objAppointmentItem.Resources;

                        objRedRDOAppointmentItem.ResponseRequested = objAppointmentItem.ResponseRequested;

                        objRedRDOAppointmentItem.SendAsICal = objAppointmentItem.SendAsICal;

                        objRedRDOAppointmentItem.SenderEmailAddress = objAppointmentItem.SenderEmailAddress;

                        objRedRDOAppointmentItem.SenderEmailType = objAppointmentItem.SenderEmailType;

                        objRedRDOAppointmentItem.SenderEntryID = objAppointmentItem.SenderEntryID;

                        objRedRDOAppointmentItem.SenderName = objAppointmentItem.SenderName;

                        // Sensitivity is copied, then overridden with 2 whenever IsPrivate is
                        // true, whatever the copied value was. For example, a copied value of 0
                        // with IsPrivate true ends as 2.
                        objRedRDOAppointmentItem.Sensitivity = objAppointmentItem.Sensitivity;
                        if (objAppointmentItem.IsPrivate)
                        {
                            objRedRDOAppointmentItem.Sensitivity = 2;
                        }

                        if (objAppointmentItem.SentOn != DateTime.MinValue && objAppointmentItem.SentOn != DateTime.MaxValue)
                        {
                            objRedRDOAppointmentItem.SentOn = objAppointmentItem.SentOn;
                        }

                        objRedRDOAppointmentItem.SentOnBehalfOfEmailAddress = objAppointmentItem.SentOnBehalfOfEmailAddress;

                        objRedRDOAppointmentItem.SentOnBehalfOfEmailType = objAppointmentItem.SentOnBehalfOfEmailType;

                        objRedRDOAppointmentItem.SentOnBehalfOfEntryID = objAppointmentItem.SentOnBehalfOfEntryID;

                        objRedRDOAppointmentItem.SentOnBehalfOfName = objAppointmentItem.SentOnBehalfOfName;

                        // The time-zone-specific start and UTC start are written before Start
                        // itself, each guarded against the unset-date markers.
                        if (objAppointmentItem.StartInStartTimeZone != DateTime.MinValue && objAppointmentItem.StartInStartTimeZone != DateTime.MaxValue)
                        {
                            objRedRDOAppointmentItem.StartInStartTimeZone = objAppointmentItem.StartInStartTimeZone;
                        }

                        if (objAppointmentItem.StartUTC != DateTime.MinValue && objAppointmentItem.StartUTC != DateTime.MaxValue)
                        {
                            objRedRDOAppointmentItem.StartUTC = objAppointmentItem.StartUTC;
                        }

                        // Start is written before End. Each one is skipped on the unset-date
                        // markers, leaving whatever the new item already holds for that field.
                        if (objAppointmentItem.Start != DateTime.MinValue && objAppointmentItem.Start != DateTime.MaxValue)
                        {
                            objRedRDOAppointmentItem.Start = objAppointmentItem.Start;
                        }

                        if (objAppointmentItem.End != DateTime.MinValue && objAppointmentItem.End != DateTime.MaxValue)
                        {
                            objRedRDOAppointmentItem.End = objAppointmentItem.End;
                        }
                        objRedRDOAppointmentItem.Duration = objRedRDOAppointmentItem.Duration;

                        // ClipStart and ClipEnd are written through the Fields indexer with
                        // named-property strings from the same property set used for the
                        // recurrence values below. Each is only written when it is a real date.
                        if (objAppointmentItem.ClipStart != DateTime.MinValue && objAppointmentItem.ClipStart != DateTime.MaxValue)
                        {
                            objRedRDOAppointmentItem.Fields["http://schemas.microsoft.com/mapi/id/{00062002-0000-0000-C000-000000000046}/82350040"] = objAppointmentItem.ClipStart;
                        }

                        if (objAppointmentItem.ClipEnd != DateTime.MinValue && objAppointmentItem.ClipEnd != DateTime.MaxValue)
                        {
                            objRedRDOAppointmentItem.Fields["http://schemas.microsoft.com/mapi/id/{00062002-0000-0000-C000-000000000046}/82360040"] = objAppointmentItem.ClipEnd;
                        }

                        // AllDayEvent is taken from the source after Start, End and the reminder
                        // block have run, so this source value is the one the item ends up with.
                        objRedRDOAppointmentItem.AllDayEvent = objAppointmentItem.AllDayEvent;

                        objRedRDOAppointmentItem.Subject = objAppointmentItem.Subject;

                        objRedRDOAppointmentItem.UnRead = objAppointmentItem.UnRead;

                        objRedRDOAppointmentItem.VotingOptions = objAppointmentItem.VotingOptions;

                        objRedRDOAppointmentItem.VotingResponse = objAppointmentItem.VotingResponse;
                    }
                    catch (Exception exp)
                    {
                        // The exception text is appended to the message and logged. Control falls
                        // through to the attachment step, and blnResult is not changed.
                        m_objLogFile.LogError("RedemptionWriter", m_strMethodName, " Exception : in Propert assigning" + exp);
                    }

                    // Attachments are processed one by one. A failure on one is logged by the
                    // loop's catch, and the loop moves on to the next, so one bad attachment stops
                    // neither the others nor the save.
                    if (objAppointmentItem.Attachments != null && objAppointmentItem.Attachments.Count > 0)
                    {
                        Redemption.RDOAttachment objRedRDOAttachment = null;
                        // The collection reference is fetched again inside each iteration and
                        // released in that iteration's finally, so it starts as null here.
                        objRedRDOAttachments = null;

                        for (int attNo = 0; attNo < objAppointmentItem.Attachments.Count; attNo++)
                        {
                            try
                            {
                                Attachment objAttachment = (Attachment)objAppointmentItem.Attachments[attNo];

                                if (objAttachment != null)
                                {
                                    // Non-embedded attachments and OLE attachments go through a
                                    // temp file. Only attachments that are embedded and not OLE
                                    // reach the MapToRDOEmbeddedAttachmentObject branch below.
                                    if (!(objAttachment.IsEmbeded == true) || objAttachment.IsOLEObject == true)
                                    {
                                        string strAttachFilePath = m_strTempFolderPath;
                                        // Null, carriage return and line feed characters are
                                        // removed from the attachment's FileName in place. The
                                        // cleaned name is therefore what the fallback chain and
                                        // the later Add calls see.
                                        if ((objAttachment.FileName != null))
                                        {
                                            objAttachment.FileName = objAttachment.FileName.Replace("\0", "");
                                            objAttachment.FileName = objAttachment.FileName.Replace("\r", "");
                                            objAttachment.FileName = objAttachment.FileName.Replace("\n", "");
                                        }

                                        // The name falls back from FileName to DisplayName, then
                                        // to Sys_Recovered plus Extension, then to Sys_Recovered
                                        // alone. The Extension value is appended directly with no
                                        // separator added, so an Extension of X with no other
                                        // names gives Sys_RecoveredX.
                                        string attachFileName = string.Empty;
                                        if (!string.IsNullOrEmpty(objAttachment.FileName))
                                        {
                                            attachFileName = objAttachment.FileName;
                                        }
                                        else if (!string.IsNullOrEmpty(objAttachment.DisplayName))
                                        {
                                            attachFileName = objAttachment.DisplayName;
                                        }
                                        else if (!string.IsNullOrEmpty(objAttachment.Extension))
                                        {
                                            attachFileName = "Sys_Recovered" + objAttachment.Extension;
                                        }
                                        else
                                        {
                                            attachFileName = "Sys_Recovered";
                                        }
                                        // removeInvalidChar is applied to whichever name was
                                        // chosen before it is used as part of a file path.
                                        attachFileName = removeInvalidChar(attachFileName);
                                        // All three branches append the same separator and cleaned
                                        // name to the temp folder path. The result is the temp
                                        // folder, then the directory separator, then
                                        // attachFileName.
                                        if (!string.IsNullOrEmpty(objAttachment.FileName))
                                        {
                                            strAttachFilePath = strAttachFilePath + Path.DirectorySeparatorChar + attachFileName;
                                        }
                                        else if (!string.IsNullOrEmpty(objAttachment.DisplayName))
                                        {
                                            strAttachFilePath = strAttachFilePath + Path.DirectorySeparatorChar + attachFileName;
                                        }
                                        else
                                        {
                                            strAttachFilePath = strAttachFilePath + Path.DirectorySeparatorChar + attachFileName;
                                        }
                                        // File.WriteAllBytes creates or overwrites the file at
                                        // that path with the attachment's bytes, so the Add call
                                        // below reads the content from disk.
                                        byte[] attachBytes = objAttachment.AsArray;
                                        File.WriteAllBytes(strAttachFilePath, attachBytes);

                                        objRedRDOAttachments = objRedRDOAppointmentItem.Attachments;

                                        // Non-OLE attachments are added by value at position
                                        // attNo, and OLE ones as OLE at the attachment's own
                                        // Position. Both pass the cleaned FileName, not the
                                        // sanitized attachFileName, as the last argument.
                                        if (!(objAttachment.IsOLEObject))
                                        {
                                            objRedRDOAttachment = objRedRDOAttachments.Add(strAttachFilePath,
                                                                                      Redemption.rdoAttachmentType.olByValue, attNo, objAttachment.FileName);
                                        }
                                        else if (objAttachment.IsOLEObject == true)
                                        {
                                            objRedRDOAttachment = objRedRDOAttachments.Add(strAttachFilePath,
                                                                                    Redemption.rdoAttachmentType.olOLE, objAttachment.Position, objAttachment.FileName);
                                        }
                                        // The new attachment is saved on its own before the temp
                                        // file is removed.
                                        objRedRDOAttachment.Save();


                                        // The temp file is only needed for the Add call, so it is
                                        // deleted once the attachment is saved. The Exists check
                                        // avoids an error if it is already gone.
                                        if (File.Exists(strAttachFilePath))
                                        {
                                            File.Delete(strAttachFilePath);
                                        }

                                    }
                                    else if (objAttachment.IsEmbeded == true)
                                    {
                                        // The helper takes the parent and the attachment variable
                                        // by ref, so the appointment is passed through an object
                                        // local that is cleared after the call. The first argument
                                        // names the parent kind.
                                        object objParentItem = objRedRDOAppointmentItem;
                                        MapToRDOEmbeddedAttachmentObject("torteza.sysmessagingitems.appointmentitem", ref objParentItem, ref objRedRDOAttachment, objAttachment);
                                        objParentItem = null;
                                    }
                                }

                                objAttachment = null;
                            }
                            catch (Exception exp)
                            {
                                // Logging here keeps one failed attachment from ending the loop;
                                // blnResult is not changed.
                                m_objLogFile.LogError("RedemptionWriter", m_strMethodName, "While adding attachment :: ", exp);
                            }
                            finally
                            {
                                // Runs on every iteration, success or failure, so the collection
                                // reference taken in that iteration is released before the next
                                // one fetches it again.
                                if (objRedRDOAttachments != null && System.Runtime.InteropServices.Marshal.IsComObject(objRedRDOAttachments))
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(objRedRDOAttachments);
                                    objRedRDOAttachments = null;
                                }
                            }
                        }

                        // The attachment variable is released once, after the loop has finished.
                        if (objRedRDOAttachment != null && System.Runtime.InteropServices.Marshal.IsComObject(objRedRDOAttachment))
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(objRedRDOAttachment);
                            objRedRDOAttachment = null;
                        }

                    }

                    // Recurring items take one of three routes. Raw recurrence data is used when
                    // RecurrenceState is non-null; otherwise a pattern is built from
                    // RecurrenceObject; when neither is present the item just gets a plain save.
                    if (objAppointmentItem.IsRecurring == true)
                    {
                        if (objAppointmentItem != null && objAppointmentItem.RecurrenceState != null)
                        {
                            try
                            {
                                // A positive RecurrenceType is written as-is, together with a
                                // boolean true in a second named property. Zero or a negative
                                // value leaves both unset. A failure is logged, and the next step
                                // still runs.
                                if (objAppointmentItem.RecurrenceType > 0)
                                {
                                    objRedRDOAppointmentItem.Fields["http://schemas.microsoft.com/mapi/id/{00062002-0000-0000-C000-000000000046}/82310003"] = objAppointmentItem.RecurrenceType;
                                    objRedRDOAppointmentItem.Fields["http://schemas.microsoft.com/mapi/id/{00062002-0000-0000-C000-000000000046}/8223000B"] = true;
                                }
                            }
                            catch (Exception exp)
                            {
                                m_objLogFile.LogInformation("Error in setting recurrence type");
                                m_objLogFile.LogError("RedemptionWriter", m_strMethodName, exp);
                            }
                            try
                            {

                                // RecurrenceState is non-null here but may be empty, and only a
                                // non-empty value is written, again setting the same boolean
                                // property to true. A failure is logged without stopping the save.
                                if (!string.IsNullOrEmpty(objAppointmentItem.RecurrenceState))
                                {
                                    objRedRDOAppointmentItem.Fields["http://schemas.microsoft.com/mapi/id/{00062002-0000-0000-C000-000000000046}/82160102"] = objAppointmentItem.RecurrenceState;
                                    objRedRDOAppointmentItem.Fields["http://schemas.microsoft.com/mapi/id/{00062002-0000-0000-C000-000000000046}/8223000B"] = true;
                                }
                            }
                            catch (Exception exp)
                            {
                                m_objLogFile.LogInformation("Error in setting recurrence state");
                                m_objLogFile.LogError("RedemptionWriter", m_strMethodName, exp);
                            }
                            // RecurrenceString has no local try, so a failure while writing it
                            // reaches the outer catch, which returns false and skips the save
                            // below.
                            if (!string.IsNullOrEmpty(objAppointmentItem.RecurrenceString))
                            {
                                objRedRDOAppointmentItem.Fields["http://schemas.microsoft.com/mapi/id/{00062002-0000-0000-C000-000000000046}/8232001F"] = objAppointmentItem.RecurrenceString;
                            }
                            // In this save retry loop, a successful Save sets true and exits. An
                            // exception whose message contains MAPI_E_NOT_ENOUGH_DISK raises the
                            // drive-full event, marks false, and loops back, so another Save is
                            // tried only if DiskFullContinue is still true. Any other exception is
                            // logged and ends the loop with false. If DiskFullContinue is false on
                            // entry, no Save is made and blnResult keeps its current value.
                            while (DiskFullContinue)
                            {
                                try
                                {
                                    objRedRDOAppointmentItem.Save();
                                    blnResult = true;
                                    break;
                                }
                                catch (Exception exp)
                                {
                                    // The full-disk case is recognised by text in the exception
                                    // message, not by the exception type. Other failures take the
                                    // log-and-stop branch.
                                    if (exp.Message.Contains("MAPI_E_NOT_ENOUGH_DISK"))
                                    {
                                        RaiseOnExportDriveFull();
                                    }
                                    else
                                    {
                                        m_objLogFile.LogError("RedemptionWriter", m_strMethodName, exp);
                                        blnResult = false;
                                        break;
                                    }
                                    // This is reached only after the drive-full event. If
                                    // DiskFullContinue is false at the next test, the loop ends
                                    // and the method returns false.
                                    blnResult = false;
                                }
                            }
                        }
                        else if (objAppointmentItem.RecurrenceObject != null)
                        {
                            // The pattern object comes from the new item itself. The switch fills
                            // it according to the source pattern kind, each case runs its own
                            // save, and the object is released after the switch.
                            objRedRDORecurrencePattern = objRedRDOAppointmentItem.GetRecurrencePattern();

                            objRecurrence = objAppointmentItem.RecurrenceObject;

                            // When a case's sub-object is null, daily and weekly still save with
                            // the pattern untouched, while monthly and yearly jump to the NONE
                            // case, which only saves. A pattern value outside the listed cases
                            // reaches default, where no Save call is made.
                            switch (objAppointmentItem.RecurrenceObject.RecurrencePattern)
                            {
                                case RecType.DAILY:
                                    // Errors in the daily pattern are swallowed by the empty
                                    // catch. The item is then still saved with whatever part of
                                    // the pattern was set before the failure.
                                    try
                                    {
                                        if (objRecurrence.DailyRecurrence != null)
                                        {
                                            objRedRDORecurrencePattern.RecurrenceType = Redemption.rdoRecurrenceType.rptDaily;

                                            // Interval is copied only when it is positive, so zero
                                            // or a negative value leaves the pattern's own
                                            // interval.
                                            if (objRecurrence.DailyRecurrence.Interval > 0)
                                            {
                                                objRedRDORecurrencePattern.Interval = objRecurrence.DailyRecurrence.Interval;
                                            }


                                            // Occurrences are accepted only from 1 to 999. For
                                            // example, 0 or 1000 is skipped and the pattern keeps
                                            // its own count.
                                            if ((objRecurrence.DailyRecurrence.Occurrence > 0) && (objRecurrence.DailyRecurrence.Occurrence < 1000))
                                            {
                                                objRedRDORecurrencePattern.Occurrences = objRecurrence.DailyRecurrence.Occurrence;
                                            }

                                            if (objRecurrence.RecurrenceStartDate != DateTime.MinValue && objRecurrence.RecurrenceStartDate != DateTime.MaxValue)
                                            {
                                                objRedRDORecurrencePattern.PatternStartDate = objRecurrence.RecurrenceStartDate;
                                            }

                                            // End kind precedence is EndBy first, then NoEndDate,
                                            // then EndAfter, and only the first flag that is true
                                            // is applied. With EndBy true, an unset end date means
                                            // no end setting is written at all.
                                            if (objRecurrence.DailyRecurrence.EndBy == true)
                                            {
                                                if (objRecurrence.RecurrenceEndDate != DateTime.MinValue && objRecurrence.RecurrenceEndDate != DateTime.MaxValue && objRecurrence.RecurrenceEndDate != DateTime.MinValue && objRecurrence.RecurrenceEndDate != DateTime.MaxValue)
                                                {
                                                    // When the end equals the start, 1 ms is added so
                                                    // the end falls strictly after the start. For
                                                    // example, start and end both at 09:00:00.000 give
                                                    // an end of 09:00:00.001.
                                                    if (objRecurrence.RecurrenceEndDate == objRecurrence.RecurrenceStartDate)
                                                    {
                                                        objRedRDORecurrencePattern.PatternEndDate = objRecurrence.RecurrenceEndDate.AddMilliseconds(1);
                                                    }
                                                    else
                                                    {
                                                        objRedRDORecurrencePattern.PatternEndDate = objRecurrence.RecurrenceEndDate;
                                                    }
                                                }
                                            }

                                            else if (objRecurrence.DailyRecurrence.NoEndDate == true)
                                            {
                                                objRedRDORecurrencePattern.PatternEndKind = rdoRecurrenceEndKind.endkindNoEndDate;
                                            }

                                            else if (objRecurrence.DailyRecurrence.EndAfter == true)
                                            {
                                                objRedRDORecurrencePattern.PatternEndKind = rdoRecurrenceEndKind.endkindAfterNOccurrences;
                                            }

                                            // EveryWeekDay sets the mask to Monday through Friday
                                            // combined. This is applied after the end settings and
                                            // replaces any mask the pattern held before.
                                            if (objRecurrence.DailyRecurrence.EveryWeekDay)
                                            {
                                                objRedRDORecurrencePattern.DayOfWeekMask = (int)(Redemption.rdoDaysOfWeek.dowMonday
                                                                                                   | Redemption.rdoDaysOfWeek.dowTuesday
                                                                                                   | Redemption.rdoDaysOfWeek.dowWednesday
                                                                                                   | Redemption.rdoDaysOfWeek.dowThursday
                                                                                                   | Redemption.rdoDaysOfWeek.dowFriday);
                                            }
                                        }
                                    }
                                    catch (Exception)
                                    {

                                    }
                                    // This is the same save retry loop as in the RecurrenceState
                                    // route. It runs even when the daily pattern code above
                                    // failed, because that failure was swallowed.
                                    while (DiskFullContinue)
                                    {
                                        try
                                        {
                                            objRedRDOAppointmentItem.Save();
                                            blnResult = true;
                                            break;
                                        }
                                        catch (Exception exp)
                                        {
                                            if (exp.Message.Contains("MAPI_E_NOT_ENOUGH_DISK"))
                                            {
                                                RaiseOnExportDriveFull();
                                            }
                                            else
                                            {
                                                m_objLogFile.LogError("RedemptionWriter", m_strMethodName, exp);
                                                blnResult = false;
                                                break;
                                            }
                                            blnResult = false;
                                        }
                                    }
                                    break;

                                case RecType.WEEKLY:
                                    // Unlike the daily case, this block has no try. An exception
                                    // while filling the weekly pattern reaches the outer catch,
                                    // which sets false and skips the save.
                                    if (objAppointmentItem.RecurrenceObject.WeeklyRecurrence != null)
                                    {
                                        objRedRDORecurrencePattern.RecurrenceType = Redemption.rdoRecurrenceType.rptWeekly;

                                        if (objRecurrence.WeeklyRecurrence.Interval > 0)
                                        {
                                            objRedRDORecurrencePattern.Interval = objRecurrence.WeeklyRecurrence.Interval;
                                        }


                                        // The same 1 to 999 bound on Occurrences applies as in the
                                        // daily case.
                                        if ((objRecurrence.WeeklyRecurrence.Occurrence > 0) && (objRecurrence.WeeklyRecurrence.Occurrence < 1000))
                                        {
                                            objRedRDORecurrencePattern.Occurrences = objRecurrence.WeeklyRecurrence.Occurrence;
                                        }

                                        if (objRecurrence.RecurrenceStartDate != DateTime.MinValue && objRecurrence.RecurrenceStartDate != DateTime.MaxValue)
                                        {
                                            objRedRDORecurrencePattern.PatternStartDate = objRecurrence.RecurrenceStartDate;
                                        }

                                        // The same end precedence applies: EndBy, then NoEndDate,
                                        // then EndAfter. An end equal to the start again gets 1 ms
                                        // added.
                                        if (objRecurrence.WeeklyRecurrence.EndBy == true)
                                        {
                                            if (objRecurrence.RecurrenceEndDate != DateTime.MinValue && objRecurrence.RecurrenceEndDate != DateTime.MaxValue)
                                            {
                                                if (objRecurrence.RecurrenceEndDate == objRecurrence.RecurrenceStartDate)
                                                {
                                                    objRedRDORecurrencePattern.PatternEndDate = objRecurrence.RecurrenceEndDate.AddMilliseconds(1);
                                                }
                                                else
                                                {
                                                    objRedRDORecurrencePattern.PatternEndDate = objRecurrence.RecurrenceEndDate;
                                                }
                                            }
                                        }

                                        else if (objRecurrence.WeeklyRecurrence.NoEndDate == true)
                                        {
                                            objRedRDORecurrencePattern.PatternEndKind = rdoRecurrenceEndKind.endkindNoEndDate;
                                        }

                                        else if (objRecurrence.WeeklyRecurrence.EndAfter == true)
                                        {
                                            objRedRDORecurrencePattern.PatternEndKind = rdoRecurrenceEndKind.endkindAfterNOccurrences;
                                        }

                                        // A WeekDaysInNumber from 1 to 127 is used directly as the
                                        // day mask, seven bits with one per day. For example, 3
                                        // sets two day flags. A value outside that range falls
                                        // back to parsing the WeekDays text.
                                        if ((objRecurrence.WeeklyRecurrence.WeekDaysInNumber > 0) && (objRecurrence.WeeklyRecurrence.WeekDaysInNumber < 128))
                                        {
                                            objRedRDORecurrencePattern.DayOfWeekMask = objRecurrence.WeeklyRecurrence.WeekDaysInNumber;
                                        }
                                        else if (!string.IsNullOrEmpty(objRecurrence.WeeklyRecurrence.WeekDays))
                                        {
                                            // WeekDays is a semicolon list where 0 is Sunday and 1
                                            // to 6 are Monday to Saturday. Each recognised token
                                            // is ORed into the mask and anything else is ignored,
                                            // so "1;3;5" gives Monday, Wednesday and Friday. The
                                            // mask is not cleared first, so these flags add to
                                            // whatever the pattern already held.
                                            string[] strWeekDays = objRecurrence.WeeklyRecurrence.WeekDays.Split(';');

                                            foreach (string strDay in strWeekDays)
                                            {
                                                switch (strDay)
                                                {
                                                    case "1":
                                                        objRedRDORecurrencePattern.DayOfWeekMask |= (int)rdoDaysOfWeek.dowMonday;
                                                        break;
                                                    case "2":
                                                        objRedRDORecurrencePattern.DayOfWeekMask |= (int)rdoDaysOfWeek.dowTuesday;
                                                        break;
                                                    case "3":
                                                        objRedRDORecurrencePattern.DayOfWeekMask |= (int)rdoDaysOfWeek.dowWednesday;
                                                        break;
                                                    case "4":
                                                        objRedRDORecurrencePattern.DayOfWeekMask |= (int)rdoDaysOfWeek.dowThursday;
                                                        break;
                                                    case "5":
                                                        objRedRDORecurrencePattern.DayOfWeekMask |= (int)rdoDaysOfWeek.dowFriday;
                                                        break;
                                                    case "6":
                                                        objRedRDORecurrencePattern.DayOfWeekMask |= (int)rdoDaysOfWeek.dowSaturday;
                                                        break;
                                                    case "0":
                                                        objRedRDORecurrencePattern.DayOfWeekMask |= (int)rdoDaysOfWeek.dowSunday;
                                                        break;
                                                    default:
                                                        break;
                                                }
                                            }
                                        }
                                    }
                                    // This is the weekly save retry loop, with the same full-disk
                                    // and error handling as the others. It also runs when
                                    // WeeklyRecurrence was null.
                                    while (DiskFullContinue)
                                    {
                                        try
                                        {
                                            objRedRDOAppointmentItem.Save();
                                            blnResult = true;
                                            break;

                                        }
                                        catch (Exception exp)
                                        {
                                            if (exp.Message.Contains("MAPI_E_NOT_ENOUGH_DISK"))
                                            {
                                                RaiseOnExportDriveFull();
                                            }
                                            else
                                            {
                                                m_objLogFile.LogError("RedemptionWriter", m_strMethodName, exp);
                                                blnResult = false;
                                                break;
                                            }
                                            blnResult = false;
                                        }
                                    }
                                    break;

                                case RecType.MONTHLY:
                                    // A null MonthlyRecurrence jumps to the NONE case at the
                                    // bottom of this if, which saves the item with the pattern
                                    // untouched.
                                    if (objAppointmentItem.RecurrenceObject.MonthlyRecurrence != null)
                                    {
                                        // ABSOLUTE means a fixed day of the month. Any other
                                        // subtype is treated as the nth-weekday form in the else
                                        // branch.
                                        if (objRecurrence.MonthlyRecurrence.RecSubType == RecSubType.ABSOLUTE)
                                        {
                                            objRedRDORecurrencePattern.RecurrenceType = Redemption.rdoRecurrenceType.rptMonthly;
                                            if (!string.IsNullOrEmpty(objRecurrence.MonthlyRecurrence.DayOfMonth))
                                            {
                                                // Each token is converted and assigned in turn, so
                                                // only the last one remains; for example, "5;20"
                                                // leaves DayOfMonth at 20. A non-numeric token makes
                                                // Convert.ToInt32 throw, and with no local try here
                                                // that reaches the outer catch and skips the save.
                                                string[] strDayOfMonth = objRecurrence.MonthlyRecurrence.DayOfMonth.Split(';');
                                                foreach (string strDay in strDayOfMonth)
                                                {
                                                    objRedRDORecurrencePattern.DayOfMonth = Convert.ToInt32(strDay);
                                                }
                                            }

                                            // Interval and Occurrences are copied here without the
                                            // positive and below-1000 checks used in the other
                                            // cases.
                                            objRedRDORecurrencePattern.Interval = objRecurrence.MonthlyRecurrence.Interval;
                                            objRedRDORecurrencePattern.Occurrences = objRecurrence.MonthlyRecurrence.Occurrence;
                                            if (objRecurrence.RecurrenceStartDate != DateTime.MinValue && objRecurrence.RecurrenceStartDate != DateTime.MaxValue)
                                            {
                                                objRedRDORecurrencePattern.PatternStartDate = objRecurrence.RecurrenceStartDate;
                                            }

                                            // Only NoEndDate decides the end here. When it is
                                            // false, the end date is applied under the same
                                            // unset-date and equal-to-start rules; when it is
                                            // true, NoEndDate is set on the pattern. EndBy and
                                            // EndAfter are not read in this branch.
                                            if (!objRecurrence.MonthlyRecurrence.NoEndDate)
                                            {
                                                if (objRecurrence.RecurrenceEndDate != DateTime.MinValue && objRecurrence.RecurrenceEndDate != DateTime.MaxValue)
                                                {
                                                    if (objRecurrence.RecurrenceEndDate == objRecurrence.RecurrenceStartDate)
                                                    {
                                                        objRedRDORecurrencePattern.PatternEndDate = objRecurrence.RecurrenceEndDate.AddMilliseconds(1);
                                                    }
                                                    else
                                                    {
                                                        objRedRDORecurrencePattern.PatternEndDate = objRecurrence.RecurrenceEndDate;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                objRedRDORecurrencePattern.NoEndDate = true;
                                            }
                                            // This save loop sits inside the ABSOLUTE branch, so
                                            // the save happens after all monthly fields have been
                                            // set.
                                            while (DiskFullContinue)
                                            {
                                                try
                                                {
                                                    objRedRDOAppointmentItem.Save();
                                                    blnResult = true;
                                                    break;
                                                }
                                                catch (Exception exp)
                                                {
                                                    if (exp.Message.Contains("MAPI_E_NOT_ENOUGH_DISK"))
                                                    {
                                                        RaiseOnExportDriveFull();
                                                    }
                                                    else
                                                    {
                                                        m_objLogFile.LogError("RedemptionWriter", m_strMethodName, exp);
                                                        blnResult = false;
                                                        break;
                                                    }
                                                    blnResult = false;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // The nth-weekday form has its own try. An exception
                                            // is logged with the relative tag, and the method goes
                                            // on to release the pattern; if the failure came
                                            // before the save, blnResult keeps its value and no
                                            // Save is made.
                                            try
                                            {


                                                // rptMonthNth combines the Instance set below with
                                                // the day mask to pick, for example, the second
                                                // Tuesday of the month.
                                                objRedRDORecurrencePattern.RecurrenceType = Redemption.rdoRecurrenceType.rptMonthNth;

                                                if (objRecurrence.MonthlyRecurrence.Interval > 0)
                                                {
                                                    objRedRDORecurrencePattern.Interval = objRecurrence.MonthlyRecurrence.Interval;
                                                }

                                                // Occurrences have the same 1 to 999 bound as the
                                                // daily, weekly and yearly cases.
                                                if (objRecurrence.MonthlyRecurrence.Occurrence > 0 && objRecurrence.MonthlyRecurrence.Occurrence < 1000)
                                                {
                                                    objRedRDORecurrencePattern.Occurrences = objRecurrence.MonthlyRecurrence.Occurrence;
                                                }

                                                if (objRecurrence.RecurrenceStartDate != DateTime.MinValue && objRecurrence.RecurrenceStartDate != DateTime.MaxValue)
                                                {
                                                    objRedRDORecurrencePattern.PatternStartDate = objRecurrence.RecurrenceStartDate;
                                                }

                                                // The end precedence is EndBy, then NoEndDate, then
                                                // EndAfter, as in the weekly case.
                                                if (objRecurrence.MonthlyRecurrence.EndBy == true)
                                                {
                                                    if (objRecurrence.RecurrenceEndDate != DateTime.MinValue && objRecurrence.RecurrenceEndDate != DateTime.MaxValue)
                                                    {
                                                        if (objRecurrence.RecurrenceEndDate == objRecurrence.RecurrenceStartDate)
                                                        {
                                                            objRedRDORecurrencePattern.PatternEndDate = objRecurrence.RecurrenceEndDate.AddMilliseconds(1);
                                                        }
                                                        else
                                                        {
                                                            objRedRDORecurrencePattern.PatternEndDate = objRecurrence.RecurrenceEndDate;
                                                        }
                                                    }
                                                }

                                                else if (objRecurrence.MonthlyRecurrence.NoEndDate == true)
                                                {
                                                    objRedRDORecurrencePattern.PatternEndKind = rdoRecurrenceEndKind.endkindNoEndDate;
                                                }

                                                else if (objRecurrence.MonthlyRecurrence.EndAfter == true)
                                                {
                                                    objRedRDORecurrencePattern.PatternEndKind = rdoRecurrenceEndKind.endkindAfterNOccurrences;
                                                }

                                                // The mask rule is the same as for weekly: 1 to 127
                                                // is used directly, otherwise the Week_Day text is
                                                // parsed.
                                                if ((objRecurrence.MonthlyRecurrence.WeekDaysInNumber > 0) && (objRecurrence.MonthlyRecurrence.WeekDaysInNumber < 128))
                                                {
                                                    objRedRDORecurrencePattern.DayOfWeekMask = objRecurrence.MonthlyRecurrence.WeekDaysInNumber;
                                                }
                                                else if (!string.IsNullOrEmpty(objRecurrence.MonthlyRecurrence.Week_Day))
                                                {
                                                    // Week_Day uses the same semicolon format as
                                                    // WeekDays, with 0 for Sunday and 1 to 6 for Monday
                                                    // to Saturday, and unknown tokens ignored.
                                                    string[] strWeekDays = objRecurrence.MonthlyRecurrence.Week_Day.Split(';');

                                                    // The mask is cleared before the OR loop so the
                                                    // parsed days replace the pattern's existing mask
                                                    // instead of adding to it. For example, "2" alone
                                                    // gives only Tuesday.
                                                    objRedRDORecurrencePattern.DayOfWeekMask = 0;
                                                    foreach (string strDay in strWeekDays)
                                                    {
                                                        switch (strDay)
                                                        {
                                                            case "1":
                                                                objRedRDORecurrencePattern.DayOfWeekMask |= (int)rdoDaysOfWeek.dowMonday;
                                                                break;
                                                            case "2":
                                                                objRedRDORecurrencePattern.DayOfWeekMask |= (int)rdoDaysOfWeek.dowTuesday;
                                                                break;
                                                            case "3":
                                                                objRedRDORecurrencePattern.DayOfWeekMask |= (int)rdoDaysOfWeek.dowWednesday;
                                                                break;
                                                            case "4":
                                                                objRedRDORecurrencePattern.DayOfWeekMask |= (int)rdoDaysOfWeek.dowThursday;
                                                                break;
                                                            case "5":
                                                                objRedRDORecurrencePattern.DayOfWeekMask |= (int)rdoDaysOfWeek.dowFriday;
                                                                break;
                                                            case "6":
                                                                objRedRDORecurrencePattern.DayOfWeekMask |= (int)rdoDaysOfWeek.dowSaturday;
                                                                break;
                                                            case "0":
                                                                objRedRDORecurrencePattern.DayOfWeekMask |= (int)rdoDaysOfWeek.dowSunday;
                                                                break;
                                                            default:
                                                                break;
                                                        }
                                                    }
                                                }
                                                // A Week from 1 to 5 becomes the instance within the
                                                // month; other values leave the instance as it was.
                                                if (objRecurrence.MonthlyRecurrence.Week > 0 && objRecurrence.MonthlyRecurrence.Week < 6)
                                                    objRedRDORecurrencePattern.Instance = objRecurrence.MonthlyRecurrence.Week;
                                                // The save runs inside this branch's try, so an
                                                // unexpected exception from it lands in the relative
                                                // catch below rather than the outer one.
                                                while (DiskFullContinue)
                                                {
                                                    try
                                                    {
                                                        objRedRDOAppointmentItem.Save();
                                                        blnResult = true;
                                                        break;
                                                    }
                                                    catch (Exception exp)
                                                    {
                                                        if (exp.Message.Contains("MAPI_E_NOT_ENOUGH_DISK"))
                                                        {
                                                            RaiseOnExportDriveFull();
                                                        }
                                                        else
                                                        {
                                                            m_objLogFile.LogError("RedemptionWriter", m_strMethodName, exp);
                                                            blnResult = false;
                                                            break;
                                                        }
                                                        blnResult = false;
                                                    }
                                                }
                                            }
                                            catch (Exception exp)
                                            {
                                                m_objLogFile.LogError("RedemptionWriter", m_strMethodName, " Exception(relative) :" + exp);
                                            }
                                        }
                                    }
                                    else
                                        goto case RecType.NONE;
                                    break;

                                case RecType.YEARLY:
                                    // A null YearlyRecurrence jumps to the NONE case, which only
                                    // saves.
                                    if (objAppointmentItem.RecurrenceObject.YearlyRecurrence != null)
                                    {
                                        // RecurrenceType is first set to yearly. The subtype check
                                        // further down may switch it to the nth form after the
                                        // interval, count and end settings are applied.
                                        objRedRDORecurrencePattern.RecurrenceType = Redemption.rdoRecurrenceType.rptYearly;

                                        if (objRecurrence.YearlyRecurrence.Interval > 0)
                                        {
                                            objRedRDORecurrencePattern.Interval = objRecurrence.YearlyRecurrence.Interval;
                                        }

                                        if ((objRecurrence.YearlyRecurrence.Occurrence > 0) && (objRecurrence.YearlyRecurrence.Occurrence < 1000))
                                        {
                                            objRedRDORecurrencePattern.Occurrences = objRecurrence.YearlyRecurrence.Occurrence;
                                        }

                                        if (objRecurrence.RecurrenceStartDate != DateTime.MinValue && objRecurrence.RecurrenceStartDate != DateTime.MaxValue)
                                        {
                                            objRedRDORecurrencePattern.PatternStartDate = objRecurrence.RecurrenceStartDate;
                                        }

                                        // The same end rules as the other cases apply: EndBy, then
                                        // NoEndDate, then EndAfter, with 1 ms added when the end
                                        // equals the start.
                                        if (objRecurrence.YearlyRecurrence.EndBy == true)
                                        {
                                            if (objRecurrence.RecurrenceEndDate != DateTime.MinValue && objRecurrence.RecurrenceEndDate != DateTime.MaxValue)
                                            {
                                                if (objRecurrence.RecurrenceEndDate == objRecurrence.RecurrenceStartDate)
                                                {
                                                    objRedRDORecurrencePattern.PatternEndDate = objRecurrence.RecurrenceEndDate.AddMilliseconds(1);
                                                }
                                                else
                                                {
                                                    objRedRDORecurrencePattern.PatternEndDate = objRecurrence.RecurrenceEndDate;
                                                }
                                            }
                                        }

                                        else if (objRecurrence.YearlyRecurrence.NoEndDate == true)
                                        {
                                            objRedRDORecurrencePattern.PatternEndKind = rdoRecurrenceEndKind.endkindNoEndDate;
                                        }

                                        else if (objRecurrence.YearlyRecurrence.EndAfter == true)
                                        {
                                            objRedRDORecurrencePattern.PatternEndKind = rdoRecurrenceEndKind.endkindAfterNOccurrences;
                                        }

                                        // ABSOLUTE keeps the yearly type and sets only the month.
                                        // Any other subtype switches to rptYearNth and sets both
                                        // the instance and the day mask.
                                        if (objRecurrence.YearlyRecurrence.RecSubType == RecSubType.ABSOLUTE)
                                        {
                                            objRedRDORecurrencePattern.RecurrenceType = rdoRecurrenceType.rptYearly;

                                            // Only months 1 to 12 are written; other values leave
                                            // the pattern's month unchanged.
                                            if (objRecurrence.YearlyRecurrence.MonthOfYearEnum > 0 && (int)objRecurrence.YearlyRecurrence.MonthOfYearEnum <= 12)
                                            {
                                                objRedRDORecurrencePattern.MonthOfYear = (int)objRecurrence.YearlyRecurrence.MonthOfYearEnum;
                                            }
                                        }
                                        else
                                        {
                                            // week starts at 1, so a WeekEnum outside the five
                                            // listed values gives the first-week instance. LAST
                                            // maps to 5.
                                            int week = 1;

                                            objRedRDORecurrencePattern.RecurrenceType = rdoRecurrenceType.rptYearNth;

                                            switch (objRecurrence.YearlyRecurrence.WeekEnum)
                                            {
                                                case Weeks.FIRST:
                                                    week = 1;
                                                    break;
                                                case Weeks.SECOND:
                                                    week = 2;
                                                    break;
                                                case Weeks.THIRD:
                                                    week = 3;
                                                    break;
                                                case Weeks.FOURTH:
                                                    week = 4;
                                                    break;
                                                case Weeks.LAST:
                                                    week = 5;
                                                    break;
                                            }
                                            objRedRDORecurrencePattern.Instance = Convert.ToInt32(week);

                                            // A single day sets one flag, while WEEKDAYS,
                                            // WEEKEND_DAYS and ANY_DAY set combined masks. An
                                            // unlisted value leaves the mask unchanged. Each case
                                            // assigns rather than ORs, so earlier mask bits are
                                            // replaced.
                                            switch (objRecurrence.YearlyRecurrence.WeekDaysEnum)
                                            {
                                                case WeekDays.Sunday:
                                                    objRedRDORecurrencePattern.DayOfWeekMask = (int)rdoDaysOfWeek.dowSunday;
                                                    break;
                                                case WeekDays.Monday:
                                                    objRedRDORecurrencePattern.DayOfWeekMask = (int)rdoDaysOfWeek.dowMonday;
                                                    break;
                                                case WeekDays.Tuesday:
                                                    objRedRDORecurrencePattern.DayOfWeekMask = (int)rdoDaysOfWeek.dowTuesday;
                                                    break;
                                                case WeekDays.Wednesday:
                                                    objRedRDORecurrencePattern.DayOfWeekMask = (int)rdoDaysOfWeek.dowWednesday;
                                                    break;
                                                case WeekDays.Thursday:
                                                    objRedRDORecurrencePattern.DayOfWeekMask = (int)rdoDaysOfWeek.dowThursday;
                                                    break;
                                                case WeekDays.Friday:
                                                    objRedRDORecurrencePattern.DayOfWeekMask = (int)rdoDaysOfWeek.dowFriday;
                                                    break;
                                                case WeekDays.Saturday:
                                                    objRedRDORecurrencePattern.DayOfWeekMask = (int)rdoDaysOfWeek.dowSaturday;
                                                    break;
                                                case WeekDays.WEEKDAYS:
                                                    objRedRDORecurrencePattern.DayOfWeekMask = (int)(rdoDaysOfWeek.dowMonday | rdoDaysOfWeek.dowTuesday | rdoDaysOfWeek.dowWednesday | rdoDaysOfWeek.dowThursday | rdoDaysOfWeek.dowFriday);
                                                    break;
                                                case WeekDays.WEEKEND_DAYS:
                                                    objRedRDORecurrencePattern.DayOfWeekMask = (int)(rdoDaysOfWeek.dowSunday | rdoDaysOfWeek.dowSaturday);
                                                    break;
                                                case WeekDays.ANY_DAY:
                                                    objRedRDORecurrencePattern.DayOfWeekMask = (int)(rdoDaysOfWeek.dowSunday | rdoDaysOfWeek.dowMonday | rdoDaysOfWeek.dowTuesday | rdoDaysOfWeek.dowWednesday | rdoDaysOfWeek.dowThursday | rdoDaysOfWeek.dowFriday | rdoDaysOfWeek.dowSaturday);
                                                    break;
                                                default:
                                                    break;
                                            }
                                        }
                                        // This is the yearly save retry loop; it runs for both the
                                        // absolute and the nth forms. Like the weekly case, the
                                        // yearly block has no local try, so an earlier exception
                                        // goes to the outer catch instead.
                                        while (DiskFullContinue)
                                        {
                                            try
                                            {
                                                objRedRDOAppointmentItem.Save();
                                                blnResult = true;
                                                break;

                                            }
                                            catch (Exception exp)
                                            {
                                                if (exp.Message.Contains("MAPI_E_NOT_ENOUGH_DISK"))
                                                {
                                                    RaiseOnExportDriveFull();
                                                }
                                                else
                                                {
                                                    m_objLogFile.LogError("RedemptionWriter", m_strMethodName, exp);
                                                    blnResult = false;
                                                    break;
                                                }
                                                blnResult = false;
                                            }
                                        }
                                    }
                                    else
                                        goto case RecType.NONE;
                                    break;

                                // This case is reached directly or by goto from the monthly and
                                // yearly cases when their sub-object is null. It saves the item
                                // with the pattern untouched.
                                case RecType.NONE:
                                    while (DiskFullContinue)
                                    {
                                        try
                                        {
                                            objRedRDOAppointmentItem.Save();
                                            blnResult = true;
                                            break;
                                        }
                                        catch (Exception exp)
                                        {
                                            if (exp.Message.Contains("MAPI_E_NOT_ENOUGH_DISK"))
                                            {
                                                RaiseOnExportDriveFull();
                                            }
                                            else
                                            {
                                                m_objLogFile.LogError("RedemptionWriter", m_strMethodName, exp);
                                                blnResult = false;
                                                break;
                                            }
                                            blnResult = false;
                                        }
                                    }
                                    break;

                                // No Save call is made on this path, and blnResult stays true.
                                default:
                                    break;
                            }

                            // The pattern object taken from the item is released after the switch,
                            // whichever case ran.
                            if (objRedRDORecurrencePattern != null && System.Runtime.InteropServices.Marshal.IsComObject(objRedRDORecurrencePattern))
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(objRedRDORecurrencePattern);
                                objRedRDORecurrencePattern = null;
                            }                            
                        }
                        else
                        {
                            // This is a recurring item with neither RecurrenceState nor
                            // RecurrenceObject. It is saved with only the plain properties and
                            // attachments.
                            while (DiskFullContinue)
                            {
                                try
                                {
                                    objRedRDOAppointmentItem.Save();
                                    blnResult = true;
                                    break;

                                }
                                catch (Exception exp)
                                {
                                    if (exp.Message.Contains("MAPI_E_NOT_ENOUGH_DISK"))
                                    {
                                        RaiseOnExportDriveFull();
                                    }
                                    else
                                    {
                                        m_objLogFile.LogError("RedemptionWriter", m_strMethodName, exp);
                                        blnResult = false;
                                        break;
                                    }
                                    blnResult = false;
                                }
                            }
                        }
                    }
                    else
                    {
                        // This is a non-recurring item. It goes through the same save retry loop,
                        // with no recurrence data written.
                        while (DiskFullContinue)
                        {
                            try
                            {
                                objRedRDOAppointmentItem.Save();
                                blnResult = true;
                                break;

                            }
                            catch (Exception exp)
                            {
                                if (exp.Message.Contains("MAPI_E_NOT_ENOUGH_DISK"))
                                {
                                    RaiseOnExportDriveFull();
                                }
                                else
                                {
                                    m_objLogFile.LogError("RedemptionWriter", m_strMethodName, exp);
                                    blnResult = false;
                                    break;
                                }
                                blnResult = false;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any exception not handled by an inner catch ends up here. It marks the whole
                    // call as failed, and whatever save step followed it is skipped.
                    blnResult = false;
                    m_objLogFile.LogError("RedemptionWriter", m_strMethodName, " Exception :" + ex);
                }
            }
            finally
            {
                // This runs on every path, including exceptions, and releases the appointment item
                // this method created, if one was obtained.
                if (objRedRDOAppointmentItem != null && System.Runtime.InteropServices.Marshal.IsComObject(objRedRDOAppointmentItem))
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(objRedRDOAppointmentItem);
                    objRedRDOAppointmentItem = null;
                }
                // objRedRDOFolder is the same object as p_RdoFolder, so this release applies to
                // the reference the caller passed in as well.
                if (objRedRDOFolder != null && System.Runtime.InteropServices.Marshal.IsComObject(objRedRDOFolder))
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(objRedRDOFolder);
                    objRedRDOFolder = null;
                }
            }
            // The result is true after a successful save or on paths that never saved. It is false
            // after a failed save or an exception in the outer catch.
            return blnResult;
        }
    }
}
