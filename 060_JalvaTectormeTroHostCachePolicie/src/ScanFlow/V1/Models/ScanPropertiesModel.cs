/*
 * Holds one flow's scan settings, each paired with a Changeable flag. Orientation, color mode and
 * scan mode use this layer's own enums, which ScanFlowsManager maps from the domain enums.
 * Digitalization quality and paper size stay plain integers and are copied without checks.
 */
using JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V1.Enums;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V1.Models
{
    public class ScanPropertiesModel
    {
        public int DigitalizationQuality { get; set; }
        public bool ChangeableDigitalizationQuality { get; set; }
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
