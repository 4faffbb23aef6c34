/*
 * Groups scan settings, each paired with a Changeable boolean of matching name. Nothing here links
 * a flag to its setting or checks any value.
 */
using JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V2.Enums;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V2.Models
{
    public class ScanPropertiesModel
    {
        /// <summary>
        /// DigitalizationQuality and PaperSize are plain ints, so any number is accepted, unlike
        /// the enum-typed settings.
        /// </summary>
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
