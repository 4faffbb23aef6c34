using System;
using System.Collections.Generic;
using System.Data.Entity;

namespace JalvaTec.tormeTro.Host.Infra.EFManager
{
    /// <summary>
    /// The contexts of one scope, one per context type, built on first use by the scope's factory.
    /// </summary>
    internal class DbContextCollection : IDisposable
    {
        private readonly IDbContextFactory _dbContextFactory;
        private readonly Dictionary<Type, DbContext> _dbContexts = new Dictionary<Type, DbContext>();
        private bool _disposed;

        public DbContextCollection(IDbContextFactory dbContextFactory)
        {
            _dbContextFactory = dbContextFactory;
        }

        /// <summary>
        /// Null when the scope's factory does not build TDbContext.
        /// </summary>
        public TDbContext Get<TDbContext>() where TDbContext : DbContext
        {
            if (_disposed)
                throw new ObjectDisposedException(nameof(DbContextCollection));

            DbContext dbContext;
            if (_dbContexts.TryGetValue(typeof(TDbContext), out dbContext))
                return (TDbContext)dbContext;

            var newDbContext = _dbContextFactory == null ? null : _dbContextFactory.CreateDbContext<TDbContext>();
            if (newDbContext != null)
                _dbContexts.Add(typeof(TDbContext), newDbContext);

            return newDbContext;
        }

        /// <summary>
        /// Saves every context of the collection; the first failure stops the rest.
        /// </summary>
        public int SaveChanges()
        {
            if (_disposed)
                throw new ObjectDisposedException(nameof(DbContextCollection));

            var count = 0;
            foreach (var dbContext in _dbContexts.Values)
            {
                count += dbContext.SaveChanges();
            }

            return count;
        }

        public void Dispose()
        {
            if (_disposed)
                return;

            _disposed = true;
            foreach (var dbContext in _dbContexts.Values)
            {
                dbContext.Dispose();
            }
            _dbContexts.Clear();
        }
    }
}
