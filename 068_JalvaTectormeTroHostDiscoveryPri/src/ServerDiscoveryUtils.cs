/*
 * Network helpers for discovery: they read this machine's IPv4 addresses and masks, turn each into
 * its subnet broadcast address for the broadcast search, and step an IPv4 address string to the
 * next one for the range search's walk.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using JalvaTec.tormeTro.Host.Business;
using System.Security.Cryptography;
using JalvaTec.tormeTro.Host.Business.Tracer;

namespace JalvaTec.tormeTro.Host.DiscoveryPrinters.Business
{
    public class ServerDiscoveryUtils
    {
        #region serverInfo
        private static void GetServerAddress(ref string[] ips, ref string[] masks, ref string[] macs)
        {
            List<string> ipsL = new List<string>();
            List<string> masksL = new List<string>();
            List<string> macsL = new List<string>();
            // Loop through the network interfaces on that computer.
            foreach (NetworkInterface nInterface in NetworkInterface.GetAllNetworkInterfaces())
            {
                // Loop through each address associated with this interface.
                foreach (UnicastIPAddressInformation info in nInterface.GetIPProperties().UnicastAddresses.Where(uni => uni.Address.AddressFamily == AddressFamily.InterNetwork && uni.Address.ToString() != "127.0.0.1").Where(uni => uni.IPv4Mask != null))
                {
                    ipsL.Add(info.Address.ToString());
                    masksL.Add(info.IPv4Mask.ToString());

                    // The MAC is written as two-digit uppercase hex bytes joined by '-'; bytes
                    // 0x00, 0x1A, 0x2B give "00-1A-2B", and an interface with no physical address
                    // gives an empty string.
                    byte[] macBytes = nInterface.GetPhysicalAddress().GetAddressBytes();
                    string macName = "";
                    if (macBytes.Length > 0)
                    {
                        foreach (byte value in macBytes)
                        {
                            macName = macName + value.ToString("X").PadLeft(2, '0') + "-";
                        }
                        // Removes the trailing '-' added after the last byte.
                        macName = macName.Substring(0, macName.Length - 1);
                    }
                    macsL.Add(macName);
                }
            }
            ips = ipsL.ToArray();
            masks = masksL.ToArray();
            macs = macsL.ToArray();
        }
        #endregion

        /// <summary>
        /// Builds one IPBroadcast per local address, keeping its mask and its subnet's broadcast
        /// address.
        /// </summary>
        public static List<IPBroadcast> LoadIPBroadcastLocal()
        {
            List<IPBroadcast> ret = new List<IPBroadcast>();
            string[] ips = null, masks = null, macs = null;
            GetServerAddress(ref ips, ref masks, ref macs);
            for (int i = 0; i < ips.Length; i++)
            {
                IPBroadcast ipSearch = new IPBroadcast();
                ipSearch.Mask = masks[i];
                ipSearch.IPAddress = GetBroadcastAddress(IPAddress.Parse(ips[i]), IPAddress.Parse(masks[i])).ToString();
                // Whether two entries for the same subnet count as equal here depends on
                // IPBroadcast's equality.
                if (!ret.Contains(ipSearch))
                    ret.Add(ipSearch);
            }
            return ret;
        }

        public static IPAddress GetBroadcastAddress(IPAddress address, IPAddress subnetMask)
        {
            byte[] addressArray = address.GetAddressBytes();
            byte[] maskArray = subnetMask.GetAddressBytes();

            if ((addressArray.Length == (maskArray.Length)))
            {
                byte[] brodcastArray = new byte[addressArray.Length];
                for (int i = 0; i < brodcastArray.Length; i++)
                {
                    brodcastArray[i] = (byte)(addressArray[i] | (maskArray[i] ^ 255));
                }

                return new IPAddress(brodcastArray);
            }
            return null;
        }

        #region Ip
        /// <summary>
        /// Returns the following address with carry across octets, or null when the string does not
        /// have exactly four parts or a part does not parse as a byte.
        /// </summary>
        public static string GetNextIp(string ip)
        {
            string[] ipSplit = ip.Split('.');
            // Octets are pushed in order, so popping yields the last octet first, where the
            // increment starts.
            Stack<byte> ipStack = new Stack<byte>();
            if (ipSplit.Length != 4)
                return null;
            for (int i = 0; i < ipSplit.Length; i++)
            {
                byte octet = 0;
                if (Byte.TryParse(ipSplit[i], out octet))
                {
                    ipStack.Push(octet);
                }
                else
                {
                    return null;
                }
            }

            Stack<byte> ipStackResult = new Stack<byte>();
            bool carry = false;
            int position = 0;
            while (ipStack.Count > 0)
            {
                byte b = ipStack.Pop();
                if (position == 0)
                {
                    if (b == 255)
                    {
                        b = 0;
                        carry = true;
                    }
                    else
                    {
                        b = (byte)(b + 1);
                        carry = false;
                    }
                }
                else
                {
                    if (carry)
                    {
                        if (b == 255)
                        {
                            b = 0;
                            carry = true;
                        }
                        else
                        {
                            b = (byte)(b + 1);
                            carry = false;
                        }
                    }
                }
                // Pushing in popped order puts the first octet on top, so the pops below restore
                // the original order.
                ipStackResult.Push(b);
                position++;
            }
            return ipStackResult.Pop().ToString() + "." + ipStackResult.Pop().ToString() + "." + ipStackResult.Pop().ToString() + "." + ipStackResult.Pop().ToString();
        }
        #endregion
    }
}
