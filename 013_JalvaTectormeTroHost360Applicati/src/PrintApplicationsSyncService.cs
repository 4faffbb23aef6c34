/*
 * Mirrors the print applications list from the 360 portal into the local database. The service
 * fetches the server list with an identity token, loads every local record, and matches the two by
 * PrimaryKeyDC. Server items with no local match are inserted. Matched items that differ have the
 * server values copied onto the local entity. Local records never matched are deleted. Progress
 * goes both to a database-category logger in Portuguese and to the agent SDK in English.
 */
using System.Collections.Generic;
using System.Linq;
using JalvaTec.tormeTro.Host._360.Domain.IdentityModule;
using JalvaTec.tormeTro.Host._360.Domain.JobsModule;
using JalvaTec.tormeTro.Host._360.Domain.ServerSyncModule;
using JalvaTec.tormeTro.Host._360.Domain.UnitOfWork;
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;
using tormeTro.Host.Antares.Application.Interfaces;

namespace JalvaTec.tormeTro.Host._360.Application.Sync
{
    public class PrintApplicationsSyncService : IPrintApplicationsSyncService
    {
        private readonly IHost360UnitOfWorkFactory _host360UnitOfWorkFactory;
        private readonly IPrintApplicationsApiService _printApplicationsApiService;
        private readonly IIdentityService _identityService;
        private readonly IAgentsSdkManager _agentSdkManager;
        /// <summary>
        /// Obtained with LogType.Database, so the detailed per-item Portuguese messages go to that
        /// log category, while the agent SDK only receives summary English messages.
        /// </summary>
        private readonly Logger _logger;

        public PrintApplicationsSyncService(IHost360UnitOfWorkFactory host360UnitOfWorkFactory, IPrintApplicationsApiService printApplicationsApiService, IIdentityService identityService, IAgentsSdkManager agentSdkManager)
        {
            _host360UnitOfWorkFactory = host360UnitOfWorkFactory;
            _printApplicationsApiService = printApplicationsApiService;
            _identityService = identityService;
            _agentSdkManager = agentSdkManager;
            _logger = Logger.GetLogger(LogType.Database);
        }

        /// <summary>
        /// Records PrintApplications as the current step on syncInfo before delegating, so whoever
        /// tracks the execution sees which phase is running if the sync throws.
        /// </summary>
        public void SynchronizePrintApplications(_360SyncExecutionInfo syncInfo)
        {
            syncInfo.ChangeCurrentStep(_360SyncStep.PrintApplications);
            SynchronizePrintApplications();
        }

        public void SynchronizePrintApplications()
        {
            _agentSdkManager.LogInformation("Starting sync of print applications with the portal 360.");

            _logger.Info("Iniciando sincronia de aplicativos de impressão com o portal 360.");
            _logger.Info("Buscando aplicativos de impressão no portal 360.");

            // A single token is fetched per run and used for the one server request.
            var token = _identityService.GetToken();
            var printApplicationsOnServer = _printApplicationsApiService.GetPrintApplications(token);
            _logger.InfoFormat("Aplicativos de impressão encontrados no servidor: {0}.", printApplicationsOnServer.Count);
            _agentSdkManager.LogInformation($"Print applications found on the server: {printApplicationsOnServer.Count}.");

            _logger.Info("Buscando aplicativos de impressão no banco de dados.");
            var unitOfWorkRead = _host360UnitOfWorkFactory.Create();
            // Materialised into a List so matched entries can be removed during the loop, leaving
            // only unmatched local records behind.
            var printApplicationsOnDb = unitOfWorkRead.PrintApplications.RetrieveAll().ToList();
            _logger.InfoFormat("Quantidade de aplicativos de impressão encontrados no banco de dados: {0}.", printApplicationsOnDb.Count);

            var applicationsToAdd = new List<PrintApplication>();
            var applicationsToUpdate = new List<PrintApplication>();
            foreach (var printApplicationOnServer in printApplicationsOnServer)
            {
                _logger.InfoFormat("Buscando aplicativo de impressão {0}({1}) no banco de dados.", printApplicationOnServer.Name, printApplicationOnServer.PrimaryKeyDC);
                // Find returns the first local record with the same PrimaryKeyDC, so keys are
                // expected to identify one record per side.
                var printApplicationOnDB = printApplicationsOnDb.Find(p => p.PrimaryKeyDC == printApplicationOnServer.PrimaryKeyDC);
                if (printApplicationOnDB == null)
                {
                    _logger.Info("Aplicativo de impressão não encontrado. Adicionando no banco de dados.");
                    applicationsToAdd.Add(printApplicationOnServer);
                }
                else
                {
                    _logger.Info("Aplicativo de impressão encontrado.");

                    if (!printApplicationOnDB.IsEqual(printApplicationOnServer))
                    {
                        _logger.Info("Atualizando aplicativo de impressão no banco de dados.");
                        // The values go onto the database entity, and that entity, not the server
                        // object, is queued for update, so the persisted row keeps its local
                        // identity.
                        printApplicationOnServer.CopyTo(printApplicationOnDB);
                        applicationsToUpdate.Add(printApplicationOnDB);
                    }

                    // Removing matched records turns the list into the delete set: with local
                    // A,B,C and server A,D, D is added, A is updated only if it differs, and B,C
                    // stay to be deleted. If the server sends the same key twice, the second copy
                    // no longer finds the removed record and is queued for add.
                    printApplicationsOnDb.Remove(printApplicationOnDB);
                }
            }

            // Writes use a separate unit of work from the read, applied in the order add, update,
            // delete.
            using (var unitOfWorkWrite = _host360UnitOfWorkFactory.Create())
            {
                _logger.InfoFormat("Quantidade de aplicativos de impressão para adicionar: {0}.", applicationsToAdd.Count);
                unitOfWorkWrite.PrintApplications.AddBulk(applicationsToAdd);

                _logger.InfoFormat("Quantidade de aplicativos de impressão para atualizar: {0}.", applicationsToUpdate.Count);
                unitOfWorkWrite.PrintApplications.UpdateBulk(applicationsToUpdate);

                _logger.InfoFormat("Quantidade de aplicativos de impressão para remover: {0}.", printApplicationsOnDb.Count);
                // If the server returns an empty list, nothing is removed during the loop, so
                // every local print application is deleted here.
                unitOfWorkWrite.PrintApplications.DeleteBulk(printApplicationsOnDb);

            }
            _agentSdkManager.LogInformation("Sync process of printing applications performed successfully.");
            _logger.Info("Processo de sincronia de aplicativos de impressão realizado com sucesso.");
        }
    }
}
