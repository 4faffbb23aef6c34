/*
 * Supplies the relative route prefixes that the DcApi clients append to a server address; the two
 * print-hosts forms differ only by the host key segment, so key K yields
 * "/PrintHosts/api/print-hosts/K/".
 */
using System;

namespace JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi
{
    public static class BaseApi
    {
        private const string BASE_MPS_URL = "/PrintHosts/api/";
        private const string BASE_MPS_PRINT_HOSTS_URL = "/PrintHosts/api/print-hosts/";

        public static string GetApiBaseAddress()
        {
            return BaseApi.BASE_MPS_URL;
        }

        public static string GetPrintHostsApiBaseAddress()
        {
            return BaseApi.BASE_MPS_PRINT_HOSTS_URL;
        }

        public static string GetPrintHostsApiBaseAddress(string hostKey)
        {
            return String.Format("{0}{1}/", BaseApi.BASE_MPS_PRINT_HOSTS_URL, hostKey);
        }
    }
}
