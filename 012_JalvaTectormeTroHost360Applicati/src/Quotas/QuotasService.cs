/*
 * Manages printer quotas and the host identifier in the local database, and cancels debits either
 * locally or through the remote quotas API. QuotasService reads, creates and saves quotas; a
 * ConsolidatedPrinter is resolved to its MainPrinter, so quota reads and defaults for it use the
 * main printer's quota. GetHostID keeps the host ID in a parameter row and fetches it from the API
 * by strong name while that row still holds "0". QuotaTransactionService.CancelDebit refunds a
 * debit that is stored locally. Otherwise it asks the API to cancel the debit and copies the
 * returned balance into the local quota.
 */
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;
using JalvaTec.tormeTro.Host.Infra.Framework.EnvironmentSettings;
using JalvaTec.tormeTro.Host._360.Domain.UnitOfWork;
using JalvaTec.tormeTro.Host._360.Domain.ParametersModule;
using JalvaTec.tormeTro.Host._360.Domain.PrintersModule;
using JalvaTec.tormeTro.Host._360.Domain.QuotasModule;
using JalvaTec.tormeTro.Host._360.Domain.QuotasModule.DebitsModule;
using JalvaTec.tormeTro.Host._360.Domain.QuotasModule.QuotaBalanceModule;

namespace JalvaTec.tormeTro.Host._360.Application.Quotas
{

    #region QuotasService

    public class QuotasService : IQuotasService
    {

        private readonly IHost360UnitOfWorkFactory _host360UnitOfWorkFactory;
        private readonly IQuotasApiService _quotasApiService;
        private readonly Logger _logger;

        public QuotasService(IHost360UnitOfWorkFactory host360UnitOfWorkFactory, IQuotasApiService quotasApiService)
        {
            _host360UnitOfWorkFactory = host360UnitOfWorkFactory;
            _quotasApiService = quotasApiService;
            _logger = Logger.GetLogger(LogType.Host);
        }

        /// <summary>
        /// A consolidated printer is looked up by its main printer's ID, and any other printer by
        /// its own ID.
        /// </summary>
        public PrinterQuota GetPrinterQuota(Printer printer)
        {

            using (IHost360UnitOfWork host360UnitOfWork = _host360UnitOfWorkFactory.Create())
            {
                if (printer is ConsolidatedPrinter)
                {
                    return host360UnitOfWork.Quotas.RetrieveByPrinterID(((ConsolidatedPrinter)printer).MainPrinter.PrinterID);
                }
                return host360UnitOfWork.Quotas.RetrieveByPrinterID(printer.PrinterID);
            }

        }

        /// <summary>
        /// Builds the quota in memory only, with the corporate default balance; nothing is written
        /// until SavePrinterQuota is called.
        /// </summary>
        public PrinterQuota GetDefaultPrinterQuota(Printer printer, JalvaTec.tormeTro.Host._360.Domain.SettingsModule.QuotasSettings quotasSettings)
        {
            if (printer is ConsolidatedPrinter)
            {
                return new PrinterQuota(quotasSettings.CorporativeDefaultBalance, ((ConsolidatedPrinter)printer).MainPrinter);
            }
            return new PrinterQuota(quotasSettings.CorporativeDefaultBalance, printer);
        }

        public void SavePrinterQuota(PrinterQuota printerQuota)
        {

            using (IHost360UnitOfWork host360UnitOfWork = _host360UnitOfWorkFactory.Create())
            {

                // A positive QuotaID means the quota already exists: the stored quota is loaded
                // and overwritten via CopyTo. Zero or a negative value takes the insert path.
                if (printerQuota.QuotaID > 0)
                {
                    PrinterQuota quotaFound = host360UnitOfWork.Quotas.Retrieve(printerQuota.QuotaID) as PrinterQuota;
                    printerQuota.CopyTo(quotaFound);
                    host360UnitOfWork.Quotas.Update(quotaFound);
                }
                else
                {
                    // Replaces the printer reference with the printer loaded in this unit of work,
                    // keyed by the incoming printer's ID.
                    printerQuota.Printer = host360UnitOfWork.Printers.Retrieve(printerQuota.Printer.PrinterID);
                    // New IDs come from a stored counter. Example: last ID 41 gives the new quota
                    // 42, and the counter is set to 42. The read, the add and the counter write
                    // all share one unit of work and one Commit.
                    int quotaId = host360UnitOfWork.Quotas.GetLastQuotaID();
                    printerQuota.QuotaID = ++quotaId;
                    host360UnitOfWork.Quotas.Add(printerQuota);
                    host360UnitOfWork.Quotas.SetLastQuotaID(quotaId);
                }

                // Commits either the update, or the insert together with the counter.
                host360UnitOfWork.Commit();

            }

        }

        /// <summary>
        /// Returns 0 without opening the database when the host is marked offline.
        /// </summary>
        public int GetHostID()
        {

            _logger.Info("Iniciando busca do HostID.");

            // Verifica se o host é offline
            _logger.Info("Verificando no registro se o host é offline.");
            if (Settings.IsHostOffline)
            {
                _logger.Info("Host é offline retornando HostID 0.");
                return 0;
            }

            _logger.Info("Host não é offline realizando a busca no banco de dados.");
            using (IHost360UnitOfWork host360UnitOfWork = _host360UnitOfWorkFactory.Create())
            {

                _logger.Debug("Conexão com o banco de dados instanciada com sucesso.");

                _logger.Info("Buscando parametro HostID no banco de dados.");
                Parameter hostIDParameterValue = host360UnitOfWork.Parameters.Retrieve(ParameterType.HostID);
                // A stored "0" means no host ID has been fetched yet. Any other value is parsed as
                // the ID, and Convert.ToInt32 throws FormatException if that value is not numeric.
                if (hostIDParameterValue.ParameterValue.Equals("0", System.StringComparison.InvariantCultureIgnoreCase))
                {

                    _logger.Info("Parametro não encontrado, buscando StrongName.");
                    string strongName = EnvironmentUtils.GetStrongName();

                    _logger.Info("Buscando HostID no servidor 360.");
                    // Only this branch calls the API, and it stores the result so later calls read
                    // it from the database. If the API returns 0, "0" is stored and the next call
                    // asks the API again.
                    int hostID = _quotasApiService.GetHostID(strongName);
                    _logger.DebugFormat("HostID: {0}.", hostID);

                    _logger.Info("Atualizando parâmetro do HostID no banco de dados.");
                    hostIDParameterValue.ParameterValue = hostID.ToString();
                    host360UnitOfWork.Parameters.Save(hostIDParameterValue);

                    host360UnitOfWork.Commit();

                    return hostID;

                }
                else
                {

                    _logger.Info("Retornando parâmetro do HostID no banco de dados.");
                    return System.Convert.ToInt32(hostIDParameterValue.ParameterValue);

                }

            }

        }

        public void ClearQuotaData()
        {

            using (IHost360UnitOfWork host360UnitOfWork = _host360UnitOfWorkFactory.Create())
            {
                host360UnitOfWork.Quotas.DeleteAll();
                host360UnitOfWork.Debits.DeleteAll();
            }

        }

    }

    #endregion

    #region QuotaTransactionService

    public class QuotaTransactionService : IQuotaTransactionService
    {

        private readonly IHost360UnitOfWorkFactory _host360UnitOfWorkFactory;
        private readonly IQuotasService _quotasService;
        private readonly IQuotasApiService _quotasApiService;
        private readonly IDebitService _debitService;
        private readonly Logger _logger;

        public QuotaTransactionService(IHost360UnitOfWorkFactory host360UnitOfWorkFactory, IQuotasService quotasService, IQuotasApiService quotasApiService,
                                        IDebitService debitService)
        {
            _host360UnitOfWorkFactory = host360UnitOfWorkFactory;
            _quotasService = quotasService;
            _quotasApiService = quotasApiService;
            _debitService = debitService;
            _logger = Logger.GetLogger(LogType.Host);
        }

        /// <summary>
        /// Resolves the transaction to a local debit and then takes one of two paths; either way,
        /// the quota change is committed once at the end.
        /// </summary>
        public void CancelDebit(long quotaTransactionID, DebitJob debitJob, QuotaBalanceUnitType quotaBalanceUnitType)
        {

            _logger.Info("Iniciando cancelamento de débito.");
            using (IHost360UnitOfWork host360UnitOfWork = _host360UnitOfWorkFactory.Create())
            {

                _logger.Debug("Conexão com o banco de dados instanciada com sucesso.");

                _logger.Info("Buscando débito no banco de dados.");
                // The debit service maps the transaction ID to a debit ID, which the repository
                // then loads; a null debit selects the remote path.
                long debitID = _debitService.GetDebitID(quotaTransactionID);
                Debit debit = host360UnitOfWork.Debits.Retrieve(debitID);

                //Verifica se o débito existe no banco local, caso contrário
                //deve fazer a chamada no web service para efetuar o cancelamento
                if (debit != null)
                {

                    _logger.Info("Débito encontrado no banco de dados, buscando quota da impressora.");
                    // The refund goes to the quota of the debit's printer, and the debit deletion
                    // and quota update share the final commit.
                    PrinterQuota printerQuota = host360UnitOfWork.Quotas.RetrieveByPrinterID(debit.Printer.PrinterID);

                    _logger.Info("Estornando quota da impressora.");
                    printerQuota.Balance.Refund(debit);

                    _logger.Info("Removendo débito do banco de dados.");
                    host360UnitOfWork.Debits.Delete(debit);

                    _logger.Info("Atualizando quota no banco de dados.");
                    host360UnitOfWork.Quotas.Update(printerQuota);

                }
                else
                {

                    _logger.Info("Débito não encontrado no banco de dados, realizando chamada para cancelar no portal360.");
                    // The API returns the updated quota, and its printer is matched locally by
                    // PrimaryKeyDC rather than by PrinterID.
                    PrinterQuota printerQuota = (PrinterQuota)_quotasApiService.CancelDebit(quotaTransactionID, debitJob, quotaBalanceUnitType);

                    _logger.Info("Buscando impressora no banco de dados.");
                    Printer printer = host360UnitOfWork.Printers.RetrieveByPrimaryKeyDC(printerQuota.Printer.PrimaryKeyDC);

                    _logger.Info("Buscando quota da impressora no banco de dados.");
                    PrinterQuota printerFoundQuota = host360UnitOfWork.Quotas.RetrieveByPrinterID(printer.PrinterID);

                    // Only the balance is copied from the API's quota onto the stored quota; its
                    // other stored fields stay as they are.
                    printerQuota.Balance.CopyTo(printerFoundQuota.Balance);

                    _logger.Info("Atualizando quota da impressora no banco de dados.");
                    host360UnitOfWork.Quotas.Update(printerFoundQuota);

                }

                host360UnitOfWork.Commit();

            }
            _logger.Info("Cancelamento de débito realizado com sucesso.");

        }

    }

    #endregion

}
