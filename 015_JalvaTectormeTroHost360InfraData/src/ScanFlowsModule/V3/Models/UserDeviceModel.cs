/*
 * Holds the logon name and domain name attached to a DeviceModel, which SendLicenseDevices sends
 * with it.
 */
using tormeTro360.Common.Sync.Domain.DevicesModule.Models.V3;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.ScanFlowsModule.V3.Models
{
    public class UserDeviceModel : IUserDevice
    {
        #region IUserDevice

        public string LogonName { get; set; }

        public string DomainName { get; set; }

        #endregion
    }
}
