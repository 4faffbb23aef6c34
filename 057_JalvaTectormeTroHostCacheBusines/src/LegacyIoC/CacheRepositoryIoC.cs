/*
 * Picks, once per process, which data-access implementation backs each repository interface, and
 * then hands out instances through a lazily created singleton. On first use, GetInstance builds
 * the single CacheRepositoryIoC, and its constructor runs Configure. Configure reads the 360-sync
 * setting and binds every repository interface either to a facade class or to an ADO class. Both
 * branches bind the same interfaces, so callers of Get<T> never depend on the mode. The kernel is
 * static and shared, and it has no bindings until GetInstance has run for the first time.
 */
using Ninject;
using Ninject.Modules;
using JalvaTec.tormeTro.Host.Infra.Framework.EnvironmentSettings;
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess._360RepositoryFacades.PoliciesModule.PolicyModule;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess._360RepositoryFacades.PoliciesModule.PolicyFeaturesModule;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess._360RepositoryFacades.PoliciesModule.PolicyMemberModule;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess._360RepositoryFacades.ServerParametersModule;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess._360RepositoryFacades.UsersModule.UserModule;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess._360RepositoryFacades.UsersModule.MergedUsersModule;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess._360RepositoryFacades.UsersModule.UserGroupsModule;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess._360RepositoryFacades.UsersModule.UserLocalPassModule;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess._360RepositoryFacades.UsersModule.UserPhysicalIdentifierModule;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess._360RepositoryFacades.UsersModule.UserSecurePinModule;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess._360RepositoryFacades.UsersModule.UserSelectableAccountModule;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess._360RepositoryFacades.UsersModule.UserDomainsModule;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess._360RepositoryFacades.AccountsModule;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess._360RepositoryFacades.UsersModule.ReleaserStorageQuotasModule;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess._360RepositoryFacades.PrintersModule;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess._360RepositoryFacades.PrintersModule.DisablePrinterAccountingRulesModule;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess._360RepositoryFacades.PrintersModule.PrinterQueuesModule;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess._360RepositoryFacades.PrintersModule.PrinterCostGroupsModule;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess._360RepositoryFacades.JobsModule;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess._360RepositoryFacades.QuotasModule;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess._360RepositoryFacades.ControlUpdateModule;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO;

namespace JalvaTec.tormeTro.Host.Cache.Business.LegacyIoC
{
    public class CacheRepositoryIoC
    {
        /// <summary>
        /// Created only inside GetInstance while the lock is held, and never reset afterwards.
        /// </summary>
        private static CacheRepositoryIoC _instance;
        /// <summary>
        /// Lock object used by GetInstance so that only one thread can create the instance.
        /// </summary>
        private static object Thor = new object();
        /// <summary>
        /// Static, so every caller shares the same kernel. It is built when the class is first used
        /// but stays empty until Configure runs from the first GetInstance call.
        /// </summary>
        private static IKernel _kernel = new StandardKernel();

        /// <summary>
        /// Exposes the shared static kernel, which lets callers resolve types or add bindings
        /// beyond the Get&lt;T&gt; wrapper. The only way to reach it is through an instance from
        /// GetInstance.
        /// </summary>
        public IKernel Kernel
        {
            get
            {
                return _kernel;
            }
        }

        /// <summary>
        /// Private, so the only path here is GetInstance, which makes Configure run once. A second
        /// run would bind each interface twice on the same kernel, and Ninject could then no longer
        /// pick one implementation.
        /// </summary>
        private CacheRepositoryIoC()
        {
            Configure();
        }

        /// <summary>
        /// The setting is read only here, so changing Is360SyncEnabled after the first GetInstance
        /// call has no effect on bindings. No scope is set, so Ninject's default transient scope
        /// builds a new repository object on each Get call.
        /// </summary>
        private void Configure()
        {
            if (Infra.Framework.EnvironmentSettings.Settings.Is360SyncEnabled)
            {
                // In 360-sync mode each repository interface maps to a facade type. Those facades
                // receive their dependencies from this kernel's normal constructor injection.
                _kernel.Bind<IRepositorioPolicy>().To<PoliciesRepositoryFacade>();
                _kernel.Bind<IRepositorioPolicyFeatureParameter>().To<PolicyFeaturesRepositoryFacade>();
                _kernel.Bind<IRepositorioPolicyMember>().To<PolicyMembersRepositoryFacade>();
                _kernel.Bind<IRepositorioPolicyParameter>().To<ServerParametersRepositoryFacade>();
                _kernel.Bind<IRepositorioUser>().To<UsersRepositoryFacade>();
                // The unit-of-work factory is resolved from the separate IoC container at
                // configuration time, not each time the alias repository is created. That one
                // object is passed to every UserAliasesRepositoryFacade built later. The string
                // must match the facade's constructor parameter name for Ninject to apply it.
                _kernel.Bind<IRepositorioUserAlias>()
                    .To<UserAliasesRepositoryFacade>()
                    .WithConstructorArgument("host360UnitOfWorkFactory", IoC.GetInstance().Get<Host._360.Domain.UnitOfWork.IHost360UnitOfWorkFactory>());
                _kernel.Bind<IRepositorioUserDomainGroup>().To<UserDomainGroupsRepositoryFacade>();
                _kernel.Bind<IRepositorioUserLocalPass>().To<UserLocalPassRepositoryFacade>();
                _kernel.Bind<IRepositorioUserPhysicalAccess>().To<UserPhysicalIdentifierRepositoryFacade>();
                _kernel.Bind<IRepositorioUserSecurePin>().To<UserSecurePinRepositoryFacade>();
                _kernel.Bind<IRepositorioUsersPermissionAccounts>().To<UserPermissionAccountsRepositoryFacade>();
                _kernel.Bind<IRepositorioDomain>().To<UserDomainsRepositoryFacade>();
                _kernel.Bind<IRepositorioDomainGroup>().To<UserGroupsRepositoryFacade>();
                _kernel.Bind<IRepositorioAccount>().To<AccountsRepositoryFacade>();
                _kernel.Bind<IRepositorioReleaseStorageQuota>().To<ReleaserStorageQuotasRepositoryFacade>();
                _kernel.Bind<IRepositorioPrinterDevice>().To<PrintersRepositoryFacade>();
                _kernel.Bind<IRepositorioPrinterDeviceBillingRule>().To<DisablePrinterAccountingRuleRepositoryFacade>();
                _kernel.Bind<IRepositorioPrinterDeviceConsolidation>().To<ConsolidatedPrintersFacade>();
                _kernel.Bind<IRepositorioPrinterQueue>().To<PrinterQueueRepositoryFacade>();
                _kernel.Bind<IRepositorioPrinterDeviceGroup>().To<PrinterCostGroupsRepositoryFacade>();
                _kernel.Bind<IRepositorioPrintApplication>().To<PrintApplicationsRepositoryFacade>();
                _kernel.Bind<IRepositorioQuotaInfo>().To<QuotaInfoRepositoryFacade>();
                _kernel.Bind<IRepositorioCosts>().To<CostsRepositoryFacade>();
                _kernel.Bind<IRepositorioControlUpdate>().To<ControlUpdateRepositoryFacade>();
            }
            else
            {
                // Otherwise every interface maps to its ADO-based implementation, in the same
                // order as the branch above.
                _kernel.Bind<IRepositorioPolicy>().To<RepositorioAdoPolicy>();
                _kernel.Bind<IRepositorioPolicyFeatureParameter>().To<RepositorioAdoPolicyFeatureParameter>();
                _kernel.Bind<IRepositorioPolicyMember>().To<RepositorioAdoPolicyMember>();
                _kernel.Bind<IRepositorioPolicyParameter>().To<RepositorioAdoPolicyParameter>();
                _kernel.Bind<IRepositorioUser>().To<RepositorioAdoUser>();
                _kernel.Bind<IRepositorioUserAlias>().To<RepositorioAdoUserAlias>();
                _kernel.Bind<IRepositorioUserDomainGroup>().To<RepositorioAdoUserDomainGroup>();
                _kernel.Bind<IRepositorioUserLocalPass>().To<RepositorioAdoUserLocalPass>();
                _kernel.Bind<IRepositorioUserPhysicalAccess>().To<RepositorioAdoUserPhysicalAccess>();
                _kernel.Bind<IRepositorioUserSecurePin>().To<RepositorioAdoUserSecurePin>();
                _kernel.Bind<IRepositorioUsersPermissionAccounts>().To<RepositorioAdoUsersPermissionAccounts>();
                _kernel.Bind<IRepositorioDomain>().To<RepositorioAdoDomain>();
                _kernel.Bind<IRepositorioDomainGroup>().To<RepositorioAdoDomainGroup>();
                _kernel.Bind<IRepositorioAccount>().To<RepositorioAdoAccount>();
                _kernel.Bind<IRepositorioReleaseStorageQuota>().To<RepositorioAdoReleaseStorageQuota>();
                _kernel.Bind<IRepositorioPrinterDevice>().To<RepositorioAdoPrinterDevice>();
                _kernel.Bind<IRepositorioPrinterDeviceBillingRule>().To<RepositorioAdoPrinterDeviceBillingRule>();
                _kernel.Bind<IRepositorioPrinterDeviceConsolidation>().To<RepositorioAdoPrinterDeviceConsolidation>();
                _kernel.Bind<IRepositorioPrinterQueue>().To<RepositorioAdoPrinterQueue>();
                _kernel.Bind<IRepositorioPrinterDeviceGroup>().To<RepositorioAdoPrinterDeviceGroup>();
                _kernel.Bind<IRepositorioPrintApplication>().To<RepositorioAdoPrintApplication>();
                _kernel.Bind<IRepositorioQuotaInfo>().To<RepositorioAdoQuotaInfo>();
                _kernel.Bind<IRepositorioCosts>().To<RepositorioAdoCosts>();
                _kernel.Bind<IRepositorioControlUpdate>().To<RepositorioAdoControlUpdate>();
            }
        }

        /// <summary>
        /// Creation and the null check happen together under the lock. Two threads that call this
        /// for the first time at the same moment therefore cannot both construct an instance and
        /// run Configure twice. Each call takes the lock, even after the instance exists.
        /// </summary>
        public static CacheRepositoryIoC GetInstance()
        {
            lock (Thor)
            {
                if (_instance == null)
                {
                    _instance = new CacheRepositoryIoC();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Resolves T from the shared kernel. The concrete type returned for a repository interface
        /// depends on which branch Configure took. The method delegates to Ninject, so a type the
        /// kernel cannot resolve fails inside Ninject.
        /// </summary>
        public T Get<T>()
        {
            return _kernel.Get<T>();
        }
    }
}
