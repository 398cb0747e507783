/*
 * Displays one mail message in a WinForms user control: a header table of path, date, sender,
 * recipients, subject, tags and attachments sits above a body shown either in a highlighting rich
 * text box or in a web browser. A host fills it by calling AssignValues, AddValue, AddBody,
 * AddAttachment and AddTags, and answers three events that supply attachment bytes, fallback
 * preview data and tag descriptions on demand. Double-clicking an attachment label writes its
 * bytes into the static preview folder and opens the AttachmentPreview dialog; afterwards Excel
 * workbooks from that folder are closed and the file is deleted. Theme, preview options and the
 * preview folder are static, so every instance shares them, and they must be set before the
 * control loads; ResetMailControl clears the fields between messages.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Collections.Specialized;
using System.Security.Permissions;
using System.Reflection;
using System.Text.RegularExpressions;
using SelriVel.UI.MailPreview.Forms;
using GalneVan.Tools;
using System.Diagnostics;
using Logger;

namespace SelriVel.UI.MailPreview
{
    /// <summary>
    /// When user double-clicks on the attachment name it shows the preview of the attachment.
    /// </summary>
    public class MailControl : UserControl
    {
        #region Members
        /// <summary>
        /// Host callback that turns an attachment's identifier into its raw bytes.
        /// btnAttachment_Click passes the label's Tag and treats a null result as a cue to ask
        /// EventGetPreviewData instead, while btnOpen_Click passes the combo box's display text and
        /// simply stops on null.
        /// </summary>
        public delegate byte[] GetAttachmentData(object SelectedAttachmentTag);
        public event GetAttachmentData EventGetSelectedAttachmentData;
        /// <summary>
        /// Static, so each call of the two-argument constructor replaces the list for every
        /// MailControl in the process.
        /// </summary>
        public static ListDictionary m_objSupportedExtention;
        /// <summary>
        /// Folder that receives attachment files before preview; it is static and shared by all
        /// instances. btnAttachment_Click refuses to preview when it is null or empty,
        /// KillExcelWorkBookInstances compares workbook directories against it by exact string, and
        /// the cleanup in btnAttachment_Click empties files in its immediate subfolders.
        /// </summary>
        public static string m_strPreViewFolderPath;
        /// <summary>
        /// this while be use when we want to save mail or attachment
        /// </summary>
        public byte[] m_Attachmentbyte = null;
        /// <summary>
        /// Source name passed to every LogError call so log entries can be traced to this control.
        /// </summary>
        public const string CLASS_NAME = "MailControl";
        /// <summary>
        /// HighLightRichTextBox reads only the length of this array, to wrap its counter; the
        /// colours actually painted come from each token's objColor.
        /// </summary>
        public Color[] colorHighlightSequence = new Color[] { Color.Yellow, Color.LightGreen, Color.Orange, Color.LightCyan };
        /// <summary>
        /// Identifier of the displayed mail, stored by AssignValues.
        /// </summary>
        internal object SelectedMailTag = null;
        /// <summary>
        /// Height restored for header row 6, the tag row, when tags are switched on. It equals the
        /// 29-pixel height the designer gives that row, so switching tags off and on returns the
        /// layout to its initial state.
        /// </summary>
        private int TAG_COLUMN_HEIGHT = 29;
        /// <summary>
        /// Path last given to AddBody(string). The Home button navigates back to it, and
        /// isHomeBtnVisible compares the browser's local path against it to decide whether the user
        /// has left the mail.
        /// </summary>
        internal string m_FilePath = null;
        /// <summary>
        /// Set false by the Home button click; webBrowser_Body_Navigating uses it together with
        /// m_OriginalUrlString to reset the recorded URL on the navigation that follows.
        /// </summary>
        internal bool m_isBtnHomeVisible = true;
        /// <summary>
        /// URL of the last page reached away from the mail file, recorded in
        /// webBrowser_Body_DocumentCompleted; "about:blank" means none has been recorded.
        /// </summary>
        internal string m_OriginalUrlString = "about:blank";
        /// <summary>
        /// Backing field for Visiblity_MailHeaderBCC.
        /// </summary>
        private bool m_visiblityOfBCC = true;
        /// <summary>
        /// Text of the attachment label last double-clicked; PreviewByObject falls back to it when
        /// the preview object carries no embedded file name.
        /// </summary>
        public string attachment_name = string.Empty;
        /// <summary>
        /// Plain subject box built by AddValue for subjects without tokens. It is removed from
        /// pnlSubjectValue before each rebuild and by ResetMailControl, so at most one is attached
        /// at a time.
        /// </summary>
        private System.Windows.Forms.RichTextBox richTextbox = null;
        #endregion

        #region Properties

        /// <summary>
        /// Static pass-through to the shared field in MessageClass, so the image path applies to
        /// every control and to any other code reading that field.
        /// </summary>
        public static string Image_NoPreviewAvailableFilePath
        {
            get { return MessageClass.str_Image_NoPreviewAvailableFilePath; }
            set { MessageClass.str_Image_NoPreviewAvailableFilePath = value; }
        }
        /// <summary>
        /// Only ListView is declared. MailControl_Load and AssignValues compare the theme against
        /// it, and MailControl_Load sends any other value into the combo-box attachment layout.
        /// </summary>
        public enum AttachmentUITheme
        {
            ListView
        }
        /// <summary>
        /// Selects how AddBody renders. NORMAL and RTF go through HighLightRichTextBox into
        /// richTextBoxBody, as plain text or as RTF markup; HTML goes to the web browser without
        /// highlighting.
        /// </summary>
        public enum BodyType
        {
            NORMAL,
            HTML,
            RTF
        }
        /// <summary>
        /// Instance property backed by the static m_attachmentTheme, so setting it on one control
        /// changes the theme for all. MailControl_Load builds the layout from it once, while
        /// AssignValues and AddAttachment read it on every call.
        /// </summary>
        [Category("AttachmentTheme")]
        [Description("Select theme for showing attachments list(ComboBox or ListView)")]
        public AttachmentUITheme AttachmentTheme { get { return m_attachmentTheme; } set { m_attachmentTheme = value; } }

        /// <summary>
        /// yes wires double-click preview on attachment labels and shows btnOpen in the combo
        /// layout; no leaves the labels inert and hides btnOpen.
        /// </summary>
        public enum PreviewAttachment
        {
            yes,
            no
        }
        /// <summary>
        /// Backed by static m_attachPreview, so the choice is shared by every instance.
        /// </summary>
        [Category("ShowAttachmentPreview")]
        [Description("Select yes if you want to show the preview of selected attachment")]
        public PreviewAttachment ShowAttachmentPreview { get { return m_attachPreview; } set { m_attachPreview = value; } }

        /// <summary>
        /// Passed straight to AttachmentPreview to choose which control renders the attachment.
        /// </summary>
        public enum PreviewAttachmentInControl
        {
            WebBrowser,
            ActivexControl
        }
        /// <summary>
        /// Backed by static m_PreviewAttachmentInControl and shared by all instances.
        /// </summary>
        [Description("Specify whether you want to show attachment preview in webBrowser or activex control")]
        [Category("ShowAttachmentPreviewInControl")]
        public PreviewAttachmentInControl ShowAttachmentPreviewInControl { get { return m_PreviewAttachmentInControl; } set { m_PreviewAttachmentInControl = value; } }
        /// <summary>
        /// Fallback callback raised when EventGetSelectedAttachmentData returns null. A returned
        /// _PreviewObject is shown through PreviewByObject; otherwise _Content is used as the
        /// attachment bytes.
        /// </summary>
        public delegate Event_Attachment_ReturnParams GetPreviewAttacmentData(Event_Attachment_InputParams pInputParams);
        public event GetPreviewAttacmentData EventGetPreviewData;

        /// <summary>
        /// Callback raised by a tag double-click. It receives the tag text and the mail tag stored
        /// on the label and returns the entries shown in the TagDescriptions dialog; a null result
        /// shows nothing.
        /// </summary>
        public delegate Dictionary<String, String> GetTagDescription(String TagName,Object MailID);
        
        public event GetTagDescription EventGetTagDescription;

        /// <summary>
        /// Static defaults: ListView layout, web browser previews, and preview enabled.
        /// </summary>
        public static AttachmentUITheme m_attachmentTheme = AttachmentUITheme.ListView;
        public static PreviewAttachmentInControl m_PreviewAttachmentInControl = PreviewAttachmentInControl.WebBrowser;
        public static PreviewAttachment m_attachPreview = PreviewAttachment.yes;
        /// <summary>
        /// Writes the shared MessageClass.UseTag flag and immediately resizes header row 6 through
        /// SetTagControl. MailControl_Load also reads the flag, so the setting reaches other code
        /// that uses MessageClass.
        /// </summary>
        [Category("ShowTagListInControl")]
        [Description("Specify whether you want to show Tag List in mail control")]
        public bool ShowTagListInControl
        {
            get
            {
                return MessageClass.UseTag;
            }
            set
            {
                MessageClass.UseTag = value;
                SetTagControl();
            }
        }

        /// <summary>
        /// Hiding sets only Height on row 4, which works because the designer made that row
        /// Absolute. Showing replaces the style with a fresh Absolute 22-pixel row, the designer's
        /// height for header rows. Exceptions are logged rather than thrown.
        /// </summary>
        public bool Visiblity_MailHeaderBCC
        {
            get
            {
                return m_visiblityOfBCC;
            }
            set
            {
                try
                {
                    m_visiblityOfBCC = value;
                    lblHeader_bcc.Visible = value;
                    lblBccColon.Visible = value;
                    richTextBoxBCC.Visible = value;
                    if (!value)
                    {
                        tableLayout_Header.RowStyles[4].Height = 0;
                        tableLayout_Header.Update();
                    }
                    else
                    {
                        tableLayout_Header.RowStyles[4] = new RowStyle(SizeType.Absolute, 22F);
                    }
                }
                catch (Exception Ex)
                {
                    MessageClass.m_objLogFile.LogError(CLASS_NAME, "Visiblity_MailHeaderBCC", Ex);
                }
            }
        }
        #endregion

        #region Construction
        /// <summary>
        /// Leaves the static preview folder and extension list as they were, so attachment preview
        /// works only if an earlier constructor call or other code has set the folder.
        /// </summary>
        public MailControl()
        {
            try
            {
                init();
            }
            catch (Exception ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, "constructor", ex);
            }
        }
        /// <summary>
        /// Builds the UI first, then overwrites the static folder and extension list for every
        /// MailControl; if init throws, the statics are not set.
        /// </summary>
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        public MailControl(string p_strPreviewFolderPath, ListDictionary p_SuppoertedExtentionPath)
        {
            try
            {
                init();

                MailControl.m_strPreViewFolderPath = p_strPreviewFolderPath;
                MailControl.m_objSupportedExtention = p_SuppoertedExtentionPath;
            }
            catch (Exception ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, "constructor", ex);
            }
        }
        /// <summary>
        /// InitializeComponent must run first because every later line touches controls it creates.
        /// Both tool strips then get the borderless renderer, script errors in the body browser are
        /// suppressed, and the label texts are replaced with localized strings.
        /// </summary>
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        private void init()
        {
            InitializeComponent();
            flowLayout_AttachmentsList.HorizontalScroll.Enabled = false;
            toolStripAttachmentsList.Visible = true;
            toolStripAttachmentsList.Renderer = new BorderlessToolStripRenderer();
            toolStrip_Tag.Visible = true;
            toolStrip_Tag.Renderer = new BorderlessToolStripRenderer();
            if(webBrowser_Body != null)
            {
                webBrowser_Body.ScriptErrorsSuppressed = true;
            }
            initLocalizationStrings();
        }
        #endregion

        #region Localization routine
        /// <summary>
        /// Overwrites the designer's English header captions with strings looked up by fixed keys;
        /// it runs at construction and again on every language change.
        /// </summary>
        private void initLocalizationStrings()
        {
            lblHeader_Attachment.Text = MessageClass.m_resourceFetcher.GetString("MAILCONTROL_LBLHEADER_ATTACHMENT");
            lblHeader_bcc.Text = MessageClass.m_resourceFetcher.GetString("MAILCONTROL_LBLHEADER_BCC");
            lblHeader_CC.Text = MessageClass.m_resourceFetcher.GetString("MAILCONTROL_LBLHEADER_CC");
            lblHeader_DateTime.Text = MessageClass.m_resourceFetcher.GetString("MAILCONTROL_LBLHEADER_DATETIME");
            lblHeader_From.Text = MessageClass.m_resourceFetcher.GetString("MAILCONTROL_LBLHEADER_FROM");
            lblHeader_Subject.Text = MessageClass.m_resourceFetcher.GetString("MAILCONTROL_LBLHEADER_SUBJECT");
            lblHeader_To.Text = MessageClass.m_resourceFetcher.GetString("MAILCONTROL_LBLHEADER_TO");
            lbl_Header_Tag.Text = MessageClass.m_resourceFetcher.GetString("MAILCONTROL_LBLHEADER_TAGLIST");
            label_Path.Text = MessageClass.m_resourceFetcher.GetString("MAILCONTROL_LBLHEADER_FOLDER_PATH");
        }

        /// <summary>
        /// Signature used to re-enter OnLanguageChanged on the UI thread.
        /// </summary>
        internal delegate void delegate_LanguageChanged(string p_language);
        /// <summary>
        /// When called from a worker thread, it marshals itself onto the control's thread with a
        /// blocking Invoke and returns, so the body below only ever runs on the UI thread. The
        /// language is stored before the captions are reloaded, so the reload happens after the
        /// switch.
        /// </summary>
        public void OnLanguageChanged(string p_language)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    Invoke(new delegate_LanguageChanged(OnLanguageChanged), new Object[]{p_language});
                    return;
                }
                ResourceMapper.SelectedLanguage= p_language;
                initLocalizationStrings();
            }
            catch (Exception ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, "OnLanguageChanged", ex);
            }
        }
        #endregion

        /// <summary>
        /// Handles the Open button of the combo-box layout. It requires a selected item, fetches
        /// the bytes by the item's display text, writes them under the preview folder and opens the
        /// preview, which deletes the file afterwards.
        /// </summary>
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        private void btnOpen_Click(object sender, EventArgs e)
        {
            FileStream fsOpenOrSave = null;
            try
            {
                if (comboBox_Attachments.SelectedItem == null)
                {
                    SysUtil.ShowAlert(MessageClass.CompanyName, MessageClass.AppName, "Please select the attachment.", Choice.Ok, IconType.Info);
                    return;
                }
                if (EventGetSelectedAttachmentData != null)
                {
                    byte[] AttachmentData = EventGetSelectedAttachmentData(comboBox_Attachments.SelectedItem.ToString());
                    if (AttachmentData == null)
                    {
                        return;
                    }
                    // Directory.CreateDirectory on a null folder throws and lands in the outer
                    // catch, so nothing is previewed in that case.
                    string PathToSaveAttachment = m_strPreViewFolderPath;
                    if (!Directory.Exists(PathToSaveAttachment))
                    {
                        Directory.CreateDirectory(PathToSaveAttachment);
                    }
                    try
                    {
                        // The file is always named "Attachment" plus the original extension and is
                        // opened with FileMode.Create, so a previous file is overwritten; for
                        // example, folder "C:\P" and item "report.xlsx" give
                        // "C:\P\Attachment.xlsx". A write failure is logged and the preview is
                        // still opened on that path.
                        string FileExtention = Path.GetExtension(comboBox_Attachments.SelectedItem.ToString());
                        PathToSaveAttachment = PathToSaveAttachment + "\\Attachment" + FileExtention;
                        FileStream fs = new FileStream(PathToSaveAttachment, FileMode.Create);
                        fs.Write(AttachmentData, 0, AttachmentData.Length);
                        fs.Close();
                    }
                    catch (Exception Eb)
                    {
                        MessageClass.m_objLogFile.LogError(CLASS_NAME, "btnOpen_Click", "While saving attachment to file system", Eb);
                    }
                    finally
                    {
                        AttachmentData = null;
                    }
                    // true asks ShowAttachmentPrevieww to remove the file once the dialog closes.
                    ShowAttachmentPrevieww(comboBox_Attachments.SelectedItem.ToString(), PathToSaveAttachment, true);
                }
            }
            catch (Exception Ex1)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, "btnOpen_Click", Ex1);
            }
            finally
            {
                if (fsOpenOrSave != null)
                {
                    fsOpenOrSave.Close();
                    fsOpenOrSave = null;
                }
            }
        }
        
        #region SHOW_ATTACHMENT_PREVIEW_COMBOBOX_IMPLELEMNTATION

        /// <summary>
        /// Marshal.GetActiveObject looks up a running Excel instance in the running object table.
        /// When none is registered it throws COMException, which is turned into null so callers can
        /// skip cleanup.
        /// </summary>
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        public Microsoft.Office.Interop.Excel.Application TryGetExistingExcelApplication()
        {
            try
            {
                object xlApp = System.Runtime.InteropServices.Marshal.GetActiveObject("Excel.Application");
                return (Microsoft.Office.Interop.Excel.Application )xlApp;
            }
            catch (COMException)
            {
                return null;
            }
        }

        /// <summary>
        /// Shows the preview modally, so execution continues only after the dialog closes; the
        /// dialog is then disposed before any file work.
        /// </summary>
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        internal void ShowAttachmentPrevieww(string AttachmentName, string AttachmentPath, bool DeleteAttachmentFromFileSystemAfterPreview)
        {
            AttachmentPreview objAttachmentPreview = null;
            try
            {
                objAttachmentPreview = new AttachmentPreview(AttachmentName, AttachmentPath, m_PreviewAttachmentInControl, m_Attachmentbyte);
                objAttachmentPreview.ShowDialog();

                if (objAttachmentPreview != null)
                {
                    objAttachmentPreview.Dispose();
                    objAttachmentPreview = null;
                }

                // The order matters. Workbooks opened from the preview folder are closed first so
                // Excel releases the file, the two GC calls let finalizers release COM wrappers
                // and handles held by the disposed dialog, and only then is the file deleted. A
                // deletion that still fails is logged, leaving the file for the cleanup in
                // btnAttachment_Click or for RenameFileWithNewName to step around.
                if (DeleteAttachmentFromFileSystemAfterPreview)
                {
                    KillExcelWorkBookInstances();
                 
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    File.Delete(AttachmentPath);
                }
            }
            catch (Exception Ef)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, "ShowAttachmentPreview", Ef);
            }
            finally
            {
                objAttachmentPreview = null;
            }
        }

        /// <summary>
        /// Fallback used when closing workbooks fails: kills every process named EXCEL on the
        /// machine, not only those started for a preview. ProcessName carries no ".exe", so the
        /// comparison is exact and case-sensitive.
        /// </summary>
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        public void KillExcelInstanceIfWorkBookZFailure()
        {
            try
            {
                Process[] ps = Process.GetProcesses();
                foreach (var item in ps)
                {
                    if (item.ProcessName.ToString().Equals("EXCEL"))
                    {
                        item.Kill();
                    }
                }
            }

            catch (Exception Ef)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, "ShowAttachmentPreview", Ef);
            }
        }    
        /// <summary>
        /// Attaches to a running Excel instance, if any, and closes each workbook whose directory
        /// is exactly the preview folder, with SaveChanges set to true. Any exception during
        /// enumeration or closing falls back to killing all Excel processes.
        /// </summary>
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        public void KillExcelWorkBookInstances()
        {
            try
            {
                var xlApp = TryGetExistingExcelApplication();
                if (xlApp != null)
                {
                    //CLEANUP
                    object misValue = System.Reflection.Missing.Value;
                    //FIND EXISTING INSTANCE.
                    Microsoft.Office.Interop.Excel.Workbooks workBooks = ((Microsoft.Office.Interop.Excel.Application)xlApp).Workbooks;
                    GC.Collect();
                    foreach (Microsoft.Office.Interop.Excel.Workbook pWorkBook in workBooks)
                    {
                        string filePath = pWorkBook.FullName;
                        // A workbook that was never saved has a FullName with no backslash, such
                        // as "Book1", so it is skipped.
                        var i = filePath.LastIndexOf("\\");
                        if (i < 0)
                            continue;
                        // Example: "C:\P\Attachment.xlsx" yields "C:\P", which matches a preview
                        // folder of "C:\P" but not "C:\P\" or "c:\p", because Equals compares
                        // ordinally and case-sensitively.
                        string nextFilePath = filePath.Substring(0, i);
                        // and unload only workbooks, that have been opened by OUR application
                        if (nextFilePath.Equals(m_strPreViewFolderPath))
                        {
                            ((Microsoft.Office.Interop.Excel._Workbook)pWorkBook).Close(true, misValue, misValue);

                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                KillExcelInstanceIfWorkBookZFailure();
                MessageClass.m_objLogFile.LogError(CLASS_NAME, "KillExcelWorkBookInstances", Ex);
            }
        }
  
        /// <summary>
        /// Kills every Excel, Word and PowerPoint process on the machine. The catch sits outside
        /// the loop, so the first failure, such as access denied on one process, stops the loop and
        /// leaves the later processes running.
        /// </summary>
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        public void KillAllRelatedSubProcesses()
        {
            try
            {
                Process[] ps = Process.GetProcesses();
                foreach (var item in ps)
                {
                    if (item.ProcessName.ToString().Equals("EXCEL"))
                    {
                        item.Kill();
                    }
                    if (item.ProcessName.Equals("WINWORD"))
                    {
                        item.Kill();
                    }
                    if (item.ProcessName.Equals("POWERPNT"))
                    {
                        item.Kill();
                    }
                }
            }

            catch (Exception)
            {
            }
        }
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        public void KillExcelInstance()
        {
        }

        #endregion

        /// <summary>
        /// Runs when the control is first loaded. Three separate try blocks keep a missing or
        /// unreadable configuration from blocking the layout setup in the last block.
        /// </summary>
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        private void MailControl_Load(object sender, EventArgs e)
        {
            try
            {
                if (webBrowser_Body != null)
                {
                    webBrowser_Body.ScriptErrorsSuppressed = true;
                }
                // The setting is read again for the emptiness test. A null or empty value, or an
                // exception from the configuration system, leaves the fixed fallback company name
                // in MessageClass.
                MessageClass.CompanyName = ConfigurationManager.AppSettings["CompanyName"];

                if (String.IsNullOrEmpty(ConfigurationManager.AppSettings["CompanyName"]))
                {
                    MessageClass.CompanyName = "PrinoVex";
                }

                // Collapses the tag row when tags are off, the same sizing SetTagControl applies.
                if (!MessageClass.UseTag)
                {
                    tableLayout_Header.RowStyles[6].SizeType = SizeType.Absolute;
                    tableLayout_Header.RowStyles[6].Height = 0;
                }
                this.richTextBox_FolderPath.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Underline, GraphicsUnit.Point, 0);

            }
            catch (Exception a)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, "MailControl_Load", "key 'CompanyName' could not be found i  app.config", a);
                MessageClass.CompanyName = "PrinoVex";
            }
            try
            {
                // The product name falls back to "Mail Preview" when the key is absent or blank;
                // on an exception, AppName keeps whatever it held before.
                MessageClass.AppName = ConfigurationManager.AppSettings["Product"];

                if (String.IsNullOrEmpty(MessageClass.AppName))
                {
                    MessageClass.AppName = "Mail Preview";
                }
            }
            catch (Exception b)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, "MailControl_Load", "key 'AppName' could not be found in app.config", b);
            }

            try
            {
                // ListView layout: the flow panel is shown and the combo panel hidden. Calling the
                // fill method with null adds nothing; labels come later from AddAttachment or
                // AssignValues.
                if (m_attachmentTheme == AttachmentUITheme.ListView)
                {
                    pnlComboBoxAttachmentsList.Visible = false;
                    flowLayout_AttachmentsList.Visible = true;
                    FillFlowLayoutWithAtttachmentsName(null);
                    flowLayout_AttachmentsList.AutoScroll = true;
                    flowLayout_AttachmentsList.HorizontalScroll.Visible = false;
                    flowLayout_AttachmentsList.VerticalScroll.Visible = true;
                    flowLayout_AttachmentsList.Dock = DockStyle.Fill;
                    if (!MessageClass.UseTag)
                    {
                        flowLayout_TagList.Visible = true;
                        flowLayout_TagList.AutoScroll = true;
                        flowLayout_TagList.HorizontalScroll.Visible = false;
                        flowLayout_TagList.VerticalScroll.Visible = true;
                        flowLayout_TagList.Dock = DockStyle.Fill;
                    }
                }
                else
                {
                    // Combo-box layout: the combo is cleared, and btnOpen appears only when
                    // preview is enabled.
                    flowLayout_AttachmentsList.Visible = false;
                    pnlComboBoxAttachmentsList.Visible = true;
                    pnlComboBoxAttachmentsList.Dock = DockStyle.Fill;
                    FillComboBoxWithAttachmentNames(null);

                    if (m_attachPreview == PreviewAttachment.no)
                    {
                        btnOpen.Visible = false;
                    }
                    else
                    {
                        btnOpen.Visible = true;
                    }
                }
            }
            catch (Exception Ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, "MailControl_Load", Ex);
            }
        }

        /// <summary>
        /// Both branches force row 6 to Absolute sizing so that the Height value is honoured: 0
        /// hides the tag row, and TAG_COLUMN_HEIGHT shows it.
        /// </summary>
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        private void SetTagControl()
        {
            try
            {
                if (!MessageClass.UseTag)
                {
                    tableLayout_Header.RowStyles[6].SizeType = SizeType.Absolute;
                    tableLayout_Header.RowStyles[6].Height = 0;
                }
                else
                {
                    tableLayout_Header.RowStyles[6].SizeType = SizeType.Absolute;
                    tableLayout_Header.RowStyles[6].Height = TAG_COLUMN_HEIGHT;
                }
            }
            catch (Exception Ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, " == SetTagControl ", Ex);
            }

        }
     
        /// <summary>
        /// Builds a new flow-layout ToolStrip with one icon label per non-empty name and appends it
        /// to flowLayout_AttachmentsList. Null or empty input adds nothing, and each call adds
        /// another strip without removing earlier ones. The labels carry no Tag, so a double-click
        /// asks the host for data with a null identifier.
        /// </summary>
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        internal void FillFlowLayoutWithAtttachmentsName(String[] AttachmentNames)
        {
            try
            {
                if ((AttachmentNames != null) && (AttachmentNames.Length != 0))
                {
                    ToolStrip toolStrip = new ToolStrip();
                    ToolStripLabel toolStripLabel = null;
                    toolStrip.AutoSize = true;
                    toolStrip.LayoutStyle = ToolStripLayoutStyle.Flow;

                    for (int i = 0; i < AttachmentNames.Length; i++)
                    {
                        // Per-item try: when GetIcon returns null, ToBitmap throws and only that
                        // name is skipped.
                        try
                        {
                            if (!String.IsNullOrEmpty(AttachmentNames[i]))
                            {
                                if (m_attachPreview == PreviewAttachment.yes)
                                {
                                    toolStripLabel = new ToolStripLabel();
                                    toolStripLabel.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                                    // The icon folder is the "Icons" subfolder next to the
                                    // executing assembly; the trailing backslash is needed because
                                    // GetIcon appends file names to it directly.
                                    toolStripLabel.Image = GetIcon(AttachmentNames[i], Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Icons\\").ToBitmap();
                                    toolStripLabel.TextImageRelation = TextImageRelation.ImageBeforeText;
                                    toolStripLabel.Text = AttachmentNames[i];
                                    toolStripLabel.AutoSize = true;
                                    toolStripLabel.DoubleClickEnabled = true;
                                    toolStripLabel.DoubleClick += new EventHandler(Attachment_DoubleClick);
                                    toolStrip.Items.Add(toolStripLabel);
                                }
                                else if (m_attachPreview == PreviewAttachment.no)
                                {
                                    toolStripLabel = new ToolStripLabel();
                                    toolStripLabel.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                                    toolStripLabel.Image = GetIcon(AttachmentNames[i], Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Icons\\").ToBitmap();
                                    toolStripLabel.TextImageRelation = TextImageRelation.ImageBeforeText;
                                    toolStripLabel.Text = AttachmentNames[i];
                                    toolStripLabel.AutoSize = true;
                                    toolStrip.Items.Add(toolStripLabel);
                                }
                            }
                        }
                        catch (Exception Ex1)
                        {
                            MessageClass.m_objLogFile.LogError(CLASS_NAME, "FillTableLayoutWithAtttachmentsName", Ex1);
                        }
                    }
                    flowLayout_AttachmentsList.Controls.Add(toolStrip);
                    flowLayout_AttachmentsList.Dock = DockStyle.Fill;
                }
            }
            catch (Exception Ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, "FillTableLayoutWithAtttachmentsName", Ex);
            }
        }
        /// <summary>
        /// Routes a double-click on an attachment label into the shared preview path.
        /// </summary>
        private void Attachment_DoubleClick(object sender,EventArgs e)
        {
            btnAttachment_Click(sender, e);
        }
        /// <summary>
        /// Public entry to the same preview path for callers outside the control, with its own
        /// logging.
        /// </summary>
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        public void AttachmentPreview_Click(object sender, EventArgs e)
        {
            try
            {
                btnAttachment_Click(sender, e);
            }
            catch(Exception Ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, "AttachmentPreview", Ex);
            }
        }

        /// <summary>
        /// Main preview path for attachment labels; it only reacts when the sender's runtime type
        /// is exactly ToolStripLabel. Bytes come from EventGetSelectedAttachmentData, or from
        /// EventGetPreviewData when that returns null. The bytes are then written to a free file
        /// name in the preview folder, previewed and deleted. The finally block runs on every exit,
        /// including the early returns.
        /// </summary>
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        private void btnAttachment_Click(object sender, EventArgs e)
        {
            string strFileName = string.Empty;
            AttachmentPreview objAttachmentPreview = null;
            try
            {
                Type controlType = sender.GetType();
                string strType = controlType.ToString();
                if (strType == "System.Windows.Forms.ToolStripLabel")
                {
                    ToolStripLabel btn = (ToolStripLabel)sender;
                    string attachmentName = btn.Text;
                    // Remembered for PreviewByObject, which uses it when the preview object has no
                    // embedded file name.
                    attachment_name = btn.Text;
                    if (EventGetSelectedAttachmentData != null)
                    {
                        byte[] attachment = EventGetSelectedAttachmentData(btn.Tag);
                        if (attachment == null)
                        {
                            if (EventGetPreviewData != null)
                            {
                                Event_Attachment_InputParams inPutParam = null;
                                Event_Attachment_ReturnParams ReturnParam = null;
                                try
                                {
                                    inPutParam = new Event_Attachment_InputParams();
                                    inPutParam._SelectedAttachmentTag = btn.Tag;
                                    ReturnParam = EventGetPreviewData(inPutParam);
                                    if (ReturnParam == null && ReturnParam._PreviewObject == null && ReturnParam._Content == null)
                                    {
                                        objAttachmentPreview = new AttachmentPreview(attachmentName, null, m_PreviewAttachmentInControl, null);
                                        objAttachmentPreview.ShowDialog();
                                    }
                                    else
                                    {
                                        // A preview object takes priority over content bytes: it
                                        // is shown directly and nothing is written to disk.
                                        if (ReturnParam._PreviewObject != null)
                                        {
                                            PreviewByObject(ReturnParam);
                                            return;
                                        }

                                        attachment = ReturnParam._Content;
                                    }
                                    
                                }
                                catch (Exception)
                                { }
                            }

                            // With no bytes from either callback, the dialog opens without a file
                            // or bytes, and the method returns before any file is written.
                            if (attachment == null)
                            {
                                objAttachmentPreview = new AttachmentPreview(attachmentName, null, m_PreviewAttachmentInControl, null);
                                objAttachmentPreview.ShowDialog();
                                return;
                            }
                          
                        }
                        // Without a preview folder nothing can be written, so the attempt is
                        // logged and abandoned.
                        if (String.IsNullOrEmpty(m_strPreViewFolderPath))
                        {
                            MessageClass.m_objLogFile.LogError(CLASS_NAME, "btn_Click", "PreView Folder Path is Empth");
                            return;
                        }

                        string PathToSaveAttachment = m_strPreViewFolderPath;
                        if (!Directory.Exists(PathToSaveAttachment))
                        {
                            Directory.CreateDirectory(PathToSaveAttachment);
                        }

                        // The extension is everything from the last dot, so "q3.report.xlsx" gives
                        // ".xlsx". A name with no dot becomes the whole extension, so "README"
                        // produces a file called "AttachmentREADME".
                        string ext = attachmentName;
                        if (ext.Contains("."))
                        {
                            ext = ext.Substring(ext.LastIndexOf('.'));
                        }
                        else
                        {
                            ext = attachmentName;
                        }
                        string FileExtention = ext;
                        // Case-insensitive remapping: ".EML" becomes ".mht" and ".log" becomes
                        // ".txt", and the saved file carries the new extension.
                        if (FileExtention.ToLower() == ".eml")
                        {
                            FileExtention = ".mht";
                        }

                        if (FileExtention.ToLower().Equals(".log"))
                        {
                            FileExtention = ".txt";
                        }

                        PathToSaveAttachment = PathToSaveAttachment + "\\Attachment" + FileExtention;

                        // When the default name is taken, for instance because an earlier deletion
                        // failed, RenameFileWithNewName supplies the first free numbered name.
                        // With Attachment.pdf and Attachment0.pdf present, the file becomes
                        // Attachment1.pdf.
                        if (File.Exists(PathToSaveAttachment))
                        {
                            PathToSaveAttachment = string.Empty;
                            RenameFileWithNewName("Attachment", ref strFileName, m_strPreViewFolderPath, FileExtention);
                            PathToSaveAttachment = m_strPreViewFolderPath + "\\" + strFileName + FileExtention;
                        }

                        // FileMode.Create truncates any existing file. The stream is closed before
                        // the preview so the viewer can open the file, and the bytes are kept in
                        // m_Attachmentbyte for the dialog.
                        FileStream fs = new FileStream(PathToSaveAttachment, FileMode.Create);
                        fs.Write(attachment, 0, attachment.Length);
                        fs.Close();
                        m_Attachmentbyte = attachment;
                        attachment = null;
                        ShowAttachmentPrevieww(attachmentName, PathToSaveAttachment, true);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, "btn_Click", ex);
            }
            finally
            {
                // Cleanup deletes the files inside each immediate subfolder of the preview folder,
                // but not files at its top level or at deeper levels; each failed deletion is
                // ignored. A null folder makes Directory.Exists return false, which skips the
                // cleanup.
                if (Directory.Exists(m_strPreViewFolderPath))
                {
                    string[] SubFolders= Directory.GetDirectories(m_strPreViewFolderPath);
                    foreach (var item in SubFolders)
                    {
                        string[] Files = Directory.GetFiles(item, "*.*");
                        try
                        {
                            if (Files != null && Files.Length > 0)
                            {
                                for (int i = 0; i < Files.Length; i++)
                                {
                                    try
                                    {
                                        if (Files[i] != null)
                                        {
                                            File.Delete(Files[i]);
                                        }
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                objAttachmentPreview = null;
            }
        }

        /// <summary>
        /// Shows a host-supplied preview object. The dialog name is read by reflection from an
        /// EmbededFileName string property when the object has one; an empty value falls back to
        /// the last clicked label text, and a missing property leaves the name as the parameters
        /// object was created. Objects whose runtime type name differs from the one compared below
        /// reach the dialog as null parameters.
        /// </summary>
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        private void PreviewByObject(Event_Attachment_ReturnParams returnParams)
        {
            AttachmentPreview objAttachmentPreview = null;
            attachmentPreviewParams objattachmentPreviewParams = null;
            try
            {
                objattachmentPreviewParams = new attachmentPreviewParams();
                objattachmentPreviewParams._PreviewAttchmentObject = returnParams._PreviewObject;

                 try
                {//get Attachment FileName
                    if (string.IsNullOrEmpty(objattachmentPreviewParams._SelectedAttachmentName))
                    {
                        Type objtype = returnParams._PreviewObject.GetType();
                        // GetProperty returns null when the type has no public property of that
                        // name, so such objects skip naming; a property of another type makes the
                        // string cast throw, which is logged.
                        PropertyInfo objpropinfo = objtype.GetProperty("EmbededFileName");
                        if (objpropinfo != null)
                        {
                            string tAttmentname = (string)objpropinfo.GetValue(returnParams._PreviewObject, null);
                            if (!string.IsNullOrEmpty(tAttmentname))
                                objattachmentPreviewParams._SelectedAttachmentName = tAttmentname;
                            else
                            {
                                objattachmentPreviewParams._SelectedAttachmentName = attachment_name;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageClass.m_objLogFile.LogError(CLASS_NAME, " ===> PreviewByObject at the time of getting properties ", ex);
                }
                // The comparison is by full type name string, so only that exact type keeps its
                // parameters, not a subclass.
                if (objattachmentPreviewParams._PreviewAttchmentObject.GetType().ToString() != "TORTEZA.SysMessagingItems.Mail")
                {
                    objattachmentPreviewParams = null;
                }
                
                objAttachmentPreview = new AttachmentPreview(objattachmentPreviewParams);
                objAttachmentPreview.ShowDialog();
            }
            catch (Exception Ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, " ===> PreviewByObject ", Ex);
            }
        }
        /// <summary>
        /// Tries "Attachment0", "Attachment1" and so on with the given extension until no such file
        /// exists in the folder, then writes that base name to f_fileName. Example: old name
        /// "Attachment" and extension ".pdf", with Attachment0.pdf present, yields "Attachment1".
        /// If File.Exists throws, f_fileName keeps its incoming value.
        /// </summary>
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        private void RenameFileWithNewName(string f_oldFileName, ref string f_fileName, string p_previewFolderPath, string f_fileExtention)
        {
            int i = 0;
            string tFileNameWithoutExtention = String.Empty;
            try
            {
                do
                {
                    tFileNameWithoutExtention = f_oldFileName;
                    tFileNameWithoutExtention = tFileNameWithoutExtention + i;
                    i++;
                }
                while (File.Exists(p_previewFolderPath + "\\" + tFileNameWithoutExtention + f_fileExtention));
                f_fileName = tFileNameWithoutExtention;
            }
            catch (Exception ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, "RenameFileWithNewName", ex);
            }
            finally
            {
                p_previewFolderPath = null; f_oldFileName = null; tFileNameWithoutExtention = null;
            }
        }

        /// <summary>
        /// Rebuilds the combo list: it always clears first, then adds each non-null, non-empty name
        /// in order; null or empty input leaves the list empty.
        /// </summary>
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        internal void FillComboBoxWithAttachmentNames(String[] AttachmentNames)
        {
            try
            {
                try
                {
                    comboBox_Attachments.Items.Clear();
                }
                catch (Exception)
                {
                }
                if ((AttachmentNames != null) && (AttachmentNames.Length != 0))
                {
                    for (int i = 0; i < AttachmentNames.Length; i++)
                    {
                        try
                        {
                            if (!String.IsNullOrEmpty(AttachmentNames[i]))
                            {
                                comboBox_Attachments.Items.Add(AttachmentNames[i]);
                            }
                        }
                        catch (Exception Ex1)
                        {
                            MessageClass.m_objLogFile.LogError(CLASS_NAME, "FillComboBoxWithAttachmentNames", "for", Ex1);
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, "FillComboBoxWithAttachmentNames", Ex);
            }
        }

        /// <summary>
        /// Gets the shell's small icon for a file name's extension. It keeps an empty template file
        /// "Archiving.C" in the icon folder and copies it to "Archiving" plus the extension, for
        /// example "Archiving.docx", so that SHGetFileInfo can be pointed at an existing file; the
        /// copies persist and are reused. A name without a dot uses "Archiving.". If the shell call
        /// fills no handle, hIcon stays zero, Icon.FromHandle throws and null is returned, so
        /// callers must expect null.
        /// </summary>
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        private Icon GetIcon(string fileName, string PathToStoreIcons)
        {
            Icon sysicon;
            Helper.SHFILEINFO shinfo = new Helper.SHFILEINFO();
            String ext = null;
            SHGFI flags = SHGFI.Icon | SHGFI.SmallIcon;

            string dirPath = PathToStoreIcons;
            DirectoryInfo dir = new DirectoryInfo(dirPath);
            if (!dir.Exists)
                dir.Create();
            FileInfo file = new FileInfo(dirPath + "Archiving.C");
            if (!file.Exists)
            {
                FileStream t = file.Create();
                t.Close();
            }
            
            try
            {
                string ext1 = fileName;
                if(ext1.Contains(".")){
                 ext = fileName.Substring(fileName.LastIndexOf('.'));
                }
                else{
                   ext = ".";
                }
                if(!File.Exists(dirPath + "Archiving" + ext))
                {   File.Copy(dirPath + "Archiving.C", dirPath + "Archiving" + ext);
                    
                }
                Helper.SHGetFileInfo(dirPath + "Archiving" + ext, 0, out shinfo,
                       (uint)Marshal.SizeOf(shinfo), flags);
            }
            catch (Exception)
            {
            }

            try
            {
                sysicon = Icon.FromHandle(shinfo.hIcon);
                return sysicon;
            }
            catch
            {
                sysicon = null;
                return null;
            }
        }
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        private void exLabel5_Click(object sender, EventArgs e)
        {

        }

        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        private void pnlSubjectVal_Paint(object sender, PaintEventArgs e)
        {

        }
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        private void pnlHeader_Paint(object sender, PaintEventArgs e)
        {

        }
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        private void pnlComboBoxAttachmentsList_Paint(object sender, PaintEventArgs e)
        {

        }
        /// <summary>
        /// Only clears the shared copy-done flag in MessageClass.
        /// </summary>
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        internal void showProcess()
        {
            try
            {
                MessageClass.obj_isCopyDone = false;
            }

            catch (Exception ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, "showProcess", ex);
            }
        }

        /// <summary>
        /// Fills the header in one call. Sender, recipients, subject and date go straight into
        /// their boxes without highlighting, the body is loaded into the browser as HTML, and the
        /// mail tag is stored. Attachment names are added only in the ListView theme; BCC, folder
        /// path and tags are left untouched.
        /// </summary>
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        public void AssignValues(string From, string To, string CC, string Subject, string SentOn, string Body, String[] AttachmentNames,Object MailTag)
        {
            try
            {
                richTextBoxFrom.Text = From;
                txtTo.Text = To;
                txtCC.Text = CC;
                txtSubj.Text = Subject;
                lblSentOn.Text = SentOn;
                if(webBrowser_Body != null) webBrowser_Body.DocumentText = Body;
                SelectedMailTag = MailTag;
                if (m_attachmentTheme == AttachmentUITheme.ListView)
                {
                    FillFlowLayoutWithAtttachmentsName(AttachmentNames);
                }
            }
            catch (Exception Ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, "AssignValues", Ex);
            }
            finally { 
                MailTag = null;
                Body = null;
            }
        }

        /// <summary>
        /// Plain-text overload; RTF input must use the four-argument form.
        /// </summary>
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        private void HighLightRichTextBox(ref Tarro.Windows.Forms.RichTextBox p_objRichTextBox, string Value, HighlightTokens[] tokens)
        {
            HighLightRichTextBox(ref p_objRichTextBox, Value, tokens, false);
        }

         /// <summary>
         /// Hides the box while its content is replaced and clears earlier highlighting. When
         /// tokens are given, it reloads the value, collects a SelectionIndex for each match and
         /// applies them all in one Highlight call. A null or empty token array leaves the text
         /// unhighlighted.
         /// </summary>
         [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
         private void HighLightRichTextBox(ref Tarro.Windows.Forms.RichTextBox p_objRichTextBox, string p_Value, HighlightTokens[] tokens,bool blIsRTFScript)
         {
             try
             {
                 p_objRichTextBox.Visible = false;
                 if (blIsRTFScript)
                     p_objRichTextBox.Rtf = p_Value;
                 else
                     p_objRichTextBox.Text = p_Value;


                 int i = 0;
                 //// Make everything back is white before highlighting else previously highlighted test will get highlighted.
                 p_objRichTextBox.DeselectAll();
                 p_objRichTextBox.ScrollToStart();
                 p_objRichTextBox.SelectionBackColor = Color.White;
                 p_objRichTextBox.ClearBackColor(true);

                 //// Highlight text.
                 if (tokens != null && tokens.Length > 0)
                 {
                     if (blIsRTFScript)
                         p_objRichTextBox.Rtf = p_Value;
                     else
                         p_objRichTextBox.Text = p_Value;
                     List<Tarro.Windows.Forms.SelectionIndex> backupHighlights = new List<Tarro.Windows.Forms.SelectionIndex>();
                     List<Tarro.Windows.Forms.SelectionIndex> highlight = new List<Tarro.Windows.Forms.SelectionIndex>();

                     //// Highlight text.
                     for (int k = 0; k < tokens.Length; k++)
                     {
                         // Surrounding double quotes of a phrase token are removed, so
                         // "\"quarterly report\"" is searched as quarterly report.
                         string value = tokens[k].value.Trim(new char[] { '"' }); ;

                         // Proximity, stem, fuzzy and unspecified searches are highlighted as
                         // plain substrings. This happens only when the template is None or
                         // Contains and the text, lower-cased and trimmed of spaces, contains the
                         // token; other templates with these modes produce no highlight.
                         if ((tokens[k].objSearchMode == SearchMode.None) || (tokens[k].objSearchMode == SearchMode.ProximitySearch) || (tokens[k].objSearchMode == SearchMode.StemSearch) || tokens[k].objSearchMode == SearchMode.FuzzySearch)
                         {
                             if ((tokens[k].objRegexTemplate == RegularExpressionTemplate.None) || (tokens[k].objRegexTemplate == RegularExpressionTemplate.Contains))
                             {
                                 if (p_objRichTextBox.Text.ToLower().Trim(new char[] { ' ' }).Contains(value.ToLower().Trim(new char[] { ' ' })))
                                 {
                                     if (i >= colorHighlightSequence.Length)
                                         i = 0;
                                     p_objRichTextBox.Highlight(value, tokens[k].objColor, false, false, ref highlight, true);
                                 }
                             }
                         }
                         else
                         {
                             //Get selection index
                             try
                             {
                                 int selectionStart = -1;
                                 int selectionLength = -1;
                                 // Regular-expression searches with StartsWith or EndsWith record
                                 // only the first match; with None or Contains, every match is
                                 // recorded. Wildcard tokens are also run verbatim as regular
                                 // expressions, and any other mode contributes nothing. A bad
                                 // pattern is logged and only that token is skipped.
                                 if (tokens[k].objSearchMode == SearchMode.RegularExpressionSearch)
                                 {
                                     if ((tokens[k].objRegexTemplate != RegularExpressionTemplate.None) 
                                         && (tokens[k].objRegexTemplate != RegularExpressionTemplate.Contains))
                                     {
                                         GetSelectionIndex(p_objRichTextBox.Text, value, tokens[k].objRegexTemplate, out selectionStart, out selectionLength);
                                         if (selectionStart != -1)
                                         {
                                             Tarro.Windows.Forms.SelectionIndex objSelectionIndex = new Tarro.Windows.Forms.SelectionIndex(selectionStart, selectionLength, tokens[k].objColor);
                                             highlight.Add(objSelectionIndex);
                                         }
                                     }
                                     else
                                     {
                                         List<Tarro.Windows.Forms.SelectionIndex> tSelectionIndexes = null;
                                         GetSelectionIndexes(p_objRichTextBox.Text, value, tokens[k].objColor, out tSelectionIndexes);
                                         if ((tSelectionIndexes != null) && (tSelectionIndexes.Count>0))
                                         {
                                             highlight.AddRange(tSelectionIndexes);
                                         }
                                     }
                                 }
                                 else if(tokens[k].objSearchMode == SearchMode.WildcardSearch)
                                 {
                                     List<Tarro.Windows.Forms.SelectionIndex> tSelectionIndexes = null;
                                     GetSelectionIndexes(p_objRichTextBox.Text, value, tokens[k].objColor, out tSelectionIndexes);
                                     if ((tSelectionIndexes != null) && (tSelectionIndexes.Count > 0))
                                     {
                                         highlight.AddRange(tSelectionIndexes);
                                     }
                                 }
                             }
                             catch (Exception Ed)
                             {
                                 MessageClass.m_objLogFile.LogError(CLASS_NAME, "HighLightRichTextBox", Ed);
                             }
                         }
                         
                     }
                     try
                     {
                         //now add original index to the existing list elements
                         highlight.AddRange(backupHighlights);
                         // Backgrounds are reset once more before the collected ranges are painted
                         // together in one call. Errors here are swallowed so the box is still
                         // made visible.
                         p_objRichTextBox.SelectionBackColor = Color.White;
                         p_objRichTextBox.ClearBackColor(true);
                         p_objRichTextBox.Highlight(highlight);
                     }
                     catch (Exception)
                     { 
                     }
                    backupHighlights = null;
                 }
                 // Skipped when an exception reaches the outer catch, in which case the box stays
                 // hidden.
                 p_objRichTextBox.Visible = true;
             }
             catch (Exception Ex)
             {
                 MessageClass.m_objLogFile.LogError(CLASS_NAME, "HighLightRichTextBox", Ex);
             }
        }

        /// <summary>
        /// Finds the first case-insensitive match of a token shaped by the template. [^\w] matches
        /// one non-word character, so StartsWith builds "^[^\w]*token" and EndsWith builds
        /// "token[^\w]*$". Example: for text "  Re: plan", token "Re" and StartsWith, the match is
        /// at 0 with length 4 and covers the leading spaces. The token is inserted unescaped, so
        /// regex metacharacters in it take effect.
        /// </summary>
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        private void GetSelectionIndex(string Text, string Token,RegularExpressionTemplate objTemplate ,out int StartIndex, out int EndIndex)
        {
            string FunctionName = "GetSelectionIndex";
            string tRegExpToMatch = null;
            // -1 in both outputs means no match. They stay -1 when the token is empty, the pattern
            // is invalid, or the template is none of the handled ones, because Regex.Match then
            // throws and the exception is logged.
            StartIndex = -1;
            EndIndex = -1;
            string tPattern = "[^\\w]";
                
            try
            {
                if (!string.IsNullOrEmpty(Token))
                {
                    if (objTemplate == RegularExpressionTemplate.StartsWith)
                    {
                        tRegExpToMatch = "^" + tPattern + "*" + Token;
                    }
                    else if (objTemplate == RegularExpressionTemplate.EndsWith)
                    {
                        tRegExpToMatch = Token + tPattern + "*$";
                    }
                    else if(objTemplate == RegularExpressionTemplate.Contains || objTemplate == RegularExpressionTemplate.None)
                    {
                        tRegExpToMatch = Token;
                    }
                    Match objMatch = Regex.Match(Text, tRegExpToMatch, RegexOptions.IgnoreCase);
                        if (objMatch != null && objMatch.Success)
                        {
                            string Value = objMatch.Value;
                            StartIndex = objMatch.Index;
                            // The second output receives the match length, which the caller passes
                            // to SelectionIndex as a length.
                            EndIndex = Value.Length;
                        }
                }
            }
            catch (Exception Ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, FunctionName, Ex);
            }
            finally
            {
                Text = null; Token = null; FunctionName = null;
            }
        }

        /// <summary>
        /// Returns every case-insensitive match of the token, used unescaped as a pattern, as a
        /// SelectionIndex with the given colour. The list is never null: an empty token or an
        /// invalid pattern yields an empty list. A pattern that can match nothing, such as "a*",
        /// produces zero-length entries.
        /// </summary>
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        private void GetSelectionIndexes(string Text, string Token,System.Drawing.Color color, out List<Tarro.Windows.Forms.SelectionIndex> selectionIndexes)
        {
            string FunctionName = "GetSelectionIndexes";
            string tRegExpToMatch = null;
            selectionIndexes = new List<Tarro.Windows.Forms.SelectionIndex>();
            try
            {
                if (!string.IsNullOrEmpty(Token))
                {
                    tRegExpToMatch = Token;
                    MatchCollection objMatchCollection = Regex.Matches(Text, tRegExpToMatch, RegexOptions.IgnoreCase);
                    foreach (Match objMatch in objMatchCollection)
                        {
                            string Value = objMatch.Value;
                            Tarro.Windows.Forms.SelectionIndex objSelectionIndex = new Tarro.Windows.Forms.SelectionIndex(objMatch.Index, Value.Length, color);
                            selectionIndexes.Add(objSelectionIndex);
                        }
                }
            }
            catch (Exception Ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, FunctionName, Ex);
            }
            finally
            {
                Text = null; Token = null; FunctionName = null;
            }
        }

        /// <summary>
        /// Copies the original value into the ref output whatever its length; a null original
        /// leaves the output as it was.
        /// </summary>
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        public void CheckLengthOfValue(ref string p_strFinalTrimedString, string p_strOriginalValue)
        {
            if (p_strOriginalValue == null)
                return;
            if (p_strOriginalValue.Length > 54)
            {
                p_strFinalTrimedString = p_strOriginalValue;
            }
            else
            {
                p_strFinalTrimedString = p_strOriginalValue;
            }

        }

        /// <summary>
        /// Replaces each listed punctuation character with a space, so "a+b(c)" becomes "a b c ". A
        /// null input makes each Replace throw inside the loop's try, so null is returned.
        /// </summary>
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        private string removeSpecialChars_forStandardAnalyzer(string p_stringToAdd)
        {
            string strFinalString = string.Empty;
            char[] c = new char[] { '\\', '+', '-', '!', '(', ')', ':', '^', '[', ']', '{', '}', '~', '*', '?', '#', '.',',' };

            try
            {
                strFinalString = p_stringToAdd;
                foreach (char rChar in c)
                {
                    try
                    {
                        strFinalString = strFinalString.Replace(rChar, ' ');
                    }
                    catch (Exception) { continue; }
                }
            }
            catch (Exception Ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, "removeSpecialChars_forStandardAnalyzer", Ex);
            }
            finally { c = null; }

            return strFinalString;
        }
        /// <summary>
        /// Adds one attachment label in the ListView theme only; in the combo theme nothing is
        /// added. Trailing NUL characters are trimmed, so "a.pdf\0\0" shows as "a.pdf". The Tag is
        /// the identifier later passed to EventGetSelectedAttachmentData, and the background is
        /// either the given highlight colour or the header's default colour. A null value or a
        /// missing icon throws before the label is added, and the exception is logged.
        /// </summary>
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        public void AddAttachment(string Value, object Tag,bool blHighlight,Color p_objColor)
        {
            try
            {
                if (Value.EndsWith("\0")) Value = Value.TrimEnd('\0');

                if (m_attachmentTheme == AttachmentUITheme.ListView)
                {
                    ToolStripLabel objToolStripLabel = new ToolStripLabel();
                    if(blHighlight)
                        objToolStripLabel.BackColor = p_objColor;
                    else
                        objToolStripLabel.BackColor = Color.FromArgb(190, 218, 255);
                    objToolStripLabel.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                    objToolStripLabel.Image = GetIcon(Value, Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Icons\\").ToBitmap();
                    objToolStripLabel.TextImageRelation = TextImageRelation.ImageBeforeText;
                    objToolStripLabel.Text = Value;
                    objToolStripLabel.AutoSize = true;
                    objToolStripLabel.Tag = Tag;
                    objToolStripLabel.DoubleClickEnabled = true;
                    toolStripAttachmentsList.Items.Add(objToolStripLabel);
                    // DoubleClickEnabled is set either way, but the preview handler is attached
                    // only when previews are enabled.
                    if (m_attachPreview == PreviewAttachment.yes)
                    {
                        objToolStripLabel.DoubleClick += Attachment_DoubleClick;
                    }
                    objToolStripLabel = null;
                }
                flowLayout_AttachmentsList.Dock = DockStyle.Fill;
            }
            catch (Exception Ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, "AssignValues", Ex);
            }
            finally { 
                Tag = null;
            }
        }
        /// <summary>
        /// THIS WILL RESET ALL THE FIELDS
        /// </summary>
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        public void ResetMailControl()
        {
            // Clears the header fields, the body boxes, the attachment labels in
            // toolStripAttachmentsList and the tags, detaches the plain subject box, and switches
            // the body back to the browser. Strips added by FillFlowLayoutWithAtttachmentsName,
            // BCC visibility and folder-path visibility are not changed.
            string FunctionName = "ResetMainControl";
            
            try
            {
                txtTo.Text = null;
                txtCC.Text = null;
                richTextBoxBCC.Text = null;
                txtSubj.Text = null;
                lblSentOn.Text =null;
                webBrowser_Body.DocumentText = null;
                richTextBoxFrom.Text = null;
                richTextBoxBody.Text =  null;
                txtTo.Text = null;
                richTextBox_FolderPath.Text = null;



                txtCC.Text = "";
                richTextBoxBCC.Text = "";
                txtSubj.Text = "";
                lblSentOn.Text = "";
                this.webBrowser_Body.DocumentText = "";
                richTextBoxFrom.Text = "";
                this.richTextBoxBody.Text = "";
                toolStripAttachmentsList.Items.Clear();
                pnlSubjectValue.Controls.Remove(richTextbox);
                toolStrip_Tag.Items.Clear();

                richTextBoxBody.Visible = false;
                webBrowser_Body.Visible = true;
            }
            catch (Exception Ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, FunctionName, Ex);
            }
        }
        /// <summary>
        /// Selects the header field AddValue writes to; the trailing numbers are the members'
        /// integer values.
        /// </summary>
        public enum AttributeName
        {
            TO,    //0    
            FROM,  //1
            CC,    //2
            BCC,   //3
            SUBJECT, //4
            SENT_DATE, //5
            FolderPath //6
        }
        /// <summary>
        /// Writes one header field, highlighting the given tokens and setting the field's tooltip
        /// to the value. A null value for TO throws on the first line and is logged; SENT_DATE and
        /// FolderPath skip highlighting.
        /// </summary>
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        public void AddValue(AttributeName type, string Value, HighlightTokens[] tokens)
        { 
            string FunctionName = "AddValue";
            try
            {
                switch (type)
                {
                    #region To

                    case AttributeName.TO:
                        // Empty angle-bracket pairs are stripped, so "Ann <>; Bob" becomes "Ann ;
                        // Bob".
                        if (Value.Contains("<>"))
                            Value = Value.Replace("<>", "");
                        HighLightRichTextBox(ref txtTo, Value, tokens);

                        //anyway as of even not showing the alert message, set the tooltip for richtextbox , so that it shows the value when on mouse hover
                            if(Value!=null &&  Value.Length>4000)
                            {
                                // Only the tooltip text is shortened: the box already holds the
                                // full value, while the tooltip gets the first 3999 characters
                                // when the value exceeds 4000.
                                Value = Value.Substring(0, 3999);
                            }  

                        ToolTipForMailDetails.SetToolTip(txtTo, Value);

                        break;

                    #endregion To

                    #region CC
                    case AttributeName.CC:
                        HighLightRichTextBox(ref txtCC, Value, tokens);
                        ToolTipForMailDetails.SetToolTip(txtCC, Value);
                        break;

                    #endregion CC

                    #region Subject

                    case AttributeName.SUBJECT:

                        // Without tokens, a fresh plain RichTextBox replaces txtSubj inside
                        // pnlSubjectValue; with tokens, txtSubj is shown again and highlighted.
                        // The previous plain box is removed in both cases, so switching back and
                        // forth leaves only one subject display.
                        if (tokens == null || tokens.Length == 0)
                        {
                            try
                            {
                                pnlSubjectValue.Controls.Remove(richTextbox);
                            }
                            catch (Exception)
                            {
                            }
                            richTextbox = new System.Windows.Forms.RichTextBox();
                            richTextbox.Dock = System.Windows.Forms.DockStyle.Fill;
                            richTextbox.BorderStyle = BorderStyle.None;
                            richTextbox.Margin = new Padding(0, 0, 0, 0);
                            richTextbox.ReadOnly = true;
                            richTextbox.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
                            richTextbox.TabIndex = 9;
                            richTextbox.WordWrap = true;
                            richTextbox.Multiline = true;
                            richTextbox.BackColor = Color.FromArgb(190, 218, 255);
                            txtSubj.Visible = false;
                            richTextbox.Visible = true;
                            richTextbox.Text = Value;
                            ToolTipForMailDetails.SetToolTip(richTextbox, Value);
                            pnlSubjectValue.Controls.Add(richTextbox);
                        }
                        else
                        {
                            txtSubj.Visible = true;
                            try
                            {
                                pnlSubjectValue.Controls.Remove(richTextbox);
                            }
                            catch (Exception)
                            {
                            }

                            HighLightRichTextBox(ref txtSubj, Value, tokens);
                            ToolTipForMailDetails.SetToolTip(txtSubj, Value);
                        }
                        

                        break;                    

                    #endregion Subject

                    #region BCC

                    case AttributeName.BCC:
                        HighLightRichTextBox(ref richTextBoxBCC, Value, tokens);
                        ToolTipForMailDetails.SetToolTip(richTextBoxBCC, Value);
                        break;

                    #endregion BCC

                    #region FROM

                    case AttributeName.FROM:
                        HighLightRichTextBox(ref richTextBoxFrom, Value, tokens);
                        ToolTipForMailDetails.SetToolTip(richTextBoxFrom, Value);
                        break;

                    #endregion FROM

                    #region SENT_DATE
                    case AttributeName.SENT_DATE:

                        lblSentOn.Text = Value;
                        // Only the first token is checked, by exact string equality with the whole
                        // date text; a match colours the label background.
                        if (tokens != null && tokens.Length > 0)
                        if (tokens[0].value == Value)
                            lblSentOn.BackColor = tokens[0].objColor;
                        break;

                    #endregion SENT_DATE

                    #region FolderPath
                    // The folder-path box starts hidden in the designer and becomes visible on the
                    // first value; the underlined font is reapplied each time.
                    case AttributeName.FolderPath:
                        richTextBox_FolderPath.Visible = true;
                        richTextBox_FolderPath.Text = Value;
                        this.richTextBox_FolderPath.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Underline, GraphicsUnit.Point, 0);
                        ToolTipForMailDetails.SetToolTip(richTextBox_FolderPath, Value);
                        break;
                    #endregion FolderPath

                    #region DEFAULT
                    default:
                        break;
                        #endregion DEFAULT
                }

                
            }
            catch (Exception Ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME,FunctionName, Ex);
                
            }
        }

        /// <summary>
        /// For HTML the tokens are ignored and the markup goes into the current browser's
        /// DocumentText. The other two types share the highlighting path and differ only in whether
        /// the value is treated as RTF.
        /// </summary>
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        public void AddBody(string Value, BodyType f_bodyType, HighlightTokens[] tokens)
        {
            string FunctionName = "AddBody";
            try
            {
                switch (f_bodyType)
                {
                    case BodyType.NORMAL:
                        richTextBoxBody.Visible = true;
                        webBrowser_Body.Visible = false;
                        HighLightRichTextBox(ref richTextBoxBody, Value, tokens ,false);
                        break;

                    case BodyType.HTML:
                        richTextBoxBody.Visible = false;
                        webBrowser_Body.Visible = true;
                        webBrowser_Body.DocumentText = Value;
                        break;

                    case BodyType.RTF:
                        richTextBoxBody.Visible = true;
                        webBrowser_Body.Visible = false;
                        HighLightRichTextBox(ref richTextBoxBody, Value, tokens, true);
                        break;
                }
                
            }
            catch (Exception Ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, FunctionName, Ex);
            }
        }
        /// <summary>
        /// Shows a body file by replacing the browser: the old one is removed and disposed, and a
        /// new one is created, wired to the navigation handlers, docked and told to navigate. The
        /// new browser keeps the default AllowNavigation of true, unlike the designer's false, so
        /// links can leave the file and bring up the Home button. m_FilePath is stored before the
        /// try, so the Home button has a target even if setup fails.
        /// </summary>
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        public void AddBody(string FilePath)
        {
            string FunctionName = "AddBody";
            m_FilePath = FilePath;
            try
            {
                richTextBoxBody.Visible = false;


                if (webBrowser_Body != null)
                {
                    if (pnlBodyContents.Controls.Contains(webBrowser_Body))
                        pnlBodyContents.Controls.Remove(webBrowser_Body);
                    webBrowser_Body.Dispose();
                }
                webBrowser_Body = new WebBrowser();
                webBrowser_Body.ScriptErrorsSuppressed = true;
                webBrowser_Body.Dock = DockStyle.Fill;
                
                webBrowser_Body.Navigated += new WebBrowserNavigatedEventHandler(webBrowser_Body_Navigated);
                webBrowser_Body.Navigating += new WebBrowserNavigatingEventHandler(webBrowser_Body_Navigating);
                webBrowser_Body.Visible = true;
                pnlBodyContents.Controls.Add(webBrowser_Body);

                webBrowser_Body.Navigate(FilePath);
                webBrowser_Body.IsWebBrowserContextMenuEnabled = false;
                webBrowser_Body.AllowWebBrowserDrop = false;
                webBrowser_Body.Refresh();
            }
            catch (Exception Ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, FunctionName, Ex);
            }
        }
        /// <summary>
        /// After the Home button has been used and a foreign URL had been recorded, the first
        /// navigation that follows clears that record and re-arms the flag.
        /// </summary>
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        private void webBrowser_Body_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            if (!m_isBtnHomeVisible && m_OriginalUrlString != "about:blank")
            {
                m_OriginalUrlString = "about:blank";
                m_isBtnHomeVisible = true;
            }
        }

        /// <summary>
        /// Wired only after the first Navigated event. It re-enables the control, then shows the
        /// Home button and records the URL when the loaded document is neither the mail file nor
        /// about:blank. Example: with m_FilePath "C:\m\a.htm", following a link to another page
        /// gives a different LocalPath, so the button appears.
        /// </summary>
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        private void webBrowser_Body_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            this.Enabled = true;
            if(this.isHomeBtnVisible())
            {
                if(this.webBrowser_Body.Document.Url.OriginalString != null)
                {
                    m_OriginalUrlString = this.webBrowser_Body.Document.Url.OriginalString;
                    this.sysHomeBtn.Visible = true;
                }
                else
                {
                    this.sysHomeBtn.Visible = false;
                }
                
            }
        }

        /// <summary>
        /// True only when the loaded document's LocalPath differs from m_FilePath by exact string
        /// and the URL is not about:blank.
        /// </summary>
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        private bool isHomeBtnVisible()
        {
            if (this.webBrowser_Body.Document.Url.LocalPath == m_FilePath)
            {
                return false;
            }
            else  
            {
                if (this.webBrowser_Body.Document.Url.OriginalString != "about:blank") return true;
                else return false;
            }
        }

        /// <summary>
        /// Runs once per subscription: it refreshes, unsubscribes itself and subscribes
        /// DocumentCompleted. As a result, DocumentCompleted is attached once per browser instance
        /// rather than on every navigation.
        /// </summary>
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        private void webBrowser_Body_Navigated(object sender, WebBrowserNavigatedEventArgs e)
        {
            string strFunctionName = "webBrowser_Body_Navigated";
            try
            {
                webBrowser_Body.Refresh();
                webBrowser_Body.Navigated -= webBrowser_Body_Navigated;
                webBrowser_Body.DocumentCompleted += webBrowser_Body_DocumentCompleted;
            }
            catch (Exception Ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME,strFunctionName, Ex.Message);
            }
        }

        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        private void tableLayout_Header_Paint(object sender, PaintEventArgs e)
        {

        }
        /// <summary>
        /// Rebuilds the tag strip. Each tag becomes a coloured label with a tooltip, an optional
        /// tagDes.png icon from the Icons folder and a double-click handler, followed by a
        /// one-space spacer whose back and fore colours match so it reads as a gap. Every tag label
        /// carries the same Tag_Tag, which btnTag_Click passes to the host. A null list throws, and
        /// is logged, after the strip has already been cleared.
        /// </summary>
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        public void AddTags(List<string> P_TagList,object Tag_Tag)
        {
            try
            {
                toolStrip_Tag.Items.Clear();
                flowLayout_TagList.Dock = DockStyle.Fill;

                ToolStripLabel objtoolStripLabel = null;
                ToolStripLabel objtoolStripLabel1 = null;
                System.Drawing.Font tFont = new System.Drawing.Font("Verdana", 10, FontStyle.Regular);//setting font of the tag

                foreach (String Value in P_TagList)
                {
                    objtoolStripLabel = new ToolStripLabel();
                    objtoolStripLabel.BackColor = System.Drawing.Color.Coral;
                    objtoolStripLabel.ForeColor = System.Drawing.ColorTranslator.FromHtml("#FFFFFF");
                    objtoolStripLabel.Font = tFont;

                    objtoolStripLabel.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                    objtoolStripLabel.Text = Value;
                    objtoolStripLabel.AutoSize = true;
                    objtoolStripLabel.Tag = Tag_Tag;
                    objtoolStripLabel.ToolTipText = Value;
                    objtoolStripLabel.TextImageRelation = TextImageRelation.TextBeforeImage;
                    try
                    {
                        // A missing or unreadable icon file is ignored, and the label shows text
                        // only.
                        objtoolStripLabel.Image = Image.FromFile(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Icons", "tagDes.png"));
                    }
                    catch { }
                    objtoolStripLabel.DoubleClickEnabled = true;
                    objtoolStripLabel.DoubleClick += new EventHandler(Tag_DoubleClick);

                    toolStrip_Tag.Items.Add(objtoolStripLabel);

                    objtoolStripLabel1 = new ToolStripLabel();
                    objtoolStripLabel1.BackColor = ColorTranslator.FromHtml("#BEDAFF");
                    objtoolStripLabel1.ForeColor = ColorTranslator.FromHtml("#BEDAFF");
                    objtoolStripLabel1.Visible = true;
                    objtoolStripLabel1.Text = " ";
                    toolStrip_Tag.Items.Add(objtoolStripLabel1);
                }
            }
            catch (Exception Ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, " AddTags ", Ex);
            }
        }

        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        private void flowLayout_TagList_Paint(object sender, PaintEventArgs e)
        {
        }

        /// <summary>
        /// Routes tag double-clicks to btnTag_Click; spacer labels have no handler.
        /// </summary>
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        private void Tag_DoubleClick(object sender, EventArgs e)
        {
            btnTag_Click(sender, e);
        }

                /// <summary>
                /// Returns at once when MessageClass.is64BitBuild reports a 64-bit build.
                /// Otherwise, for a sender of exact type ToolStripLabel, it asks the host for the
                /// tag's descriptions using the label text and its Tag, and shows a non-null result
                /// in a modal TagDescriptions dialog.
                /// </summary>
                [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        private void btnTag_Click(object sender, EventArgs e)
        {
            TagDescriptions objTag = null;
            Dictionary<String, String> tDescriptions = null;
            try
            {
                if (MessageClass.is64BitBuild())
                    return;
                Type controlType = sender.GetType();
                string strType = controlType.ToString();
                if (strType == "System.Windows.Forms.ToolStripLabel")
                {
                    ToolStripLabel btn = (ToolStripLabel)sender;
                    
                    if (EventGetTagDescription != null)
                    {
                        tDescriptions = EventGetTagDescription(btn.Text, btn.Tag);
                        if (tDescriptions != null)
                        {
                            objTag = new TagDescriptions(tDescriptions);
                            objTag.ShowDialog();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, "btnTag_Click", ex);
            }
        }
        private void richSubjectValue_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// click event for Home button; navigates the body back to the mail file
        /// </summary>
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        private void sysHomeBtn_Click(object sender, EventArgs e)
        {
            // Hiding the button and clearing the flag lets webBrowser_Body_Navigating reset the
            // recorded URL during the navigation started below, back to m_FilePath.
            this.sysHomeBtn.Visible = false;
            this.m_isBtnHomeVisible = false;
            webBrowser_Body.Refresh();
            webBrowser_Body.Navigate(m_FilePath);
        }

        /// <summary>
        /// Disposes the rich text boxes explicitly; Dispose calls it before anything else, whatever
        /// the disposing flag.
        /// </summary>
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        private void DisposeMembers()
        {
            richTextBoxBody.Dispose();
            richTextBoxFrom.Dispose();
            txtTo.Dispose();
            txtCC.Dispose();
            richTextBoxBCC.Dispose();
            txtSubj.Dispose();
            richTextBox_FolderPath.Dispose();
        }
        #region Dispose Method

        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        protected override void Dispose(bool disposing)
        {
            DisposeMembers();
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion Dispose Method

        #region Component Designer generated code

        /// <summary>
        /// Builds the layout. The header table has eight rows: 0 path and date, 1 from, 2 to, 3 cc,
        /// 4 bcc, 5 subject, 6 tags and 7 attachments. Code elsewhere sizes rows 4 and 6 by these
        /// indices, so reordering rows here requires updating them. The browser created here has
        /// AllowNavigation off, and the rich text body starts hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ToolTipForMailDetails = new System.Windows.Forms.ToolTip(this.components);
            this.pnlComboBoxAttachmentsList = new System.Windows.Forms.Panel();
            this.btnOpen = new System.Windows.Forms.Button();
            this.comboBox_Attachments = new System.Windows.Forms.ComboBox();
            this.richTextBoxBody = new Tarro.Windows.Forms.RichTextBox();
            this.webBrowser_Body = new System.Windows.Forms.WebBrowser();
            this.tblMain = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayout_Header = new System.Windows.Forms.TableLayoutPanel();
            this.lblHeader_Attachment = new System.Windows.Forms.Label();
            this.lblHeader_Subject = new System.Windows.Forms.Label();
            this.lableTagColon = new System.Windows.Forms.Label();
            this.lbl_Header_Tag = new System.Windows.Forms.Label();
            this.richTextBoxFrom = new Tarro.Windows.Forms.RichTextBox();
            this.txtTo = new Tarro.Windows.Forms.RichTextBox();
            this.txtCC = new Tarro.Windows.Forms.RichTextBox();
            this.richTextBoxBCC = new Tarro.Windows.Forms.RichTextBox();
            this.lblHeader_bcc = new System.Windows.Forms.Label();
            this.lblHeader_CC = new System.Windows.Forms.Label();
            this.lblHeader_To = new System.Windows.Forms.Label();
            this.lblHeader_From = new System.Windows.Forms.Label();
            this.lblSubjectColon = new System.Windows.Forms.Label();
            this.lblBccColon = new System.Windows.Forms.Label();
            this.lblCcColon = new System.Windows.Forms.Label();
            this.lblToColon = new System.Windows.Forms.Label();
            this.lblFromColon = new System.Windows.Forms.Label();
            this.pnlSubjectValue = new System.Windows.Forms.Panel();
            this.txtSubj = new Tarro.Windows.Forms.RichTextBox();
            this.flowLayout_AttachmentsList = new System.Windows.Forms.FlowLayoutPanel();
            this.toolStripAttachmentsList = new System.Windows.Forms.ToolStrip();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.lblAttachmentColon = new System.Windows.Forms.Label();
            this.flowLayout_TagList = new System.Windows.Forms.FlowLayoutPanel();
            this.toolStrip_Tag = new System.Windows.Forms.ToolStrip();
            this.label_Path = new System.Windows.Forms.Label();
            this.richTextBox_FolderPath = new System.Windows.Forms.RichTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tableLayoutPanelDateTime = new System.Windows.Forms.TableLayoutPanel();
            this.lblHeader_DateTime = new System.Windows.Forms.Label();
            this.lblDateTimeColon = new System.Windows.Forms.Label();
            this.lblSentOn = new System.Windows.Forms.Label();
            this.pnlBodyContents = new System.Windows.Forms.Panel();
            this.sysHomeBtn = new GalneVan.Tools.SysButton.SysButton();
            this.pnlComboBoxAttachmentsList.SuspendLayout();
            this.tblMain.SuspendLayout();
            this.tableLayout_Header.SuspendLayout();
            this.pnlSubjectValue.SuspendLayout();
            this.flowLayout_AttachmentsList.SuspendLayout();
            this.flowLayout_TagList.SuspendLayout();
            this.tableLayoutPanelDateTime.SuspendLayout();
            this.pnlBodyContents.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlComboBoxAttachmentsList
            // 
            this.pnlComboBoxAttachmentsList.Controls.Add(this.btnOpen);
            this.pnlComboBoxAttachmentsList.Controls.Add(this.comboBox_Attachments);
            this.pnlComboBoxAttachmentsList.Location = new System.Drawing.Point(471, 39);
            this.pnlComboBoxAttachmentsList.Margin = new System.Windows.Forms.Padding(0);
            this.pnlComboBoxAttachmentsList.Name = "pnlComboBoxAttachmentsList";
            this.pnlComboBoxAttachmentsList.Size = new System.Drawing.Size(290, 31);
            this.pnlComboBoxAttachmentsList.TabIndex = 4;
            this.pnlComboBoxAttachmentsList.Visible = false;
            this.pnlComboBoxAttachmentsList.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlComboBoxAttachmentsList_Paint);
            // 
            // btnOpen
            // 
            this.btnOpen.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOpen.Location = new System.Drawing.Point(210, 3);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(75, 23);
            this.btnOpen.TabIndex = 2;
            this.btnOpen.Text = "Open";
            this.btnOpen.UseVisualStyleBackColor = true;
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // comboBox_Attachments
            // 
            this.comboBox_Attachments.BackColor = System.Drawing.Color.White;
            this.comboBox_Attachments.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Attachments.FormattingEnabled = true;
            this.comboBox_Attachments.Location = new System.Drawing.Point(3, 3);
            this.comboBox_Attachments.Name = "comboBox_Attachments";
            this.comboBox_Attachments.Size = new System.Drawing.Size(201, 21);
            this.comboBox_Attachments.TabIndex = 1;
            // 
            // richTextBoxBody
            // 
            this.richTextBoxBody.BackColor = System.Drawing.Color.White;
            this.richTextBoxBody.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextBoxBody.CausesValidation = false;
            this.richTextBoxBody.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTextBoxBody.Location = new System.Drawing.Point(0, 0);
            this.richTextBoxBody.Margin = new System.Windows.Forms.Padding(0);
            this.richTextBoxBody.Name = "richTextBoxBody";
            this.richTextBoxBody.ReadOnly = true;
            this.richTextBoxBody.Size = new System.Drawing.Size(753, 164);
            this.richTextBoxBody.TabIndex = 7;
            this.richTextBoxBody.Text = "";
            this.richTextBoxBody.Visible = false;
            // 
            // webBrowser_Body
            // 
            this.webBrowser_Body.AllowNavigation = false;
            this.webBrowser_Body.CausesValidation = false;
            this.webBrowser_Body.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser_Body.IsWebBrowserContextMenuEnabled = false;
            this.webBrowser_Body.Location = new System.Drawing.Point(0, 0);
            this.webBrowser_Body.Margin = new System.Windows.Forms.Padding(0);
            this.webBrowser_Body.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser_Body.Name = "webBrowser_Body";
            this.webBrowser_Body.ScriptErrorsSuppressed = true;
            this.webBrowser_Body.Size = new System.Drawing.Size(753, 164);
            this.webBrowser_Body.TabIndex = 8;
            this.webBrowser_Body.WebBrowserShortcutsEnabled = false;
            this.webBrowser_Body.Navigated += new System.Windows.Forms.WebBrowserNavigatedEventHandler(this.webBrowser_Body_Navigated);
            this.webBrowser_Body.Navigating += new System.Windows.Forms.WebBrowserNavigatingEventHandler(this.webBrowser_Body_Navigating);
            // 
            // tblMain
            // 
            this.tblMain.BackColor = System.Drawing.Color.Transparent;
            this.tblMain.ColumnCount = 1;
            this.tblMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblMain.Controls.Add(this.tableLayout_Header, 0, 0);
            this.tblMain.Controls.Add(this.pnlBodyContents, 0, 1);
            this.tblMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblMain.Location = new System.Drawing.Point(0, 0);
            this.tblMain.Margin = new System.Windows.Forms.Padding(0);
            this.tblMain.Name = "tblMain";
            this.tblMain.Padding = new System.Windows.Forms.Padding(1);
            this.tblMain.RowCount = 2;
            this.tblMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 193F));
            this.tblMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblMain.Size = new System.Drawing.Size(755, 359);
            this.tblMain.TabIndex = 2;
            // 
            // tableLayout_Header
            // 
            this.tableLayout_Header.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(218)))), ((int)(((byte)(255)))));
            this.tableLayout_Header.ColumnCount = 4;
            this.tblMain.SetColumnSpan(this.tableLayout_Header, 2);
            this.tableLayout_Header.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 99F));
            this.tableLayout_Header.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayout_Header.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 61.6145F));
            this.tableLayout_Header.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 38.3855F));
            this.tableLayout_Header.Controls.Add(this.lblHeader_Attachment, 0, 7);
            this.tableLayout_Header.Controls.Add(this.lblHeader_Subject, 0, 5);
            this.tableLayout_Header.Controls.Add(this.lableTagColon, 1, 6);
            this.tableLayout_Header.Controls.Add(this.lbl_Header_Tag, 0, 6);
            this.tableLayout_Header.Controls.Add(this.richTextBoxFrom, 2, 1);
            this.tableLayout_Header.Controls.Add(this.txtTo, 2, 2);
            this.tableLayout_Header.Controls.Add(this.txtCC, 2, 3);
            this.tableLayout_Header.Controls.Add(this.richTextBoxBCC, 2, 4);
            this.tableLayout_Header.Controls.Add(this.lblHeader_bcc, 0, 4);
            this.tableLayout_Header.Controls.Add(this.lblHeader_CC, 0, 3);
            this.tableLayout_Header.Controls.Add(this.lblHeader_To, 0, 2);
            this.tableLayout_Header.Controls.Add(this.lblHeader_From, 0, 1);
            this.tableLayout_Header.Controls.Add(this.lblSubjectColon, 1, 5);
            this.tableLayout_Header.Controls.Add(this.lblBccColon, 1, 4);
            this.tableLayout_Header.Controls.Add(this.lblCcColon, 1, 3);
            this.tableLayout_Header.Controls.Add(this.lblToColon, 1, 2);
            this.tableLayout_Header.Controls.Add(this.lblFromColon, 1, 1);
            this.tableLayout_Header.Controls.Add(this.pnlSubjectValue, 2, 5);
            this.tableLayout_Header.Controls.Add(this.flowLayout_AttachmentsList, 2, 7);
            this.tableLayout_Header.Controls.Add(this.lblAttachmentColon, 1, 7);
            this.tableLayout_Header.Controls.Add(this.flowLayout_TagList, 2, 6);
            this.tableLayout_Header.Controls.Add(this.label_Path, 0, 0);
            this.tableLayout_Header.Controls.Add(this.richTextBox_FolderPath, 2, 0);
            this.tableLayout_Header.Controls.Add(this.label1, 1, 0);
            this.tableLayout_Header.Controls.Add(this.tableLayoutPanelDateTime, 3, 0);
            this.tableLayout_Header.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayout_Header.Location = new System.Drawing.Point(1, 1);
            this.tableLayout_Header.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.tableLayout_Header.Name = "tableLayout_Header";
            this.tableLayout_Header.RowCount = 8;
            this.tableLayout_Header.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tableLayout_Header.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tableLayout_Header.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tableLayout_Header.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tableLayout_Header.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tableLayout_Header.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tableLayout_Header.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayout_Header.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayout_Header.Size = new System.Drawing.Size(753, 192);
            this.tableLayout_Header.TabIndex = 1;
            this.tableLayout_Header.Paint += new System.Windows.Forms.PaintEventHandler(this.tableLayout_Header_Paint);
            // 
            // lblHeader_Attachment
            // 
            this.lblHeader_Attachment.AutoSize = true;
            this.lblHeader_Attachment.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblHeader_Attachment.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHeader_Attachment.Location = new System.Drawing.Point(0, 161);
            this.lblHeader_Attachment.Margin = new System.Windows.Forms.Padding(0);
            this.lblHeader_Attachment.Name = "lblHeader_Attachment";
            this.lblHeader_Attachment.Size = new System.Drawing.Size(99, 31);
            this.lblHeader_Attachment.TabIndex = 0;
            this.lblHeader_Attachment.Text = "Attachment(s)";
            // 
            // lblHeader_Subject
            // 
            this.lblHeader_Subject.AutoSize = true;
            this.lblHeader_Subject.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblHeader_Subject.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHeader_Subject.Location = new System.Drawing.Point(0, 110);
            this.lblHeader_Subject.Margin = new System.Windows.Forms.Padding(0);
            this.lblHeader_Subject.Name = "lblHeader_Subject";
            this.lblHeader_Subject.Size = new System.Drawing.Size(99, 22);
            this.lblHeader_Subject.TabIndex = 4;
            this.lblHeader_Subject.Text = "Subject";
            // 
            // lableTagColon
            // 
            this.lableTagColon.AutoSize = true;
            this.lableTagColon.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lableTagColon.Location = new System.Drawing.Point(99, 132);
            this.lableTagColon.Margin = new System.Windows.Forms.Padding(0);
            this.lableTagColon.Name = "lableTagColon";
            this.lableTagColon.Size = new System.Drawing.Size(10, 29);
            this.lableTagColon.TabIndex = 19;
            this.lableTagColon.Text = ":";
            // 
            // lbl_Header_Tag
            // 
            this.lbl_Header_Tag.AutoSize = true;
            this.lbl_Header_Tag.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbl_Header_Tag.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_Header_Tag.Location = new System.Drawing.Point(0, 132);
            this.lbl_Header_Tag.Margin = new System.Windows.Forms.Padding(0);
            this.lbl_Header_Tag.Name = "lbl_Header_Tag";
            this.lbl_Header_Tag.Size = new System.Drawing.Size(99, 29);
            this.lbl_Header_Tag.TabIndex = 18;
            this.lbl_Header_Tag.Text = "Tag";
            // 
            // richTextBoxFrom
            // 
            this.richTextBoxFrom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(218)))), ((int)(((byte)(255)))));
            this.richTextBoxFrom.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tableLayout_Header.SetColumnSpan(this.richTextBoxFrom, 2);
            this.richTextBoxFrom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTextBoxFrom.Location = new System.Drawing.Point(109, 22);
            this.richTextBoxFrom.Margin = new System.Windows.Forms.Padding(0);
            this.richTextBoxFrom.Name = "richTextBoxFrom";
            this.richTextBoxFrom.ReadOnly = true;
            this.richTextBoxFrom.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.richTextBoxFrom.Size = new System.Drawing.Size(644, 22);
            this.richTextBoxFrom.TabIndex = 9;
            this.richTextBoxFrom.Text = "";
            // 
            // txtTo
            // 
            this.txtTo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(218)))), ((int)(((byte)(255)))));
            this.txtTo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tableLayout_Header.SetColumnSpan(this.txtTo, 2);
            this.txtTo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtTo.Location = new System.Drawing.Point(109, 44);
            this.txtTo.Margin = new System.Windows.Forms.Padding(0);
            this.txtTo.Name = "txtTo";
            this.txtTo.ReadOnly = true;
            this.txtTo.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.txtTo.Size = new System.Drawing.Size(644, 22);
            this.txtTo.TabIndex = 14;
            this.txtTo.Text = "";
            // 
            // txtCC
            // 
            this.txtCC.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(218)))), ((int)(((byte)(255)))));
            this.txtCC.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tableLayout_Header.SetColumnSpan(this.txtCC, 2);
            this.txtCC.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtCC.Location = new System.Drawing.Point(109, 66);
            this.txtCC.Margin = new System.Windows.Forms.Padding(0);
            this.txtCC.Name = "txtCC";
            this.txtCC.ReadOnly = true;
            this.txtCC.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.txtCC.Size = new System.Drawing.Size(644, 22);
            this.txtCC.TabIndex = 15;
            this.txtCC.Text = "";
            // 
            // richTextBoxBCC
            // 
            this.richTextBoxBCC.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(218)))), ((int)(((byte)(255)))));
            this.richTextBoxBCC.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tableLayout_Header.SetColumnSpan(this.richTextBoxBCC, 2);
            this.richTextBoxBCC.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTextBoxBCC.Location = new System.Drawing.Point(109, 88);
            this.richTextBoxBCC.Margin = new System.Windows.Forms.Padding(0);
            this.richTextBoxBCC.Name = "richTextBoxBCC";
            this.richTextBoxBCC.ReadOnly = true;
            this.richTextBoxBCC.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.richTextBoxBCC.Size = new System.Drawing.Size(644, 22);
            this.richTextBoxBCC.TabIndex = 15;
            this.richTextBoxBCC.Text = "";
            // 
            // lblHeader_bcc
            // 
            this.lblHeader_bcc.AutoSize = true;
            this.lblHeader_bcc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblHeader_bcc.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHeader_bcc.Location = new System.Drawing.Point(0, 88);
            this.lblHeader_bcc.Margin = new System.Windows.Forms.Padding(0);
            this.lblHeader_bcc.Name = "lblHeader_bcc";
            this.lblHeader_bcc.Size = new System.Drawing.Size(99, 22);
            this.lblHeader_bcc.TabIndex = 0;
            this.lblHeader_bcc.Text = "Bcc";
            // 
            // lblHeader_CC
            // 
            this.lblHeader_CC.AutoSize = true;
            this.lblHeader_CC.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblHeader_CC.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHeader_CC.Location = new System.Drawing.Point(0, 66);
            this.lblHeader_CC.Margin = new System.Windows.Forms.Padding(0);
            this.lblHeader_CC.Name = "lblHeader_CC";
            this.lblHeader_CC.Size = new System.Drawing.Size(99, 22);
            this.lblHeader_CC.TabIndex = 0;
            this.lblHeader_CC.Text = "Cc";
            // 
            // lblHeader_To
            // 
            this.lblHeader_To.AutoSize = true;
            this.lblHeader_To.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblHeader_To.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHeader_To.Location = new System.Drawing.Point(0, 44);
            this.lblHeader_To.Margin = new System.Windows.Forms.Padding(0);
            this.lblHeader_To.Name = "lblHeader_To";
            this.lblHeader_To.Size = new System.Drawing.Size(99, 22);
            this.lblHeader_To.TabIndex = 3;
            this.lblHeader_To.Text = "To";
            // 
            // lblHeader_From
            // 
            this.lblHeader_From.AutoSize = true;
            this.lblHeader_From.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblHeader_From.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHeader_From.Location = new System.Drawing.Point(0, 22);
            this.lblHeader_From.Margin = new System.Windows.Forms.Padding(0);
            this.lblHeader_From.Name = "lblHeader_From";
            this.lblHeader_From.Size = new System.Drawing.Size(99, 22);
            this.lblHeader_From.TabIndex = 4;
            this.lblHeader_From.Text = "From";
            // 
            // lblSubjectColon
            // 
            this.lblSubjectColon.AutoSize = true;
            this.lblSubjectColon.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblSubjectColon.Location = new System.Drawing.Point(99, 110);
            this.lblSubjectColon.Margin = new System.Windows.Forms.Padding(0);
            this.lblSubjectColon.Name = "lblSubjectColon";
            this.lblSubjectColon.Size = new System.Drawing.Size(10, 22);
            this.lblSubjectColon.TabIndex = 1;
            this.lblSubjectColon.Text = ":";
            // 
            // lblBccColon
            // 
            this.lblBccColon.AutoSize = true;
            this.lblBccColon.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblBccColon.Location = new System.Drawing.Point(99, 88);
            this.lblBccColon.Margin = new System.Windows.Forms.Padding(0);
            this.lblBccColon.Name = "lblBccColon";
            this.lblBccColon.Size = new System.Drawing.Size(10, 22);
            this.lblBccColon.TabIndex = 1;
            this.lblBccColon.Text = ":";
            // 
            // lblCcColon
            // 
            this.lblCcColon.AutoSize = true;
            this.lblCcColon.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblCcColon.Location = new System.Drawing.Point(99, 66);
            this.lblCcColon.Margin = new System.Windows.Forms.Padding(0);
            this.lblCcColon.Name = "lblCcColon";
            this.lblCcColon.Size = new System.Drawing.Size(10, 22);
            this.lblCcColon.TabIndex = 1;
            this.lblCcColon.Text = ":";
            // 
            // lblToColon
            // 
            this.lblToColon.AutoSize = true;
            this.lblToColon.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblToColon.Location = new System.Drawing.Point(99, 44);
            this.lblToColon.Margin = new System.Windows.Forms.Padding(0);
            this.lblToColon.Name = "lblToColon";
            this.lblToColon.Size = new System.Drawing.Size(10, 22);
            this.lblToColon.TabIndex = 0;
            this.lblToColon.Text = ":";
            // 
            // lblFromColon
            // 
            this.lblFromColon.AutoSize = true;
            this.lblFromColon.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblFromColon.Location = new System.Drawing.Point(99, 22);
            this.lblFromColon.Margin = new System.Windows.Forms.Padding(0);
            this.lblFromColon.Name = "lblFromColon";
            this.lblFromColon.Size = new System.Drawing.Size(10, 22);
            this.lblFromColon.TabIndex = 1;
            this.lblFromColon.Text = ":";
            // 
            // pnlSubjectValue
            // 
            this.tableLayout_Header.SetColumnSpan(this.pnlSubjectValue, 2);
            this.pnlSubjectValue.Controls.Add(this.txtSubj);
            this.pnlSubjectValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlSubjectValue.Location = new System.Drawing.Point(109, 110);
            this.pnlSubjectValue.Margin = new System.Windows.Forms.Padding(0);
            this.pnlSubjectValue.Name = "pnlSubjectValue";
            this.pnlSubjectValue.Size = new System.Drawing.Size(644, 22);
            this.pnlSubjectValue.TabIndex = 16;
            // 
            // txtSubj
            // 
            this.txtSubj.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(218)))), ((int)(((byte)(255)))));
            this.txtSubj.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtSubj.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtSubj.Location = new System.Drawing.Point(0, 0);
            this.txtSubj.Margin = new System.Windows.Forms.Padding(0);
            this.txtSubj.Name = "txtSubj";
            this.txtSubj.ReadOnly = true;
            this.txtSubj.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.txtSubj.Size = new System.Drawing.Size(644, 22);
            this.txtSubj.TabIndex = 9;
            this.txtSubj.Text = "";
            // 
            // flowLayout_AttachmentsList
            // 
            this.flowLayout_AttachmentsList.AutoScroll = true;
            this.flowLayout_AttachmentsList.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(218)))), ((int)(((byte)(255)))));
            this.tableLayout_Header.SetColumnSpan(this.flowLayout_AttachmentsList, 2);
            this.flowLayout_AttachmentsList.Controls.Add(this.toolStripAttachmentsList);
            this.flowLayout_AttachmentsList.Controls.Add(this.flowLayoutPanel1);
            this.flowLayout_AttachmentsList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayout_AttachmentsList.Location = new System.Drawing.Point(109, 161);
            this.flowLayout_AttachmentsList.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayout_AttachmentsList.Name = "flowLayout_AttachmentsList";
            this.flowLayout_AttachmentsList.Size = new System.Drawing.Size(644, 31);
            this.flowLayout_AttachmentsList.TabIndex = 5;
            // 
            // toolStripAttachmentsList
            // 
            this.toolStripAttachmentsList.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(218)))), ((int)(((byte)(255)))));
            this.toolStripAttachmentsList.GripMargin = new System.Windows.Forms.Padding(0);
            this.toolStripAttachmentsList.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.toolStripAttachmentsList.Location = new System.Drawing.Point(0, 0);
            this.toolStripAttachmentsList.Name = "toolStripAttachmentsList";
            this.toolStripAttachmentsList.Padding = new System.Windows.Forms.Padding(0);
            this.toolStripAttachmentsList.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStripAttachmentsList.Size = new System.Drawing.Size(0, 0);
            this.toolStripAttachmentsList.TabIndex = 0;
            this.toolStripAttachmentsList.Text = "toolStrip2";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoScroll = true;
            this.flowLayoutPanel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(218)))), ((int)(((byte)(255)))));
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(607, 0);
            this.flowLayoutPanel1.TabIndex = 6;
            // 
            // lblAttachmentColon
            // 
            this.lblAttachmentColon.AutoSize = true;
            this.lblAttachmentColon.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblAttachmentColon.Location = new System.Drawing.Point(99, 161);
            this.lblAttachmentColon.Margin = new System.Windows.Forms.Padding(0);
            this.lblAttachmentColon.Name = "lblAttachmentColon";
            this.lblAttachmentColon.Size = new System.Drawing.Size(10, 31);
            this.lblAttachmentColon.TabIndex = 1;
            this.lblAttachmentColon.Text = ":";
            // 
            // flowLayout_TagList
            // 
            this.tableLayout_Header.SetColumnSpan(this.flowLayout_TagList, 2);
            this.flowLayout_TagList.Controls.Add(this.toolStrip_Tag);
            this.flowLayout_TagList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayout_TagList.Location = new System.Drawing.Point(109, 132);
            this.flowLayout_TagList.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayout_TagList.Name = "flowLayout_TagList";
            this.flowLayout_TagList.Size = new System.Drawing.Size(644, 29);
            this.flowLayout_TagList.TabIndex = 17;
            this.flowLayout_TagList.Paint += new System.Windows.Forms.PaintEventHandler(this.flowLayout_TagList_Paint);
            // 
            // toolStrip_Tag
            // 
            this.toolStrip_Tag.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(218)))), ((int)(((byte)(255)))));
            this.toolStrip_Tag.GripMargin = new System.Windows.Forms.Padding(0);
            this.toolStrip_Tag.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.toolStrip_Tag.Location = new System.Drawing.Point(0, 0);
            this.toolStrip_Tag.Name = "toolStrip_Tag";
            this.toolStrip_Tag.Padding = new System.Windows.Forms.Padding(0);
            this.toolStrip_Tag.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip_Tag.Size = new System.Drawing.Size(0, 0);
            this.toolStrip_Tag.TabIndex = 0;
            this.toolStrip_Tag.Text = "toolStrip1";
            // 
            // label_Path
            // 
            this.label_Path.AutoSize = true;
            this.label_Path.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label_Path.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_Path.Location = new System.Drawing.Point(0, 0);
            this.label_Path.Margin = new System.Windows.Forms.Padding(0);
            this.label_Path.Name = "label_Path";
            this.label_Path.Size = new System.Drawing.Size(99, 22);
            this.label_Path.TabIndex = 5;
            this.label_Path.Text = "Path";
            // 
            // richTextBox_FolderPath
            // 
            this.richTextBox_FolderPath.AutoSize = true;
            this.richTextBox_FolderPath.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(218)))), ((int)(((byte)(255)))));
            this.richTextBox_FolderPath.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextBox_FolderPath.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTextBox_FolderPath.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.richTextBox_FolderPath.Location = new System.Drawing.Point(109, 0);
            this.richTextBox_FolderPath.Margin = new System.Windows.Forms.Padding(0);
            this.richTextBox_FolderPath.Multiline = true;
            this.richTextBox_FolderPath.Name = "richTextBox_FolderPath";
            this.richTextBox_FolderPath.ReadOnly = true;
            this.richTextBox_FolderPath.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.richTextBox_FolderPath.Size = new System.Drawing.Size(396, 22);
            this.richTextBox_FolderPath.TabIndex = 23;
            this.richTextBox_FolderPath.Text = "";
            this.richTextBox_FolderPath.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Location = new System.Drawing.Point(99, 0);
            this.label1.Margin = new System.Windows.Forms.Padding(0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(10, 22);
            this.label1.TabIndex = 22;
            this.label1.Text = ":";
            // 
            // tableLayoutPanelDateTime
            // 
            this.tableLayoutPanelDateTime.ColumnCount = 3;
            this.tableLayoutPanelDateTime.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            this.tableLayoutPanelDateTime.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanelDateTime.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanelDateTime.Controls.Add(this.lblHeader_DateTime, 0, 0);
            this.tableLayoutPanelDateTime.Controls.Add(this.lblDateTimeColon, 1, 0);
            this.tableLayoutPanelDateTime.Controls.Add(this.lblSentOn, 2, 0);
            this.tableLayoutPanelDateTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelDateTime.Location = new System.Drawing.Point(505, 0);
            this.tableLayoutPanelDateTime.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanelDateTime.Name = "tableLayoutPanelDateTime";
            this.tableLayoutPanelDateTime.RowCount = 1;
            this.tableLayoutPanelDateTime.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelDateTime.Size = new System.Drawing.Size(248, 22);
            this.tableLayoutPanelDateTime.TabIndex = 9;
            // 
            // lblHeader_DateTime
            // 
            this.lblHeader_DateTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblHeader_DateTime.AutoSize = true;
            this.lblHeader_DateTime.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHeader_DateTime.Location = new System.Drawing.Point(5, 0);
            this.lblHeader_DateTime.Margin = new System.Windows.Forms.Padding(0);
            this.lblHeader_DateTime.Name = "lblHeader_DateTime";
            this.lblHeader_DateTime.Size = new System.Drawing.Size(65, 13);
            this.lblHeader_DateTime.TabIndex = 1;
            this.lblHeader_DateTime.Text = "Date Time";
            // 
            // lblDateTimeColon
            // 
            this.lblDateTimeColon.AutoSize = true;
            this.lblDateTimeColon.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblDateTimeColon.Location = new System.Drawing.Point(70, 0);
            this.lblDateTimeColon.Margin = new System.Windows.Forms.Padding(0);
            this.lblDateTimeColon.Name = "lblDateTimeColon";
            this.lblDateTimeColon.Size = new System.Drawing.Size(10, 22);
            this.lblDateTimeColon.TabIndex = 2;
            this.lblDateTimeColon.Text = ":";
            // 
            // lblSentOn
            // 
            this.lblSentOn.AutoSize = true;
            this.lblSentOn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblSentOn.Location = new System.Drawing.Point(80, 0);
            this.lblSentOn.Margin = new System.Windows.Forms.Padding(0);
            this.lblSentOn.Name = "lblSentOn";
            this.lblSentOn.Size = new System.Drawing.Size(168, 22);
            this.lblSentOn.TabIndex = 2;
            this.lblSentOn.Text = "Sent on";
            // 
            // pnlBodyContents
            // 
            this.pnlBodyContents.BackColor = System.Drawing.SystemColors.Window;
            this.pnlBodyContents.Controls.Add(this.sysHomeBtn);
            this.pnlBodyContents.Controls.Add(this.pnlComboBoxAttachmentsList);
            this.pnlBodyContents.Controls.Add(this.webBrowser_Body);
            this.pnlBodyContents.Controls.Add(this.richTextBoxBody);
            this.pnlBodyContents.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBodyContents.Location = new System.Drawing.Point(1, 194);
            this.pnlBodyContents.Margin = new System.Windows.Forms.Padding(0);
            this.pnlBodyContents.Name = "pnlBodyContents";
            this.pnlBodyContents.Size = new System.Drawing.Size(753, 164);
            this.pnlBodyContents.TabIndex = 2;
            // 
            // sysHomeBtn
            // 
            this.sysHomeBtn.BackColor = System.Drawing.Color.Transparent;
            this.sysHomeBtn.FlatAppearance.BorderSize = 0;
            this.sysHomeBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.sysHomeBtn.Image = global::SelriVel.UI.MailPreview.Properties.Resources.home1;
            this.sysHomeBtn.Location = new System.Drawing.Point(-1, -3);
            this.sysHomeBtn.Name = "sysHomeBtn";
            this.sysHomeBtn.Size = new System.Drawing.Size(75, 29);
            this.sysHomeBtn.TabIndex = 9;
            this.sysHomeBtn.UseVisualStyleBackColor = false;
            this.sysHomeBtn.Visible = false;
            this.sysHomeBtn.Click += new System.EventHandler(this.sysHomeBtn_Click);
            // 
            // MailControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
            this.Controls.Add(this.tblMain);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "MailControl";
            this.Size = new System.Drawing.Size(755, 359);
            this.Load += new System.EventHandler(this.MailControl_Load);
            this.pnlComboBoxAttachmentsList.ResumeLayout(false);
            this.tblMain.ResumeLayout(false);
            this.tableLayout_Header.ResumeLayout(false);
            this.tableLayout_Header.PerformLayout();
            this.pnlSubjectValue.ResumeLayout(false);
            this.flowLayout_AttachmentsList.ResumeLayout(false);
            this.flowLayout_AttachmentsList.PerformLayout();
            this.flowLayout_TagList.ResumeLayout(false);
            this.flowLayout_TagList.PerformLayout();
            this.tableLayoutPanelDateTime.ResumeLayout(false);
            this.tableLayoutPanelDateTime.PerformLayout();
            this.pnlBodyContents.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components = null;
        public System.Windows.Forms.Panel pnlComboBoxAttachmentsList;
        public System.Windows.Forms.Button btnOpen;
        public System.Windows.Forms.ComboBox comboBox_Attachments;
        private Tarro.Windows.Forms.RichTextBox richTextBoxBody;
        /// <summary>
        /// Public and replaced by AddBody(string), so a reference taken earlier can point to a
        /// disposed browser.
        /// </summary>
        public System.Windows.Forms.WebBrowser webBrowser_Body;
        /// <summary>
        /// Shared tooltip that AddValue sets for each header field.
        /// </summary>
        private System.Windows.Forms.ToolTip ToolTipForMailDetails;
        private System.Windows.Forms.TableLayoutPanel tblMain;
        private System.Windows.Forms.Panel pnlBodyContents;
        private System.Windows.Forms.TableLayoutPanel tableLayout_Header;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelDateTime;
        private System.Windows.Forms.Label lblHeader_DateTime;
        private System.Windows.Forms.Label lblDateTimeColon;
        internal System.Windows.Forms.Label lblSentOn;
        private Tarro.Windows.Forms.RichTextBox richTextBoxFrom;
        internal Tarro.Windows.Forms.RichTextBox txtTo;
        internal Tarro.Windows.Forms.RichTextBox txtCC;
        internal Tarro.Windows.Forms.RichTextBox richTextBoxBCC;
        private System.Windows.Forms.Label lblHeader_Attachment;
        private System.Windows.Forms.Label lblHeader_Subject;
        private System.Windows.Forms.Label lblHeader_bcc;
        private System.Windows.Forms.Label lblHeader_CC;
        private System.Windows.Forms.Label lblHeader_To;
        private System.Windows.Forms.Label lblHeader_From;
        private System.Windows.Forms.Label lblSubjectColon;
        private System.Windows.Forms.Label lblBccColon;
        private System.Windows.Forms.Label lblCcColon;
        private System.Windows.Forms.Label lblToColon;
        private System.Windows.Forms.Label lblFromColon;
        private System.Windows.Forms.Label lblAttachmentColon;
        /// <summary>
        /// Hosts toolStripAttachmentsList plus any strips added by
        /// FillFlowLayoutWithAtttachmentsName.
        /// </summary>
        private System.Windows.Forms.FlowLayoutPanel flowLayout_AttachmentsList;
        /// <summary>
        /// Holds the labels added by AddAttachment; ResetMailControl clears it.
        /// </summary>
        private System.Windows.Forms.ToolStrip toolStripAttachmentsList;
        private System.Windows.Forms.Panel pnlSubjectValue;
        /// <summary>
        /// Hidden while AddValue shows the plain subject box in its place.
        /// </summary>
        private Tarro.Windows.Forms.RichTextBox txtSubj;
        private System.Windows.Forms.Label lbl_Header_Tag;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.FlowLayoutPanel flowLayout_TagList;
        private System.Windows.Forms.Label lableTagColon;
        /// <summary>
        /// Holds the tag labels and spacers from AddTags.
        /// </summary>
        private System.Windows.Forms.ToolStrip toolStrip_Tag;
        private System.Windows.Forms.Label label_Path;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Hidden until AddValue receives a FolderPath value.
        /// </summary>
        private System.Windows.Forms.RichTextBox richTextBox_FolderPath;
        /// <summary>
        /// Home button, shown when the body browser has navigated away from the mail file.
        /// </summary>
        private GalneVan.Tools.SysButton.SysButton sysHomeBtn;
    }
}
