/*
 * Gathers the machine facts the agent reports. The abstract base covers the parts every platform
 * shares: system-drive size and use, network addresses, process id, and the number formatting.
 * Each nested subclass supplies memory, processor, machine id and OS name for its platform.
 * EnviromentSettings creates one subclass, chosen by the running platform, on first use. Every
 * value is formatted with the invariant culture, so the text uses "." as the decimal separator on
 * any locale. On Linux, reading CPU use blocks the caller for about a second.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Management;
using System.Net;
using System.Net.NetworkInformation;
using System.Threading;
using Microsoft.Win32;

namespace dalvaLin.Agent.SDK.Common.Helpers
{
    /// <summary>
    /// Hardware, address and usage facts sent with the registration, the agent update and the
    /// monitoring data. Sizes are text such as "15.54 GB"; usages are percentages such as "42.10".
    /// </summary>
    internal abstract class EnviromentSettingsHelper
    {
        /// <summary>
        /// Binary gigabyte of 1,073,741,824 bytes; for example, 16,687,009,792 bytes gives "15.54
        /// GB".
        /// </summary>
        private const double Gigabyte = 1024d * 1024 * 1024;

        public abstract string GetRamMemory();

        public abstract string GetRamMemoryInUse();

        public abstract string GetProcessor();

        public abstract string GetCPUInUse();

        public abstract Guid GetMachineId();

        public abstract string GetOSName();

        /// <summary>
        /// Size of the drive that holds the system.
        /// </summary>
        public string GetDisk()
        {
            return FormatGigabytes(SystemDrive().TotalSize);
        }

        public string GetDiskInUse()
        {
            var drive = SystemDrive();
            // Used space is the total less TotalFreeSpace, which counts free space for all users
            // and ignores quotas; for example, 500 GB total with 290 GB free gives 210/500, which
            // is "42.00".
            return FormatPercentage(drive.TotalSize - drive.TotalFreeSpace, drive.TotalSize);
        }

        /// <summary>
        /// Unicast addresses of the interfaces that are up, loopback left out.
        /// </summary>
        public List<IPAddress> GetIpAddress()
        {
            // Addresses of both families end up in one list, with no duplicates removed;
            // SetIpAddress in the update options splits them by family. The loopback check here
            // also drops loopback addresses that are bound to non-loopback interfaces.
            return ActiveInterfaces()
                .SelectMany(n => n.GetIPProperties().UnicastAddresses)
                .Select(a => a.Address)
                .Where(a => !IPAddress.IsLoopback(a))
                .ToList();
        }

        /// <summary>
        /// Physical addresses of the interfaces that are up, as "00-11-22-33-44-55".
        /// </summary>
        public List<string> GetMacAddress()
        {
            // Interfaces with no hardware address, which return an empty byte array, are dropped.
            // Distinct keeps one entry when several interfaces share a MAC. "X2" gives two
            // uppercase hex digits per byte.
            return ActiveInterfaces()
                .Select(n => n.GetPhysicalAddress().GetAddressBytes())
                .Where(b => b.Length > 0)
                .Select(b => string.Join("-", b.Select(x => x.ToString("X2"))))
                .Distinct()
                .ToList();
        }

        public int GetProcessId()
        {
            return Process.GetCurrentProcess().Id;
        }

        /// <summary>
        /// Virtual so the Linux helper can use "/"; here it is the root of the system directory,
        /// such as "C:\".
        /// </summary>
        protected virtual DriveInfo SystemDrive()
        {
            return new DriveInfo(Path.GetPathRoot(Environment.SystemDirectory));
        }

        protected static string FormatGigabytes(double bytes)
        {
            return (bytes / Gigabyte).ToString("0.00", CultureInfo.InvariantCulture) + " GB";
        }

        protected static string FormatPercentage(double part, double total)
        {
            // A total of zero or less gives "0.00" instead of dividing by zero; for example, part
            // 3 of total 8 is 37.5, which gives "37.50".
            return (total <= 0 ? 0 : part * 100 / total).ToString("0.00", CultureInfo.InvariantCulture);
        }

        private static IEnumerable<NetworkInterface> ActiveInterfaces()
        {
            // Lazy query, so every caller enumerates the interfaces again and sees their current
            // state.
            return NetworkInterface.GetAllNetworkInterfaces()
                .Where(n => n.OperationalStatus == OperationalStatus.Up &&
                            n.NetworkInterfaceType != NetworkInterfaceType.Loopback);
        }

        /// <summary>
        /// Reads the facts through WMI and the registry.
        /// </summary>
        internal class WindowsEnviromentSettingsHelper : EnviromentSettingsHelper
        {
            public override string GetRamMemory()
            {
                // TotalPhysicalMemory is in bytes, which matches FormatGigabytes.
                return FormatGigabytes(Convert.ToDouble(Wmi("Win32_ComputerSystem", "TotalPhysicalMemory")));
            }

            public override string GetRamMemoryInUse()
            {
                // Both values are in kilobytes.
                var total = Convert.ToDouble(Wmi("Win32_OperatingSystem", "TotalVisibleMemorySize"));
                var free = Convert.ToDouble(Wmi("Win32_OperatingSystem", "FreePhysicalMemory"));
                // Both values are in the same unit, so the unit cancels out in the percentage.
                return FormatPercentage(total - free, total);
            }

            public override string GetProcessor()
            {
                return Convert.ToString(Wmi("Win32_Processor", "Name"))?.Trim();
            }

            public override string GetCPUInUse()
            {
                return Convert.ToDouble(Wmi("Win32_Processor", "LoadPercentage")).ToString("0.00", CultureInfo.InvariantCulture);
            }

            public override Guid GetMachineId()
            {
                // The 64-bit registry view is forced so a 32-bit process reads the same
                // MachineGuid as a 64-bit one. A missing key or value gives Guid.Empty.
                using (var key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64)
                           .OpenSubKey(@"SOFTWARE\Microsoft\Cryptography"))
                {
                    return Guid.TryParse(key?.GetValue("MachineGuid") as string, out var id) ? id : Guid.Empty;
                }
            }

            public override string GetOSName()
            {
                return Convert.ToString(Wmi("Win32_OperatingSystem", "Caption"));
            }

            private static object Wmi(string wmiClass, string property)
            {
                using (var searcher = new ManagementObjectSearcher($"SELECT {property} FROM {wmiClass}"))
                {
                    // Value of the property on the first instance returned, or null when the query
                    // returns none.
                    return searcher.Get().Cast<ManagementBaseObject>().Select(o => o[property]).FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// Reads the facts from /proc and /etc.
        /// </summary>
        internal class LinuxEnviromentSettingsHelper : EnviromentSettingsHelper
        {
            public override string GetRamMemory()
            {
                // MemTotal is in kilobytes, so it is multiplied by 1024 to get bytes.
                return FormatGigabytes(MemInfo("MemTotal") * 1024);
            }

            public override string GetRamMemoryInUse()
            {
                var total = MemInfo("MemTotal");
                // MemAvailable includes memory the kernel can reclaim, so cache does not count as
                // in use.
                return FormatPercentage(total - MemInfo("MemAvailable"), total);
            }

            public override string GetProcessor()
            {
                // Text after the colon of the first "model name" line; an empty string when there
                // is no such line.
                return File.ReadLines("/proc/cpuinfo")
                    .Where(l => l.StartsWith("model name", StringComparison.Ordinal))
                    .Select(l => l.Substring(l.IndexOf(':') + 1).Trim())
                    .FirstOrDefault() ?? string.Empty;
            }

            /// <summary>
            /// Share of the time the processors were busy over one second.
            /// </summary>
            public override string GetCPUInUse()
            {
                var first = CpuTimes();
                Thread.Sleep(1000);
                var second = CpuTimes();
                // Busy time is the total less idle, taken as the difference between the two
                // samples. For example, samples of (1000 total, 800 idle) then (1400, 1100) give a
                // busy delta of 100 over 400, which is "25.00".
                return FormatPercentage((second.Total - second.Idle) - (first.Total - first.Idle), second.Total - first.Total);
            }

            /// <summary>
            /// The 128-bit id of /etc/machine-id, or of D-Bus when that file is missing.
            /// </summary>
            public override Guid GetMachineId()
            {
                foreach (var file in new[] { "/etc/machine-id", "/var/lib/dbus/machine-id" })
                {
                    // "N" is the 32-hex-digit form with no hyphens; Trim removes the trailing
                    // newline of the file.
                    if (File.Exists(file) && Guid.TryParseExact(File.ReadAllText(file).Trim(), "N", out var id))
                        return id;
                }
                return Guid.Empty;
            }

            public override string GetOSName()
            {
                const string prettyName = "PRETTY_NAME=";
                var line = File.Exists("/etc/os-release")
                    ? File.ReadLines("/etc/os-release").FirstOrDefault(l => l.StartsWith(prettyName, StringComparison.Ordinal))
                    : null;
                // Surrounding quotes are stripped from the value. Without the file or the key, the
                // result falls back to Environment.OSVersion.
                return line?.Substring(prettyName.Length).Trim('"') ?? Environment.OSVersion.ToString();
            }

            protected override DriveInfo SystemDrive()
            {
                return new DriveInfo("/");
            }

            /// <summary>
            /// A /proc/meminfo value in kilobytes.
            /// </summary>
            private static double MemInfo(string name)
            {
                // The colon in the prefix keeps a name from matching a longer key that starts with
                // it. First throws when the key is absent. For example, "MemTotal:  16297236 kB"
                // splits into ["MemTotal","16297236","kB"], and index 1 is the number.
                var line = File.ReadLines("/proc/meminfo").First(l => l.StartsWith(name + ":", StringComparison.Ordinal));
                return double.Parse(line.Split(new[] { ' ', ':' }, StringSplitOptions.RemoveEmptyEntries)[1], CultureInfo.InvariantCulture);
            }

            /// <summary>
            /// All and idle (idle plus iowait) jiffies of the "cpu" line of /proc/stat.
            /// </summary>
            private static (double Total, double Idle) CpuTimes()
            {
                // The first line is the aggregate "cpu" line; its label is skipped, so index 3 is
                // idle and index 4 is iowait.
                var values = File.ReadLines("/proc/stat").First().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
                    .Skip(1).Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray();
                return (values.Sum(), values[3] + (values.Length > 4 ? values[4] : 0));
            }
        }
    }
}
