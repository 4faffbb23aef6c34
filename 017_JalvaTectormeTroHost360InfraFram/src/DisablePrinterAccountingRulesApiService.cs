/*
 * Reads the rules that disable printer accounting from the 360 portal and converts them into
 * domain rule objects. GetDisablePrinterAccountingRules makes one API call with the identity
 * token, then maps every returned item through GetDisablePrinterAccountingRule. That method in
 * turn converts the rule type from the shared model enum to the host domain enum. No sync date or
 * page size is passed and removed items are not separated, so the whole returned set becomes the
 * result list.
 */
using tormeTro360.Common.Sync.Domain.PrintersModule.Models;
using JalvaTec.tormeTro.Host._360.Domain.PrintersModule.DisablePrinterAccountingRulesModule;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.PrintersModule;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.PrintersModule.Models;
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host._360.Infra.Framework._360ApiHelper
{
    public class DisablePrinterAccountingRulesApiService : IDisablePrinterAccountingRulesApiService
    {
        private readonly DisablePrinterAccountingRulesApi _disablePrinterAccountingRulesApi;
        private readonly Logger _logger;

        public DisablePrinterAccountingRulesApiService(DisablePrinterAccountingRulesApi disablePrinterAccountingRulesApi)
        {
            _disablePrinterAccountingRulesApi = disablePrinterAccountingRulesApi;
            _logger = Logger.GetLogger(LogType.Sync);
        }

        public List<DisablePrinterAccountingRule> GetDisablePrinterAccountingRules(string identityToken)
        {
            _logger.Debug($"Buscando regras para desabilitar contabilização de impressoras no portal 360.");

            var disablePrinterAccountingRules = _disablePrinterAccountingRulesApi.GetDisablePrinterAccountingRuleModels(identityToken);

            _logger.Debug($"Número de regras encontradas no servidor: {disablePrinterAccountingRules.ChangedItems.Count}");

            // The list keeps the server's order. An empty ChangedItems gives an empty list rather
            // than null.
            var resultDisablePrinterAccountingRule = new List<DisablePrinterAccountingRule>();
            foreach (var disableRuleModel in disablePrinterAccountingRules.ChangedItems)
            {
                resultDisablePrinterAccountingRule.Add(GetDisablePrinterAccountingRule(disableRuleModel));

                // Logged once per rule, after that rule has been added.
                _logger.Debug($"Parse da regra realizado com sucesso.");
            }

            return resultDisablePrinterAccountingRule;
        }

        /// <summary>
        /// Takes the interface type, so any IDisablePrinterAccountingRule can be mapped. The server
        /// ID becomes PrimaryKeyDC and Pattern is copied unchanged.
        /// </summary>
        private DisablePrinterAccountingRule GetDisablePrinterAccountingRule(IDisablePrinterAccountingRule disablePrinterAccountingRuleModel)
        {
            _logger.Debug($"PrimaryKeyDC: {disablePrinterAccountingRuleModel.ID}.");
            _logger.Debug($"Pattern: {disablePrinterAccountingRuleModel.Pattern}.");
            _logger.Debug($"Type: {disablePrinterAccountingRuleModel.Type}.");

            return new DisablePrinterAccountingRule
            {
                Pattern = disablePrinterAccountingRuleModel.Pattern,
                PrimaryKeyDC = disablePrinterAccountingRuleModel.ID,
                Type = GetDisablePrinterAccountingRuleType(disablePrinterAccountingRuleModel.Type)
            };
        }

        /// <summary>
        /// Both enum types are named DisablePrinterAccountingRuleTypes, hence the fully qualified
        /// names. The conversion casts the integer from GetHashCode on the model value to the
        /// domain enum. A member therefore maps to whichever domain member has that same number,
        /// and both enums must keep matching numbers for rules to keep their type.
        /// </summary>
        private JalvaTec.tormeTro.Host._360.Domain.PrintersModule.DisablePrinterAccountingRulesModule.DisablePrinterAccountingRuleTypes GetDisablePrinterAccountingRuleType(tormeTro360.Common.Sync.Domain.PrintersModule.Models.DisablePrinterAccountingRuleTypes disablePrinterAccountingRuleTypeModel)
        {
            return (JalvaTec.tormeTro.Host._360.Domain.PrintersModule.DisablePrinterAccountingRulesModule.DisablePrinterAccountingRuleTypes)disablePrinterAccountingRuleTypeModel.GetHashCode();
        }
    }
}
