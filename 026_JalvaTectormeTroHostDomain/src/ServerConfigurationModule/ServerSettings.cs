/*
 * Builds sets of service base addresses and enterprise keys through four static factories: local,
 * Antares-only, cloud and hybrid. Each factory starts from the private constructor's empty strings
 * and fills only the addresses its mode needs, so unset members stay empty rather than null.
 * Region-specific hosts come from four switch resolvers keyed on DatacenterRegion. Every address
 * passes through BuildUri, which turns a host[:port[/path]] string into an absolute URI ending in
 * a slash.
 */
using System;
using System.Linq;

namespace JalvaTec.tormeTro.Host.Domain.ServerConfigurationModule
{
    public class ServerSettings
    {
        /// <summary>
        /// Host names per datacenter region, one for each of four services; the resolvers below
        /// choose among them.
        /// </summary>
        private const string URI_DATACENTER_PRINTER_QUOTAS_SERVER_EU = "wsquotas-printers-eu.printcloud.example";
        private const string URI_DATACENTER_SYNC_HOST_SERVER_EU = "sync-host-eu.printcloud.example";
        private const string URI_DATACENTER_NSU_SERVER_EU = "wsnsu-eu.printcloud.example";
        private const string URI_DATACENTER_AGENTSAPI_SERVER_EU = "api-agents-eu.printcloud.example";

        private const string URI_DATACENTER_PRINTER_QUOTAS_SERVER_US = "wsquotas-printers-us.printcloud.example";
        private const string URI_DATACENTER_SYNC_HOST_SERVER_US = "sync-host-us.printcloud.example";
        private const string URI_DATACENTER_NSU_SERVER_US = "wsnsu-us.printcloud.example";
        private const string URI_DATACENTER_AGENTSAPI_SERVER_US = "api-agents-us.printcloud.example";

        private const string URI_DATACENTER_PRINTER_QUOTAS_SERVER_GLOBAL = "wsquotas-printers.printcloud.example";
        private const string URI_DATACENTER_SYNC_HOST_SERVER_GLOBAL = "sync-host.printcloud.example";
        private const string URI_DATACENTER_NSU_SERVER_GLOBAL = "wsnsu.printcloud.example";
        private const string URI_DATACENTER_AGENTSAPI_SERVER_GLOBAL = "api-agents.printcloud.example";
        /// <summary>
        /// The Antares host has only a global form, so every factory that sets the Antares address
        /// uses it whatever the region.
        /// </summary>
        private const string URI_DATACENTER_ANTARES_SERVER_GLOBAL = "portal.analyticscloud.example";

        private const string URI_DATACENTER_PRINTER_QUOTAS_SERVER_BR2 = "wsquotas-printers-br2.printcloud.example";
        private const string URI_DATACENTER_SYNC_HOST_SERVER_BR2 = "sync-host-br2.printcloud.example";
        private const string URI_DATACENTER_NSU_SERVER_BR2 = "wsnsu-br2.printcloud.example";
        private const string URI_DATACENTER_AGENTSAPI_SERVER_BR2 = "api-agents-br2.printcloud.example";

        public string PrinterQuotasAPI360ServerAddress { get; private set; }
        public string SyncHostAPI360ServerAddress { get; private set; }
        public string NsuAPI360ServerAddress { get; private set; }

        public string AgentsAPIMPSServerAddress { get; private set; }
        public string AgentsAPIAntaresServerAddress { get; private set; }

        public string EnterpriseKeyMPS { get; private set; }
        public string EnterpriseKey360 { get; private set; }

        /// <summary>
        /// Private so instances come only from the factories; an empty string means that address or
        /// key is not set in that mode.
        /// </summary>
        private ServerSettings()
        {
            EnterpriseKey360 = string.Empty;
            EnterpriseKeyMPS = string.Empty;
            AgentsAPIMPSServerAddress = string.Empty;
            NsuAPI360ServerAddress = string.Empty;
            PrinterQuotasAPI360ServerAddress = string.Empty;
            SyncHostAPI360ServerAddress = string.Empty;
            AgentsAPIAntaresServerAddress = string.Empty;
        }

        /// <summary>
        /// Local mode fills only the three 360 addresses, all from the same serverAddress; both
        /// keys, the MPS agents address and the Antares address stay empty.
        /// </summary>
        public static ServerSettings GetLocalInstance(bool useHttps, string serverAddress)
        {
            return new ServerSettings()
            {
                NsuAPI360ServerAddress = BuildUri(useHttps, serverAddress),
                PrinterQuotasAPI360ServerAddress = BuildUri(useHttps, serverAddress),
                SyncHostAPI360ServerAddress = BuildUri(useHttps, serverAddress),
            };
        }

        /// <summary>
        /// Only the Antares address is set, always over HTTPS; everything else stays empty.
        /// </summary>
        public static ServerSettings GetAntaresInstance()
        {
            return new ServerSettings()
            {
                AgentsAPIAntaresServerAddress = BuildUri(true, URI_DATACENTER_ANTARES_SERVER_GLOBAL),
            };
        }

        /// <summary>
        /// With useJalvaTecDC each service gets its own regional host; otherwise all four share
        /// serverAddress. The Antares address is always HTTPS, whatever useHttps says.
        /// </summary>
        public static ServerSettings GetCloudInstance(string enterpriseKey, bool useHttps, bool useJalvaTecDC, DatacenterRegion datacenterRegion, string serverAddress)
        {
            var result = new ServerSettings();
            // In cloud mode the single enterpriseKey serves as both the 360 and the MPS key.
            result.EnterpriseKey360 = enterpriseKey;
            result.EnterpriseKeyMPS = enterpriseKey;
            result.AgentsAPIAntaresServerAddress = BuildUri(true, URI_DATACENTER_ANTARES_SERVER_GLOBAL);

            if (useJalvaTecDC)
            {
                result.NsuAPI360ServerAddress = BuildUri(useHttps, GetNsuApiServerAddressResolved(datacenterRegion));
                result.PrinterQuotasAPI360ServerAddress = BuildUri(useHttps, GetPrinterQuotasApiServerAddressResolved(datacenterRegion));
                result.SyncHostAPI360ServerAddress = BuildUri(useHttps, GetSyncHostApiServerAddressResolved(datacenterRegion));
                result.AgentsAPIMPSServerAddress = BuildUri(useHttps, GetAgentsApiServerAddressResolved(datacenterRegion));
            }
            else
            {
                // Chained assignment: BuildUri runs once and the same string goes to all four
                // addresses.
                result.NsuAPI360ServerAddress = result.PrinterQuotasAPI360ServerAddress = result.SyncHostAPI360ServerAddress = result.AgentsAPIMPSServerAddress = BuildUri(useHttps, serverAddress);
            }

            return result;
        }

        /// <summary>
        /// Only the MPS agents address can come from a JalvaTec datacenter region; the three 360
        /// addresses always use serverAddress360 with useHttps360, and each side keeps its own key
        /// and scheme choice.
        /// </summary>
        public static ServerSettings GetHybridInstance(string enterpriseKeyMPS, string entepriseKey360, bool useHttps360, bool useHttpsMPS, bool useJalvaTecDCMPS, DatacenterRegion datacenterRegion, string serverAddressMPS, string serverAddress360)
        {
            var result = new ServerSettings();
            result.EnterpriseKeyMPS = enterpriseKeyMPS;
            result.EnterpriseKey360 = entepriseKey360;

            if (useJalvaTecDCMPS)
                result.AgentsAPIMPSServerAddress = BuildUri(useHttpsMPS, GetAgentsApiServerAddressResolved(datacenterRegion));
            else
                result.AgentsAPIMPSServerAddress = BuildUri(useHttpsMPS, serverAddressMPS);

            result.NsuAPI360ServerAddress = BuildUri(useHttps360, serverAddress360);
            result.PrinterQuotasAPI360ServerAddress = BuildUri(useHttps360, serverAddress360);
            result.SyncHostAPI360ServerAddress = BuildUri(useHttps360, serverAddress360);

            result.AgentsAPIAntaresServerAddress = BuildUri(true, URI_DATACENTER_ANTARES_SERVER_GLOBAL);

            return result;
        }

        /// <summary>
        /// Maps a region to the agents host; GLOBAL and any value not listed fall through to the
        /// global host. The three resolvers below use the same mapping for their own service.
        /// </summary>
        private static string GetAgentsApiServerAddressResolved(DatacenterRegion datacenterRegion)
        {
            switch (datacenterRegion)
            {
                case DatacenterRegion.US:
                    return URI_DATACENTER_AGENTSAPI_SERVER_US;

                case DatacenterRegion.EU:
                    return URI_DATACENTER_AGENTSAPI_SERVER_EU;

                case DatacenterRegion.BR2:
                    return URI_DATACENTER_AGENTSAPI_SERVER_BR2;

                case DatacenterRegion.GLOBAL:
                default:
                    return URI_DATACENTER_AGENTSAPI_SERVER_GLOBAL;
            }
        }

        private static string GetNsuApiServerAddressResolved(DatacenterRegion datacenterRegion)
        {
            switch (datacenterRegion)
            {
                case DatacenterRegion.US:
                    return URI_DATACENTER_NSU_SERVER_US;

                case DatacenterRegion.EU:
                    return URI_DATACENTER_NSU_SERVER_EU;

                case DatacenterRegion.BR2:
                    return URI_DATACENTER_NSU_SERVER_BR2;

                case DatacenterRegion.GLOBAL:
                default:
                    return URI_DATACENTER_NSU_SERVER_GLOBAL;
            }
        }

        private static string GetPrinterQuotasApiServerAddressResolved(DatacenterRegion datacenterRegion)
        {
            switch (datacenterRegion)
            {
                case DatacenterRegion.US:
                    return URI_DATACENTER_PRINTER_QUOTAS_SERVER_US;

                case DatacenterRegion.EU:
                    return URI_DATACENTER_PRINTER_QUOTAS_SERVER_EU;

                case DatacenterRegion.BR2:
                    return URI_DATACENTER_PRINTER_QUOTAS_SERVER_BR2;

                case DatacenterRegion.GLOBAL:
                default:
                    return URI_DATACENTER_PRINTER_QUOTAS_SERVER_GLOBAL;
            }
        }

        private static string GetSyncHostApiServerAddressResolved(DatacenterRegion datacenterRegion)
        {
            switch (datacenterRegion)
            {
                case DatacenterRegion.US:
                    return URI_DATACENTER_SYNC_HOST_SERVER_US;

                case DatacenterRegion.EU:
                    return URI_DATACENTER_SYNC_HOST_SERVER_EU;

                case DatacenterRegion.BR2:
                    return URI_DATACENTER_SYNC_HOST_SERVER_BR2;

                case DatacenterRegion.GLOBAL:
                default:
                    return URI_DATACENTER_SYNC_HOST_SERVER_GLOBAL;
            }
        }

        private static string BuildUri(bool useHttps, string address)
        {
            // Removes one trailing slash so a bare host such as "host/" reaches Host as "host"; a
            // final slash is added back at the end.
            if (address.EndsWith("/"))
                address = address.Substring(0, address.Length - 1);

            UriBuilder uriBuilder = new UriBuilder();
            uriBuilder.Scheme = useHttps ? "https://" : "http://";

            // Only the first two pieces are read, so anything after a second ':' is ignored.
            var splittedAddress = address.Split(':');
            uriBuilder.Host = splittedAddress[0];

            // Without a port part the UriBuilder default port is kept, and the URI then uses the
            // scheme's default port.
            if (splittedAddress.Length > 1)
            {
                var portAndPath = splittedAddress[1].Split('/');

                uriBuilder.Port = int.Parse(portAndPath[0]);

                if (portAndPath.Length > 1)
                    uriBuilder.Path = string.Join("/", portAndPath.Skip(1));
            }

            var uriString = uriBuilder.Uri.ToString();

            if (!uriString.EndsWith("/"))
                uriString += "/";

            return uriString;
        }
    }
}
