/*
 * Wraps one ADO.NET connection, chosen by CreateProvider from SQL Server, OLE DB or SQL Server
 * Compact, and builds commands and parameters that fit it for DataBaseHelper and
 * DataBaseParameters. The provider type stored at creation picks the branch in each factory
 * method. The two SQL Server kinds get "@"-prefixed parameter names, while OLE DB keeps the bare
 * name and maps SqlDbType onto OleDbType. ProviderType and Connection are fixed after
 * construction. CommandTimeout is the only settable value and is read each time a command is
 * built.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Data.SqlServerCe;

namespace JalvaTec.Core.DataAccess
{
    /// <summary>
    /// One database connection of a given provider, with the command timeout used by
    /// <see cref="DataBaseHelper"/>. The connection is created closed.
    /// </summary>
    public class DataBaseProvider
    {
        private DataBaseProvider(DataBaseProviders providerType, DbConnection connection)
        {
            ProviderType = providerType;
            Connection = connection;
            // Starts at 30 seconds; a new value applies only to commands built after it is set.
            CommandTimeout = 30;
        }

        /// <summary>
        /// Creates a provider of <paramref name="providerType"/> on <paramref name="connectionString"/>.
        /// </summary>
        public static DataBaseProvider CreateProvider(DataBaseProviders providerType, string connectionString)
        {
            // Any value outside these three cases, such as an undefined value cast to the enum,
            // throws before any connection is created.
            switch (providerType)
            {
                case DataBaseProviders.SqlServer:
                    return new DataBaseProvider(providerType, new SqlConnection(connectionString));
                case DataBaseProviders.OleDb:
                    return new DataBaseProvider(providerType, new OleDbConnection(connectionString));
                case DataBaseProviders.SqlServerCe:
                    return new DataBaseProvider(providerType, new SqlCeConnection(connectionString));
                default:
                    throw new ArgumentOutOfRangeException(nameof(providerType), providerType, "Unknown data base provider.");
            }
        }

        public DataBaseProviders ProviderType { get; }

        public DbConnection Connection { get; }

        /// <summary>
        /// Seconds a command may run. SQL Server Compact has no command timeout, so it is not
        /// applied there.
        /// </summary>
        public int CommandTimeout { get; set; }

        internal DbCommand CreateCommand(CommandType commandType, string commandText)
        {
            // Built on the stored connection, so every command of this provider runs on that one
            // connection.
            DbCommand command = Connection.CreateCommand();
            command.CommandType = commandType;
            command.CommandText = commandText;
            if (ProviderType != DataBaseProviders.SqlServerCe)
            {
                command.CommandTimeout = CommandTimeout;
            }
            return command;
        }

        internal DbParameter CreateParameter(string name, SqlDbType type)
        {
            // Any provider type other than the two SQL Server kinds falls to the OLE DB branch.
            switch (ProviderType)
            {
                case DataBaseProviders.SqlServer:
                    return new SqlParameter(ParameterName(name), type);
                case DataBaseProviders.SqlServerCe:
                    return new SqlCeParameter(ParameterName(name), type);
                default:
                    // OLE DB takes the name exactly as given, without adding "@", and gets its
                    // type translated by ToOleDbType.
                    return new OleDbParameter(name, ToOleDbType(type));
            }
        }

        internal DbParameter CreateParameter(string name, object value)
        {
            DbParameter parameter;
            switch (ProviderType)
            {
                case DataBaseProviders.SqlServer:
                    parameter = new SqlParameter { ParameterName = ParameterName(name) };
                    break;
                case DataBaseProviders.SqlServerCe:
                    parameter = new SqlCeParameter { ParameterName = ParameterName(name) };
                    break;
                default:
                    parameter = new OleDbParameter { ParameterName = name };
                    break;
            }
            // Null becomes DBNull.Value so the parameter is sent as NULL; no type is set here, so
            // the parameter's type comes from the value assigned.
            parameter.Value = value ?? DBNull.Value;
            return parameter;
        }

        /// <summary>
        /// SQL Server and SQL Server Compact name parameters as in the statement text, "@name".
        /// </summary>
        private static string ParameterName(string name)
        {
            // The check is ordinal: "id" becomes "@id" and "@id" stays as it is, so callers may
            // pass either form.
            return name.StartsWith("@", StringComparison.Ordinal) ? name : "@" + name;
        }

        private static OleDbType ToOleDbType(SqlDbType type)
        {
            // Several SQL types share one OLE DB type. All four date kinds map to DBTimeStamp,
            // Image and VarBinary to VarBinary, NText and NVarChar to VarWChar, and Text and
            // VarChar to VarChar.
            switch (type)
            {
                case SqlDbType.BigInt: return OleDbType.BigInt;
                case SqlDbType.Binary: return OleDbType.Binary;
                case SqlDbType.Bit: return OleDbType.Boolean;
                case SqlDbType.Char: return OleDbType.Char;
                case SqlDbType.Date:
                case SqlDbType.DateTime:
                case SqlDbType.DateTime2:
                case SqlDbType.SmallDateTime: return OleDbType.DBTimeStamp;
                case SqlDbType.Decimal: return OleDbType.Decimal;
                case SqlDbType.Float: return OleDbType.Double;
                case SqlDbType.Image:
                case SqlDbType.VarBinary: return OleDbType.VarBinary;
                case SqlDbType.Int: return OleDbType.Integer;
                case SqlDbType.Money:
                case SqlDbType.SmallMoney: return OleDbType.Currency;
                case SqlDbType.NChar: return OleDbType.WChar;
                case SqlDbType.NText:
                case SqlDbType.NVarChar: return OleDbType.VarWChar;
                case SqlDbType.Real: return OleDbType.Single;
                case SqlDbType.SmallInt: return OleDbType.SmallInt;
                case SqlDbType.Text:
                case SqlDbType.VarChar: return OleDbType.VarChar;
                case SqlDbType.TinyInt: return OleDbType.UnsignedTinyInt;
                case SqlDbType.UniqueIdentifier: return OleDbType.Guid;
                // Any type not listed above, such as Xml, Time or Timestamp, maps to Variant.
                default: return OleDbType.Variant;
            }
        }
    }
}
