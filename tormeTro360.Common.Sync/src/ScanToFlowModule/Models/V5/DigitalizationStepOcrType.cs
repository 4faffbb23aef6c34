namespace tormeTro360.Common.Sync.Domain.ScanToFlowModule.Models.V5
{
    /// <summary>
    /// Whether OCR of a digitalization step is optional or required.
    /// </summary>
    public enum DigitalizationStepOcrType
    {
        Optional = 0,
        Required = 1
    }
}
