/*
 * Shows notes in a virtual-mode grid whose columns are built from a column-description DataTable,
 * with a header check box laid over the "Select All" column for choosing rows. Data arrives
 * through AssignDataTable and is removed by the two clear methods; calls from other threads are
 * re-run on the grid's thread through Invoke. The grid's m_dtCacheSource holds each row's "Select
 * All" value, and mouse clicks, the "check" shortcut and RowsAdded count those values to set the
 * header box to checked, unchecked or indeterminate. The ProcessChkedChange flag lets that code
 * change the header state without m_CkBox_CheckedChanged rewriting every row. Events pass a row's
 * "Tag" value out to listeners for display, right-click and export.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using GalneVan.Tools.SysDataGridView;
using GalneVan.Tools.SysMVPCommon;

namespace GalneVan.Widgets.BriroNex
{
    public partial class NotesViewUserControl : MVPUserControlView
    {
        /// <summary>
        /// The handler receives the "Tag" cell value of a row; it is raised by CellClick, by the up
        /// and down shortcuts, by the first added row and by header clicks.
        /// </summary>
        public delegate void GetNoteObject(object p_NotesObj); //delegate declaration for getting note object
        /// <summary>
        /// Receives the Tag value and the row and column indexes last recorded by
        /// sysDataGridViewNotes_MouseClick; it is raised from the export button.
        /// </summary>
        public delegate void del_Export_From_Grid(object p_NoteId, int RowIndex, int ColumnIndex);
        /// <summary>
        /// The first argument is the Tag value of the right-clicked row, followed by that row's
        /// hit-test row and column indexes.
        /// </summary>
        public delegate void del_RightClick(object p_MailId, int RowIndex, int ColumnIndex);
        /// <summary>
        /// The argument is the resulting header state; true is also sent when the first single row
        /// gets checked while the header was unchecked.
        /// </summary>
        public delegate void del_TopCkBoxChecked(bool p_Checked);

        /// <summary>
        /// Used as the class label in every LogError call, including the one in the designer's
        /// Dispose.
        /// </summary>
        private const string CLASS_NAME = "NotesViewUserControl";

        /// <summary>
        /// Header check box, created in Load only when the "Select All" column is visible.
        /// AssignDataTable and the clear methods test it for null before use.
        /// </summary>
        CheckBox m_CkBox;
        /// <summary>
        /// Remembered header state, set by CheckCkBox and StoreCkBoxValue; RowsAdded applies it to
        /// rows as they arrive.
        /// </summary>
        bool CKBoxValue = false;
        /// <summary>
        /// One-shot suppression flag: when false, the next m_CkBox_CheckedChanged sets it back to
        /// true and returns without touching the rows. It is cleared before the header is changed
        /// to mirror row values, so rows checked one by one keep their values. Checked stays true
        /// for Indeterminate, so going from Checked to Indeterminate raises no CheckedChanged, and
        /// a flag cleared then is only used up by a later change.
        /// </summary>
        bool ProcessChkedChange = true;
        /// <summary>
        /// Column-description table from the constructor; CellPainting reads its column types and
        /// "Image" property, and DisposeMembers disposes it. It stays null with the parameterless
        /// constructor.
        /// </summary>
        DataTable m_DataTable = null;
        /// <summary>
        /// Its shortcut dictionary is reloaded from ResourceFetcher on every key press.
        /// </summary>
        Common m_objCommon = new Common();

        public bool HeaderCheckDisable = false;
        public bool HeaderCheckboxVal;


        /// <summary>
        /// Row and column of the last grid click on a row, read by the export button; both stay 0
        /// until the first such click.
        /// </summary>
        int RowIndex = 0;
        int ColumnIndex = 0;
        bool m_bIsExportSelected = false;
        public event GetNoteObject eGetNoteObject; //event declaration for getting note object

        #region Export Tasks

        /// <summary>
        /// Raised when the header box state changes through its own click, the check shortcuts or a
        /// click in the "Select All" column.
        /// </summary>
        public event del_TopCkBoxChecked evt_TopCkBoxChecked;

        public event del_RightClick evt_RightClick;
        public event del_Export_From_Grid eve_del_Export_From_Grid;

        #endregion Export Tasks

        /// <summary>
        /// Adds no grid columns, so Load's lookup of the "Select All" column throws and is logged,
        /// and no header box is created.
        /// </summary>
        public NotesViewUserControl()
        {
            ResourceFetcher.LocalManager.Add ();

            InitializeComponent();
        }

        /// <summary>
        /// Builds one grid column per DataColumn, in order: Boolean becomes a check box column,
        /// Image or Bitmap becomes an image column, and anything else becomes a text column. Grid
        /// column names equal the data column names, so cells such as "Tag" and "Select All" can be
        /// reached by name.
        /// </summary>
        public NotesViewUserControl(DataTable p_ColsDataTable)
        {
            ResourceFetcher.LocalManager.Add ();
            InitializeComponent(); //Initializes all the instance level components

            // Export stays disabled until rows are added or a row is clicked.
            this.sysBtnExport.Enabled = false;


            // CellPainting indexes this table's Columns by grid column index, which works because
            // exactly one grid column is added for each data column, in the same order.
            m_DataTable = p_ColsDataTable;
            DataGridViewColumn t_DataGridViewColumn = null;
            foreach (DataColumn t_DataColumn in p_ColsDataTable.Columns)
            {
                if (t_DataColumn.DataType == typeof(System.Boolean))
                    t_DataGridViewColumn = new DataGridViewCheckBoxColumn();
                else if (t_DataColumn.DataType == typeof(System.Drawing.Image) || t_DataColumn.DataType == typeof(System.Drawing.Bitmap))
                {
                    t_DataGridViewColumn = new DataGridViewImageColumn();
                    // A null NullValue makes empty image cells draw nothing instead of the image
                    // column's default placeholder glyph.
                    t_DataGridViewColumn.DefaultCellStyle.NullValue = null;
                }
                else
                    t_DataGridViewColumn = new DataGridViewTextBoxColumn();

                // The "Select All" column and Bitmap columns become fixed, centered, 20-pixel
                // columns with blank header text; Bitmap headers get their picture from
                // CellPainting.
                if (t_DataColumn.ColumnName == "Select All" || t_DataColumn.DataType == typeof(System.Drawing.Bitmap))
                {
                    t_DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                    t_DataGridViewColumn.Name = t_DataColumn.ColumnName;
                    t_DataGridViewColumn.HeaderText = "";
                    t_DataGridViewColumn.Width = 20;
                    t_DataGridViewColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    t_DataGridViewColumn.Resizable = DataGridViewTriState.False;
                }
                else
                    t_DataGridViewColumn.Name = t_DataColumn.ColumnName;

                // Convert.ToBoolean returns false for a missing (null) property, so a column is
                // hidden only when its "Hidden" extended property is set true.
                if (Convert.ToBoolean(t_DataColumn.ExtendedProperties["Hidden"]))
                    t_DataGridViewColumn.Visible = false;

                this.sysDataGridViewNotes.Columns.Add(t_DataGridViewColumn);    //Adding the Notes columns to datagridview
            }
        }



        /// <summary>
        /// These delegates let the data methods call themselves again on the grid's thread through
        /// Invoke.
        /// </summary>
        private delegate void m_AssignDataTable(System.Data.DataTable p_Dt); //MultiThread Method
        private delegate void m_Clear();// MultiThread Method
        private delegate void m_Refresh();// MultiThread Method

        /// <summary>
        /// Passes the table to the grid's virtual data source, then enables the header box when the
        /// table is not null and the box exists.
        /// </summary>
        public void AssignDataTable(System.Data.DataTable p_DataTable)
        {
            try
            {
                #region MultiThreading

                // Off the UI thread, the method calls itself through Invoke, which blocks until
                // the UI thread has run the body, and then returns.
                if (this.sysDataGridViewNotes.InvokeRequired)
                {
                    this.sysDataGridViewNotes.Invoke(new m_AssignDataTable(AssignDataTable), new object[] { p_DataTable });
                    return;
                }
                #endregion
                // A null table is still handed to the grid; in that case the header box is left as
                // it is.
                sysDataGridViewNotes.SetVirtualDataSource(p_DataTable);
                if (p_DataTable != null)
                    if (m_CkBox != null)
                        m_CkBox.Enabled = true;
            }
            catch (Exception e)
            {
                MainUserControl.LogError(CLASS_NAME, "AssignDataTable", e);
            }
        }

        /// <summary>
        /// Runs the grid's UpdateSysGridView on the UI thread, marshalled the same way as
        /// AssignDataTable; failures are logged under "Refresh".
        /// </summary>
        public void UpdateNotesViewUserCtrl()
        {
            try
            {
                if (this.sysDataGridViewNotes.InvokeRequired)
                {
                    this.sysDataGridViewNotes.Invoke(new m_Refresh(UpdateNotesViewUserCtrl));
                    return;
                }
                sysDataGridViewNotes.UpdateSysGridView();
            }
            catch (Exception e)
            {
                MainUserControl.LogError(CLASS_NAME, "Refresh", e);
            }
        }

        /// <summary>
        /// Stores the value for later RowsAdded calls and sets the header box. If this flips
        /// Checked while ProcessChkedChange is true, m_CkBox_CheckedChanged writes the value into
        /// every cached row. There is no Invoke here, so callers must be on the UI thread.
        /// </summary>
        public void CheckCkBox(bool p_Check)
        {
            try
            {
                CKBoxValue = p_Check;
                m_CkBox.Checked = p_Check;
            }
            catch (Exception e)
            {
                MainUserControl.LogError(CLASS_NAME, "CheckCkBox", e);
            }
        }

        /// <summary>
        /// Replaces the header label text, which starts as "Notes"; UseMnemonic is off, so an
        /// ampersand shows literally.
        /// </summary>
        public void UpdateCurrentFolderName(string p_folderName)
        {
            try
            {
                this.label_SectionName.Text = p_folderName;
            }
            catch (Exception e)
            {
                MainUserControl.LogError(CLASS_NAME, "UpdateCurrentFolderName", e);
            }
        }

        /// <summary>
        /// Clears grid rows, calls the grid's ClearSysGridView and disables the header box. Unlike
        /// ClearNotesViewUserCtrl, it leaves the export button as it is.
        /// </summary>
        public void ClearCatchedGridValue()
        {
            try
            {
                if (this.sysDataGridViewNotes.InvokeRequired)
                {
                    this.sysDataGridViewNotes.Invoke(new m_Clear(ClearCatchedGridValue));
                    return;
                }
                this.sysDataGridViewNotes.Rows.Clear();
                sysDataGridViewNotes.ClearSysGridView();
                if (m_CkBox != null) m_CkBox.Enabled = false;
            }
            catch (Exception e)
            {
                MainUserControl.LogError(CLASS_NAME, "ClearNotesViewUserCtrl", e);
            }
        }

        /// <summary>
        /// Maps the key code to an action name through the shortcut dictionary and runs that
        /// action. It returns false in every case, so the key goes on to normal processing even
        /// when an action ran. Exceptions are swallowed without logging, for example when there is
        /// no current cell.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {

            // Reloaded on each key, so changes to ResourceFetcher's dictionary take effect at
            // once.
            m_objCommon.m_strShortcutKeys = ResourceFetcher.LocalManager.m_dictShortcutKeys;

            string t_val = "";
            try
            {
                // A key without an entry leaves t_val as it was, which matches no action case.
                if (m_objCommon.m_strShortcutKeys.ContainsKey((int)keyData))
                {
                    m_objCommon.m_strShortcutKeys.TryGetValue((int)keyData, out t_val);
                }

                switch (t_val)
                {
                    case "down":
                        // CellClick reads only the row index, so this publishes the note of the
                        // row below without moving the current cell. Example: current row 3
                        // delivers row 4's Tag. Past the last row the indexer throws and the
                        // exception is swallowed.
                        sysDataGridViewNotes_CellClick(sysDataGridViewNotes, new DataGridViewCellEventArgs(sysDataGridViewNotes.CurrentCell.ColumnIndex + 1, sysDataGridViewNotes.CurrentCell.RowIndex + 1));
                        break;

                    case "up":
                        // From row 0 the row index becomes -1, which CellClick treats as the
                        // header and ignores.
                        sysDataGridViewNotes_CellClick(sysDataGridViewNotes, new DataGridViewCellEventArgs(sysDataGridViewNotes.CurrentCell.ColumnIndex - 1, sysDataGridViewNotes.CurrentCell.RowIndex - 1));
                        break;

                    // Flips the current row's "Select All" value in the cache, whose rows are
                    // addressed by grid row index. Column 0 is read as that value, so "Select All"
                    // must be the first column.
                    case "check":
                        if (sysDataGridViewNotes.CurrentCell != null)
                        {
                            if (bool.Parse(sysDataGridViewNotes[0, sysDataGridViewNotes.CurrentCell.RowIndex].Value.ToString()) == false)
                            {
                                sysDataGridViewNotes.m_dtCacheSource.Rows[sysDataGridViewNotes.CurrentCell.RowIndex]["Select All"] = true;
                                // Example: with 5 rows, checking the fifth makes 5 true rows equal
                                // RowCount, so the header becomes Checked and listeners get true.
                                if (sysDataGridViewNotes.RowCount == sysDataGridViewNotes.m_dtCacheSource.Select("[Select All] = true").Count())
                                {
                                    if (m_CkBox.CheckState == CheckState.Unchecked || m_CkBox.CheckState == CheckState.Indeterminate)
                                    {
                                        ProcessChkedChange = false;
                                        m_CkBox.CheckState = CheckState.Checked;
                                        if (evt_TopCkBoxChecked != null)
                                            this.evt_TopCkBoxChecked(true);
                                    }
                                }
                                else
                                {
                                    // Partial selection sets the header to Indeterminate;
                                    // listeners get true only when leaving Unchecked, that is, on
                                    // the first checked row.
                                    if (m_CkBox.CheckState == CheckState.Checked || m_CkBox.CheckState == CheckState.Unchecked)
                                    {
                                        if (m_CkBox.CheckState == CheckState.Unchecked)
                                            if (evt_TopCkBoxChecked != null)
                                                this.evt_TopCkBoxChecked(true);

                                        ProcessChkedChange = false;
                                        m_CkBox.CheckState = CheckState.Indeterminate;
                                    }
                                }
                            }
                            else
                            {
                                // Unchecking mirrors the branch above: once no row is checked, the
                                // header becomes Unchecked and listeners get false.
                                sysDataGridViewNotes.m_dtCacheSource.Rows[sysDataGridViewNotes.CurrentCell.RowIndex]["Select All"] = false;
                                if (sysDataGridViewNotes.RowCount == sysDataGridViewNotes.m_dtCacheSource.Select("[Select All] = false").Count())
                                {
                                    if (m_CkBox.CheckState == CheckState.Checked || m_CkBox.CheckState == CheckState.Indeterminate)
                                    {
                                        ProcessChkedChange = false;
                                        m_CkBox.CheckState = CheckState.Unchecked;
                                        evt_TopCkBoxChecked(false);
                                    }
                                }
                                else
                                {
                                    // Unchecked to Indeterminate flips Checked from false to true
                                    // and raises CheckedChanged, so the flag is cleared to skip
                                    // it. Checked to Indeterminate raises nothing, so the flag is
                                    // left alone.
                                    if (m_CkBox.CheckState == CheckState.Checked || m_CkBox.CheckState == CheckState.Unchecked)
                                    {
                                        if (m_CkBox.CheckState == CheckState.Unchecked)
                                            ProcessChkedChange = false;
                                        m_CkBox.CheckState = CheckState.Indeterminate;
                                    }
                                }

                            }

                            // Repaints the virtual cells from the changed cache.
                            sysDataGridViewNotes.Refresh();
                        }
                        break;

                    // Cycles the header: Indeterminate or Unchecked become Checked, and Checked
                    // becomes Unchecked. Because the flag is normally true here, a flip of Checked
                    // lets m_CkBox_CheckedChanged rewrite every row.
                    case "checkall":
                        if (m_CkBox.CheckState == CheckState.Indeterminate)
                            m_CkBox.CheckState = CheckState.Checked;
                        else if (m_CkBox.CheckState == CheckState.Unchecked)
                            m_CkBox.CheckState = CheckState.Checked;
                        else
                            m_CkBox.CheckState = CheckState.Unchecked;

                        // The fake click raises evt_TopCkBoxChecked with the new state, as a real
                        // click on the header box would.
                        m_CkBox_MouseClick(m_CkBox, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));

                        // Selected rows stop standing out after a check-all; nothing in this class
                        // restores these colours.
                        sysDataGridViewNotes.DefaultCellStyle.SelectionBackColor = Color.White;
                        sysDataGridViewNotes.DefaultCellStyle.SelectionForeColor = Color.Black;

                        break;

                    default:
                        // The base result is ignored, since the method returns false anyway.
                        base.ProcessCmdKey(ref msg, keyData);
                        break;
                }
            }
            catch (System.Exception) {}
            return false;
        }

        /// <summary>
        /// Clears grid rows and disables the header box and export button on the UI thread. It does
        /// not call ClearSysGridView, which ClearCatchedGridValue does.
        /// </summary>
        public void ClearNotesViewUserCtrl()
        {
            try
            {
                if (this.sysDataGridViewNotes.InvokeRequired)
                {
                    this.sysDataGridViewNotes.Invoke(new m_Clear(ClearNotesViewUserCtrl));
                    return;
                }
                this.sysDataGridViewNotes.Rows.Clear();
                if (m_CkBox != null) m_CkBox.Enabled = false;
                this.sysBtnExport.Enabled = false;
            }
            catch (Exception e)
            {
                MainUserControl.LogError(CLASS_NAME, "ClearNotesViewUserCtrl", e);
            }
        }

        /// <summary>
        /// Only records the value, without changing the header box; RowsAdded applies it later.
        /// Failures are logged under "CheckCkBox".
        /// </summary>
        public void StoreCkBoxValue(bool p_Check)
        {
            try
            {
                CKBoxValue = p_Check;
            }
            catch (Exception e)
            {
                MainUserControl.LogError(CLASS_NAME, "CheckCkBox", e);
            }
        }

        /// <summary>
        /// Publishes the clicked row's Tag through eGetNoteObject; the header row (-1) is ignored.
        /// Shortcut keys, RowsAdded and header clicks also call it, and out-of-range rows throw and
        /// are logged.
        /// </summary>
        private void sysDataGridViewNotes_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.RowIndex == -1)
                    return;

                object NoteObj = this.sysDataGridViewNotes.Rows[e.RowIndex].Cells["Tag"].Value;
                if (NoteObj != null && this.eGetNoteObject != null)
                    this.eGetNoteObject(NoteObj);
            }
            catch (Exception e1)
            {
                MainUserControl.LogError(CLASS_NAME, "sysDataGridViewNotes_CellClick", e1);
            }
        }

        /// <summary>
        /// Places the header box, disabled until AssignDataTable supplies data, as a child of the
        /// grid, centered in the header cell of column 0. Example: a 20-by-23 header gives x = 10 -
        /// 8 + 1 = 3 and y = 11 - 8 = 3.
        /// </summary>
        private void NotesViewUserControl_Load(object sender, EventArgs e)
        {
            try
            {
                if (!sysDataGridViewNotes.Columns["Select All"].Visible) return;
                m_CkBox = new CheckBox();
                Rectangle rect = sysDataGridViewNotes.GetCellDisplayRectangle(0, -1, true);
                m_CkBox.Size = new Size(16, 16);
                m_CkBox.BackColor = System.Drawing.Color.Transparent;
                Point point = new System.Drawing.Point(rect.Width / 2 - m_CkBox.Width / 2 + 1, rect.Height / 2 - m_CkBox.Height / 2);
                m_CkBox.Location = point;
                m_CkBox.CheckedChanged += new System.EventHandler(this.m_CkBox_CheckedChanged);
                m_CkBox.MouseClick += new System.Windows.Forms.MouseEventHandler(this.m_CkBox_MouseClick);
                this.sysDataGridViewNotes.Controls.Add(m_CkBox);
                m_CkBox.Enabled = false;
            }
            catch (Exception e1)
            {
                MainUserControl.LogError(CLASS_NAME, "JournalsViewUserControl_Load", e1);
            }
        }
        /// <summary>
        /// By the time this runs, the click has already changed the state; a state still
        /// Indeterminate is forced to Unchecked so listeners get a definite value. The "checkall"
        /// shortcut also calls this directly.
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
            catch (Exception e1)
            {
                MainUserControl.LogError(CLASS_NAME, "m_CkBox_MouseClick", e1);
            }
        }
        /// <summary>
        /// Unless suppressed by the flag, a Checked state sets "Select All" true in every cached
        /// row and any other state sets them all false, then the grid is repainted. Example: a
        /// 40-row cache with the header clicked to Checked gets all 40 rows true. RowsAdded also
        /// calls this directly.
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
                if (m_CkBox.CheckState == CheckState.Checked)
                {
                    if (sysDataGridViewNotes.m_dtCacheSource != null)
                        for (int i = 0; i < sysDataGridViewNotes.m_dtCacheSource.Rows.Count; i++)
                            sysDataGridViewNotes.m_dtCacheSource.Rows[i]["Select All"] = true;
                }
                else
                {
                    if (sysDataGridViewNotes.m_dtCacheSource != null)
                        for (int i = 0; i < sysDataGridViewNotes.m_dtCacheSource.Rows.Count; i++)
                            sysDataGridViewNotes.m_dtCacheSource.Rows[i]["Select All"] = false;
                }
                this.sysDataGridViewNotes.Refresh();
            }
            catch (Exception e1)
            {
                MainUserControl.LogError(CLASS_NAME, "m_CkBox_CheckedChanged", e1);
            }
        }
        private void sysDataGridViewNotes_RowEnter(object sender, DataGridViewCellEventArgs e) { }
        public void HeaderCheckBox_CheckedChanged(Boolean CheckBoxVal)
        {

        }
        /// <summary>
        /// Runs as the virtual grid gets rows: it enables export, brings the header box in line
        /// with CKBoxValue, publishes the first row's note and colours deleted rows. The inner
        /// catch blocks drop failures silently, such as a missing header box or cache.
        /// </summary>
        private void sysDataGridViewNotes_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            try
            {
                this.sysBtnExport.Enabled = true;

                // For a batch with CKBoxValue true: if every row is already selected, the header
                // becomes Checked and all rows are set true; otherwise it becomes Indeterminate
                // with the change suppressed. For false, the header is unchecked, and all rows are
                // cleared once every one is already false.
                if (e.RowCount > 1)
                {
                    try
                    {
                        if (CKBoxValue)
                        {
                            //When TotalCnt  = Checked Count ; Ischecked= true
                            if (sysDataGridViewNotes.RowCount == sysDataGridViewNotes.m_dtCacheSource.Select("[Select All] = true").Count())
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
                            //When TotalCnt  = Unchecked Count ; Ischecked= false
                            if (sysDataGridViewNotes.RowCount == sysDataGridViewNotes.m_dtCacheSource.Select("[Select All] = false").Count())
                                m_CkBox_CheckedChanged(sender, e);
                        }
                    }
                    catch { }
                }
                else
                {
                    // A single row takes CKBoxValue in the cache and in the header. If setting
                    // Checked flips it while the flag is true, m_CkBox_CheckedChanged also
                    // rewrites every cached row to that value.
                    try
                    {
                        m_CkBox.Checked = CKBoxValue;
                        if (CKBoxValue)
                            m_CkBox.CheckState = CheckState.Checked;
                        else
                            m_CkBox.CheckState = CheckState.Unchecked;

                        sysDataGridViewNotes.m_dtCacheSource.Rows[e.RowIndex]["Select All"] = CKBoxValue;
                    }
                    catch { }
                }

                // When row 0 arrives, its note is published at once; CellClick ignores the column
                // index of 1.
                if (e.RowIndex == 0)
                {
                    DataGridViewCellEventArgs t_Args = new DataGridViewCellEventArgs(1, e.RowIndex);
                    this.sysDataGridViewNotes_CellClick(sender, t_Args);
                }
                mark_deleted_item_red(e);
            }
            catch (Exception e1)
            {
                MainUserControl.LogError(CLASS_NAME, "sysDataGridViewNotes_RowsAdded", e1);
            }
        }
        /// <summary>
        /// Colours every cell red in each newly added row whose cached "Deleted" value is true.
        /// Example: RowIndex 10 and RowCount 5 check rows 10 to 14. A DBNull value makes the cast
        /// throw; the exception is logged and the rest of the batch is left uncoloured.
        /// </summary>
        private void mark_deleted_item_red(DataGridViewRowsAddedEventArgs e)
        {
            string sMethodName = "mark_deleted_item_red";
            try
            {
                for (int rows = e.RowIndex; rows < e.RowIndex + e.RowCount; rows++)
                {
                    if ((bool)sysDataGridViewNotes.m_dtCacheSource.Rows[rows]["Deleted"])
                    {
                        foreach (DataGridViewCell Dcol in this.sysDataGridViewNotes.Rows[rows].Cells)
                        {
                            Dcol.Style.ForeColor = Color.Red;
                        }
                    }
                }
            }
            catch (Exception e1)
            {
                MainUserControl.LogError(CLASS_NAME, sMethodName, e1);
            }
        }

        //methods for exports
        private void sysDataGridViewNotes_MouseClick(object sender, MouseEventArgs e)
        {
            // Each click first disables export. Clicks off any row (header or empty area give -1)
            // return with export still disabled; otherwise the hit row and column are kept for the
            // export button, which is then enabled.
            try
            {
                this.sysBtnExport.Enabled = false;
                m_bIsExportSelected = false;

                RowIndex = this.sysDataGridViewNotes.HitTest(e.X, e.Y).RowIndex;

                if (RowIndex < 0)
                    return;

                ColumnIndex = this.sysDataGridViewNotes.HitTest(e.X, e.Y).ColumnIndex;
                if (RowIndex >= 0)
                    this.sysBtnExport.Enabled = true;

                if (e.Button == MouseButtons.Right)
                {
                    // With full-row selection, this moves the highlight to the clicked row before
                    // evt_RightClick fires. If no row is selected, indexing SelectedRows throws
                    // and the click is only logged.
                    this.sysDataGridViewNotes.SelectedRows[0].Selected = false;
                    this.sysDataGridViewNotes.Rows[RowIndex].Selected = true;
                    if (this.evt_RightClick != null)
                        this.evt_RightClick((this.sysDataGridViewNotes)["Tag", RowIndex].Value, RowIndex, ColumnIndex);
                }
                else if (e.Button == MouseButtons.Left)
                {
                    // The cell value is read after the click and counted against the cache,
                    // following the same header rules as the "check" shortcut.
                    if (ColumnIndex == this.sysDataGridViewNotes.Columns["Select All"].Index)
                    {
                        if (Convert.ToBoolean((this.sysDataGridViewNotes)[ColumnIndex, RowIndex].Value) == true)
                        {
                            //When TotalCnt  = Checked Count ; Ischecked= true
                            if (this.sysDataGridViewNotes.RowCount == sysDataGridViewNotes.m_dtCacheSource.Select("[Select All] = true").Count())
                            {
                                // All rows checked: the header becomes Checked with its change
                                // suppressed, and listeners get true.
                                if (m_CkBox.CheckState == CheckState.Unchecked || m_CkBox.CheckState == CheckState.Indeterminate)
                                {
                                    ProcessChkedChange = false;
                                    m_CkBox.CheckState = CheckState.Checked;
                                    this.evt_TopCkBoxChecked(true);
                                }
                            }
                            else
                            {
                                // Partial selection: the header becomes Indeterminate, and
                                // listeners get true only when leaving Unchecked.
                                if (m_CkBox.CheckState == CheckState.Checked || m_CkBox.CheckState == CheckState.Unchecked)
                                {
                                    if (m_CkBox.CheckState == CheckState.Unchecked)
                                        this.evt_TopCkBoxChecked(true);

                                    ProcessChkedChange = false;
                                    m_CkBox.CheckState = CheckState.Indeterminate;
                                }
                            }
                        }
                        else if (Convert.ToBoolean((this.sysDataGridViewNotes)[ColumnIndex, RowIndex].Value) == false)
                        {
                            //When TotalCnt  = Unchecked Count ; Ischecked= false
                            if (this.sysDataGridViewNotes.RowCount == sysDataGridViewNotes.m_dtCacheSource.Select("[Select All] = false").Count())
                            {
                                // No rows checked: the header becomes Unchecked with its change
                                // suppressed, and listeners get false.
                                if (m_CkBox.CheckState == CheckState.Checked || m_CkBox.CheckState == CheckState.Indeterminate)
                                {
                                    ProcessChkedChange = false;
                                    m_CkBox.CheckState = CheckState.Unchecked;
                                    this.evt_TopCkBoxChecked(false);
                                }
                            }
                            else
                            {
                                // The flag is needed only from Unchecked, where Checked flips to
                                // true; from Checked, no CheckedChanged fires.
                                if (m_CkBox.CheckState == CheckState.Checked || m_CkBox.CheckState == CheckState.Unchecked)
                                {
                                    if (m_CkBox.CheckState == CheckState.Unchecked)
                                        ProcessChkedChange = false;
                                    m_CkBox.CheckState = CheckState.Indeterminate;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e1)
            {
                MainUserControl.LogError(CLASS_NAME, "sysDataGridViewNotes_MouseClick", e1);
            }
        }

        //to show image in grid header
        private void sysDataGridViewNotes_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // For header cells of Bitmap columns, draws the column's "Image" extended property
            // stretched over the cell. It sets Handled so the default blank header is not painted
            // over it.
            try
            {
                if (this.sysDataGridViewNotes != null)
                    if (e.RowIndex == -1 && m_DataTable.Columns[e.ColumnIndex].DataType == typeof(System.Drawing.Bitmap))
                    {
                        e.Graphics.DrawImage(((Image)m_DataTable.Columns[e.ColumnIndex].ExtendedProperties["Image"]), e.CellBounds);
                        e.Handled = true;
                    }
            }
            catch (Exception e1)
            {
                MainUserControl.LogError(CLASS_NAME, "sysDataGridViewContacts_CellPainting", e1);
            }
        }

        /// <summary>
        /// Any header click, sorting included, publishes whichever note is now in row 0; with no
        /// rows, Rows[0] throws and the error is logged.
        /// </summary>
        private void sysDataGridViewNotes_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                object obj = sysDataGridViewNotes.Rows[0].Cells["Tag"].Value;
                if (obj != null && this.eGetNoteObject != null)
                    this.eGetNoteObject(obj);
            }
            catch (Exception e1)
            {
                MainUserControl.LogError(CLASS_NAME, "sysDataGridViewNotes_ColumnHeaderMouseClick", e1);
            }
        }

          /// <summary>
          /// Called from the designer's Dispose whatever the disposing flag; it disposes the column
          /// table and the grid, and failures are logged.
          /// </summary>
          protected void DisposeMembers()
         {
             try
             {
                 if (m_DataTable != null)
                 {
                     this.m_DataTable.Dispose();
                 }
                 if (this.sysDataGridViewNotes != null)
                 {
                    this.sysDataGridViewNotes.Dispose();
                 }
             }
             catch (Exception e1)
             {
                 MainUserControl.LogError(CLASS_NAME, "  DisposeMembers", e1);
             }
         }

          /// <summary>
          /// Sends the Tag of the row recorded by the last grid click. Example: clicking row 4 and
          /// then Export passes row 4's Tag with indexes 4 and the clicked column; with no click
          /// yet, row 0 is used.
          /// </summary>
          private void sysBtnExport_Click(object sender, EventArgs e)
          {
              string sMethodName = "sysBtnExport_Click";
              try
              {
                  if (this.eve_del_Export_From_Grid != null)
                      this.eve_del_Export_From_Grid((this.sysDataGridViewNotes)["Tag", RowIndex].Value, RowIndex, ColumnIndex);

              }
              catch (Exception e1)
              {
                  MainUserControl.LogError(CLASS_NAME, sMethodName, e1);
              }
          }
}

}
