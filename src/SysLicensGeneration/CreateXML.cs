using System.IO;
using System.Runtime.CompilerServices;

namespace SysLicensGeneration
{
    /// <summary>
    /// Makes the license file of a product from its encrypted license xml
    /// </summary>
    public class CreateXML
    {
        /// <summary>
        /// Writes the encrypted xml as &lt;product name&gt;.Lic into the destination folder
        /// </summary>
        /// <returns>path of the license file</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GenerateLicense(string p_strEncryptedXMLPath, string p_strDestFolder, string p_strProductName)
        {
            if (string.IsNullOrEmpty(p_strProductName))
                throw new InvalidDataException("License has no product name");
            string strLicensFile = Path.Combine(p_strDestFolder, p_strProductName + ".Lic");
            File.Copy(p_strEncryptedXMLPath, strLicensFile, true);
            return strLicensFile;
        }
    }
}
