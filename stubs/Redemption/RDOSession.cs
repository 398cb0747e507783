// Stands in for Outlook Redemption's RDOSession and RDOStore (MAPI logon to a PST file or an Exchange
// mailbox). Not the real library and no server is contacted: a PST is a directory at the path the caller
// gives; an Exchange mailbox is the directory "<root>\<user>", where <root> is the environment variable
// REDEMPTION_MAILBOX_ROOT, else the app setting "Redemption.MailboxRoot", else
// "<local application data>\Redemption\Mailboxes". The Exchange server is this machine: a logon to any
// other server name fails as a real one would when the server does not answer.
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;

namespace Redemption
{
    public class RDOSession
    {
        private RDOStore m_store;
        private string m_serverName;

        public RDOExchangeConnectionProperties ExchangeConnectionProperties { get; } = new RDOExchangeConnectionProperties();
        /// <summary>There is no Outlook on this machine, hence no MAPI profile.</summary>
        public RDOProfiles Profiles { get; } = new RDOProfiles();
        public bool LoggedOn => m_store != null;

        public string ExchangeMailboxServerName => m_serverName ?? throw RDOProps.MapiError("MAPI_E_NOT_FOUND", unchecked((int)0x8004010F), "not logged on to an Exchange server");

        internal static string MailboxRoot =>
            Environment.GetEnvironmentVariable("REDEMPTION_MAILBOX_ROOT") is string env && env.Length > 0 ? env
            : ConfigurationManager.AppSettings["Redemption.MailboxRoot"] is string set && set.Length > 0 ? set
            : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Redemption", "Mailboxes");

        /// <summary>Opens the PST at Path, creating it when there is none.</summary>
        public RDOStore LogonPstStore(string Path)
        {
            m_store = RDOStore.Open(Path, "Top of Personal Folders");
            m_serverName = null;
            return m_store;
        }

        public void LogonExchangeMailbox(string AliasOrEmail, string ServerName)
        {
            if (string.IsNullOrEmpty(AliasOrEmail) || string.IsNullOrEmpty(ServerName))
                throw RDOProps.MapiError("MAPI_E_LOGON_FAILED", unchecked((int)0x80040111), "no mailbox or server name");
            if (!IsThisMachine(ServerName))
                throw RDOProps.MapiError("MAPI_E_NETWORK_ERROR", unchecked((int)0x80040115), "the Exchange server " + ServerName + " does not answer");
            OpenMailbox(AliasOrEmail);
            m_serverName = ServerName;
        }

        /// <summary>RPC over HTTP logon: the mailbox is found by the user name, else by the SMTP address.</summary>
        public void LogonHostedExchangeMailbox(string SMTPAddress, string UserName, string Password)
        {
            if (string.IsNullOrEmpty(SMTPAddress) || !SMTPAddress.Contains("@"))
                throw RDOProps.MapiError("MAPI_E_LOGON_FAILED", unchecked((int)0x80040111), "no SMTP address to find the hosted server");
            OpenMailbox(string.IsNullOrEmpty(UserName) ? SMTPAddress : UserName);
            m_serverName = null;
        }

        private void OpenMailbox(string user)
        {
            string alias = user.Split('@')[0].Trim().ToLowerInvariant();
            if (alias.Length == 0 || alias.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || alias.Trim('.').Length == 0)
                throw RDOProps.MapiError("MAPI_E_LOGON_FAILED", unchecked((int)0x80040111), "no mailbox " + user);
            m_store = RDOStore.Open(Path.Combine(MailboxRoot, alias), "Top of Information Store");
        }

        private static bool IsThisMachine(string server)
        {
            string name = server.Trim();
            if (name.Equals("localhost", StringComparison.OrdinalIgnoreCase) || name.Equals(Environment.MachineName, StringComparison.OrdinalIgnoreCase)
                || name.Equals(Dns.GetHostName(), StringComparison.OrdinalIgnoreCase))
                return true;
            if (!IPAddress.TryParse(name, out IPAddress ip)) return false;
            return IPAddress.IsLoopback(ip) || NetworkInterface.GetAllNetworkInterfaces()
                .SelectMany(n => n.GetIPProperties().UnicastAddresses).Any(a => a.Address.Equals(ip));
        }

        public void Logoff()
        {
            m_store = null;
            m_serverName = null;
        }

        /// <summary>Path is "\\Store\Folder\Sub"; an empty store name is the logged-on store, "\\" its root.</summary>
        public RDOFolder GetFolderFromPath(string Path)
        {
            if (m_store == null) throw RDOProps.MapiError("MAPI_E_NOT_INITIALIZED", unchecked((int)0x80040605), "not logged on");
            bool withStore = Path.StartsWith(@"\\");
            string[] parts = (withStore ? Path.Substring(2) : Path).Split('\\');
            RDOFolder folder = m_store.IPMRootFolder;
            for (int i = withStore ? 1 : 0; i < parts.Length; i++)
                if (parts[i].Length > 0) folder = folder.Folders[parts[i]];
            return folder;
        }
    }

    public class RDOStore
    {
        public RDOFolder IPMRootFolder { get; private set; }

        internal static RDOStore Open(string dir, string rootName)
        {
            RDOFolder root = RDOFolder.IsFolder(dir) ? new RDOFolder(dir) : RDOFolder.Create(dir, rootName, 0);
            return new RDOStore { IPMRootFolder = root };
        }
    }

    public class RDOExchangeConnectionProperties
    {
        public bool UseROH { get; set; }
    }

    public class RDOProfiles
    {
        public int Count => 0;
    }
}
