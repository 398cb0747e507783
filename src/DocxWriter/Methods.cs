/*
 * Converts an email saved as an EML file into a Word document. A `.dotx` template is copied to the
 * destination and opened with the Open XML SDK. Placeholder words in its header text are replaced
 * with mail fields, and the body is imported as an altChunk in plain text, MHT or RTF form. The
 * mail's attachments go into an `Attachment` folder beside the output, and related items go to
 * temp storage. Path helpers replace invalid characters, add `(n)` suffixes to avoid existing
 * files, and shorten paths longer than 242 characters into an issue-file folder, recording the
 * result in `MessageClass.IssueFilePath`. Most methods log and swallow errors, so callers get
 * `null`, an empty string or a partial value rather than an exception; `WriteTemplate` rethrows.
 */
using System;
using System.IO;
using System.Text;
using TORTEZA.Writer;
using CreateParams = TORTEZA.Writer.CreateParams;
using TORTEZA.SysMessagingItems;
using System.Windows.Forms;
using TORTEZA.MessagingHelper;
using System.Collections.Generic;
using System.Threading;
using Chilkat;
using DocumentFormat.OpenXml.Wordprocessing;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml;

namespace DocxWriter
{
    /// <summary>
    /// One instance carries the encoding of the mail being converted in `f_objEncoding`.
    /// `ConvertEmailToDocx` writes that field and `AssigningBody` reads it, so the body import only
    /// works after a conversion has set it.
    /// </summary>
    class Methods
    {
        #region Events & Declarations

        /// <summary>
        /// Raised with no data by `ConvertEmailToDocx` when writing attachments fails with an
        /// exception whose message contains the disk-full text.
        /// </summary>
        public delegate void ExportDriveFullInfo();
        public event ExportDriveFullInfo eDriveFullInfo;
        /// <summary>
        /// Raised by `GetValidPathName` when a path exceeds 254 characters but no short folder was
        /// given. It carries the sanitised path as both original and changed name.
        /// </summary>
        public delegate void ExportFileNameChanged(ExportFileInfo p_exportFileNameChangedInfo);
        public event ExportFileNameChanged onExportFileNameChanged;
        /// <summary>
        /// Created non-signalled in the constructor.
        /// </summary>
        public AutoResetEvent m_objAutoReset;
        #endregion
        internal class PropertyDetails
        {
            public string Name;
            public string DisplayName;
            public bool ShowInPDF = true;
        }
        /// <summary>
        /// Encoding taken from the mail's charset, or `Encoding.Default` when that charset can't be
        /// resolved. `AssigningBody` uses it to turn plain and HTML bodies into bytes.
        /// </summary>
        System.Text.Encoding f_objEncoding;
        string From_emailadress, Subject;

        public Methods()
        {
            try
            {
                m_objAutoReset = new AutoResetEvent(false);

            }
            catch (Exception)
            {
            }
        }

        #region Doc Envirnoment
        internal void createCSSFile(string path)
        {
            // Stylesheet whose selectors name the header rows, captions and body. Only the `body`
            // rule sets a declaration (the font); every other rule is empty.
            string css = "body {\r\n  font-family: Calibri, Sans-serif;\r\n}\r\nhr {\r\n  \r\n}\r\n#header_table, #image_table {\r\n\r\n}\r\n#empty_cell {\r\n\r\n}\r\n#from_row, #header_row_odd {\r\n  \r\n}\r\n#to_row, #header_row_even {\r\n\r\n}\r\n#cc_row {\r\n\r\n}\r\n#bcc_row {\r\n\r\n}\r\n#date_row {\r\n\r\n}\r\n#subject_row {\r\n\r\n}\r\n#attach_row {\r\n\r\n}\r\n#from_caption, #to_caption, #cc_caption, #bcc_caption, #date_caption, #subject_caption, #attach_caption {\r\n\r\n}\r\n#from_text, #to_text, #cc_text, #bcc_text, #date_text, #subject_text, #attach_text {\r\n\r\n}\r\n#msg_body {\r\n\r\n}\r\n#attach_table {\r\n\r\n}";
            // Passing false means an existing stylesheet at `path` is kept, not replaced.
            CreateFile(path, css, false);
        }
        /// <summary>
        /// Writes `Contents` to `FilePath`. When `OverwriteFileIfExists` is false, an existing file
        /// is left as it is. Any write error is swallowed, so the caller can't tell whether the
        /// file was written.
        /// </summary>
        internal void CreateFile(string FilePath, string Contents, bool OverwriteFileIfExists)
        {
            try
            {
                if (!OverwriteFileIfExists)
                {
                    if (!File.Exists(FilePath))
                    {
                        File.WriteAllText(FilePath, Contents);
                    }
                }
                else
                {
                    File.WriteAllText(FilePath, Contents);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                FilePath = null;
                Contents = null;
            }

        }
        /// <summary>
        /// Replaces every character from `Path.GetInvalidFileNameChars` with '_', for example
        /// "a/b:c" becomes "a_b_c". Backslashes are in that set too, so this is for a single name
        /// part, not a full path. A null input throws inside the loop, is caught, and null is
        /// returned.
        /// </summary>
        public string RemoveInvalidCharsFromFileName(string filename)
        {
            string sanitisedNamePart = filename;
            try
            {
                foreach (char badChar in Path.GetInvalidFileNameChars())
                {
                    sanitisedNamePart = sanitisedNamePart.Replace(badChar, '_');
                }
            }
            catch (Exception)
            {
            }
            return sanitisedNamePart;
        }

        /// <summary>
        /// Returns `PathToCreateFolderIn` combined with `FolderName`, and sets `FolderCreated` to
        /// true both when the folder is created and when it already exists. On failure it logs and
        /// returns null with `FolderCreated` false.
        /// </summary>
        internal string CreateFolder(string PathToCreateFolderIn, string FolderName, out bool FolderCreated)
        {
            string FullPathCreated = null;
            FolderCreated = false;
            try
            {
                string NewPath = Path.Combine(PathToCreateFolderIn, FolderName);
                if (!Directory.Exists(NewPath))
                {
                    Directory.CreateDirectory(NewPath);
                    FullPathCreated = NewPath;
                    FolderCreated = true;
                }
                else
                {
                    FullPathCreated = NewPath;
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
            return FullPathCreated;

        }
        /// <summary>
        /// Every check runs, and any null or empty folder or file name, or a null message item,
        /// makes the result false.
        /// </summary>
        internal bool ValidateParameters(string DestinationFolderPath, string DestinationFileName, GenericMessageItem objGenericMsgItem)
        {
            bool flag = true;
            try
            {
                if (string.IsNullOrEmpty(DestinationFolderPath))
                {
                    flag = false;
                }
                if (string.IsNullOrEmpty(DestinationFileName))
                {
                    flag = false;
                }
                if (object.ReferenceEquals(objGenericMsgItem, null))
                {
                    flag = false;
                }
            }
            catch (Exception)
            {
            }

            finally
            {
                DestinationFolderPath = null;
                DestinationFileName = null;
                objGenericMsgItem = null;
            }

            return flag;

        }
        /// <summary>
        /// Builds a safe output path. It cleans the whole path, splits off folder, name and
        /// extension, trims spaces and dots from the name, and cleans the name again. It then
        /// decides whether the file must be redirected to the short folder. `FileNameChanged`
        /// reports any redirection or rename. If the path has no '.' or no '\', a `Substring` call
        /// throws and the empty string is returned.
        /// </summary>
        internal string GetValidPathName(string DestinationFolderPath, string DestinationFilePath,
            string ShortFolderPath, bool saveAttachInNativeFormat, bool SaveFileDirectlyInShortFolderPath, out bool FileNameChanged)
        {
            string SanitisedExtension = string.Empty;
            string SanitisedNamePart = string.Empty;
            string FinalFileName = string.Empty;
            string _newPathName = string.Empty;
            string _tmpPath = string.Empty;


            FileNameChanged = false;

            try
            {
                DestinationFilePath = RemoveInvalidCharsFromFilePath(DestinationFilePath);

                // The extension keeps its dot. For "C:\out\ report. .docx" this gives ".docx", and
                // the name part below becomes " report. ".
                SanitisedExtension = DestinationFilePath.Substring(DestinationFilePath.LastIndexOf("."));
                SanitisedNamePart = DestinationFilePath.Substring(DestinationFilePath.LastIndexOf('\\') + 1);
                _tmpPath = DestinationFilePath.Substring(0, DestinationFilePath.LastIndexOf("\\"));
                // Continuing the example, " report. " trims to "report.", the dot trim gives
                // "report", and the rebuilt path is "C:\out\report.docx".
                FinalFileName = SanitisedNamePart.Substring(0, SanitisedNamePart.LastIndexOf('.')).Trim();
                FinalFileName = FinalFileName.Trim(new char[] { '.' });

                FinalFileName = RemoveInvalidCharsFromFileName(FinalFileName);

                _newPathName = _tmpPath + "\\" + FinalFileName + SanitisedExtension;

                // Holds the cleaned path before any redirection, so the event can report what the
                // file would have been called.
                string temphtmlFilePath = _newPathName;

                // Unless the caller asks to save straight into the short folder, the file stays
                // where it is. It moves only when its folder is missing or the path is over 254
                // characters.
                if (!SaveFileDirectlyInShortFolderPath)
                {
                    if (CheckIfFolderIsPresent(_newPathName))
                    {
                        // A path of 254 characters or fewer in an existing folder is returned as
                        // cleaned, with `FileNameChanged` false.
                        if (IsLongFilePath(_newPathName))
                        {
                            FileNameChanged = true;
                            if (IsLongFilePath(_newPathName))
                            {
                                // With a short folder, the file moves there under a unique,
                                // length-limited name. Without one, the long path is kept and
                                // listeners are told through `onExportFileNameChanged`.
                                if (!string.IsNullOrEmpty(ShortFolderPath))
                                {
                                    _newPathName = ProcessLongPath(ShortFolderPath, _newPathName, SanitisedExtension, saveAttachInNativeFormat);
                                }
                                else
                                {

                                    ExportFileInfo fileInfo = new ExportFileInfo();
                                    fileInfo.OriginalFileName = temphtmlFilePath;
                                    fileInfo.ChangedFileName = _newPathName;
                                    if (onExportFileNameChanged != null)
                                        onExportFileNameChanged(fileInfo);
                                }
                            }
                            else
                            {

                                ExportFileInfo fileInfo = new ExportFileInfo();
                                fileInfo.OriginalFileName = temphtmlFilePath;
                                fileInfo.ChangedFileName = _newPathName;
                                if (onExportFileNameChanged != null)
                                    onExportFileNameChanged(fileInfo);
                            }
                        }
                    }
                    else
                    {
                        // A missing destination folder always sends the file to the short folder,
                        // whatever the path length.
                        FileNameChanged = true;
                        _newPathName = ProcessLongPath(ShortFolderPath, _newPathName, SanitisedExtension, saveAttachInNativeFormat);

                    }
                }
                else
                {
                    FileNameChanged = true;
                    _newPathName = ProcessLongPath(ShortFolderPath, _newPathName, SanitisedExtension, saveAttachInNativeFormat);
                }

            }
            catch (Exception)
            {
            }
            return _newPathName;
        }
        /// <summary>
        /// Returns a path in `ShortFolderPath` whose folder, separator and name come to at most 242
        /// characters. The extension is appended afterwards and is not counted in that limit. A
        /// path that already fits is returned at once, without checking for an existing file.
        /// </summary>
        internal string GetShortFilePath(string ShortFolderPath, string FileNameWithoutExtension, string FileExtension)
        {
            string _newPathName = null;
            try
            {
                _newPathName = ShortFolderPath.TrimEnd('\\') + "\\" + FileNameWithoutExtension;
                int len = FileNameWithoutExtension.Length;

                if (_newPathName.Length > 242)
                {
                    // Drops one character from the end of the name per pass but never goes below
                    // one character. Example: a 230-character folder plus "\" plus a 20-character
                    // name is 251 characters, and nine passes cut the name to 11 characters,
                    // giving 242.
                    while (_newPathName.Length > 242)
                    {
                        if (len == 1)
                        {
                            break;
                        }
                        _newPathName = ShortFolderPath.TrimEnd('\\') + "\\" + FileNameWithoutExtension.Substring(0, len - 1);
                        len = len - 1;
                    }
                }
                else
                {
                    return _newPathName + FileExtension;
                }

                string currentFileName = _newPathName.Substring(_newPathName.LastIndexOf("\\") + 1);

                string temp = currentFileName;

                // `GetNewFileName` returns only the file name, with "(1)", "(2)"… added if a file
                // with this name and extension already exists.
                string _fileName = GetNewFileName(_newPathName + FileExtension, false);

                bool isFileNameChanged = false;
                if ((currentFileName + FileExtension) != _fileName)
                {
                    isFileNameChanged = true;
                }
                string _filePath = _newPathName.Substring(0, _newPathName.LastIndexOf("\\"));
                string _filename = _fileName.Substring(0, _fileName.LastIndexOf(FileExtension));
                _newPathName = _filePath.TrimEnd('\\') + "\\" + _filename;
                // If the suffix pushed the path back over 242 characters, the suffix replaces the
                // same number of characters at the end of the trimmed name. For example,
                // "abcdefghijk" with "(1)" becomes "abcdefgh(1)", which keeps the length at 242.
                if (_newPathName.Length > 242)
                {
                    if (isFileNameChanged)
                    {
                        // Takes the text from the last '(' through the last ')', for example
                        // "(12)".
                        string suffix = _fileName.Substring(_fileName.LastIndexOf("("), _fileName.LastIndexOf(")") - _fileName.LastIndexOf("(") + 1);
                        string tempFile = temp;
                        // A trimmed name no longer than the suffix is used as it is, without the
                        // suffix.
                        if (temp.Length > suffix.Length)
                        {
                            tempFile = temp.Substring(0, temp.Length - suffix.Length);
                            tempFile += suffix;
                        }
                        _newPathName = _filePath.TrimEnd('\\') + "\\" + tempFile;
                    }
                    else
                    {
                        // Reached when the name was cut to one character and the path still
                        // exceeds 242; that over-long path is returned unchanged.
                        return _newPathName + FileExtension;
                    }
                }

            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("Methods->GetShortFilePath :: " + ex.Message);
                MessageClass.ObjLogger.Error("Stack Strace :: " + ex.StackTrace);

            }
            finally
            {
                ShortFolderPath = null;
                FileNameWithoutExtension = null;
            }
            return _newPathName + FileExtension;

        }

        /// <summary>
        /// Moves a file name into the issue folder under `ShortFolderPath`. It stores the planned
        /// path in `MessageClass.IssueFilePath`, first with the plain name and then with the unique
        /// name. The returned path is shortened by `GetShortFilePath` and can differ from the
        /// stored one when the name had to be cut. If anything throws before the last step, the
        /// input path is returned unchanged.
        /// </summary>
        private string ProcessLongPath(string ShortFolderPath, string FilePath, string Extension, bool saveAttachInNativeFormat)
        {
            string _newShortFilePath = null;
            string originalFilePath = FilePath;
            try
            {
                ExportFileInfo fileInfo = new ExportFileInfo();
                fileInfo.OriginalFileName = originalFilePath;
                // Replaces `ShortFolderPath` with the issue subfolder, or with the file's own
                // folder when no short folder was given.
                ShortFolderPath = CreateIssueFileFolder(ShortFolderPath, originalFilePath);
                _newShortFilePath = originalFilePath.Substring(originalFilePath.LastIndexOf("\\") + 1).Trim();
                MessageClass.IssueFilePath = ShortFolderPath + "\\" + _newShortFilePath;
                string issueFileName = GetNewFileName(MessageClass.IssueFilePath, saveAttachInNativeFormat);
                MessageClass.IssueFilePath = ShortFolderPath + "\\" + issueFileName;
                string fileNameWithoutExtenstion = GetFileNameWithoutExtension(issueFileName);
                originalFilePath = GetShortFilePath(ShortFolderPath, fileNameWithoutExtenstion, Extension);

                fileInfo.ChangedFileName = originalFilePath;
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("MailToPDFConvertor Class -> GetValidPathName() :: " + ex.Message);
                MessageClass.ObjLogger.Error("Stack Strace :: " + ex.StackTrace);
            }
            return originalFilePath;

        }
        /// <summary>
        /// With an empty `ShortFolderPath`, returns the folder part of `DestinationFilePath` and
        /// adds no issue subfolder. Otherwise it makes sure the subfolder named
        /// `MessageClass.IssueFileFolderName` exists and returns its path.
        /// </summary>
        internal string CreateIssueFileFolder(string ShortFolderPath, string DestinationFilePath)
        {
            string retVal = null;
            try
            {

                if (string.IsNullOrEmpty(ShortFolderPath))
                {
                    ShortFolderPath = DestinationFilePath.Substring(0, DestinationFilePath.LastIndexOf('\\'));
                }
                else
                {
                    if (!System.IO.Directory.Exists(ShortFolderPath.TrimEnd('\\') + "\\" + MessageClass.IssueFileFolderName))
                    {

                        System.IO.Directory.CreateDirectory(ShortFolderPath.TrimEnd('\\') + "\\" + MessageClass.IssueFileFolderName);

                        ShortFolderPath = ShortFolderPath.TrimEnd('\\') + "\\" + MessageClass.IssueFileFolderName;
                    }
                    else
                    {
                        ShortFolderPath = ShortFolderPath.TrimEnd('\\') + "\\" + MessageClass.IssueFileFolderName;
                    }
                }
                retVal = ShortFolderPath;

            }
            catch (IOException IOex)
            {
                if (IOex.Message.Contains("There is not enough space on the disk"))
                {

                }
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("Methods->CreateIssueFileFolder :: " + ex.Message);
                MessageClass.ObjLogger.Error("Stack Strace :: " + ex.StackTrace);

            }
            finally
            {
                DestinationFilePath = null;
            }
            return retVal;
        }

        /// <summary>
        /// Prepares `SavedFilePath` as a fresh document based on `Mail_template.dotx`. The template
        /// is read from beside the executable and written there from
        /// `MessageClass.TeamplateByteArray` if it is missing. Any existing file at `SavedFilePath`
        /// is overwritten. Errors are logged and rethrown, which ends `ConvertEmailToDocx` with a
        /// false result.
        /// </summary>
        internal void WriteTemplate(string SavedFilePath)
        {
            string FilePath = "";

            FilePath = Path.GetDirectoryName(Application.ExecutablePath) + @"\Mail_template.dotx";
            try
            {
                if (!File.Exists(FilePath))
                {
                    File.WriteAllBytes(FilePath, MessageClass.TeamplateByteArray);
                }
                if (File.Exists(FilePath))
                {
                    File.Copy(FilePath, SavedFilePath, true);
                    using (WordprocessingDocument doc2 = WordprocessingDocument.Open(SavedFilePath, true))
                    {
                        // The copy is still a template package. Changing its type makes it a
                        // normal document that Word opens as a `.docx`.
                        doc2.ChangeDocumentType(WordprocessingDocumentType.Document);
                        MainDocumentPart mainPart = doc2.MainDocumentPart;
                        DocumentSettingsPart mainPart2 = mainPart.DocumentSettingsPart;
                        // The `AttachedTemplate` id must match the id of the external relationship
                        // added below. That relationship is what points the document at the
                        // template file by absolute path.
                        AttachedTemplate template = new AttachedTemplate() { Id = "relationId1" };
                        mainPart2.Settings.Append(template);
                        mainPart2.AddExternalRelationship(
                        "http://schemas.openxmlformats.org/officeDocument/2006/relationships/attachedTemplate",
                        new Uri(FilePath, UriKind.Absolute),
                        "relationId1"
                        );
                        OpenXmlPartRootElement oxe = mainPart.Document;
                        oxe.Save();
                    }
                }


            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("Methods->WriteTemplate :: " + ex.Message);
                MessageClass.ObjLogger.Error("StackTrace ::" + ex.StackTrace);
                throw;
            }
        }
        #endregion

        #region Doc Generation

        /// <summary>
        /// Converts the EML at `p_SourceFilePath` and returns true if no step reached the outer
        /// catch. The steps run in this order: pick the output path, make it unique, copy in the
        /// template, load the mail, resolve its encoding, save related items and attachments, fill
        /// the document, and for RTF convert and copy. Stages in their own try blocks only log, so
        /// a true result can still lack attachments or body. The source file is deleted in the
        /// `finally` block whether or not conversion succeeded.
        /// </summary>
        internal bool ConvertEmailToDocx(string p_SourceFilePath, CreateParams objParam, out string SavedFilePath, string p_ExportType, bool p_diskFullInfo)
        {
            string TempStFolPath = objParam.TempStorageFolderPath;
            bool IsDocumentSave = false;
            SavedFilePath = string.Empty;
            bool Success = false;
            string destinationpath = string.Empty;
            string attachid = string.Empty;
            string contentid = string.Empty;
            string contentbase = string.Empty;
            string attachName = string.Empty;
            Mail mail = (Mail)objParam.objGenericMsgItem;
            Email obChilkatEmail = new Email();
            Dictionary<string, string> Inlineattach = new Dictionary<string, string>();
            List<string> MissingInline = new List<string>();
            FileStream sourceStream = null;
            TORTEZA.Writer.SysWriterCommon.CreateWriterParams writerParams = new TORTEZA.Writer.SysWriterCommon.CreateWriterParams();
            writerParams.objMode = TORTEZA.Writer.SysWriterCommon.Mode.WriteStats;
            try
            {
                // Only the three known export-type strings produce a path. Any other value leaves
                // it empty, and the template copy then throws, so the method returns false.
                destinationpath = DocumentType(objParam, p_ExportType, destinationpath);

                if (File.Exists(destinationpath))
                {
                    // For example, if "report.Docx" exists, the output becomes "report(1).Docx" in
                    // the same folder.
                    destinationpath = GetNewFilePathIfFileAlreadyExists(destinationpath, false);
                }
                // The template has to be in place first, because `AssigingProperties` opens this
                // file for editing.
                WriteTemplate(destinationpath);
                obChilkatEmail.LoadEml(p_SourceFilePath);////reading file
                f_objEncoding = null;
                try
                {
                    // `GetEncoding` throws on an empty or unknown charset name. The null check
                    // below then falls back to the system default encoding.
                    f_objEncoding = f_objEncoding = Encoding.GetEncoding(obChilkatEmail.Charset);

                }
                catch (Exception ex)
                {
                    MessageClass.ObjLogger.Error("DOCMethodClass ->ConvertEmailToDoc", ex);
                    MessageClass.ObjLogger.Error("Stack Strace :: " + ex.StackTrace);
                }
                if (f_objEncoding == null)
                {
                    // Default to current OS system encoding if encoding string is unknown/empty
                    f_objEncoding = Encoding.Default;
                }

                if (!Directory.Exists(objParam.DestinationFolderPath + "\\Attachment"))
                {
                    Directory.CreateDirectory(objParam.DestinationFolderPath + "\\Attachment");
                }
                // The folder was ensured just above, so this call only reports success through
                // `IsDocumentSave`.
                CreateFolder(objParam.DestinationFolderPath, "Attachment", out IsDocumentSave);

                ///get attachments in inline attach dictionary
                try
                {
                    // Related items are saved to temp storage, and each content ID is mapped to
                    // its file name. A repeated content ID makes `Dictionary.Add` throw, which
                    // stops saving the remaining items.
                    for (int i = 0; i < obChilkatEmail.NumRelatedItems; i++)
                    {
                        contentid = obChilkatEmail.GetRelatedContentID(i);
                        attachName = obChilkatEmail.SaveRelatedItem(i, objParam.TempStorageFolderPath);
                        Inlineattach.Add(obChilkatEmail.GetRelatedContentID(i), obChilkatEmail.GetRelatedFilename(i));
                    }
                }
                catch (Exception ex)
                {
                    MessageClass.ObjLogger.Error("DOCMethodClass ->ConvertEmailToDoc", ex);
                    MessageClass.ObjLogger.Error("Stack Strace :: " + ex.StackTrace);
                }

                try
                {
                    try
                    {
                        if (objParam.objGenericMsgItem.Attachments != null)
                        {
                            if (objParam.objGenericMsgItem.Attachments.Count > 0)
                            {
                                foreach (TORTEZA.SysMessagingItems.Attachment item in objParam.objGenericMsgItem.Attachments)
                                {
                                    // The name is cleaned of invalid characters and the extension
                                    // is added only if missing. "notes" with ".txt" becomes
                                    // "notes.txt", while "notes.txt" stays as it is. The check is
                                    // case-sensitive, so "NOTES.TXT" would become "NOTES.TXT.txt".
                                    string attachmentSavePath = objParam.DestinationFolderPath + "\\Attachment\\" + RemoveInvalidCharsFromFileName(item.DisplayName);
                                    if (item.Extension != null && item.Extension != string.Empty)
                                    {
                                        string attachmentExtension = RemoveInvalidCharsFromFileName(item.Extension);
                                        if (!attachmentSavePath.EndsWith(attachmentExtension))
                                        {
                                            attachmentSavePath += attachmentExtension;
                                        }
                                    }
                                    // Adds a "(n)" suffix so an earlier attachment with the same
                                    // name is not overwritten.
                                    attachmentSavePath = GetFileNameifAlreadyExists(attachmentSavePath);
                                    // An embedded message is written through the mail helper: as
                                    // EML when the extension is empty or ".eml", as MSG when it is
                                    // ".msg". Any other extension falls through to writing the raw
                                    // bytes below.
                                    if (item.IsEmbeded && item.EmbeddedMessage != null && item.EmbeddedMessage.GetType().ToString() == "TORTEZA.SysMessagingItems.Mail")
                                    {

                                        if (!Directory.Exists(objParam.DestinationFolderPath + "\\Attachment" + "\\"))
                                        {
                                            Directory.CreateDirectory(objParam.DestinationFolderPath + "\\Attachment" + "\\");
                                        }
                                        TORTEZA.MessagingHelper.MailManipulator mMngObj = new TORTEZA.MessagingHelper.MailManipulator();
                                        if (item.Extension == null || item.Extension == string.Empty || item.Extension.ToLower() == ".eml")
                                        {
                                            TORTEZA.SysMessagingItems.Mail _tempmsg = (TORTEZA.SysMessagingItems.Mail)item.EmbeddedMessage;
                                            mMngObj.convertEmailItemToEml(ref _tempmsg,
                                                attachmentSavePath, attachmentSavePath);
                                        }
                                        else if (item.Extension == null || item.Extension == string.Empty || item.Extension.ToLower() == ".msg")
                                        {
                                            if (!Directory.Exists(objParam.DestinationFolderPath + "\\Attachment" + "\\"))
                                            {
                                                Directory.CreateDirectory(objParam.DestinationFolderPath + "\\Attachment" + "\\");
                                            }
                                            Mail _tempmsg = (Mail)item.EmbeddedMessage;
                                            mMngObj.convertEmailItemToMsg(ref _tempmsg,
                                                attachmentSavePath, attachmentSavePath);

                                        }
                                        mMngObj = null;
                                    }
                                    // If the helper already produced the file, the raw bytes are
                                    // skipped. Otherwise the attachment's bytes are written to a
                                    // new file.
                                    if (!File.Exists(attachmentSavePath))
                                    {
                                        using (sourceStream = new FileStream(attachmentSavePath, FileMode.Create, FileAccess.ReadWrite, FileShare.Write))
                                        {
                                            sourceStream.Write(item.AsArray, 0, item.AsArray.Length);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageClass.ObjLogger.Error("DOCMethodClass ->ConvertEmailToDoc", ex);
                        MessageClass.ObjLogger.Error("Stack Strace :: " + ex.StackTrace);
                        // Disk-full is detected only by this message text. Because the catch is
                        // outside the loop, the first failing attachment also stops all
                        // attachments after it.
                        if (ex.Message.Contains("There is not enough space on the disk"))
                        {
                            if (eDriveFullInfo != null)
                                eDriveFullInfo();
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageClass.ObjLogger.Error("DOCMethodClass ->ConvertEmailToDoc", ex);
                    MessageClass.ObjLogger.Error("Stack Strace :: " + ex.StackTrace);
                }
                /////Get embeded files in Email
                try
                {
                    // Each saved file goes straight into the `Attachment` folder. An error stops
                    // the loop and is only logged.
                    for (int i = 0; i < obChilkatEmail.NumAttachedMessages; i++)
                    {
                        obChilkatEmail.SaveAttachedFile(i, objParam.DestinationFolderPath + "\\Attachment");
                    }
                }
                catch (Exception ex)
                {
                    MessageClass.ObjLogger.Error("DOCMethodClass ->ConvertEmailToDoc", ex);
                    MessageClass.ObjLogger.Error("Stack Strace :: " + ex.StackTrace);
                }

                // Header fields and body are written into the template copy here. Failures are
                // logged inside and don't change the result.
                AssigingProperties(mail, obChilkatEmail, Inlineattach, destinationpath, f_objEncoding, objParam.TempStorageFolderPath);
                SavedFilePath = destinationpath;
                // For RTF, the `.Docx` sits in temp storage and is converted there. The
                // converter's output is then copied into the destination folder under the same
                // file name, overwriting any file already there.
                if (p_ExportType == "DOCUMNET_RTF_Type")
                {
                    SavedFilePath = null;
                    MailToRtfConverter mailToRtf = new MailToRtfConverter();
                    mailToRtf.ConvertEmailToRtf(destinationpath, out SavedFilePath);
                    destinationpath = SavedFilePath;
                    string temFileName = Path.GetFileName(destinationpath);
                    SavedFilePath = objParam.DestinationFolderPath.TrimEnd('\\') + "\\" + temFileName;
                    File.Copy(destinationpath, SavedFilePath, true);
                }
                Success = true;
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("DOCMethodClass ->ConvertEmailToDoc", ex);
                MessageClass.ObjLogger.Error("Stack Strace :: " + ex.StackTrace);
                Success = false;
            }

            finally
            {
                // Both the success and the failure line are written at error level, with the mail
                // subject.
                if (Success)
                {
                    if (mail != null)
                    {
                        MessageClass.ObjLogger.Error("MAIL SUCCESS ->" + ((Mail)mail).Subject);
                    }
                }
                else
                {
                    if (mail != null)
                    {
                        MessageClass.ObjLogger.Error("MAIL FAILED ->" + ((Mail)mail).Subject);
                    }
                }
                if (File.Exists(p_SourceFilePath))
                {
                    File.Delete(p_SourceFilePath);
                }
            }

            return Success;
        }
        /// <summary>
        /// Returns a free path in the same folder, creating the folder if needed and cleaning the
        /// name. If "a.txt" and "a(1).txt" exist, "a(2).txt" is returned. A null or empty input
        /// returns null.
        /// </summary>
        private string GetFileNameifAlreadyExists(string p_filepath)
        {
            string trueFileName = null;
            int NextFileNumber = 0;
            string directoryName = string.Empty;
            string name = string.Empty;
            string extension = string.Empty;
            string cleanname = string.Empty;
            try
            {
                if (!String.IsNullOrEmpty(p_filepath))
                {
                    directoryName = Path.GetDirectoryName(p_filepath);
                    if (!Directory.Exists(directoryName))
                    {
                        Directory.CreateDirectory(directoryName);
                    }
                    name = Path.GetFileNameWithoutExtension(p_filepath);
                    name = RemoveInvalidCharsFromFileName(name);
                    extension = Path.GetExtension(p_filepath);
                    cleanname = name;
                    trueFileName = name;
                    while (File.Exists(directoryName.TrimEnd('\\') + "\\" + cleanname + extension))
                    {
                        NextFileNumber++;
                        cleanname = name + "(" + NextFileNumber + ")";
                    }
                    trueFileName = directoryName + Path.DirectorySeparatorChar + cleanname + extension;
                }

            }
            catch (Exception e)
            {
                MessageClass.ObjLogger.Error("MethodsGetFileNameifAlreadyExists", e);
            }

            return trueFileName;
        }
        /// <summary>
        /// Returns true when `DestinationFilePath` exceeds 242 characters, and then rewrites it
        /// through `ref` into the issue folder. Only the name is trimmed, so that folder plus name
        /// is at most 242 characters before the extension is added. Unlike `GetShortFilePath`, this
        /// does not check for an existing file. A path of 242 characters or fewer is left unchanged
        /// and false is returned.
        /// </summary>
        internal bool GetShortFilePathIfExceedsLongPath(string ShortFolderPath, ref string DestinationFilePath)
        {
            bool _newPathName = false;
            string temp = DestinationFilePath;
            string filename = null;
            string _extension = null;
            try
            {
                if (!string.IsNullOrEmpty(temp))
                {
                    if (System.IO.File.Exists(temp))
                    {
                        temp = DestinationFilePath;
                    }

                    filename = DestinationFilePath.Substring(DestinationFilePath.LastIndexOf('\\') + 1);
                    try
                    {
                        // A name with no dot makes `Substring` throw. The name is then kept whole.
                        filename = filename.Substring(0, filename.LastIndexOf('.'));
                    }
                    catch (Exception)
                    { 
                    }
                    try
                    {
                        // With no dot in the path, `_extension` stays null and adds nothing when
                        // the path is rebuilt.
                        _extension = DestinationFilePath.Substring(DestinationFilePath.LastIndexOf('.'));
                    }
                    catch (Exception)
                    { 
                    }

                    if (DestinationFilePath.Length > 242)
                    {
                        _newPathName = true;
                    }


                    if (_newPathName)
                    {
                        // Same folder choice as `CreateIssueFileFolder`, but directory errors here
                        // go to the outer catch and are logged.
                        if (string.IsNullOrEmpty(ShortFolderPath))
                        {
                            ShortFolderPath = DestinationFilePath.Substring(0, DestinationFilePath.LastIndexOf('\\'));
                        }
                        else
                        {
                            if (!System.IO.Directory.Exists(ShortFolderPath.TrimEnd('\\') + "\\" + MessageClass.IssueFileFolderName))
                            {

                                System.IO.Directory.CreateDirectory(ShortFolderPath.TrimEnd('\\') + "\\" + MessageClass.IssueFileFolderName);

                                ShortFolderPath = ShortFolderPath.TrimEnd('\\') + "\\" + MessageClass.IssueFileFolderName;
                            }
                            else
                            {
                                ShortFolderPath = ShortFolderPath.TrimEnd('\\') + "\\" + MessageClass.IssueFileFolderName;
                            }
                        }
                        temp = ShortFolderPath.TrimEnd('\\') + "\\" + filename;
                        int len = filename.Length;
                        if (temp.Length > 242)
                        {
                            while (temp.Length > 242)
                            {
                                if (len == 1)
                                {
                                    break;
                                }
                                temp = ShortFolderPath.TrimEnd('\\') + "\\" + filename.Substring(0, len - 1);

                                len = len - 1;
                            }
                        }
                        else
                        {

                            DestinationFilePath = temp + _extension;
                        }
                        temp = temp + _extension;

                    }
                    else
                    {
                        temp = DestinationFilePath;
                    }
                }
                DestinationFilePath = temp;
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("Methods->GetShortFilePathIfExceedsLongPath :: " + ex.Message);
                MessageClass.ObjLogger.Error("Stack Strace :: " + ex.StackTrace);

            }
            return _newPathName;
        }
        /// <summary>
        /// Maps the export type to an output path. DOCX and DOC go into the destination folder with
        /// ".Docx" or ".Doc". RTF goes to a `.Docx` in a `temp` subfolder of temp storage, because
        /// it is converted afterwards. Any other type returns `DestPath` unchanged.
        /// </summary>
        private static string DocumentType(CreateParams objParam, string p_ExportType, string DestPath)
        {
            if (p_ExportType == "DOCUMNET_DOCX_Type")
            {
                DestPath = objParam.DestinationFolderPath.TrimEnd('\\') + "\\" + objParam.DestinationFileNameWithoutExtension + @".Docx";
            }

            if (p_ExportType == "DOCUMNET_DOC_Type")
            {
                DestPath = objParam.DestinationFolderPath.TrimEnd('\\') + "\\" + objParam.DestinationFileNameWithoutExtension + @".Doc";
            }

            if (p_ExportType == "DOCUMNET_RTF_Type")
            {
                if (!Directory.Exists(objParam.TempStorageFolderPath + "\\temp"))
                {
                    Directory.CreateDirectory(objParam.TempStorageFolderPath + @"\temp");
                }
                DestPath = objParam.TempStorageFolderPath.TrimEnd('\\') + "\\temp\\" + objParam.DestinationFileNameWithoutExtension + @".Docx";
            }
            return DestPath;
        }
        /// <summary>
        /// Returns the folder of `DestinationFilePath` joined with a file name that does not yet
        /// exist there, or null for empty input. The result is not shortened even when it is longer
        /// than 254 characters.
        /// </summary>
        private string GetNewFilePathIfFileAlreadyExists(string DestinationFilePath, bool SaveAttachmentInNativeFormat)
        {
            string FilePath = null;

            try
            {
                string temp = DestinationFilePath;
                if (string.IsNullOrEmpty(DestinationFilePath))
                {
                    return null;
                }
                string newFilePath = GetNewFileName(temp, SaveAttachmentInNativeFormat);

                FilePath = temp.Substring(0, temp.LastIndexOf('\\'));
                FilePath = FilePath + "\\" + newFilePath;
                if (IsLongFilePath(FilePath))
                {
                    FilePath = temp.Substring(0, temp.LastIndexOf('\\'));
                    FilePath = FilePath + "\\" + newFilePath;
                    newFilePath = GetNewFileName(FilePath, SaveAttachmentInNativeFormat);
                    FilePath = temp.Substring(0, temp.LastIndexOf('\\'));
                    FilePath = FilePath + "\\" + newFilePath;
                }
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("Methods->GetNewFilePathIfFileAlreadyExists :: ", ex);
                MessageClass.ObjLogger.Error("Stack Strace :: " + ex.StackTrace);

            }
            return FilePath;

        }

        /// <summary>
        /// Returns only the name and extension, not the folder. If "C:\o\r.docx" and
        /// "C:\o\r(1).docx" exist, the result is "r(2).docx". A path without '\' throws in the
        /// first `Substring`, and null is returned.
        /// </summary>
        private string GetNewFileName(string FilePath, bool saveAttachInNativeFormat)
        {
            string FinalFileName = null;

            int NextFileNumber = 0;
            string FolderPath = null;
            try
            {
                FolderPath = FilePath.Substring(0, FilePath.LastIndexOf('\\'));
                FolderPath = FolderPath.TrimEnd('\\');
                string cleanName = Path.GetFileNameWithoutExtension(FilePath);

                string cleanExtension = Path.GetExtension(FilePath);

                if (!String.IsNullOrEmpty(cleanExtension) && !cleanExtension.Contains("."))
                {
                    cleanExtension = "." + cleanExtension;
                }

                string trueFileName = cleanName;
                FinalFileName = cleanName;
                string newFilePath = FolderPath.TrimEnd('\\') + "\\" + trueFileName + cleanExtension;
                while (File.Exists(newFilePath))
                {
                    NextFileNumber++;
                    trueFileName = cleanName + "(" + NextFileNumber + ")";
                    newFilePath = FolderPath.TrimEnd('\\') + "\\" + trueFileName + cleanExtension;
                }

                FinalFileName = trueFileName + cleanExtension;
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("Methods->GetNewFileName :: ", ex);
                MessageClass.ObjLogger.Error("StackTrace :: ", ex);

            }
            return FinalFileName;

        }
        /// <summary>
        /// Opens the template copy for editing, fills the header placeholders, and appends the
        /// body. The document is saved when the package is disposed at the end of the `using`
        /// block. Every mail uses the same fixed altChunk id, which is enough because each document
        /// receives exactly one chunk.
        /// </summary>
        private void AssigingProperties(Mail p_MailObj, Email p_Body_Encoding, Dictionary<string, string> p_AttachDictionary, string p_destinationpath, System.Text.Encoding p_encodingtype, string p_temppath)
        {
            string f_image_name = string.Empty;
            string f_image_path = string.Empty;
            string attachid = string.Empty;

            

            try
            {
                using (WordprocessingDocument doc = WordprocessingDocument.Open(p_destinationpath, true))
                {
                    string altChunkId = @"myId12345890";

                    Body body = doc.MainDocumentPart.Document.Body;

                    AssigingheaderProperties(p_MailObj, body);
                    MainDocumentPart mainDocPart = doc.MainDocumentPart;
                    AssigningBody(p_MailObj, p_Body_Encoding, p_AttachDictionary, p_temppath, "AssigingProperties", ref f_image_name, ref f_image_path, altChunkId, mainDocPart);
                }

            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("Methods->AssigingPropertiesp_MailObj.Body :: ", ex);
                MessageClass.ObjLogger.Error("StackTrace :: ", ex);
            }
        }
        /// <summary>
        /// Picks the body import by `BodyFormat`. Plain text is encoded with `f_objEncoding`, and
        /// an empty plain body adds nothing. HTML mails import the whole MIME text from Chilkat as
        /// MHT, so inline parts travel with the HTML. RTF uses the system default encoding. Any
        /// other format adds no body. Each case adds an import part and an `AltChunk` with the same
        /// id, and Word renders that content when the document opens.
        /// </summary>
        private void AssigningBody(Mail p_MailObj, Email p_Body_Encoding, Dictionary<string, string> p_AttachDictionary, string p_temppath, string METHOD_NAME, ref string f_image_name, ref string f_image_path, string altChunkId, MainDocumentPart mainDocPart)
        {
            if (p_MailObj.BodyFormat == BodyFormatType.olFormatPlain)
            {

                try
                {
                    if (!string.IsNullOrEmpty(p_MailObj.Body))
                    {
                        MemoryStream memoryStream = new MemoryStream(f_objEncoding.GetBytes(p_MailObj.Body));
                        AlternativeFormatImportPart chunk = mainDocPart.AddAlternativeFormatImportPart(AlternativeFormatImportPartType.TextPlain, altChunkId);
                        chunk.FeedData(memoryStream);
                        AltChunk altChunk = new AltChunk();
                        altChunk.Id = altChunkId;
                        mainDocPart.Document.Body.Append(altChunk);
                    }
                }
                catch (Exception ex)
                {
                    MessageClass.ObjLogger.Error("Methods->" + METHOD_NAME + "p_MailObj.Body :: ", ex);
                    MessageClass.ObjLogger.Error("StackTrace :: ", ex);
                }

            }
            else if (p_MailObj.BodyFormat == BodyFormatType.olFormatHTML)
            {
                try
                {
                    // The full MIME message is used rather than just the HTML body, so parts
                    // referenced by content ID are inside the MHT.
                    string htmlBody = p_Body_Encoding.GetMime();
                    MemoryStream stringStram = new MemoryStream(f_objEncoding.GetBytes(htmlBody));

                    AlternativeFormatImportPart chunk = mainDocPart.AddAlternativeFormatImportPart(AlternativeFormatImportPartType.Mht, altChunkId);
                    chunk.FeedData(stringStram);
                    AltChunk altChunk = new AltChunk();
                    altChunk.Id = altChunkId;
                    mainDocPart.Document.Body.Append(altChunk);
                }
                catch (Exception ex)
                {
                    MessageClass.ObjLogger.Error("Methods->" + METHOD_NAME + "p_MailObj.HTMLBody :: ", ex);
                    MessageClass.ObjLogger.Error("StackTrace :: ", ex);
                }

            }
            else if (p_MailObj.BodyFormat == BodyFormatType.olFormatRichText)
            {
                try
                {
                    if (!string.IsNullOrEmpty(p_MailObj.RTFBody))
                    {
                        try
                        {
                            MemoryStream stringStram = new MemoryStream(System.Text.Encoding.Default.GetBytes(p_MailObj.RTFBody));

                            AlternativeFormatImportPart chunk = mainDocPart.AddAlternativeFormatImportPart(AlternativeFormatImportPartType.Rtf, altChunkId);
                            chunk.FeedData(stringStram);
                            AltChunk altChunk = new AltChunk();
                            altChunk.Id = altChunkId;
                            mainDocPart.Document.Body.Append(altChunk);
                        }
                        catch (Exception ex)
                        {
                            MessageClass.ObjLogger.Error("Methods->" + METHOD_NAME + "p_MailObj.RTFBody :: ", ex);
                            MessageClass.ObjLogger.Error("StackTrace :: ", ex);
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageClass.ObjLogger.Error("Methods->" + METHOD_NAME + " :: ", ex);
                    MessageClass.ObjLogger.Error("StackTrace :: ", ex);
                }
            }

        }
        /// <summary>
        /// Replaces placeholder words in each `Text` element of the template's paragraphs. A
        /// placeholder split across runs won't be found. The checks run in order on the
        /// already-changed text, so a subject that contains "blind" is then matched by the BCC
        /// rule.
        /// </summary>
        private static void AssigingheaderProperties(Mail p_MailObj, Body body)
        {
            try
            {
                foreach (Paragraph p in body.Elements<Paragraph>())
                {
                    foreach (Run r in p.Elements<Run>())
                    {
                        foreach (Text t in r.Elements<Text>())
                        {
                            // With an empty To value the "tovalues" word is left in place; the
                            // same holds for "Sender address".
                            if (t.Text.Contains("tovalues") && !string.IsNullOrEmpty(p_MailObj.To))
                            {
                                t.Text = t.Text.Replace("tovalues", p_MailObj.To);
                            }

                            if (t.Text.Contains("subject"))
                            {
                                // No empty check here. A null subject makes `Replace` remove the
                                // word.
                                t.Text = t.Text.Replace("subject", p_MailObj.Subject);
                            }

                            if (t.Text.Contains("Carbon Copy") && !string.IsNullOrEmpty(p_MailObj.CC))
                            {
                                t.Text = t.Text.Replace("Carbon Copy", p_MailObj.CC);
                            }

                            if (t.Text.Contains("Sender address") && !string.IsNullOrEmpty(p_MailObj.SenderEmailAddress))
                            {
                                t.Text = t.Text.Replace("Sender address", p_MailObj.SenderEmailAddress);
                            }

                            // An empty BCC clears the whole text element. An empty CC clears only
                            // a text that does not also contain "blind", because it is the last
                            // branch of the else-if chain.
                            if (t.Text.Contains("blind") && !string.IsNullOrEmpty(p_MailObj.BCC))
                            {
                                t.Text = t.Text.Replace("blind", p_MailObj.BCC);
                            }
                            else if (string.IsNullOrEmpty(p_MailObj.BCC) && t.Text.Contains("blind"))
                            {
                                t.Text = "";
                            }
                            else if (string.IsNullOrEmpty(p_MailObj.CC) && t.Text.Contains("Carbon Copy"))
                            {
                                t.Text = "";
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("Methods->AssigingheaderProperties :: " + ex.Message);
                MessageClass.ObjLogger.Error("StackTrace :: " + ex.StackTrace);
            }

        }
        /// <summary>
        /// Parses RTF with a WinForms `RichTextBox` and returns its plain text. Empty input, or RTF
        /// the control rejects, returns null.
        /// </summary>
        internal string GetPlainTextFromRtfScript(string RtfScript)
        {
            string PlainText = null;
            try
            {
                if (!string.IsNullOrEmpty(RtfScript))
                {

                    using (RichTextBox rtb = new RichTextBox())
                    {
                        rtb.Rtf = RtfScript;
                        PlainText = rtb.Text;
                    }
                }
            }
            catch (Exception)
            {
            }

            finally
            {
                RtfScript = null;
            }
            return PlainText;
        }

        #endregion

        #region HelperMethods
        /// <summary>
        /// True only above 254 characters. The shortening helpers use 242, so paths of 243 to 254
        /// characters are not long here but are still trimmed by `GetShortFilePath`.
        /// </summary>
        internal bool IsLongFilePath(string DestinationFilePath)
        {
            bool Retvalue = false;
            try
            {
                if (!string.IsNullOrEmpty(DestinationFilePath) && DestinationFilePath.Length > 254) //Maxlimit = 254
                {
                    Retvalue = true;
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
            return Retvalue;

        }
        /// <summary>
        /// Strips everything up to the last '\' and from the last '.' onward. "C:\a\b.c.docx" gives
        /// "b.c"; a name without a dot is returned whole; null or empty input gives null.
        /// </summary>
        internal string GetFileNameWithoutExtension(string FilePath)
        {
            string FileNameWithoutExtension = null;
            try
            {
                if (!string.IsNullOrEmpty(FilePath))
                {
                    FileNameWithoutExtension = FilePath.Substring(FilePath.LastIndexOf('\\') + 1);
                    if (FileNameWithoutExtension.Contains("."))
                    {
                        FileNameWithoutExtension = FileNameWithoutExtension.Substring(0, FileNameWithoutExtension.LastIndexOf('.'));
                    }
                }

            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("Methods->GetFileNameWithoutExtension :: " + ex.Message);
                MessageClass.ObjLogger.Error("StackTrace :: " + ex.StackTrace);
            }
            return FileNameWithoutExtension;
        }

        /// <summary>
        /// True when the folder part of the path exists. A path without '\' throws in `Substring`
        /// and returns false after logging.
        /// </summary>
        private bool CheckIfFolderIsPresent(string DestinationFilePath)
        {
            bool isPresent = false;
            try
            {
                if (!string.IsNullOrEmpty(DestinationFilePath) && System.IO.Directory.Exists(DestinationFilePath.Substring(0, DestinationFilePath.LastIndexOf("\\"))))
                {
                    isPresent = true;
                }
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("MailToPDFConvertor Class -> GetValidPathName() :: " + ex.Message);
                MessageClass.ObjLogger.Error("Stack Strace :: " + ex.StackTrace);
            }

            return isPresent;
        }


        /// <summary>
        /// Splits at the first '\' so the drive part keeps its colon. The rest has invalid path
        /// characters and * " ? / &gt; &lt; : replaced by '_', and backslashes survive.
        /// "C:\a:b\c?.txt" becomes "C:\a_b\c_.txt". A path without '\' makes `Substring` throw, and
        /// the result is the empty string.
        /// </summary>
        public string RemoveInvalidCharsFromFilePath(string p_strFilePath)
        {
            string finalPath1 = null;
            string finalPath22 = null;

            try
            {

                finalPath1 = p_strFilePath.Substring(0, p_strFilePath.IndexOf("\\", 0));
                finalPath22 = p_strFilePath.Substring(p_strFilePath.IndexOf("\\", 0));

                foreach (char badChar in Path.GetInvalidPathChars())
                {
                    finalPath22 = finalPath22.Replace(badChar, '_');
                }
                finalPath22 = finalPath22.Replace("*", "_");
                finalPath22 = finalPath22.Replace("\"", "_");
                finalPath22 = finalPath22.Replace("?", "_");
                finalPath22 = finalPath22.Replace("/", "_");
                finalPath22 = finalPath22.Replace(">", "_");
                finalPath22 = finalPath22.Replace("<", "_");
                finalPath22 = finalPath22.Replace(":", "_");
            }
            catch (Exception ex)
            {
                MessageClass.ObjLogger.Error("Methods->RemoveInvalidCharsFromFilePath :: " + ex.Message);
                MessageClass.ObjLogger.Error("StackTrace ::" + ex.StackTrace);

            }
            return finalPath1 + finalPath22;

        }

        #endregion
    }
}
