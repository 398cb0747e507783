/*
 * Supports writing message, contact, task, journal, note and appointment items out as text. It
 * does this with ordered lists of item property names, codes turned into priority words, joined
 * attachment names, file names made valid and unique on disk, and HTML or RTF bodies converted to
 * plain text. Only the constructor sets shared state: it fills the property lists before any
 * caller reads them. All other methods work only on their arguments. Failures are logged with
 * their stack trace to Message.m_objLogger and absorbed, so callers get a fallback value, not an
 * exception.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using TORTEZA.SysMessagingItems;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
namespace TxtWriter
{
    /// <summary>
    /// Stateless text and path helpers plus the per-item-kind property name lists that the
    /// constructor builds.
    /// </summary>
    public class Helper
    {
        #region Class Constants

        public const string CLASS_NAME = "Helper";

        #endregion
        #region Public Variables
        /// <summary>
        /// Each list holds property names in insertion order; List&lt;string&gt; keeps that order
        /// and allows repeated entries.
        /// </summary>
        internal List<string> m_ObjMailList = null;
        internal List<string> m_ObjAppointmentList = null;
        internal List<string> m_ObjJournalList = null;
        internal List<string> m_ObjContactList = null;
        internal List<string> m_ObjNotesList = null;
        internal List<string> m_ObjTaskList = null;
        #endregion

        #region constructor
        /// <summary>
        /// NoInlining, used on every method here, keeps the method out of the JIT's inlining, so it
        /// stays a separate frame in the stack traces the catch blocks log.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Helper()
        {
            // Each initializer builds a brand-new list for its own field and reads no other field,
            // so these calls can run in any order.
            initializeAppointmentList();
            initializeJournalList();
            initializeContactList();
            initializeNotesList();
            initializeTaskList();
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private void initializeTaskList()
        {
            // Only used to build the log label in the catch block below.
            string METHOD_NAME = "initializeTaskList";

            try
            {
                // A fresh list replaces whatever the field held, so calling this again never
                // appends duplicates to an old list.
                m_ObjTaskList = new List<string>();

                // Sender and recipient fields come first, the same lead-in the notes, journal and
                // appointment lists use.
                m_ObjTaskList.Add("SenderEmailAddress");
                m_ObjTaskList.Add("SentOn");
                m_ObjTaskList.Add("To");
                m_ObjTaskList.Add("CC");
                m_ObjTaskList.Add("BCC");
                m_ObjTaskList.Add("Subject");
                m_ObjTaskList.Add("StartDate");
                m_ObjTaskList.Add("DueDate");
                m_ObjTaskList.Add("Status");
                m_ObjTaskList.Add("Priority");
                m_ObjTaskList.Add("PercentComplete");
                m_ObjTaskList.Add("TotalWork");
                m_ObjTaskList.Add("ActualWork");
                m_ObjTaskList.Add("ReminderTime");
                m_ObjTaskList.Add("Owner");
                m_ObjTaskList.Add("BillingInformation");
                m_ObjTaskList.Add("Mileage");
                m_ObjTaskList.Add("RecurrenceString");
                m_ObjTaskList.Add("Attachments");
                m_ObjTaskList.Add("Categories");

                // The three body forms close the list: plain Body, then HTMLBody, then RTFBody.
                m_ObjTaskList.Add("Body");
                m_ObjTaskList.Add("HTMLBody");
                m_ObjTaskList.Add("RTFBody");
                
            }
            catch (Exception excep)
            {
                // The exception is logged and swallowed, so the constructor finishes even if the
                // list is only partly filled.
                Message.m_objLogger.Error("Helper->" + METHOD_NAME + " :: ", excep);
                Message.m_objLogger.Error("StackTrace :: " + excep.StackTrace);
            }

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void initializeNotesList()
        {
            string METHOD_NAME = "initializeNotesList";

            try
            {
                // Notes get the shortest list: addressing fields, attachments, subject, categories
                // and the three body forms.
                m_ObjNotesList = new List<string>();

                m_ObjNotesList.Add("SenderEmailAddress");
                m_ObjNotesList.Add("SentOn");
                m_ObjNotesList.Add("To");
                m_ObjNotesList.Add("CC");
                m_ObjNotesList.Add("BCC");
                m_ObjNotesList.Add("Attachments");
                m_ObjNotesList.Add("Subject");
                
                
                m_ObjNotesList.Add("Categories");
                m_ObjNotesList.Add("Body");
                m_ObjNotesList.Add("HTMLBody");
                m_ObjNotesList.Add("RTFBody");
            }
            catch (Exception excep)
            {
                Message.m_objLogger.Error("Helper->" + METHOD_NAME + " :: ", excep);
                Message.m_objLogger.Error("StackTrace :: " + excep.StackTrace);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void initializeContactList()
        {
            string METHOD_NAME = "initializeContactList";

            try
            {
                // Contacts start with name and organisation fields rather than the sender and
                // recipient fields the other lists open with.
                m_ObjContactList = new List<string>();

                m_ObjContactList.Add("FullName");
                m_ObjContactList.Add("LastName");
                m_ObjContactList.Add("FirstName");
                m_ObjContactList.Add("JobTitle");
                m_ObjContactList.Add("Department");
                m_ObjContactList.Add("CompanyName");
                m_ObjContactList.Add("Companies");

                // The two postal addresses sit right after the organisation fields, ahead of the
                // alphabetical run that starts at Hobby.
                m_ObjContactList.Add("BusinessAddress");
                m_ObjContactList.Add("HomeAddress");
                
                m_ObjContactList.Add("Hobby");
                m_ObjContactList.Add("AddressCountryCode");
                m_ObjContactList.Add("Anniversary");
                m_ObjContactList.Add("AssistantName");
                m_ObjContactList.Add("AssistantTelephoneNumber");
                m_ObjContactList.Add("BillingInformation");
                m_ObjContactList.Add("Birthday");
                m_ObjContactList.Add("Business2TelephoneNumber");
                m_ObjContactList.Add("BusinessAddressPostalCode");
                m_ObjContactList.Add("BusinessAddressPostOfficeBox");
                m_ObjContactList.Add("BusinessFaxNumber");
                m_ObjContactList.Add("BusinessHomePage");
                m_ObjContactList.Add("BusinessTelephoneNumber");
                m_ObjContactList.Add("CallbackTelephoneNumber");
                m_ObjContactList.Add("CarTelephoneNumber");
                m_ObjContactList.Add("Categories");
                m_ObjContactList.Add("Children");
                m_ObjContactList.Add("CompanyAndFullName");
                m_ObjContactList.Add("ContactNames");
                m_ObjContactList.Add("Contacts");
                m_ObjContactList.Add("Email1Address");
                m_ObjContactList.Add("Email2Address");
                m_ObjContactList.Add("Email3Address");
                m_ObjContactList.Add("Fax1EmailAddress");
                m_ObjContactList.Add("Fax2EmailAddress");
                m_ObjContactList.Add("Fax3EmailAddress");
                m_ObjContactList.Add("FileAs");
                m_ObjContactList.Add("GovernmentIDNumber");
                m_ObjContactList.Add("Home2TelephoneNumber");
                m_ObjContactList.Add("HomeFaxNumber");
                m_ObjContactList.Add("IMAddress");
                m_ObjContactList.Add("JobTitle");
                m_ObjContactList.Add("MailingAddress");
                m_ObjContactList.Add("Location");
                m_ObjContactList.Add("ManagerName");
                m_ObjContactList.Add("MobileTelephoneNumber");
                m_ObjContactList.Add("NickName");
                m_ObjContactList.Add("OfficeLocation");
                m_ObjContactList.Add("OtherAddress");
                m_ObjContactList.Add("OtherFaxNumber");
                m_ObjContactList.Add("PersonalHomePage");
                m_ObjContactList.Add("PrimaryTelephoneNumber");
                m_ObjContactList.Add("RadioTelephoneNumber");
                m_ObjContactList.Add("School");
                m_ObjContactList.Add("TelexNumber");
                m_ObjContactList.Add("TimeZone");
                m_ObjContactList.Add("WebPage");
                m_ObjContactList.Add("WorkAddressCountryCode");
                // Here the body forms end in the order HTMLBody, RTFBody, Body, unlike the other
                // lists, which put Body first.
                m_ObjContactList.Add("HTMLBody");
                m_ObjContactList.Add("RTFBody");
                m_ObjContactList.Add("Body");

                
            }
            catch (Exception excep)
            {
                Message.m_objLogger.Error("Helper->" + METHOD_NAME + " :: ", excep);
                Message.m_objLogger.Error("StackTrace :: " + excep.StackTrace);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void initializeJournalList()
        {
            string METHOD_NAME = "initializeMailList";

            try
            {
                // Journal entries add Type, Companies, StartDate and Duration to the common
                // addressing fields.
                m_ObjJournalList = new List<string>();

                
                m_ObjJournalList.Add("SenderEmailAddress");
                m_ObjJournalList.Add("SentOn");
                m_ObjJournalList.Add("To");
                m_ObjJournalList.Add("CC");
                m_ObjJournalList.Add("BCC");
                m_ObjJournalList.Add("Subject");
                m_ObjJournalList.Add("Type");
                m_ObjJournalList.Add("Companies");
                m_ObjJournalList.Add("StartDate");
                m_ObjJournalList.Add("Duration");
                m_ObjJournalList.Add("Categories");
                m_ObjJournalList.Add("Attachments");
                m_ObjJournalList.Add("Body");
                m_ObjJournalList.Add("HTMLBody");
                m_ObjJournalList.Add("RTFBody");
            }
            catch (Exception excep)
            {
                Message.m_objLogger.Error("Helper->" + METHOD_NAME + " :: ", excep);
                Message.m_objLogger.Error("StackTrace :: " + excep.StackTrace);
            }

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void initializeAppointmentList()
        {
            string METHOD_NAME = "initializeMailList";

            try
            {
                // Appointments carry time fields (Start, End, ReminderTime, RecurrenceString) and
                // attendee data on top of the addressing fields.
                m_ObjAppointmentList = new List<string>();


                m_ObjAppointmentList.Add("SenderEmailAddress");
                m_ObjAppointmentList.Add("SentOn");
                m_ObjAppointmentList.Add("To");
                m_ObjAppointmentList.Add("CC");
                m_ObjAppointmentList.Add("BCC");
                // RequiredAttendees follows the plain To, CC and BCC entries.
                m_ObjAppointmentList.Add("RequiredAttendees");
                m_ObjAppointmentList.Add("Attachments");
                m_ObjAppointmentList.Add("Subject");
                m_ObjAppointmentList.Add("Location");
                m_ObjAppointmentList.Add("Start");
                m_ObjAppointmentList.Add("End");
                m_ObjAppointmentList.Add("ReminderTime");
                m_ObjAppointmentList.Add("RecurrenceString");
                m_ObjAppointmentList.Add("Organizer");
                m_ObjAppointmentList.Add("BusyStatus");
                
                m_ObjAppointmentList.Add("Categories");
                m_ObjAppointmentList.Add("Importance");
                // AllDayEvent is the last item-specific field before the three body forms.
                m_ObjAppointmentList.Add("AllDayEvent");

                m_ObjAppointmentList.Add("Body");
                m_ObjAppointmentList.Add("HTMLBody");
                m_ObjAppointmentList.Add("RTFBody");
            }
            catch (Exception excep)
            {
                Message.m_objLogger.Error("Helper->" + METHOD_NAME + " :: ", excep);
                Message.m_objLogger.Error("StackTrace :: " + excep.StackTrace);
            }
        }

        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string RemoveInvalidCharsFromFileName(string filename)
        {
            // Starting from the input means a failure part-way through returns the text as far as
            // it was cleaned.
            string p_strRetrunFileName = filename;
            try
            {
                // The platform defines this set; it includes the directory separators, so pass a
                // bare file name, not a full path.
                char[] p_strInvalidFileNameChars = Path.GetInvalidFileNameChars();
                foreach (char invalidFileNameChar in p_strInvalidFileNameChars)
                {
                    // Each invalid character becomes an underscore. For example, on Windows "Re:
                    // Q1/Q2?" becomes "Re_ Q1_Q2_".
                    p_strRetrunFileName = p_strRetrunFileName.Replace(invalidFileNameChar, '_');
                }

            }
            catch (Exception excep)
            {
                Message.m_objLogger.Error("Helper->RemoveInvalidCharsFromFileName :: ", excep);
                Message.m_objLogger.Error("StackTrace :: " + excep.StackTrace);
            }

            // A null filename makes Replace throw; the exception is logged and null is returned.
            // An empty string comes back empty.
            return p_strRetrunFileName;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string CreateNewFileIfFileExistAlready(String p_strFilePath)
        {
            String p_strDirectoryName = string.Empty;
            String p_strFileNameWithoutEXT = string.Empty;
            String p_strFileExt = string.Empty;
            Int32 i = 1;
            try
            {
                // Name, directory and extension are taken once from the original path, so the
                // counter is always added to the original name and never stacks as "a(1)(1)".
                p_strFileNameWithoutEXT = Path.GetFileNameWithoutExtension(p_strFilePath);
                p_strDirectoryName = Path.GetDirectoryName(p_strFilePath);
                p_strFileExt = Path.GetExtension(p_strFilePath);

                // Only a free path is computed and returned; no file is created here.
                while (File.Exists(p_strFilePath))
                {
                    // The counter is used and then incremented. If C:\out\a.txt and
                    // C:\out\a(1).txt both exist, the loop returns C:\out\a(2).txt.
                    p_strFilePath = p_strDirectoryName + @"\" + p_strFileNameWithoutEXT + "(" + i++ + ")" + p_strFileExt;
                }
                
            }
            catch (Exception excep)
            {
                Message.m_objLogger.Error("Helper->CreateNewFileIsFileExistAlready :: ", excep);
                Message.m_objLogger.Error("StackTrace :: " + excep.StackTrace);
            }
            // If an exception interrupts the loop, the path as it stood at that moment is
            // returned, which may still name an existing file.
            return p_strFilePath;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public string getHtmlBodyToTxtFormat(String p_HtmlBody, String p_strTempPath, String p_strInputFileExt)
        {
            String p_ReturnBody = string.Empty;
            String p_strCSSFile = string.Empty;
            String p_strTempMsgFile = string.Empty;
           

            try
            {
                // The extension is matched exactly against Message's constants with ordinal,
                // case-sensitive ==. Any other extension leaves the result empty.
                if (p_strInputFileExt == Message.HtmlFileExtension)
                {
                    p_ReturnBody = convertHTMLtoText(p_HtmlBody);
                }
                else if (p_strInputFileExt == Message.RtfFileExtension)
                {
                    // The RichTextBox parses the RTF markup, and its Text property gives the plain
                    // text with the control words removed. The using block disposes the control
                    // afterwards.
                    using (RichTextBox p_RichTextBox = new RichTextBox())
                    {
                        // Malformed RTF makes this setter throw; the catch logs it and the method
                        // returns the empty initial value.
                        p_RichTextBox.Rtf = p_HtmlBody;
                        p_ReturnBody = p_RichTextBox.Text;
                    }
                }

                // The success path returns from here; the finally block still runs first.
                return p_ReturnBody;
            }
            catch (Exception excep)
            {
                Message.m_objLogger.Error("Helper->getHtmlBodyToTxtFormat :: ", excep);
                Message.m_objLogger.Error("StackTrace :: " + excep.StackTrace);

            }
            finally
            {
                if (File.Exists(p_strTempMsgFile))
                    File.Delete(p_strTempMsgFile);

                if (File.Exists(p_strCSSFile))
                    File.Delete(p_strCSSFile);
            }
            // Reached only after the catch, carrying whatever p_ReturnBody held when the exception
            // hit.
            return p_ReturnBody;

        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private string convertHTMLtoText(string p_source)
        {
            // This label, not the method's own name, appears in the log entry written by the catch
            // block.
            String METHOD_NAME = "StripHTML";
            try
            {
                string result;

                // Remove HTML Development formatting
                // Replace line breaks with space
                // because browsers inserts space
                result = p_source.Replace("\r", " ");
                // Replace line breaks with space
                // because browsers inserts space
                result = result.Replace("\n", " ");
                // Remove step-formatting
                result = result.Replace("\t", string.Empty);
                // Remove repeating speces becuase browsers ignore them
                result = Regex.Replace(result,
                                                                      @"( )+", " ");

                // Remove the header (prepare first by clearing attributes)
                result = Regex.Replace(result,
                                                                      @"<( )*head([^>])*>", "<head>",
                                                                      RegexOptions.IgnoreCase);
                // Closing tags written with inner spaces, such as "< / head >", are normalized to
                // "</head>" so the removal pattern below finds them.
                result = Regex.Replace(result,
                                                                      @"(<( )*(/)( )*head( )*>)", "</head>",
                                                                      RegexOptions.IgnoreCase);
                // Greedy .* removes everything from the first <head> to the last </head>. It works
                // across the original lines only because line breaks were turned into spaces
                // above: without RegexOptions.Singleline, "." does not match "\n".
                result = Regex.Replace(result,
                                                                      "(<head>).*(</head>)", string.Empty,
                                                                      RegexOptions.IgnoreCase);

                // remove all scripts (prepare first by clearing attributes)
                result = Regex.Replace(result,
                                                                      @"<( )*script([^>])*>", "<script>",
                                                                      RegexOptions.IgnoreCase);
                // Closing script tags are normalized the same way the head tags were.
                result = Regex.Replace(result,
                                                                      @"(<( )*(/)( )*script( )*>)", "</script>",
                                                                      RegexOptions.IgnoreCase);
                // Lazy .*? removes each script block on its own, so
                // "<script>a</script>text<script>b</script>" leaves "text" instead of cutting
                // everything between the first and last tag.
                result = Regex.Replace(result,
                                                                      @"(<script>).*?(</script>)", string.Empty,
                                                                      RegexOptions.IgnoreCase);

                // remove all styles (prepare first by clearing attributes)
                result = Regex.Replace(result,
                                                                      @"<( )*style([^>])*>", "<style>",
                                                                      RegexOptions.IgnoreCase);
                // Closing style tags are normalized the same way as head and script.
                result = Regex.Replace(result,
                                                                      @"(<( )*(/)( )*style( )*>)", "</style>",
                                                                      RegexOptions.IgnoreCase);
                // Lazy matching again removes style blocks one by one.
                result = Regex.Replace(result,
                                                                      "(<style>).*?(</style>)", string.Empty,
                                                                      RegexOptions.IgnoreCase);

                // insert tabs in spaces of <td> tags
                result = Regex.Replace(result,
                                                                      @"<( )*td([^>])*>", "\t",
                                                                      RegexOptions.IgnoreCase);

                // insert line breaks in places of <BR> and <LI> tags
                result = Regex.Replace(result,
                                                                      @"<( )*br( )*>", "\r",
                                                                      RegexOptions.IgnoreCase);
                // List items become a single break, the same as <br>.
                result = Regex.Replace(result,
                                                                      @"<( )*li( )*>", "\r",
                                                                      RegexOptions.IgnoreCase);

                // insert line paragraphs (double line breaks) in PLACE Of <P>, <DIV> and <TR> tags
                result = Regex.Replace(result,
                                                                      @"<( )*div([^>])*>", "\r\r",
                                                                      RegexOptions.IgnoreCase);
                // Table rows, like divs and paragraphs, become a blank line; the cells inside them
                // were already turned into tabs.
                result = Regex.Replace(result,
                                                                      @"<( )*tr([^>])*>", "\r\r",
                                                                      RegexOptions.IgnoreCase);
                // This runs after the other tag conversions and before the catch-all tag strip
                // below, so paragraph breaks are kept as "\r\r".
                result = Regex.Replace(result,
                                                                      @"<( )*p([^>])*>", "\r\r",
                                                                      RegexOptions.IgnoreCase);

                // Remove remaining tags like <a>, links, images,
                // comments etc - anything that's enclosed inside < >
                result = Regex.Replace(result,
                                                                      @"<[^>]*>", string.Empty,
                                                                      RegexOptions.IgnoreCase);

                // replace special characters:
                result = Regex.Replace(result,
                                                                      @"&nbsp;", " ",
                                                                      RegexOptions.IgnoreCase);

                // Entities are decoded only after all tags are gone, so escaped markup such as
                // "&lt;b&gt;" stays in the text as a literal "<b>" and is not stripped as a tag.
                result = Regex.Replace(result,
                                                                      @"&bull;", " * ",
                                                                      RegexOptions.IgnoreCase);
                result = Regex.Replace(result,
                                                                      @"&lsaquo;", "<",
                                                                      RegexOptions.IgnoreCase);
                result = Regex.Replace(result,
                                                                      @"&rsaquo;", ">",
                                                                      RegexOptions.IgnoreCase);
                result = Regex.Replace(result,
                                                                      @"&trade;", "(tm)",
                                                                      RegexOptions.IgnoreCase);
                result = Regex.Replace(result,
                                                                      @"&frasl;", "/",
                                                                      RegexOptions.IgnoreCase);
                result = Regex.Replace(result,
                                                                      @"&lt;", "<",
                                                                      RegexOptions.IgnoreCase);
                result = Regex.Replace(result,
                                                                      @"&gt;", ">",
                                                                      RegexOptions.IgnoreCase);
                result = Regex.Replace(result,
                                                                      @"&copy;", "(c)",
                                                                      RegexOptions.IgnoreCase);
                // The named entities must be replaced before the catch-all that follows, which
                // deletes any "&", two to six characters and ";". For example, "&amp;" and
                // "&#8217;" are removed outright.
                result = Regex.Replace(result,
                                                                      @"&reg;", "(r)",
                                                                      RegexOptions.IgnoreCase);
                // Remove all others.
                result = Regex.Replace(result,
                                                                      @"&(.{2,6});", string.Empty,
                                                                      RegexOptions.IgnoreCase);

                // make line breaking consistent
                result = result.Replace("\n", "\r");

                // Remove extra line breaks and tabs:
                // replace over 2 breaks with 2 and over 4 tabs with 4. 
                // Prepare first to remove any whitespaces in between
                // the escaped characters and remove redundant tabs in between line breaks
                result = Regex.Replace(result,
                                                                      @"(\r)( )+(\r)", "\r\r",
                                                                      RegexOptions.IgnoreCase);
                // Spaces between two tabs are removed, keeping both tabs.
                result = Regex.Replace(result,
                                                                      @"(\t)( )+(\t)", "\t\t",
                                                                      RegexOptions.IgnoreCase);
                // Spaces between a tab and a following break are removed.
                result = Regex.Replace(result,
                                                                      @"(\t)( )+(\r)", "\t\r",
                                                                      RegexOptions.IgnoreCase);
                result = Regex.Replace(result,
                                                                      @"(\r)( )+(\t)", "\r\t",
                                                                      RegexOptions.IgnoreCase);
                // A line that holds only tabs becomes an empty line: "\r\t\t\r" turns into "\r\r".
                result = Regex.Replace(result,
                                                                      @"(\r)(\t)+(\r)", "\r\r",
                                                                      RegexOptions.IgnoreCase);
                // Any run of tabs right after a break shrinks to one tab, so "\r\t\t\t" becomes
                // "\r\t".
                result = Regex.Replace(result,
                                                                      @"(\r)(\t)+", "\r\t",
                                                                      RegexOptions.IgnoreCase);

                // Remove multible tabs followind a linebreak with just one tab
                string p_strBreaks = "\r\r\r";
                // The patterns start one longer than the allowed maximum: three breaks where two
                // are kept, five tabs where four are kept.
                string p_strTabs = "\t\t\t\t\t";
                // result.Length is read again on every pass, so the pass count falls as
                // replacements shorten the text.
                for (int index = 0; index < result.Length; index++)
                {
                    // On the first pass "\r\r\r" becomes "\r\r" and "\t\t\t\t\t" becomes
                    // "\t\t\t\t".
                    result = result.Replace(p_strBreaks, "\r\r");
                    result = result.Replace(p_strTabs, "\t\t\t\t");
                    // Each later pass looks for runs one character longer than the pass before.
                    p_strBreaks += "\r";
                    p_strTabs += "\t";
                }

                return result;
            }
            catch (Exception excep)
            {
                Message.m_objLogger.Error("Helper->" + METHOD_NAME + " :: ", excep);
                Message.m_objLogger.Error("StackTrace :: " + excep.StackTrace);
                // On failure the untouched input is returned, markup included. For a null input
                // the first Replace throws, so null comes back.
                return p_source;
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public string getAttchmentName(GenericMessageItem genericMessageItem)
        {
            // Names accumulate here; with no attachments the result stays an empty string.
            string p_strAttchmentName = string.Empty;
            try
            {
                // If the item or its Attachments collection is null, the exception is caught by
                // the outer handler, and whatever was built so far is returned.
                foreach (Attachment attmnt in genericMessageItem.Attachments)
                {
                    try
                    {
                        // A name that already has an extension, such as "report.pdf", is used
                        // unchanged.
                        if (Path.HasExtension(attmnt.FileName))
                        {
                            p_strAttchmentName += attmnt.FileName + "; ";
                        }
                        else if (attmnt.Extension != null)
                        {
                            // Extension is appended exactly as stored, with no separator added, so
                            // it must carry its own dot to form "name.ext".
                            p_strAttchmentName += attmnt.FileName + attmnt.Extension + "; ";
                        }else
                        {
                            // With neither a file-name extension nor an Extension value, ".eml" is
                            // assumed. For example, "Forwarded" becomes "Forwarded.eml; ".
                            p_strAttchmentName += attmnt.FileName + ".eml; ";
                        }
                    }
                    catch (Exception)
                    {
                        // If checking the name or the extension throws, the bare FileName is still
                        // listed, so one bad attachment never drops the rest.
                        p_strAttchmentName += attmnt.FileName + "; ";
                    }
                    
                }
            }
            catch (Exception excep)
            {
                Message.m_objLogger.Error("Helper->getAttchmentName :: ", excep);
                Message.m_objLogger.Error("StackTrace :: " + excep.StackTrace);
            }
            // Every entry ends in "; ", so two attachments give "a.pdf; b.eml; " with a trailing
            // separator.
            return p_strAttchmentName;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal string getPriority(string p_PriorityValue)
        {
            String METHOD_NAME = "getPriority";
            string p_strReturnValue = string.Empty;

            try
            {
                // Priority codes run from -1 to 1: -1 is Low, 0 is Medium and 1 is High, each
                // returned as the enum member's name.
                if (p_PriorityValue == "-1")
                {
                    p_strReturnValue = Priority.Low.ToString();
                }
                else if (p_PriorityValue == "0")
                {
                    p_strReturnValue = Priority.Medium.ToString();
                }
                else if (p_PriorityValue == "1")
                {
                    p_strReturnValue = Priority.High.ToString();
                }
            }
            catch (Exception excep)
            {
                Message.m_objLogger.Error("Helper->" + METHOD_NAME + " :: ", excep);
                Message.m_objLogger.Error("StackTrace :: " + excep.StackTrace);
            }

            // Any other code, including null, yields an empty string.
            return p_strReturnValue;

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal string getImportance(string p_PriorityValue)
        {
            String METHOD_NAME = "getImportance";
            string p_strReturnValue = string.Empty;

            try
            {
                // Importance uses a scale shifted by one, 0 to 2, but maps to the same three
                // Priority names: 0 is Low, 1 is Medium, 2 is High.
                if (p_PriorityValue == "0")
                {
                    p_strReturnValue = Priority.Low.ToString();
                }
                else if (p_PriorityValue == "1")
                {
                    p_strReturnValue = Priority.Medium.ToString();
                }
                else if (p_PriorityValue == "2")
                {
                    p_strReturnValue = Priority.High.ToString();
                }
            }
            catch (Exception excep)
            {
                Message.m_objLogger.Error("Helper->" + METHOD_NAME + " :: ", excep);
                Message.m_objLogger.Error("StackTrace :: " + excep.StackTrace);
            }

            // Unmatched codes, including null, give an empty string, as in getPriority.
            return p_strReturnValue;
        }

    }

    
}
