using System.Data.Entity;

namespace ndd.EntityFramework.Extensions
{
    /// <summary>
    /// Writes many rows of one entity set at once, outside the context's change tracking: the rows
    /// are written when the call returns, whether or not the context is saved later, and the
    /// entities are neither attached nor given the keys the database generates.
    /// </summary>
    public static class EFBatchOperation
    {
        public static EFBatchOperation<TContext, T> For<TContext, T>(TContext context, IDbSet<T> set)
            where TContext : DbContext
            where T : class
        {
            return new EFBatchOperation<TContext, T>(context);
        }
    }
}
