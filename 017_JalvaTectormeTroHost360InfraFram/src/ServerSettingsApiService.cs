/*
 * Fetches the server's configuration through ServerConfigurationsApi with an identity token and
 * turns the returned model into a local ServerSettings object. GetServerSettings makes a single
 * remote call, rejects a model with no quota configurations, then fills each part of
 * ServerSettings through one private parser per section. The quota parser chains further parsers:
 * the unit type it derives for each quota decides which QuotaBalance subtype the default balances
 * and the warning value become. Each parser logs its incoming values at debug level through the
 * one logger held by the instance. An unmapped value in any switch-based parser ends the whole
 * parse with InvalidEnumArgumentException.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using JalvaTec.tormeTro.Host._360.Domain.JobsModule;
using JalvaTec.tormeTro.Host._360.Domain.QuotasModule;
using JalvaTec.tormeTro.Host._360.Domain.QuotasModule.QuotaBalanceModule;
using JalvaTec.tormeTro.Host._360.Domain.ReleaserStorageQuotasModule;
using JalvaTec.tormeTro.Host._360.Domain.SettingsModule;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.ConfigurationModule;
using tormeTro360.Common.Sync.Domain.ConfigurationsModule.Models;
using tormeTro360.Common.Sync.Domain.QuotasModule.Models;
using tormeTro360.Common.Sync.Domain.ReleaserStorageQuotasModule.Models;

using Logger = JalvaTec.tormeTro.Host.Infra.Framework.Logger;

namespace JalvaTec.tormeTro.Host._360.Infra.Framework._360ApiHelper
{
    public class ServerSettingsApiService : IServerSettingsApiService
    {
        /// <summary>
        /// Obtained once per instance for the ServerConfiguration log type and used by every parser
        /// below, so all steps of one parse log to the same category.
        /// </summary>
        private readonly Logger.Logger _logger;
        private readonly ServerConfigurationsApi _serverConfigurationsApi;

        /// <summary>
        /// The API client is injected while the logger comes from the static factory; constructing
        /// the service makes no remote call.
        /// </summary>
        public ServerSettingsApiService(ServerConfigurationsApi serverConfigurationsApi)
        {
            _serverConfigurationsApi = serverConfigurationsApi;
            _logger = Logger.Logger.GetLogger(Logger.LogType.ServerConfiguration);
        }

        /// <summary>
        /// Each call performs one remote fetch and builds a fresh ServerSettings from it, with no
        /// caching. Exceptions from the API call, from the empty-quota check or from any parser
        /// reach the caller, and no partially filled settings object is returned.
        /// </summary>
        public ServerSettings GetServerSettings(string identityToken)
        {
            _logger.Debug("Buscando ServerConfiguration no servidor.");
            var serverConfigurationModel = _serverConfigurationsApi.GetServerConfiguration(identityToken);
            _logger.Info($"Datas diferentes entre tormeTro Server e SQL Server: {serverConfigurationModel.DifferentDatesBetweenSqlServerAndApplication}");

            _logger.Debug("Realizando parser do ServerSettings.");
            _logger.DebugFormat("PoliciesEnabled: {0}.", serverConfigurationModel.PolicyConfigurationType);
            _logger.DebugFormat("ScanToFlowEnabled: {0}.", serverConfigurationModel.ScanFlowConfigurationType);
            _logger.DebugFormat("AllowedMultiPhysicalAccess: {0}.", serverConfigurationModel.AllowedMultiPhysicalAccess);

            // Checked before any parsing, so a model without quotas fails fast with
            // ArgumentException; if QuotaConfiguration itself is null, LINQ's Any throws
            // ArgumentNullException instead.
            if (!serverConfigurationModel.QuotaConfiguration.Any())
                throw new ArgumentException("QuotaConfiguration cannot be empty!");

            // Policies and scan-to-flow become plain booleans: only the Enabled member of each
            // configuration type yields true, and any other member yields false without an error.
            // The nested parsers run in initializer order, so the quotas are parsed, and can
            // throw, before the releaser storage, selectable accounts and save-toner sections are
            // read.
            var serverSettings = new ServerSettings
            {
                PoliciesEnabled = serverConfigurationModel.PolicyConfigurationType == PolicyConfigurationType.Enabled,
                ScanToFlowEnabled = serverConfigurationModel.ScanFlowConfigurationType == ScanFlowConfigurationType.Enabled,
                AllowedMultiPhysicalAccess = serverConfigurationModel.AllowedMultiPhysicalAccess,
                QuotasSettings = ParseQuotaConfigurations(serverConfigurationModel.QuotaConfiguration),
                ReleaserStorageQuotaSettings = ParseReleaserStorageQuotaConfiguration(serverConfigurationModel.ReleaserStorageQuotaConfiguration),
                SelectableAccountsSettings = ParseSelectableAccountsConfiguration(serverConfigurationModel.SelectableAccountsConfiguration),
                SaveTonerSettings = ParseSaveTonerConfigurations(serverConfigurationModel.SaveTonerSettings)
            };

            return serverSettings;
        }

        /// <summary>
        /// Copies Enabled and Value one to one; the configuration is dereferenced without a null
        /// check, so this section must be present in the server model.
        /// </summary>
        private ReleaserStorageQuota ParseReleaserStorageQuotaConfiguration(IReleaserStorageQuota releaserStorageQuotaConfiguration)
        {
            _logger.Debug("Realizando parser do ReleaserStorageQuota.");
            _logger.DebugFormat("Enabled: {0}.", releaserStorageQuotaConfiguration.Enabled);
            _logger.DebugFormat("Value: {0}.", releaserStorageQuotaConfiguration.Value);
            var releaserStorageQuota = new ReleaserStorageQuota
                                       {
                                           Enabled = releaserStorageQuotaConfiguration.Enabled,
                                           Value   = releaserStorageQuotaConfiguration.Value
                                       };
            return releaserStorageQuota;
        }

        /// <summary>
        /// Straight copy of the two flags; as with the releaser storage section there is no null
        /// check, so a model lacking this section fails here.
        /// </summary>
        private SelectableAccountsSettings ParseSelectableAccountsConfiguration(ISelectableAccountsConfiguration selectableAccountsConfiguration)
        {
            _logger.Debug("Realizando parser do SelectableAccountsSettings.");
            _logger.DebugFormat("Enabled: {0}.", selectableAccountsConfiguration.Enabled);
            _logger.DebugFormat("ForceAccountSelection: {0}.", selectableAccountsConfiguration.ForceAccountSelection);

            var selectableAccountsSettings = new SelectableAccountsSettings
            {
                Enabled = selectableAccountsConfiguration.Enabled,
                ForceAccountSelection = selectableAccountsConfiguration.ForceAccountSelection
            };

            return selectableAccountsSettings;
        }

        /// <summary>
        /// Accepts a missing section: when the configuration is null, only the header line is
        /// logged and the returned object keeps whatever defaults SaveTonerSettings has.
        /// </summary>
        private SaveTonerSettings ParseSaveTonerConfigurations(ISaveTonerConfiguration saveTonerConfiguration)
        {
            _logger.Debug("Realizando parser do SaveTonerSettings.");
            var saveTonerSettings = new SaveTonerSettings();

            if (saveTonerConfiguration != null)
            {
                _logger.DebugFormat("Enabled: {0}.", saveTonerConfiguration.ConfigurationType);
                _logger.DebugFormat("HasDefaultSavingPercentage: {0}.", saveTonerConfiguration.HasDefaultSavingPercentage);
                _logger.DebugFormat("DefaultSavingPercentage: {0}.", saveTonerConfiguration.DefaultSavingPercentage);

                // Enabled is true only for the Enabled configuration type; the percentage fields
                // are copied as they arrive, with no range check.
                saveTonerSettings.Enabled = saveTonerConfiguration.ConfigurationType == SaveTonerConfigurationType.Enabled;
                saveTonerSettings.HasDefaultSavingPercentage = saveTonerConfiguration.HasDefaultSavingPercentage;
                saveTonerSettings.DefaultSavingPercentage = saveTonerConfiguration.DefaultSavingPercentage;
            }

            return saveTonerSettings;
        }

        /// <summary>
        /// Produces one QuotasSettings per incoming configuration, in the same order and without
        /// deduplication, so two configurations of the same QuotasType both appear in the result.
        /// The source is enumerated twice, once by Count for the log line and once by the loop.
        /// </summary>
        private IEnumerable<QuotasSettings> ParseQuotaConfigurations(IEnumerable<IQuotaConfiguration> quotaConfigurations)
        {
            _logger.DebugFormat(
                "Realizando parser dos QuotasSettings count: {0}.",
                quotaConfigurations.Count());

            var settings = new List<QuotasSettings>();
            foreach (var quotaConfiguration in quotaConfigurations)
            {
                var quotasSettings = new QuotasSettings();

                quotasSettings.QuotasType = ParseQuotaType(quotaConfiguration.Type);
                quotasSettings.QuotasBehavior = ParseQuotasBehaviorType(quotaConfiguration.Behavior);
                // The unit type must be set before the balances and the warning value are parsed,
                // because each of those parsers picks its QuotaBalance subtype from it; for
                // example, Unit ColorAndMonochrome gives QuotaBalanceUnitType.Color, so both
                // default balances become ColorQuotaBalance.
                quotasSettings.QuotaBalanceUnitType = ParseQuotaBalanceUnitType(quotaConfiguration.Unit);
                // Either default balance may be null in the model, in which case the property is
                // set to null rather than failing.
                quotasSettings.CorporativeDefaultBalance = ParseQuotaBalanceUnitModel(quotaConfiguration.CorporativeDefaultBalance, quotasSettings.QuotaBalanceUnitType);
                quotasSettings.PrivateDefaultBalance = ParseQuotaBalanceUnitModel(quotaConfiguration.PrivateDefaultBalance, quotasSettings.QuotaBalanceUnitType);
                // The warning section itself is dereferenced without a null check, but a null
                // WarningValue inside it yields a null QuotaBalance.
                quotasSettings.QuotaWarningSettings = ParseQuotaWarningSettings(quotaConfiguration.WarningSettings, quotasSettings.QuotaBalanceUnitType);
                quotasSettings.PrepaidCardSettings = ParsePrepaidCardSettings(quotaConfiguration.PrepaidCardSettings);

                settings.Add(quotasSettings);
            }

            return settings;
        }

        /// <summary>
        /// The purpose is mapped whether or not the card is enabled, so an unmapped purpose throws
        /// even for disabled prepaid card settings.
        /// </summary>
        private PrepaidCardSettings ParsePrepaidCardSettings(IPrepaidCardSettings prepaidCardSettingsModel)
        {
            _logger.Debug("Realizando parser do PrepaidCardSettings.");
            _logger.DebugFormat("Enabled: {0}.", prepaidCardSettingsModel.Enabled);

            var prepaidCardSettings = new PrepaidCardSettings
                                      {
                                          Enabled = prepaidCardSettingsModel.Enabled,
                                          PrepaidCardPurpose = ParsePurposeType(prepaidCardSettingsModel.Purpose)
                                      };

            return prepaidCardSettings;
        }

        /// <summary>
        /// Only Corporative and Private are mapped. Any other purpose from the server aborts the whole
        /// settings parse.
        /// </summary>
        private PurposeType ParsePurposeType(tormeTro360.Common.Sync.Domain.JobsModule.Models.PurposeType purposeType)
        {
            _logger.DebugFormat(
                "Realizando parser de PurposeType do tipo: {0}.",
                purposeType);

            switch (purposeType)
            {
                case tormeTro360.Common.Sync.Domain.JobsModule.Models.PurposeType.Corporative:
                    return PurposeType.Corporative;
                case tormeTro360.Common.Sync.Domain.JobsModule.Models.PurposeType.Private:
                    return PurposeType.Private;
                default:
                    throw new InvalidEnumArgumentException(
                                                           "Purpose",
                                                           (int) purposeType,
                                                           typeof(tormeTro360.Common.Sync.Domain.JobsModule.Models.PurposeType));
            }
        }

        /// <summary>
        /// Message texts are copied without checks; the unit type is passed in only so that
        /// WarningValue is built with the same QuotaBalance subtype as the quota's default
        /// balances.
        /// </summary>
        private QuotaWarningSettings ParseQuotaWarningSettings(
            IQuotaWarningSettings quotaWarningSettingsModel,
            QuotaBalanceUnitType  quotaBalanceUnitType)
        {
            _logger.Debug("Realizando parser de QuotaWarningSettings");
            _logger.DebugFormat("Enabled: {0}.", quotaWarningSettingsModel.Enabled);
            _logger.DebugFormat("WarningPopupMessage: {0}.", quotaWarningSettingsModel.WarningPopupMessage);
            _logger.DebugFormat("BlockMessage: {0}.", quotaWarningSettingsModel.BlockMessage);
            _logger.DebugFormat("WarningMessage: {0}.", quotaWarningSettingsModel.WarningMessage);

            var quotaWarningSettings = new QuotaWarningSettings
            {
                Enabled               = quotaWarningSettingsModel.Enabled,
                WarningPopupMessage   = quotaWarningSettingsModel.WarningPopupMessage,
                BlockMessage          = quotaWarningSettingsModel.BlockMessage,
                WarningMessage        = quotaWarningSettingsModel.WarningMessage,
                WarningValue          = ParseQuotaBalanceUnitModel(quotaWarningSettingsModel.WarningValue, quotaBalanceUnitType)
            };

            return quotaWarningSettings;
        }

        /// <summary>
        /// Returns null for a null model before logging anything. Otherwise all four source values
        /// are logged, but only the fields that match the unit type are copied and the rest are
        /// dropped.
        /// </summary>
        private QuotaBalance ParseQuotaBalanceUnitModel(IBalanceUnit balanceUnitModel, QuotaBalanceUnitType quotaBalanceUnitType)
        {
            if (balanceUnitModel == null)
            {
                return null;
            }

            _logger.DebugFormat("Realizando parser de QuotaBalance do tipo: {0}.", quotaBalanceUnitType);
            _logger.DebugFormat("Quantidade total de páginas: {0}", balanceUnitModel.TotalPages);
            _logger.DebugFormat("Quantidade de páginas coloridas: {0}", balanceUnitModel.PagesColor);
            _logger.DebugFormat("Quantidade de páginas monocromáticas: {0}", balanceUnitModel.PagesMono);
            _logger.DebugFormat("Valor monetário: {0}", balanceUnitModel.MoneyValue);

            // For example, a model with TotalPages 100, PagesColor 20, PagesMono 80 and unit Color
            // yields ColorPages 20 and MonoPages 80, and the 100 is discarded; with unit
            // TotalPages only the 100 is kept.
            switch (quotaBalanceUnitType)
            {
                case QuotaBalanceUnitType.TotalPages:
                    return new TotalPagesQuotaBalance
                           {
                               TotalPages = balanceUnitModel.TotalPages
                           };

                case QuotaBalanceUnitType.Color:
                    return new ColorQuotaBalance
                           {
                               ColorPages = balanceUnitModel.PagesColor,
                               MonoPages = balanceUnitModel.PagesMono
                           };

                case QuotaBalanceUnitType.Currency:
                    return new CurrencyQuotaBalance
                           {
                               CurrencyBalance = balanceUnitModel.MoneyValue
                           };

                default:
                    throw new InvalidEnumArgumentException(nameof(quotaBalanceUnitType), (int) quotaBalanceUnitType, typeof(QuotaBalanceUnitType));
            }
        }

        /// <summary>
        /// Translates the server's unit names to the local ones: Pages becomes TotalPages,
        /// ColorAndMonochrome becomes Color and Currency keeps its name; any other value throws
        /// with its integer value.
        /// </summary>
        private QuotaBalanceUnitType ParseQuotaBalanceUnitType(QuotaUnitType quotaUnitType)
        {
            _logger.DebugFormat("Realizando parser de QuotaUnitType do tipo: {0}.", quotaUnitType);

            switch (quotaUnitType)
            {
                case QuotaUnitType.Pages:
                    return QuotaBalanceUnitType.TotalPages;
                case QuotaUnitType.ColorAndMonochrome:
                    return QuotaBalanceUnitType.Color;
                case QuotaUnitType.Currency:
                    return QuotaBalanceUnitType.Currency;
                default:
                    throw new InvalidEnumArgumentException(nameof(quotaUnitType), (int) quotaUnitType, typeof(QuotaUnitType));
            }
        }

        /// <summary>
        /// Maps four server behaviours onto three local ones; a value outside those four throws
        /// InvalidEnumArgumentException.
        /// </summary>
        private QuotasBehavior ParseQuotasBehaviorType(QuotaBehaviorType quotaBehaviorType)
        {
            _logger.DebugFormat(
                "Realizando parser de QuotaBehaviorType do tipo: {0}.",
                quotaBehaviorType);

            // ReleaseMessageOnly has no local counterpart and is treated as Blocking, so it
            // blocks the same way.
            switch (quotaBehaviorType)
            {
                case QuotaBehaviorType.ReleaseMessageOnly:
                case QuotaBehaviorType.Blocking:
                    return QuotasBehavior.Blocking;
                case QuotaBehaviorType.NonBlocking:
                    return QuotasBehavior.NonBlocking;
                case QuotaBehaviorType.Disabled:
                    return QuotasBehavior.Disabled;
                default:
                    throw new InvalidEnumArgumentException(nameof(quotaBehaviorType), (int) quotaBehaviorType, typeof(QuotaBehaviorType));
            }
        }

        /// <summary>
        /// One-to-one mapping of Printer, User and Account; a server value outside these three
        /// throws InvalidEnumArgumentException carrying its integer value.
        /// </summary>
        private QuotasType ParseQuotaType(QuotaTypes quotaType)
        {
            _logger.DebugFormat(
                               "Realizando parser de QuotaType do tipo: {0}.",
                               quotaType);

            switch(quotaType)
            {
                case QuotaTypes.Printer:
                    return QuotasType.Printer;
                case QuotaTypes.User:
                    return QuotasType.User;
                case QuotaTypes.Account:
                    return QuotasType.Account;
                default:
                    throw new InvalidEnumArgumentException(nameof(quotaType), (int)quotaType, typeof(QuotaTypes));
            }
        }
    }
}
