namespace TORTEZA.Writer.SysWriterCommon
{
    /// <summary>A new directory user whose Exchange mailbox the Exchange writer creates and then writes into.</summary>
    public class CreateExchUserAndMailbox
    {
        public Credentials UserAdmin { get; set; }
        public ExchangeUser UserObj { get; set; }
    }

    public class ExchangeUser
    {
        public string SamAccountName;
        public string Password;
        public string domainName;
        /// <summary>LDAP path of the container that gets the user, e.g. LDAP://10.0.0.1/CN=Users,DC=corp,DC=local.</summary>
        public string ADContainerPath;
        /// <summary>Distinguished name of the mailbox store (the user's homeMDB).</summary>
        public string pathOfMailStore;
        /// <summary>Legacy distinguished name of the Exchange server (the user's msExchHomeServerName).</summary>
        public string MSExchangeServerPath;
        /// <summary>Name of the Exchange server the writer logs on to.</summary>
        public string exchServerName;
    }
}
