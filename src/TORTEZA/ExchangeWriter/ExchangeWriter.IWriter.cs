using System;
using TORTEZA.Writer;
using TORTEZA.SysMessagingItems;

namespace TORTEZA.ExchangeWriter
{
    /// <summary>
    /// The IWriter members the Exchange writer's shell does not declare.
    /// </summary>
    internal partial class ExchangeWriter
    {
        /// <summary>
        /// Items are written one by one through AddItem.
        /// </summary>
        public bool AddFolderItems(Folder p_objFolder, GenericMessageItem[] p_objItems)
        {
            throw new NotSupportedException();
        }

        public bool AddFolderItems(Folder p_objFolder, CreateParams[] p_objParams)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// This function will raise the file name changed event
        /// </summary>
        public void RaiseOnFileNameChanged(ExportFileInfo p_objEptFileInfo)
        {
            if (onExportFileNameChanged != null)
            {
                onExportFileNameChanged(p_objEptFileInfo);
            }
        }
    }
}
