using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using GalneVan.Tools.SysGridView2;
using GalneVan.Tools.SysGridView2.Model;
using SysDataGridView2;
using TORTEZA.PrinoVex.MailExaminer.StorageFramework;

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
            this.m_dtAllRows = p_dtSource;
            this.m_objFilterParams.FilterList.Clear();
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
            if (e.Button == MouseButtons.Right)
                ShowHeaderMenu(e.ColumnIndex, this.PointToClient(Cursor.Position));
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

        /// <summary>
        /// Mono builds a bound grid's columns anew when the grid gets its handle or binding context (when
        /// its form is shown), losing what the caller set on them: the new columns take it over, as on .NET.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            KeepBoundColumns(() => base.OnHandleCreated(e));
        }

        protected override void OnBindingContextChanged(EventArgs e)
        {
            KeepBoundColumns(() => base.OnBindingContextChanged(e));
        }

        private void KeepBoundColumns(Action p_rebind)
        {
            List<DataGridViewColumn> l_lstOld = this.Columns.Cast<DataGridViewColumn>().Where(c => c.IsDataBound).ToList();
            p_rebind();
            foreach (DataGridViewColumn old in l_lstOld)
            {
                DataGridViewColumn column = this.Columns.Cast<DataGridViewColumn>().FirstOrDefault(c => c.IsDataBound && c.DataPropertyName == old.DataPropertyName);
                if (column == null || column == old)
                    continue;
                column.Visible = old.Visible;
                column.HeaderText = old.HeaderText;
                column.AutoSizeMode = old.AutoSizeMode;
            }
        }

        /// <summary>
        /// Mono makes a bound Image column a text column: its cells draw their image.
        /// </summary>
        protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
        {
            base.OnCellPainting(e);
            Image image = e.Value as Image;
            if (e.Handled || image == null || e.ColumnIndex < 0 || this.Columns[e.ColumnIndex] is DataGridViewImageColumn)
                return;
            e.PaintBackground(e.CellBounds, true);
            e.Graphics.DrawImage(image, e.CellBounds.X + (e.CellBounds.Width - image.Width) / 2, e.CellBounds.Y + (e.CellBounds.Height - image.Height) / 2, image.Width, image.Height);
            e.Handled = true;
        }

        #region The SysGridView2 helpers: pages with filters (DataRetriever), column visibility, numeric filter

        /// <summary>The whole table given to SetVirtualDataSource; m_dtCacheSource is the page shown of it.</summary>
        private DataTable m_dtAllRows = null;
        private readonly DataRetriever m_objRetriever = new DataRetriever();
        private readonly FilterParams m_objFilterParams = new FilterParams { FilterList = new List<Filter>() };
        private readonly HashSet<string> m_setUserHidden = new HashSet<string>();

        private static readonly Dictionary<string, Operator> s_dictOperators = new Dictionary<string, Operator>
        {
            { "=", Operator.EQUAL }, { ">", Operator.GREATERTHAN }, { ">=", Operator.GREATERTHAN_OR_EQUAL },
            { "<", Operator.LESSTHAN }, { "<=", Operator.LESSTHAN_OR_EQUAL },
        };

        public SysDataGridView()
        {
            m_objRetriever.event_GetRecordsOfTable += SupplyRows;
        }

        /// <summary>The filters on the grid's columns (empty: every row is shown).</summary>
        public List<Filter> Filters { get { return m_objFilterParams.FilterList; } }

        /// <summary>The file the column visibility dialog reads and writes.</summary>
        public string ColumnSettingsPath
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "MailExaminer", (string.IsNullOrEmpty(this.Name) ? "grid" : this.Name) + ".columns.xml"); }
        }

        /// <summary>Shows the page of the whole table that the filters let through (all of it without filters).</summary>
        public void ApplyFilters()
        {
            if (m_dtAllRows == null)
                return;
            m_objFilterParams.IsFilterApplied = m_objFilterParams.FilterList.Count > 0;
            DataTable page = m_objFilterParams.IsFilterApplied
                ? m_objRetriever.SupplyPageOfData(0, m_dtAllRows.Rows.Count, m_objFilterParams, null, null, false)
                : m_dtAllRows;
            this.Rows.Clear();
            this.m_dtCacheSource = page;
            UpdateSysGridView();
        }

        /// <summary>The rows that match the condition DataRetriever writes for the page (ROWID is the row number).</summary>
        private DataTable SupplyRows(int p_iLowerPageBoundary, int p_iRowsPerPage, FilterParams p_objFilterParams, object p_objFolderId, string p_strFolderPath, bool p_bRecursive)
        {
            DataTable numbered = m_dtAllRows.Copy();
            DataColumn rowId = numbered.Columns.Add("ROWID", typeof(int));
            for (int i = 0; i < numbered.Rows.Count; i++)
                numbered.Rows[i][rowId] = i;
            DataTable page = m_dtAllRows.Clone();
            foreach (DataRow row in numbered.Select(m_objRetriever.prepareFilter(p_iLowerPageBoundary, p_iRowsPerPage, p_objFilterParams.FilterList, null)))
                page.Rows.Add(row.ItemArray.Take(page.Columns.Count).ToArray());
            return page;
        }

        private bool IsNumericColumn(int p_iColumnIndex)
        {
            int column = m_dtAllRows == null || p_iColumnIndex < 0 ? -1 : m_dtAllRows.Columns.IndexOf(this.Columns[p_iColumnIndex].Name);
            if (column < 0)
                return false;
            TypeCode code = Type.GetTypeCode(m_dtAllRows.Columns[column].DataType);
            return code >= TypeCode.SByte && code <= TypeCode.Decimal;
        }

        /// <summary>The header's context menu: column visibility, and the numeric filter on a numeric column.</summary>
        private void ShowHeaderMenu(int p_iColumnIndex, Point p_objLocation)
        {
            contextMenuEntries entries = new contextMenuEntries();
            entries.list_contextmenu.Add(enum_contextmenuOption.columnVisibility);
            GridContextMenu gridMenu = new GridContextMenu();
            gridMenu.event_coulmnvisibility += (sender, e) => ShowColumnList();
            ContextMenuStrip menu = gridMenu.method_getContextMenuToolstrip(entries);
            if (IsNumericColumn(p_iColumnIndex))
                menu.Items.Add("Numeric Filter...", null, (sender, e) => ShowNumericFilter(this.Columns[p_iColumnIndex].Name));
            menu.Show(this, p_objLocation);
        }

        /// <summary>Writes the columns the user may show or hide to ColumnSettingsPath, lets ColumnList change it, applies it.</summary>
        public void ShowColumnList()
        {
            string strPath = ColumnSettingsPath;
            Directory.CreateDirectory(Path.GetDirectoryName(strPath));
            new XElement("columns", this.Columns.Cast<DataGridViewColumn>().Select(c => new XElement("column",
                new XAttribute("Name", c.Name), new XAttribute("DisplayName", c.HeaderText),
                new XAttribute("dispaly_column", c.Visible || m_setUserHidden.Contains(c.Name) ? "true" : "false"),
                new XAttribute("removeAllowed", string.IsNullOrEmpty(c.HeaderText) ? "false" : "true"),
                new XAttribute("column_checked", c.Visible ? "true" : "false")))).Save(strPath);
            using (ColumnList dialog = new ColumnList(strPath))
            {
                dialog.event_getdisplayname += name => this.Columns.Contains(name) ? this.Columns[name].HeaderText : null;
                dialog.method_initColumnList();
                dialog.ShowDialog(this.FindForm());
                if (!dialog._bool_cancel)
                    ApplyColumnSettings(strPath);
            }
        }

        /// <summary>Shows the columns a column settings file checks and hides the ones it unchecks.</summary>
        public void ApplyColumnSettings(string p_strPath)
        {
            foreach (XElement element in XDocument.Load(p_strPath).Descendants("column"))
            {
                string strName = (string)element.Attribute("Name");
                if ((string)element.Attribute("dispaly_column") != "true" || (string)element.Attribute("removeAllowed") != "true" || !this.Columns.Contains(strName))
                    continue;
                bool bShow = Convert.ToBoolean((string)element.Attribute("column_checked"));
                this.Columns[strName].Visible = bShow;
                if (bShow) m_setUserHidden.Remove(strName); else m_setUserHidden.Add(strName);
            }
        }

        /// <summary>Asks NumericFilter for a condition on a numeric column and shows the rows that meet it.</summary>
        public void ShowNumericFilter(string p_strColumnName)
        {
            using (NumericFilter dialog = new NumericFilter())
            {
                dialog.ShowDialog(this.FindForm());
                if (dialog.Selected)
                    SetNumericFilter(p_strColumnName, dialog.m_FilterEnabled, dialog.m_Operator, dialog.m_FirstNumberValue, dialog.m_SecondNumberValue);
            }
        }

        /// <summary>Puts a NumericFilter answer (operator "=", ">", ">=", "<", "<=" or "BETWEEN") on a column and re-filters.</summary>
        public void SetNumericFilter(string p_strColumnName, bool p_bEnabled, string p_strOperator, string p_strFirst, string p_strSecond)
        {
            string strField = "[" + p_strColumnName + "]";
            m_objFilterParams.FilterList.RemoveAll(f => f.FieldName == strField);
            if (p_bEnabled && p_strOperator == "BETWEEN")
            {
                m_objFilterParams.FilterList.Add(new Filter { FieldName = strField, Operator = Operator.GREATERTHAN_OR_EQUAL, Value = p_strFirst });
                m_objFilterParams.FilterList.Add(new Filter { FieldName = strField, Operator = Operator.LESSTHAN_OR_EQUAL, Value = p_strSecond });
            }
            else if (p_bEnabled && s_dictOperators.ContainsKey(p_strOperator))
                m_objFilterParams.FilterList.Add(new Filter { FieldName = strField, Operator = s_dictOperators[p_strOperator], Value = p_strFirst });
            ApplyFilters();
        }

        #endregion
    }
}
