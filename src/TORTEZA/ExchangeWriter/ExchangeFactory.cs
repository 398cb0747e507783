/*
 * Builds an ExchangeWriter for the writer engine from CreateMailboxWriterParams, and picks how to
 * log it on by the runtime type of userInfo. For a CreateExchUserAndMailbox it adds an Active
 * Directory user, creates an Exchange mailbox at the directory path that comes back, and then logs
 * on to that mailbox. For ExchangeUserCredentials it logs on directly. The writer is returned only
 * when logon succeeds. Every other outcome yields null, except ExchangeExceptions, which are
 * rethrown.
 */
using System;
using TORTEZA.Writer.IMailboxWriter;
using TORTEZA.Writer;
using TORTEZA.Writer.SysWriterCommon;
using TORTEZA.ADExchangeManager;
using Logger;

namespace TORTEZA.ExchangeWriter
{
    /// <summary>
    /// This class will be called by Writer Engine for creation of instance of IMailboxWriterfactory
    /// </summary>
    public class ExchangeFactory : IMailboxWriterFactory
    {
        public static ExceptionLogger m_objLogFile = new ExceptionLogger("");

        public override IMailboxWriter CreateInstance(CreateMailboxWriterParams p_objCreateParam)
        {
            ExchangeWriter m_objExchWriter = null;

            try
            {
                // These validation throws are caught by the general catch below, so the caller
                // gets null and a logged message rather than an exception.
                if (p_objCreateParam == null)
                {
                    throw new Exception("CreateMailboxWriterParams is null");
                }
                if (string.IsNullOrEmpty(p_objCreateParam.tempPath))
                {
                    throw new Exception("temp storage path is empty");
                }

                // The writer is built before userInfo is examined, so a null or unrecognized
                // userInfo still ends in null.
                m_objExchWriter = new ExchangeWriter(p_objCreateParam.tempPath);

                if (p_objCreateParam.userInfo != null)
                {
                    // The match is on the exact full type name in upper case, so a derived type
                    // has a different name and falls through to null.
                    switch (p_objCreateParam.userInfo.GetType().ToString().ToUpperInvariant())
                    {
                        case "TORTEZA.WRITER.SYSWRITERCOMMON.CREATEEXCHUSERANDMAILBOX":
                            {
                                System.DirectoryServices.DirectoryEntry AdDirPath = null;
                                CreateExchUserAndMailbox exchangeUserInfo = p_objCreateParam.userInfo as CreateExchUserAndMailbox;

                                if (exchangeUserInfo != null)
                                {
                                    ADOperations objADOperation = new ADOperations();
                                    if (objADOperation.AddUser(exchangeUserInfo, out AdDirPath))
                                    {
                                        if (AdDirPath != null)
                                        {
                                            bool blFlag = false;
                                            CreateExchangeMailBox objCreateExchangeMailBox = new CreateExchangeMailBox();
                                            string strPath = AdDirPath.Path;
                                            string strEmail = exchangeUserInfo.UserObj.SamAccountName + "@" + exchangeUserInfo.UserObj.domainName;
                                            // Uses the admin credentials; blFlag reports whether
                                            // the mailbox was created, and the writer logs on only
                                            // when it is true.
                                            objCreateExchangeMailBox.CreateMailBoxForUser(exchangeUserInfo.UserAdmin.UserName, exchangeUserInfo.UserAdmin.Password,
                                                strPath, exchangeUserInfo.UserObj.SamAccountName, strEmail, exchangeUserInfo.UserObj.pathOfMailStore, exchangeUserInfo.UserObj.MSExchangeServerPath, out blFlag);
                                            if (blFlag)
                                            {
                                                // Logon uses exchServerName, while mailbox creation
                                                // above used MSExchangeServerPath.
                                                if (m_objExchWriter.LogonExchangeMailbox(exchangeUserInfo.UserObj.SamAccountName, exchangeUserInfo.UserObj.exchServerName, strEmail))
                                                {
                                                    return m_objExchWriter;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            break;

                        case "TORTEZA.WRITER.SYSWRITERCOMMON.EXCHANGEUSERCREDENTIALS":
                            ExchangeUserCredentials m_exchUserCred = p_objCreateParam.userInfo as ExchangeUserCredentials;
                            // Short-circuit evaluation means logon is never attempted when the
                            // cast to ExchangeUserCredentials gave null.
                            if ((m_exchUserCred != null) && (m_objExchWriter.LogonExchangeMailbox(m_exchUserCred)))
                            {
                                return m_objExchWriter;
                            }
                            break;
                    }
                }
            }
            catch (Constants.ExchangeExceptions transEndex)
            {
                // ExchangeExceptions go to the caller unlogged, unlike the other exceptions below.
                throw transEndex;
            }
            catch (Exception exchOpenEx)
            {
                m_objLogFile.LogError("ExchangeFactory", "CreateInstance", exchOpenEx.Message);
                m_objLogFile.LogError("ExchangeFactory", "CreateInstance", exchOpenEx.StackTrace);
            }
            // Reached when validation fails, userInfo is null or unmatched, or any creation or
            // logon step fails.
            return null;
        }
    }
}
