/*
 * Resolves the values needed for server API calls from static settings, branching on the
 * configured server type. GetEnterpriseKey yields the cloud key, the hybrid 360 key when its flag
 * is on, or empty text. GetServerAddres builds a scheme plus host for the same three types. Both
 * methods read the shared static settings on every call, so settings changes apply to the next
 * call.
 */
using JalvaTec.tormeTro.Host.Business;
using ServerSettings = JalvaTec.tormeTro.Host.Business.ServerSettings;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.HostUtils
{
    public class HostSettings
    {
        /// <summary>
        /// Retorna EnterpriseKey na Nuvem para chamda das API do JalvaTec cloud.
        /// </summary>
        /// <returns></returns>
        public static string GetEnterpriseKey()
        {
            // A server type outside the three cases returns this empty string.
            string enterpriseKey = "";
            switch (Host.Business.Settings.ServerType)
            {
                case ServerSettings.ServerType.Cloud:
                    enterpriseKey = Host.Business.ServerSettings.CloudTormetro.EnterpriseKeyCloud;
                    break;
                case ServerSettings.ServerType.Hybrid:
                    // When the 360 key flag is off, hybrid behaves like local and yields an empty
                    // key.
                    enterpriseKey = Host.Business.ServerSettings.HybridTormetro.IsUseEnterpriseKeyFor360 ? Host.Business.ServerSettings.HybridTormetro.EnterpriseKey360 : string.Empty;
                    break;
                case ServerSettings.ServerType.Local:
                    enterpriseKey = string.Empty;
                    break;
            }
            return enterpriseKey;
        }

        /// <summary>
        /// Retorna o endereço do servidor para chamada da API do servidor
        /// </summary>
        /// <returns></returns>
        public static string GetServerAddres()
        {
            // A server type outside the three cases returns empty text, with no scheme.
            string address = string.Empty;
            switch (Host.Business.Settings.ServerType)
            {
                case ServerSettings.ServerType.Cloud:
                    address = Host.Business.ServerSettings.CloudTormetro.IsUseHTTPSCloud ? "https://" : "http://";
                    if (Host.Business.ServerSettings.CloudTormetro.IsDatacenterJalvaTecCloud)
                    {
                        address += Host.Business.ServerSettings.URlsDatacenterJalvaTec.Control_JalvaTec_Server;
                    }
                    else
                    {
                        address += Host.Business.ServerSettings.CloudTormetro.OtherAddressCloud;
                    }
                    break;
                case ServerSettings.ServerType.Hybrid:
                    address = Host.Business.ServerSettings.HybridTormetro.IsUseHTTPS360 ? "https://" : "http://";
                    address += Host.Business.ServerSettings.HybridTormetro.OtherAddress360;
                    break;
                case ServerSettings.ServerType.Local:
                    address = Host.Business.ServerSettings.LocalTormetro.UseHTTPS ? "https://" : "http://";
                    address += Host.Business.ServerSettings.LocalTormetro.ServerAddress;
                    break;
            }

            return address;
        }
    }
}
