/*
 * Client ID and secret key, as returned by host registration.
 */
namespace JalvaTec.tormeTro.Host._360.Domain.IdentityModule
{
    public class HostSecret
    {
        public string SecretKey { get; set; }
        public string ClientId { get; set; }
    }
}
