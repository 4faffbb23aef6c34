// Stand-in for SQL Server Compact 4.0 (System.Data.SqlServerCe), written for this project: reads the
// rows of an SQLite statement and hands each value back as the CLR type SQL CE would give for the
// column's declared type (int as Int32, bit as Boolean, datetime as DateTime, ...), or as the type the
// EF provider asked for.

using System.Collections;
using System.Data.Common;
using System.Globalization;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public class SqlCeDataReader : DbDataReader
    {
        private readonly SqlCeConnection _connection;
        private readonly SqliteCommand _command;
        private SqliteDataReader _reader;
        private readonly CommandBehavior _behavior;
        private readonly Type[] _expected;
        private readonly int _recordsAffected;
        private Type[] _types;
        private string[] _declared;
        private bool _closed;

        internal SqlCeDataReader(SqlCeConnection connection, SqliteCommand command, SqliteDataReader reader, CommandBehavior behavior, Type[] expected, int recordsAffected)
        {
            _connection = connection;
            _command = command;
            _reader = reader;
            _behavior = behavior;
            _expected = expected;
            _recordsAffected = recordsAffected;
            if (reader != null)
                connection?.ReaderOpened(this);
        }

        public override int Depth => 0;

        public override int FieldCount => _reader?.FieldCount ?? 0;

        public override bool HasRows => _reader != null && _reader.HasRows;

        public override bool IsClosed => _closed;

        public override int RecordsAffected => _recordsAffected;

        public override object this[int ordinal] => GetValue(ordinal);

        public override object this[string name] => GetValue(GetOrdinal(name));

        public override bool Read()
        {
            if (_closed)
                throw new InvalidOperationException("Invalid attempt to call Read when reader is closed.");
            if (_reader == null)
                return false;
            try
            {
                return _reader.Read();
            }
            catch (SqliteException ex)
            {
                throw SqlCeException.From(ex);
            }
        }

        public override bool NextResult() => false;

        public override void Close() => Close(true);

        internal void CloseFromConnection() => Close(false);

        private void Close(bool closeConnection)
        {
            if (_closed)
                return;
            _closed = true;
            try
            {
                _reader?.Dispose();
                _command?.Dispose();
            }
            finally
            {
                _reader = null;
                _connection?.ReaderClosed(this);
                if (closeConnection && (_behavior & CommandBehavior.CloseConnection) != 0)
                    _connection?.Close();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Close();
            base.Dispose(disposing);
        }

        public override string GetName(int ordinal) => Reader.GetName(ordinal);

        public override int GetOrdinal(string name)
        {
            for (int i = 0; i < FieldCount; i++)
                if (string.Equals(Reader.GetName(i), name, StringComparison.Ordinal))
                    return i;
            for (int i = 0; i < FieldCount; i++)
                if (string.Equals(Reader.GetName(i), name, StringComparison.OrdinalIgnoreCase))
                    return i;
            throw new IndexOutOfRangeException(name);
        }

        public override string GetDataTypeName(int ordinal)
        {
            string declared = Declared(ordinal);
            if (declared.Length > 0 && !declared.Equals("INTEGER", StringComparison.OrdinalIgnoreCase))
                return SqlCeTypes.BaseName(declared);
            var type = GetFieldType(ordinal);
            if (type == typeof(int)) return "int";
            if (type == typeof(long)) return "bigint";
            if (type == typeof(double)) return "float";
            if (type == typeof(byte[])) return "varbinary";
            return "nvarchar";
        }

        public override Type GetFieldType(int ordinal)
        {
            if (_types == null)
                _types = new Type[FieldCount];
            return _types[ordinal] ?? (_types[ordinal] = ResolveType(ordinal));
        }

        private Type ResolveType(int ordinal)
        {
            if (_expected != null && ordinal < _expected.Length && _expected[ordinal] != null)
                return Nullable.GetUnderlyingType(_expected[ordinal]) ?? _expected[ordinal];
            string declared = Declared(ordinal);
            if (declared.Equals("INTEGER", StringComparison.OrdinalIgnoreCase))
                return _connection != null && _connection.State == ConnectionState.Open && _connection.Schema.IsBigIdentity(Reader.GetName(ordinal)) ? typeof(long) : typeof(int);
            var type = SqlCeTypes.ClrType(declared);
            if (type != null)
                return type;
            var storage = Reader.GetFieldType(ordinal);
            // Expressions (COUNT, MAX, literals) have no declared type; SQL CE gives int for them.
            return storage == typeof(long) ? typeof(int) : storage;
        }

        private string Declared(int ordinal)
        {
            if (_declared == null)
                _declared = new string[FieldCount];
            return _declared[ordinal] ?? (_declared[ordinal] = Reader.GetDataTypeName(ordinal) ?? string.Empty);
        }

        /// <summary>The stored value, without Mono's own conversions where they would fail.</summary>
        private object Raw(int ordinal)
        {
            var reader = Reader;
            if (reader.IsDBNull(ordinal))
                return DBNull.Value;
            var declaredType = SqlCeTypes.ClrType(Declared(ordinal));
            if (declaredType == typeof(DateTime) || declaredType == typeof(DateTimeOffset))
            {
                try
                {
                    return reader.GetString(ordinal);
                }
                catch (InvalidCastException)
                {
                }
            }
            try
            {
                return reader.GetValue(ordinal);
            }
            catch (FormatException)
            {
                return reader.GetString(ordinal);
            }
        }

        public override object GetValue(int ordinal)
        {
            object raw = Raw(ordinal);
            if (raw is DBNull)
                return raw;
            var type = GetFieldType(ordinal);
            // An int column value outside the Int32 range comes back as a long here, while
            // GetFieldType still reports int. SQL CE rejects such values when they are written, so
            // its int columns never return them.
            if (type == typeof(int) && raw is long big && (big > int.MaxValue || big < int.MinValue) && (_expected == null || ordinal >= _expected.Length))
                return big;
            return ConvertTo(raw, type);
        }

        private static object ConvertTo(object raw, Type type)
        {
            try
            {
                return SqlCeTypes.ToClr(raw, type);
            }
            catch (Exception ex) when (ex is FormatException || ex is OverflowException)
            {
                throw new InvalidCastException(ex.Message, ex);
            }
        }

        public override int GetValues(object[] values)
        {
            int count = Math.Min(values.Length, FieldCount);
            for (int i = 0; i < count; i++)
                values[i] = GetValue(i);
            return count;
        }

        public override bool IsDBNull(int ordinal) => Reader.IsDBNull(ordinal);

        public override T GetFieldValue<T>(int ordinal)
        {
            object raw = Raw(ordinal);
            if (raw is DBNull)
            {
                // For a null value, a reference or nullable T gets default(T) here. DbDataReader's
                // base GetFieldValue instead casts DBNull.Value to T, which throws
                // InvalidCastException for any T except object and DBNull.
                if (default(T) == null && typeof(T) != typeof(DBNull))
                    return default(T);
                if (typeof(T) == typeof(DBNull) || typeof(T) == typeof(object))
                    return (T)raw;
                throw new InvalidCastException("Data is Null. This method or property cannot be called on Null values.");
            }
            return (T)ConvertTo(raw, typeof(T));
        }

        private T Get<T>(int ordinal)
        {
            object raw = Raw(ordinal);
            if (raw is DBNull)
                throw new SqlNullValueException();
            return (T)ConvertTo(raw, typeof(T));
        }

        public override bool GetBoolean(int ordinal) => Get<bool>(ordinal);

        public override byte GetByte(int ordinal) => Get<byte>(ordinal);

        public override char GetChar(int ordinal) => Get<char>(ordinal);

        public override DateTime GetDateTime(int ordinal) => Get<DateTime>(ordinal);

        public override decimal GetDecimal(int ordinal) => Get<decimal>(ordinal);

        public override double GetDouble(int ordinal) => Get<double>(ordinal);

        public override float GetFloat(int ordinal) => Get<float>(ordinal);

        public override Guid GetGuid(int ordinal) => Get<Guid>(ordinal);

        public override short GetInt16(int ordinal) => Get<short>(ordinal);

        public override int GetInt32(int ordinal) => Get<int>(ordinal);

        public override long GetInt64(int ordinal) => Get<long>(ordinal);

        public override string GetString(int ordinal) => Get<string>(ordinal);

        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length)
        {
            var bytes = Get<byte[]>(ordinal);
            if (buffer == null)
                return bytes.Length;
            int count = (int)Math.Max(0, Math.Min(length, bytes.Length - dataOffset));
            if (count > 0)
                Array.Copy(bytes, dataOffset, buffer, bufferOffset, count);
            return count;
        }

        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length)
        {
            var text = Get<string>(ordinal);
            if (buffer == null)
                return text.Length;
            int count = (int)Math.Max(0, Math.Min(length, text.Length - dataOffset));
            if (count > 0)
                text.CopyTo((int)dataOffset, buffer, bufferOffset, count);
            return count;
        }

        public override IEnumerator GetEnumerator() => new DbEnumerator(this, (_behavior & CommandBehavior.CloseConnection) != 0);

        public override DataTable GetSchemaTable()
        {
            if (_reader == null)
                return null;
            DataTable table;
            try
            {
                table = _reader.GetSchemaTable();
            }
            catch (Exception)
            {
                // When SQLite can't give a schema, this fallback reports every column with size
                // -1, nullable, not a key, not unique, not auto-increment, not read-only, not
                // long, and with no base table. SQL CE's reader reports each column's actual
                // metadata.
                table = new DataTable("SchemaTable");
                table.Columns.Add("ColumnName", typeof(string));
                table.Columns.Add("ColumnOrdinal", typeof(int));
                table.Columns.Add("ColumnSize", typeof(int));
                table.Columns.Add("DataType", typeof(Type));
                table.Columns.Add("AllowDBNull", typeof(bool));
                table.Columns.Add("IsKey", typeof(bool));
                table.Columns.Add("IsUnique", typeof(bool));
                table.Columns.Add("IsAutoIncrement", typeof(bool));
                table.Columns.Add("IsReadOnly", typeof(bool));
                table.Columns.Add("IsLong", typeof(bool));
                table.Columns.Add("BaseTableName", typeof(string));
                table.Columns.Add("BaseColumnName", typeof(string));
                for (int i = 0; i < FieldCount; i++)
                    table.Rows.Add(GetName(i), i, -1, null, true, false, false, false, false, false, null, GetName(i));
            }
            if (table.Columns.Contains("DataType"))
            {
                table.Columns["DataType"].ReadOnly = false;
                for (int i = 0; i < table.Rows.Count && i < FieldCount; i++)
                    table.Rows[i]["DataType"] = GetFieldType(i);
            }
            return table;
        }

        private SqliteDataReader Reader
        {
            get
            {
                if (_closed)
                    throw new InvalidOperationException("Invalid attempt to read when the reader is closed.");
                return _reader ?? throw new InvalidOperationException("No data exists for the row/column.");
            }
        }
    }

    internal sealed class SqlNullValueException : InvalidCastException
    {
        public SqlNullValueException()
            : base("Data is Null. This method or property cannot be called on Null values.")
        {
        }
    }
}
