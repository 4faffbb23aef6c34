/*
 * Checks whether a host answers one ICMP echo within 5000 ms. Any non-success status, or any
 * exception such as an unresolvable name, yields false.
 */
using System;
using System.Net.NetworkInformation;

namespace tormeTro.Host.Tools.TroubleshootTool.PortsModule
{
    public class PingCheck
    {
        public bool Doping(string ipAddress)
        {
            try
            {
                Ping pingSender = new Ping();
                PingReply reply = pingSender.Send(ipAddress, 5000);
                if (reply.Status == IPStatus.Success)
                    return true;

                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
