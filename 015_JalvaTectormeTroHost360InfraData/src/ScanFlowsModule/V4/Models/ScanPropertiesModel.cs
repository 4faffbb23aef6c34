/*
 * Scan settings for a flow, with each setting paired with a Changeable flag. The flag records
 * whether that value is open to change or fixed.
 */
using tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V4;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.ScanFlowsModule.V4.Models
{
    public class ScanPropertiesModel : IScanProperties
    {
        public int DigitalizationQuality { get; set; }
        public bool ChangeableDigitalizationQuality { get; set; }
        /// <summary>
        /// PaperSize is a plain int here, while orientation, color mode and scan mode are
        /// enum-typed.
        /// </summary>
        public int PaperSize { get; set; }
        public bool ChangeablePaperSize { get; set; }
        public Orientation Orientation { get; set; }
        public bool ChangeableOrientation { get; set; }
        public ColorMode ColorMode { get; set; }
        public bool ChangeableColorMode { get; set; }
        public bool KeepBlankPages { get; set; }
        public bool ChangeableKeepBlankPages { get; set; }
        public ScanMode ScanMode { get; set; }
        public bool ChangeableScanMode { get; set; }
    }
}
