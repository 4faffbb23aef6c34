// Stand-in for ErikEJ.SqlCeBulkCopy (namespace ErikEJ.SqlCe), written for this project: writes the
// rows of a DataTable, a data reader or a list into one table of a SQL CE database (the SQLite-backed
// stand-in), in one transaction. Columns are matched by name; without KeepIdentity the IDENTITY
// column is left to the database; without KeepNulls a null takes the column's default.

using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.SqlServerCe;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Mono.Data.Sqlite;

namespace ErikEJ.SqlCe
{
    [Flags]
    public enum SqlCeBulkCopyOptions
    {
        Default = 0x0,

        /// <summary>Keep the source's identity values; otherwise the destination assigns them.</summary>
        KeepIdentity = 0x1,

        /// <summary>Keep nulls as nulls; otherwise a null takes the column default where there is one.</summary>
        KeepNulls = 0x8,

        /// <summary>Skip rows whose key is already in the table instead of failing the copy.</summary>
        IgnoreDuplicateKeys = 0x10
    }

    public sealed class SqlCeBulkCopyColumnMapping
    {
        public SqlCeBulkCopyColumnMapping()
        {
        }

        public SqlCeBulkCopyColumnMapping(string sourceColumn, string destinationColumn)
        {
            SourceColumn = sourceColumn;
            DestinationColumn = destinationColumn;
        }

        public SqlCeBulkCopyColumnMapping(int sourceColumnOrdinal, int destinationOrdinal)
        {
            SourceOrdinal = sourceColumnOrdinal;
            DestinationOrdinal = destinationOrdinal;
        }

        public SqlCeBulkCopyColumnMapping(int sourceColumnOrdinal, string destinationColumn)
        {
            SourceOrdinal = sourceColumnOrdinal;
            DestinationColumn = destinationColumn;
        }

        public SqlCeBulkCopyColumnMapping(string sourceColumn, int destinationOrdinal)
        {
            SourceColumn = sourceColumn;
            DestinationOrdinal = destinationOrdinal;
        }

        public string SourceColumn { get; set; }

        public int SourceOrdinal { get; set; } = -1;

        public string DestinationColumn { get; set; }

        public int DestinationOrdinal { get; set; } = -1;
    }

    public sealed class SqlCeBulkCopyColumnMappingCollection : Collection<SqlCeBulkCopyColumnMapping>
    {
        internal SqlCeBulkCopyColumnMappingCollection()
        {
        }

        public void Add(string sourceColumn, string destinationColumn) => Add(new SqlCeBulkCopyColumnMapping(sourceColumn, destinationColumn));

        public void Add(int sourceColumnIndex, int destinationColumnIndex) => Add(new SqlCeBulkCopyColumnMapping(sourceColumnIndex, destinationColumnIndex));

        public void Add(int sourceColumnIndex, string destinationColumn) => Add(new SqlCeBulkCopyColumnMapping(sourceColumnIndex, destinationColumn));

        public void Add(string sourceColumn, int destinationColumnIndex) => Add(new SqlCeBulkCopyColumnMapping(sourceColumn, destinationColumnIndex));
    }

    public class SqlRowsCopiedEventArgs : EventArgs
    {
        public SqlRowsCopiedEventArgs(long rowsCopied)
        {
            RowsCopied = rowsCopied;
        }

        public long RowsCopied { get; }

        public bool Abort { get; set; }
    }

    public delegate void SqlRowsCopiedEventHandler(object sender, SqlRowsCopiedEventArgs e);

    public sealed class SqlCeBulkCopy : IDisposable
    {
        private readonly SqlCeConnection _connection;
        private readonly SqlCeTransaction _transaction;
        private readonly bool _ownsConnection;
        private readonly SqlCeBulkCopyOptions _options;

        public SqlCeBulkCopy(string connectionString)
            : this(connectionString, SqlCeBulkCopyOptions.Default)
        {
        }

        public SqlCeBulkCopy(string connectionString, SqlCeBulkCopyOptions copyOptions)
        {
            _connection = new SqlCeConnection(connectionString);
            _ownsConnection = true;
            _options = copyOptions;
        }

        public SqlCeBulkCopy(SqlCeConnection connection)
            : this(connection, SqlCeBulkCopyOptions.Default, null)
        {
        }

        public SqlCeBulkCopy(SqlCeConnection connection, SqlCeBulkCopyOptions copyOptions)
            : this(connection, copyOptions, null)
        {
        }

        public SqlCeBulkCopy(SqlCeConnection connection, SqlCeTransaction transaction)
            : this(connection, SqlCeBulkCopyOptions.Default, transaction)
        {
        }

        public SqlCeBulkCopy(SqlCeConnection connection, SqlCeBulkCopyOptions copyOptions, SqlCeTransaction transaction)
        {
            _connection = connection ?? throw new ArgumentNullException(nameof(connection));
            _options = copyOptions;
            _transaction = transaction;
        }

        public string DestinationTableName { get; set; }

        /// <summary>Seconds; kept for callers, the copy is not cut short.</summary>
        public int BulkCopyTimeout { get; set; } = 30;

        public int NotifyAfter { get; set; }

        public SqlCeBulkCopyColumnMappingCollection ColumnMappings { get; } = new SqlCeBulkCopyColumnMappingCollection();

        public event SqlRowsCopiedEventHandler SqlRowsCopied;

        public void WriteToServer(DataTable table) => WriteToServer(table, 0);

        public void WriteToServer(DataTable table, DataRowState rowState)
        {
            var names = table.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToList();
            var rows = table.Rows.Cast<DataRow>()
                .Where(r => r.RowState != DataRowState.Deleted && (rowState == 0 || r.RowState == rowState))
                .Select(r => r.ItemArray);
            Write(names, rows);
        }

        public void WriteToServer(DataRow[] rows)
        {
            if (rows.Length == 0)
                return;
            var names = rows[0].Table.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToList();
            Write(names, rows.Select(r => r.ItemArray));
        }

        public void WriteToServer(IDataReader reader)
        {
            var names = Enumerable.Range(0, reader.FieldCount).Select(reader.GetName).ToList();
            Write(names, ReadAll(reader));
        }

        /// <summary>Writes the public properties of each item, matched to columns by name.</summary>
        public void WriteToServer(IEnumerable collection)
        {
            var items = collection.Cast<object>().ToList();
            if (items.Count == 0)
                return;
            var properties = items[0].GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanRead && p.GetIndexParameters().Length == 0).ToList();
            Write(properties.Select(p => p.Name).ToList(), items.Select(item => properties.Select(p => p.GetValue(item, null)).ToArray()));
        }

        private static IEnumerable<object[]> ReadAll(IDataReader reader)
        {
            while (reader.Read())
            {
                var values = new object[reader.FieldCount];
                reader.GetValues(values);
                yield return values;
            }
        }

        private void Write(List<string> sourceNames, IEnumerable<object[]> rows)
        {
            if (string.IsNullOrEmpty(DestinationTableName))
                throw new ArgumentException("DestinationTableName not specified");
            bool opened = false;
            if (_connection.State != ConnectionState.Open)
            {
                _connection.Open();
                opened = true;
            }
            try
            {
                string tableName = DestinationTableName.Trim().Trim('[', ']');
                var table = _connection.Schema.Table(tableName)
                    ?? throw new SqlCeException("The specified table does not exist. [ " + DestinationTableName + " ]");
                var map = Map(table, sourceNames);
                var transaction = _transaction ?? (_connection.InTransaction ? null : _connection.BeginTransaction());
                try
                {
                    Insert(table, map, rows);
                    if (_transaction == null)
                        transaction?.Commit();
                }
                catch
                {
                    if (_transaction == null)
                        transaction?.Rollback();
                    throw;
                }
            }
            finally
            {
                if (opened && _ownsConnection)
                    _connection.Close();
            }
        }

        /// <summary>Pairs of (source ordinal, destination column).</summary>
        private List<KeyValuePair<int, ColumnDef>> Map(TableDef table, List<string> sourceNames) => MapColumns(table.Columns, sourceNames);

        private List<KeyValuePair<int, ColumnDef>> MapColumns(List<ColumnDef> columns, List<string> sourceNames)
        {
            bool keepIdentity = (_options & SqlCeBulkCopyOptions.KeepIdentity) != 0;
            bool keepNulls = (_options & SqlCeBulkCopyOptions.KeepNulls) != 0;
            var map = new List<KeyValuePair<int, ColumnDef>>();
            if (ColumnMappings.Count > 0)
            {
                foreach (var m in ColumnMappings)
                {
                    int source = m.SourceColumn != null
                        ? sourceNames.FindIndex(n => string.Equals(n, m.SourceColumn, StringComparison.OrdinalIgnoreCase))
                        : m.SourceOrdinal;
                    if (source < 0 || source >= sourceNames.Count)
                        throw new InvalidOperationException("No column exists with the name of " + (m.SourceColumn ?? m.SourceOrdinal.ToString(CultureInfo.InvariantCulture)) + " in source.");
                    var dest = m.DestinationColumn != null
                        ? columns.FirstOrDefault(c => string.Equals(c.Name, m.DestinationColumn.Trim('[', ']'), StringComparison.OrdinalIgnoreCase))
                        : (m.DestinationOrdinal >= 0 && m.DestinationOrdinal < columns.Count ? columns[m.DestinationOrdinal] : null);
                    if (dest == null)
                        throw new InvalidOperationException("Destination column " + (m.DestinationColumn ?? m.DestinationOrdinal.ToString(CultureInfo.InvariantCulture)) + " does not exist in destination table " + DestinationTableName + ".");
                    if (dest.Identity && !keepIdentity)
                        continue;
                    map.Add(new KeyValuePair<int, ColumnDef>(source, dest));
                }
                return map;
            }
            foreach (var column in columns)
            {
                int source = sourceNames.FindIndex(n => string.Equals(n, column.Name, StringComparison.OrdinalIgnoreCase));
                if (source < 0)
                {
                    if (column.Default == null && (column.NotNull || column.PrimaryKey) && !keepNulls && !column.Identity)
                        throw new InvalidOperationException(string.Format("Source column '{0}' does not exist and destination does not allow nulls.", column.Name));
                    continue;
                }
                if (column.Identity && !keepIdentity)
                    continue;
                map.Add(new KeyValuePair<int, ColumnDef>(source, column));
            }
            return map;
        }

        private void Insert(TableDef tableDef, List<KeyValuePair<int, ColumnDef>> map, IEnumerable<object[]> rows)
        {
            string table = QuoteName(tableDef.Name);
            bool keepNulls = (_options & SqlCeBulkCopyOptions.KeepNulls) != 0;
            bool ignoreDuplicates = (_options & SqlCeBulkCopyOptions.IgnoreDuplicateKeys) != 0;
            var commands = new Dictionary<string, SqliteCommand>();
            long copied = 0;
            try
            {
                foreach (var row in rows)
                {
                    var included = map.Where(m => keepNulls || !(IsNull(row[m.Key]) && m.Value.Default != null)).ToList();
                    string key = string.Join(",", included.Select(m => m.Value.Name));
                    if (!commands.TryGetValue(key, out var cmd))
                    {
                        cmd = _connection.Inner.CreateCommand();
                        cmd.CommandText = included.Count == 0
                            ? "INSERT INTO " + table + " DEFAULT VALUES"
                            : "INSERT INTO " + table + " (" + string.Join(", ", included.Select(m => QuoteName(m.Value.Name))) + ") VALUES (" +
                              string.Join(", ", included.Select((m, i) => "@p" + i.ToString(CultureInfo.InvariantCulture))) + ")";
                        commands[key] = cmd;
                    }
                    cmd.Parameters.Clear();
                    for (int i = 0; i < included.Count; i++)
                    {
                        object value = Storage(row[included[i].Key], included[i].Value.Type);
                        cmd.Parameters.Add(new SqliteParameter("@p" + i.ToString(CultureInfo.InvariantCulture), DbTypeOf(value)) { Value = value });
                    }
                    try
                    {
                        cmd.ExecuteNonQuery();
                    }
                    catch (SqliteException ex) when (ignoreDuplicates && (ex.Message.IndexOf("UNIQUE constraint", StringComparison.OrdinalIgnoreCase) >= 0 || ex.Message.IndexOf("PRIMARY KEY", StringComparison.OrdinalIgnoreCase) >= 0))
                    {
                        continue;
                    }
                    catch (SqliteException ex)
                    {
                        throw new SqlCeException(ex.Message + " [ Table name = " + DestinationTableName + " ]", ex);
                    }
                    copied++;
                    if (NotifyAfter > 0 && copied % NotifyAfter == 0 && SqlRowsCopied != null)
                    {
                        var args = new SqlRowsCopiedEventArgs(copied);
                        SqlRowsCopied(this, args);
                        if (args.Abort)
                            break;
                    }
                }
            }
            finally
            {
                foreach (var cmd in commands.Values)
                    cmd.Dispose();
            }
        }

        private static bool IsNull(object value) => value == null || value is DBNull;

        private static DbType DbTypeOf(object value)
        {
            if (value is long) return DbType.Int64;
            if (value is double) return DbType.Double;
            if (value is byte[]) return DbType.Binary;
            return DbType.String;
        }

        private static string QuoteName(string name) => "[" + name.Replace("]", "]]") + "]";

        /// <summary>The value as stored, brought first to the column's type (e.g. "True" for a bit column).</summary>
        private static object Storage(object value, string columnType)
        {
            if (IsNull(value))
                return DBNull.Value;
            var clr = SqlCeTypes.ClrType(columnType);
            if (value is string && clr != null && clr != typeof(string) && clr != typeof(byte[]))
                value = SqlCeTypes.ToClr(value, clr);
            return SqlCeTypes.ToStorage(value, null);
        }

        public void Close() => Dispose();

        public void Dispose()
        {
            if (_ownsConnection)
                _connection.Dispose();
        }
    }
}
