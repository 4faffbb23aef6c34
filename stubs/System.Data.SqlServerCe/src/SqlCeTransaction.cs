// Stand-in for SQL Server Compact 4.0 (System.Data.SqlServerCe), written for this project: a local
// transaction on one connection, run as an SQLite IMMEDIATE transaction.

using System.Data.Common;

namespace System.Data.SqlServerCe
{
    public enum CommitMode
    {
        Deferred = 0,
        Immediate = 1,
        Default = 0
    }

    public sealed class SqlCeTransaction : DbTransaction
    {
        private SqlCeConnection _connection;
        private readonly IsolationLevel _isolationLevel;

        internal SqlCeTransaction(SqlCeConnection connection, IsolationLevel isolationLevel)
        {
            _isolationLevel = isolationLevel;
            // IMMEDIATE takes the write lock at once, so a transaction that reads and then writes
            // never fails half way because another connection wrote in between.
            connection.ExecuteInner("BEGIN IMMEDIATE");
            _connection = connection;
            connection.CurrentTransaction = this;
        }

        public new SqlCeConnection Connection => _connection;

        protected override DbConnection DbConnection => _connection;

        public override IsolationLevel IsolationLevel => _isolationLevel;

        public override void Commit()
        {
            var connection = Check();
            connection.ExecuteInner("COMMIT");
            Finish();
        }

        public void Commit(CommitMode mode) => Commit();

        public override void Rollback()
        {
            var connection = Check();
            connection.ExecuteInner("ROLLBACK");
            Finish();
        }

        internal void RollbackOnClose()
        {
            try
            {
                _connection?.ExecuteInner("ROLLBACK");
            }
            finally
            {
                Finish();
            }
        }

        private SqlCeConnection Check() =>
            _connection ?? throw new InvalidOperationException("This SqlCeTransaction has completed; it is no longer usable.");

        private void Finish()
        {
            if (_connection != null && _connection.CurrentTransaction == this)
                _connection.CurrentTransaction = null;
            _connection = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _connection != null && _connection.State == ConnectionState.Open)
                Rollback();
            base.Dispose(disposing);
        }
    }
}
