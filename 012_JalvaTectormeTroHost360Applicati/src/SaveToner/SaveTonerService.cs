/*
 * Chooses the save-toner rule for a printer and reads the server's default saving percentage. Rule
 * lookup tries a rule tied to the printer itself, then one matching manufacturer and model, then
 * one matching only the manufacturer, and returns the first found or null. The default percentage
 * comes from the server settings read through the injected settings service.
 */
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;
using JalvaTec.tormeTro.Host._360.Domain.UnitOfWork;
using JalvaTec.tormeTro.Host._360.Domain.PrintersModule;
using JalvaTec.tormeTro.Host._360.Domain.SaveTonerModule;
using JalvaTec.tormeTro.Host._360.Domain.SettingsModule;

namespace JalvaTec.tormeTro.Host._360.Application.SaveToner
{
    public class SaveTonerService : ISaveTonerService
    {

        private readonly IHost360UnitOfWorkFactory _host360UnitOfWorkFactory;
        private readonly IServerSettingsService _serverSettingsService;

        public SaveTonerService(IHost360UnitOfWorkFactory host360UnitOfWorkFactory, IServerSettingsService serverSettingsService)
        {
            _host360UnitOfWorkFactory = host360UnitOfWorkFactory;
            _serverSettingsService = serverSettingsService;
        }

        /// <summary>
        /// Example: a printer with no printer-specific rule, whose model has no rule but whose
        /// manufacturer does, gets the manufacturer rule.
        /// </summary>
        public SaveTonerRule GetApplicableRule(Printer printer)
        {

            using (IHost360UnitOfWork host360UnitOfWork = _host360UnitOfWorkFactory.Create())
            {

                SaveTonerRulePrinterMember ruleMemberByPrinter = host360UnitOfWork.SaveTonerRulePrinterMembers.RetrieveByPrinterId(printer.PrinterID);
                if (ruleMemberByPrinter != null)
                {
                    return ruleMemberByPrinter.Rule;
                }

                SaveTonerRuleManufacturerFilterMember ruleMemberByModel = host360UnitOfWork.SaveTonerRuleManufacturerFilterMembers.RetrieveByManufacturerAndModel(printer.Manufacturer, printer.ModelName);
                if (ruleMemberByModel != null)
                {
                    return ruleMemberByModel.Rule;
                }

                ruleMemberByModel = host360UnitOfWork.SaveTonerRuleManufacturerFilterMembers.RetrieveByManufacturer(printer.Manufacturer);
                if (ruleMemberByModel != null)
                {
                    return ruleMemberByModel.Rule;
                }

            }

            return null; //Possuir uma regra no tormeTro360 será opcional, pois a impressora pode ter regra própria.

        }

        /// <summary>
        /// Returns 0 when no default is configured, which looks the same as an explicit default of
        /// 0. Each call reads and deserializes the full server settings again.
        /// </summary>
        public int GetDefaultSavingPercentage()
        {

            SaveTonerSettings saveTonerSettings = _serverSettingsService.RetrieveServerSettings().SaveTonerSettings;
            if (!saveTonerSettings.HasDefaultSavingPercentage)
            {
                return 0;
            }

            return saveTonerSettings.DefaultSavingPercentage;

        }

    }

}
