/*
 * Synchronizes quotas, debits and printer registrations between the local databases and the 360
 * quota server through IQuotasApiService. SynchronizeQuotas reads a page size parameter, fetches
 * quotas for one balance unit type and persists only the PrinterQuota ones. Before that, it gives
 * unlimited quotas to disabled printers. It then matches incoming quotas to stored ones by the
 * printer's PrimaryKeyDC to choose update or insert. SendDebits sends stored debits in chunks and
 * deletes each chunk after its send returns. UploadUnregisteredPrinters posts printers not yet on
 * the server and writes the returned printers back. New quota IDs come from a stored last-ID
 * counter, which is advanced in memory and saved before inserts.
 */
using JalvaTec.tormeTro.Host._360.Domain.PrintersModule;
using JalvaTec.tormeTro.Host._360.Domain.QuotasModule;
using JalvaTec.tormeTro.Host._360.Domain.QuotasModule.DebitsModule;
using JalvaTec.tormeTro.Host._360.Domain.QuotasModule.QuotaBalanceModule;
using JalvaTec.tormeTro.Host._360.Domain.UnitOfWork;
using JalvaTec.tormeTro.Host.Domain.Exceptions;
using JalvaTec.tormeTro.Host.Domain.Interfaces.Repositories;
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;
using System;
using System.Collections.Generic;
using System.Linq;


namespace JalvaTec.tormeTro.Host._360.Application.Sync
{
    public class QuotasSyncService : IQuotasSyncService
    {
        #region private propeties and constructor

        /// <summary>
        /// Created in the constructor with the HttpClient log category, and shared by every method
        /// here.
        /// </summary>
        private readonly Logger _logger;
        private readonly IHostUnitOfWorkFactory _hostUnitOfWorkFactory;
        /// <summary>
        /// Supplies the units of work for quotas, printers, debits and the debit chunk parameter.
        /// The host factory is used only for the quota page size parameter.
        /// </summary>
        private readonly IHost360UnitOfWorkFactory _host360UnitOfWorkFactory;
        private readonly IQuotasApiService _quotasApiService;
        private readonly IQuotasService _quotasService;

        public QuotasSyncService(
            IHostUnitOfWorkFactory hostUnitOfWorkFactory,
            IHost360UnitOfWorkFactory host360UnitOfWorkFactory,
            IQuotasApiService quotasApiService,
            IQuotasService quotasService)
        {
            _hostUnitOfWorkFactory = hostUnitOfWorkFactory;
            _host360UnitOfWorkFactory = host360UnitOfWorkFactory;
            _quotasApiService = quotasApiService;
            _quotasService = quotasService;
            _logger = Logger.GetLogger(LogType.HttpClient);
        }

        #endregion private propeties and constructor


        #region public methods

        /// <summary>
        /// Fetches quotas of the given unit type from the server and saves the printer quotas
        /// locally. Unknown enum values throw before any database write.
        /// </summary>
        public void SynchronizeQuotas(QuotaBalanceUnitType quotaBalanceUnitType)
        {
            _logger.Info("Iniciando sincronia de cotas.");

            _logger.Info("Buscando parâmetros de configurações de sincronia no banco de dados.");
            // Throws if the parameter value is not an integer. The parsed value is passed to the
            // API as the page size for the fetch.
            var quotasChunkSize = GetQuotasSyncPageSize();

            var hostID = _quotasService.GetHostID();

            List<Quota> quotasResult;

            // Each supported unit type maps to its own API call. The default branch throws
            // InvalidEnumArgumentException, so quotasResult is assigned on every path that
            // continues.
            switch (quotaBalanceUnitType)
            {
                case QuotaBalanceUnitType.TotalPages:
                    _logger.Info("Buscando cotas por página no servidor 360.");
                    quotasResult = _quotasApiService.GetTotalPageQuotas(hostID, quotasChunkSize);
                    break;
                case QuotaBalanceUnitType.Color:
                    _logger.Info("Buscando cotas por cor no servidor 360.");
                    quotasResult = _quotasApiService.GetColorQuotas(hostID, quotasChunkSize);
                    break;
                case QuotaBalanceUnitType.Currency:
                    _logger.Info("Buscando cotas por moeda no servidor 360.");
                    quotasResult = _quotasApiService.GetCurrencyQuotas(hostID, quotasChunkSize);
                    break;
                default:
                    throw new System.ComponentModel.InvalidEnumArgumentException("quotaBalanceUnitType", (int)quotaBalanceUnitType, typeof(QuotaBalanceUnitType));
            }

            _logger.InfoFormat("Cotas encontradas no servidor: {0}.", quotasResult.Count);

            _logger.Info("Agrupando cotas por tipo.");
            // Quotas are grouped by exact runtime type. Only the group whose key is PrinterQuota
            // is saved; any other type, including subclasses of PrinterQuota, is counted in the
            // log above but skipped here.
            foreach (var quotasByType in quotasResult.GroupBy(q => q.GetType()))
            {
                if (quotasByType.Key == typeof(PrinterQuota))
                {
                    _logger.Info("Persistindo cotas por impressora.");
                    // The cast cannot fail, because every item in this group has runtime type
                    // PrinterQuota.
                    SavePrinterQuotas(quotasByType.Select(q => q).Cast<PrinterQuota>(), quotaBalanceUnitType);
                }
            }
        }

        /// <summary>
        /// Sends all locally stored debits for the given unit type in chunks of
        /// SendDebitsChunkSize, removing each chunk from the database once it has been sent.
        /// </summary>
        public void SendDebits(QuotaBalanceUnitType quotaBalanceUnitType)
        {
            _logger.Info("Iniciando envio de débitos para o Portal360.");

            _logger.Debug("Buscando HostID e SendDebitsChunkSize no banco de dados.");
            var hostID = _quotasService.GetHostID();
            var sendDebitsChunkSize = GetSendDebitsChunkSize();

            _logger.DebugFormat("HostID: {0}  SendDebitsChunkSize: {1}.", hostID, sendDebitsChunkSize);

            using (var unitOfWork = _host360UnitOfWorkFactory.Create())
            {
                try
                {
                    _logger.Info("Buscando débitos registrados no banco de dados.");
                    // Materialized into a List so that sent chunks can be removed from the front
                    // with RemoveRange.
                    var debitsResult = unitOfWork.Debits.RetrieveAll().ToList();

                    _logger.InfoFormat("Débitos para envio:{0}", debitsResult.Count);

                    // Example: 250 debits with a chunk size of 100 are sent as 100, 100 and then
                    // 50, and the loop ends when the list is empty.
                    while (debitsResult.Count > 0)
                    {
                        var debitsToSend = debitsResult.Take(sendDebitsChunkSize).ToList();
                        // Removes exactly as many items as Take returned, so the last, shorter
                        // chunk empties the list.
                        debitsResult.RemoveRange(0, debitsToSend.Count);

                        _logger.InfoFormat("Enviando pacote com {0} débitos para o servidor.", debitsToSend.Count);
                        _logger.InfoFormat("Tipo de balance configurado: {0}.", quotaBalanceUnitType.ToString());
                        _quotasApiService.SendDebits(hostID, debitsToSend, quotaBalanceUnitType);
                        _logger.Info("Envio realizado com sucesso.");

                        _logger.Info("Excluindo débitos do banco de dados.");
                        // Called only after SendDebits returns. A chunk whose send throws is not
                        // deleted, while chunks already sent before it stay deleted.
                        unitOfWork.Debits.DeleteBulk(debitsToSend);
                        _logger.Info("Exclusão realizada com sucesso.");
                    }
                }
                catch (Portal360ServerApiException e)
                {
                    // The two handled server errors end the run early: the remaining debits are
                    // neither sent nor deleted in this call, and the final success log is skipped.
                    // Any other error type propagates to the caller.
                    if (e.Type == Portal360ServerApiExceptionType.QuotaObjectTypeHasChanged)
                    {
                        _logger.Info("Tipo de objeto da cota alterado no Portal360. Débitos obsoletos não serão enviados.");
                    }
                    else if (e.Type == Portal360ServerApiExceptionType.QuotasDisabled)
                    {
                        _logger.Info("Cotas foram desativadas no Portal360. Débitos obsoletos não serão enviados.");
                    }
                    else
                    {
                        throw e;
                    }

                    return;
                }
            }

            _logger.Info("Envio de débitos para o Portal360 realizado com sucesso.");
        }

        /// <summary>
        /// Posts printers that the local database marks as not registered on the server, then
        /// stores the printers the server returns.
        /// </summary>
        public void UploadUnregisteredPrinters()
        {
            _logger.Info("Início do processo de upload de impressoras.");

            using (var unitOfWork = _host360UnitOfWorkFactory.Create())
            {
                _logger.Info("Buscando impressoras não existentes no servidor 360 no banco de dados.");
                var printersToUpload = unitOfWork.Printers.RetrieveAllPrintersUnregisteredOnDC().ToList();

                _logger.InfoFormat("Impressoras pendentes para cadastro: {0}.", printersToUpload.Count);

                _logger.Info("Realizando chamada de cadastro no servidor 360.");

                // The call is made even when the list is empty, and its result decides whether
                // anything is written back.
                var printersResponse = _quotasApiService.SendUnsynchronizedPrinters(printersToUpload);

                // Local printers are updated only when the server returns at least one printer.
                if (printersResponse.Count > 0)
                {
                    _logger.InfoFormat("Impressoras a serem atualizadas: {0}.", printersResponse.Count);

                    unitOfWork.Printers.UpdateBulk(printersResponse);

                    _logger.Info("Impressoras atualizadas com sucesso no banco de dados.");
                }
            }

            _logger.Info("Fim do processo de upload de impressoras.");
        }

        #endregion public methods


        #region private methods

        /// <summary>
        /// Inserts or updates local printer quotas from the server's list. It runs after disabled
        /// printers have been given unlimited quotas.
        /// </summary>
        private void SavePrinterQuotas(IEnumerable<PrinterQuota> quotasToSave, QuotaBalanceUnitType quotaBalanceUnitType)
        {
            // Runs in its own unit of work before this one opens. Quotas it inserted therefore
            // appear in the stored quotas read below, and the ID counter read below already
            // includes the IDs it used.
            SetUnlimitedQuotasToDisabledPrinters(quotaBalanceUnitType);

            _logger.Info("Iniciando processo de persistência das cotas.");

            using (var unitOfWork = _host360UnitOfWorkFactory.Create())
            {
                _logger.Debug("Conexão com o banco de dados instanciada com sucesso.");

                var quotasToUpdate = new List<PrinterQuota>();
                var quotasToInsert = new List<PrinterQuota>();

                _logger.Info("Buscando cotas no banco de dados.");
                // Not materialized. The Count() call and each FirstOrDefault in the loop enumerate
                // the query result again, and every stored quota must be a PrinterQuota or the
                // cast throws.
                var quotasResult = unitOfWork.Quotas.RetrieveAll().Cast<PrinterQuota>();
                _logger.InfoFormat("Quantidade de cotas encontradas: {0}.", quotasResult.Count());

                _logger.Info("Buscando parâmetro de controle de ID no banco de dados.");
                // Starting point for new quota IDs. The value is incremented once per inserted
                // quota and saved only if something is inserted.
                var quotaID = unitOfWork.Quotas.GetLastQuotaID();

                foreach (var quotaToSave in quotasToSave)
                {
                    _logger.Info("Buscando cota pelo ID da impressora do 360.");
                    // A stored quota counts as the same as an incoming one when their printers
                    // share PrimaryKeyDC. The first such match is used.
                    var quotaResult = quotasResult.FirstOrDefault(q => q.Printer.PrimaryKeyDC == quotaToSave.Printer.PrimaryKeyDC);


                    if (quotaResult != null)
                    {
                        _logger.Info("Cota encontrada, atualizando atributos e adicionando na lista de update do banco de dados.");
                        // The server's values are copied onto the stored entity, so the update
                        // keeps the local identity of the row.
                        quotaToSave.CopyTo(quotaResult);
                        quotasToUpdate.Add(quotaResult);
                    }
                    else
                    {
                        _logger.Info("Cota não encontrada, buscando impressora no banco de dados.");

                        // A new quota needs a local printer with the same PrimaryKeyDC. Without
                        // one the quota is skipped, and nothing is recorded for a later retry
                        // beyond the log line.
                        var printerResult = unitOfWork.Printers.RetrieveByPrimaryKeyDC(quotaToSave.Printer.PrimaryKeyDC);

                        if (printerResult != null)
                        {
                            _logger.Info("Impressora encontrada, adicionando a cota na lista de insersão do banco de dados.");

                            // Replaces the server-side printer reference with the local entity
                            // before insert.
                            quotaToSave.Printer = printerResult;
                            // Example: if the last ID is 40 and three quotas are inserted, they
                            // get IDs 41, 42 and 43, and 43 is saved as the new last ID.
                            quotaToSave.QuotaID = ++quotaID;
                            quotasToInsert.Add(quotaToSave);
                        }
                        else
                        {
                            _logger.Info("Impressora não encontrada, a cota será inserida na próxima sincronia.");
                        }
                    }
                }

                _logger.InfoFormat("Quantidade de cotas para adicionar: {0}.", quotasToInsert.Count);
                if (quotasToInsert.Any())
                {
                    _logger.Info("Atualizando parâmetro de controle de ID no banco de dados.");
                    // The counter is saved and committed before AddBulk, so the advanced ID value
                    // is committed before the insert runs.
                    unitOfWork.Quotas.SetLastQuotaID(quotaID);
                    unitOfWork.Commit();

                    _logger.Info("Adicionando cotas no banco de dados.");
                    unitOfWork.Quotas.AddBulk(quotasToInsert);
                }

                _logger.InfoFormat("Quantidade de cotas para atualizar: {0}.", quotasToUpdate.Count);
                if (quotasToUpdate.Any())
                {
                    _logger.Info("Atualizando cotas no banco de dados.");
                    // Runs whether or not any inserts happened, and uses the entities already
                    // changed by CopyTo.
                    unitOfWork.Quotas.UpdateBulk(quotasToUpdate);
                }
            }
        }

        /// <summary>
        /// Makes sure every disabled printer has an unlimited quota of the given unit type. It
        /// inserts one where none exists and flips existing limited quotas to unlimited.
        /// </summary>
        private void SetUnlimitedQuotasToDisabledPrinters(QuotaBalanceUnitType quotaBalanceUnitType)
        {
            _logger.Info("Atualizando impressoras desabilitadas para cotas ilimitadas.");

            using (var unitOfWork = _host360UnitOfWorkFactory.Create())
            {
                _logger.Debug("Conexão com o banco de dados instanciada com sucesso.");

                var quotasToUpdate = new List<PrinterQuota>();
                var quotasToInsert = new List<PrinterQuota>();

                _logger.Info("Buscando parâmetro de controle de ID no banco de dados.");
                // Same last-ID counter used by SavePrinterQuotas, advanced here for each new
                // unlimited quota.
                var quotaID = unitOfWork.Quotas.GetLastQuotaID();

                _logger.Info("Buscando impressoras desabilitadas no banco de dados.");
                var disabledPrinters = unitOfWork.Printers.RetrieveDisabledPrinters().ToList();
                _logger.InfoFormat("Quantidade de impressoras encontradas: {0}.", disabledPrinters.Count());

                foreach (var printer in disabledPrinters)
                {
                    _logger.DebugFormat("Buscando cota de impressora \"{0}\" desabilitada no banco de dados", printer.PrinterID);
                    // One lookup per disabled printer by its local PrinterID.
                    var quota = unitOfWork.Quotas.RetrieveByPrinterID(printer.PrinterID);

                    if (quota == null)
                    {
                        _logger.Debug("Impressora não possui cota. Adicionando cota ilimitada para impressora.");
                        // The balance instance is built from the requested unit type, so the new
                        // quota matches the kind being synchronized.
                        quota = new PrinterQuota(QuotaBalance.GetInstance(quotaBalanceUnitType), printer);
                        quota.Unlimited = true;
                        quota.QuotaID = ++quotaID;
                        quotasToInsert.Add(quota);
                    }
                    else if (!quota.Unlimited)
                    {
                        // Quotas that are already unlimited are left unchanged and not added to
                        // the update list.
                        _logger.Debug("Atualizando cota ilimitada para impressora.");
                        quota.Unlimited = true;
                        quotasToUpdate.Add(quota);
                    }
                }

                _logger.InfoFormat("Quantidade de cotas para adicionar: {0}.", quotasToInsert.Count);
                if (quotasToInsert.Any())
                {
                    _logger.Info("Atualizando parâmetro de controle de ID no banco de dados.");
                    // As in SavePrinterQuotas, the advanced ID is committed before the new quotas
                    // are added.
                    unitOfWork.Quotas.SetLastQuotaID(quotaID);
                    unitOfWork.Commit();

                    _logger.Info("Adicionando cotas no banco de dados.");
                    unitOfWork.Quotas.AddBulk(quotasToInsert);
                }

                _logger.InfoFormat("Quantidade de cotas para atualizar: {0}.", quotasToUpdate.Count);
                if (quotasToUpdate.Any())
                {
                    _logger.Info("Atualizando cotas no banco de dados.");
                    unitOfWork.Quotas.UpdateBulk(quotasToUpdate);
                }
            }

            _logger.Info("Impressoras desabilitadas atualizadas com sucesso.");
        }

        /// <summary>
        /// Reads the quota sync page size from the host parameters through the host unit of work
        /// factory. int.Parse throws if the stored value is not an integer.
        /// </summary>
        private int GetQuotasSyncPageSize()
        {
            _logger.Debug("Buscando tamanho da página da chamada de sincronia de cotas no banco de dados.");
            var quotasChunkSize = 0;
            using (var unitOfWork = _hostUnitOfWorkFactory.Create())
            {
                _logger.Debug("Conexão com o banco de dados instanciada com sucesso.");
                quotasChunkSize = int.Parse(unitOfWork.Parameters.Retrieve(JalvaTec.tormeTro.Host.Domain.ParametersModule.ParameterType._360QuotasSyncPageSize).ParameterValue);
                _logger.DebugFormat("Tamanho da página: {0}.", quotasChunkSize);
            }

            return quotasChunkSize;
        }

        /// <summary>
        /// Reads the number of debits per send call from the 360 parameters. int.Parse throws if
        /// the value is not an integer.
        /// </summary>
        private int GetSendDebitsChunkSize()
        {
            _logger.Debug("Buscando quantidade de débitos por chamada para envio ao Portal360.");
            var sendDebitsChunkSize = 0;
            using (var unitOfWork = _host360UnitOfWorkFactory.Create())
            {
                _logger.Debug("Conexão com o banco de dados instanciada com sucesso.");
                sendDebitsChunkSize = int.Parse(unitOfWork.Parameters.Retrieve(Domain.ParametersModule.ParameterType.SendDebitsChunkSize).ParameterValue);
                _logger.DebugFormat("Quantidade de débitos por chamada: {0}.", sendDebitsChunkSize);
            }

            return sendDebitsChunkSize;
        }

        #endregion private methods
    }
}
