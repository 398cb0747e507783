/*
 * Builds an Outlook .msg file from an in-memory Mail item by first filling an Aspose MailMessage
 * (date, internet headers, Message-ID, decoded body text, attachments, recipients, sender,
 * subject, priority) and then converting it to a MapiMessage, on which the body, transport
 * headers, sensitivity, categories, on-behalf-of sender and timestamps are set before saving.
 * Attachment bytes are written as files next to the target path, and their paths are collected in
 * the shared m_tempPathAttachment list. Embedded Mail attachments recurse into this method or
 * convertEmailItemToEml with 1 as the last argument, so a nested .msg call adds its own output to
 * that list and skips cleanup. Only the call made with isRecursive 0 deletes every listed path in
 * its finally block. Most failures are logged and passed over, and the result is true only once
 * the MAPI message has been saved.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using log4net;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Web;
using TORTEZA.SysMessagingItems;

namespace TORTEZA.MessagingHelper
{
    public partial class MailManipulator
    {
        #region Private helper functions

        /// <summary>
        /// Save this email as in .msg format
        /// </summary>
        /// <param name="p_emailItem"></param>
        /// <param name="p_msgFilePath"></param>
        /// <param name="p_tempFolderPath"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool convertEmailItemToMsg(ref Mail p_emailItem, string p_msgFilePath, string p_tempFolderPath, int isRecursive = 0)
        {
            // Result of the whole conversion; it is set to true only right after msg1.Save
            // returns, so every early failure leaves it false.
            bool flag = false;
            // Holds the HTML body text chosen below, or the RTFBody text when neither HTML source
            // is present, and feeds the Html body content of the MAPI message later on.
            string strbodyRTF = null;
            // Charset name taken from the HTML or from InternetCodepage; an empty value means no
            // body encoding is applied to msg further down.
            string encoding = string.Empty;
            Aspose.Email.MailMessage msg = null;
            Aspose.Email.Mapi.MapiMessage msg1 = null;
            Aspose.Email.Mapi.MapiProperty msgProp = null;
            Aspose.Email.Attachment msgAttachment = null;
            Aspose.Email.MailAddress msgAddress = null;
            try
            {
                // The MailMessage is only an intermediate form: everything that
                // MapiMessage.FromMailMessage can carry over is placed on it before the conversion
                // near the end.
                msg = new Aspose.Email.MailMessage();

                // Any Message-ID already present on the fresh message is cleared, so the
                // Message-ID comes only from the item's own headers or InternetMessageID added
                // just below.
                if (msg.MessageId != null)
                {
                    msg.MessageId = null;
                }

                // DateTime.MinValue marks an unset time, so SentOn wins, ReceivedDateTime is the
                // fallback, and when both are unset msg.Date is left at whatever the new message
                // already holds.
                if (p_emailItem.SentOn != DateTime.MinValue)
                {
                    // SpecifyKind only relabels the value: 10:00 with Unspecified kind becomes
                    // 10:00 Local, with no shift of the clock time.
                    DateTime date = DateTime.SpecifyKind(p_emailItem.SentOn, DateTimeKind.Local);
                    msg.Date = date;
                }
                else if (p_emailItem.ReceivedDateTime != DateTime.MinValue)
                {
                    DateTime date = DateTime.SpecifyKind(p_emailItem.ReceivedDateTime, DateTimeKind.Local);
                    msg.Date = date;
                }

                // This assignment changes the caller's item, since p_emailItem is passed by ref.
                p_emailItem.FolderPath = p_tempFolderPath;
                // Existing internet headers are copied onto msg before the Message-ID check, so a
                // Message-ID carried in the dictionary reaches the message through this call
                // rather than through the block below.
                if (p_emailItem.m_dictInternetHeaderProps != null && p_emailItem.m_dictInternetHeaderProps.Count > 0)
                {
                    this.addDictValuesToMsgHeader(p_emailItem.m_dictInternetHeaderProps, ref msg, false);
                }
                // An empty dictionary is created when none exists so that the ContainsKey test
                // below can run and the synthesized Message-ID can be stored back on the item.
                if (p_emailItem.m_dictInternetHeaderProps == null)
                {
                    p_emailItem.m_dictInternetHeaderProps = new Dictionary<string, ArrayList>();
                }
                // When no Message-ID header exists, a one-entry dictionary is built from
                // InternetMessageID (or an empty string) and applied to msg, and the same list is
                // stored on the item so that a later conversion of this item finds it in its
                // header dictionary.
                if (!(p_emailItem.m_dictInternetHeaderProps.ContainsKey("Message-ID")))
                {
                    Dictionary<string, ArrayList> msgIdDict = new Dictionary<string, ArrayList>();
                    ArrayList internetIdList = new ArrayList();
                    if (!string.IsNullOrEmpty(p_emailItem.InternetMessageID))
                        internetIdList.Add(p_emailItem.InternetMessageID);
                    else
                        internetIdList.Add("");
                    msgIdDict.Add("Message-ID", internetIdList);
                    this.addDictValuesToMsgHeader(msgIdDict, ref msg, false);
                    p_emailItem.m_dictInternetHeaderProps.Add("Message-ID", internetIdList);
                }

                // Body text is taken in a fixed order: the HTMLBody string, then the raw HTML
                // bytes, then RTFBody; only the first source that has content is used.
                if (!string.IsNullOrEmpty(p_emailItem.HTMLBody))
                {
                    // The charset comes from getCharSet's reading of the HTML text and is applied
                    // to msg.BodyEncoding further down.
                    encoding = this.getCharSet(p_emailItem.HTMLBody);
                    strbodyRTF = p_emailItem.HTMLBody;
                }
                else if (p_emailItem.ByteArrHtmlBody != null && p_emailItem.ByteArrHtmlBody.Length > 0)
                {
                    // The bytes are decoded as UTF-8 here only so that getCharSet can read the
                    // declared charset; the real decode happens after an encoding has been chosen.
                    string sEncondin = new System.Text.UTF8Encoding().GetString(p_emailItem.ByteArrHtmlBody);
                    encoding = this.getCharSet(sEncondin);
                    System.Text.Encoding enc = null;
                    // A known InternetCodepage (anything but -1) overrides the declared charset,
                    // and encoding becomes its BodyName, for example 65001 gives "utf-8".
                    // GetEncoding is not guarded here, so an unsupported code page ends the whole
                    // conversion in the outer catch.
                    if (p_emailItem.InternetCodepage != -1)
                    {
                        enc = System.Text.Encoding.GetEncoding(p_emailItem.InternetCodepage);
                        encoding = enc.BodyName;
                    }
                    else
                    {
                        // A charset name containing "unicode", or a blank one, decodes as UTF-8.
                        // The encoding variable itself keeps the original name, which the
                        // BodyEncoding block further down tries again.
                        if (encoding.Contains("unicode") || encoding.Trim() == "")
                            enc = System.Text.Encoding.GetEncoding("utf-8");
                        else
                        {
                            // Only a charset name that resolves is put on msg.BodyEncoding here.
                            // An unknown name raises ArgumentException and the bytes are decoded
                            // as UTF-8 instead.
                            try
                            {
                                enc = System.Text.Encoding.GetEncoding(encoding);
                                msg.BodyEncoding = enc;
                            }
                            catch (ArgumentException)
                            {
                                enc = System.Text.Encoding.GetEncoding("utf-8");
                            }
                        }
                    }
                    // The raw HTML bytes are decoded with the encoding chosen above, so a body
                    // declared as, say, a single-byte charset is read in that charset rather than
                    // as UTF-8.
                    strbodyRTF = enc.GetString(p_emailItem.ByteArrHtmlBody);
                }
                else if (!string.IsNullOrEmpty(p_emailItem.RTFBody))
                {
                    // The RTF text is stored as-is, so in this case strbodyRTF holds RTF rather
                    // than HTML.
                    try
                    {
                        strbodyRTF = p_emailItem.RTFBody;
                    }
                    catch (Exception) { }
                }
                

                #region Add attachments in email.

                // A failure in one attachment is caught by the per-attachment handlers inside the
                // loop; this outer handler catches only errors around the loop itself, so the
                // recipients and body are still processed afterwards.
                try
                {
                    if (p_emailItem.Attachments != null && p_emailItem.Attachments.Count > 0)
                    {
                        // These locals are declared outside the loop and are reassigned for each
                        // attachment rather than reset.
                        string fileName = string.Empty;
                        string fileExtension = string.Empty;
                        string filePath = string.Empty;
                        string attachmentPath = string.Empty;
                        bool bSaved = false;
                        foreach (Attachment att in p_emailItem.Attachments)
                        {
                            
                            if (att != null)
                            {
                                // The extension prefers att.Extension and falls back to the
                                // extension of Attachment_Path. It is later appended to the disk
                                // name and, in some cases, to the display name.
                                fileExtension = att.Extension;

                                try
                                {
                                    try
                                    {
                                        string attFilename = string.Empty;
                                        if (string.IsNullOrEmpty(fileExtension) && (!string.IsNullOrEmpty(att.Attachment_Path)))
                                        {
                                            fileExtension = Path.GetExtension(att.Attachment_Path);
                                        }
                                        // The disk name is a new GUID followed by the first
                                        // extension found on Extension, FileName or DisplayName,
                                        // for example a GUID plus ".pdf". The original names are
                                        // used only for msgAttachment.Name.
                                        if (!string.IsNullOrEmpty(att.Extension))
                                            attFilename = System.Guid.NewGuid() + (att.Extension);
                                        else if (!string.IsNullOrEmpty(Path.GetExtension(att.FileName)))
                                            attFilename = System.Guid.NewGuid() + Path.GetExtension(att.FileName);

                                        if (string.IsNullOrEmpty(attFilename))
                                        {
                                            if (!string.IsNullOrEmpty(att.Extension))
                                                attFilename = System.Guid.NewGuid() + (att.Extension);
                                            else if (!string.IsNullOrEmpty(Path.GetExtension(att.DisplayName)))
                                                attFilename = System.Guid.NewGuid() + Path.GetExtension(att.DisplayName);
                                        }

                                        // The generated name passes through removeInvalidChar
                                        // before it is used as part of a path.
                                        attFilename = this.removeInvalidChar(attFilename);

                                        // Everything from the last dot on is cut off, so a GUID
                                        // plus ".pdf" leaves just the GUID. A name with no dot,
                                        // including an empty one, is used whole.
                                        if (attFilename.Contains("."))
                                            fileName = attFilename.Substring(0, attFilename.LastIndexOf("."));
                                        else
                                            fileName = attFilename;
                                    }
                                    catch (Exception)
                                    {
                                        // Used only if building the GUID name throws. The original
                                        // FileName, DisplayName or FileNameLong is taken without
                                        // its extension, and a name with no dot makes Substring(0,
                                        // -1) throw, which the empty catch absorbs.
                                        try
                                        {
                                            if (!string.IsNullOrEmpty(att.FileName))
                                                fileName = att.FileName.Substring(0, att.FileName.LastIndexOf('.'));
                                            else if (!string.IsNullOrEmpty(att.DisplayName))
                                                fileName = att.DisplayName.Substring(0, att.DisplayName.LastIndexOf('.'));
                                            else if (!string.IsNullOrEmpty(att.FileNameLong))
                                                fileName = att.FileNameLong.Substring(0, att.FileNameLong.LastIndexOf('.'));
                                        }
                                        catch (Exception)
                                        { }
                                    }
                                    // There are three routes: an embedded Mail object is converted
                                    // recursively, an embedded item of any other kind is written
                                    // out from its bytes, and a normal attachment is written out
                                    // from its bytes.
                                    if (att.IsEmbeded)
                                    {
                                        // The type is matched by comparing its full name in lower
                                        // case, so only an object whose type is exactly the Mail
                                        // class takes the recursive route; anything else falls to
                                        // the byte-array branch.
                                        if ((att.EmbeddedMessage != null) && att.EmbeddedMessage.GetType().ToString().ToLower().Equals("torteza.sysmessagingitems.mail"))
                                        {
                                            // Numbering starts at 1 and increases only while a
                                            // file of that name already exists.
                                            int idx = 1;
                                            string directoryPath = Path.GetDirectoryName(p_msgFilePath);
                                            if (fileExtension == "")
                                                fileExtension = ".eml";
                                            if (string.IsNullOrEmpty(fileName))
                                                fileName = "Untitled";
                                            // The output sits beside the target .msg. With
                                            // fileName "Untitled" and the default ".eml", an
                                            // existing Untitled.eml leads to Untitled1.eml, then
                                            // Untitled2.eml, so existing files are not reused.
                                            attachmentPath = directoryPath + "\\" + fileName + fileExtension;
                                            while (File.Exists(attachmentPath))
                                            {
                                                attachmentPath = directoryPath + "\\" + fileName + idx++ + fileExtension;
                                            }
                                            Mail em = (Mail)att.EmbeddedMessage;
                                            // An embedded item with extension ".msg" is rebuilt
                                            // with this method; any other extension goes to
                                            // convertEmailItemToEml. Both get 1 as their last
                                            // argument, so a nested call of this method leaves
                                            // temp cleanup to the outermost call.
                                            if (fileExtension == ".msg")
                                                bSaved = this.convertEmailItemToMsg(ref em, attachmentPath, p_tempFolderPath, 1);
                                            else
                                                bSaved = this.convertEmailItemToEml(ref em, attachmentPath, p_tempFolderPath, 1);

                                            // If the nested conversion reports failure, nothing is
                                            // attached for this item.
                                            if (bSaved)
                                            {
                                                // A hidden attachment with a content ID becomes an
                                                // inline part carrying that ID; everything else
                                                // becomes a regular attachment. Only an empty string
                                                // fails this ID test, so a null ContentID still
                                                // counts as present.
                                                if (att.Hidden && (att.ContentID != ""))
                                                {
                                                    msgAttachment = new Aspose.Email.Attachment(attachmentPath);
                                                    // The shown name is FileName, with the extension
                                                    // added when FileName does not end with it, so
                                                    // "Report" becomes "Report.msg" and "Report.msg"
                                                    // stays as it is. Without a FileName, DisplayName
                                                    // plus the extension is used.
                                                    if (!string.IsNullOrEmpty(att.FileName))
                                                    {
                                                        if (!string.IsNullOrEmpty(fileExtension) && !(att.FileName.EndsWith(fileExtension)))
                                                        {
                                                            msgAttachment.Name = att.FileName + fileExtension;
                                                        }
                                                        else
                                                        {
                                                            msgAttachment.Name = att.FileName;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        msgAttachment.Name = att.DisplayName + fileExtension;
                                                    }
                                                    msgAttachment.ContentId = att.ContentID;
                                                    // When the library leaves the disposition file name
                                                    // empty, the full disk path is used for it.
                                                    if (string.IsNullOrEmpty(msgAttachment.ContentDisposition.FileName))
                                                    {
                                                        msgAttachment.ContentDisposition.FileName = attachmentPath;
                                                    }

                                                    // The disposition is marked inline and given the
                                                    // source attachment's creation time and size rather
                                                    // than values read from the written file.
                                                    msgAttachment.ContentDisposition.Inline = true;
                                                    msgAttachment.ContentDisposition.CreationDate = att.CreationTime;
                                                    msgAttachment.ContentDisposition.Size = att.FileSize;
                                                    msg.Attachments.Add(msgAttachment);
                                                    // The written file is recorded so that the outermost
                                                    // call deletes it once the .msg has been saved.
                                                    m_tempPathAttachment.Add(attachmentPath);
                                                }
                                                else
                                                {
                                                    // Same as the inline case except that no ContentId
                                                    // is set and the disposition is not inline.
                                                    msgAttachment = new Aspose.Email.Attachment(attachmentPath);
                                                    if (!string.IsNullOrEmpty(att.FileName))
                                                    {
                                                        if (!string.IsNullOrEmpty(fileExtension) && !(att.FileName.EndsWith(fileExtension)))
                                                        {
                                                            msgAttachment.Name = att.FileName + fileExtension;
                                                        }
                                                        else
                                                        {
                                                            msgAttachment.Name = att.FileName;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        msgAttachment.Name = att.DisplayName + fileExtension;
                                                    }
                                                    if (string.IsNullOrEmpty(msgAttachment.ContentDisposition.FileName))
                                                    {
                                                        msgAttachment.ContentDisposition.FileName = attachmentPath;
                                                    }
                                                    msgAttachment.ContentDisposition.Inline = false;
                                                    msgAttachment.ContentDisposition.CreationDate = att.CreationTime;
                                                    msgAttachment.ContentDisposition.Size = att.FileSize;
                                                    msg.Attachments.Add(msgAttachment);
                                                    m_tempPathAttachment.Add(attachmentPath);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            try
                                            {
                                                // An embedded item with no byte array is skipped
                                                // without a log entry.
                                                if (att.AsArray != null)
                                                {
                                                    int idx = 1;
                                                    string directoryPath = Path.GetDirectoryName(p_msgFilePath);
                                                    if (fileExtension == "")
                                                        fileExtension = ".eml";
                                                    // The name is cleaned again here because the catch
                                                    // fallback above can leave an original name that
                                                    // never passed through removeInvalidChar.
                                                    fileName = this.removeInvalidChar(fileName);
                                                    if (string.IsNullOrEmpty(fileName))
                                                        fileName = "Untitled";
                                                    attachmentPath = directoryPath + "\\" + fileName + fileExtension;
                                                    while (File.Exists(attachmentPath))
                                                    {
                                                        attachmentPath = directoryPath + "\\" + fileName + idx++ + fileExtension;
                                                    }
                                                    filePath = attachmentPath;
                                                    // The numbering loop above has already picked a name
                                                    // not in use, so WriteAllBytes creates a new file
                                                    // rather than overwriting one.
                                                    File.WriteAllBytes(filePath, att.AsArray);

                                                    if (att.Hidden && (att.ContentID != ""))
                                                    {
                                                        msgAttachment = new Aspose.Email.Attachment(filePath);
                                                        if (!string.IsNullOrEmpty(att.FileName))
                                                        {
                                                            // For inline parts the extension is added only when
                                                            // FileName has none at all: "logo.png" with
                                                            // fileExtension ".jpg" stays "logo.png", while the
                                                            // non-inline branch, which tests EndsWith, would
                                                            // make it "logo.png.jpg".
                                                            if (string.IsNullOrEmpty(Path.GetExtension(att.FileName)))
                                                            {
                                                                msgAttachment.Name = att.FileName + fileExtension;
                                                            }
                                                            else
                                                            {
                                                                msgAttachment.Name = att.FileName;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            msgAttachment.Name = att.DisplayName + fileExtension;
                                                        }
                                                        msgAttachment.ContentId = att.ContentID;
                                                        if (string.IsNullOrEmpty(msgAttachment.ContentDisposition.FileName))
                                                        {
                                                            msgAttachment.ContentDisposition.FileName = filePath;
                                                        }

                                                        msgAttachment.ContentDisposition.Inline = true;
                                                        msgAttachment.ContentDisposition.CreationDate = att.CreationTime;
                                                        msgAttachment.ContentDisposition.Size = att.FileSize;
                                                        msg.Attachments.Add(msgAttachment);
                                                        m_tempPathAttachment.Add(filePath);
                                                    }
                                                    else
                                                    {
                                                        msgAttachment = new Aspose.Email.Attachment(filePath);
                                                        if (!string.IsNullOrEmpty(att.FileName))
                                                        {
                                                            if (!string.IsNullOrEmpty(fileExtension) && !(att.FileName.EndsWith(fileExtension)))
                                                            {
                                                                msgAttachment.Name = att.FileName + fileExtension;
                                                            }
                                                            else
                                                            {
                                                                msgAttachment.Name = att.FileName;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            msgAttachment.Name = att.DisplayName + fileExtension;
                                                        }
                                                        if (string.IsNullOrEmpty(msgAttachment.ContentDisposition.FileName))
                                                        {
                                                            msgAttachment.ContentDisposition.FileName = filePath;
                                                        }
                                                        msgAttachment.ContentDisposition.Inline = false;
                                                        msgAttachment.ContentDisposition.CreationDate = att.CreationTime;
                                                        msgAttachment.ContentDisposition.Size = att.FileSize;
                                                        msg.Attachments.Add(msgAttachment);
                                                        m_tempPathAttachment.Add(filePath);
                                                    }
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                // A failure here is logged and only this attachment
                                                // is dropped; the loop goes on with the next one.
                                                m_objLogFile.Error(ex.Message + "\n" + ex.StackTrace);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        try
                                        {
                                            // Unlike the embedded routes, there is no ".eml"
                                            // default here, so an attachment with no known
                                            // extension is written to a file without one.
                                            if (att.AsArray != null)
                                            {
                                                int idx = 1;
                                                string directoryPath = Path.GetDirectoryName(p_msgFilePath);
                                                fileName = this.removeInvalidChar(fileName);
                                                if (string.IsNullOrEmpty(fileName))
                                                    fileName = "Untitled";
                                                // The same collision numbering as above: if "G.pdf"
                                                // exists, "G1.pdf" is tried next.
                                                attachmentPath = directoryPath + "\\" + fileName + fileExtension;
                                                while (File.Exists(attachmentPath))
                                                {
                                                    attachmentPath = directoryPath + "\\" + fileName + idx++ + fileExtension;
                                                }
                                                filePath = attachmentPath;
                                                File.WriteAllBytes(filePath, att.AsArray);

                                                if (att.Hidden && (att.ContentID != ""))
                                                {
                                                    msgAttachment = new Aspose.Email.Attachment(filePath);
                                                    if (!string.IsNullOrEmpty(att.FileName))
                                                    {
                                                        // As in the embedded branch, inline parts keep a
                                                        // FileName that already has any extension, while
                                                        // regular attachments are checked with EndsWith.
                                                        if (string.IsNullOrEmpty(Path.GetExtension(att.FileName)))
                                                        {
                                                            msgAttachment.Name = att.FileName + fileExtension;
                                                        }
                                                        else
                                                        {
                                                            msgAttachment.Name = att.FileName;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        msgAttachment.Name = att.DisplayName + fileExtension;
                                                    }
                                                    msgAttachment.ContentId = att.ContentID;
                                                    if (string.IsNullOrEmpty(msgAttachment.ContentDisposition.FileName))
                                                    {
                                                        msgAttachment.ContentDisposition.FileName = filePath;
                                                    }

                                                    msgAttachment.ContentDisposition.Inline = true;
                                                    msgAttachment.ContentDisposition.CreationDate = att.CreationTime;
                                                    msgAttachment.ContentDisposition.Size = att.FileSize;
                                                    msg.Attachments.Add(msgAttachment);
                                                    m_tempPathAttachment.Add(filePath);
                                                }
                                                else
                                                {
                                                    msgAttachment = new Aspose.Email.Attachment(filePath);
                                                    if (!string.IsNullOrEmpty(att.FileName))
                                                    {
                                                        if (!string.IsNullOrEmpty(fileExtension) && !(att.FileName.EndsWith(fileExtension)))
                                                        {
                                                            msgAttachment.Name = att.FileName + fileExtension;
                                                        }
                                                        else
                                                        {
                                                            msgAttachment.Name = att.FileName;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        msgAttachment.Name = att.DisplayName + fileExtension;
                                                    }
                                                    if (string.IsNullOrEmpty(msgAttachment.ContentDisposition.FileName))
                                                    {
                                                        msgAttachment.ContentDisposition.FileName = filePath;
                                                    }
                                                    msgAttachment.ContentDisposition.Inline = false;
                                                    msgAttachment.ContentDisposition.CreationDate = att.CreationTime;
                                                    msgAttachment.ContentDisposition.Size = att.FileSize;
                                                    msg.Attachments.Add(msgAttachment);
                                                    m_tempPathAttachment.Add(filePath);
                                                }
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            // A failed write or attachment is logged and skipped,
                                            // so the saved message can have fewer attachments than
                                            // the item.
                                            m_objLogFile.Error(ex.Message + "\n" + ex.StackTrace);
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Errors thrown while naming or routing an attachment are
                                    // logged here and the loop continues with the next attachment.
                                    m_objLogFile.Error(ex.Message + "\n" + ex.StackTrace);
                                }

                                
                            }
                            
                        }
                    }
                }
                catch (Exception ex)
                {
                    m_objLogFile.Error(ex.Message + "\n" + ex.StackTrace);
                }

                #endregion
                {
                    // ma is reused by the BCC, CC and TO sections and reset to null after each
                    // one.
                    Aspose.Email.MailAddress ma = null;
                    {
                        {
                            {


                                #region BCC

                                try
                                {
                                    // Addresses are split on ';' when present, otherwise on ','.
                                    // With "A, B; C" only ';' applies, giving "A, B" and " C".
                                    // Entries that are blank after trimming are dropped, while
                                    // kept entries are not trimmed.
                                    if (!string.IsNullOrEmpty(p_emailItem.BCC))
                                    {
                                        if (p_emailItem.BCC.Contains(";") || p_emailItem.BCC.Contains(","))
                                        {
                                            string[] toField = null;
                                            List<string> listEmailAddress = new List<string>();
                                            if (p_emailItem.BCC.Contains(";"))
                                                toField = p_emailItem.BCC.Trim().Split(';');
                                            else if (p_emailItem.BCC.Contains(","))
                                                toField = p_emailItem.BCC.Trim().Split(',');

                                            if (toField != null)
                                            {
                                                if (toField.Length > 0)
                                                {
                                                    foreach (string toEmailAddress in toField)
                                                    {
                                                        if (!string.IsNullOrEmpty(toEmailAddress.Trim()))
                                                            listEmailAddress.Add(toEmailAddress);
                                                    }
                                                }
                                            }

                                            foreach (string email in listEmailAddress)
                                            {
                                                if (!string.IsNullOrEmpty(email))
                                                {
                                                    if (email.Contains("@"))
                                                    {
                                                        // An entry containing '@' and both angle brackets is
                                                        // first handed to the collection as a string; if
                                                        // that throws, it falls through to the MailAddress
                                                        // built from the same text used as both address and
                                                        // display name.
                                                        if (email.Contains("<") && email.Contains(">"))
                                                        {
                                                            try
                                                            {
                                                                msg.Bcc.Add(email);
                                                                continue;
                                                            }
                                                            catch
                                                            {

                                                            }
                                                        }
                                                        ma = new Aspose.Email.MailAddress(email, email, true);
                                                    }
                                                    else
                                                        ma = new Aspose.Email.MailAddress("", email, true);

                                                    msg.Bcc.Add(ma);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // A single value containing '@' and no "CN=" is parsed
                                            // as a plain address; anything else uses the
                                            // two-argument constructor with true.
                                            if (p_emailItem.BCC.Contains("@") && !p_emailItem.BCC.Contains("CN="))
                                            {
                                                msg.Bcc.Add(new Aspose.Email.MailAddress(p_emailItem.BCC.ToString()));
                                            }
                                            else
                                            {
                                                msg.Bcc.Add(new Aspose.Email.MailAddress(p_emailItem.BCC.ToString(), true));
                                            }
                                        }
                                        ma = null;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // An exception logs at debug level and leaves any BCC entries
                                    // already added on the message.
                                    this.m_objLogFile.Debug(ex + "Problem while setting bcc in Messaging Helper");
                                }
                                #endregion

                                #region CC

                                try
                                {
                                    // CC is parsed exactly like BCC: ';' takes precedence over
                                    // ',', blank entries are dropped, and bracketed entries are
                                    // tried as strings first.
                                    if (!string.IsNullOrEmpty(p_emailItem.CC))
                                    {
                                        if (p_emailItem.CC.Contains(";") || p_emailItem.CC.Contains(","))
                                        {
                                            string[] toField = null;
                                            List<string> listEmailAddress = new List<string>();
                                            if (p_emailItem.CC.Contains(";"))
                                                toField = p_emailItem.CC.Trim().Split(';');
                                            else if (p_emailItem.CC.Contains(","))
                                                toField = p_emailItem.CC.Trim().Split(',');

                                            if (toField != null)
                                            {
                                                if (toField.Length > 0)
                                                {
                                                    foreach (string toEmailAddress in toField)
                                                    {
                                                        if (!string.IsNullOrEmpty(toEmailAddress.Trim()))
                                                            listEmailAddress.Add(toEmailAddress);
                                                    }
                                                }
                                            }

                                            foreach (string email in listEmailAddress)
                                            {
                                                if (!string.IsNullOrEmpty(email))
                                                {
                                                    if (email.Contains("@"))
                                                    {
                                                        if (email.Contains("<") && email.Contains(">"))
                                                        {
                                                            try
                                                            {
                                                                msg.CC.Add(email);
                                                                continue;
                                                            }
                                                            catch { }
                                                        }
                                                        ma = new Aspose.Email.MailAddress(email, email, true);
                                                    }
                                                    else
                                                        ma = new Aspose.Email.MailAddress("", email, true);

                                                    msg.CC.Add(ma);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            if (p_emailItem.CC.Contains("@") && !p_emailItem.CC.Contains("CN="))
                                            {
                                                msg.CC.Add(new Aspose.Email.MailAddress(p_emailItem.CC.ToString()));
                                            }
                                            else
                                            {
                                                msg.CC.Add(new Aspose.Email.MailAddress(p_emailItem.CC.ToString(), true));
                                            }
                                        }
                                        ma = null;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    this.m_objLogFile.Debug(ex + "Problem while setting cc in Messaging Helper");
                                }
                                #endregion

                                #region TO

                                try
                                {
                                    // TO follows the same splitting and fallback rules as BCC and
                                    // CC.
                                    if (!string.IsNullOrEmpty(p_emailItem.To))
                                    {
                                        if (p_emailItem.To.Contains(";") || p_emailItem.To.Contains(","))
                                        {
                                            string[] toField = null;
                                            List<string> listEmailAddress = new List<string>();
                                            if (p_emailItem.To.Contains(";"))
                                                toField = p_emailItem.To.Trim().Split(';');
                                            else if (p_emailItem.To.Contains(","))
                                                toField = p_emailItem.To.Trim().Split(',');

                                            if (toField != null)
                                            {
                                                if (toField.Length > 0)
                                                {
                                                    foreach (string toEmailAddress in toField)
                                                    {
                                                        if (!string.IsNullOrEmpty(toEmailAddress.Trim()))
                                                            listEmailAddress.Add(toEmailAddress);
                                                    }
                                                }
                                            }

                                            foreach (string email in listEmailAddress)
                                            {
                                                if (!string.IsNullOrEmpty(email))
                                                {
                                                    if (email.Contains("@"))
                                                    {
                                                        if (email.Contains("<") && email.Contains(">"))
                                                        {
                                                            try
                                                            {
                                                                msg.To.Add(email);
                                                                continue;
                                                            }
                                                            catch { }
                                                        }
                                                        ma = new Aspose.Email.MailAddress(email, email, true);
                                                    }
                                                    else
                                                        ma = new Aspose.Email.MailAddress("", email, true);

                                                    msg.To.Add(ma);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            if (p_emailItem.To.Contains("@") && !p_emailItem.To.Contains("CN="))
                                            {
                                                msg.To.Add(new Aspose.Email.MailAddress(p_emailItem.To.ToString()));
                                            }
                                            else
                                            {
                                                msg.To.Add(new Aspose.Email.MailAddress(p_emailItem.To.ToString(), true));
                                            }
                                        }
                                        ma = null;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    this.m_objLogFile.Debug(ex + "Problem while setting TO in Messaging Helper");
                                }

                                #endregion

                                #region FROM

                                try
                                {
                                    // A sender address containing '@' is used with SenderName as
                                    // the display name whenever SenderName is not "", and a null
                                    // SenderName also passes that test. Without a usable address,
                                    // SenderName alone is passed with true. If both fail, From
                                    // stays as it was.
                                    if (!(string.IsNullOrEmpty(p_emailItem.SenderEmailAddress)) && (p_emailItem.SenderEmailAddress.Contains("@")))
                                    {
                                        if (p_emailItem.SenderName != "" && p_emailItem.SenderEmailAddress != "")
                                            msgAddress = new Aspose.Email.MailAddress(p_emailItem.SenderEmailAddress, p_emailItem.SenderName);
                                        else
                                            msgAddress = new Aspose.Email.MailAddress(p_emailItem.SenderEmailAddress);
                                    }
                                    else if (p_emailItem.SenderName != null)
                                    {
                                        msgAddress = new Aspose.Email.MailAddress(p_emailItem.SenderName, true);
                                    }
                                    if (msgAddress != null)
                                        msg.From = msgAddress;
                                }
                                catch (Exception ex)
                                {
                                    this.m_objLogFile.Debug(ex + "Problem while setting FROM in Messaging Helper");
                                }
                                #endregion

                                // An empty subject leaves msg.Subject at the library default.
                                if (!string.IsNullOrEmpty(p_emailItem.Subject))
                                    msg.Subject = p_emailItem.Subject;


                                // The charset name is applied to the whole message. If it does not
                                // resolve, the fallback only refreshes the encoding variable from
                                // InternetCodepage, and BodyEncoding keeps any value set earlier.
                                if (encoding != "")
                                {
                                    try
                                    {
                                        System.Text.Encoding enc = System.Text.Encoding.GetEncoding(encoding);
                                        msg.BodyEncoding = enc;
                                    }
                                    catch (Exception)
                                    {
                                        try
                                        {
                                            System.Text.Encoding enc = System.Text.Encoding.GetEncoding(p_emailItem.InternetCodepage);
                                            encoding = enc.BodyName;
                                        }
                                        catch (Exception)
                                        { }
                                    }
                                }

                                try
                                {
                                    // Importance 0 maps to Normal, 1 to High and 2 to Low; any
                                    // other value leaves the default priority.
                                    switch (p_emailItem.Importance)
                                    {
                                        case 0:
                                            msg.Priority = Aspose.Email.MailPriority.Normal;
                                            break;
                                        case 1:
                                            msg.Priority = Aspose.Email.MailPriority.High;
                                            break;
                                        case 2:
                                            msg.Priority = Aspose.Email.MailPriority.Low;
                                            break;
                                    }
                                }
                                catch (Exception)
                                {
                                }
            
                                #region gettingmapiProperty

                                try
                                {
                                    // The conversion produces a Unicode MSG with compressed body
                                    // storage.
                                    Aspose.Email.Mapi.MapiConversionOptions oMapiConversionOptions = new Aspose.Email.Mapi.MapiConversionOptions();
                                    oMapiConversionOptions.UseBodyCompression = true;
                                    oMapiConversionOptions.Format = Aspose.Email.Mapi.OutlookMessageFormat.Unicode;
                                    msg1 = Aspose.Email.Mapi.MapiMessage.FromMailMessage(msg, oMapiConversionOptions);
                                    // The HTML body property made by the conversion is removed
                                    // before the body is set explicitly below from the item's own
                                    // fields.
                                    msg1.Properties.Remove(Aspose.Email.Mapi.MapiPropertyTag.PR_HTML);

                                    try
                                    {
                                        if (!string.IsNullOrEmpty(p_emailItem.TransportMessageHeader))
                                        {
                                            // The raw transport headers are stored as UTF-16
                                            // bytes; a failure here is ignored and the rest of the
                                            // properties are still set.
                                            msgProp = new Aspose.Email.Mapi.MapiProperty(Aspose.Email.Mapi.MapiPropertyTag.PR_TRANSPORT_MESSAGE_HEADERS, System.Text.Encoding.Unicode.GetBytes(p_emailItem.TransportMessageHeader));
                                            msg1.SetProperty(msgProp);
                                            msgProp = null;
                                        }
                                    }
                                    catch (Exception)
                                    { }

                                    try
                                    {
                                        // BodyFormat 1 sets plain text from Body or BodyPrefix, 2
                                        // sets HTML from strbodyRTF, and 3 sets RTF; other
                                        // non-zero values set no body. With 0, RTFBody wins over
                                        // HTML, then Body, then BodyPrefix, so an item with both
                                        // RTF and HTML gets the RTF.
                                        if (p_emailItem.BodyFormat != 0)
                                        {
                                            switch (p_emailItem.BodyFormat)
                                            {
                                                case 1:
                                                    if (!string.IsNullOrEmpty(p_emailItem.Body))
                                                        msg1.SetBodyContent(p_emailItem.Body, Aspose.Email.Mapi.BodyContentType.PlainText);
                                                    else if (!string.IsNullOrEmpty(p_emailItem.BodyPrefix))
                                                        msg1.SetBodyContent(p_emailItem.BodyPrefix, Aspose.Email.Mapi.BodyContentType.PlainText);
                                                    break;
                                                case 2:
                                                    // When neither HTML source was present, strbodyRTF
                                                    // holds the RTFBody text, and that text is what goes
                                                    // in as Html content here.
                                                    msg1.SetBodyContent(strbodyRTF, Aspose.Email.Mapi.BodyContentType.Html);
                                                    break;
                                                case 3:
                                                    msg1.SetBodyContent(p_emailItem.RTFBody, Aspose.Email.Mapi.BodyContentType.Rtf);
                                                    break;
                                            }
                                        }
                                        else
                                        {
                                            
                                            if (!string.IsNullOrEmpty(p_emailItem.RTFBody))
                                                msg1.SetBodyContent(p_emailItem.RTFBody, Aspose.Email.Mapi.BodyContentType.Rtf);
                                            else if (!string.IsNullOrEmpty(strbodyRTF))
                                                msg1.SetBodyContent(strbodyRTF, Aspose.Email.Mapi.BodyContentType.Html);
                                            else if (!string.IsNullOrEmpty(p_emailItem.Body))
                                                msg1.SetBodyContent(p_emailItem.Body, Aspose.Email.Mapi.BodyContentType.PlainText);
                                            else if (!string.IsNullOrEmpty(p_emailItem.BodyPrefix))
                                                msg1.SetBodyContent(p_emailItem.BodyPrefix, Aspose.Email.Mapi.BodyContentType.PlainText);
                                        }
                                    }
                                    catch (Exception)
                                    {
                                    }
                                    // Sensitivity is written as the raw BitConverter bytes of its
                                    // value. This step is not in its own try, so a failure jumps
                                    // to the catch below and skips the remaining properties.
                                    msgProp = new Aspose.Email.Mapi.MapiProperty(Aspose.Email.Mapi.MapiPropertyTag.PR_SENSITIVITY, BitConverter.GetBytes(p_emailItem.Sensitivity));
                                    msg1.SetProperty(msgProp);
                                    msgProp = null;
                                    if (!string.IsNullOrEmpty(p_emailItem.Categories))
                                    {
                                        try
                                        {
                                            // Categories are split on ';' with empty pieces
                                            // removed and each piece trimmed: "Red; Blue;;" gives
                                            // "Red" and "Blue", while "A; ;B" gives "A", an empty
                                            // string and "B", because trimming happens after the
                                            // empty pieces are removed.
                                            char[] cPara = { ';' };
                                            List<string> l = new List<string>(p_emailItem.Categories.Split(cPara, StringSplitOptions.RemoveEmptyEntries));
                                            msg1.Categories = l.AsQueryable().Select(data => data.Trim()).ToArray();
                                            l = null;
                                        }
                                        catch (Exception) { }
                                    }
                                    if (!string.IsNullOrEmpty(p_emailItem.SentOnBehalfOfEmailAddress))
                                    {
                                        msg1.SentRepresentingEmailAddress = p_emailItem.SentOnBehalfOfEmailAddress;
                                    }
                                    if (!string.IsNullOrEmpty(p_emailItem.SentOnBehalfOfName))
                                    {
                                        msg1.SentRepresentingName = p_emailItem.SentOnBehalfOfName;
                                    }
                                    // Submit and delivery times are set separately, each skipped
                                    // only when it equals DateTime.MinValue.
                                    if (p_emailItem.SentOn != DateTime.MinValue)
                                    {
                                        msg1.ClientSubmitTime = p_emailItem.SentOn;
                                    }
                                    if (p_emailItem.ReceivedDateTime != DateTime.MinValue)
                                    {
                                        msg1.DeliveryTime = p_emailItem.ReceivedDateTime;
                                    }
                                    // Creation and modification times skip both MinValue and
                                    // MaxValue before going through convertDateTime.
                                    if (p_emailItem.CreationTime != DateTime.MinValue && p_emailItem.CreationTime != DateTime.MaxValue)
                                    {
                                        msgProp = new Aspose.Email.Mapi.MapiProperty(Aspose.Email.Mapi.MapiPropertyTag.PR_CREATION_TIME, convertDateTime(p_emailItem.CreationTime));
                                        msg1.SetProperty(msgProp);
                                        msgProp = null;
                                    }
                                    if (p_emailItem.LastModificationTime != DateTime.MinValue && p_emailItem.LastModificationTime != DateTime.MaxValue)
                                    {
                                        msgProp = new Aspose.Email.Mapi.MapiProperty(Aspose.Email.Mapi.MapiPropertyTag.PR_LAST_MODIFICATION_TIME, convertDateTime(p_emailItem.LastModificationTime));
                                        msg1.SetProperty(msgProp);
                                        msgProp = null;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Only a FileTime error on a message dated in year 1 or 9999
                                    // with Local kind is retried. The date is reset to MinValue
                                    // and the message is converted again with UnicodeFormat, so
                                    // none of the properties set above are applied to that copy.
                                    // Other errors keep msg1 as it stood when the error occurred.
                                    if (ex.Message.Contains("Not a valid Win32 FileTime"))
                                    {
                                        if (msg.Date.Year == 1 || msg.Date.Year == 9999)
                                        {
                                            if (msg.Date.Kind == DateTimeKind.Local)
                                            {
                                                msg.Date = DateTime.MinValue;
                                                msg1 = Aspose.Email.Mapi.MapiMessage.FromMailMessage(msg, Aspose.Email.Mapi.MapiConversionOptions.UnicodeFormat);
                                            }
                                        }
                                    }
                                }
  
                                #endregion

                                if (msg1 != null)
                                {
                                    // The unsent flag is cleared while every other message flag is
                                    // kept.
                                    msg1.SetMessageFlags(msg1.Flags & ~Aspose.Email.Mapi.MapiMessageFlags.MSGFLAG_UNSENT);
        
                                    msg1.Save(p_msgFilePath);
                                    // A nested call records its own output so that the outermost
                                    // call deletes it after it has been attached to the parent.
                                    if(isRecursive != 0)
                                        m_tempPathAttachment.Add(p_msgFilePath);
                                    // If the conversion produced no MAPI message, nothing is saved
                                    // and the result is false.
                                    flag = true;
                                }
                                else
                                {
                                    flag = false;
                                }

                                if (msg != null)
                                {
                                    msg.Dispose();
                                    msg = null;
                                }

                                if (msg1 != null)
                                {
                                    msg1.Dispose();
                                    msg1 = null;
                                }

                                // msgAttachment refers only to the last attachment created in the
                                // loop, so this disposes at most that one object.
                                if (msgAttachment != null)
                                {
                                    msgAttachment.Dispose();
                                    msgAttachment = null;
                                }   
                            }
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                // Any unhandled error is logged. The result stays false unless it happens after
                // the save, in which case true is returned.
                m_objLogFile.Error(ex.Message + "\n" + ex.StackTrace);
            }
            finally
            { 
                // Only the outermost call cleans up: it deletes every path collected during this
                // conversion, including files made by nested calls, and ignores any path that
                // cannot be deleted.
                if(isRecursive == 0)
                {
                    if(m_tempPathAttachment != null)
                    {
                        foreach(string filePath in m_tempPathAttachment)
                        {
                            try
                            {
                                File.Delete(filePath);
                            }
                            catch(Exception)
                            {}
                        }
                    }
                }
            }
            return flag;
        }
        #endregion
    }
}
