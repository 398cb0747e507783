// Stand-in for the EWS Managed API's folders (Microsoft.Exchange.WebServices.dll). A mailbox folder is a directory
// under the mailbox's directory (see ExchangeService.cs; that directory itself is MsgFolderRoot), and its display
// name and folder class are kept in folder.xml inside it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.Exchange.WebServices.Data
{
    public enum WellKnownFolderName { MsgFolderRoot }

    public enum LogicalOperator { Or }

    public class FolderId
    {
        internal readonly string Path; // relative to the mailbox directory; "" is MsgFolderRoot

        internal FolderId(string path)
        {
            Path = path;
        }
    }

    public class Folder
    {
        const string InfoFile = "folder.xml";
        readonly ExchangeService service;

        public Folder(ExchangeService service)
        {
            this.service = service;
        }

        public string DisplayName { get; set; }
        public string FolderClass { get; set; }
        public FolderId Id { get; private set; }

        public static Folder Bind(ExchangeService service, WellKnownFolderName name)
        {
            service.MailboxPath();
            return new Folder(service) { Id = new FolderId(""), DisplayName = "Top of Information Store", FolderClass = "IPF.Note" };
        }

        public void Save(FolderId parentFolderId)
        {
            string mailbox = service.MailboxPath();
            if (!Directory.Exists(System.IO.Path.Combine(mailbox, parentFolderId.Path)))
                throw new ServiceResponseException("The specified folder could not be found in the store.");
            string path = System.IO.Path.Combine(parentFolderId.Path, Store.FileName(DisplayName));
            string dir = System.IO.Path.Combine(mailbox, path);
            if (Children(service, parentFolderId).Any(f => string.Equals(f.DisplayName, DisplayName, StringComparison.OrdinalIgnoreCase)) || Directory.Exists(dir))
                throw new ServiceResponseException("A folder with the specified name already exists.");
            Directory.CreateDirectory(dir);
            new XElement("Folder", new XElement("DisplayName", DisplayName), new XElement("FolderClass", FolderClass)).Save(System.IO.Path.Combine(dir, InfoFile));
            Id = new FolderId(path);
        }

        internal static IEnumerable<Folder> Children(ExchangeService service, FolderId parentFolderId)
        {
            foreach (string dir in Directory.GetDirectories(System.IO.Path.Combine(service.MailboxPath(), parentFolderId.Path)))
            {
                string info = System.IO.Path.Combine(dir, InfoFile);
                if (!File.Exists(info))
                    continue;
                XElement x = XElement.Load(info);
                yield return new Folder(service)
                {
                    DisplayName = (string)x.Element("DisplayName"),
                    FolderClass = (string)x.Element("FolderClass"),
                    Id = new FolderId(System.IO.Path.Combine(parentFolderId.Path, System.IO.Path.GetFileName(dir)))
                };
            }
        }
    }

    public class CalendarFolder : Folder
    {
        public CalendarFolder(ExchangeService service) : base(service) { FolderClass = "IPF.Appointment"; }
    }

    public class ContactsFolder : Folder
    {
        public ContactsFolder(ExchangeService service) : base(service) { FolderClass = "IPF.Contact"; }
    }

    public class TasksFolder : Folder
    {
        public TasksFolder(ExchangeService service) : base(service) { FolderClass = "IPF.Task"; }
    }

    public class FolderView
    {
        internal readonly int PageSize;

        public FolderView(int pageSize)
        {
            PageSize = pageSize;
        }
    }

    public class FindFoldersResults
    {
        internal FindFoldersResults(List<Folder> folders)
        {
            Folders = folders;
        }

        public List<Folder> Folders { get; }
    }

    public class PropertyDefinition
    {
        internal readonly Func<Folder, string> Value;

        internal PropertyDefinition(Func<Folder, string> value)
        {
            Value = value;
        }
    }

    public static class FolderSchema
    {
        public static readonly PropertyDefinition DisplayName = new PropertyDefinition(f => f.DisplayName);
    }

    public abstract class SearchFilter
    {
        internal abstract bool Matches(Folder folder);

        public class ContainsSubstring : SearchFilter
        {
            readonly PropertyDefinition property;
            readonly string value;

            public ContainsSubstring(PropertyDefinition propertyDefinition, string value)
            {
                property = propertyDefinition;
                this.value = value;
            }

            internal override bool Matches(Folder folder)
            {
                return (property.Value(folder) ?? "").IndexOf(value ?? "", StringComparison.OrdinalIgnoreCase) >= 0;
            }
        }

        public class SearchFilterCollection : SearchFilter
        {
            readonly SearchFilter[] filters;

            public SearchFilterCollection(LogicalOperator logicalOperator, params SearchFilter[] searchFilters)
            {
                filters = searchFilters;
            }

            // Or, the only operator the callers use.
            internal override bool Matches(Folder folder)
            {
                return filters.Any(f => f.Matches(folder));
            }
        }
    }
}
