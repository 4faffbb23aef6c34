// Stand-in for SQL Server Compact 4.0 (System.Data.SqlServerCe), written for this project: a command
// whose SQL CE text is translated by SqlCeDialect and run statement by statement on SQLite.

using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;
using System.Globalization;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    /// <summary>
    /// Translates CommandText through SqlCeDialect into steps and runs them in order on the
    /// connection's SQLite connection, which must be set and open; for TableDirect the text is a
    /// SELECT * of the named table. A step with an Action runs that code. Other steps bind their
    /// named parameters from Parameters, throwing a missing-parameter SqlCeException when a name is
    /// not found, and then execute. For reader calls, the last step stays open as the returned
    /// SqlCeDataReader unless it is DML or changes the schema. Otherwise the affected count sums
    /// INSERT, UPDATE, DELETE and REPLACE steps, and an insert into a table with an identity column
    /// records last_insert_rowid as LastIdentity. Schema-changing steps invalidate the connection's
    /// cached schema, and SQLite errors are rethrown as SqlCeException.
    /// </summary>
    public sealed class SqlCeCommand : DbCommand, ICloneable
    {
        private SqlCeConnection _connection;
        private string _commandText = string.Empty;
        private CommandType _commandType = CommandType.Text;
        private readonly SqlCeParameterCollection _parameters = new SqlCeParameterCollection();

        public SqlCeCommand()
        {
        }

        public SqlCeCommand(string commandText)
        {
            CommandText = commandText;
        }

        public SqlCeCommand(string commandText, SqlCeConnection connection)
            : this(commandText)
        {
            Connection = connection;
        }

        public SqlCeCommand(string commandText, SqlCeConnection connection, SqlCeTransaction transaction)
            : this(commandText, connection)
        {
            Transaction = transaction;
        }

        public override string CommandText
        {
            get => _commandText;
            set => _commandText = value ?? string.Empty;
        }

        /// <summary>SQL CE ignores the timeout; it is kept for callers that set it.</summary>
        public override int CommandTimeout { get; set; }

        public override CommandType CommandType
        {
            get => _commandType;
            set
            {
                if (value == CommandType.StoredProcedure)
                    throw new ArgumentException("SQL Server Compact does not support calls to stored procedures.");
                _commandType = value;
            }
        }

        /// <summary>For CommandType.TableDirect, the index to order by.</summary>
        public string IndexName { get; set; }

        public new SqlCeConnection Connection
        {
            get => _connection;
            set => _connection = value;
        }

        protected override DbConnection DbConnection
        {
            get => _connection;
            set => _connection = (SqlCeConnection)value;
        }

        public new SqlCeParameterCollection Parameters => _parameters;

        protected override DbParameterCollection DbParameterCollection => _parameters;

        public new SqlCeTransaction Transaction { get; set; }

        protected override DbTransaction DbTransaction
        {
            get => Transaction;
            set => Transaction = (SqlCeTransaction)value;
        }

        [Browsable(false)]
        public override bool DesignTimeVisible { get; set; }

        public override UpdateRowSource UpdatedRowSource { get; set; } = UpdateRowSource.Both;

        /// <summary>Set by the EF provider: the text is SQLite already and is only split into statements.</summary>
        internal bool IsNativeSql { get; set; }

        /// <summary>Set by the EF provider: the CLR types the result columns must come back as.</summary>
        internal Type[] ExpectedColumnTypes { get; set; }

        public override void Cancel()
        {
        }

        public override void Prepare()
        {
            CheckConnection();
        }

        public new SqlCeParameter CreateParameter() => new SqlCeParameter();

        protected override DbParameter CreateDbParameter() => CreateParameter();

        public override int ExecuteNonQuery()
        {
            Execute(false, CommandBehavior.Default, out int affected).Dispose();
            return affected;
        }

        public override object ExecuteScalar()
        {
            using (var reader = ExecuteReader(CommandBehavior.Default))
            {
                if (reader.FieldCount > 0 && reader.Read())
                    return reader.GetValue(0);
                return null;
            }
        }

        public new SqlCeDataReader ExecuteReader() => ExecuteReader(CommandBehavior.Default);

        public new SqlCeDataReader ExecuteReader(CommandBehavior behavior) => Execute(true, behavior, out _);

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) => ExecuteReader(behavior);

        public object Clone()
        {
            var copy = new SqlCeCommand(_commandText, _connection, Transaction)
            {
                _commandType = _commandType,
                CommandTimeout = CommandTimeout,
                IndexName = IndexName,
                DesignTimeVisible = DesignTimeVisible,
                UpdatedRowSource = UpdatedRowSource,
                IsNativeSql = IsNativeSql,
                ExpectedColumnTypes = ExpectedColumnTypes
            };
            foreach (var p in _parameters.Items)
                copy.Parameters.Add((SqlCeParameter)p.Clone());
            return copy;
        }

        private SqlCeConnection CheckConnection()
        {
            if (_connection == null)
                throw new InvalidOperationException("ExecuteReader: Connection property has not been initialized.");
            if (_connection.State != ConnectionState.Open)
                throw new InvalidOperationException("ExecuteReader requires an open and available Connection. The connection's current state is Closed.");
            return _connection;
        }

        private string EffectiveText()
        {
            if (_commandType != CommandType.TableDirect)
                return _commandText;
            string sql = "SELECT * FROM " + SqlToken.QuoteName(_commandText.Trim().Trim('[', ']'));
            return sql;
        }

        /// <summary>Runs every statement; the last one's rows (if any) come back as the reader.</summary>
        private SqlCeDataReader Execute(bool wantReader, CommandBehavior behavior, out int affected)
        {
            var connection = CheckConnection();
            affected = -1;
            List<SqlStep> steps;
            try
            {
                steps = SqlCeDialect.Translate(EffectiveText(), connection, IsNativeSql);
            }
            catch (SqliteException ex)
            {
                throw SqlCeException.From(ex);
            }

            for (int index = 0; index < steps.Count; index++)
            {
                var step = steps[index];
                bool last = index == steps.Count - 1;
                try
                {
                    if (step.Action != null)
                    {
                        step.Action(connection);
                        if (step.ChangesSchema)
                            connection.InvalidateSchema();
                        continue;
                    }
                    if (step.InformationSchema.Count > 0)
                        SqlCeInformationSchema.Materialize(connection, step.InformationSchema);

                    var cmd = connection.Inner.CreateCommand();
                    cmd.CommandText = step.Sql;
                    Bind(cmd, step);
                    bool dml = IsDml(step.Sql);
                    if (last && wantReader && !dml && !step.ChangesSchema)
                    {
                        var inner = cmd.ExecuteReader();
                        return new SqlCeDataReader(connection, cmd, inner, behavior, ExpectedColumnTypes, affected);
                    }
                    using (cmd)
                    {
                        int n = cmd.ExecuteNonQuery();
                        if (dml)
                        {
                            affected = (affected < 0 ? 0 : affected) + Math.Max(n, 0);
                            if (step.InsertTable != null)
                                RecordIdentity(connection, step.InsertTable, n);
                        }
                    }
                    if (step.ChangesSchema)
                        connection.InvalidateSchema();
                }
                catch (SqliteException ex)
                {
                    throw SqlCeException.From(ex, step.Sql);
                }
            }
            return new SqlCeDataReader(connection, null, null, behavior, null, affected);
        }

        private static bool IsDml(string sql)
        {
            foreach (var t in SqlLexer.Tokenize(sql))
            {
                if (t.IsTrivia) continue;
                return t.Is("INSERT") || t.Is("UPDATE") || t.Is("DELETE") || t.Is("REPLACE");
            }
            return false;
        }

        private static void RecordIdentity(SqlCeConnection connection, string table, int inserted)
        {
            var def = connection.Schema.Table(table);
            if (inserted > 0 && def?.IdentityColumn != null)
                connection.LastIdentity = Convert.ToInt64(connection.ScalarInner("SELECT last_insert_rowid()", false), CultureInfo.InvariantCulture);
            else
                connection.LastIdentity = null;
        }

        private void Bind(SqliteCommand cmd, SqlStep step)
        {
            int ordinal = 0;
            foreach (var name in step.Parameters)
            {
                var p = _parameters.Find(name);
                if (p == null)
                    throw new SqlCeException("A parameter is missing. [ Parameter ordinal = " + (ordinal + 1).ToString(CultureInfo.InvariantCulture) + " ]", 25620);
                object value = SqlCeTypes.ToStorage(p.Value, p.DeclaredDbType);
                var sp = new SqliteParameter(name, DbTypeOfStorage(value)) { Value = value };
                cmd.Parameters.Add(sp);
                ordinal++;
            }
        }

        private static DbType DbTypeOfStorage(object value)
        {
            if (value is long) return DbType.Int64;
            if (value is double) return DbType.Double;
            if (value is byte[]) return DbType.Binary;
            return DbType.String;
        }
    }
}
