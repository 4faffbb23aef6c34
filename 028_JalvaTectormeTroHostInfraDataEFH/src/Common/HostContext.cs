/*
 * Entity Framework context over the host's three tables: sync execution records, per-domain
 * directory connection settings and named parameters. It runs on a caller-supplied connection that
 * it owns, and it never creates or migrates the schema, so the mapped tables must already exist.
 */
using JalvaTec.tormeTro.Host.Domain.DomainConnectionSettingsModule;
using JalvaTec.tormeTro.Host.Domain.ParametersModule;
using JalvaTec.tormeTro.Host.Domain.SyncModule;
using JalvaTec.tormeTro.Host.Infra.Data.EF.HostContextModule.Configuration;
using System.Data.Common;
using System.Data.Entity;

namespace JalvaTec.tormeTro.Host.Infra.Data.EF.HostContextModule.Common
{
    public class HostContext : DbContext
    {
        /// <summary>
        /// Passing true makes the context own the connection, so disposing the context also
        /// disposes the connection.
        /// </summary>
        public HostContext(DbConnection dbConnection) : base(dbConnection, true)
        {
            Database.SetInitializer<HostContext>(null);
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            base.OnModelCreating(modelBuilder);

            modelBuilder.Configurations.Add(new SyncExecutionInfoConfiguration());

            modelBuilder.Configurations.Add(new DomainConnectionSettingsConfiguration());

            modelBuilder.Configurations.Add(new ParameterConfiguration());
        }

        public virtual DbSet<SyncExecutionInfo> SyncExecutionInfos { get; set; }

        public virtual DbSet<DomainConnectionSettings> DomainsConnectionSettings { get; set; }

        public virtual DbSet<Parameter> Parameters { get; set; }
    }
}
