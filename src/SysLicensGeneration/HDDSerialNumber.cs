using System;
using System.IO;
using System.Management;
using System.Runtime.CompilerServices;

namespace SysLicensGeneration
{
    /// <summary>
    /// Identifies the machine: the serial number of drive C through WMI; where WMI does not answer
    /// (Mono on Linux), the machine id of the system
    /// </summary>
    public class HDDSerialNumber
    {
        /// <returns>the serial number, null when the machine gives none</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string getSerialNumber()
        {
            try
            {
                string strSerialNo = VolumeSerialNumber();
                if (!string.IsNullOrEmpty(strSerialNo))
                    return strSerialNo.Trim();
            }
            catch (Exception exp)
            {
                ExceptionLogger.LogError("HDDSerialNumber", "getSerialNumber", exp);
            }
            foreach (string strIdFile in new[] { "/etc/machine-id", "/var/lib/dbus/machine-id" })
            {
                if (File.Exists(strIdFile) && File.ReadAllText(strIdFile).Trim().Length > 0)
                    return File.ReadAllText(strIdFile).Trim();
            }
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string VolumeSerialNumber()
        {
            using (ManagementObject objDisk = new ManagementObject("win32_logicaldisk.deviceid=\"C:\""))
            {
                objDisk.Get();
                return Convert.ToString(objDisk["VolumeSerialNumber"]);
            }
        }
    }
}
