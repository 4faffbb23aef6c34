/*
 * Per-step file naming choice, an automatic-name flag beside a custom name string, built for
 * IDigitalizationFileSettings during V1 deserialization.
 */
using tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.ScanFlowsModule.V1.Models
{
    public class DigitalizationFileSettingsModel : IDigitalizationFileSettings
    {
        public bool AutomaticFileName { get; set; }

        public string CustomFileName { get; set; }
    }
}
