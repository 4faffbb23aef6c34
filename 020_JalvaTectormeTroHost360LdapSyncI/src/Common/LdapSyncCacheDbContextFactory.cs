/*
 * Sets up Entity Framework access to the LDAP sync cache database. A connection for SQL Server
 * Compact or SQL Server is chosen by the configured provider and wrapped in a context that maps
 * seven entity sets, which the context factory hands out. Each unit of work groups the
 * repositories behind one database context scope. The unit-of-work factory creates a fresh scope
 * for each unit, and Commit saves it. A small helper reads and writes last-ID counters, which are
 * stored as text in the Parameters table and converted to the caller's type.
 */
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Entities;
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Interfaces.Repositories;
using JalvaTec.tormeTro.Host.Domain.DatabaseConfigurationModule;
using JalvaTec.tormeTro.Host.Infra.EFManager;
using System;
using System.Data.Common;
using System.Data.Entity;

namespace JalvaTec.tormeTro.Host._360.LdapSync.Infra.Data.EF.Common
{
    public class LdapSyncCacheDbContextFactory : IDbContextFactory
    {
        private readonly string _connectionString;
        private readonly DatabaseProviderType _providerType;

        public LdapSyncCacheDbContextFactory(string connectionString, DatabaseProviderType providerType)
        {
            _connectionString = connectionString;
            _providerType = providerType;
        }

        public TDbContext CreateDbContext<TDbContext>() where TDbContext : DbContext
        {
            // This always builds an LdapSyncCacheContext over a new connection. The as-cast gives
            // null when TDbContext is neither that context nor one of its base types, so asking
            // for any other context type returns null instead of throwing.
            return (TDbContext)(new LdapSyncCacheContext(LdapSyncCacheDbConnectionFactory.GetDbConnection(_connectionString, _providerType)) as TDbContext);
        }
    }

    public static class IDController
    {
        /// <summary>
        /// A missing parameter row gives default(T), for example 0 for int. Otherwise the stored
        /// text is converted, so text 42 read as long gives 42. Text that cannot be converted to T
        /// makes Convert.ChangeType throw.
        /// </summary>
        public static T GetLastID<T>(IParametersRepository parametersRepository, ParameterType parameterType)
        {
            Parameter result = parametersRepository.Retrieve(parameterType);

            if (result == null)
                return default(T);

            return (T)Convert.ChangeType(result.ParameterValue, typeof(T));
        }

        /// <summary>
        /// The parameter row must already exist, because nothing is inserted here. Its value is
        /// overwritten with lastIDValue.ToString() and passed to Update, so GetLastID can convert
        /// it back later.
        /// </summary>
        public static void SetLastID<T>(IParametersRepository parametersRepository, ParameterType parameterType, T lastIDValue)
        {
            Parameter result = parametersRepository.Retrieve(parameterType);

            result.ParameterValue = lastIDValue.ToString();

            parametersRepository.Update(result);
        }
    }

    public class LdapSyncCacheContext : DbContext
    {
        /// <summary>
        /// Passing true makes the context own the connection, so disposing the context also
        /// disposes the connection.
        /// </summary>
        public LdapSyncCacheContext(DbConnection dbConnection)
            : base(dbConnection, true)
        {
            // A null initializer turns off Entity Framework's database creation and schema checks
            // for this context type, so the cache schema must already exist in the target
            // database.
            Database.SetInitializer<LdapSyncCacheContext>(null);
        }

        public DbSet<Account> Accounts { get; set; }
        public DbSet<Group> Groups { get; set; }
        public DbSet<User> Users { get; set; }
        public DbSet<GroupUserMembership> GroupUserMemberships { get; set; }
        public DbSet<Parameter> Parameters { get; set; }
        public DbSet<DomainObject> Domains { get; set; }
        public DbSet<SyncFileBatch> SyncFileBatches { get; set; }

        /// <summary>
        /// Each configuration class sets the table, key and column mapping for one entity set.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            base.OnModelCreating(modelBuilder);

            // Table & Column Mappings
            modelBuilder.Configurations.Add(new Configuration.ParameterConfiguration());
            modelBuilder.Configurations.Add(new Configuration.AccountConfiguration());
            modelBuilder.Configurations.Add(new Configuration.GroupConfiguration());
            modelBuilder.Configurations.Add(new Configuration.UserConfiguration());
            modelBuilder.Configurations.Add(new Configuration.GroupUserMembershipConfiguration());
            modelBuilder.Configurations.Add(new Configuration.DomainObjectConfiguration());
            modelBuilder.Configurations.Add(new Configuration.SyncFileBatchesConfiguration());
        }
    }

    public class LdapSyncCacheDbConnectionFactory
    {
        /// <summary>
        /// The provider-specific connection object is only created here, not opened. Any provider
        /// other than the two listed throws DatabaseNotConfiguredException.
        /// </summary>
        public static DbConnection GetDbConnection(string connectionString, DatabaseProviderType dbProviderType)
        {
            switch (dbProviderType)
            {
                case DatabaseProviderType.MicrosoftSQLCompactEdition:
                    return new System.Data.SqlServerCe.SqlCeConnection(connectionString);

                case DatabaseProviderType.MicrosoftSQLServer:
                    return new System.Data.SqlClient.SqlConnection(connectionString);

                default:
                    throw new Host.Domain.Exceptions.DatabaseNotConfiguredException();
            }
        }
    }

    /// <summary>
    /// Changes reach the database only when Commit calls SaveChanges on the scope. Dispose ends the
    /// scope without saving, so work that is not committed first is dropped from this unit.
    /// </summary>
    public class LdapSyncCacheUnitOfWork : ILdapSyncCacheUnitOfWork
    {
        private readonly IDbContextScope _dbContextScope;

        public LdapSyncCacheUnitOfWork(IDbContextScope dbContextScope, IParametersRepository parametersRepository,
                                        IDomainsRepository domainsRepository, IAccountsRepository accountsRepository,
                                        IGroupsRepository groupsRepository, IUsersRepository usersRepository,
                                        IGroupUserMembershipRepository groupUserMembershipsRepository, ISyncFileBatchesRepository syncFileBatchesRepository)
        {
            this._dbContextScope = dbContextScope;

            Accounts = accountsRepository;
            Users = usersRepository;
            Groups = groupsRepository;
            GroupUserMemberships = groupUserMembershipsRepository;
            Parameters = parametersRepository;
            Domains = domainsRepository;
            SyncFileBatches = syncFileBatchesRepository;
        }

        public void Commit()
        {
            _dbContextScope.SaveChanges();
        }

        public IAccountsRepository Accounts { get; }
        public IParametersRepository Parameters { get; }
        public IDomainsRepository Domains { get; }
        public IGroupsRepository Groups { get; }
        public IUsersRepository Users { get; }
        public IGroupUserMembershipRepository GroupUserMemberships { get; }
        public ISyncFileBatchesRepository SyncFileBatches { get; }

        public void Dispose()
        {
            _dbContextScope.Dispose();
        }
    }

    /// <summary>
    /// The factory keeps one instance of each repository and passes those same instances to every
    /// unit of work it creates.
    /// </summary>
    public class LdapSyncCacheUnitOfWorkFactory : ILdapSyncCacheUnitOfWorkFactory
    {
        private readonly IDbContextScopeFactory _dbContextScopeFactory;

        //Repositories
        private readonly IParametersRepository _parametersRepository;
        private readonly IAccountsRepository _accountsRepository;
        private readonly IUsersRepository _usersRepository;
        private readonly IGroupsRepository _groupsRepository;
        private readonly IDomainsRepository _domainsRepository;
        private readonly IGroupUserMembershipRepository _groupUserMembershipsRepository;
        private readonly ISyncFileBatchesRepository _syncFileBatchesRepository;

        public LdapSyncCacheUnitOfWorkFactory(IDbContextScopeFactory dbContextScopeFactory, IParametersRepository parametersRepository,
                                                IDomainsRepository domainsRepository, IAccountsRepository accountsRepository,
                                                IGroupsRepository groupsRepository, IUsersRepository usersRepository,
                                                IGroupUserMembershipRepository groupUserMembershipsRepository, ISyncFileBatchesRepository syncFileBatchesRepository)
        {
            _dbContextScopeFactory = dbContextScopeFactory;

            _accountsRepository = accountsRepository;
            _usersRepository = usersRepository;
            _groupsRepository = groupsRepository;
            _groupUserMembershipsRepository = groupUserMembershipsRepository;
            _parametersRepository = parametersRepository;
            _domainsRepository = domainsRepository;
            _syncFileBatchesRepository = syncFileBatchesRepository;
        }

        public ILdapSyncCacheUnitOfWork Create()
        {
            // ForceCreateNew asks for a new scope instead of joining an enclosing ambient one.
            // Because of this, a unit of work created inside another one saves independently.
            return new LdapSyncCacheUnitOfWork(_dbContextScopeFactory.Create(DbContextScopeOption.ForceCreateNew), _parametersRepository, _domainsRepository, _accountsRepository, _groupsRepository, _usersRepository, _groupUserMembershipsRepository, _syncFileBatchesRepository);
        }
    }
}
