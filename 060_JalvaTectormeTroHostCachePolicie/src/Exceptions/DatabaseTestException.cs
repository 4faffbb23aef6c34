/*
 * A DbException subtype with a parameterless constructor and a message constructor, catchable
 * wherever DbException is handled.
 */
using System.Data.Common;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.Exceptions
{
    public class DatabaseTestException : DbException
    {
        public DatabaseTestException() { }
        public DatabaseTestException(string message) : base(message) { }
    }
}
