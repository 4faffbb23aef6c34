/*
 * Supply monitoring interval for one brand and model pair in the migration payload.
 */
namespace JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi.Commands.MigrateToCloudCommands
{
    public class BrandSupplyMonitoringsCommand
    {
        public string BrandName { get; set; }
        public string ModelName { get; set; }
        public int MonitoringInterval { get; set; }
    }
}
