using System;
using System.Net.NetworkInformation;

namespace JalvaTec.Core.Net
{
    public static class NetworkTools
    {
        private const int PING_TIMEOUT = 1000;

        /// <summary>
        /// Sends one ICMP echo to <paramref name="address"/> (IP or host name).
        /// </summary>
        /// <returns>True when the host answers within a second; false when it does not, or the
        /// name cannot be resolved.</returns>
        public static bool DoPing(string address)
        {
            try
            {
                using (Ping ping = new Ping())
                {
                    return ping.Send(address, PING_TIMEOUT).Status == IPStatus.Success;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
