/*
 * One brand name in the migration list of monitored brands.
 */
namespace JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi.Commands.MigrateToCloudCommands
{
    public class MonitoringBrandsCommand
    {
        public string BrandName { get; set; }
    }
}
