/*
 * Runs one printer discovery pass. It reads the discovery settings, starts a broadcast search for
 * each local broadcast address and, when ping testing and unicast search are both on, a range
 * search for each configured range. Both kinds report an address and community through
 * FoundHostEvent, which may run on several threads at once. There each host becomes a
 * PrinterDevice with an SNMP v2 entry, is queried through Statistic, filtered by manufacturer and
 * discard rules, and added to the shared list under a lock unless its address is listed already.
 * Static helpers build the read-community list and store a found printer against existing records.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using JalvaTec.tormeTro.Host.Business.Tracer;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics;
using JalvaTec.tormeTro.Host.DiscoveryPrinters.Business;
using AdvancedSettings = JalvaTec.tormeTro.Host.Business.AdvancedSettings;

namespace JalvaTec.tormeTro.Host.DiscoveryPrinters.Business
{
    public class ManagerDiscoveryPrinters
    {
        private TraceHelper _trace;

        /// <summary>
        /// Each new search replaces the one before, so after Start these hold only the last range
        /// and the last broadcast search created, and Cancel reaches only those.
        /// </summary>
        private RangeIPSearch _rangeIPSearch;
        private BroacastSearch _broadcastSearch;
        private string[] _communitiesToSearch;

        /// <summary>
        /// Start assigns a new list, so a reference taken before Start keeps the previous pass's
        /// results.
        /// </summary>
        private List<PrinterDevice> _printersDevicesListFound;
        /// <summary>
        /// Guards the found list, since broadcast receive threads and range pool threads add to it
        /// concurrently.
        /// </summary>
        private readonly object _printersDevicesListLock = new object();
        private bool _isRunning;

        /// <summary>
        /// This and the two fields below are read from the settings once per Start, so setting
        /// changes apply from the next pass.
        /// </summary>
        private bool _discoveryManufacturerRestrictionEnabled;
        private List<string> _discoveryPrintersAllowedManufacturers;

        private List<DiscardRule> _printerDiscardRules;


        public ManagerDiscoveryPrinters(string[] communitesToSearch)
        {
            _trace = new TraceHelper("DiscoveryPrinters");
            _printersDevicesListFound = new List<PrinterDevice>();
            _isRunning = false;

            _communitiesToSearch = communitesToSearch;
        }

        public delegate void FindPrinterDevice(PrinterDevice printerDevice);
        public event FindPrinterDevice FoundPrinterDeviceEvent;

        public List<PrinterDevice> PrintersDevicesListFound
        {
            get
            {
                return _printersDevicesListFound;
            }
        }

        /// <summary>
        /// When unicast search is enabled and a range search exists, its state overwrites
        /// _isRunning, so the answer follows the last range search rather than Start's own flag.
        /// </summary>
        public bool IsRunning
        {
            get
            {
                if (AdvancedSettings.DiscoverySettings.UnicastSearchEnabled && _rangeIPSearch != null)
                {
                    _isRunning = _rangeIPSearch.IsRunning;
                }

                return _isRunning;
            }
        }

        /// <summary>
        /// Runs on the caller's thread and returns only after every range is walked, because
        /// RangeIPSearch.Start does its walk synchronously; broadcast searches run on their own
        /// threads and can still report after this returns.
        /// </summary>
        public void Start()
        {
            _isRunning = true;
            _trace.Write("");
            _trace.Write("Busca de impressoras iniciada");
            _printersDevicesListFound = new List<PrinterDevice>();

            _discoveryManufacturerRestrictionEnabled = AdvancedSettings.DiscoverySettings.DiscoveryManufacturerRestrictionEnabled;
            if (_discoveryManufacturerRestrictionEnabled)
            {
                _discoveryPrintersAllowedManufacturers = AdvancedSettings.DiscoverySettings.DiscoveryAllowedManufacturers;
            }

            _printerDiscardRules = DiscardRule.GetAll();

            if (AdvancedSettings.DiscoverySettings.BroadcastSearchEnabled)
            {
                _trace.Write("Broadcast ativada");
                
                foreach (IPBroadcast ipBroadcast in IPBroadcast.GetIpsBroadcastList())
                {
                    _trace.Write("Buscando em: "+ ipBroadcast.IPAddress);
                    _broadcastSearch = new BroacastSearch(ipBroadcast, _communitiesToSearch);
                    _broadcastSearch.FoundPrinterDeviceEvent += new BroacastSearch.FindPrinterDevice(FoundHostEvent);
                    _broadcastSearch.Start();
                }

                _trace.Write("Busca via broadcast finalizada.");
            }
            // The ping test setting is checked first: with it off, no range is searched even when
            // unicast search is enabled, as the range search only probes hosts that answer ping.
            if (!AdvancedSettings.MonitorationSettings.EnablePingTest)
            {
                _trace.Write("Busca via range de IP cancelado devia a não estar habilitado o comando de teste PING.");
            }
            else if (AdvancedSettings.DiscoverySettings.UnicastSearchEnabled)
            {
                _trace.Write("Busca via range IP ativada");

                foreach (IPRange ipRange in IPRange.GetIpsRangeList())
                {
                    _trace.Write("Buscando em: " + ipRange.InitialIP + " - " + ipRange.FinalIP);
                    _rangeIPSearch = new RangeIPSearch(ipRange, _communitiesToSearch, AdvancedSettings.DiscoverySettings.PrintersDiscoveryConcurrency);
                    _rangeIPSearch.FoundHostEvent += new RangeIPSearch.FindHost(FoundHostEvent);
                    _rangeIPSearch.Start();
                }

                _trace.Write("busca via range IP finalizada.");
            }

            // Cleared here although broadcast receive threads may still be delivering hosts.
            _isRunning = false;
            _trace.Write("Busca de impressoras finalizada.");
        }

        /// <summary>
        /// Acts only while _isRunning is set, which in practice means a call from another thread
        /// while Start is still running, since Start clears the flag itself at its end.
        /// </summary>
        public void Cancel()
        {
            _trace.Write("Chamado método para cancelar busca");

            if (_isRunning)
            {
                _isRunning = false;
                if (AdvancedSettings.DiscoverySettings.UnicastSearchEnabled && _rangeIPSearch != null)
                {
                    _rangeIPSearch.Cancel();
                }
                if (AdvancedSettings.DiscoverySettings.BroadcastSearchEnabled && _broadcastSearch != null)
                {
                    _broadcastSearch.Cancel();
                }
            }
            
            _trace.Write("Busca cancelada.");

        }

        /// <summary>
        /// Shared handler for both search kinds; the same address can arrive several times, once
        /// per community and per search, and only the first accepted report is kept.
        /// </summary>
        private void FoundHostEvent(string ip, string snmpCommunity)
        {
            _trace.Write("Enderço IP encontrado: " + ip+ " Comunidade: "+snmpCommunity);

            PrinterDevice pdFound = new PrinterDevice();

            pdFound.AddressName = ip;

            pdFound.SnmpEntry = new SnmpEntry();
            pdFound.SnmpEntry.Version = SnmpVersion.Version2;
            pdFound.SnmpEntry.CommunityRead = snmpCommunity;

            //verifica se o endereço IP já não esta na lista antes de cara a classe de gerenciamento de SNMP
            bool alreadyFound;
            lock (_printersDevicesListLock)
            {
                // A first, short check under the lock skips the SNMP query for addresses already
                // listed.
                alreadyFound = _printersDevicesListFound.Find(x => x.AddressName == pdFound.AddressName) != null;
            }
            if (!alreadyFound)
            {
                try
                {
                    // The manufacturer and discard checks below read pdFound after this Statistic
                    // call has been given it.
                    pdFound.IsUseMibPrinterDeviceName = Settings.GetDeviceNamedFromDeviceMIB;
                    Statistic.GetInstance(pdFound, null, AdvancedSettings.MonitorationSettings.EnablePingTest);

                    // With the restriction on, a printer whose manufacturer is not in the allowed
                    // list, compared case-insensitively, is dropped without a trace entry.
                    if (_discoveryManufacturerRestrictionEnabled && !_discoveryPrintersAllowedManufacturers.Contains(pdFound.Manufacturer, StringComparer.InvariantCultureIgnoreCase))
                    {
                        return;
                    }

                    if (ShouldDiscardPrinter(pdFound))
                    {
                        _trace.Write(String.Format("Impressora cadastrada para descarte. SerialNumber: {0}\tAddressName: {1}", pdFound.SerialNumber, pdFound.AddressName));
                        return;
                    }

                    // Checked again under the lock because another thread may have added the same
                    // address while this one was querying; without it the list could hold
                    // duplicates.
                    lock (_printersDevicesListLock)
                    {
                        if (_printersDevicesListFound.Find(x => x.AddressName == pdFound.AddressName) != null)
                        {
                            return;
                        }
                        _printersDevicesListFound.Add(pdFound);
                    }
                    // Raised outside the lock, so subscribers run without blocking other threads
                    // adding printers.
                    FoundPrinterDeviceEvent(pdFound);
                    _trace.Write("Host adicionado com sucesso a lista de monitoração.");
                }
                catch{}
            }
            else
            {
                _trace.Write("Host já encontra-se a lista de monitoração.");
            }
        }

        /// <summary>
        /// True when any rule matches: a serial-number rule against SerialNumber or a
        /// network-address rule against AddressName, both case-insensitive.
        /// </summary>
        private bool ShouldDiscardPrinter(PrinterDevice printerDevice)
        {
            return _printerDiscardRules.Exists(d =>
                (d.DiscardRuleType == DiscardRuleType.SerialNumber && d.DiscardRuleValue.Equals(printerDevice.SerialNumber, StringComparison.InvariantCultureIgnoreCase))
                || (d.DiscardRuleType == DiscardRuleType.NetworkAddress && d.DiscardRuleValue.Equals(printerDevice.AddressName, StringComparison.InvariantCultureIgnoreCase))
            );
        }

        /// <summary>
        /// Polls IsRunning every 100 ms after Start and returns the found list.
        /// </summary>
        public List<PrinterDevice> Execute()
        {
            Start();
            while (IsRunning)
            {
                Thread.Sleep(100);
            }
            return _printersDevicesListFound;
        }

        /// <summary>
        /// Collects each distinct non-empty read community in first-seen order; for entries
        /// "public", "", "public", "private" the result is ["public", "private"]. The comparison is
        /// case-sensitive.
        /// </summary>
        public static string[] GetOnlyReadCommunities(IEnumerable<SnmpEntry> entries)
        {
            List<string> communities = new List<string>();

            foreach (var entry in entries)
            {
                if (string.IsNullOrEmpty(entry.CommunityRead) == false && !communities.Exists(c => c == entry.CommunityRead))
                {
                    communities.Add(entry.CommunityRead);
                }
            }

            return communities.ToArray();
        }

        /// <summary>
        /// Stores a printer the search found, for the administration's search and the monitor
        /// service's scheduled search. Returns the printer to show and count as found, or null.
        /// </summary>
        public static PrinterDevice SaveFoundPrinterDevice(PrinterDevice printerDevice, List<SnmpEntry> snmpEntries)
        {
            // Both dates are set to the current time before any lookup, so they are already set on
            // every path that saves.
            printerDevice.LastComunication = DateTime.Now;
            printerDevice.RegisteredDate = DateTime.Now;
            // Swaps the discovered entry for the stored entry with the same read community, by
            // case-sensitive comparison; with no match the device's SnmpEntry becomes null.
            printerDevice.SnmpEntry = snmpEntries.Find(se => se.CommunityRead.Equals(printerDevice.SnmpEntry.CommunityRead));

            // Devices are matched first by address, then by serial number, then by MAC address.
            // Only a device with no record at its address can be returned as found.
            var printerDeviceOriginal = PrinterDevice.GetPrinterDeviceByAdressName(printerDevice.AddressName);

            if (printerDeviceOriginal == null)
            {
                try
                {
                    // Realiza o teste de ping ao criar a impressora, dependendo da configuração.
                    var dataInformation = new DataInformation(printerDevice, null, AdvancedSettings.MonitorationSettings.EnablePingTest);
                    dataInformation.PrinterDevice.HttpCredential = HttpCredential.GetDefault();
                    // Reached only when no record has this address; the serial number read through
                    // DataInformation is tried next.
                    printerDeviceOriginal = PrinterDevice.GetPrinterDeviceBySerialNumber(dataInformation.PrinterDevice.SerialNumber);

                    if (printerDeviceOriginal != null)
                    {
                        // Counts as an address only when the stored record's AddressName splits
                        // into four dot-separated parts.
                        if (IsIPAddress(printerDeviceOriginal.AddressName))
                        {
                            dataInformation.PrinterDevice.Save();
                            // The record is read again by serial number after saving, and its
                            // IsRemoved decides whether the device is returned.
                            if (PrinterDevice.GetPrinterDeviceBySerialNumber(dataInformation.PrinterDevice.SerialNumber).IsRemoved == false)
                            {
                                return dataInformation.PrinterDevice;
                            }
                        }
                    }
                    else
                    {
                        printerDeviceOriginal = PrinterDevice.GetPrinterDeviceByMacAddress(dataInformation.PrinterDevice.MacAddress);

                        if (printerDeviceOriginal != null)
                        {
                            if (IsIPAddress(printerDeviceOriginal.AddressName))
                            {
                                dataInformation.PrinterDevice.Save();
                                // Here the in-memory device's IsRemoved is checked after saving,
                                // not a re-read record.
                                if (dataInformation.PrinterDevice.IsRemoved == false)
                                {
                                    return dataInformation.PrinterDevice;
                                }
                            }
                        }
                        else
                        {
                            dataInformation.PrinterDevice.Save();
                            if (dataInformation.PrinterDevice.IsRemoved == false)
                            {
                                return dataInformation.PrinterDevice;
                            }
                        }
                    }
                }
                catch { }
            }
            else if (printerDeviceOriginal.IsRemoved == true)
            {
                // The stored record at this address was removed. It is removed with Remove(true)
                // and the discovered device is saved in two cases: when the serial number is
                // non-empty and not registered, or else when the MAC address is non-empty and not
                // registered. Devices handled here are never returned as found.
                if (!String.IsNullOrEmpty(printerDevice.SerialNumber) &&
                    PrinterDevice.GetPrinterDeviceBySerialNumber(printerDevice.SerialNumber) == null)
                {
                    printerDeviceOriginal.Remove(true);
                    printerDevice.Save();
                }
                else if (!String.IsNullOrEmpty(printerDevice.MacAddress) &&
                    PrinterDevice.GetPrinterDeviceByMacAddress(printerDevice.MacAddress) == null)
                {
                    printerDeviceOriginal.Remove(true);
                    printerDevice.Save();
                }
            }
            return null;
        }

        private static bool IsIPAddress(string addressName)
        {
            try
            {
                string[] ipOctets = addressName.Split('.');
                return ipOctets.Length == 4;
            }
            catch
            {
                return false;
            }
        }
    }
}
