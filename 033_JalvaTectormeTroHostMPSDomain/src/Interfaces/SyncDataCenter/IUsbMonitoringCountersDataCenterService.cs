/*
 * Declares one data center call that returns the USB monitoring models, each a pair of brand and
 * model names.
 */
namespace JalvaTec.tormeTro.Host.MPS.Domain.Interfaces.SyncDataCenter
{
    #region Using Directives

    using JalvaTec.tormeTro.Host.MPS.Domain.ParsedModels;
    using System.Collections.Generic;

    #endregion Using Directives

    public interface IUsbMonitoringCountersDataCenterService
    {
        #region Public Methods

        List<UsbMonitoringModel> GetUsbMonitoringModels();

        #endregion
    }
}
