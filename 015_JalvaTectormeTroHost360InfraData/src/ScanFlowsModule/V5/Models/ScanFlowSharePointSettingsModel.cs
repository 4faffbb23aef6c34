/*
 * Holds one SharePoint connection record for V5 scan flows: an ID, a server URL and the user and
 * password used to connect.
 */
using tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V5;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.ScanFlowsModule.V5.Models
{
    public class ScanFlowSharePointSettingsModel : IScanFlowSharePointSettingsModel
    {
        #region IScanFlowSharePointSettingsModel

        public int ID { get; set; }

        public string ServerUrl { get; set; }

        public string User { get; set; }

        public string Password { get; set; }

        #endregion
    }
}
