/*
 * Identifies a USB monitoring entry by its brand name and model name strings.
 */
namespace JalvaTec.tormeTro.Host.MPS.Domain.ParsedModels
{
    public class UsbMonitoringModel
    {
        #region Public Properties

        public string BrandName { get; set; }

        public string ModelName { get; set; }

        #endregion
    }
}
