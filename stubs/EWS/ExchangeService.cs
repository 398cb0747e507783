// Stand-in for the EWS Managed API (Microsoft.Exchange.WebServices.dll): the session with Office 365.
// Office 365 is not called. Its mailboxes live on this machine under the folder named by the app setting
// "Office365MailboxRoot" or, failing that, the environment variable OFFICE365_MAILBOX_ROOT. That root holds
// users.xml, the record of the users its mailboxes have, written by whoever sets them up:
//   <users><user address="admin@contoso.com" password="..." impersonation="true" /> ...</users>
// and one folder per mailbox, named by its address, made on first use (see Folder.cs and Items.cs).
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.Exchange.WebServices.Data
{
    public enum ExchangeVersion { Exchange2007_SP1, Exchange2010, Exchange2010_SP1, Exchange2010_SP2, Exchange2013, Exchange2013_SP1 }

    public enum TraceFlags { None }

    public enum ConnectingIdType { SmtpAddress }

    public delegate bool AutodiscoverRedirectionUrlValidationCallback(string redirectionUrl);

    public class WebCredentials
    {
        internal readonly string UserName, Password;

        public WebCredentials(string username, string password)
        {
            UserName = username;
            Password = password;
        }
    }

    public class ImpersonatedUserId
    {
        public ImpersonatedUserId(ConnectingIdType idType, string id)
        {
            IdType = idType;
            Id = id;
        }

        public ConnectingIdType IdType { get; set; }
        public string Id { get; set; }
    }

    public class ExchangeService
    {
        // Office 365 answers autodiscover with a redirect to this endpoint. The stand-in offers the caller the same
        // redirect and, once it is accepted, finds the mailbox under the root folder instead of calling anything.
        const string Office365Redirect = "https://autodiscover-s.outlook.com/autodiscover/autodiscover.xml";

        internal readonly string Root = ConfigurationManager.AppSettings["Office365MailboxRoot"] ?? Environment.GetEnvironmentVariable("OFFICE365_MAILBOX_ROOT");

        public ExchangeService(ExchangeVersion requestedServerVersion)
        {
            RequestedServerVersion = requestedServerVersion;
        }

        public ExchangeVersion RequestedServerVersion { get; }
        public WebCredentials Credentials { get; set; }
        public bool TraceEnabled { get; set; }
        public TraceFlags TraceFlags { get; set; }
        public bool EnableScpLookup { get; set; }
        public int Timeout { get; set; } = 100000;
        public Uri Url { get; set; }
        public ImpersonatedUserId ImpersonatedUserId { get; set; }

        public void AutodiscoverUrl(string emailAddress, AutodiscoverRedirectionUrlValidationCallback validateRedirectionUrlCallback)
        {
            if (string.IsNullOrEmpty(Root) || !Directory.Exists(Root) || !validateRedirectionUrlCallback(Office365Redirect)
                || User(Credentials?.UserName, Credentials?.Password) == null || User(emailAddress, null) == null)
                throw new AutodiscoverLocalException("The Autodiscover service couldn't be located.");
            Url = new Uri("https://localhost/EWS/Exchange.asmx"); // never opened: requests go to MailboxPath()
        }

        public FindFoldersResults FindFolders(FolderId parentFolderId, SearchFilter searchFilter, FolderView view)
        {
            return new FindFoldersResults(Folder.Children(this, parentFolderId).Where(searchFilter.Matches).Take(view.PageSize).ToList());
        }

        // The user recorded in users.xml with this address (and this password, unless it is null).
        internal XElement User(string address, string password)
        {
            string file = string.IsNullOrEmpty(Root) ? null : Path.Combine(Root, "users.xml");
            if (address == null || file == null || !File.Exists(file))
                return null;
            return XDocument.Load(file).Root.Elements("user").FirstOrDefault(u =>
                string.Equals((string)u.Attribute("address"), address, StringComparison.OrdinalIgnoreCase)
                && (password == null || (string)u.Attribute("password") == password));
        }

        // The folder of the mailbox this session works on (its own, or the impersonated user's), after the checks
        // Exchange makes on every request.
        internal string MailboxPath()
        {
            if (Url == null)
                throw new ServiceLocalException("The Url property on the ExchangeService object must be set.");
            XElement logon = User(Credentials?.UserName, Credentials?.Password);
            if (logon == null)
                throw new ServiceRequestException("The request failed. The remote server returned an error: (401) Unauthorized.");
            string mailbox = ImpersonatedUserId?.Id ?? Credentials.UserName;
            if (ImpersonatedUserId != null && (string)logon.Attribute("impersonation") != "true")
                throw new ServiceResponseException("The account does not have permission to impersonate the requested user.");
            if (User(mailbox, null) == null)
                throw new ServiceResponseException("The SMTP address has no mailbox associated with it.");
            string path = Path.Combine(Root, mailbox.ToLowerInvariant());
            Directory.CreateDirectory(path);
            return path;
        }
    }

    public class ServiceLocalException : Exception
    {
        public ServiceLocalException(string message) : base(message) { }
    }

    public class AutodiscoverLocalException : ServiceLocalException
    {
        public AutodiscoverLocalException(string message) : base(message) { }
    }

    public class ServiceRequestException : Exception
    {
        public ServiceRequestException(string message) : base(message) { }
    }

    public class ServiceResponseException : Exception
    {
        public ServiceResponseException(string message) : base(message) { }
    }

    // Never thrown here (a mailbox on disk is never busy); the callers catch it.
    public class ServerBusyException : ServiceResponseException
    {
        public ServerBusyException(string message) : base(message) { }
    }
}
