// Stand-in for Finisar.SQLite (an old ADO.NET provider for SQLite): hands on to Mono.Data.Sqlite,
// which Debian's mono-complete ships with libsqlite3. Only the members the project calls.
using Mono.Data.Sqlite;

namespace Finisar.SQLite
{
    public class SQLiteConnection
    {
        readonly SqliteConnection m_connection;
        public SQLiteConnection(string connectionString) { m_connection = new SqliteConnection(connectionString); }
        public void Open() => m_connection.Open();
        public SQLiteCommand CreateCommand() => new SQLiteCommand(m_connection.CreateCommand());
    }

    public class SQLiteCommand
    {
        internal readonly SqliteCommand Command;
        internal SQLiteCommand(SqliteCommand command) { Command = command; }
    }

    public class SQLiteDataAdapter
    {
        internal readonly SqliteDataAdapter Adapter = new SqliteDataAdapter();
    }
}
