// Stand-in for the cloud services the host calls: a SharePoint site's REST upload, as the scan
// flows' SharePoint destination (tormeTro.Host._360.Infra.Data.SendFiles ScanFlowSharePointManager)
// calls it. The login is not checked (no authentication challenge); the form digest is.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace CloudServices.Areas
{
    /// <summary>
    /// SharePoint sites under sharepoint/ (a destination's server address is {self}sharepoint).
    /// POST {site}/_api/contextinfo hands out a form digest; POST
    /// {site}/_api/web/GetFolderByServerRelativeUrl('{folder}')/Files/add(url='{name}',overwrite=..)
    /// with that digest in X-RequestDigest keeps the body as DATA/{folder}/{name} (the folder is
    /// server-relative, e.g. /sharepoint/sites/scan/Shared Documents/inbox; missing folders are made).
    /// A file that exists with overwrite=false answers 400, an unknown digest 403.
    /// </summary>
    public class SharePointArea : ICloudArea
    {
        private const string Root = "sharepoint";
        private static readonly Regex AddFile = new Regex(
            @"^(?<site>.*?)/?_api/web/GetFolderByServerRelativeUrl\('(?<folder>(?:[^']|'')*)'\)/Files/add\(url='(?<name>(?:[^']|'')*)',overwrite=(?<overwrite>true|false)\)$",
            RegexOptions.IgnoreCase);
        private readonly ConcurrentDictionary<string, DateTime> _digests = new ConcurrentDictionary<string, DateTime>();

        public string Name => "sharepoint";

        public void Register(RouteTable routes, CloudServer server)
        {
            routes.Add(this, "POST", Root + "/{*path}", request =>
            {
                string path = request.RouteValues["path"];
                if (path.EndsWith("_api/contextinfo", StringComparison.OrdinalIgnoreCase))
                {
                    string digest = Guid.NewGuid().ToString("N") + "," + DateTime.UtcNow.ToString("R");
                    _digests[digest] = DateTime.UtcNow;
                    return CloudResponse.Json(new JObject
                    {
                        ["d"] = new JObject { ["GetContextWebInformation"] = new JObject { ["FormDigestValue"] = digest } }
                    }.ToString());
                }

                Match add = AddFile.Match(path);
                if (!add.Success)
                    return CloudResponse.Error(404, "404", "No SharePoint call " + path);

                string requestDigest = request.Header("X-RequestDigest");
                if (requestDigest == null || !_digests.ContainsKey(requestDigest))
                    return CloudResponse.Error(403, "-2130575251", "The security validation for this page is invalid.");

                string folder = add.Groups["folder"].Value.Replace("''", "'");
                string name = add.Groups["name"].Value.Replace("''", "'");
                string[] parts = folder.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).Concat(new[] { name }).ToArray();
                string file = server.DataPath(parts);
                if (file == null || parts[0] != Root || name.IndexOfAny(new[] { '/', '\\' }) >= 0)
                    return CloudResponse.Error(400, "400", "Invalid folder or file name.");
                if (File.Exists(file) && !bool.Parse(add.Groups["overwrite"].Value))
                    return CloudResponse.Error(400, "-2130575257", "A file with the name " + folder + "/" + name + " already exists.");

                Directory.CreateDirectory(Path.GetDirectoryName(file));
                File.WriteAllBytes(file, request.RawBody);
                return CloudResponse.Json(new JObject
                {
                    ["d"] = new JObject { ["Name"] = name, ["ServerRelativeUrl"] = folder.TrimEnd('/') + "/" + name, ["Length"] = request.RawBody.Length }
                }.ToString());
            });
        }
    }
}
