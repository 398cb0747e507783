/*
 * Holds the shared log4net logger and fixed values used across the writer: the file extensions, a
 * folder name and error-message keys.
 */
using System.Windows.Forms;
using log4net;

namespace TxtWriter
{
    static class Message
    {
        internal static log4net.ILog m_objLogger = log4net.LogManager.GetLogger("Message");
        internal static string FileExtension = ".txt";
        internal static string HtmlFileExtension = ".html";
         internal static string RtfFileExtension = ".rtf";
         /// <summary>
         /// The name of the subfolder under the short folder path that receives over-long export
         /// paths.
         /// </summary>
         internal static string IssueFileFolderName = "CDTPL";

        internal static string Folder_Object_Is_Null = "Folder_Object_Is_Null";
        internal static string ErrMsg_FolderPath_Is_Null = "ErrMsg_FolderPath_Is_Null";
        internal static string ErrMsg_FolderCreation_Failed = "ErrMsg_FolderCreation_Failed";
       
    }
}
