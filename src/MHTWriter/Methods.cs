/*
 * Builds HTML and MHT output for messaging items and writes it to disk. Most of the HTML goes into
 * a StringBuilder that the caller passes by ref: AddHtmlHeaderDetails opens the document,
 * AppendPropertyNameAndValue and the other Append and Embed methods add two-cell table rows, and
 * AddHtmlFooterDetails closes it. The footer closes a table that the header does not open, so the
 * caller must append the opening table tag between the two. Files are written either by copying
 * EML bytes (SaveToMHT) or by converting with Aspose.Email (ConvertToMHT), and GetNewFileName
 * supplies names that do not collide. Most methods catch exceptions, log them through
 * MessageClass.ObjLogger, and return null, false or a partial result instead of throwing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using Aspose.Email;


namespace MHTWriter
{
    /// <summary>
    /// The only state an instance keeps is its two lock objects. Apart from GetValidPathName, which
    /// writes the static MessageClass.IssueFilePath, every method works only on its arguments.
    /// </summary>
    public class Methods
    {
        /// <summary>
        /// Guards the step that picks a free name and then creates the file, in WriteStringToFile,
        /// the out-path WriteBytesToFile and SaveAttachmentToDisk. It is per instance, so it only
        /// serializes callers that share the same Methods object.
        /// </summary>
        object m_Lock;
        public System.Threading.AutoResetEvent m_objAutoReset;
        public event ExportDriveFullInfo eDriveFullInfo;
        /// <summary>
        /// Parameterless signature of the eDriveFullInfo event, so subscribers receive no
        /// arguments.
        /// </summary>
        public delegate void ExportDriveFullInfo();
        /// <summary>
        /// Public lock object created alongside m_Lock. The methods in this class synchronize on
        /// m_Lock, not on this object.
        /// </summary>
        public object m_objLock;
        #region "Constructor"

        /// <summary>
        /// This is default constructor of this class.
        /// It configure the log4net file by invoking Configure() method of XmlConfigurator class.
        /// </summary>
        public Methods()
        {
            // Both lock objects are created before log configuration runs, so they exist even when
            // Configure throws.
            m_Lock = new object();
            m_objLock = new object();
            try
            {
                // Loads log4net settings from the application configuration. A failure is only
                // logged, and the instance remains usable.
                log4net.Config.XmlConfigurator.Configure();
            }
            catch (Exception Ex)
            {
                MessageClass.ObjLogger.Error("Methods->Methods :: ", Ex);
                MessageClass.ObjLogger.Error("Stack Trace :: " + Ex.StackTrace);
            }
        }

        #endregion

        #region "Public Methods"
        /// <summary>
        ///  This method reads eml file and saves its contents as MHT file into the desired location.
        /// </summary>
        /// <param name="EmlFilePath"> eml file path</param>
        /// <param name="DestinationFilePath"> path where MHT file is to be saved</param>
        internal bool SaveToMHT(string EmlFilePath, string DestinationFilePath, out string SavedFilePath)
        {
            // Copies the EML bytes unchanged into the destination file, so the output holds
            // exactly the source bytes. ConvertToMHT, by contrast, converts the format.
            bool Result = false;
            byte[] ContentsInBytes = null;
            SavedFilePath = null;
            try
            {
                // GetFileBytes reports success through Result. A read failure therefore skips the
                // write, and the method returns false with SavedFilePath still null.
                ContentsInBytes = GetFileBytes(EmlFilePath, out Result);
                if (Result)
                {
                    // The out-path overload may rename the target; for example, Report.mht becomes
                    // Report(1).mht when Report.mht already exists. SavedFilePath receives the
                    // name actually written.
                    Result = WriteBytesToFile(ContentsInBytes, DestinationFilePath,out SavedFilePath);
                }                
            }
            catch (Exception Ex)
            {
                MessageClass.ObjLogger.Error("Methods->SaveToMHT :: " + Ex.Message);
                MessageClass.ObjLogger.Error("StackTrace :: " + Ex.StackTrace);
            }
            return Result;
        }

        /// <summary>
        /// This method constructs a string for hyperlink using specified parameters 
        /// and appends this hyperlink string into specified object of string builder having MHT contents.
        /// </summary>
        /// <param name="PropertyName">property name</param>
        /// <param name="Attachment"> arraylist of attachments</param>
        /// <param name="objStringBuilder"> string builder object containing MHT contents</param>
        /// <param name="DestinationHtmlFilePath">destination folder path in which attachments will be saved</param>
        internal void AppendHyperLink(string PropertyName, ArrayList Attachment, ref StringBuilder objStringBuilder, string DestinationHtmlFilePath, string TempStoragePath)
        {
            string attachmentHtmlContent = null;
            string strHyperLink = null;
            string AttachmentNameWithExtension = null;
            string DirectoryToSaveAttachment = null;
            string AttachmentFolderName = null;
            string CreatedAttachmentFolderPath = null;
            bool FolderCreated = false;
            string SavedAttachmentFilePath = null;

            try
            {
                // A null or empty list appends nothing, so the attachment row appears only when
                // there is at least one attachment.
                if (Attachment != null && Attachment.Count > 0)
                {
                    // The parent folder is everything before the last backslash. A path with no
                    // backslash makes Substring throw; the outer catch logs it, and nothing has
                    // been appended yet.
                    DirectoryToSaveAttachment = DestinationHtmlFilePath.Substring(0, DestinationHtmlFilePath.LastIndexOf('\\'));
                    DirectoryToSaveAttachment = DirectoryToSaveAttachment.TrimEnd('\\');

                    AttachmentFolderName = Path.GetFileNameWithoutExtension(DestinationHtmlFilePath);
                    // CreateFolder reuses an existing folder and returns null only if creation
                    // threw. In that case every SaveAttachmentToDisk call below fails on the null
                    // folder, and no links are produced.
                    CreatedAttachmentFolderPath = CreateFolder(DirectoryToSaveAttachment, AttachmentFolderName, out FolderCreated);
                    
                    objStringBuilder.Append("<tr>");
                    // The cell markup is collected in a local string and appended only after all
                    // attachments are processed. PropertyName is inserted without HTML encoding,
                    // so any markup in it is rendered.
                    attachmentHtmlContent = "<td nowrap><B>" + PropertyName + "</B></td><td>";
                    // Each element is cast to the attachment type by the foreach itself. That cast
                    // sits outside the per-item try, so a wrong element type ends the whole row
                    // through the outer catch.
                    foreach (TORTEZA.SysMessagingItems.Attachment objAttach in Attachment)
                    {
                        // With this per-item try, one failing attachment is logged and skipped
                        // while the others still get links.
                        try
                        {                             
                            // This is only the link text. The saved file may carry a (n) suffix
                            // from GetNewFileName, so the visible name and the link target can
                            // differ.
                            AttachmentNameWithExtension = GetFileNameWithExtension(objAttach.FileName, objAttach.Extension, objAttach.IsEmbeded);

                            // A link is added only when the save reports success and returns a
                            // non-empty path.
                            if (SaveAttachmentToDisk(objAttach, CreatedAttachmentFolderPath, TempStoragePath, out SavedAttachmentFilePath))
                            {
                                if (!string.IsNullOrEmpty(SavedAttachmentFilePath))
                                {
                                    // Every link is prefixed with a separator, giving for example
                                    // '  ,  <a ...>a.pdf</a>  ,  <a ...>b.doc</a>'. Both the path
                                    // and the visible name are HTML-encoded, so quotes and angle
                                    // brackets in names stay text.
                                    strHyperLink += "  ,  <a href= '" + System.Net.WebUtility.HtmlEncode(SavedAttachmentFilePath) + "'>" + System.Net.WebUtility.HtmlEncode(AttachmentNameWithExtension) + "</a>";
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            MessageClass.ObjLogger.Error("Methods->AppendHyperLink :: while addting attachment hyperlink Message::" + ex.Message);
                        }
                    }

                    if (!string.IsNullOrEmpty(strHyperLink))
                    {
                        // Trimming whitespace and then commas removes the leading separator. For
                        // example, '  ,  <a>x</a>' becomes ',  <a>x</a>' and then '  <a>x</a>'.
                        // Inner separators are kept.
                        strHyperLink = strHyperLink.Trim();
                        strHyperLink = strHyperLink.Trim(new char[] { ',' });
                    }
                    // If no attachment succeeded, strHyperLink is null, which concatenates as
                    // empty. The row is still written, with an empty second cell.
                    attachmentHtmlContent += strHyperLink + "</td>";

                    objStringBuilder.Append(attachmentHtmlContent);
                    objStringBuilder.Append("</tr>");
                }
            }
            catch (Exception Ex)
            {
                MessageClass.ObjLogger.Error("Methods->AppendHyperLink :: ", Ex);
                MessageClass.ObjLogger.Error("StackTrace :: " + Ex.StackTrace);
            }
            finally
            {
                // Clearing these locals and the PropertyName parameter has no effect on the caller
                // or on the builder contents.
                PropertyName = null;
                attachmentHtmlContent = null;
                strHyperLink = null;
                DirectoryToSaveAttachment = null;
                AttachmentFolderName = null;
                CreatedAttachmentFolderPath = null;
            }
        }


        /// <summary>
        /// Returns FileName, adding Extension only when FileName has none: ('report', '.pdf') gives
        /// 'report.pdf', while ('a.txt', '.pdf') stays 'a.txt'. Extension is appended as given, so
        /// it must already include its dot. An empty result is replaced by MessageClass.NoName only
        /// for embedded items; for plain attachments it stays empty. If Path.GetExtension throws,
        /// the catch returns FileName unchanged.
        /// </summary>
        private string GetFileNameWithExtension(string FileName, string Extension, bool Embeded)
        {
            string AttachmentNameWithExtension = FileName;
            try
            {
                if (string.IsNullOrEmpty(Path.GetExtension(FileName)))
                {
                    AttachmentNameWithExtension = FileName + Extension;
                }

                if (string.IsNullOrEmpty(AttachmentNameWithExtension))
                {
                    if (Embeded)
                    {
                        AttachmentNameWithExtension = MessageClass.NoName;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("Methods->GetFileNameWithExtension :: " + ex.Message);
                MessageClass.ObjLogger.Error("StackTrace :: " + ex.StackTrace);
            }
            return AttachmentNameWithExtension;
        }

        /// <summary>
        /// Builds a contact's display name. It returns FullName when that is set; otherwise it
        /// joins Title, FirstName, MiddleName, LastName and Suffix, putting a space before every
        /// part except Title and skipping empty parts. With no Title the result starts with a
        /// space: FirstName 'Ann' and LastName 'Lee' give ' Ann Lee'. All parts empty gives an
        /// empty string, and a null contact throws inside the try and returns null. Characters that
        /// are invalid in file names are not removed here.
        /// </summary>
        internal string GetContactFileName(TORTEZA.SysMessagingItems.ContactItem contactObj)
        {
            string FileName = null;
            try
            {
                if (string.IsNullOrEmpty(contactObj.FullName))
                {
                    string contactFileName = "";

                    if (!string.IsNullOrEmpty(contactObj.Title))
                    {
                        contactFileName += contactObj.Title;
                    }
                    if (!string.IsNullOrEmpty(contactObj.FirstName))
                    {
                        contactFileName = contactFileName + " " + contactObj.FirstName;
                    }
                    if (!string.IsNullOrEmpty(contactObj.MiddleName))
                    {
                        contactFileName = contactFileName + " " + contactObj.MiddleName;
                    }
                    if (!string.IsNullOrEmpty(contactObj.LastName))
                    {
                        contactFileName = contactFileName + " " + contactObj.LastName;
                    }
                    if (!string.IsNullOrEmpty(contactObj.Suffix))
                    {
                        contactFileName = contactFileName + " " + contactObj.Suffix;
                    }

                    FileName = contactFileName;
                }
                else
                {
                    FileName = contactObj.FullName;
                }

            }
            catch (Exception Ex)
            {
                MessageClass.ObjLogger.Error("Methods->GetContactFileName :: ", Ex);
                MessageClass.ObjLogger.Error("StackTrace ::" + Ex.StackTrace);
            }
            finally
            {
                contactObj = null;
            }
            return FileName;
        }

        /// <summary>
        /// Writes one attachment into FolderPathToSaveAttach and returns whether it was written,
        /// with SavedAttachmentFilePath set to the chosen path. Plain attachments write their byte
        /// array. An embedded item must be a Mail; it is first converted to an EML file using
        /// TempStoragePath, and that file's bytes are then copied. Name choice and file creation
        /// happen together inside m_Lock, so two threads sharing this instance do not pick the same
        /// free name.
        /// </summary>
        private bool SaveAttachmentToDisk(TORTEZA.SysMessagingItems.Attachment objAttach, string FolderPathToSaveAttach, string TempStoragePath, out string SavedAttachmentFilePath)
        {
            SavedAttachmentFilePath = null;
            bool Result = false;
            object objEmbededItem = null;
            TORTEZA.SysMessagingItems.Mail objMessage = null;
            string FileName = null;

            try
            {
                if (objAttach.IsEmbeded == false)
                {
                    lock (m_Lock)
                    {
                        FileName = GetFileNameWithExtension(objAttach.FileName, objAttach.Extension, objAttach.IsEmbeded);

                        // GetNewFileName returns only a name, such as 'a.pdf', or 'a(1).pdf' when
                        // 'a.pdf' exists. The folder is therefore prefixed again here and on the
                        // next line.
                        FileName = GetNewFileName(FolderPathToSaveAttach.TrimEnd('\\') + "\\" + FileName);
                        // The two-argument WriteBytesToFile overload does not rename and
                        // overwrites through FileMode.Create. Uniqueness therefore depends on the
                        // name picked just above under the same lock.
                        Result = WriteBytesToFile(objAttach.AsArray, FolderPathToSaveAttach.TrimEnd('\\') + "\\" + FileName);
                        if (!Result)
                        {
                            MessageClass.ObjLogger.Error("Methods->SaveAttachmentToDisk :: unable to save attachment '" + FileName + "' at location:'" + FolderPathToSaveAttach + "'");
                        }
                    }                 
                }                
                else
                {
                    objEmbededItem = objAttach.EmbeddedMessage;
                    // The embedded item is matched by its full type name, ignoring case. Any other
                    // type is logged as unsupported and Result stays false. A null embedded item
                    // throws on GetType, is caught, and also returns false.
                    if (objEmbededItem.GetType().ToString().ToLower() == "TORTEZA.SysMessagingItems.Mail".ToLower())
                    {
                        objMessage = (TORTEZA.SysMessagingItems.Mail)objEmbededItem;
                        // The converter receives the message together with its m_strEMLFilePath
                        // and TempStoragePath. After a successful conversion, the bytes to save
                        // are read from objMessage.m_strEMLFilePath.
                        if (new TORTEZA.MessagingHelper.MailManipulator().convertEmailItemToEml(ref objMessage, objMessage.m_strEMLFilePath, TempStoragePath))
                        {
                            lock (m_Lock)
                            {
                                FileName = GetFileNameWithExtension(objAttach.FileName, objAttach.Extension, true);
                                // Covers an empty name that GetFileNameWithExtension can still
                                // return when its own catch fires, so an embedded copy always gets
                                // a name.
                                if (string.IsNullOrEmpty(FileName))
                                {
                                    FileName = MessageClass.NoName;
                                }

                                FileName = GetNewFileName(FolderPathToSaveAttach.TrimEnd('\\') + "\\" + FileName);
                                WriteBytesToFile(File.ReadAllBytes(objMessage.m_strEMLFilePath), FolderPathToSaveAttach.TrimEnd('\\') + "\\" + FileName);
                                Result = true;
                            }                            
                        }
                    }
                    else
                    {
                        MessageClass.ObjLogger.Error("Methods->SaveAttachmentToDisk :: Attachment type is " + objEmbededItem.GetType().ToString() + " which is not supported.");
                    }                
                }
                // This is assigned after either branch, so it is set even when Result is false.
                // Callers must check the return value before using the path. When FileName is
                // still null, the path ends in a bare backslash.
                SavedAttachmentFilePath = FolderPathToSaveAttach.TrimEnd('\\') + "\\" + FileName;
            }
            catch (Exception Ex)
            {
                MessageClass.ObjLogger.Error("Methods->SaveAttachmentToDisk :: " + Ex.Message);
                MessageClass.ObjLogger.Error("StackTrace :: " + Ex.StackTrace);
            }
            finally
            {
                objEmbededItem = null;
                objMessage = null;
                FileName = null;
                objAttach = null;
            }
            return Result;
        }

        /// <summary>
        /// Closes the document started by AddHtmlHeaderDetails. The table element closed here is
        /// not opened by the header, so the caller must have appended the opening table tag in
        /// between.
        /// </summary>
        internal void AddHtmlFooterDetails(ref StringBuilder sb)
        {
            try
            {
                sb.Append("</table>");
                sb.Append("</html>");
            }
            catch (Exception Ex)
            {
                MessageClass.ObjLogger.Error("Methods->AddHtmlFooterDetails :: ", Ex);
                MessageClass.ObjLogger.Error("StackTrace :: " + Ex.StackTrace);
            }
        }

        /// <summary>
        /// Opens the HTML document and its head. A stylesheet link is added only when CSSFilePath
        /// names an existing file; a missing file yields a head without a link. The path goes
        /// verbatim into the href, so the output refers to a local file.
        /// </summary>
        internal void AddHtmlHeaderDetails(string CSSFilePath, ref StringBuilder sb)
        {
            try
            {
                sb.Append("<html>");
                sb.Append("<head>");
                if (!string.IsNullOrEmpty(CSSFilePath))
                {
                    if (File.Exists(CSSFilePath))
                    {
                        sb.Append("<link rel='stylesheet' type='text/css' href='" + CSSFilePath + "'>");
                    }
                }
                sb.Append("</head>");
            }
            catch (Exception Ex)
            {
                MessageClass.ObjLogger.Error("Methods->AddHtmlHeaderDetails :: ", Ex);
                MessageClass.ObjLogger.Error("StackTrace :: " + Ex.StackTrace);
            }
        }

        /// <summary>
        /// Encodes contents as UTF-8 with Encoding.UTF8.GetBytes, which adds no byte-order mark,
        /// and writes them under a free name in FilePath's folder. DestFilePath receives the path
        /// used; for example, C:\Out\mail.html becomes C:\Out\mail(1).html when mail.html exists.
        /// </summary>
        internal bool WriteStringToFile(string contents, string FilePath, out string DestFilePath)
        {
            bool Flag = false;
            string NewFileName = null;
            // DestFilePath starts as the requested path. If splitting off the folder throws, the
            // caller gets that path back along with false.
            DestFilePath = FilePath;

            FileStream writer = null;
            byte[] buffer = null;
            try
            {
                lock (m_Lock)
                {
                    NewFileName = GetNewFileName(FilePath);
                    DestFilePath = FilePath.Substring(0, FilePath.LastIndexOf('\\'));
                    DestFilePath = DestFilePath + "\\" + NewFileName;
                    // FileMode.Create would overwrite, so the name chosen above must still be
                    // free. Holding m_Lock across both steps keeps other writers on this instance
                    // from taking it in between.
                    writer = new FileStream(DestFilePath, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite);

                    buffer = Encoding.UTF8.GetBytes(contents);
                    writer.Write(buffer, 0, buffer.Length);
                    Flag = true;
                }                
            }
            catch (Exception Ex)
            {
                MessageClass.ObjLogger.Error("Methods->WriteStringToFile :: " + Ex.Message);
                MessageClass.ObjLogger.Error("StackTrace :: " + Ex.StackTrace);
            }
            finally
            {
                if (writer != null)
                {
                    // Closing in finally flushes the data and releases the handle even when Write
                    // throws.
                    writer.Close();
                    writer = null;
                }
                buffer = null;
            }
            return Flag;
        }

        /// <summary>
        /// Checks each argument instead of stopping at the first failure, so the log lists every
        /// missing value. It returns false if any check failed; the bool is the only result.
        /// </summary>
        internal bool ValidateParameters(string DestinationFolderPath, string DestinationFileName, string TempStoragePath, TORTEZA.SysMessagingItems.GenericMessageItem objGenericMsgItem)
        {
            bool result = true;
            try
            {
                if (string.IsNullOrEmpty(DestinationFolderPath))
                {
                    MessageClass.ObjLogger.Error("Methods->ValidateParameters :: " + MessageClass.ErrMsg_DestinationFolderPath_Is_Null);
                    result = false;
                }
                if (string.IsNullOrEmpty(DestinationFileName))
                {
                    MessageClass.ObjLogger.Error("Methods->ValidateParameters :: " + MessageClass.ErrMsg_DestFileName_Is_Null);
                    result = false;
                }
                if (objGenericMsgItem == null)
                {
                    MessageClass.ObjLogger.Error("Methods->ValidateParameters :: " + MessageClass.ErrMsg_AppointmentObj_Is_Null);
                    result = false;
                }
                if (string.IsNullOrEmpty(TempStoragePath))
                {
                    MessageClass.ObjLogger.Error("Methods->ValidateParameters :: " + MessageClass.ErrMsg_AppointmentObj_Is_Null);
                    result = false;
                }
            }
            catch (Exception Ex)
            {
                MessageClass.ObjLogger.Error("Methods->ValidateParameters :: ", Ex);
                MessageClass.ObjLogger.Error("Stack Trace :: " + Ex.StackTrace);
            }
            finally
            {
                DestinationFolderPath = null;
                DestinationFileName = null;
                objGenericMsgItem = null;
            }

            return result;
        }

        /// <summary>
        /// Runs the same checks as the four-argument overload except TempStoragePath, for callers
        /// that need no temporary folder.
        /// </summary>
        internal bool ValidateParameters(string DestinationFolderPath, string DestinationFileName, TORTEZA.SysMessagingItems.GenericMessageItem objGenericMsgItem)
        {
            bool result = true;
            try
            {
                if (string.IsNullOrEmpty(DestinationFolderPath))
                {
                    MessageClass.ObjLogger.Error("Methods->ValidateParameters :: " + MessageClass.ErrMsg_DestinationFolderPath_Is_Null);
                    result = false;
                }
                if (string.IsNullOrEmpty(DestinationFileName))
                {
                    MessageClass.ObjLogger.Error("Methods->ValidateParameters :: " + MessageClass.ErrMsg_DestFileName_Is_Null);
                    result = false;
                }
                if (objGenericMsgItem == null)
                {
                    MessageClass.ObjLogger.Error("Methods->ValidateParameters :: " + MessageClass.ErrMsg_AppointmentObj_Is_Null);
                    result = false;
                }                
            }
            catch (Exception Ex)
            {
                MessageClass.ObjLogger.Error("Methods->ValidateParameters :: ", Ex);
                MessageClass.ObjLogger.Error("Stack Trace :: " + Ex.StackTrace);
            }
            finally
            {
                DestinationFolderPath = null;
                DestinationFileName = null;
                objGenericMsgItem = null;
            }

            return result;
        }

        /// <summary>
        /// Converts HTML to plain text with a fixed chain of regex replacements. Whitespace is
        /// normalized, head, script and style blocks are dropped, and cells, rows, paragraphs and
        /// line-break tags become tabs and carriage returns. All remaining tags are then stripped,
        /// entities are decoded or removed, and runs of breaks and tabs are shortened. On any
        /// exception the original source is returned unchanged.
        /// </summary>
        internal string GetTextFromHTMLScript(string source)
        {
            try
            {
                // Source line breaks become spaces and tabs are deleted. Every break and tab in
                // the output therefore comes from markup mapped below, not from how the source was
                // formatted.
                string result = source.Replace("\r", " ");
                result = result.Replace("\n", " ");
                result = result.Replace("\t", string.Empty);

                // Collapses space runs to a single space, so 'a    b' becomes 'a b'. The later
                // patterns can then rely on at most one space in a row.
                result = Regex.Replace(result, @"( )+", " ");

                // Head tags are normalized first so that the greedy pattern two lines down can
                // remove everything from the first <head> to the last </head>. Because newlines
                // were replaced with spaces, '.' can span what were separate lines.
                result = Regex.Replace(result, @"<( )*head([^>])*>", "<head>", RegexOptions.IgnoreCase);
                result = Regex.Replace(result, @"(<( )*(/)( )*head( )*>)", "</head>", RegexOptions.IgnoreCase);
                result = Regex.Replace(result, "(<head>).*(</head>)", string.Empty, RegexOptions.IgnoreCase);

                result = Regex.Replace(result, @"<( )*script([^>])*>", "<script>", RegexOptions.IgnoreCase);
                result = Regex.Replace(result, @"(<( )*(/)( )*script( )*>)", "</script>", RegexOptions.IgnoreCase);
                // The lazy .*? removes each script block on its own, so text between two scripts
                // is kept. Style blocks are handled the same way below.
                result = Regex.Replace(result, "(<script>).*?(</script>)", string.Empty, RegexOptions.IgnoreCase);

                result = Regex.Replace(result, @"<( )*style([^>])*>", "<style>", RegexOptions.IgnoreCase);
                result = Regex.Replace(result, @"(<( )*(/)( )*style( )*>)", "</style>", RegexOptions.IgnoreCase);
                result = Regex.Replace(result, "(<style>).*?(</style>)", string.Empty, RegexOptions.IgnoreCase);

                // Each table cell becomes a tab. Together with the row rule and tag stripping,
                // '<tr><td>A</td><td>B</td>' ends up as '\r\r\tA\tB'.
                result = Regex.Replace(result, @"<( )*td([^>])*>", "\t", RegexOptions.IgnoreCase);

                // Only '<br>' with optional spaces matches. Forms such as '<br/>' are later
                // removed by the general tag rule without producing a break.
                result = Regex.Replace(result, @"<( )*br( )*>", "\r", RegexOptions.IgnoreCase);

                result = Regex.Replace(result, @"<( )*li( )*>", "\r", RegexOptions.IgnoreCase);

                result = Regex.Replace(result, @"<( )*div([^>])*>", "\r\r", RegexOptions.IgnoreCase);

                result = Regex.Replace(result, @"<( )*tr([^>])*>", "\r\r", RegexOptions.IgnoreCase);

                // Any tag whose name begins with p matches here, for example <pre> as well as <p>,
                // and each becomes a paragraph break.
                result = Regex.Replace(result, @"<( )*p([^>])*>", "\r\r", RegexOptions.IgnoreCase);

                // Removes every remaining tag, including all closing tags. A lone '<' with no '>'
                // after it is left as text.
                result = Regex.Replace(result, @"<[^>]*>", string.Empty, RegexOptions.IgnoreCase);

                result = Regex.Replace(result, @"&nbsp;", " ", RegexOptions.IgnoreCase);

                result = Regex.Replace(result, @"&bull;", " * ", RegexOptions.IgnoreCase);
                result = Regex.Replace(result, @"&lsaquo;", "<", RegexOptions.IgnoreCase);
                result = Regex.Replace(result, @"&rsaquo;", ">", RegexOptions.IgnoreCase);
                result = Regex.Replace(result, @"&trade;", "(tm)", RegexOptions.IgnoreCase);
                result = Regex.Replace(result, @"&frasl;", "/", RegexOptions.IgnoreCase);
                // &lt; and &gt; are decoded only after tags were stripped, so the decoded brackets
                // are not taken for markup.
                result = Regex.Replace(result, @"&lt;", "<", RegexOptions.IgnoreCase);
                result = Regex.Replace(result, @"&gt;", ">", RegexOptions.IgnoreCase);
                result = Regex.Replace(result, @"&copy;", "(c)", RegexOptions.IgnoreCase);
                result = Regex.Replace(result, @"&reg;", "(r)", RegexOptions.IgnoreCase);
                // Any other entity with 2 to 6 characters between & and ; is deleted rather than
                // decoded, so '&amp;' and '&#169;' disappear from the text.
                result = Regex.Replace(result, @"&(.{2,6});", string.Empty, RegexOptions.IgnoreCase);

                result = result.Replace("\n", "\r");

                // Removes spaces between breaks and tabs, turning for example '\r \r' into '\r\r'.
                // The following rules then see unbroken runs.
                result = Regex.Replace(result, "(\r)( )+(\r)", "\r\r", RegexOptions.IgnoreCase);
                result = Regex.Replace(result, "(\t)( )+(\t)", "\t\t", RegexOptions.IgnoreCase);
                result = Regex.Replace(result, "(\t)( )+(\r)", "\t\r", RegexOptions.IgnoreCase);
                result = Regex.Replace(result, "(\r)( )+(\t)", "\r\t", RegexOptions.IgnoreCase);

                // Tabs that fill an otherwise empty line between two breaks are dropped.
                result = Regex.Replace(result, "(\r)(\t)+(\r)", "\r\r", RegexOptions.IgnoreCase);

                // A run of tabs right after a break is cut to a single tab.
                result = Regex.Replace(result, "(\r)(\t)+", "\r\t", RegexOptions.IgnoreCase);

                // Seeds for the loop below: runs of three or more breaks are reduced toward two,
                // and runs of five or more tabs toward four.
                string breaks = "\r\r\r";
                string tabs = "\t\t\t\t\t";

                // Each pass replaces occurrences of the current pattern with the limit and then
                // lengthens the pattern by one character. result.Length is read again on every
                // pass, so the number of passes shrinks as the text shrinks.
                for (int index = 0; index < result.Length; ++index)
                {
                    result = result.Replace(breaks, "\r\r");
                    result = result.Replace(tabs, "\t\t\t\t");
                    breaks = breaks + "\r";
                    tabs = tabs + "\t";
                }
                return result;
            }
            catch (Exception Ex)
            {
                MessageClass.ObjLogger.Error("Methods->GetTextFromHTMLScript :: " + Ex.Message);
                MessageClass.ObjLogger.Error("StackTrace :: " + Ex.StackTrace);
                // On failure the untouched input is returned, so the caller still has some text to
                // show.
                return source;
            }
        }

        /// <summary>
        /// Converts RTF to HTML with the Itenso RTF library: the string is parsed into a document,
        /// and the converter renders it with ConvertScope All, which enables every part of the HTML
        /// output. Returns null when parsing or conversion throws.
        /// </summary>
        internal string ConvertRtfToHtml(string RtfScript)
        {
            Itenso.Rtf.Converter.Html.RtfHtmlConvertSettings objRtfHtmlConvertSettings = null;
            string Result = null;
            try
            {
                if (!string.IsNullOrEmpty(RtfScript))
                {
                    // NUL characters are removed before parsing. Null or empty input skips this
                    // step and goes straight to BuildDoc.
                    RtfScript = RtfScript.Replace("\0", "");
                }

                Itenso.Rtf.IRtfDocument rtfDocument = Itenso.Rtf.Support.RtfInterpreterTool.BuildDoc(RtfScript);
                objRtfHtmlConvertSettings = new Itenso.Rtf.Converter.Html.RtfHtmlConvertSettings();
                objRtfHtmlConvertSettings.ConvertScope = Itenso.Rtf.Converter.Html.RtfHtmlConvertScope.All; //Covert everything

                Itenso.Rtf.Converter.Html.RtfHtmlConverter converter;
                converter = new Itenso.Rtf.Converter.Html.RtfHtmlConverter(rtfDocument, objRtfHtmlConvertSettings);

                Result = converter.Convert();
            }
            catch (Exception Ex)
            {
                MessageClass.ObjLogger.Error("Methods->ConvertRtfToHtml :: ", Ex);
                MessageClass.ObjLogger.Error("StackTrace :: " + Ex.StackTrace);
            }
            finally
            {
                objRtfHtmlConvertSettings = null;
                RtfScript = null;
            }
            return Result;
        }

        /// <summary>
        /// Replaces each character from Path.GetInvalidFileNameChars with an underscore, so 'Re:
        /// a/b?' becomes 'Re_ a_b_'. Backslash is in that set, so a full path passed here loses its
        /// separators. Null input throws inside the loop and is returned as null.
        /// </summary>
        internal string RemoveInvalidCharsFromFileName(string filename)
        {
            string FileName = filename;
            try
            {
                foreach (char invalidChar in Path.GetInvalidFileNameChars())
                {
                    FileName = FileName.Replace(invalidChar, '_');
                }
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("Methods->RemoveInvalidCharsFromFileName :: ", ex);
                MessageClass.ObjLogger.Error("Stack Trace :: " + ex.StackTrace);
            }
            return FileName;
        }

        /// <summary>
        /// Maps the five handled appointment types to display labels. Any other value gives null.
        /// </summary>
        internal string GetAppointmentString(TORTEZA.SysMessagingItems.AppoinmentType objAppointment)
        {
            string strAppointment = null;
            try
            {
                switch (objAppointment)
                {
                    case TORTEZA.SysMessagingItems.AppoinmentType.Appointment:
                        strAppointment = "Appoinment";
                        break;
                    case TORTEZA.SysMessagingItems.AppoinmentType.Reminder:
                        strAppointment = "Reminder";
                        break;
                    case TORTEZA.SysMessagingItems.AppoinmentType.Anniversary:
                        strAppointment = "Anniversary";
                        break;
                    case TORTEZA.SysMessagingItems.AppoinmentType.AlldayEvent:
                        strAppointment = "All day event";
                        break;
                    case TORTEZA.SysMessagingItems.AppoinmentType.Meeting:
                        strAppointment = "Meeting";
                        break;
                }
            }
            catch (Exception Ex)
            {
                MessageClass.ObjLogger.Error("Methods->GetAppointmentString :: ", Ex);
                MessageClass.ObjLogger.Error("StackTrace :: " + Ex.StackTrace);
            }
            return strAppointment;
        }

        /// <summary>
        /// Joins the FileName of each non-null attachment, skipping null or empty names. Returns
        /// null when no name was found. An element of another type throws during the cast and is
        /// logged.
        /// </summary>
        internal string GetAttachmentNames(ArrayList Attachments)
        {
            string AttachmentNames = null;

            try
            {
                if (Attachments != null && Attachments.Count > 0)
                {
                    foreach (TORTEZA.SysMessagingItems.Attachment objAttachment in Attachments)
                    {
                        if (objAttachment != null)
                        {
                            if (!string.IsNullOrEmpty(objAttachment.FileName))
                            {
                                AttachmentNames = AttachmentNames + ", " + objAttachment.FileName;
                            }
                        }
                    }
                }
                if (!string.IsNullOrEmpty(AttachmentNames))
                {
                    // Names are joined with a leading ', ', and the whitespace trim runs before
                    // the comma trim, so a space stays at the front. For example, 'a.pdf' and
                    // 'b.txt' give ' a.pdf, b.txt'.
                    AttachmentNames = AttachmentNames.Trim();
                    AttachmentNames = AttachmentNames.Trim(new char[] { ',' });
                }
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("Methods->GetAttachments :: ", ex);
                MessageClass.ObjLogger.Error("StackTrace :: " + ex.StackTrace);
            }
            finally
            {
                Attachments = null;                 
            }
            return AttachmentNames;
        }

        /// <summary>
        /// Reads the encrypted property list into a dictionary keyed by each property's Name
        /// attribute, holding its display name and show flag. A missing file, empty decrypted text
        /// or a parse error yields an empty dictionary, never null.
        /// </summary>
        internal Dictionary<string, PropertyDetails> GetPropertyDetailsFromXMLFile(string XmlFilePath)
        {
            Dictionary<string, PropertyDetails> dict_PropertyDetails = new Dictionary<string, PropertyDetails>();
            bool IspropertyPresent = true; 
            try
            {
                string filePath = XmlFilePath;
                if (File.Exists(filePath))
                {                   
                    string XmlContent = null;
                    
                    // The file is decrypted in memory by FileProtection. Only the resulting text
                    // is parsed.
                    XmlContent = new TORTEZA.MailExaminerCommon.FileProtection().DecryptXMLFile(XmlFilePath);

                    if (!string.IsNullOrEmpty(XmlContent))
                    {
                        XmlDocument xmlDoc = new XmlDocument();
                        // With a null XmlResolver, the parser does not fetch external DTDs or
                        // entities named in the document.
                        xmlDoc.XmlResolver = null;
                        xmlDoc.LoadXml(XmlContent);
                        // Finds Property elements at any depth, in document order.
                        XmlNodeList PropertyNodeList = xmlDoc.GetElementsByTagName("Property");

                        if (PropertyNodeList != null)
                        {
                            if (PropertyNodeList.Count > 0)
                            {
                                foreach (XmlNode objPropertyNode in PropertyNodeList)
                                {
                                    try
                                    {                                       
                                            // A node missing any of the three attributes is
                                            // skipped without a log entry.
                                            if (objPropertyNode.Attributes[MessageClass.Attribute_Name] != null && objPropertyNode.Attributes[MessageClass.Attribute_DisplayName] != null && objPropertyNode.Attributes[MessageClass.Attribute_ShowInPDF] != null)
                                            {
                                                PropertyDetails objPropertyDetails = new PropertyDetails();
                                                objPropertyDetails.Name = objPropertyNode.Attributes[MessageClass.Attribute_Name].Value;
                                                objPropertyDetails.DisplayName = objPropertyNode.Attributes[MessageClass.Attribute_DisplayName].Value;
                                                // The ShowInPDF attribute sets ShowInMHT.
                                                // bool.TryParse accepts 'true' or 'false' in any
                                                // case and sets IspropertyPresent to false for
                                                // anything else, so a value like 'yes' hides the
                                                // property.
                                                bool.TryParse(objPropertyNode.Attributes[MessageClass.Attribute_ShowInPDF].Value, out IspropertyPresent);
                                                objPropertyDetails.ShowInMHT = IspropertyPresent;


                                                // With duplicate Name values, the first node wins
                                                // and later ones are ignored.
                                                if (!dict_PropertyDetails.ContainsKey(objPropertyNode.Attributes[MessageClass.Attribute_Name].Value))
                                                {
                                                    dict_PropertyDetails.Add(objPropertyNode.Attributes[MessageClass.Attribute_Name].Value, objPropertyDetails);
                                                }
                                                objPropertyDetails = null;
                                            }
                                    }
                                    catch (Exception)
                                    {
                                        // A failing node is logged without its exception details,
                                        // and the loop continues with the next node.
                                        MessageClass.ObjLogger.Error("Methods->GetPropertyDetailsFromXMLFile :: while reading property from xml file");
                                        continue;
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    MessageClass.ObjLogger.Error("Methods->GetPropertyDetailsFromXMLFile :: " + MessageClass.ErrMsg_UnableToFindXMLFile + " at location " + filePath);
                }
            }
            catch (Exception Ex)
            {
                MessageClass.ObjLogger.Error("Methods->GetPropertyDetailsFromXMLFile :: ", Ex);
                MessageClass.ObjLogger.Error("StackTrace :: " + Ex.StackTrace);
            }
            
            return dict_PropertyDetails;
        }

        /// <summary>
        /// Returns the folder containing the executing assembly. If the lookup throws, the method
        /// returns the literal 'getApplicationPath' rather than null, so a null check will not
        /// detect the failure.
        /// </summary>
        internal string getApplicationPath()
        {
            string strPath = "getApplicationPath";
            try
            {
                strPath = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            }
            catch (Exception e)
            {
                MessageClass.ObjLogger.Error("Methods->getApplicationPath :: " + e.Message);
                MessageClass.ObjLogger.Error("Stack Strace :: " + e.StackTrace);
            }
            return strPath;
        }

        /// <summary>
        /// Appends one row per custom property whose value is not null, using the key as the label.
        /// Rows follow Hashtable enumeration order, which is not insertion order.
        /// </summary>
        internal void AppendCustomProperties(Hashtable CustomProperties, ref StringBuilder sb)
        {
            string[] PropertyKeys = null;
            object objPropertyValue = null;
            try
            {
                if (CustomProperties != null)
                {
                    if (CustomProperties.Count > 0)
                    {
                        PropertyKeys = new string[CustomProperties.Count];
                        // Copying into a string array requires every key to be a string. A
                        // non-string key makes CopyTo throw, and the outer catch skips all custom
                        // properties.
                        CustomProperties.Keys.CopyTo(PropertyKeys, 0);

                        for (int i = 0; i < PropertyKeys.Length; i++)
                        {
                            try
                            {
                                objPropertyValue = CustomProperties[PropertyKeys[i]];
                                if (objPropertyValue != null)
                                {                                   
                                    // AppendPropertyNameAndValue also drops values with empty text
                                    // and HTML-encodes the value. The key is written as given.
                                    AppendPropertyNameAndValue(PropertyKeys[i], objPropertyValue, ref sb);
                                }
                            }
                            catch (Exception ex)
                            {
                                MessageClass.ObjLogger.Error("Methods->AppendCustomProperties :: while appending custom property", ex);
                            }
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                MessageClass.ObjLogger.Error("Methods->AppendCustomProperties :: ", Ex);
                MessageClass.ObjLogger.Error("StackTrace :: " + Ex.StackTrace);
            }
            finally
            {
                CustomProperties = null;
                PropertyKeys = null;
                objPropertyValue = null;
            }
        }

        /// <summary>
        /// Returns the combined folder path, creating the folder if it is missing. FolderCreated is
        /// true both for a new folder and for one that already existed, so it means "exists", not
        /// "was just made". On failure the method returns null and FolderCreated stays false.
        /// </summary>
        internal string CreateFolder(string PathToCreateFolderIn, string FolderName, out bool FolderCreated)
        {
            string DestinationFolderPath = null;
            FolderCreated = false;
            try
            {
                // Path.Combine ignores PathToCreateFolderIn when FolderName is rooted; for
                // example, C:\Out combined with D:\X gives D:\X.
                string AbsoluteFolderPath = Path.Combine(PathToCreateFolderIn, FolderName);

                if (!Directory.Exists(AbsoluteFolderPath))
                {
                    Directory.CreateDirectory(AbsoluteFolderPath);
                    DestinationFolderPath = AbsoluteFolderPath;
                    FolderCreated = true;
                }
                else
                {
                    DestinationFolderPath = AbsoluteFolderPath;
                    FolderCreated = true;
                }
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("Methods->CreateFolder :: ", ex);
                MessageClass.ObjLogger.Error("StackTrace :: " + ex.StackTrace);
            }
            finally
            {
                PathToCreateFolderIn = null;
                FolderName = null;
            }
            return DestinationFolderPath;
        }

        /// <summary>
        /// Only 1 maps to 'Busy'. Every other value, including 0, negatives and other status codes,
        /// reads as 'Free'.
        /// </summary>
        internal string GetBusyString(int Busy)
        {
            string BusyCode = Busy.ToString();
            if (BusyCode == "1")
            {
                return "Busy";
            }
            else
            {
                return "Free";
            }
        }

        /// <summary>
        /// Maps 0, 1 and 2 to Low, Normal and High. Any other value returns null.
        /// </summary>
        internal string GetImportanceString(int p_Importance)
        {
            string strImportance = null;
            try
            {
                switch (p_Importance.ToString())
                {
                    case "0":
                        strImportance = "Low";
                        break;
                    case "1":
                        strImportance = "Normal";
                        break;
                    case "2":
                        strImportance = "High";
                        break;
                }
            }
            catch (Exception Ex)
            {
                MessageClass.ObjLogger.Error("Methods->GetImportanceString :: ", Ex);
                MessageClass.ObjLogger.Error("StackTrace :: " + Ex.StackTrace);
            }
            return strImportance;
        }

        /// <summary>
        /// Expects a full type name that is already lower-case. The match is exact and
        /// case-sensitive, so any other casing or type returns null.
        /// </summary>
        internal string GetIPMClassString(string Type)
        {

            switch (Type)
            {
                case "torteza.sysmessagingitems.appointmentitem":
                    return "AppointmentItem";
                case "torteza.sysmessagingitems.contactitem":
                    return "ContactItem";
                case "torteza.sysmessagingitems.journalitem":
                    return "JournalItem";
                case "torteza.sysmessagingitems.mail":
                    return "MailItem";
                case "torteza.sysmessagingitems.noteitem":
                    return "StickyNoteItem";
                case "torteza.sysmessagingitems.taskitem":
                    return "TaskItem";
                default:
                    return null;
            }
        }

        /// <summary>
        /// Appends rows for each recurrence pattern set on rec, taking labels from
        /// dict_PropertyDetails. The custom, daily and monthly checks are independent, so more than
        /// one of them can emit rows. The weekly and yearly blocks sit inside the MoveRecurrence
        /// check. Every block ends with rec.RepeatDates. A label key missing from the dictionary
        /// throws KeyNotFoundException; the outer catch keeps the rows already appended and drops
        /// the rest.
        /// </summary>
        internal void AppendRecurrenceProperties(TORTEZA.SysMessagingItems.Recurrence rec, ref StringBuilder sb, Dictionary<string, PropertyDetails> dict_PropertyDetails)
        {
            TORTEZA.SysMessagingItems.Custom Custom = null;
            TORTEZA.SysMessagingItems.Daily Daily = null;
            TORTEZA.SysMessagingItems.Monthly Monthly = null;
            TORTEZA.SysMessagingItems.Weekly Weekly = null;
            TORTEZA.SysMessagingItems.Yearly Yearly = null;
            TORTEZA.SysMessagingItems.MoveRecurrence MrEnum;
            try
            {
                if (rec != null)
                {
                    if (rec.CustomRecurrence != null)
                    {
                        Custom = rec.CustomRecurrence;
                        AppendPropertyNameAndValue(dict_PropertyDetails["Duration"].DisplayName, Custom.Duration, ref sb);
                        AppendPropertyNameAndValue(dict_PropertyDetails["RepeatEndDates"].DisplayName, Custom.RepeatEndDates, ref sb);
                        AppendPropertyNameAndValue(dict_PropertyDetails["RepeatStartDates"].DisplayName, Custom.RepeatStartDates, ref sb);
                        AppendPropertyNameAndValue(dict_PropertyDetails["RepeatDates"].DisplayName, rec.RepeatDates, ref sb);
                    }
                    if (rec.DailyRecurrence != null)
                    {
                        Daily = rec.DailyRecurrence;
                        AppendPropertyNameAndValue(dict_PropertyDetails["Interval"].DisplayName, Daily.Interval, ref sb);
                        AppendPropertyNameAndValue(dict_PropertyDetails["NoEndDate"].DisplayName, Daily.NoEndDate, ref sb);
                        AppendPropertyNameAndValue(dict_PropertyDetails["Occurrence"].DisplayName, Daily.Occurrence, ref sb);
                        AppendPropertyNameAndValue(dict_PropertyDetails["RepeatforUnit"].DisplayName, Daily.RepeatforUnit, ref sb);
                        AppendPropertyNameAndValue(dict_PropertyDetails["RepeatDates"].DisplayName, rec.RepeatDates, ref sb);
                    }
                    if (rec.MonthlyRecurrence != null)
                    {
                        Monthly = rec.MonthlyRecurrence;
                        AppendPropertyNameAndValue(dict_PropertyDetails["DayOfMonth"].DisplayName, Monthly.DayOfMonth, ref sb);
                        AppendPropertyNameAndValue(dict_PropertyDetails["Interval"].DisplayName, Monthly.Interval, ref sb);
                        AppendPropertyNameAndValue(dict_PropertyDetails["NoEndDate"].DisplayName, Monthly.NoEndDate, ref sb);
                        AppendPropertyNameAndValue(dict_PropertyDetails["Occurrence"].DisplayName, Monthly.Occurrence, ref sb);
                        // Enum values are passed as ToString() text, so the row shows the member
                        // name rather than its number. The yearly enums below are handled the same
                        // way.
                        AppendPropertyNameAndValue(dict_PropertyDetails["RecSubType"].DisplayName, Monthly.RecSubType.ToString(), ref sb);
                        AppendPropertyNameAndValue(dict_PropertyDetails["RepeatforUnit"].DisplayName, Monthly.RepeatforUnit, ref sb);
                        AppendPropertyNameAndValue(dict_PropertyDetails["Week_Day"].DisplayName, Monthly.Week_Day, ref sb);
                        AppendPropertyNameAndValue(dict_PropertyDetails["RepeatDates"].DisplayName, rec.RepeatDates, ref sb);
                    }

                    if (rec.MoveRecurrence != null)
                    {
                        MrEnum = rec.MoveRecurrence;
                        // The MoveRecurrence value is written as its name and comes before any
                        // weekly or yearly rows.
                        AppendPropertyNameAndValue(dict_PropertyDetails["MoveRecurrence"].DisplayName, MrEnum.ToString(), ref sb);
                        if (rec.WeeklyRecurrence != null)
                        {
                            Weekly = rec.WeeklyRecurrence;

                            AppendPropertyNameAndValue(dict_PropertyDetails["Interval"].DisplayName, Weekly.Interval, ref sb);
                            AppendPropertyNameAndValue(dict_PropertyDetails["NoEndDate"].DisplayName, Weekly.NoEndDate, ref sb);
                            AppendPropertyNameAndValue(dict_PropertyDetails["Occurrence"].DisplayName, Weekly.Occurrence, ref sb);
                            AppendPropertyNameAndValue(dict_PropertyDetails["RepeatforUnit"].DisplayName, Weekly.RepeatforUnit, ref sb);
                            AppendPropertyNameAndValue(dict_PropertyDetails["WeekDays"].DisplayName, Weekly.WeekDays, ref sb);
                            AppendPropertyNameAndValue(dict_PropertyDetails["RepeatDates"].DisplayName, rec.RepeatDates, ref sb);
                        }

                        if (rec.YearlyRecurrence != null)
                        {
                            Yearly = rec.YearlyRecurrence;
                            AppendPropertyNameAndValue(dict_PropertyDetails["DayOfMonth"].DisplayName, Yearly.DayOfMonth, ref sb);
                            AppendPropertyNameAndValue(dict_PropertyDetails["Interval"].DisplayName, Yearly.Interval, ref sb);
                            AppendPropertyNameAndValue(dict_PropertyDetails["MonthOfYearEnum"].DisplayName, Yearly.MonthOfYearEnum.ToString(), ref sb);
                            AppendPropertyNameAndValue(dict_PropertyDetails["NoEndDate"].DisplayName, Yearly.NoEndDate, ref sb);
                            AppendPropertyNameAndValue(dict_PropertyDetails["Occurrence"].DisplayName, Yearly.Occurrence, ref sb);
                            AppendPropertyNameAndValue(dict_PropertyDetails["RecSubType"].DisplayName, Yearly.RecSubType.ToString(), ref sb);
                            AppendPropertyNameAndValue(dict_PropertyDetails["RepeatforUnit"].DisplayName, Yearly.RepeatforUnit, ref sb);
                            AppendPropertyNameAndValue(dict_PropertyDetails["WeekDaysEnum"].DisplayName, Yearly.WeekDaysEnum.ToString(), ref sb);
                            AppendPropertyNameAndValue(dict_PropertyDetails["WeekEnum"].DisplayName, Yearly.WeekEnum.ToString(), ref sb);
                            AppendPropertyNameAndValue(dict_PropertyDetails["RepeatDates"].DisplayName, rec.RepeatDates, ref sb);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("Methods->AppendRecurrenceProperties :: ", ex);
                MessageClass.ObjLogger.Error("StackTrace :: " + ex.StackTrace);

            }
            finally
            {
                rec = null;
                Custom = null;
                Daily = null;
                Monthly = null;
                Weekly = null;
                Yearly = null;
                dict_PropertyDetails = null;
            }
        }

        /// <summary>
        /// Reads a public property by name through reflection; fields are not searched. Returns
        /// null when the property does not exist, when objectToCheck is null, or when GetProperty
        /// or the getter throws, for example on an ambiguous name or an indexed property.
        /// </summary>
        internal object GetFieldValue(object objectToCheck, string PropertyName)
        {
            object obj = null;
            try
            {
                Type t = objectToCheck.GetType();

                if (t.GetProperty(PropertyName) != null)
                {
                    obj = t.GetProperty(PropertyName).GetValue(objectToCheck, null);
                }
            }
            catch (Exception Ex)
            {
                MessageClass.ObjLogger.Error("Methods->GetFieldValue :: ", Ex);
                MessageClass.ObjLogger.Error("StackTrace ::" + Ex.StackTrace);
            }

            return obj;
        }

        /// <summary>
        /// Loads the RTF into a Windows Forms RichTextBox and reads back its Text. Invalid RTF
        /// makes the Rtf setter throw, and the original RTF string is then returned unchanged.
        /// </summary>
        internal string GetPlainTextFromRtfScript(string RtfScript)
        {
            string PlainText = RtfScript;
            RichTextBox objRichTextBox = null;
            try
            {
                objRichTextBox = new RichTextBox();
                objRichTextBox.Rtf = RtfScript;
                PlainText = objRichTextBox.Text;
            }
            catch (Exception Ex)
            {
                MessageClass.ObjLogger.Error("Methods->GetPlainTextFromRtfScript :: ", Ex);
                MessageClass.ObjLogger.Error("StackTrace ::" + Ex.StackTrace);
            }
            finally
            {
                objRichTextBox = null;
            }
            return PlainText;
        }

        /// <summary>
        /// Appends one row with a bold label cell and a value cell. A null value, or one whose text
        /// is empty, adds nothing. Value text is HTML-encoded unless IsHtml is true, in which case
        /// it is inserted as markup. The label is never encoded.
        /// </summary>
        internal void AppendPropertyNameAndValue(string PropertyName, object objPropertyValue, ref StringBuilder objStringBuilder, bool IsHtml = false)
        {

            try
            {

                if (objPropertyValue != null && !string.IsNullOrEmpty(Convert.ToString(objPropertyValue.ToString())))
                {
                    string PropertyvalueInHtml = null;

                    // DateTime is recognized by its short type name. GetDateTimeValue turns
                    // MinValue into null, so the check below drops that row; other dates become
                    // culture-formatted text.
                    if (objPropertyValue != null && objPropertyValue.GetType().Name.Equals("DateTime"))
                    {
                        objPropertyValue = GetDateTimeValue((DateTime)objPropertyValue);
                    }
                    if (objPropertyValue != null && !string.IsNullOrEmpty(Convert.ToString(objPropertyValue.ToString())))
                    {                  
                        // With IsHtml false, 'a<b' is written as 'a&lt;b'. With IsHtml true, the
                        // text is inserted unchanged.
                        PropertyvalueInHtml = IsHtml ? Convert.ToString(objPropertyValue.ToString()) : System.Net.WebUtility.HtmlEncode(Convert.ToString(objPropertyValue.ToString()));
                    }
                    if (!string.IsNullOrEmpty(PropertyvalueInHtml))
                    {
                        objStringBuilder.Append("<tr>");
                        PropertyvalueInHtml = "<td nowrap><B>" + PropertyName + "</B></td><td>" + PropertyvalueInHtml + "</td>";
                        objStringBuilder.Append(PropertyvalueInHtml);
                        objStringBuilder.Append("</tr>");
                    }
                }
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("Methods->AppendPropertyNameAndValue :: ", ex);
                MessageClass.ObjLogger.Error("StackTrace :: " + ex.StackTrace);
            }
            finally
            {
                PropertyName = null;
                objPropertyValue = null;
            }
        }

        /// <summary>
        /// DateTime.MinValue serves as the "no date" marker and gives null. Any other value is
        /// formatted by Convert.ToString using the current culture, so the text depends on the
        /// machine's regional settings.
        /// </summary>
        internal string GetDateTimeValue(DateTime objDateTime)
        {
            string DateTimeString = null;

            try
            {
                if (objDateTime == DateTime.MinValue)
                {
                    DateTimeString = null;
                }
                else
                {
                    DateTimeString = Convert.ToString(objDateTime);
                }
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("Methods->GetDateTimeValue :: " + ex.Message);
                MessageClass.ObjLogger.Error("StackTrace :: " + ex.StackTrace);
            }
            return DateTimeString;
        }

        /// <summary>
        /// Maps 0 to 4 to Daily, Weekly, Monthly, Yearly and Custom. The default case returns null
        /// for any other value.
        /// </summary>
        internal string GetRecurrenceTypeString(int RecurrenceType)
        {
            string m_value;
            try
            {
                m_value = RecurrenceType.ToString();
                switch (m_value)
                {
                    case "0":
                        m_value = "Daily";
                        break;
                    case "1":
                        m_value = "Weekly";
                        break;
                    case "2":
                        m_value = "Monthly";
                        break;
                    case "3":
                        m_value = "Yearly";
                        break;
                    case "4":
                        m_value = "Custom";
                        break;
                    default:
                        return null;
                }
                return m_value;
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("Methods->GetRecurrenceTypeString :: ", ex);
                MessageClass.ObjLogger.Error("StackTrace :: " + ex.StackTrace);
            }

            return null;
        }

        /// <summary>
        /// Returns true when the file no longer exists afterwards: it was deleted, was already
        /// absent, or the path was null or empty. Returns false only when deletion throws, for
        /// example on a locked file.
        /// </summary>
        internal bool DeleteFile(string FilePath)
        {
            bool Result = false;
            try
            {
                if (!string.IsNullOrEmpty(FilePath))
                {
                    if (File.Exists(FilePath))
                    {
                        File.Delete(FilePath);
                        Result = true;
                    }
                    else
                    {
                        Result = true;
                    }
                }
                else
                {
                    Result = true;
                }
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("Methods->DeleteFile :: ", ex);
                MessageClass.ObjLogger.Error("StackTrace ::" + ex.StackTrace);
            }
            finally
            {
                FilePath = null;
            }
            return Result;
        }

        /// <summary>
        /// A path counts as long at 255 characters or more (the check is greater than 254). Null or
        /// empty is never long.
        /// </summary>
        internal bool IsLongFilePath(string DestinationFilePath)
        {
            bool result = false;
            try
            {
                if (!string.IsNullOrEmpty(DestinationFilePath))
                {
                    if (DestinationFilePath.Length > 254)
                    {
                        result = true;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("Methods->IsLongFilePath :: ", ex);
            }
            finally
            {
                DestinationFilePath = null;
            }
            return result;
        }

        /// <summary>
        /// Returns DestinationFilePath unchanged when it has at most 242 characters (260 minus 18).
        /// A longer path is moved into the MessageClass.IssueFileFolderName subfolder of
        /// ShortFolderPath, which is created if missing, or kept in its own folder when
        /// ShortFolderPath is empty. The base name is then cut one character at a time until the
        /// path without extension fits, keeping at least one character. The extension is added
        /// afterwards, so the final path can exceed 242 by its length.
        /// </summary>
        internal string GetShortFilePathIfExceedsLongPath(string ShortFolderPath, string DestinationFilePath)
        {
            bool ExceedsLongPath = false;
            string ShortFilePath = DestinationFilePath;
            string FileName = null;
            string Extension = null;
            try
            {
                if (!string.IsNullOrEmpty(ShortFilePath))
                {
                    // Name and extension are split at the last backslash and the last dot. A name
                    // with no dot makes Substring throw, and the catch returns the original path.
                    FileName = DestinationFilePath.Substring(DestinationFilePath.LastIndexOf('\\') + 1);
                    FileName = FileName.Substring(0, FileName.LastIndexOf('.'));
                    Extension = DestinationFilePath.Substring(DestinationFilePath.LastIndexOf('.'));

                    if (DestinationFilePath.Length > 260-18)
                    {
                        ExceedsLongPath = true;
                    }

                    if (ExceedsLongPath)
                    {
                        if (string.IsNullOrEmpty(ShortFolderPath))
                        {
                            // Without a ShortFolderPath, the file stays in its current folder and
                            // only its name is shortened.
                            ShortFolderPath = DestinationFilePath.Substring(0, DestinationFilePath.LastIndexOf('\\'));
                        }
                        else
                        {
                            if (!Directory.Exists(ShortFolderPath.TrimEnd('\\') + "\\" + MessageClass.IssueFileFolderName))
                            {
                                Directory.CreateDirectory(ShortFolderPath.TrimEnd('\\') + "\\" + MessageClass.IssueFileFolderName);
                                ShortFolderPath = ShortFolderPath.TrimEnd('\\') + "\\" + MessageClass.IssueFileFolderName;
                            }
                            else if ((ShortFolderPath.TrimEnd('\\') + "\\").Contains(MessageClass.IssueFileFolderName))
                            {
                                ShortFolderPath = ShortFolderPath.TrimEnd('\\');
                            }
                            else
                            {
                                ShortFolderPath = ShortFolderPath.TrimEnd('\\') + "\\" + MessageClass.IssueFileFolderName;
                            }
                            
                        }
                        ShortFilePath = ShortFolderPath.TrimEnd('\\') + "\\" + FileName;

                        int FileNameLength = FileName.Length;
                        if (ShortFilePath.Length > 260-18)
                        {
                            // Example: a 230-character folder plus the backslash and a
                            // 20-character name gives 251. Nine passes cut the name to 11
                            // characters, leaving exactly 242 before the extension.
                            while (ShortFilePath.Length > 260-18)
                            {
                                // Stops at one character so the name never becomes empty, even if
                                // the path is still too long.
                                if (FileNameLength == 1)
                                {
                                    break;
                                }
                                ShortFilePath = ShortFolderPath.TrimEnd('\\') + "\\" + FileName.Substring(0, FileNameLength - 1);
                                FileNameLength--;
                            }
                        }
                        else
                        {
                            // A moved path that already fits is returned at once with its
                            // extension.
                            return ShortFilePath + Extension;
                        }

                        ShortFilePath = ShortFilePath + Extension;
                    }
                    else
                    {
                        ShortFilePath = DestinationFilePath;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("Methods->GetShortFilePathIfExceedsLongPath :: " + ex.Message);
                MessageClass.ObjLogger.Error("Stack Strace :: " + ex.StackTrace);
            }
            return ShortFilePath;
        }

        /// <summary>
        /// Keeps everything before the first backslash, such as the drive 'C:', and cleans the
        /// rest. Invalid path characters and * " ? / &gt; &lt; : become underscores, so
        /// C:\a:b\c?.txt turns into C:\a_b\c_.txt, and backslashes are kept. A path without a
        /// backslash makes Substring throw, and the method then returns an empty string because
        /// both parts are still null.
        /// </summary>
        public string RemoveInvalidCharsFromFilePath(string p_strFilePath)
        {
            string FirstPart = null;
            string SecondPart = null;
            try
            {
                // First Get the Driver Name
                FirstPart = p_strFilePath.Substring(0, p_strFilePath.IndexOf("\\", 0));
                SecondPart = p_strFilePath.Substring(p_strFilePath.IndexOf("\\", 0));

                foreach (char invalidChar in Path.GetInvalidPathChars())
                {
                    SecondPart = SecondPart.Replace(invalidChar, '_');
                }
                // These characters are listed explicitly because Path.GetInvalidPathChars does not
                // cover all of them. ':' is replaced only after the drive was split off, so 'C:'
                // survives.
                SecondPart = SecondPart.Replace("*", "_");
                SecondPart = SecondPart.Replace("\"", "_");
                SecondPart = SecondPart.Replace("?", "_");
                SecondPart = SecondPart.Replace("/", "_");
                SecondPart = SecondPart.Replace(">", "_");
                SecondPart = SecondPart.Replace("<", "_");
                SecondPart = SecondPart.Replace(":", "_");
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("Methods->RemoveInvalidCharsFromFilePath :: " + ex.Message);
                MessageClass.ObjLogger.Error("StackTrace ::" + ex.StackTrace);
            }
            return FirstPart + SecondPart;
        }

        /// <summary>
        /// Turns DestinationFilePath into a path that can be used and is not taken yet. It cleans
        /// invalid characters and puts .html output in a subfolder named after the file. Paths over
        /// 255 characters move into the issue folder under p_strActualDestPath and are cut to 248
        /// plus the extension if still too long. Each HTML output gets a fresh folder, and _1, _2
        /// and so on are appended until no file exists. The issue folder path is also stored in the
        /// static MessageClass.IssueFilePath.
        /// </summary>
        internal string GetValidPathName(string p_strActualDestPath, string DestinationFilePath)
        {
            string strDestFileName = string.Empty;
            string strNewFileName = string.Empty;
            string strFilePath = string.Empty;
            string strExtensionName = string.Empty;
            string strNewFilePath = string.Empty;
            string strOrigFilePath = string.Empty;
            int index = 0;
            try
            {
                // Cleaning comes first, so every later substring works on the underscore-replaced
                // path.
                DestinationFilePath = RemoveInvalidCharsFromFilePath(DestinationFilePath);
                //Get the extension of attachment
                strExtensionName = DestinationFilePath.Substring(DestinationFilePath.LastIndexOf("."));
                //Get the file name for the attachment
                strDestFileName = DestinationFilePath.Substring(DestinationFilePath.LastIndexOf('\\') + 1);
                // Get the file path for the attachment
                strFilePath = DestinationFilePath.Substring(0, DestinationFilePath.LastIndexOf("\\"));
                // Get the subject line without any extension
                strNewFileName = strDestFileName.Substring(0, strDestFileName.LastIndexOf('.')).Trim();
                // remove any dots in the end of the Folder name.
                strNewFileName = strNewFileName.Trim(new char[] { '.' });

                strNewFileName = RemoveInvalidCharsFromFileName(strNewFileName);
                // Holds the full file name. It changes only in the uniqueness loop, where it is
                // rebuilt with a counter.
                string strOrigStrDestFileName = strDestFileName;

                // An '.html' extension in any letter case gets its own subfolder, so
                // C:\Out\Mail.html becomes C:\Out\Mail\Mail.html. Other extensions stay directly
                // in the folder.
                if (strExtensionName.ToLower() == ".html")
                {
                    strNewFilePath = strFilePath + "\\" + strNewFileName + "\\" + strDestFileName;
                }
                else
                {
                    strNewFilePath = strFilePath + "\\" + strDestFileName;
                }
                // Past 255 characters only the file name is kept, placed directly in the issue
                // folder. Any HTML subfolder from above is dropped.
                if (strNewFilePath.Length > 255)
                {
                    MessageClass.IssueFilePath = p_strActualDestPath + "\\" + MessageClass.IssueFileFolderName;
                    if (!Directory.Exists(MessageClass.IssueFilePath))
                    {
                        Directory.CreateDirectory(MessageClass.IssueFilePath);
                    }
                    strDestFileName = strNewFilePath.Substring(strNewFilePath.LastIndexOf("\\") + 1).Trim();

                    // Create New Path
                    strNewFilePath = MessageClass.IssueFilePath + "\\" + strDestFileName;
                    if (strNewFilePath.Length > 255)
                    {
                        // Cuts the whole path to 248 characters, trims spaces and trailing dots,
                        // and then appends the extension again. A 300-character .html path thus
                        // ends up at most 248 + 5 = 253 characters long.
                        strNewFilePath = strNewFilePath.Substring(0, 248).Trim();
                        // remove any dots in the end of the Folder name.
                        strNewFilePath = strNewFilePath.Trim(new char[] { '.' });
                        strNewFilePath += strExtensionName;
                    }
                    strFilePath = strNewFilePath.Substring(0, strNewFilePath.LastIndexOf("\\")).Trim();
                    strDestFileName = strNewFilePath.Substring(strNewFilePath.LastIndexOf("\\") + 1).Trim();
                }

                // For a html format, there is a separate folder created  which is equal to the 
                // file name of the destination file. The below code ensures that the destination
                // folder is physically avabl;e on the disk by creating the folder.
                if (strExtensionName.Equals(".html") || strExtensionName.Equals(".htm"))
                {
                    strFilePath = strNewFilePath.Substring(0, strNewFilePath.LastIndexOf("\\")).Trim();
                    // remove any dots in the end of the Folder name.
                    strFilePath = strFilePath.Trim(new char[] { '.' });
                    if (!strFilePath.Equals(MessageClass.IssueFilePath))
                    {
                        strOrigFilePath = strFilePath;
                        while (Directory.Exists(strFilePath))
                        {
                            index = index + 1;
                            strFilePath = strOrigFilePath + "(" + index + ")";
                        }
                        Directory.CreateDirectory(strFilePath);
                        strNewFilePath = strFilePath + "\\" + strDestFileName;
                    }
                }
                index = 0;

                while (true) // This loop runs until a file name is found that does not exist yet
                {
                    try
                    {
                        // Each pass rebuilds the candidate from the unchanged base name, so
                        // suffixes do not stack: Mail.pdf, then Mail_1.pdf, then Mail_2.pdf.
                        strNewFileName = strDestFileName.Substring(0, strDestFileName.LastIndexOf("."));

                        if (File.Exists(strNewFilePath))
                        {
                            index++;
                            strOrigStrDestFileName = strNewFileName + "_" + index.ToString();
                            // Only the file name changes; the folder chosen above stays.
                            strNewFilePath = strNewFilePath.Substring(0, strNewFilePath.LastIndexOf("\\")) + "\\" + strOrigStrDestFileName + strExtensionName;
                        }
                        else
                        {
                            break; // Break from the while loop
                        }
                    }
                    catch (Exception Ex2)
                    {
                        MessageClass.ObjLogger.Error("MailToPDFConvertor Class -> GetValidPathName() [while loop for file name]:: " + Ex2.Message);
                        MessageClass.ObjLogger.Error("Stack Strace :: " + Ex2.StackTrace);
                    }
                }
            }
            catch (Exception Ex)
            {
                MessageClass.ObjLogger.Error("MailToPDFConvertor Class -> GetValidPathName() :: " + Ex.Message);
                MessageClass.ObjLogger.Error("Stack Strace :: " + Ex.StackTrace);
            }
            return strNewFilePath;
        }

        /// <summary>
        /// Converts the EML to MHTML with Aspose.Email instead of copying bytes. An existing
        /// destination is not overwritten; GetNewFilePathIfFileAlreadyExists supplies a numbered
        /// name such as Mail(1).mht, which is returned in SavedFilePath. Any load or save failure
        /// returns false with SavedFilePath null.
        /// </summary>
        internal bool ConvertToMHT(string EmlFilePath, string DestinationFilePath, out string SavedFilePath)
        {
            bool IsCovertedToMht = false;
            SavedFilePath = null;
            try
            {
                if (File.Exists(DestinationFilePath))
                {
                    DestinationFilePath = GetNewFilePathIfFileAlreadyExists(DestinationFilePath, false);
                }

                // SaveOptions.DefaultMhtml selects the MHTML output format with default settings.
                MailMessage eml = MailMessage.Load(EmlFilePath);
                eml.Save(DestinationFilePath, SaveOptions.DefaultMhtml);
                
                SavedFilePath = DestinationFilePath;
                IsCovertedToMht = true;
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("MailToPDFConvertor Class -> GetValidPathName() :: " + ex.Message);
                MessageClass.ObjLogger.Error("Stack Strace :: " + ex.StackTrace);
            }
            return IsCovertedToMht;
        }

        /// <summary>
        /// Returns the folder of DestinationFilePath joined with a free name from GetNewFileName,
        /// for example C:\Out\Mail(1).mht. Returns null for null or empty input or when the folder
        /// split throws.
        /// </summary>
        private string GetNewFilePathIfFileAlreadyExists(string DestinationFilePath, bool SaveAttachmentInNativeFormat)
        {
            string FilePath = null;

            try
            {
                string strDestinationFilePath = DestinationFilePath;

                if (string.IsNullOrEmpty(DestinationFilePath))
                {
                    return null;
                }

                // Get New File Name
                string NewFileName = GetNewFileName(strDestinationFilePath);
                FilePath = strDestinationFilePath.Substring(0, strDestinationFilePath.LastIndexOf('\\'));
                // generate a new file name
                FilePath = FilePath + "\\" + NewFileName;

                // If Long File Path
                if (IsLongFilePath(FilePath))
                {
                    FilePath = strDestinationFilePath.Substring(0, strDestinationFilePath.LastIndexOf('\\'));
                    // generate a new file name
                    FilePath = FilePath + "\\" + NewFileName;

                    NewFileName = GetNewFileName(FilePath);
                    
                    FilePath = strDestinationFilePath.Substring(0, strDestinationFilePath.LastIndexOf('\\'));
                    // generate a new file name
                    FilePath = FilePath + "\\" + NewFileName;
                }

            }
            catch (Exception Ex)
            {
                MessageClass.ObjLogger.Error("Methods->GetNewFilePathIfFileAlreadyExists :: ", Ex);
                MessageClass.ObjLogger.Error("Stack Strace :: " + Ex.StackTrace);
            }
            return FilePath;
        }

        /// <summary>
        /// Writes the bytes to exactly FilePath and replaces any existing file because of
        /// FileMode.Create, so callers needing a unique name must choose it first. With a null
        /// array the file is still created empty before the write fails and false is returned.
        /// </summary>
        internal bool WriteBytesToFile(byte[] contents, string FilePath)
        {
            bool Flag = false;
            FileStream writer = null;
            try
            {
                writer = new FileStream(FilePath, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite);
                writer.Write(contents, 0, contents.Length);
                Flag = true;              
            }
            catch (Exception Ex)
            {
                MessageClass.ObjLogger.Error("Methods->WriteBytesToFile :: " + Ex.Message);
                MessageClass.ObjLogger.Error("StackTrace :: " + Ex.StackTrace);
            }
            finally
            {
                if (writer != null)
                {
                    writer.Close();
                    writer = null;
                }
                contents = null;
            }
            return Flag;
        }

        /// <summary>
        /// Works like the two-argument overload but first picks a free name in FilePath's folder
        /// under m_Lock. The chosen path is reported through SavedFilePath; for example,
        /// C:\Out\a.eml existing gives C:\Out\a(1).eml. On failure SavedFilePath may be null or the
        /// chosen path, so only the return value tells success.
        /// </summary>
        internal bool WriteBytesToFile(byte[] contents, string FilePath, out string SavedFilePath)
        {
            bool Flag = false;
            FileStream writer = null;
            string NewFileName = null;
            SavedFilePath  = FilePath;
            SavedFilePath = null;
            try
            {
                lock (m_Lock)
                {
                    NewFileName = GetNewFileName(FilePath);
                    SavedFilePath = FilePath.Substring(0, FilePath.LastIndexOf('\\'));
                    SavedFilePath = SavedFilePath + "\\" + NewFileName;
                    writer = new FileStream(SavedFilePath, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite);
                    writer.Write(contents, 0, contents.Length);
                    Flag = true;
                }
            }
            catch (Exception Ex)
            {
                MessageClass.ObjLogger.Error("Methods->WriteBytesToFile :: " + Ex.Message);
                MessageClass.ObjLogger.Error("StackTrace :: " + Ex.StackTrace);
            }
            finally
            {
                if (writer != null)
                {
                    writer.Close();
                    writer = null;
                }
                contents = null;
                FilePath = null;
            }
            return Flag;
        }

        /// <summary>
        /// Reads the file into an array sized from the stream length. FileShare.Read lets other
        /// readers keep the file open at the same time. Status tells the caller whether the read
        /// finished; on failure the array is null.
        /// </summary>
        private byte[] GetFileBytes(string FilePath, out bool Status)
        {
            Status = false;
            FileStream reader = null;
            byte[] Contents = null;
            try
            {
                reader = new FileStream(FilePath, FileMode.Open, FileAccess.Read, FileShare.Read);
                Contents = new byte[reader.Length];
                reader.Read(Contents, 0, Contents.Length);

                Status = true;
            }
            catch (Exception Ex)
            {
                MessageClass.ObjLogger.Error("MailToPDFConvertor Class -> GetValidPathName() :: " + Ex.Message);
                MessageClass.ObjLogger.Error("Stack Strace :: " + Ex.StackTrace);
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                    reader = null;
                }
                FilePath = null;
            }
            return Contents;
        }

        /// <summary>
        /// Returns only a file name, not a path: the original name when it is free in FilePath's
        /// folder, otherwise the first free 'name(n)' with n counting from 1. With a.txt and
        /// a(1).txt present it returns a(2).txt. The name is checked, not reserved, so
        /// WriteStringToFile, the out-path WriteBytesToFile and SaveAttachmentToDisk call it inside
        /// m_Lock. Returns null if the folder split throws.
        /// </summary>
        private string GetNewFileName(string FilePath)
        {
            string NewFileName = null;
            int Num = 0;
            string DestinationFolder = null;
            
            try
            {
                DestinationFolder = FilePath.Substring(0, FilePath.LastIndexOf('\\'));
                DestinationFolder = DestinationFolder.TrimEnd('\\');

                string str_OrigFileName = System.IO.Path.GetFileNameWithoutExtension(FilePath);
                string str_Ext = System.IO.Path.GetExtension(FilePath);

                if (!string.IsNullOrEmpty(str_Ext))
                {
                    if (!str_Ext.Contains("."))
                    {
                        str_Ext = "." + str_Ext;
                    }
                }
                
                string str_NewFileName = str_OrigFileName;
                NewFileName = str_OrigFileName;

                while (File.Exists(DestinationFolder.TrimEnd('\\') + "\\" + str_NewFileName + str_Ext))
                {
                    Num = Num + 1;
                    str_NewFileName = str_OrigFileName + "(" + Num + ")";
                }
                NewFileName = str_NewFileName + str_Ext;
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("Methods->GetNewFileName :: ", ex);
                MessageClass.ObjLogger.Error("StackTrace :: ", ex);
            }
            return NewFileName;
        }

        /// <summary>
        /// Ensures the MessageClass.TempEmlFolderName subfolder exists under TempStoragePath and
        /// returns its path. FolderCreated comes from CreateFolder, so it is true for an existing
        /// folder as well.
        /// </summary>
        internal string CreateFolderForTempStoringEmlFiles(string TempStoragePath, out bool FolderCreated)
        {
            string FolderPath = null;
            FolderCreated = false;
            try
            {
                FolderPath = CreateFolder(TempStoragePath, MessageClass.TempEmlFolderName, out FolderCreated);
            }
            catch (Exception Ex)
            {
                MessageClass.ObjLogger.Error("Methods->CreateFolderForTempStoringEmlFiles :: ", Ex);
                MessageClass.ObjLogger.Error("StackTrace :: " + Ex.StackTrace);
            }
            finally
            {
                TempStoragePath = null;
            }
            return FolderPath;
        }

        /// <summary>
        /// Sets HtmlString as the HTML alternative body of the email and saves it as
        /// FileNameWithoutExtension.eml in TemporaryEmlStorageFolderPath. The path is built before
        /// saving, so it can come back non-null together with FileCreated false if SaveEml throws.
        /// </summary>
        internal string CreateTemporaryEmlFileWithHtmlBody(ref Chilkat.Email objEmail, string HtmlString, string TempStorageFolderPath, string TemporaryEmlStorageFolderPath, string FileNameWithoutExtension, out bool FileCreated)
        {
            string EmlFilePath = null;
            FileCreated = false;
            try
            {
                objEmail.AddHtmlAlternativeBody(HtmlString);       
                
                EmlFilePath = TemporaryEmlStorageFolderPath.TrimEnd('\\') + "\\" + FileNameWithoutExtension + ".eml";
                objEmail.SaveEml(EmlFilePath);
                FileCreated = true;
            }
            catch (Exception Ex)
            {
                MessageClass.ObjLogger.Error("Methods->CreateTemporaryEmlFileWithHtmlBody :: ", Ex);
                MessageClass.ObjLogger.Error("StackTrace :: " + Ex.StackTrace);
            }
            finally
            {
                if (objEmail != null)
                {
                    // objEmail is passed by ref, so this also clears the caller's variable. The
                    // caller cannot use its email object after this call.
                    objEmail = null;
                }
                HtmlString = null;
                TemporaryEmlStorageFolderPath = null;
                FileNameWithoutExtension = null;
            }
            return EmlFilePath;
        }

        /// <summary>
        /// Keeps attachments inside the email instead of on disk. Each one is added both as an
        /// attachment and as related data, and the row links to it by content ID, such as
        /// href=cid:abc. An embedded Mail is first converted to a temporary EML, which is deleted
        /// once its bytes are read. Other embedded types add no link and no log entry; a null
        /// embedded item throws and is logged.
        /// </summary>
        internal void EmbedAttachmentsIntoMHTFile(string PropertyName, ArrayList Attachments, string TempStorageFolderPath, ref StringBuilder sb, ref Chilkat.Email objEmail)
        {
            string attachmentHtmlContent = null;
            string strHyperLink = null;
            int BoundaryIndex = 0; 

            try
            {
                if (Attachments != null && Attachments.Count > 0)
                {                   
                    sb.Append("<tr>");
                    attachmentHtmlContent = "<td nowrap><B>" + PropertyName + "</B></td><td>";
                    foreach (TORTEZA.SysMessagingItems.Attachment objAttachment in Attachments)
                    {
                        try
                        {
                            string AttachNameWithExtension = GetFileNameWithExtension(objAttachment.FileName, objAttachment.Extension, objAttachment.IsEmbeded);
                            
                            if (objAttachment.IsEmbeded)
                            {                                
                                if (((object)objAttachment.EmbeddedMessage).GetType().ToString().ToLower() == "TORTEZA.SysMessagingItems.Mail".ToLower())
                                {
                                    TORTEZA.MessagingHelper.MailManipulator objMailManipulator = new TORTEZA.MessagingHelper.MailManipulator();
                                    TORTEZA.SysMessagingItems.Mail objEmbededMail = (TORTEZA.SysMessagingItems.Mail)objAttachment.EmbeddedMessage;

                                    if (objMailManipulator.convertEmailItemToEml(ref objEmbededMail, objEmbededMail.m_strEMLFilePath, TempStorageFolderPath))
                                    {
                                        // The EML is attached by path before it is deleted. Its
                                        // bytes are also added as related data, whose content ID
                                        // becomes the link target.
                                        objEmail.AddFileAttachment(objEmbededMail.m_strEMLFilePath);
                                        string ContentID = objEmail.AddRelatedData(AttachNameWithExtension, File.ReadAllBytes(objEmbededMail.m_strEMLFilePath));
                                        DeleteFile(objEmbededMail.m_strEMLFilePath);
                                        // Any 'CID-' text in the returned ID becomes 'cid:', so
                                        // 'CID-abc' turns into 'cid:abc', which the href can use.
                                        ContentID = ContentID.Replace("CID-", "cid:");
                                        strHyperLink += "  ,  <a href=" + ContentID + ">" + System.Net.WebUtility.HtmlEncode(AttachNameWithExtension) + "</a>";
                                    }
                                }
                            }
                            else
                            {                                
                                objEmail.AddDataAttachment(AttachNameWithExtension, objAttachment.AsArray);
                                string ContentID = objEmail.AddRelatedData(AttachNameWithExtension, objAttachment.AsArray);
                                // The Content-ID header goes onto the attachment at index
                                // NumAttachments - 1, read right after AddDataAttachment added
                                // this one.
                                BoundaryIndex = objEmail.NumAttachments - 1;
                                // The header holds the ID with MessageClass.ChilkatCID removed.
                                // The link built below instead puts MessageClass.CID in front of
                                // it.
                                ContentID = ReplaceCIDKeyWordWithEmptyString(ContentID);
                                objEmail.AddAttachmentHeader(BoundaryIndex, "Content-ID", ContentID);

                                ContentID = AddCIDKeywordToContentID(ContentID);
                                strHyperLink += "  ,  <a href=" + ContentID + ">" + System.Net.WebUtility.HtmlEncode(AttachNameWithExtension) + "</a>" ;
                            }                            
                        }
                        catch (Exception ex)
                        {
                            MessageClass.ObjLogger.Error("Methods->EmbedAttachmentsIntoMHTFile :: while embeding attachments ::" + ex.Message);
                        }
                    }

                    if (!string.IsNullOrEmpty(strHyperLink))
                    {
                        // Removes the leading separator in the same way as in AppendHyperLink; for
                        // example, '  ,  <a>x</a>' ends as '  <a>x</a>'.
                        strHyperLink = strHyperLink.Trim();
                        strHyperLink = strHyperLink.Trim(new char[] { ',' });
                    }
                    attachmentHtmlContent += strHyperLink + "</td>";

                    sb.Append(attachmentHtmlContent);
                    sb.Append("</tr>");
                }
            }
            catch (Exception Ex)
            {
                MessageClass.ObjLogger.Error("Methods->EmbedAttachmentsIntoMHTFile :: ", Ex);
                MessageClass.ObjLogger.Error("StackTrace :: " + Ex.StackTrace);
            }
            finally
            {
                PropertyName = null;
                Attachments = null;
                attachmentHtmlContent = null;
                strHyperLink = null;
                TempStorageFolderPath = null;
            }
        }

        /// <summary>
        /// Removes every occurrence of MessageClass.ChilkatCID from the ID. A null ID throws, is
        /// logged, and gives null.
        /// </summary>
        private string ReplaceCIDKeyWordWithEmptyString(string  ContentID)
        {
            string result = null;
            try
            {
                result =  ContentID.Replace(MessageClass.ChilkatCID, "");
            }
            catch (Exception Ex)
            {
                MessageClass.ObjLogger.Error("Methods->ReplaceCIDKeyWordWithEmptyString :: ", Ex);
                MessageClass.ObjLogger.Error("StackTrace :: " + Ex.StackTrace);
            }
            finally
            {
                ContentID = null;
            }
            return result;
        }

        /// <summary>
        /// Prefixes MessageClass.CID. A null ID yields just the prefix, because string
        /// concatenation treats null as empty.
        /// </summary>
        private string AddCIDKeywordToContentID(string ContentID)
        {
            string result = null;
            try
            {
                result = MessageClass.CID + ContentID;
            }
            catch (Exception Ex)
            {
                MessageClass.ObjLogger.Error("Methods->AddCIDKeywordToContentID :: ", Ex);
                MessageClass.ObjLogger.Error("StackTrace :: " + Ex.StackTrace);
            }
            finally
            {
                ContentID = null;
            }
            return result;
        }

        /// <summary>
        /// Converts the HTML string into an MHT file with Chilkat.Mht. Unlike most methods here it
        /// rethrows after logging, so callers see the failure.
        /// </summary>
        internal void CreateMHT(string HtmlContent, string MHTFilePath)
        {
            try
            {
                Chilkat.Mht objMHT = new Chilkat.Mht();
                objMHT.HtmlToMHTFile(HtmlContent, MHTFilePath);
            }
            catch (Exception Ex)
            {
                MessageClass.ObjLogger.Error("Methods->CreateMHT :: ", Ex);
                MessageClass.ObjLogger.Error("StackTrace :: " + Ex.StackTrace);
                throw;
            }
        }

        /// <summary>
        /// Returns the bytes to embed for one attachment: the raw array for a plain attachment, or
        /// the bytes of a temporary EML made from an embedded Mail, which is deleted after reading.
        /// When conversion fails, the type is unsupported or an exception occurs, the initial
        /// 255-byte buffer is returned, so a null check does not reveal failure.
        /// </summary>
        internal byte[] GetAttachmentBytes(TORTEZA.SysMessagingItems.Attachment objAttachment, string TempStorageFolderPath)
        {
            byte[] BytesOfAttachment = new byte[255];
            object objEmbededItem = null;
            TORTEZA.SysMessagingItems.Mail objMessage = null;
            try
            {
                if (objAttachment.IsEmbeded == false)
                {
                    BytesOfAttachment = objAttachment.AsArray;
                }                
                else
                {
                    objEmbededItem = objAttachment.EmbeddedMessage;
                    if (objEmbededItem != null)
                    {
                        if (objEmbededItem.GetType().ToString().ToLower() == "TORTEZA.SysMessagingItems.Mail".ToLower())
                        {
                            objMessage = (TORTEZA.SysMessagingItems.Mail)objEmbededItem;
                            if (new TORTEZA.MessagingHelper.MailManipulator().convertEmailItemToEml(ref objMessage, objMessage.m_strEMLFilePath, TempStorageFolderPath))
                            {
                                BytesOfAttachment = File.ReadAllBytes(objMessage.m_strEMLFilePath);
                                DeleteFile(objMessage.m_strEMLFilePath);
                            }
                        }
                        else
                        {
                            MessageClass.ObjLogger.Error("Methods->GetAttachmentBytes :: Attachment type is " + objEmbededItem.GetType().ToString() + " which is not supported.");
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                MessageClass.ObjLogger.Error("Methods->GetAttachmentBytes :: ", Ex);
                MessageClass.ObjLogger.Error("StackTrace :: " + Ex.StackTrace);
            }
            finally
            {
                objEmbededItem = null;
                objMessage = null;
            }
            return BytesOfAttachment;
        }
        #endregion
    }
}
