using System;
using System.Windows.Forms;
using ExportModule;
using GalneVan.Tools;
using SysLicensGeneration;

namespace MailExaminer
{
    public static class Program
    {
        /// <summary>Starts the program behind its licence check, on the folder named on the command line.</summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            if (!CheckLicence())
                return;
            Application.Run(new MainForm(args.Length > 0 ? args[0] : Environment.CurrentDirectory));
        }

        /// <summary>A full licence runs, a demo licence runs in demo mode; any other status is shown and refused.</summary>
        public static bool CheckLicence()
        {
            LicenseStatus l_status = SysLicenseUtil.GetLicenseStatus();
            if (l_status == LicenseStatus.FullVersion)
                return true;
            if (l_status == LicenseStatus.DemoVersion)
            {
                Settings.GeneralSettings.m_IsDemoVersion = true;
                return true;
            }
            SysUtil.ShowAlert("PrinoVex", "MailExaminer", "Licence status: " + l_status + ". The program cannot start.", Choice.OK, IconType.INFORMATION);
            return false;
        }
    }
}
