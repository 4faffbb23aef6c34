/*
 * Holds the file-naming settings of a V3 step: an automatic-name flag and a custom name. The V3
 * StepModel holds it in its DigitalizationFileSettings property.
 */
using tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V3;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.ScanFlowsModule.V3.Models
{
    public class DigitalizationFileSettingsModel : IDigitalizationFileSettings
    {
        #region IDigitalizationFileSettings

        public bool AutomaticFileName { get; set; }

        public string CustomFileName { get; set; }

        #endregion
    }
}
