namespace SelriVel.UI.MailPreview
{
    /// <summary>
    /// class CommanMessageClasss used to store common variables.
    /// </summary>
    public static class CommanMessageClasss
    {
        /// <summary>
        /// Common Message class variable use to store use selected folder for
        /// open store.
        /// </summary>
        public static string SelectedFolderID = null;
    }
}
