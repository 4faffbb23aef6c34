// Stand-in for the cloud services the host calls: the quotas web service QuotasData.asmx (081
// QuotaRefresh's QuotasHelper.SyncQuotas proxy).
using System;
using System.Linq;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;

namespace CloudServices.Areas
{
    /// <summary>
    /// POST QuotasWS/QuotasData.asmx, SOAP 1.1 document/literal in the namespace
    /// http://api-quotas.tormetro.example/QuotasWS/. One operation:
    /// GetBalances(enterpriseName, enterpriseKey, adminDomain, adminLogon, adminPassword, userDomain,
    /// userLogon) answers the user's balances as JSON text
    /// ({"CorporativeBalance": {...}, "PersonalBalance": {...}}, a side the user has no balance on
    /// left out; values TotalPages, PagesMono, PagesColor, MoneyValue as text).
    /// Data under DATA/quotas-ws/{enterpriseKey}/: enterprise.json
    /// ({"EnterpriseName": .., "Administrators": [{"Domain", "Logon", "Password"}]}) and balances.json
    /// ([{"Domain", "Logon", "CorporativeBalance", "PersonalBalance"}]). A SOAP fault answers an unknown
    /// enterprise key or a name that is not the key's, an administrator not listed or a wrong password,
    /// and a user with no balances. Domains and logons compare case-insensitively.
    /// </summary>
    public class QuotasWsArea : ICloudArea
    {
        private const string ServiceNamespace = "http://api-quotas.tormetro.example/QuotasWS/";

        public string Name => "quotas-ws";

        public void Register(RouteTable routes, CloudServer server)
        {
            routes.Add(this, "POST", "QuotasWS/QuotasData.asmx", request => Serve(server, request));
        }

        private static CloudResponse Serve(CloudServer server, CloudRequest request)
        {
            XElement operation = Soap.ReadOperation(request, out _);
            if (operation.Name != XName.Get("GetBalances", ServiceNamespace))
                return Fault("soap:Client", "Unknown operation " + operation.Name.LocalName);

            Func<string, string> value = name => (string)operation.Element(XName.Get(name, ServiceNamespace)) ?? string.Empty;
            string key = value("enterpriseKey");

            string enterpriseText = key.Length == 0 ? null : server.ReadData("quotas-ws", key, "enterprise.json");
            JObject enterprise = enterpriseText == null ? null : JObject.Parse(enterpriseText);
            if (enterprise == null || !string.Equals((string)enterprise["EnterpriseName"], value("enterpriseName"), StringComparison.OrdinalIgnoreCase))
                return Fault("soap:Client", "Invalid enterprise.");

            bool isAdministrator = (enterprise["Administrators"] as JArray ?? new JArray()).Any(admin =>
                Same(admin["Domain"], value("adminDomain")) && Same(admin["Logon"], value("adminLogon"))
                && (string)admin["Password"] == value("adminPassword"));
            if (!isAdministrator)
                return Fault("soap:Client", "Invalid administrator credentials.");

            JArray balances = JArray.Parse(server.ReadData("quotas-ws", key, "balances.json") ?? "[]");
            JObject user = balances.OfType<JObject>().FirstOrDefault(b => Same(b["Domain"], value("userDomain")) && Same(b["Logon"], value("userLogon")));
            if (user == null)
                return Fault("soap:Client", "User " + value("userDomain") + "\\" + value("userLogon") + " has no balances.");

            JObject answer = new JObject();
            foreach (string side in new[] { "CorporativeBalance", "PersonalBalance" })
                if (user[side] != null && user[side].Type != JTokenType.Null)
                    answer[side] = user[side];

            return Soap.Envelope(new XElement(XName.Get("GetBalancesResponse", ServiceNamespace),
                new XElement(XName.Get("GetBalancesResult", ServiceNamespace), answer.ToString(Newtonsoft.Json.Formatting.None))), 200);
        }

        private static bool Same(JToken token, string text)
        {
            return string.Equals((string)token, text, StringComparison.OrdinalIgnoreCase);
        }

        private static CloudResponse Fault(string code, string message)
        {
            return Soap.Fault(code, message, new XElement("detail"));
        }
    }
}
