/*
 * Runs a chosen set of environment checks for the application and shows each result in a dialog as
 * a row with a pass or fail icon. A constructor builds the controls, stores the Requisite whose
 * flags pick the checks, and runs one of two checkPrerequisite passes. Each check writes its
 * outcome to an m_is... field, and setImage turns that into a row of the shared DataTable,
 * clearing m_isCreateFile when the check failed. After binding, checkStatus shows the first row's
 * details, and grid clicks call it again for the clicked row. Some checks register missing COM
 * components with regsvr32: DSOFramer during the pass, and Redemption from the OK button or the
 * register link. Public flags tell the caller what happened.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using System.Globalization;

using System.Data;
using System.Drawing;
using System.Linq;

using System.IO;
using System.Runtime.InteropServices;
using System.Diagnostics;
using Domino;
using DSOFramer;
using GalneVan.Tools;
using Microsoft.Win32;
using Logger;

namespace GalneVan.Tools.SysPrerequesite
{
    /// <summary>
    /// Prerequsite Class
    /// </summary>
    public class Prerequesite : Form
    {
        #region Private Variables

        /// <summary>
        /// Holds the flags that choose which checks run, plus COMLibPath, CompanyName and
        /// ProductName, which RegisterRedemption reads. It must be assigned before any
        /// checkPrerequisite overload runs, because every check block reads it.
        /// </summary>
        private Requisite m_RequisiteObj;
        /// <summary>
        /// Receives the data of the first value under the Lotus.NotesSession\CurVer class key.
        /// checkNLSXBE switches on this string to pick which interop assembly to load, so the
        /// LotusNotes check has to run before the NLSXBE check, as both passes order them. When it
        /// is null, checkNLSXBE takes its default branch.
        /// </summary>
        private string m_LotusNotesVer;
        private string m_NovellVer;
        private bool m_isAdobeReaderInstalled;
        private bool m_isLotusNotesInstalled;
        /// <summary>
        /// Besides its own grid row, this result gates two later steps: isOutlookConfigured runs
        /// only when it is true, and the OK button registers Redemption only when it is true and
        /// Redemption is not yet registered.
        /// </summary>
        private bool m_isOutlookInstalled;
        private bool m_isNovellInstalled;
        private bool m_isAccessToFileSystem;
        /// <summary>
        /// Set by either isRedemptionRegistered overload and read again by sysButton_Ok_Click and
        /// RegisterRedemption. The no-argument overload leaves it unchanged when COM creation fails
        /// with a message that does not name the CLSID.
        /// </summary>
        private bool m_isRedemptionRegistered;
        /// <summary>
        /// Recorded by isDsoFramerRegistered or RegisterDSOFramer; neither pass adds a grid row for
        /// this result.
        /// </summary>
        private bool m_isDSOFramerRegistered;
        private bool m_isNLSXBE;
        /// <summary>
        /// Has two writers: isOutlookConfigured, which counts profiles in this process, and the
        /// helper-process variant of isRedemptionRegistered, which reads the value from the
        /// helper's second output line.
        /// </summary>
        private bool m_isOutlookConfigured;
        private bool m_is64BitOS;
        private bool m_isFrameWork35;
        private bool m_isOfficeUpgrade;
        private bool m_isAccessToGoogleApps;
        private bool m_IsInternetConnection;
        /// <summary>
        /// Starts true, and setImage clears it whenever it adds a failing row. Nothing in this
        /// class sets it back to true, so once any check has failed it stays false across later
        /// runs on the same instance.
        /// </summary>
        internal bool m_isCreateFile = true;
        /// <summary>
        /// Each checkPrerequisite run rebuilds this table with four columns whose order is relied
        /// on by index: 0 is the name, 1 the icon, 2 the "TRUE"/"FALSE" text and 3 the reason hint.
        /// </summary>
        private DataTable m_prerequisiteDataTable;
        /// <summary>
        /// IntPtr is 8 bytes only in a 64-bit process, so this static, evaluated once per type,
        /// picks the SysWOW64 copy of regsvr32 and enables the Outlook bitness lookup.
        /// </summary>
        private static bool m_Is64BitProcess = IntPtr.Size == 8;
        /// <summary>
        /// Set to true only when in-process Redemption creation fails with a message naming its
        /// CLSID; callers can read it after the dialog closes.
        /// </summary>
        public bool m_isRegistered = false;
        /// <summary>
        /// Set as the first step of the OK handler, so it is true after OK was pressed even if the
        /// registration that follows throws.
        /// </summary>
        public bool m_OkButtonClick = false;

        /// <summary>
        /// Shared by all instances; every LogError call in this class passes "SysAlertMessage"
        /// first and the method name second.
        /// </summary>
        private static ExceptionLogger LogObj = new ExceptionLogger("Prerequesite");
        
        #endregion

        #region Designer Variables

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// setImage uses its images by index: 0 is the pass icon and 1 the fail icon, in the order
        /// InitializeComponent keys them.
        /// </summary>
        private System.Windows.Forms.ImageList imageList1;
        private GalneVan.Tools.SysDataGridView.SysDataGridView PrerequisteDataGridView;
        private GalneVan.Tools.SysPanel.SysPanel sysPanel_Bottom;
        private GalneVan.Tools.SysButton.SysButton sysButton_Ok;
        private GalneVan.Tools.SysPanel.SysPanel sysParent;
        private GalneVan.Tools.SysPanel.SysPanel sysActionPanel;
        /// <summary>
        /// checkStatus hides this link in every case that touches it. When it is shown and clicked,
        /// it runs RegisterRedemption.
        /// </summary>
        private System.Windows.Forms.LinkLabel lblregisterLink;
        internal System.Windows.Forms.Label label4;
        internal System.Windows.Forms.LinkLabel supportLink;
        /// <summary>
        /// The address this link opens is carried in Links[0].LinkData, which checkStatus sets and
        /// ActionLinkLabel_LinkClicked reads.
        /// </summary>
        private System.Windows.Forms.LinkLabel ActionLinkLabel;
        private System.Windows.Forms.Label ActionLabel;
        private System.Windows.Forms.Panel ActionTopPanel;
        private System.Windows.Forms.Label lblDetails;
        private GalneVan.Tools.SysPanel.SysPanel sysPanel_Title;
        private System.Windows.Forms.PictureBox pictureBox1;
        private GalneVan.Tools.SysLabel.SysLabel sysLabel_Title;
        private GalneVan.Tools.SysTableLayout.SysTableLayoutPanel sysTableLayoutPanel1;

        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="Prerequesite"/> class.
        /// </summary>
        public Prerequesite(Requisite ObjRequisite)
        {
            // Any exception from building controls or running checks is logged and swallowed, so
            // the form is still returned to the caller even if setup stopped part-way.
            try
            {
                // Controls must exist before the checks run, since setImage reads imageList1 and
                // the check pass binds and styles the grid.
                InitializeComponent();
                InitializeControlLabelsFromResourceFile();

                this.PrerequisteDataGridView.Dock = DockStyle.Fill;
                this.PrerequisteDataGridView.BorderStyle = BorderStyle.None;
                // Assigned before checkPrerequisite because that method reads the requisite flags
                // at once.
                this.m_RequisiteObj = ObjRequisite;
                // This pass checks Redemption in-process and adds no row for Outlook installation
                // or for Redemption.
                checkPrerequisite();
            }
            catch (Exception ex)
            {
                LogObj.LogError("SysAlertMessage", "Prerequesite()", ex);
            }
        }

        /// <summary>
        /// Differs from the other constructor only in the pass it runs. That pass adds an Outlook
        /// row, checks Redemption through a helper process and has no internet check.
        /// </summary>
        public Prerequesite(Requisite ObjRequisite, bool p_Is32BitProcess)
        {
            try
            {
                InitializeComponent();
                InitializeControlLabelsFromResourceFile();

                this.PrerequisteDataGridView.Dock = DockStyle.Fill;
                this.PrerequisteDataGridView.BorderStyle = BorderStyle.None;
                this.m_RequisiteObj = ObjRequisite;
                // p_Is32BitProcess is handed to the check pass, which forwards it to the
                // helper-process Redemption check.
                checkPrerequisite(p_Is32BitProcess);
            }
            catch (Exception ex)
            {
                LogObj.LogError("SysAlertMessage", "Prerequesite()", ex);
            }
        }
        #endregion

        internal void InitializeControlLabelsFromResourceFile()
        {

        }

        //method to check the pre-condition which is reuired by the application
        private void checkPrerequisite()
        {
            // Wraps the whole pass, so a failure in one check, or in reading the first row, is
            // logged and the remaining steps are skipped.
            try
            {
                // A new table per run means a re-run through checkPrerequisite(Requisite) replaces
                // the previous rows instead of appending to them.
                m_prerequisiteDataTable = new DataTable();
                m_prerequisiteDataTable.Columns.Add("Component", typeof(string));
                m_prerequisiteDataTable.Columns.Add("Status", typeof(System.Drawing.Image));
                m_prerequisiteDataTable.Columns.Add("IsStatus", typeof(string));
                m_prerequisiteDataTable.Columns.Add("Reason", typeof(string));

                // Each block runs only when its flag is set and adds at most one row, so the
                // grid's row order follows the order of these blocks.
                if (m_RequisiteObj.AccessToFileSystem)
                {
                    isFileSystemAccess();
                    setImage(m_isAccessToFileSystem, "Access To File System");
                }

                // The result is kept but no row is added in this pass; it still decides below
                // whether the profile check runs.
                if (m_RequisiteObj.Outlook)
                {
                    m_isOutlookInstalled = isOutlookInstalled();
                }

                if (m_RequisiteObj.GoogleApps)
                {
                    m_isAccessToGoogleApps = isAccessToGoogleApps();
                    setImage(m_isAccessToGoogleApps, "Access To Google Apps");
                }

                // Redemption is checked here without adding a row.
                if (m_RequisiteObj.Redemption)
                {
                    isRedemptionRegistered();
                }

                // Must come before the NLSXBE block because checkNLSXBE reads m_LotusNotesVer. If
                // NLSXBE is requested without LotusNotes, the version stays null and the default
                // interop assembly is loaded.
                if (m_RequisiteObj.LotusNotes)
                {
                    m_LotusNotesVer = isLotusNotesInstalled();
                    setImage(m_isLotusNotesInstalled, "IBM Notes");
                }

                if (m_RequisiteObj.AdobeReader)
                {
                    m_isAdobeReaderInstalled = isAdobeReaderInstalled();
                    setImage(m_isAdobeReaderInstalled, "Adobe Reader");

                }

                // No row is added. A failed creation triggers a silent regsvr32 registration
                // inside isDsoFramerRegistered.
                if (m_RequisiteObj.DsoFramer)
                {
                    isDsoFramerRegistered();
                }

                if (m_RequisiteObj.NLSXBE)
                {
                    checkNLSXBE();
                    setImage(m_isNLSXBE, "IBM Notes Component");
                }

                // When the Outlook flag is off or Outlook was not found, the profile check is
                // skipped. The row then shows whatever m_isOutlookConfigured already held, which
                // is false on a fresh instance.
                if (m_RequisiteObj.OutlookConfigured)
                {
                    if (m_isOutlookInstalled)
                    {
                        isOutlookConfigured();
                    }
                    setImage(m_isOutlookConfigured, "Outlook Profile Configured");
                }

                // isNovellInstalled rethrows, so a failure there ends the pass in the catch below,
                // before the grid is bound.
                if (m_RequisiteObj.Novell)
                {
                    m_NovellVer = isNovellInstalled();
                    setImage(m_isNovellInstalled, "Novell Installed");
                }

                if (m_RequisiteObj.InternetConnection)
                {
                    m_IsInternetConnection = IsAccessToInternetConnection();
                    setImage(m_IsInternetConnection, "Internet Connection");
                }

                if (m_RequisiteObj.FrameWork35)
                {
                    isFramework35();
                    setImage(m_isFrameWork35, ".Net Framework 3.5");
                }
                if (m_RequisiteObj.OfficeUpgrade)
                {
                    isOffice2007orAboveVersionInstalled();

                    setImage(m_isOfficeUpgrade, "Microsoft Office 2007 or Above Version");
                }

                // Binding generates grid columns in table order, which is why the following lines
                // can address columns by index 2 and 3.
                PrerequisteDataGridView.DataSource = m_prerequisiteDataTable;
                // The IsStatus text stays in the data only for checkStatus to read. It and the
                // Reason column are hidden, so the user sees just the name and the icon.
                PrerequisteDataGridView.Columns[2].Visible = false;
                PrerequisteDataGridView.Columns["Reason"].HeaderText = "";
                PrerequisteDataGridView.Columns["Status"].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                PrerequisteDataGridView.Columns[3].Visible = false;
               
                // Fills the details panel from the first row. With no flags set the table is
                // empty, so the indexer throws and the catch logs it, leaving the details panel
                // hidden.
                string status = PrerequisteDataGridView[2, 0].Value.ToString();
                string requsititename = PrerequisteDataGridView[0, 0].Value.ToString();
                checkStatus(status, requsititename);

            }
            catch (Exception ex)
            {

                // Only the message is logged here; rows added before the failure stay in the
                // table.
                LogObj.LogError("SysAlertMessage", "checkPrerequisite", ex.Message);
            }
        }

        /// <summary>
        /// Any exception from creating the request or getting the response yields false, including
        /// the WebException that an HTTP error status raises. The field is written as well as
        /// returned.
        /// </summary>
        private bool IsAccessToInternetConnection()
        {
            m_IsInternetConnection = false;
            try
            {
                System.Net.WebRequest MyWebreq;
                MyWebreq = System.Net.WebRequest.Create("http://mail.google.com");
                MyWebreq.GetResponse();
                m_IsInternetConnection = true;
            }
            catch (Exception)
            {
                m_IsInternetConnection = false;
            }

            return m_IsInternetConnection;
        }

        /// <summary>
        /// Uses the same table layout as the other pass, with a different check order. Outlook gets
        /// its own row, the profile check follows it directly, Redemption is probed through an
        /// external process, and there is no internet-connection row.
        /// </summary>
        private void checkPrerequisite(bool p_Is32BitProcess)
        {
            try
            {
                m_prerequisiteDataTable = new DataTable();
                m_prerequisiteDataTable.Columns.Add("Component", typeof(string));
                m_prerequisiteDataTable.Columns.Add("Status", typeof(System.Drawing.Image));
                m_prerequisiteDataTable.Columns.Add("IsStatus", typeof(string));
                m_prerequisiteDataTable.Columns.Add("Reason", typeof(string));

                if (m_RequisiteObj.AccessToFileSystem)
                {
                    isFileSystemAccess();
                    setImage(m_isAccessToFileSystem, "Access To File System");
                }

                if (m_RequisiteObj.Outlook)
                {
                    m_isOutlookInstalled = isOutlookInstalled();
                    setImage(m_isOutlookInstalled, "Outlook");
                }

                // The profile row is added here, before the Redemption block below. So even if the
                // helper process later sets m_isOutlookConfigured, this row already shows the
                // in-process result.
                if (m_RequisiteObj.OutlookConfigured)
                {
                    if (m_isOutlookInstalled)
                    {
                        isOutlookConfigured();
                    }
                    setImage(m_isOutlookConfigured, "Outlook Profile Configured");
                }

                if (m_RequisiteObj.LotusNotes)
                {
                    m_LotusNotesVer = isLotusNotesInstalled();
                    setImage(m_isLotusNotesInstalled, "IBM Notes");
                }

                if (m_RequisiteObj.NLSXBE)
                {
                    checkNLSXBE();
                    setImage(m_isNLSXBE, "IBM Notes Component");
                }

                if (m_RequisiteObj.GoogleApps)
                {
                    m_isAccessToGoogleApps = isAccessToGoogleApps();
                    setImage(m_isAccessToGoogleApps, "Access To Google Apps");
                }

                if (m_RequisiteObj.AdobeReader)
                {
                    m_isAdobeReaderInstalled = isAdobeReaderInstalled();
                    setImage(m_isAdobeReaderInstalled, "Adobe Reader");

                }

                if (m_RequisiteObj.Redemption)
                {
                    // The row name "Outlook Component" reaches an empty case in checkStatus, which
                    // clears the link text but leaves ActionLabel's text as it was.
                    isRedemptionRegistered(p_Is32BitProcess);
                    setImage(m_isRedemptionRegistered, "Outlook Component");
                }

                if (m_RequisiteObj.DsoFramer)
                {
                    isDsoFramerRegistered();
                }

                if (m_RequisiteObj.Novell)
                {
                    m_NovellVer = isNovellInstalled();
                    setImage(m_isNovellInstalled, "Novell Installed");
                }

                if (m_RequisiteObj.FrameWork35)
                {
                    isFramework35();
                    setImage(m_isFrameWork35, ".Net Framework 3.5");
                }
                if (m_RequisiteObj.OfficeUpgrade)
                {

                    isOffice2007orAboveVersionInstalled();

                    setImage(m_isOfficeUpgrade, "Microsoft Office 2007 or Above Version");
                }

                PrerequisteDataGridView.DataSource = m_prerequisiteDataTable;
                PrerequisteDataGridView.Columns[2].Visible = false;
                PrerequisteDataGridView.Columns["Reason"].HeaderText = "";
                PrerequisteDataGridView.Columns["Status"].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                PrerequisteDataGridView.Columns[3].Visible = false;

                // Same first-row prefill as the other pass; an empty table ends the pass here, in
                // the catch.
                string status = PrerequisteDataGridView[2, 0].Value.ToString();
                string requsititename = PrerequisteDataGridView[0, 0].Value.ToString();
                checkStatus(status, requsititename);

            }
            catch (Exception ex)
            {

                LogObj.LogError("SysAlertMessage", "checkPrerequisite", ex.Message);
            }
        }

        /// <summary>
        /// Makes the same probe as the internet check but keeps a separate result. The catch
        /// returns false without writing the field, but the field was already reset to false on
        /// entry, so field and return value agree on both paths.
        /// </summary>
        private bool isAccessToGoogleApps()
        {
            m_isAccessToGoogleApps = false;
            try
            {
                System.Net.WebRequest MyWebreq;
                MyWebreq = System.Net.WebRequest.Create("http://mail.google.com");
                MyWebreq.GetResponse();
                m_isAccessToGoogleApps = true;
            }
            catch (Exception)
            {
                return false;
            }

            return m_isAccessToGoogleApps;

        }

        /// <summary>
        /// Looks for an Adobe\Acrobat Reader key under HKLM\Software first. HKCU is consulted only
        /// when HKLM has no Adobe key at all; if HKLM has Adobe without Acrobat Reader, the result
        /// is false without checking HKCU.
        /// </summary>
        private bool isAdobeReaderInstalled()
        {
            bool retValue = false;
            try
            {
                // If the Software key itself cannot be opened, OpenSubKey returns null and the
                // chained call throws, which the catch turns into false.
                RegistryKey key = Registry.LocalMachine.OpenSubKey("Software").OpenSubKey("Adobe");
                
                if (key != null)
                {
                    if (key.OpenSubKey("Acrobat Reader") != null)
                    {
                       retValue = true;
                    }
                }
                else
                {
                    key = Registry.CurrentUser.OpenSubKey("Software").OpenSubKey("Adobe");
                    if (key != null)
                    {
                        if (key.OpenSubKey("Acrobat Reader") != null)
                        {
                           retValue = true;
                        } 
                    }
                    else
                    {
                       retValue = false;
                    }
                }
            }
            catch (Exception)
            {
               retValue = false; 
            }
            return retValue;
        }

        /// <summary>
        /// Fills the details panel for one grid row. status is upper-cased before the comparison,
        /// so "False" and "FALSE" both take the failure branch and any other text takes the success
        /// branch. requisiteName must match a setImage row name exactly to reach a case.
        /// </summary>
        private void checkStatus(string status, string requisiteName)
        {
            try
            {
                // Cleared first so that a case which sets no link text does not show the previous
                // row's link.
                ActionLinkLabel.Text = "";
                // Both branches make the details panels visible, so clicking any row shows them.
                if (status.ToUpper() == "FALSE")
                {
                    sysActionPanel.Visible = true;
                    ActionTopPanel.Visible = true;
                    switch (requisiteName)
                    {


                        case "Outlook":
              
                            ActionLabel.Text = "MS Outlook is not installed on the System, please install MS Outlook.";
                            ActionLinkLabel.Visible = true;
                            ActionLinkLabel.Text = "Click Here for More Details";
                            // Links[0] is the link area covering the label text;
                            // ActionLinkLabel_LinkClicked passes its LinkData to the browser.
                            ActionLinkLabel.Links[0].LinkData = "http://faq.vendor.example/outlook-not-installed-configured-properly.html";
                            lblregisterLink.Visible = false;
                            break;

                        case "IBM Notes Component":
                            
                            ActionLabel.Text = "IBM Notes Component is not Registered, please register NLSXBE.dll.(Required for \"Export to NSF\" only)";
                            ActionLinkLabel.Visible = true;
                            ActionLinkLabel.Text = "Click Here for More Details";
                            ActionLinkLabel.Links[0].LinkData = "http://support.vendor.example/help/how-to-register-nlsxbe-dll.html";
                            lblregisterLink.Visible = false;
                            break;

                        case "Outlook Component":
                            break;
                        case "DSOFramer":                                                                          
                            break;
                        case "Outlook Profile Configured":
                            break;
                        case "Access To File System":
                            
                            ActionLabel.Text = "Access to File System is denied.";
                            ActionLinkLabel.Visible = false;
                            lblregisterLink.Visible = false;
                            break;

                        case "32 Bit Operating SysTem":
                            ActionLabel.Text = "Operating System Type is 64 Bit.";
                            ActionLinkLabel.Visible = false;
                            lblregisterLink.Visible = false;
                            break;

                        case ".Net Framework 3.5":
                            
                            ActionLabel.Text = ".Net Framework 3.5 is not installed on the machine.";
                            ActionLinkLabel.Visible = false;
                            lblregisterLink.Visible = false;
                            break;

                        case "Adobe Reader":
                            ActionLabel.Text = "Adobe Reader is not installed on the machine.";
                            ActionLinkLabel.Visible = false;
                            lblregisterLink.Visible = false;
                            break;

                        case "Access To Google Apps":
                            ActionLabel.Text = "Access to Google Apps account is denied.";
                            ActionLinkLabel.Visible = false;
                            lblregisterLink.Visible = false;
                            break;

                        case "Internet Connection":
                            ActionLabel.Text = "Internet connection is not available.";
                            ActionLinkLabel.Visible = false;
                            lblregisterLink.Visible = false;
                            break;

                        case "IBM Notes":
                            ActionLabel.Text = "IBM Notes is not installed on the System (Required for \"Export to NSF\" only)";
                            lblregisterLink.Visible = false;
                            ActionLinkLabel.Visible = true;
                            ActionLinkLabel.Text = "Click Here for More Details";
                            ActionLinkLabel.Links[0].LinkData = "http://support.vendor.example/help/how-to-install-and-configure-ibm-notes.html";
                            break;

                    }

                }
                else
                {
                    // Success messages. Every case here that sets LinkData also hides the link.
                    sysActionPanel.Visible = true;
                    ActionTopPanel.Visible = true;
                    switch (requisiteName)
                    {


                        case "Outlook":

                            ActionLabel.Text = "MS Outlook is installed on the System.";
                            ActionLinkLabel.Text = "Click Here for More Details";
                            ActionLinkLabel.Visible = false;
                            ActionLinkLabel.Links[0].LinkData = "http://faq.vendor.example/outlook-not-installed-configured-properly.html";
                            lblregisterLink.Visible = false;
                            break;

                        case "IBM Notes Component":

                            ActionLabel.Text = "IBM Notes Component is installed on the System. (Required for \"Export to NSF\" only)";
                            ActionLinkLabel.Text = "Click Here for More Details";
                            ActionLinkLabel.Links[0].LinkData = "http://support.vendor.example/help/how-to-register-nlsxbe-dll.html";
                            ActionLinkLabel.Visible = false;
                            lblregisterLink.Visible = false;
                            break;

                        case "Outlook Component":

                            break;
                        case "DSOFramer":
                           
                            break;
                        case "Outlook Profile Configured":
                            break;
                        // This case leaves ActionLinkLabel.Visible as the previously shown row set
                        // it; its text was already cleared above.
                        case "Access To File System":
                            
                            ActionLabel.Text = "Access to File System.";
                            lblregisterLink.Visible = false;
                            break;

                        case "32 Bit Operating SysTem":
                            ActionLabel.Text = "Operating System Type is 64 Bit.";
                            lblregisterLink.Visible = false;
                            break;

                        case ".Net Framework 3.5":
                            ActionLabel.Text = ".Net Framework 3.5 is installed on the machine.";
                            lblregisterLink.Visible = false;
                            break;

                        case "Adobe Reader":
                            ActionLabel.Text = "Adobe Reader is installed on the machine.";
                            lblregisterLink.Visible = false;
                            break;

                        case "Access To Google Apps":
                            ActionLabel.Text = "Access to Google Apps account.";
                            lblregisterLink.Visible = false;
                            break;

                        case "Internet Connection":
                            ActionLabel.Text = "Internet connection is available.";
                            ActionLinkLabel.Visible = false;
                            lblregisterLink.Visible = false;
                            break;

                        case "IBM Notes":
                            ActionLabel.Text = "IBM Notes installed on the System. (Required for \"Export to NSF\" only)";
                            lblregisterLink.Visible = false;
                            ActionLinkLabel.Text = "Click Here for More Details";
                            ActionLinkLabel.Visible = false;
                            ActionLinkLabel.Links[0].LinkData = "http://support.vendor.example/help/how-to-install-and-configure-ibm-notes.html";
                            break;

                    }
                }
            }
            catch (Exception ex)
            {
                LogObj.LogError("SysAlertMessage","checkStatus",ex.Message);
            }
        }

        //method to check whether Office 2007 or above version is installed
        private void isOffice2007orAboveVersionInstalled()
        {
            try
            {
                string strRegPathWord = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\App Paths\\Winword.exe";
                string strWordFullPath = null;
                // HKCU is tried first, and its result is used when it is non-empty.
                RegistryKey oReg = Registry.CurrentUser;
                try
                {
                    oReg = oReg.OpenSubKey(strRegPathWord, false);
                
                    if (oReg != null)
                    {
                        // GetValue(string.Empty) reads the key's default value. If that value is
                        // missing, ToString throws, the inner catch logs it and the path stays
                        // null.
                        strWordFullPath = oReg.GetValue(string.Empty).ToString();
                    }
                }
                catch (Exception ex)
                {
                    LogObj.LogError("SysAlertMessage", "isOffice2007orAboveVersionInstalled", ex.Message);
                }
                // From here on, oReg refers to HKLM whether or not the HKCU lookup opened a key.
                oReg = Registry.LocalMachine;

                // HKLM is read only when HKCU produced no path.
                if (string.IsNullOrEmpty(strWordFullPath))
                {
                    try
                    {
                        oReg = oReg.OpenSubKey(strRegPathWord, false);
                        if (oReg != null)
                        {
                            strWordFullPath = oReg.GetValue(string.Empty).ToString();
                        } 
                    }
                    catch (Exception ex)
                    {

                        LogObj.LogError("SysAlertMessage", "isOffice2007orAboveVersionInstalled", ex.Message);
                        m_isOfficeUpgrade = false;
                    }
                }
                try
                {
                    // File.Exists returns false for a null or empty path, so a missing App Paths
                    // entry simply means false at this stage.
                    if (File.Exists(strWordFullPath))
                    {
                        // FileMajorPart comes from the executable's version resource: 11.x gives
                        // false, while 12.x and above give true.
                        if (FileVersionInfo.GetVersionInfo(strWordFullPath).FileMajorPart >= 12)
                        {
                            m_isOfficeUpgrade = true;
                        }
                        else
                        {
                            m_isOfficeUpgrade = false;
                        }
                    }
                    else
                    {
                        m_isOfficeUpgrade = false;
                    }
                }
                catch (Exception ex)
                {
                    LogObj.LogError("SysAlertMessage", "isOffice2007orAboveVersionInstalled", ex.Message);
                }

                // Fallback that treats each key's default value as a file path. The 14.0 key is
                // tried only when the 12.0 key is missing; if the 12.0 key exists but its path
                // does not, the result is false and 14.0 is not consulted.
                if (!m_isOfficeUpgrade)
                {
                    strRegPathWord = "SOFTWARE\\Microsoft\\Office\\12.0\\Word";
                    oReg = Registry.LocalMachine;
                    try
                    {
                        oReg = oReg.OpenSubKey(strRegPathWord, false);
                        if (oReg != null)
                        {
                            strWordFullPath = oReg.GetValue(string.Empty).ToString();
                            if (File.Exists(strWordFullPath))
                            {
                                m_isOfficeUpgrade = true;
                            }
                            else
                            {
                                m_isOfficeUpgrade = false;
                            }

                        }
                        else
                        {
                            if (oReg != null)
                            {
                                oReg.Close();
                            }
                            oReg = Registry.LocalMachine;
                            strRegPathWord = "SOFTWARE\\Microsoft\\Office\\14.0\\Word";
                            oReg = oReg.OpenSubKey(strRegPathWord);

                            if (oReg != null)
                            {
                                strWordFullPath = oReg.GetValue(string.Empty).ToString();
                                if (File.Exists(strWordFullPath))
                                {
                                    m_isOfficeUpgrade = true;
                                }
                                else
                                {
                                    m_isOfficeUpgrade = false;
                                }

                            }
                            else
                            {
                                m_isOfficeUpgrade = false;
                            }
                        }
                    }
                    catch (Exception ex)
                    {

                        LogObj.LogError("SysAlertMessage", "isOffice2007orAboveVersionInstalled", ex.Message);
                        m_isOfficeUpgrade = false;
                    }
                }
                // Last stage, for 64-bit Windows. Under WOW64 redirection a 32-bit process sees a
                // separate HKLM\SOFTWARE view, so the lookups above may miss keys in the 64-bit
                // view; checkMsOffice opens that view directly. On X86 or Unknown the result stays
                // false.
                if (!m_isOfficeUpgrade)
                {
                    string OSBitType = checkOSPlatform();
                    if (OSBitType.Equals("X64") || OSBitType.Equals("IA64"))
                    {
                        if (checkMsOffice())
                        {
                            m_isOfficeUpgrade = true;
                        }
                        else
                        {
                            m_isOfficeUpgrade = false;
                        }
                    }
                    else
                    {
                        m_isOfficeUpgrade = false;
                    }
                }
                // Closes the last key oReg refers to, which may be a predefined root rather than
                // an opened subkey.
                if (oReg != null)
                {
                    oReg.Close();
                }
            }
            catch (Exception ex)
            {
                LogObj.LogError("SysAlertMessage", "isOffice2007orAboveVersionInstalled", ex.Message);
            }
        }

        /// <summary>
        /// Only tests whether a key can be opened; no value is read. The access mask is QueryValue
        /// | WOW64_64Key, which is 0x1 | 0x100 = 0x101, asking for the 64-bit view whatever this
        /// process's bitness. The 12.0 Word key is tried first, then 14.0.
        /// </summary>
        private bool checkMsOffice()
        {
            bool status = false;
            UIntPtr key = UIntPtr.Zero;
            try
            {
               string strKeyName = "SOFTWARE\\Microsoft\\Office\\12.0\\Word";
               // The hive value 0x80000002 is a predefined handle, widened through UInt32 to
               // UIntPtr and passed as the parent key. RegOpenKeyEx returns 0 on success and a
               // Win32 error code otherwise.
               uint retValue = RegOpenKeyEx((UIntPtr)(UInt32)RegHive.HKEY_LOCAL_MACHINE,
                                 strKeyName,
                                 0, (int)(RegSAM.QueryValue | RegSAM.WOW64_64Key), out key);
                
                if (retValue != 0)
                {
                    
                    strKeyName = "SOFTWARE\\Microsoft\\Office\\14.0\\Word";
                    retValue = RegOpenKeyEx((UIntPtr)(UInt32)RegHive.HKEY_LOCAL_MACHINE,
                                     strKeyName,
                                     0, (int)(RegSAM.QueryValue | RegSAM.WOW64_64Key), out key);
                    if (retValue == 0)
                    {
                        // The handle is closed only on the paths where opening succeeded.
                        RegCloseKey(key);
                        status = true;
                    }
                    else
                    {
                        status = false;
                    }
                }
                else
                {
                    RegCloseKey(key);
                    status = true;
                }
                     
            }
            catch (Exception ex)
            {
                LogObj.LogError("SysAlertMessage", "checkMsOffice", ex.Message);
            }

            return status;
        }

        /// <summary>
        /// These native calls accept the WOW64 view flags in samDesired, which is how checkMsOffice
        /// reaches the 64-bit view.
        /// </summary>
        [DllImport("Advapi32.dll")]
        static extern uint RegOpenKeyEx(
            UIntPtr hKey,
            string lpSubKey,
            uint ulOptions,
            int samDesired,
            out UIntPtr phkResult);

        [DllImport("Advapi32.dll")]
        static extern uint RegCloseKey(UIntPtr hKey);

        /// <summary>
        /// GetNativeSystemInfo reports the real processor architecture even to a 32-bit process on
        /// 64-bit Windows, where GetSystemInfo reports the emulated one.
        /// </summary>
        [DllImport("kernel32.dll")]
        internal static extern void GetNativeSystemInfo(ref SYSTEM_INFO lpSystemInfo);

        [DllImport("kernel32.dll")]
        internal static extern void GetSystemInfo(ref SYSTEM_INFO lpSystemInfo);


        //to check the operating system platform
        private string checkOSPlatform()
        {
            string OS_BIT_VERSION = null;
            try
            {
                SYSTEM_INFO sys_info = new SYSTEM_INFO();
                // Version 5.1 or higher takes GetNativeSystemInfo. For example, 6.1 passes on
                // Major 6 > 5, while 5.0 fails both tests and uses GetSystemInfo.
                if ((Environment.OSVersion.Version.Major > 5) ||
                  ((Environment.OSVersion.Version.Major == 5) && (Environment.OSVersion.Version.Minor >= 1)))
                {
                    GetNativeSystemInfo(ref sys_info);
                }
                else
                {
                    GetSystemInfo(ref sys_info);
                }
                try
                {
                    // Architecture code 6 maps to IA64, 9 to X64 and 0 to X86, and every other
                    // code becomes Unknown. Only the Platform names are used, not the enum's own
                    // numbers.
                    switch (sys_info.wProcessorArchitecture)
                    {
                        case 6:
                            OS_BIT_VERSION = Platform.IA64.ToString();
                            break;
                        case 9:
                            OS_BIT_VERSION = Platform.X64.ToString();
                            break;
                        case 0:
                            OS_BIT_VERSION = Platform.X86.ToString();
                            break;
                        default:
                            OS_BIT_VERSION = Platform.Unknown.ToString();
                            break;
                    }
                }
                catch (Exception ex)
                {

                    LogObj.LogError("SysAlertMessage", "checkOSPlatform", ex.Message);
                }
            }
            catch (Exception ex)
            {

                LogObj.LogError("SysAlertMessage", "checkOSPlatform", ex.Message);
            }
            return OS_BIT_VERSION;
        }

        //method to check the wheather the framework is installed or not 
        private void isFramework35()
        {
            try
            {
                string strRegPath = "Software\\Microsoft\\NET Framework Setup\\NDP";

                string[] subKeys = Registry.LocalMachine.OpenSubKey(strRegPath).GetSubKeyNames();
                foreach (string key in subKeys)
                {

                    if (key.Contains("3.5"))
                    {
                        m_isFrameWork35 = true;
                        return;
                    }
                }
                m_isFrameWork35 = false;
            }
            catch (Exception ex)
            {
                LogObj.LogError("SysAlertMessage", "isFramework35", ex.Message);
                m_isFrameWork35 = true;
            }

        }


        //method to check whetherer the Novell is installed or not
        private string isNovellInstalled()
        {
            string NovellVer = null;
            try
            {
                Type type = Type.GetTypeFromProgID("Novell.Application", false);

                if (type == null)
                {
                    if (Registry.LocalMachine.OpenSubKey("Software\\Novell", false) != null)
                    {
                        m_isNovellInstalled = true;
                        return NovellVer;
                    }
                    m_isNovellInstalled = false;
                }
            }
            catch (Exception ex)
            {
                LogObj.LogError("SysAlertMessage", "isNovellInstalled", ex.Message);
                // Rethrowing after logging sends the exception to checkPrerequisite's catch, which
                // ends that whole pass.
                throw;
            }


            return NovellVer;
        }

        //method to check whether the outlook is installed or not
        private bool isOutlookInstalled()
        {
            try
            {
                Type type = Type.GetTypeFromProgID("Outlook.Application", false);

                if (type == null)
                {
                    RegistryKey rKey = null;
                    try
                    {
                        rKey = Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Office", false);
                        if (rKey != null)
                        {
                            double OutlookVersion = 0;
                            double temppost = 0;
                            string[] subkeys = rKey.GetSubKeyNames();
                            for (int i = 0; i < subkeys.Length; i++)
                            {
                                temppost = 0;
                                try
                                {
                                    // Parsing is fixed to en-US, so "14.0" reads as 14 even where
                                    // the current culture uses a comma decimal separator.
                                    // Non-numeric names throw and are ignored by the empty catch.
                                    temppost = Convert.ToDouble(subkeys[i], System.Globalization.CultureInfo.CreateSpecificCulture("en-US").NumberFormat);
                                }
                                catch { }
                                if (temppost > OutlookVersion)
                                {
                                    OutlookVersion = temppost;
                                }
                            }
                            rKey.Close();
                            if (OutlookVersion != 0)
                            {
                                // ToString uses the current culture, so a fractional version can
                                // print with a comma; Replace turns it back into a dot, so 15,5
                                // becomes "15.5".
                                type = Type.GetTypeFromProgID("Outlook.Application." + OutlookVersion.ToString().Replace(",", "."), false);
                            }
                        }
                    }
                    catch
                    {
                        if (rKey != null)
                        {
                            rKey.Close();
                        }
                    }
                }
                return (type != null);
            }
            catch (Exception ex)
            {
                LogObj.LogError("SysAlertMessage", "isOutlookInstalled", ex.Message);
                return false;
            }

        }

        //method to check the wheather the file system access is granted or not
        private void isFileSystemAccess()
        {
            // The lock serializes this probe with any other lock taken on this form instance. The
            // probe creates test.txt in the startup folder, truncating any existing one, and Close
            // releases the handle at once.
            lock (this)
            {

                string path = Application.StartupPath + "\\test.txt";
                try
                {
                    // Any exception from creating the file, such as UnauthorizedAccessException or
                    // IOException, records the check as failed.
                    File.Create(path).Close();
                    m_isAccessToFileSystem = true;
                    return;

                }
                catch (Exception ex)
                {
                    LogObj.LogError("SysAlertMessage", "isFileSystemAccess", ex.Message);
                    m_isAccessToFileSystem = false;
                    return;
                }
            }
        }

        //method to check the wheather the lotus notes is installed or not 
        private string isLotusNotesInstalled()
        {
            string strVersion = null;
            string strRegLotus = "Lotus.NotesSession\\CurVer";
            try
            {
                using (RegistryKey rkLotus = Registry.ClassesRoot.OpenSubKey(strRegLotus))
                {
                    if (rkLotus != null)
                    {
                        foreach (string key in rkLotus.GetValueNames())
                        {
                            // Only the first value is read before the break. If the key has no
                            // values, strVersion stays null but the installed flag is still set to
                            // true.
                            strVersion = rkLotus.GetValue(key).ToString();
                            break;
                        }
                        m_isLotusNotesInstalled = true;
                    }
                }

            }

            catch (Exception)
            {
                m_isLotusNotesInstalled = false;
            }
            return strVersion;
        }

        //method to check the wheather the NLSXBE is registered are not
        private void checkNLSXBE()
        {
            try
            {
                 System.Reflection.Assembly asl = null;
                // Matches are exact. "Lotus.NotesSession.6.5" and "Lotus.NotesSession.6.53" load
                // from their own Assembly subfolders, 7.0 loads from the base folder, and anything
                // else, null included, loads from Assembly\Default.
                switch (m_LotusNotesVer)
                {
                    case "Lotus.NotesSession.6.5":
                        asl = System.Reflection.Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Assembly\6.5\Interop.Domino.dll"));
                       
                        break;
                    case "Lotus.NotesSession.6.53":
                      
                        asl = System.Reflection.Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Assembly\6.53\Interop.Domino.dll"));
                        
                        break;
                    case "Lotus.NotesSession.7.0":
                        try
                        {
                            // A load failure here is swallowed and leaves asl null, so GetTypes
                            // below throws and the outer catch handles it.
                            asl = System.Reflection.Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Interop.Domino.dll"));
                        }
                        catch (Exception)
                        {
                            
                        }
                        
                        break;
                    default:
                        
                        asl = System.Reflection.Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Assembly\Default\Interop.Domino.dll"));
                       
                        break;
                }

                Type[] typesInAsl = (asl.GetTypes());
                Type NotesSessionType = null;
                // Matches on the short type name, so the namespace inside the loaded assembly does
                // not matter. If no type matches, NotesSessionType stays null and CreateInstance
                // throws.
                foreach (Type type in typesInAsl)
                {
                    if (type.Name == "NotesSessionClass")
                    {
                        NotesSessionType = type;
                        break;
                    }
                }
                // The instance is cast to the NotesSession interface this file compiles against.
                // An exception from the cast or from Initialize counts as a failure.
                object obj =(NotesSession) Activator.CreateInstance(NotesSessionType);
                (obj as Domino.NotesSession).Initialize(null);
                
                m_isNLSXBE = true;
                
                
            }
            catch (Exception ex)
            {

                LogObj.LogError("SysAlertMessage", "checkNLSXBE", ex.Message);
                if (ex.Message.Contains("29131539-2EED-1069-BF5D-00DD011186B7"))
                {
                    m_isNLSXBE = false;
                }
            }
        }

        //method to check the wheather the redemption is registered or not
        private void isRedemptionRegistered() 
        {
          
            Redemption.RDOSession objRdo = null;
            try
            {
                objRdo = (Redemption.RDOSession)System.Activator.CreateInstance(System.Type.GetTypeFromCLSID(new System.Guid("29AB7A12-B531-450E-8F7A-EA94C2F3C05F")));

                m_isRedemptionRegistered = true;
                return;
            }
            catch (Exception ex)
            {
                if (ex.Message.Contains("29AB7A12-B531-450E-8F7A-EA94C2F3C05F"))
                {
                    m_isRedemptionRegistered = false;
                    m_isRegistered = true;
                }
                return;

            }
            finally
            {
                // Releases the runtime callable wrapper as soon as the probe ends, instead of
                // leaving the COM object to garbage collection.
                if (objRdo != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(objRdo);
                    objRdo = null;
                }
            }
        }

        //method to check the wheather the redemption is registered or not
        private void isRedemptionRegistered(bool p_Is32BitProcess)
        {
            try
            {
                string strParserfilepath = Application.StartupPath + "\\SysCheckPrerequisite.exe";
    
                Process ProcessCheckRedampation = new Process();
                // No window and no shell, because redirecting standard output requires
                // UseShellExecute to be false.
                ProcessCheckRedampation.StartInfo.CreateNoWindow = true;
                ProcessCheckRedampation.StartInfo.UseShellExecute = false;
                ProcessCheckRedampation.StartInfo.RedirectStandardOutput = true;
                ProcessCheckRedampation.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                ProcessCheckRedampation.StartInfo.FileName = strParserfilepath;

                // Start throws when the executable is missing; the catch logs it and both fields
                // keep their earlier values.
                ProcessCheckRedampation.Start();
                if (File.Exists(strParserfilepath))
                {
                    // Output is read in full before WaitForExit, because waiting first can block
                    // forever if the helper fills the redirected pipe.
                    string processOutput = ProcessCheckRedampation.StandardOutput.ReadToEnd();
                    ProcessCheckRedampation.WaitForExit();
                
                    string[] strOutputResults = processOutput.Split('\n');
                    
                    if (strOutputResults != null && strOutputResults.Length > 0)
                    {
                        if (strOutputResults[0].ToLower().Trim('\r') == "true")
                        {
                            m_isRedemptionRegistered = true; 
                        }
                        else
                        {
                            m_isRedemptionRegistered = false; 
                        }
                        // The helper must print at least two lines. With only one, indexing [1]
                        // throws after m_isRedemptionRegistered is already set, and the catch logs
                        // it.
                        if (strOutputResults[1].ToLower().Trim('\r') == "true")
                        {
                            m_isOutlookConfigured = true; 
                        }
                        else
                        {
                            m_isOutlookConfigured = false; 
                        }
                    }
                    
                }
                
            }
            catch (Exception ex)
            {

                LogObj.LogError("SysAlertMessage", "isRedemptionRegistered", ex.Message);
            }
        }
		/// <summary>
        /// to check the dsoframer is registered or not
        /// </summary>
        private void isDsoFramerRegistered()
        {
            DSOFramer.FramerControlClass objDsoFramer = null;
            try
            {
                objDsoFramer = new DSOFramer.FramerControlClass();
                m_isDSOFramerRegistered = true;
                return;
            }
            catch (Exception)
            {
                RegisterDSOFramer();
                return;

            }
            finally
            {
                if (objDsoFramer != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(objDsoFramer);
                    objDsoFramer = null;
                }
            }
        }

        //method to check the outlook is configured or not 
        private void isOutlookConfigured()
        {
            Redemption.RDOSession rdoSession = null;
            try
            {
                rdoSession = (Redemption.RDOSession)System.Activator.CreateInstance(System.Type.GetTypeFromCLSID(new System.Guid("29AB7A12-B531-450E-8F7A-EA94C2F3C05F")));
                if (rdoSession.Profiles.Count > 0)
                {
                    m_isOutlookConfigured = true;
                }
                else
                {
                    m_isOutlookConfigured = false;
                }
                
                return;
            }
            catch (Exception ex)
            {
                LogObj.LogError("SysAlertMessage", "isOutlookConfigured", ex.StackTrace+ex.Message);
                m_isOutlookConfigured = false;
                return;

            }
            finally
            {
                if (rdoSession != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(rdoSession);
                    rdoSession = null;
                }
            }
        }

        //method to set the image
        private void setImage(bool value, string RowName)
        {
            try
            {
                DataRow row = m_prerequisiteDataTable.NewRow();
                row[0] = RowName;
                if (value)
                {
                    // new Bitmap copies the image-list picture, so each row holds its own Bitmap.
                    var bitmap = new Bitmap(imageList1.Images[0]);
                    row[1] = bitmap;
                    row[2] = "TRUE";
                }
                else
                {
                    var bitmap = new Bitmap(imageList1.Images[1]);
                    row[1] = bitmap;
                    row[2] = "FALSE";

                    row[3] = "(Click for Details)";
                    m_isCreateFile = false;
                }
                m_prerequisiteDataTable.Rows.Add(row);
            }
            catch(Exception)
            {
                
            }
        }

        /// <summary>
        /// to handle the click event of the okbutton
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void sysButton_Ok_Click(object sender, EventArgs e)
        {
            try
            {
                m_OkButtonClick = true;
                if (m_RequisiteObj.Redemption)
                {
                    if (m_isOutlookInstalled && !m_isRedemptionRegistered) 
                    {
                        RegisterRedemption();
                    }                    
                }
            }
            catch (Exception ex)
            {
                LogObj.LogError("SysAlertMessage", "sysButton_Ok_Click", ex);
            }
            finally
            {
                try
                {
                    this.Close();
                }
                catch (Exception)
                {
                    
                }
                
            }

        }

        /// <summary>
        /// CellContentClick and CellClick both call checkStatus with the same arguments. Clicking a
        /// cell's content raises both events, so the panel is simply filled twice. RowIndex -1 is
        /// the column header, which is skipped.
        /// </summary>
        private void PrerequisteDataGridView_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex > -1)
            {
                string status = PrerequisteDataGridView[2, e.RowIndex].Value.ToString();
                string requsititename = PrerequisteDataGridView[0, e.RowIndex].Value.ToString();
                checkStatus(status, requsititename);
            }
        }
         
         /// <summary>
         /// Opens the address shown in the link text with iexplore. If that start fails,
         /// Process.Start with the address lets the shell pick the default handler. Errors from
         /// both attempts are swallowed.
         /// </summary>
         private void supportLink_LinkClicked_1(object sender, LinkLabelLinkClickedEventArgs e)
         {
             try
             {
                 Process Proces = new Process();
                 Proces.StartInfo.FileName = "iexplore";
                 Proces.StartInfo.Arguments = supportLink.Text;
                 Proces.Start();
             }
             catch (Exception)
             {
                 try
                 {
                     System.Diagnostics.Process.Start(supportLink.Text);
                 }
                 catch (Exception)
                 {

                 }

             }
         }
         /// <summary>
         /// to handle the link click event to register the redemption
         /// </summary>
         /// <param name="sender"></param>
         /// <param name="e"></param>
         private void lblregisterLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
         {
             try
             {
                 
                 RegisterRedemption();
             }
             catch (Exception)
             {
                 
                 
             }
         }


         #region "To Register DSOFramer"

        /// <summary>
        /// Registers dsoframer.ocx from the startup folder with regsvr32 /s, waits for it to
        /// finish, then creates FramerControlClass. The flag is set only when that creation
        /// succeeds. For StartupPath C:\App the arguments are /s "C:\App\dsoframer.ocx".
        /// </summary>
        private void RegisterDSOFramer()
         {
             try
             {
                 string strLibPath = null;
                 string strSysDir = System.Environment.SystemDirectory;

                 strLibPath =  Path.Combine( Application.StartupPath ,"dsoframer.ocx");
                 string strArgs = "/s \"" + strLibPath + "\"";
                 // In a 64-bit process, GetDirectoryName drops the last folder of SystemDirectory
                 // so the SysWOW64 regsvr32 is used. For example, C:\Windows\System32 becomes
                 // C:\Windows\SysWOW64\regsvr32.exe.
                 if (m_Is64BitProcess)
                 {
                     strSysDir = Path.GetDirectoryName(strSysDir);

                     strSysDir = strSysDir + Path.DirectorySeparatorChar + "SysWOW64" + Path.DirectorySeparatorChar + "regsvr32.exe";
                 }
                 else
                 {

                     strSysDir = strSysDir + Path.DirectorySeparatorChar + "regsvr32.exe";
                 }
                 Process oProess = new Process();
                 oProess.StartInfo.FileName = strSysDir;
                 oProess.StartInfo.Arguments = strArgs;
                 oProess.StartInfo.UseShellExecute = false;
                 oProess.StartInfo.CreateNoWindow = true;
                 oProess.StartInfo.RedirectStandardOutput = true;
                 oProess.Start(); ;
                 // Waiting makes the creation test below run only after registration has finished.
                 // If that test throws, the flag is not set and the error is logged.
                 oProess.WaitForExit();
                 oProess.Close();
                 new FramerControlClass();
                 this.m_isDSOFramerRegistered = true;

             }
             catch (Exception ex)
             {
                 LogObj.LogError("SysAlertMessage", "RegisterDSOFramer", ex);
             }
         }

         #endregion

        #region "To Register Redemption"

        /// <summary>
        /// Returns "x86" straight away in a 32-bit process. Otherwise it reads the Bitness value
        /// under HKLM Office 14.0 Outlook, and tries the 15.0 key only when that left o_Bitness
        /// null or empty. Since the default is "x86", a missing 14.0 key or value keeps "x86".
        /// </summary>
        internal string GetOutlookBitFormat()
        {
            string o_Bitness="x86";
            try
            {
                if (m_Is64BitProcess == false)
                    return o_Bitness;
                string strRegPath = "SOFTWARE\\Microsoft\\Office\\14.0\\Outlook";
                RegistryKey oReg = Registry.LocalMachine;
                oReg = oReg.OpenSubKey(strRegPath, false);
                if (oReg != null)
                {
                    string[] keyNames = oReg.GetValueNames();
                    if (keyNames != null && keyNames.Contains("Bitness"))
                    {
                        o_Bitness = (string)oReg.GetValue("Bitness");
                    }
                }
                if (string.IsNullOrEmpty(o_Bitness))
                {
                    strRegPath = "SOFTWARE\\Microsoft\\Office\\15.0\\Outlook";
                    oReg = Registry.LocalMachine;
                    oReg=oReg.OpenSubKey(strRegPath,false);
                    if (oReg != null)
                    {
                        string[] keyNames =oReg.GetValueNames();
                        if (keyNames != null && keyNames.Contains("Bitness"))
                        {
                            o_Bitness = (string)oReg.GetValue("Bitness");
                        }
                    }
                }
               
            }
            catch(Exception ex)
            {
                LogObj.LogError("SysAlertMessage", "GetOutlookBitFormat", ex);
            }
            return o_Bitness;
        }
        
         /// <summary>
         /// to Register the Redemption
         /// </summary>
         private void RegisterRedemption()
         {
             try
             { 
                 
                 string strLibPath = null;
                 string strSysDir = System.Environment.SystemDirectory;

                 if (!string.IsNullOrEmpty(m_RequisiteObj.COMLibPath) && !Directory.Exists(m_RequisiteObj.COMLibPath))
                 {
                     Directory.CreateDirectory(m_RequisiteObj.COMLibPath);
                 }
                 if (string.IsNullOrEmpty(m_RequisiteObj.COMLibPath))
                 {
                     strLibPath = Path.Combine(Application.StartupPath, "Redemption.dll");
                 }
                 else
                 {
                     strLibPath = Path.Combine(m_RequisiteObj.COMLibPath, "Redemption.dll");
                 }
                 if (!File.Exists(strLibPath))
                 {
                     File.Copy(Application.StartupPath + "\\Redemption.dll", strLibPath,true);
                 }
                 string strArgs = "/s \"" + strLibPath + "\"";
                
                 // The SysWOW64 regsvr32 is used only when a 64-bit process finds 32-bit Outlook;
                 // Bitness "x64" or a 32-bit process uses the System32 copy. The comparison
                 // ignores case, so "X86" also matches.
                 if (m_Is64BitProcess && GetOutlookBitFormat().Equals("x86",StringComparison.OrdinalIgnoreCase))
                 {
                   
                     strSysDir = Path.GetDirectoryName(strSysDir);

                     strSysDir = strSysDir + Path.DirectorySeparatorChar + "SysWOW64" + Path.DirectorySeparatorChar + "regsvr32.exe";
                 }
                 else
                 {
                     strSysDir = strSysDir + Path.DirectorySeparatorChar + "regsvr32.exe";
                 }
                 Process oProess = new Process();
                 oProess.StartInfo.FileName = strSysDir;
                 oProess.StartInfo.Arguments = strArgs;
                 oProess.StartInfo.UseShellExecute = false;
                 oProess.StartInfo.CreateNoWindow = true;
                 oProess.StartInfo.RedirectStandardOutput = true;
                 oProess.Start(); ;
                 oProess.WaitForExit();
                 oProess.Close();
                 // The re-check creates the object in this process, so it reflects registration
                 // for this process's bitness.
                 isRedemptionRegistered();
                 if (m_isRedemptionRegistered)
                 {
                     SysUtil.ShowAlert(this.m_RequisiteObj.CompanyName, this.m_RequisiteObj.ProductName, "Redemption API registered successfully.", Choice.OK, IconType.INFORMATION);
                     
                 
                 }
                 else
                 {
                     SysUtil.ShowAlert(this.m_RequisiteObj.CompanyName, this.m_RequisiteObj.ProductName, "Redemption API not registered successfully.", Choice.OK, IconType.INFORMATION);
                     
                 }
             }
             catch (Exception)
             {
                 

             }
             
         }

        #endregion

        /// <summary>
        /// Opens the address stored in Links[0].LinkData with iexplore. A null LinkData makes
        /// ToString throw, which is logged the same way as a failed start.
        /// </summary>
        private void ActionLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        { 
            try
             {
                  Process Proces = new Process();
                  Proces.StartInfo.FileName = "iexplore";
                  Proces.StartInfo.Arguments = ActionLinkLabel.Links[0].LinkData.ToString();
                  Proces.Start();
             }
             catch (Exception ex)
             {
                 LogObj.LogError("SysAlertMessage", "ActionLinkLabel_LinkClicked", ex.Message);
             }
        }

        private void PrerequisteDataGridView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex > -1)
            {
                string status = PrerequisteDataGridView[2, e.RowIndex].Value.ToString();
                string requsititename = PrerequisteDataGridView[0, e.RowIndex].Value.ToString();
                checkStatus(status, requsititename);
            }
        }

        /// <summary>
        /// Lets a caller swap the requisite set and run the in-process pass again on the same form.
        /// The table is rebuilt, but result fields that a check does not assign keep their values
        /// from earlier runs. Exceptions are swallowed.
        /// </summary>
        internal void checkPrerequisite(Requisite objRequisite)
        {
            try
            {
                this.m_RequisiteObj = objRequisite;
                this.checkPrerequisite();
            }
            catch (Exception)
            {
                
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is the container imageList1 was created in, so disposing it releases the
            // image list along with the form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer layout: a one-column table with four rows. The title and grid share the space
        /// left by the 118-pixel details row and the 29-pixel OK bar. It also fixes the image-list
        /// order that setImage relies on (tick at 0, cross at 1) and wires the grid, button and
        /// link events.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Prerequesite));
            System.Windows.Forms.DataGridViewCellStyle columnHeaderCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle rowHeaderCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.sysTableLayoutPanel1 = new GalneVan.Tools.SysTableLayout.SysTableLayoutPanel();
            this.sysPanel_Title = new GalneVan.Tools.SysPanel.SysPanel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.sysLabel_Title = new GalneVan.Tools.SysLabel.SysLabel();
            this.sysParent = new GalneVan.Tools.SysPanel.SysPanel();
            this.sysActionPanel = new GalneVan.Tools.SysPanel.SysPanel();
            this.lblregisterLink = new System.Windows.Forms.LinkLabel();
            this.label4 = new System.Windows.Forms.Label();
            this.supportLink = new System.Windows.Forms.LinkLabel();
            this.ActionLinkLabel = new System.Windows.Forms.LinkLabel();
            this.ActionLabel = new System.Windows.Forms.Label();
            this.ActionTopPanel = new System.Windows.Forms.Panel();
            this.lblDetails = new System.Windows.Forms.Label();
            this.sysPanel_Bottom = new GalneVan.Tools.SysPanel.SysPanel();
            this.sysButton_Ok = new GalneVan.Tools.SysButton.SysButton();
            this.PrerequisteDataGridView = new GalneVan.Tools.SysDataGridView.SysDataGridView();
            this.sysTableLayoutPanel1.SuspendLayout();
            this.sysPanel_Title.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.sysParent.SuspendLayout();
            this.sysActionPanel.SuspendLayout();
            this.ActionTopPanel.SuspendLayout();
            this.sysPanel_Bottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PrerequisteDataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "tick.ico");
            this.imageList1.Images.SetKeyName(1, "cross (1).ico");
            // 
            // sysTableLayoutPanel1
            // 
            this.sysTableLayoutPanel1.BackColor = System.Drawing.Color.FromArgb(228, 237, 254);
            this.sysTableLayoutPanel1.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.sysTableLayoutPanel1.ColumnCount = 1;
            this.sysTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.sysTableLayoutPanel1.Controls.Add(this.sysPanel_Title, 0, 0);
            this.sysTableLayoutPanel1.Controls.Add(this.sysParent, 0, 2);
            this.sysTableLayoutPanel1.Controls.Add(this.sysPanel_Bottom, 0, 3);
            this.sysTableLayoutPanel1.Controls.Add(this.PrerequisteDataGridView, 0, 1);
            this.sysTableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysTableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.sysTableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.sysTableLayoutPanel1.Name = "sysTableLayoutPanel1";
            this.sysTableLayoutPanel1.RowCount = 4;
            this.sysTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 11.02362F));
            this.sysTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 88.97638F));
            this.sysTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 118F));
            this.sysTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.sysTableLayoutPanel1.Size = new System.Drawing.Size(619, 381);
            this.sysTableLayoutPanel1.TabIndex = 6;
            // 
            // sysPanel_Title
            // 
            this.sysPanel_Title.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("sysPanel_Title.BackgroundImage")));
            this.sysPanel_Title.Controls.Add(this.pictureBox1);
            this.sysPanel_Title.Controls.Add(this.sysLabel_Title);
            this.sysPanel_Title.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysPanel_Title.DoubleBuffer = false;
            this.sysPanel_Title.IsCurledEdge = false;
            this.sysPanel_Title.Location = new System.Drawing.Point(1, 1);
            this.sysPanel_Title.Margin = new System.Windows.Forms.Padding(0);
            this.sysPanel_Title.Movable = true;
            this.sysPanel_Title.Name = "sysPanel_Title";
            this.sysPanel_Title.PanelBorderColor = GalneVan.Tools.SysPanel.SysPanel.MyEnum.Default;
            this.sysPanel_Title.Size = new System.Drawing.Size(617, 25);
            this.sysPanel_Title.TabIndex = 0;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(5, 5);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(15, 15);
            this.pictureBox1.TabIndex = 69;
            this.pictureBox1.TabStop = false;
            // 
            // sysLabel_Title
            // 
            this.sysLabel_Title.AutoSize = true;
            this.sysLabel_Title.BackColor = System.Drawing.Color.Transparent;
            this.sysLabel_Title.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysLabel_Title.ForeColor = System.Drawing.Color.White;
            this.sysLabel_Title.Location = new System.Drawing.Point(23, 5);
            this.sysLabel_Title.Movable = true;
            this.sysLabel_Title.Name = "sysLabel_Title";
            this.sysLabel_Title.Size = new System.Drawing.Size(137, 15);
            this.sysLabel_Title.TabIndex = 0;
            this.sysLabel_Title.Text = "Check for Prerequisites";
            // 
            // sysParent
            // 
            this.sysParent.Controls.Add(this.sysActionPanel);
            this.sysParent.Controls.Add(this.ActionTopPanel);
            this.sysParent.DoubleBuffer = false;
            this.sysParent.IsCurledEdge = false;
            this.sysParent.Location = new System.Drawing.Point(1, 231);
            this.sysParent.Margin = new System.Windows.Forms.Padding(0);
            this.sysParent.Movable = false;
            this.sysParent.Name = "sysParent";
            this.sysParent.PanelBorderColor = GalneVan.Tools.SysPanel.SysPanel.MyEnum.Default;
            this.sysParent.Size = new System.Drawing.Size(617, 117);
            this.sysParent.TabIndex = 4;
            // 
            // sysActionPanel
            // 
            this.sysActionPanel.BackColor = System.Drawing.Color.White;
            this.sysActionPanel.Controls.Add(this.lblregisterLink);
            this.sysActionPanel.Controls.Add(this.label4);
            this.sysActionPanel.Controls.Add(this.supportLink);
            this.sysActionPanel.Controls.Add(this.ActionLinkLabel);
            this.sysActionPanel.Controls.Add(this.ActionLabel);
            this.sysActionPanel.DoubleBuffer = false;
            this.sysActionPanel.IsCurledEdge = false;
            this.sysActionPanel.Location = new System.Drawing.Point(0, 25);
            this.sysActionPanel.Margin = new System.Windows.Forms.Padding(0);
            this.sysActionPanel.Movable = false;
            this.sysActionPanel.Name = "sysActionPanel";
            this.sysActionPanel.PanelBorderColor = GalneVan.Tools.SysPanel.SysPanel.MyEnum.Default;
            this.sysActionPanel.Size = new System.Drawing.Size(618, 94);
            this.sysActionPanel.TabIndex = 12;
            // 
            // lblregisterLink
            // 
            this.lblregisterLink.BackColor = System.Drawing.Color.Transparent;
            this.lblregisterLink.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblregisterLink.LinkColor = System.Drawing.Color.Blue;
            this.lblregisterLink.Location = new System.Drawing.Point(11, 38);
            this.lblregisterLink.Name = "lblregisterLink";
            this.lblregisterLink.Size = new System.Drawing.Size(531, 15);
            this.lblregisterLink.TabIndex = 11;
            this.lblregisterLink.Visible = false;
            this.lblregisterLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblregisterLink_LinkClicked);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(11, 71);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(98, 13);
            this.label4.TabIndex = 9;
            this.label4.Text = "Contact Support :";
            // 
            // supportLink
            // 
            this.supportLink.AutoSize = true;
            this.supportLink.BackColor = System.Drawing.Color.Transparent;
            this.supportLink.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.supportLink.LinkColor = System.Drawing.Color.Blue;
            this.supportLink.Location = new System.Drawing.Point(115, 71);
            this.supportLink.Name = "supportLink";
            this.supportLink.Size = new System.Drawing.Size(237, 13);
            this.supportLink.TabIndex = 10;
            this.supportLink.TabStop = true;
            this.supportLink.Text = "http://www.vendor.example/live-support/";
            this.supportLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.supportLink_LinkClicked_1);
            // 
            // ActionLinkLabel
            // 
            this.ActionLinkLabel.BackColor = System.Drawing.Color.Transparent;
            this.ActionLinkLabel.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ActionLinkLabel.LinkColor = System.Drawing.Color.Blue;
            this.ActionLinkLabel.Location = new System.Drawing.Point(11, 38);
            this.ActionLinkLabel.Name = "ActionLinkLabel";
            this.ActionLinkLabel.Size = new System.Drawing.Size(532, 15);
            this.ActionLinkLabel.TabIndex = 1;
            this.ActionLinkLabel.TabStop = true;
            this.ActionLinkLabel.Text = "*";
            this.ActionLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.ActionLinkLabel_LinkClicked);
            // 
            // ActionLabel
            // 
            this.ActionLabel.BackColor = System.Drawing.Color.Transparent;
            this.ActionLabel.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ActionLabel.ForeColor = System.Drawing.Color.Black;
            this.ActionLabel.Location = new System.Drawing.Point(11, 10);
            this.ActionLabel.Name = "ActionLabel";
            this.ActionLabel.Size = new System.Drawing.Size(533, 18);
            this.ActionLabel.TabIndex = 0;
            this.ActionLabel.Text = "label1";
            // 
            // ActionTopPanel
            // 
            this.ActionTopPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ActionTopPanel.BackgroundImage")));
            this.ActionTopPanel.Controls.Add(this.lblDetails);
            this.ActionTopPanel.Location = new System.Drawing.Point(0, 0);
            this.ActionTopPanel.Margin = new System.Windows.Forms.Padding(0);
            this.ActionTopPanel.Name = "ActionTopPanel";
            this.ActionTopPanel.Size = new System.Drawing.Size(620, 25);
            this.ActionTopPanel.TabIndex = 4;
            this.ActionTopPanel.Visible = false;
            // 
            // lblDetails
            // 
            this.lblDetails.AutoSize = true;
            this.lblDetails.BackColor = System.Drawing.Color.Transparent;
            this.lblDetails.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDetails.ForeColor = System.Drawing.Color.White;
            this.lblDetails.Location = new System.Drawing.Point(7, 5);
            this.lblDetails.Name = "lblDetails";
            this.lblDetails.Size = new System.Drawing.Size(42, 13);
            this.lblDetails.TabIndex = 0;
            this.lblDetails.Text = "Details";
            // 
            // sysPanel_Bottom
            // 
            this.sysPanel_Bottom.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("sysPanel_Bottom.BackgroundImage")));
            this.sysPanel_Bottom.Controls.Add(this.sysButton_Ok);
            this.sysPanel_Bottom.DoubleBuffer = false;
            this.sysPanel_Bottom.IsCurledEdge = false;
            this.sysPanel_Bottom.Location = new System.Drawing.Point(1, 350);
            this.sysPanel_Bottom.Margin = new System.Windows.Forms.Padding(0);
            this.sysPanel_Bottom.Movable = false;
            this.sysPanel_Bottom.Name = "sysPanel_Bottom";
            this.sysPanel_Bottom.PanelBorderColor = GalneVan.Tools.SysPanel.SysPanel.MyEnum.Default;
            this.sysPanel_Bottom.Size = new System.Drawing.Size(617, 30);
            this.sysPanel_Bottom.TabIndex = 1;
            // 
            // sysButton_Ok
            // 
            this.sysButton_Ok.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.sysButton_Ok.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysButton_Ok.Location = new System.Drawing.Point(538, 3);
            this.sysButton_Ok.Name = "sysButton_Ok";
            this.sysButton_Ok.Size = new System.Drawing.Size(75, 23);
            this.sysButton_Ok.TabIndex = 0;
            this.sysButton_Ok.Text = "OK";
            this.sysButton_Ok.UseVisualStyleBackColor = true;
            this.sysButton_Ok.Click += new System.EventHandler(this.sysButton_Ok_Click);
            // 
            // PrerequisteDataGridView
            // 
            this.PrerequisteDataGridView.AllowSort = true;
            this.PrerequisteDataGridView.AllowToolTipText = true;
            this.PrerequisteDataGridView.AllowUserToAddRows = false;
            this.PrerequisteDataGridView.AllowUserToDeleteRows = false;
            this.PrerequisteDataGridView.AllowUserToResizeRows = false;
            this.PrerequisteDataGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.PrerequisteDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.PrerequisteDataGridView.BackgroundColor = System.Drawing.Color.White;
            this.PrerequisteDataGridView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.PrerequisteDataGridView.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            columnHeaderCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            columnHeaderCellStyle.BackColor = System.Drawing.Color.AliceBlue;
            columnHeaderCellStyle.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            columnHeaderCellStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            columnHeaderCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            columnHeaderCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            columnHeaderCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.PrerequisteDataGridView.ColumnHeadersDefaultCellStyle = columnHeaderCellStyle;
            this.PrerequisteDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.PrerequisteDataGridView.EnableHeadersVisualStyles = false;
            this.PrerequisteDataGridView.GridColor = System.Drawing.Color.FromArgb(190, 218, 255);
            this.PrerequisteDataGridView.Location = new System.Drawing.Point(1, 27);
            this.PrerequisteDataGridView.Margin = new System.Windows.Forms.Padding(0);
            this.PrerequisteDataGridView.Name = "PrerequisteDataGridView";
            this.PrerequisteDataGridView.PagingSize = 0;
            this.PrerequisteDataGridView.ReadOnly = true;
            rowHeaderCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            rowHeaderCellStyle.BackColor = System.Drawing.SystemColors.Control;
            rowHeaderCellStyle.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            rowHeaderCellStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            rowHeaderCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            rowHeaderCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            rowHeaderCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.PrerequisteDataGridView.RowHeadersDefaultCellStyle = rowHeaderCellStyle;
            this.PrerequisteDataGridView.RowHeadersVisible = false;
            this.PrerequisteDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.PrerequisteDataGridView.Size = new System.Drawing.Size(617, 203);
            this.PrerequisteDataGridView.TabIndex = 3;
            this.PrerequisteDataGridView.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.PrerequisteDataGridView_CellClick);
            this.PrerequisteDataGridView.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.PrerequisteDataGridView_CellContentClick);
            // 
            // Prerequesite
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(619, 381);
            this.ControlBox = false;
            this.Controls.Add(this.sysTableLayoutPanel1);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Prerequesite";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.sysTableLayoutPanel1.ResumeLayout(false);
            this.sysPanel_Title.ResumeLayout(false);
            this.sysPanel_Title.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.sysParent.ResumeLayout(false);
            this.sysActionPanel.ResumeLayout(false);
            this.sysActionPanel.PerformLayout();
            this.ActionTopPanel.ResumeLayout(false);
            this.ActionTopPanel.PerformLayout();
            this.sysPanel_Bottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PrerequisteDataGridView)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Only the member names are used, through ToString in checkOSPlatform; the values 0 to 3
        /// are not the architecture codes read from SYSTEM_INFO.
        /// </summary>
        public enum Platform
        {
            X86 = 0,
            X64 = 1,
            IA64 = 2,
            Unknown = 3
        }

        /// <summary>
        /// Predefined registry root handles; checkMsOffice passes HKEY_LOCAL_MACHINE as the parent
        /// key to RegOpenKeyEx.
        /// </summary>
        public enum RegHive : UInt32
        {
            HKEY_CLASSES_ROOT = 0x80000000,
            HKEY_CURRENT_USER = 0x80000001,
            HKEY_LOCAL_MACHINE = 0x80000002,
            HKEY_USERS = 0x80000003,
            HKEY_CURRENT_CONFIG = 0x80000005
        }

        /// <summary>
        /// Access-right flags for samDesired, combined with OR; QueryValue with WOW64_64Key gives
        /// 0x101. WOW64_64Key and WOW64_32Key choose which registry view is opened.
        /// </summary>
        public enum RegSAM
        {
            QueryValue = 0x00001,
            SetValue = 0x00002,
            CreateSubKey = 0x00004,
            EnumerateSubKeys = 0x00008,
            Notify = 0x00010,
            CreateLink = 0x00020,
            WOW64_32Key = 0x00200,
            WOW64_64Key = 0x00100,
            WOW64_Res = 0x00300,
            Read = 0x20019,
            Write = 0x20006,
            Execute = 0x20019,
            AllAccess = 0xF003F
        }

        #region SYSTEM_INFO struct
        /// <summary>
        /// Mirrors the native SYSTEM_INFO layout, so the fields must keep this order and width for
        /// the P/Invoke calls to fill them correctly. Only wProcessorArchitecture is read.
        /// Pointer-sized fields use IntPtr and UIntPtr so the layout fits both 32-bit and 64-bit
        /// processes.
        /// </summary>
        internal struct SYSTEM_INFO
        {
            public ushort wProcessorArchitecture;
            public ushort wReserved;
            public uint dwPageSize;
            public IntPtr lpMinimumApplicationAddress;
            public IntPtr lpMaximumApplicationAddress;
            public UIntPtr dwActiveProcessorMask;
            public uint dwNumberOfProcessors;
            public uint dwProcessorType;
            public uint dwAllocationGranularity;
            public ushort wProcessorLevel;
            public ushort wProcessorRevision;
        }
        #endregion
    }
}
