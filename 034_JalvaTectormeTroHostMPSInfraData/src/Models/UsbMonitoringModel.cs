/*
 * One brand and model pair for USB monitoring.
 */
namespace JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi.Models
{
    public class UsbMonitoringModel
    {
        public string BrandName { get; set; }
        public string ModelName { get; set; }
    }
}
