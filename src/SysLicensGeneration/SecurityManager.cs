using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Runtime.CompilerServices;

namespace SysLicensGeneration
{
    /// <summary>
    /// Encrypts and decrypts the licence: the XML inside with one key, the *.Lic file around it with another.
    /// Each layer is AES-256-CBC followed by an HMAC-SHA256 over IV and cipher text, so that a file that was not
    /// made by this class is refused instead of decrypting into garbage. The keys are derived from the program's
    /// own fixed key material.
    /// </summary>
    public class SecurityManager
    {
        /// <summary>
        /// Key material of the two layers
        /// </summary>
        private const string m_strXMLLayer = "SysLicensGeneration.XMLDetails", m_strLicensLayer = "SysLicensGeneration.LicenseFile";
        /// <summary>
        /// Path of the XML decrypted last; XMLDetails reads it
        /// </summary>
        internal static string DecryptedXMLPath;

        /// <summary>
        /// Encrypts the xml file in place
        /// </summary>
        /// <param name="p_strXMLFilePath"></param>
        /// <returns>true when encrypted</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool EncryptXMLFile(string p_strXMLFilePath)
        {
            try
            {
                File.WriteAllBytes(p_strXMLFilePath, Encrypt(File.ReadAllBytes(p_strXMLFilePath), m_strXMLLayer));
                return true;
            }
            catch (Exception exp)
            {
                ExceptionLogger.LogError("SecurityManager", "EncryptXMLFile", exp);
            }
            return false;
        }

        /// <summary>
        /// Encrypts the license file in place
        /// </summary>
        /// <param name="p_strLicensFilePath"></param>
        /// <returns>path of the license file, null when it failed</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string EncryptLicensFile(string p_strLicensFilePath)
        {
            try
            {
                File.WriteAllBytes(p_strLicensFilePath, Encrypt(File.ReadAllBytes(p_strLicensFilePath), m_strLicensLayer));
                return p_strLicensFilePath;
            }
            catch (Exception exp)
            {
                ExceptionLogger.LogError("SecurityManager", "EncryptLicensFile", exp);
            }
            return null;
        }

        /// <summary>
        /// Decrypts both layers of the license file into DecryptTemp beside it
        /// </summary>
        /// <param name="p_strLicensFilePath"></param>
        /// <returns>path of the decrypted xml, null when the file is not a license of this program</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string DecryptLicensFile(string p_strLicensFilePath)
        {
            DecryptedXMLPath = null;
            try
            {
                byte[] bytXML = Decrypt(Decrypt(File.ReadAllBytes(p_strLicensFilePath), m_strLicensLayer), m_strXMLLayer);
                string strTempFlder = Path.GetDirectoryName(p_strLicensFilePath) + @"\" + "DecryptTemp";
                Directory.CreateDirectory(strTempFlder);
                string strXMLFile = Path.Combine(strTempFlder, "Decrypted.xml");
                File.WriteAllBytes(strXMLFile, bytXML);
                DecryptedXMLPath = strXMLFile;
            }
            catch (Exception exp)
            {
                ExceptionLogger.LogError("SecurityManager", "DecryptLicensFile", exp);
            }
            return DecryptedXMLPath;
        }

        /// <summary>
        /// AES key (first 32 bytes) and HMAC key (last 32 bytes) of a layer
        /// </summary>
        private static byte[] Keys(string p_strLayer)
        {
            using (Rfc2898DeriveBytes objDerive = new Rfc2898DeriveBytes(p_strLayer, Encoding.UTF8.GetBytes("PrinoVex MailExaminer License"), 10000))
                return objDerive.GetBytes(64);
        }

        private static byte[] Encrypt(byte[] p_bytData, string p_strLayer)
        {
            byte[] bytKeys = Keys(p_strLayer);
            using (Aes objAes = Aes.Create())
            using (HMACSHA256 objMac = new HMACSHA256(bytKeys.Skip(32).ToArray()))
            {
                objAes.Key = bytKeys.Take(32).ToArray();
                objAes.GenerateIV();
                byte[] bytBody = objAes.IV.Concat(objAes.CreateEncryptor().TransformFinalBlock(p_bytData, 0, p_bytData.Length)).ToArray();
                return bytBody.Concat(objMac.ComputeHash(bytBody)).ToArray();
            }
        }

        private static byte[] Decrypt(byte[] p_bytData, string p_strLayer)
        {
            byte[] bytKeys = Keys(p_strLayer);
            if (p_bytData.Length < 16 + 16 + 32)
                throw new CryptographicException("Not a license file");
            using (Aes objAes = Aes.Create())
            using (HMACSHA256 objMac = new HMACSHA256(bytKeys.Skip(32).ToArray()))
            {
                int intBody = p_bytData.Length - 32;
                byte[] bytMac = objMac.ComputeHash(p_bytData, 0, intBody);
                int intDiff = 0;
                for (int i = 0; i < 32; i++)
                    intDiff |= bytMac[i] ^ p_bytData[intBody + i];
                if (intDiff != 0)
                    throw new CryptographicException("License file is damaged or not made by this program");
                objAes.Key = bytKeys.Take(32).ToArray();
                objAes.IV = p_bytData.Take(16).ToArray();
                return objAes.CreateDecryptor().TransformFinalBlock(p_bytData, 16, intBody - 16);
            }
        }
    }
}
