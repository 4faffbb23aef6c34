/*
 * Holds the settings received from the server and stored as JSON: job frequencies in minutes, log
 * level and switch, the removal flag and the endpoint addresses. HasChanged compares every field
 * with another instance.
 */
using dalvaLin.Agent.SDK.Modules.Endpoints;
using dalvaLin.Agent.SDK.Modules.Logs.Model;

namespace dalvaLin.Agent.SDK.Modules.RemoteSettings
{
    internal class SDKRemoteSettings
    {
        public int HeartBeatFrequencyInMinutes { get; set; }
        public int HostMonitoringFrequencyInMinutes { get; set; }
        public int BufferEventsFrequencyInMinutes { get; set; }
        public LoggingLevelEnum Level { get; set; }
        public bool IsEnabled { get; set; }
        public bool AgentIsRemoved { get; set; }
        public SDKEndpointsSettings EndpointSettings { get; set; }

        /// <summary>
        /// EndpointSettings is compared with !=, which compares references unless
        /// SDKEndpointsSettings overloads the operator. In that case two equal copies read
        /// separately count as changed.
        /// </summary>
        public bool HasChanged(SDKRemoteSettings remoteSettings)
        {
            return HeartBeatFrequencyInMinutes != remoteSettings.HeartBeatFrequencyInMinutes ||
                   HostMonitoringFrequencyInMinutes != remoteSettings.HostMonitoringFrequencyInMinutes ||
                   BufferEventsFrequencyInMinutes != remoteSettings.BufferEventsFrequencyInMinutes ||
                   IsEnabled != remoteSettings.IsEnabled ||
                   Level != remoteSettings.Level ||
                   AgentIsRemoved != remoteSettings.AgentIsRemoved ||
                   EndpointSettings != remoteSettings.EndpointSettings;
        }
    }
}
