using System;
using System.DirectoryServices;
using System.Text;
using Logger;
using TORTEZA.Writer.SysWriterCommon;

namespace TORTEZA.ADExchangeManager
{
    /// <summary>Active Directory operations for the Exchange export: finds a mailbox user, creates a user.</summary>
    public partial class ADOperations
    {
        private static readonly ExceptionLogger m_objLogFile = new ExceptionLogger("ADOperations");

        /// <summary>
        /// Looks the mailbox (p_objCredentials.SamAccountName: an account name or an SMTP address) up in the
        /// directory at ExchangeActDirIP as the administrator; on success fills UserSMTPAdd.
        /// </summary>
        public bool SearchUser(ref ExchangeUserCredentials p_objCredentials, bool p_blSearchInSubDomain)
        {
            try
            {
                DirectoryEntry l_objRoot = new DirectoryEntry("LDAP://" + p_objCredentials.ExchangeActDirIP, p_objCredentials.UserAdmin.UserName, p_objCredentials.UserAdmin.Password);
                string l_strName = Escape(p_objCredentials.SamAccountName);
                DirectorySearcher l_objSearcher = new DirectorySearcher(l_objRoot, "(&(objectClass=user)(|(sAMAccountName=" + l_strName + ")(mail=" + l_strName + ")(proxyAddresses=smtp:" + l_strName + ")))",
                    new[] { "mail", "sAMAccountName" }, SearchScope.Subtree);
                if (p_blSearchInSubDomain)
                    l_objSearcher.ReferralChasing = ReferralChasingOption.All;
                SearchResult l_objResult = l_objSearcher.FindOne();
                if (l_objResult == null)
                    return false;
                if (l_objResult.Properties["mail"].Count > 0)
                    p_objCredentials.UserSMTPAdd = l_objResult.Properties["mail"][0].ToString();
                return true;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("ADOperations", "SearchUser", ex);
                return false;
            }
        }

        /// <summary>
        /// Creates the enabled user UserObj.SamAccountName in the container UserObj.ADContainerPath as the
        /// administrator, with its password; p_objUserEntry is the new user's directory entry.
        /// </summary>
        public bool AddUser(CreateExchUserAndMailbox p_objUserInfo, out DirectoryEntry p_objUserEntry)
        {
            p_objUserEntry = null;
            try
            {
                ExchangeUser l_objUser = p_objUserInfo.UserObj;
                DirectoryEntry l_objContainer = new DirectoryEntry(l_objUser.ADContainerPath, p_objUserInfo.UserAdmin.UserName, p_objUserInfo.UserAdmin.Password);
                DirectoryEntry l_objNewUser = l_objContainer.Children.Add("CN=" + l_objUser.SamAccountName, "user");
                l_objNewUser.Properties["sAMAccountName"].Value = l_objUser.SamAccountName;
                l_objNewUser.Properties["userPrincipalName"].Value = l_objUser.SamAccountName + "@" + l_objUser.domainName;
                l_objNewUser.CommitChanges();
                l_objNewUser.Invoke("SetPassword", new object[] { l_objUser.Password });
                l_objNewUser.Properties["userAccountControl"].Value = 0x200;
                l_objNewUser.CommitChanges();
                p_objUserEntry = l_objNewUser;
                return true;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("ADOperations", "AddUser", ex);
                return false;
            }
        }

        /// <summary>An LDAP filter value with its special characters escaped.</summary>
        private static string Escape(string p_strValue)
        {
            StringBuilder l_objEscaped = new StringBuilder();
            foreach (char l_ch in p_strValue ?? "")
                l_objEscaped.Append("\\*()\0".IndexOf(l_ch) >= 0 ? "\\" + ((int)l_ch).ToString("x2") : l_ch.ToString());
            return l_objEscaped.ToString();
        }
    }
}
