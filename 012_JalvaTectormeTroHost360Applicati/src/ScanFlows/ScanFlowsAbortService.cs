/*
 * Marks scan-flow batches left in Sending as Failure. The work runs once, inside the constructor.
 */
using System;
using System.Linq;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowBatchModule;
using JalvaTec.tormeTro.Host._360.Domain.UnitOfWork;
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;

namespace JalvaTec.tormeTro.Host._360.Application.ScanFlows
{
    public class ScanFlowsAbortService
    {
        private readonly IHost360UnitOfWorkFactory _host360UnitOfWorkFactory;
        private readonly Infra.Framework.Logger.Logger _logger;

        public ScanFlowsAbortService(IHost360UnitOfWorkFactory host360UnitOfWorkFactory)
        {
            _host360UnitOfWorkFactory = host360UnitOfWorkFactory;
            _logger = Infra.Framework.Logger.Logger.GetLogger();
            // The abort runs during construction, so creating an instance is what performs it;
            // each new instance repeats it.
            AbortUnsentBatches();
        }

        /// <summary>
        /// Any batch still marked Sending at startup cannot still be in progress, so it is marked
        /// Failure. Errors are logged and swallowed so startup continues.
        /// </summary>
        private void AbortUnsentBatches()
        {
            try
            {
                // The using block disposes the unit of work even when the retrieve or the update
                // throws.
                using (var unitOfWork = _host360UnitOfWorkFactory.Create())
                {
                    var scanFlowBatches = unitOfWork.ScanFlowBatches.RetrieveWithSendingStatus().ToList();

                    _logger.Info("Atribuindo status de falha para os arquivos que ficaram no status de enviando ao reiniciar a API.");

                    // The status changes exist only in memory until UpdateBulk saves all of them
                    // in one call. When no batch is in Sending, an empty list is passed.
                    foreach (var scanFlowBatch in scanFlowBatches)
                    {
                        scanFlowBatch.Status = ScanFlowBatchStatus.Failure;
                        scanFlowBatch.FailureDescription = "Service has stopped unexpectedly during sending process.";
                    }

                    unitOfWork.ScanFlowBatches.UpdateBulk(scanFlowBatches);
                }
            }
            catch (Exception e)
            {
                _logger.Error($"Falha ao atribuir o status de falha para os arquivos que ficaram no status de enviando ao reiniciar a API. Exceção: {e}");
            }

        }
    }
}
