/*
 * SharePoint connection record returned by GetScanFlowSharePointSettings: an ID, server URL and
 * credentials, all simple properties.
 */
using tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V4;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.ScanFlowsModule.V4.Models
{
    public class ScanFlowSharePointSettingsModel : IScanFlowSharePointSettingsModel
	{
		public int ID { get; set; }
		public string ServerUrl { get; set; }
		public string User { get; set; }
		public string Password { get; set; }
    }
}
