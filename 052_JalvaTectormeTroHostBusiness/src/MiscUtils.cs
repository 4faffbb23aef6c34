using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using JalvaTec.Core.Security;
using JalvaTec.Core.Win32;

namespace JalvaTec.tormeTro.Host.Business
{
    /// <summary>
    /// Facts about this machine that go into the NSL/NPA headers and the MPS validation: its
    /// addresses, their MAC addresses, the operating system and the host's strong name.
    /// </summary>
    public static class MiscUtils
    {
        private const string PrintersKey = @"Software\Microsoft\Windows NT\CurrentVersion\Print\Printers";

        /// <summary>
        /// The last IPv4 address of this machine's name, or "0.0.0.0" when it has none.
        /// </summary>
        public static string LocalIPAddress()
        {
            try
            {
                IPAddress address = Dns.GetHostEntry(Dns.GetHostName()).AddressList
                    .LastOrDefault(ip => ip.AddressFamily == AddressFamily.InterNetwork);

                return address == null ? "0.0.0.0" : address.ToString();
            }
            catch (SocketException)
            {
                return "0.0.0.0";
            }
        }

        /// <summary>
        /// IPv4 addresses of the interfaces that are up (loopback left out), with the mask and the
        /// first gateway of each at the same index; a missing gateway is an empty string.
        /// </summary>
        public static void GetServerAddress(ref string[] ipAddresses, ref string[] masks, ref string[] gateways)
        {
            List<string> ips = new List<string>();
            List<string> maskList = new List<string>();
            List<string> gatewayList = new List<string>();

            foreach (NetworkInterface networkInterface in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (networkInterface.OperationalStatus != OperationalStatus.Up || networkInterface.NetworkInterfaceType == NetworkInterfaceType.Loopback)
                    continue;

                IPInterfaceProperties properties = networkInterface.GetIPProperties();
                GatewayIPAddressInformation gateway = properties.GatewayAddresses.FirstOrDefault(g => g.Address.AddressFamily == AddressFamily.InterNetwork);

                foreach (UnicastIPAddressInformation unicast in properties.UnicastAddresses)
                {
                    if (unicast.Address.AddressFamily != AddressFamily.InterNetwork)
                        continue;

                    ips.Add(unicast.Address.ToString());
                    maskList.Add(unicast.IPv4Mask == null ? string.Empty : unicast.IPv4Mask.ToString());
                    gatewayList.Add(gateway == null ? string.Empty : gateway.Address.ToString());
                }
            }

            ipAddresses = ips.ToArray();
            masks = maskList.ToArray();
            gateways = gatewayList.ToArray();
        }

        /// <summary>
        /// MAC address of the local interface holding the address, as "00-11-22-33-44-55"; an
        /// address no interface holds gives "00-00-00-00-00-00".
        /// </summary>
        public static string GetMacAddress(string ipAddress)
        {
            byte[] mac = new byte[6];

            foreach (NetworkInterface networkInterface in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (networkInterface.GetIPProperties().UnicastAddresses.Any(u => u.Address.ToString() == ipAddress))
                {
                    byte[] physical = networkInterface.GetPhysicalAddress().GetAddressBytes();
                    if (physical.Length >= 6)
                        mac = physical;
                    break;
                }
            }

            return BitConverter.ToString(mac, 0, 6);
        }

        public static string GetOperatingSystem()
        {
            return Environment.OSVersion.VersionString;
        }

        /// <summary>
        /// Makes the host's identity from the address, the machine name and the time, hashed, and
        /// stores it as JalvaTecSN beside the printers, where the callers read it first.
        /// </summary>
        public static string GenereteNewStrongName(string ipAddress, string computerName)
        {
            string strongName = ipAddress + "-" + computerName + "-" + DateTime.Now.ToString("yyyyMMddHHmmss");
            strongName = Hash.CreateHash(strongName).Replace("-", "");

            Registry.Write(RegistryRoot.LocalMachine, PrintersKey, "JalvaTecSN", strongName);

            return strongName;
        }
    }
}
