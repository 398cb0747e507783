using System;
using Logger;
using Microsoft.Exchange.WebServices.Data;

namespace TORTEZA.ADExchangeManager
{
    public partial class ADOperations
    {
        /// <summary>Whether the Office 365 mailbox exists and the administrator can log in for it: autodiscover of
        /// the mailbox with the administrator's credentials, then its root folder, as the user when impersonating.</summary>
        public bool ValidateOffice365EmailID(string p_strMailbox, string p_strAdminUser, string p_strAdminPassword, bool p_bUseImpersonation)
        {
            try
            {
                ExchangeService l_objService = new ExchangeService(ExchangeVersion.Exchange2013);
                l_objService.Credentials = new WebCredentials(p_strAdminUser, p_strAdminPassword);
                l_objService.AutodiscoverUrl(p_strMailbox, p_strUrl => p_strUrl == "https://autodiscover-s.outlook.com/autodiscover/autodiscover.xml");
                if (p_bUseImpersonation)
                    l_objService.ImpersonatedUserId = new ImpersonatedUserId(ConnectingIdType.SmtpAddress, p_strMailbox);
                Folder.Bind(l_objService, WellKnownFolderName.MsgFolderRoot);
                return true;
            }
            catch (Exception ex)
            {
                new ExceptionLogger("ADOperations").LogError("ADOperations", "ValidateOffice365EmailID", ex);
                return false;
            }
        }
    }
}
