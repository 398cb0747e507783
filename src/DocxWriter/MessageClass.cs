namespace DocxWriter
{
    using System.IO;
    using log4net;

    /// <summary>
    /// The document writer's logger, names, messages and its mail template.
    /// </summary>
    static class MessageClass
    {
        internal static ILog ObjLogger = LogManager.GetLogger("DocxWriter");
        internal static string FileExtension = ".docx";
        internal static string IssueFileFolderName = "CDTPL";
        internal static string IssueFilePath;
        internal static string ErrMsg_FoderObject_Is_Null = "Folder object is null.";
        internal static string ErrMsg_FolderPath_Is_Null = "Folder path is null.";
        internal static string ErrMsg_FolderCreation_Failed = "Error while creating folder";

        /// <summary>
        /// Mail_template.dotx, shipped inside the program: the header lines whose placeholders
        /// ("Sender address", "tovalues", "Carbon Copy", "blind", "subject") Methods fills.
        /// </summary>
        internal static byte[] TeamplateByteArray
        {
            get
            {
                using (Stream l_objStream = typeof(MessageClass).Assembly.GetManifestResourceStream("Mail_template.dotx"))
                using (MemoryStream l_objBytes = new MemoryStream())
                {
                    l_objStream.CopyTo(l_objBytes);
                    return l_objBytes.ToArray();
                }
            }
        }
    }
}
