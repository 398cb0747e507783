/*
 * Computes SHA hashes of mail, appointment and document items, and turns a Mail object into MIME
 * output: internet headers are copied into an Aspose MailMessage, or a complete EML file is built
 * with a Chilkat Email. Each hash wrapper creates a fresh HashCodeCalculator per call, logs any
 * exception raised while hashing through m_objLogFile, and returns the empty string in that case.
 * All of them except the object overload use the property-restricted variant when the shared
 * MD5PropertyList has entries. The EML conversion fills the date, headers, Message-ID, body,
 * attachments, recipients, sender, subject and priority in that order, then saves the file and
 * edits it afterwards. Embedded mail attachments are converted by recursive calls that write
 * sibling files and record them in the shared m_tempPathAttachment list. Only the outermost call,
 * with isRecursive 0, deletes those files.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using Aspose.Email.Mapi;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Diagnostics;
using log4net;
using ApplicationLogging;
using TORTEZA.SysMessagingItems;
using TORTEZA.MailExaminerCommon;

namespace TORTEZA.MessagingHelper
{
    public partial class MailManipulator
    {
        /// <summary>
        /// Converts a date to the eight little-endian bytes of its FILETIME value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static byte[] convertDateTime(DateTime dateTime)
        {
            // ToFileTime first converts the local DateTime to UTC and then counts 100-nanosecond
            // intervals since the Windows FILETIME epoch. A date before that epoch makes it throw
            // ArgumentOutOfRangeException, so callers must pass a representable date.
            long Value = dateTime.ToFileTime();
            var FileTime = new byte[8];

            // Each byte takes eight bits of Value, lowest first, which gives little-endian order:
            // for Value 0x0123456789ABCDEF the array is EF CD AB 89 67 45 23 01. The cast to byte
            // already keeps only the low eight bits, so this first byte needs no mask.
            FileTime[0] = (byte)(Value);
            FileTime[1] = (byte)((Value & 0xFF00) >> 8);
            FileTime[2] = (byte)((Value & 0xFF0000) >> 16);
            FileTime[3] = (byte)((Value & 0xFF000000) >> 24);
            FileTime[4] = (byte)((Value & 0xFF00000000) >> 32);
            FileTime[5] = (byte)((Value & 0xFF0000000000) >> 40);
            FileTime[6] = (byte)((Value & 0xFF000000000000) >> 48);
            // The mask 0xFF00000000000000 is larger than long.MaxValue, so it needs an unchecked
            // cast. The masked value is negative whenever its top bit is set, and the right shift
            // on a long is then arithmetic and fills with ones. The byte cast keeps only the low
            // eight bits, which are still the original top byte.
            FileTime[7] = (byte)((Value & unchecked((long)0xFF00000000000000)) >> 56);

            return FileTime;
        }

        /// <summary>
        /// Hashes any object with SHA-256 over the named properties by delegating to
        /// HashCodeCalculator.getHash. Any exception is logged under this method's name and the
        /// empty string is returned, so callers must treat an empty result as a failure.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetSHA256ValueOfGivenObject(object pObj, List<string> psha256HashPropertiesList)
        {
            string strRetVal = string.Empty;
            HashCodeCalculator objHash = null;
            try
            {
                objHash = new HashCodeCalculator();
                strRetVal = objHash.getHash(pObj, psha256HashPropertiesList, enum_hash.HashType_SHA256);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error(CLASS_NAME + "GetSHA256ValueOfGivenObject", ex);
            }
            return strRetVal;
        }

        /// <summary>
        /// Computes a Mail's SHA-256 hash. When MD5PropertyList has at least one entry, the hash is
        /// restricted to those properties; otherwise the overload without a list is used. Failures
        /// are logged and give the empty string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetSHA256Value(Mail p_objMail)
        {
            // This name is used only as the suffix of the log entry written on failure.
            string strMethodName = "GetSHA1Value()";
            string strFileHash = string.Empty;
            HashCodeCalculator objHash = null;
            try
            {
                objHash = new HashCodeCalculator();
                // A null list and an empty list both fall through to the overload without a list,
                // so configuring an empty MD5PropertyList behaves the same as configuring none.
                if (MD5PropertyList != null && MD5PropertyList.Count > 0)
                {
                    strFileHash = objHash.getMailSHA256HashCode(p_objMail, MD5PropertyList);
                }
                else
                {
                    strFileHash = objHash.getMailSHA256HashCode(p_objMail);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error(CLASS_NAME + strMethodName, ex);
            }
            return strFileHash;
        }

        /// <summary>
        /// Gets the SHA1 hash of an appointment, mail or document item.
        /// </summary>
        /// <param name="p_obj"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetSHA1ValueGeneric(object p_obj)
        {
            string strMethodName = "GetSHA1ValueGeneric";
            string strFileHash = string.Empty;
            HashCodeCalculator objHash = null;
            // The switch matches the simple runtime type name, not the full name. A derived class
            // with a different name matches no case and gets the empty string. A same-named class
            // from another namespace matches, fails the cast and is logged. A null p_obj throws
            // here, outside every try, so the exception reaches the caller.
            switch (p_obj.GetType().Name)
            {
                case "AppointmentItem":
                    try
                    {
                        AppointmentItem p_objAppointmentItem = (AppointmentItem)p_obj;
                        objHash = new HashCodeCalculator();
                        if (MD5PropertyList != null && MD5PropertyList.Count > 0)
                        {
                            // With a property list, appointments go through the calendar hash
                            // variant; without one, they go through the appointment variant.
                            strFileHash = objHash.GetCalendarSHA1HashCode(p_objAppointmentItem, MD5PropertyList);
                        }
                        else
                        {
                            strFileHash = objHash.GetAppointmentSHA1HashCode(p_objAppointmentItem);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Each case has its own try, so a failure leaves strFileHash empty and
                        // control still reaches the shared return after logging.
                        m_objLogFile.Error(CLASS_NAME + strMethodName, ex);
                    }
                    break;
                case "Mail":
                    try
                    {
                        Mail p_objMail = (Mail)p_obj;
                        objHash = new HashCodeCalculator();
                        if (MD5PropertyList != null && MD5PropertyList.Count > 0)
                        {
                            // Mails use the same list-or-default choice as the SHA-256 Mail
                            // overload, only with SHA-1.
                            strFileHash = objHash.getMailSHA1HashCode(p_objMail, MD5PropertyList);
                        }
                        else
                        {
                            strFileHash = objHash.getMailSHA1HashCode(p_objMail);
                        }
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.Error(CLASS_NAME + strMethodName, ex);
                    }
                    break;
                case "MetaDataProperties":
                    try
                    {
                        MetaDataProperties p_objMetaDataProperties = (MetaDataProperties)p_obj;
                        objHash = new HashCodeCalculator();
                        if (MD5PropertyList != null && MD5PropertyList.Count > 0)
                        {
                            // Document metadata is hashed with the list when it has entries and
                            // without it otherwise. Any other type name skips every case and
                            // returns the empty string without logging.
                            strFileHash = objHash.GetDocumentSHA1HashCode(p_objMetaDataProperties, MD5PropertyList);
                        }
                        else
                        {
                            strFileHash = objHash.GetDocumentSHA1HashCode(p_objMetaDataProperties);
                        }
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.Error(CLASS_NAME + strMethodName, ex);
                    }
                    break;
            }
            return strFileHash;
        }

        /// <summary>
        /// SHA-256 counterpart of the appointment case in GetSHA1ValueGeneric. It chooses the
        /// calendar variant when MD5PropertyList has entries and the appointment variant otherwise,
        /// and it logs failures and returns the empty string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetSHA256Value(AppointmentItem p_objAppointmentItem)
        {
            string strMethodName = "GetSHA256Value : AppointmentItem";
            string strFileHash = string.Empty;
            HashCodeCalculator objHash = null;
            try
            {
                objHash = new HashCodeCalculator();
                if (MD5PropertyList != null && MD5PropertyList.Count > 0)
                {
                    strFileHash = objHash.GetCalendarSHA256HashCode(p_objAppointmentItem, MD5PropertyList);
                }
                else
                {
                    strFileHash = objHash.GetAppointmentSHA256HashCode(p_objAppointmentItem);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error(CLASS_NAME + strMethodName, ex);
            }
            return strFileHash;
        }

        /// <summary>
        /// SHA-256 hash of document metadata, with the same list-or-default choice and the same
        /// empty-string result on failure.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetSHA256Value(MetaDataProperties p_objMetaDataProperties)
        {
            string strMethodName = "GetSHA256Value()";
            string strFileHash = string.Empty;
            HashCodeCalculator objHash = null;
            try
            {
                objHash = new HashCodeCalculator();
                if (MD5PropertyList != null && MD5PropertyList.Count > 0)
                {
                    strFileHash = objHash.GetDocumentSHA256HashCode(p_objMetaDataProperties, MD5PropertyList);
                }
                else
                {
                    strFileHash = objHash.GetDocumentSHA256HashCode(p_objMetaDataProperties);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error(CLASS_NAME + strMethodName, ex);
            }
            return strFileHash;
        }

        /// <summary>
        /// This function will add the 
        /// internet header properties
        /// </summary>
        /// <param name="p_dictInternetHeadProps"></param>
        /// <param name="f_createMSG"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool addDictValuesToMsgHeader(Dictionary<string, ArrayList> p_dictInternetHeadProps, ref Aspose.Email.MailMessage f_createMSG, bool p_bAddContenTypeToHeader)
        {
            // The header collection is turned into text by concatenating it with the empty string,
            // which gives its ToString result, or the empty string when Headers is null. A null
            // message, or a collection whose text is empty, returns false before anything is
            // copied.
            if (f_createMSG == null || (string.IsNullOrEmpty((f_createMSG.Headers)+"")))
            {
                return (false);
            }
            bool bRetVal = false;
            // These five names are never copied. Contains is case-sensitive, so "CC" or "BCC" pass
            // this list and are caught by the lower-case check below, while a differently cased
            // "FROM" or "SUBJECT" passes both checks and is copied.
            List<string> unwantedHeaders = new List<string>()
                                               {
                                                   "To",
                                                   "From",
                                                   "Cc",
                                                   "Subject",
                                                   "BCc"
                                               };
            try
            {
                var strInternetHeader=(f_createMSG.Headers)+"";
                if (p_dictInternetHeadProps != null && p_dictInternetHeadProps.Count > 0)
                {
                    // Entries are filtered in a fixed order. Content-Type is dropped unless
                    // p_bAddContenTypeToHeader is true, using a case-sensitive CompareTo, so
                    // "content-type" in lower case is still copied. Next come the unwanted names,
                    // then the value list, then the first value.
                    foreach (KeyValuePair<string, ArrayList> f_keyValuePair in p_dictInternetHeadProps)
                    {
                        //In case of message object we need to ignore content type.
                        if (p_bAddContenTypeToHeader || !(f_keyValuePair.Key.CompareTo("Content-Type") == 0))
                        {
                            if (!unwantedHeaders.Contains(f_keyValuePair.Key))
                            {
                                // Entries with a null or empty value list are skipped without
                                // setting bRetVal. A value element that is not a string makes the
                                // cast throw, and the outer catch then stops the whole loop.
                                if (f_keyValuePair.Value != null && f_keyValuePair.Value.Count > 0)
                                {
                                    //Add "Received: 
                                    if (!string.IsNullOrEmpty((string)f_keyValuePair.Value[0]))
                                    {
                                        // A failure while adding one header is swallowed, and the
                                        // entry still counts toward a true result below.
                                        try
                                        {
                                            //Recipients are skipped here
                                            if (f_keyValuePair.Key.ToLower() == "to" || f_keyValuePair.Key.ToLower() == "cc" || f_keyValuePair.Key.ToLower() == "bcc")
                                            {
                                                // continue moves on to the next dictionary entry and
                                                // skips the bRetVal assignment. A dictionary whose
                                                // only usable keys are recipients therefore returns
                                                // false.
                                                continue;
                                            }
                                            else
                                            {
                                                //wont check if same header is already present cuz we might want to add multiple "Received:" header.
                                                f_createMSG.Headers.Add_(f_keyValuePair.Key, (string)f_keyValuePair.Value[0]);
                                                //If multiple value for corresponding key exists then add all those.
                                                if (f_keyValuePair.Value.Count > 1)
                                                {
                                                    // Value[0] is added first and the loop starts at 1,
                                                    // so a key with three values produces three separate
                                                    // header lines with that name, in list order.
                                                    for (int i = 1; i < f_keyValuePair.Value.Count; i++)
                                                    {
                                                        f_createMSG.Headers.Add_(f_keyValuePair.Key, (string)f_keyValuePair.Value[i]);
                                                    } //for end here
                                                    
                                                }
                                            }
                                        }
                            catch (Exception ex)
                                        {
                                        }
                                    }
                                    else
                                    {
                                        // When the first value is null or empty, the entry is not
                                        // added as a header. Only Message-ID is handled, by
                                        // assigning that empty value to MessageId. Any other key
                                        // with an empty first value is dropped but still counts
                                        // toward a true result.
                                        if (f_keyValuePair.Key == "Message-ID")
                                        {
                                            f_createMSG.MessageId = (string)f_keyValuePair.Value[0];
                                        }
                                    }
                                    // bRetVal becomes true once any entry passes the filters with
                                    // a non-empty value list, even if adding it failed.
                                    bRetVal = true;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
            // The result reports whether any entry was processed, not whether every header was
            // added. An exception caught above returns whatever bRetVal had reached by then.
            return bRetVal;
        }

        /// <summary>
        /// This function will convert the email item to 
        /// an EML file.
        /// </summary>
        /// <param name="p_emailItem"></param>
        /// <param name="p_emlFilePath"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool convertEmailItemToEml(ref Mail p_emailItem, string p_emlFilePath, string p_tempFolderPath)
        {
             // Delegates with isRecursive 0, which marks this as the top-level call so the temp
             // files collected in m_tempPathAttachment are deleted when it finishes. A
             // three-argument call binds to this overload rather than to the optional parameter of
             // the four-argument one.
             return(convertEmailItemToEml(ref p_emailItem,p_emlFilePath, p_tempFolderPath, 0));
        }

        /// <summary>
        /// This function will convert the email object to the EML file 
        /// </summary>
        /// <param name="p_emailItem"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool convertEmailItemToEml(ref Mail p_emailItem, string p_emlFilePath, string p_tempFolderPath,int isRecursive = 0)
        {
            // Builds a Chilkat Email from the Mail and returns true only if SaveEml succeeds; any
            // exception inside the try is logged and returns false. The order of steps matters:
            // inline images are added, and their content IDs are substituted into strHtmlBody,
            // before that text becomes the HTML body. Bcc handling before the save also decides
            // whether the file is rewritten afterwards.
            bool bRetVal = false;
            string strHtmlBody = null;
            string strCharset = string.Empty;
            string strRTFText = "";
            bool isBccPresent = false;
            // This read happens before the try, so a null p_emailItem throws to the caller instead
            // of being logged.
            string strSubject = p_emailItem.Subject;
            ;
            Chilkat.Email objEmail = null;
            try
            {
                objEmail = new Chilkat.Email();
                // SentOn takes precedence over ReceivedDateTime, and DateTime.MinValue marks an
                // unset date. With both unset, LocalDate keeps the Chilkat default. SpecifyKind
                // only relabels the value as local time and does not shift it.
                if (p_emailItem.SentOn != DateTime.MinValue)
                {
                    objEmail.LocalDate = DateTime.SpecifyKind(p_emailItem.SentOn, DateTimeKind.Local);
                }
                else if (p_emailItem.ReceivedDateTime != DateTime.MinValue)
                {
                    objEmail.LocalDate = DateTime.SpecifyKind(p_emailItem.ReceivedDateTime, DateTimeKind.Local);
                }

                // A raw transport header is parsed again into m_dictInternetHeaderProps, which
                // replaces any dictionary already on the item, and Content-Type is excluded. An
                // existing dictionary is reused only when there is no raw header.
                if (!string.IsNullOrEmpty(p_emailItem.TransportMessageHeader) )
                {
                    bool isContentTypeRequired = false;
                    getInternetHeaderProps(p_emailItem.TransportMessageHeader, out p_emailItem.m_dictInternetHeaderProps, isContentTypeRequired );
                    //Addding the internet Header values to the 
                    addDictValuesToEmlHeader(p_emailItem.m_dictInternetHeaderProps, ref objEmail, isContentTypeRequired );
                }
                else if ((p_emailItem.m_dictInternetHeaderProps != null) && (p_emailItem.m_dictInternetHeaderProps.Count > 0))
                {
                    addDictValuesToEmlHeader(p_emailItem.m_dictInternetHeaderProps, ref objEmail,  false);
                }
                // The dictionary can still be null when neither source existed, so it is created
                // here for the Message-ID check below.
                if(p_emailItem.m_dictInternetHeaderProps == null )
                {
                    p_emailItem.m_dictInternetHeaderProps = new Dictionary<string, ArrayList>();
                }
                string header = "Message-ID";
                // When no Message-ID key exists, a one-entry dictionary holding InternetMessageID,
                // or an empty string, is passed to addDictValuesToEmlHeader. The same value list
                // is stored on the item, so a later conversion of this Mail finds the key and
                // skips this step.
                if (!(p_emailItem.m_dictInternetHeaderProps.ContainsKey(header)))
                {
                    Dictionary<string, ArrayList> inlineheaderval = new Dictionary<string, ArrayList>();
                    ArrayList headervalue = new ArrayList();
                    if (!string.IsNullOrEmpty(p_emailItem.InternetMessageID))
                        headervalue.Add(p_emailItem.InternetMessageID);
                    else
                        headervalue.Add("");
                    inlineheaderval.Add(header, headervalue);
                    addDictValuesToEmlHeader(inlineheaderval, ref objEmail, false);
                    p_emailItem.m_dictInternetHeaderProps.Add(header, headervalue);
                }

                // Body sources are tried in order: raw HTML bytes, then the HTMLBody string, then
                // RTFBody. The first non-empty source wins and the others are ignored.
                if (p_emailItem.ByteArrHtmlBody != null && p_emailItem.ByteArrHtmlBody.Length > 0)
                {
                    //Code to detect proper CODEpage.......
                    string htmlBody = new UTF8Encoding().GetString(p_emailItem.ByteArrHtmlBody);

                    // The bytes are decoded as UTF-8 here only to read the charset declared inside
                    // the HTML. The final text is decoded again below with the chosen encoding.
                    strCharset = getCharSet(htmlBody);

                    Encoding htmlEncodingType = null;
                    // An InternetCodepage other than -1 overrides the declared charset, and its
                    // BodyName becomes strCharset; codepage 65001, for example, gives "utf-8". An
                    // unsupported codepage makes GetEncoding throw, which ends the conversion
                    // through the outer catch.
                    if (p_emailItem.InternetCodepage != -1)
                    {
                        htmlEncodingType = Encoding.GetEncoding(p_emailItem.InternetCodepage);
                        strCharset = htmlEncodingType.BodyName;
                    }
                    else if (strCharset.Contains("utf-8") || strCharset.Contains("unicode") || strCharset.Trim() == "")
                    {
                        // A charset containing "utf-8" or "unicode", or a blank one, falls back to
                        // UTF-8. Contains is case-sensitive, so "UTF-8" in capitals goes to the
                        // next branch, whose GetEncoding call accepts it as well.
                        htmlEncodingType = Encoding.GetEncoding("utf-8");
                    }
                    else
                    {
                        // Any other name must be known to Encoding.GetEncoding. Otherwise it
                        // throws, and the whole conversion returns false through the outer catch.
                        htmlEncodingType = Encoding.GetEncoding(strCharset);
                        objEmail.Charset = strCharset;
                    }
                    if (htmlEncodingType == null)
                    {
                        htmlEncodingType = Encoding.GetEncoding("utf-8");
                    }
                    strHtmlBody = htmlEncodingType.GetString(p_emailItem.ByteArrHtmlBody);
                }
                else if (!string.IsNullOrEmpty(p_emailItem.HTMLBody))
                {
                    // A ready-made HTML string is used as it is; only its declared charset is
                    // read.
                    strCharset = getCharSet(p_emailItem.HTMLBody);
                    strHtmlBody = p_emailItem.HTMLBody;
                }
                else if (!string.IsNullOrEmpty(p_emailItem.RTFBody))
                {
                    try
                    {
                        // The RTF is converted to HTML through an Aspose MapiMessage, and the
                        // result is written back to p_emailItem.HTMLBody, which changes the
                        // caller's Mail. A failure leaves strHtmlBody null and is ignored.
                        ProgramSettings objOptions1 = new ProgramSettings();
                        //Opening the MapiMessage and converting the RTF to HTML

                        MapiMessage objMAPIMessage = new MapiMessage();
                        //set the Body and BodyRTF contents
                        objMAPIMessage.SetBodyContent(p_emailItem.RTFBody, BodyContentType.Rtf);
                        //Extract the Html from the RTF
                        p_emailItem.HTMLBody = objMAPIMessage.BodyHtml;
                        strHtmlBody = p_emailItem.HTMLBody;
                        objMAPIMessage.Dispose();
                    }
                    catch (Exception ex)
                    {
                    }

                    // strRTFText is still empty at this point, so whenever RTFBody is set a
                    // RichTextBox extracts its plain text. That text becomes the body only if
                    // there is no HTML and no plain Body.
                    if (!string.IsNullOrEmpty(p_emailItem.RTFBody) && string.IsNullOrEmpty(strRTFText))
                    {
                        using (RichTextBox rtbConvert = new RichTextBox())
                        {
                            rtbConvert.Rtf = p_emailItem.RTFBody;
                            if (!string.IsNullOrEmpty(rtbConvert.Text))
                                strRTFText = rtbConvert.Text;
                        }
                    }
                    else
                        strHtmlBody = strRTFText;
                }
                // Each attachment is handled inside its own try, so a failure is logged and the
                // loop continues with the next attachment.
                if (p_emailItem.Attachments != null && p_emailItem.Attachments.Count > 0)
                {
                    string strExtension = string.Empty;
                    string strAttName = string.Empty;
                    string strTempFile = string.Empty;
                    string strFileName = string.Empty;
                    bool bRetVal_IterationOfAttachment = false;
                    int m_iCountFails = 0;
                    int m_iCountSuccess = 0;
                    int m_iCountInlineSucess = 0;

                    // m_tempPathAttachment is a field shared with the recursive calls for embedded
                    // mails. Every temp file written at any depth is collected in this one list so
                    // the top-level call can delete them all.
                    if (m_tempPathAttachment == null)
                    {
                        m_tempPathAttachment = new List<string>();
                    }

                    foreach (Attachment objAttachment in p_emailItem.Attachments)
                    {
                        if (objAttachment != null)
                        {
                            try
                            {
                                //Added to handle huge size of attachments in EML
                                // As EML takes lot of space for attachment so dealing with EML will quickly gets to heap size limits!!!!!!!!!!!!
                                if ((objAttachment.AsArray != null) && (objAttachment.AsArray.Length >= 50000000))
                                {
                                    // Attachments whose byte array holds 50,000,000 bytes or more
                                    // are dropped without logging or counting. An attachment with
                                    // a null AsArray is not tested here.
                                    continue;
                                }
                                // strExtension comes from Extension and falls back to the
                                // extension of Attachment_Path. It decides the file type when an
                                // embedded mail is written out.
                                strExtension = objAttachment.Extension;
                                try
                                {
                                    strFileName = string.Empty;
                                    if (String.IsNullOrEmpty(strExtension) && !String.IsNullOrEmpty(objAttachment.Attachment_Path))
                                    {
                                        strExtension = Path.GetExtension(objAttachment.Attachment_Path);
                                    }
                                    // The name is a new GUID plus an extension taken from
                                    // Extension, then from FileName. It is used only to derive
                                    // strAttName: "<guid>.pdf" gives strAttName "<guid>". This
                                    // keeps the embedded files from clashing by name.
                                    if (!string.IsNullOrEmpty(objAttachment.Extension))
                                    {
                                        strFileName = Guid.NewGuid() + objAttachment.Extension;
                                    }
                                    else if (!String.IsNullOrEmpty(Path.GetExtension(objAttachment.FileName)))
                                    {
                                        strFileName = Guid.NewGuid() + Path.GetExtension(objAttachment.FileName);
                                    }
                                    // Extension was already tried above, so only the DisplayName
                                    // extension adds anything here. Without any extension,
                                    // strFileName stays empty.
                                    if (String.IsNullOrEmpty(strFileName))
                                    {
                                        if (!string.IsNullOrEmpty(objAttachment.Extension))
                                        {
                                            strFileName = Guid.NewGuid() + objAttachment.Extension;
                                        }
                                        else if (!String.IsNullOrEmpty(Path.GetExtension(objAttachment.DisplayName)))
                                        {
                                            strFileName = Guid.NewGuid() + Path.GetExtension(objAttachment.DisplayName);
                                        }
                                    }
                                    strFileName = removeInvalidChar(strFileName);

                                    if (strFileName.Contains("."))
                                    {
                                        strAttName = strFileName.Substring(0, strFileName.LastIndexOf("."));
                                    }
                                    else
                                        strAttName = strFileName;
                                }
                                catch (Exception ex1)
                                {
                                    // If building the name throws, for example because
                                    // Path.GetExtension rejects invalid path characters,
                                    // strAttName is cut from FileName, DisplayName or FileNameLong
                                    // at the last dot. A failure there leaves strAttName with its
                                    // value from the previous attachment, or empty for the first
                                    // one.
                                    try
                                    {
                                        if (!string.IsNullOrEmpty(objAttachment.FileName))
                                            strAttName = objAttachment.FileName.Substring(0, objAttachment.FileName.LastIndexOf('.'));
                                        else if (!string.IsNullOrEmpty(objAttachment.DisplayName))
                                            strAttName = objAttachment.DisplayName.Substring(0, objAttachment.FileName.LastIndexOf('.'));
                                        else if (!string.IsNullOrEmpty(objAttachment.FileNameLong))
                                            strAttName = objAttachment.FileNameLong.Substring(0, objAttachment.FileName.LastIndexOf('.'));
                                    }
                                    catch (Exception exp)
                                    {

                                    }
                                }

                                if (objAttachment.IsEmbeded)
                                {
                                    // The type is matched by its lower-cased full name, so only
                                    // TORTEZA.SysMessagingItems.Mail itself qualifies, not a
                                    // subclass. Such embedded mails are converted recursively into
                                    // files of their own.
                                    if ((objAttachment.EmbeddedMessage != null) && (objAttachment.EmbeddedMessage.GetType().ToString().ToLower().Equals("torteza.sysmessagingitems.mail")))
                                    {
                                        int m_counter = 1;
                                        // The embedded file is written next to the output EML, not
                                        // into p_tempFolderPath; that folder is only passed on to
                                        // the nested call.
                                        string TempFolder = Path.GetDirectoryName(p_emlFilePath);
                                        if (string.IsNullOrEmpty(strExtension))
                                        {
                                            strExtension = ".eml";
                                        }
                                        if (string.IsNullOrEmpty(strAttName))
                                        {
                                            strAttName = "Untitled";
                                        }
                                        // A counter is appended until the name is free. If
                                        // "Untitled.eml" exists, the next names tried are
                                        // "Untitled1.eml", then "Untitled2.eml", and so on.
                                        strTempFile = TempFolder + "\\" + strAttName + strExtension;
                                        while (File.Exists(strTempFile))
                                        {
                                            strTempFile = TempFolder + "\\" + strAttName + m_counter++ + strExtension;
                                        }
                                        Mail objEmbeddedMail = (Mail)objAttachment.EmbeddedMessage;
                                        // Only an extension of exactly ".msg" (case-sensitive)
                                        // converts to MSG; anything else converts to EML. Both
                                        // calls pass isRecursive 1, so the nested call does not
                                        // delete the shared temp files in its finally block.
                                        if (strExtension == ".msg")
                                        {
                                            bRetVal_IterationOfAttachment = convertEmailItemToMsg(ref objEmbeddedMail, strTempFile, p_tempFolderPath,1);
                                        }
                                        else
                                        {
                                            bRetVal_IterationOfAttachment = convertEmailItemToEml(ref objEmbeddedMail, strTempFile, p_tempFolderPath,1);
                                        }

                                        // Only a successful nested conversion is attached and
                                        // counted. Its temp file is queued for deletion even when
                                        // it is too large to attach.
                                        if (bRetVal_IterationOfAttachment)
                                        {
                                            // A file over 30,000,000 bytes is logged and left out
                                            // of the EML, but it is still counted as a success.
                                            FileInfo objFileInfo = new FileInfo(strTempFile);
                                            //We skip adding file if size is larger than 30MB..................
                                            //as rest api does not allow users to upload files with size larger than 30MB​
                                            if (objFileInfo.Length <= 30000000)
                                            {
                                                try
                                                {
                                                    // A null Extension becomes ".eml", and it is cleared
                                                    // when FileName already ends with it, so the
                                                    // extension is added at most once. "Report" gives
                                                    // "Report.eml", and "Report.eml" stays as it is.
                                                    // Both changes are made on the attachment object
                                                    // itself.
                                                    if (objAttachment.Extension == null)
                                                    {
                                                        objAttachment.Extension = ".eml";
                                                    }
                                                    if (!string.IsNullOrEmpty(objAttachment.Extension))
                                                    {
                                                        if (objAttachment.FileName.ToLower().EndsWith((objAttachment.Extension.ToLower())))
                                                            objAttachment.Extension = "";
                                                    }
                                                }
                                                catch
                                                {

                                                }
                                                // The bytes are read back from the written temp
                                                // file, so the embedded mail is attached in its
                                                // converted form.
                                                objEmail.AddDataAttachment(removeInvalidChar(objAttachment.FileName) + objAttachment.Extension, File.ReadAllBytes(strTempFile));
                                            }
                                            else
                                            {
                                                m_objLogFile.Error("File Size greater than 30MB" + objFileInfo.Length);
                                                m_objLogFile.Error("Attachment name => " + objAttachment.FileName );
                                            }
                                            m_tempPathAttachment.Add(strTempFile);
                                            m_iCountSuccess++;
                                        }
                                    }

                                    else //code to handle when embedded attachments are not mail but other items like 
                                    {
                                        try
                                        {
                                            // Embedded items that carry bytes are attached from
                                            // AsArray. When GetFileExtension finds no extension,
                                            // ".eml" is appended to FileName, and that change
                                            // stays on the attachment.
                                            if (objAttachment.AsArray != null)
                                            {
                                                //Adding Attachment
                                                string atttachment_extension = GetFileExtension(removeInvalidChar(objAttachment.FileName)); // getting extension from attachment anme......
                                                if (String.IsNullOrEmpty(atttachment_extension))
                                                {
                                                    atttachment_extension = ".eml";
                                                    objAttachment.FileName = objAttachment.FileName + atttachment_extension;
                                                }
                                                objEmail.AddDataAttachment(removeInvalidChar(objAttachment.FileName), objAttachment.AsArray);
                                            }
                                            else
                                            {
                                                // Without bytes, the file at Attachment_Path is read
                                                // instead. The stored Extension is appended only
                                                // when the cleaned FileName has no extension of its
                                                // own.
                                                if (File.Exists(objAttachment.Attachment_Path))
                                                {
                                                    string strExt2 = Path.GetExtension(removeInvalidChar(objAttachment.FileName));

                                                    if (String.IsNullOrEmpty(strExt2))
                                                    {
                                                        objEmail.AddDataAttachment(removeInvalidChar(objAttachment.FileName) + objAttachment.Extension, File.ReadAllBytes(objAttachment.Attachment_Path));
                                                    }
                                                    else
                                                    {
                                                        objEmail.AddDataAttachment(removeInvalidChar(objAttachment.FileName), File.ReadAllBytes(objAttachment.Attachment_Path));
                                                    }
                                                    m_iCountSuccess++;
                                                }
                                                else
                                                {
                                                    // Items with neither bytes nor an existing file are
                                                    // skipped. The debug lines record their names and,
                                                    // where present, the embedded item's type. This is
                                                    // the only case that increments m_iCountFails.
                                                    m_objLogFile.Debug("################### Attachment Object Got Skipped in EML");
                                                    if (!string.IsNullOrEmpty(objAttachment.FileName))
                                                    {
                                                        m_objLogFile.Debug("File Name =>" + objAttachment.FileName);
                                                    }
                                                    else
                                                    {
                                                        m_objLogFile.Debug("File Name Not Present !!!!!!!!!!!");
                                                    }
                                                    if (!string.IsNullOrEmpty(objAttachment.DisplayName))
                                                    {
                                                        m_objLogFile.Debug("Display Name =>" + objAttachment.DisplayName);
                                                    }
                                                    else
                                                    {
                                                        m_objLogFile.Debug("Display Name Not Present !!!!!!!!!!!");
                                                    }
                                                    if (objAttachment.EmbeddedMessage != null && !string.IsNullOrEmpty(objAttachment.EmbeddedMessage.GetType().ToString()))
                                                    {
                                                        m_objLogFile.Debug("This item is currently not supported for Export");
                                                        m_objLogFile.Debug("Item type =>" + objAttachment.EmbeddedMessage.GetType().ToString());
                                                    }
                                                    m_iCountFails++;

                                                }
                                                m_objLogFile.Error("Created Successfully !!");
                                            }

                                        }
                                        catch (Exception ex)
                                        {
                                            m_objLogFile.Error(ex.Message + "\n" + ex.StackTrace);
                                        }

                                    }

                                }
                                else if (objAttachment.Hidden) //Hidden attachment means body images generall...
                                {
                                    // Hidden attachments are added as related parts, and
                                    // AddRelatedData returns the content ID Chilkat assigned.
                                    // Every occurrence of the original ContentID in strHtmlBody is
                                    // replaced with it, so cid references point at the new part.
                                    // The body has not been added yet, which is why the
                                    // replacement takes effect.
                                    string strContentId = objEmail.AddRelatedData(removeInvalidChar(objAttachment.FileName), objAttachment.AsArray);
                                    if (!(String.IsNullOrEmpty(strHtmlBody)) && !String.IsNullOrEmpty(objAttachment.ContentID))
                                    {
                                        strHtmlBody = strHtmlBody.Replace(objAttachment.ContentID, strContentId);
                                    }
                                    m_iCountInlineSucess++;
                                }
                                else
                                {
                                    // Regular attachments keep FileName when it has an extension;
                                    // otherwise Extension is appended, so "invoice" with Extension
                                    // ".pdf" becomes "invoice.pdf".
                                    string m_strFileExt = Path.GetExtension(objAttachment.FileName);
                                    if (String.IsNullOrEmpty(m_strFileExt))
                                    {
                                        objEmail.AddDataAttachment(removeInvalidChar(objAttachment.FileName) + objAttachment.Extension, objAttachment.AsArray);
                                        m_iCountSuccess++;
                                    }
                                    else
                                    {
                                        objEmail.AddDataAttachment(removeInvalidChar(objAttachment.FileName), objAttachment.AsArray);
                                        m_iCountSuccess++;
                                    }

                                }

                            }
                            catch (Exception ex)
                            {
                                m_objLogFile.Error(ex.Message + "\n" + ex.StackTrace);
                            }
                        }
                    }
                    // These three counters summarise the loop. Skipped oversized attachments and
                    // failures caught in the loop appear in none of them.
                    m_objLogFile.Debug("XXXXXX Attachment in Eml NOT added XXXXXXX  => " + m_iCountFails);
                    m_objLogFile.Debug("!!!!!!!! Attachment in Eml ADDED !!!!!!!!!  =>  " + m_iCountSuccess);
                    m_objLogFile.Debug("###########Inline body Image attachment   =>  " + (m_iCountInlineSucess));
                }

                // The body is chosen in order: HTML, added as an alternative body, then plain
                // Body, then the text extracted from RTF, then BodyPrefix. If all are empty, no
                // body is set.
                if (!string.IsNullOrEmpty(strHtmlBody))
                    objEmail.AddHtmlAlternativeBody(strHtmlBody);
                else if (!string.IsNullOrEmpty(p_emailItem.Body))
                {
                    objEmail.Body = p_emailItem.Body;
                }
                else if (!string.IsNullOrEmpty(strRTFText))
                {
                    objEmail.Body = strRTFText;
                }
                else if (!string.IsNullOrEmpty(p_emailItem.BodyPrefix))
                {
                    objEmail.Body = p_emailItem.BodyPrefix;
                }

                // A charset found above wins; otherwise utf-8 is used. This assignment comes after
                // the body is added and replaces any charset set in the decoding branch.
                if (!string.IsNullOrEmpty(strCharset))
                {
                    objEmail.Charset = strCharset;
                }
                else
                {
                    objEmail.Charset = "utf-8";
                }

                //ADDING RECEPIENTS TO THE EMAIL..............................
                //BCC HANDLING.......................
                if (!String.IsNullOrEmpty(p_emailItem.BCC))
                {
                    if (p_emailItem.BCC.Contains("CN="))
                    {
                        if (p_emailItem.BCC.Contains(","))
                        {
                            String[] BccArr = p_emailItem.BCC.ToString().Split(',');
                            foreach (String strBcc in BccArr)
                            {
                                if (!String.IsNullOrEmpty(strBcc))
                                {
                                    // Quotes are removed and a semicolon is appended, and the part
                                    // is used as both name and address: "\"Sales\"" becomes
                                    // "Sales;".
                                    String IndBcc = strBcc.Replace("\"", "") + ";";
                                    objEmail.AddBcc(IndBcc, IndBcc);

                                }
                            }
                        }
                        else if (p_emailItem.BCC.Contains(";"))
                        {
                            String[] BccArr = p_emailItem.BCC.ToString().Split(';');
                            foreach (String strBcc in BccArr)
                            {
                                if (!String.IsNullOrEmpty(strBcc))
                                {
                                    String IndBcc = strBcc.Replace("\"", "") + ";";
                                    objEmail.AddBcc(IndBcc, IndBcc);

                                }
                            }

                        }

                    }
                    else if (p_emailItem.BCC.Contains(";") || p_emailItem.BCC.Contains(","))
                    {
                        // isBccPresent records that Bcc is already in the headers, which skips the
                        // line prepended after saving.
                        objEmail.AddHeaderField("BCC", p_emailItem.BCC);
                        isBccPresent = true;
                    }
                    else
                    {
                        objEmail.AddMultipleBcc(p_emailItem.BCC);
                    }

                }


                //CC HANDLING....................
                if (!String.IsNullOrEmpty(p_emailItem.CC))
                {
                    // CC follows the same three shapes as BCC but sets no flag, so nothing is
                    // added to the file after saving.
                    if (p_emailItem.CC.Contains("CN="))
                    {
                        if (p_emailItem.CC.Contains(","))
                        {
                            String[] CCArr = p_emailItem.CC.ToString().Split(',');
                            foreach (String strCC in CCArr)
                            {
                                if (!String.IsNullOrEmpty(strCC))
                                {
                                    String IndCc = strCC.Replace("\"", "") + ";";
                                    objEmail.AddCC(IndCc, IndCc);

                                }
                            }
                        }
                        else if (p_emailItem.CC.Contains(";"))
                        {
                            String[] CCArr = p_emailItem.CC.ToString().Split(';');
                            foreach (String strCC in CCArr)
                            {
                                if (!String.IsNullOrEmpty(strCC))
                                {
                                    String IndCc = strCC.Replace("\"", "") + ";";
                                    objEmail.AddCC(IndCc, IndCc);

                                }
                            }

                        }

                    }
                    else if (p_emailItem.CC.Contains(";") || p_emailItem.CC.Contains(","))
                    {
                        // The whole CC list is written unchanged as one header field.
                        objEmail.AddHeaderField("CC", p_emailItem.CC);
                    }
                    else
                        objEmail.AddMultipleCC(p_emailItem.CC);
                }
                //TO  HANDLING....................

                if (!String.IsNullOrEmpty(p_emailItem.To))
                {
                    // To follows the same three shapes as BCC and CC.
                    if (p_emailItem.To.Contains("CN="))
                    {

                        if (p_emailItem.To.Contains(","))
                        {
                            String[] ToArr = p_emailItem.To.ToString().Split(',');
                            foreach (String strTo in ToArr)
                            {
                                if (!String.IsNullOrEmpty(strTo))
                                {
                                    String IndTo = strTo.Replace("\"", "") + ";";
                                    objEmail.AddTo(IndTo, IndTo);

                                }
                            }
                        }
                        else if (p_emailItem.To.Contains(";"))
                        {
                            String[] ToArr = p_emailItem.To.ToString().Split(';');
                            foreach (String strTo in ToArr)
                            {
                                if (!String.IsNullOrEmpty(strTo))
                                {
                                    String IndTo = strTo.Replace("\"", "") + ";";
                                    objEmail.AddTo(IndTo, IndTo);

                                }
                            }

                        }

                    }
                    else if (p_emailItem.To.Contains(";") || p_emailItem.To.Contains(","))
                    {
                        // Before the list is written as a header field, trailing whitespace is
                        // removed, then leading and trailing semicolons: "one; two; " becomes
                        // "one; two". The trimmed value is stored back on p_emailItem.To.
                        p_emailItem.To = p_emailItem.To.TrimEnd();
                        p_emailItem.To = p_emailItem.To.Trim(';');
                        objEmail.AddHeaderField("TO", p_emailItem.To);
                    }
                    else
                    {
                        objEmail.AddMultipleTo(p_emailItem.To);
                    }

                }
                /*  Giving the from and from names here   */

                if (!String.IsNullOrEmpty(p_emailItem.SenderEmailAddress))
                {
                    // Without a sender address, SenderName is used as both From and FromName.
                    objEmail.From = p_emailItem.SenderEmailAddress;
                    objEmail.FromName = p_emailItem.SenderName;
                }
                else
                {
                    objEmail.From = p_emailItem.SenderName;
                    objEmail.FromName = p_emailItem.SenderName; ;
                }
                //SUBJECT OF THE EMAIL
                if (!String.IsNullOrEmpty(p_emailItem.Subject))
                {
                    // An empty subject leaves the Chilkat subject unset.
                    objEmail.Subject = p_emailItem.Subject;
                }
                //Setting the X-Priority in the export
                try
                {
                    // Importance 0, 1 and 2 map to X-Priority Low, Normal and High. Any other
                    // value adds no header.
                    switch (p_emailItem.Importance)
                    {

                        case 0: objEmail.AddHeaderField("X-Priority", "Low");
                            break;
                        case 1: objEmail.AddHeaderField("X-Priority", "Normal");
                            break;
                        case 2: objEmail.AddHeaderField("X-Priority", "High");
                            break;

                    }
                }
                catch (Exception ex)
                {

                }

                // A false result from SaveEml makes the method return false, with nothing logged.
                if (objEmail.SaveEml(p_emlFilePath))
                {
                    // When BCC was not written as a header field, it is prepended to the saved
                    // file's first line with every space removed: BCC "one, two" produces the line
                    // "Bcc : one,two". This happens even after AddBcc or AddMultipleBcc has run.
                    if (!String.IsNullOrEmpty(p_emailItem.BCC) && isBccPresent == false)
                    {
                        string[] errlines = File.ReadAllLines(p_emlFilePath);
                        p_emailItem.BCC = p_emailItem.BCC.Replace(" ", "");
                        errlines[0] = "Bcc : " + p_emailItem.BCC.Trim() + Environment.NewLine + errlines[0];
                        System.IO.File.WriteAllLines(p_emlFilePath, errlines);
                    }

                    bRetVal = true;
                }
                else
                {
                    bRetVal = false;
                }
            }

            catch (Exception ex)
            {
                m_objLogFile.Error(ex.Message + "\n" + ex.StackTrace);
            }
            finally {
                // Only the top-level call deletes the collected temp files, and it does so even
                // when the conversion failed, ignoring deletion errors. Entries stay in the list
                // afterwards, so a later top-level call on the same instance tries those paths
                // again.
                if(isRecursive==0 && m_tempPathAttachment!=null)
                {
                    foreach(string strTempFile in m_tempPathAttachment)
                    {
                        try {File.Delete(strTempFile);} catch(Exception ex){}
                    }
                }
                //cleanUp
                if(objEmail!=null)
                {
                    // The Chilkat object is disposed on every path, after the save and after the
                    // Bcc rewrite of the file.
                    objEmail.Dispose();
                    objEmail = null;
                }
            }
            return bRetVal;
        }
    }
}
