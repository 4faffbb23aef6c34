// Stand-in for the cloud services the host calls: the 360 printer quotas API (015 QuotasApi and
// HostsApi, base {server}quotas-api/).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace CloudServices.Areas
{
    /// <summary>
    /// The 360 quotas API under quotas-api/, for the enterprise of the EnterpriseKey header
    /// (DATA/360/{key}/, as in <see cref="Sync360Area"/>; 401 for an unknown key). Data under
    /// DATA/360/{key}/quotas/: hosts.json ({strong name: host id}, filled by POST api/hosts/id/,
    /// which answers the bare id), balances.json (the array GET odata/quotas-printers-balances
    /// pages with $skip/$top and answers as {"Value": [...]}: PrinterID, SerialNumber, AddressMac,
    /// UnlimitedQuotas, TotalPages, PagesMono, PagesColor, MoneyValue, IsCorporative) and
    /// debits.json (the debits received). POST api/quotas/printers/debits takes the debits off the
    /// printers' balances; POST api/quotas/printers/update-debit/ replaces a received debit by its
    /// QuotaPrinterDebitHostID and answers the printer's new balance; POST api/quotas/printers/
    /// registers the host's printers in the sync-host printers (odata/v1/printers.json) and
    /// answers them with their new ids.
    /// </summary>
    public class Quotas360Area : ICloudArea
    {
        private const string Root = "quotas-api/";
        private static readonly object QuotasSync = new object();

        public string Name => "quotas";

        public void Register(RouteTable routes, CloudServer server)
        {
            routes.Add(this, "POST", Root + "api/hosts/id", request => Sync360Area.Enterprise(server, request, key =>
            {
                string strongName = (string)request.BodyAsObject()["StrongName"] ?? string.Empty;
                lock (QuotasSync)
                {
                    JObject hosts = ReadObject(server, key, "hosts.json");
                    if (hosts[strongName] == null)
                        hosts[strongName] = hosts.Properties().Select(p => (int)p.Value).DefaultIfEmpty(0).Max() + 1;
                    server.WriteData(hosts.ToString(), "360", key, "quotas", "hosts.json");
                    return CloudResponse.Json(((int)hosts[strongName]).ToString());
                }
            }));

            routes.Add(this, "GET", Root + "odata/quotas-printers-balances", request => Sync360Area.Enterprise(server, request, key =>
            {
                IEnumerable<JToken> balances = ReadArray(server, key, "balances.json");
                int skip;
                if (int.TryParse(request.Query["$skip"], out skip))
                    balances = balances.Skip(skip);
                int top;
                if (int.TryParse(request.Query["$top"], out top))
                    balances = balances.Take(top);
                return CloudResponse.Json(new JObject { ["Value"] = new JArray(balances.Cast<object>().ToArray()) }.ToString());
            }));

            routes.Add(this, "POST", Root + "api/quotas/printers/debits", request => Sync360Area.Enterprise(server, request, key =>
            {
                JArray debits = JArray.Parse(request.Body);
                lock (QuotasSync)
                {
                    JArray balances = ReadArray(server, key, "balances.json");
                    JArray received = ReadArray(server, key, "debits.json");
                    foreach (JObject debit in debits.OfType<JObject>())
                    {
                        Apply(balances, debit, -1);
                        received.Add(debit);
                    }
                    server.WriteData(balances.ToString(), "360", key, "quotas", "balances.json");
                    server.WriteData(received.ToString(), "360", key, "quotas", "debits.json");
                }
                return CloudResponse.NoContent();
            }));

            routes.Add(this, "POST", Root + "api/quotas/printers/update-debit", request => Sync360Area.Enterprise(server, request, key =>
            {
                JObject command = request.BodyAsObject();
                lock (QuotasSync)
                {
                    JArray balances = ReadArray(server, key, "balances.json");
                    JArray received = ReadArray(server, key, "debits.json");
                    JObject debit = received.OfType<JObject>().FirstOrDefault(d =>
                        (long?)d["QuotaPrinterDebitHostID"] == (long?)command["QuotaPrinterDebitHostID"]);
                    if (debit == null)
                        return CloudResponse.Error(404, "404", "Debit not found");

                    Apply(balances, debit, 1);
                    foreach (string field in new[] { "TotalPages", "PagesColor", "PagesMono", "MoneyValue" })
                        debit[field] = command[field];
                    JObject balance = Apply(balances, debit, -1);
                    server.WriteData(balances.ToString(), "360", key, "quotas", "balances.json");
                    server.WriteData(received.ToString(), "360", key, "quotas", "debits.json");
                    return CloudResponse.Json(new JArray(balance ?? new JObject()).ToString());
                }
            }));

            routes.Add(this, "POST", Root + "api/quotas/printers", request => Sync360Area.Enterprise(server, request, key =>
            {
                JArray commands = JArray.Parse(request.Body);
                var registered = new JArray();
                lock (QuotasSync)
                {
                    string printersFile = server.ReadData("360", key, "odata", "v1", "printers.json");
                    JArray printers = printersFile == null ? new JArray() : JArray.Parse(printersFile);
                    int nextId = printers.OfType<JObject>().Select(p => (int?)p["ID"] ?? 0).DefaultIfEmpty(0).Max() + 1;
                    foreach (JObject command in commands.OfType<JObject>())
                    {
                        int id = nextId++;
                        printers.Add(new JObject
                        {
                            ["ID"] = id,
                            ["Name"] = command["PrinterName"],
                            ["SerialNumber"] = command["SerialNumber"],
                            ["MacAddress"] = command["AddressMac"],
                            ["AddressName"] = command["AddressName"],
                            ["AddressPort"] = command["AddressPort"],
                            ["Model"] = command["ModelName"],
                            ["Manufacturer"] = command["BrandName"],
                            ["AccountingEnabled"] = true,
                            ["UpdatedDate"] = DateTime.UtcNow
                        });
                        registered.Add(new JObject
                        {
                            ["PrinterId"] = id,
                            ["PrinterName"] = command["PrinterName"],
                            ["SerialNumber"] = command["SerialNumber"],
                            ["AddressMac"] = command["AddressMac"],
                            ["AddressName"] = command["AddressName"],
                            ["AddressPort"] = command["AddressPort"],
                            ["ModelName"] = command["ModelName"],
                            ["Manufacturer"] = command["BrandName"],
                            ["IsLocal"] = command["IsLocal"],
                            ["IsUsbPort"] = command["IsUsbPort"],
                            ["IsConsolidated"] = false,
                            ["IsEnabled"] = true
                        });
                    }
                    server.WriteData(printers.ToString(), "360", key, "odata", "v1", "printers.json");
                }
                return CloudResponse.Json(registered.ToString());
            }));
        }

        /// <summary>
        /// Adds (sign 1) or takes (sign -1) a debit's pages and value to or from its printer's
        /// balance; an unlimited balance does not change. Returns that balance, or null.
        /// </summary>
        private static JObject Apply(JArray balances, JObject debit, int sign)
        {
            JObject balance = balances.OfType<JObject>().FirstOrDefault(b => (int?)b["PrinterID"] == (int?)debit["PrinterID"]);
            if (balance == null || (bool?)balance["UnlimitedQuotas"] == true)
                return balance;

            if (balance["TotalPages"] != null && balance["TotalPages"].Type != JTokenType.Null)
                balance["TotalPages"] = (int)balance["TotalPages"] + sign * ((int?)debit["TotalPages"] ?? 0);
            if (balance["PagesMono"] != null && balance["PagesMono"].Type != JTokenType.Null)
                balance["PagesMono"] = (int)balance["PagesMono"] + sign * ((int?)debit["PagesMono"] ?? 0);
            if (balance["PagesColor"] != null && balance["PagesColor"].Type != JTokenType.Null)
                balance["PagesColor"] = (int)balance["PagesColor"] + sign * ((int?)debit["PagesColor"] ?? 0);
            if (balance["MoneyValue"] != null && balance["MoneyValue"].Type != JTokenType.Null)
                balance["MoneyValue"] = (decimal)balance["MoneyValue"] + sign * ((decimal?)debit["MoneyValue"] ?? 0);
            return balance;
        }

        private static JObject ReadObject(CloudServer server, string key, string file)
        {
            string text = server.ReadData("360", key, "quotas", file);
            return text == null ? new JObject() : JObject.Parse(text);
        }

        private static JArray ReadArray(CloudServer server, string key, string file)
        {
            string text = server.ReadData("360", key, "quotas", file);
            return text == null ? new JArray() : JArray.Parse(text);
        }
    }
}
