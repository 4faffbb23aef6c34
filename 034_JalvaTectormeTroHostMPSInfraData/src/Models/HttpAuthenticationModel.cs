/*
 * One set of HTTP credentials with its port, tied to a print host by a numeric ID.
 */
namespace JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi.Models
{
    public class HttpAuthenticationModel
    {
        public int PrintHostID { get; set; }
        public string HttpName { get; set; }
        public string HttpUser { get; set; }
        public string HttpPass { get; set; }
        public int HttpPort { get; set; }
    }
}
