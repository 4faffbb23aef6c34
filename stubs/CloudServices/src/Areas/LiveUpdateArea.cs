// Stand-in for the cloud services the host calls: the LiveUpdate server (the IUpdater510 service
// that 083's Updater510Client calls from the LiveUpdate host service).
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CloudServices.Areas
{
    /// <summary>
    /// POST LiveUpdate/Updater510.svc: SOAP 1.1 as WCF's basicHttpBinding sends it, the operations
    /// of IUpdater510 in the namespace http://tempuri.org/. Data under DATA/liveupdate/:
    /// packages/tormeTro.Host/{version}/{file}, the host packages, and configs-packs/{machineName}/{file},
    /// the configuration packs for one machine; both are downloaded with GET LiveUpdate/files/{path under
    /// DATA/liveupdate}. Written by the stand-in: results.json, every result a machine reports.
    /// IsItWorking: true.
    /// RequestTormeTroHostUpdate(.., installedVersion, ..): true with the newest package above the
    /// installed version (availableVersion, fileName, urlDownload), false when there is none; an
    /// installed version that is no version (a host that never wrote one) is below every package.
    /// RequestTormeTroHostConfigsPack(.., machineName, ..): true with the first pack of the machine
    /// (by name) that the machine has not reported as applied, false when there is none.
    /// SaveTormeTroHostUpdateResult, SaveTormeTroHostConfigsPackResult: kept in results.json.
    /// </summary>
    public class LiveUpdateArea : ICloudArea
    {
        private static readonly XNamespace Tempuri = "http://tempuri.org/";
        private static readonly object ResultsSync = new object();

        public string Name => "liveupdate";

        public void Register(RouteTable routes, CloudServer server)
        {
            routes.Add(this, "POST", "LiveUpdate/Updater510.svc", request => Serve(server, request));
            routes.Add(this, "GET", "LiveUpdate/files/{*path}", request =>
            {
                string path = server.DataPath("liveupdate", request.RouteValues["path"]);
                return path == null || !File.Exists(path)
                    ? CloudResponse.Error(404, "404", "No file " + request.RouteValues["path"])
                    : new CloudResponse { ContentType = "application/octet-stream", RawBody = File.ReadAllBytes(path) };
            });
        }

        private static CloudResponse Serve(CloudServer server, CloudRequest request)
        {
            XElement operation = Soap.ReadOperation(request, out _);
            Func<string, string> value = name => (string)operation.Element(Tempuri + name) ?? string.Empty;
            string machineName = value("machineName");

            switch (operation.Name.LocalName)
            {
                case "IsItWorking":
                    return Answer(operation, true);
                case "RequestTormeTroHostUpdate":
                    Version installed;
                    if (!Version.TryParse(value("installedVersion"), out installed))
                        installed = new Version(0, 0);
                    string packages = server.DataPath("liveupdate", "packages", "tormeTro.Host");
                    var newest = (Directory.Exists(packages) ? Directory.GetDirectories(packages) : new string[0])
                        .Select(folder => new { Folder = folder, Version = Version.TryParse(Path.GetFileName(folder), out Version version) ? version : null })
                        .Where(p => p.Version != null && p.Version > installed && Directory.GetFiles(p.Folder).Length > 0)
                        .OrderByDescending(p => p.Version).FirstOrDefault();
                    if (newest == null)
                        return Answer(operation, false, "availableVersion", "", "fileName", "", "urlDownload", "");
                    string file = Directory.GetFiles(newest.Folder).OrderBy(f => f, StringComparer.OrdinalIgnoreCase).First();
                    return Answer(operation, true, "availableVersion", Path.GetFileName(newest.Folder), "fileName", Path.GetFileName(file),
                        "urlDownload", Url(server, "packages", "tormeTro.Host", Path.GetFileName(newest.Folder), Path.GetFileName(file)));
                case "RequestTormeTroHostConfigsPack":
                    string packs = server.DataPath("liveupdate", "configs-packs", machineName);
                    string[] applied = Results(server).Where(r => (string)r["Kind"] == "ConfigsPack" && (bool)r["Succeeded"]
                        && string.Equals((string)r["MachineName"], machineName, StringComparison.OrdinalIgnoreCase)).Select(r => (string)r["Name"]).ToArray();
                    string pack = machineName.Length == 0 || packs == null || !Directory.Exists(packs) ? null
                        : Directory.GetFiles(packs).Select(Path.GetFileName).OrderBy(f => f, StringComparer.OrdinalIgnoreCase).FirstOrDefault(f => !applied.Contains(f));
                    return pack == null
                        ? Answer(operation, false, "fileName", "", "urlDownload", "")
                        : Answer(operation, true, "fileName", pack, "urlDownload", Url(server, "configs-packs", machineName, pack));
                case "SaveTormeTroHostUpdateResult":
                    return Keep(server, operation, value, "Update", value("updatedVersion"), value("succeeded"));
                case "SaveTormeTroHostConfigsPackResult":
                    return Keep(server, operation, value, "ConfigsPack", value("configsPackName"), value("succeed"));
                default:
                    return Soap.Fault("soap:Client", "Unknown operation " + operation.Name.LocalName);
            }
        }

        private static JArray Results(CloudServer server)
        {
            return JArray.Parse(server.ReadData("liveupdate", "results.json") ?? "[]");
        }

        private static CloudResponse Keep(CloudServer server, XElement operation, Func<string, string> value, string kind, string name, string succeeded)
        {
            lock (ResultsSync)
            {
                JArray results = Results(server);
                results.Add(new JObject
                {
                    ["Kind"] = kind, ["EnterpriseKey"] = value("enterpriseKey"), ["EnterpriseName"] = value("enterpriseName"),
                    ["MachineName"] = value("machineName"), ["MachineStrongName"] = value("machineStrongName"), ["Name"] = name,
                    ["Succeeded"] = succeeded == "true", ["Description"] = value("description"), ["ReceivedUtc"] = DateTime.UtcNow
                });
                server.WriteData(results.ToString(Formatting.Indented), "liveupdate", "results.json");
            }
            return Answer(operation, null);
        }

        private static string Url(CloudServer server, params string[] parts)
        {
            return server.BaseAddress + "LiveUpdate/files/" + string.Join("/", parts.Select(Uri.EscapeDataString));
        }

        /// <summary>
        /// {Operation}Response with {Operation}Result (none for a void operation), then the ref
        /// parameters as name/value pairs.
        /// </summary>
        private static CloudResponse Answer(XElement operation, bool? result, params string[] refValues)
        {
            string name = operation.Name.LocalName;
            XElement response = new XElement(Tempuri + (name + "Response"));
            if (result != null)
                response.Add(new XElement(Tempuri + (name + "Result"), result.Value ? "true" : "false"));
            for (int i = 0; i + 1 < refValues.Length; i += 2)
                response.Add(new XElement(Tempuri + refValues[i], refValues[i + 1]));
            return Soap.Envelope(response, 200);
        }
    }
}
