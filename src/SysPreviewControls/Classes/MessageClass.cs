namespace SysPreviewControls.Classes
{
    /// <summary>Names the preview controls compare items with.</summary>
    public static class MessageClass
    {
        /// <summary>The full type name of a note item.</summary>
        public static readonly string NoteItemNameSpace = typeof(TORTEZA.SysMessagingItems.NoteItem).FullName;
    }
}
