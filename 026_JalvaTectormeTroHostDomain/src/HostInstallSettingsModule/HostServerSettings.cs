using JalvaTec.tormeTro.Host.Domain.AccessControlConfigurationModule;
using JalvaTec.tormeTro.Host.Domain.ServerConfigurationModule;

namespace JalvaTec.tormeTro.Host.Domain.HostInstallSettingsModule
{
    /// <summary>
    /// Host server settings.
    /// </summary>
    public class HostServerSettings
    {
        /// <summary>
        /// Server type.
        /// </summary>
        public ServerType ServerType { get; set; }

        /// <summary>
        /// Enterprise key MPS.
        /// </summary>
        public string EnterpriseKeyMPS { get; set; }

        /// <summary>
        /// Enterprise key 360.
        /// </summary>
        public string EnterpriseKey360 { get; set; }
    }
}
