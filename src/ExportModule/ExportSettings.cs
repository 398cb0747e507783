/*
 * Builds a borderless settings dialog whose header, footer and per-export-type tab are driven by
 * an export settings XML file, then validates the user's choices and writes them back to that file
 * and to static Settings values. The constructor loads the XML into m_xmlDoc. Unless an empty
 * object is requested, it then styles the header and footer and builds the tab for the selected
 * export type; each child node of the tab picks an Add...OnTab method that puts a user control in
 * a table row and records it in a per-type dictionary. On save, sysBtnSave_Click checks those
 * recorded controls, and saveAllTabSettings then sends each one to a Save...ToXml method that
 * edits m_xmlDoc in place and writes it to disk. A second group, reached through
 * ReadAllExportSettings and GetAllExportSettings, works the other way: it parses the file, much of
 * it by child position, into static Settings values. The shared f_nodeList field and the fixed
 * child positions tie these methods together.
 */
using Logger;
using GalneVan.Tools;
using GalneVan.Tools.SysButton;
using GalneVan.Tools.SysGroupBox;
using GalneVan.Tools.SysPanel;
using GalneVan.Tools.SysTableLayout;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using ExportModule.UserControls;
using System.Diagnostics;
using System.Linq;
using GalneVan.Tools.SysPictureBox;
using GalneVan.Tools.SysLabel;
using TORTEZA.Writer.SysWriterCommon;
using TORTEZA.MailExaminerCommon;

namespace ExportModule
{
    /// <summary>
    /// The form owns the settings document for its whole lifetime. Because the public and internal
    /// read and save methods further down all use the same m_xmlDoc, an instance created with
    /// f_CreateEmptyObject set to true can still read and write the file without building any tabs.
    /// </summary>
    public class ExportSettings : Form
    {
        #region ------------------------ Variable and object declaration -----------------------

        /// <summary>
        /// In-memory copy of the export settings file. LoadExportSettingsXml also publishes it
        /// through Settings.XMLDoc.m_xmlDoc, so other holders of that reference see the same edits.
        /// Every Save method changes nodes in place and then writes the whole document to
        /// Settings.XMLDoc.m_strBasicExportSettings, so any later save also writes out edits left
        /// pending by an earlier step. It stays null when the file does not exist.
        /// </summary>
        private XmlDocument m_xmlDoc = null;
        /// <summary>
        /// Scratch node list that many read and save methods reuse instead of a local variable.
        /// SavePageHeaderFooterValueToXml does not query the document itself; it indexes whatever
        /// list the previous call left here. Reordering calls that assign this field therefore
        /// changes which node that method edits.
        /// </summary>
        private XmlNodeList f_nodeList = null;
        /// <summary>
        /// Tags for the control kinds the tab XML asks for. SetTabsVisibility appends a tag even
        /// when the Add method then skips a control whose visibility attribute is false.
        /// sysBtnSave_Click checks this list to decide which validations run. The same list
        /// instance is stored for every tab in m_DictTabControls, so tags build up across tabs
        /// instead of being kept per tab.
        /// </summary>
        private List<string> m_lstControl = new List<string>();
        /// <summary>
        /// Maps a tab's display text to the tag list. Each built tab adds one entry. Dictionary.Add
        /// throws for a repeated display text, and the catch in SetTabsVisibility logs it.
        /// </summary>
        private Dictionary<string, List<string>> m_DictTabControls = new Dictionary<string, List<string>>();
        private Color objColor = new Color();
        /// <summary>
        /// The page most recently created by AddNewTab. SetTabsVisibility sets its font and colour
        /// and adds it to the tab control after AddNewTab returns, so for each tab the two steps
        /// must run in that order.
        /// </summary>
        private TabPage tabSettings = null;
        private string[] f_colorCode = null;
        /// <summary>
        /// Public static logger that every constructor call reassigns, so all instances log through
        /// the one created last. It is assigned before InitializeComponent and the XML load so that
        /// their later error paths can use it.
        /// </summary>
        public static ExceptionLogger m_objLogFile = null;
        /// <summary>
        /// Export type names whose tabs are built and whose controls are validated and saved.
        /// setPropertiesFromXML adds the normalised selected type, and readExportTypes can append
        /// element names whose visibility is "true". Each entry is used as a key into
        /// _TabWiseControlList.
        /// </summary>
        private List<String> objExportTypes = new List<string>();
        /// <summary>
        /// The control references below are set by Add or Save methods, and several Save methods
        /// clear them in their finally blocks. Each therefore refers only to the control handled
        /// last, not to a stable per-tab control.
        /// </summary>
        private PaperPreference m_objPaperPreference = null;
        private PaperMargin m_objPaperMargin = null;
        private VcardVersion m_objVcardVersion = null;
        private LiveExchange m_objLiveExchange = null;
        private SplitControl m_objSplitControl = null;
        private NamingConvention m_objNamingControl = null;
        private DateFilterControl m_objDateFilterControl = null;
        private DateRangeControl m_objDataRangeControl = null;
        /// <summary>
        /// The last SplitControl created by AddSplitPSTControlOnTab. SaveSplitPSTControlValueToXml
        /// reads the split limit and split type from this field rather than from the control it
        /// finds in the dictionary, and then clears the field in its finally block.
        /// </summary>
        private SplitControl m_objSplit = null;
        private BatesNumberControl m_objBatesNumberControl = null;
        private AttachmentPreference m_objAttachmentPreferenceControl = null;
        private GalneVan.Tools.SysCheckBox.SysCheckBox sysChkInternetMessageHeader = null;
        private DateStampControl m_objDateStampControl = null;
        private UserValidationControl m_objUserValidationControl = null;
        private CategoryControl m_objCategoryControl = null;
        private O365ImpersonationControl m_objO365Control = null;

        /// <summary>
        /// For each export type, the controls placed on its tab, keyed by the strings the Add
        /// methods use, such as "PaperMargin" or "PaperPreference". SetTabsVisibility fills it, and
        /// sysBtnSave_Click and saveAllTabSettings look entries up by export type name. A tab's XML
        /// name attribute must therefore equal the string in objExportTypes, or its settings are
        /// neither validated nor saved.
        /// </summary>
        private Dictionary<string, Dictionary<string, object>> _TabWiseControlList = new Dictionary<string, Dictionary<string, object>>();

        #endregion ----------------x--------- End of variables --------------x-----------------

        #region ------------------- Constructor and Control Events -------------------------

        /// <summary>
        /// The constructor creates the logger, lays out the designer controls, loads the XML and
        /// optionally builds tabs, in that order, because the later steps log errors, fill designer
        /// fields and read m_xmlDoc. Passing true for f_CreateEmptyObject stops after the XML load.
        /// If the settings file is missing, m_xmlDoc stays null and building from XML throws out of
        /// the constructor, because the header reader queries the document outside its try block.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExportSettings(Boolean f_CreateEmptyObject, string p_strSelectedExportType)
        {
            m_objLogFile = new ExceptionLogger("ExportOptionView");
            InitializeComponent();
            LoadExportSettingsXml();
            if (!f_CreateEmptyObject)
                setPropertiesFromXML(p_strSelectedExportType);
        }

        /// <summary>
        /// Loads settings paramters of export options to  XML Document
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void LoadExportSettingsXml()
        {
            // A missing file leaves m_xmlDoc and the shared reference unchanged, so a reload
            // through ReadAllExportSettings keeps the previously loaded document. XmlDocument.Load
            // throws on malformed XML, and this method does not catch that.
            if (System.IO.File.Exists(Settings.XMLDoc.m_strBasicExportSettings))
            {
                m_xmlDoc = new XmlDocument();
                m_xmlDoc.Load(Settings.XMLDoc.m_strBasicExportSettings);
                // Publishes the newly loaded document so that code reading
                // Settings.XMLDoc.m_xmlDoc sees the same instance this form edits and saves.
                Settings.XMLDoc.m_xmlDoc = m_xmlDoc;
            }
        }

        /// <summary>
        /// reading properties from XML File
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void setPropertiesFromXML(string p_SelectedExportType)
        {
            // Normalises the incoming type label to the names used in the XML. A label containing
            // "LIVE EXCHANGE" becomes "EXCHANGE"; otherwise, a label containing the lowercase text
            // "office365" becomes "Office365". Both are case-sensitive ordinal substring tests, so
            // "OFFICE365" passes through unchanged. Any other label is used as given.
            if (p_SelectedExportType.Contains("LIVE EXCHANGE"))
                p_SelectedExportType = "EXCHANGE";
            else if (p_SelectedExportType.Contains("office365"))
            {
                p_SelectedExportType = "Office365";
            }
            // The normalised name is appended rather than assigned, so calling this twice on one
            // instance leaves both names in objExportTypes for all later lookups.
            objExportTypes.Add(p_SelectedExportType);
            // The header and footer are styled before the tabs are built. These readers do not
            // depend on each other, but each one queries m_xmlDoc outside its try block, so the
            // document must already be loaded.
            ReadHeaderPropertiesFromXml();
            ReadFooterPropertiesFromXml();
            // Tabs are built last because SetTabsVisibility matches XML children against
            // objExportTypes, which must already hold the type added above.
            SetTabsVisibility();
        }

        #endregion ----------x--- End of Constructor and Control Events ----x-----------------

        #region ------------------------------- Method Definition -------------------------------

        /// <summary>
        /// Reading Export Types from XML.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void readExportTypes(XmlDocument m_xmlDoc)
        {
            // Collects the names of child elements under each export-types node whose visibility
            // attribute is exactly the lowercase string "true"; "True" is not accepted here,
            // unlike the bool.Parse calls elsewhere. A child without a visibility attribute makes
            // the indexer return null. The resulting exception is logged and ends the scan,
            // keeping the names gathered so far.
            try
            {
                // The parameter hides the m_xmlDoc field, so the scanned document is the one
                // passed in. The result is still stored in the shared f_nodeList field.
                f_nodeList = m_xmlDoc.GetElementsByTagName(Settings.XMLDoc.m_strTagBasicExportSettings_ExportTypes);
                foreach (XmlNode nodeTypes in f_nodeList)
                {
                    if (nodeTypes.HasChildNodes)
                    {
                        foreach (XmlNode objTypes in nodeTypes.ChildNodes)
                        {
                            if (objTypes.Attributes["visibility"].Value.ToString() == "true")
                                objExportTypes.Add(objTypes.Name);
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError("ExportOptionView", "readExportTypes", Ex.Message);
                m_objLogFile.LogError("ExportOptionView", "readExportTypes", Ex.StackTrace);
            }
        }

        /// <summary>
        /// Check wether tabs are visible or not on the basis of export option selected
        /// if visible then add tab and add tab controls by calling below methods
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetTabsVisibility()
        {
            // Walks the common-tabs nodes. For each one, it builds a tab from the first child
            // whose name attribute is one of the selected export types, and the break after that
            // child stops the scan of its siblings. Each grandchild's name attribute picks an Add
            // method that appends one row to the tab's table and records the control. The
            // collected controls are then stored under the child's name in _TabWiseControlList.
            SysTableLayoutPanel objTab = null;
            f_nodeList = m_xmlDoc.GetElementsByTagName(Settings.XMLDoc.m_strTagBasicExportSettings_CommonTabs);
            
            float lX_Position;
            
            // Errors are caught here per common node, below per child, and inside per grandchild,
            // so a malformed entry skips only its own level and the scan continues with the next
            // sibling.
            foreach (XmlNode nodeCommon in f_nodeList)
            {
                try
                {
                    if (nodeCommon.HasChildNodes)
                    {
                        foreach (XmlNode objXmlChild in nodeCommon.ChildNodes)
                        {
                            // A new control dictionary for each child, so each export type gets
                            // its own map even though all of them share the tag list m_lstControl.
                            Dictionary<string, object> lDictControlList = new Dictionary<string, object>();
                            try
                            {
                                // The name attribute must match an entry of objExportTypes
                                // exactly, including case. A child without that attribute throws;
                                // the catch below logs it and the loop moves on to the next child.
                                if (objExportTypes.Contains(objXmlChild.Attributes[Settings.XMLDoc.m_strAttribName].Value))
                                {
                                    // sets the Visibility of tab from XML file
                                    if (Convert.ToBoolean(objXmlChild.Attributes[Settings.XMLDoc.m_strVisibility].Value.ToString()) == false)
                                    {
                                        // When the tab is marked hidden, the designer page
                                        // tabPDFSettings is removed whatever the export type. The
                                        // continue then skips to the next sibling without
                                        // recording anything in _TabWiseControlList, so save-time
                                        // lookups find no controls for that type.
                                        exportTabControl.TabPages.Remove(tabPDFSettings);
                                        continue;
                                    }
                                    //create new tab
                                    objTab = AddNewTab(objTab, objXmlChild);

                                    //add font
                                    tabSettings.Font = new Font(objXmlChild.Attributes[Settings.XMLDoc.m_strAttribFont].Value.ToString(), 8.25F, System.Drawing.FontStyle.Regular);
                                    //add color
                                    objColor = Color.FromName(objXmlChild.Attributes["ForeColor"].Value.ToString());
                                    //set fore color of tab text
                                    tabSettings.ForeColor = objColor;

                                    // Only a tab that has grandchild nodes is added to the tab
                                    // control and to m_DictTabControls. A tab without
                                    // grandchildren is still registered below with an empty
                                    // control map.
                                    if (objXmlChild.HasChildNodes)
                                    {

                                        foreach (XmlNode childNode in objXmlChild.ChildNodes)
                                        {
                                            lX_Position = 100 / objXmlChild.ChildNodes.Count;

                                            try
                                            {
                                                // Dispatches on the grandchild's name attribute.
                                                // Names not listed fall to the default and add
                                                // nothing. Each listed case calls its Add method and
                                                // then appends its tag, whether or not the Add
                                                // method actually placed a control. PDFAdvance and
                                                // PRINTAdvance share one builder and one tag, and
                                                // Office365 reuses the live exchange export builder
                                                // with its own tag.
                                                switch (childNode.Attributes[Settings.XMLDoc.m_strAttribName].Value)
                                                {
                                                    case "PaperMargin":
                                                        AddMargineControlOnTab(ref objTab, childNode, ref lDictControlList);
                                                        // The tag and the dictionary key differ here
                                                        // ("Margine" versus "PaperMargin"). sysBtnSave_Click
                                                        // checks the tag list only for the tags it names,
                                                        // while the save dispatch in saveAllTabSettings uses
                                                        // the dictionary key.
                                                        m_lstControl.Add("Margine");
                                                        break;

                                                    case "PageSettings":
                                                        // The page settings row is recorded under the
                                                        // dictionary key "PaperPreference".
                                                        // saveAllTabSettings keys on that name to save both
                                                        // the page size and the header and footer text.
                                                        AddPageSettingsControlOnTab(ref objTab, childNode, ref lDictControlList);
                                                        m_lstControl.Add("PageSettings");
                                                        break;

                                                    case "NamingConvention":
                                                        AddNamingConventionControlOnTab(ref objTab, childNode, ref lDictControlList);
                                                        m_lstControl.Add("NamingConvention");
                                                        break;

                                                    case "AttachmentNamingConvention":
                                                        AddAttachmentNamingConventionControlOnTab(ref objTab, childNode, ref lDictControlList);
                                                        m_lstControl.Add("AttachmentNamingConvention");
                                                        break;

                                                    case "SplitPSTControl":
                                                        AddSplitPSTControlOnTab(ref objTab, childNode, ref lDictControlList);
                                                        m_lstControl.Add("SplitPSTControl");
                                                        break;

                                                    case "DateFilterControl":
                                                        AddDateFilterControlOnTab(ref objTab, childNode, ref lDictControlList);
                                                        m_lstControl.Add("DateFilterControl");
                                                        break;

                                                    case "DateRangeControl":
                                                        AddDateRangeControlOnTab(ref objTab, childNode, ref lDictControlList);
                                                        m_lstControl.Add("DateRangeControl");
                                                        break;

                                                    case "CategoriesFilterControl":
                                                        AddCategoriesFilterControlOnTab(ref objTab, childNode, ref lDictControlList);
                                                        m_lstControl.Add("CategoriesFilterControl");
                                                        break;

                                                    case  "LiveExchangeControl" :
                                                            AddLiveExchangeControlOnTab(ref objTab, childNode, ref lDictControlList);
                                                            m_lstControl.Add("LiveExchangeControl");
                                                            break;

                                                    // PDFAdvance and PRINTAdvance build the same
                                                    // composite control, which receives the control
                                                    // dictionary by reference. Keys that
                                                    // saveAllTabSettings handles, such as
                                                    // "BatesNumberFormat", "DateStamp",
                                                    // "InternetMessageHeader" and
                                                    // "AttachmentPreference", are not added by any Add
                                                    // method in this class.
                                                    case "PDFAdvance" :
                                                            AddPDFExportControlOnTab(ref objTab, childNode, ref lDictControlList);
                                                            m_lstControl.Add("PDFExportControl");
                                                            break;

                                                    case "PRINTAdvance":
                                                        AddPDFExportControlOnTab(ref objTab, childNode, ref lDictControlList);
                                                        m_lstControl.Add("PDFExportControl");
                                                        break;

                                                    // LiveExchangeAdvance gets the composite export
                                                    // control but is tagged "LiveExchangeControl". That
                                                    // tag makes sysBtnSave_Click run its first
                                                    // validation block when this tab is present.
                                                    case "LiveExchangeAdvance":
                                                        AddLiveExchangeExportControlOnTab(ref objTab, childNode, ref lDictControlList);
                                                        m_lstControl.Add("LiveExchangeControl");
                                                        break;

                                                    case "UserImpersonationControl":
                                                        AddUserImpersonationControlOnTAb(ref objTab, childNode, ref lDictControlList);
                                                        m_lstControl.Add("UserImpersonationControl");
                                                       break;

                                                    // Office365 reuses the live exchange export builder.
                                                    // Its tag "Office365" is not one that
                                                    // sysBtnSave_Click looks for, so the Office365
                                                    // checks there depend instead on the
                                                    // "UserImpersonationControl" tag and on shared
                                                    // flags.
                                                    case "Office365":
                                                        AddLiveExchangeExportControlOnTab(ref objTab, childNode, ref lDictControlList);
                                                        m_lstControl.Add("Office365");
                                                        break;

                                                    case "VCARDAdvance":
                                                        AddVcardControlOnTab(ref objTab, childNode, ref lDictControlList);
                                                        m_lstControl.Add("VCARDAdvance");
                                                        break;

                                                    default:
                                                        break;
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                m_objLogFile.LogError("ExportOptionView", "SetTabsVisibility", ex.Message);
                                                m_objLogFile.LogError("ExportOptionView", "SetTabsVisibility", ex.StackTrace);
                                            }
                                        }

                                        // The page goes to exportTabControl only after every
                                        // grandchild has been processed. A failure in one
                                        // grandchild has already been logged and does not stop the
                                        // page from being added.
                                        exportTabControl.Controls.Add(tabSettings);
                                        // Stores the shared tag list by reference. If this Add
                                        // throws because the display text repeats, the
                                        // _TabWiseControlList registration and the break below are
                                        // skipped, so the scan continues with later siblings even
                                        // though the page is already on the tab control.
                                        m_DictTabControls.Add(tabSettings.Text, m_lstControl);
                                    }
                                    // Keyed by the XML name attribute, which passed the
                                    // objExportTypes check above, so later lookups by export type
                                    // find this map. A matching child with the same name under
                                    // another common-tabs node would throw on this Add, and the
                                    // catch would log it.
                                    _TabWiseControlList.Add(objXmlChild.Attributes[Settings.XMLDoc.m_strAttribName].Value.ToString(), lDictControlList);
                                    // Stops after the first matching child, so at most one tab is
                                    // built per common-tabs node, even when objExportTypes holds
                                    // several names.
                                    break;
                                }
                            }
                            catch (Exception ex)
                            {
                                m_objLogFile.LogError("ExportOptionView", "SetTabsVisibility", ex.Message);
                                m_objLogFile.LogError("ExportOptionView", "SetTabsVisibility", ex.StackTrace);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    m_objLogFile.LogError("ExportOptionView", "SetTabsVisibility", ex.Message);
                    m_objLogFile.LogError("ExportOptionView", "SetTabsVisibility", ex.StackTrace);
                }
            }
        }

        /// <summary>
        /// Adds the impersonation control only when the node's visibility attribute converts to
        /// true. Convert.ToBoolean accepts "true" in any letter case and throws on other text,
        /// which the catch logs; the table is unchanged if the failure comes before RowCount is
        /// raised.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddUserImpersonationControlOnTAb(ref SysTableLayoutPanel sysTblPnl, XmlNode xml, ref Dictionary<string, object> pControlList)
        {
            SysPanel pnlControlContainer = null;
            try
            {
                //add the control on the panel only if the XML file has TAG Visibility set as true.
                if (Convert.ToBoolean(xml.Attributes[Settings.XMLDoc.m_strVisibility].Value.ToString()))
                {
                    pnlControlContainer = new SysPanel() { Dock = DockStyle.Fill };
                    O365ImpersonationControl obj_ImpersonationControl = new O365ImpersonationControl(xml);
                    obj_ImpersonationControl.Visible = true;
                    obj_ImpersonationControl.Dock = DockStyle.Fill;
                    // Row bookkeeping shared by all the Add methods: RowCount is raised first and
                    // then an absolute RowStyle is appended. On a table fresh from AddNewTab, with
                    // no rows and no styles, the first control lands in row 0 with style index 0
                    // and the second in row 1. The row height is taken from the control's height
                    // at this moment, so a control that resizes later does not resize its row.
                    sysTblPnl.RowCount++;
                    // RowStyles.Add returns the index of the new style. That index equals RowCount
                    // - 1 only while the row and style counts stay in step, which AddNewTab
                    // guarantees by starting both at zero.
                    int RowIndex = sysTblPnl.RowStyles.Add(new RowStyle(SizeType.Absolute));
                    sysTblPnl.RowStyles[RowIndex].SizeType = SizeType.Absolute;
                    sysTblPnl.RowStyles[RowIndex].Height = obj_ImpersonationControl.Height;
                    pnlControlContainer.Controls.Add(obj_ImpersonationControl);
                    // The control sits inside a panel that fills its cell, and the panel is placed
                    // in column 0 of the row just added.
                    sysTblPnl.Controls.Add(pnlControlContainer, 0, sysTblPnl.RowCount - 1);
                    // The control is recorded only after layout succeeds. If an exception occurs
                    // above, no entry is left, and the save-time Office365 checks that look for
                    // "UserImpersonationControl" skip this type.
                    pControlList.Add("UserImpersonationControl",obj_ImpersonationControl);
                }
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError("ExportOptionView", "AddUserImpersonationControlOnTAb", Ex.Message);
                m_objLogFile.LogError("ExportOptionView", "AddUserImpersonationControlOnTAb", Ex.StackTrace);
            }
        }

        /// <summary>
        /// For displaying TAB Wise PDF Export settings
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddPDFExportControlOnTab(ref SysTableLayoutPanel sysTblPnl, XmlNode xml, ref Dictionary<string, object> controlList)
        {
            // Unlike most Add methods, this one checks no visibility attribute, and the composite
            // control receives the tab's control dictionary by reference in its constructor.
            // Exceptions are swallowed without logging, so a failure after RowCount is raised can
            // leave an empty row with nothing recorded.
            SysPanel pnlControlContainer = null;
            try
            {
                pnlControlContainer = new SysPanel() { Dock = DockStyle.Fill };
                PDFExportControl obj_PDFExportCntrl = new PDFExportControl(xml, ref controlList);
                obj_PDFExportCntrl.Dock = DockStyle.Fill;
                sysTblPnl.RowCount++;
                int RowIndex = sysTblPnl.RowStyles.Add(new RowStyle(SizeType.Absolute));
                sysTblPnl.RowStyles[RowIndex].SizeType = SizeType.Absolute;
                sysTblPnl.RowStyles[RowIndex].Height = obj_PDFExportCntrl.Height;
                pnlControlContainer.Controls.Add(obj_PDFExportCntrl);
                sysTblPnl.Controls.Add(pnlControlContainer, 0, sysTblPnl.RowCount - 1);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Same layout as AddPDFExportControlOnTab, used for both the live exchange and the
        /// Office365 export control: no visibility check, the dictionary passed by reference to the
        /// constructor, and any exception discarded without a log entry.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddLiveExchangeExportControlOnTab(ref SysTableLayoutPanel sysTblPnl, XmlNode xml, ref Dictionary<string, object> controlList)
        {
            SysPanel pnlControlContainer = null;
            try
            {
                pnlControlContainer = new SysPanel() { Dock = DockStyle.Fill };
                LiveExchangeExportControl obj_LiveExchangeExportControl = new LiveExchangeExportControl(xml, ref controlList);
                obj_LiveExchangeExportControl.Dock = DockStyle.Fill;
                sysTblPnl.RowCount++;
                int RowIndex = sysTblPnl.RowStyles.Add(new RowStyle(SizeType.Absolute));
                sysTblPnl.RowStyles[RowIndex].SizeType = SizeType.Absolute;
                sysTblPnl.RowStyles[RowIndex].Height = obj_LiveExchangeExportControl.Height;
                pnlControlContainer.Controls.Add(obj_LiveExchangeExportControl);
                sysTblPnl.Controls.Add(pnlControlContainer, 0, sysTblPnl.RowCount - 1);
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Replaces both the form-level tabSettings field and the caller's table with new
        /// instances. The table gets one absolute column 100 wide and no rows, which the Add
        /// methods then extend. The page's Name comes from the XML name attribute, which
        /// GetSelectedTab matches, and its Text comes from the display-name attribute. If reading
        /// either attribute throws, the error is logged and the new table is still returned,
        /// possibly not yet attached to the page.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private SysTableLayoutPanel AddNewTab(SysTableLayoutPanel objTab, XmlNode objXmlChild)
        {
            try
            {
                tabSettings = new TabPage() { BackColor = Color.FromName("White") };
                objTab = new SysTableLayoutPanel() { Margin = new Padding(0), Dock = DockStyle.Fill };
                objTab.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 100));

                tabSettings.Text = objXmlChild.Attributes[Settings.XMLDoc.m_strAttribDisplayName].Value.ToString();
                tabSettings.BackColor = Color.White;
                tabSettings.Name = objXmlChild.Attributes[Settings.XMLDoc.m_strAttribName].Value.ToString();
                tabSettings.Controls.Add(objTab);
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError("ExportOptionView", "AddNewTab", Ex.Message);
                m_objLogFile.LogError("ExportOptionView", "AddNewTab", Ex.StackTrace);
            }
            return objTab;
        }

        /// <summary>
        /// For displaying TAB Wise LiveExchange settings
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddLiveExchangeControlOnTab(ref SysTableLayoutPanel sysTblPnl, XmlNode xml, ref Dictionary<string, object> pControlList)
        {
            // Places the live exchange credential control without checking a visibility attribute,
            // docked to the top of its panel instead of filling it. It is recorded as
            // "LiveExchangeControl", the key that sysBtnSave_Click and
            // SaveLiveExchangeControlValueToXml read.
            SysPanel pnlControlContainer = null;
            try
            {
                pnlControlContainer = new SysPanel() { Dock = DockStyle.Fill };
                LiveExchange obj_LiveExchange = new LiveExchange(xml);
                obj_LiveExchange.Visible = true;
                obj_LiveExchange.Dock = DockStyle.Top;
                sysTblPnl.RowCount++;
                int RowIndex = sysTblPnl.RowStyles.Add(new RowStyle(SizeType.Absolute));
                sysTblPnl.RowStyles[RowIndex].SizeType = SizeType.Absolute;
                sysTblPnl.RowStyles[RowIndex].Height = obj_LiveExchange.Height;
                pnlControlContainer.Controls.Add(obj_LiveExchange);
                sysTblPnl.Controls.Add(pnlControlContainer, 0, sysTblPnl.RowCount - 1);
                pControlList.Add("LiveExchangeControl", obj_LiveExchange);
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError("ExportOptionView", "AddLiveExchangeControlOnTab", Ex.Message);
                m_objLogFile.LogError("ExportOptionView", "AddLiveExchangeControlOnTab", Ex.StackTrace);
            }
        }

        /// <summary>
        /// For displaying TAB Wise CategoriesFilter settings
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddCategoriesFilterControlOnTab(ref SysTableLayoutPanel sysTblPnl, XmlNode xml, ref Dictionary<string, object> pControlList)
        {
            // Places the category filter control when it is visible and records it under
            // "CategoriesFilterControl". Both the save-time check of its m_bInvalidSettings and
            // SaveCategoryControlValueToXml use that key.
            SysPanel pnlControlContainer = null;
            try
            {
                //add the control on the panel only if the XML file has TAG Visibility set as true.
                if (Convert.ToBoolean(xml.Attributes[Settings.XMLDoc.m_strVisibility].Value.ToString()))
                {
                    pnlControlContainer = new SysPanel() { Dock = DockStyle.Fill };

                    CategoryControl obj_CategoryControl = new CategoryControl(xml);
                    obj_CategoryControl.Visible = true;
                    obj_CategoryControl.Dock = DockStyle.Fill;
                    sysTblPnl.RowCount++;
                    int RowIndex = sysTblPnl.RowStyles.Add(new RowStyle(SizeType.Absolute));
                    sysTblPnl.RowStyles[RowIndex].SizeType = SizeType.Absolute;
                    sysTblPnl.RowStyles[RowIndex].Height = obj_CategoryControl.Height;
                    pnlControlContainer.Controls.Add(obj_CategoryControl);
                    sysTblPnl.Controls.Add(pnlControlContainer, 0, sysTblPnl.RowCount - 1);
                    pControlList.Add("CategoriesFilterControl", obj_CategoryControl);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("ExportOptionView", "AddCategoriesFilterControlOnTab", ex.Message);
                m_objLogFile.LogError("ExportOptionView", "AddCategoriesFilterControlOnTab", ex.StackTrace);
            }
        }

        /// <summary>
        /// For displaying TAB Wise DateFilter settings
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddDateFilterControlOnTab(ref SysTableLayoutPanel sysTblPnl, XmlNode xml, ref Dictionary<string, object> pControlList)
        {
            // Same visible-only pattern, for the date filter; the row height uses Size.Height,
            // which equals Height. Errors are logged under the method name
            // AddSplitPSTControlOnTab, so log entries with that name can come from either method.
            SysPanel pnlControlContainer = null;
            try
            {
                //add the control on the panel only if the XML file has TAG Visibility set as true.
                if (Convert.ToBoolean(xml.Attributes[Settings.XMLDoc.m_strVisibility].Value.ToString()))
                {
                    pnlControlContainer = new SysPanel() { Dock = DockStyle.Fill };

                    DateFilterControl obj_DateFilterControl = new DateFilterControl(xml);
                    obj_DateFilterControl.Visible = true;
                    obj_DateFilterControl.Dock = DockStyle.Fill;
                    sysTblPnl.RowCount++;
                    int RowIndex = sysTblPnl.RowStyles.Add(new RowStyle(SizeType.Absolute));
                    sysTblPnl.RowStyles[RowIndex].SizeType = SizeType.Absolute;
                    sysTblPnl.RowStyles[RowIndex].Height = obj_DateFilterControl.Size.Height;
                    pnlControlContainer.Controls.Add(obj_DateFilterControl);
                    sysTblPnl.Controls.Add(pnlControlContainer, 0, sysTblPnl.RowCount - 1);
                    pControlList.Add("DateFilterControl", obj_DateFilterControl);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("ExportOptionView", "AddSplitPSTControlOnTab", ex.Message);
                m_objLogFile.LogError("ExportOptionView", "AddSplitPSTControlOnTab", ex.StackTrace);
            }
        }

        /// <summary>
        /// For displaying TAB Wise DateRange settings
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddDateRangeControlOnTab(ref SysTableLayoutPanel sysTblPnl, XmlNode xml, ref Dictionary<string, object> pControlList)
        {
            // Places the date range control when it is visible, under "DateRangeControl".
            // sysBtnSave_Click rejects the save while its m_bInvalidSettings is set, and
            // SaveDateRangeControlValueToXml writes only its enabled flag.
            SysPanel pnlControlContainer = null;
            try
            {
                //add the control on the panel only if the XML file has TAG Visibility set as true.
                if (Convert.ToBoolean(xml.Attributes[Settings.XMLDoc.m_strVisibility].Value.ToString()))
                {
                    pnlControlContainer = new SysPanel() { Dock = DockStyle.Fill };

                    DateRangeControl obj_DateRangeControl = new DateRangeControl(xml);
                    obj_DateRangeControl.Visible = true;
                    obj_DateRangeControl.Dock = DockStyle.Fill;
                    sysTblPnl.RowCount++;
                    int RowIndex = sysTblPnl.RowStyles.Add(new RowStyle(SizeType.Absolute));
                    sysTblPnl.RowStyles[RowIndex].SizeType = SizeType.Absolute;
                    sysTblPnl.RowStyles[RowIndex].Height = obj_DateRangeControl.Size.Height;
                    pnlControlContainer.Controls.Add(obj_DateRangeControl);
                    sysTblPnl.Controls.Add(pnlControlContainer, 0, sysTblPnl.RowCount - 1);
                    pControlList.Add("DateRangeControl", obj_DateRangeControl);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("ExportOptionView", "AddDateRangeControlOnTab", ex.Message);
                m_objLogFile.LogError("ExportOptionView", "AddDateRangeControlOnTab", ex.StackTrace);
            }
        }

        /// <summary>
        /// For displaying TAB Wise SplitPST settings
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddSplitPSTControlOnTab(ref SysTableLayoutPanel sysTblPnl, XmlNode xml, ref Dictionary<string, object> pControlList)
        {
            // Stores the new control in m_objSplit as well as in the dictionary.
            // SaveSplitPSTControlValueToXml later reads the limit and the type through that field,
            // so if two split controls were built, both saves read the last one.
            SysPanel pnlControlContainer = null;
            try
            {
                //add the control on the panel only if the XML file has TAG Visibility set as true.
                if (Convert.ToBoolean(xml.Attributes[Settings.XMLDoc.m_strVisibility].Value.ToString()))
                {
                    pnlControlContainer = new SysPanel() { Dock = DockStyle.Fill };
                    m_objSplit = new SplitControl(xml);
                    m_objSplit.Dock = DockStyle.Fill;
                    m_objSplit.Visible = true;
                    sysTblPnl.RowCount++;
                    int RowIndex = sysTblPnl.RowStyles.Add(new RowStyle(SizeType.Absolute));
                    sysTblPnl.RowStyles[RowIndex].SizeType = SizeType.Absolute;
                    sysTblPnl.RowStyles[RowIndex].Height = m_objSplit.Height;
                    pnlControlContainer.Controls.Add(m_objSplit);

                    sysTblPnl.Controls.Add(pnlControlContainer, 0, sysTblPnl.RowCount - 1);
                    pControlList.Add("SplitPSTControl", m_objSplit);
                }
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError("ExportOptionView", "AddSplitPSTControlOnTab", Ex.Message);
                m_objLogFile.LogError("ExportOptionView", "AddSplitPSTControlOnTab", Ex.StackTrace);
            }
        }

        /// <summary>
        /// For displaying TAB Wise NamingConvention settings
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddNamingConventionControlOnTab(ref SysTableLayoutPanel sysTblPnl, XmlNode xml, ref Dictionary<string, object> pControlList)
        {
            // Creates the naming control with AutoSize turned off, so its designed height fixes
            // the row height. The control goes into m_objNamingControl, the same field
            // AddAttachmentNamingConventionControlOnTab uses, and the save method clears that
            // field afterwards. Errors are logged under the name AddPageSettingsControlOnTab.
            SysPanel pnlControlContainer = null;
            try
            {
                //add the control on the panel only if the XML file has TAG Visibility set as true.
                if (Convert.ToBoolean(xml.Attributes[Settings.XMLDoc.m_strVisibility].Value.ToString()))
                {
                    pnlControlContainer = new SysPanel() { Dock = DockStyle.Fill };
                    m_objNamingControl = new NamingConvention(xml);
                    m_objNamingControl.Visible = true;
                    m_objNamingControl.Dock = DockStyle.Fill;
                    m_objNamingControl.AutoSize = false;
                    sysTblPnl.RowCount++;
                    int RowIndex = sysTblPnl.RowStyles.Add(new RowStyle(SizeType.Absolute));
                    sysTblPnl.RowStyles[RowIndex].SizeType = SizeType.Absolute;
                    sysTblPnl.RowStyles[RowIndex].Height = m_objNamingControl.Height;
                    pnlControlContainer.Controls.Add(m_objNamingControl);

                    sysTblPnl.Controls.Add(pnlControlContainer, 0, sysTblPnl.RowCount - 1);
                    pControlList.Add("NamingConvention", m_objNamingControl);
                }
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError("ExportOptionView", "AddPageSettingsControlOnTab", Ex.Message);
                m_objLogFile.LogError("ExportOptionView", "AddPageSettingsControlOnTab", Ex.StackTrace);
            }
        }

        /// <summary>
        /// For displaying TAB Wise attachment NamingConvention settings
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddAttachmentNamingConventionControlOnTab(ref SysTableLayoutPanel sysTblPnl, XmlNode xml, ref Dictionary<string, object> pControlList)
        {
            // Builds a second NamingConvention control from the attachment node and records it as
            // "AttachmentNamingConvention". saveAllTabSettings has no case for that key; in this
            // class, SaveAttachmentPreferenceToXml is what writes the attachment naming node.
            SysPanel pnlControlContainer = null;
            try
            {
                //add the control on the panel only if the XML file has TAG Visibility set as true.
                if (Convert.ToBoolean(xml.Attributes[Settings.XMLDoc.m_strVisibility].Value.ToString()))
                {
                    pnlControlContainer = new SysPanel() { Dock = DockStyle.Fill };
                    m_objNamingControl = new NamingConvention(xml);
                    m_objNamingControl.Visible = true;
                    m_objNamingControl.Dock = DockStyle.Fill;
                    m_objNamingControl.AutoSize = false;
                    sysTblPnl.RowCount++;
                    int RowIndex = sysTblPnl.RowStyles.Add(new RowStyle(SizeType.Absolute));
                    sysTblPnl.RowStyles[RowIndex].SizeType = SizeType.Absolute;
                    sysTblPnl.RowStyles[RowIndex].Height = m_objNamingControl.Height;
                    pnlControlContainer.Controls.Add(m_objNamingControl);

                    sysTblPnl.Controls.Add(pnlControlContainer, 0, sysTblPnl.RowCount - 1);
                    pControlList.Add("AttachmentNamingConvention", m_objNamingControl);
                }
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError("ExportOptionView", "AddAttachmentNamingConventionControlOnTab", Ex.Message);
                m_objLogFile.LogError("ExportOptionView", "AddAttachmentNamingConventionControlOnTab", Ex.StackTrace);
            }
        }

        /// <summary>
        /// For dispaying the TAB Wise PageSettings
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddPageSettingsControlOnTab(ref SysTableLayoutPanel sysTblPnl, XmlNode xml, ref Dictionary<string, object> pControlList)
        {
            // Adds 7 to the control's height for the row, so a paper preference control 120 high
            // gets a row 127 high. The control is recorded as "PaperPreference" and stays in
            // m_objPaperPreference until SavePaperPreferenceValueToXml nulls that field.
            SysPanel pnlControlContainer = null;
            try
            {
                //add the control on the panel only if the XML file has TAG Visibility set as true.
                if (Convert.ToBoolean(xml.Attributes[Settings.XMLDoc.m_strVisibility].Value.ToString()))
                {
                    pnlControlContainer = new SysPanel() { Dock = DockStyle.Fill };
                    m_objPaperPreference = new PaperPreference(xml);
                    m_objPaperPreference.Visible = true;
                    m_objPaperPreference.Dock = DockStyle.Fill;
                    sysTblPnl.RowCount++;
                    int RowIndex = sysTblPnl.RowStyles.Add(new RowStyle(SizeType.Absolute));
                    sysTblPnl.RowStyles[RowIndex].SizeType = SizeType.Absolute;
                    sysTblPnl.RowStyles[RowIndex].Height = m_objPaperPreference.Height+7;
                    pnlControlContainer.Controls.Add(m_objPaperPreference);

                    sysTblPnl.Controls.Add(pnlControlContainer, 0, sysTblPnl.RowCount - 1);
                    pControlList.Add("PaperPreference", m_objPaperPreference);
                }
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError("ExportOptionView", "AddPageSettingsControlOnTab", Ex.Message);
                m_objLogFile.LogError("ExportOptionView", "AddPageSettingsControlOnTab", Ex.StackTrace);
            }
        }

        /// <summary>
        /// For dispaying the TAB Wise PageMargine
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddMargineControlOnTab(ref SysTableLayoutPanel sysTblPnl, XmlNode xml, ref Dictionary<string, object> pControlList)
        {
            // Places the margin control when it is visible, under "PaperMargin".
            // SavePaperMarginControlValueToXml skips writing while the control's
            // m_boolInvalidSettings is set. The finally clears only the local panel reference; the
            // panel stays in the table.
            SysPanel pnlControlContainer = null;
            try
            {
                //add the control on the panel only if the XML file has TAG Visibility set as true.
                if (Convert.ToBoolean(xml.Attributes[Settings.XMLDoc.m_strVisibility].Value.ToString()))
                {
                    pnlControlContainer = new SysPanel() { Dock = DockStyle.Fill };
                    PaperMargin obj_PaperMarginCntrl = new PaperMargin(xml);
                    obj_PaperMarginCntrl.Visible = true;
                    obj_PaperMarginCntrl.Dock = DockStyle.Fill;
                    sysTblPnl.RowCount++;
                    int RowIndex = sysTblPnl.RowStyles.Add(new RowStyle(SizeType.Absolute));
                    sysTblPnl.RowStyles[RowIndex].SizeType = SizeType.Absolute;
                    sysTblPnl.RowStyles[RowIndex].Height = obj_PaperMarginCntrl.Height;
                    pnlControlContainer.Controls.Add(obj_PaperMarginCntrl);

                    sysTblPnl.Controls.Add(pnlControlContainer, 0, sysTblPnl.RowCount - 1);
                    pControlList.Add("PaperMargin", obj_PaperMarginCntrl);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("ExportOptionView", "AddMargineControlOnTab", ex.Message);
                m_objLogFile.LogError("ExportOptionView", "AddMargineControlOnTab", ex.StackTrace);
            }
            finally
            {
                pnlControlContainer = null;
            }
        }

        /// <summary>
        /// For dispaying the TAB Wise VCARD settings
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddVcardControlOnTab(ref SysTableLayoutPanel sysTblPnl, XmlNode xml, ref Dictionary<string, object> pControlList)
        {
            // Places the vCard version control when it is visible, under "VCARDAdvance". The same
            // string serves as the tab case, the save key and the GetAllExportSettings case.
            SysPanel pnlControlContainer = null;
            try
            {
                //add the control on the panel only if the XML file has TAG Visibility set as true.
                if (Convert.ToBoolean(xml.Attributes[Settings.XMLDoc.m_strVisibility].Value.ToString()))
                {
                    pnlControlContainer = new SysPanel() { Dock = DockStyle.Fill };
                    VcardVersion obj_VcardVersion = new VcardVersion(xml);
                    obj_VcardVersion.Visible = true;
                    obj_VcardVersion.Dock = DockStyle.Fill;
                    sysTblPnl.RowCount++;
                    int RowIndex = sysTblPnl.RowStyles.Add(new RowStyle(SizeType.Absolute));
                    sysTblPnl.RowStyles[RowIndex].SizeType = SizeType.Absolute;
                    sysTblPnl.RowStyles[RowIndex].Height = obj_VcardVersion.Height;
                    pnlControlContainer.Controls.Add(obj_VcardVersion);
                    sysTblPnl.Controls.Add(pnlControlContainer, 0, sysTblPnl.RowCount - 1);
                    pControlList.Add("VCARDAdvance", obj_VcardVersion);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("ExportOptionView", "AddVcardControlOnTab", ex.Message);
                m_objLogFile.LogError("ExportOptionView", "AddVcardControlOnTab", ex.StackTrace);
            }
            finally
            {
                pnlControlContainer = null;
            }
        }

        /// <summary>
        /// updates table layout rows percentage
        /// </summary>
        /// <param name="sysTblPnl">SysTableLayoutPanel</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void updateRowPersentage(SysTableLayoutPanel sysTblPnl)
        {
            // Switches every row to percent sizing with an equal share computed by integer
            // division, so 3 rows get 33 each and 7 rows get 14, and the remainder goes
            // unassigned. A table with zero rows throws DivideByZeroException. Rows are indexed up
            // to RowCount, so RowStyles must hold at least that many entries.
            int RowCount = sysTblPnl.RowCount;
            float lY_Position = 100 / RowCount;
            for (int i = 0; i < RowCount; i++)
            {
                sysTblPnl.RowStyles[i].SizeType = SizeType.Percent;
                sysTblPnl.RowStyles[i].Height = lY_Position;
            }
        }

        /// <summary>
        /// For reading header preferences, from Xml.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReadHeaderPropertiesFromXml()
        {
            // For each header node, loads the title background and the icon from files named by
            // attributes, sets the background layout, and styles the title label from the Font and
            // ForeColor attributes. Image.FromFile keeps each file open for as long as its Image
            // lives. A missing attribute or unreadable file throws and the rest of that node is
            // skipped, while assignments already made stay in place.
            Color objColor = new Color();
            string lText = null;
            string[] lArrPosition = null;
            // Queried outside the try block, so a null m_xmlDoc throws out to the caller instead
            // of being logged.
            f_nodeList = m_xmlDoc.GetElementsByTagName(Settings.XMLDoc.m_strTagBasicExportSettings_Header);
            if (f_nodeList != null && f_nodeList.Count > 0)
            {
                Image objImg;
                foreach (XmlNode headerNode in f_nodeList)
                {
                    try
                    {
                        // The path is built by plain concatenation of the assembly directory, a
                        // separator and the attribute value, so the attribute has to be a path
                        // relative to that directory; an absolute value would be appended rather
                        // than used as given.
                        objImg = Image.FromFile(System.IO.Path.GetDirectoryName(
                            System.Reflection.Assembly.GetExecutingAssembly().Location) + System.IO.Path.DirectorySeparatorChar + headerNode.Attributes["Background"].Value.ToString());

                        sysPanel_Title.BackgroundImage = objImg;

                        objImg = Image.FromFile(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + System.IO.Path.DirectorySeparatorChar + headerNode.Attributes["Icon"].Value.ToString());
                        sysTitleIcon.BackgroundImage = objImg;
                        // The icon is forced to 15 by 15 after its background image is replaced,
                        // which matches its designer size.
                        sysTitleIcon.Size = new System.Drawing.Size(15, 15);

                        string f_ImageStyle = headerNode.Attributes["ImageStyle"].Value.ToString();
                        // Matching is case-insensitive through ToLower, and an unrecognised style
                        // falls back to Stretch, the same as "stretch".
                        switch (f_ImageStyle.ToLower())
                        {
                            case "stretch":
                                sysPanel_Title.BackgroundImageLayout = ImageLayout.Stretch;
                                break;

                            case "center":
                                sysPanel_Title.BackgroundImageLayout = ImageLayout.Center;
                                break;

                            case "tile":
                                sysPanel_Title.BackgroundImageLayout = ImageLayout.Tile;
                                break;

                            case "zoom":
                                sysPanel_Title.BackgroundImageLayout = ImageLayout.Zoom;
                                break;

                            case "none":
                                sysPanel_Title.BackgroundImageLayout = ImageLayout.None;
                                break;

                            default:
                                sysPanel_Title.BackgroundImageLayout = ImageLayout.Stretch;
                                break;
                        }

                        // The title text is a fixed prefix followed by
                        // Settings.Constant.m_Product, not a value from the XML. Only the font
                        // family and colour come from the node; the size is fixed at 9 bold.
                        sysLblTitle.Text = "PrinoVex  " + Settings.Constant.m_Product;
                        sysLblTitle.Font = new Font(headerNode.Attributes["Font"].Value.ToString(), 9, FontStyle.Bold);
                        // Color.FromName does not throw for an unknown name; it returns a colour
                        // with all components zero, including alpha.
                        objColor = Color.FromName(headerNode.Attributes["ForeColor"].Value.ToString());
                        sysLblTitle.ForeColor = objColor;

                        lText = headerNode.Attributes["Location"].Value.ToString();
                        lArrPosition = lText.Split(',');
                    }
                    
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError("ExportOptionView", "ReadHeaderPropertiesFromXml", ex.Message);
                        m_objLogFile.LogError("ExportOptionView", "ReadHeaderPropertiesFromXml", ex.StackTrace);
                    }
                }
            }
        }

        /// <summary>
        /// Read footer preferences
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReadFooterPropertiesFromXml()
        {
            // Reads the footer by child position. Child 0 supplies the bottom panel's background
            // file and layout, child 1 the cancel button text and child 2 the save button text, so
            // reordering these children in the XML swaps the labels. Button fonts are fixed here
            // rather than read from the file.
            f_nodeList = m_xmlDoc.GetElementsByTagName(Settings.XMLDoc.m_strTagBasicExportSettings_Footer);
            if (f_nodeList != null && f_nodeList.Count > 0)
            {
                Image objImg;
                foreach (XmlNode footerNode in f_nodeList)
                {
                    try
                    {
                        // Child 0 is assumed to exist. If it is absent, the indexer returns null
                        // and the resulting exception also skips the button labels.
                        objImg = Image.FromFile(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + System.IO.Path.DirectorySeparatorChar + footerNode.ChildNodes[0].Attributes["Background"].Value.ToString());
                        sysPanel_Bottom.BackgroundImage = objImg;

                        string f_ImageStyle = footerNode.ChildNodes[0].Attributes["ImageStyle"].Value.ToString();
                        switch (f_ImageStyle.ToLower())
                        {
                            case "stretch":
                                sysPanel_Bottom.BackgroundImageLayout = ImageLayout.Stretch;
                                break;

                            case "center":
                                sysPanel_Bottom.BackgroundImageLayout = ImageLayout.Center;
                                break;

                            case "tile":
                                sysPanel_Bottom.BackgroundImageLayout = ImageLayout.Tile;
                                break;

                            case "zoom":
                                sysPanel_Bottom.BackgroundImageLayout = ImageLayout.Zoom;
                                break;

                            case "none":
                                sysPanel_Bottom.BackgroundImageLayout = ImageLayout.None;
                                break;

                            default:
                                sysPanel_Bottom.BackgroundImageLayout = ImageLayout.Stretch;
                                break;
                        }

                        sysBtnCancle.Font = new Font("Segoe UI", 8.25F, FontStyle.Bold);
                        // The cancel label is set before the save label, so a failure on child 2
                        // leaves only the save button with its designer text.
                        sysBtnCancle.Text = footerNode.ChildNodes[1].Attributes["Text"].Value.ToString();
                        sysBtnSave.Font = new Font("Segoe UI", 8.25F, FontStyle.Bold);
                        sysBtnSave.Text = footerNode.ChildNodes[2].Attributes["Text"].Value.ToString();
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError("ExportOptionView", "ReadFooterPropertiesFromXml", ex.Message);
                        m_objLogFile.LogError("ExportOptionView", "ReadFooterPropertiesFromXml", ex.StackTrace);
                    }
                }
            }
        }
        #region Cancel Save

        /// <summary>
        /// Clears the invalid-settings flag and the Office365 impersonation flag in shared
        /// settings, so the next code to read them sees false. It then disposes and closes the
        /// form. Nothing is written to the XML, so edits made on the tabs are discarded.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void sysBtnCancle_Click(object sender, EventArgs e)
        {
            if(Settings.Constant.m_IsInvalidSettings)
                Settings.Constant.m_IsInvalidSettings =false;
            Settings.GeneralSettings.m_UseImpersonationO365 = false;
            Dispose();
            Close();
            GC.Collect();
        }

        /// <summary>
        /// Validates everything before writing anything. Every failing check shows the same alert
        /// and returns, leaving the form open and the XML unchanged. The checks run in stages:
        /// per-control checks when a live exchange, date filter, date range or PDF export tag was
        /// requested; then an EXCHANGE stage that uses shared flags and stored credentials, or else
        /// an Office365 stage for impersonation credentials. Only when all checks pass does
        /// saveAllTabSettings write, followed by a success alert and Close.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void sysBtnSave_Click(object sender, EventArgs e)
        {
            // The first stage depends on the shared tag list. Because that list covers every tab
            // built, a tag from any tab turns on these checks for every type in objExportTypes.
            if (m_lstControl.Contains("LiveExchangeControl") || m_lstControl.Contains("DateFilterControl") || m_lstControl.Contains("DateRangeControl") || m_lstControl.Contains("PDFExportControl"))
            {
                // The TryGetValue output in the loop replaces this dictionary. A type with no
                // entry in _TabWiseControlList yields null there, and the ContainsKey call throws;
                // this handler does not catch that exception.
                Dictionary<string, object> lControlList = new Dictionary<string, object>();

                foreach (string p_TempExportType in objExportTypes)
                {
                    object lControlObj = null;
                    _TabWiseControlList.TryGetValue(p_TempExportType, out lControlList);

                    // With admin credentials selected, the name and password must be non-empty,
                    // and the server-version error label must be hidden unless it shows one
                    // specific configuration message, which is let through.
                    if (lControlList.ContainsKey("LiveExchangeControl"))
                    {
                        lControlList.TryGetValue("LiveExchangeControl", out lControlObj);
                        if (lControlObj != null)
                        {
                            LiveExchange lLiveExchange = (LiveExchange)lControlObj;
                            if (lLiveExchange.sysChkUseAdminCredential.Checked)
                            {

                                if (String.IsNullOrEmpty(lLiveExchange.sysTxtBxAdminName.Text) || String.IsNullOrEmpty(lLiveExchange.sysTxtBxAdminPass.Text) || (lLiveExchange.syslblErrorServerVersion.Visible && lLiveExchange.syslblErrorServerVersion.Text != "Outlook needs to be configured with Exchange server."))
                                {
                                    SysUtil.ShowAlert("PrinoVex ", Settings.Constant.m_Product, "Some settings are invalid, please check the settings and try again.", Choice.OK);
                                    return;
                                }

                                // A hidden error label that still holds "Invalid server version."
                                // while the first version entry is selected counts as unresolved:
                                // the label is shown again and the save stops.
                                if (!lLiveExchange.syslblErrorServerVersion.Visible && lLiveExchange.syslblErrorServerVersion.Text == "Invalid server version." && lLiveExchange.comBxExchangeVersion.SelectedIndex == 0)
                                {
                                    lLiveExchange.syslblErrorServerVersion.Visible = true;
                                    SysUtil.ShowAlert("PrinoVex ", Settings.Constant.m_Product, "Some settings are invalid, please check the settings and try again.", Choice.OK);
                                    return;
                                }

                                // The shared credentials object is created if absent and given the
                                // admin name, the password and impersonation on before the IP
                                // fields are checked. A save that the IP check rejects therefore
                                // still leaves these shared credentials updated.
                                if (Settings.GeneralSettings.m_objExchangeUserCredentials == null)
                                {
                                    Settings.GeneralSettings.m_objExchangeUserCredentials = new ExchangeUserCredentials();
                                }

                                Settings.GeneralSettings.m_objExchangeUserCredentials.UserAdmin = new TORTEZA.Writer.SysWriterCommon.Credentials(lLiveExchange.sysTxtBxAdminName.Text, lLiveExchange.sysTxtBxAdminPass.Text);
                                Settings.GeneralSettings.m_objExchangeUserCredentials.UseImpersonation = true;

                                if (String.IsNullOrEmpty(lLiveExchange.sysTxtActDirIP.Text) || string.IsNullOrEmpty(lLiveExchange.sysTxtServerIP.Text))
                                {
                                    SysUtil.ShowAlert("PrinoVex ", Settings.Constant.m_Product, "Some settings are invalid, please check the settings and try again.", Choice.OK);
                                    return;
                                }
                            }
                            else
                            {
                                // Without admin credentials, both IP fields must be filled. The
                                // shared credentials are then replaced by a new object with
                                // impersonation off, which drops any admin pair stored earlier.
                                if (!string.IsNullOrEmpty(lLiveExchange.sysTxtActDirIP.Text) && !String.IsNullOrEmpty(lLiveExchange.sysTxtServerIP.Text))
                                {
                                    Settings.GeneralSettings.m_objExchangeUserCredentials = new ExchangeUserCredentials();
                                    Settings.GeneralSettings.m_objExchangeUserCredentials.UseImpersonation = false;
                                }
                                else
                                {
                                    SysUtil.ShowAlert("PrinoVex ", Settings.Constant.m_Product, "Some settings are invalid, please check the settings and try again.", Choice.OK);
                                    return;
                                }
                            }
                        }
                    }

                    if (lControlList.ContainsKey("DateFilterControl"))
                    {
                        lControlList.TryGetValue("DateFilterControl", out lControlObj);
                        if (lControlObj != null)
                        {
                            DateFilterControl lDateFilter = (DateFilterControl)lControlObj;

                            // Each sub-control reports its own validity through
                            // m_bInvalidSettings, and the first invalid one stops the save.
                            if (lDateFilter.m_bInvalidSettings)
                            {
                                SysUtil.ShowAlert("PrinoVex ", Settings.Constant.m_Product, "Some settings are invalid, please check the settings and try again.", Choice.OK);
                                return;
                            }
                        }
                    }

                    if (lControlList.ContainsKey("DateRangeControl"))
                    {
                        lControlList.TryGetValue("DateRangeControl", out lControlObj);
                        if (lControlObj != null)
                        {
                            DateRangeControl lDateRange = (DateRangeControl)lControlObj;

                            if (lDateRange.m_bInvalidSettings)
                            {
                                SysUtil.ShowAlert("PrinoVex ", Settings.Constant.m_Product, "Some settings are invalid, please check the settings and try again.", Choice.OK);
                                return;
                            }
                        }
                    }

                    if (lControlList.ContainsKey("CategoriesFilterControl"))
                    {
                        lControlList.TryGetValue("CategoriesFilterControl", out lControlObj);

                        if (lControlObj != null)
                        {
                            CategoryControl objCategoryCntrl = (CategoryControl)lControlObj;

                            if (objCategoryCntrl.m_bInvalidSettings)
                            {
                                SysUtil.ShowAlert("PrinoVex ", Settings.Constant.m_Product, "Some settings are invalid, please check the settings and try again.", Choice.OK);
                                return;
                            }
                        }
                    }
                }

                // && binds tighter than ||, so this reads as (EXCHANGE is selected and the
                // exchange settings are invalid) or the general invalid flag is set. With the
                // general flag set, the save stops whatever type is selected.
                if (objExportTypes.Contains("EXCHANGE") && Settings.Constant.m_IsExchangeSettingsInvalid || Settings.Constant.m_IsInvalidSettings)
                {
                    SysUtil.ShowAlert("PrinoVex ", Settings.Constant.m_Product, "Some settings are invalid, please check the settings and try again.", Choice.OK);
                    return;
                }

            }
            // The EXCHANGE checks run even when the first stage was skipped. With impersonation
            // enabled, shared credentials holding an admin pair must already exist.
            if (objExportTypes.Contains("EXCHANGE") == true)
            {
                if(Settings.Constant.m_IsExchangeSettingsInvalid)
                {
                    SysUtil.ShowAlert("PrinoVex ", Settings.Constant.m_Product, "Some settings are invalid, please check the settings and try again.", Choice.OK);
                    return;
                }
                if (Settings.GeneralSettings.m_useImpersonationExch)
                {
                    if (Settings.GeneralSettings.m_objExchangeUserCredentials == null || Settings.GeneralSettings.m_objExchangeUserCredentials.UserAdmin == null)
                    {
                        SysUtil.ShowAlert("PrinoVex ", Settings.Constant.m_Product, "Some settings are invalid, please check the settings and try again.", Choice.OK);
                        return;
                    }
                }
            }
            else if(objExportTypes.Contains("Office365"))
            {
                // The Office365 credential checks run only when an impersonation control was
                // requested and the shared impersonation flag is on. An empty name or password
                // fails. Otherwise the pair is stored in the shared Office365 credentials only if
                // m_bIsvalidAdminCredentials is already true; nothing in this class sets that
                // flag, and the save fails when it is false.
                if (m_lstControl.Contains("UserImpersonationControl") && Settings.GeneralSettings.m_UseImpersonationO365 == true)
                {
                    Dictionary<string, object> lControlList = new Dictionary<string, object>();

                    foreach (string p_TempExportType in objExportTypes)
                    {
                        object lControlObj = null;
                        // As in the first stage, a type missing from _TabWiseControlList yields a
                        // null dictionary here, and the next call throws.
                        _TabWiseControlList.TryGetValue(p_TempExportType, out lControlList);
                        lControlList.TryGetValue("UserImpersonationControl", out lControlObj);
                        if (lControlObj != null)
                        {
                            O365ImpersonationControl lLiveExchange = (O365ImpersonationControl)lControlObj;
                            if(string.IsNullOrEmpty(lLiveExchange.sysTxtAdminName.Text) || string.IsNullOrEmpty(lLiveExchange.sysTxtAdminPass.Text))
                            {
                                SysUtil.ShowAlert("PrinoVex ", Settings.Constant.m_Product, "Some settings are invalid, please check the settings and try again.", Choice.OK);
                                return;
                            }
                            else if(Settings.GeneralSettings.m_bIsvalidAdminCredentials == true)
                            {
                                if (Settings.GeneralSettings.m_objO365UserCredentials == null)
                                {
                                    Settings.GeneralSettings.m_objO365UserCredentials = new ExchangeUserCredentials();
                                }

                                Settings.GeneralSettings.m_objO365UserCredentials.UserAdmin = new TORTEZA.Writer.SysWriterCommon.Credentials(lLiveExchange.sysTxtAdminName.Text, lLiveExchange.sysTxtAdminPass.Text);
                            }
                            else
                            {
                                SysUtil.ShowAlert("PrinoVex ", Settings.Constant.m_Product, "Some settings are invalid, please check the settings and try again.", Choice.OK);
                                return;
                            }
                        }
                    }
                }
                // Repeats the credential-validity test independently of the control loop, so it
                // also stops the save when no impersonation control was built but the
                // impersonation flag is on.
                if(objExportTypes.Contains("Office365"))
                {
                    if(Settings.GeneralSettings.m_bIsvalidAdminCredentials == false && Settings.GeneralSettings.m_UseImpersonationO365 == true)
                    {
                        SysUtil.ShowAlert("PrinoVex ", Settings.Constant.m_Product, "Some settings are invalid, please check the settings and try again.", Choice.OK);
                        return;
                    }
                }
            }

            // Writing happens only here, after every check has passed. saveAllTabSettings and each
            // writer log and swallow their own errors, so the success alert appears even if some
            // writes failed.
            saveAllTabSettings();
            SysUtil.ShowAlert("PrinoVex ", Settings.Constant.m_Product, "Settings saved successfully.", Choice.OK, IconType.Green);
            Close();
        }

        /// <summary>
        /// getting selected tab only
        /// </summary>
        /// <param name="f_tabName">
        /// selecting tabs
        /// </param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void GetSelectedTab(string f_tabName)
        {
            // Matches against TabPage.Name, which AddNewTab sets from the XML name attribute, not
            // against the display text. The comparison is case-sensitive, and when nothing
            // matches, the current selection is left as it is.
            foreach (TabPage tabPage in exportTabControl.TabPages)
            {
                //setting focus on tab
                if (f_tabName.Equals(tabPage.Name))
                {
                    exportTabControl.SelectedTab = tabPage;
                    tabPage.BringToFront();
                    int width = tabPage.Size.Width;
                    break;
                }
            }
        }

        #endregion Cancel Save
        #region MoveableForm

        /// <summary>
        /// To move the application with mouse event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ExportSettings_MouseDown(object sender, MouseEventArgs e)
        {
            // Lets the user drag the borderless form. Mouse capture is released and the window is
            // sent a non-client left-button press on its caption, so Windows runs its own move
            // loop. Only the left button starts a drag.
            if (e.Button == MouseButtons.Left)
            {
                ReleaseCapture();
                SendMessage(Handle, WM_NCLBUTTONDOWN, HT_CAPTION, 0);
            }
        }

        /// <summary>
        /// Win32 SendMessage, used here only to send the synthetic caption press to this form's
        /// handle.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        /// <summary>
        /// Frees the mouse capture held by the pressed control before the caption message is sent.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();

        /// <summary>
        /// Win32 message for a left-button press in the non-client area, sent together with the
        /// hit-test code below.
        /// </summary>
        public const int WM_NCLBUTTONDOWN = 0xA1;
        /// <summary>
        /// Hit-test code telling the window that the press landed on its caption bar.
        /// </summary>
        public const int HT_CAPTION = 0x2;

        /// <summary>
        /// The title panel covers the top strip, so its presses are forwarded to the form's
        /// handler, which makes the strip draggable.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void sysPanel_Title_MouseDown(object sender, MouseEventArgs e)
        {
            ExportSettings_MouseDown(sender, e);
        }

        #endregion MoveableForm

        #region Save all tab Settings

        /// <summary>
        /// Saves all the settings at any place
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void saveAllTabSettings()
        {
            // For each selected type, sends every recorded control key to its writer; keys without
            // a case, such as "AttachmentNamingConvention" and "UserValidationControl", write
            // nothing. A type with no entry leaves lDictObjValue null, and the Count access then
            // throws. The catch logs only the message and abandons the remaining types.
            Dictionary<string, object> lDictObjValue = new Dictionary<string, object>();
            try
            {
                foreach (string p_TempExportType in objExportTypes)
                {
                    _TabWiseControlList.TryGetValue(p_TempExportType, out lDictObjValue);
                    if (lDictObjValue.Count > 0)
                    {
                        foreach (string p_Controllist in lDictObjValue.Keys)
                        {
                            switch (p_Controllist)
                            {
                                case "NamingConvention":
                                    SaveNamingConventionValueToXml(lDictObjValue, p_TempExportType);
                                    break;

                                case "DateFilterControl":
                                    SaveDateFilterControlValueToXml(lDictObjValue, p_TempExportType);
                                    break;

                                case "DateRangeControl":
                                    SaveDateRangeControlValueToXml(lDictObjValue, p_TempExportType);
                                    break;

                                case "CategoriesFilterControl":
                                    SaveCategoryControlValueToXml(lDictObjValue, p_TempExportType);
                                    break;

                                case "PaperMargin":
                                    SavePaperMarginControlValueToXml(lDictObjValue, p_TempExportType);
                                    break;

                                // PaperPreference triggers two writers in a fixed order.
                                // SavePaperPreferenceValueToXml sets f_nodeList to this type's
                                // settings node, and SavePageHeaderFooterValueToXml then edits
                                // that same list without querying again. Swapping the two calls
                                // would make the header and footer writer use whatever list an
                                // earlier writer left.
                                case "PaperPreference":
                                    SavePaperPreferenceValueToXml(lDictObjValue, p_TempExportType);
                                    SavePageHeaderFooterValueToXml(lDictObjValue, p_TempExportType);
                                    break;

                                case "SplitPSTControl":
                                    SaveSplitPSTControlValueToXml(lDictObjValue, p_TempExportType);
                                    break;

                                case "UserValidationControl":
                                    break;

                                case "LiveExchangeControl":
                                    //--- To save export to exchange settings in xml only in case if settings are valid
                                    if (!Settings.Constant.m_IsExchangeSettingsInvalid)
                                        SaveLiveExchangeControlValueToXml(lDictObjValue, p_TempExportType);
                                    break;

                                // The bates writer also updates the DateStamp sibling from the
                                // bates control. SaveDateStampValueToXml then runs for the
                                // "DateStamp" key, so when a standalone date stamp control is
                                // recorded, its values overwrite those from the bates control.
                                case "BatesNumberFormat":
                                    SaveBatesNumberValueToXml(lDictObjValue, p_TempExportType);
                                    SaveDateStampValueToXml(lDictObjValue, p_TempExportType);
                                    break;

                                case "DateStamp":
                                    SaveDateStampValueToXml(lDictObjValue, p_TempExportType);
                                    break;

                                case "InternetMessageHeader":
                                    SaveInternetMessageHeaderValueToXml(lDictObjValue, p_TempExportType);
                                    break;

                                case "UserImpersonationControl":
                                    SaveUserImpersonationValuestoXml(lDictObjValue, p_TempExportType);
                                    break;

                                case "Office365Control" :
                                    SaveO365ControlValueToXml(lDictObjValue, p_TempExportType);
                                    break;

                                case "VCARDAdvance":
                                    SaveVcardVersionControlValueToXml(lDictObjValue, p_TempExportType);
                                    break;

                                case "AttachmentPreference":
                                    SaveAttachmentPreferenceToXml(lDictObjValue, p_TempExportType);
                                    break;

                                default:
                                    break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("ExportOptionView", "saveAllTabSettings", ex.Message);
            }
        }

        /// <summary>
        /// Writes the impersonation choice into the type's settings node, found without any Advance
        /// name mapping. When impersonation is checked, the matching child's value becomes "True".
        /// Its sub-nodes whose name contains "Email" get the admin name, and every other sub-node
        /// gets the password encrypted by FileProtection. When unchecked, only "False" is written.
        /// The document is saved even if no child matched.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SaveUserImpersonationValuestoXml(Dictionary<string, object> p_dictObjValue, string f_TempExportType)
        {
            object lControlObj= new object();
            bool lIsSaved = false;
            FileProtection perform_scr_des = new FileProtection();
            try
            {
                p_dictObjValue.TryGetValue("UserImpersonationControl", out lControlObj);

                if (lControlObj != null)
                {
                    m_objO365Control = (O365ImpersonationControl)lControlObj;
                    // The tag name is the export type plus Settings.XMLDoc.m_strAttribSetting, and
                    // only the first element with that tag is edited. A missing tag makes
                    // f_nodeList[0] null, and the loop's exception is logged.
                    f_nodeList = m_xmlDoc.GetElementsByTagName(f_TempExportType + Settings.XMLDoc.m_strAttribSetting);
                    XmlNode exportSettings = f_nodeList[0];
                    foreach (XmlNode objXmlChild in exportSettings.ChildNodes)
                    {
                        if (m_objO365Control.sysChkUseImpersonation.Checked == true)
                        {

                            Settings.GeneralSettings.m_objO365UserCredentials = new ExchangeUserCredentials();
                            Settings.GeneralSettings.m_objO365UserCredentials.UserAdmin = new Credentials(m_objO365Control.sysTxtAdminName.Text, m_objO365Control.sysTxtAdminPass.Text);

                            // The shared credentials were already replaced before this skip, so
                            // the replacement happens whenever impersonation is checked and the
                            // node has at least one child, whether or not a child matches.
                            if (objXmlChild.Attributes[Settings.XMLDoc.m_strAttribName].Value != "UserImpersonationControl")
                                continue;
                            // bool.ToString gives "True" or "False" with a capital letter. The
                            // readers in this class either compare after ToLower or use
                            // bool.Parse, and both accept either case.
                            objXmlChild.Attributes[Settings.XMLDoc.m_strAttribValue].Value = m_objO365Control.sysChkUseImpersonation.Checked.ToString();


                            foreach (XmlNode lchildNode in objXmlChild.ChildNodes)
                            {
                                if (lchildNode.Attributes[Settings.XMLDoc.m_strAttribName].Value.Contains("Email"))
                                {
                                    lchildNode.Attributes[Settings.XMLDoc.m_strAttribValue].Value = m_objO365Control.sysTxtAdminName.Text;
                                }
                                else
                                {
                                    // Every sub-node whose name does not contain "Email" receives
                                    // the encrypted password, so any extra sub-node under this
                                    // element would receive it too.
                                    string passEncripted = perform_scr_des.EnryptTextWithKey(m_objO365Control.sysTxtAdminPass.Text);
                                    lchildNode.Attributes[Settings.XMLDoc.m_strAttribValue].Value = passEncripted;
                                }
                            }
                            break;
                        }
                        else
                        {
                            if (objXmlChild.Attributes[Settings.XMLDoc.m_strAttribName].Value != "UserImpersonationControl")
                                continue;
                            objXmlChild.Attributes[Settings.XMLDoc.m_strAttribValue].Value = m_objO365Control.sysChkUseImpersonation.Checked.ToString();
                            break;
                        }
                    }
                    m_xmlDoc.Save(Settings.XMLDoc.m_strBasicExportSettings);
                }
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError("ExportOptionView", "SaveUserImpersonationValuestoXml", Ex.Message);
            }
        }

        /// <summary>
        /// Writes the internet message header checkbox into the "InternetMessageHeader" child of
        /// the type's settings node, after mapping PDF and PRINT to their Advance names. When the
        /// key is absent, the sysChkInternetMessageHeader field keeps whatever it held before; if
        /// that is null, the write throws and the error is logged. The file is saved only when a
        /// matching child is found.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SaveInternetMessageHeaderValueToXml(Dictionary<string, object> p_dictObjValue, string f_TempExportType)
        {

            object lControlObj = new object();
            bool lIsSaved = false;
            try
            {
                p_dictObjValue.TryGetValue("InternetMessageHeader", out lControlObj);
                if (lControlObj != null)
                {
                    sysChkInternetMessageHeader = (GalneVan.Tools.SysCheckBox.SysCheckBox)lControlObj;
                }

                if (f_TempExportType == "PDF" || f_TempExportType == "PRINT")
                    f_TempExportType += "Advance";

                f_nodeList = m_xmlDoc.GetElementsByTagName(f_TempExportType + Settings.XMLDoc.m_strAttribSetting);
                XmlNode exportSettings = f_nodeList[0];
                foreach (XmlNode objXmlChild in exportSettings.ChildNodes)
                {
                    if (objXmlChild.Attributes[Settings.XMLDoc.m_strAttribName].Value.ToString() == "InternetMessageHeader")
                    {
                        objXmlChild.Attributes[Settings.XMLDoc.m_strAttribValue].Value = sysChkInternetMessageHeader.Checked.ToString();

                        m_xmlDoc.Save(Settings.XMLDoc.m_strBasicExportSettings);
                        lIsSaved = true;
                        break;
                    }
                }
                
                
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError("ExportOptionView", "SaveInternetMessageHeaderValueToXml", Ex.Message);
            }
        }

        /// <summary>
        /// Writes the standalone date stamp control: sub-node 0 gets the position text, sub-node 1
        /// the format text, and the node's own value the checkbox state. SetBatesNumberSettings
        /// reads these back at the same positions, so the XML must keep position before format.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SaveDateStampValueToXml(Dictionary<string, object> f_dictObjValue, string f_TempExportType)
        {

            object lControlObj = new object();
            bool lIsSaved = false;
            try
            {
                f_dictObjValue.TryGetValue("DateStamp", out lControlObj);
                if (lControlObj != null)
                {
                    m_objDateStampControl = (DateStampControl)lControlObj;
                    if (f_TempExportType == "PDF" || f_TempExportType=="PRINT")
                        f_TempExportType += "Advance";
                    f_nodeList = m_xmlDoc.GetElementsByTagName(f_TempExportType + Settings.XMLDoc.m_strAttribSetting);
                    XmlNode exportSettings = f_nodeList[0];
                    foreach (XmlNode objXmlChild in exportSettings.ChildNodes)
                    {
                        if (objXmlChild.Attributes[Settings.XMLDoc.m_strAttribName].Value == "DateStamp")
                        {
                            objXmlChild.ChildNodes[0].Attributes[Settings.XMLDoc.m_strAttribValue].Value = m_objDateStampControl.sysCmbDatePosition.Text.ToString();
                            objXmlChild.ChildNodes[1].Attributes[Settings.XMLDoc.m_strAttribValue].Value = m_objDateStampControl.sysCmbDateFormat.Text.ToString();
                            objXmlChild.Attributes[Settings.XMLDoc.m_strAttribValue].Value = m_objDateStampControl.sysChkDateStamp.Checked.ToString();
                            break;
                        }
                    }
                    m_xmlDoc.Save(Settings.XMLDoc.m_strBasicExportSettings);
                }
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError("ExportOptionView", "SaveDateStampValueToXml", Ex.Message);
            }
        }

        /// <summary>
        /// Writes the bates control into the "BatesNumberFormat" node strictly by sub-node
        /// position: 0 start number, 1 position, 2 increment, 3 digit count, 4 prefix, 5 suffix, 6
        /// across-PDF flag, 7 font size, 8 font, 9 colour. SetBatesNumberSettings reads the same
        /// positions, so the two must change together. The loop does not break, so the "DateStamp"
        /// sibling is updated from this control in the same pass.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SaveBatesNumberValueToXml(Dictionary<string, object> f_dictObjValue, string f_TempExportType)
        {
            object lControlObj = new object();
            bool lIsSaved = false;
            try
            {
                f_dictObjValue.TryGetValue("BatesNumberFormat", out lControlObj);
                if (lControlObj != null)
                {
                    m_objBatesNumberControl = (BatesNumberControl)lControlObj;
                    if (f_TempExportType == "PDF" || f_TempExportType=="PRINT")
                        f_TempExportType += "Advance";
                    f_nodeList = m_xmlDoc.GetElementsByTagName(f_TempExportType + Settings.XMLDoc.m_strAttribSetting);
                    XmlNode exportSettings = f_nodeList[0];
                    foreach (XmlNode objXmlChild in exportSettings.ChildNodes)
                    {
                        if (objXmlChild.Attributes[Settings.XMLDoc.m_strAttribName].Value == "BatesNumberFormat")
                        {
                            objXmlChild.ChildNodes[0].Attributes[Settings.XMLDoc.m_strAttribValue].Value = m_objBatesNumberControl.sysTxtStartNum.Text;
                            objXmlChild.ChildNodes[1].Attributes[Settings.XMLDoc.m_strAttribValue].Value = m_objBatesNumberControl.sysCmbNumericPosition.Text.ToString();
                            objXmlChild.ChildNodes[2].Attributes[Settings.XMLDoc.m_strAttribValue].Value = m_objBatesNumberControl.NumUpDownBatesIncrementBy.Value.ToString();
                            objXmlChild.ChildNodes[3].Attributes[Settings.XMLDoc.m_strAttribValue].Value = m_objBatesNumberControl.numUpDownBatesNoOfDigit.Value.ToString();
                            objXmlChild.ChildNodes[4].Attributes[Settings.XMLDoc.m_strAttribValue].Value = m_objBatesNumberControl.sysTxtBxBatesPrefix.Text.ToString();
                            objXmlChild.ChildNodes[5].Attributes[Settings.XMLDoc.m_strAttribValue].Value = m_objBatesNumberControl.sysTxtBxBatesSuffix.Text.ToString();
                            objXmlChild.ChildNodes[6].Attributes[Settings.XMLDoc.m_strAttribValue].Value = m_objBatesNumberControl.checkBox_acrossPDF.Checked.ToString();
                            objXmlChild.ChildNodes[7].Attributes[Settings.XMLDoc.m_strAttribValue].Value = m_objBatesNumberControl.numUpDwnFontSize.Value.ToString();
                            // SelectedItem.ToString throws when no font is selected. Unlike an
                            // error in the colour block below, that exception aborts the whole
                            // method through the outer catch, before the save. The edits already
                            // made stay in m_xmlDoc and are written by the next save.
                            objXmlChild.ChildNodes[8].Attributes[Settings.XMLDoc.m_strAttribValue].Value = m_objBatesNumberControl.sysComboBoxBatesFont.SelectedItem.ToString();
                            try
                            {
                                // The colour is stored in three attributes. IsKnownColor decides
                                // how SetBatesNumberSettings restores it, DisplayValue holds the
                                // colour name for the known-colour path, and Value holds
                                // BackColor.GetHashCode() as text, which the reader passes to
                                // Color.FromArgb for the other path. Errors in these three writes
                                // are swallowed so the remaining fields still save.
                                objXmlChild.ChildNodes[9].Attributes["IsKnownColor"].Value = m_objBatesNumberControl.cmbx_batescolor.BackColor.IsKnownColor.ToString();
                                objXmlChild.ChildNodes[9].Attributes[Settings.XMLDoc.m_strAttribDisplayValue].Value = m_objBatesNumberControl.cmbx_batescolor.BackColor.Name.ToString();
                                objXmlChild.ChildNodes[9].Attributes[Settings.XMLDoc.m_strAttribValue].Value = m_objBatesNumberControl.cmbx_batescolor.BackColor.GetHashCode().ToString();
                            }
                            catch
                            {
                                //--This try catch is specifically for ARGB No arguments issue
                            }
                            // The node's own value is the bates checkbox state. It is written
                            // after the colour block, so it is saved even when the colour writes
                            // failed.
                            objXmlChild.Attributes[Settings.XMLDoc.m_strAttribValue].Value = m_objBatesNumberControl.sysChkBatesNumber.Checked.ToString();
                        }
                        else if (objXmlChild.Attributes[Settings.XMLDoc.m_strAttribName].Value == "DateStamp")
                        {
                            // A disabled date stamp checkbox on the bates control forces "false"
                            // whatever its checked state. The position and format are copied
                            // either way.
                            if (m_objBatesNumberControl.sysChkDateStamp.Enabled)
                                objXmlChild.Attributes[Settings.XMLDoc.m_strAttribValue].Value = m_objBatesNumberControl.sysChkDateStamp.Checked.ToString();
                            else
                                objXmlChild.Attributes[Settings.XMLDoc.m_strAttribValue].Value = "false";
                            objXmlChild.ChildNodes[0].Attributes[Settings.XMLDoc.m_strAttribValue].Value = m_objBatesNumberControl.sysCmbDatePosition.Text.ToString();
                            objXmlChild.ChildNodes[1].Attributes[Settings.XMLDoc.m_strAttribValue].Value = m_objBatesNumberControl.sysCmbDateFormat.Text.ToString();
                        }
                    }

                    m_xmlDoc.Save(Settings.XMLDoc.m_strBasicExportSettings);
                }
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError("ExportOptionView", "SaveBatesNumberValueToXml", Ex.Message);
            }
        }

        /// <summary>
        /// Maps EXCHANGE to ExchangeAdvance and Office365 to Office365Advance. Then it updates both
        /// the XML and a new shared credentials object from the live exchange control. Child 0 of
        /// the settings node receives the admin-checkbox state whatever element sits there, before
        /// the name-based search, so the XML must keep that flag element first. The finally nulls
        /// m_objLiveExchange, so that field is meaningful only during this call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SaveLiveExchangeControlValueToXml(Dictionary<string, object> p_objValue, string f_TempExportType)
        {
            object lControlObj = new object();
            bool lIsSaved = false;
            FileProtection perform_scr_des = new FileProtection();
            try
            {
                p_objValue.TryGetValue("LiveExchangeControl", out lControlObj);
                if (lControlObj != null)
                {
                    m_objLiveExchange = (LiveExchange)lControlObj;
                    // Mapping to the Advance names makes this writer target the same elements that
                    // GetAllExportSettings reads for these two types.
                    if (f_TempExportType == "EXCHANGE")
                        f_TempExportType = "ExchangeAdvance";
                    if (f_TempExportType == "Office365")
                        f_TempExportType = "Office365Advance";
                    f_nodeList = m_xmlDoc.GetElementsByTagName(f_TempExportType + Settings.XMLDoc.m_strAttribSetting);
                    XmlNode exportSettings = f_nodeList[0];

                    exportSettings.ChildNodes[0].Attributes[Settings.XMLDoc.m_strAttribValue].Value = m_objLiveExchange.sysChkUseAdminCredential.Checked.ToString();

                    foreach (XmlNode objXmlChild in exportSettings.ChildNodes)
                    {
                        if (objXmlChild.Attributes[Settings.XMLDoc.m_strAttribName].Value.ToString() == "LiveExchangeControl")
                        {
                            // The shared credentials are rebuilt from scratch for the matching
                            // child, which drops earlier IP and version values. The admin pair is
                            // set only when the admin checkbox is on.
                            Settings.GeneralSettings.m_objExchangeUserCredentials = new ExchangeUserCredentials();
                            if (m_objLiveExchange.sysChkUseAdminCredential.Checked)
                                Settings.GeneralSettings.m_objExchangeUserCredentials.UserAdmin = new Credentials(m_objLiveExchange.sysTxtBxAdminName.Text, m_objLiveExchange.sysTxtBxAdminPass.Text);

                            if (objXmlChild.HasChildNodes)
                            {
                                foreach (XmlNode lchildNode in objXmlChild.ChildNodes)
                                {
                                    switch (lchildNode.Attributes[Settings.XMLDoc.m_strAttribName].Value)
                                    {
                                        case "Admin SMTP":
                                            lchildNode.Attributes[Settings.XMLDoc.m_strAttribValue].Value = m_objLiveExchange.sysTxtBxAdminName.Text;
                                            break;

                                        // The XML receives the password encrypted with
                                        // FileProtection.EnryptTextWithKey, while the shared
                                        // credentials above hold the text as typed.
                                        case "Admin Password":
                                            string passEncripted = perform_scr_des.EnryptTextWithKey(m_objLiveExchange.sysTxtBxAdminPass.Text);
                                             lchildNode.Attributes[Settings.XMLDoc.m_strAttribValue].Value = passEncripted;
                                            break;

                                        case "Server IP":
                                            // When the IPs are invalid, an empty string is written
                                            // and nothing is copied into the shared credentials,
                                            // which keep the new object's defaults. The single
                                            // m_bisValidIP flag governs both this field and the
                                            // directory IP field.
                                            if (m_objLiveExchange.m_bisValidIP)
                                            {
                                                lchildNode.Attributes[Settings.XMLDoc.m_strAttribValue].Value = m_objLiveExchange.sysTxtServerIP.Text;
                                                Settings.GeneralSettings.m_objExchangeUserCredentials.ExchangeServerIP = m_objLiveExchange.sysTxtServerIP.Text;
                                            }
                                            else
                                                lchildNode.Attributes[Settings.XMLDoc.m_strAttribValue].Value = "";
                                            break;

                                        case "Active Directory IP":
                                            if (m_objLiveExchange.m_bisValidIP)
                                            {
                                                lchildNode.Attributes[Settings.XMLDoc.m_strAttribValue].Value = m_objLiveExchange.sysTxtActDirIP.Text;
                                                Settings.GeneralSettings.m_objExchangeUserCredentials.ExchangeActDirIP = m_objLiveExchange.sysTxtActDirIP.Text;
                                            }
                                            else
                                                lchildNode.Attributes[Settings.XMLDoc.m_strAttribValue].Value = "";
                                            break;

                                        case "Server Version":
                                            // Index 0 leaves both the stored version text and the
                                            // shared ExchangeVersion untouched. Indexes 1 to 5 map
                                            // to the five listed versions. Any higher index saves
                                            // the text but leaves ExchangeVersion as the new
                                            // object had it.
                                            if (m_objLiveExchange.comBxExchangeVersion.SelectedIndex == 0)
                                            {
                                                break;
                                            }
                                            else
                                            {
                                                // The selected item's text is stored as is, so the
                                                // file records the displayed text of the version
                                                // rather than its index.
                                                lchildNode.Attributes[Settings.XMLDoc.m_strAttribValue].Value = m_objLiveExchange.comBxExchangeVersion.SelectedItem.ToString();
                                                switch (m_objLiveExchange.comBxExchangeVersion.SelectedIndex)
                                                {
                                                    case 1:
                                                        Settings.GeneralSettings.m_objExchangeUserCredentials.ExchangeVersion = TORTEZA.Writer.SysWriterCommon.ExchangeVersion.Exchange2010SP2;
                                                        break;

                                                    case 2:
                                                        Settings.GeneralSettings.m_objExchangeUserCredentials.ExchangeVersion = TORTEZA.Writer.SysWriterCommon.ExchangeVersion.Exchange2010SP1;
                                                        break;

                                                    case 3:
                                                        Settings.GeneralSettings.m_objExchangeUserCredentials.ExchangeVersion = TORTEZA.Writer.SysWriterCommon.ExchangeVersion.Exchange2010;
                                                        break;

                                                    case 4:
                                                        Settings.GeneralSettings.m_objExchangeUserCredentials.ExchangeVersion = TORTEZA.Writer.SysWriterCommon.ExchangeVersion.Exchange2013;
                                                        break;

                                                    case 5:
                                                        Settings.GeneralSettings.m_objExchangeUserCredentials.ExchangeVersion = TORTEZA.Writer.SysWriterCommon.ExchangeVersion.Exchange2016;
                                                        break;
                                                }
                                            }
                                            break;

                                        default:
                                            break;
                                    }
                                }
                                // Search-in-subdomain and impersonation are copied from shared
                                // flags rather than from the control, and only when the matching
                                // child has sub-nodes.
                                Settings.GeneralSettings.m_objExchangeUserCredentials.SearchInSubDomain = Settings.GeneralSettings.m_boolSearchInSubdomain;
                                Settings.GeneralSettings.m_objExchangeUserCredentials.UseImpersonation = Settings.GeneralSettings.m_useImpersonationExch;
                            }
                        }
                    }
                    m_xmlDoc.Save(Settings.XMLDoc.m_strBasicExportSettings);
                }
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError("ExportOptionView", "SaveLiveExchangeControlValueToXml", Ex.Message);
            }
            finally
            {
                if (perform_scr_des != null)
                    perform_scr_des = null;
                m_objLiveExchange = null;
                lControlObj = null;
            }
        }

        /// <summary>
        /// Writes the attachment handling choices to the type's settings node and mirrors them into
        /// shared settings. If none of the three radio buttons is checked, they are first restored
        /// from the shared flags, so an untouched control saves the previously stored choice.
        /// GetPDFAdvanceSettings reads the pin, append and save-on-disk flags back by element name.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SaveAttachmentPreferenceToXml(Dictionary<string, object> p_objValue, string f_TempExportType)
        {
            object lControlObj = new object();
            bool lIsSaved = false;
            try
            {
                p_objValue.TryGetValue("AttachmentPreference", out lControlObj);
                if (lControlObj != null)
                {
                    m_objAttachmentPreferenceControl = (AttachmentPreference)lControlObj;
                    if (f_TempExportType == "PDF" || f_TempExportType=="PRINT")
                        f_TempExportType += "Advance";
                    f_nodeList = m_xmlDoc.GetElementsByTagName(f_TempExportType + Settings.XMLDoc.m_strAttribSetting);
                    XmlNode exportSettings = f_nodeList[0];
                    foreach (XmlNode objXmlChild in exportSettings.ChildNodes)
                    {
                        if (objXmlChild.Attributes[Settings.XMLDoc.m_strAttribName].Value == "AttachmentPreference")
                        {
                            if (!m_objAttachmentPreferenceControl.rdb_AttachmentAsPin.Checked && !m_objAttachmentPreferenceControl.rdb_AppendAtt.Checked && !m_objAttachmentPreferenceControl.rdb_SaveOnDisk.Checked)
                            {
                                m_objAttachmentPreferenceControl.rdb_AttachmentAsPin.Checked = Settings.GeneralSettings.m_bAsSaveOnPin;
                                m_objAttachmentPreferenceControl.rdb_AppendAtt.Checked = Settings.GeneralSettings.m_bAsSaveOnAppend;
                                m_objAttachmentPreferenceControl.rdb_SaveOnDisk.Checked = Settings.GeneralSettings.m_bAsSaveOnDisk;
                                m_objAttachmentPreferenceControl.chbx_CreateAttachFolder.Checked = Settings.GeneralSettings.m_bCreateFolderforAttach;
                                m_objAttachmentPreferenceControl.chbx_CreateAttachFolder.Checked = Settings.GeneralSettings.m_bCreateFolderforAttach;
                            }
                            // These three writes are positional, so the XML must keep the pin,
                            // append and save-on-disk elements in that order under
                            // "AttachmentPreference".
                            objXmlChild.ChildNodes[0].Attributes[Settings.XMLDoc.m_strAttribValue].Value = m_objAttachmentPreferenceControl.rdb_AttachmentAsPin.Checked.ToString();
                            objXmlChild.ChildNodes[1].Attributes[Settings.XMLDoc.m_strAttribValue].Value = m_objAttachmentPreferenceControl.rdb_AppendAtt.Checked.ToString();
                            objXmlChild.ChildNodes[2].Attributes[Settings.XMLDoc.m_strAttribValue].Value = m_objAttachmentPreferenceControl.rdb_SaveOnDisk.Checked.ToString();
                            Settings.GeneralSettings.m_bAsSaveOnPin = m_objAttachmentPreferenceControl.rdb_AttachmentAsPin.Checked;
                            Settings.GeneralSettings.m_bAsSaveOnAppend = m_objAttachmentPreferenceControl.rdb_AppendAtt.Checked;
                            Settings.GeneralSettings.m_bAsSaveOnDisk = m_objAttachmentPreferenceControl.rdb_SaveOnDisk.Checked;
                        }
                        else if (objXmlChild.Attributes[Settings.XMLDoc.m_strAttribName].Value == "AttachmentNamingConvention")
                        {
                            // The attachment naming value is written only when save-on-disk is
                            // chosen and an item is selected; otherwise the XML keeps its previous
                            // value.
                            if (m_objAttachmentPreferenceControl.rdb_SaveOnDisk.Checked && m_objAttachmentPreferenceControl.cmbAttachNamingConvention.SelectedItem != null)
                            {
                                objXmlChild.Attributes[Settings.XMLDoc.m_strAttribValue].Value = m_objAttachmentPreferenceControl.cmbAttachNamingConvention.SelectedItem.ToString();
                                Settings.GeneralSettings.m_strAttachmentNamingConvention = objXmlChild.Attributes[Settings.XMLDoc.m_strAttribValue].Value.ToString();
                            }
                        }
                        else if (objXmlChild.Attributes[Settings.XMLDoc.m_strAttribName].Value == "CreateFolderforAttachment")
                        {
                            objXmlChild.Attributes[Settings.XMLDoc.m_strAttribValue].Value = m_objAttachmentPreferenceControl.chbx_CreateAttachFolder.Checked.ToString();
                            Settings.GeneralSettings.m_bCreateFolderforAttach = m_objAttachmentPreferenceControl.chbx_CreateAttachFolder.Checked;
                        }
                    }
                    m_xmlDoc.Save(Settings.XMLDoc.m_strBasicExportSettings);
                }
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError("ExportOptionView", "SaveAttachmentPreferenceToXml", Ex.Message);
            }
        }

        /// <summary>
        /// Reads the control under the key "Office365Control", which no Add method in this class
        /// records, and maps Office365 to Office365Advance. For the "Office365Control" child, it
        /// rebuilds the shared Office365 credentials and writes the admin name and the encrypted
        /// password into the "Admin SMTP" and "Admin Password" sub-nodes. Impersonation is marked
        /// on only if that child has sub-nodes. Errors are logged under the name
        /// SaveLiveExchangeControlValueToXml.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SaveO365ControlValueToXml(Dictionary<string, object> p_objValue, string f_TempExportType)
        {
            object lControlObj = new object();
            bool lIsSaved = false;
            FileProtection perform_scr_des = new FileProtection();
            try
            {
                p_objValue.TryGetValue("Office365Control", out lControlObj);
                if (lControlObj != null)
                {
                    m_objO365Control = (O365ImpersonationControl)lControlObj;
                    if (f_TempExportType == "Office365")
                        f_TempExportType = "Office365Advance";
                    f_nodeList = m_xmlDoc.GetElementsByTagName(f_TempExportType + Settings.XMLDoc.m_strAttribSetting);
                    XmlNode exportSettings = f_nodeList[0];

                    // Child 0 is set to "true" whatever element it is and whatever the control
                    // shows, before the named search runs.
                    exportSettings.ChildNodes[0].Attributes[Settings.XMLDoc.m_strAttribValue].Value = "true";

                    foreach (XmlNode objXmlChild in exportSettings.ChildNodes)
                    {
                        if (objXmlChild.Attributes[Settings.XMLDoc.m_strAttribName].Value.ToString() == "Office365Control")
                        {
                            Settings.GeneralSettings.m_objO365UserCredentials = new ExchangeUserCredentials();
                            Settings.GeneralSettings.m_objO365UserCredentials.UserAdmin = new Credentials(m_objO365Control.sysTxtAdminName.Text, m_objO365Control.sysTxtAdminPass.Text);

                            if (objXmlChild.HasChildNodes)
                            {
                                foreach (XmlNode lchildNode in objXmlChild.ChildNodes)
                                {
                                    switch (lchildNode.Attributes[Settings.XMLDoc.m_strAttribName].Value)
                                    {
                                        case "Admin SMTP":
                                            lchildNode.Attributes[Settings.XMLDoc.m_strAttribValue].Value = m_objO365Control.sysTxtAdminName.Text;
                                            break;

                                        case "Admin Password":
                                            string passEncripted = perform_scr_des.EnryptTextWithKey(m_objO365Control.sysTxtAdminPass.Text);
                                            lchildNode.Attributes[Settings.XMLDoc.m_strAttribValue].Value = passEncripted;
                                            break;

                                        default:
                                            break;
                                    }

                                }
                                Settings.GeneralSettings.m_objO365UserCredentials.UseImpersonation = true;
                            }
                        }
                    }
                    m_xmlDoc.Save(Settings.XMLDoc.m_strBasicExportSettings);
                }
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError("ExportOptionView", "SaveLiveExchangeControlValueToXml", Ex.Message);
            }
            finally
            {
                if (perform_scr_des != null)
                    perform_scr_des = null;
                m_objLiveExchange = null;
                lControlObj = null;
            }
        }

        /// <summary>
        /// Uses the export type unchanged as the tag prefix. When splitting is enabled, the node
        /// value becomes "true", and the sub-nodes are matched by element name, "SplitNumericValue"
        /// and "SplitType", with values read from m_objSplit. The save runs even when the control
        /// key is missing. The finally nulls m_objSplit, so a later call with splitting enabled and
        /// no new AddSplitPSTControlOnTab throws at the value reads, and the error is logged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SaveSplitPSTControlValueToXml(Dictionary<string, object> p_objValue, string f_TempExportType)
        {
            object lControlObj = new object();
            bool lIsSaved = false;
            try
            {
                p_objValue.TryGetValue("SplitPSTControl", out lControlObj);
                if (lControlObj != null)
                {
                    //--To save the SplitPST in XML
                    m_objSplitControl = (SplitControl)lControlObj;
                    f_nodeList = m_xmlDoc.GetElementsByTagName(f_TempExportType + Settings.XMLDoc.m_strAttribSetting);
                    XmlNode exportSettings = f_nodeList[0];
                    foreach (XmlNode objXmlChild in exportSettings.ChildNodes)
                    {
                        if (objXmlChild.Attributes[Settings.XMLDoc.m_strAttribName].Value.ToString() == "SplitPSTControl")
                        {
                            if (m_objSplitControl.sysChkPST_Split.Checked == true)
                            {
                                objXmlChild.Attributes[Settings.XMLDoc.m_strAttribValue].Value = "true";

                                if (objXmlChild.HasChildNodes)
                                {
                                    foreach (XmlNode lchildNode in objXmlChild.ChildNodes)
                                    {
                                        if (lchildNode.Name == "SplitNumericValue")
                                        {
                                            lchildNode.Attributes[Settings.XMLDoc.m_strAttribValue].Value = m_objSplit.numericUpDownSplitLimit.Value.ToString();
                                        }
                                        else if (lchildNode.Name == "SplitType")
                                        {
                                            // SelectedItem.ToString throws when no split type is
                                            // selected. The numeric value written just before
                                            // stays in m_xmlDoc but is not saved by this call.
                                            lchildNode.Attributes[Settings.XMLDoc.m_strAttribValue].Value = m_objSplit.cmbSplitType.SelectedItem.ToString();
                                        }
                                    }
                                }
                                break;
                            }
                            else
                            {
                                objXmlChild.Attributes[Settings.XMLDoc.m_strAttribValue].Value = "false";
                                objXmlChild.Attributes[Settings.XMLDoc.m_strAttribValue].Value = m_objSplitControl.sysChkPST_Split.Checked.ToString();
                            }
                        }
                    }
                }
                m_xmlDoc.Save(Settings.XMLDoc.m_strBasicExportSettings);
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError("ExportOptionView", "SaveSplitPSTControlValueToXml", Ex.Message);
            }
            finally
            {
                m_objSplit = null;
                lControlObj = null;
            }
        }

        /// <summary>
        /// Writes the header and footer text into the "BatesHeader" and "BatesFooter" children and
        /// into shared settings. It does not look up a node itself; it indexes f_nodeList as the
        /// preceding SavePaperPreferenceValueToXml call left it, so it must run right after that
        /// method.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SavePageHeaderFooterValueToXml(Dictionary<string, object> f_dictObjValue, string f_TempExportType)
        {
            object lControlObj = new object();
            try
            {
                f_dictObjValue.TryGetValue("PaperPreference", out lControlObj);
                if (lControlObj != null)
                {
                    m_objPaperPreference = (PaperPreference)lControlObj;
                    if (f_TempExportType == "PDF" || f_TempExportType=="PRINT")
                        f_TempExportType += "Advance";

                    // Within saveAllTabSettings, f_nodeList[0] here is the settings node that
                    // SavePaperPreferenceValueToXml has just looked up for the same type.
                    XmlNode exportSettings = f_nodeList[0];

                    foreach (XmlNode objXmlChild in exportSettings.ChildNodes)
                    {
                        if (objXmlChild.Attributes[Settings.XMLDoc.m_strAttribName].Value == "BatesHeader")
                        {
                            objXmlChild.Attributes[Settings.XMLDoc.m_strAttribValue].Value = m_objPaperPreference.sysTxtBxHeaderText.Text.ToString();
                            Settings.GeneralSettings.m_strPageHeaderText = m_objPaperPreference.sysTxtBxHeaderText.Text.ToString();
                        }
                        else if (objXmlChild.Attributes[Settings.XMLDoc.m_strAttribName].Value == "BatesFooter")
                        {
                            objXmlChild.Attributes[Settings.XMLDoc.m_strAttribValue].Value = m_objPaperPreference.sysTxtBxFooterText.Text.ToString();
                            Settings.GeneralSettings.m_strPageFooterText = m_objPaperPreference.sysTxtBxFooterText.Text.ToString();
                        }
                    }
                    m_xmlDoc.Save(Settings.XMLDoc.m_strBasicExportSettings);
                }
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError("ExportOptionView", "SavePageHeaderFooterValueToXml", Ex.Message);
            }
        }

        /// <summary>
        /// Writes the page size and orientation for the first "PageSettings" child that has
        /// sub-nodes. The node value takes the selected page size, and the sub-nodes named
        /// "Landscape" and "Portrait" take their radio states. It also sets f_nodeList to this
        /// type's settings node, which SavePageHeaderFooterValueToXml then reuses.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SavePaperPreferenceValueToXml(Dictionary<string, object> p_objValue, string f_TempExportType)
        {
            object lControlObj = new object();
            bool lIsSaved = false;
            try
            {
                p_objValue.TryGetValue("PaperPreference", out lControlObj);
                if (lControlObj != null)
                {
                    m_objPaperPreference = (PaperPreference)lControlObj;
                    if (f_TempExportType == "PDF" || f_TempExportType=="PRINT")
                        f_TempExportType += "Advance";
                    f_nodeList = m_xmlDoc.GetElementsByTagName(f_TempExportType + Settings.XMLDoc.m_strAttribSetting);
                    XmlNode exportSettings = f_nodeList[0];
                    foreach (XmlNode objXmlChild in exportSettings.ChildNodes)
                    {
                        if (objXmlChild.Attributes[Settings.XMLDoc.m_strAttribName].Value.ToString() == "PageSettings" && objXmlChild.HasChildNodes)
                        {
                            // The page size comes from the combo box's selected item. With nothing
                            // selected, ToString throws and the catch logs it before anything is
                            // saved.
                            objXmlChild.Attributes[Settings.XMLDoc.m_strAttribValue].Value = m_objPaperPreference.cmBoxPageSize.SelectedItem.ToString();

                            if (objXmlChild.HasChildNodes)
                            {
                                foreach (XmlNode lchildNode in objXmlChild.ChildNodes)
                                {
                                    if (lchildNode.Attributes[Settings.XMLDoc.m_strAttribName].Value.ToString() == "Landscape")
                                    {
                                        lchildNode.Attributes[Settings.XMLDoc.m_strAttribValue].Value = m_objPaperPreference.rdbLandscape.Checked.ToString();
                                    }
                                    else if (lchildNode.Attributes[Settings.XMLDoc.m_strAttribName].Value.ToString() == "Portrait")
                                    {
                                        lchildNode.Attributes[Settings.XMLDoc.m_strAttribValue].Value = m_objPaperPreference.rdbPortrait.Checked.ToString();
                                    }
                                }
                            }
                            m_xmlDoc.Save(Settings.XMLDoc.m_strBasicExportSettings);
                            break;
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError("ExportOptionView", "SavePaperPreferenceValueToXml", Ex.Message);
            }
            finally
            {
                m_objPaperPreference = null;
                lControlObj = null;
            }
        }

        /// <summary>
        /// Skips writing when the margin control reports invalid settings; the early return still
        /// runs the finally, which clears m_objPaperMargin. Otherwise the four margin texts go into
        /// the Top, Bottom, Left and Right sub-nodes of the first "PaperMargin" child that has
        /// sub-nodes, as typed, with no numeric parsing here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SavePaperMarginControlValueToXml(Dictionary<string, object> p_objValue,string f_TempExportType)
        {
            object lControlObj = new object();
            bool lIsSaved = false;
            try
            {
                p_objValue.TryGetValue("PaperMargin", out lControlObj);
                if (lControlObj != null)
                {
                    m_objPaperMargin = (PaperMargin)lControlObj;
                    if (m_objPaperMargin.m_boolInvalidSettings) return;
                    if (f_TempExportType == "PDF" || f_TempExportType=="PRINT")
                        f_TempExportType += "Advance";
                    f_nodeList = m_xmlDoc.GetElementsByTagName(f_TempExportType + Settings.XMLDoc.m_strAttribSetting);
                    XmlNode exportSettings = f_nodeList[0];
                    foreach (XmlNode objXmlChild in exportSettings.ChildNodes)
                    {

                        if (objXmlChild.Attributes[Settings.XMLDoc.m_strAttribName].Value.ToString() == "PaperMargin" && objXmlChild.HasChildNodes)
                        {
                            foreach (XmlNode lchildNode in objXmlChild.ChildNodes)
                            {
                                switch (lchildNode.Attributes[Settings.XMLDoc.m_strAttribName].Value)
                                {
                                    case "Top":
                                        lchildNode.Attributes[Settings.XMLDoc.m_strAttribValue].Value = m_objPaperMargin.tbxTopMargin.Text;
                                        break;

                                    case "Bottom":
                                        lchildNode.Attributes[Settings.XMLDoc.m_strAttribValue].Value = m_objPaperMargin.tbxBottomMargin.Text;
                                        break;

                                    case "Left":
                                        lchildNode.Attributes[Settings.XMLDoc.m_strAttribValue].Value = m_objPaperMargin.tbxLeftMargin.Text;
                                        break;

                                    case "Right":
                                        lchildNode.Attributes[Settings.XMLDoc.m_strAttribValue].Value = m_objPaperMargin.tbxRightMargin.Text;
                                        break;
                                }
                            }
                            m_xmlDoc.Save(Settings.XMLDoc.m_strBasicExportSettings);
                            break;
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError("ExportOptionView", "SavePaperMarginControlValueToXml", Ex.Message);
            }
            finally
            {
                m_objPaperMargin = null;
                lControlObj = null;
            }
        }

        /// <summary>
        /// Uses the type name unchanged. The first sub-node of the first child holds the version 2,
        /// 3 and 4 radio states and the merge checkbox at positions 0 to 3. GetVcardnSettings reads
        /// positions 0 to 2 of the same path, so the order of these sub-nodes is fixed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SaveVcardVersionControlValueToXml(Dictionary<string, object> p_objValue, string f_TempExportType)
        {
            object lControlObj = new object();
            bool lIsSaved = false;
            try
            {
                p_objValue.TryGetValue("VCARDAdvance", out lControlObj);
                if (lControlObj != null)
                {
                    m_objVcardVersion = (VcardVersion)lControlObj;
                    f_nodeList = m_xmlDoc.GetElementsByTagName(f_TempExportType + Settings.XMLDoc.m_strAttribSetting);
                    XmlNode exportSettings = f_nodeList[0];
                    foreach (XmlNode objXmlChild in exportSettings.ChildNodes)
                    {
                        // The loop always breaks after its first pass, so only the first child of
                        // the settings node is treated as the vCard element.
                        objXmlChild.ChildNodes[0].ChildNodes[0].Attributes[Settings.XMLDoc.m_strAttribValue].Value = m_objVcardVersion.rdbv2.Checked.ToString();
                        objXmlChild.ChildNodes[0].ChildNodes[1].Attributes[Settings.XMLDoc.m_strAttribValue].Value = m_objVcardVersion.rdbv3.Checked.ToString();
                        objXmlChild.ChildNodes[0].ChildNodes[2].Attributes[Settings.XMLDoc.m_strAttribValue].Value = m_objVcardVersion.rdbv4.Checked.ToString();
                        objXmlChild.ChildNodes[0].ChildNodes[3].Attributes[Settings.XMLDoc.m_strAttribValue].Value = m_objVcardVersion.sysChkMergeVcard.Checked.ToString();
                        m_xmlDoc.Save(Settings.XMLDoc.m_strBasicExportSettings);
                        break;
                    }
                }
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError("ExportOptionView", "SaveVcardVersionControlValueToXml", Ex.Message);
            }
            finally
            {
                m_objPaperMargin = null;
                lControlObj = null;
            }
        }

        /// <summary>
        /// Maps PDF, PRINT, EXCHANGE and Office365 to their Advance names. For each
        /// "CategoriesFilterControl" child, it writes the filter checkbox and a lowercase "true" or
        /// "false" for each item-type sub-node matched by name. The file is saved for each match
        /// and again in the catch, so edits made before an exception still reach disk.
        /// GetCategoryControlSettings reads the sub-nodes by position, so the XML order must be
        /// Mails, Contacts, Calendars, Tasks, Notes, Journals.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SaveCategoryControlValueToXml(Dictionary<string, object> p_objValue, string f_TempExportType)
        {
            object lControlObj = new object();
            bool blIsSaved = false;
            try
            {
                p_objValue.TryGetValue("CategoriesFilterControl", out lControlObj);
                if (lControlObj != null)
                {
                    m_objCategoryControl = (CategoryControl)lControlObj;
                    if (f_TempExportType == "PDF" || f_TempExportType=="PRINT")
                        f_TempExportType += "Advance";
                    if (f_TempExportType == "EXCHANGE")
                        f_TempExportType = "ExchangeAdvance";
                    if (f_TempExportType == "Office365")
                        f_TempExportType = "Office365Advance";
                    f_nodeList = m_xmlDoc.GetElementsByTagName(f_TempExportType + Settings.XMLDoc.m_strAttribSetting);
                    XmlNode exportSettings = f_nodeList[0];

                    foreach (XmlNode objXmlChild in exportSettings.ChildNodes)
                    {
                        if (objXmlChild.Attributes[Settings.XMLDoc.m_strAttribName].Value.ToString() == "CategoriesFilterControl")
                        {
                            objXmlChild.Attributes[Settings.XMLDoc.m_strAttribValue].Value = m_objCategoryControl.sysChkFilterCategories.Checked.ToString();
                            foreach (XmlNode lchildNode in objXmlChild.ChildNodes)
                            {
                                switch (lchildNode.Attributes[Settings.XMLDoc.m_strAttribName].Value)
                                {
                                    case "Mails":
                                        if (m_objCategoryControl.sysChkBxMail.Checked)
                                        {
                                            lchildNode.Attributes[Settings.XMLDoc.m_strAttribValue].Value = "true";
                                        }
                                        else
                                            lchildNode.Attributes[Settings.XMLDoc.m_strAttribValue].Value = "false";
                                        break;

                                    case "Contacts":
                                        if (m_objCategoryControl.sysChkBxContacts.Checked)
                                        {
                                            lchildNode.Attributes[Settings.XMLDoc.m_strAttribValue].Value = "true";
                                        }
                                        else
                                            lchildNode.Attributes[Settings.XMLDoc.m_strAttribValue].Value = "false";
                                        break;

                                    case "Calendars":
                                        if (m_objCategoryControl.sysChkBxCalenders.Checked)
                                        {
                                            lchildNode.Attributes[Settings.XMLDoc.m_strAttribValue].Value = "true";
                                        }
                                        else
                                            lchildNode.Attributes[Settings.XMLDoc.m_strAttribValue].Value = "false";
                                        break;

                                    case "Tasks":
                                        if (m_objCategoryControl.sysChkBxTask.Checked)
                                        {
                                            lchildNode.Attributes[Settings.XMLDoc.m_strAttribValue].Value = "true";
                                        }
                                        else
                                            lchildNode.Attributes[Settings.XMLDoc.m_strAttribValue].Value = "false";
                                        break;

                                    case "Journals":
                                        if (m_objCategoryControl.sysChkBxJournals.Checked)
                                        {
                                            lchildNode.Attributes[Settings.XMLDoc.m_strAttribValue].Value = "true";
                                        }
                                        else
                                            lchildNode.Attributes[Settings.XMLDoc.m_strAttribValue].Value = "false";
                                        break;

                                    case "Notes":
                                        if (m_objCategoryControl.sysChkBxNotes.Checked)
                                        {
                                            lchildNode.Attributes[Settings.XMLDoc.m_strAttribValue].Value = "true";
                                        }
                                        else
                                            lchildNode.Attributes[Settings.XMLDoc.m_strAttribValue].Value = "false";
                                        break;

                                    default:
                                        break;
                                }
                            }
                            objXmlChild.Attributes[Settings.XMLDoc.m_strAttribValue].Value = m_objCategoryControl.sysChkFilterCategories.Checked.ToString();
                            m_xmlDoc.Save(Settings.XMLDoc.m_strBasicExportSettings);
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError("ExportOptionView", "SaveCategoryControlValueToXml", Ex.Message);
                m_xmlDoc.Save(Settings.XMLDoc.m_strBasicExportSettings);
            }
            finally
            {
                m_objCategoryControl = null;
                lControlObj = null;
            }
        }

        /// <summary>
        /// With the filter checked, the FromDate and ToDate sub-nodes, matched by element name,
        /// receive day-month-year text built from the pickers with no zero padding and no time. A
        /// date with day d, month m and year y is stored as d-m-y, which GetDateControlSettings
        /// reads back through its three-part branch. With the filter unchecked, only the node value
        /// "false" is written and the loop stops.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SaveDateFilterControlValueToXml(Dictionary<string, object> p_objValue, string f_TempExportType)
        {
            object lControlObj = new object();
            bool lIsSaved = false;
            try
            {
                p_objValue.TryGetValue("DateFilterControl", out lControlObj);
                if (lControlObj != null)
                {
                    m_objDateFilterControl = (DateFilterControl)lControlObj;
                    if (f_TempExportType == "PDF" || f_TempExportType=="PRINT")
                        f_TempExportType += "Advance";
                    if (f_TempExportType == "EXCHANGE")
                        f_TempExportType = "ExchangeAdvance";
                    if (f_TempExportType == "Office365")
                        f_TempExportType = "Office365Advance";
                    f_nodeList = m_xmlDoc.GetElementsByTagName(f_TempExportType + Settings.XMLDoc.m_strAttribSetting);
                    XmlNode exportSettings = f_nodeList[0];

                    foreach (XmlNode objXmlChild in exportSettings.ChildNodes)
                    {
                        if (objXmlChild.Attributes[Settings.XMLDoc.m_strAttribName].Value.ToString() == "DateFilterControl")
                        {
                            if (m_objDateFilterControl.sysCheckBoxDateFilter.Checked)
                            {
                                if (objXmlChild.HasChildNodes)
                                {
                                    foreach (XmlNode lchildNode in objXmlChild.ChildNodes)
                                    {
                                        if (lchildNode.Name == "FromDate")
                                        {
                                            DateTime FromDate = m_objDateFilterControl.dateTimePickerFromDate.Value;
                                            lchildNode.Attributes[Settings.XMLDoc.m_strAttribValue].Value = FromDate.Day + "-" + FromDate.Month + "-" + FromDate.Year;
                                        }
                                        else if (lchildNode.Name == "ToDate")
                                        {
                                            // The ToDate same-dates attribute is reset to "false"
                                            // whenever a filter is saved, whether or not the two
                                            // pickers hold the same day.
                                            lchildNode.Attributes[Settings.XMLDoc.m_strSameDates].Value = "false";
                                            DateTime ToDate = m_objDateFilterControl.dateTimePickerToDate.Value;
                                            lchildNode.Attributes[Settings.XMLDoc.m_strAttribValue].Value = ToDate.Day + "-" + ToDate.Month + "-" + ToDate.Year;
                                        }
                                    }
                                }
                                objXmlChild.Attributes[Settings.XMLDoc.m_strAttribValue].Value = m_objDateFilterControl.sysCheckBoxDateFilter.Checked.ToString();
                            }
                            else
                            {
                                objXmlChild.Attributes[Settings.XMLDoc.m_strAttribValue].Value = "false";
                                break;
                            }
                        }
                    }
                    m_xmlDoc.Save(Settings.XMLDoc.m_strBasicExportSettings);
                }
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError("ExportOptionView", "SaveDateFilterControlValueToXml", Ex.Message);
                m_xmlDoc.Save(Settings.XMLDoc.m_strBasicExportSettings);
            }
            finally
            {
                m_objDateFilterControl = null;
                lControlObj = null;
            }
        }

        /// <summary>
        /// Stores only the enabled state of the date range control. When the range is enabled but
        /// its grid is empty, the shared from and to lists are cleared and m_bApplyDateFilter is
        /// turned off. The grid's rows are not written to the XML by this method.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SaveDateRangeControlValueToXml(Dictionary<string, object> p_objValue, string f_TempExportType)
        {
            object lControlObj = new object();
            bool lIsSaved = false;
            try
            {
                p_objValue.TryGetValue("DateRangeControl", out lControlObj);
                if (lControlObj != null)
                {
                    m_objDataRangeControl = (DateRangeControl)lControlObj;
                    if (f_TempExportType == "PDF" || f_TempExportType=="PRINT")
                        f_TempExportType += "Advance";
                    if (f_TempExportType == "EXCHANGE")
                        f_TempExportType = "ExchangeAdvance";
                    if (f_TempExportType == "Office365")
                        f_TempExportType = "Office365Advance";
                    f_nodeList = m_xmlDoc.GetElementsByTagName(f_TempExportType + Settings.XMLDoc.m_strAttribSetting);
                    XmlNode exportSettings = f_nodeList[0];

                    foreach (XmlNode objXmlChild in exportSettings.ChildNodes)
                    {
                        if (objXmlChild.Attributes[Settings.XMLDoc.m_strAttribName].Value.ToString() == "DateRangeControl")
                        {
                            if (m_objDataRangeControl.checkBox_DateRange.Checked)
                            {
                                if (m_objDataRangeControl.DataGrid_DateRange.Rows.Count == 0)
                                {
                                    Settings.GeneralSettings.FromDateRange.Clear();
                                    Settings.GeneralSettings.ToDateRange.Clear();
                                    Settings.GeneralSettings.m_bApplyDateFilter = false;
                                }
                                objXmlChild.Attributes[Settings.XMLDoc.m_strAttribValue].Value = m_objDataRangeControl.checkBox_DateRange.Checked.ToString();
                            }
                            else
                            {
                                objXmlChild.Attributes[Settings.XMLDoc.m_strAttribValue].Value = "false";
                                break;
                            }
                        }
                    }
                    m_xmlDoc.Save(Settings.XMLDoc.m_strBasicExportSettings);
                }
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError("ExportOptionView", "SaveDateRangeControlValueToXml", Ex.Message);
                m_xmlDoc.Save(Settings.XMLDoc.m_strBasicExportSettings);
            }
            finally
            {
                m_objDataRangeControl = null;
                lControlObj = null;
            }
        }

        /// <summary>
        /// Maps PDF and PRINT to their Advance names. The settings node's own name attribute must
        /// equal that mapped name before the selected convention is written into the
        /// "NamingConvention" child. Returns true only when that write and its save happened. A
        /// missing selection throws, is logged, and the document is still saved from the catch.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool SaveNamingConventionValueToXml(Dictionary<string, object> p_objValue, string p_strExportType)
        {
            object lControlObj = new object();
            bool lIsSaved = false;
            try
            {
                p_objValue.TryGetValue("NamingConvention", out lControlObj);
                if (lControlObj != null)
                {
                    m_objNamingControl = (NamingConvention)lControlObj;
                    if (p_strExportType == "PDF" || p_strExportType=="PRINT")
                        p_strExportType += "Advance";
                    f_nodeList = m_xmlDoc.GetElementsByTagName(p_strExportType + Settings.XMLDoc.m_strAttribSetting);
                    XmlNode exportSettings = f_nodeList[0];
                    // Because the element's name attribute is compared with the mapped type, a PDF
                    // settings element must carry the name "PDFAdvance" for the convention to be
                    // written.
                    if (exportSettings.Attributes[Settings.XMLDoc.m_strAttribName].Value.ToString() == p_strExportType)
                    {
                        if (exportSettings.HasChildNodes)
                        {
                            foreach (XmlNode objXmlChild in exportSettings.ChildNodes)
                            {
                                if (objXmlChild.Attributes[Settings.XMLDoc.m_strAttribName].Value.ToString() == "NamingConvention")
                                {
                                    objXmlChild.Attributes[Settings.XMLDoc.m_strAttribValue].Value = m_objNamingControl.cmbNamingConvention.SelectedItem.ToString();
                                    m_xmlDoc.Save(Settings.XMLDoc.m_strBasicExportSettings);
                                    lIsSaved = true;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError("ExportOptionView", "SaveNamingConventionValueToXml", Ex.Message);
                m_xmlDoc.Save(Settings.XMLDoc.m_strBasicExportSettings);
            }
            finally
            {
                m_objNamingControl = null;
                lControlObj = null;
            }
            return lIsSaved;
        }

        #endregion Save all tab Settings

        #region Export Settings

        /// <summary>
        /// Method to save settings related to Export Type : PST, PDF etc.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void saveSelectedExportTypeInXml(string f_strFileType)
        {
            // Uses a local node list, so unlike the other writers it leaves the f_nodeList field
            // untouched. It writes the selected type into the "SelectedExportType" child of the
            // general settings node and saves. Any error, including a missing node, is discarded
            // without logging.
            try
            {
                XmlNodeList f_nodeList = m_xmlDoc.GetElementsByTagName(Settings.XMLDoc.m_strGeneralSettings + Settings.XMLDoc.m_strAttribSetting);
                XmlNode exportSettings = f_nodeList[0];
                foreach (XmlNode objXmlChild in exportSettings.ChildNodes)
                {
                    if (objXmlChild.Attributes[Settings.XMLDoc.m_strAttribName].Value == "SelectedExportType")
                    {
                        objXmlChild.Attributes[Settings.XMLDoc.m_strAttribValue].Value = f_strFileType;
                        break;
                    }
                }
                m_xmlDoc.Save(Settings.XMLDoc.m_strBasicExportSettings);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Save UseOutlook Chkbx Value to Xml
        /// </summary>
        /// <param name="f_IsChkbxChecked">
        ///To checked or not.
        /// </param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SaveUseOutlookChkBxValuetoXML(bool f_IsChkbxChecked)
        {
            // Sets the value of the "UseOutlook" child to "True" or "False" and saves. This writer
            // and the two after it have no try block, so a missing general settings node throws to
            // the caller; SaveAllExportSettings catches that.
            f_nodeList = m_xmlDoc.GetElementsByTagName(Settings.XMLDoc.m_strGeneralSettings + Settings.XMLDoc.m_strAttribSetting);
            XmlNode exportSettings = f_nodeList[0];
            if (exportSettings.HasChildNodes)
            {
                foreach (XmlNode objXmlChild in exportSettings.ChildNodes)
                {
                    if (objXmlChild.Attributes[Settings.XMLDoc.m_strAttribName].Value == "UseOutlook")
                    {
                        objXmlChild.Attributes[Settings.XMLDoc.m_strAttribValue].Value = f_IsChkbxChecked.ToString();
                        break;
                    }
                }
            }
            m_xmlDoc.Save(Settings.XMLDoc.m_strBasicExportSettings);
        }

        /// <summary>
        /// Save SkipSystemFolder Chkbx Value to Xml
        /// </summary>
        /// <param name="f_IsChkbxChecked">
        /// To checked or not.
        /// </param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SaveSkipSystemFolderChkBxValuetoXML(bool f_IsChkbxChecked)
        {
            // Same pattern, for the "SkipSystemFolder" child.
            f_nodeList = m_xmlDoc.GetElementsByTagName(Settings.XMLDoc.m_strGeneralSettings + Settings.XMLDoc.m_strAttribSetting);
            XmlNode exportSettings = f_nodeList[0];
            if (exportSettings.HasChildNodes)
            {
                foreach (XmlNode objXmlChild in exportSettings.ChildNodes)
                {
                    if (objXmlChild.Attributes[Settings.XMLDoc.m_strAttribName].Value == "SkipSystemFolder")
                    {
                        objXmlChild.Attributes[Settings.XMLDoc.m_strAttribValue].Value = f_IsChkbxChecked.ToString();
                        break;
                    }
                }
            }
            m_xmlDoc.Save(Settings.XMLDoc.m_strBasicExportSettings);
        }

        /// <summary>
        /// Method to update Destination folder path in the export settings XML
        /// </summary>
        /// <param name="p_DestinationFolderPath">Destination Folder Path</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateDestinationFolderPathInXml(string p_DestinationFolderPath)
        {
            // Same pattern, for the "DestinationPath" child; the path is stored exactly as given.
            f_nodeList = m_xmlDoc.GetElementsByTagName(Settings.XMLDoc.m_strGeneralSettings + Settings.XMLDoc.m_strAttribSetting);
            XmlNode exportSettings = f_nodeList[0];
            if (exportSettings.HasChildNodes)
            {
                foreach (XmlNode objXmlChild in exportSettings.ChildNodes)
                {
                    //--To update destination path when user selects new destination path
                    if (objXmlChild.Attributes[Settings.XMLDoc.m_strAttribName].Value == "DestinationPath")
                    {
                        objXmlChild.Attributes[Settings.XMLDoc.m_strAttribValue].Value = p_DestinationFolderPath;
                        break;
                    }
                }
            }
            m_xmlDoc.Save(Settings.XMLDoc.m_strBasicExportSettings);
        }

        /// <summary>
        /// Always targets the EXCHANGE settings node. It stores the CSV path in the description
        /// attribute of the "ProvideCSV" item under "ExportExchangeControl", not in the value
        /// attribute, which SaveIsCSVOptoinSelected handles. Enumerating an XmlNode directly yields
        /// its child nodes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void SaveMailboxMappingCSVtoXML(string p_CSVFilePath)
        {
            XmlNodeList f_nodeList = m_xmlDoc.GetElementsByTagName("EXCHANGE" + Settings.XMLDoc.m_strAttribSetting);
            XmlNode exportSettings = f_nodeList[0];
            foreach (XmlNode objXmlChild in exportSettings.ChildNodes)
            {
                if (objXmlChild.Attributes[Settings.XMLDoc.m_strAttribName].Value == "ExportExchangeControl")
                {
                    foreach (XmlNode item in objXmlChild)
                    {
                        if (item.Attributes[Settings.XMLDoc.m_strAttribName].Value == "ProvideCSV")
                        {
                            item.Attributes[Settings.XMLDoc.m_strAttribDiscription].Value = p_CSVFilePath;
                            break;
                        }
                    }
                    break;
                }
            }
            m_xmlDoc.Save(Settings.XMLDoc.m_strBasicExportSettings);
        }

        /// <summary>
        /// Makes the two source options mutually exclusive. With CSV selected, "ProvideCSV" becomes
        /// "true" and every other item under "ExportExchangeControl" becomes "false"; otherwise
        /// "EnterDestinationMailbox" becomes "true" and the rest "false". The shared CSV flag is
        /// set inside the item loop, so it changes only when that node has at least one item.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void SaveIsCSVOptoinSelected(bool p_bIsCSVOptionSelected)
        {
            XmlNodeList f_nodeList = m_xmlDoc.GetElementsByTagName("EXCHANGE" + Settings.XMLDoc.m_strAttribSetting);
            XmlNode exportSettings = f_nodeList[0];
            foreach (XmlNode objXmlChild in exportSettings.ChildNodes)
            {
                if (objXmlChild.Attributes[Settings.XMLDoc.m_strAttribName].Value == "ExportExchangeControl")
                {
                    foreach (XmlNode item in objXmlChild)
                    {
                        if (p_bIsCSVOptionSelected)
                        {
                            Settings.Constant.m_IsCSVOptonSelected = true;
                            if (item.Attributes[Settings.XMLDoc.m_strAttribName].Value == "ProvideCSV")
                            {
                                item.Attributes[Settings.XMLDoc.m_strAttribValue].Value = "true";
                            }
                            else
                                item.Attributes[Settings.XMLDoc.m_strAttribValue].Value = "false";
                        }
                        else
                        {
                            Settings.Constant.m_IsCSVOptonSelected = false;
                            if (item.Attributes[Settings.XMLDoc.m_strAttribName].Value == "EnterDestinationMailbox")
                            {
                                item.Attributes[Settings.XMLDoc.m_strAttribValue].Value = "true";
                            }
                            else
                                item.Attributes[Settings.XMLDoc.m_strAttribValue].Value = "false";
                        }
                    }
                    break;
                }
            }
            m_xmlDoc.Save(Settings.XMLDoc.m_strBasicExportSettings);
        }

        /// <summary>
        /// Entry point for the export action; it hands off to SaveAllExportSettings.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void ExportBtnClicked()
        {
            SaveAllExportSettings();
        }

        /// <summary>
        /// Saves the general choices from shared settings in a fixed order: export type,
        /// destination path, skip-system-folder, "UseOutlook", then the CSV option. Each step saves
        /// the file, so an exception aborts only the steps after it, without any log entry.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SaveAllExportSettings()
        {
            try
            {
                saveSelectedExportTypeInXml(Settings.GeneralSettings.m_strSelectedExportType);
                UpdateDestinationFolderPathInXml(Settings.GeneralSettings.m_strDestinationFolderPath);
                SaveSkipSystemFolderChkBxValuetoXML(Settings.GeneralSettings.m_bSkipSystemFolder);
                SaveUseOutlookChkBxValuetoXML(Settings.GeneralSettings.m_bUseOutlook);
                // Both branches pass the same flag to SaveIsCSVOptoinSelected. The CSV path is
                // written only in the CSV branch, so switching to a destination mailbox keeps the
                // last path in the file.
                if (Settings.GeneralSettings.m_strExchUseCSV)
                {
                    SaveIsCSVOptoinSelected(Settings.GeneralSettings.m_strExchUseCSV);
                    SaveMailboxMappingCSVtoXML(Settings.GeneralSettings.m_strExchCSVFilePath);
                }
                else
                    SaveIsCSVOptoinSelected(Settings.GeneralSettings.m_strExchUseCSV);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Reloads the file from disk before reading, replacing m_xmlDoc, so in-memory edits not
        /// yet saved are lost; if the file is gone, the previous document is kept. All errors are
        /// discarded.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void ReadAllExportSettings(Settings.ExportAs p_ExportAs)
        {
            try
            {
                LoadExportSettingsXml();
                GetAllExportSettings(p_ExportAs);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Picks the settings node by export type: EXCHANGE and Office365 map to their Advance
        /// tags, and other values use the enum member's name as the tag prefix. Each child is then
        /// dispatched by its name attribute to a reader that copies values into static settings.
        /// The catch is silent, so the first failing child ends the read with the earlier values
        /// already applied.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GetAllExportSettings(Settings.ExportAs p_ExportAs)
        {
            try
            {
                XmlNodeList f_nodeList=null;
                if (p_ExportAs == Settings.ExportAs.EXCHANGE)
                    f_nodeList = m_xmlDoc.GetElementsByTagName("ExchangeAdvance" + Settings.XMLDoc.m_strAttribSetting);
                else if(p_ExportAs == Settings.ExportAs.Office365)
                    f_nodeList = m_xmlDoc.GetElementsByTagName("Office365Advance" + Settings.XMLDoc.m_strAttribSetting);
                else
                    f_nodeList = m_xmlDoc.GetElementsByTagName(p_ExportAs + Settings.XMLDoc.m_strAttribSetting);

                // A missing tag leaves f_nodeList[0] null, and the foreach throws into the silent
                // catch, so no settings change.
                XmlNode exportSettings = f_nodeList[0];
                foreach (XmlNode childNode in exportSettings)
                {
                    switch (childNode.Attributes[Settings.XMLDoc.m_strAttribName].Value)
                    {
                        case "SplitPSTControl":
                            GetSplitControlSettings(childNode);
                            break;

                        case "DateFilterControl":
                            GetDateControlSettings(childNode);
                            break;

                        case "CategoriesFilterControl":
                            GetCategoryControlSettings(childNode);
                            break;

                        case "NamingConvention":
                            GetNamingConventionSettings(childNode);
                            break;

                        case "LiveExchangeControl":
                            GetLiveExchangeSettings(childNode);
                            break;

                        case "PDFAdvance":
                            GetPDFAdvanceSettings(childNode);
                            break;

                        case "PRINTAdvance":
                            GetPDFAdvanceSettings(childNode);
                            break;

                        case "PageSettings":
                            GetPageSettings(childNode);
                            break;

                        case "PaperMargin":
                            GetPaperMarginSettings(childNode);
                            break;

                        case "VCARDAdvance":
                            GetVcardnSettings(childNode);
                            break;

                        default:
                            break;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reads the margins by name, so sub-node order does not matter. A name that is not present
        /// leaves the previous static value, and the values stay strings exactly as stored.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GetPaperMarginSettings(XmlNode chldNode)
        {
            XmlNode PaperMargineSettings = chldNode;
            try
            {
                foreach (XmlNode childNode1 in PaperMargineSettings.ChildNodes)
                {
                    if (childNode1.Attributes[Settings.XMLDoc.m_strAttribName].Value.ToString() == "Top")
                        Settings.DefalutPDFSettings.TopMargin = childNode1.Attributes[Settings.XMLDoc.m_strAttribValue].Value.ToString();
                    if (childNode1.Attributes[Settings.XMLDoc.m_strAttribName].Value.ToString() == "Bottom")
                        Settings.DefalutPDFSettings.BottomMargin = childNode1.Attributes[Settings.XMLDoc.m_strAttribValue].Value.ToString();
                    if (childNode1.Attributes[Settings.XMLDoc.m_strAttribName].Value.ToString() == "Left")
                        Settings.DefalutPDFSettings.LeftMargin = childNode1.Attributes[Settings.XMLDoc.m_strAttribValue].Value.ToString();
                    if (childNode1.Attributes[Settings.XMLDoc.m_strAttribName].Value.ToString() == "Right")
                        Settings.DefalutPDFSettings.RightMargin = childNode1.Attributes[Settings.XMLDoc.m_strAttribValue].Value.ToString();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reads the three version flags by position from the first sub-node, matching
        /// SaveVcardVersionControlValueToXml; the merge flag at position 3 is not read here.
        /// bool.Parse accepts either letter case. Other text throws and is swallowed, keeping the
        /// flags set before the failure.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GetVcardnSettings(XmlNode chldNode)
        {
            XmlNode vcardSettings = chldNode;
            try
            {
                Settings.DefalutVcardSettings.Vcard2_1 = bool.Parse(chldNode.ChildNodes[0].ChildNodes[0].Attributes[Settings.XMLDoc.m_strAttribValue].Value.ToString());
                Settings.DefalutVcardSettings.Vcard3_0 = bool.Parse(chldNode.ChildNodes[0].ChildNodes[1].Attributes[Settings.XMLDoc.m_strAttribValue].Value.ToString());
                Settings.DefalutVcardSettings.Vcard4_0 = bool.Parse(chldNode.ChildNodes[0].ChildNodes[2].Attributes[Settings.XMLDoc.m_strAttribValue].Value.ToString());
            }
            catch
            {
            }
        }

        /// <summary>
        /// The paper size comes from the node value and the orientation from sub-node 0 alone: true
        /// there means Landscape and false means Portrait. The Landscape sub-node must therefore
        /// come first in the XML.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GetPageSettings(XmlNode chldNode)
        {
            XmlNode objGetPageSettings = chldNode;
            try
            {
                Settings.DefalutPDFSettings.PaperSize = objGetPageSettings.Attributes[Settings.XMLDoc.m_strAttribValue].Value.ToString();
                if (bool.Parse(objGetPageSettings.ChildNodes[0].Attributes[Settings.XMLDoc.m_strAttribValue].Value.ToString()))
                    Settings.DefalutPDFSettings.PaperOrientation = "Landscape";
                else
                    Settings.DefalutPDFSettings.PaperOrientation = "Portrait";
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reads two fixed layouts by child position. A node named "PDFAdvanceSettings" or
        /// "PRINTAdvanceSettings" uses the long layout: 0 naming convention, 1 page settings with
        /// its orientation flag as its first child, 2 margins, 3 date filter, 4 bates, 5 date
        /// stamp, 6 internet message header, 7 categories, 8 attachment choices, 9 attachment
        /// naming, 10 attachment folder, 11 and 12 header and footer text. Any other name uses the
        /// short layout: 0 page settings, 1 margins, 2 date filter, 3 bates, 4 date stamp, 5
        /// internet message header. Inserting a child shifts every later index.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GetPDFAdvanceSettings(XmlNode chldNode)
        {
            XmlNode objPDF_Advance_Settings = null;
            try
            {
                if(chldNode.Name.Equals("PDFAdvanceSettings")|| chldNode.Name.Equals("PRINTAdvanceSettings"))
                {
                    Settings.GeneralSettings.m_strNamingConvention = chldNode.ChildNodes[0].Attributes[Settings.XMLDoc.m_strAttribValue].Value.ToString();
                    Settings.DefalutPDFSettings.PaperSize = chldNode.ChildNodes[1].Attributes[Settings.XMLDoc.m_strAttribValue].Value.ToString();
                    if (bool.Parse(chldNode.ChildNodes[1].ChildNodes[0].Attributes[Settings.XMLDoc.m_strAttribValue].Value.ToString()))
                        Settings.DefalutPDFSettings.PaperOrientation = "Landscape";
                    else
                        Settings.DefalutPDFSettings.PaperOrientation = "Portrait";
                    Settings.GeneralSettings.m_bInternetMessageHeader = bool.Parse(chldNode.ChildNodes[6].Attributes[Settings.XMLDoc.m_strAttribValue].Value.ToString());
                    foreach (XmlNode childNode1 in chldNode.ChildNodes[2].ChildNodes)
                    {
                        if (childNode1.Attributes[Settings.XMLDoc.m_strAttribName].Value.ToString() == "Top")
                            Settings.DefalutPDFSettings.TopMargin = childNode1.Attributes[Settings.XMLDoc.m_strAttribValue].Value.ToString();
                        if (childNode1.Attributes[Settings.XMLDoc.m_strAttribName].Value.ToString() == "Bottom")
                            Settings.DefalutPDFSettings.BottomMargin = childNode1.Attributes[Settings.XMLDoc.m_strAttribValue].Value.ToString();
                        if (childNode1.Attributes[Settings.XMLDoc.m_strAttribName].Value.ToString() == "Left")
                            Settings.DefalutPDFSettings.LeftMargin = childNode1.Attributes[Settings.XMLDoc.m_strAttribValue].Value.ToString();
                        if (childNode1.Attributes[Settings.XMLDoc.m_strAttribName].Value.ToString() == "Right")
                            Settings.DefalutPDFSettings.RightMargin = childNode1.Attributes[Settings.XMLDoc.m_strAttribValue].Value.ToString();
                    }
                    // These helpers throw on bad data instead of catching it, so a failure here
                    // ends the whole read at the catch below and leaves later settings, such as
                    // the attachment choices, unread.
                    GetDateControlSettings(chldNode.ChildNodes[3]);
                    SetBatesNumberSettings(chldNode.ChildNodes[4]);
                    GetCategoryControlSettings(chldNode.ChildNodes[7]);
                    foreach(XmlNode child in chldNode.ChildNodes[8].ChildNodes)
                    {
                        // Attachment choices are matched by element name but read from each
                        // element's first attribute, whatever that attribute is called, so
                        // attribute order inside these elements matters.
                        if (child.Name == "AttachmentAsPin")
                            Settings.GeneralSettings.m_bAsSaveOnPin = bool.Parse(child.Attributes[0].Value.ToString());
                        else if(child.Name == "AttachmentAsAppend")
                            Settings.GeneralSettings.m_bAsSaveOnAppend = bool.Parse(child.Attributes[0].Value.ToString());
                        else if (child.Name == "AttachmentAsNative")
                            Settings.GeneralSettings.m_bAsSaveOnDisk = bool.Parse(child.Attributes[0].Value.ToString());
                    }
                    GetAttachmentNamingConventionSettings(chldNode.ChildNodes[9]);
                    GetCreateAttachmentFolderSettings(chldNode.ChildNodes[10]);
                    GetPageHeaderFooterTextSettings(chldNode);
                }
                else
                {
                    Settings.DefalutPDFSettings.PaperSize = chldNode.ChildNodes[0].Attributes[Settings.XMLDoc.m_strAttribValue].Value.ToString();
                    if (bool.Parse(chldNode.ChildNodes[0].ChildNodes[0].Attributes[Settings.XMLDoc.m_strAttribValue].Value.ToString()))
                        Settings.DefalutPDFSettings.PaperOrientation = "Landscape";
                    else
                        Settings.DefalutPDFSettings.PaperOrientation = "Portrait";
                    Settings.GeneralSettings.m_bInternetMessageHeader = bool.Parse(chldNode.ChildNodes[5].Attributes[Settings.XMLDoc.m_strAttribValue].Value.ToString());
                    foreach (XmlNode childNode1 in chldNode.ChildNodes[1].ChildNodes)
                    {
                        if (childNode1.Attributes[Settings.XMLDoc.m_strAttribName].Value.ToString() == "Top")
                            Settings.DefalutPDFSettings.TopMargin = childNode1.Attributes[Settings.XMLDoc.m_strAttribValue].Value.ToString();
                        if (childNode1.Attributes[Settings.XMLDoc.m_strAttribName].Value.ToString() == "Bottom")
                            Settings.DefalutPDFSettings.BottomMargin = childNode1.Attributes[Settings.XMLDoc.m_strAttribValue].Value.ToString();
                        if (childNode1.Attributes[Settings.XMLDoc.m_strAttribName].Value.ToString() == "Left")
                            Settings.DefalutPDFSettings.LeftMargin = childNode1.Attributes[Settings.XMLDoc.m_strAttribValue].Value.ToString();
                        if (childNode1.Attributes[Settings.XMLDoc.m_strAttribName].Value.ToString() == "Right")
                            Settings.DefalutPDFSettings.RightMargin = childNode1.Attributes[Settings.XMLDoc.m_strAttribValue].Value.ToString();
                    }
                    GetDateControlSettings(chldNode.ChildNodes[2]);
                    SetBatesNumberSettings(chldNode.ChildNodes[3]);
                }
            }
            catch (Exception E)
            {
                m_objLogFile.LogError("ExportOptionView", "GetPDFAdvanceSettings", E.Message);
            }
        }

        /// <summary>
        /// Does nothing when bates numbering is off, leaving f_usePDFBatesNumbering as it was.
        /// Otherwise it reads the ten bates sub-nodes at the positions SaveBatesNumberValueToXml
        /// writes, then moves to the date stamp sibling: index 5 of the parent when the parent is
        /// named "PDFAdvanceSettings", index 4 for any other parent. Position texts are compared in
        /// lowercase, and unrecognised text leaves the previous position. f_objPDFBatesNum is used
        /// without a null check.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetBatesNumberSettings(XmlNode xmlNode)
        {
            XmlNode ParentNode = xmlNode.ParentNode;
            // bool.Parse throws on anything other than "true" or "false" in either case. This
            // method has no try block, so a bad flag ends GetPDFAdvanceSettings at its catch.
            if (bool.Parse(xmlNode.Attributes[Settings.XMLDoc.m_strAttribValue].Value.ToString()))
            {
                Settings.DefalutPDFSettings.f_usePDFBatesNumbering = true;
                Settings.DefalutPDFSettings.f_objPDFBatesNum.BatesStartNo = xmlNode.ChildNodes[0].Attributes[Settings.XMLDoc.m_strAttribValue].Value.ToString();
                switch (xmlNode.ChildNodes[1].Attributes[Settings.XMLDoc.m_strAttribValue].Value.ToString().ToLower())
                {
                    case "top left":
                        Settings.DefalutPDFSettings.f_objPDFBatesNum._BatesNumberPosition = Position.TopLeft;
                        break;
                    case "top middle":
                        Settings.DefalutPDFSettings.f_objPDFBatesNum._BatesNumberPosition = Position.TopMiddle;
                        break;
                    case "top right":
                        Settings.DefalutPDFSettings.f_objPDFBatesNum._BatesNumberPosition = Position.TopRight;
                        break;
                    case "bottom left":
                        Settings.DefalutPDFSettings.f_objPDFBatesNum._BatesNumberPosition = Position.BottomLeft;
                        break;
                    case "bottom middle":
                        Settings.DefalutPDFSettings.f_objPDFBatesNum._BatesNumberPosition = Position.BottomMiddle;
                        break;
                    case "bottom right":
                        Settings.DefalutPDFSettings.f_objPDFBatesNum._BatesNumberPosition = Position.BottomRight;
                        break;
                }
                Settings.DefalutPDFSettings.f_objPDFBatesNum.IncrementedBy = xmlNode.ChildNodes[2].Attributes[Settings.XMLDoc.m_strAttribValue].Value.ToString();
                Settings.DefalutPDFSettings.f_objPDFBatesNum.BatesNoOfDigit = xmlNode.ChildNodes[3].Attributes[Settings.XMLDoc.m_strAttribValue].Value.ToString();
                Settings.DefalutPDFSettings.f_objPDFBatesNum.PrefixText = xmlNode.ChildNodes[4].Attributes[Settings.XMLDoc.m_strAttribValue].Value.ToString();
                Settings.DefalutPDFSettings.f_objPDFBatesNum.SufixText = xmlNode.ChildNodes[5].Attributes[Settings.XMLDoc.m_strAttribValue].Value.ToString();
                Settings.DefalutPDFSettings.f_objPDFBatesNum.BatesAcrossPDF = bool.Parse(xmlNode.ChildNodes[6].Attributes[Settings.XMLDoc.m_strAttribValue].Value.ToString());
                Settings.DefalutPDFSettings.f_objPDFBatesNum.FontSize = xmlNode.ChildNodes[7].Attributes[Settings.XMLDoc.m_strAttribValue].Value.ToString();
                Settings.DefalutPDFSettings.f_objPDFBatesNum._FontType = xmlNode.ChildNodes[8].Attributes[Settings.XMLDoc.m_strAttribValue].Value.ToString();
                // When IsKnownColor is true, the colour is rebuilt from its name. Otherwise the
                // stored integer is parsed and passed to Color.FromArgb, and a non-integer value
                // throws out of this method.
                if (bool.Parse(xmlNode.ChildNodes[9].Attributes["IsKnownColor"].Value))
                {
                    Settings.DefalutPDFSettings.f_objPDFBatesNum.ColorSelected = Color.FromName(xmlNode.ChildNodes[9].Attributes[Settings.XMLDoc.m_strAttribDisplayValue].Value.ToString());
                }
                else
                    Settings.DefalutPDFSettings.f_objPDFBatesNum.ColorSelected = Color.FromArgb(int.Parse(xmlNode.ChildNodes[9].Attributes[Settings.XMLDoc.m_strAttribValue].Value.ToString()));
                if (ParentNode.Name.Equals("PDFAdvanceSettings"))
                    xmlNode = ParentNode.ChildNodes[5];
                else
                    xmlNode = ParentNode.ChildNodes[4];
                Settings.DefalutPDFSettings.f_objPDFBatesNum.ChkDateTime =  bool.Parse(xmlNode.Attributes[Settings.XMLDoc.m_strAttribValue].Value.ToString());
                switch (xmlNode.ChildNodes[0].Attributes[Settings.XMLDoc.m_strAttribValue].Value.ToString().ToLower())
                {
                    case "top left":
                        Settings.DefalutPDFSettings.f_objPDFBatesNum._DateStampPosition = Position.TopLeft;
                        break;
                    case "top middle":
                        Settings.DefalutPDFSettings.f_objPDFBatesNum._DateStampPosition = Position.TopMiddle;
                        break;
                    case "top right":
                        Settings.DefalutPDFSettings.f_objPDFBatesNum._DateStampPosition = Position.TopRight;
                        break;
                    case "bottom left":
                        Settings.DefalutPDFSettings.f_objPDFBatesNum._DateStampPosition = Position.BottomLeft;
                        break;
                    case "bottom middle":
                        Settings.DefalutPDFSettings.f_objPDFBatesNum._DateStampPosition = Position.BottomMiddle;
                        break;
                    case "bottom right":
                        Settings.DefalutPDFSettings.f_objPDFBatesNum._DateStampPosition = Position.BottomRight;
                        break;
                }
                Settings.DefalutPDFSettings.f_objPDFBatesNum._DateTimeFormat=xmlNode.ChildNodes[1].Attributes[Settings.XMLDoc.m_strAttribValue].Value.ToString();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GetLiveExchangeSettings(XmlNode chldNode)
        {
        }

        /// <summary>
        /// Copies the node value into the shared naming convention. Errors are logged by message
        /// only.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GetNamingConventionSettings(XmlNode chldNode)
        {
            try
            {
                Settings.GeneralSettings.m_strNamingConvention = chldNode.Attributes[Settings.XMLDoc.m_strAttribValue].Value;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("ExportOptionView", "GetNamingConventionSettings", ex.Message);
            }
        }

        /// <summary>
        /// A "true" value in any letter case enables category filtering and reads the six flags by
        /// position. Any other value only clears m_bApplyCategories, leaving the six flags from an
        /// earlier read in place. This method has no try block, so parse errors reach the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GetCategoryControlSettings(XmlNode chldNode)
        {
            if (chldNode.Attributes[Settings.XMLDoc.m_strAttribValue].Value.ToLower() == "true")
            {
                Settings.GeneralSettings.m_bApplyCategories = true;
                {
                    Settings.GeneralSettings.ExportMails = bool.Parse(chldNode.ChildNodes[0].Attributes[Settings.XMLDoc.m_strAttribValue].Value.ToString());
                    Settings.GeneralSettings.ExportContacts = bool.Parse(chldNode.ChildNodes[1].Attributes[Settings.XMLDoc.m_strAttribValue].Value.ToString());
                    Settings.GeneralSettings.ExportCalenders = bool.Parse(chldNode.ChildNodes[2].Attributes[Settings.XMLDoc.m_strAttribValue].Value.ToString());
                    Settings.GeneralSettings.ExportTask = bool.Parse(chldNode.ChildNodes[3].Attributes[Settings.XMLDoc.m_strAttribValue].Value.ToString());
                    Settings.GeneralSettings.ExportNotes = bool.Parse(chldNode.ChildNodes[4].Attributes[Settings.XMLDoc.m_strAttribValue].Value.ToString());
                    Settings.GeneralSettings.ExportJournals = bool.Parse(chldNode.ChildNodes[5].Attributes[Settings.XMLDoc.m_strAttribValue].Value.ToString());
                }
            }
            else
            {
                Settings.GeneralSettings.m_bApplyCategories = false;
            }
        }

        /// <summary>
        /// Reads the attachment-folder flag with bool.Parse; a missing or non-boolean value throws
        /// to the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GetCreateAttachmentFolderSettings(XmlNode chldNode)
        {
            Settings.GeneralSettings.m_bCreateFolderforAttach = bool.Parse(chldNode.Attributes[Settings.XMLDoc.m_strAttribValue].Value.ToString());
        }
        /// <summary>
        /// The header and footer text sit at positions 11 and 12 of the long PDF layout. A shorter
        /// node makes the indexer return null, and that error is swallowed, leaving the previous
        /// text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GetPageHeaderFooterTextSettings(XmlNode chldNode)
        {
            try
            {
                Settings.GeneralSettings.m_strPageHeaderText = chldNode.ChildNodes[11].Attributes[Settings.XMLDoc.m_strAttribValue].Value.ToString();
                Settings.GeneralSettings.m_strPageFooterText = chldNode.ChildNodes[12].Attributes[Settings.XMLDoc.m_strAttribValue].Value.ToString();
            }
            catch
            {
            }
        }
        /// <summary>
        /// Copies the attachment naming convention value, with no error handling of its own.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GetAttachmentNamingConventionSettings(XmlNode chldNode)
        {

            Settings.GeneralSettings.m_strAttachmentNamingConvention = chldNode.Attributes[Settings.XMLDoc.m_strAttribValue].Value.ToString();
        }
        /// <summary>
        /// Runs only when the node value is "true" in any letter case. Each of the first two
        /// sub-nodes holds a date split on '-' as day, month and year, optionally followed by hour,
        /// minute and second. Parts [d, m, y] build new DateTime(y, m, d), and six parts [d, m, y,
        /// h, n, s] add the time. Any length other than six uses the first three parts, so fewer
        /// than three parts throw IndexOutOfRangeException, and impossible values throw
        /// ArgumentOutOfRangeException; both escape to the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GetDateControlSettings(XmlNode chldNode)
        {
            if (chldNode.Attributes[Settings.XMLDoc.m_strAttribValue].Value.ToLower() == "true")
            {
                {
                    string[] FromDatearr = chldNode.ChildNodes[0].Attributes[Settings.XMLDoc.m_strAttribValue].Value.ToString().Split('-');
                    if (FromDatearr != null)
                    {
                        DateTime FromDate;
                        {
                            if (FromDatearr.Length == 6)
                            {
                                FromDate = new DateTime(int.Parse(FromDatearr[2]), int.Parse(FromDatearr[1]), int.Parse(FromDatearr[0]), int.Parse(FromDatearr[3]), int.Parse(FromDatearr[4]), int.Parse(FromDatearr[5]));
                            }
                            else
                            {
                                FromDate = new DateTime(int.Parse(FromDatearr[2]), int.Parse(FromDatearr[1]), int.Parse(FromDatearr[0]));
                            }
                        }
                        Settings.GeneralSettings.m_FromDate = FromDate;
                    }
                    string[] ToDatearr = chldNode.ChildNodes[1].Attributes[Settings.XMLDoc.m_strAttribValue].Value.ToString().Split('-');
                    if (ToDatearr != null)
                    {
                        DateTime ToDate;
                        {
                            if (ToDatearr.Length == 6)
                            {
                                ToDate = new DateTime(int.Parse(ToDatearr[2]), int.Parse(ToDatearr[1]), int.Parse(ToDatearr[0]), int.Parse(ToDatearr[3]), int.Parse(ToDatearr[4]), int.Parse(ToDatearr[5]));
                            }
                            else
                            {
                                ToDate = new DateTime(int.Parse(ToDatearr[2]), int.Parse(ToDatearr[1]), int.Parse(ToDatearr[0]));
                            }
                        }
                        Settings.GeneralSettings.m_ToDate = ToDate;
                    }
                }
            }
        }

        /// <summary>
        /// Enables the split limit only when the node value is "true"; any other value leaves
        /// m_bApplySplitLimit as it was. The limit is read from sub-nodes by position, with 1
        /// passed as the size type and 2 as the size, while SaveSplitPSTControlValueToXml writes
        /// them by element name. Their positions in the file therefore decide what is parsed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GetSplitControlSettings(XmlNode chldNode)
        {
            if (chldNode.Attributes[Settings.XMLDoc.m_strAttribValue].Value.ToLower() == "true")
            {
                Settings.GeneralSettings.m_bApplySplitLimit = true;
                CalculateSplitSize(chldNode.ChildNodes[1].Attributes[Settings.XMLDoc.m_strAttribValue].Value, chldNode.ChildNodes[2].Attributes[Settings.XMLDoc.m_strAttribValue].Value);
            }
        }

        /// <summary>
        /// To calcuate the split size.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CalculateSplitSize(string p_strSizeType, string p_strSize)
        {
            // The branch is chosen by the number alone. A value of 100 or more is multiplied by
            // 1048576, minus 102400; a smaller value is multiplied by 1073741824, minus 104857600.
            // For example, 200 gives 209715200 - 102400 = 209612800, and 5 gives 5368709120 -
            // 104857600 = 5263851520. The cast to long comes first, so the multiplication does not
            // overflow int.
            long lSplitSizeInByte = 0;

            // Decimal.Round on an integer changes nothing. int.Parse throws for text such as
            // "1.5", and the exception escapes to the silent catch in GetAllExportSettings.
            decimal lDigit = Decimal.Round(int.Parse(p_strSize));
            if (lDigit >= 100)
            {
                long kb = 1024 * 100;
                lSplitSizeInByte = ((long)lDigit * 1024 * 1024) - kb;
            }
            else
            {
                long gb = 1024 * 1024 * 100;
                lSplitSizeInByte = ((long)lDigit * 1024 * 1024 * 1024) - gb;
            }

            // The check comes after the calculation. Zero, negative values and results above
            // MAX_SPLIT_LIMIT leave m_lngPSTSplitLimit unchanged, while the caller has already set
            // m_bApplySplitLimit.
            if (lDigit <= 0 || lSplitSizeInByte > Settings.Constant.MAX_SPLIT_LIMIT)
            {
                return;
            }

            Settings.GeneralSettings.m_lngPSTSplitLimit = lSplitSizeInByte;
        }

        #endregion Export Settings

        #endregion

        /// <summary>
        /// Disposes the designer container when called with disposing true; the base Form disposes
        /// the child controls through its Controls collection.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: a three-row table fills the form, with a 30-pixel title strip, a
        /// content area that takes the remaining height, and a 30-pixel footer holding Save and
        /// Cancel. The content area holds exportTabControl, which receives no pages here; the
        /// visible tab comes from SetTabsVisibility. The form is borderless, so moving it depends
        /// on the MouseDown handlers wired to the form and the title panel.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new BlankResources();
            this.sysTblPnlExportSettings = new GalneVan.Tools.SysTableLayout.SysTableLayoutPanel();
            this.sysPanel_Title = new GalneVan.Tools.SysPanel.SysPanel();
            this.sysLblTitle = new GalneVan.Tools.SysLabel.SysLabel();
            this.sysTitleIcon = new GalneVan.Tools.SysPictureBox.SysPictureBox();
            this.sysPanel_Bottom = new GalneVan.Tools.SysPanel.SysPanel();
            this.sysBtnSave = new GalneVan.Tools.SysButton.SysButton();
            this.sysBtnCancle = new GalneVan.Tools.SysButton.SysButton();
            this.sysPanel1 = new GalneVan.Tools.SysPanel.SysPanel();
            this.exportTabControl = new ExportModule.UserControls.FlatTabControl();
            this.tabPSTSettings = new System.Windows.Forms.TabPage();
            this.sysTblPnlPSTSettings = new GalneVan.Tools.SysTableLayout.SysTableLayoutPanel();
            this.tabPDFSettings = new System.Windows.Forms.TabPage();
            this.sysTblPnlPDF = new GalneVan.Tools.SysTableLayout.SysTableLayoutPanel();
            this.tabMsgSettings = new System.Windows.Forms.TabPage();
            this.sysTblPanelMSGSettings = new GalneVan.Tools.SysTableLayout.SysTableLayoutPanel();
            this.sysTblPnlExportSettings.SuspendLayout();
            this.sysPanel_Title.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sysTitleIcon)).BeginInit();
            this.sysPanel_Bottom.SuspendLayout();
            this.sysPanel1.SuspendLayout();
            this.tabMsgSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // sysTblPnlExportSettings
            // 
            this.sysTblPnlExportSettings.ColumnCount = 1;
            this.sysTblPnlExportSettings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.sysTblPnlExportSettings.Controls.Add(this.sysPanel_Title, 0, 0);
            this.sysTblPnlExportSettings.Controls.Add(this.sysPanel_Bottom, 0, 2);
            this.sysTblPnlExportSettings.Controls.Add(this.sysPanel1, 0, 1);
            this.sysTblPnlExportSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysTblPnlExportSettings.Location = new System.Drawing.Point(0, 0);
            this.sysTblPnlExportSettings.Margin = new System.Windows.Forms.Padding(0);
            this.sysTblPnlExportSettings.Name = "sysTblPnlExportSettings";
            this.sysTblPnlExportSettings.RowCount = 3;
            this.sysTblPnlExportSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.sysTblPnlExportSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.sysTblPnlExportSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.sysTblPnlExportSettings.Size = new System.Drawing.Size(758, 500);
            this.sysTblPnlExportSettings.TabIndex = 0;
            // 
            // sysPanel_Title
            // 
            this.sysPanel_Title.BackColor = System.Drawing.Color.Transparent;
            this.sysPanel_Title.Controls.Add(this.sysLblTitle);
            this.sysPanel_Title.Controls.Add(this.sysTitleIcon);
            this.sysPanel_Title.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysPanel_Title.DoubleBuffer = false;
            this.sysPanel_Title.IsCurledEdge = false;
            this.sysPanel_Title.Location = new System.Drawing.Point(0, 0);
            this.sysPanel_Title.Margin = new System.Windows.Forms.Padding(0);
            this.sysPanel_Title.Movable = false;
            this.sysPanel_Title.Name = "sysPanel_Title";
            this.sysPanel_Title.PanelBorderColor = GalneVan.Tools.SysPanel.SysPanel.MyEnum.NONE;
            this.sysPanel_Title.Size = new System.Drawing.Size(758, 30);
            this.sysPanel_Title.TabIndex = 1;
            this.sysPanel_Title.MouseDown += new System.Windows.Forms.MouseEventHandler(this.sysPanel_Title_MouseDown);
            // 
            // sysLblTitle
            // 
            this.sysLblTitle.AutoSize = true;
            this.sysLblTitle.BackColor = System.Drawing.Color.Transparent;
            this.sysLblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.sysLblTitle.Location = new System.Drawing.Point(35, 8);
            this.sysLblTitle.Movable = false;
            this.sysLblTitle.Name = "sysLblTitle";
            this.sysLblTitle.Size = new System.Drawing.Size(63, 13);
            this.sysLblTitle.TabIndex = 2;
            this.sysLblTitle.Text = "sysLabel1";
            // 
            // sysTitleIcon
            // 
            this.sysTitleIcon.BackColor = System.Drawing.Color.Transparent;
            this.sysTitleIcon.BackgroundImageLayout = ImageLayout.None;
            this.sysTitleIcon.Image = ((System.Drawing.Image)(resources.GetObject("sysTitleIcon.Image")));
            this.sysTitleIcon.Location = new System.Drawing.Point(9, 7);
            this.sysTitleIcon.Name = "sysTitleIcon";
            this.sysTitleIcon.Size = new System.Drawing.Size(15, 15);
            this.sysTitleIcon.TabIndex = 1;
            this.sysTitleIcon.TabStop = false;
            // 
            // sysPanel_Bottom
            // 
            this.sysPanel_Bottom.Controls.Add(this.sysBtnSave);
            this.sysPanel_Bottom.Controls.Add(this.sysBtnCancle);
            this.sysPanel_Bottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysPanel_Bottom.DoubleBuffer = false;
            this.sysPanel_Bottom.IsCurledEdge = false;
            this.sysPanel_Bottom.Location = new System.Drawing.Point(0, 470);
            this.sysPanel_Bottom.Margin = new System.Windows.Forms.Padding(0);
            this.sysPanel_Bottom.Movable = false;
            this.sysPanel_Bottom.Name = "sysPanel_Bottom";
            this.sysPanel_Bottom.PanelBorderColor = GalneVan.Tools.SysPanel.SysPanel.MyEnum.NONE;
            this.sysPanel_Bottom.Size = new System.Drawing.Size(758, 30);
            this.sysPanel_Bottom.TabIndex = 2;
            // 
            // sysBtnSave
            // 
            this.sysBtnSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.sysBtnSave.Location = new System.Drawing.Point(555, 3);
            this.sysBtnSave.Name = "sysBtnSave";
            this.sysBtnSave.Size = new System.Drawing.Size(75, 23);
            this.sysBtnSave.TabIndex = 1;
            this.sysBtnSave.Text = "sysBtnSave";
            this.sysBtnSave.UseVisualStyleBackColor = true;
            this.sysBtnSave.Click += new System.EventHandler(this.sysBtnSave_Click);
            // 
            // sysBtnCancle
            // 
            this.sysBtnCancle.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.sysBtnCancle.Location = new System.Drawing.Point(638, 3);
            this.sysBtnCancle.Name = "sysBtnCancle";
            this.sysBtnCancle.Size = new System.Drawing.Size(75, 23);
            this.sysBtnCancle.TabIndex = 0;
            this.sysBtnCancle.Text = "sysBtnCancle";
            this.sysBtnCancle.UseVisualStyleBackColor = true;
            this.sysBtnCancle.Click += new System.EventHandler(this.sysBtnCancle_Click);
            // 
            // sysPanel1
            // 
            this.sysPanel1.BackColor = System.Drawing.Color.Snow;
            this.sysPanel1.Controls.Add(this.exportTabControl);
            this.sysPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysPanel1.DoubleBuffer = false;
            this.sysPanel1.IsCurledEdge = false;
            this.sysPanel1.Location = new System.Drawing.Point(0, 30);
            this.sysPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.sysPanel1.Movable = false;
            this.sysPanel1.Name = "sysPanel1";
            this.sysPanel1.PanelBorderColor = GalneVan.Tools.SysPanel.SysPanel.MyEnum.NONE;
            this.sysPanel1.Size = new System.Drawing.Size(758, 440);
            this.sysPanel1.TabIndex = 3;
            // 
            // exportTabControl
            // 
            this.exportTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.exportTabControl.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.exportTabControl.Location = new System.Drawing.Point(0, 0);
            this.exportTabControl.Margin = new System.Windows.Forms.Padding(0);
            this.exportTabControl.myBackColor = System.Drawing.Color.White;
            this.exportTabControl.Name = "exportTabControl";
            this.exportTabControl.Padding = new System.Drawing.Point(0, 0);
            this.exportTabControl.SelectedIndex = 0;
            this.exportTabControl.ShowToolTips = true;
            this.exportTabControl.Size = new System.Drawing.Size(758, 440);
            this.exportTabControl.TabIndex = 0;
            this.exportTabControl.TabPagesStyle = ExportModule.UserControls.TabPageStyle.Flat;
            // 
            // tabPSTSettings
            // 
            this.tabPSTSettings.BackColor = System.Drawing.Color.Transparent;
            this.tabPSTSettings.ImeMode = System.Windows.Forms.ImeMode.On;
            this.tabPSTSettings.Location = new System.Drawing.Point(4, 22);
            this.tabPSTSettings.Name = "tabPSTSettings";
            this.tabPSTSettings.Padding = new System.Windows.Forms.Padding(3);
            this.tabPSTSettings.Size = new System.Drawing.Size(729, 426);
            this.tabPSTSettings.TabIndex = 1;
            this.tabPSTSettings.Text = "Export Settings";
            // 
            // sysTblPnlPSTSettings
            // 
            this.sysTblPnlPSTSettings.ColumnCount = 1;
            this.sysTblPnlPSTSettings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.sysTblPnlPSTSettings.Location = new System.Drawing.Point(6, 15);
            this.sysTblPnlPSTSettings.Name = "sysTblPnlPSTSettings";
            this.sysTblPnlPSTSettings.RowCount = 1;
            this.sysTblPnlPSTSettings.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.sysTblPnlPSTSettings.Size = new System.Drawing.Size(711, 399);
            this.sysTblPnlPSTSettings.TabIndex = 0;
            // 
            // tabPDFSettings
            // 
            this.tabPDFSettings.BackColor = System.Drawing.Color.Transparent;
            this.tabPDFSettings.Location = new System.Drawing.Point(4, 22);
            this.tabPDFSettings.Name = "tabPDFSettings";
            this.tabPDFSettings.Padding = new System.Windows.Forms.Padding(3);
            this.tabPDFSettings.Size = new System.Drawing.Size(729, 426);
            this.tabPDFSettings.TabIndex = 2;
            this.tabPDFSettings.Text = "PDF Settings";
            // 
            // sysTblPnlPDF
            // 
            this.sysTblPnlPDF.ColumnCount = 1;
            this.sysTblPnlPDF.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.sysTblPnlPDF.Location = new System.Drawing.Point(6, 19);
            this.sysTblPnlPDF.Margin = new System.Windows.Forms.Padding(0);
            this.sysTblPnlPDF.Name = "sysTblPnlPDF";
            this.sysTblPnlPDF.RowCount = 3;
            this.sysTblPnlPDF.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.sysTblPnlPDF.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.sysTblPnlPDF.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.sysTblPnlPDF.Size = new System.Drawing.Size(705, 392);
            this.sysTblPnlPDF.TabIndex = 0;
            // 
            // tabMsgSettings
            // 
            this.tabMsgSettings.BackColor = System.Drawing.Color.White;
            this.tabMsgSettings.Controls.Add(this.sysTblPanelMSGSettings);
            this.tabMsgSettings.Location = new System.Drawing.Point(4, 22);
            this.tabMsgSettings.Name = "tabMsgSettings";
            this.tabMsgSettings.Padding = new System.Windows.Forms.Padding(3);
            this.tabMsgSettings.Size = new System.Drawing.Size(729, 426);
            this.tabMsgSettings.TabIndex = 3;
            this.tabMsgSettings.Text = "tabPage1";
            // 
            // sysTblPanelMSGSettings
            // 
            this.sysTblPanelMSGSettings.ColumnCount = 1;
            this.sysTblPanelMSGSettings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.sysTblPanelMSGSettings.Location = new System.Drawing.Point(6, 6);
            this.sysTblPanelMSGSettings.Name = "sysTblPanelMSGSettings";
            this.sysTblPanelMSGSettings.RowCount = 2;
            this.sysTblPanelMSGSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.sysTblPanelMSGSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.sysTblPanelMSGSettings.Size = new System.Drawing.Size(717, 414);
            this.sysTblPanelMSGSettings.TabIndex = 0;
            // 
            // ExportSettings
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(758, 500);
            this.Controls.Add(this.sysTblPnlExportSettings);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ExportSettings";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ExportSettings";
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ExportSettings_MouseDown);
            this.sysTblPnlExportSettings.ResumeLayout(false);
            this.sysPanel_Title.ResumeLayout(false);
            this.sysPanel_Title.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sysTitleIcon)).EndInit();
            this.sysPanel_Bottom.ResumeLayout(false);
            this.sysPanel1.ResumeLayout(false);
            this.tabMsgSettings.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Designer container released in Dispose. Nothing in this class assigns it, so it stays
        /// null and the check in Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private GalneVan.Tools.SysTableLayout.SysTableLayoutPanel sysTblPnlExportSettings;
        private GalneVan.Tools.SysPanel.SysPanel sysPanel_Title;
        private GalneVan.Tools.SysPanel.SysPanel sysPanel_Bottom;
        private GalneVan.Tools.SysPictureBox.SysPictureBox sysTitleIcon;
        private GalneVan.Tools.SysButton.SysButton sysBtnCancle;
        private GalneVan.Tools.SysButton.SysButton sysBtnSave;
        private GalneVan.Tools.SysPanel.SysPanel sysPanel1;
        private System.Windows.Forms.TabPage tabPSTSettings;
        private System.Windows.Forms.TabPage tabPDFSettings;
        private GalneVan.Tools.SysGroupBox.SysGroupBox sysGrpPSTSettings;
        private GalneVan.Tools.SysGroupBox.SysGroupBox sysGrpPDFSettings;
        private GalneVan.Tools.SysTableLayout.SysTableLayoutPanel sysTblPnlPDF;
        private GalneVan.Tools.SysTableLayout.SysTableLayoutPanel sysTblPnlPSTSettings;
        private System.Windows.Forms.TabPage tabMsgSettings;
        private GalneVan.Tools.SysTableLayout.SysTableLayoutPanel sysTblPanelMSGSettings;
        private GalneVan.Tools.SysLabel.SysLabel sysLblTitle;
        private ExportModule.UserControls.FlatTabControl exportTabControl;
    }
}
