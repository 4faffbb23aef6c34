/*
 * Describes one device sent to the server: serial number, address, model, manufacturer, type,
 * entry date, use count and a user-device record. ScanFlowsApi.SendLicenseDevices serializes a
 * list of these as its POST body.
 */
using tormeTro360.Common.Sync.Domain.DevicesModule.Models.V3;
using System;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.ScanFlowsModule.V3.Models
{
    public class DeviceModel : IDevice
    {
        #region IDevice

        public string SerialNumber { get; set; }

        public string AddressName { get; set; }

        public string ModelName { get; set; }

        public string ManufacturerName { get; set; }

        public DeviceType DeviceType { get; set; }

        public DateTime EntryDate { get; set; }

        public int DeviceUseCount { get; set; }

        public IUserDevice UserDevice { get; set; }

        #endregion
    }
}
