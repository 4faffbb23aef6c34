/*
 * Gathers a description of the local machine: its name, a Windows version label, the IPv4
 * addresses of the first IP-enabled adapter with their masks and MAC addresses, and a persistent
 * identifier. GetComputerMetadata drives the work. It takes address and mask arrays from WMI,
 * pairs them by index, keeps the valid IPv4 entries and resolves each MAC address over ARP. The
 * identifier lives in a registry value, so it is generated only when that value is empty and read
 * back otherwise. Most helpers catch every exception and fall back to null, an empty string or a
 * default label.
 */
using System.Net;
using JalvaTec.Core.Security;
using System.Management;
using System;
using JalvaTec.Core.Win32;
using System.Linq;
using JalvaTec.tormeTro.Common.Metadata.PrintLogs9;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.Business.WizardsImporter.SplashFiery
{
    class General
    {
        /// <summary>
        /// Win32 ARP request. The destination is an IPv4 address packed into an int in network byte
        /// order, and PhyAddrLen passes the buffer size in and the written length out.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("iphlpapi.dll", ExactSpelling = true)]
        static extern int SendARP(int DestIP, int SrcIP, [System.Runtime.InteropServices.Out] byte[] pMacAddr, ref int PhyAddrLen);

        public static ComputerMetadata GetComputerMetadata()
        {
            ComputerMetadata myMetadata = new ComputerMetadata();
            myMetadata.ComputerName = System.Environment.MachineName;
            myMetadata.OperationalSystem = GetOperatingSystemID();
            string[] Address = GetServerAddress();
            string[] Mask = GetServerMask();

            string StrongName;
            // The two arrays are parallel, so mask i belongs to address i. Any exception,
            // including a null array when WMI returned nothing, ends the loop and keeps the
            // addresses already added.
            try
            {
                for (int i = 0; i < Address.Length; i++)
                {
                    // WMI lists IPv6 addresses beside IPv4 ones. Those fail IPIsValid and are
                    // skipped; for example, "fe80::1" is dropped while a dotted four-part address
                    // is kept.
                    if (IPIsValid(Address[i]))
                    {
                        NetworkAddress ip = new NetworkAddress();
                        ip.IP = Address[i];
                        ip.Mask = Mask[i];
                        ip.MacAddress = GetMacAddress(Address[i]);
                        myMetadata.NetworksAddresses.Add(ip);
                    }
                }
            }
            catch
            {
            }

            StrongName = (string)Registry.Read(RegistryRoot.LocalMachine, @"Software\Microsoft\Windows NT\CurrentVersion\Print\Printers", "JalvaTecSN", "");
            // The identifier is created once and then reused from the registry. Creating it reads
            // the first valid address, or an empty string when there is none.
            if (StrongName == "")
            {
                //Gera novo ID
                string firstIP = myMetadata.NetworksAddresses.Count > 0 ? myMetadata.NetworksAddresses[0].IP : "";
                myMetadata.StrongName = GenerateNewStrongName(firstIP, myMetadata.ComputerName);
            }
            else
            {
                myMetadata.StrongName = StrongName;
            }

            return myMetadata;
        }


        private static string[] GetServerAddress()
        {
            return GetWmi("IPAddress");
        }

        private static string[] GetServerMask()
        {
            return GetWmi("IPSubnet");
        }

        private static string[] GetWmi(string WmiType)
        {
            try
            {
                ManagementObjectSearcher mos = new ManagementObjectSearcher("SELECT * FROM Win32_NetworkAdapterConfiguration WHERE IPEnabled = 'TRUE'");
                // The loop returns on its first element, so only the first IP-enabled adapter is
                // read. When no adapter matches, the loop body never runs and null is returned.
                foreach (string[] ip in from ManagementObject mo in mos.Get() select (string[])mo[WmiType])
                {
                    return ip;
                }
            }
            catch
            {
            }
            return null;
        }

        private static bool IPIsValid(string ip)
        {
            try
            {
                string[] split = ip.Split('.');
                // Only the first four dot-separated parts are checked, and each must parse as a
                // byte from 0 to 255. With fewer than four parts, the indexing throws and the
                // method returns false.
                for (int i = 0; i < 4; i++)
                {
                    Convert.ToByte(split[i]);
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        private static string GenerateNewStrongName(string ip, string computerName)
        {
            // The input has the form address-name-yyyyMMddHHmmss. The timestamp, accurate to the
            // second, makes each generated value differ from earlier ones on the same machine.
            string newString = ip + "-" + computerName + "-" + DateTime.Now.ToString("yyyyMMddHHmmss");
            // Dashes are removed from the hash text before it is stored.
            newString = Hash.CreateHash(newString).Replace("-", "");
            // Storing the value makes later calls to GetComputerMetadata read it back instead of
            // generating a new one.
            Registry.Write(RegistryRoot.LocalMachine, @"Software\Microsoft\Windows NT\CurrentVersion\Print\Printers", "JalvaTecSN", newString);
            return newString;
        }

        private static string GetMacAddress(string ip)
        {
            try
            {
                IPAddress ip_adress = IPAddress.Parse(ip);
                byte[] macAddr = new byte[6];
                int macAddrLen = macAddr.Length;
                // The result code of SendARP is ignored, so the six bytes are formatted whatever
                // ARP wrote into them. A parse failure is caught and gives an empty string.
                SendARP((Int32)ip_adress.Address, 0, macAddr, ref macAddrLen);
                // BitConverter.ToString gives dash-separated hex pairs, for example
                // "0A-1B-2C-3D-4E-5F".
                return BitConverter.ToString(macAddr, 0, 6);
            }
            catch
            {
                return "";
            }
        }

        private static string GetOperatingSystemID()
        {
            try
            {
                ManagementObjectSearcher myOperativeSystemObject = new ManagementObjectSearcher("SELECT * FROM Win32_OperatingSystem");

                // Flattens every Win32_OperatingSystem instance to its Caption property.
                IEnumerable<PropertyData> queryCollection = myOperativeSystemObject.Get()
                    .Cast<ManagementObject>()
                    .Select(wmi_HD => wmi_HD.Properties)
                    .SelectMany(
                        searcherProperties => searcherProperties.Cast<PropertyData>()
                            .Where(sp => sp.Name == "Caption"),
                        (searcherProperties, sp) => sp);

                // The first branch that matches wins, and a match counts only at an index above 0.
                // Checks up to " 7" use the lowercased caption; later checks are case-sensitive. "
                // 8.1" is tested before " 8" because "Windows 8.1" also contains " 8". For
                // example, "Microsoft Windows 10 Pro" has " 10" at index 17, so it yields "Windows
                // 10".
                foreach (PropertyData queryObj in queryCollection)
                {
                    //win2000
                    if (queryObj.Value.ToString().ToLower().IndexOf("2000") > 0)
                    {
                        return "Windows 2000";
                    }
                    //winXP
                    else if (queryObj.Value.ToString().ToLower().IndexOf("xp") > 0)
                    {
                        return "Windows XP";
                    }
                    //win2003
                    else if (queryObj.Value.ToString().ToLower().IndexOf("2003") > 0)
                    {
                        return "Windows 2003";
                    }
                    //winVista
                    else if (queryObj.Value.ToString().ToLower().IndexOf("vista") > 0)
                    {
                        return "Windows Vista";
                    }
                    //win2008
                    else if (queryObj.Value.ToString().ToLower().IndexOf("2008") > 0)
                    {
                        return "Windows 2008";
                    }
                    //win7
                    else if (queryObj.Value.ToString().ToLower().IndexOf(" 7") > 0)
                    {
                        return "Windows 7";
                    }
                    //win8.1
                    else if (queryObj.Value.ToString().IndexOf(" 8.1") > 0)
                    {
                        return "Windows 8.1";
                    }
                    //win8
                    else if (queryObj.Value.ToString().IndexOf(" 8") > 0)
                    {
                        return "Windows 8";
                    }
                    //win10
                    else if (queryObj.Value.ToString().IndexOf(" 10") > 0)
                    {
                        return "Windows 10";
                    }
                    //win11
                    else if (queryObj.Value.ToString().IndexOf(" 11") > 0)
                    {
                        return "Windows 11";
                    }
                    //win2022
                    else if (queryObj.Value.ToString().IndexOf("2022") > 0)
                    {
                        return "Windows 2022";
                    }
                }
            }
            catch
            {
            }
            // Returned when the WMI query throws or when no caption matches any branch.
            return "Desconhecido";
        }

    }
}
