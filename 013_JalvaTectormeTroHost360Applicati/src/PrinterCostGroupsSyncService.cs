/*
 * Mirrors the printer cost groups defined on the 360 portal into the local database, then bumps a
 * control ID parameter to mark that the local group data changed. Each run fetches the server
 * groups with an identity token and loads the local groups in a short-lived unit of work. It
 * reconciles the two lists by PrimaryKeyDC into add, update and delete sets written in a second
 * unit of work. Finally, a third unit of work increments the stored control ID and commits it. The
 * control ID is only incremented if the fetch and the save both complete without throwing, because
 * the steps run in sequence with no exception handling.
 */
using System.Collections.Generic;
using System.Linq;
using JalvaTec.tormeTro.Host._360.Domain.IdentityModule;
using JalvaTec.tormeTro.Host._360.Domain.ParametersModule;
using JalvaTec.tormeTro.Host._360.Domain.PrintersModule.PrinterCostGroupsModule;
using JalvaTec.tormeTro.Host._360.Domain.ServerSyncModule;
using JalvaTec.tormeTro.Host._360.Domain.UnitOfWork;
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;
using tormeTro.Host.Antares.Application.Interfaces;

namespace JalvaTec.tormeTro.Host._360.Application.Sync
{
    public class PrinterCostGroupsSyncService : IPrinterCostGroupsSyncService
    {
        private readonly IHost360UnitOfWorkFactory _host360UnitOfWorkFactory;
        private readonly IPrinterCostGroupsApiService _printerCostGroupsApiService;
        private readonly IIdentityService _identityService;
        private readonly IAgentsSdkManager _agentSdkManager;
        private readonly Logger _logger;

        public PrinterCostGroupsSyncService(IHost360UnitOfWorkFactory host360UnitOfWorkFactory, IPrinterCostGroupsApiService printerCostGroupsApiService, IIdentityService identityService, IAgentsSdkManager agentSdkManager)
        {
            _host360UnitOfWorkFactory = host360UnitOfWorkFactory;
            _printerCostGroupsApiService = printerCostGroupsApiService;
            _identityService = identityService;
            _agentSdkManager = agentSdkManager;
            _logger = Logger.GetLogger(LogType.Database);
        }

        /// <summary>
        /// Sets PrinterCostGroups as the current step on syncInfo first, so a failure during the
        /// sync is attributed to this phase.
        /// </summary>
        public void SynchronizePrinterCostGroups(_360SyncExecutionInfo syncInfo)
        {
            syncInfo.ChangeCurrentStep(_360SyncStep.PrinterCostGroups);
            SynchronizePrinterCostGroups();
        }

        public void SynchronizePrinterCostGroups()
        {
            _agentSdkManager.LogInformation("Starting sync of printer groups with the 360 portal.");

            _logger.Info("Iniciando sincronia de grupos de impressoras com o portal 360.");
            _logger.Info("Buscando grupos de impressoras no servidor.");

            var token = _identityService.GetToken();
            var printerCostGroupsOnServer = _printerCostGroupsApiService.GetAllPrinterCostGroups(token);
            _agentSdkManager.LogInformation($"Number of groups on the server: {printerCostGroupsOnServer.Count}.");
            _logger.InfoFormat("Número de grupos no servidor: {0}.", printerCostGroupsOnServer.Count);

            _logger.Info("Buscando grupos de impressoras no banco de dados.");
            // The read unit of work is disposed before returning, so the returned entities are
            // plain objects reused later in the write unit of work.
            var printerCostGroupsOnDb = GetPrinterCostGroupsFromDatabase();
            _logger.InfoFormat("Número de grupos encontrados no banco de dados: {0}.", printerCostGroupsOnDb.Count);

            // Mutates printerCostGroupsOnDb: on return it holds only the groups that were deleted.
            SavePrinterCostGroups(printerCostGroupsOnServer, printerCostGroupsOnDb);

            _logger.Info("Atualizando ID de controle de grupos de impressoras no banco de dados.");
            // Runs after the save on every successful sync, even when nothing was added, updated
            // or removed.
            UpdatePrinterCostGroupsControlId();

            _logger.Info("Sincronia de grupos de impressoras com o portal 360 concluída com sucesso.");
            _agentSdkManager.LogInformation("Sync of printer groups with the 360 portal successfully completed.");
        }

        /// <summary>
        /// Walks the server list once, taking each local match out of printerCostGroupsOnDb. The
        /// remaining local groups have no server counterpart and are deleted. With local G1,G2 and
        /// server G2,G3, G3 is added, G2 is updated only if IsEqual reports a difference, and G1 is
        /// removed.
        /// </summary>
        private void SavePrinterCostGroups(List<PrinterCostGroup> printerCostGroupsOnServer, List<PrinterCostGroup> printerCostGroupsOnDb)
        {
            _logger.Info("Salvando grupos de impressoras no banco de dados.");
            var printerCostGroupsToAdd = new List<PrinterCostGroup>();
            var printerCostGroupsToUpdate = new List<PrinterCostGroup>();
            foreach (var printerCostGroupOnServer in printerCostGroupsOnServer)
            {
                _logger.DebugFormat("Buscando grupo {0}({1}) no banco de dados.", printerCostGroupOnServer.Name,
                    printerCostGroupOnServer.PrimaryKeyDC);
                // Matching is by PrimaryKeyDC, and the first local group with that key is used.
                var printerCostGroupOnDB = printerCostGroupsOnDb.FirstOrDefault(pg => pg.PrimaryKeyDC == printerCostGroupOnServer.PrimaryKeyDC);
                if (printerCostGroupOnDB == null)
                {
                    _logger.Debug("Grupo não existe no banco de dados. Adicionando grupo.");
                    printerCostGroupsToAdd.Add(printerCostGroupOnServer);
                }
                else
                {
                    _logger.Debug("Grupo já existe no banco de dados.");
                    if (!printerCostGroupOnServer.IsEqual(printerCostGroupOnDB))
                    {
                        _logger.Debug("Atualizando propriedades do grupo.");
                        // Server values are written onto the local entity, and that local instance
                        // is queued, so the update targets the existing row.
                        printerCostGroupOnServer.CopyTo(printerCostGroupOnDB);
                        printerCostGroupsToUpdate.Add(printerCostGroupOnDB);
                    }

                    // Removing the matched group also means a duplicated server key is treated as
                    // new on its second appearance and queued for add.
                    printerCostGroupsOnDb.Remove(printerCostGroupOnDB);
                }
            }

            // Bulk writes happen in the order add, update, delete inside one unit of work. An
            // empty server list leaves every local group in the delete set.
            using (var unitOfWorkWrite = _host360UnitOfWorkFactory.Create())
            {
                _logger.InfoFormat("Adicionando {0} grupos ao banco de dados.", printerCostGroupsToAdd.Count);
                unitOfWorkWrite.PrinterCostGroups.AddBulk(printerCostGroupsToAdd);

                _logger.InfoFormat("Atualizando {0} grupos no banco de dados.", printerCostGroupsToUpdate.Count);
                unitOfWorkWrite.PrinterCostGroups.UpdateBulk(printerCostGroupsToUpdate);

                _logger.InfoFormat("Removendo {0} grupos obsoletos do banco de dados.", printerCostGroupsOnDb.Count);
                unitOfWorkWrite.PrinterCostGroups.DeleteBulk(printerCostGroupsOnDb);
            }
        }

        private List<PrinterCostGroup> GetPrinterCostGroupsFromDatabase()
        {
            _logger.Info("Buscando grupos no banco de dados.");
            using (var unitOfWork = _host360UnitOfWorkFactory.Create())
            {
                return unitOfWork.PrinterCostGroups.RetrieveAll().ToList();
            }
        }

        /// <summary>
        /// Reads the CachePrinterCostGroupsControlID parameter, increments its integer value, then
        /// saves and commits it in its own unit of work.
        /// </summary>
        private void UpdatePrinterCostGroupsControlId()
        {
            using (var unitOfWork = _host360UnitOfWorkFactory.Create())
            {
                _logger.Debug("Buscando ID da sincronia de grupos de impressroas.");
                var control = unitOfWork.Parameters.Retrieve(ParameterType.CachePrinterCostGroupsControlID);

                // int.Parse throws if the stored text is not an integer, and the exception
                // propagates out of SynchronizePrinterCostGroups after the groups were already
                // saved.
                var id = int.Parse(control.ParameterValue);

                // Pre-increment stores and later logs the new value: a stored "41" becomes 42,
                // saved as "42".
                control.ParameterValue = (++id).ToString();
                unitOfWork.Parameters.Save(control);
                // Commit is what persists the new ID; without it the Save would be discarded when
                // the unit of work is disposed.
                unitOfWork.Commit();

                _logger.DebugFormat("Novo ID da sincronia de grupos de impressoras: {0}.", id);
            }
        }
    }
}
