using System;

namespace SysLicensGeneration
{
    /// <summary>
    /// Values of the license read from its xml
    /// </summary>
    public class LicenseInfo
    {
        public string LicenseGuid;
        public string productName;
        public string DemoPeriod;
        public string Version;
        public string machineID;
        public DateTime InstalledDate;
        public DateTime ExpiryDate;
        public int RemainingDays;
        /// <summary>
        /// BUSINESSLICENSE value ("YES" for a business license)
        /// </summary>
        public string LicenseType;
    }
}
