/*
 * Supply monitoring interval for one brand and model pair.
 */
namespace JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi.Models
{
    public class BrandsSuppliesMonitoringModel
    {
        public string BrandName { get; set; }
        public string ModelName { get; set; }
        public int MonitoringInterval { get; set; }
    }
}
