/*
 * Checks whether a mailbox exists, either by searching the directory for an Exchange account or by
 * validating an Office 365 address, and reports the outcome through shared settings and a
 * parameter object. The constructors put the given credentials into the Exchange or the Office 365
 * field. ValidateUser then reads the field that matches the static ExportOptionView.ExpAs, so the
 * presenter must be built for that same target. The caller passes a ValidateUserParam as a plain
 * object, then reads its result once its done event is set.
 */
using Logger;
using System;
using static ExportModule.Settings;
using TORTEZA.Writer.SysWriterCommon;
using ExportModule.UserControls;
using TORTEZA.ADExchangeManager;

namespace ExportModule.Presenter
{
    class UserValidationControlPresenter
    {
        /// <summary>
        /// Static, so all instances share one logger, and each constructor replaces it.
        /// </summary>
        public static ExceptionLogger m_objLogFile = null;
        public ExchangeUserCredentials m_objExchangeUserCredentials;
        public ExchangeUserCredentials m_objO365UserCredentials;
        ExchangeUserCredentials m_objExchUserCredentials;
        ExportAs exportAs;
        private ADOperations f_ADOperations = null;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public UserValidationControlPresenter(ExchangeUserCredentials m_objExchangeUserCredentials)
        {
            f_ADOperations = new ADOperations();
            this.m_objExchangeUserCredentials = m_objExchangeUserCredentials;
            m_objLogFile = new ExceptionLogger("UserValidationControlPresenter");
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public UserValidationControlPresenter(ExchangeUserCredentials m_objExchUserCredentials, ExportAs exportAs)
        {
            // Any exportAs other than EXCHANGE, Office365 included, stores the credentials in the
            // Office 365 field.
            f_ADOperations = new ADOperations();
            if (exportAs == ExportAs.EXCHANGE)
                m_objExchangeUserCredentials = m_objExchUserCredentials;
            else
                m_objO365UserCredentials = m_objExchUserCredentials;
            this.exportAs = exportAs;
            m_objLogFile = new ExceptionLogger("UserValidationControlPresenter");
        }



        public void ValidateUser(object p_objParam)
        {
            bool l_bResult = false;
            string l_strMailboxName = "";
            ValidateUserParam l_objValidateParam = (ValidateUserParam)p_objParam;
            // If ExpAs is neither target, the name stays empty, neither branch below runs, and the
            // result is reported as false.
            if (ExportOptionView.ExpAs == ExportAs.EXCHANGE)
                l_strMailboxName = m_objExchangeUserCredentials.SamAccountName;
            else if (ExportOptionView.ExpAs == ExportAs.Office365)
                l_strMailboxName = m_objO365UserCredentials.SamAccountName;
            try
            {
                if (ExportOptionView.ExpAs == ExportAs.EXCHANGE)
                {
                    // SearchUser takes the credentials by ref, so the admin user name is saved
                    // here and written back afterwards, undoing any change the search makes to it.
                    string l_strPreUserName = m_objExchangeUserCredentials.UserAdmin.UserName;
                    l_bResult = f_ADOperations.SearchUser(ref m_objExchangeUserCredentials, m_objExchangeUserCredentials.SearchInSubDomain);
                    // Fills the "User SMTP Address" column of the shared mailbox table at
                    // m_RowIndex. It is skipped when the search gives no address, so an existing
                    // value stays.
                    if (!string.IsNullOrEmpty(m_objExchangeUserCredentials.UserSMTPAdd))
                        Settings.GeneralSettings.m_dtMailboxInfo.Rows[l_objValidateParam.m_RowIndex]["User SMTP Address"] = m_objExchangeUserCredentials.UserSMTPAdd;
                    m_objExchangeUserCredentials.UserAdmin.UserName = l_strPreUserName;
                }
                else if (ExportOptionView.ExpAs == ExportAs.Office365)
                {
                    l_bResult = f_ADOperations.ValidateOffice365EmailID(l_strMailboxName, m_objO365UserCredentials.UserAdmin.UserName, m_objO365UserCredentials.UserAdmin.Password, GeneralSettings.m_UseImpersonationO365);
                    if (ExportOptionView.ExpAs == ExportAs.Office365)
                    {
                        // Only the first successful credentials are cached globally; later
                        // successes do not overwrite them.
                        if (l_bResult == true && Settings.GeneralSettings.m_objO365UserCredentials == null)
                        {
                            Settings.GeneralSettings.m_objO365UserCredentials = m_objO365UserCredentials;
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed, so the result stays false.
                m_objLogFile.LogDebug("UserValidationControlPresenter", "ValidateUser", ex);
            }
            finally
            {
                // Runs on success and failure alike: it publishes the result, marks the mailbox
                // name invalid when validation failed, and releases any waiting caller.
                Settings.GeneralSettings.m_bIsMailboxNameInvalid = !(l_bResult);
                l_objValidateParam.m_blResult = l_bResult;
                if (l_objValidateParam.m_objDone != null)
                    l_objValidateParam.m_objDone.Set();
            }
        }
    }
}
