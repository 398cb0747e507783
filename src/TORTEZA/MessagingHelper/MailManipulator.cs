/*
 * Maps a parsed email message onto the program's Mail objects. Raw MIME bytes or an EML file are
 * loaded with MailBee and handed to CreateSysMailUsingMailBee. When the MailBee result lacks basic
 * header data, the work goes to a Chilkat-based mapping instead. MSG files are opened with Aspose
 * MapiMessage and copied section by section into a Mail by setMailProperty.
 * CreateSysMailUsingChilkat writes into the instance field m_objMail, so that field and its
 * m_objMailID must already exist before it runs. Most steps catch, log through m_objLogFile and
 * carry on, so a partly filled Mail is a normal outcome.
 */
using System;
using System.IO;
using System.Collections;
using TORTEZA.SysMessagingItems;
using TORTEZA.MailExaminerCommon;
using System.Runtime.CompilerServices;
using log4net;
using Chilkat;
using Aspose.Email.Mapi;
using System.Text;
#pragma warning disable
namespace TORTEZA.MessagingHelper
{  
    public partial class MailManipulator
    {
        #region CreateSysMailUsingChilkat

        /// <summary>
        /// Fills the shared m_objMail from a Chilkat Email: dates, headers, importance, recipients,
        /// bodies, sender, then three attachment lists merged into one ArrayList. The return value
        /// is the same Chilkat object that was passed in; the mapped result lives only in
        /// m_objMail. Any exception that escapes the inner handlers is logged, and m_objMail keeps
        /// whatever was set before the failure.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Email CreateSysMailUsingChilkat(string p_strFolderPath, string p_strTempPath, Email f_objMail)
        {
            // Reused in turn to join the To, CC and BCC addresses; it is cleared before each pass.
            string arrStrRecipients = string.Empty;
            string strRecipient = string.Empty;
            // Stays null unless the message's charset name resolves to a .NET Encoding.
            Encoding encodingCharSet = null;

            try
            {
                // Every timestamp below comes from LocalDate, because this path reads no separate
                // creation, sent or modified time.
                m_objMail.m_strFolderPath = p_strFolderPath;
                m_objMail.Size = f_objMail.Size;

                m_objMail.CreationTime = f_objMail.LocalDate;
                m_objMail.SentOn = f_objMail.LocalDate;
                m_objMail.LastModificationTime = f_objMail.LocalDate;

                // The whole raw header block is kept, so consumers can read fields that are not
                // mapped one by one.
                m_objMail.TransportMessageHeader = f_objMail.Header;

                // Importance is set only when an X-Priority header is present; otherwise m_objMail
                // keeps its earlier value.
                string strImportance = f_objMail.GetHeaderField("X-Priority");
                if (!string.IsNullOrEmpty(strImportance))
                {
                    strImportance = strImportance.ToLower();
                    // Values are lower-cased and all spaces removed before matching, so "1
                    // (Highest)" becomes "1(highest)", which hits the first case.
                    strImportance = strImportance.ToLower().Replace(" ", "");
                    
                    // Mapping: priorities 1 and 2 give 2, priority 3 gives 1, priorities 4 and 5
                    // give 0. Numeric, word and combined forms such as "4", "low" and "4(low)" are
                    // all accepted.
                    switch (strImportance.ToLower())
                    {
                        case "1(highest)":
                        case "1":
                        case "highest":
                            m_objMail.Importance = 2;
                            break;
                        case "2(high)":
                        case "2":       
                        case "high":
                            m_objMail.Importance = 2;
                            break;
                        case "3(normal)":
                        case "3":
                        case "normal":
                            m_objMail.Importance = 1;
                            break;
                        case "4(low)":
                        case "4":
                        case "low":
                            m_objMail.Importance = 0;
                            break;
                        case "5(lowest)":
                        case "5":
                        case "lowest": 
                            m_objMail.Importance = 0;
                            break;

                        // Any unrecognised X-Priority text falls back to 1, the same value as
                        // normal.
                        default:
                            m_objMail.Importance = 1;
                            break;
                    }                       
                }

                arrStrRecipients = strRecipient = string.Empty;
                // Joins non-empty addresses with ", ". The separator is added only when a later
                // index exists, so three addresses a, b and c give "a, b, c" with no trailing
                // comma.
                for (int i = 0; i < f_objMail.NumTo; i++)
                {
                    strRecipient = f_objMail.GetTo(i);
                    if (!string.IsNullOrEmpty(strRecipient))
                    {
                        arrStrRecipients += strRecipient;
                        if (i + 1 < f_objMail.NumTo)
                            arrStrRecipients += ", ";
                    }
                }

                m_objMail.To = arrStrRecipients;


                // Same joining rule as the To loop, applied to the CC list.
                arrStrRecipients = strRecipient = string.Empty;
                for (int i = 0; i < f_objMail.NumCC; i++)
                {
                    strRecipient = f_objMail.GetCC(i);
                    if (!string.IsNullOrEmpty(strRecipient))
                    {
                        arrStrRecipients += strRecipient;
                        if (i + 1 < f_objMail.NumCC)
                            arrStrRecipients += ", ";
                    }
                }

                m_objMail.CC = arrStrRecipients;


                // Same joining rule again, for the BCC list.
                arrStrRecipients = strRecipient = string.Empty;
                for (int i = 0; i < f_objMail.NumBcc; i++)
                {
                    strRecipient = f_objMail.GetBcc(i);
                    if (!string.IsNullOrEmpty(strRecipient))
                    {
                        arrStrRecipients += strRecipient;
                        if (i + 1 < f_objMail.NumBcc)
                            arrStrRecipients += ", ";
                    }
                }

                m_objMail.BCC = arrStrRecipients;


                // Body is first set to the raw Chilkat body. It is replaced below only when a
                // charset is declared and a plain-text part exists.
                m_objMail.Body = f_objMail.Body;
                // With no declared charset, neither InternetCodepage nor HTMLBody is set here.
                if (!string.IsNullOrEmpty(f_objMail.Charset))
                {
                    try
                    {
                        // GetEncoding throws for an unknown charset name. The catch logs it and
                        // leaves InternetCodepage unchanged, and the body extraction still runs.
                        encodingCharSet = Encoding.GetEncoding(f_objMail.Charset);
                        m_objMail.InternetCodepage = encodingCharSet.CodePage;
                    }
                    catch (Exception ex)
                    {
                        encodingCharSet = null;
                        m_objLogFile.Error(ex.Message + "\n" + ex.StackTrace);
                    }

                    // HTML and plain-text parts are read separately, so a message with both fills
                    // HTMLBody and Body.
                    try
                    {
                        if (f_objMail.HasHtmlBody())
                        {
                            m_objMail.HTMLBody = f_objMail.GetHtmlBody();
                        }
                        if (f_objMail.HasPlainTextBody())
                        {
                            m_objMail.Body = f_objMail.GetPlainTextBody();
                        }
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.Error(ex.Message + "\n" + ex.StackTrace);
                    }
                }


                // FromName and FromAddress are defaults. The header scan below can overwrite them
                // from the literal From field.
                m_objMail.SenderName = f_objMail.FromName;
                m_objMail.SenderEmailAddress = f_objMail.FromAddress;
                try
                {
                    // Scans header names in order and acts only on fields named "from", compared
                    // case-insensitively.
                    int iTotHeaderFields = f_objMail.NumHeaderFields;
                    for (int iLoop = 0; iLoop < iTotHeaderFields; iLoop++)
                    {
                        string strHeaderName = f_objMail.GetHeaderFieldName(iLoop);

                        if (strHeaderName.ToLower().Equals("from"))
                        {
                            string strMappedValue = f_objMail.GetHeaderField(strHeaderName);
                            if (!string.IsNullOrEmpty(strMappedValue))
                            {
                                // A From value without "@" is taken as a bare display name, and
                                // the scan continues. A value with "@" sets the address and ends
                                // the scan.
                                if (strMappedValue.Contains("@"))
                                {
                                    try
                                    {
                                        string str = f_objMail.GetHeaderField(strHeaderName);
                                        // For "Team <a@b>", '<' is at index 5 and '>' at index 9.
                                        // SenderName becomes "Team " (untrimmed), Length is 9-5-1
                                        // = 3, and the address is "a@b".
                                        if (str.Contains("<") && str.Contains(">"))
                                        {
                                            m_objMail.SenderName = str.Substring(0, str.IndexOf("<"));
                                            int StartIndex = str.IndexOf("<");
                                            int EndIndex = str.IndexOf(">");
                                            int Length = EndIndex - StartIndex - 1;

                                            m_objMail.SenderEmailAddress = str.Substring(str.IndexOf("<") + 1, Length);
                                        }
                                        else
                                        {
                                            // Without angle brackets, the whole header value is
                                            // used as the address, and SenderName keeps its
                                            // earlier value.
                                            m_objMail.SenderEmailAddress = f_objMail.GetHeaderField(strHeaderName);
                                        }
                                        break;
                                    }
                                    catch (Exception ex)
                                    {
                                        // A parse failure here ends the scan quietly. The sender
                                        // values set earlier remain.
                                        break;
                                    }
                                }
                                else
                                {
                                    m_objMail.SenderName = f_objMail.GetHeaderField(strHeaderName);
                                }
                            }
                        }
                    }

                }
                catch (Exception ex)
                {
                    m_objLogFile.Error("[MailMapping:Set from address] " + ex.Message + "\n" + ex.StackTrace);
                }

                // Subject and reply data are copied last, after the sender logic, and none of them
                // depends on it.
                m_objMail.Subject = f_objMail.Subject;
                m_objMail.ReceivedDateTime = f_objMail.LocalDate;
                m_objMail.ReplyTo = f_objMail.ReplyTo;
                m_objMail.XMailer = f_objMail.Mailer;

                Attachment pAttachment = null;
                // One list collects regular attachments, related items and attached messages. Its
                // running Count supplies each entry's AttachmentNo and the suffix of its ID, so
                // numbering continues across all three loops.
                ArrayList arrAttachment = new ArrayList();

                #region NumAttachments

                // Regular attachments. With two of them, they get numbers 0 and 1, and the first
                // related item below gets 2.
                for (int itrAttchLoop = 0; itrAttchLoop < f_objMail.NumAttachments; itrAttchLoop++)
                {
                    try
                    {
                        // The attachment's ID points at the parent mail's ID object. A failure
                        // while building it is ignored, and the attachment is still filled and
                        // added.
                        pAttachment = new Attachment();
                        pAttachment.Attachment_ID = new AttachmentID();
                        pAttachment.Attachment_ID.m_objItemID = m_objMail.m_objMailID;
                        pAttachment.Attachment_ID.m_objItemID.m_strGenericID = m_objMail.m_objMailID.m_strMailID;
                        // The prefix passed to MakeAttachmentID tells the three kinds apart:
                        // "Attachment", "InlineAttachment" or "EmbededAttachment".
                        pAttachment.Attachment_ID.m_strAttachmentID = MakeAttachmentID("Attachment", arrAttachment.Count.ToString());
                    }
                    catch
                    {

                    }

                    pAttachment.AttachmentNo = arrAttachment.Count;
                    pAttachment.FileName = f_objMail.GetAttachmentFilename(itrAttchLoop);
                    pAttachment.ContentID = f_objMail.GetAttachmentContentID(itrAttchLoop);
                    pAttachment.FileSize = f_objMail.GetAttachmentSize(itrAttchLoop);
                    // The attachment bytes are held in memory in AsArray; nothing is written to
                    // disk in this loop.
                    pAttachment.AsArray = f_objMail.GetAttachmentData(itrAttchLoop);

                    // When the file name has no extension, GetFileExtensionFromByteArray is given
                    // the data and the current name, and its result replaces FileName.
                    if (string.IsNullOrEmpty(Path.GetExtension(pAttachment.FileName)))
                        pAttachment.FileName = GetFileExtensionFromByteArray(pAttachment.AsArray, pAttachment.FileName);

                    pAttachment.DisplayName = pAttachment.FileName;
                    pAttachment.IsEmbeded = false;

                    try
                    {
                        if (!string.IsNullOrEmpty(pAttachment.FileName))
                        {
                            // The extension is taken from the name after
                            // RemoveInvalidCharsFromFileName, because Path.GetExtension can throw
                            // on characters that are not allowed in paths.
                            pAttachment.Extension = Path.GetExtension(RemoveInvalidCharsFromFileName(pAttachment.FileName));
                        }
                        else
                        {
                            pAttachment.Extension = string.Empty;
                        }
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.Error(ex.Message + "\n" + ex.StackTrace);
                    }

                    try
                    {
                        // Attachment_Path is the folder path with trailing backslashes trimmed,
                        // plus a backslash and the name. For example, "out\" and "a.pdf" give
                        // "out\a.pdf". With no name it is just the folder path.
                        if (string.IsNullOrEmpty(pAttachment.FileName))
                            pAttachment.Attachment_Path = p_strFolderPath;
                        else
                            pAttachment.Attachment_Path = p_strFolderPath.TrimEnd('\\') + "\\" + pAttachment.FileName;
                    }
                    catch { }

                    // Each attachment is added to the list before the callback check, so its
                    // number and position are final by then.
                    arrAttachment.Add(pAttachment);
                    if (x != null)
                    {
                        x(pAttachment);
                    }
                }

                #endregion

                #region NumRelatedItems

                // Related items, such as inline parts of a multipart/related body, are marked
                // Hidden. Their size comes from the byte array, not from a reported size.
                for (int itrRelatedItemLoop = 0; itrRelatedItemLoop < f_objMail.NumRelatedItems; itrRelatedItemLoop++)
                {
                    pAttachment = new Attachment();

                    try
                    {
                        pAttachment.Attachment_ID = new AttachmentID();
                        pAttachment.Attachment_ID.m_objItemID = m_objMail.m_objMailID;
                        pAttachment.Attachment_ID.m_objItemID.m_strGenericID = m_objMail.m_objMailID.m_strMailID;
                        pAttachment.Attachment_ID.m_strAttachmentID = MakeAttachmentID("InlineAttachment", arrAttachment.Count.ToString());

                    }
                    catch
                    { }
                    // AttachmentNo is read from the list count before Add, so it equals the index
                    // this item will take.
                    pAttachment.AttachmentNo = arrAttachment.Count;
                    pAttachment.FileName = f_objMail.GetRelatedFilename(itrRelatedItemLoop);

                    pAttachment.ContentID = f_objMail.GetRelatedContentID(itrRelatedItemLoop);
                    pAttachment.AsArray = f_objMail.GetRelatedData(itrRelatedItemLoop);
                    pAttachment.Hidden = true;

                    // The extension check here is wrapped in a try. If it throws, the original
                    // name is kept unchanged.
                    try
                    {
                        if (string.IsNullOrEmpty(Path.GetExtension(RemoveInvalidCharsFromFileName(pAttachment.FileName))))
                            pAttachment.FileName = GetFileExtensionFromByteArray(pAttachment.AsArray, pAttachment.FileName);
                    }
                    catch
                    {

                    }

                    pAttachment.DisplayName = pAttachment.FileName;
                    // AsArray.Length throws if GetRelatedData returned null. That exception is not
                    // caught per item and leaves the whole method through the outer catch.
                    pAttachment.FileSize = pAttachment.AsArray.Length;
                    pAttachment.IsEmbeded = false;

                    try
                    {
                        if (!string.IsNullOrEmpty(pAttachment.FileName))
                        {
                            pAttachment.Extension = Path.GetExtension(RemoveInvalidCharsFromFileName(pAttachment.FileName));
                        }
                        else
                        {
                            pAttachment.Extension = string.Empty;
                        }
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.Error(ex.Message + "\n" + ex.StackTrace);
                    }

                    // Path building follows the same rule as regular attachments, but without a
                    // try around it.
                    if (string.IsNullOrEmpty(pAttachment.FileName))
                        pAttachment.Attachment_Path = p_strFolderPath;
                    else
                        pAttachment.Attachment_Path = p_strFolderPath.TrimEnd('\\') + "\\" + pAttachment.FileName;

                    arrAttachment.Add(pAttachment);
                    if (x != null)
                    {
                        x(pAttachment);
                    }
                }

                #endregion

                #region NumAttachedMessages

                // Attached messages are each mapped into a nested Mail. A failure in one is
                // logged, and the loop moves on to the next.
                for (int itrAttachedMsg = 0; itrAttachedMsg < f_objMail.NumAttachedMessages; itrAttachedMsg++)
                {
                    string strFileName = f_objMail.GetAttachedMessageFilename(itrAttachedMsg);

                    // The file name is cleaned only when Chilkat supplied one.
                    if (strFileName != null)
                        strFileName = RemoveInvalidCharsFromFileName(strFileName);                        

                    try
                    {
                        Email f_objAttachedMail = f_objMail.GetAttachedMessage(itrAttachedMsg);

                        // A missing file name falls back to the attached message's subject plus
                        // ".eml", cleaned of invalid characters.
                        if (string.IsNullOrEmpty(strFileName) && !string.IsNullOrEmpty(f_objAttachedMail.Subject))
                        {
                            strFileName = f_objAttachedMail.Subject + ".eml";
                            strFileName = RemoveInvalidCharsFromFileName(strFileName);
                        }

                        Mail m_objEmbededMail = null;

                        // The attachment is added only when GetEmbededMailPropertiesUsingChilkat
                        // returns true. On false, nothing for this message enters the list and
                        // later items keep consecutive numbers.
                        if (GetEmbededMailPropertiesUsingChilkat(f_objAttachedMail, out m_objEmbededMail, MakeAttachmentID("EmbededAttachment", arrAttachment.Count.ToString()), p_strFolderPath, p_strTempPath))
                        {
                            // The size comes from the Chilkat message, because the nested Mail is
                            // not built from a file here.
                            m_objEmbededMail.Size = f_objAttachedMail.Size;
                            try
                            {
                                m_objEmbededMail.Attachment_ID = new AttachmentID();
                                m_objEmbededMail.Attachment_ID.m_objItemID = m_objMail.m_objMailID;
                                m_objEmbededMail.Attachment_ID.m_objItemID.m_strGenericID = m_objMail.m_objMailID.m_strMailID;
                                m_objEmbededMail.Attachment_ID.m_strAttachmentID = MakeAttachmentID("EmbededAttachment", arrAttachment.Count.ToString());
                            }
                            catch
                            {   
                            }

                            // The cleaned or subject-based name is stored on the nested Mail
                            // before GetAttachmentInfoFromEmbededMail reads it to build the
                            // attachment entry.
                            m_objEmbededMail.EmbededFileName = strFileName;

                            pAttachment = GetAttachmentInfoFromEmbededMail(ref m_objEmbededMail);

                            // GetDataForEmbeded receives the attachment and the live Chilkat
                            // message, so it must run before the Dispose below.
                            GetDataForEmbeded(pAttachment, f_objAttachedMail, p_strTempPath);

                            // The Chilkat object for the attached message is disposed as soon as
                            // its data has been taken.
                            if (f_objAttachedMail != null)
                            {
                                f_objAttachedMail.Dispose();
                                f_objAttachedMail = null;
                            }

                            // Unlike the other two loops, the folder path is not trimmed here, and
                            // the name used is strFileName rather than the attachment's FileName.
                            if (string.IsNullOrEmpty(pAttachment.FileName))
                                pAttachment.Attachment_Path = p_strFolderPath;
                            else
                                pAttachment.Attachment_Path = p_strFolderPath + "\\" + strFileName;

                            // The nested Mail is linked from the attachment, so consumers reach
                            // the inner message through its parent's attachment list.
                            pAttachment.EmbeddedMessage = m_objEmbededMail;
                            pAttachment.AttachmentNo = arrAttachment.Count;
                            arrAttachment.Add(pAttachment);

                            if (x != null)
                            {
                                x(pAttachment);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.Error(ex.Message + "\n" + ex.StackTrace);
                    }
                }

                #endregion

                // The list is assigned only after all three loops have finished, so
                // m_objMail.Attachments is never half built while the loops run.
                m_objMail.Attachments = arrAttachment;
                m_objMail.m_objIPMClassType = TORTEZA.SysMessagingItems.IPMClassType.IPM_NOTE;
            }
            catch (Exception ex)
            {
                m_objLogFile.Error(ex.Message + "\n" + ex.StackTrace);
            }

            return f_objMail;
        }

        #endregion

        #region MailHeaderPropertiesMapping

        /// <summary>
        /// Maps raw MIME bytes into the mail. It returns false for null input or when loading or
        /// mapping throws, and true after a MailBee mapping. A Chilkat fallback returns whatever
        /// that path returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool MailHeaderPropertiesMapping(byte[] p_mimeContent,
                                                string p_strFolderPath,
                                                string p_strTempPath,
                AttachFilterOptions p_oAttachmentFilter)
        {
            MailBee.Mime.MailMessage mailMessage = null;

            if (p_mimeContent == null)
            {
                return false;
            }

            try
            {
                try
                {

                    // MailBee parses the bytes first. Its result decides whether the MailBee
                    // mapping is used at all.
                    mailMessage = new MailBee.Mime.MailMessage();
                    mailMessage.LoadMessage(p_mimeContent);
                    // The Chilkat fallback is chosen when any of three things holds: the message
                    // has neither a Message-ID nor a raw header; it has no To recipients and no
                    // usable From; or both the sent and received dates are DateTime.MinValue,
                    // meaning MailBee found no date.
                    if ((String.IsNullOrEmpty(mailMessage.MessageID)
                        && String.IsNullOrEmpty(mailMessage.RawHeader))
                        || ((mailMessage.To == null || mailMessage.To.Count == 0)
                        && (mailMessage.From == null || String.IsNullOrEmpty(mailMessage.From.AsString)))
                        || (mailMessage.DateSent == DateTime.MinValue && mailMessage.DateReceived == DateTime.MinValue))
                    {
                        // Returning from inside the try still runs the finally, so the MailBee
                        // message is disposed before the Chilkat path's result reaches the caller.
                        return MailHeaderPropertiesMappingUsingChilkat(p_mimeContent, p_strFolderPath, p_strTempPath);
                    }
                    this.CreateSysMailUsingMailBee(p_strFolderPath, p_strTempPath, p_oAttachmentFilter, mailMessage);
                    // A full garbage collection is forced after each mapping.
                    GC.Collect();
                }
                catch (Exception ex)
                {
                    // Errors are logged, and false tells the caller the mail was not mapped.
                    // m_objMail may already hold some fields.
                    m_objLogFile.Error(ex.Message + "\n" + ex.StackTrace);
                    return false;
                }
            }
            finally
            {
                // The finally always disposes the MailBee message, on success, fallback or
                // exception.
                if (mailMessage != null)
                {
                    mailMessage.Dispose();
                    mailMessage = null;
                }
            }

            return true;
        }

        /// <summary>
        /// Same flow as the byte overload, but loading from an EML path. An empty path or a missing
        /// file returns false without any parsing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool MailHeaderPropertiesMapping(string p_strEMLFilePath,
                                                    string p_strFolderPath,
                                                    string p_strTempPath, AttachFilterOptions p_oAttachmentFilter)
        {
            MailBee.Mime.MailMessage mailMessage = null;
            if (string.IsNullOrEmpty(p_strEMLFilePath))
            {
                return false;
            }
            if (File.Exists(p_strEMLFilePath))
            {
                try
                {

                    mailMessage = new MailBee.Mime.MailMessage();
                    mailMessage.LoadMessage(p_strEMLFilePath);
                    // The EML path is recorded on m_objMail before the fallback decision, so the
                    // MailBee and Chilkat paths both see it.
                    if (this.m_objMail != null)
                    {
                        this.m_objMail.m_strEMLFilePath = p_strEMLFilePath;
                    }
                    // Unlike the byte overload, the dates are not part of this fallback test; only
                    // the ID and raw header, and the recipient and sender conditions, are checked.
                    if ((String.IsNullOrEmpty(mailMessage.MessageID)
                        && String.IsNullOrEmpty(mailMessage.RawHeader))
                        || ((mailMessage.To == null || mailMessage.To.Count == 0)
                        && (mailMessage.From == null || String.IsNullOrEmpty(mailMessage.From.AsString))))
                    {
                        return MailHeaderPropertiesMappingUsingChilkat(p_strEMLFilePath, p_strFolderPath, p_strTempPath);
                    }
                    this.CreateSysMailUsingMailBee(p_strFolderPath, p_strTempPath, p_oAttachmentFilter, mailMessage);
                    GC.Collect();
                }
                catch (Exception ex)
                {
                    m_objLogFile.Error(ex.Message + "\n" + ex.StackTrace);
                    return false;
                }
                finally
                {
                    if (mailMessage != null)
                    {
                        mailMessage.Dispose();
                    }
                    mailMessage = null;
                }
            }
            else
            {
                // A missing file is logged at Info level, not as an error, and reported as false.
                m_objLogFile.Info("File does not Exists.");
                return false;
            }


            return true;
        }
        #endregion

        #region MailHeaderPropertyMapping_MSG

        /// <summary>
        /// Loads an Outlook MSG file with Aspose and maps it into pMail through setMailProperty. It
        /// returns true only if loading and the call to setMailProperty complete without an
        /// exception escaping. The parameter named Path hides System.IO.Path inside this method.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool MailHeaderPropertyMapping_MSG(String Path, string p_strFolderPath, string p_strTempPath, AttachFilterOptions p_oAttachmentFilter, ref Mail pMail)
        {
            bool bResult = false;
            MapiMessage asposeMailObj = null;

            try
            {
                // Paths longer than 259 characters are not opened directly. The file is first
                // copied into the temp folder under a fresh GUID name ending in ".msg", and that
                // copy is loaded.
                if (Path.Length > 259)
                {
                    try
                    {
                        string sourcePath = p_strTempPath.TrimEnd('\\') + "\\" + Guid.NewGuid().ToString() + ".msg";
                        File.Copy(Path, sourcePath);
                        asposeMailObj = MapiMessage.FromFile(sourcePath);
                    }
                    catch(Exception ex)
                    {
                        // A failure while copying or loading the long-path copy is logged and
                        // returns false, before setMailProperty runs.
                        m_objLogFile.Error(ex.Message + "\n" + ex.StackTrace);
                        return bResult;
                    }
                }
                else 
                {
                    asposeMailObj = MapiMessage.FromFile(Path);
                }
                // pMail is passed by ref, so a new Mail created inside setMailProperty when pMail
                // is null reaches the caller.
                this.setMailProperty(asposeMailObj, p_strFolderPath, p_strTempPath, p_oAttachmentFilter, ref pMail);
                bResult = true;
            }
            catch (Exception ex)
            {
                m_objLogFile.Error(ex.Message + "\n" + ex.StackTrace);
            }

            return bResult;
        }

        #endregion

        #region SetMailProperty

        /// <summary>
        /// Set mail object propertains from aspose object.
        /// </summary>
        /// <param name="p_asposeMailObj">Aspose model email object.</param>
        /// <param name="p_strFolderPath">PST folder path.</param>
        /// <param name="p_strTempPath">Temporary path.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void setMailProperty(MapiMessage p_asposeMailObj, string p_strFolderPath, string p_strTempPath, AttachFilterOptions p_oAttachmentFilter, ref Mail pMail)
        {
            Attachment pAttachment = null;
            try
            {
                // A caller may pass a prepared Mail whose IDs are kept. Only a null reference is
                // replaced with a new Mail.
                if (pMail == null)
                {
                    pMail = new Mail();
                }

                pMail.FolderPath = p_strFolderPath;

                #region MailSubject

                // Each section has its own try, so a property Aspose cannot read leaves only that
                // section unset.
                try
                {
                    pMail.Subject = (p_asposeMailObj.Subject);
                    pMail.ConversationTopic = (p_asposeMailObj.ConversationTopic);
                }
                catch (Exception ex)
                {
                    m_objLogFile.Error(" setMailProperty " + ex.Message + "\n" + ex.StackTrace);
                }
                #endregion MailSubject

                #region Timing

                try
                {
                    // Both times are converted to local time. Year 1 means the property was empty,
                    // and each time then falls back to the other. For example, an empty
                    // DeliveryTime makes ReceivedDateTime take ClientSubmitTime.
                    pMail.SentOn = (p_asposeMailObj.ClientSubmitTime.ToLocalTime());
                    pMail.ReceivedDateTime = (p_asposeMailObj.DeliveryTime.ToLocalTime());

                    if (pMail.ReceivedDateTime.Year == 1)
                    {
                        pMail.ReceivedDateTime = p_asposeMailObj.ClientSubmitTime.ToLocalTime();
                    }

                    if (pMail.SentOn.Year == 1)
                    {
                        pMail.SentOn = p_asposeMailObj.DeliveryTime.ToLocalTime();
                    }

                }
                catch (Exception ex)
                {
                    m_objLogFile.Error(" setMailProperty " + ex.Message + "\n" + ex.StackTrace);
                }
                #endregion Timing

                #region MailBody

                try
                {
                    // BodyFormat stores Aspose's BodyContentType as its integer value. Only the
                    // body property that matches that type is filled.
                    pMail.BodyFormat = Convert.ToInt32(p_asposeMailObj.BodyType);

                    if (p_asposeMailObj.BodyType == BodyContentType.PlainText)
                    {
                        pMail.Body = p_asposeMailObj.Body;
                    }
                    if (p_asposeMailObj.BodyType == BodyContentType.Html)
                    {
                        pMail.HTMLBody = p_asposeMailObj.BodyHtml;
                    }
                    if (p_asposeMailObj.BodyType == BodyContentType.Rtf)
                    {
                        pMail.RTFBody = p_asposeMailObj.BodyRtf;
                    }
                }
                catch (Exception ex)
                {
                    m_objLogFile.Error(" setMailProperty " + ex.Message + "\n" + ex.StackTrace);
                }
                #endregion MailBody

                #region Recipients To, CC, Bcc

                try
                {
                    // Recipients are copied as Aspose's display strings, not as parsed address
                    // lists.
                    pMail.To = p_asposeMailObj.DisplayTo;
                    pMail.CC = p_asposeMailObj.DisplayCc;                      
                    pMail.BCC = p_asposeMailObj.DisplayBcc;
                }
                catch (Exception ex)
                {
                    m_objLogFile.Error(" setMailProperty " + ex.Message + "\n" + ex.StackTrace);
                }
                #endregion Recipients To, CC, Bcc

                #region SenderAddress

                try
                {
                    pMail.SenderEmailAddress = (p_asposeMailObj.SenderEmailAddress);
                    pMail.SenderName = (p_asposeMailObj.SenderName);
                    pMail.SenderEmailType = (p_asposeMailObj.SenderAddressType);
                }
                catch (Exception ex)
                {
                    m_objLogFile.Error(" setMailProperty " + ex.Message + "\n" + ex.StackTrace);
                }
                #endregion SenderAddress


                #region Attachments

                // AttachmentCount is taken from Aspose's collection before the list below is
                // built.
                pMail.AttachmentCount = p_asposeMailObj.Attachments.Count;

                if (p_asposeMailObj.Attachments != null)
                {
                    // `no` supplies the last part of each attachment ID. It advances only after an
                    // attachment is added, so an item whose handling throws leaves no gap.
                    int no = 0;
                    pMail.Attachments = new ArrayList();

                    MapiAttachmentCollection attachments = p_asposeMailObj.Attachments;

                    Chilkat.Email pChilkatEmbededMail = null;

                    Mail pEmbededMail = null;

                    foreach (MapiAttachment asposeAttachmentObj in attachments)
                    {
                        try
                        {
                            pAttachment = new Attachment();
                            // LongFileName is preferred over the short FileName. DisplayName is
                            // set only when Aspose provides one.
                            try
                            {
                                if (!string.IsNullOrEmpty(asposeAttachmentObj.LongFileName))
                                {
                                    pAttachment.FileName = asposeAttachmentObj.LongFileName;
                                }
                                else if (!string.IsNullOrEmpty(asposeAttachmentObj.FileName))
                                {
                                    pAttachment.FileName = asposeAttachmentObj.FileName;
                                }

                                if (!string.IsNullOrEmpty(asposeAttachmentObj.DisplayName))
                                {
                                    pAttachment.DisplayName = asposeAttachmentObj.DisplayName;
                                }
                            }
                            catch(Exception ex)
                            {
                                m_objLogFile.Error(" setMailProperty " + ex.Message + "\n" + ex.StackTrace);
                            }

                            try
                            {
                                // Aspose's own Extension wins. Otherwise the extension is taken
                                // from the chosen file name, and it stays unset when there is no
                                // name.
                                if (string.IsNullOrEmpty(asposeAttachmentObj.Extension))
                                {
                                    if (!string.IsNullOrEmpty(pAttachment.FileName))
                                    {
                                        pAttachment.Extension = Path.GetExtension(pAttachment.FileName);
                                    }
                                }
                                else
                                {
                                    pAttachment.Extension = asposeAttachmentObj.Extension;
                                }
                            }
                            catch(Exception ex)
                            {
                                m_objLogFile.Error(" setMailProperty " + ex.Message + "\n" + ex.StackTrace);
                            }

                            bool bIsEmbeddedMessage = false;
                            if (!string.IsNullOrEmpty(pAttachment.Extension))
                            {
                                // Attachments whose extension is ".eml" or ".msg", in any letter
                                // case, are treated as embedded messages and parsed into a nested
                                // Mail. All others keep their raw bytes.
                                if (pAttachment.Extension.ToLower().Equals(".eml") || pAttachment.Extension.ToLower().Equals(".msg"))
                                {
                                    bIsEmbeddedMessage = true;
                                    try
                                    {
                                        pAttachment.Hidden = true;
                                        pAttachment.IsEmbeded = true;
                                        pAttachment.FileNameLong = asposeAttachmentObj.LongFileName;

                                        // The attachment ID is built from the parent mail's
                                        // reader, mailbox, folder and mail IDs plus the running
                                        // counter.
                                        pAttachment.Attachment_ID = new AttachmentID(pMail.m_objMail_ID.m_objFolderID.m_objMailboxId.m_strReaderID, 
                                                                      pMail.m_objMail_ID.m_objFolderID.m_objMailboxId.m_strMailboxID, 
                                                                      pMail.m_objMail_ID.m_objFolderID.m_strFolderID, 
                                                                      pMail.m_objMail_ID.m_strMailID, 
                                                                      no.ToString());

                                        // Handling Extension != Null
                                        if (!string.IsNullOrEmpty(asposeAttachmentObj.Extension))
                                        {
                                            // The attachment is written to a temp file with a GUID
                                            // name, keeping Aspose's extension when there is one.
                                            // The file is only needed for measuring and parsing.
                                            pAttachment.Attachment_Path = Path.Combine(p_strTempPath, Guid.NewGuid().ToString() + asposeAttachmentObj.Extension);
                                        }
                                        else
                                        {
                                            pAttachment.Attachment_Path = Path.Combine(p_strTempPath, Guid.NewGuid().ToString());
                                        }

                                        asposeAttachmentObj.Save(pAttachment.Attachment_Path);
                                        pAttachment.FileSize = (Int32)new FileInfo(pAttachment.Attachment_Path).Length;

                                        // With a filter whose ExcludeAll is set, the nested
                                        // message is not parsed; only size and metadata are kept.
                                        if (p_oAttachmentFilter != null && p_oAttachmentFilter.ExcludeAll)
                                        {
                                            // Do Not Save Embedded Mail
                                            pAttachment.EmbeddedMessage = null;
                                        }
                                        else if (pAttachment.Extension.ToLower().Equals(".eml"))
                                        {
                                            // EML attachments are parsed with Chilkat from the
                                            // temp file. The Chilkat object is disposed once
                                            // GetEmbededMailPropertiesUsingChilkat has produced
                                            // the nested Mail.
                                            pChilkatEmbededMail = new Chilkat.Email();
                                            pEmbededMail = new Mail();

                                            pChilkatEmbededMail.LoadEml(pAttachment.Attachment_Path);

                                            pEmbededMail.m_objMailID = new MailID(pMail.m_objMail_ID.m_objFolderID.m_objMailboxId.m_strReaderID,
                                                                                pMail.m_objMail_ID.m_objFolderID.m_objMailboxId.m_strMailboxID,
                                                                                pMail.m_objMail_ID.m_objFolderID.m_strFolderID,
                                                                                Guid.NewGuid().ToString());

                                            GetEmbededMailPropertiesUsingChilkat(pChilkatEmbededMail, out pEmbededMail, null, p_strFolderPath, p_strTempPath);
                                            pAttachment.EmbeddedMessage = pEmbededMail;

                                            pChilkatEmbededMail.Dispose();
                                            pChilkatEmbededMail = null;
                                            pEmbededMail = null;
                                        }
                                        else if (pAttachment.Extension.ToLower().Equals(".msg"))
                                        {
                                            // MSG attachments recurse into
                                            // MailHeaderPropertyMapping_MSG with a child that
                                            // already has a fresh MailID. Because the child is not
                                            // null, setMailProperty fills it instead of replacing
                                            // it. An MSG nested inside an MSG recurses again, one
                                            // level per nesting.
                                            Mail child = null;
                                            try
                                            {
                                                child = new Mail();
                                                //Generting Uid for embedded childs....
                                                child.m_objMailID = new MailID(pMail.m_objMail_ID.m_objFolderID.m_objMailboxId.m_strReaderID,
                                                                                pMail.m_objMail_ID.m_objFolderID.m_objMailboxId.m_strMailboxID,
                                                                                pMail.m_objMail_ID.m_objFolderID.m_strFolderID,
                                                                                Guid.NewGuid().ToString());

                                                MailHeaderPropertyMapping_MSG(pAttachment.Attachment_Path, p_strFolderPath, p_strTempPath, p_oAttachmentFilter, ref child);
                                                pAttachment.EmbeddedMessage = child;
                                            }
                                            catch(Exception ex)
                                            {
                                                m_objLogFile.Error(" setMailProperty " + ex.Message + "\n" + ex.StackTrace);
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        m_objLogFile.Error(" setMailProperty " + ex.Message + "\n" + ex.StackTrace);
                                    }
                                }
                            }

                            // Regular attachments keep their bytes in AsArray and get the same ID
                            // and temp-file handling as embedded ones.
                            if (!bIsEmbeddedMessage)
                            {
                                //Attachment Required
                                pAttachment.AsArray = asposeAttachmentObj.BinaryData;
                                pAttachment.FileNameLong = asposeAttachmentObj.LongFileName;

                                pAttachment.Attachment_ID = new AttachmentID(pMail.m_objMail_ID.m_objFolderID.m_objMailboxId.m_strReaderID,
                                                                          pMail.m_objMail_ID.m_objFolderID.m_objMailboxId.m_strMailboxID,
                                                                          pMail.m_objMail_ID.m_objFolderID.m_strFolderID,
                                                                          pMail.m_objMail_ID.m_strMailID,
                                                                          no.ToString());

                                // Handling Extension != Null
                                if (!string.IsNullOrEmpty(asposeAttachmentObj.Extension))
                                {
                                    pAttachment.Attachment_Path = Path.Combine(p_strTempPath, Guid.NewGuid().ToString() + asposeAttachmentObj.Extension);
                                }
                                else
                                {
                                    pAttachment.Attachment_Path = Path.Combine(p_strTempPath, Guid.NewGuid().ToString());
                                }
                                asposeAttachmentObj.Save(pAttachment.Attachment_Path);
                                // For inline attachments, as judged by IsInlineAttachment against
                                // the body type, the attachment is hidden and its content ID is
                                // read from the MAPI property tag shown.
                                if (IsInlineAttachment(asposeAttachmentObj, p_asposeMailObj.BodyType))
                                {
                                    pAttachment.Hidden = true;
                                    pAttachment.ContentID = asposeAttachmentObj.GetPropertyString(0x3712001F);
                                }

                                // FileSize is measured from the saved temp file, so it counts the
                                // bytes Aspose actually wrote.
                                pAttachment.FileSize = (Int32)new FileInfo(pAttachment.Attachment_Path).Length;
                            }

                            // The attachment is added first, and only then is its temp file
                            // removed. The data is already in AsArray or in the nested Mail.
                            pMail.Attachments.Add(pAttachment);
                            no++;

                            // Removing the temp file keeps the temp folder from filling up across
                            // many mails. Attachment_Path still holds the removed file's name.
                            if (File.Exists(pAttachment.Attachment_Path))
                            {
                                File.Delete(pAttachment.Attachment_Path);
                            }
                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.Error(" setMailProperty " + ex.Message + "\n" + ex.StackTrace);
                        }
                    }

                }

                #endregion Attachments

                #region Transport headers
                try
                {
                    // The message ID comes from Aspose's property first. When that is empty, it
                    // falls back to the Message-ID header; Convert.ToString turns a missing header
                    // into an empty string, not null.
                    pMail.InternetMessageID = (p_asposeMailObj.InternetMessageId);
                    // Mails from this MSG path are classed IPM_NOTE, as on the Chilkat path.
                    pMail.m_objIPMClassType = TORTEZA.SysMessagingItems.IPMClassType.IPM_NOTE;
                    pMail.TransportMessageHeader = p_asposeMailObj.TransportMessageHeaders;
                    if (string.IsNullOrEmpty(pMail.InternetMessageID))
                    {
                        pMail.InternetMessageID = Convert.ToString(p_asposeMailObj.Headers["Message-ID"]);
                    }
                }
                catch (Exception ex)
                {
                    m_objLogFile.Error(" setMailProperty " + ex.Message + "\n" + ex.StackTrace);
                }
                #endregion Transport headers
            }
            catch (Exception ex)
            {
                // This outer handler catches only failures outside the per-section handlers, such
                // as a null attachment collection. It logs them, and pMail keeps the fields set so
                // far.
                m_objLogFile.Error(" setMailProperty " + ex.Message + "\n" + ex.StackTrace);
            }
        }

        #endregion
    }
}
