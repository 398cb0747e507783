/*
 * Enumerations used by the grid code: sort direction, store kind, column kind and data mode.
 * prepareFilter writes SortOrder member names straight into SQL ORDER BY text.
 */
using System;

namespace GalneVan.Tools.SysGridView2.Enumerators
{
    public enum SortOrder
    {
        asc,
        desc
    }

    public enum StoreType
    {
        SqlServer,
        Oracle,
        SQLite,
        MSAccess
    }

    internal enum ColumnType
    {
        String,
        Image,
        CheckBox,
        DateTime,
        Double,
        Int

    }

    public enum Mode
    { 
        IN_MEMORY,
        DATABASE
    }
}
