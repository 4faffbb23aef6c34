// Stand-in for SQL Server Compact 4.0 (System.Data.SqlServerCe), written for this project: the error
// type SQL CE throws; every failure of the SQLite engine underneath reaches callers as one of these.

using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Runtime.Serialization;

namespace System.Data.SqlServerCe
{
    [Serializable]
    public class SqlCeException : DbException
    {
        /// <summary>
        /// Errors holds exactly one SqlCeError when the message and native-error constructor runs;
        /// the parameterless and deserializing constructors leave it empty.
        /// </summary>
        private readonly SqlCeErrorCollection _errors = new SqlCeErrorCollection();

        public SqlCeException()
        {
        }

        public SqlCeException(string message)
            : this(message, 0, null)
        {
        }

        public SqlCeException(string message, Exception innerException)
            : this(message, 0, innerException)
        {
        }

        internal SqlCeException(string message, int nativeError, Exception innerException = null)
            : base(message, innerException)
        {
            NativeError = nativeError;
            HResult = unchecked((int)0x80004005);
            _errors.Add(new SqlCeError(message, nativeError));
        }

        protected SqlCeException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>The SQL CE native error number (25xxx) closest to what went wrong.</summary>
        public int NativeError { get; }

        public SqlCeErrorCollection Errors => _errors;

        public override string Source => "SQL Server Compact ADO.NET Data Provider";

        /// <summary>Wraps an error of the SQLite engine, keeping its text.</summary>
        internal static SqlCeException From(Exception ex, string sql = null)
        {
            if (ex is SqlCeException ce)
                return ce;
            string message = ex.Message;
            int native = 25000;
            if (message.IndexOf("locked", StringComparison.OrdinalIgnoreCase) >= 0 || message.IndexOf("busy", StringComparison.OrdinalIgnoreCase) >= 0)
                native = 25090; // lock timeout
            else if (message.IndexOf("UNIQUE constraint", StringComparison.OrdinalIgnoreCase) >= 0 || message.IndexOf("PRIMARY KEY", StringComparison.OrdinalIgnoreCase) >= 0)
                native = 25016; // duplicate value in unique index
            else if (message.IndexOf("FOREIGN KEY", StringComparison.OrdinalIgnoreCase) >= 0)
                native = 25025; // foreign key violation
            else if (message.IndexOf("no such table", StringComparison.OrdinalIgnoreCase) >= 0)
                native = 25046;
            else if (message.IndexOf("no such column", StringComparison.OrdinalIgnoreCase) >= 0)
                native = 25503;
            else if (message.IndexOf("syntax error", StringComparison.OrdinalIgnoreCase) >= 0)
                native = 25501;
            else if (message.IndexOf("NOT NULL", StringComparison.OrdinalIgnoreCase) >= 0)
                native = 25005;
            if (sql != null)
                message += " [ Statement = " + sql + " ]";
            return new SqlCeException(message, native, ex);
        }
    }

    [Serializable]
    public sealed class SqlCeError
    {
        internal SqlCeError(string message, int nativeError)
        {
            Message = message;
            NativeError = nativeError;
        }

        public string Message { get; }

        public int NativeError { get; }

        public int HResult => unchecked((int)0x80004005);

        public string Source => "SQL Server Compact ADO.NET Data Provider";

        /// <summary>
        /// This array stays all zeros, and ErrorParameters stays all nulls, in this stub; SQL CE
        /// fills both with the error's parameters.
        /// </summary>
        public int[] NumericErrorParameters { get; } = new int[3];

        public string[] ErrorParameters { get; } = new string[3];

        public override string ToString() => "SqlCeError: " + Message;
    }

    [Serializable]
    public sealed class SqlCeErrorCollection : ICollection
    {
        private readonly List<SqlCeError> _errors = new List<SqlCeError>();

        internal void Add(SqlCeError error) => _errors.Add(error);

        public SqlCeError this[int index] => _errors[index];

        public int Count => _errors.Count;

        public bool IsSynchronized => false;

        public object SyncRoot => this;

        public void CopyTo(Array array, int index) => ((ICollection)_errors).CopyTo(array, index);

        public void CopyTo(SqlCeError[] array, int index) => _errors.CopyTo(array, index);

        public IEnumerator GetEnumerator() => _errors.GetEnumerator();
    }
}
