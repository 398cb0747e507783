/*
 * Shows a preview of one mail attachment or messaging object inside a panel on a fixed dialog. A
 * constructor only stores the input and appends the name to the title. AttachmentPreview_Shown
 * does the actual work: it makes sure the fallback GIF exists, then either hands the stored object
 * to a preview-handler control, or checks the attachment's extension and routes it to the PDF
 * control or the generic preview handler. It falls back to a "no preview" background image when
 * there is nothing to show. showProcess and the end of Shown set the shared
 * MessageClass.obj_isCopyDone flag to false and then true, and DisposeMembers releases the child
 * controls on closing and again on Dispose. Separate helpers map an extension to an Office file
 * type and version, read the installed version of an application from the registry, and register a
 * DLL with regsvr32.
 */
using System;
using System.IO;
using System.Xml.XPath;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Collections.Specialized;




namespace SelriVel.UI.MailPreview.Forms
{
    /// <summary>
    /// This form is used to preview attachment
    /// </summary>
    public class AttachmentPreview : System.Windows.Forms.Form
    {
        #region Constant
        /// <summary>
        /// Passed as the class-name argument to every LogError call in this form; the constructors
        /// also pass it as the method name.
        /// </summary>
        public const string CLASS_NAME = "AttachmentPreview";
        #endregion

        #region Private and Public member variables Declaration...


        #region static Variables
        static MSOfficeFileType m_currentFileType ; //To determine the type of current opened web document (whether it is word / excel / powerpoint file type).
        #endregion

        #region Internal Access Member Variables
        /// <summary>
        /// Static, so all instances of the form share one value; each field holds an
        /// OfficeComponent of the kind GetOfficeComponentPath returns.
        /// </summary>
        internal static OfficeComponentVersion OFFICEINSTALLED;  // To determine the presence of office components on the Machine.
        /// <summary>
        /// Groups one OfficeComponent value for each of the three applications; the constructor
        /// only copies its arguments.
        /// </summary>
        internal class OfficeComponentVersion
        {
            internal OfficeComponent word;
            internal OfficeComponent excel;
            internal OfficeComponent ppt;

            internal OfficeComponentVersion(OfficeComponent word, OfficeComponent excel, OfficeComponent ppt)
            {
                this.word = word;
                this.excel = excel; 
                this.ppt = ppt;
            }
        }

        /// <summary>
        /// Numeric values are explicit, so Powerpoint is 1 and Excel is 2. This differs from the
        /// word, excel, ppt field order of OfficeComponentVersion, so do not convert between the
        /// two by position or by casting to int.
        /// </summary>
        internal enum MSOfficeFileType
        {
            Word = 0,
            Powerpoint = 1,
            Excel = 2,
        }

        /// <summary>
        /// One row of the extension table built in GetMSOfficeFileVersionAndType: the extension
        /// without its dot, the application it belongs to, and the format generation it implies.
        /// </summary>
        internal class MSOfficeFileDetails
        {
            internal string extension ;
            internal MSOfficeFileType FileType ;
            internal OfficeComponent OfficeVersion ;


            /// <summary>
            /// The defaults assigned first are overwritten at once by the arguments, so the
            /// finished object holds exactly ext, filetype and officeVer.
            /// </summary>
            internal MSOfficeFileDetails(string ext, MSOfficeFileType filetype, OfficeComponent officeVer)
            {
                extension = string.Empty;
                FileType = MSOfficeFileType.Word;
                OfficeVersion = OfficeComponent.EXCEL2007ORABOVE;
                this.extension = ext;
                this.FileType = filetype;
                this.OfficeVersion = officeVer;
            }
        }


        /// <summary>
        /// Values come in pairs per application: 1, 3 and 5 are the 2003-or-below members and 2, 4
        /// and 6 their 2007-or-above partners. NONE (0) means not found. GetOfficeComponentPath
        /// takes an odd value and may return its even partner.
        /// </summary>
        internal enum OfficeComponent
        {
            NONE = 0,
            WORD2003ORBELOW = 1,
            WORD2007ORABOVE = 2,
            EXCEL2003ORBELOW = 3,
            EXCEL2007ORABOVE = 4,
            PPT2003ORBELOW = 5,
            PPT2007ORABOVE = 6
        }
        #endregion

        #region Private member variables
        /// <summary>
        /// On-disk location of the attachment; it becomes the PDF control's FullPath and the
        /// argument to Preview_File. Only the first constructor sets it.
        /// </summary>
        string m_AttachmentPath;//Path of attachment for preview
        /// <summary>
        /// Sanitized in AttachmentPreview_Shown; the text after its last dot decides which preview
        /// route is taken.
        /// </summary>
        string m_strAttchmentName;//Name of attachment for preview
        /// <summary>
        /// Selects the WebBrowser or ActivexControl branch in AttachmentPreview_Shown. Only the
        /// first constructor sets it, so the second leaves it at the enum's zero value.
        /// </summary>
        MailControl.PreviewAttachmentInControl m_prevAttachInControl;//Enum to choose component to preview attachment

        public static System.Collections.Specialized.ListDictionary m_objListDictionaryExtension;

        private Event_Attachment_ReturnParams returnParams;
        #endregion

        #region ControlMember Variables
        //For pdf file preview userconrol
        public MailExaminer.UserControls.SysPDFPreview m_objPdfPreviewControl;

        //For message,Appointmnet,Task and Contact preview
        private PreviewHandlers.MainPreviewControl m_PreviewHandler;
        #endregion

        #region private member variables which store attachment name and attachment contents
        //Contains attachment file contents
        public Byte[] m_objAttachmentByteArray = null;

        //For Message,appointment,note,contact or task preview
        object m_previewObject = null;

        #endregion
        
        #region Private Method Flags
        /// <summary>
        /// Set only by the second constructor. Because it defaults to false, forms built with the
        /// first constructor always take the attachment route in AttachmentPreview_Shown.
        /// </summary>
        bool isObjectPreview = false;//If this flag's value true then object_preview is shown else attachment preview is show

        #endregion

        #region Component Designer Variables
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion

        #endregion

        #region Control Variables Declaration..
        /// <summary>
        /// Docked fill host for whichever preview control is active, or for the "no preview"
        /// background image. It is only created in InitializeComponent.
        /// </summary>
        private System.Windows.Forms.Panel pnlBack;
        #endregion

        #region Constructor/Destructor

        /// <summary>
        /// This constructor is intvoked to open a new instance of the preview form
        /// </summary>
        /// <param name="SelectedAttachmentName"></param>
        /// <param name="AttachmentPath"></param>
        /// <param name="prevAttachInControl"></param>
        /// <param name="p_objAttachmentByteArray"></param>
        public AttachmentPreview(string SelectedAttachmentName, string AttachmentPath, MailControl.PreviewAttachmentInControl prevAttachInControl, byte[] p_objAttachmentByteArray)
		{
			//
			// Required for Windows Form Designer support
			//
            try
            {
                // A failure here is swallowed so the fields below are still stored; in that case
                // pnlBack stays null.
                try
                {
                    InitializeComponent();
                }
                catch
                {
                    // ignore intiality ocmponenet error.
                }

                //Verify whether the given name is valid or not.
                if (SelectedAttachmentName == null || SelectedAttachmentName == "")
                {
                    // InitializeComponent sets Text to "Attachment Preview", so the title becomes
                    // e.g. "Attachment Preview(report.pdf)" or "Attachment Preview(untitled)".
                    this.Text += "(untitled)";
                }

                else
                    this.Text += "(" + SelectedAttachmentName + ")";

                // The byte array is kept by reference. AttachmentPreview_Shown treats a null array
                // as "nothing to preview" and shows the fallback image.
                m_prevAttachInControl = prevAttachInControl;
                m_AttachmentPath = AttachmentPath;
                m_strAttchmentName = SelectedAttachmentName;
                m_objAttachmentByteArray = p_objAttachmentByteArray;
            }
            catch (System.Exception p_objException)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, CLASS_NAME, p_objException);
            }
            finally
            {
                // Clears only the parameter variable; m_objAttachmentByteArray still refers to the
                // same array.
                p_objAttachmentByteArray = null;
            }
		}

        /// <summary>
        /// This constructor is intvoked to open a new instance of the preview form
        /// </summary>
        /// <param name="pAttachmentPreviewParams"></param>
        public AttachmentPreview(attachmentPreviewParams pAttachmentPreviewParams)
        {
            //
            // Required for Windows Form Designer support
            //
            try
            {
                // As in the other constructor, a designer failure is ignored so the preview object
                // is still stored.
                try
                {
                    InitializeComponent();
                }
                catch
                {
                    // ignore intiality ocmponenet error.
                }


                //Verify whether the given name is valid or not.
                if (pAttachmentPreviewParams._SelectedAttachmentName == null || pAttachmentPreviewParams._SelectedAttachmentName == "")
                {
                    this.Text += "(untitled)";
                }

                else
                    this.Text += "(" + pAttachmentPreviewParams._SelectedAttachmentName + ")";

                // This constructor leaves m_AttachmentPath and m_objAttachmentByteArray null, so
                // any form built with it that is not an object preview ends at the null-array
                // check in AttachmentPreview_Shown.
                m_strAttchmentName = pAttachmentPreviewParams._SelectedAttachmentName;

                m_previewObject = pAttachmentPreviewParams._PreviewAttchmentObject;

                // A null preview object leaves isObjectPreview false, so Shown displays the "no
                // preview" image.
                if (this.m_previewObject != null)
                {
                    // Matching relies on ToString returning the full type name, which
                    // object.ToString does unless a type overrides it. The four listed item types
                    // get isObjectPreview = false and so, with no byte array, show the fallback
                    // image. Every other object goes to previewByObject.
                    switch (m_previewObject.ToString())
                    {
                        case "TORTEZA.SysMessagingItems.AppointmentItem":
                        case "TORTEZA.SysMessagingItems.TaskItem":
                        case "TORTEZA.SysMessagingItems.JournalItem":
                        case "TORTEZA.SysMessagingItems.NoteItem":
                            isObjectPreview = false;
                            break;
                        default:
                            isObjectPreview = true;
                            break;
                    }
                }
            }
            catch (System.Exception p_objException)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, CLASS_NAME, p_objException);
            }
        }
        #endregion

        #region Methods...

        #region public method
        /// <summary>
        /// This function Removes the invalid chars from Attachment.
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public string RemoveInvalidCharsFromFileName(string filename)
        {
            // A null filename makes the first Replace throw; the catch swallows it and null is
            // returned.
            string strFilename = filename;
            string extn = null;

            try
            {
                // Every character that is invalid in a file name on this platform becomes '_'; for
                // example "a/b:c.txt" becomes "a_b_c.txt".
                foreach (var invalidFileNameChar in System.IO.Path.GetInvalidFileNameChars())
                {
                    strFilename = strFilename.Replace(invalidFileNameChar, '_');
                }

                // Names longer than 250 characters are shortened but keep their extension. For a
                // 300-character name ending ".pdf", extn has length 4 and Substring keeps 245
                // characters. ".pdf" is appended only if those 245 characters don't already
                // contain it, giving 249 characters.
                if (strFilename.Length > 250)
                {
                    extn = System.IO.Path.GetExtension(strFilename);
                    // GetExtension cannot meet an invalid character here, because those were
                    // replaced above.
                    strFilename = strFilename.Substring(0, 249 - extn.Length);
                    if (!strFilename.Contains(extn))
                        strFilename = strFilename + extn;
                }
            }
            catch (System.Exception)
            {
            }
            return strFilename;
        }

        /// <summary>
        /// This method registers the given dll silently using regsvr32.
        /// </summary>
        /// <param name="filePath"></param>
        internal void Registar_Dlls(string filePath)
        {
            try
            {
                // Quotes are stripped from the path so it stays a single quoted token after the /s
                // (silent) switch; a null path yields an empty quoted argument.
                string regsvr32Args = "/s \"" + (filePath ?? string.Empty).Replace("\"", string.Empty) + "\"";


                // UseShellExecute must be false for RedirectStandardOutput to be allowed;
                // CreateNoWindow keeps a console from appearing.
                Process process = new Process();

                process.StartInfo.FileName = "regsvr32.exe";
                process.StartInfo.Arguments = regsvr32Args;
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.CreateNoWindow = true;
                process.StartInfo.RedirectStandardOutput = true;

                process.Start();
                // Blocks the calling thread until regsvr32 exits. The exit code is not examined,
                // and any exception, such as regsvr32.exe failing to start, is discarded, so the
                // caller gets no signal either way.
                process.WaitForExit();


                process.Close();
            }
            catch (System.Exception)
            {
            }
        }

        #endregion

        #region Event Handling for Form
        /// <summary>
        /// This method will run when the form will be loaded.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AttachmentPreview_Load(object sender, System.EventArgs e)
        {

        }
        
        /// <summary>
        /// this event is triggered when the new document is loaded completely
        /// i.e. the document is loaded and visible
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void webBrowser_AttachmentPreview_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // Sets Enabled back to true so the form accepts input again once the browser reports
            // the document as fully loaded.
            this.Enabled = true;//Enabling the form : After having done off
        }

        /// <summary>
        /// This method is called after the browser has navigated.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_objBrowser_Navigated(object sender, WebBrowserNavigatedEventArgs e)
        {
        }
        #endregion


        #region private method
        /// <summary>
        /// This method is for Creating NoPreviewAvailable Image.
        /// </summary>
        public void CreateNOpreviewAvailable()
        {
            // Runs at the start of both branches of AttachmentPreview_Shown. It writes
            // MessageClass.NoPreviewAvailableBytes to NoPreviewAvailable.gif in the executing
            // assembly's folder. Any failure, such as a read-only folder or null bytes, is logged
            // and not rethrown.
            Byte[] previewBytes = null;
            try
            {
                previewBytes = MessageClass.NoPreviewAvailableBytes;
                // The file is written only when it is missing, so an existing GIF is never
                // replaced, even one with different contents.
                if (!File.Exists(new FileInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).DirectoryName + "\\NoPreviewAvailable.gif"))
                {
                    FileStream fsNoPreviewImage = new FileStream(new FileInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).DirectoryName + "\\NoPreviewAvailable.gif", FileMode.Create);
                    fsNoPreviewImage.Write(previewBytes, 0, previewBytes.Length);
                    fsNoPreviewImage.Close();
                }
            }
            catch (Exception exc)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, "CreateNOpreviewAvailable", exc);
            }
            finally
            {
                previewBytes = null;
            }
        }


        /// <summary>
        /// This method marks the copy of the preview file as not done.
        /// </summary>
        internal void showProcess()
        {
            
            try
            {
                // Paired with the finally block of AttachmentPreview_Shown, which sets the flag
                // back to true on every exit path.
                MessageClass.obj_isCopyDone = false;

                
            }
            catch (Exception e)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, "showProcess", e);
            }
        }

        /// <summary>
        /// This function returns the office file type and version for the extension of the given file.
        /// Returns null if the file is not a supported office file.
        /// </summary>
        /// <param name="FilePath"></param>
        /// <returns></returns>
        private MSOfficeFileDetails GetMSOfficeFileVersionAndType(string FilePath)
        {
            OfficeComponent OfficeComponent = OfficeComponent.NONE;
            bool isMSOfficeVer2007 = false;

            // The table is rebuilt on every call. Keys are lower-case and have no dot, which is
            // why the lookup below trims the dot and lowercases. Add must not see the same key
            // twice or it throws.
            Dictionary<string, MSOfficeFileDetails> ExtensionAndFileDetails = new Dictionary<string, MSOfficeFileDetails>();
            MSOfficeFileDetails FileDetails = null;

            try
            {
                //Word 2007 or Later Document
                ExtensionAndFileDetails.Add("docx", new SelriVel.UI.MailPreview.Forms.AttachmentPreview.MSOfficeFileDetails("docx", MSOfficeFileType.Word, OfficeComponent.WORD2007ORABOVE));
                ExtensionAndFileDetails.Add("docm", new SelriVel.UI.MailPreview.Forms.AttachmentPreview.MSOfficeFileDetails("docm", MSOfficeFileType.Word, OfficeComponent.WORD2007ORABOVE));
                ExtensionAndFileDetails.Add("dotx", new SelriVel.UI.MailPreview.Forms.AttachmentPreview.MSOfficeFileDetails("dotx", MSOfficeFileType.Word, OfficeComponent.WORD2007ORABOVE));
                ExtensionAndFileDetails.Add("dotm", new SelriVel.UI.MailPreview.Forms.AttachmentPreview.MSOfficeFileDetails("dotm", MSOfficeFileType.Word, OfficeComponent.WORD2007ORABOVE));

                //Excel 2007  or Later Document
                ExtensionAndFileDetails.Add("xlsx", new SelriVel.UI.MailPreview.Forms.AttachmentPreview.MSOfficeFileDetails("xlsx", MSOfficeFileType.Excel, OfficeComponent.EXCEL2007ORABOVE));
                ExtensionAndFileDetails.Add("xlsm", new SelriVel.UI.MailPreview.Forms.AttachmentPreview.MSOfficeFileDetails("xlsm", MSOfficeFileType.Excel, OfficeComponent.EXCEL2007ORABOVE));
                ExtensionAndFileDetails.Add("xltx", new SelriVel.UI.MailPreview.Forms.AttachmentPreview.MSOfficeFileDetails("xltx", MSOfficeFileType.Excel, OfficeComponent.EXCEL2007ORABOVE));
                ExtensionAndFileDetails.Add("xltm", new SelriVel.UI.MailPreview.Forms.AttachmentPreview.MSOfficeFileDetails("xltm", MSOfficeFileType.Excel, OfficeComponent.EXCEL2007ORABOVE));
                ExtensionAndFileDetails.Add("xlsb", new SelriVel.UI.MailPreview.Forms.AttachmentPreview.MSOfficeFileDetails("xlsb", MSOfficeFileType.Excel, OfficeComponent.EXCEL2007ORABOVE));
                ExtensionAndFileDetails.Add("xlam", new SelriVel.UI.MailPreview.Forms.AttachmentPreview.MSOfficeFileDetails("xlam", MSOfficeFileType.Excel, OfficeComponent.EXCEL2007ORABOVE));
                ExtensionAndFileDetails.Add("xll", new SelriVel.UI.MailPreview.Forms.AttachmentPreview.MSOfficeFileDetails("xll", MSOfficeFileType.Excel, OfficeComponent.EXCEL2007ORABOVE));

                //PPT 2007 or Later Document
                ExtensionAndFileDetails.Add("pptx", new SelriVel.UI.MailPreview.Forms.AttachmentPreview.MSOfficeFileDetails("pptx", MSOfficeFileType.Powerpoint, OfficeComponent.PPT2007ORABOVE));
                ExtensionAndFileDetails.Add("pptm", new SelriVel.UI.MailPreview.Forms.AttachmentPreview.MSOfficeFileDetails("pptm", MSOfficeFileType.Powerpoint, OfficeComponent.PPT2007ORABOVE));
                ExtensionAndFileDetails.Add("potx", new SelriVel.UI.MailPreview.Forms.AttachmentPreview.MSOfficeFileDetails("potx", MSOfficeFileType.Powerpoint, OfficeComponent.PPT2007ORABOVE));
                ExtensionAndFileDetails.Add("potm", new SelriVel.UI.MailPreview.Forms.AttachmentPreview.MSOfficeFileDetails("potm", MSOfficeFileType.Powerpoint, OfficeComponent.PPT2007ORABOVE));
                ExtensionAndFileDetails.Add("ppam", new SelriVel.UI.MailPreview.Forms.AttachmentPreview.MSOfficeFileDetails("ppam", MSOfficeFileType.Powerpoint, OfficeComponent.PPT2007ORABOVE));
                ExtensionAndFileDetails.Add("ppsx", new SelriVel.UI.MailPreview.Forms.AttachmentPreview.MSOfficeFileDetails("ppsx", MSOfficeFileType.Powerpoint, OfficeComponent.PPT2007ORABOVE));
                ExtensionAndFileDetails.Add("ppsm", new SelriVel.UI.MailPreview.Forms.AttachmentPreview.MSOfficeFileDetails("ppsm", MSOfficeFileType.Powerpoint, OfficeComponent.PPT2007ORABOVE));

                //Word 2003 Document
                ExtensionAndFileDetails.Add("doc", new SelriVel.UI.MailPreview.Forms.AttachmentPreview.MSOfficeFileDetails("doc", MSOfficeFileType.Word, OfficeComponent.WORD2003ORBELOW));
                //PPT 2003 Document
                ExtensionAndFileDetails.Add("ppt", new SelriVel.UI.MailPreview.Forms.AttachmentPreview.MSOfficeFileDetails("ppt", MSOfficeFileType.Powerpoint, OfficeComponent.PPT2003ORBELOW));

                //For csv extension we might still be using Excel 2003 version.
                ExtensionAndFileDetails.Add("csv", new SelriVel.UI.MailPreview.Forms.AttachmentPreview.MSOfficeFileDetails("csv", MSOfficeFileType.Excel, OfficeComponent.EXCEL2003ORBELOW));

                //Excel 2003
                ExtensionAndFileDetails.Add("xls", new SelriVel.UI.MailPreview.Forms.AttachmentPreview.MSOfficeFileDetails("xls", MSOfficeFileType.Excel, OfficeComponent.EXCEL2003ORBELOW));
            }
            catch (Exception exc)
            {
                // Log entries from this method use the label "isMSOfficeFileOfVersion2007", not
                // the method's own name; search the logs by that text.
                MessageClass.m_objLogFile.LogError(CLASS_NAME, "isMSOfficeFileOfVersion2007", exc);
            }


            try
            {
                // A null or empty path, or a file without an extension, is thrown into the catch
                // below, logged, and results in null.
                if (string.IsNullOrEmpty(FilePath))
                {
                    throw new Exception("File Path is null.");
                }

                //gets the extensions from file name.
                string strExtnFile = System.IO.Path.GetExtension(FilePath);
                
                if (string.IsNullOrEmpty(strExtnFile))
                {
                    throw new Exception("Invalid File. File does not have any extension");
                }

                //removes the '.' from extension
                strExtnFile = strExtnFile.TrimStart('.');

                //checks whether the given file type is MS Office file or not.
                if (ExtensionAndFileDetails.ContainsKey(strExtnFile.ToLower()))
                {
                    // Example: "Report.DOCX" gives ".DOCX", then "DOCX", then "docx", which maps
                    // to Word with WORD2007ORABOVE. "data.csv" gives Excel with EXCEL2003ORBELOW,
                    // and "x.pdf" finds no key and returns null without any log entry.
                    FileDetails = ExtensionAndFileDetails[strExtnFile.ToLower()];
                                       
                }
                       
            }
            catch (Exception exc)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, "isMSOfficeFileOfVersion2007", exc);
            }

            return FileDetails;
        }

        /// <summary>
        /// This method is verifies that the given file is supported office file or not.
        /// </summary>
        /// <param name="FilePath"></param>
        /// <returns></returns>
        private bool IsFileOfTypeMSOffice(string FilePath)
        {
            // The array holds the same 22 extensions as the table in
            // GetMSOfficeFileVersionAndType. This method therefore returns true exactly when that
            // one returns non-null, and the two lists must be changed together.
            bool isSupported = false;
            string[] extensions = new string[] { "docx", "docm", "dotx", "dotm", 
                                                 "xlsx", "xlsm", "xltx", "xltm", "xlsb", "xlam", "xll", 
                                                 "pptx", "pptm", "potx", "potm", "ppam", "ppsx", "ppsm", 
                                                 "doc", "ppt", "csv", "xls"};

            try
            {
                if (string.IsNullOrEmpty(FilePath))
                {
                    throw new Exception("File Path is null.");
                }
                
                //gets the extensions from file name.
                string strExtnFile = System.IO.Path.GetExtension(FilePath);
                if (string.IsNullOrEmpty(strExtnFile))
                {
                    throw new Exception("Invalid File. File does not have any extension");
                }

                //removes the '.' from extension
                strExtnFile = strExtnFile.TrimStart('.');

                //checks whether the given file type is MS Office file or not.
                for(int i = 0; i < extensions.Length; i++)
                {
                    try
                    {
                        // The comparison ignores case, so "Slides.PPSX" matches "ppsx"; the loop
                        // stops at the first match.
                        if (extensions[i] != "")
                        {
                            if (extensions[i].ToLower() == strExtnFile.ToLower())
                            {
                                isSupported = true;
                                break;
                            }
                        }
                    }
                    catch (Exception exc)
                    {
                        MessageClass.m_objLogFile.LogError(CLASS_NAME, "IsFileOfTypeMSOffice", exc);
                    }
                }

            }
            catch (Exception exc)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, "IsFileOfTypeMSOffice", exc);
            }

            return isSupported;
        }

        #region for dispose methods
        /// <summary>
        /// This method is for disposing members.
        /// </summary>
        private void DisposeMembers()
        {
            // Each control is disposed and its field set to null. When FormClosing and Dispose
            // both call this, the second call finds null fields and does nothing.
            try
            {
                if (this.m_objPdfPreviewControl != null)
                {
                    this.m_objPdfPreviewControl.Dispose();
                    this.m_objPdfPreviewControl = null;
                }

                if (m_PreviewHandler != null)
                {
                    this.m_PreviewHandler.Dispose();
                    this.m_PreviewHandler = null;
                }

            }
            catch (Exception exc)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, " DisposeMembers", exc);
            }
        }

        #endregion

        /// <summary>
        /// This function returns the installed version of the given office component,
        /// read from the application path in the registry.
        /// </summary>
        /// <param name="p_officeComponent"></param>
        /// <returns></returns>
        private OfficeComponent GetOfficeComponentPath(OfficeComponent p_officeComponent)
        {
            // Returns NONE when no executable path is found in the registry or when the folder
            // name holds no readable version.
            string m_strOfficeComponentPath = string.Empty;
            string p_strOfficeComponent = string.Empty;

            try
            {
                // Only the three ORBELOW values pick an executable name. For any other value the
                // lookups use an empty name and the final switch has no matching case, so NONE is
                // returned.
                switch (p_officeComponent)
                {

                    case OfficeComponent.WORD2003ORBELOW:
                        p_strOfficeComponent = "winword.exe";
                        break;
                    case OfficeComponent.EXCEL2003ORBELOW:
                        p_strOfficeComponent = "excel.exe";
                        break;
                    case OfficeComponent.PPT2003ORBELOW:
                        p_strOfficeComponent = "powerpnt.exe";
                        break;

                }

                // Checks App Paths under the current user first; a per-user registration wins over
                // the machine-wide one.
                Microsoft.Win32.RegistryKey ObjRegKey = Microsoft.Win32.Registry.CurrentUser;

                try
                {
                    ObjRegKey = ObjRegKey.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\App Paths\\" + p_strOfficeComponent, false);
                    if (ObjRegKey != null)
                    {
                        // If the key has no "Path" value, GetValue returns null and ToString
                        // throws. The catch logs it, the path stays empty, and the local-machine
                        // lookup runs next.
                        m_strOfficeComponentPath = ObjRegKey.GetValue("Path").ToString();
                    }
                }
                catch (Exception exc)
                {
                    MessageClass.m_objLogFile.LogError(CLASS_NAME, "GetOfficeComponentPath", exc);
                }

                ObjRegKey = Microsoft.Win32.Registry.LocalMachine;

                // The local machine is consulted only when the current user gave no path.
                if (string.IsNullOrEmpty(m_strOfficeComponentPath))
                {
                    try
                    {
                        ObjRegKey = ObjRegKey.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\App Paths\\" + p_strOfficeComponent, false);
                        if (ObjRegKey != null)
                        {
                            m_strOfficeComponentPath = ObjRegKey.GetValue("Path").ToString();
                        }
                    }
                    catch (Exception exc)
                    {
                        MessageClass.m_objLogFile.LogError(CLASS_NAME, "GetOfficeComponentPath", exc);
                    }
                }

                if (ObjRegKey != null)
                    ObjRegKey.Close();


            }
            catch (Exception exc)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, "GetOfficeComponentPath", exc);
                return OfficeComponent.NONE;
            }

            // The version is taken from the last folder of the path. Example:
            // "C:\Office\Office12\" is trimmed to "...\Office12", whose last segment is
            // "Office12"; its last two characters "12" give 12, which counts as 2007 or above.
            // "Office11" gives 11, 2003 or below. A path with no backslash gives NONE.
            if (!string.IsNullOrEmpty(m_strOfficeComponentPath))
            {
                string tempString = string.Empty;
                int v_version = 0;
                // Trailing backslashes are removed first so the last segment is the folder name,
                // not an empty string.
                m_strOfficeComponentPath = m_strOfficeComponentPath.TrimEnd('\\');
                if (m_strOfficeComponentPath.LastIndexOf('\\') != -1)
                {
                    tempString = m_strOfficeComponentPath.Substring(m_strOfficeComponentPath.LastIndexOf('\\'));
                    tempString = tempString.Trim('\\');//It returns office version.

                    // A folder named exactly "OFFICE", in any case, has no number and is treated
                    // as version 11, which maps to 2003 or below.
                    if (tempString.ToUpper() == "OFFICE")
                        tempString = "11";

                    try
                    {
                        // If the last two characters are not digits, Convert throws and is logged,
                        // and v_version stays 0. A segment shorter than two characters also leaves
                        // 0. Either way the ORBELOW value is returned.
                        if (tempString.Length >= 2)
                        {
                            tempString = tempString.Substring(tempString.Length - 2);
                            v_version = Convert.ToInt32(tempString);
                        }
                    }
                    catch (Exception exc)
                    {
                        MessageClass.m_objLogFile.LogError(CLASS_NAME, "GetOfficeComponentPath", exc);
                    }

                    // 12 is the threshold: 12 or higher returns the 2007-or-above partner of the
                    // requested component; anything lower returns the requested ORBELOW value
                    // unchanged.
                    switch (p_officeComponent)
                    {
                        case OfficeComponent.WORD2003ORBELOW:
                            if (v_version >= 12)
                                return OfficeComponent.WORD2007ORABOVE;

                            return OfficeComponent.WORD2003ORBELOW;
                        case OfficeComponent.EXCEL2003ORBELOW:
                            if (v_version >= 12)
                                return OfficeComponent.EXCEL2007ORABOVE;

                            return OfficeComponent.EXCEL2003ORBELOW;
                        case OfficeComponent.PPT2003ORBELOW:
                            if (v_version >= 12)
                                return OfficeComponent.PPT2007ORABOVE;

                            return OfficeComponent.PPT2003ORBELOW;
                    }

                }
            }
            return OfficeComponent.NONE;
        }


        /// <summary>
        /// This method is called before browser navigates to new page
        /// Here you can check the url of the page that the browser is going to navigate to
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void webBrowser_AttachmentPreview_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            // When Cancel is set to true the browser stays on its current content, so the built-in
            // error pages never replace the preview. A null Url throws and is logged.
            try
            {
                //here we cancel navigating to the browser's navigation cancelled and dns error pages.
                string strURL = e.Url.ToString();

                // These are prefix matches, so any query or fragment added to those internal pages
                // is cancelled as well.
                if (strURL.StartsWith("res://ieframe.dll/navcancl.htm") || strURL.StartsWith("res://ieframe.dll/dnserror"))
                {
                    e.Cancel = true;
                }
            }
            catch (Exception exc)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, "webBrowser_AttachmentPreview_Navigating", exc);
            }
        }
        /// <summary>
        /// This method will run when the form will be closing.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AttachmentPreview_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            try
            {
                // Releases the preview controls as the form closes; Dispose calls this again
                // later, which is harmless because the fields are already null.
                DisposeMembers();
            }
            catch (Exception)
            {
                ;
            }
        }

        /// <summary>
        /// This method is run when the preview form is completely prepared for previewing.
        /// This method is associated with the event of Attachment preview shown.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AttachmentPreview_Shown(object sender, System.EventArgs e)
        {
            
            string strAttchExt = null;
            bool isPreviewSucceeded = false;
            try
            {
                // The object route and the attachment route are exclusive. Both make sure the
                // fallback GIF exists first, because later branches may load
                // MessageClass.str_Image_NoPreviewAvailableFilePath.
                if (isObjectPreview)
                {
                    CreateNOpreviewAvailable();
                    previewByObject();
                }
                else
                {
                    try
                    {
                        CreateNOpreviewAvailable();

                        // With no bytes nothing can be previewed, so the panel shows the fallback
                        // image stretched on white. The return still runs the finally block that
                        // sets obj_isCopyDone.
                        if (this.m_objAttachmentByteArray == null)
                        {
                            this.pnlBack.Controls.Clear();
                            this.pnlBack.BackgroundImage = Image.FromFile(MessageClass.str_Image_NoPreviewAvailableFilePath);
                            this.pnlBack.BackColor = Color.White;
                            this.pnlBack.BackgroundImageLayout = ImageLayout.Stretch;
                            this.pnlBack.Visible = true;
                            return;
                        }

                        // Sanitizing happens before the extension is taken, so the stored name and
                        // the extension both come from the cleaned text.
                        m_strAttchmentName = RemoveInvalidCharsFromFileName(m_strAttchmentName);

                        // The extension keeps its leading dot and comes from the last dot:
                        // "report.final.PDF" gives ".PDF". A name with no dot is used whole, e.g.
                        // "README".
                        string strfileExt = m_strAttchmentName;
                        if (strfileExt.Contains("."))
                        {
                            strfileExt = strfileExt.Substring(strfileExt.LastIndexOf('.'));
                        }
                        else
                        {
                            strfileExt = m_strAttchmentName;
                        }

                        strAttchExt = strfileExt;
                        // The check upper-cases the extension, so it matches only list entries
                        // stored in upper case with a leading dot, such as ".PDF". Anything not in
                        // the list gets the fallback image.
                        if (!MailControl.m_objSupportedExtention.Contains(strAttchExt.ToUpper()))
                        {
                            this.pnlBack.Controls.Clear();
                            this.pnlBack.BackgroundImage = Image.FromFile(MessageClass.str_Image_NoPreviewAvailableFilePath);
                            this.pnlBack.BackColor = Color.White;
                            this.pnlBack.BackgroundImageLayout = ImageLayout.Stretch;
                            this.pnlBack.Visible = true;
                            return;
                        }


                    }
                    catch (System.Exception ex)
                    {
                        // After an exception here execution still reaches the dispatch below, with
                        // strAttchExt possibly still null. In the ActivexControl branch ToLower
                        // would then throw, and the outer catch logs it.
                        MessageClass.m_objLogFile.LogError(CLASS_NAME, "AttachmentPreview_Load", ex);
                    }

                    // The WebBrowser choice has no action in this method, so the panel stays as it
                    // is.
                    if (m_prevAttachInControl == MailControl.PreviewAttachmentInControl.WebBrowser)
                    {
                    }
                    else if (m_prevAttachInControl == MailControl.PreviewAttachmentInControl.ActivexControl)
                    {
                        // Only ".pdf", in any case, uses the PDF control; every other supported
                        // extension goes to the generic preview handler.
                        if (strAttchExt.ToLower().Equals(".pdf"))
                        {
                            try
                            {
                                this.pnlBack.Controls.Clear();

                                // The PDF control is created and added to the panel only once and
                                // reused afterwards; the panel is cleared first, so the control is
                                // added again only when the field is null.
                                if (this.m_objPdfPreviewControl == null)
                                {
                                    this.m_objPdfPreviewControl = new MailExaminer.UserControls.SysPDFPreview();
                                    this.pnlBack.Controls.Add(this.m_objPdfPreviewControl);
                                    this.m_objPdfPreviewControl.Visible = true;
                                }

                                this.m_objPdfPreviewControl.Visible = true;
                                this.m_objPdfPreviewControl.Dock = DockStyle.Fill;
                                // The control receives both the on-disk path and the in-memory
                                // bytes, along with the shared preview folder from MailControl.
                                this.m_objPdfPreviewControl.FullPath = this.m_AttachmentPath;
                                this.m_objPdfPreviewControl.PreviewFolderPath = MailControl.m_strPreViewFolderPath;

                                this.m_objPdfPreviewControl.FileByteArray = this.m_objAttachmentByteArray;
                            }
                            catch (System.Exception exc)
                            {
                                MessageClass.m_objLogFile.LogError(CLASS_NAME, "AttachmentPreview_Load", exc);
                            }
                        }
                        else
                        {
                            // Any earlier preview handler is disposed and replaced rather than
                            // reused, so each preview starts with a fresh MainPreviewControl
                            // inside pnlBack.
                            if (this.m_objPdfPreviewControl != null)
                                this.m_objPdfPreviewControl.Visible = false;

                            if (m_PreviewHandler != null)
                            {
                                if (this.Controls.Contains(m_PreviewHandler))
                                    this.Controls.Remove(m_PreviewHandler);
                                m_PreviewHandler.Dispose();
                                m_PreviewHandler = null;
                            }

                            m_PreviewHandler = new PreviewHandlers.MainPreviewControl();
                            this.pnlBack.Controls.Add(m_PreviewHandler);
                            m_PreviewHandler.Visible = true;
                            m_PreviewHandler.Dock = DockStyle.Fill;
                            m_PreviewHandler.ResetText();

                            // Preview_File reads from m_AttachmentPath on disk, not from the byte
                            // array; when it returns false, the handler is hidden.
                            isPreviewSucceeded = m_PreviewHandler.Preview_File(m_AttachmentPath);

                            if (!isPreviewSucceeded)
                            {
                                if (m_PreviewHandler != null)
                                    m_PreviewHandler.Visible = false;
                            }

                        }
                    }
                }
            }
            catch (System.Exception exc)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, "AttachmentPreview_Load", exc);
            }
            finally
            {
                // Runs on every exit path, including the early returns and caught errors, so
                // waiters on obj_isCopyDone are always released.
                MessageClass.obj_isCopyDone = true;
            }
        }

        /// <summary>
        /// Preview is done for object as a type.
        /// </summary>
        private void previewByObject()
        {
            // Shows the stored messaging object through a fresh MainPreviewControl, after hiding
            // the PDF control and disposing any earlier handler. On failure the handler is hidden.
            PreviewHandlers.Interfaces.PreviewParam Param = null;
            bool isPreviewSucceeded = false;
            try
            {
                Param = new PreviewHandlers.Interfaces.PreviewParam();

                Param.m_Preview_object = this.m_previewObject;

                if (this.m_objPdfPreviewControl != null)
                    this.m_objPdfPreviewControl.Visible = false;

                if (m_PreviewHandler != null)
                {
                    if (this.Controls.Contains(m_PreviewHandler))
                        this.Controls.Remove(m_PreviewHandler);
                    m_PreviewHandler.Dispose();
                    m_PreviewHandler = null;
                }

                m_PreviewHandler = new PreviewHandlers.MainPreviewControl();
                this.pnlBack.Controls.Add(m_PreviewHandler);
                m_PreviewHandler.Visible = true;
                m_PreviewHandler.Dock = DockStyle.Fill;
                m_PreviewHandler.ResetText();

                // Every object is passed with the ".eml" extension, whatever its actual item type.
                Param.m_preview_extension = ".eml";

                isPreviewSucceeded = m_PreviewHandler.Preview_Object(Param);

                // A false result leaves the panel with the handler hidden; no fallback image is
                // set on this path.
                if (!isPreviewSucceeded)
                {
                    if (m_PreviewHandler != null)
                        m_PreviewHandler.Visible = false;
                }
            }
            catch (Exception exc)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, " ==> previewByObject ", exc);
            }
        }

        #endregion

        #region Dispose the used resources
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on the disposing path, while DisposeMembers
            // runs before base.Dispose on both paths.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            try
            {
                // Releases the preview controls even when FormClosing never ran, for example when
                // the form is disposed without being shown.
                DisposeMembers();
            }
            catch (Exception)
            {
                ;
            }

            base.Dispose(disposing);

          
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// This method reinitiates the components for the form.
        /// </summary>
		private void InitializeComponent()
        {
            this.pnlBack = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            this.pnlBack.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBack.Location = new System.Drawing.Point(0, 0);
            this.pnlBack.Margin = new System.Windows.Forms.Padding(0);
            this.pnlBack.Name = "pnlBack";
            this.pnlBack.Size = new System.Drawing.Size(794, 572);
            this.pnlBack.TabIndex = 1;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(794, 572);
            this.Controls.Add(this.pnlBack);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "AttachmentPreview";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Attachment Preview";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AttachmentPreview_FormClosing);
            this.Load += new System.EventHandler(this.AttachmentPreview_Load);
            this.Shown += new System.EventHandler(this.AttachmentPreview_Shown);
            this.ResumeLayout(false);
        }
        #endregion
        #endregion
    }
}
