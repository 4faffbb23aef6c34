namespace tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V4
{
    /// <summary>
    /// Contract of the 360 sync API object read into the host's model of the same shape.
    /// </summary>
    public interface IScanProperties
    {
        int DigitalizationQuality { get; set; }
        bool ChangeableDigitalizationQuality { get; set; }
        int PaperSize { get; set; }
        bool ChangeablePaperSize { get; set; }
        Orientation Orientation { get; set; }
        bool ChangeableOrientation { get; set; }
        ColorMode ColorMode { get; set; }
        bool ChangeableColorMode { get; set; }
        bool KeepBlankPages { get; set; }
        bool ChangeableKeepBlankPages { get; set; }
        ScanMode ScanMode { get; set; }
        bool ChangeableScanMode { get; set; }
    }
}
