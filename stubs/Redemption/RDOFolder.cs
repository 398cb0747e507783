// Stands in for Outlook Redemption's RDOFolder, RDOFolders and RDOItems (folders of a PST or an Exchange
// mailbox). Not the real library: a folder is a directory on this machine holding "_folder.xml" (its name
// and folder type), one "<EntryID>.xml" per saved item and one sub-directory per sub-folder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Redemption
{
    public class RDOFolder
    {
        private const string InfoFile = "_folder.xml";
        internal readonly string m_dir;

        internal RDOFolder(string dir)
        {
            m_dir = dir;
            Folders = new RDOFolders(this);
            Items = new RDOItems(this);
        }

        internal static RDOFolder Create(string dir, string name, int type)
        {
            Directory.CreateDirectory(dir);
            new XElement("folder", new XAttribute("name", name), new XAttribute("type", type)).Save(Path.Combine(dir, InfoFile));
            return new RDOFolder(dir);
        }

        internal static bool IsFolder(string dir) => File.Exists(Path.Combine(dir, InfoFile));

        public string Name => (string)XElement.Load(Path.Combine(m_dir, InfoFile)).Attribute("name");
        public RDOFolders Folders { get; }
        public RDOItems Items { get; }
    }

    public class RDOFolders : IEnumerable<RDOFolder>
    {
        private readonly RDOFolder m_parent;
        internal RDOFolders(RDOFolder parent) { m_parent = parent; }

        private List<RDOFolder> List() => Directory.GetDirectories(m_parent.m_dir).Where(RDOFolder.IsFolder).OrderBy(d => d, StringComparer.Ordinal).Select(d => new RDOFolder(d)).ToList();

        public int Count => List().Count;

        /// <summary>A sub-folder by its name, or by its 1-based position.</summary>
        public RDOFolder this[object Index]
        {
            get
            {
                List<RDOFolder> list = List();
                RDOFolder folder = Index is string name ? list.FirstOrDefault(f => string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase))
                                                        : list.ElementAtOrDefault(Convert.ToInt32(Index, CultureInfo.InvariantCulture) - 1);
                return folder ?? throw RDOProps.MapiError("MAPI_E_NOT_FOUND", unchecked((int)0x8004010F), "no folder " + Index);
            }
        }

        /// <summary>Type is an rdoDefaultFolders value giving the kind of items the folder holds.</summary>
        public RDOFolder Add(string Name, object Type)
        {
            if (List().Any(f => string.Equals(f.Name, Name, StringComparison.OrdinalIgnoreCase)))
                throw RDOProps.MapiError("MAPI_E_COLLISION", unchecked((int)0x80040604), "folder " + Name + " exists");
            string safe = new string(Name.Select(c => c < 32 || "<>:\"/\\|?*".IndexOf(c) >= 0 ? '_' : c).ToArray()).Trim().TrimEnd('.');
            string dir = Path.Combine(m_parent.m_dir, safe.Length == 0 ? "_" : safe);
            for (int n = 2; Directory.Exists(dir); n++) dir = Path.Combine(m_parent.m_dir, safe + " (" + n + ")");
            return RDOFolder.Create(dir, Name, Type == null ? (int)rdoDefaultFolders.olFolderInbox : Convert.ToInt32(Type, CultureInfo.InvariantCulture));
        }

        public IEnumerator<RDOFolder> GetEnumerator() => List().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class RDOItems : IEnumerable<RDOMail>
    {
        private readonly RDOFolder m_folder;
        internal RDOItems(RDOFolder folder) { m_folder = folder; }

        private string[] Files() => Directory.GetFiles(m_folder.m_dir, "*.xml").Where(f => !f.EndsWith("_folder.xml", StringComparison.Ordinal)).OrderBy(f => f, StringComparer.Ordinal).ToArray();

        private RDOMail Load(string file)
        {
            RDOMail item = RDOMail.FromXml(XElement.Load(file), m_folder);
            item.EntryID = Path.GetFileNameWithoutExtension(file);
            return item;
        }

        public int Count => Files().Length;
        /// <summary>1-based, as in MAPI.</summary>
        public RDOMail this[int Index] => Load(Files()[Index - 1]);

        /// <summary>A new, unsaved item of the given rdoItemType in this folder.</summary>
        public RDOMail Add(object Type)
        {
            RDOMail item = RDOMail.Create((rdoItemType)Convert.ToInt32(Type, CultureInfo.InvariantCulture));
            item.m_folder = m_folder;
            return item;
        }

        public IEnumerator<RDOMail> GetEnumerator() => Files().Select(Load).GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
