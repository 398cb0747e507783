using System;
using System.Data;
using System.IO;
using System.Runtime.CompilerServices;

namespace SysLicensGeneration
{
    /// <summary>
    /// Licenses seen on this machine (Id, StartDate, EndDate), kept in the user's local application data
    /// </summary>
    public class JobTable
    {
        private readonly string m_strJobFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PrinoVex", "MailExaminer", "LicenseJobs.xml");

        /// <summary>
        /// Reads the table; empty when it was never saved or cannot be read (it is then written anew)
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataTable GetJobDetail()
        {
            DataTable dtJobs = new DataTable("Jobs");
            dtJobs.Columns.Add("Id", typeof(string));
            dtJobs.Columns.Add("StartDate", typeof(DateTime));
            dtJobs.Columns.Add("EndDate", typeof(DateTime));
            try
            {
                if (File.Exists(m_strJobFile))
                    dtJobs.ReadXml(m_strJobFile);
            }
            catch (Exception exp)
            {
                ExceptionLogger.LogError("JobTable", "GetJobDetail", exp);
                dtJobs.Clear();
            }
            return dtJobs;
        }

        /// <summary>
        /// Saves the table
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SaveJobDetail(DataTable p_dtJobs)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(m_strJobFile));
            p_dtJobs.WriteXml(m_strJobFile, XmlWriteMode.WriteSchema);
        }
    }
}
