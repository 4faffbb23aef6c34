/*
 * Declares the printer exchanges with the data center: fetching monitoring changes, the
 * manufacturer filter and the custom rules, and sending back the monitored printers.
 */
namespace JalvaTec.tormeTro.Host.MPS.Domain.Interfaces.SyncDataCenter
{
    #region Using Directives

    using JalvaTec.tormeTro.Host.Business;
    using JalvaTec.tormeTro.Host.Business.AdvancedSettings;
    using JalvaTec.tormeTro.Host.MPS.Domain.ParsedModels;
    using System.Collections.Generic;

    #endregion Using Directives

    public interface IPrintersDataCenterService
    {
        #region Public Methods

        /// <summary>
        /// Takes a synchronization ID; the returned configuration carries its own SynchronizationID
        /// along with lists of added and removed items.
        /// </summary>
        PrintersMonitoringConfiguration GetPrintersMonitoringConfiguration(int printersMonitoringConfigurationSynchronizationID);

        ManufacturerFilterConfiguration GetManufacturerFilterConfiguration();

        CustonMonitorationRules GetCustomMonitorationRules();

        void SendMonitoredPrinters(List<PrinterDevice> monitoredPrinterDevices, bool filterPrinterWithoutMacAddress);

        #endregion
    }
}
