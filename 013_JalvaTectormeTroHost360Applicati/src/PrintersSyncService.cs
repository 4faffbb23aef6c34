/*
 * Pulls the printers that changed or were removed on the server since the last stored sync date
 * and reconciles them with the local database. DownloadPrinters reads the sync date, page size and
 * token, fetches one change report, and loads the local printers whose PrimaryKeyDC appears in it.
 * It saves non-consolidated printers, reloads the local list, and saves consolidated printers. It
 * then deletes removed printers, stores the report date and increments a control ID parameter.
 * Each database step opens its own unit of work from the factory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using tormeTro.Host.Antares.Application.Interfaces;
using JalvaTec.tormeTro.Host._360.Domain.Exceptions;
using JalvaTec.tormeTro.Host._360.Domain.IdentityModule;
using JalvaTec.tormeTro.Host._360.Domain.ParametersModule;
using JalvaTec.tormeTro.Host._360.Domain.PrintersModule;
using JalvaTec.tormeTro.Host._360.Domain.PrintersModule.PrinterCostGroupsModule;
using JalvaTec.tormeTro.Host._360.Domain.ServerSyncModule;
using JalvaTec.tormeTro.Host._360.Domain.UnitOfWork;
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;

namespace JalvaTec.tormeTro.Host._360.Application.Sync {
	public class PrintersSyncService : IPrintersSyncService {
		private readonly IHost360UnitOfWorkFactory _host360UnitOfWorkFactory;
		private readonly ILastSyncService _lastSyncService;
		private readonly IPrintersApiService _printersApiService;
		private readonly IIdentityService _identityService;
		private readonly IAgentsSdkManager _agentSdkManager;
		private readonly Logger _logger;

		public PrintersSyncService(IPrintersApiService printersApiService
									, ILastSyncService lastSyncService, IHost360UnitOfWorkFactory host360UnitOfWorkFactory
									, IIdentityService identityService, IAgentsSdkManager agentSdkManager) {
			_host360UnitOfWorkFactory = host360UnitOfWorkFactory;
			_lastSyncService = lastSyncService;
			_printersApiService = printersApiService;
			_identityService = identityService;
			_agentSdkManager = agentSdkManager;
			_logger = Logger.GetLogger(LogType.File);
		}

		/// <summary>
		/// Marks syncInfo's current step as Printers, then runs the same download as the
		/// parameterless overload.
		/// </summary>
		public void DownloadPrinters(_360SyncExecutionInfo syncInfo) {
			syncInfo.ChangeCurrentStep(_360SyncStep.Printers);

			DownloadPrinters();
		}

		public void DownloadPrinters() {
			_agentSdkManager.LogInformation("Starting download of printers from portal 360.");

			_logger.Info("Iniciando download de impressoras do portal 360.");

			// The date is read before any work, but the new date is only saved after every write
			// below; if a step throws, the next run asks the server for the same changes again.
			var lastSyncDate = _lastSyncService.GetLastSyncDate(ParameterType.PrintersLastSyncDate);
			var syncPageSize = GetPrintersSyncPageSize();
			var token = _identityService.GetToken();

			_logger.Info("Buscando impressoras no servidor.");

			var serverChangesReport = _printersApiService.GetPrinters(lastSyncDate, syncPageSize, token);

			_logger.InfoFormat("Número de impressoras alteradas no servidor: {0}.", serverChangesReport.ChangedItems.Count);
			_agentSdkManager.LogInformation($"Number of printers changed on the server: {serverChangesReport.ChangedItems.Count}.");

			_logger.InfoFormat("Número de impressoras removidas no servidor: {0}.", serverChangesReport.RemovedItems.Count);
			_agentSdkManager.LogInformation($"Number of printers removed on the server: {serverChangesReport.RemovedItems.Count}.");

			_logger.DebugFormat("ServerChanges ReportDate: {0}.", serverChangesReport.ReportDate.ToString("yyyy/MM/dd HH:mm:ss"));

			var printersOnDb = GetPrintersFromDatabase(serverChangesReport);

			_logger.InfoFormat("Número de impressoras encontradas no banco de dados: {0}.", printersOnDb.Count);

			_logger.Info("Persistindo impressoras no banco de dados.");

			// Plain printers go first so that the second pass can resolve each consolidated
			// printer's MainPrinter against rows this pass has just written.
			SavePrinters(serverChangesReport.ChangedItems.Where(p => !(p is ConsolidatedPrinter)).ToList(), printersOnDb);

			// The list must be reloaded: SavePrinters removes matched entries from printersOnDb,
			// and rows it added are not in the old list.
			printersOnDb = GetPrintersFromDatabase(serverChangesReport);

			_logger.InfoFormat("Número de impressoras encontradas no banco de dados: {0}.", printersOnDb.Count);

			_logger.Info("Persistindo impressoras consolidadas no banco de dados.");

			SavePrinters(serverChangesReport.ChangedItems.Where(p => p is ConsolidatedPrinter).ToList(), printersOnDb);

			RemoveObsoletePrinters(serverChangesReport.RemovedItems, printersOnDb);

			// The report's own date is stored, not the local clock, so the next request continues
			// from the server's point of view.
			_lastSyncService.SaveLastSyncDate(ParameterType.PrintersLastSyncDate, serverChangesReport.ReportDate);

			_logger.Info("Atualizando ID de controle de impressoras no banco de dados.");

			// Runs after every successful download, even one whose report had no changes.
			UpdatePrintersControlId();

			_agentSdkManager.LogInformation("Download of printers from portal 360 completed successfully.");
			_logger.Info("Download de impressoras do portal 360 concluído com sucesso.");
		}

		/// <summary>
		/// Reads the PrintersSyncPageSize parameter; int.Parse throws if the stored value is not an
		/// integer, which stops the download before the server is called.
		/// </summary>
		private int GetPrintersSyncPageSize() {
			_logger.Debug("Buscando tamanho da página da chamada de sincronia de impressoras no banco de dados.");

			int pageSize;
			using(var uow = _host360UnitOfWorkFactory.Create()) {
				_logger.Debug("Conexão com o banco de dados instanciada com sucesso.");

				var parameter = uow.Parameters.Retrieve(ParameterType.PrintersSyncPageSize);

				pageSize = int.Parse(parameter.ParameterValue);
				_logger.DebugFormat("Tamanho da página: {0}.", pageSize);
			}

			return pageSize;
		}

		/// <summary>
		/// Sorts each changed server printer into add, update or remove lists, then writes all
		/// three in one unit of work. A matched local printer is taken out of printersOnDb, so a
		/// second server printer with the same serial number or address cannot claim it again.
		/// </summary>
		private void SavePrinters(List<Printer> changedPrinters, List<Printer> printersOnDb) {
			_logger.InfoFormat("Persistindo {0} impressoras no banco de dados.", changedPrinters.Count);

			var costGroups = GetPrinterCostGroupsFromDatabase();

			_logger.DebugFormat("Número de grupos de impressoras no banco de dados: {0}", costGroups.Count);

			var printersToAdd = new List<Printer>();
			var printersToUpdate = new List<Printer>();
			var printersToRemove = new List<Printer>();
			foreach(var printerOnServer in changedPrinters) {
				var printerOnDb = FindPrinterOnDb(printerOnServer, printersOnDb);

				// The server's cost group is swapped for the local instance with the same
				// PrimaryKeyDC. If there is none, the whole download aborts before this pass
				// writes anything and before the sync date is saved.
				if(printerOnServer.CostGroup != null) {
					_logger.DebugFormat("Buscando grupo da impressora no banco de dados. CostGroup PrimaryKeyDC: {0}", printerOnServer.CostGroup.PrimaryKeyDC);
					printerOnServer.CostGroup = costGroups.Find(g => g.PrimaryKeyDC == printerOnServer.CostGroup.PrimaryKeyDC);

					if(printerOnServer.CostGroup == null) {
						throw new SynchronizationException("Printer cost group is not synchronized.");
					}
				}

				// MainPrinter is replaced by the matching local printer, or by null if no local
				// printer matches.
				if(printerOnServer is ConsolidatedPrinter) {
					_logger.Debug("Impressora consolidada. Buscando MainPrinter no banco de dados.");
					((ConsolidatedPrinter)printerOnServer).MainPrinter = FindPrinterOnDb(((ConsolidatedPrinter)printerOnServer).MainPrinter, printersOnDb);
				}

				if(printerOnDb == null) {
					_logger.Debug("Impressora não existe no banco de dados. Adicionando impressora.");

					printersToAdd.Add(printerOnServer);
				} else {
					_logger.Debug("Impressora já existe no banco de dados.");

					printersOnDb.Remove(printerOnDb);

					// When the type is the same and IsEqual holds, nothing is queued, so unchanged
					// printers cause no update.
					if(printerOnServer.GetType() == printerOnDb.GetType()) {
						if(!printerOnServer.IsEqual(printerOnDb)) {
							_logger.Debug("Atualizando propriedades da impressora.");

							printerOnServer.CopyTo(printerOnDb);
							printersToUpdate.Add(printerOnDb);
						}
					} else {
						// A type change cannot be done in place. The old row's share names are
						// carried onto the new object, the new object is queued for adding and the
						// old row is queued for deleting.
						_logger.Debug("Impressora mudou de tipo. Atualizando tipo de referência no banco de dados.");
						printerOnServer.CopySharedNames(printerOnDb.Shares);
						printersToAdd.Add(printerOnServer);
						printersToRemove.Add(printerOnDb);
					}
				}
			}

			// Deletes run before adds, so a printer whose type changed loses its old row before
			// its replacement is inserted.
			using(var host360UnitOfWork = _host360UnitOfWorkFactory.Create()) {
				_logger.InfoFormat("Removendo {0} impressoras do banco de dados.", printersToRemove.Count);
				host360UnitOfWork.Printers.DeleteBulk(printersToRemove);

				_logger.InfoFormat("Adicionando {0} impressoras ao banco de dados.", printersToAdd.Count);
				host360UnitOfWork.Printers.AddBulk(printersToAdd);

				_logger.InfoFormat("Atualizando {0} impressoras no banco de dados.", printersToUpdate.Count);
				host360UnitOfWork.Printers.UpdateBulk(printersToUpdate);
			}
		}

		/// <summary>
		/// Only removed server printers that resolve to a local printer are deleted; unknown ones
		/// are skipped without error.
		/// </summary>
		private void RemoveObsoletePrinters(List<Printer> removedPrinters, List<Printer> printersOnDb) {
			_logger.InfoFormat("Removendo {0} impressoras obsoletas do banco de dados.", removedPrinters.Count);

			var printersToRemove = new List<Printer>();
			foreach(var obsoletePrinter in removedPrinters) {
				var printerOnDb = FindPrinterOnDb(obsoletePrinter, printersOnDb);

				if(printerOnDb != null) {
					_logger.Debug("Impressora encontrada. Adicionando para lista de remoção.");
					printersToRemove.Add(printerOnDb);
				}
			}

			using(var host360UnitOfWork = _host360UnitOfWorkFactory.Create()) {
				_logger.InfoFormat("Removendo {0} impressoras do banco de dados.", printersToRemove.Count);
				host360UnitOfWork.Printers.DeleteBulk(printersToRemove);
			}
		}

		/// <summary>
		/// Tries the server key first, then serial number, MAC address and address name, each
		/// compared case-insensitively and skipped when blank. For example, a server printer with
		/// key 42 and serial "AB1" matches a local row with serial "ab1" only if that row's
		/// PrimaryKeyDC is 0. The fallbacks never claim a row already bound to another server key.
		/// </summary>
		private Printer FindPrinterOnDb(Printer printer, List<Printer> printersOnDb) {
			_logger.Debug("Buscando impressora no banco de dados.");
			_logger.DebugFormat("PrimaryKeyDC: {0}", printer.PrimaryKeyDC);
			_logger.DebugFormat("SerialNumber: {0}", printer.SerialNumber);
			_logger.DebugFormat("MacAddress: {0}", printer.MacAddress);
			_logger.DebugFormat("AddressName: {0}", printer.AddressName);

			var printerOnDb = printersOnDb.Find(p => p.PrimaryKeyDC == printer.PrimaryKeyDC);

			if(printerOnDb == null && !string.IsNullOrWhiteSpace(printer.SerialNumber)) {
				_logger.Debug("Buscando impressora através do SerialNumber.");
				printerOnDb = printersOnDb.Find(p => string.Equals(p.SerialNumber, printer.SerialNumber, StringComparison.InvariantCultureIgnoreCase)
													&& p.PrimaryKeyDC == 0);
			}

			if(printerOnDb == null && !string.IsNullOrWhiteSpace(printer.MacAddress)) {
				_logger.Debug("Buscando impressora através do MacAddress.");
				printerOnDb = printersOnDb.Find(p => string.Equals(p.MacAddress, printer.MacAddress, StringComparison.InvariantCultureIgnoreCase)
													&& p.PrimaryKeyDC == 0);
			}

			if(printerOnDb == null && !string.IsNullOrWhiteSpace(printer.AddressName)) {
				_logger.Debug("Buscando impressora através do AddressName.");
				printerOnDb = printersOnDb.Find(p => string.Equals(p.AddressName, printer.AddressName, StringComparison.InvariantCultureIgnoreCase)
													&& p.PrimaryKeyDC == 0);
			}

			return printerOnDb;
		}

		/// <summary>
		/// Builds the key list from both changed and removed items with duplicates dropped; for
		/// example, changed keys [5, 7] and removed [7] give [5, 7].
		/// </summary>
		private List<Printer> GetPrintersFromDatabase(ServerChangesReport<Printer, Printer> serverChangesReport) {
			_logger.Info("Buscando impressoras no banco de dados.");

			var printersDc = new List<int>();

			printersDc.AddRange(serverChangesReport.ChangedItems.Select(u => u.PrimaryKeyDC));
			printersDc.AddRange(serverChangesReport.RemovedItems.Select(u => u.PrimaryKeyDC));
			using(var host360UnitOfWork = _host360UnitOfWorkFactory.Create()) {
				return host360UnitOfWork.Printers.RetrieveManyByPrimaryKeyDC(printersDc.Distinct().ToList()).ToList();
			}
		}

		/// <summary>
		/// All cost groups are loaded once per SavePrinters call, and each server printer's group
		/// is looked up in this list.
		/// </summary>
		private List<PrinterCostGroup> GetPrinterCostGroupsFromDatabase() {
			_logger.Info("Buscando grupos de custo no banco de dados.");
			using(var host360UnitOfWork = _host360UnitOfWorkFactory.Create()) {
				return host360UnitOfWork.PrinterCostGroups.RetrieveAll().ToList();
			}
		}

		/// <summary>
		/// Reads the CachePrintersControlID parameter, adds one, saves it and commits. For example,
		/// "9" becomes "10". The pre-increment makes the logged value the new ID.
		/// </summary>
		private void UpdatePrintersControlId() {
			using(var host360UnitOfWork = _host360UnitOfWorkFactory.Create()) {
				_logger.Debug("Buscando ID da sincronia de impressroas.");

				var parameter = host360UnitOfWork.Parameters.Retrieve(ParameterType.CachePrintersControlID);
				var consolidationSyncId = int.Parse(parameter.ParameterValue);

				parameter.ParameterValue = (++consolidationSyncId).ToString();

				host360UnitOfWork.Parameters.Save(parameter);

				host360UnitOfWork.Commit();

				_logger.DebugFormat("Novo ID da sincronia de impressoras: {0}.", consolidationSyncId);
			}
		}
	}
}
