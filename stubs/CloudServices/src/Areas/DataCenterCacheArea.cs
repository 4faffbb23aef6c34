// Stand-in for the cloud services the host calls: the data center's cache web services
// nCWS_5/{Policies,Credentials,Quotas,Releaser}.asmx (064's SOAP clients, used by the cache sync
// 063, the installer sync 065 and the cache policies 060).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CloudServices.Areas
{
    /// <summary>
    /// POST nCWS_5/Policies.asmx, Credentials.asmx, Quotas.asmx and Releaser.asmx: SOAP 1.1
    /// document/literal in the namespace http://wscontrol.example/nCWS_5/, the request plain text/xml
    /// or application/dime (envelope, then the attachments, as WSE 2.0 sends them). Data go out as
    /// one DIME attachment: the JSON document, Latin-1 text, GZip-compressed (what the clients'
    /// Manager.GetDataFile unpacks); a debits attachment comes in the same way. Text results are
    /// "True|0|value" or "False|0|message".
    ///
    /// Each enterprise is a folder DATA/ncws/{enterpriseKey} ("local" for the empty key an
    /// on-premise host sends); an unknown key gets "False|0|Invalid enterprise key." (or that
    /// message where the operation answers plain text). In it:
    /// data/{ObjectName}.json, the documents of the data sets, as the clients parse them
    /// ({"ObjectName", "LastId", "ListObjects"}): the 20 sets of GetChanges (CacheAccounts ...
    /// CacheDriversQualities), CacheAccounts_v520 and CacheCredentials (ListObjects.AccountsList,
    /// DomainsList and, for GetAccountsData_v520, RemovedAccountsList). quotas/info.json: the
    /// CacheQuotaInfo document. quotas/balances.json: {"DomainsList": [{DomainID, DomainName}],
    /// "AccountsList": [{AccountID, LogonName, DomainID, UnlimitedQuotas, BalancesList:
    /// [{IsCorporative "1"/"0", BalanceValue}]}]}, BalanceValue in the form of the quota type (1
    /// pages, 2 "mono¬color", 3 money). quotas/cards.json: prepaid cards [{CardData, CardValue,
    /// IsCorporativePrepaidCard, Used}]. Written by the stand-in: quotas/hosts.json ({strong name:
    /// host id}), quotas/debits.json (every debit received) and releaser/printers.json (every
    /// report received).
    ///
    /// Policies: GetChanges(enterpriseKey, listaDeIDs "id1;...;id20;") flags with "1" each set
    /// whose LastId is above the id sent; GetData_v520/GetData_v530(enterpriseKey, objectId 1-20)
    /// answer the set's LastId with its document (when there is no file an empty list, for
    /// CacheCostAccounts empty DomainsList, AccountsList and CostAccountsList);
    /// GetCacheAccounts(enterpriseKey, policyControlAccountId) answers the LastId of
    /// CacheAccounts_v520, with the document when it is above the id sent.
    /// Credentials: GetAccountsData(enterpriseKey) answers CacheCredentials;
    /// GetAccountsData_v520(enterpriseKey, controlCredentialId) as GetCacheAccounts.
    /// Quotas: GetHostID(enterpriseKey, strongName) gives each strong name an id; GetInformation
    /// and GetBalances answer info.json and balances.json (CacheAccountsBalances);
    /// SendDebits(enterpriseKey) keeps the debits, takes them off the balances and answers the
    /// balances of the accounts debited, or "Tipo de cota é diferente do servidor." when the
    /// batch's QuotaType is not the enterprise's; InsertCredit_v510(enterpriseKey, cardData,
    /// userCredential "Network:DOMAIN\logon") credits an unused card ({"Result": "Success",
    /// CardValue, IsCorporativePrepaidCard}; ErrorStatus "1" unknown card, "2" card used, "3"
    /// unknown user); ChangeDebitValue(enterpriseKey, quotaType, quotaDebitHostID, newDebitValue)
    /// gives the account back the difference of the last debit kept with that QuotaDebitID and
    /// answers the account's balances as "True|0|{json}".
    /// Releaser: PrinterData(...) keeps the report and answers false: the releaser licence count
    /// belongs to the data center, so this stand-in never confirms it.
    /// </summary>
    public class DataCenterCacheArea : ICloudArea
    {
        private const string ServiceNamespace = "http://wscontrol.example/nCWS_5/";
        private const string InvalidEnterprise = "Invalid enterprise key.";
        private static readonly Encoding Latin1 = Encoding.GetEncoding(28591);
        private static readonly object DataSync = new object();

        /// <summary>
        /// The data sets of GetChanges and GetData, in the order of their ids (1 to 20).
        /// </summary>
        private static readonly string[] DataSets =
        {
            "CacheAccounts", "CacheDomains", "CacheCostAccounts", "CacheAccountsGroups", "CachePrintersDevices",
            "CachePrintersQueues", "CacheMachines", "CachePrintersDevicesGroups", "CachePrintersDevicesBillingRules",
            "CachePrintApplications", "CachePrintQualities", "CachePolicies", "CachePoliciesFeaturesParameters",
            "CachePoliciesMembers", "CachePoliciesMessages", "CachePoliciesBehaviorsParameters", "CachePoliciesParameters",
            "CacheAccountsAliases", "CachePrintersDevicesConsolidation", "CacheDriversQualities"
        };

        public string Name => "ncws";

        public void Register(RouteTable routes, CloudServer server)
        {
            foreach (string service in new[] { "Policies", "Credentials", "Quotas", "Releaser" })
            {
                string name = service;
                routes.Add(this, "POST", "nCWS_5/" + name + ".asmx", request => Serve(server, name, request));
            }
        }

        private static CloudResponse Serve(CloudServer server, string service, CloudRequest request)
        {
            List<byte[]> attachments;
            XElement operation = Soap.ReadOperation(request, out attachments);
            if (operation.Name.Namespace != ServiceNamespace)
                return Soap.Fault("soap:Client", "Unknown operation " + operation.Name);
            Func<string, string> value = name => (string)operation.Element(XName.Get(name, ServiceNamespace)) ?? string.Empty;

            string key = value("enterpriseKey");
            string enterprise = key.Length == 0 ? "local" : key;
            string folder = server.DataPath("ncws", enterprise);
            bool known = folder != null && Directory.Exists(folder);

            lock (DataSync)
            {
                switch (service + "." + operation.Name.LocalName)
                {
                    case "Policies.GetChanges":
                        if (!known)
                            return Result(operation, "False|0|" + InvalidEnterprise);
                        string[] sent = value("listaDeIDs").Split(';');
                        StringBuilder flags = new StringBuilder();
                        for (int i = 0; i < DataSets.Length; i++)
                        {
                            JObject set = ReadJson(server, enterprise, "data", DataSets[i] + ".json") as JObject;
                            flags.Append(set != null && LastId(set) > Id(sent.ElementAtOrDefault(i)) ? "1;" : "0;");
                        }
                        return Result(operation, "True|0|" + flags);

                    case "Policies.GetData_v520":
                    case "Policies.GetData_v530":
                        if (!known)
                            return Result(operation, "False|0|" + InvalidEnterprise);
                        int objectId = Id(value("objectId"));
                        if (objectId < 1 || objectId > DataSets.Length)
                            return Result(operation, "False|0|Unknown object " + objectId + ".");
                        JObject document = ReadJson(server, enterprise, "data", DataSets[objectId - 1] + ".json") as JObject
                                           ?? new JObject { ["ObjectName"] = DataSets[objectId - 1], ["LastId"] = 0, ["ListObjects"] = DataSets[objectId - 1] != "CacheCostAccounts" ? new JArray()
                                               : (JToken)new JObject { ["DomainsList"] = new JArray(), ["AccountsList"] = new JArray(), ["CostAccountsList"] = new JArray() } };
                        return Result(operation, "True|0|" + LastId(document), document);

                    case "Policies.GetCacheAccounts":
                        return Incremental(server, operation, known, enterprise, "CacheAccounts_v520", Id(value("policyControlAccountId")));

                    case "Credentials.GetAccountsData":
                        if (!known)
                            return Result(operation, "False|0|" + InvalidEnterprise);
                        JObject credentials = ReadJson(server, enterprise, "data", "CacheCredentials.json") as JObject
                                              ?? new JObject { ["ObjectName"] = "CacheCredentials", ["LastId"] = 0, ["ListObjects"] = new JObject { ["AccountsList"] = new JArray(), ["DomainsList"] = new JArray() } };
                        return Result(operation, "True|0|" + LastId(credentials), credentials);

                    case "Credentials.GetAccountsData_v520":
                        return Incremental(server, operation, known, enterprise, "CacheCredentials", Id(value("controlCredentialId")));

                    case "Quotas.GetHostID":
                        if (!known)
                            return Result(operation, "False|0|" + InvalidEnterprise);
                        JObject hosts = ReadJson(server, enterprise, "quotas", "hosts.json") as JObject ?? new JObject();
                        string strongName = value("strongName");
                        if (hosts[strongName] == null)
                        {
                            hosts[strongName] = hosts.Properties().Select(p => (int)p.Value).DefaultIfEmpty(0).Max() + 1;
                            WriteJson(server, hosts, enterprise, "quotas", "hosts.json");
                        }
                        return Result(operation, "True|0|" + (int)hosts[strongName]);

                    case "Quotas.GetInformation":
                        if (!known)
                            return Result(operation, InvalidEnterprise);
                        JObject info = ReadJson(server, enterprise, "quotas", "info.json") as JObject;
                        return info == null ? Result(operation, "No quota information.") : Result(operation, "True|0|", info);

                    case "Quotas.GetBalances":
                        if (!known)
                            return Result(operation, InvalidEnterprise);
                        return Result(operation, "True|0|", BalancesDocument(Balances(server, enterprise)));

                    case "Quotas.SendDebits":
                        if (!known)
                            return Result(operation, InvalidEnterprise);
                        if (attachments.Count == 0)
                            return Result(operation, "No debits attached.");
                        return SendDebits(server, operation, enterprise, JObject.Parse(Unpack(attachments[0])));

                    case "Quotas.InsertCredit_v510":
                        if (!known)
                            return Result(operation, CardError(InvalidEnterprise, "0"));
                        return InsertCredit(server, operation, enterprise, value("cardData"), value("userCredential"));

                    case "Quotas.ChangeDebitValue":
                        if (!known)
                            return Result(operation, "False|0|" + InvalidEnterprise);
                        return ChangeDebitValue(server, operation, enterprise, Id(value("quotaType")), value("quotaDebitHostID"), value("newDebitValue"));

                    case "Releaser.PrinterData":
                        if (known)
                        {
                            JArray reports = ReadJson(server, enterprise, "releaser", "printers.json") as JArray ?? new JArray();
                            reports.Add(new JObject(operation.Elements().Select(e => new JProperty(e.Name.LocalName, e.Value))));
                            WriteJson(server, reports, enterprise, "releaser", "printers.json");
                        }
                        return Result(operation, "false");

                    default:
                        return Soap.Fault("soap:Client", "Unknown operation " + operation.Name.LocalName);
                }
            }
        }

        /// <summary>
        /// The LastId of a data set, with its document when that is above the id the host holds.
        /// </summary>
        private static CloudResponse Incremental(CloudServer server, XElement operation, bool known, string enterprise, string objectName, int sentId)
        {
            if (!known)
                return Result(operation, "False|0|" + InvalidEnterprise);
            JObject document = ReadJson(server, enterprise, "data", objectName + ".json") as JObject;
            int lastId = document == null ? 0 : LastId(document);
            return Result(operation, "True|0|" + lastId, lastId > sentId ? document : null);
        }

        private static CloudResponse SendDebits(CloudServer server, XElement operation, string enterprise, JObject batch)
        {
            JObject info = ReadJson(server, enterprise, "quotas", "info.json") as JObject;
            int quotaType = info == null ? 0 : (int)info["ListObjects"]["QuotasType"];
            if (quotaType != (int)batch["QuotaType"])
                return Result(operation, "Tipo de cota é diferente do servidor.");

            JObject balances = Balances(server, enterprise);
            JArray kept = ReadJson(server, enterprise, "quotas", "debits.json") as JArray ?? new JArray();
            List<JObject> debited = new List<JObject>();
            foreach (JObject item in (JArray)batch["ObjectList"] ?? new JArray())
            {
                JObject account = FindAccount(balances, (string)item["ObjectType"], (string)item["ObjectText"]);
                foreach (JObject debit in (JArray)item["DebitsList"] ?? new JArray())
                {
                    kept.Add(new JObject
                    {
                        ["QuotaHostID"] = batch["QuotaHostID"],
                        ["QuotaType"] = quotaType,
                        ["ObjectType"] = item["ObjectType"],
                        ["ObjectText"] = item["ObjectText"],
                        ["AccountID"] = account?["AccountID"],
                        ["QuotaDebitID"] = debit["QuotaDebitID"],
                        ["DebitValue"] = debit["DebitValue"],
                        ["PrinterDeviceID"] = debit["PrinterDeviceID"],
                        ["DebitDate"] = debit["DebitDate"],
                        ["IsCorporative"] = debit["IsCorporative"]
                    });
                    if (account != null)
                        AddToBalance(account, (string)debit["IsCorporative"], quotaType, (string)debit["DebitValue"], -1);
                }
                if (account != null && !debited.Contains(account))
                    debited.Add(account);
            }
            WriteJson(server, kept, enterprise, "quotas", "debits.json");
            WriteJson(server, balances, enterprise, "quotas", "balances.json");

            JObject answer = new JObject
            {
                ["DomainsList"] = new JArray(((JArray)balances["DomainsList"]).Where(d => debited.Any(a => (int)a["DomainID"] == (int)d["DomainID"]))),
                ["AccountsList"] = new JArray(debited)
            };
            return Result(operation, "True|0|", BalancesDocument(answer));
        }

        private static CloudResponse InsertCredit(CloudServer server, XElement operation, string enterprise, string cardData, string userCredential)
        {
            JArray cards = ReadJson(server, enterprise, "quotas", "cards.json") as JArray ?? new JArray();
            JObject card = cards.OfType<JObject>().FirstOrDefault(c => (string)c["CardData"] == cardData);
            if (card == null)
                return Result(operation, CardError("Unknown card.", "1"));
            if ((bool?)card["Used"] == true)
                return Result(operation, CardError("Card already used.", "2"));

            JObject balances = Balances(server, enterprise);
            string logon = userCredential.StartsWith("Network:", StringComparison.Ordinal) ? userCredential.Substring("Network:".Length) : userCredential;
            JObject account = FindAccount(balances, "3", logon);
            if (account == null)
                return Result(operation, CardError("Unknown user.", "3"));

            JObject info = ReadJson(server, enterprise, "quotas", "info.json") as JObject;
            int quotaType = info == null ? 1 : (int)info["ListObjects"]["QuotasType"];
            string isCorporative = Convert.ToInt32(card["IsCorporativePrepaidCard"] ?? 0) == 1 ? "1" : "0";
            string credit = quotaType == 2 ? (string)card["CardValue"] + "¬0" : (string)card["CardValue"];
            AddToBalance(account, isCorporative, quotaType, credit, 1);
            card["Used"] = true;
            WriteJson(server, cards, enterprise, "quotas", "cards.json");
            WriteJson(server, balances, enterprise, "quotas", "balances.json");

            return Result(operation, new JObject
            {
                ["ObjectName"] = "InsertCredit",
                ["Result"] = "Success",
                ["CardValue"] = (string)card["CardValue"],
                ["IsCorporativePrepaidCard"] = isCorporative == "1" ? 1 : 0
            }.ToString(Formatting.None));
        }

        private static CloudResponse ChangeDebitValue(CloudServer server, XElement operation, string enterprise, int quotaType, string debitId, string newValue)
        {
            JArray kept = ReadJson(server, enterprise, "quotas", "debits.json") as JArray ?? new JArray();
            JObject debit = kept.OfType<JObject>().LastOrDefault(d => (string)d["QuotaDebitID"] == debitId);
            if (debit == null)
                return Result(operation, "False|0|Debit " + debitId + " not found.");

            JObject balances = Balances(server, enterprise);
            JObject account = debit["AccountID"] == null || debit["AccountID"].Type == JTokenType.Null
                ? null
                : FindAccount(balances, "1", (string)debit["AccountID"]);
            if (account == null)
                return Result(operation, "False|0|Account of debit " + debitId + " not found.");

            AddToBalance(account, (string)debit["IsCorporative"], quotaType, (string)debit["DebitValue"], 1);
            AddToBalance(account, (string)debit["IsCorporative"], quotaType, newValue, -1);
            debit["DebitValue"] = newValue;
            WriteJson(server, kept, enterprise, "quotas", "debits.json");
            WriteJson(server, balances, enterprise, "quotas", "balances.json");
            return Result(operation, "True|0|" + account.ToString(Formatting.None));
        }

        private static string CardError(string description, string status)
        {
            return new JObject { ["ObjectName"] = "InsertCredit", ["Result"] = "Error", ["ErrorDescription"] = description, ["ErrorStatus"] = status }.ToString(Formatting.None);
        }

        /// <summary>
        /// ObjectType "1" names the account by AccountID, "3" by "DOMAIN\logon" (case-insensitive).
        /// </summary>
        private static JObject FindAccount(JObject balances, string objectType, string objectText)
        {
            IEnumerable<JObject> accounts = ((JArray)balances["AccountsList"]).OfType<JObject>();
            if (objectType == "1")
                return accounts.FirstOrDefault(a => (string)a["AccountID"] == objectText);

            string[] parts = (objectText ?? string.Empty).Split('\\');
            if (parts.Length != 2)
                return null;
            JToken domain = ((JArray)balances["DomainsList"]).FirstOrDefault(d => string.Equals((string)d["DomainName"], parts[0], StringComparison.OrdinalIgnoreCase));
            return domain == null
                ? null
                : accounts.FirstOrDefault(a => (int)a["DomainID"] == (int)domain["DomainID"] && string.Equals((string)a["LogonName"], parts[1], StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Adds (sign 1) or takes off (sign -1) an amount in the quota type's form to the account's
        /// balance of that side; an account with unlimited quotas keeps no balance.
        /// </summary>
        private static void AddToBalance(JObject account, string isCorporative, int quotaType, string amount, int sign)
        {
            if (string.Equals((string)account["UnlimitedQuotas"], "True", StringComparison.OrdinalIgnoreCase))
                return;
            JArray list = account["BalancesList"] as JArray;
            if (list == null)
                account["BalancesList"] = list = new JArray();
            JObject balance = list.OfType<JObject>().FirstOrDefault(b => (string)b["IsCorporative"] == isCorporative);
            if (balance == null)
                list.Add(balance = new JObject { ["IsCorporative"] = isCorporative, ["BalanceValue"] = quotaType == 2 ? "0¬0" : "0" });

            string current = (string)balance["BalanceValue"];
            if (quotaType == 2)
            {
                string[] now = current.Split('¬');
                string[] change = (amount ?? "0¬0").Split('¬');
                balance["BalanceValue"] = (int.Parse(now[0]) + sign * int.Parse(change[0])) + "¬" + (int.Parse(now[1]) + sign * int.Parse(change[1]));
            }
            else
            {
                decimal result = decimal.Parse(current, CultureInfo.InvariantCulture) + sign * decimal.Parse(amount ?? "0", CultureInfo.InvariantCulture);
                balance["BalanceValue"] = quotaType == 1 ? ((int)result).ToString(CultureInfo.InvariantCulture) : result.ToString(CultureInfo.InvariantCulture);
            }
        }

        private static JObject Balances(CloudServer server, string enterprise)
        {
            JObject balances = ReadJson(server, enterprise, "quotas", "balances.json") as JObject ?? new JObject();
            if (balances["DomainsList"] == null)
                balances["DomainsList"] = new JArray();
            if (balances["AccountsList"] == null)
                balances["AccountsList"] = new JArray();
            return balances;
        }

        private static JObject BalancesDocument(JObject balances)
        {
            return new JObject { ["ObjectName"] = "CacheAccountsBalances", ["ListObjects"] = balances };
        }

        private static int LastId(JObject document)
        {
            return (int?)document["LastId"] ?? 0;
        }

        private static int Id(string text)
        {
            int id;
            return int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out id) ? id : 0;
        }

        private static JToken ReadJson(CloudServer server, string enterprise, params string[] parts)
        {
            string text = server.ReadData(new[] { "ncws", enterprise }.Concat(parts).ToArray());
            return text == null ? null : JToken.Parse(text);
        }

        private static void WriteJson(CloudServer server, JToken value, string enterprise, params string[] parts)
        {
            server.WriteData(value.ToString(Formatting.Indented), new[] { "ncws", enterprise }.Concat(parts).ToArray());
        }

        /// <summary>
        /// Latin-1 text of a GZip attachment.
        /// </summary>
        private static string Unpack(byte[] attachment)
        {
            using (GZipStream gzip = new GZipStream(new MemoryStream(attachment), CompressionMode.Decompress))
            using (MemoryStream text = new MemoryStream())
            {
                gzip.CopyTo(text);
                return Latin1.GetString(text.ToArray());
            }
        }

        private static byte[] Pack(string text)
        {
            using (MemoryStream packed = new MemoryStream())
            {
                using (GZipStream gzip = new GZipStream(packed, CompressionMode.Compress))
                {
                    byte[] bytes = Latin1.GetBytes(text);
                    gzip.Write(bytes, 0, bytes.Length);
                }
                return packed.ToArray();
            }
        }

        /// <summary>
        /// The operation's result, as plain SOAP or, with a document, as DIME with the document
        /// attached.
        /// </summary>
        private static CloudResponse Result(XElement operation, string result, JObject document = null)
        {
            string name = operation.Name.LocalName;
            CloudResponse response = Soap.Envelope(new XElement(XName.Get(name + "Response", ServiceNamespace),
                new XElement(XName.Get(name + "Result", ServiceNamespace), result)), 200);
            if (document == null)
                return response;

            using (MemoryStream dime = new MemoryStream())
            {
                Soap.WriteDimeRecord(dime, true, false, 2, "http://schemas.xmlsoap.org/soap/envelope/", new UTF8Encoding(false).GetBytes(response.Body));
                Soap.WriteDimeRecord(dime, false, true, 1, "application/octet-stream", Pack(document.ToString(Formatting.None)));
                return new CloudResponse { ContentType = "application/dime", RawBody = dime.ToArray() };
            }
        }
    }
}
