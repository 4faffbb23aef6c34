/*
 * Holds the shared folder and an authentication flag; ScanFlowsManager fills the user and password
 * with encrypted values, or with empty strings when authentication is off.
 */
namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V1.Models
{
    public class ScanFlowSettingsModel
    {
        public string SharedFolder { get; set; }
        public bool UseAthentication { get; set; }
        public string AuthenticationUser { get; set; }
        public string AuthenticationPassword { get; set; }
    }
}
