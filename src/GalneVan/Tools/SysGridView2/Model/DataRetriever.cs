/*
 * Feeds a paged grid with rows, column schema and a row count. The six-argument SupplyPageOfData,
 * RowCount and Columns run no queries themselves; each forwards to a handler attached to the
 * matching event, and Columns keeps the first non-null schema for later calls. The filter path
 * turns a FilterParams into SQLite SELECT text. CreateSqlQuery calls prepareFilter, which renders
 * each Filter through addFilterToQuery and then appends ROWID bounds for the requested page.
 * prepareReadQuery then wraps that condition text in a SELECT over ColumnsToRead. The constructors
 * that take a connection string open a SQLite connection and keep one command on it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Globalization;
using System.Runtime.CompilerServices;
using Finisar.SQLite;
using Logger;
using TORTEZA.PrinoVex.MailExaminer.StorageFramework;
using GalneVan.Tools.SysGridView2.Enumerators;
namespace GalneVan.Tools.SysGridView2.Model
{
    /// <summary>
    /// This class supplies portions of data to the grid.  One instance of this
    /// class opens one connection to a table.  Pages of records, the columns and
    /// the row count are supplied through the events of this class.
    /// </summary>
    /// 
    public class DataRetriever: IDataPageRetriever
    {
        /// <summary>
        /// Shared by every instance; the property getters and constructors log the exceptions they
        /// catch here.
        /// </summary>
        public static ExceptionLogger m_objLogFile = new ExceptionLogger("DataRetriever");
        internal string tableName;
        private SQLiteCommand command;
        private string filter;
        private Sort_Column sort_column;
        internal string DBPath = String.Empty;
        internal Filter[] m_FilterList = null;

        /// <summary>
        /// Handler signature for fetching a page; the six-argument SupplyPageOfData passes its
        /// arguments to it unchanged.
        /// </summary>
        public delegate DataTable GetRecordsDelegate(int lowerPageBoundary, int rowsPerPage, FilterParams p_Filterparams, object p_objFolderId, string FolderPath, bool RecursiveListing);
        public delegate DataColumnCollection GetColumnsOfTableDelegate();
        public delegate int GetRowsCountOfTableDelegate();

        public event GetRecordsDelegate event_GetRecordsOfTable;
        public event GetColumnsOfTableDelegate event_GetColumnsOfTable;
        public event GetRowsCountOfTableDelegate event_GetRowsCountOfTable;

        /// <summary>
        /// -1 marks that no count is cached; RowCount returns any other value directly instead of
        /// asking the handler.
        /// </summary>
        private int rowCountValue = -1;
        /// <summary>
        /// Asks the count handler on each read unless a count is cached. With no handler attached,
        /// invoking the null event throws NullReferenceException, which is logged, and the getter
        /// returns -1.
        /// </summary>
        internal int RowCount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]get
            {
                try
                {
                    if (rowCountValue != -1)
                        return rowCountValue;
                    else
                        return event_GetRowsCountOfTable();
                }
                catch (Exception ex)
                {
                    m_objLogFile.LogError("DataRetriever", "RowCount property get", ex);
                    return rowCountValue;
                }
            }
        }

        private DataColumnCollection columnsValue = null;
        /// <summary>
        /// Fetches the schema from the handler on first use and caches it. A null result is not
        /// cached, so the handler is asked again on the next read. A missing handler or a handler
        /// exception is logged, and the getter then returns null.
        /// </summary>
        internal DataColumnCollection Columns
        {
            [MethodImpl(MethodImplOptions.NoInlining)]get
            {
                try
                {
                    if (columnsValue != null)
                    {
                        return columnsValue;
                    }
                    columnsValue = event_GetColumnsOfTable();
                }
                catch (Exception ex)
                {
                    m_objLogFile.LogError("DataRetriever", "Columns property get", ex);
                }
                return this.columnsValue;
            }
        }

        private string commaSeparatedListOfColumnNamesValue = null;
        /// <summary>
        /// Builds the column names joined by ", " and caches the result, e.g. columns Id and
        /// Subject give "Id, Subject". If Columns is null, the foreach throws and the error is
        /// logged. The getter then returns null without caching, so the next read tries the build
        /// again.
        /// </summary>
        private string CommaSeparatedListOfColumnNames
        {
            [MethodImpl(MethodImplOptions.NoInlining)]get
            {
                try
                {
                    if (commaSeparatedListOfColumnNamesValue != null)
                    {
                        return commaSeparatedListOfColumnNamesValue;
                    }

                    StringBuilder stringBuilder = new StringBuilder();
                    bool firstTime = true;
                    foreach (DataColumn column in this.Columns)
                    {
                        if (!firstTime)
                        {
                            stringBuilder.Append(", ");
                        }
                        stringBuilder.Append(column.ColumnName);
                        firstTime = false;
                    }
                    commaSeparatedListOfColumnNamesValue = stringBuilder.ToString();
                }
                catch (Exception ex)
                {
                    m_objLogFile.LogError("DataRetriever", "Columns property get", ex);
                }
                return commaSeparatedListOfColumnNamesValue;
            }
        }
        /// <summary>
        /// Field list that prepareReadQuery puts in the SELECT; null or an empty array selects all
        /// columns with *.
        /// </summary>
        internal string[] ColumnsToRead = null;
        private string columnToSortBy;
        /// <summary>
        /// pass in the connection used to access the data
        /// </summary>
        /// <param name="connectionString">the connection string to the data</param>
        /// <param name="tableName">the tableName</param>

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal DataRetriever(string connectionString, string tableName)
        {

            string fnName = "DataRetriever CTOR ";

            // If the connection fails to open, the error is only logged: command stays null,
            // tableName stays unset, and the object is still constructed.
            try
            {
                SQLiteConnection sqlConn = new SQLiteConnection(connectionString);
                sqlConn.Open();
                command = sqlConn.CreateCommand();
                this.tableName = tableName;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("DataRetriever", fnName, ex);
            }
        }

        /// <summary>
        /// Leaves command, tableName and filter unset; such an instance can still serve pages,
        /// columns and counts through the event handlers, which need no connection.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal DataRetriever()
        {
            
            string fnName = "DataRetriever CTOR ";

            try
            {

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("DataRetriever", fnName, ex);
            }
        }

        /// <summary>
        /// Construct the data retriever with a filter on the data. Oject Level
        /// </summary>
        /// <param name="connectionString"></param>
        /// <param name="tableName"></param>
        /// <param name="filter"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal DataRetriever(string connectionString, string tableName, string filter)
        {
            string fnName = "DataRetriever CTOR ";

            try
            {
                SQLiteConnection sqlConn = new SQLiteConnection(connectionString);
                sqlConn.Open();
                command = sqlConn.CreateCommand();
                this.tableName = tableName;
                this.filter = filter;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("DataRetriever", fnName, ex);
            }
        }

        /// <summary>
        /// Construct the data retriever with the table, filter and sort column of the parameters.
        /// </summary>
        /// <param name="connectionString"></param>
        /// <param name="p_objParams"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal DataRetriever(string connectionString, FilterParams p_objParams)
        {
            string fnName = "DataRetriever CTOR ";
            try
            {
                // Table name, filter text and sort column are copied only after Open succeeds; if
                // it throws, all three stay unset.
                SQLiteConnection sqlConn = new SQLiteConnection(connectionString);
                sqlConn.Open();
                command = sqlConn.CreateCommand();
                tableName = p_objParams.TableName;
                filter = p_objParams.Filter;
                sort_column = p_objParams.Sort_Column;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("DataRetriever", fnName, ex);
            }
        }

        Finisar.SQLite.SQLiteDataAdapter adapter = new SQLiteDataAdapter();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataTable SupplyPageOfData(int lowerPageBoundary, int rowsPerPage, FilterParams p_Filterparams)
        {
		    string sqlQuery = String.Empty;
		    DataTable retval = null;
            DataSet dsResult = null;

            try
            {
                // Builds the SELECT text for the page; exceptions while building it, such as from
                // an empty TableName, propagate to the caller.
                sqlQuery = CreateSqlQuery(lowerPageBoundary, rowsPerPage, p_Filterparams);
                if (dsResult != null && dsResult.Tables.Count > 0)
                {
                    retval = dsResult.Tables[0];
                }
            }
            catch (Exception Ex)
            { throw Ex; }

            return retval;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataTable SupplyPageOfData(int lowerPageBoundary, int rowsPerPage, FilterParams p_Filterparams,object p_objFolderId, string FolderPath, bool RecursiveListing)
        {
            DataTable retVal = null;
            try
            {
                // With no handler attached the page is null; exceptions from the handler are
                // rethrown to the caller.
                if (event_GetRecordsOfTable != null)
                    retVal = event_GetRecordsOfTable(lowerPageBoundary, rowsPerPage, p_Filterparams, p_objFolderId, FolderPath, RecursiveListing);
            }
            catch (Exception Ex)
            { throw Ex; }
            return retVal;
        }

        /// <summary>
        /// Create SQlquery with filter applied.
        /// </summary>
        /// <param name="lowerPageBoundary"></param>
        /// <param name="rowsPerPage"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string CreateSqlQuery(int lowerPageBoundary, int rowsPerPage, FilterParams p_Filterparams)
        {
            var stringBuilder = new StringBuilder();
            try
            {
                // A null FilterParams yields an empty query.
                if (p_Filterparams != null)
                {
                    // Replaces a null FilterList on the caller's object with an empty list, so the
                    // list stays set after this call returns.
                    if (p_Filterparams.FilterList == null)
                    {
                        p_Filterparams.FilterList = new System.Collections.Generic.List<Filter>();
                    }
                    // The rendered condition text is also stored in the filter field, replacing
                    // any filter given to a constructor. No sort is passed, so no ORDER BY is
                    // added.
                    filter = this.prepareFilter(lowerPageBoundary, rowsPerPage, p_Filterparams.FilterList, null);
                    // The table comes from the parameters, not from the tableName field.
                    stringBuilder = this.prepareReadQuery(p_Filterparams.TableName, this.ColumnsToRead, filter);       
                }
                else
                    return string.Empty;
            }
            catch (Exception Ex)
            { throw Ex; }
            return stringBuilder.ToString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private StringBuilder prepareReadQuery(string tableName, string[] fields, string filter)
        {
            //Check Parameters for null
            if (string.IsNullOrEmpty(tableName))
                throw new ArgumentNullException("tableName");

            try
            {
                #region Prepare Query
                // Example: table mails, fields Id and Subject, and filter "Id = 3" give SELECT
                // Id,Subject FROM [MAILS] WHERE Id = 3; the table name is upper-cased and
                // bracketed.
                StringBuilder query = new StringBuilder(100);
                //Attach Select
                query.Append("SELECT ");
                if (fields != null)
                {
                    //Fetch data
                    if (fields.Length != 0)
                        query.Append(string.Join(",", fields));
                    else
                        query.Append("*");
                }
                else
                {
                    query.Append("*");
                }
                if (tableName != null)
                    query.Append(" FROM [" + tableName.ToUpper() + "]");

                //Check for filter
                if (filter != null && filter != "")
                {
                    // A filter that is only whitespace adds no WHERE clause.
                    filter = filter.Trim();

                    if (filter != "")
                    {
                        // The check is case-sensitive: only text that starts with upper-case WHERE
                        // is appended without adding the keyword.
                        if (!filter.StartsWith("WHERE"))
                            query.Append(" WHERE " + filter);
                        else
                            query.Append(" " + filter);
                    }
                }

                #endregion
                return query;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<Filter> GetCacheFilters(int lowerPageBoundary, int rowsPerPage)
        {
            // Returns two inclusive ROWID bounds for the requested page. Example:
            // lowerPageBoundary 100 and rowsPerPage 50 give ROWID >= 100 and ROWID <= 150.
            List<Filter> FilterList = new List<Filter>();
            try
            {
                Filter filter;
                filter = new Filter();
                filter.FieldName = "ROWID";
                filter.Operator = Operator.GREATERTHAN_OR_EQUAL;
                filter.Value = lowerPageBoundary;
                // This AND joins the lower bound to any caller filters rendered before it. The
                // upper bound is joined with whatever Conjunction a new Filter carries by default.
                filter.Conjunction = Conjunction.AND;
                FilterList.Add(filter);
                filter = new Filter();
                filter.FieldName = "ROWID";
                filter.Operator = Operator.LESSTHAN_OR_EQUAL;
                filter.Value = lowerPageBoundary + rowsPerPage;
                FilterList.Add(filter);
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            return FilterList;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string prepareFilter(int lowerpageBoundry, int rowsperpage, List<Filter> filters, SortColumns p_Order)
        {
            // Renders the caller's filters first, then the page bounds, then an optional ORDER BY
            // that uses the SortOrder member name. Example: a CONTAINS filter on Subject for x,
            // page 0 of 50 rows and order Date desc give Subject LIKE '%x%' AND ROWID >= 0, then
            // the upper bound ROWID <= 50, then Order by Date desc.
            string filterstring = string.Empty;

            try
            {
                // A null list returns empty text, without page bounds.
                if (filters == null) return string.Empty;

                foreach (Filter filter in filters)
                {
                    addFilterToQuery(filter, ref filterstring);
                }
                foreach (var filter in GetCacheFilters(lowerpageBoundry, rowsperpage))
                {
                    addFilterToQuery(filter, ref filterstring);
                }
                if (p_Order != null)
                    filterstring = filterstring + " Order by " + p_Order.ColumnName + " " + p_Order.sortorder;

            }
            catch (Exception)
            {
            }
            // Exceptions are swallowed, so whatever text was built before a failure is returned.
            return filterstring;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void addFilterToQuery(Filter filter, ref string query)
        {
            List<String> list = null;
            try
            {
                // Each filter after the first is prefixed with its own Conjunction name, so a
                // filter's conjunction joins it to the text already built.
                if (!string.IsNullOrEmpty(query))
                {
                    query += " " + filter.Conjunction + " ";
                }
                try
                {
                    string strfilter = null;
                    strfilter += filter.FieldName + " ";

                    string filterValue = null;
                    // IN expects Value to be a List<string>. Each item is quoted with embedded
                    // single quotes doubled, e.g. a and b'c become ('a','b''c'). Any other Value
                    // type fails the cast, and the inner catch leaves this condition out.
                    if (filter.Operator == Operator.IN)
                    {
                        bool first = true;
                        filterValue = " (";
                        list = (List<String>)filter.Value;
                        foreach (string v in list)
                        {
                            if (!first) filterValue += ",";
                            filterValue += "'" + v.Replace("'", "''") + "'";

                            first = false;
                        }
                        filterValue += ")";
                    }
                    else if (filter.Operator == Operator.CONTAINS)
                    {
                        // CONTAINS wraps the value in % wildcards for LIKE, e.g. abc becomes
                        // '%abc%'.
                        filterValue = "'%" + filter.Value.ToString().Replace("'", "''") + "%'";
                    }
                    else if (filter.FieldName.Contains("strftime"))
                    {
                        filterValue = "'" + filter.Value.ToString().Replace("'", "''") + "'";
                    }
                    else
                    {                        
                        // A null Value renders as an empty quoted string ''.
                        if(filter.Value == null)
                        {
                            filterValue = "'" + filterValue + "'";
                        }
                        else
                        {
                            string rawValue = filter.Value.ToString();
                            double numericValue;
                            // Values that parse as invariant-culture numbers, and the literal text
                            // null, are written unquoted. For example, 3.5 stays 3.5, but 1,5
                            // fails to parse and becomes '1,5'.
                            if (rawValue == "null" || double.TryParse(rawValue, NumberStyles.Float, CultureInfo.InvariantCulture, out numericValue))
                            {
                                filterValue = rawValue;
                            }
                            else
                            {
                                filterValue = "'" + rawValue.Replace("'", "''") + "'";
                            }
                        }
                        
                    }

                    // Maps the operator to its SQL symbol; operators not listed fall back to =.
                    switch (filter.Operator)
                    {
                        case Operator.EQUAL:
                            strfilter += "= ";
                            break;
                        case Operator.GREATERTHAN:
                            strfilter += "> ";
                            break;
                        case Operator.GREATERTHAN_OR_EQUAL:
                            strfilter += ">= ";
                            break;
                        case Operator.LESSTHAN:
                            strfilter += "< ";
                            break;
                        case Operator.LESSTHAN_OR_EQUAL:
                            strfilter += "<= ";
                            break;
                        case Operator.NOT_EQUAL:
                            strfilter += "<>";
                            break;
                        case Operator.CONTAINS:
                            strfilter += " LIKE ";
                            break;
                        case Operator.IN:
                            strfilter += " IN ";
                            break;
                        default:
                            strfilter += "= ";
                            break;
                    }
                    // An equality against the bare word null is rewritten to IS, e.g. Name = null
                    // becomes Name Is null. Only EQUAL and the default case produce text ending in
                    // " = ".
                    if (strfilter.EndsWith(" = ") && filterValue == "null")
                    {
                        query += strfilter.Replace(" = ", " Is ") + filterValue;
                    }
                    else
                    {
                        query += strfilter + filterValue;
                    }
                }
                catch (Exception)
                {
                    
                }
            }
            catch (Exception)
            {
                // The inner catch swallows errors from formatting one filter, so only a failure
                // while appending the conjunction reaches this rethrow.
                throw;
            }
        }

    }//End DataRetriever Class

    /// <summary>
    /// Filter description passed to the page methods. CreateSqlQuery reads TableName and
    /// FilterList, and one constructor copies TableName, Filter and Sort_Column.
    /// </summary>
    public class FilterParams
    {
        public string TableName = string.Empty;
        public string Filter = string.Empty;
        public TableType Table_Type = TableType.TABLE_ALL;
        public List<Filter> FilterList = null;
        public Sort_Column Sort_Column = new Sort_Column();
        public bool IsFilterApplied = false;
    }
    /// <summary>
    /// Sort given to prepareFilter. It becomes Order by, then ColumnName, then the sortorder member
    /// name, e.g. Order by Date desc.
    /// </summary>
    public class SortColumns
    {
        public string ColumnName = string.Empty;
        public SortOrder sortorder = SortOrder.asc;

        public SortColumns()
        {
            ColumnName = string.Empty; ;
            sortorder = SortOrder.asc;
        }
    }
    class DateFilterParams
    {
        public string ColumnName = string.Empty;
        public string From_Date = string.Empty;
        public string To_Date = string.Empty;
        public string DateFormat = string.Empty;
    }
}
