/*
 * Creates Entity Framework contexts for the Host 360 database. Each context gets a fresh
 * connection built by Host360DbConnectionFactory from the connection string and provider fixed at
 * construction.
 */
using JalvaTec.tormeTro.Host.Domain.DatabaseConfigurationModule;
using JalvaTec.tormeTro.Host.Infra.EFManager;
using System.Data.Entity;
using System.Data.SqlServerCe;
using System.Runtime.Remoting.Contexts;
using JalvaTec.tormeTro.Host.Domain.Exceptions;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF.Common
{
    public class Host360DbContextFactory : IDbContextFactory
    {
        private readonly string _connectionString;
        private readonly DatabaseProviderType _providerType;
        public Host360DbContextFactory(string connectionString, DatabaseProviderType providerType)
        {
            _connectionString = connectionString;
            _providerType = providerType;
        }

        public TDbContext CreateDbContext<TDbContext>() where TDbContext : DbContext
        {
            // This always builds a Host360Context, and `as` gives null instead of throwing when
            // TDbContext is a type Host360Context cannot be cast to.
            return new Host360Context(Host360DbConnectionFactory.GetDbConnection(_connectionString, _providerType)) as TDbContext;
        }
    }
}
