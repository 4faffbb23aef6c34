using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using CloudServices;
using dalvaLin.Agent.SDK.Setup;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.ServerSettings;
using tormeTro.Host.Antares.Application.Agents;
using tormeTro.Host.Antares.Infra.Framework.AgentsSDK;
using tormeTro.Host.Infra.Services.Manager;
using Xunit;

namespace Antares.Tests
{
    public class AgentsSdkManagerTests : IDisposable
    {
        private readonly string _data = Path.Combine(HostEnvironment.Init(), "cloud-" + Guid.NewGuid().ToString("N"));
        private readonly CloudServer _cloud;

        public AgentsSdkManagerTests()
        {
            Directory.CreateDirectory(Path.Combine(_data, "antares", "organizations"));
            Directory.CreateDirectory(Path.Combine(_data, "agent-sdk"));
            File.WriteAllText(Path.Combine(_data, "agent-sdk", "endpoints.json"),
                "{\"SDKApiEndPoint\":\"{self}agent-sdk/\",\"LogsApiEndPoint\":\"{self}agent-sdk/logs/\",\"SignalRApiEndpoint\":\"\"}");
            File.WriteAllText(Path.Combine(_data, "agent-sdk", "settings.json"),
                "{\"HeartBeatFrequencyInMinutes\":1,\"HostMonitoringFrequencyInMinutes\":5,\"BufferEventsFrequencyInMinutes\":5,\"Level\":4,\"IsEnabled\":true}");
            _cloud = new CloudServer(_data);
            _cloud.Start(0);
        }

        public void Dispose()
        {
            _cloud.Dispose();
        }

        private void RegisterOrganization(string enterpriseKey, Guid organizationId, string tenantName)
        {
            File.WriteAllText(Path.Combine(_data, "antares", "organizations", enterpriseKey + ".json"),
                "{\"id\":\"" + organizationId + "\",\"tenantName\":\"" + tenantName + "\"}");
        }

        [Fact]
        public void SetupStartsTheSdkAndSendsAHeartbeatOnlyOnceAnEnterpriseKeyIsSet()
        {
            // The helper is one per process and keeps the address of its first caller: the
            // platform address is set here to the stand-in, as the manager's own would be.
            var helper = AgentsSdkHelper.GetInstance(
                ServicesHelper.GetServiceNameByProcess(Process.GetCurrentProcess().ProcessName), _cloud.BaseAddress);
            var manager = new AgentsSdkManager(new AgentsSdkLegacyService(_cloud.BaseAddress));
            var organizationId = Guid.NewGuid();
            RegisterOrganization("test-enterprise-key", organizationId, "tenant-one");

            Settings.ServerType = ServerType.Hybrid;
            HybridTormetro.EnterpriseKeyMPS = string.Empty;
            manager.Setup();

            Assert.False(helper.AgentStarted);
            Assert.Empty(_cloud.Received);

            HybridTormetro.EnterpriseKeyMPS = "test-enterprise-key";
            manager.Setup();

            Assert.True(helper.AgentStarted);
            var registration = _cloud.Received.Single(r => r.Path == "agent-sdk/v1/auth").BodyAsObject();
            Assert.Equal(organizationId.ToString(), (string)registration["OrganizationId"]);
            Assert.Equal("tenant-one", (string)registration["TenantName"]);
            Assert.True(SpinWait.SpinUntil(() => _cloud.Received.Any(r => r.Method == "PUT" && r.Path == "agent-sdk/v1/agentservices/heartbeat"),
                TimeSpan.FromSeconds(30)));
        }

        [Fact]
        public void BufferedEventsAreSentAlthoughAnotherBufferFileIsCutShort()
        {
            var organizationId = Guid.NewGuid();
            RegisterOrganization("buffer-test-key", organizationId, "tenant-buffer");
            string workFolder = Path.Combine(_data, "sdk");
            string events = Path.Combine(workFolder, "events");
            Directory.CreateDirectory(events);
            string buffered = "{\"DisplayName\":\"Printer offline\",\"OccurrenceDateUTC\":\"2026-01-01T10:00:00Z\",\"AdditionalInfo\":\"\",\"Criticality\":2}";
            File.WriteAllText(Path.Combine(events, "20260101T10-00-00-000.txt"), buffered);
            File.WriteAllText(Path.Combine(events, "20260101T10-00-00-001.txt"), buffered.Substring(0, 30));

            var result = AgentSDK.Instance.Setup(o => o.SetWorkFolder(workFolder).SetAgentDisplayName("Buffer test")
                .SetServiceName("BufferTest").SetAgentType("Printer").SetVersion("1.0.0").SetModule("tormeTro Host")
                .SetHostType("Server").SetTenantName("tenant-buffer").SetOrganizationId(organizationId.ToString())
                .SetServerAddress(_cloud.BaseAddress + "agent-sdk/"), true, true);

            Assert.True(result.IsSuccess);
            Assert.True(SpinWait.SpinUntil(() => _cloud.Received.Any(r => r.Path == "agent-sdk/v1/agentservices/events" && r.Body.Contains("Printer offline")),
                TimeSpan.FromSeconds(30)));
            AgentSDK.Instance.Dispose();
        }

        [Fact]
        public void AnAgentStartedAgainAfterItsRemovalSendsHeartbeatsAgain()
        {
            var organizationId = Guid.NewGuid();
            RegisterOrganization("removal-test-key", organizationId, "tenant-removal");
            var result = AgentSDK.Instance.Setup(o => o.SetWorkFolder(Path.Combine(_data, "sdk")).SetAgentDisplayName("Removal test")
                .SetServiceName("RemovalTest").SetAgentType("Printer").SetVersion("1.0.0").SetModule("tormeTro Host")
                .SetHostType("Server").SetTenantName("tenant-removal").SetOrganizationId(organizationId.ToString())
                .SetServerAddress(_cloud.BaseAddress + "agent-sdk/"), true, true);
            Assert.True(result.IsSuccess);
            string agent = Directory.GetFiles(Path.Combine(_data, "agent-sdk", "agents")).Single();
            File.WriteAllText(agent, File.ReadAllText(agent).Replace("\"Removed\": false", "\"Removed\": true"));
            // The settings now say the agent is removed: its jobs are suspended.
            Assert.True(AgentSDK.Instance.Start().IsFailure);

            AgentSDK.Instance.Reset();
            DateTime restart = DateTime.UtcNow;
            Assert.True(AgentSDK.Instance.Start().IsSuccess);

            Assert.True(SpinWait.SpinUntil(() => _cloud.Received.Any(r => r.ReceivedUtc > restart && r.Method == "PUT" && r.Path == "agent-sdk/v1/agentservices/heartbeat"),
                TimeSpan.FromSeconds(20)));
            AgentSDK.Instance.Dispose();
        }

        [Fact]
        public void KeysAreUpdatedWhenOnlyTheTenantChanges()
        {
            var organizationId = Guid.NewGuid();
            RegisterOrganization("second-test-key", organizationId, "tenant-renamed");
            Settings.ServerType = ServerType.Cloud;
            CloudTormetro.EnterpriseKeyCloud = "second-test-key";
            Parameters.Set("AntaresAgentKeys", "{\"OrganizationId\":\"" + organizationId + "\",\"TenantName\":\"tenant-old\"}");
            var service = new AgentsSdkLegacyService(_cloud.BaseAddress);

            var keys = service.GetUpdatedKeys();

            Assert.True(service.AgentKeysHasBeenUpdated);
            Assert.Equal("tenant-renamed", keys.TenantName);
            Assert.Contains("tenant-renamed", Parameters.Get("AntaresAgentKeys"));
        }
    }
}
