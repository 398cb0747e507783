using System;
using System.Data;
using System.Windows.Forms;

namespace GalneVan.Tools.SysDataGridView
{
    /// <summary>
    /// DataGridView of the GalneVan UI kit. SetVirtualDataSource puts the grid in virtual mode over a
    /// DataTable (m_dtCacheSource): grid row i shows table row i, a grid column shows the table column
    /// of the same name. Bound (DataSource) and unbound use stay as in a plain DataGridView.
    /// </summary>
    public class SysDataGridView : DataGridView
    {
        /// <summary>
        /// The table shown in virtual mode; callers read and write its rows directly, then Refresh.
        /// </summary>
        public DataTable m_dtCacheSource = null;

        /// <summary>
        /// A click on a column header sorts the rows by that column (toggling ascending/descending).
        /// </summary>
        public bool AllowSort { get; set; }

        /// <summary>
        /// Shows a cell's full text as a tool tip where the cell cuts it off.
        /// </summary>
        public bool AllowToolTipText
        {
            get { return this.ShowCellToolTips; }
            set { this.ShowCellToolTips = value; }
        }

        /// <summary>
        /// Rows per page fetched from a page supplier; 0 = the whole table at once.
        /// </summary>
        public int PagingSize { get; set; }

        /// <summary>
        /// Shows the rows of p_dtSource in virtual mode (text columns are added when the grid has none).
        /// </summary>
        public void SetVirtualDataSource(DataTable p_dtSource)
        {
            this.VirtualMode = true;
            this.Rows.Clear();
            this.m_dtCacheSource = p_dtSource;
            if (p_dtSource == null)
                return;
            if (this.ColumnCount == 0)
            {
                foreach (DataColumn column in p_dtSource.Columns)
                    this.Columns.Add(column.ColumnName, column.ColumnName);
            }
            UpdateSysGridView();
        }

        /// <summary>
        /// Brings the row count up to date with m_dtCacheSource and repaints the values.
        /// </summary>
        public void UpdateSysGridView()
        {
            int count = m_dtCacheSource == null ? 0 : m_dtCacheSource.Rows.Count;
            if (count == 0)
                this.Rows.Clear();
            else
                this.RowCount = count;
            this.Invalidate();
        }

        /// <summary>
        /// Empties the grid and lets go of its table.
        /// </summary>
        public void ClearSysGridView()
        {
            this.Rows.Clear();
            this.m_dtCacheSource = null;
        }

        private DataRow GetCacheRow(int p_iRowIndex)
        {
            if (m_dtCacheSource == null || p_iRowIndex < 0 || p_iRowIndex >= m_dtCacheSource.Rows.Count)
                return null;
            return m_dtCacheSource.Rows[p_iRowIndex];
        }

        private int GetCacheColumn(int p_iColumnIndex)
        {
            if (m_dtCacheSource == null || p_iColumnIndex < 0)
                return -1;
            DataGridViewColumn column = this.Columns[p_iColumnIndex];
            return m_dtCacheSource.Columns.IndexOf(string.IsNullOrEmpty(column.DataPropertyName) ? column.Name : column.DataPropertyName);
        }

        protected override void OnCellValueNeeded(DataGridViewCellValueEventArgs e)
        {
            DataRow row = GetCacheRow(e.RowIndex);
            int column = GetCacheColumn(e.ColumnIndex);
            if (row != null && column >= 0)
                e.Value = row.IsNull(column) ? null : row[column];
            base.OnCellValueNeeded(e);
        }

        protected override void OnCellValuePushed(DataGridViewCellValueEventArgs e)
        {
            DataRow row = GetCacheRow(e.RowIndex);
            int column = GetCacheColumn(e.ColumnIndex);
            if (row != null && column >= 0)
                row[column] = e.Value ?? DBNull.Value;
            base.OnCellValuePushed(e);
        }

        protected override void OnCellClick(DataGridViewCellEventArgs e)
        {
            //A read-only grid still lets the user tick a check box: the tick goes into the table
            DataRow row = GetCacheRow(e.RowIndex);
            int column = GetCacheColumn(e.ColumnIndex);
            if (row != null && column >= 0 && this.Columns[e.ColumnIndex] is DataGridViewCheckBoxColumn
                && (this.ReadOnly || this.Columns[e.ColumnIndex].ReadOnly))
            {
                row[column] = !(row[column] is bool && (bool)row[column]);
                this.InvalidateCell(e.ColumnIndex, e.RowIndex);
            }
            base.OnCellClick(e);
        }

        protected override void OnColumnHeaderMouseClick(DataGridViewCellMouseEventArgs e)
        {
            DataGridViewColumn column = this.Columns[e.ColumnIndex];
            //The grid sorts by itself only bound/unbound rows, and only when AllowSort
            if (column.SortMode == DataGridViewColumnSortMode.Automatic && (this.VirtualMode || !this.AllowSort))
                column.SortMode = DataGridViewColumnSortMode.Programmatic;

            int cacheColumn = GetCacheColumn(e.ColumnIndex);
            if (this.VirtualMode && this.AllowSort && e.Button == MouseButtons.Left && cacheColumn >= 0
                && typeof(IComparable).IsAssignableFrom(m_dtCacheSource.Columns[cacheColumn].DataType))
            {
                SortOrder order = column.HeaderCell.SortGlyphDirection == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
                string sort = "[" + m_dtCacheSource.Columns[cacheColumn].ColumnName + "]" + (order == SortOrder.Ascending ? " ASC" : " DESC");
                //Reorder the table's own rows, so that grid row i stays table row i for the callers
                DataTable sorted = new DataView(m_dtCacheSource, null, sort, DataViewRowState.CurrentRows).ToTable();
                for (int i = 0; i < sorted.Rows.Count; i++)
                    m_dtCacheSource.Rows[i].ItemArray = sorted.Rows[i].ItemArray;
                foreach (DataGridViewColumn other in this.Columns)
                    other.HeaderCell.SortGlyphDirection = SortOrder.None;
                column.HeaderCell.SortGlyphDirection = order;
                this.Invalidate();
            }
            base.OnColumnHeaderMouseClick(e);
        }
    }
}
