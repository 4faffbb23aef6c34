/*
 * Maps save-toner data from the portal into domain objects. GetRules fetches the rules in one call
 * and converts each one, turning the member type through ParseMemberType. GetPrinterRuleMembers
 * and GetManufacturerFilterRuleMembers fetch members changed since lastSyncDate, page size
 * included. They split the results into changed domain members and the plain IDs of removed ones.
 * Members refer to their printer and rule only through stub objects that carry a key, so a caller
 * has to resolve those keys against its own data. The public methods share only the API client and
 * logger, and this class does not require them to be called in any order.
 */
using System.Collections.Generic;
using System.ComponentModel;
using JalvaTec.tormeTro.Host._360.Domain.ServerSyncModule;
using JalvaTec.tormeTro.Host._360.Domain.SaveTonerModule;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.Common.Models;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.SaveTonerModule;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.SaveTonerModule.Models;
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;
using tormeTro360.Common.Sync.Domain.SaveTonerModule.Models;

namespace JalvaTec.tormeTro.Host._360.Infra.Framework._360ApiHelper
{
    public class SaveTonerRulesApiService : ISaveTonerRulesApiService
    {
        private readonly SaveTonerRulesApi _saveTonerRulesApi;
        private readonly Logger _logger;

        public SaveTonerRulesApiService(SaveTonerRulesApi saveTonerRulesApi)
        {
            _saveTonerRulesApi = saveTonerRulesApi;
            _logger = Logger.GetLogger(LogType.LOCALSYNC);
        }

        public List<SaveTonerRule> GetRules(string identityToken)
        {
            _logger.Debug("Efetuando chamada de buscar as regras de economia de toner no portal 360.");

            // The API returns a List directly, so List.ForEach is available below. The converted
            // rules keep the server's order.
            List<SaveTonerRuleModel> saveTonerRuleModels = _saveTonerRulesApi.GetRules(identityToken);

            _logger.DebugFormat("Quantidade de regras de economia de toner encontrados no servidor: {0}.", saveTonerRuleModels.Count);
            
            List<SaveTonerRule> parsedSaveTonerRules = new List<SaveTonerRule>();

            saveTonerRuleModels.ForEach(saveTonerRuleModel =>
            {
                // An unknown MemberType throws inside the lambda, which ends ForEach and the whole
                // call with no partial result.
                SaveTonerRule parsedSaveTonerRule = GetSaveTonerRule(saveTonerRuleModel);
                parsedSaveTonerRules.Add(parsedSaveTonerRule);
            });

            return parsedSaveTonerRules;
        }

        /// <summary>
        /// The report's second type argument is int, so removed members are recorded only by ID,
        /// not as objects.
        /// </summary>
        public ServerChangesReport<SaveTonerRulePrinterMember, int> GetPrinterRuleMembers(System.DateTime lastSyncDate,
            int syncPageSize, string identityToken)
        {
            _logger.Debug("Efetuando chamada de busca de impressoras membros das regras de economia de toner no portal 360.");

            ServerChangesReportModel<SaveTonerRulePrinterMemberModel> saveTonerRulePrinterMemberModel = 
                _saveTonerRulesApi.GetSaveTonerRulePrinterMembers(lastSyncDate, syncPageSize, identityToken);

            _logger.DebugFormat("Quantidade de membros encontrados no servidor: {0}.", saveTonerRulePrinterMemberModel.ChangedItems.Count);

            ServerChangesReport<SaveTonerRulePrinterMember, int> serverChangesReport = new ServerChangesReport<SaveTonerRulePrinterMember, int>
            {
                ReportDate = saveTonerRulePrinterMemberModel.SyncDateTime.ToUniversalTime()
            };

            foreach (SaveTonerRulePrinterMemberModel printerMemberModel in saveTonerRulePrinterMemberModel.ChangedItems)
            {
                // Removed members are not parsed at all; only their ID is kept. This differs from
                // printer sync, where removed printers are still fully parsed.
                if (printerMemberModel.Removed)
                {
                    _logger.Debug(string.Format("Adicionado SaveTonerRuleMemberID: {0} na lista de itens removidos.",
                            printerMemberModel.ID));

                    serverChangesReport.RemovedItems.Add(printerMemberModel.ID);
                }
                else
                {
                    // Changed members are converted into objects that hold stub printer and rule
                    // references, keyed only by ID.
                    SaveTonerRulePrinterMember savetonerRulePrinterMember = GetPrinterRuleMember(printerMemberModel);
                    serverChangesReport.ChangedItems.Add(savetonerRulePrinterMember);
                }
            }

            return serverChangesReport;
        }

        public ServerChangesReport<SaveTonerRuleManufacturerFilterMember, int> GetManufacturerFilterRuleMembers(System.DateTime lastSyncDate,
            int syncPageSize, string identityToken)
        {
            _logger.Debug("Efetuando chamada de busca de filtros por fabricante membros das regras de economia de toner no portal 360.");

            ServerChangesReportModel<SaveTonerRuleManufacturerFilterMemberModel> saveTonerRuleManufacturerFilterMemberModel =
                _saveTonerRulesApi.GetSaveTonerRuleManufacturerFilterMembers(lastSyncDate, syncPageSize, identityToken);

            _logger.DebugFormat("Quantidade de membros encontrados no servidor: {0}.", saveTonerRuleManufacturerFilterMemberModel.ChangedItems.Count);

            ServerChangesReport<SaveTonerRuleManufacturerFilterMember, int> serverChangesReport = new ServerChangesReport<SaveTonerRuleManufacturerFilterMember, int>
            {
                ReportDate = saveTonerRuleManufacturerFilterMemberModel.SyncDateTime.ToUniversalTime()
            };

            // This follows the same split as printer members: removed entries contribute their ID,
            // and the others are fully converted.
            foreach (SaveTonerRuleManufacturerFilterMemberModel manufacturerMembersModel in saveTonerRuleManufacturerFilterMemberModel.ChangedItems)
            {
                if (manufacturerMembersModel.Removed)
                {
                    _logger.Debug(string.Format("Adicionado SaveTonerRuleMemberID: {0} na lista de itens removidos.",
                            manufacturerMembersModel.ID));

                    serverChangesReport.RemovedItems.Add(manufacturerMembersModel.ID);
                }
                else
                {
                    // The variable's name mentions a printer member, but it holds a manufacturer
                    // filter member.
                    SaveTonerRuleManufacturerFilterMember savetonerRulePrinterMember = GetManufacturerFilterRuleMember(manufacturerMembersModel);
                    serverChangesReport.ChangedItems.Add(savetonerRulePrinterMember);
                }
            }

            return serverChangesReport;
        }

        private SaveTonerRule GetSaveTonerRule(SaveTonerRuleModel saveTonerRuleModelToParse)
        {
            _logger.DebugFormat("Realizando parse da regra de economia de toner: {0}.", saveTonerRuleModelToParse.Name);

            _logger.DebugFormat("PrimaryKeyDC: {0}.", saveTonerRuleModelToParse.ID);
            _logger.DebugFormat("Name: {0}.", saveTonerRuleModelToParse.Name);
            _logger.DebugFormat("UseSavingPercentage: {0}.", saveTonerRuleModelToParse.UseSavingPercentage);
            _logger.DebugFormat("SavingPercentage: {0}.", saveTonerRuleModelToParse.SavingPercentage);
            _logger.DebugFormat("MemberType: {0}.", saveTonerRuleModelToParse.MemberType);

            // SavingPercentage is copied as is, whether or not UseSavingPercentage is set. This
            // method applies no range checks.
            return new SaveTonerRule
            {
                PrimaryKeyDC = saveTonerRuleModelToParse.ID,
                Name = saveTonerRuleModelToParse.Name,
                UseSavingPercentage = saveTonerRuleModelToParse.UseSavingPercentage,
                SavingPercentage = saveTonerRuleModelToParse.SavingPercentage,
                MemberType = ParseMemberType(saveTonerRuleModelToParse.MemberType)
            };
        }

        /// <summary>
        /// The switch has no default case. Any value other than Printers or ManufacturerFilters
        /// falls through to the throw after it.
        /// </summary>
        private SaveTonerRuleMemberType ParseMemberType(SaveTonerRuleMemberTypes memberType)
        {
            switch (memberType)
            {
                case SaveTonerRuleMemberTypes.Printers:
                    return SaveTonerRuleMemberType.Printer;

                case SaveTonerRuleMemberTypes.ManufacturerFilters:
                    return SaveTonerRuleMemberType.ManufacturerFilter;
            }

            // This constructor takes only a message, so, unlike the other enum conversions, the
            // exception does not record the offending value or enum type.
            throw new InvalidEnumArgumentException("Invalid value on SaveTonerRule MemberType");
        }

        private SaveTonerRuleManufacturerFilterMember GetManufacturerFilterRuleMember(
            SaveTonerRuleManufacturerFilterMemberModel manufacturerMemberModel)
        {
            _logger.Debug("Efetuando parse de filtro por fabricante.");

            _logger.Debug(string.Format("PrimaryKeyDC: {0}.", manufacturerMemberModel.ID));
            // Filter is dereferenced here for logging, so a member without a Filter fails with a
            // NullReferenceException before any object is built.
            _logger.Debug("Manufacturer: " + manufacturerMemberModel.Filter.Manufacturer + ".");
            _logger.Debug(string.Format("ApplicableToAll: {0}.", manufacturerMemberModel.Filter.ApplicableToAll));
            _logger.Debug("Model: " + manufacturerMemberModel.Filter.Model + ".");
            _logger.Debug(string.Format("SaveTonerRulePrimaryKeyDC: {0}.", manufacturerMemberModel.SaveTonerRuleID));
            _logger.Debug(string.Format("Removed: {0}.", manufacturerMemberModel.Removed));

            // Manufacturer, Model and ApplicableToAll are copied as is from Filter. The rule is a
            // stub carrying only its key.
            return new SaveTonerRuleManufacturerFilterMember
            {
                PrimaryKeyDC = manufacturerMemberModel.ID,
                Manufacturer = manufacturerMemberModel.Filter.Manufacturer,
                ApplicableToAll = manufacturerMemberModel.Filter.ApplicableToAll,
                Model = manufacturerMemberModel.Filter.Model,
                Rule = new SaveTonerRule
                {
                    PrimaryKeyDC = manufacturerMemberModel.SaveTonerRuleID
                }
            };
        }

        private SaveTonerRulePrinterMember GetPrinterRuleMember(SaveTonerRulePrinterMemberModel printerMemberModel)
        {
            _logger.Debug("Efetuando parse de impressora membro.");

            _logger.Debug(string.Format("PrimaryKeyDC: {0}.", printerMemberModel.ID));
            _logger.Debug(string.Format("PrinterPrimaryKeyDC: {0}.", printerMemberModel.PrinterID));
            _logger.Debug(string.Format("SaveTonerRulePrimaryKeyDC: {0}.", printerMemberModel.SaveTonerRuleID));
            _logger.Debug(string.Format("Removed: {0}.", printerMemberModel.Removed));

            // Both Printer and Rule are stubs carrying only primary keys. Their remaining fields
            // stay at their defaults until something resolves them.
            return new SaveTonerRulePrinterMember
            {
                PrimaryKeyDC = printerMemberModel.ID,
                Printer = new JalvaTec.tormeTro.Host._360.Domain.PrintersModule.Printer
                {
                    PrimaryKeyDC = printerMemberModel.PrinterID
                },
                Rule = new SaveTonerRule
                {
                    PrimaryKeyDC = printerMemberModel.SaveTonerRuleID
                }
            };
        }
    }
}
