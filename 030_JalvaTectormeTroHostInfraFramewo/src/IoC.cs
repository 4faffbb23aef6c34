/*
 * Builds one process-wide Ninject kernel and registers the services, repositories, API clients and
 * database factories the host uses. They are grouped by area: base services, the MPS host, Antares
 * agents, 360, the MPS and 360 server clients, LDAP sync and log files. GetInstance creates the
 * single IoC object under a lock, and its constructor runs Configure once; after that, callers
 * resolve types through Get or the Kernel property. Partway through, Configure reads the server
 * settings through the kernel itself, so the bindings made before that point must already be in
 * place. The addresses and keys in those settings are fixed into the later bindings at that
 * moment. Each database area gets its own named context factory and scope factory, both built
 * eagerly during configuration and shared by that area's unit-of-work factory.
 */
using System.Net.Http;
using JalvaTec.tormeTro.Host._360.Application;
using JalvaTec.tormeTro.Host._360.Application.Identity;
using JalvaTec.tormeTro.Host._360.Application.Printers;
using JalvaTec.tormeTro.Host._360.Application.Quotas;
using JalvaTec.tormeTro.Host._360.Application.SaveToner;
using JalvaTec.tormeTro.Host._360.Application.ScanFlows;
using JalvaTec.tormeTro.Host._360.Application.ServerSettings;
using JalvaTec.tormeTro.Host._360.Application.Sync;
using JalvaTec.tormeTro.Host._360.Application.UserDomainRules;
using JalvaTec.tormeTro.Host._360.Domain.AccountsModule;
using JalvaTec.tormeTro.Host._360.Domain.IdentityModule;
using JalvaTec.tormeTro.Host._360.Domain.JobsModule;
using JalvaTec.tormeTro.Host._360.Domain.ParametersModule;
using JalvaTec.tormeTro.Host._360.Domain.PoliciesModule;
using JalvaTec.tormeTro.Host._360.Domain.PoliciesModule.PolicyMembersModule;
using JalvaTec.tormeTro.Host._360.Domain.PrintersModule;
using JalvaTec.tormeTro.Host._360.Domain.PrintersModule.DisablePrinterAccountingRulesModule;
using JalvaTec.tormeTro.Host._360.Domain.PrintersModule.PrinterCostGroupsModule;
using JalvaTec.tormeTro.Host._360.Domain.QuotasModule;
using JalvaTec.tormeTro.Host._360.Domain.QuotasModule.DebitsModule;
using JalvaTec.tormeTro.Host._360.Domain.SaveTonerModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowBatchModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowBatchModule.DevicesModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowDestinationModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowFtpSettingsModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowMembersModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowSharePointSettingsModule;
using JalvaTec.tormeTro.Host._360.Domain.ServerParametersModule;
using JalvaTec.tormeTro.Host._360.Domain.ServerSyncModule;
using JalvaTec.tormeTro.Host._360.Domain.SettingsModule;
using JalvaTec.tormeTro.Host._360.Domain.UnitOfWork;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.MergedUsersModule;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserDomainRulesModule;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserDomainsModule;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserGroupsModule;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserSelectableAccountModule;
using JalvaTec.tormeTro.Host._360.Infra.Data.EF;
using JalvaTec.tormeTro.Host._360.Infra.Data.EF.Common;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.AccountsModule;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.ConfigurationModule;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.DomainRulesModule;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.DomainsModule;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.IdentityModule;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.JobsModule;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.PoliciesModule;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.PrintersModule;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.SaveTonerModule;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.ScanFlowsModule.V1;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.ServerParametersModule;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.UsersModule;
using JalvaTec.tormeTro.Host._360.Infra.Framework._360ApiHelper;
using JalvaTec.tormeTro.Host._360.Infra.Framework._360ApiHelper.ScanFlows.V1;
using JalvaTec.tormeTro.Host._360.LdapSync.Application.Interfaces;
using JalvaTec.tormeTro.Host._360.LdapSync.Application;
using JalvaTec.tormeTro.Host.Application;
using JalvaTec.tormeTro.Host.Application.Certificate;
using JalvaTec.tormeTro.Host.Application.Interfaces;
using JalvaTec.tormeTro.Host.Application.Mail;
using JalvaTec.tormeTro.Host.Domain.Interfaces.Infra;
using JalvaTec.tormeTro.Host.Domain.Interfaces.ApiHelpers;
using JalvaTec.tormeTro.Host.Domain.Interfaces.Repositories;
using JalvaTec.tormeTro.Host.Domain.MailModule;
using JalvaTec.tormeTro.Host.Domain.ServerConfigurationModule;
using JalvaTec.tormeTro.Host.Infra.Data.EF.HostContextModule.Common;
using JalvaTec.tormeTro.Host.Infra.Data.EF.HostContextModule.DomainConnectionSettingsModule;
using JalvaTec.tormeTro.Host.Infra.Data.EF.HostContextModule.ParametersModule;
using JalvaTec.tormeTro.Host.Infra.Data.EF.HostContextModule.SyncExecutionInfoModule;
using JalvaTec.tormeTro.Host.Infra.EFManager;
using JalvaTec.tormeTro.Host.Infra.Framework.EnvironmentSettings;
using JalvaTec.tormeTro.Host.Infra.Framework.EnvironmentSettings.DatabaseSettingsModule;
using JalvaTec.tormeTro.Host.Infra.Framework.SyncApiHelper;
using tormeTro.Host.MPS.Application;
using tormeTro.Host.MPS.Application.Interfaces;
using JalvaTec.tormeTro.Host.MPS.Domain.Interfaces.SyncDataCenter;
using JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi;
using JalvaTec.tormeTro.Host.MPS.Infra.Framework.SyncHelper;
using Ninject;
using tormeTro.Host.Infra.Framework.Ssl;
using tormeTro.Host.Infra.Services.Manager;
using tormeTro.Host.Infra.Services.Manager.Interfaces;
using tormeTro.Host.Antares.Domain.Interfaces;
using tormeTro.Host.Antares.Infra.Data.Api.AgentsModule;
using tormeTro.Host.Antares.Application.Agents;
using tormeTro.Host.Antares.Application.Interfaces;
using tormeTro.Host.Antares.Infra.Framework.ApiHelper;
using ServerSettings = JalvaTec.tormeTro.Host.Domain.ServerConfigurationModule.ServerSettings;
using PrintersApi = JalvaTec.tormeTro.Host._360.Infra.Data._360Api.PrintersModule.PrintersApi;

namespace JalvaTec.tormeTro.Host.Infra.Framework.IoC
{
    /// <summary>
    /// Singleton holder for the kernel. The constructor is private, so GetInstance is the only way
    /// to obtain an instance, and any instance would share the same static kernel anyway.
    /// </summary>
    public class IoC
    {
        /// <summary>
        /// Lock object used only by GetInstance. It guards the creation of _instance, not the later
        /// resolutions made through the kernel.
        /// </summary>
        private static readonly object Thor = new object();

        /// <summary>
        /// Created when the type is initialized, before any configuration, and it holds none of
        /// this file's bindings until the first GetInstance call runs Configure. Being static, it
        /// is the same kernel for every IoC object and for every caller of Kernel.
        /// </summary>
        private static readonly IKernel _kernel = new StandardKernel();
        /// <summary>
        /// Assigned by GetInstance only after the constructor, and so Configure, has returned. It
        /// stays null if configuration throws.
        /// </summary>
        private static IoC _instance;

        /// <summary>
        /// Exposes the wrapped kernel for callers that need more than Get, such as resolving one of
        /// the named bindings or adding bindings of their own; it is the same static kernel Get
        /// uses.
        /// </summary>
        public IKernel Kernel
        {
            get { return _kernel; }
        }

        /// <summary>
        /// All binding happens here, so it runs once per process as long as only GetInstance
        /// constructs the object.
        /// </summary>
        private IoC()
        {
            Configure();
        }

        /// <summary>
        /// Order matters in two places. BaseConfigure must come first because it binds
        /// IServerConfigurationService, which is resolved right after ConfigureHostMPS; resolving
        /// it only after that step also makes any binding from those two steps available to its
        /// constructor. The settings object read here is then passed to every later step, so the
        /// addresses and enterprise keys those steps hand out as constructor arguments are the
        /// values read at this moment, and they do not change for the life of the kernel.
        /// </summary>
        private static void Configure()
        {
            BaseConfigure();
            ConfigureHostMPS();
            // Resolved through the kernel, so ServerConfigurationService is built from whatever
            // bindings exist at this point. The result is a snapshot, and later changes to the
            // stored settings are not seen by the bindings made below.
            ServerSettings serverSettings = _kernel.Get<IServerConfigurationService>().GetServerSettings();
            ConfigureHostAntares(serverSettings);
            ConfigureHost360(serverSettings);
            ConfigureHostMpsServer(serverSettings);
            ConfigureHost360Server(serverSettings);
            ConfigureLdapSync(serverSettings);
            ConfigureHostLogFiles();
        }

        /// <summary>
        /// Bindings that take nothing from the server settings. They include the configuration
        /// service itself, which Configure resolves before most other areas are bound.
        /// </summary>
        private static void BaseConfigure()
        {
            // A transient binding, so each resolution yields a new locator object. All three EF
            // areas below receive it through the same interface.
            _kernel.Bind<IAmbientDbContextLocator>().To<AmbientDbContextLocator>();

            _kernel.Bind<IServerConfigurationService>().To<ServerConfigurationService>();
            _kernel.Bind<IHostInstallSettingsService>().To<HostInstallSettingsService>();

            _kernel.Bind<IMailService>().To<MailService>();
            // Singleton scope, so every class that takes an HttpClient receives the same instance
            // for the life of the kernel, and settings one consumer puts on it, such as default
            // headers or a timeout, are seen by all.
            _kernel.Bind<HttpClient>().ToSelf().InSingletonScope();

            // The certificate bindings are transient, with no explicit arguments; their
            // constructor dependencies come from the kernel.
            _kernel.Bind<ICertificateApiService>().To<CertificateApiService>();
            _kernel.Bind<ICertificateService>().To<CertificateService>();
            _kernel.Bind<ICertificateManager>().To<CertificateManager>();
        }
        /// <summary>
        /// Log-file bindings take no settings and no explicit constructor arguments.
        /// </summary>
        private static void ConfigureHostLogFiles()
        {
            // The global:: prefix is needed because, inside this namespace, a name starting with
            // tormeTro would first be looked up under the enclosing JalvaTec namespace, which has
            // its own tormeTro branch. The prefix makes it start from the root namespace instead.
            _kernel.Bind<ILogFileRepositoryFactory>().To<global::tormeTro.Host.Infra.Data.LogFiles.LogFileRepositoryFactory>();
            _kernel.Bind<global::tormeTro.Host.Application.LogFiles.Interfaces.ILogFileService>()
                .To<global::tormeTro.Host.Application.LogFiles.LogFileService>();
        }

        /// <summary>
        /// Builds the 360 database chain in three links: a context factory named
        /// "Host360DbContextFactory" with the 360 connection string and provider type, a scope
        /// factory that receives that factory object, and the unit-of-work factory that receives
        /// the scope factory. The two inner links are fetched with _kernel.Get right after their
        /// Bind. As a result, each is constructed once during configuration, and that same object
        /// is passed to every unit-of-work factory created later. The rest of the method binds the
        /// 360 repositories, scan-flow senders, application and sync services, and API services.
        /// </summary>
        private static void ConfigureHost360(ServerSettings serverSettings)
        {
            // Named because ConfigureHostMPS and ConfigureLdapSync also bind IDbContextFactory.
            // The three bindings differ only by name, and an unnamed request would match all
            // three, so each is always fetched by its name.
            _kernel.Bind<IDbContextFactory>().To<Host360DbContextFactory>()
                  .Named("Host360DbContextFactory")
                  .WithConstructorArgument("connectionString",
                      DatabaseSettings.Host360ConnectionString)
                  .WithConstructorArgument("providerType",
                      DatabaseSettings.Host360DatabaseProviderType);
            // The Get call resolves the binding made just above, so it has to come after it. It
            // constructs the context factory now, and that one instance becomes a fixed argument
            // of this scope-factory binding.
            _kernel.Bind<IDbContextScopeFactory>().To<DbContextScopeFactory>()
                  .Named("Host360DbContextScopeFactory")
                  .WithConstructorArgument("dbContextFactory", _kernel.Get<IDbContextFactory>("Host360DbContextFactory"));
            // Likewise, the scope factory is built once here. Each IHost360UnitOfWorkFactory the
            // kernel creates later is a new object, but all of them hold this same scope factory.
            _kernel.Bind<IHost360UnitOfWorkFactory>().To<Host360UnitOfWorkFactory>()
                   .WithConstructorArgument("dbContextScopeFactory", _kernel.Get<IDbContextScopeFactory>("Host360DbContextScopeFactory"));

            // The repositories below are unnamed transient bindings, so a new repository object is
            // built each time one is injected.
            _kernel.Bind<IDebitsRepository>().To<DebitsRepository>();
            _kernel.Bind<IPrintersRepository>().To<PrintersRepository>();
            _kernel.Bind<IQuotasRepository>().To<QuotasRepository>();
            _kernel.Bind<IPrinterSharedNamesRepository>().To<PrinterSharedNamesRepository>();
            // Written out in full because the host and LDAP sync areas each bind their own
            // interface named IParametersRepository, with a different implementation for each.
            _kernel.Bind<JalvaTec.tormeTro.Host._360.Domain.ParametersModule.IParametersRepository>().To<JalvaTec.tormeTro.Host._360.Infra.Data.EF.ParametersRepository>();

            _kernel.Bind<IUserDomainsRepository>().To<UserDomainsRepository>();
            _kernel.Bind<IAccountsRepository>().To<AccountsRepository>();
            _kernel.Bind<IUsersRepository>().To<UsersRepository>();
            _kernel.Bind<IPhysicalIdentifiersRepository>().To<PhysicalIdentifiersRepository>();
            _kernel.Bind<IUserGroupsRepository>().To<UserGroupsRepository>();
            _kernel.Bind<IPrinterCostGroupsRepository>().To<PrinterCostGroupsRepository>();
            _kernel.Bind<IPrintApplicationsRepository>().To<PrintApplicationsRepository>();
            _kernel.Bind<IDisablePrinterAccountingRulesRepository>().To<DisablePrinterAccountingRulesRepository>();
            _kernel.Bind<IPoliciesRepository>().To<PoliciesRepository>();
            _kernel.Bind<IPolicyMembersRepository>().To<PolicyMembersRepository>();
            _kernel.Bind<IUserSelectableAccountsRepository>().To<UserSelectableAccountsRepository>();
            _kernel.Bind<IMergedUsersRepository>().To<MergedUsersRepository>();
            _kernel.Bind<IServerParametersRepository>().To<ServerParametersRepository>();
            // The 360 sync-execution repository; its interface and class names begin with an
            // underscore or "I360" because C# identifiers cannot start with a digit.
            _kernel.Bind<I360SyncExecutionsInfoRepository>().To<_360SyncExecutionsInfoRepository>();


            _kernel.Bind<IScanFlowsRepository>().To<ScanFlowsRepository>();
           
           
            _kernel.Bind<IScanFlowMembersRepository>().To<ScanFlowMembersRepository>();
            _kernel.Bind<IScanFlowBatchesRepository>().To<ScanFlowBatchesRepository>();
            _kernel.Bind<IScanFlowFilesRepository>().To<ScanFlowFilesRepository>();
            _kernel.Bind<IScanFlowDevicesRepository>().To<ScanFlowDevicesRepository>();
            _kernel.Bind<IScanFlowFtpSettingsRepository>().To<ScanFlowFtpSettingsRepository>();
            _kernel.Bind<IScanFlowSharePointSettingsRepository>().To<ScanFlowSharePointSettingsRepository>();
            _kernel.Bind<ISaveTonerRulesRepository>().To<SaveTonerRulesRepository>();
            _kernel.Bind<ISaveTonerRulePrinterMembersRepository>().To<SaveTonerRulePrinterMembersRepository>();
            _kernel.Bind<ISaveTonerRuleManufacturerFilterMembersRepository>().To<SaveTonerRuleManufacturerFilterMembersRepository>();
            _kernel.Bind<IUserDomainRulesRepository>().To<UserDomainRulesRepository>();


            // The scan-flow senders live under the root tormeTro namespace, so they also need the
            // global:: prefix to avoid being looked up under JalvaTec.
            _kernel.Bind<IScanFlowMailSend>().To<global::tormeTro.Host._360.Infra.Data.SendFiles.ScanToFlow.ScanFlowMailSend>();
            _kernel.Bind<IScanFlowFolderManager>().To<global::tormeTro.Host._360.Infra.Data.SendFiles.ScanToFlow.ScanFlowFolderManager>();
            _kernel.Bind<IScanFlowFtpManager>().To<global::tormeTro.Host._360.Infra.Data.SendFiles.ScanToFlow.ScanFlowFtpManager>();
            _kernel.Bind<IScanFlowSharePointManager>().To<global::tormeTro.Host._360.Infra.Data.SendFiles.ScanToFlow.ScanFlowSharePointManager>();
          
            // Application services from here on are transient as well; each gets its repositories
            // and API services from the bindings in this method.
            _kernel.Bind<IDebitService>().To<DebitService>();
           
            _kernel.Bind<IPrintersService>().To<PrintersService>();
            _kernel.Bind<IQuotasService>().To<QuotasService>();
            _kernel.Bind<IQuotaTransactionService>().To<QuotaTransactionService>();
            _kernel.Bind<IServerSettingsService>().To<ServerSettingsService>();
            _kernel.Bind<IIdentityService>().To<IdentityService>();
            _kernel.Bind<IScanFlowsService>().To<ScanFlowsService>();
            _kernel.Bind<IScanFlowOcrService>().To<ScanFlowOcrService>();
            _kernel.Bind<IScanFlowFilesService>().To<ScanFlowFilesService>();
            _kernel.Bind<IScanFlowBatchesService>().To<ScanFlowBatchesService>();
           
            // The destination manager and the four per-destination services (email, folder, FTP,
            // SharePoint) are bound separately, so each can be injected on its own.
            _kernel.Bind<IScanFlowDestinationManager>().To<ScanFlowDestinationManager>();
            _kernel.Bind<IScanFlowEmailDestinationService>().To<ScanFlowEmailDestinationService>();
            _kernel.Bind<IScanFlowFolderDestinationService>().To<ScanFlowFolderDestinationService>();
            _kernel.Bind<IScanFlowFtpDestinationService>().To<ScanFlowFtpDestinationService>();
            _kernel.Bind<IScanFlowSharePointDestinationService>().To<ScanFlowSharePointDestinationService>();
            _kernel.Bind<IScanFlowOcrManager>().To<global::tormeTro.Host._360.Infra.Data.SendFiles.ScanToFlow.ScanFlowOcrManager>();
            _kernel.Bind<ISaveTonerService>().To<SaveTonerService>();
            _kernel.Bind<IUserDomainRulesService>().To<UserDomainRulesService>();
            _kernel.Bind<IPrintersSyncService>().To<PrintersSyncService>();
            _kernel.Bind<IQuotasSyncService>().To<QuotasSyncService>();
            _kernel.Bind<IAccountsSyncService>().To<AccountsSyncService>();
            _kernel.Bind<IPoliciesSyncService>().To<PoliciesSyncService>();
            _kernel.Bind<IPrinterCostGroupsSyncService>().To<PrinterCostGroupsSyncService>();
            _kernel.Bind<IUserGroupsSyncService>().To<UserGroupsSyncService>();
            _kernel.Bind<IUserSelectableAccountsSyncService>().To<UserSelectableAccountsSyncService>();
            _kernel.Bind<IUsersSyncService>().To<UsersSyncService>();
            // The enterprise key is taken from the settings snapshot at bind time. Any other
            // constructor parameters of _360SyncService are resolved from the kernel as usual.
            _kernel.Bind<I360SyncService>().To<_360SyncService>()
                .WithConstructorArgument("enterpriseKey", serverSettings.EnterpriseKey360);
            _kernel.Bind<IDisablePrinterAccountingRulesSyncService>().To<DisablePrinterAccountingRulesSyncService>();
            _kernel.Bind<IMergedUsersSyncService>().To<MergedUsersSyncService>();
            _kernel.Bind<IPrintApplicationsSyncService>().To<PrintApplicationsSyncService>();
            _kernel.Bind<IServerParametersSyncService>().To<ServerParametersSyncService>();
            _kernel.Bind<IServerSettingsSyncService>().To<ServerSettingsSyncService>();
            _kernel.Bind<IUserDomainsSyncService>().To<UserDomainsSyncService>();

            // The scan-flow and save-toner sync services follow the same transient pattern as the
            // sync services above.
            _kernel.Bind<IScanFlowsSyncService>().To<ScanFlowsSyncService>();
            _kernel.Bind<ISaveTonerRulesSyncService>().To<SaveTonerRulesSyncService>();
            _kernel.Bind<ISaveTonerRulePrinterMembersSyncService>().To<SaveTonerRulePrinterMembersSyncService>();
            _kernel.Bind<ISaveTonerRuleManufacturerFilterMembersSyncService>()
                .To<SaveTonerRuleManufacturerFilterMembersSyncService>();
            _kernel.Bind<IUserDomainRulesSyncService>().To<UserDomainRulesSyncService>();
            _kernel.Bind<ILastSyncService>().To<LastSyncService>();
            // API services from here on wrap the concrete 360 clients that ConfigureHost360Server
            // binds later. Those clients are resolved only when a service is built, so binding the
            // clients afterwards is enough.
            _kernel.Bind<IQuotasApiService>().To<QuotasApiService>();
            _kernel.Bind<IPrintersApiService>().To<PrintersApiService>();
            _kernel.Bind<IAccountsApiService>().To<AccountsApiService>();
            _kernel.Bind<IPrintApplicationsApiService>().To<PrintApplicationsApiService>();
            _kernel.Bind<IPoliciesApiService>().To<PoliciesApiService>();
            _kernel.Bind<IDisablePrinterAccountingRulesApiService>().To<DisablePrinterAccountingRulesApiService>();
            _kernel.Bind<IPrinterCostGroupsApiService>().To<PrinterCostGroupsApiService>();
            _kernel.Bind<IServerParametersApiService>().To<ServerParametersApiService>();
            _kernel.Bind<IServerSettingsApiService>().To<ServerSettingsApiService>();
            _kernel.Bind<IMergedUsersApiService>().To<MergedUsersApiService>();
            _kernel.Bind<IUserDomainsApiService>().To<UserDomainsApiService>();
            _kernel.Bind<IUserGroupsApiService>().To<UserGroupsApiService>();
            _kernel.Bind<IUserSelectableAccountsApiService>().To<UserSelectableAccountsApiService>();
            _kernel.Bind<IUsersApiService>().To<UsersApiService>();
            _kernel.Bind<IIdentityApiService>().To<IdentityApiService>();
            // The interface comes from the scan-flow domain namespace and the class from the 360
            // API-helper namespace; both are written out in full.
            _kernel.Bind<JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.IScanFlowsApiController>().To<JalvaTec.tormeTro.Host._360.Infra.Framework._360ApiHelper.ScanFlowsApiController>();
            // Each scan-flow API version has its own interface and implementation. V1 comes
            // through the imported ScanFlows.V1 namespace, while V3, V4 and V5 reuse the class
            // name ScanFlowsApiService and so are written out in full.
            _kernel.Bind<IScanFlowsApiServiceV1>().To<ScanFlowsApiService>();
            _kernel.Bind<IScanFlowsApiServiceV3>().To<JalvaTec.tormeTro.Host._360.Infra.Framework._360ApiHelper.ScanFlows.V3.ScanFlowsApiService>();
            _kernel.Bind<IScanFlowsApiServiceV4>().To<JalvaTec.tormeTro.Host._360.Infra.Framework._360ApiHelper.ScanFlows.V4.ScanFlowsApiService>();
            _kernel.Bind<IScanFlowsApiServiceV5>().To<JalvaTec.tormeTro.Host._360.Infra.Framework._360ApiHelper.ScanFlows.V5.ScanFlowsApiService>();
            _kernel.Bind<ISaveTonerRulesApiService>().To<SaveTonerRulesApiService>();
            _kernel.Bind<I360SyncApiService>().To<_360SyncApiService>();
            // These two scan-flow services take no explicit arguments and are separate from the
            // versioned ScanFlowsApiService bindings above.
            _kernel.Bind<IScanFlowApiService>().To<ScanFlowApiService>();
            _kernel.Bind<IScanFlowOcrApiService>().To<ScanFlowOcrApiService>();
            _kernel.Bind<IUserDomainRulesApiService>().To<UserDomainRulesApiService>();
        }

        /// <summary>
        /// Binds the concrete 360 API clients to themselves, with the server address and enterprise
        /// key taken from the settings snapshot. Most use SyncHostAPI360ServerAddress; QuotasApi
        /// and HostsApi use PrinterQuotasAPI360ServerAddress instead. Ninject matches these
        /// arguments by constructor parameter name, so they reach only parameters named exactly
        /// serverAddress and enterpriseKey.
        /// </summary>
        private static void ConfigureHost360Server(ServerSettings serverSettings)
        {
            // PrintersApi here is the alias for the 360 client. The MPS client of the same short
            // name is bound in ConfigureHostMpsServer under its full name.
            _kernel.Bind<PrintersApi>().ToSelf()
                .WithConstructorArgument("serverAddress",
                    serverSettings.SyncHostAPI360ServerAddress)
                .WithConstructorArgument("enterpriseKey",
                    serverSettings.EnterpriseKey360);
            // One of the two clients pointed at the printer-quotas address rather than the
            // sync-host address.
            _kernel.Bind<QuotasApi>().ToSelf()
                .WithConstructorArgument("serverAddress",
                    serverSettings.PrinterQuotasAPI360ServerAddress)
                .WithConstructorArgument("enterpriseKey",
                    serverSettings.EnterpriseKey360);
            // The second client on the printer-quotas address, with the same enterprise key as the
            // rest.
            _kernel.Bind<HostsApi>().ToSelf()
               .WithConstructorArgument("serverAddress",
                   serverSettings.PrinterQuotasAPI360ServerAddress)
               .WithConstructorArgument("enterpriseKey",
                   serverSettings.EnterpriseKey360);
            // Written out in full to pick the 360 AccountsApi type explicitly.
            _kernel.Bind<JalvaTec.tormeTro.Host._360.Infra.Data._360Api.AccountsModule.AccountsApi>().ToSelf()
                .WithConstructorArgument("serverAddress",
                    serverSettings.SyncHostAPI360ServerAddress)
                .WithConstructorArgument("enterpriseKey",
                    serverSettings.EnterpriseKey360);
            _kernel.Bind<ServerConfigurationsApi>().ToSelf()
                .WithConstructorArgument("serverAddress",
                    serverSettings.SyncHostAPI360ServerAddress).WithConstructorArgument("enterpriseKey",
                    serverSettings.EnterpriseKey360);
            _kernel.Bind<DomainsApi>().ToSelf()
                .WithConstructorArgument("serverAddress",
                    serverSettings.SyncHostAPI360ServerAddress)
                .WithConstructorArgument("enterpriseKey",
                    serverSettings.EnterpriseKey360);
            _kernel.Bind<PrintApplicationsApi>().ToSelf()
                .WithConstructorArgument("serverAddress",
                    serverSettings.SyncHostAPI360ServerAddress)
                .WithConstructorArgument("enterpriseKey",
                    serverSettings.EnterpriseKey360);
            _kernel.Bind<PoliciesApi>().ToSelf()
                .WithConstructorArgument("serverAddress",
                    serverSettings.SyncHostAPI360ServerAddress)
                .WithConstructorArgument("enterpriseKey",
                    serverSettings.EnterpriseKey360);
            _kernel.Bind<PrinterGroupsApi>().ToSelf()
                .WithConstructorArgument("serverAddress",
                    serverSettings.SyncHostAPI360ServerAddress)
                .WithConstructorArgument("enterpriseKey",
                    serverSettings.EnterpriseKey360);

            _kernel.Bind<DisablePrinterAccountingRulesApi>().ToSelf()
                .WithConstructorArgument("serverAddress",
                    serverSettings.SyncHostAPI360ServerAddress)
                .WithConstructorArgument("enterpriseKey",
                    serverSettings.EnterpriseKey360);
            _kernel.Bind<ServerParametersApi>().ToSelf()
                .WithConstructorArgument("serverAddress",
                    serverSettings.SyncHostAPI360ServerAddress)
                .WithConstructorArgument("enterpriseKey",
                    serverSettings.EnterpriseKey360);
            _kernel.Bind<MergedUsersApi>().ToSelf()
                .WithConstructorArgument("serverAddress",
                    serverSettings.SyncHostAPI360ServerAddress)
                .WithConstructorArgument("enterpriseKey",
                    serverSettings.EnterpriseKey360);
            _kernel.Bind<UserGroupsApi>().ToSelf()
                .WithConstructorArgument("serverAddress",
                    serverSettings.SyncHostAPI360ServerAddress)
                .WithConstructorArgument("enterpriseKey",
                    serverSettings.EnterpriseKey360);
            _kernel.Bind<UsersApi>().ToSelf()
                .WithConstructorArgument("serverAddress",
                    serverSettings.SyncHostAPI360ServerAddress)
                .WithConstructorArgument("enterpriseKey",
                    serverSettings.EnterpriseKey360);
            _kernel.Bind<IdentityApi>().ToSelf()
                .WithConstructorArgument("serverAddress",
                    serverSettings.SyncHostAPI360ServerAddress)
                .WithConstructorArgument("enterpriseKey",
                    serverSettings.EnterpriseKey360);
            // ScanFlowsApi here is the V1 client; V3, V4 and V5 follow under their full names.
            _kernel.Bind<ScanFlowsApi>().ToSelf()
                .WithConstructorArgument("serverAddress",
                    serverSettings.SyncHostAPI360ServerAddress)
                .WithConstructorArgument("enterpriseKey",
                    serverSettings.EnterpriseKey360);
            // The V3, V4 and V5 clients all use the same sync-host address and key; only their
            // types differ.
            _kernel.Bind<JalvaTec.tormeTro.Host._360.Infra.Data._360Api.ScanFlowsModule.V3.ScanFlowsApi>().ToSelf()
                .WithConstructorArgument("serverAddress",
                    serverSettings.SyncHostAPI360ServerAddress)
                .WithConstructorArgument("enterpriseKey",
                    serverSettings.EnterpriseKey360);
            _kernel.Bind<JalvaTec.tormeTro.Host._360.Infra.Data._360Api.ScanFlowsModule.V4.ScanFlowsApi>().ToSelf()
                .WithConstructorArgument("serverAddress",
                    serverSettings.SyncHostAPI360ServerAddress)
                .WithConstructorArgument("enterpriseKey",
                    serverSettings.EnterpriseKey360);
            _kernel.Bind<JalvaTec.tormeTro.Host._360.Infra.Data._360Api.ScanFlowsModule.V5.ScanFlowsApi>().ToSelf()
                .WithConstructorArgument("serverAddress",
                    serverSettings.SyncHostAPI360ServerAddress)
                .WithConstructorArgument("enterpriseKey",
                    serverSettings.EnterpriseKey360);
            _kernel.Bind<SaveTonerRulesApi>().ToSelf()
                .WithConstructorArgument("serverAddress",
                    serverSettings.SyncHostAPI360ServerAddress)
                .WithConstructorArgument("enterpriseKey",
                    serverSettings.EnterpriseKey360);
            // The last client bound with both arguments; the LDAP sync clients bound later take an
            // address only.
            _kernel.Bind<DomainRulesApi>().ToSelf()
                .WithConstructorArgument("serverAddress",
                    serverSettings.SyncHostAPI360ServerAddress)
                .WithConstructorArgument("enterpriseKey",
                    serverSettings.EnterpriseKey360);
        }

        /// <summary>
        /// The two SDK bindings are singletons, so one service object and one manager object serve
        /// all consumers. AgentsApi receives only the Antares agents address, with no enterprise
        /// key, and AgentsApiService is transient.
        /// </summary>
        private static void ConfigureHostAntares(ServerSettings serverSettings)
        {
            _kernel.Bind<IAgentsSdkService>().To<AgentsSdkService>().InSingletonScope();
            _kernel.Bind<IAgentsSdkManager>().To<AgentsSdkManager>().InSingletonScope();

            _kernel.Bind<AgentsApi>().ToSelf().WithConstructorArgument("serverAddress", serverSettings.AgentsAPIAntaresServerAddress);
            _kernel.Bind<IAgentsApiService>().To<AgentsApiService>();
        }

        /// <summary>
        /// Binds the MPS host area: its own named database chain over the host connection string,
        /// built like the 360 one, then its repositories, PDF converter, data-center services, MPS
        /// sync services and service managers. This runs before the settings are read, so nothing
        /// here takes a value from ServerSettings; the host key is read through a callback instead.
        /// </summary>
        private static void ConfigureHostMPS()
        {
            // Named "HostDbContextFactory". The relative name Infra.Data... is looked up through
            // the enclosing namespaces and lands on JalvaTec.tormeTro.Host.Infra.
            _kernel.Bind<IDbContextFactory>().To<Infra.Data.EF.HostContextModule.Common.HostDbContextFactory>()
                .Named("HostDbContextFactory")
                .WithConstructorArgument("connectionString",
                    DatabaseSettings.HostConnectionString)
                .WithConstructorArgument("providerType",
                    DatabaseSettings.HostDatabaseProviderType);
            // The Get call comes after the Bind it needs. As in ConfigureHost360, the context
            // factory is constructed once here and shared.
            _kernel.Bind<IDbContextScopeFactory>().To<DbContextScopeFactory>()
                .Named("HostDbContextScopeFactory")
                .WithConstructorArgument("dbContextFactory", _kernel.Get<IDbContextFactory>("HostDbContextFactory"));
            // Every IHostUnitOfWorkFactory created later holds the single scope factory built on
            // the previous line.
            _kernel.Bind<IHostUnitOfWorkFactory>().To<HostUnitOfWorkFactory>()
                .WithConstructorArgument("dbContextScopeFactory", _kernel.Get<IDbContextScopeFactory>("HostDbContextScopeFactory"));

            _kernel.Bind<IDomainConnectionSettingsRepository>().To<DomainConnectionSettingsRepository>();
            _kernel.Bind<ISyncExecutionInfoRepository>().To<SyncExecutionInfoRepository>();
            // The host's own IParametersRepository is one of three interfaces with this short
            // name, hence the full names.
            _kernel.Bind<JalvaTec.tormeTro.Host.Domain.Interfaces.Repositories.IParametersRepository>().To<JalvaTec.tormeTro.Host.Infra.Data.EF.HostContextModule.ParametersModule.ParametersRepository>();

            // Another root-namespace type, reached with global::.
            _kernel.Bind<IPdfConverter>().To<global::tormeTro.Host.Infra.Framework.PDF.PdfConverter>();

            // The data-center services are transient and get their MPS API clients from the
            // per-host bindings in ConfigureHostMpsServer.
            _kernel.Bind<IValidationDataCenterService>().To<ValidationDataCenterService>();
            _kernel.Bind<IPrintersDataCenterService>().To<PrintersDataCenterService>();
            _kernel.Bind<ICredentialsDataCenterService>().To<CredentialsDataCenterService>();
            _kernel.Bind<IAutomaticSearchDataCenterService>().To<AutomaticSearchDataCenterService>();
            _kernel.Bind<IEventSettingsDataCenterService>().To<EventSettingsDataCenterService>();
            _kernel.Bind<IParametersDataCenterService>().To<ParametersDataCenterService>();
            _kernel.Bind<IUsbMonitoringCountersDataCenterService>().To<UsbMonitoringCountersDataCenterService>();
            // The host key is read when the service is resolved, like the per-host API clients'.
            _kernel.Bind<IMigrateToCloudDataCenterService>().To<MigrateToCloudDataCenterService>()
                .WithConstructorArgument("printHostKey", context => JalvaTec.tormeTro.Host.Business.Settings.MPSHostKey);

            // The MPS sync services over them. Fully qualified because the 360 sync services use
            // some of the same names.
            _kernel.Bind<JalvaTec.tormeTro.Host.MPS.Application.Sync.Interfaces.IValidationSyncService>().To<JalvaTec.tormeTro.Host.MPS.Application.Sync.ValidationSyncService>();
            _kernel.Bind<JalvaTec.tormeTro.Host.MPS.Application.Sync.Interfaces.IParametersSyncService>().To<JalvaTec.tormeTro.Host.MPS.Application.Sync.ParametersSyncService>();
            _kernel.Bind<JalvaTec.tormeTro.Host.MPS.Application.Sync.Interfaces.IMigrateToCloudService>().To<JalvaTec.tormeTro.Host.MPS.Application.Sync.MigrateToCloudService>();
            _kernel.Bind<JalvaTec.tormeTro.Host.MPS.Application.Sync.Interfaces.ICredentialsSyncService>().To<JalvaTec.tormeTro.Host.MPS.Application.Sync.CredentialsSyncService>();
            _kernel.Bind<JalvaTec.tormeTro.Host.MPS.Application.Sync.Interfaces.IAutomaticSearchSyncService>().To<JalvaTec.tormeTro.Host.MPS.Application.Sync.AutomaticSearchSyncService>();
            _kernel.Bind<JalvaTec.tormeTro.Host.MPS.Application.Sync.Interfaces.IEventSettingsSyncService>().To<JalvaTec.tormeTro.Host.MPS.Application.Sync.EventSettingsSyncService>();
            _kernel.Bind<JalvaTec.tormeTro.Host.MPS.Application.Sync.Interfaces.IPrintersSyncService>().To<JalvaTec.tormeTro.Host.MPS.Application.Sync.PrintersSyncService>();
            _kernel.Bind<JalvaTec.tormeTro.Host.MPS.Application.Sync.Interfaces.IUsbMonitoringCountersSyncService>().To<JalvaTec.tormeTro.Host.MPS.Application.Sync.UsbMonitoringCountersSyncService>();
            // Bound in this area although ServicesManager comes from the shared services-manager
            // namespace; both managers are transient.
            _kernel.Bind<IServicesManager>().To<ServicesManager>();

            _kernel.Bind<IHostServicesManager>().To<HostServicesManager>();


        }

        /// <summary>
        /// Strips the trailing slashes once, and the trimmed address is shared by every client
        /// bound here. An address ending in "/" or "//" loses those characters, while one without a
        /// trailing slash is kept as it is. A null AgentsAPIMPSServerAddress makes TrimEnd throw,
        /// which ends Configure before the LDAP sync and log-file bindings are made.
        /// </summary>
        private static void ConfigureHostMpsServer(ServerSettings serverSettings)
        {
            // The clients append "/PrintHosts/api/..." to the address, which BuildUri ends with "/".
            var mpsServerAddress = serverSettings.AgentsAPIMPSServerAddress.TrimEnd('/');
            // These two clients take only the address, with no enterprise key.
            _kernel.Bind<PrintHostsApi>().ToSelf()
                .WithConstructorArgument("serverAddress",mpsServerAddress);
                
            // Bound with the trimmed address only, like PrintHostsApi.
            _kernel.Bind<StatusApi>().ToSelf()
                .WithConstructorArgument("serverAddress",
                    mpsServerAddress);
            // The per-host clients also take the host key, read when each client is resolved: the
            // validation sync stores a key when the host has none.
            BindMpsHostClient<JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi.PrintersApi>(mpsServerAddress);
            // Each call adds one binding for one client type. Calling it twice for the same type
            // would give that type two bindings.
            BindMpsHostClient<MonitoringBrandsApi>(mpsServerAddress);
            BindMpsHostClient<BrandsSuppliesMonitoringApi>(mpsServerAddress);
            BindMpsHostClient<SnmpCommunitiesApi>(mpsServerAddress);
            BindMpsHostClient<HttpAuthenticationsApi>(mpsServerAddress);
            BindMpsHostClient<BroadcastAddressesApi>(mpsServerAddress);
            BindMpsHostClient<UnicastAddressesApi>(mpsServerAddress);
            BindMpsHostClient<GenericEventsApi>(mpsServerAddress);
            BindMpsHostClient<EventsDiscartRulesApi>(mpsServerAddress);
            BindMpsHostClient<ConfigurationsApi>(mpsServerAddress);
            BindMpsHostClient<UsbMonitoringCountersApi>(mpsServerAddress);
        }

        /// <summary>
        /// A per-host MPS client: the address, and the host key read when the client is resolved.
        /// </summary>
        private static void BindMpsHostClient<TClient>(string serverAddress)
        {
            // TClient must be a concrete class that Ninject can construct. The address is fixed
            // when the binding is made, while the hostKey callback runs on every resolution. A
            // client resolved after a key is stored therefore gets that key, and a client resolved
            // earlier keeps the value it was built with.
            _kernel.Bind<TClient>().ToSelf()
                .WithConstructorArgument("serverAddress", serverAddress)
                .WithConstructorArgument("hostKey", context => JalvaTec.tormeTro.Host.Business.Settings.MPSHostKey);
        }

        /// <summary>
        /// Binds the LDAP sync area: a third named database chain over the sync cache, EF and file
        /// repositories, LDAP searchers, synchronization services and the 360 clients they call.
        /// The work folder and the strong name are computed once here and passed as fixed
        /// arguments. This method also binds ISyncExecutionApiService and the other host sync API
        /// helpers.
        /// </summary>
        private static void ConfigureLdapSync(ServerSettings serverSettings)
        {
            // Plain concatenation: a work folder "Work" gives "Work\Sync". A folder already ending
            // in a backslash gives two backslashes before "Sync".
            var syncWorkFolder = Settings.WorkFolder + "\\Sync";
            // Computed once during configuration and passed only to
            // DataCenterSynchronizationSender.
            var strongName = EnvironmentUtils.GetStrongName();
            // Named "LdapSyncCacheDbContextFactory", using the cache connection string and
            // provider type, and built the same way as the other two chains.
            _kernel.Bind<IDbContextFactory>().To<JalvaTec.tormeTro.Host._360.LdapSync.Infra.Data.EF.Common.LdapSyncCacheDbContextFactory>()
                   .Named("LdapSyncCacheDbContextFactory")
                   .WithConstructorArgument("connectionString",
                       DatabaseSettings.LdapSyncCacheConnectionString)
                   .WithConstructorArgument("providerType",
                       DatabaseSettings.LdapSyncCacheDatabaseProviderType);
            // The name differs from the factory name ("LdapSyn" against "LdapSync"); the Get call
            // below must use this exact string.
            _kernel.Bind<IDbContextScopeFactory>().To<DbContextScopeFactory>()
                   .Named("LdapSynCacheDbContextScopeFactory")
                   .WithConstructorArgument("dbContextFactory", _kernel.Get<IDbContextFactory>("LdapSyncCacheDbContextFactory"));
            // The scope factory fetched here is built once and shared by every LDAP sync
            // unit-of-work factory.
            _kernel.Bind<JalvaTec.tormeTro.Host._360.LdapSync.Domain.Interfaces.Repositories.ILdapSyncCacheUnitOfWorkFactory>().To<JalvaTec.tormeTro.Host._360.LdapSync.Infra.Data.EF.Common.LdapSyncCacheUnitOfWorkFactory>()
                    .WithConstructorArgument("dbContextScopeFactory", _kernel.Get<IDbContextScopeFactory>("LdapSynCacheDbContextScopeFactory"));

            // The LDAP sync area declares its own repository interfaces with the same short names
            // as the 360 ones, so every type is written out in full.
            _kernel.Bind<JalvaTec.tormeTro.Host._360.LdapSync.Domain.Interfaces.Repositories.IAccountsRepository>().To<JalvaTec.tormeTro.Host._360.LdapSync.Infra.Data.EF.AccountsRepository>();
            _kernel.Bind<JalvaTec.tormeTro.Host._360.LdapSync.Domain.Interfaces.Repositories.IGroupsRepository>().To<JalvaTec.tormeTro.Host._360.LdapSync.Infra.Data.EF.GroupsRepository>();
            _kernel.Bind<JalvaTec.tormeTro.Host._360.LdapSync.Domain.Interfaces.Repositories.IUsersRepository>().To<JalvaTec.tormeTro.Host._360.LdapSync.Infra.Data.EF.UsersRepository>();
            _kernel.Bind<JalvaTec.tormeTro.Host._360.LdapSync.Domain.Interfaces.Repositories.IGroupUserMembershipRepository>().To<JalvaTec.tormeTro.Host._360.LdapSync.Infra.Data.EF.GroupUserMembershipRepository>();
            _kernel.Bind<JalvaTec.tormeTro.Host._360.LdapSync.Domain.Interfaces.Repositories.IParametersRepository>().To<JalvaTec.tormeTro.Host._360.LdapSync.Infra.Data.EF.ParametersRepository>();
            _kernel.Bind<JalvaTec.tormeTro.Host._360.LdapSync.Domain.Interfaces.Repositories.IDomainsRepository>().To<JalvaTec.tormeTro.Host._360.LdapSync.Infra.Data.EF.DomainsRepository>();
            // The three sync-result repositories are file-based rather than EF-based, and all
            // receive the same syncWorkFolder as folderPath.
            _kernel.Bind<JalvaTec.tormeTro.Host._360.LdapSync.Domain.Interfaces.Repositories.IAccountsSyncResultRepository>().To<JalvaTec.tormeTro.Host._360.LdapSync.Infra.Data.File.AccountsSyncResultRepository>()
                .WithConstructorArgument("folderPath", syncWorkFolder);
            _kernel.Bind<JalvaTec.tormeTro.Host._360.LdapSync.Domain.Interfaces.Repositories.IGroupsSyncResultRepository>().To<JalvaTec.tormeTro.Host._360.LdapSync.Infra.Data.File.GroupsSyncResultRepository>()
                .WithConstructorArgument("folderPath", syncWorkFolder);
            _kernel.Bind<JalvaTec.tormeTro.Host._360.LdapSync.Domain.Interfaces.Repositories.IUsersSyncResultRepository>().To<JalvaTec.tormeTro.Host._360.LdapSync.Infra.Data.File.UsersSyncResultRepository>()
                .WithConstructorArgument("folderPath", syncWorkFolder);
            // The sync-file batches repository is EF-based again and takes no explicit arguments.
            _kernel.Bind<JalvaTec.tormeTro.Host._360.LdapSync.Domain.Interfaces.Repositories.ISyncFileBatchesRepository>().To<JalvaTec.tormeTro.Host._360.LdapSync.Infra.Data.EF.SyncFileBatchesRepository>();
            _kernel.Bind<JalvaTec.tormeTro.Host._360.LdapSync.Application.Interfaces.IAccountsSynchronizationService>().To<JalvaTec.tormeTro.Host._360.LdapSync.Application.AccountsSynchronizationService>();
            _kernel.Bind<JalvaTec.tormeTro.Host._360.LdapSync.Application.Interfaces.IGroupsSynchronizationService>().To<JalvaTec.tormeTro.Host._360.LdapSync.Application.GroupsSynchronizationService>();
            _kernel.Bind<JalvaTec.tormeTro.Host._360.LdapSync.Application.Interfaces.IUsersSynchronizationService>().To<JalvaTec.tormeTro.Host._360.LdapSync.Application.UsersSynchronizationService>();
            _kernel.Bind<JalvaTec.tormeTro.Host._360.LdapSync.Application.Interfaces.IDomainObjectService>().To<JalvaTec.tormeTro.Host._360.LdapSync.Application.DomainObjectService>();
            // These API helpers come from the host SyncApiHelper namespace, not from the LDAP sync
            // area, although they are bound here.
            _kernel.Bind<JalvaTec.tormeTro.Host.Domain.Interfaces.ApiHelpers.ISyncExecutionApiService>().To<JalvaTec.tormeTro.Host.Infra.Framework.SyncApiHelper.SyncExecutionApiService>();
            _kernel.Bind<JalvaTec.tormeTro.Host.Domain.Interfaces.ApiHelpers.ISyncExecutionInfoApiService>().To<JalvaTec.tormeTro.Host.Infra.Framework.SyncApiHelper.SyncExecutionInfoApiService>();
            _kernel.Bind<JalvaTec.tormeTro.Host._360.LdapSync.Domain.Interfaces.ApiHelpers.ILdapSyncCacheApiService>().To<JalvaTec.tormeTro.Host.Infra.Framework.SyncApiHelper.LdapSyncCacheApiService>();
            _kernel.Bind<JalvaTec.tormeTro.Host._360.LdapSync.Domain.Interfaces.Searchers.IAccountsLdapSearcher>().To<JalvaTec.tormeTro.Host._360.LdapSync.Infra.Framework.LdapSearcher.AccountsLdapSearcher>();
            _kernel.Bind<JalvaTec.tormeTro.Host._360.LdapSync.Domain.Interfaces.Searchers.IGroupsLdapSearcher>().To<JalvaTec.tormeTro.Host._360.LdapSync.Infra.Framework.LdapSearcher.GroupsLdapSearcher>();
            _kernel.Bind<JalvaTec.tormeTro.Host._360.LdapSync.Domain.Interfaces.Searchers.IUsersLdapSearcher>().To<JalvaTec.tormeTro.Host._360.LdapSync.Infra.Framework.LdapSearcher.UsersLdapSearcher>();
            _kernel.Bind<ISyncExecutionInfoService>().To<JalvaTec.tormeTro.Host._360.LdapSync.Application.SyncExecutionInfoService>();
            _kernel.Bind<IDomainConnectionSettingsService>().To<DomainConnectionSettingsService>();
            // Both file API services are implemented in the 360 API-helper namespace; the clients
            // they use are bound at the end of this method.
            _kernel.Bind<JalvaTec.tormeTro.Host._360.LdapSync.Domain.Interfaces.ApiHelpers.ISyncFilesApiService>().To<JalvaTec.tormeTro.Host._360.Infra.Framework._360ApiHelper.SyncFilesApiService>();
            _kernel.Bind<JalvaTec.tormeTro.Host._360.LdapSync.Domain.Interfaces.ApiHelpers.IFileInputStatusApiService>().To<JalvaTec.tormeTro.Host._360.Infra.Framework._360ApiHelper.FileInputStatusApiService>();
            _kernel.Bind<ILdapSynchronizationManager>().To<JalvaTec.tormeTro.Host._360.LdapSync.Application.LdapSynchronizationManager>();
            // Takes the enterprise key, the strong name and the work folder. The folder is the
            // same one given to the result repositories and to LdapSyncResultWriter.
            _kernel.Bind<IDataCenterSynchronizationSender>().To<JalvaTec.tormeTro.Host._360.LdapSync.Application.DataCenterSynchronizationSender>()
                .WithConstructorArgument("enterpriseKey", serverSettings.EnterpriseKey360)
                .WithConstructorArgument("strongName", strongName)
                .WithConstructorArgument("syncWorkFolder", syncWorkFolder);
            // Shares the enterprise key and the work folder with the sender above, but not the
            // strong name.
            _kernel.Bind<ILdapSyncResultWriter>().To<JalvaTec.tormeTro.Host._360.LdapSync.Application.LdapSyncResultWriter>()
               .WithConstructorArgument("enterpriseKey", serverSettings.EnterpriseKey360)
               .WithConstructorArgument("syncWorkFolder", syncWorkFolder);
            _kernel.Bind<ISynchronizationCommitter>().To<JalvaTec.tormeTro.Host._360.LdapSync.Application.SynchronizationCommitter>();
            // Only the enterprise key is fixed; any other dependencies come from the kernel.
            _kernel.Bind<IDataCenterStatusService>().To<JalvaTec.tormeTro.Host._360.LdapSync.Application.DataCenterStatusService>()
                .WithConstructorArgument("enterpriseKey", serverSettings.EnterpriseKey360);
            // These two clients use NsuAPI360ServerAddress, a third 360 address, and take no
            // enterprise key.
            _kernel.Bind<JalvaTec.tormeTro.Host._360.Infra.Data._360Api.SyncFilesApi>().ToSelf()
                .WithConstructorArgument("serverAddress", serverSettings.NsuAPI360ServerAddress);
            _kernel.Bind<JalvaTec.tormeTro.Host._360.Infra.Data._360Api.FilesInputStatusControllerApi>().ToSelf()
                .WithConstructorArgument("serverAddress", serverSettings.NsuAPI360ServerAddress);
        }

        /// <summary>
        /// Takes the Thor lock on every call, so concurrent first calls build and configure the
        /// kernel only once, and later calls simply return the stored object. If the constructor
        /// throws, _instance stays null and the next call runs Configure again on the same static
        /// kernel, which still holds the bindings made before the failure.
        /// </summary>
        public static IoC GetInstance()
        {
            lock (Thor)
            {
                // Only the first successful call gets past this check; configuration happens
                // inside the constructor call below.
                if (_instance == null)
                {
                    _instance = new IoC();
                }

                return _instance;
            }
        }

        /// <summary>
        /// Resolves with no name. Transient bindings give a new object on each call and singletons
        /// give the same one. Types bound only under a name, such as IDbContextFactory, cannot be
        /// resolved through this method, since an unnamed request matches all of their bindings.
        /// </summary>
        public T Get<T>()
        {
            return _kernel.Get<T>();
        }
    
    }
}
