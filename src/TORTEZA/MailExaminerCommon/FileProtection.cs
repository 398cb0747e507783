using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace TORTEZA.MailExaminerCommon
{
    /// <summary>
    /// Protects what the program keeps on disk (passwords in the settings XML, its own XML files):
    /// AES-256 with the program's key; the random IV is written before the cipher text.
    /// </summary>
    public partial class FileProtection
    {
        /// <summary>The program's key: SHA-256 of its key text.</summary>
        protected static readonly byte[] m_bytKey = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes("TORTEZA.MailExaminerCommon.FileProtection"));

        /// <summary>Encrypts a text with the program's key; returns Base64 of IV + cipher text.</summary>
        public string EnryptTextWithKey(string p_strText)
        {
            using (Aes l_objAes = Aes.Create())
            {
                l_objAes.Key = m_bytKey;
                using (MemoryStream l_objStream = new MemoryStream())
                {
                    l_objStream.Write(l_objAes.IV, 0, l_objAes.IV.Length);
                    using (CryptoStream l_objCrypto = new CryptoStream(l_objStream, l_objAes.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        byte[] l_bytText = Encoding.UTF8.GetBytes(p_strText ?? string.Empty);
                        l_objCrypto.Write(l_bytText, 0, l_bytText.Length);
                    }
                    return Convert.ToBase64String(l_objStream.ToArray());
                }
            }
        }
    }
}
