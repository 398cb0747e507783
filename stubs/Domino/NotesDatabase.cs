// Stands in for Lotus Notes (the host program) as seen through "Lotus Domino Objects": databases, documents,
// items, rich text with embedded files, MIME parts and folders. Each database is one file on this machine at
// the path it is given; every change (title, folder, saved document, folder placement) is appended to it as an
// XML element, and opening the file replays them, so a run can be read back through NotesSessionClass.GetDatabase.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace Domino
{
    public class NotesDatabaseClass : NotesDatabase
    {
        static readonly XmlWriterSettings s_Write = new XmlWriterSettings { ConformanceLevel = ConformanceLevel.Fragment,
            NewLineHandling = NewLineHandling.Entitize, Encoding = new UTF8Encoding(false), CheckCharacters = false };
        readonly NotesSessionClass m_Session;
        string m_Title;
        public readonly List<string> Folders = new List<string>();
        public readonly List<NotesDocumentClass> Documents = new List<NotesDocumentClass>();

        internal NotesDatabaseClass(NotesSessionClass session, string path)
        {
            m_Session = session;
            FilePath = path;
            if (File.Exists(path))
                Load();
        }

        public string FilePath { get; }

        public string Title
        {
            get => m_Title;
            set { Append(new XElement("title", value)); m_Title = value; }
        }

        // A new database with this one's design (title and folders), no documents.
        public NotesDatabase CreateCopy(string pServer, string pFile, int lMaxsize = 0)
        {
            string path = m_Session.Resolve(pServer, pFile);
            if (File.Exists(path))
                throw new COMException("Notes error: File already exists (" + path + ")");
            File.WriteAllBytes(path, new byte[0]);
            NotesDatabaseClass copy = new NotesDatabaseClass(m_Session, path);
            copy.Title = Title;
            Folders.ForEach(copy.EnableFolder);
            return copy;
        }

        public NotesDocument CreateDocument() => new NotesDocumentClass(this);

        public void EnableFolder(string pName)
        {
            string name = FolderName(pName);
            if (!Folders.Contains(name))
            {
                Append(new XElement("folder", new XAttribute("name", name)));
                Folders.Add(name);
            }
        }

        public NotesView GetView(string pName) => Folders.Contains(FolderName(pName)) ? new NotesViewClass(FolderName(pName)) : null;

        // Folder levels are separated by '\' in Notes; the writer builds them with this machine's separator.
        internal static string FolderName(string pName) => string.Join("\\", pName.Split(new[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries));

        internal void Append(XElement record)
        {
            using (FileStream file = new FileStream(FilePath, FileMode.Append))
            using (XmlWriter writer = XmlWriter.Create(file, s_Write))
            {
                record.WriteTo(writer);
                writer.WriteWhitespace("\n");
            }
        }

        internal void Save(NotesDocumentClass doc)
        {
            Append(doc.ToXml());
            if (!Documents.Contains(doc))
                Documents.Add(doc);
        }

        void Load()
        {
            List<XElement> placements = new List<XElement>();
            using (XmlReader reader = XmlReader.Create(FilePath, new XmlReaderSettings { ConformanceLevel = ConformanceLevel.Fragment, CheckCharacters = false }))
                while (reader.MoveToContent() == XmlNodeType.Element)
                {
                    XElement record = (XElement)XNode.ReadFrom(reader);
                    switch (record.Name.LocalName)
                    {
                        case "title": m_Title = record.Value; break;
                        case "folder": Folders.Add((string)record.Attribute("name")); break;
                        case "placement": placements.Add(record); break;
                        case "document":
                            NotesDocumentClass doc = new NotesDocumentClass(this, record);
                            Documents.RemoveAll(d => d.UniversalID == doc.UniversalID);
                            Documents.Add(doc);
                            break;
                    }
                }
            foreach (XElement placement in placements)
                Documents.Find(d => d.UniversalID == (string)placement.Attribute("unid"))?.Folders.Add((string)placement.Attribute("folder"));
        }
    }

    public class NotesViewClass : NotesView
    {
        internal NotesViewClass(string name) { Name = name; }
        public string Name { get; }
    }

    public class NotesDocumentClass : NotesDocument
    {
        readonly NotesDatabaseClass m_Database;
        public readonly List<NotesItemClass> Items = new List<NotesItemClass>();
        public readonly List<string> Folders = new List<string>();
        public bool Read;

        internal NotesDocumentClass(NotesDatabaseClass db)
        {
            m_Database = db;
            UniversalID = Guid.NewGuid().ToString("N").ToUpperInvariant();
        }

        internal NotesDocumentClass(NotesDatabaseClass db, XElement record) : this(db)
        {
            UniversalID = (string)record.Attribute("unid");
            Read = (bool)record.Attribute("read");
            Items.AddRange(record.Elements().Select(NotesItemClass.FromXml));
        }

        public string UniversalID { get; set; }

        public NotesItem AppendItemValue(string pName, object Value) => Add(new NotesItemClass(pName, Value));

        // The stand-in database holds no forms, so there are no form formulas to run.
        public bool ComputeWithForm(bool bDodatatypes, bool bRaiseerror) => true;

        public NotesRichTextItem CreateRichTextItem(string pName) => Add(new NotesRichTextItemClass(pName));

        public NotesMIMEEntity CreateMIMEEntity(string pName = "Body") => Add(new NotesMIMEEntityClass(pName));

        public void PutInFolder(string pName, bool bCreateonfail = true)
        {
            string name = NotesDatabaseClass.FolderName(pName);
            if (!bCreateonfail && !m_Database.Folders.Contains(name))
                throw new COMException("Notes error: Folder not found (" + name + ")");
            m_Database.EnableFolder(name);
            m_Database.Append(new XElement("placement", new XAttribute("folder", name), new XAttribute("unid", UniversalID)));
            Folders.Add(name);
        }

        public bool Save(bool bForce, bool bMakeresponse, bool bMarkread = false)
        {
            Read = bMarkread;
            m_Database.Save(this);
            return true;
        }

        T Add<T>(T item) where T : NotesItemClass
        {
            Items.Add(item);
            return item;
        }

        internal XElement ToXml() => new XElement("document", new XAttribute("unid", UniversalID), new XAttribute("read", Read), Items.Select(i => i.ToXml()));
    }

    // A text, number or date-time item (a list of values).
    public class NotesItemClass : NotesItem
    {
        public readonly List<object> Values = new List<object>();

        internal NotesItemClass(string name) { Name = name; }

        internal NotesItemClass(string name, object value) : this(name)
        {
            foreach (object v in value is string || !(value is IEnumerable) ? (IEnumerable)new[] { value } : (IEnumerable)value)
                if (v != null)
                    Values.Add(v is string || v is DateTime ? v : (object)Convert.ToDouble(v));
        }

        public string Name { get; }

        internal virtual XElement ToXml() => new XElement("item", new XAttribute("name", Name),
            new XAttribute("type", Values.FirstOrDefault() is DateTime ? "datetime" : Values.FirstOrDefault() is double ? "number" : "text"),
            Values.Select(v => new XElement("value", v is DateTime d ? d.ToString("o") : Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture))));

        internal static NotesItemClass FromXml(XElement e)
        {
            string name = (string)e.Attribute("name");
            switch ((string)e.Attribute("type"))
            {
                case "richtext":
                    NotesRichTextItemClass rt = new NotesRichTextItemClass(name);
                    rt.Text.Append((string)e.Element("text"));
                    rt.Files.AddRange(e.Elements("file").Select(f => new KeyValuePair<string, byte[]>((string)f.Attribute("name"), Convert.FromBase64String(f.Value))));
                    return rt;
                case "mime":
                    return new NotesMIMEEntityClass(name) { ContentType = (string)e.Attribute("contenttype"), Encoding = (string)e.Attribute("encoding"), Content = e.Value };
                default:
                    NotesItemClass item = new NotesItemClass(name);
                    string type = (string)e.Attribute("type");
                    item.Values.AddRange(e.Elements("value").Select(v => type == "datetime" ? (object)(DateTime)v : type == "number" ? (object)(double)v : v.Value));
                    return item;
            }
        }
    }

    // Rich text: its text and the files embedded in it.
    public class NotesRichTextItemClass : NotesItemClass, NotesRichTextItem
    {
        public readonly StringBuilder Text = new StringBuilder();
        public readonly List<KeyValuePair<string, byte[]>> Files = new List<KeyValuePair<string, byte[]>>();

        internal NotesRichTextItemClass(string name) : base(name) { }

        public void AppendText(string pText) => Text.Append(pText);

        // The file is read now: the caller may delete it before the document is saved.
        public NotesEmbeddedObject EmbedObject(EMBED_TYPE lType, string pClass, string pSource, string pName = "")
        {
            Files.Add(new KeyValuePair<string, byte[]>(Path.GetFileName(pSource), File.ReadAllBytes(pSource)));
            return new NotesEmbeddedObjectClass();
        }

        internal override XElement ToXml() => new XElement("item", new XAttribute("name", Name), new XAttribute("type", "richtext"),
            new XElement("text", Text.ToString()), Files.Select(f => new XElement("file", new XAttribute("name", f.Key), Convert.ToBase64String(f.Value))));
    }

    public class NotesEmbeddedObjectClass : NotesEmbeddedObject { }

    // A MIME part, kept as the item it is stored in.
    public class NotesMIMEEntityClass : NotesItemClass, NotesMIMEEntity
    {
        public string ContentType, Encoding, Content;

        internal NotesMIMEEntityClass(string name) : base(name) { }

        public void SetContentFromText(NotesStream pStream, string pContentType, MIME_ENCODING lEncoding)
        {
            Content = ((NotesStreamClass)pStream).Text.ToString();
            ContentType = pContentType;
            Encoding = lEncoding.ToString();
        }

        internal override XElement ToXml() => new XElement("item", new XAttribute("name", Name), new XAttribute("type", "mime"),
            new XAttribute("contenttype", ContentType ?? ""), new XAttribute("encoding", Encoding ?? ""), Content);
    }
}
