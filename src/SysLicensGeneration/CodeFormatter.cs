using System;
using System.Runtime.CompilerServices;

namespace SysLicensGeneration
{
    /// <summary>
    /// Public enum Available License status
    /// </summary>
    public enum LicenseStatus
    { 
        DemoVersion,
        FullVersion,
        DemoVersionExpired,
        FullVersionExpired,
        InvalidLicense,
        UnableToUpdateLicensFile,
        ValidLicense,
        LicenseExpired
    }
    /// <summary>
    /// Static Class provide utility function + continues all exceptions... 
    /// </summary>
    public static class SysLicenseUtil
    {
        // object for Classns LicenseDetails
        static LicenseDetails objLiceDetail = new LicenseDetails();

        /// <summary>
        /// Check the product lkicense satus
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static LicenseStatus GetLicenseStatus()
        {
            // Every status check goes through IsFullVersion, which rewrites the license file
            // before validating it. Calling this method therefore also changes the file and the
            // cached license values.
            return objLiceDetail.IsFullVersion();
        }
        /// <summary>
        /// Retrive the product activtion date
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DateTime GetActivationDate()
        {
            // Returns the install date cached by the last load on the shared instance. If nothing
            // has been loaded yet, the current time comes back instead.
            return objLiceDetail.GetProductInstalledDate();

        }

        /// <summary>
        /// Retrive remaing days for the product expire
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetRemainingDays()
        {
            // Reflects the last load on the shared instance. It is 0 when nothing has been loaded
            // or the stored count is negative.
            return objLiceDetail.GetRemainingDayForExpiration();
        }
        /// <summary>
        /// Get the license product Name
        /// </summary>
        /// <param name="p_FileName"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetProductName(string p_FileName)
        {
            // This replaces the shared cached license info, so the activation date and remaining
            // days read afterwards come from the fresh object.
            return objLiceDetail.GetProductName(p_FileName);
        }
    }
}
