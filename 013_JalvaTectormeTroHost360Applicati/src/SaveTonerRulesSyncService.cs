/*
 * Mirrors the server's full list of toner-saving rules into the local database within one unit of
 * work. Each server rule is added when its PrimaryKeyDC is unknown locally, or copied onto the
 * stored rule and updated when IsEqual reports a difference. Local rules with no server
 * counterpart are deleted, and a single Commit applies all of it. A separate method deletes every
 * local rule.
 */
using System.Collections.Generic;
using JalvaTec.tormeTro.Host._360.Domain.IdentityModule;
using JalvaTec.tormeTro.Host._360.Domain.SaveTonerModule;
using JalvaTec.tormeTro.Host._360.Domain.ServerSyncModule;
using JalvaTec.tormeTro.Host._360.Domain.UnitOfWork;
using System;
using tormeTro.Host.Antares.Application.Interfaces;
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;

namespace JalvaTec.tormeTro.Host._360.Application.Sync
{
	public class SaveTonerRulesSyncService : ISaveTonerRulesSyncService
	{
		private readonly ISaveTonerRulesApiService _saveTonerRulesApiService;
		private readonly IHost360UnitOfWorkFactory _host360UnitOfWorkFactory;
		private readonly IIdentityService _identityService;
		private readonly IAgentsSdkManager _agentSdkManager;
		private readonly Logger _logger;

		public SaveTonerRulesSyncService(ISaveTonerRulesApiService saveTonerRulesApiService, IHost360UnitOfWorkFactory host360UnitOfWorkFactory,
			IIdentityService identityService, IAgentsSdkManager agentSdkManager)
		{
			_saveTonerRulesApiService = saveTonerRulesApiService;
			_host360UnitOfWorkFactory = host360UnitOfWorkFactory;
			_identityService = identityService;
			_agentSdkManager = agentSdkManager;
			_logger = Logger.GetLogger(LogType.SaveTonerRulesSyncService);
		}

		/// <summary>
		/// Marks the rule-sync step on the execution info, then runs the sync.
		/// </summary>
		public void SyncRules(_360SyncExecutionInfo syncInfo) 
		{
			syncInfo.ChangeCurrentStep(_360SyncStep.SaveTonerRules);
			SyncRules();
		}

		public void SyncRules() 
		{
			_agentSdkManager.LogInformation("Starting sync of toner saving rules with portal 360.");
			_logger.Info("Iniciando sincronia de regras de economia de toner com o portal 360.");
			
			_logger.Info("Buscando regras de economia de toner no servidor.");
			var identityToken = _identityService.GetToken();
			// The returned list is treated as the complete set of rules, not a delta.
			var serverRules = _saveTonerRulesApiService.GetRules(identityToken);

			_agentSdkManager.LogInformation($"Number of toner saving rules found on the server: {serverRules.Count}.");
			_logger.Info($"Quantidade de regras de economia de toner encontradas no servidor: {serverRules.Count}.");

			// Adds, updates and deletes share this unit of work and are committed together at the
			// end.
			using (var host360UnitOfWork = _host360UnitOfWorkFactory.Create()) 
			{
				_logger.Info("Buscando as regras de economia de toner no banco de dados.");
				var saveTonerRulesFromDb = host360UnitOfWork.SaveTonerRules.RetrieveAll();

				_logger.Info($"Quantidade de regras de economia de toner encontradas no banco de dados: {saveTonerRulesFromDb.Count}.");

				foreach(var saveTonerRuleOnServer in serverRules) 
				{
					_logger.Debug($"Buscando regra de economia de toner {saveTonerRuleOnServer.PrimaryKeyDC} no banco de dados.");

					var retrievedSaveTonerRule = saveTonerRulesFromDb.Find(str => str.PrimaryKeyDC == saveTonerRuleOnServer.PrimaryKeyDC);
					if (retrievedSaveTonerRule == null) 
					{
						_logger.Debug($"Regra de economia de toner não encontrada, adicionando regra no banco de dados.");
						host360UnitOfWork.SaveTonerRules.Add(saveTonerRuleOnServer);
					}
					else if (!retrievedSaveTonerRule.IsEqual(saveTonerRuleOnServer)) 
					{
						_logger.Debug($"Regra de economia de toner encontrada, atualizando propriedades no banco de dados.");
						// Copies server values onto the stored entity, which is then passed to
						// Update.
						saveTonerRuleOnServer.CopyTo(retrievedSaveTonerRule);
						host360UnitOfWork.SaveTonerRules.Update(retrievedSaveTonerRule);
					}

					// Removing each matched rule leaves only local rules absent from the server.
					// When no match is found, the argument is null and Remove finds nothing unless
					// the list holds a null.
					saveTonerRulesFromDb.Remove(retrievedSaveTonerRule);
				}

				_logger.Info($"Removendo {saveTonerRulesFromDb.Count} regras de economia de toner do banco de dados.");
				// For example, server keys 1 and 2 against local keys 2 and 3: rule 1 is added,
				// rule 2 is compared, and rule 3 is left in the list and deleted here.
				host360UnitOfWork.SaveTonerRules.DeleteRange(saveTonerRulesFromDb);

				host360UnitOfWork.Commit();
			}

			_agentSdkManager.LogInformation("Sync of toner saving rules with portal 360 successfully completed.");
			_logger.Info("Sincronia de regras de economia de toner com o portal 360 concluída com sucesso.");
		}

		/// <summary>
		/// Deletes every stored rule through DeleteAll, regardless of what the server holds.
		/// </summary>
		public void RemoveAll()
		{
			_logger.Info("Removendo todas as regras de economia de toner e entidades derivadas do banco de dados.");
			
			using (var host360UnitOfWork = _host360UnitOfWorkFactory.Create()) 
			{
				host360UnitOfWork.SaveTonerRules.DeleteAll();
			}

			_logger.Info("Remoção concluída com sucesso.");
		}
	}
}
