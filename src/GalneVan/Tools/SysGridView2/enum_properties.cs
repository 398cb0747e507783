/*
 * Declares two small enums: a context-menu option and a customized mode.
 */
namespace GalneVan.Tools.SysGridView2
{
    internal enum enum_contextmenuOption
    {
        columnVisibility
    }


    public enum customizedMode
    {
        xmlbased,
        externalList
    }
}
