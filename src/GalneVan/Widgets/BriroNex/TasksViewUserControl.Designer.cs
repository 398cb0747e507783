using System;
using System.Collections.Generic;

using System.Data;
using System.Drawing;
using System.Windows.Forms;
using GalneVan.Tools.SysMVPCommon;
using GalneVan.Tools.SysDataGridView;
using System.Reflection;

namespace GalneVan.Widgets.BriroNex
{
    public partial class TasksViewUserControl : MVPUserControlView
    {
        #region Declarations

        public delegate void GetTaskObject(object p_TaskObj);
        public delegate void del_Export_From_Grid(object p_TaskId, int RowIndex, int ColumnIndex);
        public event GetTaskObject eGetTaskObject;
        public delegate void del_RightClick(object p_MailId, int RowIndex, int ColumnIndex);
        public event del_RightClick evt_RightClick;
        bool m_bIsExportSelected = false;
        public event del_Export_From_Grid eve_del_Export_From_Grid;
        int RowIndex = 0;
        int ColumnIndex = 0;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor 
        /// </summary>
        public TasksViewUserControl(DataTable p_ColsDataTable)
        {
            try
            {
                InitializeComponent();

                sysBtnExport.Enabled = false;

                m_DataTable = p_ColsDataTable;

                DataGridViewColumn dx = null;
                foreach (DataColumn dc in p_ColsDataTable.Columns)
                {
                    if (dc.DataType == typeof(bool))
                        dx = new DataGridViewCheckBoxColumn();

                    else if (dc.DataType == typeof(System.Drawing.Image) || dc.DataType == typeof(System.Drawing.Bitmap))
                    {
                        dx = new DataGridViewImageColumn();

                        dx.DefaultCellStyle.NullValue = null;
                    }
                    else
                        dx = new DataGridViewTextBoxColumn();

                    if (dc.ColumnName == "Select All" || dc.DataType==typeof(System.Drawing.Bitmap))
                    {
                        dx.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;

                        dx.Name = dc.ColumnName;
                        dx.HeaderText = "";
                        dx.Width = 20;

                        dx.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                        dx.Resizable = DataGridViewTriState.False;
                    }
                    else
                        dx.Name = dc.ColumnName;

                    if (Convert.ToBoolean(dc.ExtendedProperties["Hidden"]))
                        dx.Visible = false;

                    sysDataGridViewTasks.Columns.Add(dx);
                }

                sysDataGridViewTasks.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region Methods

        public void AssignDataTable(DataTable p_DataTable)
        {     

            try
            {
                if (sysDataGridViewTasks.InvokeRequired)
                {
                    // It's on a different thread, so use Invoke
                    sysDataGridViewTasks.Invoke(new m_AssignDataTable(AssignDataTable), new object[] { p_DataTable});
                }
                else
                {
                    sysDataGridViewTasks.SetVirtualDataSource(p_DataTable);
                    
                    DoubleBuffered(sysDataGridViewTasks, true);

                    if (p_DataTable != null)
                        if(m_CkBox!=null)
                            m_CkBox.Enabled=true;
                }

                
            }
            catch (Exception Ex)
            {
                MainUserControl.LogError(CLASS_NAME, "AssignDataTable", Ex);
            }
        }


        public void DoubleBuffered(SysDataGridView dgv, bool setting)
        {
            Type dgvType = dgv.GetType();
            PropertyInfo pi = dgvType.GetProperty("DoubleBuffered",
                BindingFlags.Instance | BindingFlags.NonPublic);
            pi.SetValue(dgv, setting, null);
        }

        private const string CLASS_NAME = "TasksViewUserControl";

        private CheckBox m_CkBox=null;
        private bool CKBoxValue=false;
        private bool ProcessChkedChange=true;
        private DataTable m_DataTable = null;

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
        /// This function will update the List Section name for the current data list
        /// </summary>
        /// <param name="p_folderName"></param>
        public void UpdateCurrentFolderName(string p_folderName)
        {
            try
            {
                label_SectionName.Text = p_folderName;
            }
            catch (Exception p_Ex)
            {
                MainUserControl.LogError(CLASS_NAME, "UpdateCurrentFolderName", p_Ex);
            }
        }

        public void UpdateTasksViewUserCtrl()
        {
            try
            {
                if (sysDataGridViewTasks.InvokeRequired)
                {
                    // It's on a different thread, so use Invoke
                    sysDataGridViewTasks.Invoke(new m_Refresh(UpdateTasksViewUserCtrl));
                }
                else
                {
                    sysDataGridViewTasks.UpdateSysGridView();
                }
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "Refresh", ex);
            }
        }


        public void ClearCatchedGridValue()
        {
            try
            {
                if (sysDataGridViewTasks.InvokeRequired)
                {
                    // It's on a different thread, so use Invoke
                    sysDataGridViewTasks.Invoke(new m_Clear(ClearCatchedGridValue));
                }
                else
                {
                    sysDataGridViewTasks.Rows.Clear();
                    sysDataGridViewTasks.ClearSysGridView();
                    if(m_CkBox!=null)
                        m_CkBox.Enabled=false;
                }
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "ClearTasksViewUserCtrl", ex);
            }
        }
 

        public bool HeaderCheckDisable = false;
        public bool HeaderCheckboxVal = false;



        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            /// Fetching the resources
            m_objCommon.m_strShortcutKeys = ResourceFetcher.LocalManager.m_dictShortcutKeys;
            String strResourceValue = "";
            try
            {
                if (m_objCommon.m_strShortcutKeys.ContainsKey((int)keyData))
                {
                    m_objCommon.m_strShortcutKeys.TryGetValue((int)keyData, out strResourceValue);
                }
                switch (strResourceValue)
                {
                    case "down":
                        sysDataGridViewTasks_CellClick(sysDataGridViewTasks, new DataGridViewCellEventArgs(sysDataGridViewTasks.CurrentCell.ColumnIndex + 1, sysDataGridViewTasks.CurrentCell.RowIndex + 1));
                        break;

                    case "up":
                        sysDataGridViewTasks_CellClick(sysDataGridViewTasks, new DataGridViewCellEventArgs(sysDataGridViewTasks.CurrentCell.ColumnIndex - 1, sysDataGridViewTasks.CurrentCell.RowIndex - 1));
                        break;

                    case "check":
                        if (sysDataGridViewTasks.CurrentCell != null)
                        {
                            if (!bool.Parse(sysDataGridViewTasks[0, sysDataGridViewTasks.CurrentCell.RowIndex].Value.ToString()))
                            {
                                sysDataGridViewTasks.m_dtCacheSource.Rows[sysDataGridViewTasks.CurrentCell.RowIndex]["Select All"] = true;

                                if (sysDataGridViewTasks.RowCount == sysDataGridViewTasks.m_dtCacheSource.Select("[Select All] = true").Length)
                                {
                                    if ((m_CkBox.CheckState == CheckState.Unchecked || m_CkBox.CheckState == CheckState.Indeterminate))
                                    {
                                        ProcessChkedChange = false;
                                        m_CkBox.CheckState = CheckState.Checked;
                                        if (evt_TopCkBoxChecked != null)
                                            evt_TopCkBoxChecked(true);
                                    }
                                }
                                else
                                {
                                    if (m_CkBox.CheckState == CheckState.Checked || m_CkBox.CheckState == CheckState.Unchecked)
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
                            else if (bool.Parse(sysDataGridViewTasks[0, sysDataGridViewTasks.CurrentCell.RowIndex].Value.ToString()))
                            {
                                sysDataGridViewTasks.m_dtCacheSource.Rows[sysDataGridViewTasks.CurrentCell.RowIndex]["Select All"] = false;

                                if (sysDataGridViewTasks.RowCount == sysDataGridViewTasks.m_dtCacheSource.Select("[Select All] = false").Length)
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
                                    if (m_CkBox.CheckState == CheckState.Checked || m_CkBox.CheckState == CheckState.Unchecked)
                                    {
                                        if (m_CkBox.CheckState == CheckState.Unchecked)
                                            ProcessChkedChange = false;
                                        m_CkBox.CheckState = CheckState.Indeterminate;
                                    }
                                }
                            }
                            sysDataGridViewTasks.Refresh();
                        }
                        break;
                    case "checkall":
                        if (m_CkBox.CheckState == CheckState.Indeterminate)
                            m_CkBox.CheckState = CheckState.Checked;
                        else if (m_CkBox.CheckState == CheckState.Unchecked)
                            m_CkBox.CheckState = CheckState.Checked;
                        else
                            m_CkBox.CheckState = CheckState.Unchecked;
                        m_CkBox_MouseClick(m_CkBox, new MouseEventArgs(MouseButtons.Left,1,0,0,0));
                        sysDataGridViewTasks.DefaultCellStyle.SelectionBackColor = Color.White;
                        sysDataGridViewTasks.DefaultCellStyle.SelectionForeColor = Color.Black;
                         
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
        /// Clear the contents of the grid
        /// </summary>
        public void ClearTasksViewUserCtrl()
        {

            try
            {
               
                if (sysDataGridViewTasks.InvokeRequired)
                {
                    // It's on a different thread, so use Invoke
                    sysDataGridViewTasks.Invoke(new m_Clear(ClearTasksViewUserCtrl));
                   
                }
                else
                {
                     sysDataGridViewTasks.Rows.Clear();
                     if(m_CkBox!=null)
                        m_CkBox.Enabled=false;
                     sysBtnExport.Enabled = false;
                  
                }
              
                
            }
            catch (Exception Ex)
            {
                MainUserControl.LogError(CLASS_NAME, "ClearTasksViewUserCtrl", Ex);
            }
        }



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
        /// get task object from the selected rows
        /// </summary>
        private void sysDataGridViewTasks_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.RowIndex == -1)
                    return;
                object p_taskId = sysDataGridViewTasks.Rows[e.RowIndex].Cells["Tag"].Value;
                if (p_taskId != null && eGetTaskObject != null)
                {
                    eGetTaskObject(p_taskId);
                }
            }
            catch (Exception Ex)
            {
                MainUserControl.LogError(CLASS_NAME, "sysDataGridViewTasks_CellClick", Ex);
            }
        }

        /// <summary>
        /// Load
        /// </summary>

        private void TasksViewUserControl_Load(object sender, EventArgs e)
        {
            try
            {
                if (!sysDataGridViewTasks.Columns["Select All"].Visible)
                    return;

                m_CkBox = new CheckBox();
                Rectangle rect = sysDataGridViewTasks.GetCellDisplayRectangle(0, -1, true);
                m_CkBox.Size = new Size(16, 16);
                m_CkBox.BackColor = Color.Transparent;
                Point p = new Point(rect.Width / 2 - m_CkBox.Width / 2 + 1, rect.Height / 2 - m_CkBox.Height / 2);
                m_CkBox.Location = p;
                m_CkBox.CheckedChanged += new EventHandler(m_CkBox_CheckedChanged);
                m_CkBox.MouseClick += new MouseEventHandler(m_CkBox_MouseClick);
                sysDataGridViewTasks.Controls.Add(m_CkBox);
                m_CkBox.Enabled = false;

            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "TasksViewUserControl_Load", ex);
            }

        }


        /// <summary>
        /// check header check box event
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

            catch (Exception Ex)
            {
                MainUserControl.LogError(CLASS_NAME, "m_CkBox_MouseClick", Ex);
            }


        }


        /// <summary>
        /// check header check box event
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
                    if (sysDataGridViewTasks.m_dtCacheSource != null)
                    {
                        for (int i = 0; i < sysDataGridViewTasks.m_dtCacheSource.Rows.Count; i++)
                            sysDataGridViewTasks.m_dtCacheSource.Rows[i]["Select All"] = true;
                    }
                }
                else
                {
                    if (sysDataGridViewTasks.m_dtCacheSource != null)
                    {
                        for (int i = 0; i < sysDataGridViewTasks.m_dtCacheSource.Rows.Count; i++)
                            sysDataGridViewTasks.m_dtCacheSource.Rows[i]["Select All"] = false;
                    }
                }

                sysDataGridViewTasks.Refresh();
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, "m_CkBox_CheckedChanged", ex);
            }

        }

        /// <summary>
        /// draw the header cell
        /// </summary>


        private void sysDataGridViewTasks_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            try
            {
                if (sysDataGridViewTasks != null)
                {
                    if (e.RowIndex == -1 && m_DataTable.Columns[e.ColumnIndex].DataType == typeof(System.Drawing.Bitmap))
                    {
                        e.Graphics.DrawImage((Image)m_DataTable.Columns[e.ColumnIndex].ExtendedProperties["Image"], e.CellBounds);
                        e.Handled = true;
                    }
                }
            }
            catch (Exception Ex)
            {
                MainUserControl.LogError(CLASS_NAME, "sysDataGridViewTasks_CellPainting", Ex);
            }

        }

        private void sysDataGridViewTasks_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            
        }

        /// <summary>
        /// check values of all rows
        /// </summary>

        private void sysDataGridViewTasks_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            try
            {
                sysBtnExport.Enabled = true;
                if (e.RowCount > 1)
                {
                    try
                    {
                        if(CKBoxValue)
                        {
                            if (sysDataGridViewTasks.RowCount == sysDataGridViewTasks.m_dtCacheSource.Select("[Select All] = true").Length)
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
                            if (sysDataGridViewTasks.RowCount == sysDataGridViewTasks.m_dtCacheSource.Select("[Select All] = false").Length)
                                m_CkBox_CheckedChanged(sender, e);
                        }

                    }
                    catch
                    {
                    }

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

                            sysDataGridViewTasks.m_dtCacheSource.Rows[e.RowIndex]["Select All"] = CKBoxValue;
                    }
                    catch
                    {
                    }

                }

                if(e.RowIndex == 0)
                {
                    DataGridViewCellEventArgs argsx = new DataGridViewCellEventArgs(1, e.RowIndex);
                    sysDataGridViewTasks_CellClick(sender, argsx);
                }
                mark_deleted_item_red(e);
                
            }
            catch (Exception Ex)
            {
                MainUserControl.LogError(CLASS_NAME, "sysDataGridViewTasks_RowsAdded", Ex);
            }
        }
        /// <summary>
        /// mark red color if the item is deleted.
        /// </summary>
        /// <param name="e"></param>
        private void mark_deleted_item_red(DataGridViewRowsAddedEventArgs e)
        {
            string _method_name = "mark_deleted_item_red";
            try
            {
                for (int i = e.RowIndex; i < e.RowIndex + e.RowCount; i++)
                {
                    if ((bool)sysDataGridViewTasks.m_dtCacheSource.Rows[i]["Deleted"])
                    {
                        //New change for marking the deleted item with red color
                        foreach (DataGridViewCell cell in this.sysDataGridViewTasks.Rows[i].Cells)
                        {
                            cell.Style.ForeColor = Color.Red;
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                MainUserControl.LogError(CLASS_NAME, _method_name, Ex);
            }
        }
        #region Events

        private void sysDataGridViewTasks_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                sysBtnExport.Enabled = false;
                m_bIsExportSelected = false;

                RowIndex = sysDataGridViewTasks.HitTest(e.X, e.Y).RowIndex;
                if (RowIndex < 0)
                    return;

                ColumnIndex = sysDataGridViewTasks.HitTest(e.X, e.Y).ColumnIndex;

                if (RowIndex >= 0)
                    sysBtnExport.Enabled = true;

                 if (e.Button == MouseButtons.Right)
                {
                    sysDataGridViewTasks.SelectedRows[0].Selected = false;

                    sysDataGridViewTasks.Rows[RowIndex].Selected = true;
                    if (evt_RightClick != null)
                        evt_RightClick(sysDataGridViewTasks["Tag", RowIndex].Value, RowIndex, ColumnIndex);
                }
                else if(e.Button == MouseButtons.Left)
                {
                    if (ColumnIndex == this.sysDataGridViewTasks.Columns["Select All"].Index)
                    {
                        if (Convert.ToBoolean(sysDataGridViewTasks[ColumnIndex, RowIndex].Value))
                        {
                            if (sysDataGridViewTasks.RowCount == sysDataGridViewTasks.m_dtCacheSource.Select("[Select All] = true").Length)
                            {
                                if ((m_CkBox.CheckState == CheckState.Unchecked || m_CkBox.CheckState == CheckState.Indeterminate))
                                {
                                    ProcessChkedChange = false;
                                    m_CkBox.CheckState = CheckState.Checked;
                                    evt_TopCkBoxChecked(true);
                                }
                            }
                            else
                            {
                                if (m_CkBox.CheckState == CheckState.Checked || m_CkBox.CheckState == CheckState.Unchecked)
                                {
                                    if (m_CkBox.CheckState == CheckState.Unchecked)
                                        evt_TopCkBoxChecked(true);
                                    ProcessChkedChange = false;
                                    m_CkBox.CheckState = CheckState.Indeterminate;
                                }
                            }
                        }
                        else if (!Convert.ToBoolean(sysDataGridViewTasks[ColumnIndex, RowIndex].Value))
                        {
                            if (sysDataGridViewTasks.RowCount == sysDataGridViewTasks.m_dtCacheSource.Select("[Select All] = false").Length)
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
            catch (Exception Ex)
            {
                MainUserControl.LogError(CLASS_NAME, "sysDataGridViewTasks_MouseClick", Ex);
            }
        }


        private void sysDataGridViewTasks_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                object p_taskId = sysDataGridViewTasks.Rows[0].Cells["Tag"].Value;
                if (p_taskId != null && eGetTaskObject != null)
                {
                    eGetTaskObject(p_taskId);
                }
            }
            catch (Exception Ex)
            {
                MainUserControl.LogError(CLASS_NAME, "sysDataGridViewTasks_ColumnHeaderMouseClick", Ex);
            }
        }


        #endregion

        public void HeaderCheckBox_CheckedChanged(bool CheckBoxVal)
        {
           
        }

 


        #endregion

        #region Dispose

        protected void DisposeMembers()
        {

            try
            {

                if (m_DataTable != null)
                    m_DataTable.Dispose();

                if (sysDataGridViewTasks != null)
                    sysDataGridViewTasks.Dispose();
               
            }
            catch (Exception Ex)
            {
                MainUserControl.LogError(CLASS_NAME, "  DisposeMembers", Ex);
            }
        }

        public delegate void del_TopCkBoxChecked(bool p_Checked);
        public event del_TopCkBoxChecked evt_TopCkBoxChecked;
        #endregion

        private void sysBtnExport_Click(object sender, EventArgs e)
        {
            string _method_name = "sysBtnExport_Click";

            try
            {
                if (eve_del_Export_From_Grid != null)
                    eve_del_Export_From_Grid(sysDataGridViewTasks["Tag", RowIndex].Value, this.RowIndex, this.ColumnIndex);
                               
            }
            catch (Exception ex)
            {
                MainUserControl.LogError(CLASS_NAME, _method_name, ex);
            }
        }

        #region Private Delegates

        /// <summary>
        /// Delegate to refresh the contents of the grid from any thread outside the current thread
        /// </summary>        
        private delegate void m_Refresh();

        private delegate void m_AssignDataTable(DataTable p_Dt);
        

        /// <summary>
        /// Delegate to clear the contents of the grid from any thread outside the current thread
        /// </summary>        
        private delegate void m_Clear();

        #endregion

        #region Register service/param

        
        Common m_objCommon = new Common();
        
        #endregion

    }
}
