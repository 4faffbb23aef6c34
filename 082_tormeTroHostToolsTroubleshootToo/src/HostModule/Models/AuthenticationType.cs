/*
 * Authentication modes; BuildAuthCommand sends the member name as the authenticationType text.
 */
namespace tormeTro.Host.Tools.TroubleshootTool.HostModule.Models
{
    public enum AuthenticationType
    {
        UserPassword = 0,
        PIN,
        SecurePIN,
        ProximityCard,
        SecureProximityCard
    }
}
