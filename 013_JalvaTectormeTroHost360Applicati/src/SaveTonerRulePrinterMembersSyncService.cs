/*
 * Brings local printer membership of toner-saving rules in line with the changes the 360 server
 * reports since the stored last sync date. The flow starts by fetching that change report. It then
 * loads the local members whose keys the report mentions, along with all local rules, adds changed
 * members not yet stored, deletes removed members that are stored, and finally stores the report's
 * date as the new last sync date. The member list loaded once from the database is shared by the
 * add and delete steps. Rules and printers must already be synced locally, or the add step throws.
 */
using System.Collections.Generic;
using System.Linq;
using JalvaTec.tormeTro.Host._360.Domain.Exceptions;
using JalvaTec.tormeTro.Host._360.Domain.IdentityModule;
using JalvaTec.tormeTro.Host._360.Domain.ParametersModule;
using JalvaTec.tormeTro.Host._360.Domain.PrintersModule;
using JalvaTec.tormeTro.Host._360.Domain.SaveTonerModule;
using JalvaTec.tormeTro.Host._360.Domain.ServerSyncModule;
using JalvaTec.tormeTro.Host._360.Domain.UnitOfWork;
using tormeTro.Host.Antares.Application.Interfaces;
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;

namespace JalvaTec.tormeTro.Host._360.Application.Sync
{
	public class SaveTonerRulePrinterMembersSyncService : ISaveTonerRulePrinterMembersSyncService
	{
		private readonly ISaveTonerRulesApiService _saveTonerRulesApiService;
		private readonly IHost360UnitOfWorkFactory _host360UnitOfWorkFactory;
		private readonly ILastSyncService _lastSyncService;
		private readonly IIdentityService _identityService;
		private readonly IAgentsSdkManager _agentSdkManager;
		private readonly Logger _logger;

		public SaveTonerRulePrinterMembersSyncService(ISaveTonerRulesApiService saveTonerRulesApiService,
			ILastSyncService lastSyncService, IHost360UnitOfWorkFactory host360UnitOfWorkFactory, IIdentityService identityService,
			IAgentsSdkManager agentSdkManager)
		{
			_saveTonerRulesApiService = saveTonerRulesApiService;
			_lastSyncService = lastSyncService;
			_host360UnitOfWorkFactory = host360UnitOfWorkFactory;
			_identityService = identityService;
			_agentSdkManager = agentSdkManager;
			_logger = Logger.GetLogger(LogType.SaveTonerRulesSyncService);
		}

		/// <summary>
		/// Records the member-sync step on the shared execution info, then runs the same sync as
		/// the parameterless overload.
		/// </summary>
		public void SyncMembers(_360SyncExecutionInfo syncInfo) 
		{
			syncInfo.ChangeCurrentStep(_360SyncStep.SaveTonerRuleMembers);

			SyncMembers();
		}

		public void SyncMembers() 
		{
			_agentSdkManager.LogInformation("Starting sync of printers that are a member of the toner saving rules with portal 360.");
			_logger.Info("Iniciando sincronia de impressoras membro das regras de economia de toner com o portal 360.");

			// The token is fetched once and reused for the server call.
			var identityToken = _identityService.GetToken();
			var printerServerChangesReport = GetPrinterMembers(identityToken);

			_logger.Info($"Quantidade de impressoras modificadas no servidor: {printerServerChangesReport.ChangedItems.Count}");
			_agentSdkManager.LogInformation($"Number of printers modified on the server: {printerServerChangesReport.ChangedItems.Count}.");
			_logger.Info($"Quantidade de impressoras removidas no servidor: {printerServerChangesReport.RemovedItems.Count}");
			_agentSdkManager.LogInformation($"Number of printers removed on the server: {printerServerChangesReport.RemovedItems.Count}.");

			// Loaded once, before any add or delete, and passed to both steps so each can tell
			// which keys already exist locally.
			var printerMembersFromDB = GetPrinterRuleMembersFromDb(printerServerChangesReport);
			// All rules are loaded because a new member may reference any rule.
			var saveTonerRulesFromDb = GetRulesFromDb();

			SavePrinterMembers(printerServerChangesReport, printerMembersFromDB, saveTonerRulesFromDb);
			DeletePrinterMembers(printerServerChangesReport, printerMembersFromDB);

			// Reached only after both steps return, so an exception earlier, such as a missing
			// printer or rule, keeps the old date and the next run asks for the same changes
			// again. The date comes from the server report, not the local clock.
			_lastSyncService.SaveLastSyncDate(ParameterType.SaveTonerRulePrinterMembersLastSyncDate, printerServerChangesReport.ReportDate);

			_agentSdkManager.LogInformation("Sync of printers member of the toner saving rules with portal 360 completed.");
			_logger.Info("Sincronia de impressoras membro das regras de economia de toner com o portal 360 concluída.");
		}

		/// <summary>
		/// Adds changed server members whose PrimaryKeyDC is not yet stored; changed members that
		/// already exist are logged and left as they are, not updated.
		/// </summary>
		private void SavePrinterMembers(ServerChangesReport<SaveTonerRulePrinterMember, int> printerServerChangesReport, List<SaveTonerRulePrinterMember> membersFromDB, List<SaveTonerRule> rulesFromDB)
		{
			_logger.Info("Salvando impressoras modificadas no banco de dados.");
			var printersFromDB = GetPrintersFromDb(printerServerChangesReport);

			var printerSaveTonerRuleMembersToAdd = new List<SaveTonerRulePrinterMember>();

			foreach (var saveTonerRuleMember in printerServerChangesReport.ChangedItems) 
			{
				var member = membersFromDB.Find(m => m.PrimaryKeyDC == saveTonerRuleMember.PrimaryKeyDC);
				if(member == null) 
				{
					_logger.Debug($"Adicionando membro {saveTonerRuleMember.PrimaryKeyDC} à regra {saveTonerRuleMember.Rule.PrimaryKeyDC}.");
					// A SynchronizationException here leaves the loop before the unit of work is
					// created, so none of this batch is added.
					var printerSaveTonerRuleMember = LoadDependenciesFromPrinterMember(saveTonerRuleMember, rulesFromDB, printersFromDB);
					printerSaveTonerRuleMembersToAdd.Add(printerSaveTonerRuleMember);
				}
				else 
				{
					_logger.Debug($"Membro {saveTonerRuleMember.PrimaryKeyDC} já está associado à regra {saveTonerRuleMember.Rule.PrimaryKeyDC}.");
				}
			}
            

			_logger.Info("Persistindo modificações.");
			
			using(var host360UnitOfWork = _host360UnitOfWorkFactory.Create()) 
			{
				// AddBulk is skipped when every changed member already exists.
				if (printerSaveTonerRuleMembersToAdd.Any()) 
				{
					host360UnitOfWork.SaveTonerRulePrinterMembers.AddBulk(printerSaveTonerRuleMembersToAdd);
				}
			}
		}

		/// <summary>
		/// Deletes the local members whose PrimaryKeyDC appears in the report's removed keys.
		/// </summary>
		private void DeletePrinterMembers(ServerChangesReport<SaveTonerRulePrinterMember, int> printerServerChangesReport, List<SaveTonerRulePrinterMember> membersFromDB)
		{
			_logger.Info("Removendo impressoras das regras.");

			var printerSaveTonerRuleMembersToDelete = new List<SaveTonerRulePrinterMember>();

			foreach (var primaryKeyDCToRemove in printerServerChangesReport.RemovedItems)
			{
				// A removed key with no local member is only logged, so a removal that has already
				// been applied locally is a no-op.
				var member = membersFromDB.Find(pm => pm.PrimaryKeyDC == primaryKeyDCToRemove);
				if (member != null) 
				{
					_logger.Debug($"Removendo membro {primaryKeyDCToRemove}.");
					printerSaveTonerRuleMembersToDelete.Add(member);
				}
				else 
				{
					_logger.Debug($"Membro {primaryKeyDCToRemove} já não existe no banco de dados.");
				}
			}

			_logger.Info("Persistindo modificações.");
			// The unit of work is opened only when there is something to delete.
			if (printerSaveTonerRuleMembersToDelete.Any()) 
			{
				using(var host360UnitOfWork = _host360UnitOfWorkFactory.Create()) 
				{
					host360UnitOfWork.SaveTonerRulePrinterMembers.DeleteBulk(printerSaveTonerRuleMembersToDelete);
				}
			}
		}

		/// <summary>
		/// Asks the server for member changes since the stored last sync date, in pages of the size
		/// stored in the parameters table.
		/// </summary>
		private ServerChangesReport<SaveTonerRulePrinterMember, int> GetPrinterMembers(string identityToken) 
		{
			_logger.Info("Buscando parâmetros de configurações de sincronia no banco de dados.");
			var pageSize = GetRuleMembersSyncPageSize();
			var lastSyncDate = _lastSyncService.GetLastSyncDate(ParameterType.SaveTonerRulePrinterMembersLastSyncDate);
			_logger.Info("Buscando membros no servidor.");

			return _saveTonerRulesApiService.GetPrinterRuleMembers(lastSyncDate, pageSize, identityToken);
		}

		/// <summary>
		/// Replaces the Printer and Rule references on the server item with the locally stored
		/// entities that have the same PrimaryKeyDC, so the new member points at existing local
		/// rows. It changes and returns the same object.
		/// </summary>
		private SaveTonerRulePrinterMember LoadDependenciesFromPrinterMember(SaveTonerRulePrinterMember saveTonerRuleMember, List<SaveTonerRule> rulesFromDB, List<Printer> printersFromDB)
		{
			_logger.Debug("Carregando dependências.");
			// The lambda reads the incoming Printer's key before the assignment overwrites it; if
			// no match is found, Printer becomes null and the next check throws.
			saveTonerRuleMember.Printer = printersFromDB.Find(p => p.PrimaryKeyDC == saveTonerRuleMember.Printer.PrimaryKeyDC);
			if (saveTonerRuleMember.Printer == null)
			{
				throw new SynchronizationException("Printer member of save toner rule is not synchronized.");
			}

			saveTonerRuleMember.Rule = rulesFromDB.Find(r => r.PrimaryKeyDC == saveTonerRuleMember.Rule.PrimaryKeyDC);
			if (saveTonerRuleMember.Rule == null)
			{
				throw new SynchronizationException("Save toner rule is not synchronized.");
			}

			return saveTonerRuleMember;
		}

		/// <summary>
		/// Builds one lookup from both changed and removed keys. For example, changed keys 5 and 7
		/// with removed keys 7 and 9 give 5, 7, 7, 9, and Distinct reduces that to 5, 7, 9.
		/// </summary>
		private List<SaveTonerRulePrinterMember> GetPrinterRuleMembersFromDb(ServerChangesReport<SaveTonerRulePrinterMember, int> serverChangesReport)
		{
			_logger.Info("Buscando membros no banco de dados.");
			var itemsPrimaryKeys = new List<int>();
			itemsPrimaryKeys.AddRange(serverChangesReport.ChangedItems.Select(i => i.PrimaryKeyDC));
			itemsPrimaryKeys.AddRange(serverChangesReport.RemovedItems);

			using (var host360UnitOfWork = _host360UnitOfWorkFactory.Create())
			{
				return host360UnitOfWork.SaveTonerRulePrinterMembers.RetrieveManyByPrimaryKeyDC(itemsPrimaryKeys.Distinct().ToList());
			}
		}

		private int GetRuleMembersSyncPageSize()
		{
			_logger.Debug("Buscando tamanho da página da chamada de sincronia de impressoras membros das regras de economia de toner no banco de dados.");
			var pageSize = 0;
			using (var host360UnitOfWork = _host360UnitOfWorkFactory.Create())
			{
				_logger.Debug("Conexão com o banco de dados instanciada com sucesso.");
				// int.Parse throws a FormatException if the stored value is not a whole number.
				pageSize = int.Parse(host360UnitOfWork.Parameters.Retrieve(ParameterType.SaveTonerRulePrinterMembersSyncPageSize).ParameterValue);
				_logger.DebugFormat("Tamanho da página: {0}.", pageSize);
			}
			return pageSize;
		}

		private List<SaveTonerRule> GetRulesFromDb() {
			_logger.Info("Buscando regras no banco de dados.");
			using (var host360UnitOfWork = _host360UnitOfWorkFactory.Create())
			{
				return host360UnitOfWork.SaveTonerRules.RetrieveAll();
			}
		}

		/// <summary>
		/// Uses only the printer keys of changed items, since removals are matched by member key
		/// alone.
		/// </summary>
		private List<Printer> GetPrintersFromDb(ServerChangesReport<SaveTonerRulePrinterMember, int> serverChangesReport) {
			_logger.Info("Buscando impressoras no banco de dados.");
			using (var host360UnitOfWork = _host360UnitOfWorkFactory.Create())
			{
				return host360UnitOfWork.Printers.RetrieveManyByPrimaryKeyDC(serverChangesReport.ChangedItems.Select(i => i.Printer.PrimaryKeyDC).ToList()).ToList();
			}
		}
	}
}
