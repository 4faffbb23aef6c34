using JalvaTec.tormeTro.Host._360.Domain.PrintersModule;
using JalvaTec.tormeTro.Host._360.Domain.SaveTonerModule;
using JalvaTec.tormeTro.Host._360.Domain.SettingsModule;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.SaveToner
{
    /// <summary>
    /// Tells whether toner saving is on and which saving percentage a printer gets: the one of
    /// the save toner rule that applies to the printer, else the server's default.
    /// </summary>
    public class SaveTonerManager
    {
        private readonly ISaveTonerService _saveTonerService;
        private readonly IServerSettingsService _serverSettingsService;
        private readonly IPrintersService _printersService;

        public SaveTonerManager(ISaveTonerService saveTonerService, IServerSettingsService serverSettingsService, IPrintersService printersService)
        {
            _saveTonerService = saveTonerService;
            _serverSettingsService = serverSettingsService;
            _printersService = printersService;
        }

        /// <summary>
        /// Toner saving comes with the 360 synchronization, so it is off without it.
        /// </summary>
        public bool IsSaveTonerEnabled()
        {
            return Infra.Framework.EnvironmentSettings.Settings.Is360SyncEnabled
                   && _serverSettingsService.RetrieveServerSettings().SaveTonerSettings.Enabled;
        }

        public int GetPrinterSavingPercentage(string serialNumber, string macAddress, string addressName)
        {
            return GetPrinterSavingPercentage(_printersService.GetPrinter(serialNumber, macAddress, addressName));
        }

        public int GetPrinterSavingPercentageBySharedName(string server, string sharedName)
        {
            return GetPrinterSavingPercentage(_printersService.GetPrinterBySharedName($@"{server}\{sharedName}"));
        }

        /// <summary>
        /// A rule that does not use a saving percentage turns saving off for its printers; an
        /// unknown printer, or one no rule applies to, gets the default percentage.
        /// </summary>
        public int GetPrinterSavingPercentage(Printer printer)
        {
            SaveTonerRule rule = printer == null ? null : _saveTonerService.GetApplicableRule(printer);

            if (rule == null)
            {
                return _saveTonerService.GetDefaultSavingPercentage();
            }

            return rule.UseSavingPercentage ? rule.SavingPercentage : SaveTonerRule.DISABLED_RULE_SAVING_PERCENTAGE;
        }
    }
}
