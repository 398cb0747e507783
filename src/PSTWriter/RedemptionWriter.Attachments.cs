using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using TORTEZA.SysMessagingItems;
using Logger;
using Redemption;
using Folder = TORTEZA.SysMessagingItems.Folder;

namespace PSTWriter
{
    public partial class RedemptionWriter : PSTWriter
    {
        /// <summary>
        /// Writes the attachment's bytes into a Temp folder beside the executing assembly and
        /// returns the full path written.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string SaveAttachToFile(string attachSavePath, TORTEZA.SysMessagingItems.Attachment attach)
        {
            string strParentPath = string.Empty;
            string strFileName = string.Empty;

            try
            {
                strParentPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                strParentPath = Path.Combine(strParentPath, "Temp");

                if (!Directory.Exists(strParentPath))
                {
                    Directory.CreateDirectory(strParentPath);
                }

                // FileName is preferred, with DisplayName as the fallback. If both are empty, the
                // name stays empty, so the write targets the Temp directory itself, throws, and
                // the catch logs it.
                if (!string.IsNullOrEmpty(attach.FileName))
                {
                    strFileName = attach.FileName;
                }
                else if (!string.IsNullOrEmpty(attach.DisplayName))
                {
                    strFileName = attach.DisplayName;
                }

                // Keeps only the last path segment, so "a\b\report.pdf" becomes "report.pdf" and
                // the file lands directly in Temp.
                strFileName = Path.GetFileName(strFileName);

                attachSavePath = Path.Combine(strParentPath, strFileName);

                // An existing file with the same name is overwritten.
                System.IO.File.WriteAllBytes(attachSavePath, attach.AsArray);
            }
            catch (Exception ex)
            {
                // Failures are logged, not rethrown.
                m_objLogFile.LogInformation(ex.Message);
                m_objLogFile.LogInformation(ex.StackTrace);
            }
            // If a failure happens before the path is built, the caller's original argument comes
            // back unchanged. If the write itself fails, the built path comes back even though no
            // file may exist.
            return attachSavePath;
        }
    }
}
