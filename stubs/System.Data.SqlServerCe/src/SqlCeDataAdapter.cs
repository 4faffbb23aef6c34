// Stand-in for SQL Server Compact 4.0 (System.Data.SqlServerCe), written for this project: fills
// DataSets from SqlCeCommands and writes their changes back, as ADO.NET's DbDataAdapter does.

using System.Data.Common;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeRowUpdatingEventArgs : RowUpdatingEventArgs
    {
        public SqlCeRowUpdatingEventArgs(DataRow dataRow, IDbCommand command, StatementType statementType, DataTableMapping tableMapping)
            : base(dataRow, command, statementType, tableMapping)
        {
        }

        public new SqlCeCommand Command
        {
            get => (SqlCeCommand)base.Command;
            set => base.Command = value;
        }
    }

    public sealed class SqlCeRowUpdatedEventArgs : RowUpdatedEventArgs
    {
        public SqlCeRowUpdatedEventArgs(DataRow dataRow, IDbCommand command, StatementType statementType, DataTableMapping tableMapping)
            : base(dataRow, command, statementType, tableMapping)
        {
        }

        public new SqlCeCommand Command => (SqlCeCommand)base.Command;
    }

    public delegate void SqlCeRowUpdatingEventHandler(object sender, SqlCeRowUpdatingEventArgs e);

    public delegate void SqlCeRowUpdatedEventHandler(object sender, SqlCeRowUpdatedEventArgs e);

    public sealed class SqlCeDataAdapter : DbDataAdapter, ICloneable
    {
        public SqlCeDataAdapter()
        {
        }

        public SqlCeDataAdapter(SqlCeCommand selectCommand)
        {
            SelectCommand = selectCommand;
        }

        public SqlCeDataAdapter(string selectCommandText, SqlCeConnection selectConnection)
            : this(new SqlCeCommand(selectCommandText, selectConnection))
        {
        }

        public SqlCeDataAdapter(string selectCommandText, string selectConnectionString)
            : this(selectCommandText, new SqlCeConnection(selectConnectionString))
        {
        }

        public new SqlCeCommand SelectCommand
        {
            get => (SqlCeCommand)base.SelectCommand;
            set => base.SelectCommand = value;
        }

        public new SqlCeCommand InsertCommand
        {
            get => (SqlCeCommand)base.InsertCommand;
            set => base.InsertCommand = value;
        }

        public new SqlCeCommand UpdateCommand
        {
            get => (SqlCeCommand)base.UpdateCommand;
            set => base.UpdateCommand = value;
        }

        public new SqlCeCommand DeleteCommand
        {
            get => (SqlCeCommand)base.DeleteCommand;
            set => base.DeleteCommand = value;
        }

        public event SqlCeRowUpdatingEventHandler RowUpdating;

        public event SqlCeRowUpdatedEventHandler RowUpdated;

        protected override RowUpdatingEventArgs CreateRowUpdatingEvent(DataRow dataRow, IDbCommand command, StatementType statementType, DataTableMapping tableMapping) =>
            new SqlCeRowUpdatingEventArgs(dataRow, command, statementType, tableMapping);

        protected override RowUpdatedEventArgs CreateRowUpdatedEvent(DataRow dataRow, IDbCommand command, StatementType statementType, DataTableMapping tableMapping) =>
            new SqlCeRowUpdatedEventArgs(dataRow, command, statementType, tableMapping);

        protected override void OnRowUpdating(RowUpdatingEventArgs value) => RowUpdating?.Invoke(this, (SqlCeRowUpdatingEventArgs)value);

        protected override void OnRowUpdated(RowUpdatedEventArgs value) => RowUpdated?.Invoke(this, (SqlCeRowUpdatedEventArgs)value);

        object ICloneable.Clone()
        {
            var copy = new SqlCeDataAdapter();
            copy.SelectCommand = (SqlCeCommand)SelectCommand?.Clone();
            copy.InsertCommand = (SqlCeCommand)InsertCommand?.Clone();
            copy.UpdateCommand = (SqlCeCommand)UpdateCommand?.Clone();
            copy.DeleteCommand = (SqlCeCommand)DeleteCommand?.Clone();
            return copy;
        }
    }

    public sealed class SqlCeCommandBuilder : DbCommandBuilder
    {
        public SqlCeCommandBuilder()
        {
            QuotePrefix = "[";
            QuoteSuffix = "]";
        }

        public SqlCeCommandBuilder(SqlCeDataAdapter adapter)
            : this()
        {
            DataAdapter = adapter;
        }

        public new SqlCeDataAdapter DataAdapter
        {
            get => (SqlCeDataAdapter)base.DataAdapter;
            set => base.DataAdapter = value;
        }

        public new SqlCeCommand GetInsertCommand() => (SqlCeCommand)base.GetInsertCommand();

        public new SqlCeCommand GetUpdateCommand() => (SqlCeCommand)base.GetUpdateCommand();

        public new SqlCeCommand GetDeleteCommand() => (SqlCeCommand)base.GetDeleteCommand();

        /// <summary>
        /// The empty body leaves each generated parameter as the base builder made it, whereas SQL
        /// Server Compact's command builder sets the parameter's provider type from the column's
        /// schema.
        /// </summary>
        protected override void ApplyParameterInfo(DbParameter parameter, DataRow row, StatementType statementType, bool whereClause)
        {
        }

        protected override string GetParameterName(int parameterOrdinal) => "@p" + parameterOrdinal.ToString(System.Globalization.CultureInfo.InvariantCulture);

        protected override string GetParameterName(string parameterName) => "@" + parameterName;

        protected override string GetParameterPlaceholder(int parameterOrdinal) => GetParameterName(parameterOrdinal);

        public override string QuoteIdentifier(string unquotedIdentifier) => "[" + unquotedIdentifier.Replace("]", "]]") + "]";

        public override string UnquoteIdentifier(string quotedIdentifier) =>
            quotedIdentifier.StartsWith("[") && quotedIdentifier.EndsWith("]") ? quotedIdentifier.Substring(1, quotedIdentifier.Length - 2).Replace("]]", "]") : quotedIdentifier;

        protected override void SetRowUpdatingHandler(DbDataAdapter adapter)
        {
            var ce = (SqlCeDataAdapter)adapter;
            if (adapter == base.DataAdapter)
                ce.RowUpdating -= Handler;
            else
                ce.RowUpdating += Handler;
        }

        private void Handler(object sender, SqlCeRowUpdatingEventArgs e) => RowUpdatingHandler(e);
    }

    public sealed class SqlCeProviderFactory : DbProviderFactory, IServiceProvider
    {
        public static readonly SqlCeProviderFactory Instance = new SqlCeProviderFactory();

        public override DbCommand CreateCommand() => new SqlCeCommand();

        public override DbCommandBuilder CreateCommandBuilder() => new SqlCeCommandBuilder();

        public override DbConnection CreateConnection() => new SqlCeConnection();

        public override DbConnectionStringBuilder CreateConnectionStringBuilder() => new DbConnectionStringBuilder();

        public override DbDataAdapter CreateDataAdapter() => new SqlCeDataAdapter();

        public override DbParameter CreateParameter() => new SqlCeParameter();

        /// <summary>Hands EF its provider services, as the factory of the real provider does.</summary>
        public object GetService(Type serviceType)
        {
            try
            {
                return ProviderServices(serviceType);
            }
            catch (Exception)
            {
                return null; // EntityFramework.dll is not there
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static object ProviderServices(Type serviceType) =>
            serviceType == typeof(System.Data.Entity.Core.Common.DbProviderServices) ? System.Data.Entity.SqlServerCompact.SqlCeProviderServices.Instance : null;
    }
}
