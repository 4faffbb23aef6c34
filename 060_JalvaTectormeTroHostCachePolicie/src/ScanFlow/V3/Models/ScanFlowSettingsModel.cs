/*
 * Carries the shared folder and authentication settings. The user and password fields hold
 * encrypted values, or empty strings when authentication is off.
 */
namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V3.Models
{
    public class ScanFlowSettingsModel
    {
        public string SharedFolder { get; set; }
        public bool UseAthentication { get; set; }
        public string AuthenticationUser { get; set; }
        public string AuthenticationPassword { get; set; }
    }
}
