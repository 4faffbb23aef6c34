/*
 * One print-host configuration key and value pair.
 */
namespace JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi.Models
{
    public class ConfigurationModel
    {
        public string PrintHostConfigurationKey { get; set; }
        public string PrintHostConfigurationValue { get; set; }
    }
}
