/*
 * Property bag implementing IDigitalizationFileSettings, with no logic; GetScanFlows registers a
 * ConcreteTypeConverter for it when it deserializes the scan-flow payload.
 */
using tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V5;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.ScanFlowsModule.V5.Models
{
    public class DigitalizationFileSettingsModel : IDigitalizationFileSettings
    {
        public bool AutomaticFileName { get; set; }
        public string CustomFileName { get; set; }
        public DigitalizationStepOcrType DigitalizationStepOcrType { get; set; }
    }
}
