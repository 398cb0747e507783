using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace TORTEZA.MailExaminerCommon
{
    public partial class FileProtection
    {
        /// <summary>The text of an XML file the program ships protected (as EnryptTextWithKey writes it: Base64 of IV + cipher text).</summary>
        public string DecryptXMLFile(string p_strFilePath)
        {
            byte[] l_bytData = Convert.FromBase64String(File.ReadAllText(p_strFilePath).Trim());
            using (Aes l_objAes = Aes.Create())
            {
                l_objAes.Key = m_bytKey;
                byte[] l_bytIV = new byte[l_objAes.BlockSize / 8];
                Array.Copy(l_bytData, l_bytIV, l_bytIV.Length);
                l_objAes.IV = l_bytIV;
                using (ICryptoTransform l_objDecryptor = l_objAes.CreateDecryptor())
                    return Encoding.UTF8.GetString(l_objDecryptor.TransformFinalBlock(l_bytData, l_bytIV.Length, l_bytData.Length - l_bytIV.Length));
            }
        }

        /// <summary>
        /// Whether a file is a valid Aspose licence. Aspose is a stand-in here and has no licences to check a file
        /// against, so no file passes.
        /// </summary>
        public bool IsValidAsposeLicense(string p_strLicenseFilePath)
        {
            return false;
        }
    }
}
