/*
 * A WinForms view shows a contacts list in a virtual-mode grid with a header check box, and
 * reports user actions to a presenter through events. The constructor builds grid columns from a
 * schema table. AssignDataTable then feeds the rows, and the grid's RowsAdded, MouseClick and
 * CellClick handlers keep each row's "Select All" cell, the header box and the Export button in
 * step. The header box, the CKBoxValue state and the one-shot ProcessChkedChange flag are shared
 * by the mouse, keyboard and row-loading paths. Public update and clear methods marshal themselves
 * onto the grid's UI thread before touching it.
 */
#region Using Directives
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Diagnostics;
using GalneVan.Tools.SysMVPCommon;
using log4net;
using Logger;
#endregion

namespace GalneVan.Widgets.BriroNex
{
    public class ContactsViewUserControl : MVPUserControlView
    {
        #region Class level variables

        /// <summary>
        /// Class name passed to MainUserControl.LogError as the source of every logged error.
        /// </summary>
        private const string CLASS_NAME = "ContactsViewUserControl";
        /// <summary>
        /// Header check box drawn over the "Select All" column header; created in the Load handler
        /// only when that column is visible, otherwise it stays null.
        /// </summary>
        private CheckBox m_CkBox;
        /// <summary>
        /// Header state remembered for rows that arrive later; RowsAdded applies it to new rows and
        /// to the header box.
        /// </summary>
        private bool CKBoxValue = false;
        /// <summary>
        /// One-shot guard: when false, the next m_CkBox_CheckedChanged call only sets it back to
        /// true and returns, so a header state change made for display does not rewrite every row.
        /// </summary>
        private bool ProcessChkedChange = true;
        /// <summary>
        /// Column schema table passed to the constructor; CellPainting reads its column types and
        /// header images by grid column index.
        /// </summary>
        private DataTable m_DataTable = null;
        /// <summary>
        /// Holds the shortcut-key dictionary that ProcessCmdKey refreshes on every key press.
        /// </summary>
        private Common m_objCommon = new Common();
        public bool HeaderCheckDisable = false;
        public bool HeaderCheckboxVal = false;
        /// <summary>
        /// Row and column of the last grid mouse click, read later by the Export button handler;
        /// RowIndex starts at 0, so an export before any click uses the first row.
        /// </summary>
        private int RowIndex = 0;
        private int ColumnIndex = 0;

        private bool m_bIsExportSelected = false;


        #endregion

        #region Constructors

        /// <summary>
        /// Default class constructor
        /// </summary>
        public ContactsViewUserControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Overloaded constructor to support datatable
        /// </summary>
        public ContactsViewUserControl(DataTable p_ColsDataTable)
        {
            // Export stays disabled until RowsAdded reports rows.
            InitializeComponent();
            sysBtnExport.Enabled = false;
            m_DataTable = p_ColsDataTable;

            DataGridViewColumn dgvColumn = null;

            // Grid columns are added in the schema's column order, so a grid column index equals
            // the schema column index that CellPainting looks up.
            foreach (DataColumn col in p_ColsDataTable.Columns)
            {
                // The column type decides the cell kind: bool gives a check box column, Image or
                // Bitmap an image column, anything else a text column.
                if (col.DataType == typeof(bool))
                    dgvColumn = new DataGridViewCheckBoxColumn();
                else if (col.DataType == typeof(System.Drawing.Image) ||
                    col.DataType == typeof(System.Drawing.Bitmap))
                {
                    dgvColumn = new DataGridViewImageColumn();
                    // A null NullValue makes empty image cells show nothing instead of the image
                    // column's default missing-image icon.
                    dgvColumn.DefaultCellStyle.NullValue = null;
                }
                else
                    dgvColumn = new DataGridViewTextBoxColumn();

                // The selection column and bitmap columns get a fixed 20-pixel, unresizable,
                // centered column with no header text; bitmap headers get their picture from
                // CellPainting.
                if (col.ColumnName == "Select All" || col.DataType == typeof(System.Drawing.Bitmap))
                {
                    dgvColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                    dgvColumn.Name = col.ColumnName;
                    dgvColumn.HeaderText = "";
                    dgvColumn.Width = 20;
                    dgvColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    dgvColumn.Resizable = DataGridViewTriState.False;
                }
                else
                    dgvColumn.Name = col.ColumnName;

                // A missing "Hidden" property converts to false, so columns are visible unless the
                // schema marks them hidden.
                if (Convert.ToBoolean(col.ExtendedProperties["Hidden"]))
                    dgvColumn.Visible = false;

                sysDataGridViewContacts.Columns.Add(dgvColumn);
            }
        }


        #endregion

        #region Delegates
        /// <summary>
        /// Raised with the "Tag" cell value of a clicked or selected row.
        /// </summary>
        public delegate void GetContactObject(object p_ContactObj);
        public event GetContactObject eGetContactObject;

        /// <summary>
        /// Raised by the Export button with the Tag value and the last clicked row and column.
        /// </summary>
        public delegate void del_Export_From_Grid(object p_ContactId, int RowIndex,int ColumnIndex);
        public event del_Export_From_Grid eve_del_Export_From_Grid;

        /// <summary>
        /// Raised with the new "all rows selected" value when the header box changes through a
        /// click, a key or a row check.
        /// </summary>
        public delegate void del_TopCkBoxChecked(bool p_Checked);
        public event del_TopCkBoxChecked evt_TopCkBoxChecked;

        /// <summary>
        /// Raised on a right click with the clicked row's Tag value and its row and column.
        /// </summary>
        public delegate void del_RightClick(object p_MailId, int RowIndex, int ColumnIndex);
        public event del_RightClick evt_RightClick;


        /// <summary>
        /// Private delegate types let the public methods re-invoke themselves on the grid's thread.
        /// </summary>
        private delegate void m_AssignDataTable(DataTable p_Dt);
        private delegate void m_Refresh();
        private delegate void m_Clear();

        #endregion

        #region Grid Methods
        /// <summary>
        /// AssignDataTable sets the data table as the virtual data source of the grid
        /// </summary>
        /// <param name="p_DataTable">Data Table</param>
        public void AssignDataTable(DataTable p_DataTable)
        {

            try
            {
                // When called from a worker thread, the same method is queued on the UI thread
                // with the same table, and this call returns.
                if (sysDataGridViewContacts.InvokeRequired)
                {
                    sysDataGridViewContacts.Invoke(new m_AssignDataTable(this.AssignDataTable), new object[] { p_DataTable });
                    return;
                }
                //Process VirtualMode 
                sysDataGridViewContacts.SetVirtualDataSource(p_DataTable);
                // Turns on double buffering after each new source is set, through the reflection
                // helper below.
                DoubleBuffered(sysDataGridViewContacts, true);

                // The header box is enabled only once there is data, and only if it was created in
                // Load.
                if (p_DataTable != null)
                    if (m_CkBox != null)
                        m_CkBox.Enabled = true;
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "AssignDataTable", ex);
            }
        }

        public void DoubleBuffered(GalneVan.Tools.SysDataGridView.SysDataGridView dgv, bool setting)
        {
            // DoubleBuffered is a protected property of Control, so it is reached by a non-public
            // instance property lookup and set by reflection instead of by subclassing the grid.
            Type dgvType = dgv.GetType();
            PropertyInfo pi = dgvType.GetProperty("DoubleBuffered", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            pi.SetValue(dgv, setting, null);
        }

        public void UpdateContactsViewUserCtrl()
        {
            try
            {
                // Same thread marshalling as AssignDataTable; errors are logged under the name
                // "Refresh".
                if (sysDataGridViewContacts.InvokeRequired)
                {
                    sysDataGridViewContacts.Invoke(new m_Refresh(this.UpdateContactsViewUserCtrl));
                    return;
                }
                sysDataGridViewContacts.UpdateSysGridView();
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "Refresh", ex);
            }
        }

        /// <summary>
        /// Mimic checkbox in dgv cell click and control space to update top check box status
        /// </summary>
        public void CheckCkBox(bool p_Check)
        {
            try
            {
                // Stores the value for later RowsAdded calls and also sets the header box; a
                // change of Checked raises m_CkBox_CheckedChanged, which rewrites every cached row
                // unless the guard is cleared. If the header box was never created, the access
                // throws and is logged.
                CKBoxValue = p_Check;
                m_CkBox.Checked = p_Check;
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "CheckCkBox", ex);
            }
        }


        public void UpdateCurrentFolderName(string p_folderName)
        {
            try
            {
                label_SectionName.Text = p_folderName;
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "UpdateCurrentFolderName", ex);
            }

        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // The dictionary maps integer key codes to action names; an unmapped key leaves the
            // action empty and falls to the default case.
            m_objCommon.m_strShortcutKeys = ResourceFetcher.LocalManager.m_dictShortcutKeys;
            string action = "";
            try
            {

                if (m_objCommon.m_strShortcutKeys.ContainsKey((int)keyData))
                {
                    m_objCommon.m_strShortcutKeys.TryGetValue((int)keyData, out action);
                }


                switch (action)
                {
                    case "down":
                        // Moves nothing in the grid: it only reports the next row's contact by
                        // calling CellClick with RowIndex + 1. From row 3 the contact of row 4 is
                        // reported; CellClick ignores the column value.
                        sysDataGridViewContacts_CellClick(sysDataGridViewContacts, new DataGridViewCellEventArgs(sysDataGridViewContacts.CurrentCell.ColumnIndex + 1, sysDataGridViewContacts.CurrentCell.RowIndex + 1));
                        break;
                    case "up":
                        // From row 0 this passes row -1, which CellClick returns on without
                        // raising anything.
                        sysDataGridViewContacts_CellClick(sysDataGridViewContacts, new DataGridViewCellEventArgs(sysDataGridViewContacts.CurrentCell.ColumnIndex - 1, sysDataGridViewContacts.CurrentCell.RowIndex - 1));
                        break;
                    case "check":
                        if (sysDataGridViewContacts.CurrentCell == null)
                            break;
                        // Column 0 is read as the selection column; its value string is parsed as
                        // a bool to decide whether the row is being checked or unchecked.
                        if (!Boolean.Parse(sysDataGridViewContacts[0, sysDataGridViewContacts.CurrentCell.RowIndex].Value.ToString()))
                        {
                            // Writes the new value straight into the grid's cached source row,
                            // matched by the current cell's row index.
                            sysDataGridViewContacts.m_dtCacheSource.Rows[sysDataGridViewContacts.CurrentCell.RowIndex]["Select All"] = true;

                            // Counting rows whose "Select All" is true and comparing with RowCount
                            // tells whether every row is now checked; with 5 rows and 4 already
                            // checked, checking the fifth gives 5 == 5 and the header turns
                            // Checked.
                            if (sysDataGridViewContacts.RowCount == sysDataGridViewContacts.m_dtCacheSource.Select("[Select All] = true").Length)
                            {
                                if (m_CkBox.CheckState == CheckState.Unchecked || m_CkBox.CheckState == CheckState.Indeterminate)
                                {
                                    // The guard is cleared so the resulting CheckedChanged does
                                    // not set every row again.
                                    ProcessChkedChange = false;
                                    m_CkBox.CheckState = CheckState.Checked;
                                    if (evt_TopCkBoxChecked != null)
                                        evt_TopCkBoxChecked(true);
                                }
                            }
                            else if (m_CkBox.CheckState == CheckState.Checked || m_CkBox.CheckState == CheckState.Unchecked)
                            {
                                if (m_CkBox.CheckState == CheckState.Unchecked && evt_TopCkBoxChecked != null)
                                    evt_TopCkBoxChecked(true);

                                ProcessChkedChange = false;

                                m_CkBox.CheckState = CheckState.Indeterminate;
                            }
                        }
                        else
                        {
                            if (Boolean.Parse(sysDataGridViewContacts[0, sysDataGridViewContacts.CurrentCell.RowIndex].Value.ToString()))
                            {
                                sysDataGridViewContacts.m_dtCacheSource.Rows[sysDataGridViewContacts.CurrentCell.RowIndex]["Select All"] = false;

                                // Mirror of the check branch: when every row is false, the header
                                // turns Unchecked and listeners get false.
                                if (sysDataGridViewContacts.RowCount == sysDataGridViewContacts.m_dtCacheSource.Select("[Select All] = false").Length)
                                {
                                    if (m_CkBox.CheckState == CheckState.Checked || m_CkBox.CheckState == CheckState.Indeterminate)
                                    {
                                        ProcessChkedChange = false;
                                        m_CkBox.CheckState = CheckState.Unchecked;
                                        evt_TopCkBoxChecked(false);
                                    }
                                }
                                else if (m_CkBox.CheckState == CheckState.Checked || m_CkBox.CheckState == CheckState.Unchecked)
                                {
                                    // Indeterminate counts as Checked, so only a move from
                                    // Unchecked changes Checked and raises CheckedChanged; the
                                    // guard is cleared only then, to stop the handler from
                                    // clearing every row.
                                    if (m_CkBox.CheckState == CheckState.Unchecked)
                                        ProcessChkedChange = false;
                                    m_CkBox.CheckState = CheckState.Indeterminate;
                                }
                            }
                        }

                        // Repaints so the changed cached value shows in the virtual grid.
                        sysDataGridViewContacts.Refresh();

                        break;
                    case "checkall":
                        // Toggles the header between Checked and Unchecked; a partial selection
                        // goes to Checked.
                        if (m_CkBox.CheckState != CheckState.Indeterminate)
                        {
                            if (m_CkBox.CheckState == CheckState.Unchecked)
                                m_CkBox.CheckState = CheckState.Checked;
                            else
                                m_CkBox.CheckState = CheckState.Unchecked;
                        }
                        else
                            m_CkBox.CheckState = CheckState.Checked;


                        // Reuses the header click handler to notify evt_TopCkBoxChecked with the
                        // new state.
                        m_CkBox_MouseClick(m_CkBox, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));

                        sysDataGridViewContacts.DefaultCellStyle.SelectionBackColor = Color.White;
                        sysDataGridViewContacts.DefaultCellStyle.SelectionForeColor = Color.Black;

                        break;
                    default:
                        // Any unmapped key goes to the base handling; its result is not used, and
                        // the method returns false in every path.
                        base.ProcessCmdKey(ref msg, keyData);
                        break;
                }


            }
            catch (Exception ex)
            {

            }

            return false;
        }

        /// <summary>
        /// Clear contact list and cached values from grid
        /// </summary>
        public void ClearCatchedGridValue()
        {
            try
            {
                if (sysDataGridViewContacts.InvokeRequired)
                {
                    sysDataGridViewContacts.Invoke(new m_Clear(this.ClearCatchedGridValue));
                    return;
                }
                // Clears the grid rows and also the grid's own cached data, then disables the
                // header box until new data is assigned.
                sysDataGridViewContacts.Rows.Clear();

                sysDataGridViewContacts.ClearSysGridView();
                if (m_CkBox != null)
                    m_CkBox.Enabled = false;
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "ClearContactsViewUserCtrl", ex);
            }
        }

        /// <summary>
        /// Clear contact list from grid
        /// </summary>
        public void ClearContactsViewUserCtrl()
        {
            try
            {
                if (sysDataGridViewContacts.InvokeRequired)
                {
                    sysDataGridViewContacts.Invoke(new m_Clear(this.ClearContactsViewUserCtrl));
                    return;
                }
                // Unlike ClearCatchedGridValue, this leaves the grid's cache alone and also
                // disables Export.
                sysDataGridViewContacts.Rows.Clear();
                if (m_CkBox != null)
                    m_CkBox.Enabled = false;

                sysBtnExport.Enabled = false;
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "ClearContactsViewUserCtrl", ex);
            }
        }

        /// <summary>
        /// Store the top check box value without changing the check box
        /// </summary>
        public void StoreCkBoxValue(bool p_Check)
        {
            try
            {
                // Only remembers the value for later RowsAdded handling; the header box and rows
                // are left as they are.
                CKBoxValue = p_Check;
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "CheckCkBox", ex);
            }
        }




        private void sysDataGridViewContacts_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Header clicks come with row -1 and report no contact.
                if (e.RowIndex == -1)
                    return;
                object tempObj = sysDataGridViewContacts.Rows[e.RowIndex].Cells["Tag"].Value;
                // Reads the hidden "Tag" column of the row and hands it to the subscriber; with no
                // subscriber the call throws and is logged.
                eGetContactObject(tempObj);
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "sysDataGridViewContacts_CellClick", ex);
            }
        }

        private void ContactsViewUserControl_Load(object sender, EventArgs e)
        {
            try
            {
                // Without a visible "Select All" column no header box is made, and m_CkBox stays
                // null for the rest of the control's life.
                if (!sysDataGridViewContacts.Columns["Select All"].Visible)
                    return;
                m_CkBox = new CheckBox();
                // Uses the displayed bounds of the header cell of column 0, so the selection
                // column is expected to be first.
                Rectangle rect = sysDataGridViewContacts.GetCellDisplayRectangle(0, -1, true);
                // set checkbox header to center of header cell
                m_CkBox.Size = new Size(16, 16);
                m_CkBox.BackColor = Color.Transparent;
                Point p = new Point();
                // Centers the 16x16 box in the header cell; for a 20-wide, 18-high header cell, X
                // = 10 - 8 + 1 = 3 and Y = 9 - 8 = 1.
                p.X = rect.Width / 2 - m_CkBox.Width / 2 + 1;
                p.Y = rect.Height / 2 - m_CkBox.Height / 2;

                m_CkBox.Location = p;
                m_CkBox.CheckedChanged += new EventHandler(m_CkBox_CheckedChanged);
                m_CkBox.MouseClick += new MouseEventHandler(m_CkBox_MouseClick);

                // Added to the grid's own controls so the box lies over the header cell and moves
                // with the grid.
                this.sysDataGridViewContacts.Controls.Add(m_CkBox);

                // Stays disabled until AssignDataTable supplies data.
                m_CkBox.Enabled = false;
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "ContactsViewUserControl_Load", ex);
            }
        }

        /// <summary>
        /// Event handler for checkbox mouse click anywhere on the control
        /// </summary>
        /// <param name="sender">Sender Object</param>
        /// <param name="e">Event Arguments</param>
        private void m_CkBox_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                // An Indeterminate box reports true for Checked, so it is first set to Unchecked
                // and listeners receive false.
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
        /// Event handler for checkbox header check change
        /// </summary>
        /// <param name="sender">Sender Object</param>
        /// <param name="e">Event Arguments</param>
        private void m_CkBox_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                // A cleared guard swallows exactly one change notification and re-arms itself.
                if (!ProcessChkedChange)//prev
                {
                    ProcessChkedChange = true;
                    return;
                }

                // Checked sets every cached row to true; any other state, Indeterminate included,
                // sets every row to false, which is why callers moving to Indeterminate clear the
                // guard first.
                if (m_CkBox.CheckState == CheckState.Checked)
                {
                    if (sysDataGridViewContacts.m_dtCacheSource != null)
                    {
                        for (int i = 0; i < sysDataGridViewContacts.m_dtCacheSource.Rows.Count; i++)
                            sysDataGridViewContacts.m_dtCacheSource.Rows[i]["Select All"] = true;
                    }
                }
                else
                {
                    if (sysDataGridViewContacts.m_dtCacheSource != null)
                    {
                        for (int i = 0; i < sysDataGridViewContacts.m_dtCacheSource.Rows.Count; i++)
                            sysDataGridViewContacts.m_dtCacheSource.Rows[i]["Select All"] = false;
                    }
                }
                sysDataGridViewContacts.Refresh();
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "m_CkBox_CheckedChanged", ex);
            }
        }

        private void sysDataGridViewContacts_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void sysDataGridViewContacts_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            try
            {
                sysBtnExport.Enabled = true;
                // A batch of several rows takes the header state from the remembered CKBoxValue
                // and the cached row values; a single row instead copies CKBoxValue into that row.
                if (e.RowCount > 1)
                {
                    try
                    {
                        if (CKBoxValue)
                        {
                            // If the batch already has every row checked, the header turns Checked
                            // and the handler is called directly to mark all rows; otherwise the
                            // header shows Indeterminate without touching rows.
                            if (sysDataGridViewContacts.RowCount == sysDataGridViewContacts.m_dtCacheSource.Select("[Select All] = true").Length)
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
                            // With a remembered false, the rows are all cleared only when none of
                            // them is checked yet.
                            if (sysDataGridViewContacts.RowCount == sysDataGridViewContacts.m_dtCacheSource.Select("[Select All] = false").Length)
                                m_CkBox_CheckedChanged(sender, e);
                        }
                    }
                    catch { };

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

                        // The new row's selection value in the cache follows the remembered header
                        // value.
                        sysDataGridViewContacts.m_dtCacheSource.Rows[e.RowIndex]["Select All"] = CKBoxValue;
                    }
                    catch { };
                }

                // When the first row arrives, a click on it is simulated so its contact is
                // reported at once.
                if (e.RowIndex == 0)
                {
                    DataGridViewCellEventArgs args = new DataGridViewCellEventArgs(1, e.RowIndex);
                    sysDataGridViewContacts_CellClick(sender, args);
                }

                mark_deleted_item_red(e);

            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "sysDataGridViewContacts_RowsAdded", ex);
            }

        }

        /// <summary>
        /// Marks deleted items 
        /// </summary>
        /// <param name="e">Event Arguments</param>
        private void mark_deleted_item_red(DataGridViewRowsAddedEventArgs e)
        {
            string methodName = "mark_deleted_item_red";
            try
            {
                // Walks only the added block; for RowIndex 3 and RowCount 2 it checks rows 3 and
                // 4.
                for (int i = e.RowIndex; i < e.RowIndex + e.RowCount; i++)
                {
                    // Expects a bool "Deleted" column in the cached source; a row whose value is
                    // not a bool throws, is logged, and ends the loop.
                    if ((bool)sysDataGridViewContacts.m_dtCacheSource.Rows[i]["Deleted"])
                    {
                        foreach (DataGridViewCell cell in sysDataGridViewContacts.Rows[i].Cells)
                        {
                            cell.Style.ForeColor = Color.Red;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, methodName, ex);
            }
        }

        private void sysDataGridViewContacts_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            try
            {
                if (sysDataGridViewContacts != null)
                {
                    // Only header cells of bitmap columns are drawn here: the column's "Image"
                    // extended property is stretched over the cell bounds. All other cells paint
                    // normally.
                    if (e.RowIndex == -1 && m_DataTable.Columns[e.ColumnIndex].DataType == typeof(System.Drawing.Bitmap))
                    {
                        e.Graphics.DrawImage((Image)m_DataTable.Columns[e.ColumnIndex].ExtendedProperties["Image"], e.CellBounds);
                        ;// We will then make sure no further attempt is made to paint the cell by setting Handled to true     
                        e.Handled = true;
                    }
                }

            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "sysDataGridViewContacts_CellPainting", ex);
            }
        }

        private void sysDataGridViewContacts_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                // Each click first disables Export and re-enables it only when the click hits a
                // row; clicks on the header or empty area return with it disabled.
                sysBtnExport.Enabled = false;
                m_bIsExportSelected = false;
                RowIndex = sysDataGridViewContacts.HitTest(e.X, e.Y).RowIndex;
                if (RowIndex < 0)
                    return;

                // The hit row and column are kept for the Export button handler.
                ColumnIndex = sysDataGridViewContacts.HitTest(e.X, e.Y).ColumnIndex;
                if (RowIndex >= 0)
                    sysBtnExport.Enabled = true;
                if (e.Button == MouseButtons.Right)
                {
                    // A right click moves the selection to the clicked row before reporting it, so
                    // the presenter's menu acts on the row under the mouse.
                    sysDataGridViewContacts.SelectedRows[0].Selected = false;
                    sysDataGridViewContacts.Rows[RowIndex].Selected = true;
                    if (evt_RightClick != null)
                        evt_RightClick(sysDataGridViewContacts["Tag", RowIndex].Value, RowIndex, ColumnIndex);
                }
                else if (e.Button == MouseButtons.Left)
                {
                    // Left clicks on the selection column recompute the header state from the
                    // row's current value, using the same rules as the "check" key action.
                    if (ColumnIndex == sysDataGridViewContacts.Columns["Select All"].Index)
                    {
                        if (Convert.ToBoolean(sysDataGridViewContacts[ColumnIndex, RowIndex].Value))
                        {
                            if (sysDataGridViewContacts.RowCount == sysDataGridViewContacts.m_dtCacheSource.Select("[Select All] = true").Length)
                            {
                                if (m_CkBox.CheckState == CheckState.Unchecked || m_CkBox.CheckState == CheckState.Indeterminate)
                                {
                                    ProcessChkedChange = false;
                                    m_CkBox.CheckState = CheckState.Checked;
                                    evt_TopCkBoxChecked(true);
                                }
                            }
                            else if (m_CkBox.CheckState == CheckState.Checked || m_CkBox.CheckState == CheckState.Unchecked)
                            {
                                if (m_CkBox.CheckState == CheckState.Unchecked)
                                    evt_TopCkBoxChecked(true);

                                ProcessChkedChange = false;

                                m_CkBox.CheckState = CheckState.Indeterminate;
                            }

                        }
                        else if (!Convert.ToBoolean(sysDataGridViewContacts[ColumnIndex, RowIndex].Value))
                        {
                            if (sysDataGridViewContacts.RowCount == sysDataGridViewContacts.m_dtCacheSource.Select("[Select All] = false").Length)
                            {

                                if (m_CkBox.CheckState == CheckState.Checked || m_CkBox.CheckState == CheckState.Indeterminate)
                                {
                                    ProcessChkedChange = false;
                                    m_CkBox.CheckState = CheckState.Unchecked;
                                    evt_TopCkBoxChecked(false);
                                }
                            }
                            else if (m_CkBox.CheckState == CheckState.Checked || m_CkBox.CheckState == CheckState.Unchecked)
                            {

                                // As in the keyboard path, the guard is cleared only when the move
                                // to Indeterminate changes Checked.
                                if (m_CkBox.CheckState == CheckState.Unchecked)
                                    ProcessChkedChange = false;
                                m_CkBox.CheckState = CheckState.Indeterminate;
                            }
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "sysDataGridViewContacts_MouseClick", ex);
            }

        }

        public void HeaderCheckBox_CheckedChanged(bool CheckBoxVal)
        {
        }

        private void sysDataGridViewContacts_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                // A header click, such as a sort, reports the contact now in row 0; with no rows
                // the index throws and is logged.
                object tempObj = sysDataGridViewContacts.Rows[0].Cells["Tag"].Value;
                if (tempObj != null && eGetContactObject != null)
                    eGetContactObject(tempObj);
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "sysDataGridViewContacts_ColumnHeaderMouseClick", ex);
            }
        }

        /// <summary>
        /// Dispose members of this control
        /// </summary>
        protected void DisposeMembers()
        {
            try
            {
                // Disposes the schema table from the constructor and the grid.
                if (m_DataTable != null)
                    m_DataTable.Dispose();
                if (sysDataGridViewContacts != null)
                    sysDataGridViewContacts.Dispose();
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "  DisposeMembers", ex);
            }
        }

        private void sysBtnExport_Click(object sender, EventArgs e)
        {
            string methodName = "sysBtnExport_Click";
            try
            {
                // Exports the row of the last grid mouse click, or row 0 if none was clicked yet.
                if (eve_del_Export_From_Grid != null)
                    eve_del_Export_From_Grid(sysDataGridViewContacts["Tag", RowIndex].Value, RowIndex, ColumnIndex);


            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, methodName, ex);
            }
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Dispose the data object
        /// </summary>
        /// <param name="disposing">Flag to signal whether to proceed or not</param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed only on explicit disposal, while DisposeMembers
            // runs for both kinds of call and its failures are logged before the base dispose.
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

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel_Main;
        private System.Windows.Forms.Panel panel_Section;
        private System.Windows.Forms.PictureBox pictureBox_SectionIcon;
        private System.Windows.Forms.Label label_SectionName;
        /// <summary>
        /// Virtual-mode grid whose cached source (m_dtCacheSource) holds the "Select All", "Tag"
        /// and "Deleted" values used throughout the handlers.
        /// </summary>
        private GalneVan.Tools.SysDataGridView.SysDataGridView sysDataGridViewContacts;
        private GalneVan.Tools.SysTableLayout.SysTableLayoutPanel sysTableLayoutPanel1;
        /// <summary>
        /// Export button, enabled when rows are added or a row is clicked and disabled on clear or
        /// on clicks outside rows.
        /// </summary>
        private GalneVan.Tools.SysButton.SysButton sysBtnExport;

        /// <summary>
        /// Required method for Designer support
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ContactsViewUserControl));
            this.tableLayoutPanel_Main = new System.Windows.Forms.TableLayoutPanel();
            this.sysDataGridViewContacts = new GalneVan.Tools.SysDataGridView.SysDataGridView();
            this.panel_Section = new System.Windows.Forms.Panel();
            this.sysTableLayoutPanel1 = new GalneVan.Tools.SysTableLayout.SysTableLayoutPanel();
            this.label_SectionName = new System.Windows.Forms.Label();
            this.pictureBox_SectionIcon = new System.Windows.Forms.PictureBox();
            this.sysBtnExport = new GalneVan.Tools.SysButton.SysButton();
            this.tableLayoutPanel_Main.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sysDataGridViewContacts)).BeginInit();
            this.panel_Section.SuspendLayout();
            this.sysTableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_SectionIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel_Main
            // 
            this.tableLayoutPanel_Main.ColumnCount = 1;
            this.tableLayoutPanel_Main.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel_Main.Controls.Add(this.sysDataGridViewContacts, 0, 1);
            this.tableLayoutPanel_Main.Controls.Add(this.panel_Section, 0, 0);
            this.tableLayoutPanel_Main.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel_Main.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel_Main.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel_Main.Name = "tableLayoutPanel_Main";
            this.tableLayoutPanel_Main.RowCount = 2;
            this.tableLayoutPanel_Main.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 8F));
            this.tableLayoutPanel_Main.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 92F));
            this.tableLayoutPanel_Main.Size = new System.Drawing.Size(448, 377);
            this.tableLayoutPanel_Main.TabIndex = 0;
            // 
            // sysDataGridViewContacts
            // 
            this.sysDataGridViewContacts.AllowSort = true;
            this.sysDataGridViewContacts.AllowToolTipText = true;
            this.sysDataGridViewContacts.AllowUserToAddRows = false;
            this.sysDataGridViewContacts.AllowUserToDeleteRows = false;
            this.sysDataGridViewContacts.AllowUserToResizeRows = false;
            this.sysDataGridViewContacts.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.sysDataGridViewContacts.BackgroundColor = System.Drawing.Color.White;
            this.sysDataGridViewContacts.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.sysDataGridViewContacts.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(234)))), ((int)(((byte)(253)))));
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.sysDataGridViewContacts.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.sysDataGridViewContacts.ColumnHeadersHeight = 18;
            this.sysDataGridViewContacts.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.sysDataGridViewContacts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysDataGridViewContacts.EnableHeadersVisualStyles = false;
            this.sysDataGridViewContacts.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(218)))), ((int)(((byte)(255)))));
            this.sysDataGridViewContacts.Location = new System.Drawing.Point(0, 30);
            this.sysDataGridViewContacts.Margin = new System.Windows.Forms.Padding(0);
            this.sysDataGridViewContacts.Name = "sysDataGridViewContacts";
            this.sysDataGridViewContacts.PagingSize = 0;
            this.sysDataGridViewContacts.ReadOnly = true;
            this.sysDataGridViewContacts.RowHeadersVisible = false;
            this.sysDataGridViewContacts.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.sysDataGridViewContacts.Size = new System.Drawing.Size(448, 347);
            this.sysDataGridViewContacts.TabIndex = 2;
            this.sysDataGridViewContacts.VirtualMode = true;
            this.sysDataGridViewContacts.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.sysDataGridViewContacts_CellClick);
            this.sysDataGridViewContacts.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.sysDataGridViewContacts_CellPainting);
            this.sysDataGridViewContacts.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.sysDataGridViewContacts_ColumnHeaderMouseClick);
            this.sysDataGridViewContacts.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.sysDataGridViewContacts_RowEnter);
            this.sysDataGridViewContacts.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.sysDataGridViewContacts_RowsAdded);
            this.sysDataGridViewContacts.MouseClick += new System.Windows.Forms.MouseEventHandler(this.sysDataGridViewContacts_MouseClick);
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
            // 
            // sysTableLayoutPanel1
            // 
            this.sysTableLayoutPanel1.ColumnCount = 3;
            this.sysTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.sysTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 85.8156F));
            this.sysTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 14.1844F));
            this.sysTableLayoutPanel1.Controls.Add(this.label_SectionName, 1, 0);
            this.sysTableLayoutPanel1.Controls.Add(this.pictureBox_SectionIcon, 0, 0);
            this.sysTableLayoutPanel1.Controls.Add(this.sysBtnExport, 2, 0);
            this.sysTableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysTableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.sysTableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.sysTableLayoutPanel1.Name = "sysTableLayoutPanel1";
            this.sysTableLayoutPanel1.RowCount = 1;
            this.sysTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.sysTableLayoutPanel1.Size = new System.Drawing.Size(448, 30);
            this.sysTableLayoutPanel1.TabIndex = 2;
            // 
            // label_SectionName
            // 
            this.label_SectionName.AutoSize = true;
            this.label_SectionName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label_SectionName.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_SectionName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(80)))), ((int)(((byte)(138)))));
            this.label_SectionName.Location = new System.Drawing.Point(20, 0);
            this.label_SectionName.Margin = new System.Windows.Forms.Padding(0);
            this.label_SectionName.Name = "label_SectionName";
            this.label_SectionName.Size = new System.Drawing.Size(367, 30);
            this.label_SectionName.TabIndex = 2;
            this.label_SectionName.Text = "Contacts";
            this.label_SectionName.UseMnemonic = false;
            // 
            // pictureBox_SectionIcon
            // 
            this.pictureBox_SectionIcon.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox_SectionIcon.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox_SectionIcon.Image")));
            this.pictureBox_SectionIcon.Location = new System.Drawing.Point(0, 0);
            this.pictureBox_SectionIcon.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox_SectionIcon.Name = "pictureBox_SectionIcon";
            this.pictureBox_SectionIcon.Size = new System.Drawing.Size(20, 30);
            this.pictureBox_SectionIcon.TabIndex = 1;
            this.pictureBox_SectionIcon.TabStop = false;
            // 
            // sysBtnExport
            // 
            this.sysBtnExport.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysBtnExport.FlatAppearance.BorderColor = System.Drawing.Color.LightSteelBlue;
            this.sysBtnExport.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.sysBtnExport.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Peru;
            this.sysBtnExport.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.sysBtnExport.Image = global::GalneVan.Widgets.BriroNex.Properties.Resources.file_convert;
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
            // ContactsViewUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel_Main);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ContactsViewUserControl";
            this.Size = new System.Drawing.Size(448, 377);
            this.Load += new System.EventHandler(this.ContactsViewUserControl_Load);
            this.tableLayoutPanel_Main.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sysDataGridViewContacts)).EndInit();
            this.panel_Section.ResumeLayout(false);
            this.sysTableLayoutPanel1.ResumeLayout(false);
            this.sysTableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_SectionIcon)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
