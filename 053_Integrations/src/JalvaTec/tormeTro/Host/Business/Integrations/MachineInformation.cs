/*
 * Builds a ComputerMetadata for this host from the machine name, the operating system, each
 * address MiscUtils reports with its mask and MAC, and a strong name read from the registry or
 * generated.
 */
using System;
using JalvaTec.Core.Win32;
using JalvaTec.tormeTro.Common.Metadata.PrintLogs9;

namespace JalvaTec.tormeTro.Host.Business.Integrations
{
    /// <summary>
    /// This host computer as the print logs describe it: name, operating system, IPv4 addresses
    /// and the strong name kept beside the printers (JalvaTecSN), made on first use.
    /// </summary>
    internal static class MachineInformation
    {
        /// <summary>
        /// Each read queries the network and the registry again and returns a new object.
        /// </summary>
        public static ComputerMetadata ComputerMetadata
        {
            get
            {
                ComputerMetadata computerMetadata = new ComputerMetadata();
                computerMetadata.ComputerName = Environment.MachineName;
                computerMetadata.OperationalSystem = MiscUtils.GetOperatingSystem();

                string[] ipAddresses = null;
                string[] masks = null;
                string[] gateways = null;
                MiscUtils.GetServerAddress(ref ipAddresses, ref masks, ref gateways);
                for (int i = 0; i < ipAddresses.Length; i++)
                {
                    // masks is read at the same index as ipAddresses, so it must be at least as
                    // long.
                    computerMetadata.NetworksAddresses.Add(new NetworkAddress(ipAddresses[i], masks[i], MiscUtils.GetMacAddress(ipAddresses[i])));
                }

                string strongName = Convert.ToString(Registry.Read(RegistryRoot.LocalMachine, @"Software\Microsoft\Windows NT\CurrentVersion\Print\Printers", "JalvaTecSN", ""));
                if (strongName == "")
                {
                    // With no registry value, the name is generated from the first address, or
                    // from LocalIPAddress when there is none; nothing here writes it back, so it
                    // is generated again on each read.
                    string ipAddress = ipAddresses.Length > 0 ? ipAddresses[0] : MiscUtils.LocalIPAddress();
                    strongName = MiscUtils.GenereteNewStrongName(ipAddress, computerMetadata.ComputerName);
                }
                computerMetadata.StrongName = strongName;

                return computerMetadata;
            }
        }
    }
}
