/*
 * Pulls printer changes since a given sync date, along with the printer consolidations, from the
 * portal, and builds a ServerChangesReport of domain printers. GetPrinter turns each model into a
 * Printer or ConsolidatedPrinter, which is filed under RemovedItems or ChangedItems by its Removed
 * flag. A second pass then resolves MainPrinter for each consolidated printer in ChangedItems
 * through GetMainPrinter. That pass has to run after every printer is parsed, because the main
 * printer is looked up among that same report's ChangedItems. A missing consolidation or main
 * printer throws InvalidOperationException and aborts the whole report.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using JalvaTec.tormeTro.Host._360.Domain.PrintersModule;
using JalvaTec.tormeTro.Host._360.Domain.ServerSyncModule;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.Common.Models;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.PrintersModule;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.PrintersModule.Models;
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;
using tormeTro360.Common.Sync.Domain.PrintersModule.Models;

namespace JalvaTec.tormeTro.Host._360.Infra.Framework._360ApiHelper
{
    public class PrintersApiService : IPrintersApiService
    {
        private readonly PrintersApi _printersApi;
        private readonly Logger _logger;

        public PrintersApiService(PrintersApi printersApi)
        {
            _printersApi = printersApi;
            _logger = Logger.GetLogger(LogType.LOCALSYNC);
        }

        /// <summary>
        /// lastSyncDate and syncPageSize are passed straight to the API client; paging and
        /// filtering happen there.
        /// </summary>
        public ServerChangesReport<Printer, Printer> GetPrinters(DateTime lastSyncDate, int syncPageSize, string identityToken)
        {
            _logger.Debug("Buscando impressoras no portal 360.");

            ServerChangesReportModel<PrinterModel> serverChangesReportModel =
                _printersApi.GetPrinters(lastSyncDate, syncPageSize, identityToken);

            // ChangedItems is read through its Count property here, so it is a collection type,
            // unlike the LINQ count used for print applications.
            _logger.DebugFormat("Quantidade de impressoras encontradas no servidor: {0}.", serverChangesReportModel.ChangedItems.Count);

            _logger.Debug("Buscando consolidações de impressoras no portal 360.");

            // Consolidations are requested with the identity token only, with no date or page
            // size. The lookup below searches whatever list this call returns.
            ServerChangesReportModel<PrinterConsolidationModel> printerConsolidations = _printersApi.GetPrinterConsolidations(identityToken);

            _logger.DebugFormat("Quantidade de consolidações encontradas no servidor: {0}.", printerConsolidations.ChangedItems.Count);

            ServerChangesReport<Printer, Printer> serverChangesReport = new ServerChangesReport<Printer, Printer>
            {
                ReportDate = serverChangesReportModel.SyncDateTime.ToUniversalTime()
            };

            foreach (PrinterModel serverPrinterModel in serverChangesReportModel.ChangedItems)
            {
                Printer serverPrinter = GetPrinter(serverPrinterModel);

                // Removed printers are still fully parsed, including the ConsolidatedPrinter
                // subtype. They do not take part in the main-printer pass below.
                if (serverPrinterModel.Removed)
                {
                    serverChangesReport.RemovedItems.Add(serverPrinter);
                }
                else
                {
                    serverChangesReport.ChangedItems.Add(serverPrinter);
                }
            }

            // Filtering with "is" before the foreach ensures the implicit cast to
            // ConsolidatedPrinter cannot fail. Only changed, not removed, consolidated printers
            // get a MainPrinter.
            foreach (ConsolidatedPrinter consolidatedPrinter in
                serverChangesReport.ChangedItems.Where(p => p is ConsolidatedPrinter))
            {
                // Each call scans the consolidation list and the changed printers linearly. With n
                // consolidated printers, that is n pairs of scans.
                consolidatedPrinter.MainPrinter = GetMainPrinter(printerConsolidations.ChangedItems, serverChangesReport, consolidatedPrinter.PrimaryKeyDC);
            }

            _logger.Debug("Parse de impressoras realizado com sucesso.");

            return serverChangesReport;
        }

        private Printer GetMainPrinter(List<PrinterConsolidationModel> printerConsolidationModelsOnServer, 
            ServerChangesReport<Printer, Printer> serverChangesReport, int consolidatedPrinterPrimaryKeyDC)
        {
            _logger.Debug(string.Format("Buscando impressora principal da impressora consolidada: {0}.", consolidatedPrinterPrimaryKeyDC));

            PrinterConsolidationModel printerConsolidationModel =
                printerConsolidationModelsOnServer.Find(c => c.ConsolidatedPrinterIDs.Contains(consolidatedPrinterPrimaryKeyDC));

            if (printerConsolidationModel == null) throw new InvalidOperationException(string.Format("Printer consolidation relationship missing for consolidated printer ({0}).", consolidatedPrinterPrimaryKeyDC));

            _logger.Debug(string.Format("PrimaryKeyDC da impressora principal: {0}.", printerConsolidationModel.MainPrinterID));

            // The main printer must be among this report's ChangedItems. For example, consolidated
            // printer 7 with consolidation {MainPrinterID 3, ConsolidatedPrinterIDs [7, 8]}
            // searches ChangedItems for PrimaryKeyDC 3. If printer 3 was not in this page of
            // changes, or was marked removed, the throw below fires.
            Printer mainPrinterOnServer =
                serverChangesReport.ChangedItems.Find(p => p.PrimaryKeyDC == printerConsolidationModel.MainPrinterID);

            if (mainPrinterOnServer == null)
                throw new InvalidOperationException(string.Format("Consolidated printer ({0}) lacking main printer ({1}).",
                    consolidatedPrinterPrimaryKeyDC, printerConsolidationModel.MainPrinterID));

            return mainPrinterOnServer;
        }

        private Printer GetPrinter(PrinterModel printerModel)
        {
            _logger.Debug("Realizando parse da impressora.");

            _logger.DebugFormat("PrimaryKeyDC: {0}.", printerModel.ID);
            _logger.DebugFormat("Manufacturer: {0}.", printerModel.Manufacturer);
            _logger.DebugFormat("Model : {0}.", printerModel.Model);
            _logger.DebugFormat("Name: {0}.", printerModel.Name);
            _logger.DebugFormat("SerialNumber: {0}.", printerModel.SerialNumber);
            _logger.DebugFormat("AddressName: {0}.", printerModel.AddressName);
            _logger.DebugFormat("AddressPort: {0}.", printerModel.AddressPort);
            _logger.DebugFormat("MacAddress : {0}.", printerModel.MacAddress);
            _logger.DebugFormat("AccountingEnabled: {0}.", printerModel.AccountingEnabled);
            _logger.DebugFormat("ForceColorConfiguration: {0}.", printerModel.ForceColorConfiguration);
            _logger.DebugFormat("CostGroupID: {0}.", printerModel.CostGroupID);
            _logger.DebugFormat("Removed: {0}.", printerModel.Removed);
            _logger.DebugFormat("Consolidated: {0}.", printerModel.Consolidated);

            // The Consolidated flag picks the runtime type, and that type is what the second pass
            // in GetPrinters filters on.
            Printer printer = printerModel.Consolidated ? new ConsolidatedPrinter() : new Printer();
            printer.PrimaryKeyDC = printerModel.ID;
            printer.Manufacturer = printerModel.Manufacturer;
            printer.ModelName = printerModel.Model;
            printer.PrinterName = printerModel.Name;
            printer.SerialNumber = printerModel.SerialNumber;
            printer.AddressName = printerModel.AddressName;
            printer.AddressPort = printerModel.AddressPort;
            printer.MacAddress = printerModel.MacAddress;
            printer.AccountingEnabled = printerModel.AccountingEnabled;
            printer.ForceColorConfiguration = GetForceColorConfiguration(printerModel.ForceColorConfiguration);
            // The cost group is a stub holding only its key. Its other fields are left at their
            // defaults.
            printer.CostGroup = new Domain.PrintersModule.PrinterCostGroupsModule.PrinterCostGroup
            {
                PrimaryKeyDC = printerModel.CostGroupID,
            };

            return printer;
        }

        private Domain.PrintersModule.ForceColorConfiguration GetForceColorConfiguration(ForceColorType forceColorConfigurationModel)
        {
            // Server values map as Automatic to DoNotForce, AlwaysColor to ForceColor, and
            // AlwaysBlackAndWhite to ForceMono.
            switch (forceColorConfigurationModel)
            {
                case ForceColorType.Automatic:
                    return Domain.PrintersModule.ForceColorConfiguration.DoNotForce;

                case ForceColorType.AlwaysColor:
                    return Domain.PrintersModule.ForceColorConfiguration.ForceColor;

                case ForceColorType.AlwaysBlackAndWhite:
                    return Domain.PrintersModule.ForceColorConfiguration.ForceMono;

                // Any other value, including a number outside the enum's named members, aborts
                // parsing of this printer and therefore the whole GetPrinters call.
                default:
                    throw new InvalidEnumArgumentException("forceColorConfigurationModel",
                        (int)forceColorConfigurationModel, typeof(ForceColorType));
            }
        }
    }
}
