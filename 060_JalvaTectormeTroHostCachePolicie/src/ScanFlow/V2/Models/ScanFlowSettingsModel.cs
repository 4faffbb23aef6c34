/*
 * Shared-folder settings sent to the client; user and password are empty strings when
 * authentication is off.
 */
namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V2.Models
{
    public class ScanFlowSettingsModel
    {
        public string SharedFolder { get; set; }
        public bool UseAthentication { get; set; }
        public string AuthenticationUser { get; set; }
        public string AuthenticationPassword { get; set; }
    }
}
