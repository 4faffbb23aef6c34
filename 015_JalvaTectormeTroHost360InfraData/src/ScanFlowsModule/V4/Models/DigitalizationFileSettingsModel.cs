/*
 * V4 copy of the file-naming settings, with the same automatic-name flag and custom name, built
 * for the V4 interface.
 */
using tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V4;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.ScanFlowsModule.V4.Models
{
    public class DigitalizationFileSettingsModel : IDigitalizationFileSettings
    {
        public bool AutomaticFileName { get; set; }
        public string CustomFileName { get; set; }
    }
}
