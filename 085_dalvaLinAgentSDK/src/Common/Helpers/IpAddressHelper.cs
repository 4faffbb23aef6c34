/*
 * Tests the address family so a mixed list of addresses can be split into IPv4 and IPv6 text.
 */
using System.Net;
using System.Net.Sockets;

namespace dalvaLin.Agent.SDK.Common.Helpers
{
    internal static class IpAddressHelper
    {
        public static bool IsIPV4(IPAddress address)
        {
            return address.AddressFamily == AddressFamily.InterNetwork;
        }

        public static bool IsIPV6(IPAddress address)
        {
            return address.AddressFamily == AddressFamily.InterNetworkV6;
        }
    }
}
