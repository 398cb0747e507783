/*
 * Shows calendar rows in a virtual-mode grid whose columns are built from a column-definition
 * DataTable, and overlays a header checkbox on the "Select All" column to mark or unmark every
 * row. Callers push data with AssignDataTable and clear it with the two Clear methods; these
 * marshal onto the grid's UI thread. Clicks, shortcut keys and the export button raise public
 * events that carry the row's "Tag" cell value. Row check marks live in the grid's
 * m_dtCacheSource, and the header state is kept in step with them through the ProcessChkedChange
 * flag and CKBoxValue. The header checkbox only exists after Load has run with a visible "Select
 * All" column; until then, code that touches it throws and the error is logged.
 */
using System;
using System.Data;
using System.Windows.Forms;
using GalneVan.Tools.SysMVPCommon;
using GalneVan.Tools.SysDataGridView;
using GalneVan.Tools.SysButton;
using GalneVan.Tools.SysTableLayout;
using System.Drawing;

namespace GalneVan.Widgets.BriroNex
{
    /// <summary>
    /// CalendarsViewUserControl class is responsible for displaying Calendar Items 
    /// and manipulating the behaviors of view related events.  
    /// It will allow a user to view, additionally export/select the Calendar details in the list.
	/// </summary>
    public class CalendarsViewUserControl : MVPUserControlView
    {
        /// <summary>
        /// Represents Class Name
        /// </summary>
        private const string CLASS_NAME = "CalendarsViewUserControl";


        //For CheckBox Feature-----------------------------------------
        private CheckBox m_CkBox;
        //For Row Header CheckBox Feature State
        private bool CKBoxValue = false;  //-->selected All
        /// <summary>
        /// When false, the next m_CkBox_CheckedChanged resets it to true and returns without
        /// rewriting any row, so code sets it just before changing the header CheckState itself.
        /// </summary>
        private bool ProcessChkedChange = true;  //-->ProcessChkedChange true -->normal state
        /// <summary>
        /// Column-definition table; CellPainting indexes its Columns by grid column index, which
        /// works because the constructor adds grid columns in this table's order.
        /// </summary>
        DataTable m_DataTable = null;
        /// <summary>
        /// Holds the shortcut-key map, which ProcessCmdKey reloads on every key press.
        /// </summary>
        private Common m_objCommon = new Common();  //used for shortcut key
        public bool HeaderCheckDisable = false;
        public bool HeaderCheckboxVal = false;
        /// <summary>
        /// Row of the last mouse click on a data row; the export button and the right-click event
        /// both read it, and it stays 0 until such a click.
        /// </summary>
        private int RowIndex = 0;
        /// <summary>
        /// Column of the last mouse click on a data row, passed along with RowIndex.
        /// </summary>
        private int ColumnIndex = 0;
        private bool m_bIsExportSelected = false;
        /// <summary>
        /// Raised with the "Tag" cell value of a clicked row, of the first row when rows are added
        /// from index 0, and of row 0 on a column header click.
        /// </summary>
        public event GetCalendarObject eGetCalendarObject;
        /// <summary>
        /// Raised with the header checkbox's new state, so listeners can select or deselect all
        /// their items.
        /// </summary>
        public event del_TopCkBoxChecked evt_TopCkBoxChecked;
        /// <summary>
        /// Raised on a right-click over a data row, with that row's "Tag" value and the hit row and
        /// column.
        /// </summary>
        public event del_RightClick evt_RightClick;
        /// <summary>
        /// Raised by the export button with the "Tag" value at RowIndex and the stored
        /// RowIndex/ColumnIndex.
        /// </summary>
        public event del_Export_From_Grid eve_del_Export_From_Grid;
        /// <summary>
        /// Delegate types used only to re-run the matching public method on the grid's thread
        /// through Invoke.
        /// </summary>
        private delegate void m_AssignDataTable(DataTable p_Dt);
        private delegate void m_Refresh();
        private delegate void m_Clear();
        /// <summary>
        /// Public event signatures; every object argument is the value of a row's "Tag" cell.
        /// </summary>
        public delegate void GetCalendarObject(System.Object p_CalendarObj);
        public delegate void del_TopCkBoxChecked(bool p_Checked);
        public delegate void del_RightClick(System.Object p_MailId, int RowIndex, int ColumnIndex);
        public delegate void del_Export_From_Grid(System.Object p_CalId, int RowIndex, int ColumnIndex);

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel_Main;
        private GalneVan.Tools.SysDataGridView.SysDataGridView sysDataGridViewCalendar;
        private System.Windows.Forms.Panel panel_Section;
        private GalneVan.Tools.SysTableLayout.SysTableLayoutPanel sysTableLayoutPanel1;
        private GalneVan.Tools.SysButton.SysButton sysBtnExport;
        private System.Windows.Forms.Label label_SectionName;
        private System.Windows.Forms.PictureBox pictureBox_SectionIcon;

        /// <summary>
        /// Constructor for only initialize component
        /// </summary>
        public CalendarsViewUserControl()
        {
            // Builds the layout only and adds no grid columns, so Load finds no "Select All"
            // column, the lookup throws and is logged, and m_CkBox stays null.
            InitializeComponent();
        }

        /// <summary>
        /// Component Constructor
        /// </summary>
        /// <param name="p_ColsDataTable">Table contains grid features</param>
        public CalendarsViewUserControl(System.Data.DataTable p_ColsDataTable)
        {
            // Builds the layout and then one grid column per column of p_ColsDataTable, in the
            // same order.
            InitializeComponent();

            //Init grid view columns setting
            this.sysBtnExport.Enabled = false;//disbale export buttom
            // Kept so that CellPainting can look up column types and header images, and so that
            // Dispose can dispose it.
            m_DataTable = p_ColsDataTable;
            DataGridViewColumn col = null;
            // The column type follows the DataType, and presentation follows the name, the type
            // and the "Hidden" property.
            foreach (DataColumn column in p_ColsDataTable.Columns)
            {
                // Boolean columns become checkboxes, Image or Bitmap columns become image columns,
                // and everything else becomes text.
                if (column.DataType == typeof(System.Boolean))//'CheckBox column
                    col = new DataGridViewCheckBoxColumn();
                else if (column.DataType == typeof(System.Drawing.Image) || column.DataType == typeof(System.Drawing.Bitmap))
                {
                    col = new DataGridViewImageColumn();
                    // A null NullValue makes empty image cells draw nothing instead of the image
                    // column's default placeholder.
                    col.DefaultCellStyle.NullValue = null;
                }
                else
                    col = new DataGridViewTextBoxColumn();

                // The "Select All" and Bitmap columns become fixed 20-pixel, centered,
                // non-resizable columns with no header text; Bitmap headers get their image in
                // CellPainting. Image-typed columns that are not Bitmap fall through to the plain
                // name assignment.
                if (column.ColumnName == "Select All"
                    || column.DataType == typeof(System.Drawing.Bitmap))
                {
                    col.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                    col.Name = column.ColumnName;
                    col.HeaderText = "";
                    col.Width = 20;
                    col.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    col.Resizable = DataGridViewTriState.False;
                }
                else
                    col.Name = column.ColumnName;
                // Matches the grid column's value type to the source column's type, so cell values
                // are treated as that type.
                col.ValueType = column.DataType;

                // Convert.ToBoolean(null) is false, so a column without a "Hidden" property stays
                // visible; a value that is not a boolean string throws out of the constructor.
                if (Convert.ToBoolean(column.ExtendedProperties["Hidden"]))
                    col.Visible = false;
                // Columns are appended in the order of the source table's columns, which keeps
                // grid and table column indexes equal.
                this.sysDataGridViewCalendar.Columns.Add(col);
            }
        }

        /// <summary>
        /// This function is used to pass table object to sysDataGridViewCtrl(binding of source to the grids)
        /// </summary>
        /// <param name="p_DataTable">A Table object</param>
        public void AssignDataTable(DataTable p_DataTable)
        {
            // Failures are logged and never reach the caller.
            try
            {
                // When called from another thread, this calls itself again on the grid's thread
                // through a blocking Invoke and returns; the nested call does the work.
                if (this.sysDataGridViewCalendar.InvokeRequired)
                {
                    this.sysDataGridViewCalendar.Invoke(new m_AssignDataTable(AssignDataTable), new object[] { p_DataTable });
                    return;
                }

                //Assign m_DataTable to grid view
                this.sysDataGridViewCalendar.SetVirtualDataSource(p_DataTable);


                //Enable header checkbox							  
                if (p_DataTable != null && this.m_CkBox != null)
                {
                    // The header checkbox is enabled only if there is data and Load has created
                    // the checkbox.
                    this.m_CkBox.Enabled = true;
                }

            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "AssignDataTable", ex);
            }
        }

        /// <summary>
        /// Set the value of the CheckBox for the header
        /// </summary>
        /// <param name="p_Check">Checked appearance</param>
        public void CheckCkBox(bool p_Check)
        {
            // CKBoxValue is assigned first, so it is kept even when m_CkBox is null and the second
            // line throws.
            try
            {
                this.CKBoxValue = p_Check;
                // If Checked flips, CheckedChanged fires, and unless ProcessChkedChange is false,
                // every cached row's "Select All" value is set to p_Check.
                this.m_CkBox.Checked = p_Check;
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "CheckCkBox", ex);
            }
        }

        /// <summary>
        /// Only sets the header label text; unlike the grid methods, it does no InvokeRequired
        /// check, so it does no thread marshalling.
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
        /// This function is used to call sysDataGridViewCtrl update function.
        /// </summary>
        public void UpdateCalendarsViewUserCtrl()
        {
            try
            {
                // This uses the same pattern as AssignDataTable: it re-invokes itself on the
                // grid's thread and returns.
                if (this.sysDataGridViewCalendar.InvokeRequired)
                {
                    this.sysDataGridViewCalendar.Invoke(new m_Refresh(UpdateCalendarsViewUserCtrl));
                    return;
                }

                this.sysDataGridViewCalendar.UpdateSysGridView();//update grid
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "Refresh", ex);
            }
        }

        public void HeaderCheckBox_CheckedChanged(bool CheckBoxVal)
        {

        }

        /// <summary>
        /// This function is used to process shortcut key
        /// </summary>
        /// <param name="msg">Shortcut key message send</param>
        /// <param name="keyData">Shorcut key received</param>
        /// <returns>Always return false so that Winform default tasks can be called</returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // The map is re-read on every key press, so changes to the shared dictionary apply at
            // once; keys are the int value of keyData, modifier bits included.
            m_objCommon.m_strShortcutKeys = ResourceFetcher.LocalManager.m_dictShortcutKeys;
            // Stays empty for unmapped keys, which then reach the default branch.
            string strValue = "";
            try
            {
                if (m_objCommon.m_strShortcutKeys.ContainsKey((int)keyData))
                {
                    m_objCommon.m_strShortcutKeys.TryGetValue((int)keyData, out strValue);
                }
                switch (strValue)
                {
                    //"down": down arrow pressed (simulate selection)
                    case "down":
                        // "down" reports the row below the current cell by calling CellClick
                        // directly; the column offset is ignored there. On the last row the index
                        // is out of range, and CellClick logs the error. A null CurrentCell throws
                        // into the empty catch.
                        sysDataGridViewCalendar_CellClick(sysDataGridViewCalendar, new DataGridViewCellEventArgs(this.sysDataGridViewCalendar.CurrentCell.ColumnIndex + 1, this.sysDataGridViewCalendar.CurrentCell.RowIndex + 1));
                        break;
                    //"up": up arrow pressed (simulate selection)
                    case "up":
                        // "up" reports the row above; from row 0 this gives RowIndex -1, which
                        // CellClick treats as the header and ignores.
                        sysDataGridViewCalendar_CellClick(sysDataGridViewCalendar, new DataGridViewCellEventArgs(this.sysDataGridViewCalendar.CurrentCell.ColumnIndex - 1, this.sysDataGridViewCalendar.CurrentCell.RowIndex - 1));
                        break;

                    //"check": Set/Clear check SelectAll field
                    case "check":
                        {
                            // With no current cell, there is no row to toggle.
                            if (this.sysDataGridViewCalendar.CurrentCell == null)
                                break;
                            //Look for SelectAll, if it is checked then uncheck it, else the other way around.
                            if (!bool.Parse(this.sysDataGridViewCalendar[0, this.sysDataGridViewCalendar.CurrentCell.RowIndex].Value.ToString()))
                            {
                                // Column 0 was read as the "Select All" value. The new value goes
                                // into the cached source at the grid row index, so grid rows map
                                // one-to-one, in order, onto cached rows.
                                this.sysDataGridViewCalendar.m_dtCacheSource.Rows[this.sysDataGridViewCalendar.CurrentCell.RowIndex]["Select All"] = true;
                                //if all rows are checked, check the header checkbox without processing its change event.
                                if (this.sysDataGridViewCalendar.RowCount == this.sysDataGridViewCalendar.m_dtCacheSource.Select("[Select All] = true").Length)
                                {
                                    // Every row is now checked. For example, with 3 rows of which
                                    // 2 were already checked, Select returns 3, which equals
                                    // RowCount, so the header becomes Checked and listeners are
                                    // told true.
                                    if (this.m_CkBox.CheckState == CheckState.Unchecked || this.m_CkBox.CheckState == CheckState.Indeterminate)
                                    {
                                        // The rows are already all true, so the CheckedChanged
                                        // this state change raises must not rewrite them.
                                        this.ProcessChkedChange = false;
                                        this.m_CkBox.CheckState = CheckState.Checked;
                                        this.evt_TopCkBoxChecked?.Invoke(true); //select all mail items in 'Mail List panel'
                                    }
                                }
                                else if (this.m_CkBox.CheckState == CheckState.Checked || this.m_CkBox.CheckState == CheckState.Unchecked)                                   
                                {
                                    // This is a partial selection, so the header shows
                                    // Indeterminate; coming from Unchecked, listeners are first
                                    // told true.
                                    if (this.m_CkBox.CheckState == CheckState.Unchecked)
                                        this.evt_TopCkBoxChecked?.Invoke(true);

                                    this.ProcessChkedChange = false;
                                    this.m_CkBox.CheckState = CheckState.Indeterminate;
                                }

                            }
                            else
                            {
                                // This mirrors the checked path, writing false into the cached
                                // row.
                                this.sysDataGridViewCalendar.m_dtCacheSource.Rows[this.sysDataGridViewCalendar.CurrentCell.RowIndex]["Select All"] = false;
                                //if all rows are unchecked, uncheck the header checkbox without processing its change event.
                                if (this.sysDataGridViewCalendar.RowCount == this.sysDataGridViewCalendar.m_dtCacheSource.Select("[Select All] = false").Length)
                                {
                                    // Every row is now unchecked, so the header becomes Unchecked
                                    // and listeners are told false.
                                    if (this.m_CkBox.CheckState == CheckState.Checked || this.m_CkBox.CheckState == CheckState.Indeterminate)
                                    {
                                        this.ProcessChkedChange = false;
                                        this.m_CkBox.CheckState = CheckState.Unchecked;
                                        this.evt_TopCkBoxChecked?.Invoke(false); //deselect all mail items in 'Mail List panel'
                                    }
                                }
                                else if (this.m_CkBox.CheckState == CheckState.Checked || this.m_CkBox.CheckState == CheckState.Unchecked)
                                {
                                    // The flag is set only when coming from Unchecked, the one
                                    // case here where moving to Indeterminate flips Checked and
                                    // raises CheckedChanged; from Checked, Checked stays true and
                                    // no event fires.
                                    if (this.m_CkBox.CheckState == CheckState.Unchecked)
                                        this.ProcessChkedChange = false;
                                    this.m_CkBox.CheckState = CheckState.Indeterminate;
                                }
                            }
                            // The edit went to the cached source, not to grid cells, so the grid
                            // is repainted to show it.
                            sysDataGridViewCalendar.Refresh();
                            break;
                        }

                //"checkall": Set/Clear check all SelectAll field
                case "checkall":
                        {
                            // "checkall" cycles the header: Indeterminate goes to Checked, Checked
                            // goes to Unchecked, and Unchecked goes to Checked. When a change
                            // flips Checked, CheckedChanged rewrites every row to match.
                            if (this.m_CkBox.CheckState == CheckState.Indeterminate)
                                this.m_CkBox.CheckState = CheckState.Checked;
                            else if (this.m_CkBox.CheckState == CheckState.Checked)
                                this.m_CkBox.CheckState = CheckState.Unchecked;
                            else
                                this.m_CkBox.CheckState = CheckState.Checked;

                            // This reuses the header click handler so that listeners get
                            // evt_TopCkBoxChecked with the new state, as they would on a real
                            // click.
                            this.m_CkBox_MouseClick(this.m_CkBox, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));                                            
                            // From here on, selected cells are drawn black on white.
                            sysDataGridViewCalendar.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.White;
                            sysDataGridViewCalendar.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.Black;
                            break;
                        }
                    default:
                        // Keys without a handled mapping go to the base class; its result is not
                        // used.
                        base.ProcessCmdKey(ref msg, keyData);
                        break;
                }
            }
            catch (Exception) { }

            // This always returns false, so even handled shortcuts continue through normal key
            // processing; for example, the grid still moves its current cell on arrow keys.
            return false;
        }

        /// <summary>
        /// Clean up the grid contents when UI is not in use
        /// </summary>
        public void ClearCatchedGridValue()
        {
            // This clears the grid rows and the grid's source through ClearSysGridView and
            // disables the header checkbox; it leaves the export button as it is.
            try
            {
                if (this.sysDataGridViewCalendar.InvokeRequired)
                {
                    this.sysDataGridViewCalendar.Invoke(new m_Clear(ClearCatchedGridValue));
                    return;
                }

                //Clean rows for viewing later
                this.sysDataGridViewCalendar.Rows.Clear();
                this.sysDataGridViewCalendar.ClearSysGridView();//clear source

                if (this.m_CkBox != null)
                    m_CkBox.Enabled = false;
                
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "ClearCalendarViewUserCtrl", ex);
            }
        }

        /// <summary>
        /// Clear the contents of the Calendar grid
        /// </summary>
        public void ClearCalendarViewUserCtrl()
        {
            // This clears only the grid rows; the cached source used by the checkbox logic is
            // left, while the header checkbox and the export button are both disabled.
            try
            {
                if (this.sysDataGridViewCalendar.InvokeRequired)
                {
                    this.sysDataGridViewCalendar.Invoke(new m_Clear(ClearCalendarViewUserCtrl));
                    return;
                }

                //Clean rows for viewing later
                this.sysDataGridViewCalendar.Rows.Clear();

                //Disable header checkbox
                if (this.m_CkBox != null)
                    this.m_CkBox.Enabled = false;

                //Disable export button
                this.sysBtnExport.Enabled = false;
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "ClearCalendarViewUserCtrl", ex);
            }
        }
        /// <summary>
        /// This remembers the header value for the next RowsAdded, without touching the visible
        /// checkbox or raising any event.
        /// </summary>
        public void StoreCkBoxValue(bool p_Check)
        {
            try
            {
                this.CKBoxValue = p_Check;
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "CheckCkBox", ex);
            }
        }

        /// <summary>
        /// This function will invoke eGetCalendarObject event.
        /// </summary>
        /// <param name="sender">Grid view</param>
        /// <param name="e">Cell that was clicked</param>
        private void sysDataGridViewCalendar_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Clicks on the column header row arrive with RowIndex -1 and are ignored.
                if (e.RowIndex == -1)
                    return;
                // The "Tag" column carries the object handed to listeners; a null value raises
                // nothing, and a grid without a "Tag" column throws, which is logged.
                System.Object l_obj = this.sysDataGridViewCalendar.Rows[e.RowIndex].Cells["Tag"].Value;
                if (l_obj != null)
                    eGetCalendarObject?.Invoke(l_obj);
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "sysDataGridViewCalendar_CellClick", ex);
            }
        }

        /// <summary>
        /// This function is used to initialize the header check box
        /// </summary>
        /// <param name="sender">Control being loaded</param>
        /// <param name="e">N/A</param>
        private void CalendarsViewUserControl_Load(object sender, EventArgs e)
        {
            // This creates the header checkbox over the "Select All" column; CheckedChanged
            // rewrites row values and MouseClick informs listeners.
            try
            {
                // If the column is hidden, m_CkBox stays null; later uses either check for null or
                // end in a logged exception.
                if (!this.sysDataGridViewCalendar.Columns["Select All"].Visible)
                    return;

                //Initialize the checkbox
                m_CkBox = new CheckBox();
                // This is the header cell of column 0, which is taken to be the "Select All"
                // column, in grid coordinates.
                Rectangle rect = this.sysDataGridViewCalendar.GetCellDisplayRectangle(0, -1, true);

                //Adjust the location of the checkbox over the header
                m_CkBox.Size = new Size(16, 16);
                m_CkBox.BackColor = Color.Transparent;
                // This centers the 16x16 box. For example, in a 20x24 header, x = 10 - 8 + 1 = 3
                // and y = 12 - 8 = 4.
                Point point = new Point(rect.Width / 2 - m_CkBox.Width / 2 + 1, rect.Height / 2 - m_CkBox.Height / 2);
                m_CkBox.Location = point;

                //Connect the events
                m_CkBox.CheckedChanged += new EventHandler(this.m_CkBox_CheckedChanged);
                m_CkBox.MouseClick += new MouseEventHandler(this.m_CkBox_MouseClick);
                //Initially disable header checkbox
                this.sysDataGridViewCalendar.Controls.Add(this.m_CkBox);
                // The checkbox stays disabled until AssignDataTable receives a non-null table.
                this.m_CkBox.Enabled = false;

            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "CalendarsViewUserControl_Load", ex);
            }
        }

        private void m_CkBox_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                // An Indeterminate state is turned into Unchecked before reporting; that change
                // flips Checked, so CheckedChanged clears every row unless suppressed.
                if (this.m_CkBox.CheckState == CheckState.Indeterminate)
                    this.m_CkBox.CheckState = CheckState.Unchecked;

                // Listeners get the final Checked value, which is false for both Unchecked and the
                // converted Indeterminate state.
                this.evt_TopCkBoxChecked?.Invoke(m_CkBox.Checked);
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "m_CkBox_MouseClick", ex);
            }
        }

        /// <summary>
        /// This function is used to set the header checkbox value
        /// </summary>
        /// <param name="sender">Message sent by checkbox check changed event call</param>
        /// <param name="e">N/A</param>
        private void m_CkBox_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // This is a one-shot skip: the flag is consumed, so the next change is processed
                // normally.
                if (this.ProcessChkedChange == false)
                {
                    this.ProcessChkedChange = true;
                    return;
                }

                //Perform select all or deselect all action					
                if (this.m_CkBox.CheckState == CheckState.Checked)
                {
                    //Loop to set data table
                    if (this.sysDataGridViewCalendar.m_dtCacheSource != null)
                    {
                        // Checked marks every cached row, not just the visible ones.
                        for (int i = 0; i < this.sysDataGridViewCalendar.m_dtCacheSource.Rows.Count; i++)
                            this.sysDataGridViewCalendar.m_dtCacheSource.Rows[i]["Select All"] = true;
                    }
                }
                else
                {
                    //Loop to set data table
                    if (this.sysDataGridViewCalendar.m_dtCacheSource != null)
                    {
                        // Both Unchecked and Indeterminate reach this branch and clear every
                        // cached row.
                        for (int i = 0; i < this.sysDataGridViewCalendar.m_dtCacheSource.Rows.Count; i++)
                            this.sysDataGridViewCalendar.m_dtCacheSource.Rows[i]["Select All"] = false;
                    }
                }
                // The grid is repainted because only the cached source changed.
                this.sysDataGridViewCalendar.Refresh();

            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "m_CkBox_CheckedChanged", ex);
            }
        }

        /// <summary>
        /// This function is used to handle paiting of header of the grid view
        /// </summary>
        /// <param name="sender">Grid view fired paint event</param>
        /// <param name="e">Object of DataGridViewCellPaintedEventArgs class</param>
        private void sysDataGridViewCalendar_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            try
            {
                if (this.sysDataGridViewCalendar != null)
                {
                    //Paint header of grid view
                    if (e.RowIndex == -1 && m_DataTable.Columns[e.ColumnIndex].DataType == typeof(System.Drawing.Bitmap))
                    {
                        // For header cells of Bitmap columns, this draws the Image stored in the
                        // column's "Image" extended property, stretched to the cell, and marks the
                        // event handled so the default header painting is skipped. A missing or
                        // non-Image value throws and is logged.
                        e.Graphics.DrawImage((Image)m_DataTable.Columns[e.ColumnIndex].ExtendedProperties["Image"], e.CellBounds);
                        e.Handled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "sysDataGridViewCalendar_CellPainting", ex);
            }
        }


        private void sysDataGridViewCalendar_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            
        }

        /// <summary>
        /// This function is used to add a grid view row
        /// </summary>
        /// <param name="sender">N/A</param>
        /// <param name="e">Object of DataGridViewRowsAddedEventArgs class</param>
        private void sysDataGridViewCalendar_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            // Any added row enables export. A batch of more than one row recomputes the header
            // from the cached source; a single row is set to the remembered CKBoxValue.
            try
            {
                //Enable export button
                this.sysBtnExport.Enabled = true;
                //Start checking
                if (e.RowCount > 1)
                {
                    // The empty catch below swallows the failures here, for example when m_CkBox
                    // is null.
                    try
                    {
                        //Mark All header http://msdn.microsoft.com/en-us/library/ff928845.aspx
                        if (this.CKBoxValue)
                        {
                            //previously all rows are checked =>row headercell will be always check.
                            if (this.sysDataGridViewCalendar.RowCount == this.sysDataGridViewCalendar.m_dtCacheSource.Select("[Select All] = true").Length)
                            {
                                // If this flips Checked, CheckedChanged already fires; the direct
                                // call below then runs the handler again, and both passes set
                                // every row to true.
                                this.m_CkBox.CheckState = CheckState.Checked;
                                this.m_CkBox_CheckedChanged(sender, e);//up to up level filters
                            }
                            else
                            {
                                // Some rows are unchecked, so the header goes to Indeterminate,
                                // and the flag absorbs a CheckedChanged if one is raised.
                                this.ProcessChkedChange = false;
                                this.m_CkBox.CheckState = CheckState.Indeterminate;
                            }
                        }
                        else
                        {
                            // Coming from Checked or Indeterminate, this flips Checked and raises
                            // CheckedChanged, which, unless suppressed, sets every cached row to
                            // false.
                            this.m_CkBox.CheckState = CheckState.Unchecked;
                            if (this.sysDataGridViewCalendar.RowCount == this.sysDataGridViewCalendar.m_dtCacheSource.Select("[Select All] = false").Length)
                                this.m_CkBox_CheckedChanged(sender, e);
                        }
                    }
                    catch { }
                }
                else
                {
                    try
                    {
                        // Setting Checked to true from Unchecked raises CheckedChanged, which sets
                        // every cached row to true; the next two lines repeat the same state
                        // explicitly.
                        this.m_CkBox.Checked = this.CKBoxValue;
                        if (this.CKBoxValue) this.m_CkBox.CheckState = CheckState.Checked;
                        else this.m_CkBox.CheckState = CheckState.Unchecked;

                        // The new row takes the remembered value; the cached source is indexed by
                        // grid row index.
                        this.sysDataGridViewCalendar.m_dtCacheSource.Rows[e.RowIndex]["Select All"] = this.CKBoxValue;
                    }
                    catch { }
                }

                //select first row
                if (e.RowIndex == 0)
                {
                    // When the batch starts at row 0, that row is reported as if clicked; the
                    // column index 1 is not used by CellClick.
                    DataGridViewCellEventArgs l_evCell = new DataGridViewCellEventArgs(1, (int)e.RowIndex);
                    sysDataGridViewCalendar_CellClick(sender, l_evCell);
                }
                // mark the deleted entry as red
                this.mark_deleted_item_red(e);
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "sysDataGridViewCalendar_RowsAdded", ex);
            }
        }

        /// <summary>
        /// This paints every cell of a newly added row red when its cached "Deleted" value is true.
        /// </summary>
        private void mark_deleted_item_red(DataGridViewRowsAddedEventArgs e)
        {
            string func_name = "mark_deleted_item_red";
            try
            {
                // This covers exactly the added range; for example, RowIndex 5 and RowCount 3
                // visit rows 5, 6 and 7.
                for (int i = e.RowIndex; i < e.RowIndex + e.RowCount; i++)
                {
                    // A "Deleted" value that is not a bool, such as DBNull, throws, which is
                    // logged, and the rest of the batch is not coloured.
                    if ((bool)this.sysDataGridViewCalendar.m_dtCacheSource.Rows[i]["Deleted"] == true)
                    {
                        foreach (DataGridViewCell cell in this.sysDataGridViewCalendar.Rows[i].Cells)
                        {
                            cell.Style.ForeColor = Color.Red;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, func_name, ex);
            }
        } //function mark_deleted_item_red ends here
        /// <summary>
        /// This function is used to handle mouse click event of grid view
        /// </summary>
        /// <param name="sender">Message sent owner grid view</param>
        /// <param name="e">Mouse event args object</param>
        private void sysDataGridViewCalendar_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                //Disable export button
                this.sysBtnExport.Enabled = false;
                this.m_bIsExportSelected = false;
                // HitTest gives -1 for the header row and for empty space, so those clicks leave
                // export disabled and do nothing more.
                this.RowIndex = this.sysDataGridViewCalendar.HitTest(e.X, e.Y).RowIndex;
                if (this.RowIndex < 0)
                    return;

                this.ColumnIndex = this.sysDataGridViewCalendar.HitTest(e.X, e.Y).ColumnIndex;
                if (this.RowIndex >= 0)
                    this.sysBtnExport.Enabled = true;    //Enable export button.

                if (e.Button == System.Windows.Forms.MouseButtons.Right) //Activate right click event for grid.
                {	//Deselect all selected rows & select only right clicked entry
                    // Only the first selected row is deselected; with no selected row this throws,
                    // which is logged, and no right-click event is raised.
                    this.sysDataGridViewCalendar.SelectedRows[0].Selected = false;
                    this.sysDataGridViewCalendar.Rows[this.RowIndex].Selected = true;
                    // Listeners get the right-clicked row's "Tag" value and the hit position.
                    this.evt_RightClick?.Invoke(this.sysDataGridViewCalendar["Tag", this.RowIndex].Value, RowIndex, ColumnIndex);
                }
                else if (e.Button == MouseButtons.Left)
                {
                    // A left click in the "Select All" column re-syncs the header from the clicked
                    // row's value as it stands when MouseClick fires, following the same rules as
                    // the "check" shortcut.
                    if (ColumnIndex == this.sysDataGridViewCalendar.Columns["Select All"].Index)
                    {   //Update the header checkbox according to the clicked row's check state
                        if (Convert.ToBoolean(this.sysDataGridViewCalendar[ColumnIndex, RowIndex].Value) == true)
                        {
                            // The header becomes Checked only when the cached true count equals
                            // RowCount.
                            if (this.sysDataGridViewCalendar.RowCount == this.sysDataGridViewCalendar.m_dtCacheSource.Select("[Select All] = true").Length)
                            {
                                if (this.m_CkBox.CheckState == CheckState.Unchecked || (this.m_CkBox.CheckState == CheckState.Indeterminate))
                                {
                                    this.ProcessChkedChange = false;
                                    this.m_CkBox.CheckState = CheckState.Checked;
                                    this.evt_TopCkBoxChecked(true); //select all mail items in 'Calendar List panel'
                                }
                            }

                            else if (this.m_CkBox.CheckState == CheckState.Checked || this.m_CkBox.CheckState == CheckState.Unchecked)
                            {
                                if (this.m_CkBox.CheckState == CheckState.Unchecked)
                                    this.evt_TopCkBoxChecked(true);

                                // This is a partial selection; the flag covers the CheckedChanged
                                // raised when the state comes from Unchecked.
                                this.ProcessChkedChange = false;
                                this.m_CkBox.CheckState = CheckState.Indeterminate;
                            }
                        }
                        else if (Convert.ToBoolean(this.sysDataGridViewCalendar[ColumnIndex, RowIndex].Value) == false)
                        {
                            // All rows are false, so the header goes to Unchecked and listeners
                            // are told false.
                            if (this.sysDataGridViewCalendar.RowCount == this.sysDataGridViewCalendar.m_dtCacheSource.Select("[Select All] = false").Length)
                            {
                                if (this.m_CkBox.CheckState == CheckState.Checked || (this.m_CkBox.CheckState == CheckState.Indeterminate))
                                {
                                    this.ProcessChkedChange = false;
                                    this.m_CkBox.CheckState = CheckState.Unchecked;
                                    this.evt_TopCkBoxChecked(false); //deselect all mail items in 'Mail List panel'
                                }
                            }
                            else if (this.m_CkBox.CheckState == CheckState.Checked || this.m_CkBox.CheckState == CheckState.Unchecked)
                            {
                                // As in the shortcut path, only the move from Unchecked raises
                                // CheckedChanged, so only that case sets the flag.
                                if (this.m_CkBox.CheckState == CheckState.Unchecked)
                                    this.ProcessChkedChange = false;
                                this.m_CkBox.CheckState = CheckState.Indeterminate;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "sysDataGridViewCalendar_MouseClick", ex);
            }
        }

        private void sysDataGridViewCalendar_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                // A header click, for example a sort click, reports whatever row is now first;
                // with no rows, Rows[0] throws and the error is logged.
                System.Object l_obj = this.sysDataGridViewCalendar.Rows[0].Cells["Tag"].Value;
                if (l_obj != null)
                    eGetCalendarObject?.Invoke(l_obj);
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "sysDataGridViewCalendar_ColumnHeaderMouseClick", ex);
            }
        }

        /// <summary>
        /// This disposes the column-definition table handed in by the constructor's caller, and the
        /// grid.
        /// </summary>
        protected void DisposeMembers()
        {
            try
            {
                //Deallocate table object
                if(this.m_DataTable != null)
                    this.m_DataTable.Dispose();

                //Dispose Grid View
                if(this.sysDataGridViewCalendar != null)
                    this.sysDataGridViewCalendar.Dispose();
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "  DisposeMembers", ex);
            }
        }

        private void sysBtnExport_Click(object sender, EventArgs e)
        {
            string strFuncName = "sysBtnExport_Click";
            try
            {
                // This uses the row and column from the last mouse click on a data row, or 0 and 0
                // if there has been none; a row index beyond the current rows throws and is
                // logged.
                this.eve_del_Export_From_Grid?.Invoke(this.sysDataGridViewCalendar["Tag", this.RowIndex].Value, this.RowIndex, this.ColumnIndex);
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, strFuncName, ex);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            //CleanUp Dispose
            try
            {
                // This runs whatever the value of disposing, before the base class disposes the
                // control.
                this.DisposeMembers();
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "  Dispose", ex);
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// This lays out a two-row table, 8% and 92%: a header strip with an icon, the section
        /// label and the export button above a read-only, full-row-select, virtual-mode grid. It
        /// also wires the grid and Load handlers that the rest of the class relies on.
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
            this.sysDataGridViewCalendar = new GalneVan.Tools.SysDataGridView.SysDataGridView();
            this.tableLayoutPanel_Main.SuspendLayout();
            this.panel_Section.SuspendLayout();
            this.sysTableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_SectionIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sysDataGridViewCalendar)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel_Main
            // 
            this.tableLayoutPanel_Main.ColumnCount = 1;
            this.tableLayoutPanel_Main.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel_Main.Controls.Add(this.panel_Section, 0, 0);
            this.tableLayoutPanel_Main.Controls.Add(this.sysDataGridViewCalendar, 0, 1);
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
            this.panel_Section.TabIndex = 2;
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
            // label_SectionName
            // 
            this.label_SectionName.AutoSize = true;
            this.label_SectionName.Dock = System.Windows.Forms.DockStyle.Left;
            this.label_SectionName.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_SectionName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(61)))), ((int)(((byte)(80)))), ((int)(((byte)(138)))));
            this.label_SectionName.Location = new System.Drawing.Point(23, 0);
            this.label_SectionName.Name = "label_SectionName";
            this.label_SectionName.Size = new System.Drawing.Size(78, 30);
            this.label_SectionName.TabIndex = 1;
            this.label_SectionName.Text = "Calendar";
            this.label_SectionName.UseMnemonic = false;
            // 
            // pictureBox_SectionIcon
            // 
            this.pictureBox_SectionIcon.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox_SectionIcon.Image = global::GalneVan.Widgets.BriroNex.Properties.Resources.calendar;
            this.pictureBox_SectionIcon.Location = new System.Drawing.Point(0, 0);
            this.pictureBox_SectionIcon.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox_SectionIcon.Name = "pictureBox_SectionIcon";
            this.pictureBox_SectionIcon.Size = new System.Drawing.Size(20, 30);
            this.pictureBox_SectionIcon.TabIndex = 0;
            this.pictureBox_SectionIcon.TabStop = false;
            // 
            // sysDataGridViewCalendar
            // 
            this.sysDataGridViewCalendar.AllowSort = true;
            this.sysDataGridViewCalendar.AllowToolTipText = true;
            this.sysDataGridViewCalendar.AllowUserToAddRows = false;
            this.sysDataGridViewCalendar.AllowUserToDeleteRows = false;
            this.sysDataGridViewCalendar.AllowUserToResizeRows = false;
            this.sysDataGridViewCalendar.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.sysDataGridViewCalendar.BackgroundColor = System.Drawing.Color.White;
            this.sysDataGridViewCalendar.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.sysDataGridViewCalendar.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(234)))), ((int)(((byte)(253)))));
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.sysDataGridViewCalendar.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.sysDataGridViewCalendar.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.sysDataGridViewCalendar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysDataGridViewCalendar.EnableHeadersVisualStyles = false;
            this.sysDataGridViewCalendar.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(218)))), ((int)(((byte)(255)))));
            this.sysDataGridViewCalendar.Location = new System.Drawing.Point(0, 30);
            this.sysDataGridViewCalendar.Margin = new System.Windows.Forms.Padding(0);
            this.sysDataGridViewCalendar.Name = "sysDataGridViewCalendar";
            this.sysDataGridViewCalendar.PagingSize = 0;
            this.sysDataGridViewCalendar.ReadOnly = true;
            this.sysDataGridViewCalendar.RowHeadersVisible = false;
            this.sysDataGridViewCalendar.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.sysDataGridViewCalendar.Size = new System.Drawing.Size(448, 347);
            this.sysDataGridViewCalendar.TabIndex = 1;
            this.sysDataGridViewCalendar.VirtualMode = true;
            this.sysDataGridViewCalendar.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.sysDataGridViewCalendar_CellClick);
            this.sysDataGridViewCalendar.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.sysDataGridViewCalendar_CellPainting);
            this.sysDataGridViewCalendar.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.sysDataGridViewCalendar_ColumnHeaderMouseClick);
            this.sysDataGridViewCalendar.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.sysDataGridViewCalendar_RowEnter);
            this.sysDataGridViewCalendar.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.sysDataGridViewCalendar_RowsAdded);
            this.sysDataGridViewCalendar.MouseClick += new System.Windows.Forms.MouseEventHandler(this.sysDataGridViewCalendar_MouseClick);
            // 
            // CalendarsViewUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel_Main);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "CalendarsViewUserControl";
            this.Size = new System.Drawing.Size(448, 377);
            this.Load += new System.EventHandler(this.CalendarsViewUserControl_Load);
            this.tableLayoutPanel_Main.ResumeLayout(false);
            this.panel_Section.ResumeLayout(false);
            this.sysTableLayoutPanel1.ResumeLayout(false);
            this.sysTableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_SectionIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sysDataGridViewCalendar)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
