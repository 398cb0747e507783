/*
 * Copies messaging items held as GenericMessageItem objects (mail, contacts, appointments, tasks,
 * journal entries, sticky notes and distribution lists) into an Exchange mailbox through
 * Redemption RDO objects. A caller builds one instance with a temp path and logs on with a
 * LogonExchangeMailbox overload, which may first ask Active Directory for the mailbox server
 * through getExchServerName. The caller then resolves or creates the destination folder with
 * getFolder or AddFolder and passes items to addItem. addItem picks a Save method from the source
 * object's runtime type name; that method copies properties onto a new RDO item, runs
 * addAttachment, applies SetRecurrence for recurring appointments and tasks, and saves. Every
 * folder call runs through the one RDOSession in m_rdoSession, so a logon must come first and
 * Release ends the session; failures are mostly logged and returned as false or as
 * ItemInfo.ErrorMsg rather than thrown.
 */
using Logger;
using Redemption;
using System;
using System.Collections;
using System.DirectoryServices;
using System.IO;
using System.Net.Mime;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer;
using TORTEZA.Writer.SysWriterCommon;

namespace TORTEZA.ExchangeWriter
{
    /// <summary>
    /// Each instance holds one Redemption session, the staging path for attachments and the account
    /// name found in the directory; only the logger is static and shared between instances. Folder
    /// and item work uses the session created by a LogonExchangeMailbox overload, either directly
    /// or through folders obtained from it, and Release logs that session off.
    /// </summary>
    class RedemptionMethods
    {
        #region Members
        /// <summary>
        /// Static, so every instance writes to the same ExceptionLogger. Errors are recorded as
        /// class name, method name and text, and most catch blocks log the message and the stack
        /// trace as two separate entries.
        /// </summary>
        public static ExceptionLogger m_objLogFile = new ExceptionLogger("");

        /// <summary>
        /// Null until a LogonExchangeMailbox overload creates it. Both overloads keep an existing
        /// session instead of logging on again. getFolder reads folders through it, so calling
        /// getFolder before a logon makes it log the resulting exception and return null.
        /// </summary>
        private RDOSession m_rdoSession;
        private RDOStore m_rdoStore;
        private RDOFolder m_IPMRootFolder;
        /// <summary>
        /// Root for attachment staging: addAttachment writes file attachments to an "Attach"
        /// subdirectory beneath it and deletes that subdirectory afterwards. When this value is
        /// null or empty, addAttachment skips plain file attachments and contact photos, because it
        /// checks the path before writing.
        /// </summary>
        private string m_tempPath;
        /// <summary>
        /// Set from the directory search result in getExchServerName, and read only by the
        /// credential-based LogonExchangeMailbox when its first probe fails. That overload calls
        /// getExchServerName at its start, so the value is filled before the fallback needs it.
        /// </summary>
        private string m_UserSamAccountName;
        #endregion

        #region Constructors
        /******************************************************************* 
        * Function Name: RedemptionMethods
        * Parameters   : string p_tempPath             : Temp Path for Attachments to be extracted and stored temporarily.
        * Description  : This constructor creates a new instance of the class RedemptionMethods. 
        *******************************************************************/
        internal RedemptionMethods(string p_tempPath)
        {
            // Starts empty so that TryLoginWithSamAccountName, which refuses empty account names,
            // does nothing until a directory lookup has filled the field in.
            m_UserSamAccountName = "";
            m_tempPath = p_tempPath;
        }
        #endregion

        #region Exchange Login
        /******************************************************************* 
       * Function Name: LogonExchangeMailbox
       * Parameters   : string SamAccountName : User's Samaccount name which can be taken as a destination user.
       *                string ExchServerName : Exchange Server Name.
       * Description  : This function logs inton MS Exchange Server.
       *******************************************************************/
        internal bool LogonExchangeMailbox(string p_SamAccountName, string p_ExchServerName, string p_UserSMTPAdd)
        {
            // Logs on with an explicit account name and server name, falling back to a hosted
            // logon by SMTP address when the direct route throws. The result reports whether the
            // session is logged on; it is false on every path that never reads LoggedOn.
            bool connected = false;
            
            // An existing session is reused. The arguments are then ignored and only its LoggedOn
            // state is returned, so changing users needs Release to clear the session first.
            if (m_rdoSession == null)
            {
                try
                {
                    // The direct logon needs both the account name and the server name. When
                    // either is missing, no session is created and false is returned.
                    if (!string.IsNullOrEmpty(p_SamAccountName) && !string.IsNullOrEmpty(p_ExchServerName))
                    {
                        m_rdoSession = new RDOSession();
						m_rdoSession.LogonExchangeMailbox(p_SamAccountName, p_ExchServerName);
                        connected = m_rdoSession.LoggedOn;
                        try
                        {
                            // Reading ExchangeMailboxServerName serves as a probe. Its value is
                            // discarded; only whether the read throws matters. When it throws, the
                            // session is replaced by a new one with UseROH set that logs on
                            // through LogonHostedExchangeMailbox with the SMTP address and account
                            // name.
                            string tempxpServerName = m_rdoSession.ExchangeMailboxServerName;
                        }
                        catch (Exception)
                        {
                            m_rdoSession = new RDOSession();
                            m_rdoSession.ExchangeConnectionProperties.UseROH = true;
                            // After this hosted logon the method returns the LoggedOn value read
                            // from the first session, because connected is not read again on this
                            // path.
                            m_rdoSession.LogonHostedExchangeMailbox(p_UserSMTPAdd, p_SamAccountName, "");
                        }
                    }
                    else
                        connected = false;

                }
                catch (Exception ex)
                {
                    // Any exception from the direct attempt lands here, including one thrown by
                    // the hosted fallback inside the probe's catch, and triggers one more hosted
                    // logon on a fresh session. If that logon throws, its exception leaves the
                    // method without being logged.
                    m_rdoSession = new RDOSession();
                    m_rdoSession.ExchangeConnectionProperties.UseROH = true;
                    m_rdoSession.LogonHostedExchangeMailbox(p_UserSMTPAdd, p_SamAccountName, "");
                    connected = m_rdoSession.LoggedOn;
                    // A successful hosted logon returns true at once; the original exception is
                    // then neither logged nor rethrown.
                    if (connected)
                        return connected;
                    m_objLogFile.LogError("RedemptionMethods", "LogonExchangeMailbox", ex.Message);
                    m_objLogFile.LogError("RedemptionMethods", "LogonExchangeMailbox", ex.StackTrace);
                    connected = false;
                    // The caller gets the project's ExchangeExceptions only after both the direct
                    // and the hosted attempts have failed; the details stay in the log.
                    // m_rdoSession still holds the failed hosted session, so a later call takes
                    // the reuse branch and reports LoggedOn instead of retrying.
                    throw new Constants.ExchangeExceptions();
                }
            }
            else
            {
                connected = m_rdoSession.LoggedOn;
            }

            return connected;
        }

        /// <summary>
        /// Credential-based logon: the mailbox server comes from Active Directory through
        /// getExchServerName rather than from the caller, and that lookup also fills
        /// m_UserSamAccountName for the fallback below. The attempts run in this order: direct
        /// logon, a second direct logon with the account name found in the directory, then hosted
        /// logon by SMTP address. The outer catch adds one more hosted attempt before it throws.
        /// </summary>
        internal bool LogonExchangeMailbox(ExchangeUserCredentials f_exchUserCred)
        {
            string p_SamAccountName = f_exchUserCred.SamAccountName;
            // The directory lookup runs on every call, even when a session already exists and the
            // result goes unused. A null or empty result, which comes back when both lookups fail,
            // makes the check below skip logon and return false.
            string p_ExchServerName = getExchServerName(f_exchUserCred);
            string p_UserSMTPAdd = f_exchUserCred.UserSMTPAdd;

            bool connected = false;
            // Receives the mailbox server name from the probe or from TryLoginWithSamAccountName.
            // An empty value after the retry is the signal to fall back to the hosted logon.
            string MailBoxServerName = "";
            if (m_rdoSession == null)
            {
                try
                {
                    // The precondition matches the other overload: without an account name and a
                    // server name, no session is created and false is returned.
                    if (!string.IsNullOrEmpty(p_SamAccountName) && !string.IsNullOrEmpty(p_ExchServerName))
                    {
                        m_rdoSession = new RDOSession();
                        m_rdoSession.LogonExchangeMailbox(p_SamAccountName, p_ExchServerName);
                        connected = m_rdoSession.LoggedOn;
                        try
                        {
                             // When this read succeeds, the direct logon is accepted and connected
                             // keeps the LoggedOn value read just before it.
                             MailBoxServerName = m_rdoSession.ExchangeMailboxServerName;
                        }
                        catch (Exception)
                        {
                            // Retries a direct logon with the account name found in the directory,
                            // which can differ from the name the caller supplied. The helper
                            // replaces m_rdoSession and updates connected through the ref
                            // argument. An empty return means the helper failed or had no account
                            // name to try.
                            MailBoxServerName = TryLoginWithSamAccountName(m_UserSamAccountName, p_ExchServerName, ref connected);
                            if (string.IsNullOrEmpty(MailBoxServerName))
                            {
                                // Third attempt: a fresh session with UseROH set logs on through
                                // the hosted route by SMTP address, and connected is refreshed
                                // from it.
                                m_rdoSession = new RDOSession();
                                m_rdoSession.ExchangeConnectionProperties.UseROH = true;
                                m_rdoSession.LogonHostedExchangeMailbox(p_UserSMTPAdd, p_SamAccountName, "");                                
                                connected = m_rdoSession.LoggedOn;
                            }                  
                        }
                    }
                    else
                        connected = false;

                }
                catch (Exception ex)
                {
                    // Reached when the first direct logon, or a hosted attempt inside the probe's
                    // catch, throws; TryLoginWithSamAccountName catches its own exceptions. The
                    // handling matches the other overload: one more hosted attempt, an early
                    // return on success, and otherwise a log entry and ExchangeExceptions.
                    m_rdoSession = new RDOSession();
                    m_rdoSession.ExchangeConnectionProperties.UseROH = true;
                    m_rdoSession.LogonHostedExchangeMailbox(p_UserSMTPAdd, p_SamAccountName, "");
                    connected = m_rdoSession.LoggedOn;
                    if (connected)
                        return connected;
                    m_objLogFile.LogError("RedemptionMethods", "LogonExchangeMailbox", ex.Message);
                    m_objLogFile.LogError("RedemptionMethods", "LogonExchangeMailbox", ex.StackTrace);
                    connected = false;
                    throw new Constants.ExchangeExceptions();
                }
            }
            else
            {
                // An existing session is reused and its state reported; the server name looked up
                // above is not used.
                connected = m_rdoSession.LoggedOn;
            }

            return connected;
        }

        /// <summary>
        /// Direct logon helper. When both arguments are present, it discards the current session,
        /// creates a new one and logs on. It returns the mailbox server name on success, and an
        /// empty string when an argument is missing or any step throws. isLoggedOn is reset to
        /// false first, so the caller never keeps a true value from an earlier attempt.
        /// </summary>
        private string TryLoginWithSamAccountName(string p_SamAccountName, string p_ExchServerName, ref bool isLoggedOn)
        {
            string MailBoxServerName = "";
            isLoggedOn = false;
            try
            {
                if (!string.IsNullOrEmpty(p_SamAccountName) && !string.IsNullOrEmpty(p_ExchServerName))
                {
                    m_rdoSession = new RDOSession();
                    m_rdoSession.LogonExchangeMailbox(p_SamAccountName, p_ExchServerName);
                    isLoggedOn = m_rdoSession.LoggedOn;
                    // Reading the server name doubles as a check. If the read throws, the
                    // exception is logged and the empty default is returned, even though
                    // isLoggedOn may already hold true from the LoggedOn read just above.
                    MailBoxServerName = m_rdoSession.ExchangeMailboxServerName;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("RedemptionMethods", " TryLoginWithSamAccountName", ex.Message);
                m_objLogFile.LogError("RedemptionMethods", " TryLoginWithSamAccountName", ex.StackTrace);
            }

            return MailBoxServerName; ;
        }

        /******************************************************************* 
        * Function Name: getExchServerName
        * Parameters   : 
        * Description  : Function will return the exhange server name.
        *******************************************************************/
        public string getExchServerName(ExchangeUserCredentials f_exchUserCred)
        {
            // Finds the Exchange home server for the account in two stages and returns its name,
            // or null when neither stage produces one. Stage one searches the domain of the
            // running process, found through rootDSE, for the user by sAMAccountName. Stage two
            // binds to the directory at the configured address with the admin credentials and runs
            // a broader search. An empty string, as distinct from null, comes back when stage one
            // found the user but reading the attribute failed; in that case stage two is skipped.
            string serverName = null;
            string defaultNamingContext = null;

            string p_SamAccountName = f_exchUserCred.SamAccountName;
            if (p_SamAccountName.Contains("@"))
            {
                p_SamAccountName = p_SamAccountName.Substring(0, p_SamAccountName.IndexOf("@"));
            }
            string p_LoginUser = f_exchUserCred.UserAdmin.UserName;
            string p_LoginPwd = f_exchUserCred.UserAdmin.Password;
            string p_IPAddress = f_exchUserCred.ExchangeActDirIP;

            string webServicesUrl = @"https://";

			webServicesUrl += p_IPAddress + @"/ews/Exchange.asmx";
            // rootDSE is opened without explicit credentials, so stage one runs as the identity of
            // the current process against that identity's domain.
            try
            {
                //First Try to get the Exchange Server Details
                DirectoryEntry rootDSE = new DirectoryEntry("LDAP://rootDSE");
                if (rootDSE != null)
                {
                    if (rootDSE.Properties["defaultNamingContext"].Value != null)
                    {
                        // defaultNamingContext holds the distinguished name of the domain root,
                        // such as "DC=domain,DC=local". The search below is rooted there and
                        // covers the whole subtree.
                        defaultNamingContext = rootDSE.Properties["defaultNamingContext"].Value.ToString();
                        if (!string.IsNullOrEmpty(defaultNamingContext))
                        {
                            rootDSE = new DirectoryEntry(@"LDAP://" + defaultNamingContext);
                            if (rootDSE != null)
                            {
                                // The account name is escaped before it goes into the filter, so
                                // characters such as * or ( in it cannot change the filter's
                                // structure. Passing null as the property list loads every
                                // attribute of the result.
                                DirectorySearcher searcher = new DirectorySearcher(rootDSE, "(&(objectClass=USER)(sAMAccountName=" + EscapeLdapFilterValue(p_SamAccountName) + "))", null, SearchScope.Subtree);
                                try
                                {
                                    // FindOne returns null when no user matches.
                                    // GetUserSamAccountName then logs an error and returns an
                                    // empty name, and GetDirectoryEntry throws; the catch below
                                    // logs that, and serverName stays null, so stage two runs.
                                    // m_UserSamAccountName is overwritten on every lookup, even
                                    // with an empty value.
                                    SearchResult result = searcher.FindOne();
                                    m_UserSamAccountName = GetUserSamAccountName(result);
                                    DirectoryEntry userDirectoryEntry = result.GetDirectoryEntry();
                                    if (userDirectoryEntry != null)
                                    {
                                        try
                                        {
                                            // A missing home-server attribute leaves serverName
                                            // null, which sends the method on to stage two.
                                            if (userDirectoryEntry.Properties[Constants.General.MS_EXCHANGE_HOME_SERVER_NAME].Value != null)
                                            {
                                                serverName = userDirectoryEntry.Properties[Constants.General.MS_EXCHANGE_HOME_SERVER_NAME].Value.ToString();
                                            }

                                            if (!string.IsNullOrEmpty(serverName))
                                            {
                                                // The value is cut to the text after its last "CN="
                                                // and upper-cased. For
                                                // "/o=ORG/ou=SITE/cn=Configuration/cn=Servers/cn=exch01",
                                                // the last "CN=" in the upper-cased copy is found at
                                                // "cn=exch01". The substring is taken from the
                                                // original text, and ToUpper followed by Replace
                                                // leaves "EXCH01".
                                                if (serverName.ToUpper().LastIndexOf("CN=") > 0)
                                                {
                                                    serverName = serverName.Substring(serverName.ToUpper().LastIndexOf("CN="));
                                                    serverName = serverName.ToUpper().Replace("CN=", "");
                                                }
                                            }

                                        }
                                        catch (Exception err)
                                        {
                                            // Any failure while reading or trimming the attribute
                                            // leaves serverName empty rather than null. That skips
                                            // stage two, and the method returns an empty string.
                                            serverName = string.Empty;
                                        }
                                    }
                                    else
                                    {
                                        // Reached only when GetDirectoryEntry returns null. A
                                        // search with no match shows up instead as the exception
                                        // logged by the catch below.
                                        m_objLogFile.LogError("RedemptionMethods", "getExchServerName", "Could not find the user " + p_SamAccountName);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    m_objLogFile.LogError("RedemptionMethods", "getExchServerName", ex.Message);
                                    m_objLogFile.LogError("RedemptionMethods", "getExchServerName", ex.StackTrace);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("RedemptionMethods", "getExchServerName", ex.Message);
                m_objLogFile.LogError("RedemptionMethods", "getExchServerName", ex.StackTrace);
            }
            // Stage two runs only when serverName is still null; an empty string from stage one
            // stays the final answer.
            if (serverName == null)
            {
                //If the above method do not return the exchange servername, let's query the directory at the given address
                try
                {
                    string url = @"LDAP://" + p_IPAddress;
                    // This bind uses the admin user name and password from the credentials against
                    // the server at ExchangeActDirIP, separately from the process identity used in
                    // stage one.
                    DirectoryEntry de = new DirectoryEntry(url, p_LoginUser, p_LoginPwd);
                    DirectorySearcher adSearcher = new DirectorySearcher("(&(mailnickname=*)(objectCategory=person))");
                    adSearcher.SearchRoot = de;
                    adSearcher.SearchScope = SearchScope.Subtree;
                    // serverName is set to the name of the bound root entry before the search.
                    // That name becomes the return value when the search finds nothing, or finds a
                    // result without a home-server attribute. If reading Name throws, the catch
                    // below logs it and serverName stays null.
                    serverName = adSearcher.SearchRoot.Name;
                    SearchResult adResult = adSearcher.FindOne();
                    // The filter matches any person with a mail nickname and does not include the
                    // account name. FindOne therefore yields the first such person the directory
                    // returns, and that entry's first home-server value is used.
                    if (adResult != null && adResult.Properties[Constants.General.MS_EXCHANGE_HOME_SERVER_NAME].Count > 0)
                    {
                        string homeServer = adResult.Properties[Constants.General.MS_EXCHANGE_HOME_SERVER_NAME][0].ToString();
                        // The trimming is the same as in stage one: the text after the last "CN="
                        // is kept and upper-cased.
                        if (homeServer.ToUpper().LastIndexOf("CN=") > 0)
                        {
                            homeServer = homeServer.Substring(homeServer.ToUpper().LastIndexOf("CN="));
                            homeServer = homeServer.ToUpper().Replace("CN=", "");
                        }
                        // An empty trimmed value keeps the root entry name assigned before the
                        // search.
                        if (!string.IsNullOrEmpty(homeServer))
                        {
                            serverName = homeServer;
                        }
                    }
                }
                catch (Exception ex)
                {
                    m_objLogFile.LogError("RedemptionMethods", "getExchServerName", ex.Message);
                    m_objLogFile.LogError("RedemptionMethods", "getExchServerName", ex.StackTrace);
                }
            }
            return serverName;
        }

        /// <summary>
        /// Escapes the five characters that carry meaning in an LDAP search filter as a backslash
        /// followed by two hex digits, and copies every other character unchanged. For "a*(b)" the
        /// result is "a\2a\28b\29", and a name without those characters comes back as it was. A
        /// null argument throws from the foreach, which the caller's try catches.
        /// </summary>
        private static string EscapeLdapFilterValue(string p_value)
        {
            StringBuilder escaped = new StringBuilder();
            foreach (char ch in p_value)
            {
                switch (ch)
                {
                    case '\\': escaped.Append(@"\5c"); break;
                    case '*': escaped.Append(@"\2a"); break;
                    case '(': escaped.Append(@"\28"); break;
                    case ')': escaped.Append(@"\29"); break;
                    case '\0': escaped.Append(@"\00"); break;
                    default: escaped.Append(ch); break;
                }
            }
            return escaped.ToString();
        }

        /// <summary>
        /// Returns the first value of the attribute named by MS_EXCHANGE_SAM_ACCOUNT_NAME in the
        /// search result. It returns an empty string when the attribute has no values, or when the
        /// result is null, in which case the resulting exception is logged. Any further values of a
        /// multi-valued attribute are ignored.
        /// </summary>
        private string GetUserSamAccountName(SearchResult f_searchResult)
        {
            string m_LoginUser = "";
            try
            {
                ResultPropertyValueCollection coll = f_searchResult.Properties[Constants.General.MS_EXCHANGE_SAM_ACCOUNT_NAME];

                if (coll.Count > 0)
                {
                    m_LoginUser = coll[0].ToString();
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("RedemptionMethods", "GetUserSamAccountName", ex.Message);
                m_objLogFile.LogError("RedemptionMethods", "GetUserSamAccountName", ex.StackTrace);
            }
            return m_LoginUser;
        }

        #endregion Exchange Login

        #region Add Folder

        /******************************************************************* 
        * Function Name: getFolder
        * Parameters   : Folder p_objFolder     : Folder Class which has all the source folder information.
        * Description  : This function wil get the folder path which need to be created in MS Exchange Server.
        *******************************************************************/
        internal RDOFolder getFolder(Folder p_objFolder)
        {
            // Resolves the folder at m_folderPath below the store root, creating each missing
            // level on the way, and returns the deepest folder, or null on failure. The path is
            // walked one segment at a time with a growing lookup key: the key starts as two
            // backslashes, and each step appends one backslash and the next segment. For
            // "\Inbox\Archive", the key is looked up after "Inbox" is added and again after
            // "Archive" is added. A lookup that throws is treated as a missing folder, and that
            // segment is created under the last folder reached.
            string[] subFolders = null;
            string strKeyValue = string.Empty;
            string strPath = string.Empty;
            RDOFolder rdoFolder = null;
            RDOFolder rdoResultFolder = null;

            try
            {
                // A null folder or an empty path returns null without touching the session.
                if ((p_objFolder != null) && (!string.IsNullOrEmpty(p_objFolder.m_folderPath)))
                {
                    strPath = p_objFolder.m_folderPath;
                    //Retriving the IPM Root folder in the destination store.
                    strKeyValue = @"\\";

                    // The root lookup sits outside the per-segment try. If it fails, for example
                    // with no session, the outer catch logs the exception and null is returned.
                    rdoFolder = m_rdoSession.GetFolderFromPath(strKeyValue);
                    // All leading backslashes are removed before splitting, so "\\Inbox" and
                    // "Inbox" produce the same segments. A path made only of backslashes leaves no
                    // segments, and the root folder itself is returned.
                    strPath = strPath.TrimStart(@"\".ToCharArray());
                    if (!string.IsNullOrEmpty(strPath))
                    {
                        subFolders = strPath.Split(@"\".ToCharArray());
                    }
                    if (subFolders != null)
                    {
                        for (int iCtr = 0; iCtr < subFolders.Length; iCtr++)
                        {
                            string strData = subFolders[iCtr];
                            // The key grows cumulatively, so each lookup names the full path down
                            // to the current segment rather than a name relative to the previous
                            // folder.
                            strKeyValue = strKeyValue + @"\" + strData;
                            try
                            {
                                // rdoFolder moves on only when the lookup succeeds; after a
                                // failure it becomes the folder just created, so each new level is
                                // added under the previous one.
                                rdoFolder = m_rdoSession.GetFolderFromPath(strKeyValue);
                            }
                            catch (Exception ex)
                            {
                                //Creating the folder if it does not exist in the Folder
                                if (iCtr == (subFolders.Length - 1))
                                {
                                    // Only the final segment gets the source folder's type, mapped
                                    // by returnFolderType; intermediate levels created on the way
                                    // use the inbox folder type. If Add throws, the exception
                                    // escapes to the outer catch and the method returns null.
                                    rdoFolder = rdoFolder.Folders.Add(strData, returnFolderType(p_objFolder.m_FolderType));
                                }
                                else
                                {
                                    rdoFolder = rdoFolder.Folders.Add(strData, (int)rdoDefaultFolders.olFolderInbox);
                                }
                            }
                        }
                    }
                    //Returning the resulting folder
                    rdoResultFolder = rdoFolder;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("RedemptionMethods", "getFolder", ex.Message);
                m_objLogFile.LogError("RedemptionMethods", "getFolder", ex.StackTrace);
            }
            return rdoResultFolder;
        }

        /// <summary>
        /// Returns true when the name contains any of the fourteen phrases listed, which are
        /// written in several languages and scripts. The match is ordinal and case-sensitive, so
        /// the same words with different letter case are not recognised. A null name throws
        /// NullReferenceException.
        /// </summary>
        private bool checkFolderNameTOIS(string folderName)
        {
            if (folderName.Contains("Top of Information Store") || folderName.Contains("Oberste Ebene des Informationsspeichers") ||
                folderName.Contains("Vrh Information Store") || folderName.Contains("Toppen af Information Store") ||
                folderName.Contains("Tuktok ng Impormasyon Store") || folderName.Contains("Haut de la banque d'informations") ||
                folderName.Contains("Επιστροφή στην αρχή της αποθήκευσης πληροφοριών") || folderName.Contains("עליון של מאגר המידע") ||
                folderName.Contains("Atas informasi toko") || folderName.Contains("Barr an Sábháil Faisnéise") ||
                folderName.Contains("インフォメーションストアの先頭") || folderName.Contains("Top of notitia Store") ||
                folderName.Contains("К началу Information Store") || folderName.Contains("Bilgi Deposu En"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reports whether getFolder produced a folder; creating any missing levels is a side
        /// effect of that call. The folder object is not returned, so code that needs the folder
        /// itself calls getFolder.
        /// </summary>
        internal bool AddFolder(Folder p_objFolder)
        {
            bool b_folderCreated = false;
            try
            {
                RDOFolder rdoFolder = getFolder(p_objFolder);
                if (rdoFolder != null)
                {
                    b_folderCreated = true;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("RedemptionMethods", "AddFolder", ex.Message);
                m_objLogFile.LogError("RedemptionMethods", "AddFolder", ex.StackTrace);
            }
            return b_folderCreated;
        }

        #endregion Add Folder

        #region Get Folder
        /// <summary>
        /// Maps the source folder type to the Redemption default-folder constant passed to
        /// Folders.Add when getFolder creates the last level. Calendar, Contact, Journal, Notes and
        /// Tasks map to their own constants; Default, Inbox and any other value map to the inbox
        /// type.
        /// </summary>
        private int returnFolderType(FolderType objFolderType)
        {
            int folderType = (int)rdoDefaultFolders.olFolderInbox;
            try
            {
                switch (objFolderType)
                {
                    case FolderType.Calendar:
                        folderType = (int)rdoDefaultFolders.olFolderCalendar;
                        break;

                    case FolderType.Contact:
                        folderType = (int)rdoDefaultFolders.olFolderContacts;
                        break;
                    case FolderType.Default:
                        folderType = (int)rdoDefaultFolders.olFolderInbox;
                        break;
                    case FolderType.Inbox:
                        folderType = (int)rdoDefaultFolders.olFolderInbox;
                        break;
                    case FolderType.Journal:
                        folderType = (int)rdoDefaultFolders.olFolderJournal;
                        break;
                    case FolderType.Notes:
                        folderType = (int)rdoDefaultFolders.olFolderNotes;
                        break;
                    case FolderType.Tasks:
                        folderType = (int)rdoDefaultFolders.olFolderTasks;
                        break;
                    default:
                        folderType = (int)rdoDefaultFolders.olFolderInbox;
                        break;
                }
            }
            catch (Exception ex)
            {
                return (int)rdoDefaultFolders.olFolderInbox;
            }
            return folderType;
        }
        #endregion Get Folder

        #region Add Methods
        /******************************************************************* 
        * Function Name: addItem
        * Parameters   : RDOFolder p_rdoFolder  : Redemption Folder Class to which item has to be saved.
        *                GenericMessageItem p_genericMessageItem: Generic object which has all the details of the Message Item, which should be stored in the Folder.
        *                ItemInfo p_itemInfo : Receives the item type and any error message.
        * Description  : This function will write message items to Exchange Server .
        *******************************************************************/
        internal bool addItem(RDOFolder p_rdoFolder, GenericMessageItem p_genericMessageItem, ref ItemInfo p_itemInfo)
        {
            // Creates a new RDO item of the matching kind in the destination folder and hands it
            // to the matching Save method, which fills and saves it; the return value is that
            // method's result. p_itemInfo.Type is set to the kind even when the save fails, and
            // any error text is left in p_itemInfo.ErrorMsg by the Save method. Null arguments
            // return false without creating anything.
            bool b_ItemSaved = false;

            try
            {
                if ((p_genericMessageItem != null) && (p_rdoFolder != null))
                {
                    // Dispatch compares the full runtime type name in upper case; an
                    // AppointmentItem from TORTEZA.SysMessagingItems gives
                    // "TORTEZA.SYSMESSAGINGITEMS.APPOINTMENTITEM". Subclasses, and these classes
                    // under any other name or namespace, do not match and fall through to the mail
                    // branch.
                    switch (p_genericMessageItem.GetType().ToString().ToUpperInvariant())
                    { 
                        case "TORTEZA.SYSMESSAGINGITEMS.APPOINTMENTITEM":
                            // Items.Add creates the item inside the destination folder. When the
                            // "as" cast yields null, nothing is saved and false is returned, but
                            // Type is still set below.
                            RDOAppointmentItem rdoAppointmentItem = p_rdoFolder.Items.Add(rdoItemType.olAppointment) as RDOAppointmentItem;
                            if (rdoAppointmentItem != null)
                            {
                                b_ItemSaved = SaveAppointmentItem(p_rdoFolder, rdoAppointmentItem, p_genericMessageItem, ref p_itemInfo, true);
                            }
                            p_itemInfo.Type = ItemType.Appointment;
                            break;

                        case "TORTEZA.SYSMESSAGINGITEMS.CONTACTITEM":
                            RDOContactItem rdoContactItem = p_rdoFolder.Items.Add(rdoItemType.olContact) as RDOContactItem;
                            if (rdoContactItem != null)
                            {
                                b_ItemSaved = saveContactItem(p_rdoFolder, rdoContactItem, p_genericMessageItem, ref p_itemInfo, true);
                            }
                            p_itemInfo.Type = ItemType.Contact;
                            break;

                        case "TORTEZA.SYSMESSAGINGITEMS.TASKITEM":
                            RDOTaskItem rdoTaskItem = p_rdoFolder.Items.Add(rdoItemType.olTask) as RDOTaskItem;
                            if (rdoTaskItem != null)
                            {
                                b_ItemSaved = SaveTaskItem(p_rdoFolder, rdoTaskItem, p_genericMessageItem, ref p_itemInfo, true);
                            }
                            p_itemInfo.Type = ItemType.Task;
                            break;

                        case "TORTEZA.SYSMESSAGINGITEMS.JOURNALITEM":
                            RDOJournalItem rdoJournalItem = p_rdoFolder.Items.Add(rdoItemType.olJournal) as RDOJournalItem;
                            if (rdoJournalItem != null)
                            {
                                b_ItemSaved = SaveJournalItem(p_rdoFolder, rdoJournalItem, p_genericMessageItem, ref p_itemInfo, true);
                            }
                            p_itemInfo.Type = ItemType.Journal;
                            break;

                        case "TORTEZA.SYSMESSAGINGITEMS.NOTEITEM":
                            RDONoteItem rdoNoteItem = p_rdoFolder.Items.Add(rdoItemType.olNote) as RDONoteItem;
                            if (rdoNoteItem != null)
                            {
                                b_ItemSaved = SaveNoteItem(p_rdoFolder, rdoNoteItem, p_genericMessageItem, ref p_itemInfo, true);
                            }
                            p_itemInfo.Type = ItemType.StickyNote;
                            break;

                        case "TORTEZA.SYSMESSAGINGITEMS.DISTLISTITEM":
                            RDODistListItem rdoDistListItem = p_rdoFolder.Items.Add(rdoItemType.olDistributionList) as RDODistListItem;
                            if (rdoDistListItem != null)
                            {
                                b_ItemSaved = SaveDistListItem(p_rdoFolder, rdoDistListItem, p_genericMessageItem, ref p_itemInfo, true);
                            }
                            p_itemInfo.Type = ItemType.DistList;
                            break;

                        default:
                            // Everything not matched above, mail included, is created as a mail
                            // item. SaveMailItem then writes it only when the source really is a
                            // Mail; for any other type it returns false.
                            RDOMail rdoMailItem = p_rdoFolder.Items.Add(rdoItemType.olMail);
                            if (rdoMailItem != null)
                            {
                                b_ItemSaved = SaveMailItem(p_rdoFolder, rdoMailItem, p_genericMessageItem, ref p_itemInfo, true);
                            }
                            p_itemInfo.Type = ItemType.Email;
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions from Items.Add, or from anything a Save method does not catch itself,
                // are logged here and become false. When Items.Add is the step that throws,
                // p_itemInfo.Type keeps whatever value it had before.
                m_objLogFile.LogError("RedemptionMethods", "addItem", ex.Message);
                m_objLogFile.LogError("RedemptionMethods", "addItem", ex.StackTrace);
            }
            return b_ItemSaved;
        }
        /// <summary>
        /// Copies a contact onto the new RDO contact, adds its attachments, and saves when
        /// p_saveItem is true. All the copying runs inside one inner try: the first property that
        /// throws stops the copy and is logged, yet the partly filled contact is still saved and
        /// true is returned. Only a failing Save, or a failure outside that try, sets ErrorMsg and
        /// returns false. addAttachment passes false for p_saveItem when it builds a contact for an
        /// embedded attachment, because it saves the item itself.
        /// </summary>
        private bool saveContactItem(RDOFolder p_rdoDestFolder, RDOContactItem p_rdoContactItem, GenericMessageItem p_messageItem, ref ItemInfo p_itemInfo, bool p_saveItem)
        {
            string meth = "saveContactItem";
            ContactItem p_contactItem = null;
            bool b_saved = false;
            try
            {
                p_contactItem = p_messageItem as ContactItem;
                if (p_contactItem != null)
                {
                    try
                    {
                        // Body, HTMLBody and RTFBody are written in that order. The RTF body is
                        // used only when Body is null, not merely empty: Body "" with an RTF body
                        // leaves the RTF unused, while Body null with an RTF body writes it.
                        if (!string.IsNullOrEmpty(p_contactItem.Body))
                        {
                            p_rdoContactItem.Body = p_contactItem.Body;
                        }
                        if (!string.IsNullOrEmpty(p_contactItem.HTMLBody))
                        {
                            p_rdoContactItem.HTMLBody = p_contactItem.HTMLBody;
                        }
                        if (!string.IsNullOrEmpty(p_contactItem.RTFBody) && p_contactItem.Body == null)
                        {
                            p_rdoContactItem.RTFBody = p_contactItem.RTFBody;
                        }

                        p_rdoContactItem.AlternateRecipientAllowed = p_contactItem.AlternateRecipientAllowed;
                        // DateTime.MinValue and DateTime.MaxValue mean "not set": such dates are
                        // skipped, and the RDO property is left untouched. The contact, journal,
                        // note, appointment, task and mail savers apply this guard to every date
                        // they copy.
                        if (p_contactItem.Anniversary != DateTime.MinValue && p_contactItem.Anniversary != DateTime.MaxValue)
                        {
                            p_rdoContactItem.Anniversary = p_contactItem.Anniversary;
                        }
                        if (p_contactItem.Birthday != DateTime.MinValue && p_contactItem.Birthday != DateTime.MaxValue)
                        {
                            p_rdoContactItem.Birthday = p_contactItem.Birthday;
                        }
                        p_rdoContactItem.AssistantName = p_contactItem.AssistantName;
                        p_rdoContactItem.AssistantTelephoneNumber = p_contactItem.AssistantTelephoneNumber;
                        p_rdoContactItem.AutoForwarded = p_contactItem.AutoForwarded;
                        p_rdoContactItem.BCC = p_contactItem.BCC;
                        p_rdoContactItem.BillingInformation = p_contactItem.BillingInformation;
                        p_rdoContactItem.Business2TelephoneNumber = p_contactItem.Business2TelephoneNumber;
                        p_rdoContactItem.BusinessAddress = p_contactItem.BusinessAddress;
                        p_rdoContactItem.BusinessAddressCity = p_contactItem.BusinessAddressCity;
                        p_rdoContactItem.BusinessAddressCountry = p_contactItem.BusinessAddressCountry;
                        p_rdoContactItem.BusinessAddressPostalCode = p_contactItem.BusinessAddressPostalCode;
                        p_rdoContactItem.BusinessAddressPostOfficeBox = p_contactItem.BusinessAddressPostOfficeBox;
                        p_rdoContactItem.BusinessAddressState = p_contactItem.BusinessAddressState;
                        p_rdoContactItem.BusinessAddressStreet = p_contactItem.BusinessAddressStreet;
                        p_rdoContactItem.BusinessFaxNumber = p_contactItem.BusinessFaxNumber;
                        p_rdoContactItem.BusinessHomePage = p_contactItem.BusinessHomePage;
                        p_rdoContactItem.BusinessTelephoneNumber = p_contactItem.BusinessTelephoneNumber;
                        p_rdoContactItem.CallbackTelephoneNumber = p_contactItem.CallbackTelephoneNumber;
                        p_rdoContactItem.CarTelephoneNumber = p_contactItem.CarTelephoneNumber;
                        try
                        {
                            // Category failures are swallowed here without a log entry, and the
                            // contact is saved without categories.
                            p_rdoContactItem.Categories = p_contactItem.Categories;
                        }
                        catch (Exception)
                        {
                        }
                        p_rdoContactItem.CC = p_contactItem.CC;
                        p_rdoContactItem.Children = p_contactItem.Children;
                        p_rdoContactItem.Companies = p_contactItem.Companies;
                        p_rdoContactItem.CompanyMainTelephoneNumber = p_contactItem.CompanyMainTelephoneNumber;
                        p_rdoContactItem.CompanyName = p_contactItem.CompanyName;
                        p_rdoContactItem.ComputerNetworkName = p_contactItem.ComputerNetworkName;
                        p_rdoContactItem.ContactAccount = p_contactItem.ContactAccount;
                        p_rdoContactItem.ConversationTopic = p_contactItem.ConversationTopic;
                        p_rdoContactItem.CustomerID = p_contactItem.CustomerID;
                        if (p_contactItem.DeferredDeliveryTime != DateTime.MaxValue && p_contactItem.DeferredDeliveryTime != DateTime.MinValue)
                        {
                            p_rdoContactItem.DeferredDeliveryTime = p_contactItem.DeferredDeliveryTime;
                        }
                        p_rdoContactItem.DeleteAfterSubmit = p_contactItem.DeleteAfterSubmit;
                        p_rdoContactItem.Department = p_contactItem.Department;
                        p_rdoContactItem.DownloadPictures = p_contactItem.DownloadPictures;
                        p_rdoContactItem.Email1Address = p_contactItem.Email1Address;
                        p_rdoContactItem.Email1AddressType = p_contactItem.Email1AddressType;
                        p_rdoContactItem.Email1DisplayName = p_contactItem.Email1DisplayName;
                        p_rdoContactItem.Email2Address = p_contactItem.Email2Address;
                        p_rdoContactItem.Email2AddressType = p_contactItem.Email2AddressType;
                        p_rdoContactItem.Email2DisplayName = p_contactItem.Email2DisplayName;
                        p_rdoContactItem.Email3Address = p_contactItem.Email3Address;
                        p_rdoContactItem.Email3AddressType = p_contactItem.Email3AddressType;
                        p_rdoContactItem.Email3DisplayName = p_contactItem.Email3DisplayName;
                        if (p_contactItem.ExpiryTime != DateTime.MaxValue && p_contactItem.ExpiryTime != DateTime.MinValue)
                        {
                            p_rdoContactItem.ExpiryTime = p_contactItem.ExpiryTime;
                        }
                        p_rdoContactItem.FileAs = p_contactItem.FileAs;
                        // The integer is cast to the Redemption enum without a range check, so
                        // whatever value the source holds is written through. Gender and
                        // SelectedMailingAddress below are handled the same way.
                        p_rdoContactItem.FileUnderId = (rdoFileUnderId)p_contactItem.FileUnderId; 
                        p_rdoContactItem.FirstName = p_contactItem.FirstName;
                        if (p_contactItem.FlagDueBy != DateTime.MinValue && p_contactItem.FlagDueBy != DateTime.MaxValue)
                        {
                            p_rdoContactItem.FlagDueBy = p_contactItem.FlagDueBy;
                        }
                        p_rdoContactItem.FlagIcon = p_contactItem.FlagIcon;
                        p_rdoContactItem.FlagRequest = p_contactItem.FlagRequest;
                        p_rdoContactItem.FTPSite = p_contactItem.FTPSite;
                        p_rdoContactItem.FullName = p_contactItem.FullName;
                        p_rdoContactItem.Gender = (rdoGender)p_contactItem.Gender;
                        p_rdoContactItem.GovernmentIDNumber = p_contactItem.GovernmentIDNumber;
                        p_rdoContactItem.HidePaperClip = p_contactItem.HidePaperClip;
                        p_rdoContactItem.Hobby = p_contactItem.Hobby;
                        p_rdoContactItem.Home2TelephoneNumber = p_contactItem.Home2TelephoneNumber;
                        p_rdoContactItem.HomeAddress = p_contactItem.HomeAddress;
                        p_rdoContactItem.HomeAddressCity = p_contactItem.HomeAddressCity;
                        p_rdoContactItem.HomeAddressCountry = p_contactItem.HomeAddressCountry;
                        p_rdoContactItem.HomeAddressPostalCode = p_contactItem.HomeAddressPostalCode;
                        p_rdoContactItem.HomeAddressPostOfficeBox = p_contactItem.HomeAddressPostOfficeBox;
                        p_rdoContactItem.HomeAddressState = p_contactItem.HomeAddressState;
                        p_rdoContactItem.HomeAddressStreet = p_contactItem.HomeAddressStreet;
                        p_rdoContactItem.HomeFaxNumber = p_contactItem.HomeFaxNumber;
                        p_rdoContactItem.HomeTelephoneNumber = p_contactItem.HomeTelephoneNumber;
                        // Importance is copied only when it lies between 0 and 2; any other value
                        // leaves the item's own importance in place.
                        if (p_contactItem.Importance >= 0 && p_contactItem.Importance <= 2)
                        {
                            p_rdoContactItem.Importance = p_contactItem.Importance;
                        }
                        p_rdoContactItem.IMAddress = p_contactItem.IMAddress;
                        p_rdoContactItem.Initials = p_contactItem.Initials;
                        p_rdoContactItem.InternetFreeBusyAddress = p_contactItem.InternetFreeBusyAddress;
                        p_rdoContactItem.ISDNNumber = p_contactItem.ISDNNumber;
                        p_rdoContactItem.JobTitle = p_contactItem.JobTitle;
                        p_rdoContactItem.Journal = p_contactItem.Journal;
                        p_rdoContactItem.Language = p_contactItem.Language;
                        p_rdoContactItem.LastName = p_contactItem.LastName;
                        p_rdoContactItem.MailingAddress = p_contactItem.MailingAddress;
                        p_rdoContactItem.MailingAddressCity = p_contactItem.MailingAddressCity;
                        p_rdoContactItem.MailingAddressCountry = p_contactItem.MailingAddressCountry;
                        p_rdoContactItem.MailingAddressPostalCode = p_contactItem.MailingAddressPostalCode;
                        p_rdoContactItem.MailingAddressPostOfficeBox = p_contactItem.MailingAddressPostOfficeBox;
                        p_rdoContactItem.MailingAddressState = p_contactItem.MailingAddressState;
                        p_rdoContactItem.MailingAddressStreet = p_contactItem.MailingAddressStreet;
                        p_rdoContactItem.ManagerName = p_contactItem.ManagerName;
                        // The message class is always set to the contact class, whatever class the
                        // source item had.
                        p_rdoContactItem.MessageClass = "IPM.Contact";
                        p_rdoContactItem.MiddleName = p_contactItem.MiddleName;
                        p_rdoContactItem.Mileage = p_contactItem.Mileage;
                        p_rdoContactItem.MobileTelephoneNumber = p_contactItem.MobileTelephoneNumber;
                        p_rdoContactItem.NetMeetingAlias = p_contactItem.NetMeetingAlias;
                        p_rdoContactItem.NetMeetingServer = p_contactItem.NetMeetingServer;
                        p_rdoContactItem.NickName = p_contactItem.NickName;
                        p_rdoContactItem.NoAging = p_contactItem.NoAging;
                        p_rdoContactItem.OfficeLocation = p_contactItem.OfficeLocation;
                        p_rdoContactItem.OrganizationalIDNumber = p_contactItem.OrganizationalIDNumber;
                        p_rdoContactItem.OriginatorDeliveryReportRequested = p_contactItem.OriginatorDeliveryReportRequested;
                        p_rdoContactItem.OtherAddress = p_contactItem.OtherAddress;
                        p_rdoContactItem.OtherAddressCity = p_contactItem.OtherAddressCity;
                        p_rdoContactItem.OtherAddressCountry = p_contactItem.OtherAddressCountry;
                        p_rdoContactItem.OtherAddressPostalCode = p_contactItem.OtherAddressPostalCode;
                        p_rdoContactItem.OtherAddressPostOfficeBox = p_contactItem.OtherAddressPostOfficeBox;
                        p_rdoContactItem.OtherAddressState = p_contactItem.OtherAddressState;
                        p_rdoContactItem.OtherAddressStreet = p_contactItem.OtherAddressStreet;
                        p_rdoContactItem.OtherFaxNumber = p_contactItem.OtherFaxNumber;
                        p_rdoContactItem.OtherTelephoneNumber = p_contactItem.OtherTelephoneNumber;
                        p_rdoContactItem.PagerNumber = p_contactItem.PagerNumber;
                        p_rdoContactItem.PersonalHomePage = p_contactItem.PersonalHomePage;
                        p_rdoContactItem.PrimaryTelephoneNumber = p_contactItem.PrimaryTelephoneNumber;
                        p_rdoContactItem.Profession = p_contactItem.Profession;
                        p_rdoContactItem.RadioTelephoneNumber = p_contactItem.RadioTelephoneNumber;
                        p_rdoContactItem.ReadReceiptRequested = p_contactItem.ReadReceiptRequested;
                        p_rdoContactItem.ReceivedByName = p_contactItem.ReceivedByName;
                        p_rdoContactItem.ReceivedOnBehalfOfName = p_contactItem.ReceivedOnBehalfOfName;
                        if (p_contactItem.ReceivedTime != DateTime.MinValue && p_contactItem.ReceivedTime != DateTime.MaxValue)
                        {
                            p_rdoContactItem.ReceivedTime = p_contactItem.ReceivedTime;
                        }
                        p_rdoContactItem.RecipientReassignmentProhibited = p_contactItem.RecipientReassignmentProhibited;
                        // Reminder fields are copied only when the source has a reminder set;
                        // otherwise the new contact keeps its own reminder state, and a reminder
                        // time also has to be a real date.
                        if (p_contactItem.ReminderSet)
                        {
                            p_rdoContactItem.ReferredBy = p_contactItem.ReferredBy;
                            p_rdoContactItem.ReminderOverrideDefault = p_contactItem.ReminderOverrideDefault;
                            p_rdoContactItem.ReminderPlaySound = p_contactItem.ReminderPlaySound;
                            p_rdoContactItem.ReminderSet = p_contactItem.ReminderSet;
                            p_rdoContactItem.ReminderSoundFile = p_contactItem.ReminderSoundFile;
                            if (p_contactItem.ReminderTime != DateTime.MaxValue && p_contactItem.ReminderTime != DateTime.MinValue)
                            {
                                p_rdoContactItem.ReminderTime = p_contactItem.ReminderTime;
                            }
                        }
                        p_rdoContactItem.SelectedMailingAddress = (rdoMailingAddress)p_contactItem.SelectedMailingAddress;
                        p_rdoContactItem.SenderEmailAddress = p_contactItem.SenderEmailAddress;
                        p_rdoContactItem.SenderEmailType = p_contactItem.SenderEmailType;
                        p_rdoContactItem.SenderName = p_contactItem.SenderName;
                        p_rdoContactItem.Sensitivity = p_contactItem.Sensitivity;
                        p_rdoContactItem.Sent = p_contactItem.Sent;
                        if (p_contactItem.SentOn != DateTime.MaxValue && p_contactItem.SentOn != DateTime.MinValue)
                        {
                            p_rdoContactItem.SentOn = p_contactItem.SentOn;
                        }
                        p_rdoContactItem.SentOnBehalfOfEmailAddress = p_contactItem.SentOnBehalfOfEmailAddress;
                        p_rdoContactItem.SentOnBehalfOfEmailType = p_contactItem.SentOnBehalfOfEmailType;
                        p_rdoContactItem.SentOnBehalfOfName = p_contactItem.SentOnBehalfOfName;
                        p_rdoContactItem.Spouse = p_contactItem.Spouse;
                        p_rdoContactItem.Subject = p_contactItem.Subject;
                        p_rdoContactItem.Suffix = p_contactItem.Suffix;
                        p_rdoContactItem.TelexNumber = p_contactItem.TelexNumber;
                        p_rdoContactItem.Title = p_contactItem.Title;
                        p_rdoContactItem.To = p_contactItem.To;
                        p_rdoContactItem.TTYTDDTelephoneNumber = p_contactItem.TTYTDDTelephoneNumber;
                        p_rdoContactItem.UnRead = p_contactItem.UnRead;
                        p_rdoContactItem.User1 = p_contactItem.User1;
                        p_rdoContactItem.User2 = p_contactItem.User2;
                        p_rdoContactItem.User3 = p_contactItem.User3;
                        p_rdoContactItem.User4 = p_contactItem.User4;
                        p_rdoContactItem.UserCertificate = p_contactItem.UserCertificate;
                        p_rdoContactItem.VotingOptions = p_contactItem.VotingOptions;
                        p_rdoContactItem.VotingResponse = p_contactItem.VotingResponse;
                        p_rdoContactItem.WebPage = p_contactItem.WebPage;
                        p_rdoContactItem.YomiCompanyName = p_contactItem.YomiCompanyName;
                        p_rdoContactItem.YomiFirstName = p_contactItem.YomiFirstName;
                        p_rdoContactItem.YomiLastName = p_contactItem.YomiLastName;
                        // Attachments are added last, after all the properties and still inside
                        // the inner try; addAttachment logs its own failures.
                        addAttachment(p_rdoDestFolder, p_rdoContactItem as RDOMail, p_contactItem);
                    }
                    catch (Exception err)
                    {
                        m_objLogFile.LogError("RedemptionMethods", meth, err.Message);
                        m_objLogFile.LogError("RedemptionMethods", meth, err.StackTrace);
                    }
                    // Save runs even when the property copy above was cut short by an exception.
                    if (p_saveItem)
                    {
                        p_rdoContactItem.Save();
                    }
                    b_saved = true;
                }
            }
            catch (Exception ex)
            {
                // Reached when the cast, Save, or something outside the inner try fails; the
                // message goes back to the caller through ItemInfo.
                p_itemInfo.ErrorMsg = ex.Message;
                m_objLogFile.LogError("RedemptionMethods", meth, ex.Message);
                m_objLogFile.LogError("RedemptionMethods", meth, ex.StackTrace);
                return false;
            }
            finally
            {
                // Clearing these references affects only this method's locals and parameters. The
                // caller's RDO item and source item stay as they are, and no COM object is
                // released here.
                p_contactItem = null;
                p_rdoContactItem = null;
                p_messageItem = null;
            }
            return b_saved;
        }

        /// <summary>
        /// Copies a distribution list and its members onto the new RDO list. Unlike the other
        /// savers, most properties are written only when the source holds more than a default: true
        /// booleans, non-empty strings, numbers in range, and dates other than the year-4500
        /// marker. Attachments are added first, before any property. A failure outside the
        /// named-property block aborts the copy, sets ErrorMsg and returns false without saving.
        /// </summary>
        private bool SaveDistListItem(RDOFolder p_rdoFolder, RDODistListItem p_rdoDistListItem, GenericMessageItem p_messageItem, ref ItemInfo p_itemInfo, bool p_saveItem)
        {
            DistListItem distlistitem = null;
            bool b_saved = false;
            try
            {
                distlistitem = p_messageItem as DistListItem;
                if (distlistitem != null)
                {
                    addAttachment(p_rdoFolder, p_rdoDistListItem as RDOMail, distlistitem);

                    // A false source value is never written, so the RDO list keeps its starting
                    // value for these flags.
                    if (distlistitem.AlternateRecipientAllowed)
                    {
                        p_rdoDistListItem.AlternateRecipientAllowed = distlistitem.AlternateRecipientAllowed;
                    }
                    if (distlistitem.AutoForwarded)
                    {
                        p_rdoDistListItem.AutoForwarded = distlistitem.AutoForwarded;
                    }
                    if (!string.IsNullOrEmpty(distlistitem.BCC))
                    {
                        p_rdoDistListItem.BCC = distlistitem.BCC;
                    }

                    if (!string.IsNullOrEmpty(distlistitem.BillingInformation))
                    {
                        p_rdoDistListItem.BillingInformation = distlistitem.BillingInformation;
                    }

                    if (!string.IsNullOrEmpty(distlistitem.Body))
                    {
                        p_rdoDistListItem.Body = distlistitem.Body;
                    }

                    // BodyFormat is accepted only as 1, 2 or 3; zero and larger values leave the
                    // format alone.
                    if (distlistitem.BodyFormat > 0 && distlistitem.BodyFormat < 4)
                    {
                        p_rdoDistListItem.BodyFormat = distlistitem.BodyFormat;
                    }

                    if (!string.IsNullOrEmpty(distlistitem.Categories))
                    {
                        p_rdoDistListItem.Categories = distlistitem.Categories;
                    }

                    if (!string.IsNullOrEmpty(distlistitem.CC))
                    {
                        p_rdoDistListItem.CC = distlistitem.CC;
                    }

                    // CheckSum and FlagStatus are written only when they are positive.
                    if (distlistitem.CheckSum > 0)
                    {
                        p_rdoDistListItem.CheckSum = distlistitem.CheckSum;
                    }

                    if (!string.IsNullOrEmpty(distlistitem.Companies))
                    {
                        p_rdoDistListItem.Companies = distlistitem.Companies;
                    }

                    if (!string.IsNullOrEmpty(distlistitem.ConversationTopic))
                    {
                        p_rdoDistListItem.ConversationTopic = distlistitem.ConversationTopic;
                    }

                    // For distribution lists, "not set" means midnight on 1 January 4500, parsed
                    // with the invariant culture so that the month and day order is fixed.
                    // DateTime.MinValue and DateTime.MaxValue are not filtered here and are
                    // written like any other date. The literal is parsed again for every
                    // comparison.
                    if (distlistitem.DeferredDeliveryTime != DateTime.Parse("1/1/4500 12:00:00 AM", System.Globalization.CultureInfo.InvariantCulture))
                    {
                        p_rdoDistListItem.DeferredDeliveryTime = distlistitem.DeferredDeliveryTime;
                    }

                    if (distlistitem.DeleteAfterSubmit)
                    {
                        p_rdoDistListItem.DeleteAfterSubmit = distlistitem.DeleteAfterSubmit;
                    }

                    if (!string.IsNullOrEmpty(distlistitem.DLName))
                    {
                        p_rdoDistListItem.DLName = distlistitem.DLName;
                    }

                    if (distlistitem.DownloadPictures)
                    {
                        p_rdoDistListItem.DownloadPictures = distlistitem.DownloadPictures;
                    }

                    if (distlistitem.ExpiryTime != DateTime.Parse("1/1/4500 12:00:00 AM", System.Globalization.CultureInfo.InvariantCulture))
                    {
                        p_rdoDistListItem.ExpiryTime = distlistitem.ExpiryTime;
                    }

                    if (distlistitem.FlagDueBy != DateTime.Parse("1/1/4500 12:00:00 AM", System.Globalization.CultureInfo.InvariantCulture))
                    {
                        p_rdoDistListItem.FlagDueBy = distlistitem.FlagDueBy;
                    }

                    // FlagIcon is accepted from 1 to 6; 0 and values above 6 are skipped.
                    if (distlistitem.FlagIcon > 0 && distlistitem.FlagIcon <= 6)
                    {
                        p_rdoDistListItem.FlagIcon = distlistitem.FlagIcon;
                    }

                    if (!string.IsNullOrEmpty(distlistitem.FlagRequest))
                    {
                        p_rdoDistListItem.FlagRequest = distlistitem.FlagRequest;
                    }

                    if (distlistitem.FlagStatus > 0)
                    {
                        p_rdoDistListItem.FlagStatus = distlistitem.FlagStatus;
                    }

                    if (distlistitem.HidePaperClip)
                    {
                        p_rdoDistListItem.HidePaperClip = distlistitem.HidePaperClip;
                    }

                    if (!string.IsNullOrEmpty(distlistitem.HTMLBody))
                    {
                        p_rdoDistListItem.HTMLBody = distlistitem.HTMLBody;
                    }

                    // Importance is accepted from 0 to 2, as in the other savers.
                    if (distlistitem.Importance >= 0 && distlistitem.Importance <= 2)
                    {
                        p_rdoDistListItem.Importance = distlistitem.Importance;
                    }

                    // Members are added one at a time, in source order, with name, address and
                    // type; there is no duplicate check here. A null member collection adds
                    // nobody.
                    if (distlistitem.Members != null)
                    {
                        foreach (DistListEntry dle in distlistitem.Members)
                        {
                            p_rdoDistListItem.AddMemberEx(dle.Name, dle.EmailID, dle.Type);
                        }
                    }

                    if (!string.IsNullOrEmpty(distlistitem.Mileage))
                    {
                        p_rdoDistListItem.Mileage = distlistitem.Mileage;
                    }

                    if (distlistitem.OriginatorDeliveryReportRequested)
                    {
                        p_rdoDistListItem.OriginatorDeliveryReportRequested = distlistitem.OriginatorDeliveryReportRequested;
                    }

                    if (distlistitem.ReadReceiptRequested)
                    {
                        p_rdoDistListItem.ReadReceiptRequested = distlistitem.ReadReceiptRequested;
                    }

                    if (!string.IsNullOrEmpty(distlistitem.ReceivedByName))
                    {
                        p_rdoDistListItem.ReceivedByName = distlistitem.ReceivedByName;
                    }

                    if (!string.IsNullOrEmpty(distlistitem.ReceivedOnBehalfOfName))
                    {
                        p_rdoDistListItem.ReceivedOnBehalfOfName = distlistitem.ReceivedOnBehalfOfName;
                    }
                    if (distlistitem.ReceivedTime != DateTime.Parse("1/1/4500 12:00:00 AM", System.Globalization.CultureInfo.InvariantCulture))
                    {
                        p_rdoDistListItem.ReceivedTime = distlistitem.ReceivedTime;
                    }

                    if (!string.IsNullOrEmpty(distlistitem.RTFBody))
                    {
                        p_rdoDistListItem.RTFBody = distlistitem.RTFBody;
                    }

                    if (!string.IsNullOrEmpty(distlistitem.SenderEmailAddress))
                    {
                        p_rdoDistListItem.SenderEmailAddress = distlistitem.SenderEmailAddress;
                    }

                    if (!string.IsNullOrEmpty(distlistitem.SenderEmailType))
                    {
                        p_rdoDistListItem.SenderEmailType = distlistitem.SenderEmailType;
                    }

                    if (!string.IsNullOrEmpty(distlistitem.SenderName))
                    {
                        p_rdoDistListItem.SenderName = distlistitem.SenderName;
                    }

                    // Sensitivity is accepted from 0 to 3.
                    if (distlistitem.Sensitivity >= 0 && distlistitem.Sensitivity < 4)
                    {
                        p_rdoDistListItem.Sensitivity = distlistitem.Sensitivity;
                    }
                    // Sent is always set to true for distribution lists, whatever the source
                    // holds.
                    p_rdoDistListItem.Sent = true;
                    if (distlistitem.SentOn != DateTime.Parse("1/1/4500 12:00:00 AM", System.Globalization.CultureInfo.InvariantCulture))
                    {
                        p_rdoDistListItem.SentOn = distlistitem.SentOn;
                    }

                    if (!string.IsNullOrEmpty(distlistitem.SentOnBehalfOfEmailAddress))
                    {
                        p_rdoDistListItem.SentOnBehalfOfEmailAddress = distlistitem.SentOnBehalfOfEmailAddress;
                    }

                    if (!string.IsNullOrEmpty(distlistitem.SentOnBehalfOfEmailType))
                    {
                        p_rdoDistListItem.SentOnBehalfOfEmailType = distlistitem.SentOnBehalfOfEmailType;
                    }

                    if (!string.IsNullOrEmpty(distlistitem.SentOnBehalfOfName))
                    {
                        p_rdoDistListItem.SentOnBehalfOfName = distlistitem.SentOnBehalfOfName;
                    }

                    if (!string.IsNullOrEmpty(distlistitem.Subject))
                    {
                        p_rdoDistListItem.Subject = distlistitem.Subject;
                    }

                    if (!string.IsNullOrEmpty(distlistitem.To))
                    {
                        p_rdoDistListItem.To = distlistitem.To;
                    }

                    // Writes the source Flags value, widened to long, to the property whose tag is
                    // this integer. The write sits outside the small try below, so a failure here
                    // aborts the save and returns false.
                    p_rdoDistListItem.set_Fields(235339779, (long)distlistitem.Flags);
                    try
                    {
                        if (!string.IsNullOrEmpty(distlistitem.Contacts))
                        {
                            // The Contacts string goes to the named property at this schema path.
                            // A failure is logged, and the list is still saved.
                            p_rdoDistListItem.set_Fields("http://schemas.microsoft.com/mapi/id/{00062008-0000-0000-C000-000000000046}/853A101F", distlistitem.Contacts);
                        }
                    }
                    catch (Exception ex55)
                    {
                        m_objLogFile.LogError("RedemptionMethods", "SaveDistListItem", ex55.Message);
                        m_objLogFile.LogError("RedemptionMethods", "SaveDistListItem", ex55.StackTrace);
                    }

                    if (p_saveItem)
                    {
                        p_rdoDistListItem.Save();
                    }
                    b_saved = true;
                }
            }
            catch (Exception ex)
            {
                p_itemInfo.ErrorMsg = ex.Message;
                m_objLogFile.LogError("RedemptionMethods", "SaveDistListItem", ex.Message);
                m_objLogFile.LogError("RedemptionMethods", "SaveDistListItem", ex.StackTrace);
            }
            return b_saved;
        }

        /******************************************************************* 
       * Function Name: SaveJournalItem
       * Parameters   : RDOFolder, RDOJournalItem, GenericMessageItem (Journal Item),
       *                ItemInfo, save flag
       * Description  : This function will write Journal Item to Exchange Server Mail box.
       *******************************************************************/
        private bool SaveJournalItem(RDOFolder p_rdoFolder, RDOJournalItem p_rdoJournalItem, GenericMessageItem p_messageItem, ref ItemInfo p_itemInfo, bool p_saveItem)
        {
            // Copies a journal entry and saves it when p_saveItem is true. No inner try surrounds
            // the property copy, so the first failing assignment skips everything after it,
            // attachments and Save included, sets ErrorMsg and returns false. Only Categories and
            // Type have guards of their own, which log a failure and carry on.
            JournalItem p_journalItem = null;
            bool b_saved = false;

            try
            {
                p_journalItem = p_messageItem as JournalItem;

                if (p_journalItem != null)
                {
                    p_rdoJournalItem.AlternateRecipientAllowed = p_journalItem.AlternateRecipientAllowed;
                    p_rdoJournalItem.AutoForwarded = p_journalItem.AutoForwarded;
                    p_rdoJournalItem.BCC = p_journalItem.BCC;
                    p_rdoJournalItem.BillingInformation = p_journalItem.BillingInformation;
                    // A body is written only when it is non-empty. HTMLBody and RTFBody further
                    // down follow the same rule, in that order.
                    if (!string.IsNullOrEmpty(p_journalItem.Body))
                    {
                        p_rdoJournalItem.Body = p_journalItem.Body;
                    }
                    try
                    {
                        p_rdoJournalItem.Categories = p_journalItem.Categories;
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError("RedemptionMethods","SaveJournalItem",ex.Message);
                        m_objLogFile.LogError("RedemptionMethods","SaveJournalItem",ex.StackTrace);
                    }
                    p_rdoJournalItem.CC = p_journalItem.CC;
                    p_rdoJournalItem.Companies = p_journalItem.Companies;
                    p_rdoJournalItem.ConversationTopic = p_journalItem.ConversationTopic;
                    // The date guard is the same as for contacts: MinValue and MaxValue leave the
                    // RDO field untouched. End, ExpiryTime, FlagDueBy, ReceivedTime, SentOn and
                    // Start use it as well.
                    if (p_journalItem.DeferredDeliveryTime != DateTime.MinValue && p_journalItem.DeferredDeliveryTime != DateTime.MaxValue)
                    {
                        p_rdoJournalItem.DeferredDeliveryTime = p_journalItem.DeferredDeliveryTime;
                    }
                    p_rdoJournalItem.DeleteAfterSubmit = p_journalItem.DeleteAfterSubmit;
                    p_rdoJournalItem.DocPosted = p_journalItem.DocPosted;
                    p_rdoJournalItem.DocPrinted = p_journalItem.DocPrinted;
                    p_rdoJournalItem.DocRouted = p_journalItem.DocRouted;
                    p_rdoJournalItem.DocSaved = p_journalItem.DocSaved;
                    p_rdoJournalItem.DownloadPictures = p_journalItem.DownloadPictures;
                    if (p_journalItem.End != DateTime.MinValue && p_journalItem.End != DateTime.MaxValue)
                    {
                        p_rdoJournalItem.End = p_journalItem.End;
                    }

                    if (p_journalItem.ExpiryTime != DateTime.MinValue && p_journalItem.ExpiryTime != DateTime.MaxValue)
                    {
                        p_rdoJournalItem.ExpiryTime = p_journalItem.ExpiryTime;
                    }

                    if (p_journalItem.FlagDueBy != DateTime.MinValue && p_journalItem.FlagDueBy != DateTime.MaxValue)
                    {
                        p_rdoJournalItem.FlagDueBy = p_journalItem.FlagDueBy;
                    }
                    // FlagIcon, FlagRequest and FlagStatus are copied without range checks, unlike
                    // Importance below.
                    p_rdoJournalItem.FlagIcon = p_journalItem.FlagIcon;
                    p_rdoJournalItem.FlagRequest = p_journalItem.FlagRequest;

                    p_rdoJournalItem.FlagStatus = p_journalItem.FlagStatus;
                    p_rdoJournalItem.HidePaperClip = p_journalItem.HidePaperClip;
                    if (!string.IsNullOrEmpty(p_journalItem.HTMLBody))
                    {
                        p_rdoJournalItem.HTMLBody = p_journalItem.HTMLBody;
                    }

                    if (p_journalItem.Importance >= 0 && p_journalItem.Importance <= 2)
                    {
                        p_rdoJournalItem.Importance = p_journalItem.Importance;
                    }
                    // The message class is fixed to the journal class.
                    p_rdoJournalItem.MessageClass = "IPM.Activity";
                    p_rdoJournalItem.Mileage = p_journalItem.Mileage;
                    p_rdoJournalItem.OriginatorDeliveryReportRequested = p_journalItem.OriginatorDeliveryReportRequested;
                    p_rdoJournalItem.ReadReceiptRequested = p_journalItem.ReadReceiptRequested;
                    p_rdoJournalItem.ReceivedByName = p_journalItem.ReceivedByName;
                    p_rdoJournalItem.ReceivedOnBehalfOfName = p_journalItem.ReceivedOnBehalfOfName;
                    if (p_journalItem.ReceivedTime != DateTime.MinValue && p_journalItem.ReceivedTime != DateTime.MaxValue)
                    {
                        p_rdoJournalItem.ReceivedTime = p_journalItem.ReceivedTime;
                    }
                    p_rdoJournalItem.RecipientReassignmentProhibited = p_journalItem.RecipientReassignmentProhibited;
                    if (!string.IsNullOrEmpty(p_journalItem.RTFBody))
                    {
                        p_rdoJournalItem.RTFBody = p_journalItem.RTFBody;
                    }
                    p_rdoJournalItem.SenderEmailAddress = p_journalItem.SenderEmailAddress;
                    p_rdoJournalItem.SenderEmailType = p_journalItem.SenderEmailType;
                    p_rdoJournalItem.SenderName = p_journalItem.SenderName;
                    p_rdoJournalItem.Sensitivity = p_journalItem.Sensitivity;
                    if (p_journalItem.SentOn != DateTime.MinValue && p_journalItem.SentOn != DateTime.MaxValue)
                    {
                        p_rdoJournalItem.SentOn = p_journalItem.SentOn;
                    }
                    p_rdoJournalItem.SentOnBehalfOfEmailAddress = p_journalItem.SentOnBehalfOfEmailAddress;
                    p_rdoJournalItem.SentOnBehalfOfEmailType = p_journalItem.SentOnBehalfOfEmailType;
                    p_rdoJournalItem.SentOnBehalfOfName = p_journalItem.SentOnBehalfOfName;
                    if (p_journalItem.Start != DateTime.MinValue && p_journalItem.Start != DateTime.MaxValue)
                    {
                        p_rdoJournalItem.Start = p_journalItem.Start;
                    }
                    p_rdoJournalItem.Subject = p_journalItem.Subject;
                    p_rdoJournalItem.To = p_journalItem.To;
                    try
                    {
                        // Type comes from the source Type when that is not null, and otherwise
                        // from the source EntryID string. A failure here is logged, and the copy
                        // continues.
                        if (p_journalItem.Type != null)
                        {
                            p_rdoJournalItem.Type = p_journalItem.Type;
                        }
                        else if (p_journalItem.EntryID != null)
                        {
                            p_rdoJournalItem.Type = p_journalItem.EntryID;
                        }
                    }
                    catch (Exception ex1)
                    {
                        m_objLogFile.LogError("RedemptionMethods", "SaveJournalItem", ex1.Message);
                        m_objLogFile.LogError("RedemptionMethods", "SaveJournalItem", ex1.StackTrace);
                    }

                    p_rdoJournalItem.UnRead = p_journalItem.UnRead;

                    // Negative durations are skipped; a duration of zero is written.
                    if (p_journalItem.Duration >= 0)
                    {
                        p_rdoJournalItem.Duration = p_journalItem.Duration;
                    }

                    // Attachments are added after all the properties and before Save.
                    addAttachment(p_rdoFolder, p_rdoJournalItem as RDOMail, p_journalItem);
                    if (p_saveItem)
                    {
                        p_rdoJournalItem.Save();
                    }
                    b_saved = true;
                }
            }
            catch (Exception ex)
            {
                p_itemInfo.ErrorMsg = ex.Message;
                m_objLogFile.LogError("RedemptionMethods", "SaveJournalItem", ex.Message);
                m_objLogFile.LogError("RedemptionMethods", "SaveJournalItem", ex.StackTrace);
            }
            return b_saved;
        }

        /******************************************************************* 
        * Function Name: SaveNoteItem
        * Parameters   : RDOFolder, RDONoteItem, GenericMessageItem (Note Item),
        *                ItemInfo, save flag
        * Description  : This function will write Note Item to Exchange Server.
        *******************************************************************/
        private bool SaveNoteItem(RDOFolder p_rdoFolder, RDONoteItem p_rdoNoteItem, GenericMessageItem p_messageItem, ref ItemInfo p_itemInfo, bool p_saveItem)
        {
            // Copies a sticky note, adds its attachments, and saves when p_saveItem is true. As in
            // the journal saver, a failing assignment aborts the copy and the Save, sets ErrorMsg
            // and returns false; only Categories has a guard of its own. meth holds the method
            // name used in the log entries.
            string meth = "SaveNoteItem";
            NoteItem p_noteItem = null;
            bool b_saved = false;
            try
            {
                p_noteItem = p_messageItem as NoteItem;
                if (p_noteItem != null)
                {
                    p_rdoNoteItem.AlternateRecipientAllowed = p_noteItem.AlternateRecipientAllowed;
                    p_rdoNoteItem.AutoForwarded = p_noteItem.AutoForwarded;
                    // Each body form is written only when it is non-empty: Body first, then
                    // HTMLBody, then RTFBody.
                    if (!string.IsNullOrEmpty(p_noteItem.Body))
                    {
                        p_rdoNoteItem.Body = p_noteItem.Body;
                    }
                    if (!string.IsNullOrEmpty(p_noteItem.HTMLBody))
                    {
                        p_rdoNoteItem.HTMLBody = p_noteItem.HTMLBody;
                    }
                    if (!string.IsNullOrEmpty(p_noteItem.RTFBody))
                    {
                        p_rdoNoteItem.RTFBody = p_noteItem.RTFBody;
                    }
                    try
                    {
                        p_rdoNoteItem.Categories = p_noteItem.Categories;
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError("RedemptionMethods",meth,ex.Message);
                        m_objLogFile.LogError("RedemptionMethods",meth,ex.StackTrace);
                    }
                    p_rdoNoteItem.CC = p_noteItem.CC;
                    // The integer colour is cast to the Redemption note-colour enum without a
                    // range check. Left, Top and Height below are copied as they are.
                    p_rdoNoteItem.Color = (rdoNoteColor)p_noteItem.Color;
                    p_rdoNoteItem.Companies = p_noteItem.Companies;
                    p_rdoNoteItem.ConversationIndex = p_noteItem.ConversationIndex;
                    p_rdoNoteItem.ConversationTopic = p_noteItem.ConversationTopic;
                    if (p_noteItem.DeferredDeliveryTime != DateTime.MinValue && p_noteItem.DeferredDeliveryTime != DateTime.MaxValue)
                    {
                        p_rdoNoteItem.DeferredDeliveryTime = p_noteItem.DeferredDeliveryTime;
                    }
                    p_rdoNoteItem.DownloadPictures = p_noteItem.DownloadPictures;
                    if (p_noteItem.ExpiryTime != DateTime.MaxValue && p_noteItem.ExpiryTime != DateTime.MinValue)
                    {
                        p_rdoNoteItem.ExpiryTime = p_noteItem.ExpiryTime;
                    }

                    if (p_noteItem.FlagDueBy != DateTime.MinValue && p_noteItem.FlagDueBy != DateTime.MaxValue)
                    {
                        p_rdoNoteItem.FlagDueBy = p_noteItem.FlagDueBy;
                    }
                    p_rdoNoteItem.FlagIcon = p_noteItem.FlagIcon;
                    p_rdoNoteItem.FlagRequest = p_noteItem.FlagRequest;
                    p_rdoNoteItem.FlagStatus = p_noteItem.FlagStatus;
                    p_rdoNoteItem.Height = p_noteItem.Height;
                    p_rdoNoteItem.HidePaperClip = p_noteItem.HidePaperClip;
                    if (p_noteItem.Importance >= 0 && p_noteItem.Importance <= 2)
                    {
                        p_rdoNoteItem.Importance = p_noteItem.Importance;
                    }
                    p_rdoNoteItem.Left = p_noteItem.Left;
                    p_rdoNoteItem.Mileage = p_noteItem.Mileage;
                    p_rdoNoteItem.NoAging = p_noteItem.NoAging;
                    p_rdoNoteItem.OriginatorDeliveryReportRequested = p_noteItem.OriginatorDeliveryReportRequested;
                    p_rdoNoteItem.ReadReceiptRequested = p_noteItem.ReadReceiptRequested;
                    p_rdoNoteItem.ReceivedByName = p_noteItem.ReceivedByName;
                    p_rdoNoteItem.ReceivedOnBehalfOfName = p_noteItem.ReceivedOnBehalfOfName;
                    if (p_noteItem.ReceivedTime != DateTime.MaxValue && p_noteItem.ReceivedTime != DateTime.MinValue)
                    {
                        p_rdoNoteItem.ReceivedTime = p_noteItem.ReceivedTime;
                    }
                    p_rdoNoteItem.SenderEmailAddress = p_noteItem.SenderEmailAddress;
                    p_rdoNoteItem.SenderEmailType = p_noteItem.SenderEmailType;
                    p_rdoNoteItem.SenderName = p_noteItem.SenderName;
                    p_rdoNoteItem.Sensitivity = p_noteItem.Sensitivity;
                    // Sent is always set to true for notes.
                    p_rdoNoteItem.Sent = true;
                    if (p_noteItem.SentOn != DateTime.MaxValue && p_noteItem.SentOn != DateTime.MinValue)
                    {
                        p_rdoNoteItem.SentOn = p_noteItem.SentOn;
                    }
                    p_rdoNoteItem.SentOnBehalfOfEmailAddress = p_noteItem.SentOnBehalfOfEmailAddress;
                    p_rdoNoteItem.SentOnBehalfOfEmailType = p_noteItem.SentOnBehalfOfEmailType;
                    p_rdoNoteItem.SentOnBehalfOfName = p_noteItem.SentOnBehalfOfName;
                    p_rdoNoteItem.Top = p_noteItem.Top;
                    // The message class is set to the sticky-note class after the other fields.
                    p_rdoNoteItem.MessageClass = "IPM.StickyNote";
                    p_rdoNoteItem.To = p_noteItem.To;
                    p_rdoNoteItem.UnRead = p_noteItem.UnRead;
                    p_rdoNoteItem.Subject = p_noteItem.Subject;
                    addAttachment(p_rdoFolder, p_rdoNoteItem as RDOMail, p_noteItem);
                    if (p_saveItem)
                    {
                        p_rdoNoteItem.Save();
                    }
                    b_saved = true;
                }
            }
            catch (Exception ex)
            {
                p_itemInfo.ErrorMsg = ex.Message;
                m_objLogFile.LogError("RedemptionMethods",meth,ex.Message);
                m_objLogFile.LogError("RedemptionMethods",meth,ex.StackTrace);
            }
            finally
            {
                p_noteItem = null;
                p_rdoNoteItem = null;
            }
            return b_saved;
        }

        /******************************************************************* 
        * Function Name: SaveAppointmentItem
        * Parameters   : RDOFolder, RDOAppointmentItem, GenericMessageItem (Appointment),
        *                ItemInfo, save flag
        * Description  : This function will write Appointment item to Exchange Server Mail box.
        *******************************************************************/
        private bool SaveAppointmentItem(RDOFolder p_rdoDestFolder, RDOAppointmentItem p_rdoAppointmentItem, GenericMessageItem p_messageItem, ref ItemInfo p_itemInfo, bool p_saveItem)
        {
            // Copies an appointment, adds its attachments, applies recurrence when the source is
            // recurring, and saves. This saver calls Save whatever p_saveItem holds, so an
            // appointment built for an embedded attachment is saved here and then again by
            // addAttachment. It saves twice: once after the recurrence is set and again after
            // MeetingStatus is written. meth is used only as the method name in the log.
            string meth = "SaveAppointmnetItem";
            AppointmentItem p_appointmentItem;
            bool b_saved = false;

            try
            {
                p_appointmentItem = p_messageItem as AppointmentItem;
                if (p_appointmentItem != null)
                {
                    if (p_rdoAppointmentItem != null)
                    {
                        // The message class is set first, to the appointment class.
                        p_rdoAppointmentItem.MessageClass = "IPM.Appointment";
                        p_rdoAppointmentItem.BCC = p_appointmentItem.BCC;
                        // Unlike most savers, this one copies a body form whenever it is non-null,
                        // so an empty string is written as well.
                        if (p_appointmentItem.Body != null)
                        {
                            p_rdoAppointmentItem.Body = p_appointmentItem.Body;
                        }
                        if (p_appointmentItem.HTMLBody != null)
                        {
                            p_rdoAppointmentItem.HTMLBody = p_appointmentItem.HTMLBody;
                        }

                        if (p_appointmentItem.RTFBody != null)
                        {
                            p_rdoAppointmentItem.RTFBody = p_appointmentItem.RTFBody;
                        }

                        // A Categories failure is logged, and the copy continues.
                        try
                        {
                            p_rdoAppointmentItem.Categories = p_appointmentItem.Categories;
                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.LogError("RedemptionMethods", meth, ex.Message);
                            m_objLogFile.LogError("RedemptionMethods", meth, ex.StackTrace);
                        }
                        p_rdoAppointmentItem.CC = p_appointmentItem.CC;
                        p_rdoAppointmentItem.Companies = p_appointmentItem.Companies;
                        if (p_appointmentItem.DeferredDeliveryTime != DateTime.MaxValue && p_appointmentItem.DeferredDeliveryTime != DateTime.MinValue)
                        {
                            p_rdoAppointmentItem.DeferredDeliveryTime = p_appointmentItem.DeferredDeliveryTime;
                        }
                        if (p_appointmentItem.EndInEndTimeZone != DateTime.MinValue && p_appointmentItem.EndInEndTimeZone != DateTime.MaxValue)
                        {
                            p_rdoAppointmentItem.EndInEndTimeZone = p_appointmentItem.EndInEndTimeZone;
                        }
                        if (p_appointmentItem.EndUTC != DateTime.MinValue && p_appointmentItem.EndUTC != DateTime.MaxValue)
                        {
                            p_rdoAppointmentItem.EndUTC = p_appointmentItem.EndUTC;
                        }
                        if (p_appointmentItem.FlagDueBy != DateTime.MinValue && p_appointmentItem.FlagDueBy != DateTime.MaxValue)
                        {
                            p_rdoAppointmentItem.FlagDueBy = p_appointmentItem.FlagDueBy;
                        }
                        if (p_appointmentItem.Importance >= 0 && p_appointmentItem.Importance <= 2)
                        {
                            p_rdoAppointmentItem.Importance = p_appointmentItem.Importance;
                        }
                        p_rdoAppointmentItem.Location = p_appointmentItem.Location;
                        p_rdoAppointmentItem.MeetingWorkspaceURL = p_appointmentItem.MeetingWorkspaceURL;
                        p_rdoAppointmentItem.Mileage = p_appointmentItem.Mileage;
                        p_rdoAppointmentItem.OptionalAttendees = p_appointmentItem.OptionalAttendees;
                        p_rdoAppointmentItem.ReceivedByName = p_appointmentItem.ReceivedByName;
                        p_rdoAppointmentItem.ReceivedOnBehalfOfName = p_appointmentItem.ReceivedOnBehalfOfName;
                        if (p_appointmentItem.ReceivedTime != DateTime.MinValue && p_appointmentItem.ReceivedTime != DateTime.MaxValue)
                        {
                            p_rdoAppointmentItem.ReceivedTime = p_appointmentItem.ReceivedTime;
                        }

                        // The reminder block has its own try, and its failures are swallowed
                        // without a log entry. Reminder fields are copied only when the source
                        // reminder is set.
                        try
                        {
                            if (p_appointmentItem.ReminderSet)
                            {
                                p_rdoAppointmentItem.ReminderMinutesBeforeStart = p_appointmentItem.ReminderMinutesBeforeStart;
                                p_rdoAppointmentItem.ReminderSet = p_appointmentItem.ReminderSet;
                                p_rdoAppointmentItem.ReminderSoundFile = p_appointmentItem.ReminderSoundFile;
                                if (p_appointmentItem.ReminderTime != DateTime.MinValue && p_appointmentItem.ReminderTime != DateTime.MaxValue)
                                {
                                    p_rdoAppointmentItem.ReminderMinutesBeforeStart = p_appointmentItem.ReminderMinutesBeforeStart;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                        }
                        // ReplyTime follows the usual date guard; RequiredAttendees, Resources and
                        // the sender fields below are copied as they are.
                        if (p_appointmentItem.ReplyTime != DateTime.MinValue && p_appointmentItem.ReplyTime != DateTime.MaxValue)
                        {
                            p_rdoAppointmentItem.ReplyTime = p_appointmentItem.ReplyTime;
                        }
                        p_rdoAppointmentItem.RequiredAttendees = p_appointmentItem.RequiredAttendees;
                        p_rdoAppointmentItem.Resources = p_appointmentItem.Resources;
                        p_rdoAppointmentItem.ResponseRequested = p_appointmentItem.ResponseRequested;
                        p_rdoAppointmentItem.SendAsICal = p_appointmentItem.SendAsICal;
                        p_rdoAppointmentItem.SenderEmailAddress = p_appointmentItem.SenderEmailAddress;
                        p_rdoAppointmentItem.SenderEmailType = p_appointmentItem.SenderEmailType;
                        p_rdoAppointmentItem.SenderName = p_appointmentItem.SenderName;
                        p_rdoAppointmentItem.Sensitivity = p_appointmentItem.Sensitivity;
                        if (p_appointmentItem.SentOn != DateTime.MinValue && p_appointmentItem.SentOn != DateTime.MaxValue)
                        {
                            p_rdoAppointmentItem.SentOn = p_appointmentItem.SentOn;
                        }

                        if (p_appointmentItem.StartInStartTimeZone != DateTime.MinValue && p_appointmentItem.StartInStartTimeZone != DateTime.MaxValue)
                        {
                            p_rdoAppointmentItem.StartInStartTimeZone = p_appointmentItem.StartInStartTimeZone;
                        }

                        if (p_appointmentItem.StartUTC != DateTime.MinValue && p_appointmentItem.StartUTC != DateTime.MaxValue)
                        {
                            p_rdoAppointmentItem.StartUTC = p_appointmentItem.StartUTC;
                        }

                        // Start and End are written after the UTC and zone-specific values, and
                        // Duration and AllDayEvent after them. Where these values disagree, the
                        // later assignments are the last ones applied to the item.
                        if (p_appointmentItem.Start != DateTime.MinValue && p_appointmentItem.Start != DateTime.MaxValue)
                        {
                            p_rdoAppointmentItem.Start = p_appointmentItem.Start;
                        }
                        if (p_appointmentItem.End != DateTime.MinValue && p_appointmentItem.End != DateTime.MaxValue)
                        {
                            p_rdoAppointmentItem.End = p_appointmentItem.End;
                        }
                        p_rdoAppointmentItem.Duration = p_appointmentItem.Duration;
                        p_rdoAppointmentItem.AllDayEvent = p_appointmentItem.AllDayEvent;
                        p_rdoAppointmentItem.Subject = p_appointmentItem.Subject;
                        p_rdoAppointmentItem.To = p_appointmentItem.To;
                        p_rdoAppointmentItem.UnRead = p_appointmentItem.UnRead;
                        // BusyStatus is cast to the Redemption enum without a range check.
                        p_rdoAppointmentItem.BusyStatus = (rdoBusyStatus)p_appointmentItem.BusyStatus;
                    }
                    // Attachments are added outside the null check on the target; for a null item,
                    // addAttachment does nothing.
                    addAttachment(p_rdoDestFolder, p_rdoAppointmentItem as RDOMail, p_appointmentItem);

                    // Recurrence is applied before the first Save. Its result is not checked, and
                    // the appointment is saved whether or not SetRecurrence succeeded.
                    if (p_appointmentItem.IsRecurring)
                    {
                        SetRecurrence(p_rdoDestFolder, p_rdoAppointmentItem, p_appointmentItem,ref p_itemInfo, p_saveItem);
                    }
                    p_rdoAppointmentItem.Save();
                    // b_saved becomes true after the first Save. If the MeetingStatus write or the
                    // second Save then throws, the catch still records ErrorMsg, but the method
                    // returns true.
                    b_saved = true;
                    // MeetingStatus is cast from the source and written only after the item has
                    // been saved once.
                    p_rdoAppointmentItem.MeetingStatus = (rdoMeetingStatus)p_appointmentItem.MeetingStatus;
                    p_rdoAppointmentItem.Save();
                }
            }
            catch (Exception ex)
            {
                p_itemInfo.ErrorMsg = ex.Message;
                m_objLogFile.LogError("RedemptionMethods", meth, ex.Message);
                m_objLogFile.LogError("RedemptionMethods", meth, ex.StackTrace);
            }
            return b_saved;
        }

        /******************************************************************* 
        * Function Name: SaveTaskItem
        * Parameters   : RDOFolder, RDOTaskItem, GenericMessageItem (Task Item),
        *                ItemInfo, save flag
        * Description  : This function will write Task Item to Exchange Server mail box.
        *******************************************************************/
        private bool SaveTaskItem(RDOFolder p_rdoFolder, RDOTaskItem p_rdoTaskItem, GenericMessageItem p_messageItem, ref ItemInfo p_itemInfo, bool p_saveItem)
        {
            // Copies a task, adds its attachments, applies recurrence when the source is
            // recurring, and saves when p_saveItem is true. b_setBodyOnce lets a non-empty plain
            // Body win: it is written with the plain format and blocks the HTML and RTF bodies.
            // Without a plain body, HTMLBody is written with the HTML format, and RTFBody follows
            // it when present. As in the journal saver, a failing assignment aborts the rest, sets
            // ErrorMsg and returns false.
            string meth = "SaveTaskItem";
            TaskItem p_taskItem = null;
            bool b_saved = false;
            bool b_setBodyOnce = false;
            try
            {
                p_taskItem = p_messageItem as TaskItem;
                if (p_taskItem != null)
                {
                    p_rdoTaskItem.ActualWork = p_taskItem.ActualWork;
                    p_rdoTaskItem.BCC = p_taskItem.BCC;
                    p_rdoTaskItem.BillingInformation = p_taskItem.BillingInformation;
                    if (!string.IsNullOrEmpty(p_taskItem.Body))
                    {
                        p_rdoTaskItem.Body = p_taskItem.Body;
                        // Body "x" with HTMLBody "<b>x</b>" gives a plain-text task with body "x";
                        // an empty Body with the same HTMLBody gives an HTML task.
                        p_rdoTaskItem.BodyFormat = (int)rdoBodyFormat.olFormatPlain;
                        b_setBodyOnce = true;
                    }
                    try
                    {
                        p_rdoTaskItem.Categories = p_taskItem.Categories;
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError("RedemptionMethods",meth,ex.Message);
                        m_objLogFile.LogError("RedemptionMethods",meth,ex.StackTrace);
                    }
                    p_rdoTaskItem.CC = p_taskItem.CC;
                    p_rdoTaskItem.Companies = p_taskItem.Companies;
                    p_rdoTaskItem.Complete = p_taskItem.Complete;
                    if (p_taskItem.DateCompleted != DateTime.MinValue && p_taskItem.DateCompleted != DateTime.MaxValue)
                    {
                        p_rdoTaskItem.DateCompleted = p_taskItem.DateCompleted;
                    }
                    if (p_taskItem.DeferredDeliveryTime != DateTime.MinValue && p_taskItem.DeferredDeliveryTime != DateTime.MaxValue)
                    {
                        p_rdoTaskItem.DeferredDeliveryTime = p_taskItem.DeferredDeliveryTime;
                    }
                    // DelegationState is cast to the Redemption enum without a range check.
                    p_rdoTaskItem.DelegationState = (rdoTaskDelegationState)p_taskItem.DelegationState;
                    p_rdoTaskItem.DeleteAfterSubmit = p_taskItem.DeleteAfterSubmit;
                    if (p_taskItem.ExpiryTime != DateTime.MinValue && p_taskItem.ExpiryTime != DateTime.MaxValue)
                    {
                        p_rdoTaskItem.ExpiryTime = p_taskItem.ExpiryTime;
                    }
                    if (p_taskItem.FlagDueBy != DateTime.MinValue && p_taskItem.FlagDueBy != DateTime.MaxValue)
                    {
                        p_rdoTaskItem.FlagDueBy = p_taskItem.FlagDueBy;
                    }
                    p_rdoTaskItem.FlagIcon = p_taskItem.FlagIcon;
                    p_rdoTaskItem.FlagRequest = p_taskItem.FlagRequest;
                    p_rdoTaskItem.FlagStatus = p_taskItem.FlagStatus;
                    p_rdoTaskItem.HidePaperClip = p_taskItem.HidePaperClip;
                    // The HTML body is skipped whenever a plain body has already been written
                    // above, even if the source holds both.
                    if (!string.IsNullOrEmpty(p_taskItem.HTMLBody) && !b_setBodyOnce)
                    {
                        p_rdoTaskItem.HTMLBody = p_taskItem.HTMLBody;
                        p_rdoTaskItem.BodyFormat = (int)rdoBodyFormat.olFormatHTML;
                    }
                    if (p_taskItem.Importance >= 0 && p_taskItem.Importance <= 2)
                    {
                        p_rdoTaskItem.Importance = p_taskItem.Importance;
                    }
                    p_rdoTaskItem.MessageClass = "IPM.Task";
                    p_rdoTaskItem.Mileage = p_taskItem.Mileage;
                    p_rdoTaskItem.Ordinal = p_taskItem.Ordinal;
                    p_rdoTaskItem.OriginatorDeliveryReportRequested = p_taskItem.OriginatorDeliveryReportRequested;
                    p_rdoTaskItem.Owner = p_taskItem.Owner;
                    p_rdoTaskItem.PercentComplete = p_taskItem.PercentComplete;
                    p_rdoTaskItem.ReadReceiptRequested = p_taskItem.ReadReceiptRequested;
                    p_rdoTaskItem.ReceivedByName = p_taskItem.ReceivedByName;
                    p_rdoTaskItem.ReceivedOnBehalfOfName = p_taskItem.ReceivedOnBehalfOfName;                    
                    if (p_taskItem.ReceivedTime != DateTime.MinValue && p_taskItem.ReceivedTime != DateTime.MaxValue)
                    {
                        p_rdoTaskItem.ReceivedTime = p_taskItem.ReceivedTime;
                    }
                    // A reminder is copied only when the source has one, and ReminderTime also
                    // needs a real date.
                    if (p_taskItem.ReminderSet)
                    {
                        p_rdoTaskItem.ReminderSet = p_taskItem.ReminderSet;
                        if (p_taskItem.ReminderTime != DateTime.MinValue && p_taskItem.ReminderTime != DateTime.MaxValue)
                        {
                            p_rdoTaskItem.ReminderTime = p_taskItem.ReminderTime;
                        }
                    }
                    // RTFBody has the same precondition as HTMLBody, so a task without a plain
                    // body can receive both, the RTF body being written second.
                    if (!string.IsNullOrEmpty(p_taskItem.RTFBody) && !b_setBodyOnce)
                    {
                        p_rdoTaskItem.RTFBody = p_taskItem.RTFBody;
                    }
                    p_rdoTaskItem.Sensitivity = p_taskItem.Sensitivity;
                    if (p_taskItem.SentOn != DateTime.MinValue && p_taskItem.SentOn != DateTime.MaxValue)
                    {
                        p_rdoTaskItem.SentOn = p_taskItem.SentOn;
                    }
                    if (p_taskItem.StartDate != DateTime.MinValue && p_taskItem.StartDate != DateTime.MaxValue)
                    {
                        p_rdoTaskItem.StartDate = p_taskItem.StartDate;
                    }
                    if (p_taskItem.DueDate != DateTime.MinValue && p_taskItem.DueDate != DateTime.MaxValue)
                    {
                        p_rdoTaskItem.DueDate = p_taskItem.DueDate;
                    }

                    // Status is written as an int. PercentComplete and Complete are copied
                    // separately above and are not reconciled with it here.
                    p_rdoTaskItem.Status = (int)p_taskItem.Status;
                    p_rdoTaskItem.TeamTask = p_taskItem.TeamTask;
                    p_rdoTaskItem.TotalWork = p_taskItem.TotalWork;
                    p_rdoTaskItem.Subject = p_taskItem.Subject;
                    p_rdoTaskItem.To = p_taskItem.To;
                    p_rdoTaskItem.UnRead = p_taskItem.UnRead;
                    addAttachment(p_rdoFolder, p_rdoTaskItem as RDOMail, p_taskItem);

                    // Recurrence is applied before Save. For monthly patterns with several weekday
                    // entries, SetRecurrence also creates and saves further tasks.
                    if (p_taskItem.IsRecurring)
                    {
                        SetRecurrence(p_rdoFolder, p_rdoTaskItem, p_taskItem, ref p_itemInfo, p_saveItem);
                    }

                    if (p_saveItem)
                    {
                        p_rdoTaskItem.Save();
                    }
                    b_saved = true;
                }
            }
            catch (Exception ex)
            {
                p_itemInfo.ErrorMsg = ex.Message;
                m_objLogFile.LogError("RedemptionMethods", meth, ex.Message);
                m_objLogFile.LogError("RedemptionMethods", meth, ex.StackTrace);
            }
            return b_saved;
        }

        /******************************************************************* 
       * Function Name: SetRecurrence
       * Parameters   : 
       * Description  : This function will Set the Recurrence in the given Mapi Item for the Appointment item type.
       *******************************************************************/
        private bool SetRecurrence(RDOFolder p_rdoDestFolder, RDOAppointmentItem f_rdoAppointmentItem, AppointmentItem f_sysAppointmentItem, ref ItemInfo p_itemInfo ,bool p_saveItem)
        {
            // Puts the source appointment's recurrence onto the RDO appointment in one of two
            // ways. When the source carries a RecurrenceState string and a positive
            // RecurrenceType, both are written raw to the named properties at these schema paths.
            // Otherwise a pattern is built from RecurrenceObject through GetRecurrencePattern. The
            // method returns true unless an exception escapes the inner guards, so a pattern that
            // was only partly set can still report success.
            bool b_status = false;
            try
            {
                if (f_sysAppointmentItem != null)
                {
                    // The raw path needs RecurrenceState non-null and RecurrenceType positive. An
                    // empty RecurrenceState with a positive type still takes this path and writes
                    // only the type.
                    if (f_sysAppointmentItem.RecurrenceState != null && f_sysAppointmentItem.RecurrenceType > 0)
                    {
                        try
                        {
                            if (f_sysAppointmentItem.RecurrenceType > 0)
                            {
                                // Each raw write has its own try, so a failure writing the type
                                // does not stop the state string from being written, and the other
                                // way round.
                                f_rdoAppointmentItem.set_Fields("http://schemas.microsoft.com/mapi/id/{00062002-0000-0000-C000-000000000046}/82310003", f_sysAppointmentItem.RecurrenceType);
                            }
                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.LogError("RedemptionMethods", "SetRecurrence", ex.Message);
                            m_objLogFile.LogError("RedemptionMethods", "SetRecurrence", ex.StackTrace);
                        }
                        try
                        {
                            if (!string.IsNullOrEmpty(f_sysAppointmentItem.RecurrenceState))
                            {
                                f_rdoAppointmentItem.set_Fields("http://schemas.microsoft.com/mapi/id/{00062002-0000-0000-C000-000000000046}/82160102", f_sysAppointmentItem.RecurrenceState);
                            }
                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.LogError("RedemptionMethods", "SetRecurrence", ex.Message);
                            m_objLogFile.LogError("RedemptionMethods", "SetRecurrence", ex.StackTrace);
                        }
                        
                    }
                    else
                    {
                        RDORecurrencePattern rdoAppointmentRecurrPattern = null;
                        // This path needs RecurrenceObject to be set; when it is null, the switch
                        // below throws and the outer catch returns false.
                        rdoAppointmentRecurrPattern = f_rdoAppointmentItem.GetRecurrencePattern();
                        Recurrence recurrence = f_sysAppointmentItem.RecurrenceObject;
                        switch (f_sysAppointmentItem.RecurrenceObject.RecurrencePattern)
                        {
                            case RecType.Daily:
                                try
                                {
                                    if (recurrence.DailyRecurrence != null)
                                    {
                                        // Daily pattern: the interval is set only when it is
                                        // positive, the occurrence count always, and the pattern
                                        // start only when the recurrence start is a real date.
                                        rdoAppointmentRecurrPattern.RecurrenceType = rdoRecurrenceType.rptDaily;
                                        if (recurrence.DailyRecurrence.Interval > 0)
                                        {
                                            rdoAppointmentRecurrPattern.Interval = recurrence.DailyRecurrence.Interval;
                                        }
                                        rdoAppointmentRecurrPattern.Occurrences = recurrence.DailyRecurrence.Occurrence;
                                        if (recurrence.RecurrenceStartDate != DateTime.MinValue && recurrence.RecurrenceStartDate != DateTime.MaxValue)
                                        {
                                            rdoAppointmentRecurrPattern.PatternStartDate = recurrence.RecurrenceStartDate;
                                        }
                                        // End handling shared by every pattern type: NoEndDate on
                                        // the source sets NoEndDate on the pattern, and otherwise
                                        // a real end date becomes PatternEndDate. When the end
                                        // equals the start, one millisecond is added so that the
                                        // two values differ.
                                        if (!recurrence.DailyRecurrence.NoEndDate)
                                        {
                                            if (recurrence.RecurrenceEndDate != DateTime.MinValue && recurrence.RecurrenceEndDate != DateTime.MaxValue && recurrence.RecurrenceEndDate != DateTime.MinValue && recurrence.RecurrenceEndDate != DateTime.MaxValue)
                                            {
                                                if (recurrence.RecurrenceEndDate == recurrence.RecurrenceStartDate)
                                                {
                                                    rdoAppointmentRecurrPattern.PatternEndDate = recurrence.RecurrenceEndDate.AddMilliseconds(1.0D);
                                                }
                                                else
                                                {
                                                    rdoAppointmentRecurrPattern.PatternEndDate = recurrence.RecurrenceEndDate;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            rdoAppointmentRecurrPattern.NoEndDate = true;
                                        }
                                        if (recurrence.DailyRecurrence.EveryWeekDay)
                                        {
                                            // 0x3E is 2+4+8+16+32, the Monday-to-Friday bits in
                                            // the mask convention used throughout this method, and
                                            // it replaces any previous mask.
                                            rdoAppointmentRecurrPattern.DayOfWeekMask = 0x3E; //Monday-Friday
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    m_objLogFile.LogError("RedemptionMethods", "SetRecurrence", ex.Message);
                                    m_objLogFile.LogError("RedemptionMethods", "SetRecurrence", ex.StackTrace);
                                }
                                break;
                            case RecType.Weekly:
                                if (f_sysAppointmentItem.RecurrenceObject.WeeklyRecurrence != null)
                                {
                                    // Weekly pattern: interval and occurrence count are copied as
                                    // given, without the positive check used for daily patterns.
                                    rdoAppointmentRecurrPattern.RecurrenceType = rdoRecurrenceType.rptWeekly;
                                    rdoAppointmentRecurrPattern.Interval = recurrence.WeeklyRecurrence.Interval;
                                    rdoAppointmentRecurrPattern.Occurrences = recurrence.WeeklyRecurrence.Occurrence;
                                    if (recurrence.RecurrenceStartDate != DateTime.MinValue && recurrence.RecurrenceStartDate != DateTime.MaxValue)
                                    {
                                        rdoAppointmentRecurrPattern.PatternStartDate = recurrence.RecurrenceStartDate;
                                    }
                                    if (!recurrence.WeeklyRecurrence.NoEndDate)
                                    {
                                        if (recurrence.RecurrenceEndDate != DateTime.MinValue && recurrence.RecurrenceEndDate != DateTime.MaxValue)
                                        {
                                            if (recurrence.RecurrenceEndDate == recurrence.RecurrenceStartDate)
                                            {
                                                rdoAppointmentRecurrPattern.PatternEndDate = recurrence.RecurrenceEndDate.AddMilliseconds(1.0D);
                                            }
                                            else
                                            {
                                                rdoAppointmentRecurrPattern.PatternEndDate = recurrence.RecurrenceEndDate;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        rdoAppointmentRecurrPattern.NoEndDate = true;
                                    }
                                    // WeekDays is a ";"-separated list of day codes, "0" for
                                    // Sunday up to "6" for Saturday, and each code ORs one bit
                                    // into the mask. For "1;3;5" the mask becomes 2|8|32 = 42:
                                    // Monday, Wednesday and Friday. Codes that do not match
                                    // exactly, such as " 3" with a space, are ignored. A null
                                    // WeekDays throws, and the outer catch returns false.
                                    string[] arrWeekDays = recurrence.WeeklyRecurrence.WeekDays.Split(';');
                                    string strWeekDay = string.Empty;
                                    foreach (string weekDay in arrWeekDays)
                                    {
                                        switch (weekDay)
                                        {
                                            case "1":
                                                rdoAppointmentRecurrPattern.DayOfWeekMask |= 2; //Monday;
                                                break;
                                            case "2":
                                                rdoAppointmentRecurrPattern.DayOfWeekMask |= 4;//Tuesday
                                                break;
                                            case "3":
                                                rdoAppointmentRecurrPattern.DayOfWeekMask |= 8;//Wednesyday
                                                break;
                                            case "4":
                                                rdoAppointmentRecurrPattern.DayOfWeekMask |= 16; //Thursday;
                                                break;
                                            case "5":
                                                rdoAppointmentRecurrPattern.DayOfWeekMask |= 32; //Friday;
                                                break;
                                            case "6":
                                                rdoAppointmentRecurrPattern.DayOfWeekMask |= 64; //Saturday;
                                                break;
                                            case "0":
                                                rdoAppointmentRecurrPattern.DayOfWeekMask |= 1; //Sunday;
                                                break;
                                            default:
                                                break;
                                        }
                                    }
                                }
                                break;
                            case RecType.Monthly:
                                if (f_sysAppointmentItem.RecurrenceObject.MonthlyRecurrence != null)
                                {
                                    // Monthly on a fixed day: DayOfMonth is converted to an
                                    // integer and the monthly type is used; interval, occurrences
                                    // and dates follow the shared rules.
                                    if (recurrence.MonthlyRecurrence.RecSubType == RecSubType.RecurrenceOnMonthDay)
                                    {
                                        rdoAppointmentRecurrPattern.RecurrenceType = rdoRecurrenceType.rptMonthly;
                                        rdoAppointmentRecurrPattern.DayOfMonth = Convert.ToInt32(recurrence.MonthlyRecurrence.DayOfMonth);
                                        rdoAppointmentRecurrPattern.Interval = recurrence.MonthlyRecurrence.Interval;
                                        rdoAppointmentRecurrPattern.Occurrences = recurrence.MonthlyRecurrence.Occurrence;
                                        if (recurrence.RecurrenceStartDate != DateTime.MinValue && recurrence.RecurrenceStartDate != DateTime.MaxValue)
                                        {
                                            rdoAppointmentRecurrPattern.PatternStartDate = recurrence.RecurrenceStartDate;
                                        }
                                        if (!recurrence.MonthlyRecurrence.NoEndDate)
                                        {
                                            if (recurrence.RecurrenceEndDate != DateTime.MinValue && recurrence.RecurrenceEndDate != DateTime.MaxValue)
                                            {
                                                if (recurrence.RecurrenceEndDate == recurrence.RecurrenceStartDate)
                                                {
                                                    rdoAppointmentRecurrPattern.PatternEndDate = recurrence.RecurrenceEndDate.AddMilliseconds(1.0D);
                                                }
                                                else
                                                {
                                                    rdoAppointmentRecurrPattern.PatternEndDate = recurrence.RecurrenceEndDate;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            rdoAppointmentRecurrPattern.NoEndDate = true;
                                        }
                                    }
                                    else
                                    {
                                        // Monthly on the Nth weekday: Week_Day holds ";"-separated
                                        // entries of the form "instance.day", and only the first
                                        // is applied here. For "2.1;4.3", the first entry gives
                                        // Instance 2 and mask 2, the second Monday. A malformed
                                        // entry, with no "." or with a non-numeric instance,
                                        // throws; the catch logs it and leaves the pattern as far
                                        // as it got.
                                        try
                                        {
                                            string[] arrWeekDayInstance = null;
                                            string strWeekDay = recurrence.MonthlyRecurrence.Week_Day;

                                            arrWeekDayInstance = strWeekDay.Split(';');
                                            // The mask is cleared first so that only the day from
                                            // the first entry ends up set.
                                            rdoAppointmentRecurrPattern.DayOfWeekMask = 0;
                                            if (arrWeekDayInstance.Length > 0)
                                            {
                                                string instanceDayWeek = arrWeekDayInstance[0];
                                                string[] day_Instance = instanceDayWeek.Split('.');
                                                // The instance is parsed with Convert.ToInt32, so
                                                // "2" becomes 2. The part after the "." must be one
                                                // of the exact codes "0" to "6", or no day bit is
                                                // set.
                                                rdoAppointmentRecurrPattern.Instance = Convert.ToInt32(day_Instance[0]);
                                                switch (day_Instance[1])
                                                {
                                                    case "1":
                                                        rdoAppointmentRecurrPattern.DayOfWeekMask |= 2; //Monday;
                                                        break;
                                                    case "2":
                                                        rdoAppointmentRecurrPattern.DayOfWeekMask |= 4;//Tuesday
                                                        break;
                                                    case "3":
                                                        rdoAppointmentRecurrPattern.DayOfWeekMask |= 8;//Wednesyday
                                                        break;
                                                    case "4":
                                                        rdoAppointmentRecurrPattern.DayOfWeekMask |= 16; //Thursday;
                                                        break;
                                                    case "5":
                                                        rdoAppointmentRecurrPattern.DayOfWeekMask |= 32; //Friday;
                                                        break;
                                                    case "6":
                                                        rdoAppointmentRecurrPattern.DayOfWeekMask |= 64; //Saturday;
                                                        break;
                                                    case "0":
                                                        rdoAppointmentRecurrPattern.DayOfWeekMask |= 1; //Sunday;
                                                        break;
                                                    default:
                                                        break;
                                                }
                                            }
                                            rdoAppointmentRecurrPattern.RecurrenceType = rdoRecurrenceType.rptMonthNth;
                                            rdoAppointmentRecurrPattern.Interval = recurrence.MonthlyRecurrence.Interval;
                                            rdoAppointmentRecurrPattern.Occurrences = recurrence.MonthlyRecurrence.Occurrence;
                                            if (recurrence.RecurrenceStartDate != DateTime.MinValue && recurrence.RecurrenceStartDate != DateTime.MaxValue)
                                            {
                                                rdoAppointmentRecurrPattern.PatternStartDate = recurrence.RecurrenceStartDate;
                                            }
                                            if (!recurrence.MonthlyRecurrence.NoEndDate)
                                            {
                                                if (recurrence.RecurrenceEndDate != DateTime.MinValue && recurrence.RecurrenceEndDate != DateTime.MaxValue)
                                                {
                                                    if (recurrence.RecurrenceEndDate == recurrence.RecurrenceStartDate)
                                                    {
                                                        rdoAppointmentRecurrPattern.PatternEndDate = recurrence.RecurrenceEndDate.AddMilliseconds(1.0D);
                                                    }
                                                    else
                                                    {
                                                        rdoAppointmentRecurrPattern.PatternEndDate = recurrence.RecurrenceEndDate;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                rdoAppointmentRecurrPattern.NoEndDate = true;
                                            }
                                            f_sysAppointmentItem.RecurrenceObject = recurrence;
                                            // The consumed entry is removed from the source
                                            // recurrence, which changes the caller's object:
                                            // "2.1;4.3" becomes "4.3", and a single remaining
                                            // entry becomes "".
                                            if (strWeekDay.Contains(";"))
                                            {
                                                strWeekDay = strWeekDay.Substring(strWeekDay.IndexOf(';') + 1);
                                                recurrence.MonthlyRecurrence.Week_Day = strWeekDay;
                                            }
                                            else
                                            {
                                                strWeekDay = "";
                                                recurrence.MonthlyRecurrence.Week_Day = strWeekDay;
                                            }
                                            // While entries remain, the current appointment is
                                            // saved, and a new appointment created in the same
                                            // folder is filled by SaveAppointmentItem from the
                                            // same source. That call lands here again and consumes
                                            // the next entry. For "2.1;4.3" the result is two
                                            // appointments, on the second Monday and the fourth
                                            // Wednesday, and the source's Week_Day is left empty.
                                            if (!string.IsNullOrEmpty(strWeekDay))
                                            {
                                                f_rdoAppointmentItem.Save();
                                                RDOAppointmentItem rdoAppointmentItem = p_rdoDestFolder.Items.Add(rdoItemType.olAppointment) as RDOAppointmentItem;
                                                if (rdoAppointmentItem != null)
                                                {
                                                    b_status = SaveAppointmentItem(p_rdoDestFolder, rdoAppointmentItem, f_sysAppointmentItem, ref p_itemInfo, p_saveItem);
                                                }
                                            } 
                                        }
                                        catch (Exception ex)
                                        {
                                            m_objLogFile.LogError("RedemptionMethods", "SetRecurrence", ex.Message);
                                            m_objLogFile.LogError("RedemptionMethods", "SetRecurrence", ex.StackTrace);
                                        }                                        
                                    }
                                }
                                break;
                            case RecType.Yearly:
                                if (f_sysAppointmentItem.RecurrenceObject.YearlyRecurrence != null)
                                {
                                    // Yearly pattern: type, interval, occurrences and the shared
                                    // start and end rules come first, then either a month-of-year
                                    // pattern or an Nth-weekday pattern.
                                    rdoAppointmentRecurrPattern.RecurrenceType = rdoRecurrenceType.rptYearly;
                                    rdoAppointmentRecurrPattern.Interval = recurrence.YearlyRecurrence.Interval;
                                    rdoAppointmentRecurrPattern.Occurrences = recurrence.YearlyRecurrence.Occurrence;
                                    if (recurrence.RecurrenceStartDate != DateTime.MinValue && recurrence.RecurrenceStartDate != DateTime.MaxValue)
                                    {
                                        rdoAppointmentRecurrPattern.PatternStartDate = recurrence.RecurrenceStartDate;
                                    }
                                    if (!recurrence.YearlyRecurrence.NoEndDate)
                                    {
                                        if (recurrence.RecurrenceEndDate != DateTime.MinValue && recurrence.RecurrenceEndDate != DateTime.MaxValue)
                                        {
                                            if (recurrence.RecurrenceEndDate == recurrence.RecurrenceStartDate)
                                            {
                                                rdoAppointmentRecurrPattern.PatternEndDate = recurrence.RecurrenceEndDate.AddMilliseconds(1.0D);
                                            }
                                            else
                                            {
                                                rdoAppointmentRecurrPattern.PatternEndDate = recurrence.RecurrenceEndDate;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        rdoAppointmentRecurrPattern.NoEndDate = true;
                                    }

                                    // A yearly pattern on a month day keeps the yearly type and
                                    // only adds MonthOfYear, the MonthOfYearEnum value cast to
                                    // int.
                                    if (recurrence.YearlyRecurrence.RecSubType == RecSubType.RecurrenceOnMonthDay)
                                    {
                                        rdoAppointmentRecurrPattern.RecurrenceType = rdoRecurrenceType.rptYearly;
                                        // For Yearly Recurrences
                                        rdoAppointmentRecurrPattern.MonthOfYear = (int)recurrence.YearlyRecurrence.MonthOfYearEnum;
                                    }
                                    else
                                    {
                                        // Nth weekday within a month of the year: Weeks.First to
                                        // Weeks.Fifth become instances 1 to 5, and any other value
                                        // keeps the default of 1. The weekday enum sets the mask
                                        // outright rather than ORing it: WeekEndDays is 64+1 = 65,
                                        // WeekDays is 62, and EveryDay is 127, all seven bits. An
                                        // unlisted weekday value leaves the mask unchanged.
                                        int WeekNtryear = 1;
                                        rdoAppointmentRecurrPattern.RecurrenceType = rdoRecurrenceType.rptYearNth;
                                        switch (recurrence.YearlyRecurrence.WeekEnum)
                                        {
                                            case Weeks.First:
                                                WeekNtryear = 1;
                                                break;
                                            case Weeks.Second:
                                                WeekNtryear = 2;
                                                break;
                                            case Weeks.Third:
                                                WeekNtryear = 3;
                                                break;
                                            case Weeks.Fourth:
                                                WeekNtryear = 4;
                                                break;
                                            case Weeks.Fifth:
                                                WeekNtryear = 5;
                                                break;
                                        }
                                        rdoAppointmentRecurrPattern.Instance = Convert.ToInt32(WeekNtryear);
                                        switch (recurrence.YearlyRecurrence.WeekDaysEnum)
                                        {
                                            case WeekDays.Monday:
                                                rdoAppointmentRecurrPattern.DayOfWeekMask = 2; //Monday;
                                                break;
                                            case WeekDays.Tuesday:
                                                rdoAppointmentRecurrPattern.DayOfWeekMask = 4;//Tuesday
                                                break;
                                            case WeekDays.Wednesday:
                                                rdoAppointmentRecurrPattern.DayOfWeekMask = 8;//Wednesyday
                                                break;
                                            case WeekDays.Thursday:
                                                rdoAppointmentRecurrPattern.DayOfWeekMask = 16; //Thursday;
                                                break;
                                            case WeekDays.Friday:
                                                rdoAppointmentRecurrPattern.DayOfWeekMask = 32;//Friday;
                                                break;
                                            case WeekDays.Saturday:
                                                rdoAppointmentRecurrPattern.DayOfWeekMask = 64; //Saturday;
                                                break;
                                            case WeekDays.Sunday:
                                                rdoAppointmentRecurrPattern.DayOfWeekMask = 1; //Sunday;
                                                break;
                                            case WeekDays.WeekEndDays:
                                                rdoAppointmentRecurrPattern.DayOfWeekMask = 65; //Saturday-Sunday
                                                break;
                                            case WeekDays.WeekDays:
                                                rdoAppointmentRecurrPattern.DayOfWeekMask = 62; //Monday-Friday
                                                break;
                                            case WeekDays.EveryDay:
                                                rdoAppointmentRecurrPattern.DayOfWeekMask = 127;  //Daily
                                                break;
                                            default:
                                                break;
                                        }
                                    }
                                }
                                break;
                        }
                    }
                    // Set after every pattern path, including those whose inner try logged a
                    // failure, so only an exception reaching the outer catch yields false. This
                    // also overwrites the result of the nested SaveAppointmentItem call.
                    b_status = true;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("RedemptionMethods", "SetRecurrence", ex.Message);
                m_objLogFile.LogError("RedemptionMethods", "SetRecurrence", ex.StackTrace);
                b_status = false;
            }
            return b_status;
        }

        /******************************************************************* 
         * Function Name: SetRecurrence
         * Parameters   : 
         * Description  : This function will Set the Recurrence in the given Mapi Item for the Task item type.
         *******************************************************************/
        private bool SetRecurrence(RDOFolder p_rdoDestFolder, RDOTaskItem f_rdoAppointmentItem, TaskItem f_sysAppointmentItem, ref ItemInfo p_itemInfo, bool p_saveItem)
        {
            // Task version of the appointment overload above: it takes the same two paths and
            // applies the same pattern rules, but reads ObjectRecurrence instead of
            // RecurrenceObject. For monthly patterns with several weekday entries it creates
            // further tasks rather than appointments.
            bool b_status = false;
             
            try
            {
                if (f_sysAppointmentItem != null)
                {
                    // Raw path for tasks: RecurrenceState goes to a task named property when it is
                    // non-empty, IsRecurring goes to a second one, and the fixed value 1281 goes
                    // to the property with this tag. RecurrenceType is only tested here, not
                    // written. All three writes share one try, so the first failure skips the
                    // rest.
                    if (f_sysAppointmentItem.RecurrenceState != null && f_sysAppointmentItem.RecurrenceType > 0)
                    {
                        try
                        {
                            if (!string.IsNullOrEmpty(f_sysAppointmentItem.RecurrenceState))
                            {
                                f_rdoAppointmentItem.set_Fields("http://schemas.microsoft.com/mapi/id/{00062003-0000-0000-C000-000000000046}/81160102", f_sysAppointmentItem.RecurrenceState);                                
                            }
                            f_rdoAppointmentItem.set_Fields("http://schemas.microsoft.com/mapi/id/{00062003-0000-0000-C000-000000000046}/8126000B", f_sysAppointmentItem.IsRecurring);
                            f_rdoAppointmentItem.set_Fields("http://schemas.microsoft.com/mapi/proptag/0x10800003", 1281);
                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.LogError("RedemptionMethods", "SetRecurrence", ex.Message);
                            m_objLogFile.LogError("RedemptionMethods", "SetRecurrence", ex.StackTrace);
                        }
                    }
                    else
                    {
                        RDORecurrencePattern rdoAppointmentRecurrPattern = null;
                        // This path needs ObjectRecurrence to be set; a null value throws at the
                        // switch, and the outer catch returns false.
                        rdoAppointmentRecurrPattern = f_rdoAppointmentItem.GetRecurrencePattern();

                        Recurrence recurrence = f_sysAppointmentItem.ObjectRecurrence;
                        switch (f_sysAppointmentItem.ObjectRecurrence.RecurrencePattern)
                        {
                            case RecType.Daily:
                                try
                                {
                                    if (recurrence.DailyRecurrence != null)
                                    {
                                        rdoAppointmentRecurrPattern.RecurrenceType = rdoRecurrenceType.rptDaily;
                                        // Interval 3 and Occurrence 10 are copied as 3 and 10. An
                                        // interval of 0 is skipped and the pattern keeps its own
                                        // value, while the occurrence count is written even when
                                        // it is 0.
                                        if (recurrence.DailyRecurrence.Interval > 0)
                                        {
                                            rdoAppointmentRecurrPattern.Interval = recurrence.DailyRecurrence.Interval;
                                        }
                                        rdoAppointmentRecurrPattern.Occurrences = recurrence.DailyRecurrence.Occurrence;
                                        if (recurrence.RecurrenceStartDate != DateTime.MinValue && recurrence.RecurrenceStartDate != DateTime.MaxValue)
                                        {
                                            rdoAppointmentRecurrPattern.PatternStartDate = recurrence.RecurrenceStartDate;
                                        }
                                        // End-date rules are the same as for appointments:
                                        // NoEndDate wins; otherwise a real end date is used, one
                                        // millisecond later when it equals the start.
                                        if (!recurrence.DailyRecurrence.NoEndDate)
                                        {
                                            if (recurrence.RecurrenceEndDate != DateTime.MinValue && recurrence.RecurrenceEndDate != DateTime.MaxValue && recurrence.RecurrenceEndDate != DateTime.MinValue && recurrence.RecurrenceEndDate != DateTime.MaxValue)
                                            {
                                                if (recurrence.RecurrenceEndDate == recurrence.RecurrenceStartDate)
                                                {
                                                    rdoAppointmentRecurrPattern.PatternEndDate = recurrence.RecurrenceEndDate.AddMilliseconds(1.0D);
                                                }
                                                else
                                                {
                                                    rdoAppointmentRecurrPattern.PatternEndDate = recurrence.RecurrenceEndDate;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            rdoAppointmentRecurrPattern.NoEndDate = true;
                                        }
                                        if (recurrence.DailyRecurrence.EveryWeekDay)
                                        {
                                            rdoAppointmentRecurrPattern.DayOfWeekMask = 0x3E; //Monday-Friday
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    m_objLogFile.LogError("RedemptionMethods", "SetRecurrence", ex.Message);
                                    m_objLogFile.LogError("RedemptionMethods", "SetRecurrence", ex.StackTrace);
                                }
                                break;
                            case RecType.Weekly:
                                if (f_sysAppointmentItem.ObjectRecurrence.WeeklyRecurrence != null)
                                {
                                    rdoAppointmentRecurrPattern.RecurrenceType = rdoRecurrenceType.rptWeekly;
                                    rdoAppointmentRecurrPattern.Interval = recurrence.WeeklyRecurrence.Interval;
                                    rdoAppointmentRecurrPattern.Occurrences = recurrence.WeeklyRecurrence.Occurrence;
                                    if (recurrence.RecurrenceStartDate != DateTime.MinValue && recurrence.RecurrenceStartDate != DateTime.MaxValue)
                                    {
                                        rdoAppointmentRecurrPattern.PatternStartDate = recurrence.RecurrenceStartDate;
                                    }
                                    if (!recurrence.WeeklyRecurrence.NoEndDate)
                                    {
                                        if (recurrence.RecurrenceEndDate != DateTime.MinValue && recurrence.RecurrenceEndDate != DateTime.MaxValue)
                                        {
                                            if (recurrence.RecurrenceEndDate == recurrence.RecurrenceStartDate)
                                            {
                                                rdoAppointmentRecurrPattern.PatternEndDate = recurrence.RecurrenceEndDate.AddMilliseconds(1.0D);
                                            }
                                            else
                                            {
                                                rdoAppointmentRecurrPattern.PatternEndDate = recurrence.RecurrenceEndDate;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        rdoAppointmentRecurrPattern.NoEndDate = true;
                                    }
                                    // For a task with WeekDays "0;6" the mask becomes 1|64 = 65,
                                    // Sunday and Saturday. A null WeekDays throws from Split; with
                                    // no inner try around it, the outer catch returns false.
                                    string[] arrWeekDays = recurrence.WeeklyRecurrence.WeekDays.Split(';');
                                    string strWeekDay = string.Empty;
                                    foreach (string weekDay in arrWeekDays)
                                    {
                                        switch (weekDay)
                                        {
                                            case "1":
                                                //Monday;
                                                rdoAppointmentRecurrPattern.DayOfWeekMask |= 2;
                                                break;
                                            case "2":
                                                //Tuesday;
                                                rdoAppointmentRecurrPattern.DayOfWeekMask |= 4;
                                                break;
                                            case "3":
                                                //Wednesday;
                                                rdoAppointmentRecurrPattern.DayOfWeekMask |= 8;
                                                break;
                                            case "4":
                                                //Thursday;
                                                rdoAppointmentRecurrPattern.DayOfWeekMask |= 16;
                                                break;
                                            case "5":
                                                //Friday;
                                                rdoAppointmentRecurrPattern.DayOfWeekMask |= 32;
                                                break;
                                            case "6":
                                                //Saturday;
                                                rdoAppointmentRecurrPattern.DayOfWeekMask |= 64;
                                                break;
                                            case "0":
                                                //Sunday;
                                                rdoAppointmentRecurrPattern.DayOfWeekMask |= 1;
                                                break;
                                            default:
                                                break;
                                        }
                                    }
                                }
                                break;
                            case RecType.Monthly:
                                if (f_sysAppointmentItem.ObjectRecurrence.MonthlyRecurrence != null)
                                {
                                    if (recurrence.MonthlyRecurrence.RecSubType == RecSubType.RecurrenceOnMonthDay)
                                    {
                                        rdoAppointmentRecurrPattern.RecurrenceType = rdoRecurrenceType.rptMonthly;
                                        rdoAppointmentRecurrPattern.DayOfMonth = Convert.ToInt32(recurrence.MonthlyRecurrence.DayOfMonth);
                                        rdoAppointmentRecurrPattern.Interval = recurrence.MonthlyRecurrence.Interval;
                                        rdoAppointmentRecurrPattern.Occurrences = recurrence.MonthlyRecurrence.Occurrence;
                                        if (recurrence.RecurrenceStartDate != DateTime.MinValue && recurrence.RecurrenceStartDate != DateTime.MaxValue)
                                        {
                                            rdoAppointmentRecurrPattern.PatternStartDate = recurrence.RecurrenceStartDate;
                                        }
                                        if (!recurrence.MonthlyRecurrence.NoEndDate)
                                        {
                                            if (recurrence.RecurrenceEndDate != DateTime.MinValue && recurrence.RecurrenceEndDate != DateTime.MaxValue)
                                            {
                                                if (recurrence.RecurrenceEndDate == recurrence.RecurrenceStartDate)
                                                {
                                                    rdoAppointmentRecurrPattern.PatternEndDate = recurrence.RecurrenceEndDate.AddMilliseconds(1.0D);
                                                }
                                                else
                                                {
                                                    rdoAppointmentRecurrPattern.PatternEndDate = recurrence.RecurrenceEndDate;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            rdoAppointmentRecurrPattern.NoEndDate = true;
                                        }
                                    }
                                    else
                                    {
                                        try
                                        {
                                            string[] arrWeekDayInstance = null;
                                            // First-entry handling matches the appointment
                                            // overload: "3.5;1.0" gives Instance 3 with mask 32,
                                            // the third Friday, and leaves "1.0" for the next
                                            // task. A null Week_Day throws, and the catch below
                                            // logs it.
                                            string strWeekDay = recurrence.MonthlyRecurrence.Week_Day;

                                            arrWeekDayInstance = strWeekDay.Split(';');
                                            rdoAppointmentRecurrPattern.DayOfWeekMask = 0;
                                            if (arrWeekDayInstance.Length > 0)
                                            {
                                                string instanceDayWeek = arrWeekDayInstance[0];
                                                string[] day_Instance = instanceDayWeek.Split('.');
                                                rdoAppointmentRecurrPattern.Instance = Convert.ToInt32(day_Instance[0]);
                                                switch (day_Instance[1])
                                                {
                                                    case "1":
                                                        //Monday;
                                                        rdoAppointmentRecurrPattern.DayOfWeekMask |= 2;
                                                        break;
                                                    case "2":
                                                        //Tuesday;
                                                        rdoAppointmentRecurrPattern.DayOfWeekMask |= 4;
                                                        break;
                                                    case "3":
                                                        //Wednesday;
                                                        rdoAppointmentRecurrPattern.DayOfWeekMask |= 8;
                                                        break;
                                                    case "4":
                                                        //Thursday;
                                                        rdoAppointmentRecurrPattern.DayOfWeekMask |= 16;
                                                        break;
                                                    case "5":
                                                        //Friday;
                                                        rdoAppointmentRecurrPattern.DayOfWeekMask |= 32;
                                                        break;
                                                    case "6":
                                                        //Saturday;
                                                        rdoAppointmentRecurrPattern.DayOfWeekMask |= 64;
                                                        break;
                                                    case "0":
                                                        //Sunday;
                                                        rdoAppointmentRecurrPattern.DayOfWeekMask |= 1;
                                                        break;
                                                    default:
                                                        break;
                                                }
                                            }
                                            rdoAppointmentRecurrPattern.RecurrenceType = rdoRecurrenceType.rptMonthNth;
                                            rdoAppointmentRecurrPattern.Interval = recurrence.MonthlyRecurrence.Interval;
                                            rdoAppointmentRecurrPattern.Occurrences = recurrence.MonthlyRecurrence.Occurrence;
                                            if (recurrence.RecurrenceStartDate != DateTime.MinValue && recurrence.RecurrenceStartDate != DateTime.MaxValue)
                                            {
                                                rdoAppointmentRecurrPattern.PatternStartDate = recurrence.RecurrenceStartDate;
                                            }
                                            if (!recurrence.MonthlyRecurrence.NoEndDate)
                                            {
                                                if (recurrence.RecurrenceEndDate != DateTime.MinValue && recurrence.RecurrenceEndDate != DateTime.MaxValue)
                                                {
                                                    if (recurrence.RecurrenceEndDate == recurrence.RecurrenceStartDate)
                                                    {
                                                        rdoAppointmentRecurrPattern.PatternEndDate = recurrence.RecurrenceEndDate.AddMilliseconds(1.0D);
                                                    }
                                                    else
                                                    {
                                                        rdoAppointmentRecurrPattern.PatternEndDate = recurrence.RecurrenceEndDate;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                rdoAppointmentRecurrPattern.NoEndDate = true;
                                            }
                                            f_sysAppointmentItem.ObjectRecurrence = recurrence;
                                            // The consumed entry is removed from the source's
                                            // Week_Day. While any entries remain, the current task
                                            // is saved, and a new task created in the folder is
                                            // filled by SaveTaskItem from the same source; this
                                            // repeats until the list is empty.
                                            if (strWeekDay.Contains(";"))
                                            {
                                                strWeekDay = strWeekDay.Substring(strWeekDay.IndexOf(';') + 1);
                                                recurrence.MonthlyRecurrence.Week_Day = strWeekDay;
                                            }
                                            else
                                            {
                                                strWeekDay = "";
                                                recurrence.MonthlyRecurrence.Week_Day = strWeekDay;
                                            }
                                            if (!string.IsNullOrEmpty(strWeekDay))
                                            {
                                                f_rdoAppointmentItem.Save();
                                                RDOTaskItem rdoAppointmentItem = p_rdoDestFolder.Items.Add(rdoItemType.olTask) as RDOTaskItem;
                                                if (rdoAppointmentItem != null)
                                                {
                                                    b_status = SaveTaskItem(p_rdoDestFolder, rdoAppointmentItem, f_sysAppointmentItem, ref p_itemInfo, p_saveItem);
                                                }
                                            } 
                                        }
                                        catch (Exception ex)
                                        {
                                            m_objLogFile.LogError("RedemptionMethods", "SetRecurrence", ex.Message);
                                            m_objLogFile.LogError("RedemptionMethods", "SetRecurrence", ex.StackTrace);
                                        }                                        
                                    }
                                }
                                break;
                            case RecType.Yearly:
                                // Yearly pattern for tasks: the instance comes from Weeks and the
                                // mask from the weekday enum, as in the appointment overload. An
                                // unlisted Weeks value keeps instance 1, and an unlisted weekday
                                // value leaves the mask unchanged.
                                if (f_sysAppointmentItem.ObjectRecurrence.YearlyRecurrence != null)
                                {
                                    rdoAppointmentRecurrPattern.RecurrenceType = rdoRecurrenceType.rptYearly;
                                    rdoAppointmentRecurrPattern.Interval = recurrence.YearlyRecurrence.Interval;
                                    rdoAppointmentRecurrPattern.Occurrences = recurrence.YearlyRecurrence.Occurrence;
                                    if (recurrence.RecurrenceStartDate != DateTime.MinValue && recurrence.RecurrenceStartDate != DateTime.MaxValue)
                                    {
                                        rdoAppointmentRecurrPattern.PatternStartDate = recurrence.RecurrenceStartDate;
                                    }
                                    if (!recurrence.YearlyRecurrence.NoEndDate)
                                    {
                                        if (recurrence.RecurrenceEndDate != DateTime.MinValue && recurrence.RecurrenceEndDate != DateTime.MaxValue)
                                        {
                                            if (recurrence.RecurrenceEndDate == recurrence.RecurrenceStartDate)
                                            {
                                                rdoAppointmentRecurrPattern.PatternEndDate = recurrence.RecurrenceEndDate.AddMilliseconds(1.0D);
                                            }
                                            else
                                            {
                                                rdoAppointmentRecurrPattern.PatternEndDate = recurrence.RecurrenceEndDate;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        rdoAppointmentRecurrPattern.NoEndDate = true;
                                    }

                                    if (recurrence.YearlyRecurrence.RecSubType == RecSubType.RecurrenceOnMonthDay)
                                    {
                                        rdoAppointmentRecurrPattern.RecurrenceType = rdoRecurrenceType.rptYearly;
                                        // For Yearly Recurrences
                                        rdoAppointmentRecurrPattern.MonthOfYear = (int)recurrence.YearlyRecurrence.MonthOfYearEnum;
                                    }
                                    else
                                    {
                                        int WeekNtryear = 1;
                                        rdoAppointmentRecurrPattern.RecurrenceType = rdoRecurrenceType.rptYearNth;
                                        switch (recurrence.YearlyRecurrence.WeekEnum)
                                        {
                                            case Weeks.First:
                                                WeekNtryear = 1;
                                                break;
                                            case Weeks.Second:
                                                WeekNtryear = 2;
                                                break;
                                            case Weeks.Third:
                                                WeekNtryear = 3;
                                                break;
                                            case Weeks.Fourth:
                                                WeekNtryear = 4;
                                                break;
                                            case Weeks.Fifth:
                                                WeekNtryear = 5;
                                                break;
                                        }
                                        rdoAppointmentRecurrPattern.Instance = Convert.ToInt32(WeekNtryear);
                                        switch (recurrence.YearlyRecurrence.WeekDaysEnum)
                                        {
                                            case WeekDays.Monday:
                                                //Monday;
                                                rdoAppointmentRecurrPattern.DayOfWeekMask = 2;
                                                break;
                                            case WeekDays.Tuesday:
                                                //Tuesday;
                                                rdoAppointmentRecurrPattern.DayOfWeekMask = 4;
                                                break;
                                            case WeekDays.Wednesday:
                                                //Wednesday;
                                                rdoAppointmentRecurrPattern.DayOfWeekMask = 8;
                                                break;
                                            case WeekDays.Thursday:
                                                //Thursday;
                                                rdoAppointmentRecurrPattern.DayOfWeekMask = 16;
                                                break;
                                            case WeekDays.Friday:
                                                //Friday;
                                                rdoAppointmentRecurrPattern.DayOfWeekMask = 32;
                                                break;
                                            case WeekDays.Saturday:
                                                //Saturday;
                                                rdoAppointmentRecurrPattern.DayOfWeekMask = 64;
                                                break;
                                            case WeekDays.Sunday:
                                                //Sunday;
                                                rdoAppointmentRecurrPattern.DayOfWeekMask = 1;
                                                break;
                                            case WeekDays.WeekEndDays:
                                                //Saturday-Sunday
                                                rdoAppointmentRecurrPattern.DayOfWeekMask = 65;
                                                break;
                                            case WeekDays.WeekDays:
                                                //Monday-Friday
                                                rdoAppointmentRecurrPattern.DayOfWeekMask = 62;
                                                break;
                                            case WeekDays.EveryDay:
                                                //Daily
                                                rdoAppointmentRecurrPattern.DayOfWeekMask = 127;
                                                break;
                                            default:
                                                break;
                                        }
                                    }
                                }
                                break;
                        }
                    }
                    // As in the appointment overload, the result is true unless an exception
                    // reaches the outer catch.
                    b_status = true;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("RedemptionMethods", "SetRecurrence", ex.Message);
                m_objLogFile.LogError("RedemptionMethods", "SetRecurrence", ex.StackTrace);
                b_status = false;
            }
            return b_status;
        }

        /******************************************************************* 
        * Function Name: SaveMailItem
        * Parameters   : RDOFolder, RDOMail, GenericMessageItem (Mail),
        *                ItemInfo, save flag
        * Description  : This function will write Mail Item to Exchange Server Mail box.
        *******************************************************************/
        private bool SaveMailItem( RDOFolder p_rdoFolder,RDOMail p_rdoMailItem, GenericMessageItem p_messageItem, ref ItemInfo p_itemInfo, bool p_saveItem)
        {
            // Copies a mail message, adds its attachments, marks it sent, and saves when
            // p_saveItem is true. Only Mail sources are written; any other type returns false with
            // nothing saved. The sender is written both through the RDO sender properties and
            // directly to raw property tags. A failing assignment outside the body and category
            // guards aborts the rest, sets ErrorMsg and returns false.
            string meth = "SaveMailItem";
            Mail p_mailItem = null;
            bool b_saved = false;
            try
            {
                p_mailItem = p_messageItem as Mail;
                if (p_mailItem != null)
                {
                    p_rdoMailItem.UnRead = p_mailItem.UnRead;
                    p_rdoMailItem.AlternateRecipientAllowed = p_mailItem.AlternateRecipientAllowed;
                    p_rdoMailItem.AutoForwarded = p_mailItem.AutoForwarded;

                    p_rdoMailItem.Subject = p_mailItem.Subject;

                    if (!string.IsNullOrEmpty(p_mailItem.Body))
                    {
                        p_rdoMailItem.Body = p_mailItem.Body;
                    }
                    
                    // Choosing the HTML body: with a raw HTML byte array present, a charset found
                    // in the HTML string, and the target's InternetCodepage still 0, the bytes are
                    // decoded through that charset and written as HTMLBody. Otherwise, if the
                    // source's InternetCodepage is non-zero, the raw bytes go straight to the
                    // property with this tag; failing that, the HTML string is used. Without a
                    // byte array, the HTML string is used when present.
                    try
                    {
                        string sCharSet = this.getCharSet(p_mailItem.HTMLBody);
                        if (p_mailItem.ByteArrHtmlBody != null && p_mailItem.ByteArrHtmlBody.Length > 0)
                        {
                            if (sCharSet != "" && p_rdoMailItem.InternetCodepage == 0)
                            {
                                // With charset "windows-1252", for example, the bytes are
                                // converted from that code page to UTF-8 and read back as a .NET
                                // string. An unknown charset name makes GetEncoding throw; the
                                // catch logs it at information level, and no HTML body is written.
                                p_rdoMailItem.HTMLBody = System.Text.Encoding.UTF8.GetString(System.Text.Encoding.Convert(System.Text.Encoding.GetEncoding(sCharSet), System.Text.Encoding.UTF8, p_mailItem.ByteArrHtmlBody));
                            }
                            else if (p_mailItem.InternetCodepage != 0)
                            {
                                p_rdoMailItem.set_Fields("http://schemas.microsoft.com/mapi/proptag/0x10130102", p_mailItem.ByteArrHtmlBody);
                            }
                            else if (!string.IsNullOrEmpty(p_mailItem.HTMLBody))
                            {
                                p_rdoMailItem.HTMLBody = p_mailItem.HTMLBody;
                            }
                        }
                        else if (!string.IsNullOrEmpty(p_mailItem.HTMLBody))
                        {
                            p_rdoMailItem.HTMLBody = p_mailItem.HTMLBody;
                        }
                    }
                    catch (Exception ex1)
                    {
                        // HTML body failures are logged at information level rather than as
                        // errors, and the copy continues.
                        m_objLogFile.LogInformation(ex1.Message);
                        m_objLogFile.LogInformation(ex1.StackTrace);
                    }
                    // The RTF body is written after the HTML body whenever it is non-empty.
                    if (!string.IsNullOrEmpty(p_mailItem.RTFBody))
                    {
                        p_rdoMailItem.RTFBody = p_mailItem.RTFBody;
                    }
                    try
                    {
                        p_rdoMailItem.Categories = p_mailItem.Categories;
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError("RedemptionMethods", meth, ex.Message);
                        m_objLogFile.LogError("RedemptionMethods", meth, ex.StackTrace);
                    }
                    p_rdoMailItem.BCC = p_mailItem.BCC;
                    p_rdoMailItem.CC = p_mailItem.CC;
                    p_rdoMailItem.Companies = p_mailItem.Companies;
                    p_rdoMailItem.ConversationIndex = p_mailItem.ConversationIndex;
                    p_rdoMailItem.ConversationTopic = p_mailItem.ConversationTopic;
                    if (p_mailItem.DeferredDeliveryTime != DateTime.MinValue && p_mailItem.DeferredDeliveryTime != DateTime.MaxValue)
                    {
                        p_rdoMailItem.DeferredDeliveryTime = p_mailItem.DeferredDeliveryTime;
                    }
                    p_rdoMailItem.DownloadPictures = p_mailItem.DownloadPictures;
                    if (p_mailItem.ExpiryTime != DateTime.MaxValue && p_mailItem.ExpiryTime != DateTime.MinValue)
                    {
                        p_rdoMailItem.ExpiryTime = p_mailItem.ExpiryTime;
                    }
                   
                    if (p_mailItem.FlagDueBy != DateTime.MinValue && p_mailItem.FlagDueBy != DateTime.MaxValue)
                    {
                        p_rdoMailItem.FlagDueBy = p_mailItem.FlagDueBy;
                    }
                    p_rdoMailItem.FlagIcon = p_mailItem.FlagIcon;
                    p_rdoMailItem.FlagRequest = p_mailItem.FlagRequest;
                    p_rdoMailItem.FlagStatus = p_mailItem.FlagStatus;
                    p_rdoMailItem.HidePaperClip = p_mailItem.HidePaperClip;
                    if (p_mailItem.Importance >= 0 && p_mailItem.Importance <= 2)
                    {
                        p_rdoMailItem.Importance = p_mailItem.Importance;
                    }
                    p_rdoMailItem.Mileage = p_mailItem.Mileage;
                    p_rdoMailItem.NoAging = p_mailItem.NoAging;
                    p_rdoMailItem.OriginatorDeliveryReportRequested = p_mailItem.OriginatorDeliveryReportRequested;
                    p_rdoMailItem.ReadReceiptRequested = p_mailItem.ReadReceiptRequested;
                    p_rdoMailItem.ReceivedByName = p_mailItem.ReceivedByName;
                    p_rdoMailItem.ReceivedOnBehalfOfName = p_mailItem.ReceivedOnBehalfOfName;
                    if (p_mailItem.ReceivedDateTime != DateTime.MaxValue && p_mailItem.ReceivedDateTime != DateTime.MinValue)
                    {
                        // The source's ReceivedDateTime field supplies ReceivedTime, under the
                        // usual date guard.
                        p_rdoMailItem.ReceivedTime = p_mailItem.ReceivedDateTime;
                    }
                    p_rdoMailItem.SenderEmailAddress = p_mailItem.SenderEmailAddress;
                    p_rdoMailItem.SenderEmailType = p_mailItem.SenderEmailType;
                    p_rdoMailItem.SenderName = p_mailItem.SenderName;
                    p_rdoMailItem.Sensitivity = p_mailItem.Sensitivity;
                    // After the RDO sender properties, the sender name, address and address type
                    // are also written to these raw property tags when they are non-empty; the
                    // address goes to two of them.
                    if (!string.IsNullOrEmpty(p_mailItem.SenderName))
                    {
                        p_rdoMailItem.set_Fields("http://schemas.microsoft.com/mapi/proptag/0x0042001E", p_mailItem.SenderName);
                    }
                    if (!string.IsNullOrEmpty(p_mailItem.SenderEmailAddress))
                    {
                        p_rdoMailItem.set_Fields("http://schemas.microsoft.com/mapi/proptag/0x0065001E", p_mailItem.SenderEmailAddress);
                    }
                    if (!string.IsNullOrEmpty(p_mailItem.SenderEmailAddress))
                    {
                        p_rdoMailItem.set_Fields("http://schemas.microsoft.com/mapi/proptag/0x1046001E", p_mailItem.SenderEmailAddress);
                    }
                    if (!string.IsNullOrEmpty(p_mailItem.SenderEmailType))
                    {
                        p_rdoMailItem.set_Fields("http://schemas.microsoft.com/mapi/proptag/0x0064001E", p_mailItem.SenderEmailType);
                    }
                    if (p_mailItem.SentOn != DateTime.MaxValue && p_mailItem.SentOn != DateTime.MinValue)
                    {
                        p_rdoMailItem.SentOn = p_mailItem.SentOn;
                    }
                    // The message class is always set to the mail class, whatever the source held.
                    p_rdoMailItem.MessageClass = "IPM.Note";
                    p_rdoMailItem.To = p_mailItem.To;
                    addAttachment(p_rdoFolder, p_rdoMailItem as RDOMail, p_mailItem);
                    // Sent is set only after the attachments have been added, just before Save.
                    p_rdoMailItem.Sent = true; 
                    if (p_saveItem)
                    {
                        p_rdoMailItem.Save();
                    }
                    b_saved = true;
                }
            }
            catch (Exception ex)
            {
                p_itemInfo.ErrorMsg = ex.Message;
                m_objLogFile.LogError("RedemptionMethods", meth, ex.Message);
                m_objLogFile.LogError("RedemptionMethods", meth, ex.StackTrace);
            }
            finally
            {
                // As in the other savers, clearing these references affects only locals and
                // parameters.
                p_mailItem = null;
                p_rdoMailItem = null;
            }
            return b_saved;
        }

        /******************************************************************* 
        * Function Name: addAttachment
        * Parameters   : RDOFolder p_rdoFolder : Folder used to build embedded items.
        *                RDOMail p_rdoMailItem : Item that receives the attachments.
        *                GenericMessageItem p_genericMessageItem : Source item holding the attachments.
        * Description  : This function adds attachments to the given RDOMail in the Exchnage server mail box.
        *******************************************************************/
        private void addAttachment(RDOFolder p_rdoFolder, RDOMail p_rdoMailItem, GenericMessageItem p_genericMessageItem)
        {
            // Adds each attachment of the source item to the RDO item, staging file attachments on
            // disk under m_tempPath's "Attach" directory. Hidden attachments are added from their
            // bytes with a content ID, OLE objects with their own type, and embedded messages by
            // building and saving a temporary item in the destination folder and attaching it;
            // ordinary files and contact photos go through a temporary file. Failures are logged
            // per attachment and the loop moves on. lstTempEmbeddedItems collects the temporary
            // items so that the finally block can hard-delete them whatever happens.
            ArrayList lstTempEmbeddedItems = new ArrayList();
            try
            {
                // A throwaway ItemInfo for the nested Save calls; their errors are not passed back
                // to the caller.
                ItemInfo itemInfo = new ItemInfo();
                if (p_rdoMailItem != null && p_genericMessageItem != null && p_genericMessageItem.Attachments != null)
                {
                    if (p_genericMessageItem.Attachments.Count > 0)
                    {
                        string filePath = string.Empty;
                        filePath = m_tempPath;
                        // The staging directory is created once, before the loop. The
                        // Directory.Exists check before each file write covers the case where a
                        // nested call has removed the directory in the meantime.
                        filePath = filePath + Path.DirectorySeparatorChar+ "Attach";
                        if (!Directory.Exists(filePath))
                        {
                            Directory.CreateDirectory(filePath);
                        }
                        
                        for (int iCtr = 0; iCtr < p_genericMessageItem.Attachments.Count; iCtr++)
                        {
                            try
                            {
                                string strFinalFilePath = string.Empty;
                                // "Untitled" is used when the attachment has no file name; the
                                // counter below is reset for each attachment.
                                string strFileName = "Untitled";
                                int attCount = 1;
                                Attachment objAttachment = (Attachment)p_genericMessageItem.Attachments[iCtr];

                                if (objAttachment != null)
                                {
                                    if (!string.IsNullOrEmpty(objAttachment.FileName))
                                    {
                                        strFileName = objAttachment.FileName;
                                    }
                                    // Hidden attachments are first added by value straight from
                                    // their bytes, at the source position, with the display name
                                    // set and the ContentID written to the property with this
                                    // numeric tag; errors here are swallowed silently. Processing
                                    // then continues with the checks below, so a hidden contact
                                    // photo is also handled by the file path.
                                    if (objAttachment.Hidden)
                                    {
                                        try
                                        {
                                            RDOAttachment rdoAttachment = ((RDOMail)p_rdoMailItem).Attachments.Add(objAttachment.AsArray, rdoAttachmentType.olByValue, objAttachment.Position, objAttachment.FileName);
                                            rdoAttachment.DisplayName = objAttachment.FileName;
                                            rdoAttachment.set_Fields(0x3712001E, objAttachment.ContentID);
                                            rdoAttachment.Hidden = objAttachment.Hidden;
                                        }
                                        catch (Exception ex57)
                                        {
                                        }
                                    }
                                    if (objAttachment.IsOLEObject)
                                    {
                                        // OLE objects are added from their bytes with the source
                                        // attachment type, and the rest of the loop body is
                                        // skipped.
                                        p_rdoMailItem.Attachments.Add(objAttachment.AsArray, objAttachment.Type, objAttachment.Position, objAttachment.FileName);
                                        continue;
                                    }
                                    else if (objAttachment.IsEmbeded && objAttachment.EmbeddedMessage != null)
                                    {
                                        // Embedded messages are rebuilt as real items of the
                                        // matching kind, chosen by the same runtime type names
                                        // that addItem uses. Each Save method is called with
                                        // p_saveItem false, and the item is saved here instead.
                                        RDOMail MsgItem1 = null;
                                        switch (objAttachment.EmbeddedMessage.GetType().ToString().ToUpperInvariant())
                                        { 
                                            case "TORTEZA.SYSMESSAGINGITEMS.APPOINTMENTITEM":
                                                MsgItem1 = p_rdoFolder.Items.Add(rdoItemType.olAppointment) as RDOMail;
                                                if (MsgItem1 != null)
                                                {
                                                    // The nested Save methods call addAttachment again
                                                    // for the embedded item's own attachments. Nesting
                                                    // therefore recurses as deep as the source nests,
                                                    // and every level shares the same staging directory.
                                                    SaveAppointmentItem(p_rdoFolder, MsgItem1 as RDOAppointmentItem, objAttachment.EmbeddedMessage as GenericMessageItem, ref itemInfo, false);
                                                }
                                                break;

                                            case "TORTEZA.SYSMESSAGINGITEMS.CONTACTITEM":
                                                MsgItem1 = p_rdoFolder.Items.Add(rdoItemType.olContact) as RDOMail;
                                                if (MsgItem1 != null)
                                                {
                                                    saveContactItem(p_rdoFolder, MsgItem1 as RDOContactItem, objAttachment.EmbeddedMessage as GenericMessageItem, ref itemInfo, false);
                                                }
                                                break;

                                            case "TORTEZA.SYSMESSAGINGITEMS.TASKITEM":
                                                MsgItem1 = p_rdoFolder.Items.Add(rdoItemType.olTask) as RDOMail;
                                                if (MsgItem1 != null)
                                                {
                                                    SaveTaskItem(p_rdoFolder, MsgItem1 as RDOTaskItem, objAttachment.EmbeddedMessage as GenericMessageItem, ref itemInfo, false);
                                                }
                                                break;

                                            case "TORTEZA.SYSMESSAGINGITEMS.JOURNALITEM":
                                                MsgItem1 = p_rdoFolder.Items.Add(rdoItemType.olJournal) as RDOMail;
                                                if (MsgItem1 != null)
                                                {
                                                    SaveJournalItem(p_rdoFolder, MsgItem1 as RDOJournalItem, objAttachment.EmbeddedMessage as GenericMessageItem, ref itemInfo, false);
                                                }
                                                break;

                                            case "TORTEZA.SYSMESSAGINGITEMS.NOTEITEM":
                                                MsgItem1 = p_rdoFolder.Items.Add(rdoItemType.olNote) as RDOMail;
                                                if (MsgItem1 != null)
                                                {
                                                    SaveNoteItem(p_rdoFolder, MsgItem1 as RDONoteItem, objAttachment.EmbeddedMessage as GenericMessageItem, ref itemInfo, false);
                                                }
                                                break;

                                            case "TORTEZA.SYSMESSAGINGITEMS.DISTLISTITEM":
                                                MsgItem1 = p_rdoFolder.Items.Add(rdoItemType.olDistributionList) as RDOMail;
                                                if (MsgItem1 != null)
                                                {
                                                    SaveDistListItem(p_rdoFolder, MsgItem1 as RDODistListItem, objAttachment.EmbeddedMessage as GenericMessageItem, ref itemInfo, false);
                                                }
                                                break;

                                            default:
                                                MsgItem1 = p_rdoFolder.Items.Add(rdoItemType.olMail);
                                                if (MsgItem1 != null)
                                                {
                                                    SaveMailItem(p_rdoFolder, MsgItem1, objAttachment.EmbeddedMessage as GenericMessageItem, ref itemInfo, false);
                                                }
                                                break;
                                        }
                                        if (MsgItem1 != null)
                                        {
                                            // The item is recorded for deletion before it is
                                            // saved, so the finally block still removes it if Save
                                            // or the attach call throws. It is attached as an
                                            // embedded item at the loop index position, under the
                                            // attachment's file name.
                                            lstTempEmbeddedItems.Add(MsgItem1);
                                            MsgItem1.Save();
                                            ((RDOMail)p_rdoMailItem).Attachments.Add(MsgItem1, rdoAttachmentType.olEmbeddeditem, iCtr, strFileName);
                                        }
                                    }
                                    else if (!objAttachment.Hidden || objAttachment.AttachmentContactPhoto)
                                    {
                                        // Plain files and contact photos. The extension is
                                        // appended unless the name already ends with it, ignoring
                                        // case: "report" with ".pdf" becomes "report.pdf", and
                                        // "REPORT.PDF" stays as it is. Appending "" turns a null
                                        // extension into an empty one, which every name ends with,
                                        // so then nothing is appended.
                                        if (!string.IsNullOrEmpty(strFileName) && !string.IsNullOrEmpty(m_tempPath))
                                        {
                                            //The reader's file name may already end with the extension
                                            if (!strFileName.EndsWith(objAttachment.Extension + "", StringComparison.OrdinalIgnoreCase))
                                                strFileName = strFileName + objAttachment.Extension;
                                            // Create Directory if it does not exist.
                                            if (!Directory.Exists(filePath))
                                            {
                                                // A nested addAttachment for an embedded message
                                                // deletes the shared staging directory when it
                                                // finishes, so the directory is recreated here if
                                                // needed.
                                                Directory.CreateDirectory(filePath);
                                            }

                                            // Only the name on disk is sanitised; the attachment
                                            // keeps the unsanitised strFileName as its display
                                            // name.
                                            string strDiskFileName = GetAttachmentDiskFileName(strFileName);
                                            strFinalFilePath = filePath + Path.DirectorySeparatorChar + strDiskFileName;

                                            while (File.Exists(strFinalFilePath))
                                            {
                                                // On a name clash, a counter is appended after the
                                                // full name: "report.pdf" becomes "report.pdf1",
                                                // then "report.pdf2", until a free name is found.
                                                strFinalFilePath = filePath + Path.DirectorySeparatorChar + strDiskFileName + attCount++;
                                            }
                                            try
                                            {
                                                // A failed write is logged, and processing continues
                                                // with the attach call below.
                                                File.WriteAllBytes(strFinalFilePath, objAttachment.AsArray);
                                            }
                                            catch (Exception ex)
                                            {
                                                m_objLogFile.LogError("RedemptionMethods", "addAttachment", ex.Message);
                                                m_objLogFile.LogError("RedemptionMethods", "addAttachment", ex.StackTrace);
                                            }
                                            // Contact photos go through AddPicture, which takes a
                                            // file path, and only when the target is a contact. On
                                            // any other item type, a contact photo is written to
                                            // disk and deleted without being attached.
                                            if (objAttachment.AttachmentContactPhoto)
                                            {
                                                //ContactPicture
                                                RDOContactItem rdoContact = p_rdoMailItem as RDOContactItem;
                                                if (rdoContact != null)
                                                {
                                                    rdoContact.AddPicture(strFinalFilePath);
                                                }
                                            }
                                            else
                                            {
                                                ((RDOMail)p_rdoMailItem).Attachments.Add(strFinalFilePath, rdoAttachmentType.olByValue, iCtr, strFileName);
                                            }
                                            if (!string.IsNullOrEmpty(strFinalFilePath))
                                            {
                                                if (File.Exists(strFinalFilePath))
                                                {
                                                    // The staged file is deleted right after it is used,
                                                    // so at most one staged file per nesting level
                                                    // exists at any time.
                                                    File.Delete(strFinalFilePath);
                                                }
                                            }
                                        }
                                    }
                                    objAttachment = null;
                                }
                            }
                            catch (Exception ex)
                            {
                                m_objLogFile.LogError("RedemptionMethods","addAttachment",ex.Message);
                                m_objLogFile.LogError("RedemptionMethods","addAttachment",ex.StackTrace);
                            }
                        }
                        // The whole staging directory is deleted recursively after the loop; a
                        // nested call for an embedded message does the same on the shared path.
                        if (Directory.Exists(filePath))
                        {
                            Directory.Delete(filePath, true);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("RedemptionMethods","addAttachment",ex.Message);
                m_objLogFile.LogError("RedemptionMethods","addAttachment",ex.StackTrace);
            }
            finally
            {
                try
                {
                    // Each temporary embedded item is hard-deleted from the destination folder,
                    // and errors are ignored, so none of them remains as a standalone item in that
                    // folder.
                    for (int ictr = 0; ictr < lstTempEmbeddedItems.Count; ictr++)
                    {
                        try
                        {
                            RDOMail itm = lstTempEmbeddedItems[ictr] as RDOMail;
                            if (itm != null)
                            {
                                itm.Delete(redDeleteFlags.dfHardDelete);
                            }
                        }
                        catch { }
                    }
                }
                catch { }
            }
        }
#endregion

#region Private Methods NewADded
        /// <summary>
        /// Makes a name usable on the local file system by replacing each character from
        /// Path.GetInvalidFileNameChars with "_"; on Windows, "a:b?.txt" becomes "a_b_.txt". A null
        /// name, or one that is empty once spaces and then dots are trimmed, such as "...", becomes
        /// "Untitled".
        /// </summary>
        private static string GetAttachmentDiskFileName(string p_fileName)
        {
            StringBuilder name = new StringBuilder(p_fileName ?? string.Empty);
            foreach (char ch in Path.GetInvalidFileNameChars())
            {
                name.Replace(ch, '_');
            }
            string result = name.ToString();
            if (result.Trim().Trim('.').Length == 0)
            {
                result = "Untitled";
            }
            return result;
        }

        /// <summary>
        /// Pulls the charset name out of HTML text, or returns an empty string when there is none.
        /// The search for "charset=" ignores case, and an opening double quote right after it is
        /// skipped. The value ends at the next double quote, else at the next ";", else at the next
        /// space, each searched from one character past the value's start. For content="text/html;
        /// charset=windows-1252" the result is windows-1252, and a quoted charset="utf-8" gives
        /// utf-8.
        /// </summary>
        protected string getCharSet(string p_strHtmlBody)
        {
            string sRetVal = "";
            string sStart = "charset=";
            try
            {
                if (p_strHtmlBody != null)
                {
                    int iStart = p_strHtmlBody.IndexOf(sStart, StringComparison.OrdinalIgnoreCase);
                    int iEnd = -1;
                    int iChar = 0;
                    if (iStart != -1)
                    {
                        iStart += sStart.Length;
                        if (iStart < p_strHtmlBody.Length && p_strHtmlBody[iStart] == '"')
                        {
                            iStart++;
                        }
                        iEnd = p_strHtmlBody.IndexOf(@"""", iStart + 1);
                        if (iEnd == -1)
                        {
                            iEnd = p_strHtmlBody.IndexOf(";", iStart + 1);
                        }
                        if (iEnd == -1)
                        {
                            iEnd = p_strHtmlBody.IndexOf(@" ", iStart + 1);
                        }
                        if (iEnd != -1 && iEnd > iStart)
                        {
                            iChar = iEnd - iStart;
                        }
                        // A zero-length value, or no terminator at all, leaves the empty result,
                        // which SaveMailItem treats as no charset found.
                        if (iChar > 0)
                        {
                            sRetVal = p_strHtmlBody.Substring(iStart, iChar);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                m_objLogFile.LogInformation(exc.Message);
                m_objLogFile.LogInformation(exc.StackTrace);
            }
            return sRetVal;
        }

        #endregion

        #region Release
        /******************************************************************* 
        * Function Name: Release
        * Description  : This function is used to unintialize the Redemption Server Object.
        *******************************************************************/
        internal void Release()
        {
            // Logs off and releases the COM session only when it is logged on, then clears the
            // field so that a later LogonExchangeMailbox creates a new session. A session that
            // exists but is not logged on is kept, so a later logon call only reports its state.
            // Errors are logged, not thrown.
            string methodName = "Release";
            try
            {
                if (m_rdoSession != null)
                {
                    if (m_rdoSession.LoggedOn)
                    {
                        m_rdoSession.Logoff();

                        // ReleaseComObject drops the runtime's reference to the session at once
                        // instead of waiting for garbage collection; the field is nulled right
                        // after so that nothing uses the released object.
                        Marshal.ReleaseComObject(m_rdoSession);
                        m_rdoSession = null;
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError("RedemptionMethods", methodName, ex.Message);
                m_objLogFile.LogError("RedemptionMethods", methodName, ex.StackTrace);
            }
        }
        #endregion
    }
}
