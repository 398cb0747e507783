/*
 * Builds a two-pane export settings control: a left column of buttons and a right panel that each
 * button clears and refills with option controls built from the child nodes of an XML settings
 * node. Each loader walks those children, matches them by their name attribute and creates each
 * option control only once. It keeps the control in a field, registers it in the caller's
 * dictionary under a fixed key and then adds it to the right panel. Placement of several controls
 * depends on whether the parent node's name attribute is "PRINT". Some options, such as the
 * internet header checkbox and the attachment folder box, also write straight into settings flags.
 */
#region NameSpaces

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using GalneVan.Tools.SysTableLayout;
using GalneVan.Tools.SysButton;
using GalneVan.Tools.SysPanel;
using GalneVan.Tools.SysCheckBox;
using System.Xml;

#endregion

namespace ExportModule.UserControls
{
    public class PDFExportControl : UserControl
    {
        #region Fields

        private SysPanel sysPanel3 = new SysPanel();
        /// <summary>
        /// Settings node whose children describe each option; its parent's name attribute picks
        /// control positions and its own element name picks the attachment rules.
        /// </summary>
        private XmlNode m_xmlNode;
        /// <summary>
        /// Dictionary shared with the caller; keys are added at most once and never removed, so the
        /// caller can still reach an option control after it is cleared off the panel.
        /// </summary>
        private Dictionary<string, object> controlList;

        /// <summary>
        /// Option controls start null and are created on first display, then reused, so user edits
        /// survive switching between pages.
        /// </summary>
        private BatesNumberControl objBatesNumberCtrl = null;
        private DateStampControl objDateStampCtrl = null;
        private PaperMargin objPaperMargine = null;
        private PaperPreference objPaperPreference = null;
        private AttachmentPreference objAttachmentPreference = null;
        private NamingConvention objNamingConvention = null;
        private DateFilterControl objDateFilter = null;
        private DateRangeControl objDateRange = null;
        private CategoryControl objCategories = null;
        private SysCheckBox sysChkInternetHeader = null;

        /// <summary>
        /// Designer container released in Dispose; InitializeComponent never assigns it, so it
        /// stays null here.
        /// </summary>
        private IContainer components = null;
        private SysPanel sysPnlMain;
        private SysTableLayoutPanel sysTblPnlMain;
        private SysPanel sysPnlBtns;
        private SysButton sysBtnBatesNumber;
        private SysButton sysBtnPageLayout;
        private SysPanel sysPnlCtrls;
        private SysButton sysBtnGeneralSettings;
        private SysButton sysBtnAttachmentSetting;
        
        #endregion  //Fields

        #region constructors

        /// <summary>
        /// Builds only the layout; the XML node and dictionary stay null, and every loader reads
        /// both.
        /// </summary>
        public PDFExportControl()
        {
            InitializeComponent();
        }
        /// <summary>
        /// The node and dictionary are stored before InitializeComponent because the calls that
        /// follow read them; the dictionary is held by reference, so entries added later are
        /// visible to the caller.
        /// </summary>
        public PDFExportControl(XmlNode xml, ref Dictionary<string, object> controlList)
        {
            this.m_xmlNode = xml;
            this.controlList = controlList;
            InitializeComponent();

            // Must run after InitializeComponent, which creates the Bates button it toggles.
            SetBatesNumberBtnVisibility();
            // General settings are the page shown when the control first opens.
            LoadGeneralControls();           
        }

        #endregion  //constructors

        #region Events

        /// <summary>
        /// Looks for the BatesNumberFormat node and applies its visibility attribute through
        /// bool.Parse, which accepts "true" or "false" in any case and throws on anything else;
        /// with no such node the button keeps its designer visibility, and with several the last
        /// one wins.
        /// </summary>
        private void SetBatesNumberBtnVisibility()
        {
            foreach (XmlNode node in m_xmlNode)
            {                
                if (node.Attributes[Settings.XMLDoc.m_strAttribName].Value == "BatesNumberFormat")
                {                    
                   sysBtnBatesNumber.Visible = bool.Parse(node.Attributes[Settings.XMLDoc.m_strVisibility].Value.ToString());
                }
            }
        }

        private void sysBtnGeneralSettings_Click(object sender, EventArgs e)
        {
            // Controls.Clear detaches the children without disposing them, so the cached instances
            // can be added again on the next visit.
            sysPnlCtrls.Controls.Clear();
            LoadGeneralControls();
        }
        /// <summary>
        /// Checks each child node against six names. Controls whose visibility attribute is false
        /// are neither created nor registered. The attachment preference is only created and
        /// registered here and is not placed on the panel.
        /// </summary>
        private void LoadGeneralControls()
        {
            foreach (XmlNode node in m_xmlNode)
            {
                if (node.Attributes[Settings.XMLDoc.m_strAttribName].Value == "NamingConvention")
                {
                    if (bool.Parse(node.Attributes[Settings.XMLDoc.m_strVisibility].Value))
                    {
                        if (null == objNamingConvention)
                        {
                            objNamingConvention = new NamingConvention(node);
                            objNamingConvention.Location = new System.Drawing.Point(3, 14);
                            // Shrinks the control's default size once at creation; for example, a
                            // default of 600 by 200 becomes 595 by 180.
                            objNamingConvention.Size = new System.Drawing.Size(objNamingConvention.Size.Width - 5, objNamingConvention.Size.Height - 20);

                            // The guard keeps Dictionary.Add from throwing ArgumentException when
                            // the key is already present, for example from another control sharing
                            // the same dictionary.
                            if (!controlList.ContainsKey("NamingConvention"))
                                controlList.Add("NamingConvention", objNamingConvention);
                        }

                        sysPnlCtrls.Controls.Add(objNamingConvention);
                    }
                }
                if (node.Attributes[Settings.XMLDoc.m_strAttribName].Value == "DateFilterControl")
                {
                    if (bool.Parse(node.Attributes[Settings.XMLDoc.m_strVisibility].Value))
                    {
                        if (null == objDateFilter)
                        {
                            objDateFilter = new DateFilterControl(node);

                            // Under a "PRINT" parent the date filter sits near the top at y 21;
                            // otherwise it goes lower, at y 235.
                            if (m_xmlNode.ParentNode.Attributes[Settings.XMLDoc.m_strAttribName].Value == "PRINT")
                            {
                                objDateFilter.Location = new System.Drawing.Point(3, 21);
                            }
                            else
                            {
                                objDateFilter.Location = new System.Drawing.Point(3, 235);
                            }
                            objDateFilter.Size = new System.Drawing.Size(objDateFilter.Size.Width - 14, objDateFilter.Size.Height - 10);

                            if (!controlList.ContainsKey("DateFilterControl"))
                                controlList.Add("DateFilterControl", objDateFilter);
                        }

                        sysPnlCtrls.Controls.Add(objDateFilter);
                    }
                }
                if (node.Attributes[Settings.XMLDoc.m_strAttribName].Value == "DateRangeControl")
                {
                    if (bool.Parse(node.Attributes[Settings.XMLDoc.m_strVisibility].Value))
                    {
                        if (null == objDateRange)
                        {
                            objDateRange = new DateRangeControl(node);

                            // Uses the same placement rule as the date filter: y 21 under a
                            // "PRINT" parent, y 235 otherwise.
                            if (m_xmlNode.ParentNode.Attributes[Settings.XMLDoc.m_strAttribName].Value == "PRINT")
                            {
                                objDateRange.Location = new System.Drawing.Point(3, 21);
                            }
                            else
                            {
                                objDateRange.Location = new System.Drawing.Point(3, 235);
                            }
                            objDateRange.Size = new System.Drawing.Size(objDateRange.Size.Width - 14, objDateRange.Size.Height - 10);

                            if (!controlList.ContainsKey("DateRangeControl"))
                                controlList.Add("DateRangeControl", objDateRange);
                        }

                        sysPnlCtrls.Controls.Add(objDateRange);
                    }
                }
                if (node.Attributes[Settings.XMLDoc.m_strAttribName].Value == "CategoriesFilterControl")
                {
                    if (bool.Parse(node.Attributes[Settings.XMLDoc.m_strVisibility].Value))
                    {
                        if (null == objCategories)
                        {
                            objCategories = new CategoryControl(node);

                            // Placed at y 117, with its width cut by 112 from the control's
                            // default.
                            objCategories.Location = new System.Drawing.Point(3, 117);
                            objCategories.Size = new System.Drawing.Size(objCategories.Size.Width - 112, objCategories.Size.Height - 10);
                            if (!controlList.ContainsKey("CategoriesFilterControl"))
                                controlList.Add("CategoriesFilterControl", objCategories);
                        }

                        sysPnlCtrls.Controls.Add(objCategories);

                    }
                }
                // Created and registered even if the Attachment page is never opened, so the
                // caller can always find it in the dictionary while the node is visible.
                if (node.Attributes[Settings.XMLDoc.m_strAttribName].Value == "AttachmentPreference")
                {
                    if (bool.Parse(node.Attributes[Settings.XMLDoc.m_strVisibility].Value))
                    {
                        if (null == objAttachmentPreference)
                            objAttachmentPreference = new AttachmentPreference();
                        if (!controlList.ContainsKey("AttachmentPreference"))
                            controlList.Add("AttachmentPreference", objAttachmentPreference);
                    }

                }
                // This branch has no visibility check, so the checkbox is shown whenever the node
                // exists.
                if (node.Attributes[Settings.XMLDoc.m_strAttribName].Value == "InternetMessageHeader")
                {
                    if (null == sysChkInternetHeader)
                    {
                        sysChkInternetHeader = new SysCheckBox();
                        // The handler is attached before Checked is set, so a true value from the
                        // XML raises CheckedChanged and sets the settings flag. A false value
                        // leaves Checked unchanged, raises no event and does not write the flag.
                        sysChkInternetHeader.CheckedChanged += new System.EventHandler(sysChkInternetHeader_CheckedChanged);
                        sysChkInternetHeader.Text = node.Attributes[Settings.XMLDoc.m_strAttribDisplayName].Value.ToString();
                        sysChkInternetHeader.Checked = bool.Parse(node.Attributes[Settings.XMLDoc.m_strAttribValue].Value.ToString());
                        // Under a "PRINT" parent the checkbox goes at y 121; otherwise it goes at
                        // y 360.
                        if (m_xmlNode.ParentNode.Attributes[Settings.XMLDoc.m_strAttribName].Value == "PRINT")
                        {
                            sysChkInternetHeader.Location = new System.Drawing.Point(15, 121);
                        }
                        else
                        {
                            sysChkInternetHeader.Location = new System.Drawing.Point(15, 360);
                        }
                        sysChkInternetHeader.Size = new System.Drawing.Size(304, 17);
                        sysChkInternetHeader.UseVisualStyleBackColor = true;
                        
                        if (!controlList.ContainsKey("InternetMessageHeader"))
                            controlList.Add("InternetMessageHeader", sysChkInternetHeader);
                    }

                    sysPnlCtrls.Controls.Add(sysChkInternetHeader);
                }
            }
        }
        /// <summary>
        /// Copies the checkbox state into the general settings flag on every change.
        /// </summary>
        private void sysChkInternetHeader_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (sysChkInternetHeader.Checked)
                    Settings.GeneralSettings.m_bInternetMessageHeader = true;
                else
                    Settings.GeneralSettings.m_bInternetMessageHeader = false;
            }
            catch (Exception)
            {
            }
        }

        private void sysBtnPageLayout_Click(object sender, EventArgs e)
        {
            sysPnlCtrls.Controls.Clear();
            LoadPageLayoutControls();
        }
        /// <summary>
        /// Uses an else-if chain on the name attribute. The BatesHeader and BatesFooter branches
        /// write into the paper preference text boxes, so they need a PageSettings node before them
        /// in document order.
        /// </summary>
        private void LoadPageLayoutControls()
        {

            // Any exception ends the whole loop silently, leaving the nodes after it unprocessed.
            try
            {
                foreach (XmlNode node in m_xmlNode)
                {
                    if (node.Attributes[Settings.XMLDoc.m_strAttribName].Value == "PaperMargin")
                    {
                        if (null == objPaperMargine)
                        {
                            objPaperMargine = new PaperMargin(node);

                            objPaperMargine.Location = new System.Drawing.Point(3, 14);
                            objPaperMargine.Size = new System.Drawing.Size(objPaperMargine.Size.Width - 5, objPaperMargine.Size.Height);
                            if (!controlList.ContainsKey("PaperMargin"))
                                controlList.Add("PaperMargin", objPaperMargine);
                        }

                        sysPnlCtrls.Controls.Add(objPaperMargine);
                    }
                    else if (node.Attributes[Settings.XMLDoc.m_strAttribName].Value == "PageSettings")
                    {
                        if (null == objPaperPreference)
                        {
                            objPaperPreference = new PaperPreference(node);
                            objPaperPreference.Location = new System.Drawing.Point(3, 115);
                            // Width is fixed at 624, inside the 642-wide content panel.
                            objPaperPreference.Size = new System.Drawing.Size(624, objPaperPreference.Size.Height);
                            if (!controlList.ContainsKey("PaperPreference"))
                                controlList.Add("PaperPreference", objPaperPreference);
                        }

                        sysPnlCtrls.Controls.Add(objPaperPreference);
                    }
                    else if (node.Attributes[Settings.XMLDoc.m_strAttribName].Value == "BatesHeader")
                    {
                        // The header text is reassigned from the XML every time the page opens.
                        objPaperPreference.sysTxtBxHeaderText.Text = node.Attributes[Settings.XMLDoc.m_strAttribValue].Value.ToString();
                    }
                    else if (node.Attributes[Settings.XMLDoc.m_strAttribName].Value == "BatesFooter")
                    {
                        objPaperPreference.sysTxtBxFooterText.Text = node.Attributes[Settings.XMLDoc.m_strAttribValue].Value.ToString();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private void sysBtnBatesNumber_Click(object sender, EventArgs e)
        {
            sysPnlCtrls.Controls.Clear();
            LoadBatesNumberControls();
        }
        /// <summary>
        /// Only the BatesNumberFormat node is used. The control gets both that node and the whole
        /// settings node, and keeps its default size.
        /// </summary>
        private void LoadBatesNumberControls()
        {
            foreach (XmlNode node in m_xmlNode)
            {
                if (node.Attributes[Settings.XMLDoc.m_strAttribName].Value == "BatesNumberFormat")
                {                    
                    if (null == objBatesNumberCtrl)
                    {
                        objBatesNumberCtrl = new BatesNumberControl(node, m_xmlNode);
                        objBatesNumberCtrl.Location = new System.Drawing.Point(3, 14);

                        if (!controlList.ContainsKey("BatesNumberFormat"))
                            controlList.Add("BatesNumberFormat", objBatesNumberCtrl);
                    }

                    sysPnlCtrls.Controls.Add(objBatesNumberCtrl);
                }
            }
        }

        private void sysBtnAttachmentSetting_Click(object sender, EventArgs e)
        {
            sysPnlCtrls.Controls.Clear();
            LoadAttachmentSettingControls();
        }
        /// <summary>
        /// The try sits inside the loop, so a failure skips only the current node. Child values
        /// come from the first attribute, lower-cased and then parsed as bool.
        /// </summary>
        private void LoadAttachmentSettingControls()
        {
            foreach (XmlNode node in m_xmlNode)
            {
                try
                {
                    if (node.Attributes[Settings.XMLDoc.m_strAttribName].Value == "AttachmentPreference")
                    {
                        if (null == objAttachmentPreference)
                            objAttachmentPreference = new AttachmentPreference();

                        foreach (XmlNode childNode in node)
                        {
                            // For PDF settings all three attachment choices are shown and take
                            // their checked state from the XML.
                            if (m_xmlNode.Name.Equals("PDFAdvanceSettings"))
                            {
                                if (childNode.Name == "AttachmentAsPin")
                                {
                                    objAttachmentPreference.rdb_AttachmentAsPin.Visible = true;
                                    objAttachmentPreference.rdb_AttachmentAsPin.Checked = bool.Parse(childNode.Attributes[0].Value.ToString().ToLower());
                                }
                                else if (childNode.Name == "AttachmentAsAppend")
                                {
                                    objAttachmentPreference.rdb_AppendAtt.Visible = true;
                                    objAttachmentPreference.rdb_AppendAtt.Checked = bool.Parse(childNode.Attributes[0].Value.ToString().ToLower());
                                }
                                else if (childNode.Name == "AttachmentAsNative")
                                {
                                    objAttachmentPreference.rdb_SaveOnDisk.Visible = true;
                                    objAttachmentPreference.sysLblSaveAtt.Visible = true;
                                    objAttachmentPreference.rdb_SaveOnDisk.Checked = bool.Parse(childNode.Attributes[0].Value.ToString().ToLower());
                                }
                            }
                            else if (m_xmlNode.Name.Equals("PRINTAdvanceSettings"))
                            {
                                if (childNode.Name == "AttachmentAsPin")
                                {
                                    objAttachmentPreference.rdb_AttachmentAsPin.Visible = true;
                                    objAttachmentPreference.rdb_AttachmentAsPin.Checked = bool.Parse(childNode.Attributes[0].Value.ToString().ToLower());
                                }
                                else if (childNode.Name == "AttachmentAsAppend")
                                {
                                    objAttachmentPreference.rdb_AppendAtt.Visible = true;
                                    objAttachmentPreference.rdb_AppendAtt.Checked = bool.Parse(childNode.Attributes[0].Value.ToString().ToLower());
                                }
                                else if (childNode.Name == "AttachmentAsNative")
                                {
                                    objAttachmentPreference.rdb_SaveOnDisk.Visible = false;
                                    objAttachmentPreference.sysLblSaveAtt.Visible = false;
                                    objAttachmentPreference.rdb_SaveOnDisk.Checked = false;
                                }

                            }
                        }

                        sysPnlCtrls.Controls.Add(objAttachmentPreference);
                    }
                    else if (node.Attributes[Settings.XMLDoc.m_strAttribName].Value == "AttachmentNamingConvention")
                    {
                        // Applied only if the attachment preference already exists, having been
                        // created earlier in this loop or by the general page.
                        if (null != objAttachmentPreference)
                            objAttachmentPreference.AttachmentNamingConvention(node);
                    }
                    else if (node.Attributes[Settings.XMLDoc.m_strAttribName].Value == "CreateFolderforAttachment")
                    {
                        // Sets the checkbox from the XML, then mirrors it into the settings flag.
                        // If the attachment preference does not exist yet, the exception is caught
                        // and only this node is skipped.
                        objAttachmentPreference.chbx_CreateAttachFolder.Checked = bool.Parse(node.Attributes[Settings.XMLDoc.m_strAttribValue].Value);
                        Settings.GeneralSettings.m_bCreateFolderforAttach = objAttachmentPreference.chbx_CreateAttachFolder.Checked;
                    }
                }
                catch
                {
                }
            }
        }
        #endregion

        #region Designer

        /// <summary>
        /// Disposes the designer container, then lets the base class release the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a one-row table with a 15% button column and an 85% content column. The buttons
        /// sit top to bottom: General Settings at y 26, Page Layout at 62, Attachment at 98 and
        /// Bates Number at 132. Layout is suspended while properties are set and resumed at the
        /// end.
        /// </summary>
        private void InitializeComponent()
        {
            this.sysPnlMain = new SysPanel();
            this.sysTblPnlMain = new SysTableLayoutPanel();
            this.sysPnlBtns = new SysPanel();
            this.sysBtnAttachmentSetting = new SysButton();
            this.sysBtnGeneralSettings = new SysButton();
            this.sysBtnBatesNumber = new SysButton();
            this.sysBtnPageLayout = new SysButton();
            this.sysPnlCtrls = new SysPanel();
            this.sysPnlMain.SuspendLayout();
            this.sysTblPnlMain.SuspendLayout();
            this.sysPnlBtns.SuspendLayout();
            this.SuspendLayout();
            // 
            // sysPnlMain
            // 
            this.sysPnlMain.Controls.Add(this.sysTblPnlMain);
            this.sysPnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysPnlMain.DoubleBuffer = false;
            this.sysPnlMain.IsCurledEdge = false;
            this.sysPnlMain.Location = new System.Drawing.Point(0, 0);
            this.sysPnlMain.Margin = new System.Windows.Forms.Padding(0);
            this.sysPnlMain.Movable = false;
            this.sysPnlMain.Name = "sysPnlMain";
            this.sysPnlMain.PanelBorderColor = default(SysPanel.MyEnum);
            this.sysPnlMain.Size = new System.Drawing.Size(758, 408);
            this.sysPnlMain.TabIndex = 0;
            // 
            // sysTblPnlMain
            // 
            this.sysTblPnlMain.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.sysTblPnlMain.ColumnCount = 2;
            this.sysTblPnlMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 15F));
            this.sysTblPnlMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 85F));
            this.sysTblPnlMain.Controls.Add(this.sysPnlBtns, 0, 0);
            this.sysTblPnlMain.Controls.Add(this.sysPnlCtrls, 1, 0);
            this.sysTblPnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysTblPnlMain.Location = new System.Drawing.Point(0, 0);
            this.sysTblPnlMain.Margin = new System.Windows.Forms.Padding(0);
            this.sysTblPnlMain.Name = "sysTblPnlMain";
            this.sysTblPnlMain.RowCount = 1;
            this.sysTblPnlMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.sysTblPnlMain.Size = new System.Drawing.Size(758, 408);
            this.sysTblPnlMain.TabIndex = 0;
            // 
            // sysPnlBtns
            // 
            this.sysPnlBtns.Controls.Add(this.sysBtnAttachmentSetting);
            this.sysPnlBtns.Controls.Add(this.sysBtnGeneralSettings);
            this.sysPnlBtns.Controls.Add(this.sysBtnBatesNumber);
            this.sysPnlBtns.Controls.Add(this.sysBtnPageLayout);
            this.sysPnlBtns.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysPnlBtns.DoubleBuffer = false;
            this.sysPnlBtns.IsCurledEdge = false;
            this.sysPnlBtns.Location = new System.Drawing.Point(1, 1);
            this.sysPnlBtns.Margin = new System.Windows.Forms.Padding(0);
            this.sysPnlBtns.Movable = false;
            this.sysPnlBtns.Name = "sysPnlBtns";
            this.sysPnlBtns.PanelBorderColor = default(SysPanel.MyEnum);
            this.sysPnlBtns.Size = new System.Drawing.Size(113, 406);
            this.sysPnlBtns.TabIndex = 0;
            // 
            // sysBtnAttachmentSetting
            // 
            this.sysBtnAttachmentSetting.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.sysBtnAttachmentSetting.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysBtnAttachmentSetting.ForeColor = System.Drawing.Color.MidnightBlue;
            this.sysBtnAttachmentSetting.Location = new System.Drawing.Point(4, 98);
            this.sysBtnAttachmentSetting.Name = "sysBtnAttachmentSetting";
            this.sysBtnAttachmentSetting.Size = new System.Drawing.Size(102, 23);
            this.sysBtnAttachmentSetting.TabIndex = 3;
            this.sysBtnAttachmentSetting.Text = "Attachment";
            this.sysBtnAttachmentSetting.UseVisualStyleBackColor = true;
            this.sysBtnAttachmentSetting.Click += new System.EventHandler(this.sysBtnAttachmentSetting_Click);
            // 
            // sysBtnGeneralSettings
            // 
            this.sysBtnGeneralSettings.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.sysBtnGeneralSettings.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysBtnGeneralSettings.ForeColor = System.Drawing.Color.MidnightBlue;
            this.sysBtnGeneralSettings.Location = new System.Drawing.Point(5, 26);
            this.sysBtnGeneralSettings.Name = "sysBtnGeneralSettings";
            this.sysBtnGeneralSettings.Size = new System.Drawing.Size(102, 23);
            this.sysBtnGeneralSettings.TabIndex = 2;
            this.sysBtnGeneralSettings.Text = "General Settings";
            this.sysBtnGeneralSettings.UseVisualStyleBackColor = true;
            this.sysBtnGeneralSettings.Click += new System.EventHandler(this.sysBtnGeneralSettings_Click);
            // 
            // sysBtnBatesNumber
            // 
            this.sysBtnBatesNumber.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.sysBtnBatesNumber.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysBtnBatesNumber.ForeColor = System.Drawing.Color.MidnightBlue;
            this.sysBtnBatesNumber.Location = new System.Drawing.Point(4, 132);
            this.sysBtnBatesNumber.Name = "sysBtnBatesNumber";
            this.sysBtnBatesNumber.Size = new System.Drawing.Size(102, 23);
            this.sysBtnBatesNumber.TabIndex = 1;
            this.sysBtnBatesNumber.Text = "Bates Number";
            this.sysBtnBatesNumber.UseVisualStyleBackColor = true;
            this.sysBtnBatesNumber.Click += new System.EventHandler(this.sysBtnBatesNumber_Click);
            // 
            // sysBtnPageLayout
            // 
            this.sysBtnPageLayout.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.sysBtnPageLayout.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysBtnPageLayout.ForeColor = System.Drawing.Color.MidnightBlue;
            this.sysBtnPageLayout.Location = new System.Drawing.Point(5, 62);
            this.sysBtnPageLayout.Name = "sysBtnPageLayout";
            this.sysBtnPageLayout.Size = new System.Drawing.Size(102, 23);
            this.sysBtnPageLayout.TabIndex = 0;
            this.sysBtnPageLayout.Text = "Page Layout";
            this.sysBtnPageLayout.UseVisualStyleBackColor = true;
            this.sysBtnPageLayout.Click += new System.EventHandler(this.sysBtnPageLayout_Click);
            // 
            // sysPnlCtrls
            // 
            this.sysPnlCtrls.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysPnlCtrls.DoubleBuffer = false;
            this.sysPnlCtrls.IsCurledEdge = false;
            this.sysPnlCtrls.Location = new System.Drawing.Point(115, 1);
            this.sysPnlCtrls.Margin = new System.Windows.Forms.Padding(0);
            this.sysPnlCtrls.Movable = false;
            this.sysPnlCtrls.Name = "sysPnlCtrls";
            this.sysPnlCtrls.PanelBorderColor = default(SysPanel.MyEnum);
            this.sysPnlCtrls.Size = new System.Drawing.Size(642, 406);
            this.sysPnlCtrls.TabIndex = 1;
            // 
            // PDFExportControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.sysPnlMain);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "PDFExportControl";
            this.Size = new System.Drawing.Size(758, 408);
            this.sysPnlMain.ResumeLayout(false);
            this.sysTblPnlMain.ResumeLayout(false);
            this.sysPnlBtns.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
