using System;
using System.Linq;
using System.Management;
using System.Net;
using System.Net.Sockets;
using JalvaTec.Core.Security;
using JalvaTec.Core.Win32;

namespace JalvaTec.tormeTro.Host.Infra.Framework.EnvironmentSettings
{
    public static class EnvironmentUtils
    {
        private const string PRINTERS_KEY = @"Software\Microsoft\Windows NT\CurrentVersion\Print\Printers";
        private const string STRONG_NAME_VALUE = "JalvaTecSN";

        /// <summary>
        /// The identity of this host (registry JalvaTecSN beside the printers). The first call on a
        /// host without one makes it from the address, the machine name and the time, hashed, and
        /// stores it, so it never changes afterwards.
        /// </summary>
        public static string GetStrongName()
        {
            var strongName = Registry.Read(RegistryRoot.LocalMachine, PRINTERS_KEY, STRONG_NAME_VALUE, string.Empty);
            if (!string.IsNullOrWhiteSpace(strongName))
                return strongName;

            strongName = LocalIPAddress() + "-" + GetMachineName() + "-" + DateTime.Now.ToString("yyyyMMddHHmmss");
            strongName = Hash.CreateHash(strongName).Replace("-", "");
            Registry.Write(RegistryRoot.LocalMachine, PRINTERS_KEY, STRONG_NAME_VALUE, strongName);

            return strongName;
        }

        public static string GetMachineName()
        {
            return Environment.MachineName;
        }

        /// <summary>
        /// True for four dot-separated numbers of 0 to 255; only the first four parts are checked.
        /// </summary>
        public static bool IPIsValid(string ip)
        {
            try
            {
                var parts = ip.Split('.');
                for (var i = 0; i < 4; i++)
                {
                    Convert.ToByte(parts[i]);
                }
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The last IPv4 address of this machine's name, or "0.0.0.0" when it has none.
        /// </summary>
        public static string LocalIPAddress()
        {
            try
            {
                var address = Dns.GetHostEntry(Dns.GetHostName()).AddressList
                    .LastOrDefault(ip => ip.AddressFamily == AddressFamily.InterNetwork);

                return address == null ? "0.0.0.0" : address.ToString();
            }
            catch (SocketException)
            {
                return "0.0.0.0";
            }
        }

        /// <summary>
        /// A value under HKLM\SOFTWARE\JalvaTec\tormeTro\Host; empty when absent.
        /// </summary>
        public static string ReadHostRegistry(string name)
        {
            return Settings.ReadHost(name);
        }

        public static void WriteHostRegistry(string name, string value)
        {
            Registry.Write(RegistryRoot.LocalMachine, Settings.HOST_KEY, name, value ?? string.Empty);
        }

        /// <summary>
        /// On a failover cluster, true only on the node that owns the cluster resource (or group)
        /// of that name. A machine that is not in a cluster, or where the cluster cannot be
        /// queried, is always the active node.
        /// </summary>
        public static bool IsNodeActiveInCluster(string clusterResourceName)
        {
            try
            {
                var scope = new ManagementScope(@"\\.\root\MSCluster");
                scope.Connect();

                foreach (var wmiClass in new[] { "MSCluster_Resource", "MSCluster_ResourceGroup" })
                {
                    var query = new SelectQuery(wmiClass, string.Format("Name = '{0}'", clusterResourceName.Replace("'", "\\'")), new[] { "OwnerNode" });
                    using (var searcher = new ManagementObjectSearcher(scope, query))
                    {
                        foreach (ManagementBaseObject resource in searcher.Get())
                        {
                            return string.Equals(Convert.ToString(resource["OwnerNode"]), GetMachineName(), StringComparison.OrdinalIgnoreCase);
                        }
                    }
                }
            }
            catch (Exception)
            {
                return true;
            }

            return true;
        }
    }
}
