/*
 * Shows a list of mail rows in a virtual-mode grid beneath a header strip holding an icon, a
 * folder label and an export button, and keeps a three-state header checkbox in step with the bool
 * "Select All" column of the grid's cache table. Data arrives through AssignDataTable, which hands
 * the table to the grid's virtual source. Each RowsAdded batch then syncs the header box, selects
 * the first row and paints deleted rows red. Row clicks raise eGetMailObject with the row's "Tag"
 * value, right clicks raise evt_RightClick, and the export button raises eve_del_Export_From_Grid
 * for the last clicked row. ProcessChkedChange lets code set the header box's state without its
 * CheckedChanged handler rewriting every row. Public methods that touch the grid re-invoke
 * themselves on the UI thread when called from another thread.
 */
#region Using Directives

using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;

using TORTEZA.SysMessagingItems;
using GalneVan.Tools.SysMVPCommon;
using GalneVan.Tools.SysTableLayout;
using GalneVan.Tools.SysButton;
using GalneVan.Tools.SysDataGridView;

using Common = TORTEZA.GalneVan.Widgets.MailHelper.Common;
using Res = GalneVan.Widgets.BriroNex.Properties.Resources;
#endregion


namespace GalneVan.Widgets.BriroNex
{
    [NavigationInfoAttribute("MailsViewUserControl", "CenterPanel")]
    public class MailsViewUserControl : MVPUserControlView
    {

        /// <summary>
        /// Passed as the first argument to every MainUserControl.LogError call in this class.
        /// </summary>
        private const string CLASS_NAME = "MailsViewUserControl";

        #region EVENT DELEGATES DECLARATION

        /// <summary>
        /// The argument is the grid row's "Tag" cell value, which CellClick casts to GenericItemID.
        /// </summary>
        public delegate void GetMailObject(Object p_MailObj);
        /// <summary>
        /// Raised from CellClick only when the clicked row's ID differs from the last one sent, and
        /// from ColumnHeaderMouseClick with the first row's Tag.
        /// </summary>
        public event GetMailObject eGetMailObject;

        /// <summary>
        /// Raised with true when a row check moves the header to Checked or out of Unchecked, with
        /// false when every row ends unchecked, and with the header's Checked value after a click
        /// on the header box.
        /// </summary>
        public event del_TopCkBoxChecked evt_TopCkBoxChecked;
        /// <summary>
        /// Raised by a right click on a data row, with that row's Tag and the clicked row and
        /// column.
        /// </summary>
        public event del_RightClick evt_RightClick;
        /// <summary>
        /// Raised by the export button with the Tag of the row stored in RowIndex.
        /// </summary>
        public event del_Export_From_Grid eve_del_Export_From_Grid;

        #endregion

        #region Private Variables

        /// <summary>
        /// Header checkbox, created in the Load handler only when the "Select All" column is
        /// visible. Otherwise it stays null, which is why several methods test it before use.
        /// </summary>
        private CheckBox m_CkBox;
        /// <summary>
        /// Last header value recorded by CheckCkBox or StoreCkBoxValue. RowsAdded applies it to
        /// newly added rows.
        /// </summary>
        private Boolean CKBoxValue;
        /// <summary>
        /// When false, the next m_CkBox_CheckedChanged call consumes it by setting it back to true
        /// and returning, so the row flags are not rewritten. m_CkBox_CheckStateChanged also resets
        /// it to true.
        /// </summary>
        private Boolean ProcessChkedChange;

        /// <summary>
        /// Set only by the DataTable constructor. Its column types decide header painting in
        /// CellPainting, and DisposeMembers disposes it.
        /// </summary>
        private DataTable m_DataTable;

        /// <summary>
        /// Holds the shortcut-key map that ProcessCmdKey refreshes and reads on every key press.
        /// </summary>
        private Common m_objCommon;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel_Main;
        private System.Windows.Forms.Panel panel_Section;
        private System.Windows.Forms.PictureBox pictureBox_SectionIcon;
        private GalneVan.Tools.SysDataGridView.SysDataGridView sysDataGridViewMails;
        private GalneVan.Tools.SysTableLayout.SysTableLayoutPanel sysTableLayoutPanel1;
        private GalneVan.Tools.SysButton.SysButton sysBtnExport;
        private System.Windows.Forms.Label label_SectionName;

        #endregion

        #region Constructor

        /// <summary>
        /// Leaves the grid without columns and m_DataTable null.
        /// </summary>
        public MailsViewUserControl()
        {
            CKBoxValue = false;
            ProcessChkedChange = true;
            m_DataTable = null;
            m_objCommon = new Common();
            RowIndex = 0;
            ColumnIndex = 0;


            m_bIsExportSelected = false;
            f_MailObj = null;
            InitializeComponent();
        }

        /// <summary>
        /// Builds one grid column per table column, in table order: bool becomes a checkbox column,
        /// Image or Bitmap an image column, and anything else a text column. Grid column names
        /// equal the table column names, and the "Select All" and "Tag" lookups elsewhere rely on
        /// this.
        /// </summary>
        public MailsViewUserControl(DataTable p_DataTable)
        {
            CKBoxValue = false;
            ProcessChkedChange = true;
            m_DataTable = null;
            m_objCommon = new Common();
            RowIndex = 0;
            ColumnIndex = 0;
            m_bIsExportSelected = false;
            f_MailObj = null;

            InitializeComponent();

            DataGridViewColumn dgvColumn = null;

            m_DataTable = p_DataTable;
            // Stays disabled until RowsAdded or a row click enables it.
            sysBtnExport.Enabled = false;

            foreach (DataColumn column in p_DataTable.Columns)
            {
                if (column.DataType == typeof(bool))
                    dgvColumn = new DataGridViewCheckBoxColumn();
                else if (column.DataType == typeof(Image) || column.DataType == typeof(Bitmap))
                {
                    dgvColumn = new DataGridViewImageColumn();
                    // A null NullValue makes empty image cells draw nothing instead of the grid's
                    // default missing-image glyph.
                    dgvColumn.DefaultCellStyle.NullValue = null;
                }
                else
                    dgvColumn = new DataGridViewTextBoxColumn();

                // The "Select All" and Bitmap columns are fixed at 20 px, centred and not
                // resizable, with blank header text. Their header space holds the header checkbox
                // or the image that CellPainting draws. An Image-typed column that is not a Bitmap
                // keeps the normal width.
                if (column.ColumnName == "Select All" || column.DataType == typeof(Bitmap))
                {                   
                    dgvColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                    dgvColumn.Name = column.ColumnName;
                    dgvColumn.HeaderText = "";
                    dgvColumn.Width = 20;
                    dgvColumn.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
                    dgvColumn.Resizable = DataGridViewTriState.False;
                }
                else
                dgvColumn.Name = column.ColumnName;

                // Convert.ToBoolean(null) is false, so a column without a "Hidden" extended
                // property stays visible.
                if (Convert.ToBoolean(column.ExtendedProperties["Hidden"]))
                {
                    dgvColumn.Visible = false;
                }

                this.sysDataGridViewMails.Columns.Add(dgvColumn);
            }
          }
       
        #endregion

        #region Public Procedures
        /// <summary>
        /// DoubleBuffered is protected on Control, so it is reached through reflection as a
        /// non-public instance property.
        /// </summary>
        public void DoubleBuffered(SysDataGridView dgv, Boolean setting)
        {
            Type dgvType = dgv.GetType();
            PropertyInfo pi = dgvType.GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic);
            pi.SetValue(dgv, setting, null);
           
        }
        public bool HeaderCheckDisable = false;
        public bool HeaderCheckboxVal = false;
        /// <summary>
        /// Hands the table to the grid's virtual source and turns on double buffering. The header
        /// box is enabled only when the table is non-null and the box exists, and a null table
        /// leaves the box as it was.
        /// </summary>
        public void AssignDataTable(DataTable p_DataTable)
        {
            try
            {
                if (sysDataGridViewMails.InvokeRequired)
                {
                    sysDataGridViewMails.Invoke(new m_AssignDataTable(AssignDataTable), p_DataTable);
                    return;
                }

                sysDataGridViewMails.SetVirtualDataSource(p_DataTable);
                DoubleBuffered(sysDataGridViewMails, true);

                if (p_DataTable!= null && m_CkBox != null)
                    m_CkBox.Enabled = true;
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "AssignDataTable", ex);
            }
        }

        /// <summary>
        /// Delegates used to marshal the public grid methods onto the UI thread through Invoke.
        /// </summary>
        private delegate void m_AssignDataTable(DataTable p_Dt);
        private delegate void m_Clear();
        private delegate void m_Refresh();
        /// <summary>
        /// Asks the grid to update itself on the UI thread. Errors are logged under "Refresh".
        /// </summary>
        public void UpdateMailsViewUserCtrl()
        {
            try
            {
                if (sysDataGridViewMails.InvokeRequired)
                {
                    sysDataGridViewMails.Invoke(new m_Refresh(UpdateMailsViewUserCtrl));
                    return;
                }
                sysDataGridViewMails.UpdateSysGridView();
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "Refresh", ex);
            }
        }

        /// <summary>
        /// Selection is cleared before indexing. An out-of-range row number therefore throws after
        /// the clear, and the exception is logged, leaving no row selected.
        /// </summary>
        public void SelectRow(int p_intRowNo)
        {
            try
            {
                this.sysDataGridViewMails.ClearSelection();
                this.sysDataGridViewMails.Rows[p_intRowNo].Selected = true;
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "SelectRow", ex);
            }
        }

        public void HeaderCheckBox_CheckedChanged(Boolean CheckBoxVal)
        {
        }

        /// <summary>
        /// Converts keyData to int and looks it up in the shortcut map. The mapped name picks the
        /// action, and an unmapped key leaves key1 empty so no case matches. Every path, including
        /// a swallowed exception, ends in base.ProcessCmdKey, so this method never reports a key as
        /// handled itself.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            
            // Re-read on every key press, so changes to the shared map take effect at once.
            m_objCommon.m_strShortcutKeys = ResourceFetcher.LocalManager.m_dictShortcutKeys;            
                       

            string key1 = "";
            try
            {
                if (m_objCommon.m_strShortcutKeys.ContainsKey((int)keyData))
                {
                    m_objCommon.m_strShortcutKeys.TryGetValue((int)keyData, out key1);
                }
           


            switch(key1)
            {
                // Simulates a cell click one row below the current cell. On the last row the row
                // lookup inside CellClick throws, and CellClick logs it.
                case "down":

                    this.sysDataGridViewMails_CellClick(this.sysDataGridViewMails, new DataGridViewCellEventArgs(this.sysDataGridViewMails.CurrentCell.ColumnIndex + 1, this.sysDataGridViewMails.CurrentCell.RowIndex + 1));
                    break;
                case "up":

                    this.sysDataGridViewMails_CellClick(this.sysDataGridViewMails, new DataGridViewCellEventArgs(this.sysDataGridViewMails.CurrentCell.ColumnIndex - 1, this.sysDataGridViewMails.CurrentCell.RowIndex - 1));
                    break;
                // Reads column 0 as the row's check value, so this relies on "Select All" being
                // the first grid column. The value is written to the cache table, not to the grid
                // cell.
                case "check":
                    if (this.sysDataGridViewMails.CurrentCell != null)
                    {
                        if (!Boolean.Parse(this.sysDataGridViewMails[0, this.sysDataGridViewMails.CurrentCell.RowIndex].Value.ToString()))
                        {
                            // Example: with 3 rows of which 2 are checked, checking the third
                            // makes Select return 3, which equals RowCount, so the header goes to
                            // Checked.
                            sysDataGridViewMails.m_dtCacheSource.Rows[this.sysDataGridViewMails.CurrentCell.RowIndex]["Select All"] = true;

                            if (this.sysDataGridViewMails.RowCount == this.sysDataGridViewMails.m_dtCacheSource.Select("[Select All] = true").Length)
                            {
                                if (m_CkBox.CheckState != CheckState.Checked ||
                                    m_CkBox.CheckState == CheckState.Indeterminate)
                                {
                                    // Every row is already true, so the flag keeps the resulting
                                    // CheckedChanged from rewriting all rows.
                                    ProcessChkedChange = false;
                                    m_CkBox.CheckState = CheckState.Checked;

                                    if (evt_TopCkBoxChecked != null)
                                        evt_TopCkBoxChecked(true);
                                }
                            }
                            else
                            {
                                // Some but not all rows are checked, so the header becomes
                                // Indeterminate. Coming from Unchecked, listeners are first told
                                // that a selection now exists.
                                if (m_CkBox.CheckState == CheckState.Checked ||
                                    m_CkBox.CheckState == CheckState.Unchecked)
                                {
                                    if (m_CkBox.CheckState == CheckState.Unchecked)
                                    {
                                        if (evt_TopCkBoxChecked != null)
                                            evt_TopCkBoxChecked(true);
                                    }
                                    ProcessChkedChange = false;
                                    m_CkBox.CheckState = CheckState.Indeterminate;
                                }
                            }
                        }
                        else if (Boolean.Parse(this.sysDataGridViewMails[0, this.sysDataGridViewMails.CurrentCell.RowIndex].Value.ToString()))
                        {
                            // Unchecking mirrors checking: all rows false sets the header to
                            // Unchecked and raises false, and a mix sets it to Indeterminate.
                            this.sysDataGridViewMails.m_dtCacheSource.Rows[this.sysDataGridViewMails.CurrentCell.RowIndex]["Select All"] = false;

                            if (this.sysDataGridViewMails.RowCount == this.sysDataGridViewMails.m_dtCacheSource.Select("[Select All] = false").Length)
                            {
                                if (m_CkBox.CheckState == CheckState.Checked ||
                                    m_CkBox.CheckState == CheckState.Indeterminate)
                                {
                                    ProcessChkedChange = false;
                                    m_CkBox.CheckState = CheckState.Unchecked;

                                    evt_TopCkBoxChecked(false);
                                }
                            }
                            else
                            {
                                if (m_CkBox.CheckState == CheckState.Checked ||
                                    m_CkBox.CheckState == CheckState.Unchecked)
                                {
                                    // Only the Unchecked-to-Indeterminate change flips the box's
                                    // Checked value and raises CheckedChanged.
                                    // Checked-to-Indeterminate keeps Checked true, so no
                                    // suppression is needed there.
                                    if (m_CkBox.CheckState == CheckState.Unchecked)
                                        ProcessChkedChange = false;
                                    m_CkBox.CheckState = CheckState.Indeterminate;
                                }
                            }
                        }

                        // The change went into the cache table, so the grid must repaint to show
                        // it.
                        this.sysDataGridViewMails.Refresh();
                    }
                    break;
                // Cycles the header: Indeterminate and Unchecked go to Checked, and Checked goes
                // to Unchecked. When Checked flips, m_CkBox_CheckedChanged rewrites every row's
                // flag.
                case "checkall":
                    if (m_CkBox.CheckState == CheckState.Indeterminate)
                        m_CkBox.CheckState = CheckState.Checked;
                    else
                        m_CkBox.CheckState = (m_CkBox.CheckState == CheckState.Unchecked) ? CheckState.Checked : CheckState.Unchecked;
                    // Calls the header's mouse-click handler directly so evt_TopCkBoxChecked
                    // reports the new value, as a real click would.
                    m_CkBox_MouseClick(m_CkBox, new MouseEventArgs(System.Windows.Forms.MouseButtons.Left, 1, 0, 0, 0));

                    // Selection is drawn white on black-text here. CellClick restores the system
                    // highlight colours.
                    this.sysDataGridViewMails.DefaultCellStyle.SelectionBackColor = Color.White;
                    this.sysDataGridViewMails.DefaultCellStyle.SelectionForeColor = Color.Black;
                    break;
            }
       
            }
            catch (Exception)
            {
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }




        /// <summary>
        /// Clears the grid rows and the grid's own cached state, then disables the header box. The
        /// export button state is left as it is.
        /// </summary>
        public void ClearCatchedGridValue()
        {
            try
            {
                if (sysDataGridViewMails.InvokeRequired)
                {
                    sysDataGridViewMails.Invoke(new m_Clear(ClearCatchedGridValue));
                    return;
                }
                sysDataGridViewMails.Rows.Clear();
                sysDataGridViewMails.ClearSysGridView();

                if (m_CkBox != null)
                    m_CkBox.Enabled = false;
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "ClearMailsViewUserCtrl", ex);
            }
        }




        /// <summary>
        /// Clears both the grid rows and the cache table rows, then disables the header box and the
        /// export button.
        /// </summary>
        public void ClearMailsViewUserCtrl()
        {
            try
            {
                if (sysDataGridViewMails.InvokeRequired)
                {
                    sysDataGridViewMails.Invoke(new m_Clear(ClearMailsViewUserCtrl));
                    return;
                }
                sysDataGridViewMails.Rows.Clear();
                if (sysDataGridViewMails.m_dtCacheSource != null)
                    sysDataGridViewMails.m_dtCacheSource.Rows.Clear();
                
                if (m_CkBox != null)
                    m_CkBox.Enabled = false;
                sysBtnExport.Enabled = false;
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "ClearMailsViewUserCtrl", ex);
            }
        }

        /// <summary>
        /// CKBoxValue is stored before the box is touched, so the value survives when m_CkBox is
        /// null and the assignment throws. Setting Checked raises CheckedChanged, which rewrites
        /// all row flags unless suppressed.
        /// </summary>
        public void CheckCkBox(bool p_Check)
        {
            try
            {
                CKBoxValue = p_Check;
                m_CkBox.Checked = p_Check;
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "CheckCkBox", ex);
            }
        }


        /// <summary>
        /// Not marshalled, so it must be called on the UI thread. The label has UseMnemonic off, so
        /// an '&amp;' in the name shows literally.
        /// </summary>
        public void UpdateCurrentFolderName(string p_folderName)
        {
            try
            {
                this.label_SectionName.Text = p_folderName;
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "UpdateCurrentFolderName", ex);
            }
        }

        /// <summary>
        /// Records the value only. It takes effect when RowsAdded next applies CKBoxValue to new
        /// rows.
        /// </summary>
        public void StoreCkBoxValue(bool p_Check)
        {
            try
            {
                CKBoxValue = p_Check;
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "CheckCkBox", ex);
            }
        }        
        #endregion

        #region UI events
        /// <summary>
        /// Outlines the header panel's client area in sky blue.
        /// </summary>
        private void panel_Section_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                Rectangle r1 = panel_Section.ClientRectangle;

                e.Graphics.DrawRectangle(System.Drawing.Pens.SkyBlue, r1);
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "panel_Section_Paint", ex);
            }
        }

        /// <summary>
        /// Last object sent through eGetMailObject. It is compared by m_strGenericID so that
        /// clicking the same item again does not raise the event twice.
        /// </summary>
        private Object f_MailObj;

        /// <summary>
        /// Restores the highlight colours first, even for header-row clicks, which then return. For
        /// the "Select All" column it reads the row's current value and syncs the header box the
        /// same way the "check" shortcut does, but it does not write the cache itself.
        /// </summary>
        private void sysDataGridViewMails_CellClick(object sender, DataGridViewCellEventArgs e)
        {                                                          
            this.sysDataGridViewMails.DefaultCellStyle.SelectionBackColor =
                                            SystemColors.Highlight;
            this.sysDataGridViewMails.DefaultCellStyle.SelectionForeColor =
                                            SystemColors.HighlightText;
            try
            {
                if (e.RowIndex == -1)
                    return;
                
                int rowIndex = e.RowIndex;
                int colIndex = e.ColumnIndex;

                if (colIndex == this.sysDataGridViewMails.Columns["Select All"].Index)
                {
                    if (Convert.ToBoolean(this.sysDataGridViewMails[colIndex, rowIndex].Value))
                    {
                        if (this.sysDataGridViewMails.RowCount == sysDataGridViewMails.m_dtCacheSource.Select("[Select All] = true").Length)
                        {
                            if (m_CkBox.CheckState != CheckState.Checked ||
                                m_CkBox.CheckState == CheckState.Indeterminate)
                            {
                                ProcessChkedChange = false;
                                m_CkBox.CheckState = CheckState.Checked;

                                if (evt_TopCkBoxChecked != null)
                                    evt_TopCkBoxChecked(true);
                            }
                        }
                        else
                        {
                            if (m_CkBox.CheckState == CheckState.Checked ||
                                m_CkBox.CheckState == CheckState.Unchecked)
                            {
                                if (m_CkBox.CheckState == CheckState.Unchecked)
                                {
                                    if (evt_TopCkBoxChecked != null)
                                        evt_TopCkBoxChecked(true);
                                }
                                ProcessChkedChange = false;
                                m_CkBox.CheckState = CheckState.Indeterminate;
                            }
                        }
                    }
                    else if (!Convert.ToBoolean(this.sysDataGridViewMails[colIndex, rowIndex].Value))
                    {
                        if (this.sysDataGridViewMails.RowCount == sysDataGridViewMails.m_dtCacheSource.Select("[Select All] = false").Length)
                        {
                            if (m_CkBox.CheckState == CheckState.Checked ||
                                m_CkBox.CheckState == CheckState.Indeterminate)
                            {
                                ProcessChkedChange = false;
                                m_CkBox.CheckState = CheckState.Unchecked;

                                evt_TopCkBoxChecked(false);
                            }
                        }
                        else
                        {
                            if (m_CkBox.CheckState == CheckState.Checked ||
                                m_CkBox.CheckState == CheckState.Unchecked)
                            {
                                if (m_CkBox.CheckState == CheckState.Unchecked)
                                    ProcessChkedChange = false;
                                m_CkBox.CheckState = CheckState.Indeterminate;
                            }
                        }
                    }
                }

                if (f_MailObj != null)
                {
                    // Tag values must be GenericItemID. Any other type makes the cast throw, and
                    // the exception is logged.
                    GenericItemID MailObAe = (GenericItemID)(this.sysDataGridViewMails.Rows[e.RowIndex].Cells["Tag"].Value);

                    // Example: clicking another row whose ID matches the last sent ID raises
                    // nothing, while a different ID replaces f_MailObj and raises eGetMailObject.
                    if (((GenericItemID)f_MailObj).m_strGenericID != MailObAe.m_strGenericID)
                    {
                        f_MailObj = this.sysDataGridViewMails.Rows[e.RowIndex].Cells["Tag"].Value;
                        eGetMailObject(f_MailObj);
                    }
                }
                else
                {
                    f_MailObj = this.sysDataGridViewMails.Rows[e.RowIndex].Cells["Tag"].Value;
                    eGetMailObject(f_MailObj);
                }

                // Moves focus back to the grid after the click is handled.
                this.sysDataGridViewMails.Focus();

            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "sysDataGridViewMails_CellClick", ex);
            }
        }

        /// <summary>
        /// If there is no "Select All" column, the lookup throws and is logged, and no header box
        /// is created.
        /// </summary>
        private void MailsViewUserControl_Load(object sender, EventArgs e)
        {
            try
            {
                if (!(sysDataGridViewMails.Columns["Select All"].Visible))
                    return;

                m_CkBox = new CheckBox();
                // Header cell of column 0 (row -1), so the box is placed over the first column's
                // header.
                Rectangle rect = this.sysDataGridViewMails.GetCellDisplayRectangle(0, -1, true);

                m_CkBox.Size = new Size(16, 16);

                m_CkBox.ThreeState = true;
                //the click sets the next state itself: Mono's three-state box cycles in another order than .NET's
                m_CkBox.AutoCheck = false;
                // Trace: Unchecked goes to Checked and sets all rows true; Checked goes to
                // Unchecked and clears them. Indeterminate first drops to Unchecked, clearing all
                // rows, then becomes Checked, setting them all.
                m_CkBox.Click += (sender1, e1) => { bool bCheck = m_CkBox.CheckState != CheckState.Checked; m_CkBox.CheckState = CheckState.Unchecked; m_CkBox.Checked = bCheck; };
                m_CkBox.BackColor = Color.Transparent;

                // set checkbox header to center of header cell
                Point p = new Point(rect.Width / 2 - m_CkBox.Width / 2 +1 ,
                    rect.Height / 2 - m_CkBox.Height / 2);
                // Example: a 20×24 header cell gives x = 10 - 8 + 1 = 3 and y = 12 - 8 = 4.
                m_CkBox.Location = p;
                m_CkBox.CheckedChanged += new EventHandler(m_CkBox_CheckedChanged);
                m_CkBox.CheckStateChanged += new EventHandler(m_CkBox_CheckStateChanged);
                m_CkBox.MouseClick += new MouseEventHandler(m_CkBox_MouseClick);

                this.sysDataGridViewMails.Controls.Add(m_CkBox);

                // AssignDataTable enables the box once a non-null table arrives.
                m_CkBox.Enabled = false;

            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "MailsViewUserControl_Load", ex);
            }
        }

        /// <summary>
        /// Checked to Indeterminate leaves Checked true, so no CheckedChanged fires to consume a
        /// suppression. Resetting the flag here keeps a leftover false from swallowing the next
        /// real change.
        /// </summary>
        private void m_CkBox_CheckStateChanged(object sender, EventArgs e)
        {
            try
            {
                ProcessChkedChange = true;
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "m_CkBox_MouseClick", ex);
            }
        }

        /// <summary>
        /// An Indeterminate box is first forced to Unchecked, which flips Checked and clears every
        /// row flag. The handler then reports the box's Checked value. The "check all" shortcut
        /// also calls this directly.
        /// </summary>
        private void m_CkBox_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {                
                if (m_CkBox.CheckState == CheckState.Indeterminate)
                    m_CkBox.CheckState = CheckState.Unchecked;
                if (evt_TopCkBoxChecked != null)
                    evt_TopCkBoxChecked(m_CkBox.Checked);
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "m_CkBox_MouseClick", ex);
            }
            
        }

        /// <summary>
        /// Unless a suppression is pending, it writes every cache row's "Select All" to match the
        /// box. Any state other than Checked, Indeterminate included, takes the clearing branch,
        /// which is why the Unchecked-to-Indeterminate changes suppress this call first.
        /// </summary>
        private void m_CkBox_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (!(ProcessChkedChange))
                {
                    ProcessChkedChange = true;
                    return;
                }

                if (m_CkBox.CheckState == CheckState.Checked)
                {
                    if (sysDataGridViewMails.m_dtCacheSource != null)
                    {
                        for (int i = 0; i < sysDataGridViewMails.m_dtCacheSource.Rows.Count; i++)
                            sysDataGridViewMails.m_dtCacheSource.Rows[i]["Select All"] = true;
                    }
                }
                else
                {
                    if (sysDataGridViewMails.m_dtCacheSource != null)
                    {
                        for (int i = 0; i < sysDataGridViewMails.m_dtCacheSource.Rows.Count; i++)
                            sysDataGridViewMails.m_dtCacheSource.Rows[i]["Select All"] = false;
                    }
                }

                this.sysDataGridViewMails.Refresh();
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "m_CkBox_CheckedChanged", ex);
            }
        }

        /// <summary>
        /// Same rule as the handler above, but limited to the newly added rows. Example: RowIndex
        /// 10 and RowCount 5 touch rows 10 to 14. It is called from RowsAdded and is not wired to
        /// any event.
        /// </summary>
        private void m_CkBox_CheckedChanged(object sender, DataGridViewRowsAddedEventArgs e)
        {
            try
            {
                if (!(ProcessChkedChange))
                {
                    ProcessChkedChange= true;
                    return;
                }

                if (m_CkBox.CheckState == CheckState.Checked)
                {
                    if (sysDataGridViewMails.m_dtCacheSource != null)
                    {
                        for (int i = e.RowIndex; i < e.RowIndex + e.RowCount; i++)
                            sysDataGridViewMails.m_dtCacheSource.Rows[i]["Select All"] = true;
                    }
                }
                else
                {
                    if (sysDataGridViewMails.m_dtCacheSource != null)
                    {
                        for (int i = e.RowIndex; i < e.RowIndex + e.RowCount; i++)
                            sysDataGridViewMails.m_dtCacheSource.Rows[i]["Select All"] = false;
                    }
                }

                this.sysDataGridViewMails.Refresh();
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "m_CkBox_CheckedChanged", ex);
            }
        }

        /// <summary>
        /// For header cells of Bitmap columns, draws the table column's "Image" extended property
        /// stretched over the cell and marks the paint as handled, so the default header drawing is
        /// skipped. Grid and table columns are matched by index, as the constructor adds them in
        /// the same order.
        /// </summary>
        private void sysDataGridViewMails_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            try
            {
                if (sysDataGridViewMails != null)
                {
                    if ((e.RowIndex == -1) && (m_DataTable.Columns[e.ColumnIndex].DataType == typeof(Bitmap)))
                    {
                        e.Graphics.DrawImage((Image)m_DataTable.Columns[e.ColumnIndex].ExtendedProperties["Image"],e.CellBounds);
                        e.Handled = true;
                    }
                    
                }
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "sysDataGridViewMails_CellPainting", ex);
            }
        }

        private void sysDataGridViewMails_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
        }

        /// <summary>
        /// Any added row enables export. A batch of more than one row syncs the header box with
        /// CKBoxValue and the cache flags, while a single row takes CKBoxValue both on the box and
        /// on its own flag. Exceptions in either path, for example when there is no header box, are
        /// swallowed.
        /// </summary>
        private void sysDataGridViewMails_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            try
            {
                sysBtnExport.Enabled = true;
                if (e.RowCount > 1)
                {
                    try
                    {
                        if (CKBoxValue)
                        {
                            // If every row is already true the header goes Checked and the new
                            // range is written true. Otherwise it goes Indeterminate, with
                            // suppression so no rows are rewritten.
                            if (this.sysDataGridViewMails.RowCount == sysDataGridViewMails.m_dtCacheSource.Select("[Select All] = true").Length)
                            {
                                m_CkBox.CheckState = CheckState.Checked;
                                m_CkBox_CheckedChanged(sender, e);
                            }
                            else
                            {
                                ProcessChkedChange = false;
                                m_CkBox.CheckState = CheckState.Indeterminate;
                                
                            }
                        }
                        else
                        {
                            m_CkBox.CheckState = CheckState.Unchecked;
                            // The new range is cleared only when every row is already false.
                            if (this.sysDataGridViewMails.RowCount == sysDataGridViewMails.m_dtCacheSource.Select("[Select All] = false").Length)
                                m_CkBox_CheckedChanged(sender, e);
                        }
                    }
                    catch { }
                }
                else
                {
                    try
                    {
                        m_CkBox.Checked = CKBoxValue;
                        if (CKBoxValue)
                            m_CkBox.CheckState = CheckState.Checked;
                        else
                            m_CkBox.CheckState = CheckState.Unchecked;
                        sysDataGridViewMails.m_dtCacheSource.Rows[e.RowIndex]["Select All"] = CKBoxValue;
                    }
                    catch { }
                }
                // A batch that starts at row 0 simulates a click on column 1 of the first row, so
                // the first mail is reported through eGetMailObject.
                if (e.RowIndex == 0)
                {
                    DataGridViewCellEventArgs args = new DataGridViewCellEventArgs(1, e.RowIndex);
                    sysDataGridViewMails_CellClick(sender, args);
                }

                mark_deleted_item_red(e);
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "sysDataGridViewMails_RowsAdded", ex);
            }
        }

        
        /// <summary>
        /// Paints every cell of each newly added row red when its cache "Deleted" value is true.
        /// The value is cast straight to Boolean, so a DBNull throws, is logged, and stops
        /// colouring for the rest of the batch.
        /// </summary>
        private void mark_deleted_item_red(DataGridViewRowsAddedEventArgs e)
        {
            string strMethodName = "mark_deleted_item_red";

            try
            {
                for (int i = e.RowIndex; i < e.RowIndex + e.RowCount; i++)
                {
                    if ((Boolean)sysDataGridViewMails.m_dtCacheSource.Rows[i]["Deleted"])
                    {
                        foreach (DataGridViewCell cell in sysDataGridViewMails.Rows[i].Cells)
                        {
                            cell.Style.ForeColor = Color.Red;
                        }
                    }

                }

            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, strMethodName, ex);
            }


        }


        /// <summary>
        /// Row and column of the last mouse click on a data row, starting at 0. Until such a click,
        /// export uses row 0.
        /// </summary>
        int RowIndex;
       int ColumnIndex;
       /// <summary>
       /// Arguments are the row's Tag value and the stored row and column indexes.
       /// </summary>
       public delegate void del_Export_From_Grid(Object p_MailId,int RowIndex,int ColumnIndex);
       public delegate void del_RightClick(Object p_MailId,int RowIndex,int ColumnIndex);
       /// <summary>
       /// Carries the header's resulting selection value.
       /// </summary>
       public delegate void del_TopCkBoxChecked(Boolean p_Checked);
       private Boolean m_bIsExportSelected;
        /// <summary>
        /// Clicks that hit no data row (header or empty area give -1) return before RowIndex and
        /// ColumnIndex change.
        /// </summary>
        private void sysDataGridViewMails_MouseClick(object sender, MouseEventArgs e)
        {
            
            try
            {
                m_bIsExportSelected = false;
               
                int rIndex = sysDataGridViewMails.HitTest(e.X, e.Y).RowIndex;

                if (rIndex < 0)
                    return;

                RowIndex = rIndex;
                ColumnIndex = sysDataGridViewMails.HitTest(e.X, e.Y).ColumnIndex;

                if (!(RowIndex < 0))

                    sysBtnExport.Enabled = true;

                // if the RIGHT mouse button was clicked
                if (e.Button == MouseButtons.Right)
                {

                    // A right click moves the selection to the clicked row before evt_RightClick
                    // is raised.
                    sysDataGridViewMails.SelectedRows[0].Selected = false;
                    sysDataGridViewMails.Rows[RowIndex].Selected = true;

                    if (evt_RightClick != null)
                        evt_RightClick(sysDataGridViewMails["Tag", RowIndex].Value, RowIndex, ColumnIndex);

                }
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "sysDataGridViewMails_MouseClick", ex);
            }


        }

        /// <summary>
        /// Reports the first row's Tag after any header click. f_MailObj is not updated here. On an
        /// empty grid the row lookup throws and is logged.
        /// </summary>
        private void sysDataGridViewMails_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                Object MailObj = sysDataGridViewMails.Rows[0].Cells["Tag"].Value;

                if (MailObj != null && eGetMailObject != null)
                {
                    eGetMailObject(MailObj);                    
                }
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "sysDataGridViewMails_ColumnHeaderMouseClick", ex);
            }
        }

        /// <summary>
        /// Disposes the table passed to the constructor and the grid. Dispose calls this whether or
        /// not disposing is true.
        /// </summary>
        protected void DisposeMembers()
        {
            try
            {
                if (m_DataTable != null) m_DataTable.Dispose();
                if (this.sysDataGridViewMails != null) this.sysDataGridViewMails.Dispose();
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "  DisposeMembers", ex);
            }
        }
        #endregion

        #region Disposing

        /// <summary>
        /// Disposes the designer container first, then the members, then the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            try
            {
                DisposeMembers();
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "  Dispose", ex);
            }

            base.Dispose(disposing);
        }
        #endregion



        /// <summary>
        /// Uses the row and column stored by the last data-row click. The button is enabled by
        /// RowsAdded and by row clicks, and disabled by the constructor and ClearMailsViewUserCtrl.
        /// </summary>
        private void sysBtnExport_Click(object sender, EventArgs e)
        {
            String MethodName = "sysBtnExport_Click";
            try
            {
                if (eve_del_Export_From_Grid != null)
                    eve_del_Export_From_Grid(sysDataGridViewMails["Tag", RowIndex].Value, RowIndex, ColumnIndex);
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, MethodName, ex);
            }
        }

        #region Component Designer generated code

        /// <summary>
        /// Lays out a one-column table with the header strip (8%) over the grid (92%). The strip
        /// holds a 20 px icon, the folder label and the export button. The grid is read-only, in
        /// virtual mode with full-row selection and no row headers, and its event handlers are
        /// wired here.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tableLayoutPanel_Main = new System.Windows.Forms.TableLayoutPanel();
            this.panel_Section = new System.Windows.Forms.Panel();
            this.sysTableLayoutPanel1 = new GalneVan.Tools.SysTableLayout.SysTableLayoutPanel();
            this.sysBtnExport = new GalneVan.Tools.SysButton.SysButton();
            this.label_SectionName = new System.Windows.Forms.Label();
            this.pictureBox_SectionIcon = new System.Windows.Forms.PictureBox();
            this.sysDataGridViewMails = new GalneVan.Tools.SysDataGridView.SysDataGridView();
            this.tableLayoutPanel_Main.SuspendLayout();
            this.panel_Section.SuspendLayout();
            this.sysTableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_SectionIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sysDataGridViewMails)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel_Main
            // 
            this.tableLayoutPanel_Main.ColumnCount = 1;
            this.tableLayoutPanel_Main.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel_Main.Controls.Add(this.panel_Section, 0, 0);
            this.tableLayoutPanel_Main.Controls.Add(this.sysDataGridViewMails, 0, 1);
            this.tableLayoutPanel_Main.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel_Main.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel_Main.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel_Main.Name = "tableLayoutPanel_Main";
            this.tableLayoutPanel_Main.RowCount = 2;
            this.tableLayoutPanel_Main.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 8F));
            this.tableLayoutPanel_Main.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 92F));
            this.tableLayoutPanel_Main.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel_Main.Size = new System.Drawing.Size(448, 377);
            this.tableLayoutPanel_Main.TabIndex = 0;
            // 
            // panel_Section
            // 
            this.panel_Section.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(234)))), ((int)(((byte)(253)))));
            this.panel_Section.Controls.Add(this.sysTableLayoutPanel1);
            this.panel_Section.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_Section.Location = new System.Drawing.Point(0, 0);
            this.panel_Section.Margin = new System.Windows.Forms.Padding(0);
            this.panel_Section.Name = "panel_Section";
            this.panel_Section.Size = new System.Drawing.Size(448, 30);
            this.panel_Section.TabIndex = 0;
            this.panel_Section.Paint += new System.Windows.Forms.PaintEventHandler(this.panel_Section_Paint);
            // 
            // sysTableLayoutPanel1
            // 
            this.sysTableLayoutPanel1.ColumnCount = 3;
            this.sysTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.sysTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 85.8156F));
            this.sysTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 14.1844F));
            this.sysTableLayoutPanel1.Controls.Add(this.sysBtnExport, 2, 0);
            this.sysTableLayoutPanel1.Controls.Add(this.label_SectionName, 1, 0);
            this.sysTableLayoutPanel1.Controls.Add(this.pictureBox_SectionIcon, 0, 0);
            this.sysTableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysTableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.sysTableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.sysTableLayoutPanel1.Name = "sysTableLayoutPanel1";
            this.sysTableLayoutPanel1.RowCount = 1;
            this.sysTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.sysTableLayoutPanel1.Size = new System.Drawing.Size(448, 30);
            this.sysTableLayoutPanel1.TabIndex = 2;
            // 
            // sysBtnExport
            // 
            this.sysBtnExport.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysBtnExport.Enabled = false;
            this.sysBtnExport.FlatAppearance.BorderColor = System.Drawing.Color.LightSteelBlue;
            this.sysBtnExport.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.sysBtnExport.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Peru;
            this.sysBtnExport.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.sysBtnExport.Image = Res.file_convert;
            this.sysBtnExport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.sysBtnExport.Location = new System.Drawing.Point(387, 0);
            this.sysBtnExport.Margin = new System.Windows.Forms.Padding(0);
            this.sysBtnExport.Name = "sysBtnExport";
            this.sysBtnExport.Size = new System.Drawing.Size(61, 30);
            this.sysBtnExport.TabIndex = 2;
            this.sysBtnExport.Text = "Export Selected";
            this.sysBtnExport.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.sysBtnExport.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.sysBtnExport.UseVisualStyleBackColor = true;
            this.sysBtnExport.Click += new System.EventHandler(this.sysBtnExport_Click);
            // 
            // label_SectionName
            // 
            this.label_SectionName.AutoSize = true;
            this.label_SectionName.Dock = System.Windows.Forms.DockStyle.Left;
            this.label_SectionName.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_SectionName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(80)))), ((int)(((byte)(138)))));
            this.label_SectionName.Location = new System.Drawing.Point(23, 0);
            this.label_SectionName.Name = "label_SectionName";
            this.label_SectionName.Size = new System.Drawing.Size(44, 30);
            this.label_SectionName.TabIndex = 1;
            this.label_SectionName.Text = "Mail";
            this.label_SectionName.UseMnemonic = false;
            // 
            // pictureBox_SectionIcon
            // 
            this.pictureBox_SectionIcon.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox_SectionIcon.Image = Res.mail;
            this.pictureBox_SectionIcon.Location = new System.Drawing.Point(0, 0);
            this.pictureBox_SectionIcon.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox_SectionIcon.Name = "pictureBox_SectionIcon";
            this.pictureBox_SectionIcon.Size = new System.Drawing.Size(20, 30);
            this.pictureBox_SectionIcon.TabIndex = 0;
            this.pictureBox_SectionIcon.TabStop = false;
            // 
            // sysDataGridViewMails
            // 
            this.sysDataGridViewMails.AllowSort = true;
            this.sysDataGridViewMails.AllowToolTipText = true;
            this.sysDataGridViewMails.AllowUserToAddRows = false;
            this.sysDataGridViewMails.AllowUserToDeleteRows = false;
            this.sysDataGridViewMails.AllowUserToResizeRows = false;
            this.sysDataGridViewMails.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.sysDataGridViewMails.BackgroundColor = System.Drawing.Color.White;
            this.sysDataGridViewMails.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.sysDataGridViewMails.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(234)))), ((int)(((byte)(253)))));
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.sysDataGridViewMails.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.sysDataGridViewMails.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.sysDataGridViewMails.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysDataGridViewMails.EnableHeadersVisualStyles = false;
            this.sysDataGridViewMails.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(218)))), ((int)(((byte)(255)))));
            this.sysDataGridViewMails.Location = new System.Drawing.Point(0, 30);
            this.sysDataGridViewMails.Margin = new System.Windows.Forms.Padding(0);
            this.sysDataGridViewMails.Name = "sysDataGridViewMails";
            this.sysDataGridViewMails.PagingSize = 0;
            this.sysDataGridViewMails.ReadOnly = true;
            this.sysDataGridViewMails.RowHeadersVisible = false;
            this.sysDataGridViewMails.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.sysDataGridViewMails.Size = new System.Drawing.Size(448, 347);
            this.sysDataGridViewMails.TabIndex = 1;
            this.sysDataGridViewMails.VirtualMode = true;
            this.sysDataGridViewMails.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.sysDataGridViewMails_CellClick);
            this.sysDataGridViewMails.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.sysDataGridViewMails_CellPainting);
            this.sysDataGridViewMails.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.sysDataGridViewMails_ColumnHeaderMouseClick);
            this.sysDataGridViewMails.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.sysDataGridViewMails_RowsAdded);
            this.sysDataGridViewMails.MouseClick += new System.Windows.Forms.MouseEventHandler(this.sysDataGridViewMails_MouseClick);
            // 
            // MailsViewUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel_Main);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "MailsViewUserControl";
            this.Size = new System.Drawing.Size(448, 377);
            this.Load += new System.EventHandler(this.MailsViewUserControl_Load);
            this.tableLayoutPanel_Main.ResumeLayout(false);
            this.panel_Section.ResumeLayout(false);
            this.sysTableLayoutPanel1.ResumeLayout(false);
            this.sysTableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_SectionIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sysDataGridViewMails)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
