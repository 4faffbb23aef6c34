// Stand-in for the cloud services the host calls: the Antares integration API (046/047).
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace CloudServices.Areas
{
    /// <summary>
    /// GET integration-tool/api/Organizations/{enterpriseKey}: the organization registered for the
    /// key, DATA/antares/organizations/{enterpriseKey}.json (<c>{"id":"guid","tenantName":"name"}</c>);
    /// 404 for a key nobody registered.
    /// </summary>
    public class AntaresArea : ICloudArea
    {
        public string Name => "antares";

        public void Register(RouteTable routes, CloudServer server)
        {
            routes.Add(this, "GET", "integration-tool/api/Organizations/{key}", request =>
            {
                string organization = server.ReadData("antares", "organizations", request.RouteValues["key"] + ".json");
                return organization == null
                    ? CloudResponse.Error(404, "404", "Organization not found for this enterprise key")
                    : CloudResponse.Json(organization);
            });
        }

        /// <summary>
        /// Every registered organization, for the areas that check an organization and its tenant.
        /// </summary>
        public static IEnumerable<JObject> Organizations(CloudServer server)
        {
            string folder = server.DataPath("antares", "organizations");
            if (!Directory.Exists(folder))
                return Enumerable.Empty<JObject>();
            return Directory.GetFiles(folder, "*.json").Select(f => JObject.Parse(File.ReadAllText(f)));
        }
    }
}
