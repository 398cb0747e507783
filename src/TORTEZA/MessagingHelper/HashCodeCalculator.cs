/*
 * Computes uppercase hexadecimal fingerprints for mail, calendar and document items, and for files
 * on disk, using MD5, SHA1 or SHA256. An item fingerprint is built by joining selected field
 * values into one string and passing it to createMD5Hash, CreateSHA1Hash or CreateSHA256Hash; each
 * of these returns an empty string for empty input. One group of methods reads a caller-supplied
 * list of property names through reflection, with a few names handled specially. Another group
 * uses a fixed set of fields and normalises dates through createDateTime. File fingerprints stream
 * the file in ChunkSize blocks through incremental hash objects, and most methods catch and log
 * their own exceptions instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Text;
using TORTEZA.SysMessagingItems;
using System.IO;
using System.Reflection;
using Logger;
using System.Security.Cryptography;
using TORTEZA.MailExaminerCommon;

namespace TORTEZA.MessagingHelper
{
    /// <summary>
    /// Instances share only the static logger, and ChunkSize is the only per-instance state. Every
    /// item-hashing method works only on its arguments, so calls can come in any order.
    /// </summary>
    class HashCodeCalculator
    {
        /// <summary>
        /// One logger serves every instance, and the catch blocks below report to it with the class
        /// name and a method label. The catch in ComputeHashForFile and the outer catch in
        /// ComputeAllHashForFile do not call it, so failures there show up only through what those
        /// methods return.
        /// </summary>
        public static ExceptionLogger m_objLogFile = new ExceptionLogger("");
        /// <summary>
        /// Read only by the two file hashers. It sets both the size of each read and the size of
        /// every buffer they allocate.
        /// </summary>
        int ChunkSize;
        public HashCodeCalculator()
        {
            // Set to 10,240,000 bytes, so a 25,000,000-byte file is read as two full chunks and a
            // last one of 4,520,000 bytes. Each read allocates a new buffer of this size, so peak
            // memory per file hash is about two chunks.
            ChunkSize = 10240000;
        }


        /// <summary>
        /// Reads each listed property of pObj by name, appends its text form in list order, then
        /// hashes the joined text with the algorithm chosen by pHash. Nothing is special-cased
        /// here, unlike the mail and calendar methods further down.
        /// </summary>
        internal string getHash(object pObj, List<string> pHashPropertiesList, enum_hash pHash)
        {
            string sHashCode = string.Empty;
            try
            {
                // Values are joined with no separator, so list order is part of the result. For
                // example, properties A = "x" and B = 5 give "x5" before hashing. A listed name
                // that matches no property adds nothing.
                for (int i = 0; i < pHashPropertiesList.Count; i++)
                {
                    try
                    {
                        // Type.GetProperty(string) matches only public properties and is
                        // case-sensitive. A misspelled or differently cased name returns null and
                        // is skipped without any log entry.
                        Type objType = pObj.GetType();
                        if (objType.GetProperty(pHashPropertiesList[i]) != null)
                        {
                            // Convert.ToString(null) returns an empty string, so a property whose
                            // value is null fails the check below and adds nothing. It is not
                            // written as the word null.
                            string Val = Convert.ToString(objType.GetProperty(pHashPropertiesList[i]).GetValue(pObj, null));
                            if (!string.IsNullOrEmpty(Val))
                            {
                                sHashCode += Val;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failing getter is logged with the property name, and the loop
                        // continues. One bad property therefore does not stop the remaining ones
                        // from being hashed.
                        m_objLogFile.LogError("HashCodeCalculator", "getMailHashCode: While reading property in default case : property is :" + pHashPropertiesList[i], ex);
                    }
                }
                // If no property produced text, each creator receives "" and returns "". An
                // enum_hash value with no case here falls to default, and the joined text is
                // returned without being hashed.
                switch (pHash)
                {
                    case enum_hash.eMD5:
                        sHashCode = createMD5Hash(sHashCode);
                        break;
                    case enum_hash.eSHA1:
                        sHashCode = CreateSHA1Hash(sHashCode);
                        break;
                    case enum_hash.eSHA256:
                        sHashCode = CreateSHA256Hash(sHashCode);
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("HashCodeCalculator", " == getMD5Hash ", ex);
            }
            return sHashCode;
        }
        /// <summary>
        /// Returns the file digest as uppercase hex with no separators: 32 characters for MD5, 40
        /// for SHA1 and 64 for SHA256. A missing file is logged and gives an empty string. An
        /// enum_hash value with no case also gives an empty string, without a log entry.
        /// </summary>
        internal string getHash(string pFilePath, enum_hash pHash)
        {
            string sReturnHash = string.Empty;
            try
            {
                // File.Exists returns false for a null or empty path and for a path the caller
                // cannot see. All of these take the logged else branch, not the catch.
                if (File.Exists(pFilePath))
                {
                    // The three cases differ only in the log label; each passes pHash straight to
                    // ComputeHashForFile, which picks the algorithm. Each case has its own try, so
                    // a failure is logged and the empty string is kept.
                    switch (pHash)
                    {
                        case enum_hash.eMD5:
                            try
                            {
                                // ComputeHashForFile returns null after any read failure.
                                // BitConverter.ToString then throws ArgumentNullException, which
                                // the catch logs, and the method returns "". BitConverter writes
                                // bytes as "0A-1B", and removing the dashes leaves "0A1B".
                                sReturnHash = BitConverter.ToString(ComputeHashForFile(pFilePath, pHash)).Replace("-", "");
                            }
                            catch (Exception ex)
                            {
                                m_objLogFile.LogError("HashCodeCalculator", " ==> getHash ", ex);
                            }
                            break;
                        case enum_hash.eSHA1:
                            try
                            {
                                sReturnHash = BitConverter.ToString(ComputeHashForFile(pFilePath, pHash)).Replace("-", "");
                            }
                            catch (Exception ex)
                            {
                                m_objLogFile.LogError("HashCodeCalculator", " ==> getHash ", ex);
                            }
                            break;
                        case enum_hash.eSHA256:
                            try
                            {
                                sReturnHash = BitConverter.ToString(ComputeHashForFile(pFilePath, pHash)).Replace("-", "");
                            }
                            catch (Exception ex)
                            {
                                m_objLogFile.LogError("HashCodeCalculator", " ==> getHash256 ", ex);
                            }
                            break;
                        default:
                            break;
                    }

                }
                else
                {
                    m_objLogFile.LogError("HashCodeCalculator", " == getMD5Hash : File hash :- Hash is empty since file not present.", "");
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("HashCodeCalculator", " == getMD5Hash : File hash :- ", ex);
            }
            return sReturnHash;
        }
        /// <summary>
        /// Streams the file through one incremental hash object chosen by pHash and returns the raw
        /// digest bytes. It returns null when any exception occurs or when pHash has no matching
        /// case, so callers must check for null before converting.
        /// </summary>
        public byte[] ComputeHashForFile(string pPath, enum_hash pHash)
        {
            int iReadLn = 0;
            int iBytes = 0;
            int iTotalBytes = 0;
            MD5 md5 = null;
            SHA1 sha1 = null;
            SHA256 sha256 = null;
            byte[] data = null;
            byte[] chunk = null;
            byte[] hash = null;
            try
            {
                // Exactly one of md5, sha1 and sha256 is created. The two later switches branch on
                // the same pHash, so they use only the object that exists.
                switch (pHash)
                {
                    case enum_hash.eMD5:
                        md5 = MD5.Create();
                        break;
                    case enum_hash.eSHA1:
                        sha1 = SHA1.Create();
                        break;
                    case enum_hash.eSHA256:
                        sha256 = SHA256.Create();
                        break;
                    default:
                        break;
                }
                // The first read happens before the loop. Each pass then holds one chunk in data
                // while it reads the next, so a chunk can be sent as final once the following read
                // returns 0 bytes.
                chunk = new byte[ChunkSize];
                // FileShare.Read lets other readers keep the file open during hashing. Opening
                // fails if another handle holds the file open for writing, and that exception
                // makes the method return null.
                Stream inputStream = new FileStream(pPath, FileMode.Open, FileAccess.Read, System.IO.FileShare.Read);
                // Stream.Read may return fewer bytes than requested before the end of the file.
                // The count is carried into iReadLn, so only the filled part of each buffer is
                // hashed.
                iBytes = inputStream.Read(chunk, 0, chunk.Length);
                iTotalBytes += iBytes;
                do
                {
                    iReadLn = iBytes;
                    data = chunk;
                    // data keeps the previous buffer and chunk gets a new array. The lookahead
                    // read therefore cannot overwrite bytes that have not yet reached the hash
                    // object.
                    chunk = new byte[ChunkSize];
                    iBytes = inputStream.Read(chunk, 0, chunk.Length);
                    iTotalBytes += iBytes;
                    // A zero-byte read marks the end of the stream, so the block held in data is
                    // the last one. For 25,000,000 bytes, two blocks of 10,240,000 go to
                    // TransformBlock and the 4,520,000-byte block goes to TransformFinalBlock. An
                    // empty file makes one pass with iReadLn at 0 and yields the digest of empty
                    // input.
                    if (iBytes == 0)
                    {
                        switch (pHash)
                        {
                            case enum_hash.eMD5:
                                md5.TransformFinalBlock(data, 0, iReadLn);
                                break;
                            case enum_hash.eSHA1:
                                sha1.TransformFinalBlock(data, 0, iReadLn);
                                break;
                            case enum_hash.eSHA256:
                                sha256.TransformFinalBlock(data, 0, iReadLn);
                                break;
                            default:
                                break;
                        }
                    }
                    else
                    {
                        switch (pHash)
                        {
                            case enum_hash.eMD5:
                                // The same array is passed as input and output, and a given length
                                // is hashed exactly once. Only the hash state updated by the call
                                // matters; the buffer is discarded on the next pass.
                                md5.TransformBlock(data, 0, iReadLn, data, 0);
                                break;
                            case enum_hash.eSHA1:
                                sha1.TransformBlock(data, 0, iReadLn, data, 0);
                                break;
                            case enum_hash.eSHA256:
                                sha256.TransformBlock(data, 0, iReadLn, data, 0);
                                break;
                            default:
                                break;
                        }
                    }
                } while (iBytes != 0);
                inputStream.Close();
                // Hash is read after the loop because HashAlgorithm.Hash throws until
                // TransformFinalBlock has run. The loop guarantees that final call before exiting.
                switch (pHash)
                {
                    case enum_hash.eMD5:
                        hash = md5.Hash;
                        break;
                    case enum_hash.eSHA1:
                        hash = sha1.Hash;
                        break;
                    case enum_hash.eSHA256:
                        hash = sha256.Hash;
                        break;
                    default:
                        break;
                }
            }
            catch (Exception)
            {
            }
            // The array holds 16 bytes for MD5, 20 for SHA1 or 32 for SHA256, and is null on
            // failure. getHash(string, enum_hash) turns it into hex text.
            return hash;

        }
        /// <summary>
        /// Uses the same lookahead read as ComputeHashForFile but feeds each block to MD5, SHA1 and
        /// SHA256 together. The file is read once to get all three digests.
        /// </summary>
        public Dictionary<enum_hash, string> ComputeAllHashForFile(string pPath)
        {
            int iReadLn = 0;
            int iBytes = 0;
            int iTotalBytes = 0;
            MD5 md5 = null;
            SHA1 sha1 = null;
            SHA256 sha256 = null;
            byte[] data = null;
            byte[] chunk = null;
            // Entries are added only after the whole file has been read. A failure while opening
            // or reading leaves the dictionary empty, so callers should check for each key before
            // using it.
            Dictionary<enum_hash, string> dicHash = new Dictionary<enum_hash, string>();
            try
            {
                md5 = MD5.Create();
                sha1 = SHA1.Create();
                sha256 = SHA256.Create();
                chunk = new byte[ChunkSize];
                Stream inputStream = new FileStream(pPath, FileMode.Open, FileAccess.Read, System.IO.FileShare.Read);
                iBytes = inputStream.Read(chunk, 0, chunk.Length);
                iTotalBytes += iBytes;
                do
                {
                    iReadLn = iBytes;
                    data = chunk;
                    chunk = new byte[ChunkSize];
                    iBytes = inputStream.Read(chunk, 0, chunk.Length);
                    iTotalBytes += iBytes;
                    if (iBytes == 0)
                    {
                        // All three hash objects receive the same final block and length, so their
                        // digests cover identical bytes. The file-size trace given for
                        // ComputeHashForFile applies here unchanged.
                        md5.TransformFinalBlock(data, 0, iReadLn);
                        sha1.TransformFinalBlock(data, 0, iReadLn);
                        sha256.TransformFinalBlock(data, 0, iReadLn);
                    }
                    else
                    {
                        md5.TransformBlock(data, 0, iReadLn, data, 0);
                        sha1.TransformBlock(data, 0, iReadLn, data, 0);
                        sha256.TransformBlock(data, 0, iReadLn, data, 0);
                    }
                } while (iBytes != 0);
                inputStream.Close();
                try
                {
                    // Each digest is converted and added in its own try, so a failure for one
                    // algorithm is logged and the others are still returned. Each key is added
                    // once per call, so Add cannot meet a duplicate.
                    dicHash.Add(enum_hash.eMD5, BitConverter.ToString(md5.Hash).Replace("-", ""));
                }
                catch (Exception ex)
                {
                    m_objLogFile.LogError("HashCodeCalculator", " ==> ComputeAllHashForFile ", ex);
                }
                try
                {
                    dicHash.Add(enum_hash.eSHA1, BitConverter.ToString(sha1.Hash).Replace("-", ""));
                }
                catch (Exception ex)
                {
                    m_objLogFile.LogError("HashCodeCalculator", " ==> ComputeAllHashForFile ", ex);
                }
                try
                {
                    dicHash.Add(enum_hash.eSHA256, BitConverter.ToString(sha256.Hash).Replace("-", ""));
                }
                catch (Exception ex)
                {
                    m_objLogFile.LogError("HashCodeCalculator", " ==> ComputeAllHashForFile ", ex);
                }




            }
            catch (Exception)
            {
            }
            // Values are uppercase hex with no dashes. They match what getHash(string, enum_hash)
            // returns for the same file and algorithm, so the two can be compared directly.
            return dicHash;

        }
        #region For Records From archive

        /// <summary>
        /// Get hash for line item from the archive
        /// </summary>
        /// <param name="p_objMail"></param>
        /// <returns></returns>
        internal string getMailHashCode(Mail p_objMail, List<string> MD5PropertyList)
        {

            // Builds the text from the named properties of p_objMail and hashes it with
            // createMD5Hash. sHashCode starts as null, and C# concatenation treats null as empty.
            // If nothing is appended, createMD5Hash(null) returns "".
            string sHashCode = null;
            string sAttachmentsFilename = string.Empty;
            try
            {

                if (MD5PropertyList == null)
                {
                    m_objLogFile.LogError("HashCodeCalculator", "getMailHashCode: MD5PropertyList is null", "");
                }

                // Names are processed in list order and their values are joined without
                // separators, so reordering the list changes the fingerprint. A name listed twice
                // is processed twice, and its value is appended twice.
                foreach (string sEachMD5Prop in MD5PropertyList)
                {
                    try
                    {

                        // ToLower lets the three special names match in any casing, such as "Body"
                        // or "BODY". The default branch passes the original casing on to the
                        // case-sensitive reflection lookup.
                        switch (sEachMD5Prop.ToLower())
                        {

                            case "attachmentsfilename":
                                if (p_objMail.Attachments != null)
                                {
                                    for (int iIndex = 0; iIndex < p_objMail.Attachments.Count; iIndex++)
                                    {
                                        // File names are joined with no separator, so "a.txt" and
                                        // "b.pdf" give "a.txtb.pdf". A null FileName adds nothing
                                        // to the run.
                                        sAttachmentsFilename += ((Attachment)p_objMail.Attachments[iIndex]).FileName;
                                    }
                                }

                                if (!string.IsNullOrEmpty(sAttachmentsFilename))
                                {

                                    sHashCode += sAttachmentsFilename;
                                }

                                // Resetting to null means a second attachmentsfilename entry
                                // rebuilds the names from empty. The names are then appended to
                                // sHashCode again, once per entry.
                                sAttachmentsFilename = null;
                                break;

                            case "attachmentcount":
                                if (p_objMail.Attachments != null && p_objMail.Attachments.Count > 0)
                                {

                                    // The count is appended as decimal text, so three attachments
                                    // add "3". A null or empty collection adds nothing, not "0".
                                    sHashCode += p_objMail.Attachments.Count;
                                }
                                break;
                            // Only the first non-empty body source is used, in this order:
                            // HTMLBody, ByteArrHtmlBody, RTFBody, Body, BodyPrefix. An item with
                            // an HTML body therefore hashes the same whatever its plain-text Body
                            // holds.
                            case "body":
                                if (!string.IsNullOrEmpty(p_objMail.HTMLBody))
                                {
                                    sHashCode += p_objMail.HTMLBody;
                                }
                                else if (p_objMail.ByteArrHtmlBody != null && p_objMail.ByteArrHtmlBody.Length > 0)
                                {
                                    // Encoding.ASCII decodes every byte above 0x7F as '?'. Only
                                    // the ASCII content of the stored HTML bytes therefore reaches
                                    // the hash.
                                    sHashCode += System.Text.Encoding.ASCII.GetString(p_objMail.ByteArrHtmlBody);
                                }
                                else if (!string.IsNullOrEmpty(p_objMail.RTFBody))
                                {
                                    sHashCode += p_objMail.RTFBody;
                                }
                                else if (!string.IsNullOrEmpty(p_objMail.Body))
                                {
                                    sHashCode += p_objMail.Body;
                                }
                                else if (!string.IsNullOrEmpty(p_objMail.BodyPrefix))
                                {
                                    sHashCode += p_objMail.BodyPrefix;
                                }

                                break;
                            default:
                                try
                                {
                                    Type objType = p_objMail.GetType();

                                    // This is the same exact-case public property lookup as in
                                    // getHash. A name that matches nothing is skipped silently,
                                    // while a throwing getter is logged with the property name.
                                    if (objType.GetProperty(sEachMD5Prop) != null)
                                    {
                                        string sProperty = Convert.ToString(objType.GetProperty(sEachMD5Prop).GetValue(p_objMail, null));

                                        if (!string.IsNullOrEmpty(sProperty))
                                        {
                                            sHashCode += sProperty;
                                        }
                                    }


                                }
                                catch (Exception ex)
                                {
                                    m_objLogFile.LogError("HashCodeCalculator", "getMailHashCode: While reading property in default case : property is :" + sEachMD5Prop, ex);
                                }
                                break;
                        }
                    }

                    catch (Exception ex)
                    {
                        // Catches failures outside the default branch, such as a null list entry
                        // reaching ToLower or a null p_objMail. The loop then moves on to the next
                        // name.
                        m_objLogFile.LogError("HashCodeCalculator", "getMailHashCode in For each ", ex);
                    }
                }

                // For the same inputs, the list-based getMailSHA1HashCode and
                // getMailSHA256HashCode build exactly this text. Only the creator applied here
                // differs.
                sHashCode = createMD5Hash(sHashCode);

            }
            catch (Exception e)
            {
                m_objLogFile.LogError("HashCodeCalculator", "getMailHashCode in main", e);
            }


            sAttachmentsFilename = null;
            return sHashCode;
        }

        internal string GetCalendarHashCode(AppointmentItem p_objAppointmentItem, List<string> MD5PropertyList)
        {
            // Applies the property-list scheme of the list-based getMailHashCode to an
            // AppointmentItem and hashes the result with MD5. Values are appended in list order
            // with no separators, starting from null.
            string sHashCode = null;
            string sAttachmentsFilename = string.Empty;
            try
            {
                if (MD5PropertyList == null)
                {
                    m_objLogFile.LogError("HashCodeCalculator", "GetCalendarHashCode: MD5PropertyList is null", "");
                }

                foreach (string sEachMD5Prop in MD5PropertyList)
                {
                    try
                    {

                        // The same three special names are recognised in any casing. Any other
                        // name keeps its original casing for the reflection lookup.
                        switch (sEachMD5Prop.ToLower())
                        {

                            case "attachmentsfilename":
                                if (p_objAppointmentItem.Attachments != null)
                                {
                                    for (int iIndex = 0; iIndex < p_objAppointmentItem.Attachments.Count; iIndex++)
                                    {
                                        // File names are joined with no separator, exactly as for
                                        // mail, so two names run together in one block of text.
                                        sAttachmentsFilename += ((Attachment)p_objAppointmentItem.Attachments[iIndex]).FileName;
                                    }
                                }

                                if (!string.IsNullOrEmpty(sAttachmentsFilename))
                                {

                                    sHashCode += sAttachmentsFilename;
                                }

                                // Reset so that a repeated attachmentsfilename entry rebuilds the
                                // names from empty before appending them again.
                                sAttachmentsFilename = null;
                                break;

                            case "attachmentcount":
                                if (p_objAppointmentItem.Attachments != null && p_objAppointmentItem.Attachments.Count > 0)
                                {

                                    // Appended as decimal text only when at least one attachment
                                    // exists. A null or empty collection adds nothing.
                                    sHashCode += p_objAppointmentItem.Attachments.Count;
                                }
                                break;
                            case "body":

                                // The body order for appointments is HTMLBody, RTFBody, Body.
                                // There is no byte-array or BodyPrefix source here, and only the
                                // first non-empty one is used.
                                if (!string.IsNullOrEmpty(p_objAppointmentItem.HTMLBody))
                                {
                                    sHashCode += p_objAppointmentItem.HTMLBody;
                                }
                                else if (!string.IsNullOrEmpty(p_objAppointmentItem.RTFBody))
                                {
                                    sHashCode += p_objAppointmentItem.RTFBody;
                                }
                                else if (!string.IsNullOrEmpty(p_objAppointmentItem.Body))
                                {
                                    sHashCode += p_objAppointmentItem.Body;
                                }

                                break;
                            default:
                                try
                                {
                                    Type objType = p_objAppointmentItem.GetType();

                                    // Exact-case public property lookup on the appointment's
                                    // runtime type. Unmatched names are skipped without logging.
                                    if (objType.GetProperty(sEachMD5Prop) != null)
                                    {
                                        string sProperty = Convert.ToString(objType.GetProperty(sEachMD5Prop).GetValue(p_objAppointmentItem, null));

                                        if (!string.IsNullOrEmpty(sProperty))
                                        {
                                            sHashCode += sProperty;
                                        }
                                    }


                                }
                                catch (Exception ex)
                                {
                                    m_objLogFile.LogError("HashCodeCalculator", "getCalendarHashCode: While reading property in default case : property is :" + sEachMD5Prop, ex);
                                }
                                break;
                        }
                    }

                    catch (Exception ex)
                    {
                        // A null list entry or a failure in a special case is logged here, and the
                        // loop continues with the next name.
                        m_objLogFile.LogError("HashCodeCalculator", "getCalendarHashCode in For each ", ex);
                    }
                }

                // GetCalendarSHA1HashCode and GetCalendarSHA256HashCode build identical text and
                // differ from this method only in the final creator. The result is 32 hex
                // characters, or "" when nothing was appended.
                sHashCode = createMD5Hash(sHashCode);

            }
            catch (Exception e)
            {
                m_objLogFile.LogError("HashCodeCalculator", "getCalendarHashCode in main", e);
            }


            sAttachmentsFilename = null;
            return sHashCode;
        }
        internal string GetCalendarSHA1HashCode(AppointmentItem p_objAppointmentItem, List<string> MD5PropertyList)
        {
            // Builds exactly the text GetCalendarHashCode builds and hashes it with
            // CreateSHA1Hash, giving 40 uppercase hex characters. Its null-list log message is
            // shared with the MD5 variant.
            string sHashCode = null;
            string sAttachmentsFilename = string.Empty;
            try
            {
                if (MD5PropertyList == null)
                {
                    m_objLogFile.LogError("HashCodeCalculator", "GetCalendarHashCode: MD5PropertyList is null", "");
                }

                foreach (string sEachMD5Prop in MD5PropertyList)
                {
                    try
                    {

                        switch (sEachMD5Prop.ToLower())
                        {

                            case "attachmentsfilename":
                                if (p_objAppointmentItem.Attachments != null)
                                {
                                    for (int iIndex = 0; iIndex < p_objAppointmentItem.Attachments.Count; iIndex++)
                                    {
                                        // File names are concatenated with no separator, and a
                                        // repeated list entry rebuilds them after the reset below.
                                        sAttachmentsFilename += ((Attachment)p_objAppointmentItem.Attachments[iIndex]).FileName;
                                    }
                                }

                                if (!string.IsNullOrEmpty(sAttachmentsFilename))
                                {

                                    sHashCode += sAttachmentsFilename;
                                }

                                sAttachmentsFilename = null;
                                break;

                            case "attachmentcount":
                                if (p_objAppointmentItem.Attachments != null && p_objAppointmentItem.Attachments.Count > 0)
                                {

                                    // The count is appended only when it is above zero, as decimal
                                    // text.
                                    sHashCode += p_objAppointmentItem.Attachments.Count;
                                }
                                break;
                            case "body":

                                // HTMLBody, then RTFBody, then Body: the first non-empty one is
                                // appended, and the rest are ignored.
                                if (!string.IsNullOrEmpty(p_objAppointmentItem.HTMLBody))
                                {
                                    sHashCode += p_objAppointmentItem.HTMLBody;
                                }
                                else if (!string.IsNullOrEmpty(p_objAppointmentItem.RTFBody))
                                {
                                    sHashCode += p_objAppointmentItem.RTFBody;
                                }
                                else if (!string.IsNullOrEmpty(p_objAppointmentItem.Body))
                                {
                                    sHashCode += p_objAppointmentItem.Body;
                                }

                                break;
                            default:
                                try
                                {
                                    Type objType = p_objAppointmentItem.GetType();

                                    // Unmatched names are skipped without logging, because
                                    // GetProperty returns null rather than throwing.
                                    if (objType.GetProperty(sEachMD5Prop) != null)
                                    {
                                        string sProperty = Convert.ToString(objType.GetProperty(sEachMD5Prop).GetValue(p_objAppointmentItem, null));

                                        if (!string.IsNullOrEmpty(sProperty))
                                        {
                                            sHashCode += sProperty;
                                        }
                                    }


                                }
                                catch (Exception ex)
                                {
                                    m_objLogFile.LogError("HashCodeCalculator", "getCalendarHashCode: While reading property in default case : property is :" + sEachMD5Prop, ex);
                                }
                                break;
                        }
                    }

                    catch (Exception ex)
                    {
                        m_objLogFile.LogError("HashCodeCalculator", "getCalendarHashCode in For each ", ex);
                    }
                }

                // The result is 40 uppercase hex characters, or "" when no property contributed
                // text.
                sHashCode = CreateSHA1Hash(sHashCode);

            }
            catch (Exception e)
            {
                m_objLogFile.LogError("HashCodeCalculator", "getCalendarHashCode in main", e);
            }


            sAttachmentsFilename = null;
            return sHashCode;
        }
        internal string GetCalendarSHA256HashCode(AppointmentItem p_objAppointmentItem, List<string> MD5PropertyList)
        {
            // Same text as GetCalendarHashCode, hashed with CreateSHA256Hash to give 64 uppercase
            // hex characters.
            string sHashCode = null;
            string sAttachmentsFilename = string.Empty;
            try
            {
                if (MD5PropertyList == null)
                {
                    m_objLogFile.LogError("HashCodeCalculator", "GetCalendarHashCode: MD5PropertyList is null", "");
                }

                foreach (string sEachMD5Prop in MD5PropertyList)
                {
                    try
                    {

                        switch (sEachMD5Prop.ToLower())
                        {

                            case "attachmentsfilename":
                                if (p_objAppointmentItem.Attachments != null)
                                {
                                    for (int iIndex = 0; iIndex < p_objAppointmentItem.Attachments.Count; iIndex++)
                                    {
                                        // Names are joined with no separator, the same as in the
                                        // MD5 and SHA1 calendar variants.
                                        sAttachmentsFilename += ((Attachment)p_objAppointmentItem.Attachments[iIndex]).FileName;
                                    }
                                }

                                if (!string.IsNullOrEmpty(sAttachmentsFilename))
                                {

                                    sHashCode += sAttachmentsFilename;
                                }

                                sAttachmentsFilename = null;
                                break;

                            case "attachmentcount":
                                if (p_objAppointmentItem.Attachments != null && p_objAppointmentItem.Attachments.Count > 0)
                                {

                                    // Decimal count, added only when the collection holds at least
                                    // one attachment.
                                    sHashCode += p_objAppointmentItem.Attachments.Count;
                                }
                                break;
                            case "body":

                                // Body precedence is HTMLBody, RTFBody, Body, the same as in the
                                // other calendar variants, so all three hash identical text.
                                if (!string.IsNullOrEmpty(p_objAppointmentItem.HTMLBody))
                                {
                                    sHashCode += p_objAppointmentItem.HTMLBody;
                                }
                                else if (!string.IsNullOrEmpty(p_objAppointmentItem.RTFBody))
                                {
                                    sHashCode += p_objAppointmentItem.RTFBody;
                                }
                                else if (!string.IsNullOrEmpty(p_objAppointmentItem.Body))
                                {
                                    sHashCode += p_objAppointmentItem.Body;
                                }

                                break;
                            default:
                                try
                                {
                                    Type objType = p_objAppointmentItem.GetType();

                                    // Exact-case property lookup. Getter exceptions are logged
                                    // with the property name and do not stop the loop.
                                    if (objType.GetProperty(sEachMD5Prop) != null)
                                    {
                                        string sProperty = Convert.ToString(objType.GetProperty(sEachMD5Prop).GetValue(p_objAppointmentItem, null));

                                        if (!string.IsNullOrEmpty(sProperty))
                                        {
                                            sHashCode += sProperty;
                                        }
                                    }


                                }
                                catch (Exception ex)
                                {
                                    m_objLogFile.LogError("HashCodeCalculator", "getCalendarHash256Code: While reading property in default case : property is :" + sEachMD5Prop, ex);
                                }
                                break;
                        }
                    }

                    catch (Exception ex)
                    {
                        m_objLogFile.LogError("HashCodeCalculator", "getCalendarHash256Code in For each ", ex);
                    }
                }

                // The result is 64 uppercase hex characters, or "" when nothing was appended.
                sHashCode = CreateSHA256Hash(sHashCode);

            }
            catch (Exception e)
            {
                m_objLogFile.LogError("HashCodeCalculator", "getCalendarHash256Code in main", e);
            }


            sAttachmentsFilename = null;
            return sHashCode;
        }

        internal string GetDocumentHashCode(MetaDataProperties p_objMetaDataProperties, List<string> MD5PropertyList)
        {
            // Reads every name in the list as a property of MetaDataProperties. There are no
            // special names here, so a name such as body is simply looked up as a property.
            string sHashCode = null;

            try
            {
                if (MD5PropertyList == null)
                {
                    m_objLogFile.LogError("HashCodeCalculator", "getDocumentHashCode: MD5PropertyList is null", "");
                }

                foreach (string sEachMD5Prop in MD5PropertyList)
                {

                    try
                    {
                        try
                        {
                            Type objType = p_objMetaDataProperties.GetType();

                            // Exact-case public property lookup. A name the metadata type lacks
                            // adds nothing to the text.
                            if (objType.GetProperty(sEachMD5Prop) != null)
                            {
                                string sProperty = Convert.ToString(objType.GetProperty(sEachMD5Prop).GetValue(p_objMetaDataProperties, null));

                                if (!string.IsNullOrEmpty(sProperty))
                                {
                                    // Values are appended in list order with no separator. For
                                    // example, FileName "r.txt" followed by Size 10 gives
                                    // "r.txt10".
                                    sHashCode += sProperty;
                                }
                            }


                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.LogError("HashCodeCalculator", "getDocumentHashCode : While reading property in default case : property is :" + sEachMD5Prop, ex);

                        }

                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError("HashCodeCalculator", "getDocumentHashCode  in For each ", ex);
                    }
                }
                // MD5 of the joined text: 32 hex characters, or "" when no listed property
                // produced text.
                sHashCode = createMD5Hash(sHashCode);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("HashCodeCalculator", "getDocumentHashCode in main", ex);
            }
            return sHashCode;
        }


        #endregion

        #region For Supporting PST file
        /// <summary>
        /// Get hash for line item from the Outlook data file in machine
        /// </summary>
        /// <param name="p_objMail"></param>
        /// <returns></returns>
        internal string getMailHashCode(Mail p_objMail)
        {
            // Fixed-field fingerprint. Sender, subject, received time, AttachmentCount and
            // attachment names are joined with commas, the MD5 of the chosen body is appended
            // directly, and the MD5 of the whole text is returned.
            string sSubject = string.Empty;
            string sSenderEmailAddress = string.Empty;
            string sReceivedTime = null;
            string sAttachementFileNames = string.Empty;
            string sBodyText = null;
            string sData = string.Empty;

            try
            {
                if (string.IsNullOrEmpty(p_objMail.Subject))
                {
                    sSubject = "";
                }
                else
                {
                    sSubject = p_objMail.Subject;
                    sSubject = sSubject.Trim();
                    // Doubling single quotes changes the hashed text, so "it's" is hashed as
                    // "it''s". Changing this escaping would change every fingerprint this method
                    // produces.
                    sSubject = sSubject.Replace("'", "''");
                }

                if (string.IsNullOrEmpty(p_objMail.SenderEmailAddress))
                {
                    sSenderEmailAddress = "";
                }
                else
                {
                    sSenderEmailAddress = p_objMail.SenderEmailAddress;
                    // Unlike the subject, the sender is not trimmed here. The Trim call in the
                    // join below removes its outer spaces.
                    sSenderEmailAddress = sSenderEmailAddress.Replace("'", "''");
                }

                if (p_objMail.ReceivedDateTime != null)
                {
                    sReceivedTime = p_objMail.ReceivedDateTime.ToString();

                    // createDateTime takes its arguments as day, month, second, minute, hour,
                    // year, which is not the usual order. A received time of 10:30:00 comes out
                    // with minute 29, because of the zero-second rule in createDateTime.
                    sReceivedTime = createDateTime(p_objMail.ReceivedDateTime.Day, p_objMail.ReceivedDateTime.Month,
                        p_objMail.ReceivedDateTime.Second, p_objMail.ReceivedDateTime.Minute,
                        p_objMail.ReceivedDateTime.Hour, p_objMail.ReceivedDateTime.Year);
                }

                if (p_objMail.Attachments != null)
                {
                    for (int iIndex = 0; iIndex < p_objMail.Attachments.Count; iIndex++)
                    {
                        // Each name gets a trailing dash, so "a.txt" and "b.pdf" give
                        // "a.txt-b.pdf-" before the trim below.
                        sAttachementFileNames += ((Attachment)p_objMail.Attachments[iIndex]).FileName + "-";
                    }
                }
                // TrimEnd removes every trailing dash, including one that ends the last file name
                // itself, so "draft-" becomes "draft".
                sAttachementFileNames = sAttachementFileNames.TrimEnd('-');

                // AttachmentCount is read from the item, not from Attachments.Count, and is
                // written even when it is 0. With sender S, subject Hi, time T and two
                // attachments, the text is "S,Hi,T,2,a.txt-b.pdf".
                sData = sSenderEmailAddress.Trim() + "," + sSubject.Trim() + "," + sReceivedTime.Trim() + ","
                         + p_objMail.AttachmentCount + "," + sAttachementFileNames.Trim();

                // Body selection tests for null, not for empty. An empty or whitespace-only
                // HTMLBody is still chosen, createMD5Hash returns "" for it, nothing is appended,
                // and the later sources are ignored.
                if (p_objMail.HTMLBody != null)
                {
                    sBodyText = p_objMail.HTMLBody.Trim();
                    // The 32-character body digest is appended straight after the file names with
                    // no comma. The outer hash therefore covers at most 32 characters of
                    // body-derived text.
                    sData = sData + createMD5Hash(sBodyText);
                    sBodyText = null;
                }
                else if (p_objMail.Body != null)
                {
                    sBodyText = p_objMail.Body.Trim();
                    sData = sData + createMD5Hash(sBodyText);
                    sBodyText = null;
                }
                else if (p_objMail.RTFBody != null)
                {
                    sBodyText = p_objMail.RTFBody.Trim();
                    sData = sData + createMD5Hash(sBodyText);
                    sBodyText = null;
                }
                else if (p_objMail.BodyPrefix != null)
                {
                    sBodyText = p_objMail.BodyPrefix.Trim();
                    sData = sData + createMD5Hash(sBodyText);
                    sBodyText = null;
                }

                // The outer MD5 turns the joined text into 32 uppercase hex characters.
                sData = createMD5Hash(sData);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("HashCodeCalculator", "getMailHashCode", ex);
            }
            finally
            {
                sSubject = null;
                sSenderEmailAddress = null;
                sReceivedTime = null;
                sAttachementFileNames = null;
                sBodyText = null;
            }

            return sData;
        }
        /// <summary>
        /// Get hash for line item from the Outlook data file in machine
        /// </summary>
        /// <param name="p_objMail"></param>
        /// <returns></returns>
        internal string GetAppointmentHashCode(AppointmentItem p_objAppintmentItem)
        {
            // Fixed-field fingerprint for an appointment. Subject, location, start and end times,
            // AttachmentCount and attachment names are joined with commas, the MD5 of the first
            // non-null body among HTMLBody, Body and RTFBody is appended, and the whole is hashed
            // with MD5.
            string sSubject = string.Empty;
            string sLocation = string.Empty;
            string sSenderEmailAddress = string.Empty;
            string sReceivedTime = null;
            string sReceivedEndTime = null;
            string sAttachementFileNames = string.Empty;
            string sBodyText = null;
            string sData = string.Empty;

            try
            {
                if (string.IsNullOrEmpty(p_objAppintmentItem.Subject))
                {
                    sSubject = "";
                }
                else
                {
                    sSubject = p_objAppintmentItem.Subject;
                    sSubject = sSubject.Trim();
                    // The subject is trimmed and its single quotes doubled, so "it's" becomes
                    // "it''s" in the hashed text.
                    sSubject = sSubject.Replace("'", "''");
                }

                if (string.IsNullOrEmpty(p_objAppintmentItem.Location))
                {
                    sLocation = "";
                }
                else
                {
                    sLocation = p_objAppintmentItem.Location;
                    sLocation = sLocation.Trim();
                    // Location gets the same trim and quote doubling as the subject.
                    sLocation = sLocation.Replace("'", "''");
                }

                if (p_objAppintmentItem.Start != null)
                {
                    sReceivedTime = p_objAppintmentItem.Start.ToString();

                    // Start and End both pass through createDateTime in its day, month, second,
                    // minute, hour, year order. Both therefore get the same minute adjustment when
                    // their seconds are zero.
                    sReceivedTime = createDateTime(p_objAppintmentItem.Start.Day, p_objAppintmentItem.Start.Month,
                        p_objAppintmentItem.Start.Second, p_objAppintmentItem.Start.Minute,
                        p_objAppintmentItem.Start.Hour, p_objAppintmentItem.Start.Year);
                }
                if (p_objAppintmentItem.End != null)
                {
                    sReceivedEndTime = p_objAppintmentItem.End.ToString();

                    sReceivedEndTime = createDateTime(p_objAppintmentItem.End.Day, p_objAppintmentItem.End.Month,
                        p_objAppintmentItem.End.Second, p_objAppintmentItem.End.Minute,
                        p_objAppintmentItem.End.Hour, p_objAppintmentItem.End.Year);
                }

                if (p_objAppintmentItem.Attachments != null)
                {
                    for (int iIndex = 0; iIndex < p_objAppintmentItem.Attachments.Count; iIndex++)
                    {
                        // Names are dash-joined and the trailing dashes trimmed, as in the mail
                        // fingerprint.
                        sAttachementFileNames += ((Attachment)p_objAppintmentItem.Attachments[iIndex]).FileName + "-";
                    }
                }
                sAttachementFileNames = sAttachementFileNames.TrimEnd('-');

                // The field order is fixed. Reordering or adding a field changes every appointment
                // fingerprint this method returns.
                sData = sSenderEmailAddress.Trim() + "," + sSubject.Trim() + "," + sLocation.Trim() + "," +
                        sReceivedTime.Trim() + "," + sReceivedEndTime.Trim() + "," +
                        p_objAppintmentItem.AttachmentCount + "," + sAttachementFileNames.Trim();

                // The null test picks the first present body even when it is empty. Its MD5 is
                // then "", so nothing is appended.
                if (p_objAppintmentItem.HTMLBody != null)
                {
                    sBodyText = p_objAppintmentItem.HTMLBody.Trim();
                    sData = sData + createMD5Hash(sBodyText);
                    sBodyText = null;
                }
                else if (p_objAppintmentItem.Body != null)
                {
                    sBodyText = p_objAppintmentItem.Body.Trim();
                    sData = sData + createMD5Hash(sBodyText);
                    sBodyText = null;
                }
                else if (p_objAppintmentItem.RTFBody != null)
                {
                    sBodyText = p_objAppintmentItem.RTFBody.Trim();
                    sData = sData + createMD5Hash(sBodyText);
                    sBodyText = null;
                }

                // The result is 32 uppercase hex characters from the outer MD5.
                sData = createMD5Hash(sData);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("HashCodeCalculator", "GetAppointmentHashCode", ex);
            }
            return sData;
        }

        internal string GetDocumentHashCode(MetaDataProperties p_objMetaDataProperties)
        {
            // Hashes the comma-joined metadata text from GetBasicProperty with MD5. If
            // GetBasicProperty fails it returns "", which createMD5Hash turns into an empty
            // result.
            string sHashCode = string.Empty;
            try
            {
                sHashCode = GetBasicProperty(p_objMetaDataProperties);
                sHashCode = createMD5Hash(sHashCode);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("HashCodeCalculator", "GetDocumentHashCode", ex);
            }
            return sHashCode;
        }

        private string GetBasicProperty(MetaDataProperties p_objMetaDataProperties)
        {
            // Joins FileName, Size and the creation, last-modified and last-access times into one
            // comma-separated string. The MD5, SHA1 and SHA256 document fingerprints all hash this
            // same text.
            string sReturnData = string.Empty;
            try
            {
                string sSubject = string.Empty;
                string sLocation = string.Empty;

                string sReceivedTime = null;
                string sReceivedEndTime = null;
                string sLastTime = null;

                if (string.IsNullOrEmpty(p_objMetaDataProperties.FileName))
                {
                    sSubject = "";
                }
                else
                {
                    // The file name is trimmed and its single quotes doubled before being stored
                    // in sSubject.
                    sSubject = p_objMetaDataProperties.FileName;
                    sSubject = sSubject.Trim();
                    sSubject = sSubject.Replace("'", "''");
                }

                if (string.IsNullOrEmpty(p_objMetaDataProperties.Size.ToString()))
                {
                    sLocation = "";
                }
                else
                {
                    // Size.ToString() gives the size's text form, so 2048 becomes "2048". The same
                    // trim and quote doubling are applied, and the result is held in sLocation.
                    sLocation = p_objMetaDataProperties.Size.ToString();
                    sLocation = sLocation.Trim();
                    sLocation = sLocation.Replace("'", "''");
                }

                if (p_objMetaDataProperties.CreationDate != null)
                {
                    sReceivedTime = p_objMetaDataProperties.CreationDate.ToString();

                    // All three timestamps use createDateTime's day, month, second, minute, hour,
                    // year argument order and its zero-second minute adjustment.
                    sReceivedTime = createDateTime(p_objMetaDataProperties.CreationDate.Day, p_objMetaDataProperties.CreationDate.Month,
                        p_objMetaDataProperties.CreationDate.Second, p_objMetaDataProperties.CreationDate.Minute,
                        p_objMetaDataProperties.CreationDate.Hour, p_objMetaDataProperties.CreationDate.Year);
                }
                if (p_objMetaDataProperties.LastModifiedDate != null)
                {
                    sReceivedEndTime = p_objMetaDataProperties.LastModifiedDate.ToString();

                    sReceivedEndTime = createDateTime(p_objMetaDataProperties.LastModifiedDate.Day, p_objMetaDataProperties.LastModifiedDate.Month,
                        p_objMetaDataProperties.LastModifiedDate.Second, p_objMetaDataProperties.LastModifiedDate.Minute,
                        p_objMetaDataProperties.LastModifiedDate.Hour, p_objMetaDataProperties.LastModifiedDate.Year);
                }
                if (p_objMetaDataProperties.LastAccessTimeDate != null)
                {
                    sLastTime = p_objMetaDataProperties.LastAccessTimeDate.ToString();

                    sLastTime = createDateTime(p_objMetaDataProperties.LastAccessTimeDate.Day, p_objMetaDataProperties.LastAccessTimeDate.Month,
                        p_objMetaDataProperties.LastAccessTimeDate.Second, p_objMetaDataProperties.LastAccessTimeDate.Minute,
                        p_objMetaDataProperties.LastAccessTimeDate.Hour, p_objMetaDataProperties.LastAccessTimeDate.Year);
                }

                // The last-access field is the only one not trimmed at the join. The shape of the
                // result is "name,size,C,M,A", where C, M and A are createDateTime strings.
                sReturnData = sSubject.Trim() + "," + sLocation.Trim() + "," +
                        sReceivedTime.Trim() + "," + sReceivedEndTime.Trim() + "," + sLastTime;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("HashCodeCalculator", "GetBasicProperty", ex);
            }
            return sReturnData;


        }
        #endregion

        #region Prvate Methods

        /// <summary>
        /// Creates Date Time string
        /// </summary>
        /// <param name="p_iDay"></param>
        /// <param name="p_iMonth"></param>
        /// <param name="p_iSec"></param>
        /// <param name="p_iMin"></param>
        /// <param name="p_iHr"></param>
        /// <param name="p_iYear"></param>
        /// <returns></returns>
        private string createDateTime(int p_iDay, int p_iMonth, int p_iSec, int p_iMin, int p_iHr, int p_iYear)
        {
            // Formats the parts as year-month-day hour:minute:second. Month, day, hour, minute and
            // second are padded to two digits, and the year is written unpadded as given.
            int iDay = 0;
            int iMonth = 0;
            int iHr = 0;
            int iMin = 0;
            int iSec = 0;
            int iTSec = 0;

            string sSec = "";
            string sHr = "";
            string sMin = "";
            string sMonth = "";
            string sDay = "";
            string sYear = "";

            string sDateTime = null;

            try
            {
                iDay = p_iDay;
                iMonth = p_iMonth;
                iSec = p_iSec;
                iMin = p_iMin;
                iHr = p_iHr;
                sYear = p_iYear.ToString();
                //To resolve the 59 Secs time issue.
                if (iSec > 0)
                {
                    // Seconds from 1 to 59 are kept and padded, so 7 gives "07" and 45 gives "45".
                    iTSec = iSec;

                    if (iTSec < 10)
                    {
                        sSec = "0" + iTSec.ToString();
                    }
                    else
                    {
                        sSec = iTSec.ToString();
                    }
                }
                else
                {
                    // At exactly zero seconds the minute is lowered by one when it is above zero,
                    // and the seconds print as "00", so 10:30:00 becomes 10:29:00. At minute zero
                    // nothing changes: 10:00:00 stays as it is, and the hour is never adjusted.
                    iTSec = iSec;

                    if (iMin > 0)
                    {
                        iMin = iMin - 1;
                    }

                    sSec = "0" + iTSec.ToString();
                }

                // Padding happens after the minute adjustment, so minute 10 at zero seconds
                // becomes 9 and is written "09".
                if (iMin < 10)
                {
                    sMin = "0" + iMin.ToString();
                }
                else
                {
                    sMin = iMin.ToString();
                }
                if (iHr < 10)
                {
                    sHr = "0" + iHr.ToString();
                }
                else
                {
                    sHr = iHr.ToString();
                }
                if (iDay < 10)
                {
                    sDay = "0" + iDay.ToString();
                }
                else
                {
                    sDay = iDay.ToString();
                }
                if (iMonth < 10)
                {
                    sMonth = "0" + iMonth.ToString();
                }
                else
                {
                    sMonth = iMonth.ToString();
                }

                StringBuilder sbDay = new StringBuilder(100);
                // Example: day 5, month 3, second 0, minute 30, hour 9 and year Y give "Y-03-05
                // 09:29:00". The format uses dashes and colons, so this text is hashed as it
                // stands.
                sbDay.AppendFormat("{0}-{1}-{2} {3}:{4}:{5}", sYear, sMonth, sDay, sHr, sMin, sSec);

                sDateTime = sbDay.ToString();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("HashCodeCalculator", "createDateTime", ex);
            }

            return sDateTime;
        }
        /// <summary>
        /// Generates string which will be uniquely identifies the Email
        /// </summary>
        /// <param name="input">String to be hashed.</param>
        /// <returns>Hashed 32 length Stirng</returns>
        public string createMD5Hash(string input)
        {
            // Empty or null input skips hashing and leaves the builder empty, so the result is "".
            // Any other input gives 32 uppercase hex characters.
            StringBuilder hash = new StringBuilder();

            try
            {
                if (!string.IsNullOrEmpty(input))
                {
                    System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create();
                    // Encoding.ASCII writes every character outside ASCII as '?', so only the
                    // ASCII form of the text reaches the hash. Changing the encoding would change
                    // every fingerprint built on this method.
                    byte[] inputBytes = System.Text.Encoding.ASCII.GetBytes(input);
                    byte[] hashBytes = md5.ComputeHash(inputBytes);

                    for (int i = 0; i < hashBytes.Length; i++)
                    {
                        // X2 writes each byte as two uppercase hex digits, so 10 becomes "0A" and
                        // 255 becomes "FF". This matches the dash-stripped BitConverter output of
                        // the file hashers.
                        hash.Append(hashBytes[i].ToString("X2"));
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("HashCodeCalculator", "createMD5Hash", ex);
            }

            return hash.ToString();

        }

        /// <summary>
        /// Generates string which will be uniquely identifies the Email
        /// </summary>
        /// <param name="input">String to be hashed.</param>
        /// <returns>Hashed 40 length Stirng</returns>
        public string CreateSHA1Hash(string input)
        {
            // Works the same way as createMD5Hash but with SHA1. Empty or null input gives "", and
            // any other input gives 40 uppercase hex characters.
            StringBuilder hash = null;
            SHA1 sha1 = null;
            byte[] inputBytes = null;
            byte[] hashBytes = null;
            hash = new StringBuilder();
            try
            {
                if (!string.IsNullOrEmpty(input))
                {
                    sha1 = SHA1.Create();
                    // The ASCII encoding matches createMD5Hash, so the three creators see
                    // identical bytes for the same input.
                    inputBytes = System.Text.Encoding.ASCII.GetBytes(input);
                    hashBytes = sha1.ComputeHash(inputBytes);

                    for (int i = 0; i < hashBytes.Length; i++)
                    {
                        // Two uppercase hex digits per byte; 20 bytes yield 40 characters.
                        hash.Append(hashBytes[i].ToString("X2"));
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("HashCodeCalculator", "CreateSHA1Hash", ex);
            }

            return hash.ToString();

        }
        /// <summary>
        /// Generates string which will be uniquely identifies the Email
        /// </summary>
        /// <param name="input">String to be hashed.</param>
        /// <returns>Hashed 64 length Stirng</returns>
        public string CreateSHA256Hash(string input)
        {
            // Works the same way as createMD5Hash but with SHA256. Empty or null input gives "",
            // and any other input gives 64 uppercase hex characters.
            StringBuilder hash = null;
            SHA256 sha256 = null;
            byte[] inputBytes = null;
            byte[] hashBytes = null;
            hash = new StringBuilder();
            try
            {
                if (!string.IsNullOrEmpty(input))
                {
                    sha256 = SHA256.Create();
                    inputBytes = System.Text.Encoding.ASCII.GetBytes(input);
                    // The input is ASCII-encoded as in the other creators, and the digest is 32
                    // bytes.
                    hashBytes = sha256.ComputeHash(inputBytes);

                    for (int i = 0; i < hashBytes.Length; i++)
                    {
                        // 32 bytes at two digits each give 64 characters.
                        hash.Append(hashBytes[i].ToString("X2"));
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("HashCodeCalculator", "CreateSHA256Hash", ex);
            }

            return hash.ToString();

        }
        /// <summary>
        /// Reformats the date to ANSI specifications YYYY-MM-DD HH:MM:SS
        /// </summary>
        /// <param name="p_iYear">Year</param>
        /// <param name="p_iMonth">Month</param>
        /// <param name="p_iDay">Day</param>
        /// <param name="p_iHr">Hrs</param>
        /// <param name="p_iMin">Min</param>
        /// <param name="p_iSec">Secs</param>
        /// <param name="OnlyDate">to add only time "false" or Date and Time "true"</param>
        /// <returns>Formated String</returns>
        private string ANSIDateFormat(int p_iYear, int p_iMonth, int p_iDay, int p_iHr, int p_iMin, int p_iSec, bool OnlyDate)
        {
            // Unlike createDateTime, this takes year, month, day, hour, minute, second in that
            // order. It keeps the seconds as given, with no minute adjustment.
            int iMonth = 0;
            int iDay = 0;
            int iHr = 0;
            int iMin = 0;
            int iSec = 0;

            string sYear = "";
            string sMonth = "";
            string sDay = "";
            string sHr = "";
            string sMin = "";
            string sSec = "";

            string sANSIDate = null;

            try
            {
                iMonth = p_iMonth;
                iDay = p_iDay;
                iHr = p_iHr;
                iMin = p_iMin;
                iSec = p_iSec;
                sYear = p_iYear.ToString();

                if (iMonth < 10)
                {
                    sMonth = "0" + iMonth.ToString();
                }
                else
                {
                    sMonth = iMonth.ToString();
                }
                if (iDay < 10)
                {
                    sDay = "0" + iDay.ToString();
                }
                else
                {
                    sDay = iDay.ToString();
                }
                if (iHr < 10)
                {
                    sHr = "0" + iHr.ToString();
                }
                else
                {
                    sHr = iHr.ToString();
                }
                if (iMin < 10)
                {
                    sMin = "0" + iMin.ToString();
                }
                else
                {
                    sMin = iMin.ToString();
                }
                // Seconds are padded like the other parts, so 0 gives "00" and 9 gives "09".
                if (iSec < 10)
                {
                    sSec = "0" + iSec.ToString();
                }
                else
                {
                    sSec = iSec.ToString();
                }

                StringBuilder sbDate = new StringBuilder(100);
                // OnlyDate true writes only year-month-day, and false adds the hour:minute:second
                // part. Every caller shown here passes false.
                if (OnlyDate)
                {
                    sbDate.AppendFormat("{0}-{1}-{2}", sYear, sMonth, sDay);
                }
                else
                {
                    sbDate.AppendFormat("{0}-{1}-{2} {3}:{4}:{5}", sYear, sMonth, sDay, sHr, sMin, sSec);
                }
                sANSIDate = sbDate.ToString();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("HashCodeCalculator", "ANSIDateFormat", ex);
            }

            return sANSIDate;
        }
        #endregion

        #region For SIP Records
        internal string getMailSHA1HashCode(Mail p_objMail, List<string> MD5PropertyList)
        {

            // Builds the same property-list text as the list-based getMailHashCode and hashes it
            // with CreateSHA1Hash, giving 40 hex characters. Null entries in the list are skipped
            // before ToLower.
            string sHashCode = null;
            string sAttachmentsFilename = string.Empty;
            try
            {

                if (MD5PropertyList == null)
                {
                    m_objLogFile.LogError("HashCodeCalculator", "getMailHash256Code: MD5PropertyList is null", "");
                }
                if (p_objMail == null)
                {
                    m_objLogFile.LogError("HashCodeCalculator", "getMailHash256Code: p_objMail is null", "");
                }
                foreach (string sEachMD5Prop in MD5PropertyList)
                {
                    try
                    {
                        // A null name is skipped before it reaches ToLower, so it adds nothing and
                        // logs nothing.
                        if (sEachMD5Prop == null)
                        {
                            continue;
                        }
                        switch (sEachMD5Prop.ToLower())
                        {

                            case "attachmentsfilename":
                                if (p_objMail.Attachments != null)
                                {
                                    for (int iIndex = 0; iIndex < p_objMail.Attachments.Count; iIndex++)
                                    {
                                        // File names are joined with no separator, and a repeated
                                        // attachmentsfilename entry rebuilds them after the reset.
                                        sAttachmentsFilename += ((Attachment)p_objMail.Attachments[iIndex]).FileName;
                                    }
                                }

                                if (!string.IsNullOrEmpty(sAttachmentsFilename))
                                {

                                    sHashCode += sAttachmentsFilename;
                                }

                                sAttachmentsFilename = null;
                                break;

                            case "attachmentcount":
                                if (p_objMail.Attachments != null && p_objMail.Attachments.Count > 0)
                                {

                                    // The count is appended as decimal text only when the item has
                                    // at least one attachment.
                                    sHashCode += p_objMail.Attachments.Count;
                                }
                                break;
                            case "body":
                                // Body precedence is HTMLBody, ByteArrHtmlBody, RTFBody, Body,
                                // BodyPrefix, the same as in the MD5 list method, so both hash
                                // identical text.
                                if (!string.IsNullOrEmpty(p_objMail.HTMLBody))
                                {
                                    sHashCode += p_objMail.HTMLBody;
                                }
                                else if (p_objMail.ByteArrHtmlBody != null && p_objMail.ByteArrHtmlBody.Length > 0)
                                {
                                    // Bytes above 0x7F decode as '?', as in the MD5 list method.
                                    sHashCode += System.Text.Encoding.ASCII.GetString(p_objMail.ByteArrHtmlBody);
                                }
                                else if (!string.IsNullOrEmpty(p_objMail.RTFBody))
                                {
                                    sHashCode += p_objMail.RTFBody;
                                }
                                else if (!string.IsNullOrEmpty(p_objMail.Body))
                                {
                                    sHashCode += p_objMail.Body;
                                }
                                else if (!string.IsNullOrEmpty(p_objMail.BodyPrefix))
                                {
                                    sHashCode += p_objMail.BodyPrefix;
                                }

                                break;
                            default:
                                try
                                {
                                    Type objType = p_objMail.GetType();

                                    // Exact-case reflection lookup. Names the Mail type lacks are
                                    // skipped silently.
                                    if (objType.GetProperty(sEachMD5Prop) != null)
                                    {
                                        string sProperty = Convert.ToString(objType.GetProperty(sEachMD5Prop).GetValue(p_objMail, null));

                                        if (!string.IsNullOrEmpty(sProperty))
                                        {
                                            sHashCode += sProperty;
                                        }
                                    }


                                }
                                catch (Exception ex)
                                {
                                    m_objLogFile.LogError("HashCodeCalculator", "getMailHashCode: While reading property in default case : property is :" + sEachMD5Prop, ex);
                                }
                                break;
                        }
                    }

                    catch (Exception ex)
                    {
                        m_objLogFile.LogError("HashCodeCalculator", "getMailHashCode in For each ", ex);
                    }
                }

                // The result is 40 uppercase hex characters, or "" when no property contributed
                // text.
                sHashCode = CreateSHA1Hash(sHashCode);

            }
            catch (Exception e)
            {
                m_objLogFile.LogError("HashCodeCalculator", "getMailHash1Code in main", e);
            }


            sAttachmentsFilename = null;
            return sHashCode;
        }
        internal string getMailSHA256HashCode(Mail p_objMail, List<string> MD5PropertyList)
        {

            // Same text as the two list-based mail methods above, hashed with CreateSHA256Hash to
            // give 64 hex characters. Null list entries are skipped.
            string sHashCode = null;
            string sAttachmentsFilename = string.Empty;
            try
            {

                if (MD5PropertyList == null)
                {
                    m_objLogFile.LogError("HashCodeCalculator", "getMailHash256Code: MD5PropertyList is null", "");
                }
                if (p_objMail == null)
                {
                    m_objLogFile.LogError("HashCodeCalculator", "getMailHash256Code: p_objMail is null", "");
                }
                foreach (string sEachMD5Prop in MD5PropertyList)
                {
                    try
                    {
                        // A null name is skipped here, so the ToLower below never sees null.
                        if (sEachMD5Prop == null)
                        {
                            continue;
                        }
                        switch (sEachMD5Prop.ToLower())
                        {

                            case "attachmentsfilename":
                                if (p_objMail.Attachments != null)
                                {
                                    for (int iIndex = 0; iIndex < p_objMail.Attachments.Count; iIndex++)
                                    {
                                        // File names are concatenated with no separator, as in
                                        // every list-based variant.
                                        sAttachmentsFilename += ((Attachment)p_objMail.Attachments[iIndex]).FileName;
                                    }
                                }

                                if (!string.IsNullOrEmpty(sAttachmentsFilename))
                                {

                                    sHashCode += sAttachmentsFilename;
                                }

                                sAttachmentsFilename = null;
                                break;

                            case "attachmentcount":
                                if (p_objMail.Attachments != null && p_objMail.Attachments.Count > 0)
                                {

                                    sHashCode += p_objMail.Attachments.Count;
                                }
                                break;
                            case "body":
                                // The first non-empty source is used, in the order HTMLBody,
                                // ByteArrHtmlBody, RTFBody, Body, BodyPrefix.
                                if (!string.IsNullOrEmpty(p_objMail.HTMLBody))
                                {
                                    sHashCode += p_objMail.HTMLBody;
                                }
                                else if (p_objMail.ByteArrHtmlBody != null && p_objMail.ByteArrHtmlBody.Length > 0)
                                {
                                    sHashCode += System.Text.Encoding.ASCII.GetString(p_objMail.ByteArrHtmlBody);
                                }
                                else if (!string.IsNullOrEmpty(p_objMail.RTFBody))
                                {
                                    sHashCode += p_objMail.RTFBody;
                                }
                                else if (!string.IsNullOrEmpty(p_objMail.Body))
                                {
                                    sHashCode += p_objMail.Body;
                                }
                                else if (!string.IsNullOrEmpty(p_objMail.BodyPrefix))
                                {
                                    sHashCode += p_objMail.BodyPrefix;
                                }

                                break;
                            default:
                                try
                                {
                                    Type objType = p_objMail.GetType();

                                    // Exact-case property lookup. A throwing getter is logged with
                                    // the property name.
                                    if (objType.GetProperty(sEachMD5Prop) != null)
                                    {
                                        string sProperty = Convert.ToString(objType.GetProperty(sEachMD5Prop).GetValue(p_objMail, null));

                                        if (!string.IsNullOrEmpty(sProperty))
                                        {
                                            sHashCode += sProperty;
                                        }
                                    }


                                }
                                catch (Exception ex)
                                {
                                    m_objLogFile.LogError("HashCodeCalculator", "getMailHashCode: While reading property in default case : property is :" + sEachMD5Prop, ex);
                                }
                                break;
                        }
                    }

                    catch (Exception ex)
                    {
                        m_objLogFile.LogError("HashCodeCalculator", "getMailHashCode in For each ", ex);
                    }
                }

                // The result is 64 uppercase hex characters, or "" when nothing was appended.
                sHashCode = CreateSHA256Hash(sHashCode);

            }
            catch (Exception e)
            {
                m_objLogFile.LogError("HashCodeCalculator", "getMailHash256Code in main", e);
            }


            sAttachmentsFilename = null;
            return sHashCode;
        }

        internal string GetDocumentSHA1HashCode(MetaDataProperties p_objMetaDataProperties, List<string> MD5PropertyList)
        {
            // Same reflection-only text as the list-based GetDocumentHashCode, hashed with
            // CreateSHA1Hash to give 40 hex characters.
            string sHashCode = null;

            try
            {
                if (MD5PropertyList == null)
                {
                    m_objLogFile.LogError("HashCodeCalculator", "GetDocumentSHA1HashCode  : MD5PropertyList is null", "");
                }

                foreach (string sEachMD5Prop in MD5PropertyList)
                {

                    try
                    {
                        try
                        {
                            Type objType = p_objMetaDataProperties.GetType();

                            // Each listed name is looked up as an exact-case public property of
                            // the metadata object. Values are joined in list order with no
                            // separator.
                            if (objType.GetProperty(sEachMD5Prop) != null)
                            {
                                string sProperty = Convert.ToString(objType.GetProperty(sEachMD5Prop).GetValue(p_objMetaDataProperties, null));

                                if (!string.IsNullOrEmpty(sProperty))
                                {
                                    sHashCode += sProperty;
                                }
                            }


                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.LogError("HashCodeCalculator", "GetDocumentSHA1HashCode : While reading property in default case : property is :" + sEachMD5Prop, ex);

                        }

                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError("HashCodeCalculator", "GetDocumentSHA1HashCode in For each ", ex);
                    }
                }
                // The result is 40 uppercase hex characters, or "" when no listed property
                // produced text.
                sHashCode = CreateSHA1Hash(sHashCode);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("HashCodeCalculator", "GetDocumentSHA1HashCode in main", ex);
            }
            return sHashCode;
        }

        internal string GetDocumentSHA256HashCode(MetaDataProperties p_objMetaDataProperties, List<string> MD5PropertyList)
        {
            // Same reflection-only document text, hashed with CreateSHA256Hash to give 64 hex
            // characters.
            string sHashCode = null;

            try
            {
                if (MD5PropertyList == null)
                {
                    m_objLogFile.LogError("HashCodeCalculator", "GetDocumentSHA256HashCode  : MD5PropertyList is null", "");
                }

                foreach (string sEachMD5Prop in MD5PropertyList)
                {

                    try
                    {
                        try
                        {
                            Type objType = p_objMetaDataProperties.GetType();

                            // Unmatched names are skipped, and getter failures are logged and
                            // skipped.
                            if (objType.GetProperty(sEachMD5Prop) != null)
                            {
                                string sProperty = Convert.ToString(objType.GetProperty(sEachMD5Prop).GetValue(p_objMetaDataProperties, null));

                                if (!string.IsNullOrEmpty(sProperty))
                                {
                                    sHashCode += sProperty;
                                }
                            }


                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.LogError("HashCodeCalculator", "GetDocumentSHA256HashCode : While reading property in default case : property is :" + sEachMD5Prop, ex);

                        }

                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError("HashCodeCalculator", "GetDocumentSHA256HashCode in For each ", ex);
                    }
                }
                // The result is 64 uppercase hex characters, or "" when nothing was appended.
                sHashCode = CreateSHA256Hash(sHashCode);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("HashCodeCalculator", "GetDocumentSHA256HashCode in main", ex);
            }
            return sHashCode;
        }
        /// <summary>
        /// Get SHA1 hash for line item from the Outlook data file in machine
        /// </summary>
        /// <param name="p_objMail"></param>
        /// <returns></returns>
        internal string getMailSHA1HashCode(Mail p_objMail)
        {
            // Builds the same comma-joined text as the fixed-field getMailHashCode, including the
            // MD5 body digest. It differs only in hashing the whole with CreateSHA1Hash.
            string sSubject = string.Empty;
            string sSenderEmailAddress = string.Empty;
            string sReceivedTime = null;
            string sAttachementFileNames = string.Empty;
            string sBodyText = null;
            string sData = string.Empty;

            try
            {
                if (string.IsNullOrEmpty(p_objMail.Subject))
                {
                    sSubject = "";
                }
                else
                {
                    sSubject = p_objMail.Subject;
                    sSubject = sSubject.Trim();
                    sSubject = sSubject.Replace("'", "''");
                }

                if (string.IsNullOrEmpty(p_objMail.SenderEmailAddress))
                {
                    sSenderEmailAddress = "";
                }
                else
                {
                    sSenderEmailAddress = p_objMail.SenderEmailAddress;
                    sSenderEmailAddress = sSenderEmailAddress.Replace("'", "''");
                }

                if (p_objMail.ReceivedDateTime != null)
                {
                    sReceivedTime = p_objMail.ReceivedDateTime.ToString();

                    // createDateTime's day, month, second, minute, hour, year order applies. A
                    // zero-second time is written one minute earlier.
                    sReceivedTime = createDateTime(p_objMail.ReceivedDateTime.Day, p_objMail.ReceivedDateTime.Month,
                        p_objMail.ReceivedDateTime.Second, p_objMail.ReceivedDateTime.Minute,
                        p_objMail.ReceivedDateTime.Hour, p_objMail.ReceivedDateTime.Year);
                }

                if (p_objMail.Attachments != null)
                {
                    for (int iIndex = 0; iIndex < p_objMail.Attachments.Count; iIndex++)
                    {
                        sAttachementFileNames += ((Attachment)p_objMail.Attachments[iIndex]).FileName + "-";
                    }
                }
                // Strips the trailing dash left after the last name, along with any dashes that
                // end that name.
                sAttachementFileNames = sAttachementFileNames.TrimEnd('-');

                sData = sSenderEmailAddress.Trim() + "," + sSubject.Trim() + "," + sReceivedTime.Trim() + ","
                         + p_objMail.AttachmentCount + "," + sAttachementFileNames.Trim();

                // The body digest stays MD5 in this SHA1 method. Only the outer hash changes, to
                // 40 characters.
                if (p_objMail.HTMLBody != null)
                {
                    sBodyText = p_objMail.HTMLBody.Trim();
                    sData = sData + createMD5Hash(sBodyText);
                    sBodyText = null;
                }
                else if (p_objMail.Body != null)
                {
                    sBodyText = p_objMail.Body.Trim();
                    sData = sData + createMD5Hash(sBodyText);
                    sBodyText = null;
                }
                else if (p_objMail.RTFBody != null)
                {
                    sBodyText = p_objMail.RTFBody.Trim();
                    sData = sData + createMD5Hash(sBodyText);
                    sBodyText = null;
                }
                else if (p_objMail.BodyPrefix != null)
                {
                    sBodyText = p_objMail.BodyPrefix.Trim();
                    sData = sData + createMD5Hash(sBodyText);
                    sBodyText = null;
                }

                // SHA1 of the joined text.
                sData = CreateSHA1Hash(sData);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("HashCodeCalculator", "getMailHashCode", ex);
            }
            finally
            {
                sSubject = null;
                sSenderEmailAddress = null;
                sReceivedTime = null;
                sAttachementFileNames = null;
                sBodyText = null;
            }

            return sData;
        }
        /// <summary>
        /// Get SHA256 hash for line item from the Outlook data file in machine
        /// </summary>
        /// <param name="p_objMail"></param>
        /// <returns></returns>
        internal string getMailSHA256HashCode(Mail p_objMail)
        {
            // Same text as the fixed-field getMailHashCode, including its MD5 body digest, hashed
            // with CreateSHA256Hash to give 64 hex characters.
            string sSubject = string.Empty;
            string sSenderEmailAddress = string.Empty;
            string sReceivedTime = null;
            string sAttachementFileNames = string.Empty;
            string sBodyText = null;
            string sData = string.Empty;

            try
            {
                if (string.IsNullOrEmpty(p_objMail.Subject))
                {
                    sSubject = "";
                }
                else
                {
                    sSubject = p_objMail.Subject;
                    sSubject = sSubject.Trim();
                    sSubject = sSubject.Replace("'", "''");
                }

                if (string.IsNullOrEmpty(p_objMail.SenderEmailAddress))
                {
                    sSenderEmailAddress = "";
                }
                else
                {
                    sSenderEmailAddress = p_objMail.SenderEmailAddress;
                    sSenderEmailAddress = sSenderEmailAddress.Replace("'", "''");
                }

                if (p_objMail.ReceivedDateTime != null)
                {
                    sReceivedTime = p_objMail.ReceivedDateTime.ToString();

                    // The same createDateTime argument order and zero-second adjustment apply as
                    // in the MD5 and SHA1 mail methods.
                    sReceivedTime = createDateTime(p_objMail.ReceivedDateTime.Day, p_objMail.ReceivedDateTime.Month,
                        p_objMail.ReceivedDateTime.Second, p_objMail.ReceivedDateTime.Minute,
                        p_objMail.ReceivedDateTime.Hour, p_objMail.ReceivedDateTime.Year);
                }

                if (p_objMail.Attachments != null)
                {
                    for (int iIndex = 0; iIndex < p_objMail.Attachments.Count; iIndex++)
                    {
                        sAttachementFileNames += ((Attachment)p_objMail.Attachments[iIndex]).FileName + "-";
                    }
                }
                // Dashes at the end are removed after the names are joined.
                sAttachementFileNames = sAttachementFileNames.TrimEnd('-');

                sData = sSenderEmailAddress.Trim() + "," + sSubject.Trim() + "," + sReceivedTime.Trim() + ","
                         + p_objMail.AttachmentCount + "," + sAttachementFileNames.Trim();

                if (p_objMail.HTMLBody != null)
                {
                    sBodyText = p_objMail.HTMLBody.Trim();
                    // The body digest is MD5 here as well. Null rather than empty decides which
                    // source is used.
                    sData = sData + createMD5Hash(sBodyText);
                    sBodyText = null;
                }
                else if (p_objMail.Body != null)
                {
                    sBodyText = p_objMail.Body.Trim();
                    sData = sData + createMD5Hash(sBodyText);
                    sBodyText = null;
                }
                else if (p_objMail.RTFBody != null)
                {
                    sBodyText = p_objMail.RTFBody.Trim();
                    sData = sData + createMD5Hash(sBodyText);
                    sBodyText = null;
                }
                else if (p_objMail.BodyPrefix != null)
                {
                    sBodyText = p_objMail.BodyPrefix.Trim();
                    sData = sData + createMD5Hash(sBodyText);
                    sBodyText = null;
                }

                // SHA256 of the joined text.
                sData = CreateSHA256Hash(sData);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("HashCodeCalculator", "getMailHashCode", ex);
            }
            finally
            {
                sSubject = null;
                sSenderEmailAddress = null;
                sReceivedTime = null;
                sAttachementFileNames = null;
                sBodyText = null;
            }

            return sData;
        }
        /// <summary>
        /// Gets Hash for Appointment using SHA1
        /// </summary>
        /// <param name="p_objAppintmentItem"></param>
        /// <returns></returns>
        internal string GetAppointmentSHA1HashCode(AppointmentItem p_objAppintmentItem)
        {
            // Uses the same fields and order as GetAppointmentHashCode, but the body digest
            // appended is SHA1 (40 characters) instead of MD5. Its text therefore differs from the
            // MD5 variant before the outer SHA1 is applied.
            string sSubject = string.Empty;
            string sLocation = string.Empty;
            string sSenderEmailAddress = string.Empty;
            string sReceivedTime = null;
            string sReceivedEndTime = null;
            string sAttachementFileNames = string.Empty;
            string sBodyText = null;
            string sData = string.Empty;

            try
            {
                if (string.IsNullOrEmpty(p_objAppintmentItem.Subject))
                {
                    sSubject = "";
                }
                else
                {
                    sSubject = p_objAppintmentItem.Subject;
                    sSubject = sSubject.Trim();
                    sSubject = sSubject.Replace("'", "''");
                }

                if (string.IsNullOrEmpty(p_objAppintmentItem.Location))
                {
                    sLocation = "";
                }
                else
                {
                    sLocation = p_objAppintmentItem.Location;
                    sLocation = sLocation.Trim();
                    sLocation = sLocation.Replace("'", "''");
                }

                if (p_objAppintmentItem.Start != null)
                {
                    sReceivedTime = p_objAppintmentItem.Start.ToString();

                    // Start and End use createDateTime's day, month, second, minute, hour, year
                    // order.
                    sReceivedTime = createDateTime(p_objAppintmentItem.Start.Day, p_objAppintmentItem.Start.Month,
                        p_objAppintmentItem.Start.Second, p_objAppintmentItem.Start.Minute,
                        p_objAppintmentItem.Start.Hour, p_objAppintmentItem.Start.Year);
                }
                if (p_objAppintmentItem.End != null)
                {
                    sReceivedEndTime = p_objAppintmentItem.End.ToString();

                    sReceivedEndTime = createDateTime(p_objAppintmentItem.End.Day, p_objAppintmentItem.End.Month,
                        p_objAppintmentItem.End.Second, p_objAppintmentItem.End.Minute,
                        p_objAppintmentItem.End.Hour, p_objAppintmentItem.End.Year);
                }

                if (p_objAppintmentItem.Attachments != null)
                {
                    for (int iIndex = 0; iIndex < p_objAppintmentItem.Attachments.Count; iIndex++)
                    {
                        sAttachementFileNames += ((Attachment)p_objAppintmentItem.Attachments[iIndex]).FileName + "-";
                    }
                }
                sAttachementFileNames = sAttachementFileNames.TrimEnd('-');

                // The field order matches GetAppointmentHashCode, so the text up to the body
                // digest is identical for the same item.
                sData = sSenderEmailAddress.Trim() + "," + sSubject.Trim() + "," + sLocation.Trim() + "," +
                        sReceivedTime.Trim() + "," + sReceivedEndTime.Trim() + "," +
                        p_objAppintmentItem.AttachmentCount + "," + sAttachementFileNames.Trim();

                if (p_objAppintmentItem.HTMLBody != null)
                {
                    sBodyText = p_objAppintmentItem.HTMLBody.Trim();
                    // The body is hashed with SHA1 here, unlike the mail methods, which always use
                    // MD5 for the body.
                    sData = sData + CreateSHA1Hash(sBodyText);
                    sBodyText = null;
                }
                else if (p_objAppintmentItem.Body != null)
                {
                    sBodyText = p_objAppintmentItem.Body.Trim();
                    sData = sData + CreateSHA1Hash(sBodyText);
                    sBodyText = null;
                }
                else if (p_objAppintmentItem.RTFBody != null)
                {
                    sBodyText = p_objAppintmentItem.RTFBody.Trim();
                    sData = sData + CreateSHA1Hash(sBodyText);
                    sBodyText = null;
                }

                // The outer SHA1 gives 40 uppercase hex characters.
                sData = CreateSHA1Hash(sData);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("HashCodeCalculator", "GetAppointmentSHA1HashCode", ex);
            }
            return sData;
        }
        /// <summary>
        /// Gets Hash for Appointment using SHA256
        /// </summary>
        /// <param name="p_objAppintmentItem"></param>
        /// <returns></returns>
        internal string GetAppointmentSHA256HashCode(AppointmentItem p_objAppintmentItem)
        {
            // Same fields as GetAppointmentSHA1HashCode, including its SHA1 body digest, with the
            // whole hashed by CreateSHA256Hash.
            string sSubject = string.Empty;
            string sLocation = string.Empty;
            string sSenderEmailAddress = string.Empty;
            string sReceivedTime = null;
            string sReceivedEndTime = null;
            string sAttachementFileNames = string.Empty;
            string sBodyText = null;
            string sData = string.Empty;

            try
            {
                if (string.IsNullOrEmpty(p_objAppintmentItem.Subject))
                {
                    sSubject = "";
                }
                else
                {
                    sSubject = p_objAppintmentItem.Subject;
                    sSubject = sSubject.Trim();
                    sSubject = sSubject.Replace("'", "''");
                }

                if (string.IsNullOrEmpty(p_objAppintmentItem.Location))
                {
                    sLocation = "";
                }
                else
                {
                    sLocation = p_objAppintmentItem.Location;
                    sLocation = sLocation.Trim();
                    sLocation = sLocation.Replace("'", "''");
                }

                if (p_objAppintmentItem.Start != null)
                {
                    sReceivedTime = p_objAppintmentItem.Start.ToString();

                    // Start and End pass through createDateTime in its unusual argument order.
                    sReceivedTime = createDateTime(p_objAppintmentItem.Start.Day, p_objAppintmentItem.Start.Month,
                        p_objAppintmentItem.Start.Second, p_objAppintmentItem.Start.Minute,
                        p_objAppintmentItem.Start.Hour, p_objAppintmentItem.Start.Year);
                }
                if (p_objAppintmentItem.End != null)
                {
                    sReceivedEndTime = p_objAppintmentItem.End.ToString();

                    sReceivedEndTime = createDateTime(p_objAppintmentItem.End.Day, p_objAppintmentItem.End.Month,
                        p_objAppintmentItem.End.Second, p_objAppintmentItem.End.Minute,
                        p_objAppintmentItem.End.Hour, p_objAppintmentItem.End.Year);
                }

                if (p_objAppintmentItem.Attachments != null)
                {
                    for (int iIndex = 0; iIndex < p_objAppintmentItem.Attachments.Count; iIndex++)
                    {
                        sAttachementFileNames += ((Attachment)p_objAppintmentItem.Attachments[iIndex]).FileName + "-";
                    }
                }
                sAttachementFileNames = sAttachementFileNames.TrimEnd('-');

                sData = sSenderEmailAddress.Trim() + "," + sSubject.Trim() + "," + sLocation.Trim() + "," +
                        sReceivedTime.Trim() + "," + sReceivedEndTime.Trim() + "," +
                        p_objAppintmentItem.AttachmentCount + "," + sAttachementFileNames.Trim();

                if (p_objAppintmentItem.HTMLBody != null)
                {
                    sBodyText = p_objAppintmentItem.HTMLBody.Trim();
                    // The body digest here is SHA1, not SHA256. Changing it would change every
                    // fingerprint this method returns.
                    sData = sData + CreateSHA1Hash(sBodyText);
                    sBodyText = null;
                }
                else if (p_objAppintmentItem.Body != null)
                {
                    sBodyText = p_objAppintmentItem.Body.Trim();
                    sData = sData + CreateSHA1Hash(sBodyText);
                    sBodyText = null;
                }
                else if (p_objAppintmentItem.RTFBody != null)
                {
                    sBodyText = p_objAppintmentItem.RTFBody.Trim();
                    sData = sData + CreateSHA1Hash(sBodyText);
                    sBodyText = null;
                }

                // The outer SHA256 gives 64 uppercase hex characters.
                sData = CreateSHA256Hash(sData);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("HashCodeCalculator", "GetAppointmentSHA256HashCode", ex);
            }
            return sData;
        }

        internal string GetDocumentSHA1HashCode(MetaDataProperties p_objMetaDataProperties)
        {
            // Hashes the GetBasicProperty text with SHA1, so it covers the same fields as the MD5
            // document fingerprint.
            string sHashCode = string.Empty;
            try
            {
                sHashCode = GetBasicProperty(p_objMetaDataProperties);
                sHashCode = CreateSHA1Hash(sHashCode);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("HashCodeCalculator", "GetDocumentSHA1HashCode", ex);
            }
            return sHashCode;
        }

        internal string GetDocumentSHA256HashCode(MetaDataProperties p_objMetaDataProperties)
        {
            // Hashes the GetBasicProperty text with SHA256, giving 64 hex characters, or "" if
            // that text is empty.
            string sHashCode = string.Empty;
            try
            {
                sHashCode = GetBasicProperty(p_objMetaDataProperties);
                sHashCode = CreateSHA256Hash(sHashCode);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("HashCodeCalculator", "GetDocumentSHA256HashCode", ex);
            }
            return sHashCode;
        }
        #endregion


        #region For Obsolete methods
        /// <summary>
        /// Get hash for contact item from the Outlook data file in machine
        /// </summary>
        /// <param name="p_objContact"></param>
        /// <returns></returns>
        internal string getContactHashCode(ContactItem p_objContact)
        {
            // Returns, without hashing, the text FullName,Email1Address,FileAs, each part trimmed
            // and with single quotes doubled. An empty field leaves an empty slot, so only an
            // email x and file-as y give ",x,y".
            string sSenderName = "";
            string sSenderEmailAddress = "";

            string sFileAs = "";
            string sHashCode = "";

            try
            {
                if (string.IsNullOrEmpty(p_objContact.FullName))
                {
                    sSenderName = "";
                }
                else
                {
                    sSenderName = p_objContact.FullName;
                    sSenderName = sSenderName.Replace("'", "''");
                }

                if (string.IsNullOrEmpty(p_objContact.Email1Address))
                {
                    sSenderEmailAddress = "";
                }
                else
                {
                    sSenderEmailAddress = p_objContact.Email1Address;
                    sSenderEmailAddress = sSenderEmailAddress.Replace("'", "''");
                }

                if (string.IsNullOrEmpty(p_objContact.FileAs))
                {
                    sFileAs = "";
                }
                else
                {
                    sFileAs = p_objContact.FileAs;
                    sFileAs = sFileAs.Replace("'", "''");
                }

                sHashCode = sSenderName.Trim() + "," + sSenderEmailAddress.Trim() + "," + sFileAs.Trim();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("HashCodeCalculator", "getContactHashCode", ex);
            }
            return sHashCode;
        }
        /// <summary>
        /// Get hash for appointment item from the Outlook data file in machine
        /// </summary>
        /// <param name="p_objCalender"></param>
        /// <returns></returns>
        internal string getCalenderHashCode(AppointmentItem p_objCalender)
        {
            // Returns, without hashing, location, start time and subject joined by commas. The
            // start time comes from ANSIDateFormat with the seconds kept as they are.
            string sSubject = null;
            string sPlace = null;
            string sHashCode = "";

            try
            {
                if (string.IsNullOrEmpty(p_objCalender.Subject))
                {
                    sSubject = "";
                }
                else
                {
                    sSubject = p_objCalender.Subject;
                    sSubject = sSubject.Trim();
                    sSubject = sSubject.Replace("'", "''");
                }

                if (string.IsNullOrEmpty(p_objCalender.Location))
                {
                    sPlace = "";
                }
                else
                {
                    sPlace = p_objCalender.Location;
                    // Location gets quote doubling but no Trim, so its leading and trailing spaces
                    // stay in the result.
                    sPlace = sPlace.Replace("'", "''");
                }

                DateTime dtReceivedTime = p_objCalender.Start;
                // ANSIDateFormat takes year, month, day, hour, minute, second, with false meaning
                // the time part is included.
                string sReceivedTime = ANSIDateFormat(dtReceivedTime.Year, dtReceivedTime.Month,
                                        dtReceivedTime.Day, dtReceivedTime.Hour, dtReceivedTime.Minute,
                                        dtReceivedTime.Second, false);
                sHashCode = sPlace + "," + sReceivedTime + "," + sSubject.Trim();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("HashCodeCalculator", "getCalenderHashCode", ex);
            }
            return sHashCode;
        }
        /// <summary>
        /// Get hash for journal item from the Outlook data file in machine
        /// </summary>
        /// <param name="p_objJournal"></param>
        /// <returns></returns>
        internal string getJournalHashCode(JournalItem p_objJournal)
        {
            // Returns, without hashing, subject, Type and start time joined by commas, each with
            // its outer spaces trimmed except the time.
            string sSubject = "";
            string sType = "";
            string sHashCode = "";

            try
            {
                if (string.IsNullOrEmpty(p_objJournal.Subject))
                {
                    sSubject = "";
                }
                else
                {
                    sSubject = p_objJournal.Subject;
                    sSubject = sSubject.Replace("'", "''");
                }

                if (string.IsNullOrEmpty(p_objJournal.Type))
                {
                    sType = "";
                }
                else
                {
                    sType = p_objJournal.Type;
                }

                DateTime dtReceivedTime = p_objJournal.Start;
                dtReceivedTime = dtReceivedTime.AddSeconds(0);
                // The time is written with seconds unchanged, unlike createDateTime, which moves a
                // zero-second time back one minute.
                string sReceivedTime = ANSIDateFormat(dtReceivedTime.Year, dtReceivedTime.Month,
                                        dtReceivedTime.Day, dtReceivedTime.Hour, dtReceivedTime.Minute,
                                        dtReceivedTime.Second, false);

                sHashCode = sSubject.Trim() + "," + sType.Trim() + "," + sReceivedTime;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("HashCodeCalculator", "getJournalHashCode", ex);
            }
            return sHashCode;
        }
        /// <summary>
        /// Get hash for TaskItem item from the Outlook data file in machine
        /// </summary>
        /// <param name="p_objTask"></param>
        /// <returns></returns>
        internal string getTaskHashCode(TaskItem p_objTask)
        {
            // Returns, without hashing, subject, Categories, Owner and start time joined by
            // commas.
            string sSubject = "";
            string sCategories = "";
            string sOwner = "";
            string sHashCode = "";

            try
            {
                if (string.IsNullOrEmpty(p_objTask.Subject))
                {
                    sSubject = "";
                }
                else
                {
                    sSubject = p_objTask.Subject;
                    sSubject = sSubject.Replace("'", "''");
                }

                if (string.IsNullOrEmpty(p_objTask.Categories))
                {
                    sCategories = "";
                }
                else
                {
                    sCategories = p_objTask.Categories;
                }

                if (string.IsNullOrEmpty(p_objTask.Owner))
                {
                    sOwner = "";
                }
                else
                {
                    sOwner = p_objTask.Owner;
                }

                //Date Item proprty
                DateTime dtReceivedTime = p_objTask.StartDate;
                dtReceivedTime = dtReceivedTime.AddSeconds(0);
                // StartDate is formatted as year-month-day hour:minute:second with two-digit
                // parts.
                string sReceivedTime = ANSIDateFormat(dtReceivedTime.Year, dtReceivedTime.Month,
                                        dtReceivedTime.Day, dtReceivedTime.Hour, dtReceivedTime.Minute,
                                        dtReceivedTime.Second, false);

                sHashCode = sSubject.Trim() + "," + sCategories.Trim() + "," + sOwner.Trim() + "," + sReceivedTime;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("HashCodeCalculator", "getTaskHashCode", ex);
            }
            return sHashCode;
        }
        /// <summary>
        /// Get hash for note item from the Outlook data file in machine
        /// </summary>
        /// <param name="p_objNote"></param>
        /// <returns></returns>
        internal string getNoteHashCode(NoteItem p_objNote)
        {
            // Returns, without hashing, the received time and subject joined by a comma. The
            // seconds part written is one less than the item's seconds.
            int iDay = 0;
            int iMonth = 0;
            int iMin = 0;
            int iReadMin = 0;
            int iWriteMin = 0;
            int iHr = 0;

            string iWriteSec = "";
            string sWriteHr = "";
            string iReadSec = "";
            string sMonth = "";
            string sDay = "";
            string sMin = "";

            string sSubject = "";
            string sHashCode = "";

            try
            {
                if (string.IsNullOrEmpty(p_objNote.Subject))
                {
                    sSubject = "";
                }
                else
                {
                    sSubject = p_objNote.Subject;
                    sSubject = sSubject.Replace("'", "''");
                }

                iDay = p_objNote.ReceivedTime.Day;
                iMonth = p_objNote.ReceivedTime.Month;
                iMin = p_objNote.ReceivedTime.Minute;
                // iReadMin holds the Second value of ReceivedTime, not a minute, and the seconds
                // text below is derived from it.
                iReadMin = p_objNote.ReceivedTime.Second;
                iHr = p_objNote.ReceivedTime.Hour;

                if (iHr < 10)
                {
                    sWriteHr = "0" + iHr.ToString();
                }
                else
                {
                    sWriteHr = iHr.ToString();
                }
                if (iMin < 10)
                {
                    sMin = "0" + iMin.ToString();
                }
                else
                {
                    sMin = iMin.ToString();
                }

                // Seconds above zero are written one lower, so 30 gives "29" and 1 gives "00". At
                // 0 the text is "00", and the minute is left unchanged, unlike createDateTime.
                if (iReadMin > 0)
                {
                    iWriteMin = iReadMin - 1;

                    if (iWriteMin < 10)
                    {
                        iReadSec = "0" + iWriteMin.ToString();
                    }
                    else
                    {
                        iReadSec = iWriteMin.ToString();
                    }
                }
                else
                {
                    iWriteMin = iReadMin;
                    iReadSec = "0" + iWriteMin.ToString();
                }
                if (iReadMin < 59)
                {
                    iWriteMin = iReadMin + 1;

                    if (iWriteMin < 10)
                    {
                        iWriteSec = "0" + iWriteMin.ToString();
                    }
                    else
                    {
                        iWriteSec = iWriteMin.ToString();
                    }
                }
                else
                {
                    iWriteMin = iReadMin;
                    iWriteSec = "0" + iWriteMin.ToString();
                }

                if (iDay < 10)
                {
                    sDay = "0" + iDay.ToString();
                }
                else
                {
                    sDay = iDay.ToString();
                }
                if (iMonth < 10)
                {
                    sMonth = "0" + iMonth.ToString();
                }
                else
                {
                    sMonth = iMonth.ToString();
                }



                StringBuilder sbWriteDate = new StringBuilder(100);
                StringBuilder sbReadDate = new StringBuilder(100);

                // Both strings use the padded month, day, hour and minute and the unpadded year.
                // Only their seconds field differs.
                sbWriteDate.AppendFormat("{0}-{1}-{2} {3}:{4}:{5}", p_objNote.ReceivedTime.Year, sMonth, sDay, sWriteHr, sMin, iWriteSec);
                sbReadDate.AppendFormat("{0}-{1}-{2} {3}:{4}:{5}", p_objNote.ReceivedTime.Year, sMonth, sDay, sWriteHr, sMin, iReadSec);


                string sWrite = sbWriteDate.ToString();
                string sRead = sbReadDate.ToString();

                // The seconds-lowered read date is used, so a ReceivedTime of 14:05:30 with
                // subject Hi ends in "14:05:29,Hi". The subject is trimmed and has its single
                // quotes doubled.
                sHashCode = sbReadDate + "," + sSubject.Trim();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("HashCodeCalculator", "getNoteHashCode", ex);
            }
            return sHashCode;
        }
        #endregion //For Obsolete methods
    }
}
