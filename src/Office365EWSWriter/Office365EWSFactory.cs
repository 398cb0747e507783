/*
 * Builds an Office365EWSWriter for the mailbox-writer framework. CreateInstance checks the
 * parameters, creates the writer on the temp path, and authenticates two ThreadParams slots
 * against Exchange Web Services with the admin credentials. When impersonation is requested, it
 * also passes the user's SamAccountName. Every failure is logged through the shared static logger
 * and returns null instead of raising an exception, whether an exception is thrown or either
 * authentication yields a null service.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using TORTEZA.Writer.IMailboxWriter;
using TORTEZA.Writer.SysWriterCommon;


using Logger;

using Microsoft.Exchange.WebServices.Data;
using ExchangeVersion = Microsoft.Exchange.WebServices.Data.ExchangeVersion;
using TORTEZA.MessagingHelper;

namespace Office365EWSWriter
{
    public class Office365EWSFactory : IMailboxWriterFactory
    {

        #region Class Members

        /// <summary>
        /// One logger shared by every call; the static constructor creates it before the class is
        /// first used.
        /// </summary>
        public static ExceptionLogger m_objLogFile;

        #endregion

        static Office365EWSFactory()
        {
            m_objLogFile = new ExceptionLogger("");
        }

        #region MailboxWriterFactory Override methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IMailboxWriter CreateInstance(CreateMailboxWriterParams p_objCreateParam)
        {
            Office365EWSWriter writerOffice365 = null;
            try
            {
                // These throws land in the catch below, so the caller gets null and the message
                // goes only to the log.
                if (p_objCreateParam == null)
                    throw new Exception("CreateMailboxWriterParams is null");

                if (string.IsNullOrEmpty(p_objCreateParam.tempPath))
                    throw new Exception("temp storage path is empty");

                writerOffice365 = new Office365EWSWriter(p_objCreateParam.tempPath);
                // This is a direct cast. Another type throws InvalidCastException, which is caught
                // and turns into null. A null userInfo casts to null, and the UserAdmin access
                // below then throws instead.
                ExchangeUserCredentials objUserInfo = (ExchangeUserCredentials)p_objCreateParam.userInfo;

                // here we do not have end user in this object, just admin user
                if (!p_objCreateParam.ISOffice365UserImpersonation)
                {
                    // Both slots get their own separately authenticated service. Indexes 0 and 1
                    // must exist in the writer's array, or the exception is caught and null is
                    // returned.
                    writerOffice365.m_objArrParams[0] = new ThreadParams();
                    writerOffice365.m_objArrParams[1] = new ThreadParams();
                    writerOffice365.m_objArrParams[0].f_objExchangeService = writerOffice365.m_objOffice365Engine.Authenticate(objUserInfo.UserAdmin.UserName, objUserInfo.UserAdmin.Password, ExchangeVersion.Exchange2013);
                    writerOffice365.m_objArrParams[1].f_objExchangeService = writerOffice365.m_objOffice365Engine.Authenticate(objUserInfo.UserAdmin.UserName, objUserInfo.UserAdmin.Password, ExchangeVersion.Exchange2013);
                    // Success is recorded through LogError too, naming only the admin account.
                    m_objLogFile.LogError("Office365EWSFactory", "CreateInstancewithout Impersonation= " + objUserInfo.UserAdmin.UserName, "");
                    // If either slot lacks a service the writer is unusable, so it is dropped and
                    // null returned.
                    if ( ( writerOffice365.m_objArrParams[0].f_objExchangeService==null)||(writerOffice365.m_objArrParams[1].f_objExchangeService == null))    
                    {
                        m_objLogFile.LogError("Office365EWSFactory", "CreateInstance", "=========== Writer Object null =======");
                        return null;
                    }
                }
                else
                {
                    /// WE have to impersonate to get messages from each users Inbox
                    writerOffice365.m_objArrParams[0] = new ThreadParams();
                    writerOffice365.m_objArrParams[1] = new ThreadParams();
                    // This matches the branch above except that SamAccountName is passed, so each
                    // service authenticates for that user.
                    writerOffice365.m_objArrParams[0].f_objExchangeService = writerOffice365.m_objOffice365Engine.Authenticate(objUserInfo.UserAdmin.UserName, objUserInfo.UserAdmin.Password, ExchangeVersion.Exchange2013, objUserInfo.SamAccountName);
                    writerOffice365.m_objArrParams[1].f_objExchangeService = writerOffice365.m_objOffice365Engine.Authenticate(objUserInfo.UserAdmin.UserName, objUserInfo.UserAdmin.Password, ExchangeVersion.Exchange2013, objUserInfo.SamAccountName);
                    m_objLogFile.LogError("Office365EWSFactory", "CreateInstance Impersonation= " + objUserInfo.UserAdmin.UserName, "");
                    if ((writerOffice365.m_objArrParams[0].f_objExchangeService == null) || (writerOffice365.m_objArrParams[1].f_objExchangeService == null))
                    {
                        m_objLogFile.LogError("Office365EWSFactory", "CreateInstance", "=========== Writer Object null =======");
                        return null;
                    }
                }
            }
            catch (Exception err)
            {
                // All exceptions are swallowed here; callers must check the result for null.
                m_objLogFile.LogError("Office365EWSFactory", "CreateInstance", err);
                return null;
            }
            // Reached only when both slots hold a service.
            return writerOffice365;
        }

        #endregion
    }
}
