// Stand-in for the OLE DB classes of System.Data.OleDb, which Mono does not implement. It is
// compiled into QualaVan and CALMEZO only outside Windows (stubs/OleDb/OleDb.props) and has only
// the members they call. It serves the two providers they open: Microsoft.ACE.OLEDB.12.0 (an
// .xlsx workbook, read through EPPlus in ExcelWorkbook.cs) and VFPOLEDB.1 (a data folder, whose
// tables live in its SQLite file tables.db, in VfpFolder.cs).
using System.Collections.Generic;
using System.Data.Common;

namespace System.Data.OleDb
{
    public sealed class OleDbConnectionStringBuilder : DbConnectionStringBuilder
    {
        public string Provider
        {
            get { return Convert.ToString(this["Provider"]); }
            set { this["Provider"] = value; }
        }

        public string DataSource
        {
            get { return Convert.ToString(this["Data Source"]); }
            set { this["Data Source"] = value; }
        }
    }

    public static class OleDbSchemaGuid
    {
        public static readonly Guid Tables = new Guid("c8b52229-5cf3-11ce-ade5-00aa0044773d");
    }

    public sealed class OleDbConnection : IDisposable
    {
        internal ExcelWorkbook Workbook;
        internal VfpFolder Folder;

        public OleDbConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public string ConnectionString { get; set; }

        public void Open()
        {
            OleDbConnectionStringBuilder builder = new OleDbConnectionStringBuilder();
            builder.ConnectionString = ConnectionString;
            string provider = builder.Provider.ToUpperInvariant();
            if (provider.StartsWith("MICROSOFT.ACE.OLEDB"))
                Workbook = new ExcelWorkbook(builder.DataSource);
            else if (provider.StartsWith("VFPOLEDB"))
                Folder = new VfpFolder(builder.DataSource);
            else
                throw new InvalidOperationException("The '" + builder.Provider + "' provider is not registered on the local machine.");
        }

        public DataTable GetOleDbSchemaTable(Guid schema, object[] restrictions)
        {
            DataTable tables = new DataTable();
            tables.Columns.Add("TABLE_NAME", typeof(string));
            foreach (string name in Workbook.SheetNames())
                tables.Rows.Add(name + "$");
            return tables;
        }

        public void Close()
        {
            if (Folder != null) Folder.Dispose();
            Folder = null;
            Workbook = null;
        }

        public void Dispose()
        {
            Close();
        }
    }

    public sealed class OleDbParameterCollection
    {
        internal readonly List<object> Values = new List<object>();

        // OLE DB binds parameters by position, so the name only documents the value.
        public void AddWithValue(string parameterName, object value)
        {
            Values.Add(value);
        }
    }

    public sealed class OleDbCommand : IDisposable
    {
        public OleDbCommand(string commandText, OleDbConnection connection)
        {
            CommandText = commandText;
            Connection = connection;
        }

        public string CommandText { get; set; }
        public OleDbConnection Connection { get; set; }
        public OleDbParameterCollection Parameters { get; } = new OleDbParameterCollection();

        public int ExecuteNonQuery()
        {
            return Connection.Folder.Execute(CommandText, Parameters.Values);
        }

        internal void Fill(DataTable table)
        {
            if (Connection.Workbook != null)
                Connection.Workbook.Fill(CommandText, table);
            else
                Connection.Folder.Fill(CommandText, Parameters.Values, table);
        }

        public void Dispose()
        {
        }
    }

    public sealed class OleDbDataAdapter : IDisposable
    {
        readonly OleDbCommand _command;

        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
        {
            _command = new OleDbCommand(selectCommandText, selectConnection);
        }

        public OleDbDataAdapter(OleDbCommand selectCommand)
        {
            _command = selectCommand;
        }

        // Like the real adapter, a closed connection is opened for the fill and closed again.
        public int Fill(DataTable dataTable)
        {
            bool opened = _command.Connection.Workbook == null && _command.Connection.Folder == null;
            if (opened) _command.Connection.Open();
            try
            {
                _command.Fill(dataTable);
            }
            finally
            {
                if (opened) _command.Connection.Close();
            }
            return dataTable.Rows.Count;
        }

        public void Dispose()
        {
        }
    }
}
