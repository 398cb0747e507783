/*
 * Shows a list of journals in a virtual-mode grid, along with a section title, an export button
 * and a three-state "select all" check box drawn over the header of the first column. The
 * constructor builds one grid column per column of the supplied DataTable, Load places the header
 * check box, and AssignDataTable hands the data to the grid. The grid's RowsAdded handler then
 * syncs selection state, colours deleted rows and raises the first row's journal. Per-row
 * selection lives in the "Select All" column of the grid's cached source table, and the header box
 * is kept in step with it as Checked, Unchecked or Indeterminate. Row clicks, shortcut keys, right
 * clicks and the export button pass the affected row's "Tag" value to subscribers through events.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GalneVan.Widgets.BriroNex.Properties;
using GalneVan.Tools.SysDataGridView;
using GalneVan.Tools.SysTableLayout;
using GalneVan.Tools.SysButton;
using GalneVan.Tools.SysMVPCommon;

namespace GalneVan.Widgets.BriroNex.ViewUserControls
{
    public class JournalsViewUserControl : MVPUserControlView
    {
        #region Events & Delegates

        /// <summary>
        /// Raised with the "Tag" cell value of a row when that row is clicked, when a shortcut key
        /// moves up or down, when the first row is added and when a column header is clicked; it is
        /// never raised for a null tag.
        /// </summary>
        public delegate void GetJournalObject(object p_JournalObj);
        public event GetJournalObject eGetJournalObject;

        /// <summary>
        /// Raised by the export button with the "Tag" value and the row and column indexes stored
        /// by the last mouse click on the grid.
        /// </summary>
        public delegate void del_Export_From_Grid(Object p_JournalId, int RowIndex, int ColumnIndex);
        public event del_Export_From_Grid eve_del_Export_From_Grid;

        /// <summary>
        /// Raised with the new bulk selection value when the header box is clicked, or when
        /// single-row changes make every row selected or every row cleared.
        /// </summary>
        public delegate void del_TopCkBoxChecked(bool p_Checked);
        public event del_TopCkBoxChecked evt_TopCkBoxChecked;

        /// <summary>
        /// Raised after a right click selects the clicked row, with that row's "Tag" value and the
        /// clicked cell's indexes.
        /// </summary>
        public delegate void del_RightClick(Object p_MailId, int RowIndex, int ColumnIndex);
        public event del_RightClick evt_RightClick;

        #endregion Events  & Delegates

        #region Private Variables

        //Constant
        private const String CLASS_NAME = "JournalsViewUserControl";

        //For Grid CheckBoxes
        private CheckBox m_CkBox = null;
        /// <summary>
        /// Header state wanted for incoming rows; RowsAdded applies it to the header box and to
        /// newly added rows, so it must be set through CheckCkBox or StoreCkBoxValue before the
        /// data arrives.
        /// </summary>
        private bool CKBoxValue = false;
        /// <summary>
        /// One-shot suppression flag: when false, the next CheckedChanged call resets it to true
        /// and returns without rewriting every row's selection, so the header can show a state
        /// derived from the rows without overwriting them.
        /// </summary>
        private bool ProcessChkedChange = true;
        private delegate void m_AssignDataTable(DataTable p_Dt);
        /// <summary>
        /// Source table given to the constructor; CellPainting reads header images from its columns
        /// by index, which match the grid columns because the constructor adds them in the same
        /// order.
        /// </summary>
        private DataTable m_DataTable = null;
        private Common m_objCommon = new Common();
        public bool HeaderCheckDisable = false;
        public bool HeaderCheckboxVal = false;
        private delegate void m_Refresh();
        private delegate void m_Clear();
        /// <summary>
        /// Row and column under the last grid mouse click, set by the MouseClick handler and read
        /// by the export button; the export uses row 0 until a click has been recorded.
        /// </summary>
        private int RowIndex = 0;
        private int ColumnIndex = 0;
        private bool m_bIsExportSelected;

        #endregion Private Member Variables

        #region Constructors

        public JournalsViewUserControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Creates one grid column per DataTable column, choosing the column type from the data
        /// type. For example, a Boolean column becomes a check box column, a Bitmap column becomes
        /// an image column and a string column becomes a text box column. Export stays disabled
        /// until rows are added or a row is clicked.
        /// </summary>
        public JournalsViewUserControl(DataTable p_DataTable)
        {
            InitializeComponent();
            sysBtnExport.Enabled = false;
            m_DataTable = p_DataTable;
            DataGridViewColumn typeCol = null;
            foreach (DataColumn varColumn in p_DataTable.Columns)
            {
                if (varColumn.DataType == typeof(System.Boolean))
                    typeCol = new DataGridViewCheckBoxColumn();
                else if (varColumn.DataType == typeof(System.Drawing.Image) || varColumn.DataType == typeof(System.Drawing.Bitmap))
                {
                    typeCol = new DataGridViewImageColumn();
                    // A null NullValue keeps empty image cells blank instead of showing the grid's
                    // default placeholder image.
                    typeCol.DefaultCellStyle.NullValue = null;
                }
                else
                    typeCol = new DataGridViewTextBoxColumn();
                // The selection column and bitmap columns become fixed 20-pixel, centred,
                // non-resizable columns with blank header text; a bitmap column's header image is
                // painted later by CellPainting.
                if (varColumn.ColumnName == "Select All" || varColumn.DataType == typeof(System.Drawing.Bitmap))
                {
                    typeCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                    typeCol.Name = varColumn.ColumnName;
                    typeCol.HeaderText = "";
                    typeCol.Width = 20;
                    typeCol.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    typeCol.Resizable = DataGridViewTriState.False;
                }
                else typeCol.Name = varColumn.ColumnName;
                // The "Hidden" extended property is optional; Convert.ToBoolean turns a missing
                // entry (null) into false, so the column stays visible.
                if (Convert.ToBoolean(varColumn.ExtendedProperties["Hidden"]))
                    typeCol.Visible = false;
                sysDataGridViewJournals.Columns.Add(typeCol);
            }
        }

        #endregion Constructors
            
        public void AssignDataTable(DataTable p_DataTable) 
        {
            try
            {
                // When called from a worker thread, the same method is re-run on the grid's thread
                // through Invoke with the same table, and the current call returns.
                if (this.sysDataGridViewJournals.InvokeRequired) { this.sysDataGridViewJournals.Invoke(new m_AssignDataTable(this.AssignDataTable), p_DataTable); return; }//to allow cross threading
                sysDataGridViewJournals.SetVirtualDataSource(p_DataTable);
                // The header box exists only when Load found a visible "Select All" column, and it
                // is disabled until there is data to select.
                if (p_DataTable != null && m_CkBox != null) m_CkBox.Enabled = true;
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "AssignDataTable", ex);
            }
        }

        public void UpdateJournalsViewUserCtrl()
        {
            try
            {
                // Re-runs itself on the grid's thread when called from another thread, then asks
                // the grid to update its display.
                if (this.sysDataGridViewJournals.InvokeRequired) { this.sysDataGridViewJournals.Invoke(new m_Refresh(this.UpdateJournalsViewUserCtrl)); return; }//to allow cross threading
                this.sysDataGridViewJournals.UpdateSysGridView();
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "Refresh", ex);
            }
        }

        /// <summary>
        /// Records the wanted header state and sets the header box at once; with no header box the
        /// null access is caught and logged, but CKBoxValue is still stored for later RowsAdded
        /// calls.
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
        /// Maps the key to a name through the shared shortcut dictionary and acts on "down", "up",
        /// "check" and "checkall"; unknown keys leave the name empty and fall to the base handler.
        /// The method always returns false, and any exception, such as a missing current cell, is
        /// swallowed.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            m_objCommon.m_strShortcutKeys = ResourceFetcher.LocalManager.m_dictShortcutKeys;
            string KeyName = "";
            try
            {
                if (m_objCommon.m_strShortcutKeys.ContainsKey((int)keyData))
                {
                    m_objCommon.m_strShortcutKeys.TryGetValue((int)keyData, out KeyName);
                }
                switch (KeyName)
                {
                    case "down":
                        // Rather than moving the current cell, this calls the click handler for
                        // the next row so subscribers get that row's journal; a row past the end
                        // throws inside the handler, which catches and logs it.
                        sysDataGridViewJournals_CellClick(sysDataGridViewJournals, new DataGridViewCellEventArgs(sysDataGridViewJournals.CurrentCell.ColumnIndex + 1, sysDataGridViewJournals.CurrentCell.RowIndex + 1));
                        break;
                    case "up":
                        // From row 0 this passes row -1, which the click handler treats as a
                        // header and ignores.
                        sysDataGridViewJournals_CellClick(sysDataGridViewJournals, new DataGridViewCellEventArgs(sysDataGridViewJournals.CurrentCell.ColumnIndex - 1, sysDataGridViewJournals.CurrentCell.RowIndex - 1));
                        break;
                    case "check":
                        if (sysDataGridViewJournals.CurrentCell != null)
                        {
                            // Column 0 is taken to be the selection column; the current row's
                            // value is inverted directly in the cached source table.
                            if (!Boolean.Parse(sysDataGridViewJournals[0, sysDataGridViewJournals.CurrentCell.RowIndex].Value.ToString()))
                            {
                                sysDataGridViewJournals.m_dtCacheSource.Rows[sysDataGridViewJournals.CurrentCell.RowIndex]["Select All"] = true;
                                // When selecting this row makes every row selected, the header
                                // becomes Checked. For example, with 5 rows and 5 now selected it
                                // turns Checked; with 3 of 5 selected it turns Indeterminate.
                                if (sysDataGridViewJournals.RowCount == sysDataGridViewJournals.m_dtCacheSource.Select("[Select All] = true").Length)
                                {
                                    if (m_CkBox.CheckState == CheckState.Unchecked || m_CkBox.CheckState == CheckState.Indeterminate)
                                    {
                                        // Clearing the flag first keeps the resulting
                                        // CheckedChanged from writing true into every row, which
                                        // is already the case.
                                        ProcessChkedChange = false;
                                        m_CkBox.CheckState = CheckState.Checked;
                                        if (evt_TopCkBoxChecked != null) evt_TopCkBoxChecked(true);
                                    }
                                }
                                else
                                    if (m_CkBox.CheckState == CheckState.Checked || m_CkBox.CheckState == CheckState.Unchecked)
                                    {
                                        // Moving from Unchecked means at least one row is now
                                        // selected, so subscribers are told true before the box
                                        // shows Indeterminate.
                                        if (m_CkBox.CheckState == CheckState.Unchecked) if (evt_TopCkBoxChecked != null) evt_TopCkBoxChecked(true);
                                        ProcessChkedChange = false;
                                        m_CkBox.CheckState = CheckState.Indeterminate;
                                    }
                            }
                            else if (Boolean.Parse(sysDataGridViewJournals[0, sysDataGridViewJournals.CurrentCell.RowIndex].Value.ToString()))
                            {
                                sysDataGridViewJournals.m_dtCacheSource.Rows[sysDataGridViewJournals.CurrentCell.RowIndex]["Select All"] = false;
                                // Mirror of the selection branch: when every row is now cleared
                                // the header becomes Unchecked and subscribers are told false.
                                if (sysDataGridViewJournals.RowCount == sysDataGridViewJournals.m_dtCacheSource.Select("[Select All] = false").Length)
                                {
                                    if (m_CkBox.CheckState == CheckState.Checked || m_CkBox.CheckState == CheckState.Indeterminate)
                                    {
                                        ProcessChkedChange = false;
                                        m_CkBox.CheckState = CheckState.Unchecked;
                                        evt_TopCkBoxChecked.Invoke(false);
                                    }
                                }
                                else
                                    if (m_CkBox.CheckState == CheckState.Checked || m_CkBox.CheckState == CheckState.Unchecked)
                                    {
                                        // Only the move from Unchecked to Indeterminate flips the
                                        // box's Checked property and raises CheckedChanged, so
                                        // only that case sets the suppression flag.
                                        if (m_CkBox.CheckState == CheckState.Unchecked)
                                            ProcessChkedChange = false;
                                        m_CkBox.CheckState = CheckState.Indeterminate;
                                    }
                            }
                            // The grid shows values from the cached source, so a refresh is needed
                            // to display the changed check marks.
                            sysDataGridViewJournals.Refresh();
                        }
                        break;
                    case "checkall":
                        // Flips the header between all and none; Indeterminate counts as not all,
                        // so it becomes Checked. The state change itself runs CheckedChanged,
                        // which rewrites every row, and the MouseClick handler is then called to
                        // notify subscribers.
                        if (m_CkBox.CheckState == CheckState.Indeterminate || m_CkBox.CheckState == CheckState.Unchecked)
                        {
                            m_CkBox.CheckState = CheckState.Checked;
                        }
                        else m_CkBox.CheckState = CheckState.Unchecked;
                        m_CkBox_MouseClick(m_CkBox, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                        sysDataGridViewJournals.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.White;
                        sysDataGridViewJournals.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.Black;
                        break;
                    default:
                        base.ProcessCmdKey(ref msg, keyData);
                        break;
                }
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Empties the grid rows and the grid's cached data and disables the header box; it re-runs
        /// itself on the grid's thread when called from elsewhere.
        /// </summary>
        public void ClearCatchedGridValue()
        {
            try
            {
                if (this.sysDataGridViewJournals.InvokeRequired) { this.sysDataGridViewJournals.Invoke(new m_Clear(this.ClearCatchedGridValue)); return; }//to allow cross threading
                sysDataGridViewJournals.Rows.Clear();
                sysDataGridViewJournals.ClearSysGridView();
                if (m_CkBox != null) m_CkBox.Enabled = false;
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "ClearJournalsViewUserCtrl", ex);
            }
        }

        /// <summary>
        /// Unlike ClearCatchedGridValue, this leaves the grid's cached data in place and also
        /// disables export.
        /// </summary>
        public void ClearJournalsViewUserCtrl()
        {
            try
            {
                if (this.sysDataGridViewJournals.InvokeRequired) { this.sysDataGridViewJournals.Invoke(new m_Clear(this.ClearJournalsViewUserCtrl)); return; }//to allow cross threading
                sysDataGridViewJournals.Rows.Clear();
                if (m_CkBox != null) m_CkBox.Enabled = false;
                this.sysBtnExport.Enabled = false;

            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "ClearJournalsViewUserCtrl", ex);
            }
        }

        /// <summary>
        /// Stores the wanted header state without touching the header box, for RowsAdded to apply
        /// when rows arrive.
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

        /// <summary>
        /// Header clicks (row -1) are ignored; for other rows only the "Tag" cell is read, so the
        /// column index in the arguments does not matter.
        /// </summary>
        private void sysDataGridViewJournals_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.RowIndex == -1) return;
                object varJournal = sysDataGridViewJournals.Rows[e.RowIndex].Cells["Tag"].Value;
                if (varJournal != null)
                    if (eGetJournalObject != null)
                        eGetJournalObject(varJournal);
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "sysDataGridViewJournals_CellClick", ex);
            }
        }

        /// <summary>
        /// Creates the header check box only when the "Select All" column is visible, centring a
        /// 16-pixel box over column 0's header cell. For a 20 by 24 header cell it lands at (20/2 -
        /// 8 + 1, 24/2 - 8) = (3, 4). A missing "Select All" column throws and is logged, leaving
        /// no header box.
        /// </summary>
        private void JournalsViewUserControl_Load(object sender, EventArgs e)
        {
            try
            {
                if (!sysDataGridViewJournals.Columns["Select All"].Visible) return;
                m_CkBox = new CheckBox();
                Rectangle rect = sysDataGridViewJournals.GetCellDisplayRectangle(0, -1, true);
                m_CkBox.Size = new Size(16, 16);
                m_CkBox.BackColor = Color.Transparent;
                Point p = new Point((rect.Width / 2) - (m_CkBox.Width / 2) + 1, (rect.Height / 2) - (m_CkBox.Height / 2));
                m_CkBox.Location = p;
                m_CkBox.CheckedChanged += new EventHandler(m_CkBox_CheckedChanged);
                m_CkBox.MouseClick += new System.Windows.Forms.MouseEventHandler(this.m_CkBox_MouseClick);
                sysDataGridViewJournals.Controls.Add(m_CkBox);
                // The box starts disabled; AssignDataTable enables it once a data table is
                // assigned.
                m_CkBox.Enabled = false;

            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "JournalsViewUserControl_Load", ex);
            }
        }

        /// <summary>
        /// A header box still showing Indeterminate is forced to Unchecked, so a click from the
        /// mixed state reports false to subscribers.
        /// </summary>
        private void m_CkBox_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                if (m_CkBox.CheckState == CheckState.Indeterminate) m_CkBox.CheckState = CheckState.Unchecked;

                if (evt_TopCkBoxChecked != null)
                    evt_TopCkBoxChecked(m_CkBox.Checked);
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "m_CkBox_MouseClick", ex);
            }
        }

        /// <summary>
        /// Consumes a pending suppression by resetting the flag and returning; otherwise it writes
        /// the header state into the "Select All" value of every cached row. Checked writes true,
        /// and Unchecked or Indeterminate writes false, followed by a repaint.
        /// </summary>
        private void m_CkBox_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (!ProcessChkedChange)
                {
                    ProcessChkedChange = true;
                    return;
                }
                if (m_CkBox.CheckState == System.Windows.Forms.CheckState.Checked)
                {
                    if (sysDataGridViewJournals.m_dtCacheSource != null)
                    {
                        for (int i = 0; i < sysDataGridViewJournals.m_dtCacheSource.Rows.Count; i++)
                            sysDataGridViewJournals.m_dtCacheSource.Rows[i]["Select All"] = true;
                    }
                }
                else
                {
                    if (sysDataGridViewJournals.m_dtCacheSource != null)
                    {
                        for (int i = 0; i < sysDataGridViewJournals.m_dtCacheSource.Rows.Count; i++)
                            sysDataGridViewJournals.m_dtCacheSource.Rows[i]["Select All"] = false;
                    }
                }
                this.sysDataGridViewJournals.Refresh();
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "m_CkBox_CheckedChanged", ex);
            }
        }

        /// <summary>
        /// For header cells of Bitmap-typed columns, it draws the image stored in that DataTable
        /// column's "Image" extended property, stretched over the header bounds. It then marks the
        /// paint as handled so the default header is not drawn over it.
        /// </summary>
        private void sysDataGridViewJournals_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            try
            {
                if (sysDataGridViewJournals != null)
                {
                    if (e.RowIndex == -1 && m_DataTable.Columns[e.ColumnIndex].DataType == typeof(Bitmap))
                    {
                        e.Graphics.DrawImage((Image)m_DataTable.Columns[e.ColumnIndex].ExtendedProperties["Image"], e.CellBounds);
                        e.Handled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "sysDataGridViewJournals_CellPainting", ex);
            }
        }

        private void sysDataGridViewJournals_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
        }

        /// <summary>
        /// when grid binds data
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void sysDataGridViewJournals_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            try
            {
                this.sysBtnExport.Enabled = true;
                if (e.RowCount > 1)
                {
                    try
                    {
                        if (CKBoxValue)
                        {
                            // When all rows are already selected, the header is set Checked and
                            // CheckedChanged is called directly so every cached row is written
                            // true.
                            if (sysDataGridViewJournals.RowCount == sysDataGridViewJournals.m_dtCacheSource.Select("[Select All] = true").Length)
                            {
                                m_CkBox.CheckState = CheckState.Checked;
                                m_CkBox_CheckedChanged(sender, e);
                            }
                            else
                            {
                                // Mixed selection while CKBoxValue is true shows Indeterminate
                                // without letting CheckedChanged clear the rows.
                                ProcessChkedChange = false;
                                m_CkBox.CheckState = CheckState.Indeterminate;
                            }
                        }
                        else
                        {
                            m_CkBox.CheckState = CheckState.Unchecked;
                            // When every row is already cleared, CheckedChanged is called to write
                            // false through all rows and repaint.
                            if (sysDataGridViewJournals.RowCount == sysDataGridViewJournals.m_dtCacheSource.Select("[Select All] = false").Length)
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
                        if (CKBoxValue) m_CkBox.CheckState = CheckState.Checked;
                        else m_CkBox.CheckState = CheckState.Unchecked;
                        sysDataGridViewJournals.m_dtCacheSource.Rows[e.RowIndex]["Select All"] = CKBoxValue;
                        if ((bool)sysDataGridViewJournals.m_dtCacheSource.Rows[e.RowIndex]["Deleted"])
                            sysDataGridViewJournals.Rows[e.RowIndex].DefaultCellStyle.BackColor = Color.Red;
                    }
                    catch { }
                }

                // When the first row arrives, a click on it is simulated so subscribers receive
                // that row's journal without user input.
                if (e.RowIndex == 0)
                {
                    DataGridViewCellEventArgs dgv = new DataGridViewCellEventArgs(1, e.RowIndex);
                    sysDataGridViewJournals_CellClick(sender, dgv);
                }
                mark_deleted_item_red(e);
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "sysDataGridViewJournals_RowsAdded", ex);
            }
        }

        /// <summary>
        /// do marking red for all deleted items
        /// </summary>
        /// <param name="e"></param>
        private void mark_deleted_item_red(DataGridViewRowsAddedEventArgs e)
        {
            string strMethodName = "mark_deleted_item_red";
            try
            {
                for (int current = e.RowIndex; current < (e.RowIndex + e.RowCount); current++)
                {
                    if ((bool)sysDataGridViewJournals.m_dtCacheSource.Rows[current]["Deleted"])
                    {
                        foreach (DataGridViewCell cell in sysDataGridViewJournals.Rows[current].Cells)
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

        #region New Additional Code

        /// <summary>
        /// Export is disabled first and re-enabled only when the click lands on a row, so clicks on
        /// empty space or a header leave it disabled. The hit row and column are stored for the
        /// export button.
        /// </summary>
        private void sysDataGridViewJournals_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                this.sysBtnExport.Enabled = false; 
                m_bIsExportSelected = false;
                RowIndex = sysDataGridViewJournals.HitTest(e.X, e.Y).RowIndex;
                if (RowIndex < 0)
                {
                    return;
                }
                
                ColumnIndex = sysDataGridViewJournals.HitTest(e.X, e.Y).ColumnIndex;
                
                if (RowIndex >=0)
                this.sysBtnExport.Enabled = true;

                if (e.Button == MouseButtons.Right)
                {
                    // Moves the selection to the right-clicked row; with no selected row,
                    // SelectedRows[0] throws and the exception is logged, so evt_RightClick is not
                    // raised.
                    sysDataGridViewJournals.SelectedRows[0].Selected = false;
                    sysDataGridViewJournals.Rows[RowIndex].Selected = true;

                    if (evt_RightClick != null)
                    evt_RightClick(sysDataGridViewJournals["Tag", RowIndex].Value,RowIndex,ColumnIndex);
                }
                else if (e.Button == MouseButtons.Left)
                {
                    #region Col

                    // A left click on the selection column reads that row's value and reconciles
                    // the header box the same way as the "check" shortcut. Subscribers hear true
                    // when every row or the first row becomes selected, and false when every row
                    // becomes cleared.
                    if (ColumnIndex == sysDataGridViewJournals.Columns["Select All"].Index)
                    {
                        if (Convert.ToBoolean(sysDataGridViewJournals[ColumnIndex, RowIndex].Value))
                        {
                            if (sysDataGridViewJournals.RowCount == sysDataGridViewJournals.m_dtCacheSource.Select("[Select All] = true").Length)
                            {
                                if (m_CkBox.CheckState == CheckState.Unchecked || m_CkBox.CheckState == CheckState.Indeterminate)
                                {
                                    ProcessChkedChange = false;
                                    m_CkBox.CheckState = CheckState.Checked;
                                    evt_TopCkBoxChecked.Invoke(true);
                                }
                            }
                            else
                            {
                                if (m_CkBox.CheckState == CheckState.Checked || m_CkBox.CheckState == CheckState.Unchecked)
                                {
                                    if (m_CkBox.CheckState == CheckState.Unchecked) evt_TopCkBoxChecked.Invoke(true);
                                    ProcessChkedChange = false;
                                    m_CkBox.CheckState = CheckState.Indeterminate;
                                }
                            }
                        }
                        else if (!Convert.ToBoolean(sysDataGridViewJournals[ColumnIndex, RowIndex].Value))
                        {
                            if (sysDataGridViewJournals.RowCount == sysDataGridViewJournals.m_dtCacheSource.Select("[Select All] = false").Length)
                            {
                                if (m_CkBox.CheckState == CheckState.Checked || m_CkBox.CheckState == CheckState.Indeterminate)
                                {
                                    ProcessChkedChange = false;
                                    m_CkBox.CheckState = CheckState.Unchecked;
                                    evt_TopCkBoxChecked.Invoke(false);
                                }
                            }
                            else
                            {
                                if (m_CkBox.CheckState == CheckState.Checked || m_CkBox.CheckState == CheckState.Unchecked)
                                {
                                    // As in the shortcut path, only the move from Unchecked to
                                    // Indeterminate raises CheckedChanged, so only that case sets
                                    // the suppression flag.
                                    if (m_CkBox.CheckState == CheckState.Unchecked)
                                        ProcessChkedChange = false;
                                    m_CkBox.CheckState = CheckState.Indeterminate;
                                }
                            }
                        }
                    }
                    #endregion
                }

            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "sysDataGridViewJournals_MouseClick", ex);
            }
        }

        /// <summary>
        /// After any header click, such as a sort, the journal of whatever row is now first is
        /// raised; with no rows, the Rows[0] access throws and is logged.
        /// </summary>
        private void sysDataGridViewJournals_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                object varJournal = sysDataGridViewJournals.Rows[0].Cells["Tag"].Value;
                if (varJournal != null)
                    if (eGetJournalObject != null)
                        eGetJournalObject(varJournal);
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "sysDataGridViewJournals_ColumnHeaderMouseClick", ex);
            }
        }

        public void HeaderCheckBox_CheckedChanged(bool CheckBoxVal)
        {
        }

        /// <summary>
        /// do safe disposal of members
        /// </summary>
        protected void DisposeMembers()
        {
            try
            {
                //dispose the Datatable
                if (m_DataTable != null)
                    m_DataTable.Dispose();

                //dispose the Datagrid
                if (sysDataGridViewJournals != null)
                    sysDataGridViewJournals.Dispose();
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "  DisposeMembers", ex);
            }
        }

        #endregion

        /// <summary>
        /// Exports the row from the last grid click by its "Tag" value; RowIndex is 0 if no click
        /// has been recorded.
        /// </summary>
        private void sysBtnExport_Click(object sender, EventArgs e)
        {
            string strMethodName = "sysBtnExport_Click";
            try              
            {
                if (eve_del_Export_From_Grid != null)
                eve_del_Export_From_Grid(sysDataGridViewJournals["Tag", RowIndex].Value, RowIndex, ColumnIndex);
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, strMethodName, ex);
            }
        }

        /// <summary>
        /// Disposes designer components first, then the table and grid through DisposeMembers,
        /// logging any failure so base disposal still runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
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

        #region Component Designer generated code

        /// <summary>
        /// Container for designer-created components, disposed in Dispose when disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel_Main;
        private System.Windows.Forms.Panel panel_Section;
        private System.Windows.Forms.Label label_SectionName;
        private System.Windows.Forms.PictureBox pictureBox_SectionIcon;
        private SysDataGridView sysDataGridViewJournals;
        private SysTableLayoutPanel sysTableLayoutPanel1;
        private SysButton sysBtnExport;

        /// <summary>
        /// Lays out a two-row table: a header strip (8%) holding the icon, section label and export
        /// button, above the grid (92%). It configures the grid as read-only, full-row-select and
        /// virtual-mode, and wires every grid, button and Load handler used above.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tableLayoutPanel_Main = new System.Windows.Forms.TableLayoutPanel();
            this.panel_Section = new System.Windows.Forms.Panel();
            this.sysTableLayoutPanel1 = new SysTableLayoutPanel();
            this.label_SectionName = new System.Windows.Forms.Label();
            this.pictureBox_SectionIcon = new System.Windows.Forms.PictureBox();
            this.sysBtnExport = new SysButton();
            this.sysDataGridViewJournals = new SysDataGridView();
            this.tableLayoutPanel_Main.SuspendLayout();
            this.panel_Section.SuspendLayout();
            this.sysTableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_SectionIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sysDataGridViewJournals)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel_Main
            // 
            this.tableLayoutPanel_Main.ColumnCount = 1;
            this.tableLayoutPanel_Main.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel_Main.Controls.Add(this.panel_Section, 0, 0);
            this.tableLayoutPanel_Main.Controls.Add(this.sysDataGridViewJournals, 0, 1);
            this.tableLayoutPanel_Main.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel_Main.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel_Main.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel_Main.Name = "tableLayoutPanel_Main";
            this.tableLayoutPanel_Main.RowCount = 2;
            this.tableLayoutPanel_Main.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 8F));
            this.tableLayoutPanel_Main.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 92F));
            this.tableLayoutPanel_Main.Size = new System.Drawing.Size(448, 377);
            this.tableLayoutPanel_Main.TabIndex = 1;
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
            this.label_SectionName.Location = new System.Drawing.Point(23, 0);
            this.label_SectionName.Name = "label_SectionName";
            this.label_SectionName.Size = new System.Drawing.Size(361, 30);
            this.label_SectionName.TabIndex = 1;
            this.label_SectionName.Text = "Journal";
            this.label_SectionName.UseMnemonic = false;
            // 
            // pictureBox_SectionIcon
            // 
            this.pictureBox_SectionIcon.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox_SectionIcon.Image = global::GalneVan.Widgets.BriroNex.Properties.Resources.journal;
            this.pictureBox_SectionIcon.Location = new System.Drawing.Point(0, 0);
            this.pictureBox_SectionIcon.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox_SectionIcon.Name = "pictureBox_SectionIcon";
            this.pictureBox_SectionIcon.Size = new System.Drawing.Size(20, 30);
            this.pictureBox_SectionIcon.TabIndex = 0;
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
            // sysDataGridViewJournals
            // 
            this.sysDataGridViewJournals.AllowSort = true;
            this.sysDataGridViewJournals.AllowToolTipText = true;
            this.sysDataGridViewJournals.AllowUserToAddRows = false;
            this.sysDataGridViewJournals.AllowUserToDeleteRows = false;
            this.sysDataGridViewJournals.AllowUserToResizeRows = false;
            this.sysDataGridViewJournals.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.sysDataGridViewJournals.BackgroundColor = System.Drawing.Color.White;
            this.sysDataGridViewJournals.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.sysDataGridViewJournals.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(234)))), ((int)(((byte)(253)))));
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.sysDataGridViewJournals.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.sysDataGridViewJournals.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.sysDataGridViewJournals.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysDataGridViewJournals.EnableHeadersVisualStyles = false;
            this.sysDataGridViewJournals.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(218)))), ((int)(((byte)(255)))));
            this.sysDataGridViewJournals.Location = new System.Drawing.Point(0, 30);
            this.sysDataGridViewJournals.Margin = new System.Windows.Forms.Padding(0);
            this.sysDataGridViewJournals.Name = "sysDataGridViewJournals";
            this.sysDataGridViewJournals.PagingSize = 0;
            this.sysDataGridViewJournals.ReadOnly = true;
            this.sysDataGridViewJournals.RowHeadersVisible = false;
            this.sysDataGridViewJournals.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.sysDataGridViewJournals.Size = new System.Drawing.Size(448, 347);
            this.sysDataGridViewJournals.TabIndex = 1;
            this.sysDataGridViewJournals.VirtualMode = true;
            this.sysDataGridViewJournals.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.sysDataGridViewJournals_CellClick);
            this.sysDataGridViewJournals.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.sysDataGridViewJournals_CellPainting);
            this.sysDataGridViewJournals.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.sysDataGridViewJournals_ColumnHeaderMouseClick);
            this.sysDataGridViewJournals.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.sysDataGridViewJournals_RowEnter);
            this.sysDataGridViewJournals.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.sysDataGridViewJournals_RowsAdded);
            this.sysDataGridViewJournals.MouseClick += new System.Windows.Forms.MouseEventHandler(this.sysDataGridViewJournals_MouseClick);
            // 
            // JournalsViewUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel_Main);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "JournalsViewUserControl";
            this.Size = new System.Drawing.Size(448, 377);
            this.Load += new System.EventHandler(this.JournalsViewUserControl_Load);
            this.tableLayoutPanel_Main.ResumeLayout(false);
            this.panel_Section.ResumeLayout(false);
            this.sysTableLayoutPanel1.ResumeLayout(false);
            this.sysTableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_SectionIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sysDataGridViewJournals)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
