/*
 * Context factory that fixes a connection string and provider at construction, then hands out a
 * fresh HostContext on its own new connection for each request.
 */
using System.Data.Common;
using System.Data.Entity;
using JalvaTec.tormeTro.Host.Domain.DatabaseConfigurationModule;
using JalvaTec.tormeTro.Host.Infra.EFManager;

namespace JalvaTec.tormeTro.Host.Infra.Data.EF.HostContextModule.Common
{
    public class HostDbContextFactory : IDbContextFactory
    {
        private readonly string _connectionString;
        private readonly DatabaseProviderType _providerType;

        public HostDbContextFactory(string connectionString, DatabaseProviderType providerType)
        {
            this._connectionString = connectionString;
            this._providerType = providerType;
        }

        /// <summary>
        /// The type argument does not choose the context: a HostContext is always built, and the as
        /// cast gives null when TDbContext is neither HostContext nor a base type of it.
        /// </summary>
        public TDbContext CreateDbContext<TDbContext>() where TDbContext : DbContext
        {
            DbConnection dbConnection = HostDbConnectionFactory.GetDbConnection(_connectionString, _providerType);
            return new HostContext(dbConnection) as TDbContext;
        }
    }
}
