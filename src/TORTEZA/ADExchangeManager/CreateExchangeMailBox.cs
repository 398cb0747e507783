using System;
using System.DirectoryServices;
using Logger;

namespace TORTEZA.ADExchangeManager
{
    /// <summary>Mailbox-enables a directory user on an Exchange server.</summary>
    public class CreateExchangeMailBox
    {
        private static readonly ExceptionLogger m_objLogFile = new ExceptionLogger("CreateExchangeMailBox");

        /// <summary>
        /// Gives the user at p_strUserPath its mail alias, address, mailbox store (homeMDB) and home server,
        /// as the administrator; Exchange then creates the mailbox. p_blCreated tells whether it was done.
        /// </summary>
        public void CreateMailBoxForUser(string p_strAdminUser, string p_strAdminPwd, string p_strUserPath, string p_strSamAccountName, string p_strEmail,
            string p_strMailStorePath, string p_strExchServerPath, out bool p_blCreated)
        {
            p_blCreated = false;
            try
            {
                DirectoryEntry l_objUser = new DirectoryEntry(p_strUserPath, p_strAdminUser, p_strAdminPwd);
                l_objUser.Properties["mailNickname"].Value = p_strSamAccountName;
                l_objUser.Properties["mail"].Value = p_strEmail;
                l_objUser.Properties["proxyAddresses"].Value = "SMTP:" + p_strEmail;
                l_objUser.Properties["homeMDB"].Value = p_strMailStorePath;
                l_objUser.Properties["msExchHomeServerName"].Value = p_strExchServerPath;
                l_objUser.CommitChanges();
                p_blCreated = true;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("CreateExchangeMailBox", "CreateMailBoxForUser", ex);
            }
        }
    }
}
