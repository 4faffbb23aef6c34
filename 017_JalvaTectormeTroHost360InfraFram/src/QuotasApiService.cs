/*
 * Wraps the quota and host endpoints of the remote portal: it looks up the host ID, fetches quota
 * balances, registers local printers, and posts or updates print debits. Fetching runs through
 * GetQuotas, which turns every returned PrinterBalanceModel into a PrinterQuota whose balance type
 * is chosen by the QuotaBalanceUnitType the caller passes. Sending debits picks one of three
 * command builders by the same unit type, and each builder asks IDebitService for the transaction
 * ID of every debit. Debit commands carry the printer's PrimaryKeyDC, the same key that
 * SendUnsynchronizedPrinters writes onto local printers from the server's reply.
 */
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;
using JalvaTec.tormeTro.Host._360.Domain.PrintersModule;
using JalvaTec.tormeTro.Host._360.Domain.QuotasModule;
using JalvaTec.tormeTro.Host._360.Domain.QuotasModule.DebitsModule;
using JalvaTec.tormeTro.Host._360.Domain.QuotasModule.QuotaBalanceModule;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.Models;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.Models.Commands;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace JalvaTec.tormeTro.Host._360.Infra.Framework._360ApiHelper
{
    public class QuotasApiService : IQuotasApiService
    {
        private readonly QuotasApi _quotasApi;
        private readonly HostsApi _hostsApi;
        private readonly IDebitService _debitService;
        private readonly Logger _logger;

        public QuotasApiService(QuotasApi quotasApi, HostsApi hostsApi, IDebitService debitService)
        {
            this._quotasApi = quotasApi;
            this._hostsApi = hostsApi;
            this._debitService = debitService;
            this._logger = Logger.GetLogger(LogType.Communication);
        }

        /// <summary>
        /// Each call builds a new GetHostIDCommand and asks HostsApi again, since nothing is cached
        /// here.
        /// </summary>
        public int GetHostID(string strongName)
        {
            this._logger.Debug("Buscando hostID no Portal360.");

            var command = new GetHostIDCommand
            {
                StrongName = strongName,
            };

            return this._hostsApi.GetHostID(command);
        }

        /// <summary>
        /// The three public quota getters differ only in the unit type they pass to GetQuotas,
        /// which decides which balance fields are read. The same balances request is made in each
        /// case, with pageSize defaulting to 500.
        /// </summary>
        public List<Quota> GetTotalPageQuotas(int hostID, int pageSize = 500)
        {
            this._logger.Debug("Iniciando busca de cotas por página no Portal360.");

            return this.GetQuotas(QuotaBalanceUnitType.TotalPages, hostID, pageSize);
        }

        public List<Quota> GetColorQuotas(int hostID, int pageSize = 500)
        {
            this._logger.Debug("Iniciando busca de cotas por cor no Portal360.");

            return this.GetQuotas(QuotaBalanceUnitType.Color, hostID, pageSize);
        }

        public List<Quota> GetCurrencyQuotas(int hostID, int pageSize = 500)
        {
            this._logger.Debug("Iniciando busca de cotas por moeda no Portal360.");

            return this.GetQuotas(QuotaBalanceUnitType.Currency, hostID, pageSize);
        }

        /// <summary>
        /// Sends the job's current mono, color, currency and total counts as an UpdateDebitCommand
        /// keyed by the transaction ID. It then turns the first balance the server returns into a
        /// PrinterQuota of the given unit type. The reply must hold at least one balance, because
        /// First throws InvalidOperationException on an empty list. Any further entries are only
        /// counted in the log.
        /// </summary>
        public Quota CancelDebit(long quotaTransactionID, DebitJob debitJob, QuotaBalanceUnitType quotaBalanceUnitType)
        {
            this._logger.DebugFormat("Realizando chamada UpdateDebit para o quotaTransactionID: {0} no Portal360.", quotaTransactionID);
            this._logger.DebugFormat("Propriedades do job atualizadas: MonoPages: {0}\tColorPages: {1}\tCurrencyValue: {2}", debitJob.MonoPages, debitJob.ColorPages, debitJob.CurrencyValue);
            this._logger.DebugFormat("Tipo de cota no sistema: {0}", quotaBalanceUnitType.ToString());

            var command = new UpdateDebitCommand
            {
                QuotaPrinterDebitHostID = quotaTransactionID,
                MoneyValue = debitJob.CurrencyValue,
                PagesColor = debitJob.ColorPages,
                PagesMono = debitJob.MonoPages,
                TotalPages = debitJob.TotalPages,
            };

            var balanceModels = this._quotasApi.UpdateDebit(command);

            this._logger.DebugFormat("Quantidade de balances retornados do servidor: {0}", balanceModels.Count);

            return this.ParsePrinterQuota(balanceModels.First(), quotaBalanceUnitType);
        }

        /// <summary>
        /// Builds all commands first and then posts them in one SendDebits call, so an unknown unit
        /// type throws before anything is sent. With an empty debit list, an empty command list is
        /// still posted.
        /// </summary>
        public void SendDebits(int hostID, List<Debit> debits, QuotaBalanceUnitType quotaBalanceUnitType)
        {
            switch (quotaBalanceUnitType)
            {
                case QuotaBalanceUnitType.TotalPages:
                    this._quotasApi.SendDebits(this.GetTotalPagesDebitCommands(hostID, debits));
                    break;
                case QuotaBalanceUnitType.Color:
                    this._quotasApi.SendDebits(this.GetColorDebitCommands(hostID, debits));
                    break;
                case QuotaBalanceUnitType.Currency:
                    this._quotasApi.SendDebits(this.GetCurrencyDebitCommands(hostID, debits));
                    break;
                default:
                    throw new InvalidEnumArgumentException(nameof(quotaBalanceUnitType), (int)quotaBalanceUnitType, typeof(QuotaBalanceUnitType));
            }
        }

        /// <summary>
        /// Registers the local printers on the server and returns those that the reply can be
        /// matched back to, with PrimaryKeyDC set to the server's PrinterId. The returned Printer
        /// objects are the same instances found in the input list, so the caller's list sees the
        /// new keys too. An empty input makes no server call and returns an empty list.
        /// </summary>
        public List<Printer> SendUnsynchronizedPrinters(List<Printer> unsynchronizedPrinters)
        {
            this._logger.Debug("Iniciando chamada de cadastro de impressoras no Portal360.");
            this._logger.Debug("Criando comando de cadastro.");

            var createPrinterCommands = new List<CreatePrinterCommand>();

            foreach (var unsyncPrinter in unsynchronizedPrinters)
            {
                var addPrinterCommand = this.GetAddPrinterCommand(unsyncPrinter);
                createPrinterCommands.Add(addPrinterCommand);
            }

            var printersToUpdate = new List<Printer>();

            if (createPrinterCommands.Count > 0)
            {
                this._logger.Debug("Realizando chamada para o data center.");

                var registeredPrinterModels = _quotasApi.SendUnsynchronizedPrinters(createPrinterCommands);

                this._logger.DebugFormat("Chamada realizada com sucesso. Retorno de {0} impressoras registradas.", registeredPrinterModels.Count);

                foreach (var registeredPrinterModel in registeredPrinterModels)
                {
                    this._logger.DebugFormat("Buscando impressora. PK-DC: {0} SerialNumber: {1} MacAddress: {2}.",
                        registeredPrinterModel.PrinterId,
                        registeredPrinterModel.SerialNumber,
                        registeredPrinterModel.AddressMac);

                    Printer impressora = null;

                    // Primeiro, busca a impressora pelo serial number.
                    if (!String.IsNullOrWhiteSpace(registeredPrinterModel.SerialNumber))
                    {
                        // Matching is case-insensitive under the invariant culture. Find returns
                        // the first local printer that matches, so if two printers share a serial
                        // number only the first one gets the key.
                        impressora = unsynchronizedPrinters.Find(
                            p => String.Equals(p.SerialNumber, registeredPrinterModel.SerialNumber, StringComparison.InvariantCultureIgnoreCase));
                    }

                    // Se não encontrado, busca agora pelo endereço MAC.
                    if (impressora == null && !String.IsNullOrWhiteSpace(registeredPrinterModel.AddressMac))
                    {
                        // MAC is the fallback when the reply has no serial number or no local
                        // printer has that serial. A reply whose serial and MAC are both blank, or
                        // that matches nothing, falls to the else branch and is only logged.
                        impressora = unsynchronizedPrinters.Find(
                            p => String.Equals(p.MacAddress, registeredPrinterModel.AddressMac, StringComparison.InvariantCultureIgnoreCase));
                    }

                    if (impressora != null)
                    {
                        this._logger.Debug("Impressora encontrada na lista local. Adicionando retorno para update em banco de dados.");

                        impressora.PrimaryKeyDC = registeredPrinterModel.PrinterId;
                        // If the reply lists the same printer twice, the same instance is added to
                        // the result twice.
                        printersToUpdate.Add(impressora);
                    }
                    else
                    {
                        this._logger.Debug("Impressora não encontrada na lista local. Será ignorada no processo de cadastro.");
                    }
                }
            }

            this._logger.Debug("Fim da chamada de cadastro de impressoras no Portal360.");

            return printersToUpdate;
        }

        /// <summary>
        /// Null serial, address, port and MAC become empty strings, while brand and model pass
        /// through as they are. A blank PrinterName is replaced by manufacturer and model joined by
        /// a space: for example, Manufacturer "Brand" and ModelName "M100" give "Brand M100", and
        /// with both null the result is a single space.
        /// </summary>
        private CreatePrinterCommand GetAddPrinterCommand(Printer unsyncPrinter)
        {
            this._logger.DebugFormat("PrinterID: {0}.", unsyncPrinter.PrinterID);
            this._logger.DebugFormat("PrinterID: {0}.", unsyncPrinter.PrinterID);
            this._logger.DebugFormat("SerialNumber: {0}.", unsyncPrinter.SerialNumber);
            this._logger.DebugFormat("AddressName: {0}.", unsyncPrinter.AddressName);
            this._logger.DebugFormat("AddressPort: {0}.", unsyncPrinter.AddressPort);
            this._logger.DebugFormat("MacAddress: {0}.", unsyncPrinter.MacAddress);
            this._logger.DebugFormat("Manufacturer: {0}.", unsyncPrinter.Manufacturer);
            this._logger.DebugFormat("ModelName: {0}.", unsyncPrinter.ModelName);
            this._logger.DebugFormat("PrinterName: {0}.", unsyncPrinter.PrinterName);

            return new CreatePrinterCommand
            {
                SerialNumber = unsyncPrinter.SerialNumber ?? String.Empty,
                AddressName = unsyncPrinter.AddressName ?? String.Empty,
                AddressPort = unsyncPrinter.AddressPort ?? String.Empty,
                AddressMac = unsyncPrinter.MacAddress ?? String.Empty,
                BrandName = unsyncPrinter.Manufacturer,
                ModelName = unsyncPrinter.ModelName,
                PrinterName = String.IsNullOrWhiteSpace(unsyncPrinter.PrinterName) ? unsyncPrinter.Manufacturer + " " + unsyncPrinter.ModelName : unsyncPrinter.PrinterName,
            };
        }

        /// <summary>
        /// Each debit becomes one command that holds only the money value, plus the shared user,
        /// domain, date and printer fields. GetDebitTransactionID is called once per debit with the
        /// host ID. debit.Printer must be set, since its PrimaryKeyDC becomes PrinterID.
        /// </summary>
        private List<DebitCommand> GetCurrencyDebitCommands(int hostID, List<Debit> debits)
        {
            var debitCommands = new List<DebitCommand>();

            foreach (var debit in debits)
            {
                var quotaTransactionID = this._debitService.GetDebitTransactionID(debit, hostID);

                var debitCommand = new DebitCommand()
                {
                    QuotaPrinterDebitHostID = quotaTransactionID,
                    LogonName = debit.UserLogon,
                    DomainName = debit.DomainName,
                    UsedDateTime = debit.DebitDate,
                    MoneyValue = debit.CurrencyValue,
                    PrinterID = debit.Printer.PrimaryKeyDC,
                };

                debitCommands.Add(debitCommand);
            }

            return debitCommands;
        }

        /// <summary>
        /// Same shape as the currency builder, but fills PagesColor and PagesMono instead of the
        /// money value.
        /// </summary>
        private List<DebitCommand> GetColorDebitCommands(int hostID, List<Debit> debits)
        {
            var debitCommands = new List<DebitCommand>();

            foreach (var debit in debits)
            {
                var quotaTransactionID = this._debitService.GetDebitTransactionID(debit, hostID);

                var debitCommand = new DebitCommand()
                {
                    QuotaPrinterDebitHostID = quotaTransactionID,
                    LogonName = debit.UserLogon,
                    DomainName = debit.DomainName,
                    UsedDateTime = debit.DebitDate,
                    PagesColor = debit.ColorPages,
                    PagesMono = debit.MonoPages,
                    PrinterID = debit.Printer.PrimaryKeyDC,
                };

                debitCommands.Add(debitCommand);
            }

            return debitCommands;
        }

        /// <summary>
        /// Same shape again, filling only TotalPages.
        /// </summary>
        private List<DebitCommand> GetTotalPagesDebitCommands(int hostID, List<Debit> debits)
        {
            var debitCommands = new List<DebitCommand>();

            foreach (var debit in debits)
            {
                var quotaTransactionID = this._debitService.GetDebitTransactionID(debit, hostID);

                var debitCommand = new DebitCommand()
                {
                    QuotaPrinterDebitHostID = quotaTransactionID,
                    LogonName = debit.UserLogon,
                    DomainName = debit.DomainName,
                    UsedDateTime = debit.DebitDate,
                    TotalPages = debit.TotalPages,
                    PrinterID = debit.Printer.PrimaryKeyDC,
                };

                debitCommands.Add(debitCommand);
            }

            return debitCommands;
        }

        /// <summary>
        /// Requests the host's balances with the given page size and converts every one to the
        /// requested unit type. No filtering by type happens here, so each model must carry the
        /// fields that type reads. An empty reply yields an empty list.
        /// </summary>
        private List<Quota> GetQuotas(QuotaBalanceUnitType quotaBalanceUnitType, int hostID, int pageSize)
        {
            var quotas = new List<Quota>();

            this._logger.Debug("Buscando BalanceModels.");

            var balanceModels = this._quotasApi.GetQuotasBalances(hostID, pageSize);

            this._logger.DebugFormat("Total de cotas encontradas: {0}.", balanceModels.Count());

            if (balanceModels.Any())
            {
                // ParsePrinterQuotas is lazy, and AddRange enumerates it at once, so all parsing
                // and its logging happen at this point.
                quotas.AddRange(this.ParsePrinterQuotas(quotaBalanceUnitType, balanceModels));
            }

            this._logger.Debug("Retornando lista de cotas.");

            return quotas;
        }

        /// <summary>
        /// This is an iterator method, so nothing runs, not even the first log line, until the
        /// sequence is enumerated.
        /// </summary>
        private IEnumerable<Quota> ParsePrinterQuotas(QuotaBalanceUnitType quotaBalanceUnitType, IEnumerable<PrinterBalanceModel> printerBalanceModels)
        {
            this._logger.Debug("Realizando parser de PrinterQuotas.");

            foreach (var printerBalanceModel in printerBalanceModels)
            {
                yield return this.ParsePrinterQuota(printerBalanceModel, quotaBalanceUnitType);
            }
        }

        /// <summary>
        /// The Printer built here carries only serial number, MAC and PrimaryKeyDC from the
        /// balance, and its other fields stay at their defaults. Unlimited is copied onto the quota
        /// separately from the balance.
        /// </summary>
        private PrinterQuota ParsePrinterQuota(PrinterBalanceModel balanceModel, QuotaBalanceUnitType quotaBalanceUnitType)
        {
            this._logger.Debug("Realizando parser da impressora.");

            var printer = new Printer
            {
                SerialNumber = balanceModel.SerialNumber,
                MacAddress = balanceModel.AddressMac,
                PrimaryKeyDC = balanceModel.PrinterID,
            };

            this._logger.Debug("Parser da impressora realizado com sucesso.");

            this._logger.DebugFormat("UnlimitedQuotas: {0}.", balanceModel.UnlimitedQuotas);
            this._logger.DebugFormat("SerialNumber: {0}.", balanceModel.SerialNumber);
            this._logger.DebugFormat("AddressMac: {0}.", balanceModel.AddressMac);
            this._logger.DebugFormat("PrimaryKeyDC: {0}.", balanceModel.PrinterID);

            var printerQuota = new PrinterQuota(this.ParseQuotaBalance(balanceModel, quotaBalanceUnitType), printer)
            {
                Unlimited = balanceModel.UnlimitedQuotas,
            };

            return printerQuota;
        }

        /// <summary>
        /// Each branch reads nullable fields with .Value, so a model missing the field for the
        /// requested type throws InvalidOperationException. For example, a Color request needs both
        /// PagesColor and PagesMono. An unknown unit type throws InvalidEnumArgumentException.
        /// </summary>
        private QuotaBalance ParseQuotaBalance(PrinterBalanceModel balanceModel, QuotaBalanceUnitType quotaBalanceUnitType)
        {
            this._logger.DebugFormat("Realizando parser de QuotaBalance do tipo: {0}.", quotaBalanceUnitType);

            switch (quotaBalanceUnitType)
            {
                case QuotaBalanceUnitType.TotalPages:

                    this._logger.DebugFormat("Quantidade total de páginas: {0}", balanceModel.TotalPages);

                    return new TotalPagesQuotaBalance
                    {
                        TotalPages = balanceModel.TotalPages.Value,
                    };

                case QuotaBalanceUnitType.Color:

                    this._logger.DebugFormat("Quantidade de páginas coloridas: {0}", balanceModel.PagesColor);
                    this._logger.DebugFormat("Quantidade de páginas monocromáticas: {0}", balanceModel.PagesMono);

                    return new ColorQuotaBalance
                    {
                        ColorPages = balanceModel.PagesColor.Value,
                        MonoPages = balanceModel.PagesMono.Value,
                    };

                case QuotaBalanceUnitType.Currency:

                    this._logger.DebugFormat("Valor monetário: {0}", balanceModel.MoneyValue);

                    return new CurrencyQuotaBalance
                    {
                        CurrencyBalance = balanceModel.MoneyValue.Value,
                    };

                default:
                    throw new InvalidEnumArgumentException(nameof(quotaBalanceUnitType), (int)quotaBalanceUnitType, typeof(QuotaBalanceUnitType));
            }
        }
    }
}
