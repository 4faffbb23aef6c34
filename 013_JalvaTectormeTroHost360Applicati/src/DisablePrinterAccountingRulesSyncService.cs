/*
 * Mirrors the portal's rules that disable printer accounting into the local database. A token from
 * the identity service is used to fetch the server rules, all local rules are then read, and the
 * two lists are matched on PrimaryKeyDC. Server rules with no local match are queued for insert,
 * matched rules that differ are overwritten and queued for update, and local rules left unmatched
 * are deleted. The three bulk writes go through one new unit of work. The overload that takes
 * execution info only records the current step and then runs the same sync.
 */
using tormeTro.Host.Antares.Application.Interfaces;
using JalvaTec.tormeTro.Host._360.Domain.IdentityModule;
using JalvaTec.tormeTro.Host._360.Domain.PrintersModule.DisablePrinterAccountingRulesModule;
using JalvaTec.tormeTro.Host._360.Domain.ServerSyncModule;
using JalvaTec.tormeTro.Host._360.Domain.UnitOfWork;
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.tormeTro.Host._360.Application.Sync
{
    public class DisablePrinterAccountingRulesSyncService : IDisablePrinterAccountingRulesSyncService
    {
        private readonly IHost360UnitOfWorkFactory _host360UnitOfWorkFactory;
        private readonly IDisablePrinterAccountingRulesApiService _disablePrinterAccountingRulesApiService;
        private readonly IIdentityService _identityService;

        private readonly IAgentsSdkManager _agentSdkManager;

        private readonly Logger _logger;

        public DisablePrinterAccountingRulesSyncService(IHost360UnitOfWorkFactory host360UnitOfWorkFactory, IDisablePrinterAccountingRulesApiService disablePrinterAccountingRulesApiService, IIdentityService identityService, IAgentsSdkManager agentSdkManager)
        {
            _host360UnitOfWorkFactory = host360UnitOfWorkFactory;
            _disablePrinterAccountingRulesApiService = disablePrinterAccountingRulesApiService;
            _identityService = identityService;
            _logger = Logger.GetLogger(LogType.Server);
            _agentSdkManager = agentSdkManager;
        }

        public void SynchronizeDisablePrinterAccountingRules(_360SyncExecutionInfo syncExecutionInfo)
        {
            // Sets the step on the shared execution info before any work, so the step is already
            // set if the sync below throws.
            syncExecutionInfo.ChangeCurrentStep(_360SyncStep.DisablePrinterAccountingRules);

            SynchronizeDisablePrinterAccountingRules();
        }

        public void SynchronizeDisablePrinterAccountingRules()
        {
            _agentSdkManager.LogInformation("Starting sync of rules to disable printer accounting with portal 360.");
            _logger.Info("Iniciando sincronia de regras para desabilitar contabilização de impressoras com o portal 360.");

            // Buscar o token para executar os métodos da API
            _logger.Info("Buscando regras no portal 360.");
            string token = _identityService.GetToken();
            List<DisablePrinterAccountingRule> disablePrinterAccountingRulesOnServer = _disablePrinterAccountingRulesApiService.GetDisablePrinterAccountingRules(token);
            _logger.Info($"Quantidade de regras encontradas no servidor: { disablePrinterAccountingRulesOnServer.Count }.");
            _agentSdkManager.LogInformation($"Number of rules found in the database: { disablePrinterAccountingRulesOnServer.Count }.");

            _logger.Info("Buscando regras no banco de dados.");
            // This list doubles as the delete set: every local rule matched in the loop below is
            // removed from it, so whatever remains afterwards exists locally but not on the
            // server.
            List<DisablePrinterAccountingRule> disablePrinterAccountingRulesOnDatabase = _host360UnitOfWorkFactory.Create().DisablePrinterAccountingRules.RetrieveAll().ToList();
            _logger.Info($"Quantidade de regras encontradas no banco de dados: { disablePrinterAccountingRulesOnDatabase.Count }.");

            List<DisablePrinterAccountingRule> rulesToInclude = new List<DisablePrinterAccountingRule>();

            List<DisablePrinterAccountingRule> rulesToUpdate = new List<DisablePrinterAccountingRule>();

            foreach (DisablePrinterAccountingRule disablePrinterAccountingRuleOnServer in disablePrinterAccountingRulesOnServer)
            {
                _logger.Info($"Buscando regra: { disablePrinterAccountingRuleOnServer.PrimaryKeyDC }");
                // Find returns the first local rule with the same PrimaryKeyDC. If the server
                // sends two rules with one key, the first takes the local match, and because that
                // match is removed below, the second is queued for insert.
                DisablePrinterAccountingRule disablePrinterAccountingRuleOnDB = disablePrinterAccountingRulesOnDatabase.Find(d => d.PrimaryKeyDC == disablePrinterAccountingRuleOnServer.PrimaryKeyDC);

                if (disablePrinterAccountingRuleOnDB is null)
                {
                    _logger.Info("Regra não encontrada. Adicionando no banco de dados.");
                    rulesToInclude.Add(disablePrinterAccountingRuleOnServer);
                    continue;
                }

                _logger.Info("Regra encontrada.");
                // Only changed rules go to the update set; identical ones are not written but are
                // still removed from the delete set below.
                if (!disablePrinterAccountingRuleOnServer.IsEqual(disablePrinterAccountingRuleOnDB))
                {
                    _logger.Info("Atualizando regra no banco de dados.");
                    // Values are copied onto the entity read from the database, so the update
                    // targets that local instance rather than the server object.
                    disablePrinterAccountingRuleOnServer.CopyTo(disablePrinterAccountingRuleOnDB);
                    rulesToUpdate.Add(disablePrinterAccountingRuleOnDB);
                }

                // Removing the match here keeps it out of the delete set; without this step, every
                // rule present on both sides would also be deleted.
                disablePrinterAccountingRulesOnDatabase.Remove(disablePrinterAccountingRuleOnDB);
            }

            using (IHost360UnitOfWork host360UnitOfWork = _host360UnitOfWorkFactory.Create())
            {
                _logger.Info($"Quantidade de regras para adicionar: { rulesToInclude.Count }");
                host360UnitOfWork.DisablePrinterAccountingRules.AddBulk(rulesToInclude);

                _logger.Info($"Quantidade de regras para atualizar: { rulesToUpdate.Count }");
                host360UnitOfWork.DisablePrinterAccountingRules.UpdateBulk(rulesToUpdate);

                _logger.Info($"Quantidade de regras para remover: { disablePrinterAccountingRulesOnDatabase.Count }");
                // Leftover local rules are deleted; with an empty server list, every local rule
                // ends up here.
                host360UnitOfWork.DisablePrinterAccountingRules.DeleteBulk(disablePrinterAccountingRulesOnDatabase);
            };

            _agentSdkManager.LogInformation("Sync process of rules to disable printer accounting successfully.");
            _logger.Info("Processo de sincronia de regras para desabilitar contabilização de impressoras realizado com sucesso.");
        }
    }
}
