/*
 * Contract for supplying a page of grid rows, either from filter parameters alone or also scoped
 * by a folder id, path and recursive flag.
 */
using System.Data;
namespace GalneVan.Tools.SysGridView2.Model
{
    public interface IDataPageRetriever
    {
        DataTable SupplyPageOfData(int lowerPageBoundary, int rowsPerPage, FilterParams p_Filterparams);
        DataTable SupplyPageOfData(int lowerPageBoundary, int rowsPerPage, FilterParams p_Filterparams, object p_objFolderId, string FolderPath, bool RecursiveListing);
    }
}
