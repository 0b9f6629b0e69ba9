// Stand-in for the VFPOLEDB.1 provider, part of the OLE DB stand-in (OleDb.cs): the data folder
// is named by a Windows path (backslashes, any letter case) and its tables live in one SQLite
// file in it, tables.db, opened through Mono.Data.Sqlite. The SQL text runs as it is, with its
// "?" placeholders bound by position.
using System.Collections.Generic;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    internal sealed class VfpFolder : IDisposable
    {
        readonly SqliteConnection _connection;

        public VfpFolder(string dataSource)
        {
            string file = Path.Combine(ResolveFolder(dataSource), "tables.db");
            if (!File.Exists(file))
                throw new OleDbException("File '" + file + "' does not exist.");
            _connection = new SqliteConnection("Data Source=" + file + ";Version=3;FailIfMissing=True");
            _connection.Open();
        }

        // Walks the path from the root, taking at each step the folder whose name matches
        // without regard to letter case.
        static string ResolveFolder(string dataSource)
        {
            string folder = Path.GetPathRoot(Path.GetFullPath(dataSource.Replace('\\', '/')));
            foreach (string part in dataSource.Split(new[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string next = null;
                if (Directory.Exists(folder))
                    foreach (string candidate in Directory.GetDirectories(folder))
                        if (string.Equals(Path.GetFileName(candidate), part, StringComparison.OrdinalIgnoreCase))
                            next = candidate;
                if (next == null)
                    throw new OleDbException("Invalid path or file name: " + dataSource + "");
                folder = next;
            }
            return folder;
        }

        SqliteCommand Command(string sql, List<object> values)
        {
            SqliteCommand command = new SqliteCommand(sql, _connection);
            foreach (object value in values)
            {
                // The tables keep dates as yyyy-MM-dd, with HH:mm:ss where a time is set.
                object bound = value is DateTime ? ((DateTime)value).ToString(((DateTime)value).TimeOfDay == TimeSpan.Zero ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm:ss") : value;
                command.Parameters.Add(new SqliteParameter { Value = bound });
            }
            return command;
        }

        public int Execute(string sql, List<object> values)
        {
            using (SqliteCommand command = Command(sql, values))
                return command.ExecuteNonQuery();
        }

        public void Fill(string sql, List<object> values, DataTable table)
        {
            using (SqliteCommand command = Command(sql, values))
            using (SqliteDataReader reader = command.ExecuteReader())
            {
                for (int i = 0; i < reader.FieldCount; i++)
                    if (!table.Columns.Contains(reader.GetName(i)))
                        table.Columns.Add(reader.GetName(i), reader.GetFieldType(i));
                while (reader.Read())
                {
                    DataRow row = table.NewRow();
                    for (int i = 0; i < reader.FieldCount; i++)
                        row[reader.GetName(i)] = reader.GetValue(i);
                    table.Rows.Add(row);
                }
            }
        }

        public void Dispose()
        {
            _connection.Dispose();
        }
    }
}
