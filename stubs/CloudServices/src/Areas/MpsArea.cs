// Stand-in for the cloud services the host calls: the MPS DataCenter API (034, base {server}PrintHosts/api/).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CloudServices.Areas
{
    /// <summary>
    /// The MPS DataCenter API under PrintHosts/api/. Every call needs the header api-version: 1.0
    /// (400 otherwise); errors carry {"Message": ...}. Data:
    /// DATA/mps/status.json ({"IsWorking": true, "Version": 5}; status/* is 404 without it);
    /// DATA/mps/enterprises/{enterpriseKey}.json (any object): the enterprises new-key registers
    /// hosts for;
    /// DATA/mps/print-hosts/{hostKey}/host.json ({"EnterpriseKey": ..., "IsDisabled": false,
    /// "DisabledDate": ...}): a registered host; new-key writes it, update-key and uninstall-key
    /// change it ("Uninstalled": true makes the key unknown again);
    /// DATA/mps/print-hosts/{hostKey}/{resource}.json, what the host's GET routes return:
    /// printers.json (SynchronizationID, AddressesToMonitor, AddressesToIgnore,
    /// SerialNumbersToIgnore: the change set of that synchronization), configurations.json
    /// ([{PrintHostConfigurationKey, PrintHostConfigurationValue}]), snmp-communities.json,
    /// http-authentications.json, generic-events.json, events-discart-rules.json,
    /// brands-supplies-monitoring.json, usb-monitoring-models.json (lists), broadcast-addresses.json,
    /// unicast-addresses.json, monitoring-brands.json (objects). A missing list is empty.
    /// A printers synchronization (start, set, end) is kept as monitored-printers.json and a
    /// migration as migrated.json in the host's folder.
    /// </summary>
    public class MpsArea : ICloudArea
    {
        private const string Root = "PrintHosts/api/";
        private const string Host = Root + "print-hosts/{key}/";
        private static readonly object HostsSync = new object();

        /// <summary>
        /// Printers received by printers/set for each host key between its start and end calls.
        /// </summary>
        private readonly Dictionary<string, JArray> _openSynchronizations = new Dictionary<string, JArray>(StringComparer.OrdinalIgnoreCase);

        public string Name => "mps";

        public void Register(RouteTable routes, CloudServer server)
        {
            routes.Add(this, "GET", Root + "status/is-working", request => Versioned(request, () => Status(server, "IsWorking")));
            routes.Add(this, "GET", Root + "status/version", request => Versioned(request, () => Status(server, "Version")));

            routes.Add(this, "POST", Root + "print-hosts/validate-key", request => Versioned(request, () => ValidateKey(server, request)));
            routes.Add(this, "POST", Root + "print-hosts/new-key", request => Versioned(request, () => NewKey(server, request)));
            routes.Add(this, "POST", Root + "print-hosts/update-key", request => Versioned(request, () => UpdateKey(server, request)));
            routes.Add(this, "POST", Root + "print-hosts/uninstall-key", request => Versioned(request, () => UninstallKey(server, request)));
            routes.Add(this, "POST", Root + "print-hosts/migrate-to-cloud", request => Versioned(request, () =>
                WithHost(server, Value(request, "PrintHostKey"), (key, host) =>
                {
                    server.WriteData(request.Body, "mps", "print-hosts", key, "migrated.json");
                    return Result(true);
                })));
            routes.Add(this, "GET", Host + "is-key-deactivated", request => HostCall(server, request, (key, host) =>
                CloudResponse.Json(new
                {
                    IsDisabled = host.Value<bool?>("IsDisabled") ?? false,
                    DisabledDate = host.Value<DateTime?>("DisabledDate") ?? DateTime.MinValue
                })));

            routes.Add(this, "GET", Host + "printers/{syncId}", request => HostCall(server, request, (key, host) => Printers(server, key, int.Parse(request.RouteValues["syncId"]))));
            routes.Add(this, "POST", Host + "printers/start-synchronization", request => HostCall(server, request, (key, host) =>
            {
                lock (_openSynchronizations)
                    _openSynchronizations[key] = new JArray();
                return Result(true);
            }));
            routes.Add(this, "POST", Host + "printers/set", request => HostCall(server, request, (key, host) =>
            {
                lock (_openSynchronizations)
                {
                    JArray printers;
                    if (!_openSynchronizations.TryGetValue(key, out printers))
                        return Message(400, "No printers synchronization started for this print host.");
                    JToken sent = request.BodyAsObject().GetValue("Printers", StringComparison.OrdinalIgnoreCase);
                    foreach (JToken printer in sent ?? new JArray())
                        printers.Add(printer);
                }
                return Result(true);
            }));
            routes.Add(this, "POST", Host + "printers/end-synchronization", request => HostCall(server, request, (key, host) =>
            {
                JArray printers;
                lock (_openSynchronizations)
                {
                    if (!_openSynchronizations.TryGetValue(key, out printers))
                        return Message(400, "No printers synchronization started for this print host.");
                    _openSynchronizations.Remove(key);
                }
                server.WriteData(printers.ToString(Formatting.None), "mps", "print-hosts", key, "monitored-printers.json");
                return Result(true);
            }));

            routes.Add(this, "GET", Host + "configurations", request => HostCall(server, request, (key, host) => List(server, key, "configurations.json")));
            routes.Add(this, "GET", Host + "configurations/{configurationKey}", request => HostCall(server, request, (key, host) =>
            {
                JToken configuration = JArray.Parse(server.ReadData("mps", "print-hosts", key, "configurations.json") ?? "[]")
                    .FirstOrDefault(c => string.Equals((string)c["PrintHostConfigurationKey"], request.RouteValues["configurationKey"], StringComparison.OrdinalIgnoreCase));
                return configuration == null
                    ? Message(404, "Configuration " + request.RouteValues["configurationKey"] + " not found.")
                    : CloudResponse.Json(configuration.ToString(Formatting.None));
            }));

            foreach (string resource in new[] { "snmp-communities", "http-authentications", "generic-events", "events-discart-rules", "brands-supplies-monitoring" })
            {
                string file = resource + ".json";
                routes.Add(this, "GET", Host + resource, request => HostCall(server, request, (key, host) => List(server, key, file)));
            }
            routes.Add(this, "GET", Host + "usb-monitoring-counters/monitoring-models", request => HostCall(server, request, (key, host) => List(server, key, "usb-monitoring-models.json")));
            routes.Add(this, "GET", Host + "broadcast-addresses", request => HostCall(server, request, (key, host) =>
                Record(server, key, "broadcast-addresses.json", new { EnabledBroadcastSearch = false, ListBroadcastAddresses = new object[0] })));
            routes.Add(this, "GET", Host + "unicast-addresses", request => HostCall(server, request, (key, host) =>
                Record(server, key, "unicast-addresses.json", new { EnabledUnicastSearch = false, ListUnicastAddress = new object[0] })));
            routes.Add(this, "GET", Host + "monitoring-brands", request => HostCall(server, request, (key, host) =>
                Record(server, key, "monitoring-brands.json", new { EnabledMonitoringSpecificBrands = false, Brands = new string[0] })));
        }

        private static CloudResponse Versioned(CloudRequest request, Func<CloudResponse> call)
        {
            return request.Header("api-version") == "1.0" ? call() : Message(400, "The api-version header must be 1.0.");
        }

        private static CloudResponse HostCall(CloudServer server, CloudRequest request, Func<string, JObject, CloudResponse> call)
        {
            return Versioned(request, () => WithHost(server, request.RouteValues["key"], call));
        }

        /// <summary>
        /// 404 for a key no host holds (or whose host was uninstalled).
        /// </summary>
        private static CloudResponse WithHost(CloudServer server, string key, Func<string, JObject, CloudResponse> call)
        {
            JObject host = ReadHost(server, key);
            return host == null ? Message(404, "Print host key " + key + " not found.") : call(key, host);
        }

        private static JObject ReadHost(CloudServer server, string key)
        {
            if (string.IsNullOrWhiteSpace(key) || server.DataPath("mps", "print-hosts", key, "host.json") == null)
                return null;
            string text = server.ReadData("mps", "print-hosts", key, "host.json");
            JObject host = text == null ? null : JObject.Parse(text);
            return host == null || (host.Value<bool?>("Uninstalled") ?? false) ? null : host;
        }

        private static CloudResponse Status(CloudServer server, string field)
        {
            string status = server.ReadData("mps", "status.json");
            if (status == null)
                return Message(404, "No status.");
            return CloudResponse.Json(JObject.Parse(status)[field].ToString(Formatting.None));
        }

        /// <summary>
        /// Known key of the same enterprise: true; another enterprise's key: false.
        /// </summary>
        private static CloudResponse ValidateKey(CloudServer server, CloudRequest request)
        {
            return WithHost(server, Value(request, "PrintHostKey"), (key, host) =>
                Result(string.Equals((string)host["EnterpriseKey"], Value(request, "EnterpriseKey"), StringComparison.OrdinalIgnoreCase)));
        }

        private static CloudResponse NewKey(CloudServer server, CloudRequest request)
        {
            string enterpriseKey = Value(request, "EnterpriseKey");
            if (string.IsNullOrWhiteSpace(enterpriseKey) || server.DataPath("mps", "enterprises", enterpriseKey + ".json") == null
                || server.ReadData("mps", "enterprises", enterpriseKey + ".json") == null)
                return Message(400, "Enterprise key " + enterpriseKey + " not found.");

            string key = Guid.NewGuid().ToString();
            JObject host = new JObject
            {
                ["EnterpriseKey"] = enterpriseKey,
                ["StrongName"] = Value(request, "StrongName"),
                ["MachineName"] = Value(request, "MachineName"),
                ["PrintHostServerIpAddresses"] = request.BodyAsObject().GetValue("PrintHostServerIpAddresses", StringComparison.OrdinalIgnoreCase),
                ["IsDisabled"] = false
            };
            lock (HostsSync)
                server.WriteData(host.ToString(), "mps", "print-hosts", key, "host.json");
            return CloudResponse.Json(new { PrintHostKey = key });
        }

        private static CloudResponse UpdateKey(CloudServer server, CloudRequest request)
        {
            return WithHost(server, Value(request, "PrintHostKey"), (key, host) =>
            {
                if (!string.Equals((string)host["EnterpriseKey"], Value(request, "EnterpriseKey"), StringComparison.OrdinalIgnoreCase))
                    return Message(400, "Print host key " + key + " does not belong to this enterprise.");
                foreach (string field in new[] { "StrongName", "MachineName", "OperationalSystem", "PrintHostVersion", "PrintHostServerIpAddresses" })
                    host[field] = request.BodyAsObject().GetValue(field, StringComparison.OrdinalIgnoreCase);
                lock (HostsSync)
                    server.WriteData(host.ToString(), "mps", "print-hosts", key, "host.json");
                return Result(true);
            });
        }

        private static CloudResponse UninstallKey(CloudServer server, CloudRequest request)
        {
            return WithHost(server, Value(request, "PrintHostKey"), (key, host) =>
            {
                if (!string.Equals((string)host["EnterpriseKey"], Value(request, "EnterpriseKey"), StringComparison.OrdinalIgnoreCase))
                    return Result(false);
                host["Uninstalled"] = true;
                lock (HostsSync)
                    server.WriteData(host.ToString(), "mps", "print-hosts", key, "host.json");
                return Result(true);
            });
        }

        /// <summary>
        /// The stored change set when it is newer than the host's synchronization; otherwise no
        /// changes, under the ID the host sent.
        /// </summary>
        private static CloudResponse Printers(CloudServer server, string key, int lastSynchronizationId)
        {
            JObject printers = JObject.Parse(server.ReadData("mps", "print-hosts", key, "printers.json") ?? "{\"SynchronizationID\":0}");
            if ((printers.Value<int?>("SynchronizationID") ?? 0) <= lastSynchronizationId)
                printers = new JObject { ["SynchronizationID"] = lastSynchronizationId };
            return CloudResponse.Json(printers.ToString(Formatting.None));
        }

        private static CloudResponse List(CloudServer server, string key, string file)
        {
            return CloudResponse.Json(server.ReadData("mps", "print-hosts", key, file) ?? "[]");
        }

        private static CloudResponse Record(CloudServer server, string key, string file, object empty)
        {
            string text = server.ReadData("mps", "print-hosts", key, file);
            return text != null ? CloudResponse.Json(text) : CloudResponse.Json(empty);
        }

        private static string Value(CloudRequest request, string field)
        {
            return (string)request.BodyAsObject().GetValue(field, StringComparison.OrdinalIgnoreCase);
        }

        private static CloudResponse Result(bool result)
        {
            return CloudResponse.Json(new { Result = result });
        }

        private static CloudResponse Message(int status, string message)
        {
            return CloudResponse.Json(new { Message = message }, status);
        }
    }
}
