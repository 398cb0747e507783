using System;
using System.Windows.Forms;
using ExportModule;
using GalneVan.Tools;
using GalneVan.Tools.SysPrerequesite;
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
            if (!CheckPrerequisites())
                return;
            Application.Run(new MainForm(args.Length > 0 ? args[0] : Environment.CurrentDirectory));
        }

        /// <summary>Shows the components this program uses and whether this machine has them: OK goes on,
        /// closing the form otherwise ends the program. The form's (Requisite, bool) constructor lists
        /// Outlook and Redemption too (the other leaves them out).</summary>
        public static bool CheckPrerequisites()
        {
            Requisite l_objRequisite = new Requisite
            {
                Outlook = true, OutlookConfigured = true, Redemption = true,   //PST and Exchange
                LotusNotes = true, NLSXBE = true,                              //NSF
                DsoFramer = true, AdobeReader = true,                          //previews
                InternetConnection = true,                                     //Office 365
                AccessToFileSystem = true,
                CompanyName = "PrinoVex", ProductName = "MailExaminer"
            };
            using (Prerequesite l_objForm = new Prerequesite(l_objRequisite, IntPtr.Size == 4))
            {
                l_objForm.ShowDialog();
                return l_objForm.m_OkButtonClick;
            }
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
