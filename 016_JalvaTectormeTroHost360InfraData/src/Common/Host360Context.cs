/*
 * Maps the Host 360 domain and infrastructure types onto a relational database through Entity
 * Framework 6. A caller hands in a DbConnection, and the context takes ownership of it. Database
 * initialization is switched off, so the schema must already exist. When EF first builds the
 * model, it calls OnModelCreating, which registers fluent configuration classes grouped as core
 * accounting, policies, scan flow, save toner, domain rules and scan flow devices. The DbSet
 * properties give repositories typed query and change-tracking entry points over a subset of the
 * mapped types.
 */
using System.Data.Common;
using System.Data.Entity;
using JalvaTec.tormeTro.Host._360.Domain.AccountsModule;
using JalvaTec.tormeTro.Host._360.Domain.JobsModule;
using JalvaTec.tormeTro.Host._360.Domain.ParametersModule;
using JalvaTec.tormeTro.Host._360.Domain.PoliciesModule;
using JalvaTec.tormeTro.Host._360.Domain.PoliciesModule.PolicyFiltersModule;
using JalvaTec.tormeTro.Host._360.Domain.PoliciesModule.PolicyFiltersModule.PolicyFilterRulesModule;
using JalvaTec.tormeTro.Host._360.Domain.PoliciesModule.PolicyMembersModule;
using JalvaTec.tormeTro.Host._360.Domain.PrintersModule;
using JalvaTec.tormeTro.Host._360.Domain.PrintersModule.DisablePrinterAccountingRulesModule;
using JalvaTec.tormeTro.Host._360.Domain.PrintersModule.PrinterCostGroupsModule;
using JalvaTec.tormeTro.Host._360.Domain.QuotasModule;
using JalvaTec.tormeTro.Host._360.Domain.QuotasModule.DebitsModule;
using JalvaTec.tormeTro.Host._360.Domain.QuotasModule.QuotaBalanceModule;
using JalvaTec.tormeTro.Host._360.Domain.SaveTonerModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowBatchModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowBatchModule.DevicesModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowFtpSettingsModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowMembersModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowSharePointModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowStepsModule;
using JalvaTec.tormeTro.Host._360.Domain.ServerParametersModule;
using JalvaTec.tormeTro.Host._360.Domain.ServerSyncModule;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.MergedUsersModule;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserDomainRulesModule;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserDomainsModule;
using JalvaTec.tormeTro.Host._360.Domain.UsersModule.UserGroupsModule;
using JalvaTec.tormeTro.Host._360.Infra.Data.EF.Configuration;
using JalvaTec.tormeTro.Host._360.Infra.Data.EF.Entities;

namespace JalvaTec.tormeTro.Host._360.Infra.Data.EF.Common
{
    /// <summary>
    /// Each instance tracks changes across all of its sets, and SaveChanges writes them together in
    /// one transaction, so one context should cover one unit of work.
    /// </summary>
    public class Host360Context : DbContext
    {
        /// <summary>
        /// Passing true as the second base argument makes the context own the connection: disposing
        /// the context also disposes dbConnection. The caller should neither dispose it separately
        /// nor share it with another context.
        /// </summary>
        public Host360Context(DbConnection dbConnection)
            :base(dbConnection, true)
        {
            // A null initializer stops EF from creating, migrating or checking the database
            // against the model on first use. The setting is process-wide for this context type,
            // so repeating it in each constructor only reapplies the same value. Schema changes
            // must reach the database by other means, or queries fail at run time on missing
            // tables or columns.
            Database.SetInitializer<Host360Context>(null);
        }

        /// <summary>
        /// EF calls this once per context type per application domain and caches the resulting
        /// model. Edits to these registrations take effect only in a new process, and the model
        /// cannot differ between connections.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Calling the base first keeps any convention setup from DbContext ahead of the
            // registrations that follow.
            base.OnModelCreating(modelBuilder);

            #region Configuração de entidades

            //Core
            modelBuilder.Configurations.Add(new PrinterConfiguration());
            // The headings in this region are for reading only. The model is built after this
            // method returns, from all registrations together, so the order of the Add calls does
            // not decide how types relate.
            modelBuilder.Configurations.Add(new ConsolidatedPrinterConfiguration());
            modelBuilder.Configurations.Add(new QuotaConfiguration());
            modelBuilder.Configurations.Add(new PrinterQuotaConfiguration());
            // Three further balance configurations follow QuotaBalanceConfiguration, yet the
            // context exposes only a QuotaBalances set. Registering a configuration is enough to
            // bring its type into the model, so a type needs no DbSet property here to be mapped
            // and can still be reached through Set<T>() or navigation properties.
            modelBuilder.Configurations.Add(new QuotaBalanceConfiguration());
            modelBuilder.Configurations.Add(new TotalPagesQuotaBalanceConfiguration());
            modelBuilder.Configurations.Add(new ColorQuotaBalanceConfiguration());
            modelBuilder.Configurations.Add(new CurrencyQuotaBalanceConfiguration());
            modelBuilder.Configurations.Add(new ParametersConfiguration());
            modelBuilder.Configurations.Add(new DebitConfiguration());
            modelBuilder.Configurations.Add(new PrinterSharedNameConfiguration());
            modelBuilder.Configurations.Add(new AccountConfiguration());
            modelBuilder.Configurations.Add(new UserDomainConfiguration());
            modelBuilder.Configurations.Add(new UserConfiguration());
            modelBuilder.Configurations.Add(new PhysicalIdentifierConfiguration());
            modelBuilder.Configurations.Add(new UserGroupConfiguration());
            modelBuilder.Configurations.Add(new UserGroupMembershipConfiguration());
            modelBuilder.Configurations.Add(new PrinterCostGroupConfiguration());
            modelBuilder.Configurations.Add(new PaperSizeCostConfiguration());

            modelBuilder.Configurations.Add(new PrintApplicationConfiguration());
            modelBuilder.Configurations.Add(new PrintApplicationIdentificationCriteriaConfiguration());
            modelBuilder.Configurations.Add(new UserSelectableAccountsConfiguration());
            modelBuilder.Configurations.Add(new DisablePrinterAccountingRuleConfiguration());

            // Of the policy configurations registered from here to the member kinds, only
            // Policies, PolicyFilters, PolicyFilterRules and PolicyMembers get sets below. The
            // permission, security, conversion, per-criterion rule and per-member-kind
            // configurations have none, so code reaches those through Set<T>() or navigation
            // properties.
            modelBuilder.Configurations.Add(new PolicyConfiguration());
            modelBuilder.Configurations.Add(new PermissionPolicyConfiguration());
            modelBuilder.Configurations.Add(new SecurityPolicyConfiguration());
            modelBuilder.Configurations.Add(new ConversionPolicyConfiguration());
            modelBuilder.Configurations.Add(new PolicyFilterConfiguration());
            modelBuilder.Configurations.Add(new PolicyFilterRuleConfiguration());
            modelBuilder.Configurations.Add(new ColorPolicyFilterRuleConfiguration());
            modelBuilder.Configurations.Add(new CostPolicyFilterRuleConfiguration());
            modelBuilder.Configurations.Add(new DayOfWeekPolicyFilterRuleConfiguration());
            modelBuilder.Configurations.Add(new DuplexPolicyFilterRuleConfiguration());
            modelBuilder.Configurations.Add(new FileSizePolicyFilterRuleConfiguration());
            modelBuilder.Configurations.Add(new PaperSizePolicyFilterRuleConfiguration());
            modelBuilder.Configurations.Add(new PrintApplicationPolicyFilterRuleConfiguration());
            modelBuilder.Configurations.Add(new PrintQualityPolicyFilterRuleConfiguration());
            modelBuilder.Configurations.Add(new TimeOfDayPolicyFilterRuleConfiguration());
            modelBuilder.Configurations.Add(new TitlePolicyFilterRuleConfiguration());
            modelBuilder.Configurations.Add(new TotalPagesPolicyFilterRuleConfiguration());
            modelBuilder.Configurations.Add(new PolicyMemberConfiguration());
            modelBuilder.Configurations.Add(new UserPolicyMemberConfiguration());
            modelBuilder.Configurations.Add(new PrinterPolicyMemberConfiguration());
            modelBuilder.Configurations.Add(new UserOnPrinterPolicyMemberConfiguration());
            modelBuilder.Configurations.Add(new UserGroupPolicyMemberConfiguration());
            modelBuilder.Configurations.Add(new PrinterCostGroupPolicyMemberConfiguration());
            modelBuilder.Configurations.Add(new MergedUserConfiguration());
            modelBuilder.Configurations.Add(new ServerParameterConfiguration());

            // A C# identifier cannot start with a digit, which is why this configuration and the
            // _360SyncExecutionsInfo set both carry a leading underscore.
            modelBuilder.Configurations.Add(new _360SyncExecutionInfoConfiguration());

            //Scan Flow
            modelBuilder.Configurations.Add(new ScanFlowFtpSettingsConfiguration());
            // The FTP and SharePoint settings are registered before the flows that use them.
            // Because the model is built in one pass, that order carries no dependency and could
            // be changed freely.
            modelBuilder.Configurations.Add(new ScanFlowSharePointSettingsConfiguration());

            modelBuilder.Configurations.Add(new ScanFlowConfiguration());
            modelBuilder.Configurations.Add(new ScanFlowXMLTagConfiguration());

            // One general step configuration is followed by four specific ones, while the class
            // exposes only a ScanFlowSteps set. Any of the specific kinds is therefore queried
            // through Set<T>() or navigation rather than a dedicated property.
            modelBuilder.Configurations.Add(new ScanFlowStepConfiguration());
            modelBuilder.Configurations.Add(new ScanFlowInstructionToUserStepConfiguration());
            modelBuilder.Configurations.Add(new ScanFlowTextStepConfiguration());
            modelBuilder.Configurations.Add(new ScanFlowNumericStepConfiguration());
            modelBuilder.Configurations.Add(new ScanFlowDigitalizationStepConfiguration());

            // As with policies, scan flow membership has a general configuration plus user and
            // user group variants, and only the general ScanFlowMembers set below.
            modelBuilder.Configurations.Add(new ScanFlowMemberConfiguration());
            modelBuilder.Configurations.Add(new UserScanFlowMemberConfiguration());
            modelBuilder.Configurations.Add(new UserGroupScanFlowMemberConfiguration());

            // Batches and their files get both configurations and sets. The devices tied to
            // batches are registered separately at the end of the region.
            modelBuilder.Configurations.Add(new ScanFlowBatchConfiguration());
            modelBuilder.Configurations.Add(new ScanFlowFileConfiguration());

            //Save Toner
            modelBuilder.Configurations.Add(new SaveTonerRuleConfiguration());
            // A save toner rule has two member configurations, one for printers and one for
            // manufacturer filters, and each has its own set below.
            modelBuilder.Configurations.Add(new SaveTonerRulePrinterMemberConfiguration());
            modelBuilder.Configurations.Add(new SaveTonerRuleManufacturerFilterMemberConfiguration());

            //Domain Rules
            modelBuilder.Configurations.Add(new UserDomainRuleConfiguration());
		
            //Scan Flow Devices
            modelBuilder.Configurations.Add(new ScanFlowDevicesConfiguration());
            #endregion
        }

        //Core
        #region Dbsets cadastros
        public DbSet<Printer> Printers{ get; set; }
        /// <summary>
        /// EF assigns every DbSet property that has a public setter when the context is
        /// constructed, so these are not null in a live context. Assigning one by hand replaces the
        /// instance EF created.
        /// </summary>
        public DbSet<Quota> Quotas{ get; set; }
        public DbSet<Parameter> Parameters { get; set; }
        public DbSet<QuotaBalance> QuotaBalances{ get; set; }
        public DbSet<Debit> Debits{ get; set; }
        public DbSet<PrinterSharedName> PrinterSharedNames{ get; set; }
        public DbSet<UserDomain> UserDomains{ get; set; }
        public DbSet<Account> Accounts{ get; set; }
        public DbSet<User> Users{ get; set; }
        public DbSet<PhysicalIdentifier> PhysicalIdentifiers { get; set; }
        public DbSet<UserGroup> UserGroups{ get; set; }
        public DbSet<UserGroupMembership> UserGroupMemberships{ get; set; }
        public DbSet<PrinterCostGroup> PrinterCostGroups{ get; set; }
        public DbSet<PaperSizeCost> PaperSizeCosts{ get; set; }
        public DbSet<PrintApplication> PrintApplications { get; set; }
        public DbSet<PrintApplicationIdentificationCriteria> PrintApplicationIdentificationCriterias { get; set; }
        public DbSet<UserSelectableAccount> UserSelectableAccounts { get; set; }
        public DbSet<DisablePrinterAccountingRule> DisablePrinterAccountingRules { get; set; }
        public DbSet<Policy> Policies{ get; set; }
        public DbSet<PolicyFilter> PolicyFilters { get; set; }
        public DbSet<PolicyFilterRule> PolicyFilterRules { get; set; }
        public DbSet<PolicyMember> PolicyMembers{ get; set; }
        public DbSet<MergedUser> MergedUsers { get; set; }
        public DbSet<ServerParameter> ServerParameters { get; set; }
        /// <summary>
        /// The set name differs from the type name only by the plural inside it; EF6 names tables
        /// from entity types and their configurations, not from these property names.
        /// </summary>
        public DbSet<_360SyncExecutionInfo> _360SyncExecutionsInfo { get; set; }

        //Scan Flow
        public DbSet<ScanFlow> ScanFlows { get; set; }
        /// <summary>
        /// The XML tag set sits beside ScanFlows, and its configuration is registered right after
        /// the flow configuration.
        /// </summary>
        public DbSet<ScanFlowXMLTag> ScanFlowXMLTags { get; set; }
        public DbSet<ScanFlowStep> ScanFlowSteps { get; set; }
        public DbSet<ScanFlowMember> ScanFlowMembers { get; set; }
        public DbSet<ScanFlowBatch> ScanFlowBatches { get; set; }
        public DbSet<ScanFlowFile> ScanFlowFiles { get; set; }

        /// <summary>
        /// The save toner sets follow the scan flow sets without a heading of their own, matching
        /// the Save Toner group of registrations.
        /// </summary>
        public DbSet<SaveTonerRule> SaveTonerRules { get; set; }
        public DbSet<SaveTonerRulePrinterMember> SaveTonerRulePrinterMembers { get; set; }
        public DbSet<SaveTonerRuleManufacturerFilterMember> SaveTonerRuleManufacturerFilterMembers { get; set; }

        // Domain Rules
        public DbSet<UserDomainRule> UserDomainRules { get; set; }

        // Scan Flow Devices
        public DbSet<ScanFlowDevice> ScanFlowDevices { get; set; }

        /// <summary>
        /// These two settings sets belong with Scan Flow but are declared last. Property order has
        /// no effect on mapping, so they can be moved without changing the model.
        /// </summary>
        public DbSet<ScanFlowFtpSettings> ScanFlowFtpSettings { get; set; }
        public DbSet<ScanFlowSharePointSettings> ScanFlowSharePointSettings { get; set; }
        #endregion
    }
}
