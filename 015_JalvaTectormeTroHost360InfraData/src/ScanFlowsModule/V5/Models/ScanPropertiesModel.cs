/*
 * Holds the scan settings of a V5 flow. Each setting has a Changeable boolean beside it:
 * digitalization quality, paper size, orientation, color mode, blank-page handling and scan mode.
 * Value and flag are independent properties. DigitalizationQuality and PaperSize stay plain ints,
 * so any number is accepted here.
 */
using tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V5;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.ScanFlowsModule.V5.Models
{
    public class ScanPropertiesModel : IScanProperties
    {
        #region IScanProperties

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
        #endregion
    }
}
