/*
 * Fetches printer cost groups from the 360 portal API with the caller's identity token and maps
 * each returned model to a domain PrinterCostGroup. GetAllPrinterCostGroups drives the walk: for
 * every item in the response's ChangedItems it calls GetPrinterCostGroup. That method builds the
 * group's default cost through GetMultifunctionalDeviceCost and its per-paper-size costs through
 * GetPaperSizeCosts and GetPrintCosts. The only state is the API client and a logger, both set in
 * the constructor, so the calls need no particular order. Each field value is logged at debug
 * level before it is copied.
 */
using JalvaTec.tormeTro.Host._360.Domain.PrintersModule.PrinterCostGroupsModule;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.PrintersModule;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.PrintersModule.Models;
using tormeTro360.Common.Sync.Domain.PrintersModule.Models;
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.tormeTro.Host._360.Infra.Framework._360ApiHelper
{
    public class PrinterCostGroupsApiService : IPrinterCostGroupsApiService
    {
        /// <summary>
        /// Client for the portal's printer group endpoints; the cost groups come from its
        /// GetPrinterCostGroupModels call.
        /// </summary>
        private readonly PrinterGroupsApi _printerCostGroupsApi;
        private readonly Logger _logger;

        public PrinterCostGroupsApiService(PrinterGroupsApi printerCostGroupsApi)
        {
            _printerCostGroupsApi = printerCostGroupsApi;
            _logger = Logger.GetLogger(LogType.Host360);
        }

        /// <summary>
        /// Returns one PrinterCostGroup per entry in ChangedItems, in the order the API returned
        /// them, so an empty ChangedItems yields an empty list. Nothing else the response carries
        /// reaches the result.
        /// </summary>
        public List<PrinterCostGroup> GetAllPrinterCostGroups(string identityToken)
        {
            _logger.Debug("Efetuando chamada de busca de grupos de impressoras ao portal 360.");

            var printerCostGroups = _printerCostGroupsApi.GetPrinterCostGroupModels(identityToken);

            _logger.DebugFormat("Número de grupos encontrados no servidor: {0}.", printerCostGroups.ChangedItems.Count);

            var printerCostGroupList = new List<PrinterCostGroup>();

            foreach (var printerCostGroupModel in printerCostGroups.ChangedItems)
            {
                printerCostGroupList.Add(GetPrinterCostGroup(printerCostGroupModel));
            }

            _logger.Debug("Parse de grupos de custos de impressoras realizado com sucesso.");

            return printerCostGroupList;
        }

        /// <summary>
        /// ID becomes PrimaryKeyDC, while Name and IsDefault are copied unchanged. The two cost
        /// parts are built by the helper methods below.
        /// </summary>
        private PrinterCostGroup GetPrinterCostGroup(PrinterGroupModel costGroupModel)
        {
            _logger.DebugFormat("Realizando parse do grupo {0}.", costGroupModel.Name);
            _logger.DebugFormat("PrimaryKeyDC: {0}.", costGroupModel.ID);
            _logger.DebugFormat("IsDefault: {0}.", costGroupModel.IsDefault);

            var printerCostGroup = new PrinterCostGroup
            {
                PrimaryKeyDC = costGroupModel.ID,
                Name = costGroupModel.Name,
                IsDefault = costGroupModel.IsDefault,
                DefaultCost = GetMultifunctionalDeviceCost(costGroupModel.DefaultCost),
                PaperSizeCosts = GetPaperSizeCosts(costGroupModel.PaperSizeCosts)
            };

            return printerCostGroup;
        }

        private List<PaperSizeCost> GetPaperSizeCosts(IEnumerable<IPaperSizeCost> paperSizeCostsModel)
        {
            _logger.Debug("Realizando parse do custo por tamanho de papel.");

            // A missing paper-size cost collection becomes an empty list, so a group without
            // per-size costs still maps and its PaperSizeCosts is non-null.
            if(paperSizeCostsModel == null)
            {
                return new List<PaperSizeCost>();
            }

            // Each model's ID becomes PaperSizeTypeID, which pairs the size with its four print
            // costs. ToList runs the projection right away, so the per-size log lines appear
            // during this call and the lambda does not run again when the result is enumerated.
            return paperSizeCostsModel.Select(model => 
            {
                _logger.DebugFormat("Parse do custo para o tamanho de papel {0}", model.ID);

                return new PaperSizeCost
                {
                    Cost = GetPrintCosts(model.Cost),
                    PaperSizeTypeID = model.ID
                };

            }).ToList();
        }

        /// <summary>
        /// Maps the four simplex/duplex, mono/color prices one to one, only adding a Cost suffix to
        /// each property name.
        /// </summary>
        private PrintCost GetPrintCosts(IPrintCost costModel)
        {
            _logger.Debug("Parse do custo do papel.");
            _logger.DebugFormat("SimplexMono: {0}.", costModel.SimplexMono);
            _logger.DebugFormat("SimplexColor: {0}.", costModel.SimplexColor);
            _logger.DebugFormat("DuplexMono: {0}.", costModel.DuplexMono);
            _logger.DebugFormat("DuplexColor: {0}.", costModel.DuplexColor);

            var printCost = new PrintCost
            {
                SimplexMonoCost = costModel.SimplexMono,
                SimplexColorCost = costModel.SimplexColor,
                DuplexMonoCost = costModel.DuplexMono,
                DuplexColorCost = costModel.DuplexColor
            };

            return printCost;
        }

        /// <summary>
        /// Same mapping as GetPrintCosts plus the scan and sent-fax prices, giving the group's
        /// default cost for all six operations.
        /// </summary>
        private MultifunctionalDeviceCost GetMultifunctionalDeviceCost(IMultifunctionalDeviceCost costModel)
        {
            _logger.Debug("Parse do custo padrão para o grupo.");
            _logger.DebugFormat("SimplexMono: {0}.", costModel.SimplexMono);
            _logger.DebugFormat("SimplexColor: {0}.", costModel.SimplexColor);
            _logger.DebugFormat("DuplexMono: {0}.", costModel.DuplexMono);
            _logger.DebugFormat("DuplexColor: {0}.", costModel.DuplexColor);
            _logger.DebugFormat("Scan: {0}.", costModel.Scan);
            _logger.DebugFormat("SentFax: {0}.", costModel.SentFax);

            var defaultCost = new MultifunctionalDeviceCost
            {
                SimplexMonoCost = costModel.SimplexMono,
                SimplexColorCost = costModel.SimplexColor,
                DuplexMonoCost = costModel.DuplexMono,
                DuplexColorCost = costModel.DuplexColor,
                ScanCost = costModel.Scan,
                SentFaxCost = costModel.SentFax
            };

            return defaultCost;
        }
    }
}
