using System;
using System.IO;
using System.Xml;
using System.Runtime.CompilerServices;

namespace SysLicensGeneration
{
    /// <summary>
    /// Gives the license xml that SecurityManager decrypted last, when it holds the license DATA
    /// </summary>
    public class XMLDetails
    {
        /// <summary>
        /// Reads the decrypted xml
        /// </summary>
        /// <returns>path of the decrypted xml, null when there is none or its root is not DATA</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string ReadXMLData()
        {
            string strXMLFile = SecurityManager.DecryptedXMLPath;
            try
            {
                if (!string.IsNullOrEmpty(strXMLFile) && File.Exists(strXMLFile))
                {
                    XmlDocument XmlDoc = new XmlDocument();
                    XmlDoc.Load(strXMLFile);
                    if (XmlDoc.DocumentElement != null && XmlDoc.DocumentElement.Name == "DATA")
                        return strXMLFile;
                }
            }
            catch (Exception exp)
            {
                ExceptionLogger.LogError("XMLDetails", "ReadXMLData", exp);
            }
            return null;
        }
    }
}
