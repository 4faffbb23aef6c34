// Stand-in for SQL Server Compact 4.0 (System.Data.SqlServerCe), written for this project: creates,
// compacts, verifies and repairs .sdf files (SQLite files here). Compacting to a connection string with
// a new password is how SQL CE changes a database password; the file then opens with that one only.

using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public enum RepairOption
    {
        DeleteCorruptedRows = 0,
        RecoverCorruptedRows = 1,
        RecoverAllPossibleRows = 2,
        RecoverAllOrFail = 3
    }

    public enum VerifyOption
    {
        Default = 0,
        Enhanced = 1
    }

    public sealed class SqlCeEngine : IDisposable
    {
        public SqlCeEngine()
        {
        }

        public SqlCeEngine(string connectionString)
        {
            LocalConnectionString = connectionString;
        }

        public string LocalConnectionString { get; set; }

        private SqlCeConnectionOptions Options => SqlCeConnectionOptions.Parse(LocalConnectionString ?? string.Empty);

        public void CreateDatabase()
        {
            var options = Options;
            if (string.IsNullOrEmpty(options.Path))
                throw new InvalidOperationException("The LocalConnectionString property has not been initialized.");
            if (File.Exists(options.Path))
                throw new SqlCeException("The database file already exists. [ Data Source = " + options.DataSource + " ]", 25114);
            string directory = Path.GetDirectoryName(options.Path);
            if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
                throw new SqlCeException("The path is not valid. Check the directory for the database. [ Path = " + options.DataSource + " ]", 25009);
            try
            {
                SqliteConnection.CreateFile(options.Path);
                using (var inner = SqlCeConnection.OpenFile(options, checkPassword: false))
                    SqlCeConnection.SetPassword(inner, options.Password);
            }
            catch (SqliteException ex)
            {
                throw SqlCeException.From(ex);
            }
        }

        /// <summary>
        /// Compacts the database. With no destination, or a destination whose Data Source is empty,
        /// the file is rewritten in place; the destination's password (none if it names none) is the
        /// one the result opens with. Otherwise a compacted copy is written to the new Data Source.
        /// </summary>
        public void Compact(string destinationConnectionString)
        {
            var source = Options;
            using (var inner = SqlCeConnection.OpenFile(source, checkPassword: true))
            {
                try
                {
                    if (string.IsNullOrEmpty(destinationConnectionString))
                    {
                        SqlCeConnection.Execute(inner, "VACUUM");
                        return;
                    }
                    var destination = SqlCeConnectionOptions.Parse(destinationConnectionString);
                    if (string.IsNullOrEmpty(destination.Path) || string.Equals(destination.Path, source.Path, StringComparison.Ordinal))
                    {
                        SqlCeConnection.SetPassword(inner, destination.Password);
                        SqlCeConnection.Execute(inner, "VACUUM");
                        return;
                    }
                    if (File.Exists(destination.Path))
                        throw new SqlCeException("The database file already exists. [ Data Source = " + destination.DataSource + " ]", 25114);
                    SqlCeConnection.Execute(inner, "VACUUM INTO " + SqlToken.Quote(destination.Path));
                    using (var copy = SqlCeConnection.OpenFile(destination, checkPassword: false))
                        SqlCeConnection.SetPassword(copy, destination.Password);
                }
                catch (SqliteException ex)
                {
                    throw SqlCeException.From(ex);
                }
            }
        }

        public void Shrink() => Compact(null);

        public bool Verify() => Verify(VerifyOption.Default);

        public bool Verify(VerifyOption option)
        {
            using (var inner = SqlCeConnection.OpenFile(Options, checkPassword: true))
            {
                try
                {
                    return string.Equals(Convert.ToString(SqlCeConnection.Scalar(inner, option == VerifyOption.Enhanced ? "PRAGMA integrity_check" : "PRAGMA quick_check")), "ok", StringComparison.OrdinalIgnoreCase);
                }
                catch (SqliteException)
                {
                    return false;
                }
            }
        }

        public void Repair(string connectionString, RepairOption options)
        {
            Compact(connectionString);
        }

        /// <summary>The files of this stand-in are always in the current format; a destination gets a copy.</summary>
        public void Upgrade() => Upgrade(null);

        public void Upgrade(string destinationConnectionString)
        {
            if (!string.IsNullOrEmpty(destinationConnectionString) && !string.IsNullOrEmpty(SqlCeConnectionOptions.Parse(destinationConnectionString).Path))
                Compact(destinationConnectionString);
            else
                using (SqlCeConnection.OpenFile(Options, checkPassword: true)) { }
        }

        public void Dispose()
        {
        }
    }
}
