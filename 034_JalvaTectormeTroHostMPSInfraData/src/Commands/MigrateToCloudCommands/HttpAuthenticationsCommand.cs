/*
 * One named set of HTTP credentials, with the port they apply to, for the migration payload.
 */
namespace JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi.Commands.MigrateToCloudCommands
{
    public class HttpAuthenticationsCommand
    {
        public string HttpName { get; set; }
        public string HttpUser { get; set; }
        public string HttpPass { get; set; }
        public int HttpPort { get; set; }
    }
}
