namespace GalneVan.Tools.SysPrerequesite
{
    /// <summary>
    /// What the Prerequesite form checks (one flag per component) and what it needs to register
    /// Redemption and to title its alerts.
    /// </summary>
    public class Requisite
    {
        public bool AccessToFileSystem { get; set; }
        public bool Outlook { get; set; }
        public bool OutlookConfigured { get; set; }
        public bool Redemption { get; set; }
        public bool LotusNotes { get; set; }
        public bool NLSXBE { get; set; }
        public bool DsoFramer { get; set; }
        public bool AdobeReader { get; set; }
        public bool FrameWork35 { get; set; }
        public bool OfficeUpgrade { get; set; }
        public bool InternetConnection { get; set; }
        public bool GoogleApps { get; set; }
        public bool Novell { get; set; }

        /// <summary>Folder Redemption.dll is copied to and registered from (empty: the program's folder).</summary>
        public string COMLibPath { get; set; }
        public string CompanyName { get; set; }
        public string ProductName { get; set; }
    }
}
