using System;
using System.IO;
using JalvaTec.Core.Win32;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.AdvancedSettings;
using JalvaTec.tormeTro.Host.Business.ServerSettings;

namespace PrintersMonitor.Tests
{
    /// <summary>
    /// A host installation for the printers monitor, all under one folder: the registry kept in
    /// files (MONO_REGISTRY_PATH), the work folder, the host and Host 360 databases made by the
    /// setup stand-in on the SQL CE stand-in, the settings of a cloud host that monitors events,
    /// and one SNMP entry (v2c, community "public"). The tests and run-monitor.sh both use it.
    /// The host's DataManager reads the registry once per process, so a process prepares one site.
    /// </summary>
    public static class MonitorSite
    {
        public static void Prepare(string folder)
        {
            Directory.CreateDirectory(folder);
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(folder, "registry"));

            Registry.Write(RegistryRoot.LocalMachine, @"Software\JalvaTec", "WorkFolder", folder);
            Registry.Write(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "PathInstall", folder);
            Registry.Write(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "DataProviderType", "1");
            Registry.Write(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "PrintersMonitorConnectString", "");

            Setup.Installation.Install(folder, folder, "tormeTroHost.sdf", "tormeTroHost360.sdf");

            // A local host writes no NSL or NPA files; events are only read when switched on. An
            // event goes to the server once it has lasted a minute.
            Settings.ServerType = ServerType.Cloud;
            MonitorationSettings.EventsMonitorEnabled = true;
            MonitorationSettings.TimeToEfetivationEvent = 1;
            // Stored now, as the administration stores them: their getters store the default on
            // first read, which the printers' threads of a pass would do all at once.
            MonitorationSettings.EnablePingTest = true;
            MonitorationSettings.DaysLimitPrinterOffline = 7;
            MonitorationSettings.MonitorHttpPort = 80;

            new SnmpEntry
            {
                Name = "public",
                Version = SnmpVersion.Version2,
                CommunityRead = "public",
                CommunityWrite = "private",
                Timeout = 1000,
                Retries = 1
            }.Save();
        }

        /// <summary>
        /// Stores a printer at <paramref name="address"/> with the default SNMP entry, as added by
        /// hand or by a search; <paramref name="lastComunication"/> is DateTime.MinValue for one
        /// that never answered.
        /// </summary>
        public static PrinterDevice AddPrinter(string address, DateTime lastComunication)
        {
            PrinterDevice printer = new PrinterDevice
            {
                AddressName = address,
                RegisteredDate = DateTime.Now,
                LastComunication = lastComunication,
                SnmpEntry = SnmpEntry.GetDefault()
            };
            printer.Save();
            return printer;
        }

        /// <summary>
        /// The folder of this assembly's build (not the test host's shadow copy), where the walks
        /// are.
        /// </summary>
        public static string BinFolder
        {
            get { return Path.GetDirectoryName(new Uri(typeof(MonitorSite).Assembly.CodeBase).LocalPath); }
        }
    }
}
