/*
 * Settable data holder implementing IIntegrationBehavior. GetScanFlows registers converters for it
 * and for TagModel, because Tags is an interface-typed sequence. FtpSettingID is nullable, so it
 * can hold no value.
 */
using tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V5;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.ScanFlowsModule.V5.Models
{
    public class IntegrationBehaviorModel : IIntegrationBehavior
    {
        public bool Enabled { get; set; }
        public string BatchDestinationPath { get; set; }
        public IEnumerable<ITag> Tags { get; set; }
        public IntegrationType IntegrationType { get; set; }
        public string FtpFolderPath { get; set; }
        public int? FtpSettingID { get; set; }
    }
}
