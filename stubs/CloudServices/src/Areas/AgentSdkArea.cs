// Stand-in for the cloud services the host calls: the agent SDK API (085, base {server}agent-sdk/).
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CloudServices.Areas
{
    /// <summary>
    /// The agent SDK API under agent-sdk/. Data:
    /// DATA/agent-sdk/endpoints.json (v1/endpoints: SDKApiEndPoint, LogsApiEndPoint, SignalRApiEndpoint);
    /// DATA/agent-sdk/settings.json (v1/agentservices/settings: HeartBeatFrequencyInMinutes,
    /// HostMonitoringFrequencyInMinutes, BufferEventsFrequencyInMinutes, Level, IsEnabled).
    /// v1/auth registers an agent of a registered organization (see AntaresArea) whose tenant
    /// matches, and keeps it as DATA/agent-sdk/agents/{token}.json; setting "Removed": true there
    /// marks the agent removed. Every other call needs the agent-token and tenant headers of a
    /// registered agent (401 otherwise).
    /// </summary>
    public class AgentSdkArea : ICloudArea
    {
        private const string Root = "agent-sdk/";
        private static readonly object AgentsSync = new object();

        public string Name => "agent-sdk";

        public void Register(RouteTable routes, CloudServer server)
        {
            routes.Add(this, "POST", Root + "v1/auth", request => Authenticate(server, request));
            routes.Add(this, "GET", Root + "v1/endpoints", request => Authorized(server, request, agent => Data(server, "endpoints.json")));
            routes.Add(this, "GET", Root + "v1/agentservices/settings", request => Authorized(server, request, agent =>
            {
                string settings = server.ReadData("agent-sdk", "settings.json");
                if (settings == null)
                    return CloudResponse.Error(404, "404", "No settings");
                JObject body = JObject.Parse(settings);
                body["AgentIsRemoved"] = agent.Value<bool?>("Removed") ?? false;
                return CloudResponse.Json(body.ToString(Formatting.None));
            }));
            routes.Add(this, "GET", Root + "v1/agentservices/logs", request => Authorized(server, request, agent =>
            {
                string settings = server.ReadData("agent-sdk", "settings.json");
                if (settings == null)
                    return CloudResponse.Error(404, "404", "No settings");
                JObject body = JObject.Parse(settings);
                return CloudResponse.Json(new { Id = 1, Level = body["Level"], IsEnabled = body["IsEnabled"] });
            }));
            // Calls whose content is only kept (CloudServer.Received and DATA/received/agent-sdk.jsonl).
            foreach (string[] call in new[]
                     {
                         new[] { "PUT", "v1/agentservices/heartbeat" },
                         new[] { "PUT", "v1/agentservices/notify-to-start" },
                         new[] { "PUT", "v1/agentservices" },
                         new[] { "POST", "v1/agentservices/host-monitoring" },
                         new[] { "POST", "v1/agentservices/event" },
                         new[] { "POST", "v1/agentservices/events" },
                         new[] { "POST", "{*logs}" }
                     })
            {
                string path = call[1];
                routes.Add(this, call[0], Root + path, request =>
                {
                    if (path == "{*logs}" && !request.RouteValues["logs"].EndsWith("v1/loggings", StringComparison.OrdinalIgnoreCase))
                        return CloudResponse.Error(404, "404", "No route for " + request.Path);
                    return Authorized(server, request, agent => CloudResponse.NoContent());
                });
            }
        }

        private static CloudResponse Data(CloudServer server, string file)
        {
            string data = server.ReadData("agent-sdk", file);
            return data == null ? CloudResponse.Error(404, "404", "No " + file) : CloudResponse.Json(data);
        }

        /// <summary>
        /// The organization id and tenant of the registration must name a registered organization,
        /// and the tenant header must be that tenant. The module keeps one id for all its agents.
        /// </summary>
        private static CloudResponse Authenticate(CloudServer server, CloudRequest request)
        {
            JObject registration = request.BodyAsObject();
            string organizationId = (string)registration["OrganizationId"];
            string tenantName = (string)registration["TenantName"];
            bool known = AntaresArea.Organizations(server).Any(o =>
                string.Equals((string)o["id"], organizationId, StringComparison.OrdinalIgnoreCase) &&
                string.Equals((string)o["tenantName"], tenantName, StringComparison.Ordinal));
            if (!known || !string.Equals(request.Header("tenant"), tenantName, StringComparison.Ordinal))
                return CloudResponse.Error(401, "401", "Unknown organization or tenant");

            lock (AgentsSync)
            {
                string moduleName = (string)registration["ModuleName"];
                Guid moduleId = Agents(server)
                    .Where(a => (string)a["Registration"]?["ModuleName"] == moduleName)
                    .Select(a => (Guid?)a["ModuleId"])
                    .FirstOrDefault() ?? Guid.NewGuid();
                string token = Guid.NewGuid().ToString("N");
                JObject agent = new JObject
                {
                    ["AgentToken"] = token,
                    ["ModuleId"] = moduleId,
                    ["TenantName"] = tenantName,
                    ["Removed"] = false,
                    ["Registration"] = registration
                };
                server.WriteData(agent.ToString(), "agent-sdk", "agents", token + ".json");
                return CloudResponse.Json(new { AgentToken = token, ModuleId = moduleId });
            }
        }

        private static CloudResponse Authorized(CloudServer server, CloudRequest request, Func<JObject, CloudResponse> handler)
        {
            string token = request.Header("agent-token");
            string agentFile = string.IsNullOrEmpty(token) ? null : server.ReadData("agent-sdk", "agents", token + ".json");
            JObject agent = agentFile == null ? null : JObject.Parse(agentFile);
            if (agent == null || !string.Equals((string)agent["TenantName"], request.Header("tenant"), StringComparison.Ordinal))
                return CloudResponse.Error(401, "401", "Unknown agent token or tenant");
            return handler(agent);
        }

        private static JObject[] Agents(CloudServer server)
        {
            string folder = server.DataPath("agent-sdk", "agents");
            return Directory.Exists(folder)
                ? Directory.GetFiles(folder, "*.json").Select(f => JObject.Parse(File.ReadAllText(f))).ToArray()
                : new JObject[0];
        }
    }
}
