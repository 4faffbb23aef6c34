/*
 * Fetches the USB monitoring brand and model list from the data center, but only after checking
 * that the server version supports it. GetUsbMonitoringModels asks StatusApi for the version
 * first, then copies each returned item's brand and model into a domain model.
 */
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.MPS.Domain.Exceptions;
using JalvaTec.tormeTro.Host.MPS.Domain.Interfaces.SyncDataCenter;
using JalvaTec.tormeTro.Host.MPS.Domain.ParsedModels;
using JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi;

namespace JalvaTec.tormeTro.Host.MPS.Infra.Framework.SyncHelper
{
    public class UsbMonitoringCountersDataCenterService : IUsbMonitoringCountersDataCenterService
    {
        readonly UsbMonitoringCountersApi _usbMonitoringCountersApi;
        readonly StatusApi _statusApi;

        public UsbMonitoringCountersDataCenterService(UsbMonitoringCountersApi usbMonitoringCountersApi, StatusApi statusApi)
        {
            _usbMonitoringCountersApi = usbMonitoringCountersApi;
            _statusApi = statusApi;
        }

        public List<UsbMonitoringModel> GetUsbMonitoringModels()
        {
            // Versions below 5 throw MpsServerOperationNotSupportedException before the counters
            // API is called, so version 4 throws and version 5 proceeds.
            if(_statusApi.GetVersion() < 5)
                throw new MpsServerOperationNotSupportedException("This operation is not available on current MPS server version!");

            var parsedUsbMonitoringList = new List<UsbMonitoringModel>();
            var usbMonitoringList = _usbMonitoringCountersApi.GetUsbMonitoringModels();

            // Only BrandName and ModelName are copied, and an empty source list yields an empty
            // result.
            foreach(var usbMonitoring in usbMonitoringList)
            {
                parsedUsbMonitoringList.Add(new UsbMonitoringModel
                {
                    BrandName = usbMonitoring.BrandName,
                    ModelName = usbMonitoring.ModelName
                });
            }

            return parsedUsbMonitoringList;
        }
    }
}
