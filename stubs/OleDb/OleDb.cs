// Stand-in for System.Data.OleDb and the Jet engine behind it, which Mono does not implement: only
// the members DalroZa calls, compiled into DalroZa when it is not built on Windows. Each class hands
// on to SQLite through Mono.Data.Sqlite; the ".mdb" file named by the Jet connection string's
// Data Source is an SQLite file made from DalroZa's Database/*.sql.
using System;
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    internal sealed class OleDbConnection : IDisposable
    {
        internal readonly SqliteConnection Sqlite = new SqliteConnection();
        private string connectionString;

        public OleDbConnection() { }

        public OleDbConnection(string connectionString) { ConnectionString = connectionString; }

        /// <summary>
        /// The Jet string; only its Data Source is used, and the file must exist, as with Jet.
        /// </summary>
        public string ConnectionString
        {
            get => connectionString;
            set
            {
                connectionString = value;
                var jet = new DbConnectionStringBuilder { ConnectionString = value };
                Sqlite.ConnectionString = new SqliteConnectionStringBuilder { DataSource = (string)jet["Data Source"], FailIfMissing = true }.ToString();
            }
        }

        public ConnectionState State => Sqlite.State;

        public void Open() => Sqlite.Open();

        public void Close() => Sqlite.Close();

        public void Dispose() => Sqlite.Dispose();
    }

    internal sealed class OleDbCommand : IDisposable
    {
        internal readonly SqliteCommand Sqlite;

        /// <summary>
        /// Jet binds parameters by position, whatever their names: each @name in the SQL becomes a
        /// positional placeholder.
        /// </summary>
        public OleDbCommand(string sql, OleDbConnection connection)
        {
            Sqlite = new SqliteCommand(Regex.Replace(sql, @"@[\w]+", "?"), connection.Sqlite);
            Parameters = new OleDbParameterCollection(Sqlite);
        }

        public OleDbParameterCollection Parameters { get; }

        public int ExecuteNonQuery() => Sqlite.ExecuteNonQuery();

        public OleDbDataReader ExecuteReader() => new OleDbDataReader(Sqlite.ExecuteReader());

        public void Dispose() => Sqlite.Dispose();
    }

    internal sealed class OleDbParameterCollection
    {
        private readonly SqliteCommand command;

        internal OleDbParameterCollection(SqliteCommand command) { this.command = command; }

        /// <summary>
        /// The name is not used: the value fills the next placeholder.
        /// </summary>
        public SqliteParameter AddWithValue(string parameterName, object value)
        {
            var parameter = new SqliteParameter { Value = value };
            command.Parameters.Add(parameter);
            return parameter;
        }
    }

    internal sealed class OleDbDataAdapter : IDisposable
    {
        private readonly SqliteDataAdapter adapter;

        public OleDbDataAdapter(OleDbCommand selectCommand) { adapter = new SqliteDataAdapter(selectCommand.Sqlite); }

        public int Fill(DataTable dataTable) => adapter.Fill(dataTable);

        public void Dispose() => adapter.Dispose();
    }

    /// <summary>
    /// Hands every member on to the SQLite reader, so that DataTable.Load can read it too.
    /// </summary>
    internal sealed class OleDbDataReader : DbDataReader
    {
        private readonly DbDataReader reader;

        internal OleDbDataReader(DbDataReader reader) { this.reader = reader; }

        public override object this[int ordinal] => reader[ordinal];
        public override object this[string name] => reader[name];
        public override int Depth => reader.Depth;
        public override int FieldCount => reader.FieldCount;
        public override bool HasRows => reader.HasRows;
        public override bool IsClosed => reader.IsClosed;
        public override int RecordsAffected => reader.RecordsAffected;
        public override bool GetBoolean(int ordinal) => reader.GetBoolean(ordinal);
        public override byte GetByte(int ordinal) => reader.GetByte(ordinal);
        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) => reader.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length);
        public override char GetChar(int ordinal) => reader.GetChar(ordinal);
        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) => reader.GetChars(ordinal, dataOffset, buffer, bufferOffset, length);
        public override string GetDataTypeName(int ordinal) => reader.GetDataTypeName(ordinal);
        public override DateTime GetDateTime(int ordinal) => reader.GetDateTime(ordinal);
        public override decimal GetDecimal(int ordinal) => reader.GetDecimal(ordinal);
        public override double GetDouble(int ordinal) => reader.GetDouble(ordinal);
        public override Collections.IEnumerator GetEnumerator() => reader.GetEnumerator();
        public override Type GetFieldType(int ordinal) => reader.GetFieldType(ordinal);
        public override float GetFloat(int ordinal) => reader.GetFloat(ordinal);
        public override Guid GetGuid(int ordinal) => reader.GetGuid(ordinal);
        public override short GetInt16(int ordinal) => reader.GetInt16(ordinal);
        public override int GetInt32(int ordinal) => reader.GetInt32(ordinal);
        public override long GetInt64(int ordinal) => reader.GetInt64(ordinal);
        public override string GetName(int ordinal) => reader.GetName(ordinal);
        public override int GetOrdinal(string name) => reader.GetOrdinal(name);
        public override DataTable GetSchemaTable() => reader.GetSchemaTable();
        public override string GetString(int ordinal) => reader.GetString(ordinal);
        public override object GetValue(int ordinal) => reader.GetValue(ordinal);
        public override int GetValues(object[] values) => reader.GetValues(values);
        public override bool IsDBNull(int ordinal) => reader.IsDBNull(ordinal);
        public override bool NextResult() => reader.NextResult();
        public override bool Read() => reader.Read();
        public override void Close() => reader.Close();
    }
}
