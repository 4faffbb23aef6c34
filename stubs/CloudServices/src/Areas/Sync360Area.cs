// Stand-in for the cloud services the host calls: the 360 sync-host API (015 IdentityApi,
// ServerConfigurationsApi and the OData clients of users, accounts, domains, printers, policies,
// scan flows and save-toner rules; base {server}sync-host-api/).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CloudServices.Areas
{
    /// <summary>
    /// The 360 sync-host API under sync-host-api/. An enterprise is the folder DATA/360/{key}/
    /// (key = the EnterpriseKey header); a request with an unknown key answers 401.
    /// <list type="bullet">
    /// <item>POST api/v1/register ({UniqueKey, MachineName}) answers {SecretKey, ClientId} and keeps
    /// the host as hosts/{ClientId}.json; POST api/v1/token ({SecretKey, ClientId}) answers
    /// {AccessToken, ExpiresIn, TokenType} for a registered host and keeps the token as
    /// tokens/{AccessToken}.json (deleting that file revokes it). GET api/supported-versions and
    /// api/versions answer {"Versions": [...]} from versions.json (default v1 to v5).</item>
    /// <item>Every other route needs "Authorization: Bearer {token}" of a token issued and not
    /// expired (401 otherwise). GET api/v1/server-configuration answers server-configuration.json.
    /// GET odata/{version}/{collection} answers {"Items": [...]} from the JSON array
    /// odata/{version}/{collection}.json (no file: no items). With $filter=UpdatedDate gt {date}
    /// only items whose UpdatedDate (UTC; an item without one takes the file's write time) is
    /// later are given; $skip and $top page the result. POST api/v3/scan-flow-device is kept.</item>
    /// </list>
    /// </summary>
    public class Sync360Area : ICloudArea
    {
        private const string Root = "sync-host-api/";
        private const int TokenLifetimeSeconds = 3600;
        private static readonly string[] DefaultVersions = { "v1", "v2", "v3", "v4", "v5" };
        private static readonly object HostsSync = new object();

        public string Name => "sync-host";

        public void Register(RouteTable routes, CloudServer server)
        {
            routes.Add(this, "POST", Root + "api/v1/register", request => Enterprise(server, request, key =>
            {
                JObject command = request.BodyAsObject();
                string clientId = Guid.NewGuid().ToString("N");
                string secretKey = Guid.NewGuid().ToString("N") + Guid.NewGuid().ToString("N");
                JObject host = new JObject
                {
                    ["ClientId"] = clientId,
                    ["SecretKey"] = secretKey,
                    ["UniqueKey"] = command["UniqueKey"],
                    ["MachineName"] = command["MachineName"]
                };
                lock (HostsSync)
                    server.WriteData(host.ToString(), "360", key, "hosts", clientId + ".json");
                return CloudResponse.Json(new { SecretKey = secretKey, ClientId = clientId });
            }));

            routes.Add(this, "POST", Root + "api/v1/token", request => Enterprise(server, request, key =>
            {
                JObject command = request.BodyAsObject();
                string clientId = (string)command["ClientId"];
                string hostFile = string.IsNullOrEmpty(clientId) ? null : server.ReadData("360", key, "hosts", clientId + ".json");
                if (hostFile == null || (string)JObject.Parse(hostFile)["SecretKey"] != (string)command["SecretKey"])
                    return CloudResponse.Error(401, "401", "Unknown client or secret");

                string accessToken = Guid.NewGuid().ToString("N");
                JObject token = new JObject
                {
                    ["ClientId"] = clientId,
                    ["ExpiresUtc"] = DateTime.UtcNow.AddSeconds(TokenLifetimeSeconds)
                };
                server.WriteData(token.ToString(), "360", key, "tokens", accessToken + ".json");
                return CloudResponse.Json(new { AccessToken = accessToken, ExpiresIn = TokenLifetimeSeconds, TokenType = "Bearer" });
            }));

            foreach (string versionsRoute in new[] { "api/supported-versions", "api/versions" })
            {
                routes.Add(this, "GET", Root + versionsRoute, request => Enterprise(server, request, key =>
                {
                    string versions = server.ReadData("360", key, "versions.json");
                    return CloudResponse.Json(new { Versions = versions == null ? DefaultVersions : JArray.Parse(versions).ToObject<string[]>() });
                }));
            }

            routes.Add(this, "GET", Root + "api/v1/server-configuration", request => Authorized(server, request, key =>
            {
                string configuration = server.ReadData("360", key, "server-configuration.json");
                return configuration == null
                    ? CloudResponse.Error(404, "404", "No server configuration")
                    : CloudResponse.Json(configuration);
            }));

            routes.Add(this, "GET", Root + "odata/{version}/{collection}", request => Authorized(server, request, key =>
                CloudResponse.Json(new JObject { ["Items"] = new JArray(Collection(server, key, request).Cast<object>().ToArray()) }.ToString(Formatting.None))));

            // Devices using scan flows: only kept (CloudServer.Received and DATA/received/sync-host.jsonl).
            routes.Add(this, "POST", Root + "api/v3/scan-flow-device", request => Authorized(server, request, key => CloudResponse.NoContent()));
        }

        /// <summary>
        /// The items of odata/{version}/{collection}.json that pass $filter=UpdatedDate gt ..., then
        /// $skip and $top.
        /// </summary>
        private static IEnumerable<JObject> Collection(CloudServer server, string key, CloudRequest request)
        {
            string path = server.DataPath("360", key, "odata", request.RouteValues["version"], request.RouteValues["collection"] + ".json");
            if (path == null || !File.Exists(path))
                return Enumerable.Empty<JObject>();

            DateTime written = File.GetLastWriteTimeUtc(path);
            IEnumerable<JObject> items = JArray.Parse(File.ReadAllText(path)).OfType<JObject>();

            string filter = request.Query["$filter"];
            const string updatedAfter = "UpdatedDate gt ";
            if (!string.IsNullOrEmpty(filter) && filter.StartsWith(updatedAfter, StringComparison.OrdinalIgnoreCase))
            {
                DateTime since = DateTime.Parse(filter.Substring(updatedAfter.Length).Trim(), CultureInfo.InvariantCulture,
                    DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
                items = items.Where(item => UpdatedDate(item, written) > since);
            }

            int skip;
            if (int.TryParse(request.Query["$skip"], out skip))
                items = items.Skip(skip);
            int top;
            if (int.TryParse(request.Query["$top"], out top))
                items = items.Take(top);
            return items.ToList();
        }

        private static DateTime UpdatedDate(JObject item, DateTime fileWritten)
        {
            JToken updated = item["UpdatedDate"];
            if (updated == null || updated.Type == JTokenType.Null)
                return fileWritten;
            return updated.Type == JTokenType.Date
                ? updated.Value<DateTime>().ToUniversalTime()
                : DateTime.Parse((string)updated, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
        }

        /// <summary>
        /// The EnterpriseKey header must name an enterprise folder under DATA/360/.
        /// </summary>
        internal static CloudResponse Enterprise(CloudServer server, CloudRequest request, Func<string, CloudResponse> handler)
        {
            string key = request.Header("EnterpriseKey");
            string folder = string.IsNullOrEmpty(key) ? null : server.DataPath("360", key);
            if (folder == null || !Directory.Exists(folder))
                return CloudResponse.Error(401, "401", "Unknown enterprise key");
            return handler(key);
        }

        /// <summary>
        /// The bearer token must be one this enterprise issued and not yet expired or revoked.
        /// </summary>
        internal static CloudResponse Authorized(CloudServer server, CloudRequest request, Func<string, CloudResponse> handler)
        {
            return Enterprise(server, request, key =>
            {
                string authorization = request.Header("Authorization") ?? string.Empty;
                const string bearer = "Bearer ";
                string accessToken = authorization.StartsWith(bearer, StringComparison.OrdinalIgnoreCase)
                    ? authorization.Substring(bearer.Length).Trim()
                    : string.Empty;
                string tokenFile = accessToken.Length == 0 || accessToken.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0
                    ? null
                    : server.ReadData("360", key, "tokens", accessToken + ".json");
                if (tokenFile == null || JObject.Parse(tokenFile).Value<DateTime>("ExpiresUtc").ToUniversalTime() <= DateTime.UtcNow)
                    return CloudResponse.Error(401, "401", "Invalid or expired token");
                return handler(key);
            });
        }
    }
}
