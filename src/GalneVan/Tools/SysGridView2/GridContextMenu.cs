/*
 * Builds a ContextMenuStrip from a contextMenuEntries list and passes clicks on its items on to
 * subscribers. Only the columnVisibility option produces an item; other options are skipped. A
 * failure while adding one item is swallowed, so the rest of the list is still processed. Clicks
 * on the "Column Visibility" item are relayed through event_coulmnvisibility with the original
 * sender and arguments.
 */
using System;
using System.Windows.Forms;


namespace GalneVan.Tools.SysGridView2
{
    internal class GridContextMenu
    {
        internal delegate void MenuItem_coulmnvisibility(object sender, EventArgs e);
        internal event MenuItem_coulmnvisibility event_coulmnvisibility;

        internal ContextMenuStrip method_getContextMenuToolstrip(contextMenuEntries pObject_contextMenu)
        {
            ToolStripMenuItem mItem_coulmnvisibility = null;
            ContextMenuStrip contextMenu = new ContextMenuStrip();
            try
            {
                // Each columnVisibility entry yields its own item, so a duplicated entry in the
                // list gives a duplicated menu item.
                foreach (enum_contextmenuOption option in pObject_contextMenu.list_contextmenu)
                {
                    try
                    {
                        enum_contextmenuOption currentOption = option;
                        if (currentOption != enum_contextmenuOption.columnVisibility)
                        {
                            continue;
                        }
                        mItem_coulmnvisibility = new ToolStripMenuItem("Column Visibility");
                        mItem_coulmnvisibility.Click += new EventHandler(mItem_coulmnvisibility_Click);
                        contextMenu.Items.Add(mItem_coulmnvisibility);
                    }
                    catch (Exception)
                    { }
                }
            }
            catch (Exception)
            {
                throw;
            }
            return contextMenu;
        }

        private void mItem_coulmnvisibility_Click(object sender, EventArgs e)
        {
            // With no subscriber attached, a click does nothing.
            if (this.event_coulmnvisibility != null)
                this.event_coulmnvisibility(sender, e);
        }
    }
}
