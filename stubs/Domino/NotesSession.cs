// Stands in for Lotus Notes (the host program) as seen through its COM library "Lotus Domino Objects"
// (Interop.Domino.dll): the session. Notes is not rebuilt: the session finds the Notes data directory
// in the registry value a Notes install leaves (HKLM\Software\Lotus\Notes, DataPath), reads notes.ini
// there, and opens each database as one file on this machine (see NotesDatabase.cs).
// The NSF writer's own interop copies (IDatabase, IDocument, IItem, IRichTextItem, INotesStream, ISession and the
// enums) are compiled into this assembly where they stand; the types below join them.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Win32;

namespace Domino
{
    // Those copies carry [TypeIdentifier]; with the framework's attribute the compiler would hide them from
    // the program that references this assembly (CS1748), so inside namespace Domino the name means this one.
    sealed class TypeIdentifierAttribute : Attribute
    {
        public TypeIdentifierAttribute() { }
        public TypeIdentifierAttribute(string scope, string identifier) { }
    }

    public interface NotesSession : ISession { }
    public interface NotesDatabase : IDatabase { }
    public interface NotesDocument : IDocument { }
    public interface NotesItem : IItem { }
    public interface NotesRichTextItem : IRichTextItem { }
    public interface NotesStream : INotesStream { }
    public interface NotesEmbeddedObject { }

    public interface NotesView
    {
        string Name { get; }
    }

    public interface NotesMIMEEntity
    {
        void SetContentFromText(NotesStream pStream, string pContentType, MIME_ENCODING lEncoding);
    }

    public class NotesSessionClass : NotesSession
    {
        string m_DataPath;

        public string UserName => Environment.UserName;

        public void Initialize(string pPassword = "")
        {
            m_DataPath = Registry.GetValue(@"HKEY_LOCAL_MACHINE\Software\Lotus\Notes", "DataPath", null) as string;
            if (m_DataPath == null)
                throw new COMException("Notes error: no Notes data directory (HKLM\\Software\\Lotus\\Notes DataPath)");
        }

        internal string DataPath => m_DataPath ?? throw new COMException("Notes error: the session is not initialized");

        public string GetEnvironmentString(string pName, bool bisSystem = false)
        {
            string key = (bisSystem ? "" : "$") + pName + "=";
            foreach (string line in File.ReadAllLines(Path.Combine(DataPath, "notes.ini")))
                if (line.StartsWith(key, StringComparison.OrdinalIgnoreCase))
                    return line.Substring(key.Length);
            return "";
        }

        public NotesDatabase GetDatabase(string pServer, string pFile, bool bCreateonfail = true)
        {
            string path = Resolve(pServer, pFile);
            return File.Exists(path) || bCreateonfail ? new NotesDatabaseClass(this, path) : null;
        }

        public NotesStream CreateStream() => new NotesStreamClass();

        // A file name is taken in the data directory (a server's databases in its sub-folder); Notes adds ".nsf".
        internal string Resolve(string pServer, string pFile)
        {
            string path = Path.Combine(DataPath, pServer ?? "", pFile.Replace('\\', Path.DirectorySeparatorChar));
            string ext = Path.GetExtension(path).ToLowerInvariant();
            return ext == ".nsf" || ext == ".ntf" ? path : path + ".nsf";
        }
    }

    public class NotesStreamClass : NotesStream
    {
        internal readonly StringBuilder Text = new StringBuilder();

        public int WriteText(string pText, EOL_TYPE lEOL = EOL_TYPE.EOL_NONE)
        {
            string text = pText + (lEOL == EOL_TYPE.EOL_CRLF ? "\r\n" : lEOL == EOL_TYPE.EOL_LF ? "\n" : lEOL == EOL_TYPE.EOL_CR ? "\r"
                : lEOL == EOL_TYPE.EOL_NONE ? "" : Environment.NewLine);
            Text.Append(text);
            return Encoding.UTF8.GetByteCount(text);
        }
    }
}
