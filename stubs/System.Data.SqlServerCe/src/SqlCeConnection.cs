// Stand-in for SQL Server Compact 4.0 (System.Data.SqlServerCe), written for this project: a
// connection to one .sdf file, which here is an SQLite database opened through Mono.Data.Sqlite.
// The file's password is kept as a salted hash in the table __SqlCeDatabase; opening with another
// password is refused as SQL CE does.

using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeConnection : DbConnection, ICloneable
    {
        internal const string SettingsTable = SqlCeSchema.InternalPrefix + "Database";

        private string _connectionString = string.Empty;
        private ConnectionState _state = ConnectionState.Closed;
        private SqliteConnection _inner;
        private SqlCeSchema _schema;
        private long _schemaVersion;
        private readonly List<SqlCeDataReader> _readers = new List<SqlCeDataReader>();

        static SqlCeConnection()
        {
            RegisterWithEntityFramework();
        }

        public SqlCeConnection()
        {
        }

        public SqlCeConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        /// <summary>Lets EF6 find the provider services for this connection type without config entries.</summary>
        private static void RegisterWithEntityFramework()
        {
            try
            {
                RegisterCore();
            }
            catch (Exception)
            {
                // EntityFramework.dll is not there: the connection works without EF.
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void RegisterCore() => System.Data.Entity.SqlServerCompact.SqlCeProviderRegistration.Register();

        public override string ConnectionString
        {
            get => _connectionString;
            set
            {
                if (_state != ConnectionState.Closed)
                    throw new InvalidOperationException("The ConnectionString property cannot be set while the connection is open.");
                _connectionString = value ?? string.Empty;
                Options = SqlCeConnectionOptions.Parse(_connectionString);
            }
        }

        internal SqlCeConnectionOptions Options { get; private set; } = SqlCeConnectionOptions.Parse(string.Empty);

        public override int ConnectionTimeout => 0;

        /// <summary>SQL CE reports the data source path as the database name.</summary>
        public override string Database => Options.DataSource;

        public override string DataSource => Options.DataSource;

        public override string ServerVersion => "4.0.8876.1";

        public override ConnectionState State => _state;

        public int DatabaseIdentifier => Options.Path?.GetHashCode() ?? 0;

        protected override DbProviderFactory DbProviderFactory => SqlCeProviderFactory.Instance;

        internal SqliteConnection Inner =>
            _inner ?? throw new InvalidOperationException("The connection is not open.");

        internal SqlCeTransaction CurrentTransaction { get; set; }

        internal bool InTransaction => CurrentTransaction != null;

        /// <summary>The identity value of the last INSERT on this connection (SQL CE's @@IDENTITY), or null.</summary>
        internal object LastIdentity { get; set; }

        public override void Open()
        {
            if (_state != ConnectionState.Closed)
                throw new InvalidOperationException("The connection is already open.");
            _inner = OpenFile(Options, checkPassword: true);
            _schema = null;
            LastIdentity = null;
            _state = ConnectionState.Open;
            OnStateChange(new StateChangeEventArgs(ConnectionState.Closed, ConnectionState.Open));
        }

        public override void Close()
        {
            if (_state == ConnectionState.Closed)
                return;
            try
            {
                // Readers still open end with their connection, as in ADO.NET.
                foreach (var reader in _readers.ToArray())
                    reader.CloseFromConnection();
                if (CurrentTransaction != null)
                    CurrentTransaction.RollbackOnClose();
            }
            finally
            {
                _inner?.Dispose();
                _inner = null;
                _schema = null;
                _state = ConnectionState.Closed;
                OnStateChange(new StateChangeEventArgs(ConnectionState.Open, ConnectionState.Closed));
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Close();
            base.Dispose(disposing);
        }

        public override void ChangeDatabase(string databaseName) =>
            throw new InvalidOperationException("SQL Server Compact does not support changing the database of an open connection.");

        public new SqlCeTransaction BeginTransaction() => BeginTransaction(IsolationLevel.ReadCommitted);

        public new SqlCeTransaction BeginTransaction(IsolationLevel isolationLevel) => (SqlCeTransaction)BeginDbTransaction(isolationLevel);

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            if (_state != ConnectionState.Open)
                throw new InvalidOperationException("BeginTransaction requires an open and available connection. The connection's current state is Closed.");
            if (CurrentTransaction != null)
                throw new InvalidOperationException("SqlCeConnection does not support parallel transactions.");
            return new SqlCeTransaction(this, isolationLevel == IsolationLevel.Unspecified ? IsolationLevel.ReadCommitted : isolationLevel);
        }

        public new SqlCeCommand CreateCommand() => new SqlCeCommand { Connection = this };

        protected override DbCommand CreateDbCommand() => CreateCommand();

        /// <summary>
        /// The empty body means the connection never joins the given transaction, whereas SQL
        /// Server Compact's SqlCeConnection enlists in a System.Transactions transaction passed
        /// here.
        /// </summary>
        public override void EnlistTransaction(System.Transactions.Transaction transaction)
        {
            // The product does not use ambient transactions with this provider.
        }

        public object Clone() => new SqlCeConnection(_connectionString);

        // ----- opening the file -----

        internal static SqliteConnection OpenFile(SqlCeConnectionOptions options, bool checkPassword)
        {
            if (string.IsNullOrEmpty(options.Path))
                throw new InvalidOperationException("The ConnectionString property has not been initialized.");
            if (!File.Exists(options.Path))
                throw new SqlCeException("The database file cannot be found. Check the path to the database. [ Data Source = " + options.DataSource + " ]", 25046);

            // Mono's provider sets the journal mode on every open: WAL lets readers and one writer
            // work side by side, nearest to SQL CE's row locks.
            var inner = new SqliteConnection("Data Source=" + options.Path + ";Version=3;FailIfMissing=True;BinaryGUID=False;Pooling=False;Journal Mode=WAL;Enlist=N");
            try
            {
                inner.Open();
                Execute(inner, "PRAGMA busy_timeout = " + options.LockTimeout.ToString(CultureInfo.InvariantCulture));
                try
                {
                    Scalar(inner, "SELECT count(*) FROM sqlite_master");
                }
                catch (SqliteException ex)
                {
                    throw new SqlCeException("The database file may be corrupted or is not a database file. [ Data Source = " + options.DataSource + " ]", 25017, ex);
                }
                Execute(inner, "PRAGMA foreign_keys = ON");
                if (checkPassword && !PasswordMatches(inner, options.Password))
                    throw new SqlCeException("The specified password does not match the database password. [ Data Source = " + options.DataSource + " ]", 25028);
                return inner;
            }
            catch (SqliteException ex)
            {
                inner.Dispose();
                throw SqlCeException.From(ex);
            }
            catch
            {
                inner.Dispose();
                throw;
            }
        }

        internal static void Execute(SqliteConnection inner, string sql)
        {
            using (var cmd = inner.CreateCommand())
            {
                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();
            }
        }

        internal static object Scalar(SqliteConnection inner, string sql)
        {
            using (var cmd = inner.CreateCommand())
            {
                cmd.CommandText = sql;
                return cmd.ExecuteScalar();
            }
        }

        // ----- the password record -----

        private static bool HasSettingsTable(SqliteConnection inner) =>
            Scalar(inner, "SELECT 1 FROM sqlite_master WHERE type = 'table' AND name = '" + SettingsTable + "'") != null;

        /// <summary>Record and password pairs already checked in this process, so a reopen costs no hashing.</summary>
        private static readonly System.Collections.Concurrent.ConcurrentDictionary<string, bool> CheckedPasswords =
            new System.Collections.Concurrent.ConcurrentDictionary<string, bool>(StringComparer.Ordinal);

        internal static bool PasswordMatches(SqliteConnection inner, string password)
        {
            if (!HasSettingsTable(inner))
                return true;
            var stored = Scalar(inner, "SELECT Value FROM [" + SettingsTable + "] WHERE Name = 'PasswordHash'") as string;
            if (string.IsNullOrEmpty(stored))
                return true;
            password = password ?? string.Empty;
            return CheckedPasswords.GetOrAdd(stored + "\0" + password, _ =>
            {
                var parts = stored.Split(':');
                byte[] salt = Convert.FromBase64String(parts[0]);
                byte[] expected = Convert.FromBase64String(parts[1]);
                byte[] actual = Hash(password, salt);
                return actual.Length == expected.Length && actual.Zip(expected, (a, b) => a == b).All(x => x);
            });
        }

        /// <summary>Records the password the file opens with from now on; an empty one removes it.</summary>
        internal static void SetPassword(SqliteConnection inner, string password)
        {
            Execute(inner, "CREATE TABLE IF NOT EXISTS [" + SettingsTable + "] (Name TEXT PRIMARY KEY, Value TEXT)");
            if (string.IsNullOrEmpty(password))
            {
                Execute(inner, "DELETE FROM [" + SettingsTable + "] WHERE Name = 'PasswordHash'");
                return;
            }
            byte[] salt = new byte[16];
            using (var rng = RandomNumberGenerator.Create())
                rng.GetBytes(salt);
            // Only this salted hash is written and the tables themselves stay unencrypted, whereas
            // SQL Server Compact encrypts a password-protected database file.
            string value = Convert.ToBase64String(salt) + ":" + Convert.ToBase64String(Hash(password, salt));
            using (var cmd = inner.CreateCommand())
            {
                cmd.CommandText = "INSERT OR REPLACE INTO [" + SettingsTable + "] (Name, Value) VALUES ('PasswordHash', @v)";
                cmd.Parameters.Add(new SqliteParameter("@v", DbType.String) { Value = value });
                cmd.ExecuteNonQuery();
            }
        }

        private static byte[] Hash(string password, byte[] salt)
        {
            using (var kdf = new Rfc2898DeriveBytes(password, salt, 10000))
                return kdf.GetBytes(32);
        }

        // ----- helpers for the command, the dialect and the schema editor -----

        internal SqlCeSchema Schema
        {
            get
            {
                long version = Convert.ToInt64(ScalarInner("PRAGMA schema_version", false), CultureInfo.InvariantCulture);
                if (_schema == null || _schemaVersion != version)
                {
                    _schema = SqlCeSchema.Load(Inner, Options.Path);
                    _schemaVersion = version;
                }
                return _schema;
            }
        }

        internal void InvalidateSchema() => _schema = null;

        internal void ReaderOpened(SqlCeDataReader reader) => _readers.Add(reader);

        internal void ReaderClosed(SqlCeDataReader reader) => _readers.Remove(reader);

        internal int ExecuteInner(string sql)
        {
            try
            {
                using (var cmd = Inner.CreateCommand())
                {
                    cmd.CommandText = sql;
                    return cmd.ExecuteNonQuery();
                }
            }
            catch (SqliteException ex)
            {
                throw SqlCeException.From(ex, sql);
            }
        }

        internal object ScalarInner(string sql, bool missingTableIsNull)
        {
            try
            {
                return Scalar(Inner, sql);
            }
            catch (SqliteException ex) when (missingTableIsNull && ex.Message.IndexOf("no such table", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return null;
            }
            catch (SqliteException ex)
            {
                throw SqlCeException.From(ex, sql);
            }
        }

        /// <summary>The table an index belongs to, or null when no index has that name.</summary>
        internal string IndexTable(string index) =>
            ScalarInner("SELECT tbl_name FROM sqlite_master WHERE type = 'index' AND name = " + SqlToken.Quote(index) + " COLLATE NOCASE", false) as string;

        /// <summary>The explicit indexes of a table: name, unique, columns.</summary>
        internal List<Tuple<string, bool, List<string>>> Indexes(string table)
        {
            var result = new List<Tuple<string, bool, List<string>>>();
            var names = new List<Tuple<string, bool>>();
            using (var cmd = Inner.CreateCommand())
            {
                cmd.CommandText = "SELECT name, \"unique\" FROM pragma_index_list(" + SqlToken.Quote(table) + ") WHERE origin = 'c'";
                using (var r = cmd.ExecuteReader())
                    while (r.Read())
                        names.Add(Tuple.Create(r.GetString(0), Convert.ToInt64(r.GetValue(1), CultureInfo.InvariantCulture) != 0));
            }
            foreach (var n in names)
            {
                var cols = new List<string>();
                using (var cmd = Inner.CreateCommand())
                {
                    cmd.CommandText = "SELECT name FROM pragma_index_info(" + SqlToken.Quote(n.Item1) + ") ORDER BY seqno";
                    using (var r = cmd.ExecuteReader())
                        while (r.Read())
                            cols.Add(r.GetString(0));
                }
                result.Add(Tuple.Create(n.Item1, n.Item2, cols));
            }
            return result;
        }
    }

    /// <summary>The parts of a SQL CE connection string this stand-in uses.</summary>
    internal sealed class SqlCeConnectionOptions
    {
        public string DataSource { get; private set; } = string.Empty;

        public string Path { get; private set; }

        public string Password { get; private set; } = string.Empty;

        public int LockTimeout { get; private set; } = 30000;

        public static SqlCeConnectionOptions Parse(string connectionString)
        {
            var options = new SqlCeConnectionOptions();
            var builder = new DbConnectionStringBuilder();
            try
            {
                builder.ConnectionString = connectionString ?? string.Empty;
            }
            catch (ArgumentException ex)
            {
                throw new ArgumentException("Format of the initialization string does not conform to specification.", ex);
            }
            foreach (string rawKey in builder.Keys)
            {
                string key = rawKey.Trim().ToLowerInvariant();
                string value = Convert.ToString(builder[rawKey], CultureInfo.InvariantCulture)?.Trim() ?? string.Empty;
                // Keys other than the ones listed below are skipped without effect, so options
                // such as Mode, Max Database Size or Encryption Mode change nothing here, whereas
                // SQL Server Compact applies them.
                switch (key)
                {
                    case "data source":
                    case "datasource":
                    case "initial catalog":
                        options.DataSource = value;
                        break;
                    case "password":
                    case "pwd":
                    case "database password":
                    case "ssce:database password":
                        options.Password = value;
                        break;
                    case "default lock timeout":
                    case "ssce:default lock timeout":
                        if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int ms) && ms > 0)
                            options.LockTimeout = Math.Max(ms, 30000);
                        break;
                }
            }
            options.Path = ResolvePath(options.DataSource);
            return options;
        }

        /// <summary>
        /// Windows paths from the product (backslashes, a drive letter, |DataDirectory|, other
        /// letter case) are found on this file system as MONO_IOMAP would find them.
        /// </summary>
        internal static string ResolvePath(string dataSource)
        {
            if (string.IsNullOrWhiteSpace(dataSource))
                return null;
            string path = dataSource.Trim();
            if (path.StartsWith("|DataDirectory|", StringComparison.OrdinalIgnoreCase))
            {
                string dir = AppDomain.CurrentDomain.GetData("DataDirectory") as string ?? AppDomain.CurrentDomain.BaseDirectory;
                path = System.IO.Path.Combine(dir, path.Substring("|DataDirectory|".Length).TrimStart('\\', '/'));
            }
            if (System.IO.Path.DirectorySeparatorChar == '/')
            {
                path = path.Replace('\\', '/');
                if (path.Length > 2 && char.IsLetter(path[0]) && path[1] == ':')
                    path = path.Substring(2);
                while (path.Contains("//"))
                    path = path.Replace("//", "/");
            }
            path = System.IO.Path.GetFullPath(path);
            if (File.Exists(path) || System.IO.Path.DirectorySeparatorChar != '/')
                return path;
            return MatchCase(path) ?? path;
        }

        private static string MatchCase(string path)
        {
            var parts = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            string current = "/";
            for (int i = 0; i < parts.Length; i++)
            {
                string exact = System.IO.Path.Combine(current, parts[i]);
                bool last = i == parts.Length - 1;
                if (last ? File.Exists(exact) : Directory.Exists(exact))
                {
                    current = exact;
                    continue;
                }
                if (!Directory.Exists(current))
                    return null;
                var entries = last ? Directory.GetFiles(current) : Directory.GetDirectories(current);
                var match = entries.FirstOrDefault(e => string.Equals(System.IO.Path.GetFileName(e), parts[i], StringComparison.OrdinalIgnoreCase));
                if (match == null)
                    return last ? exact : null;
                current = match;
            }
            return current;
        }
    }
}
