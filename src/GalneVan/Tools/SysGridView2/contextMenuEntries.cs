/*
 * Holds the options that GridContextMenu turns into menu items; the list starts empty.
 */
using System.Collections.Generic;

namespace GalneVan.Tools.SysGridView2
{
    internal class contextMenuEntries
    {
        internal List<enum_contextmenuOption> list_contextmenu;
        public contextMenuEntries()
        {
            this.list_contextmenu = new List<enum_contextmenuOption>();
        }
    }
}
