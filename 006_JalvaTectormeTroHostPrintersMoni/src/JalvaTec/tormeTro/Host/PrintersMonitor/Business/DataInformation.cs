/*
 * Front end that gathers statistics for one printer. The constructor clones the given
 * PrinterDevice and picks a Statistic for the clone. The Load methods then fill counters, supplies
 * and events on that clone, and callers read the results back through the PrinterDevice property.
 * LoadSnmpEntry is a separate static step. It checks reachability, resolves the address and
 * settles which SNMP entry the device uses, and it writes to the caller's device through the ref
 * parameter.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business
{
    public class DataInformation
    {
        /// <summary>
        /// Set once by the constructor and used by every Load method, so a Load call made before
        /// construction finishes is not possible.
        /// </summary>
        private Statistic _statistic = null;
        private PrinterDevice _internalPrinterDevice = null;

        public PrinterDevice PrinterDevice
        {
            get
            {
                return _internalPrinterDevice;
            }
        }

        /// <summary>
        /// Construtor principal
        /// </summary>
        /// <param name="printerDevice"></param>
        public DataInformation(PrinterDevice printerDevice, PrinterCustomFeatures customFeatures = null, bool enablePrintTest = true)
        {
            // Works on the object returned by Clone rather than on the passed reference, so
            // results must be read through PrinterDevice.
            this._internalPrinterDevice = (PrinterDevice)((ICloneable)printerDevice).Clone();
            // Both branches pass customFeatures through, whether it is null or not.
            if (customFeatures != null)
                _statistic = Statistic.GetInstance(_internalPrinterDevice, customFeatures, enablePrintTest);
            else
                _statistic = Statistic.GetInstance(_internalPrinterDevice, null, enablePrintTest);
        }

        /// <summary>
        /// Chama métodos para carregar as informações da impressora
        /// </summary>
        public void LoadCountersAndSupplies()
        {
            // Counters are loaded before supplies. An exception in the counter step stops the call
            // before supplies are read.
            _statistic.LoadCountersList();
            _statistic.LoadSuppliesList();
        }

        public void LoadSupplies()
        {
            _statistic.LoadSuppliesList();
        }

        public void LoadCounters()
        {
            _statistic.LoadCountersList();
        }

        public void LoadEvents(Dictionary<string, int> genericAlerts = null)
        {
            // A fresh collector is built per call, and its result replaces EventsList as a whole
            // instead of adding to it.
            DeviceEventsCollector _collector = new DeviceEventsCollector(_internalPrinterDevice, genericAlerts);
            _internalPrinterDevice.EventsList = _collector.EventCollector();
        }


        /// <summary>
        /// Define o SnmpEntry válido da impressora
        /// </summary>
        /// <param name="printerDevice"></param>
        public static void LoadSnmpEntry(ref PrinterDevice _printerDevice, List<Host.Business.SnmpEntry> snmpEntries, bool enablePingTest)
        {

            // Filled by DoPing with the failure detail that goes into the exception text.
            string messageInformation = string.Empty;
            #region Test Connection

            // Pinging happens only when enablePingTest is true. With it false, the method goes
            // straight to DNS resolution and the SNMP trials.
            if ((enablePingTest) && (!Statistic.DoPing(_printerDevice.AddressName, ref messageInformation)))
                throw new Exception(Core.Globalization.ResourceHelper.GetString("UnableEstablishCommunicationPrinter") + " " + _printerDevice.IpAddressResolved + " " + Core.Globalization.ResourceHelper.GetString("Description") + ": " + messageInformation);

            #endregion

            #region Resolve IP Address

            _printerDevice.IpAddressResolved = Statistic.RevolverDNS(_printerDevice.AddressName);

            #endregion

            #region Try All SNMP Entry

            // Id 0 is used when the device has no entry yet.
            int currentSnmpID = _printerDevice.SnmpEntry != null ? _printerDevice.SnmpEntry.Id : 0;

            // Ordering by a bool descending puts the current entry first, and the stable sort
            // keeps the rest in their given order. For ids [3,5,7] with current 5 the order is
            // [5,3,7].
            List<Host.Business.SnmpEntry> snmpList = snmpEntries.OrderByDescending(
               s => s.Id == currentSnmpID).ToList();

            foreach (Host.Business.SnmpEntry snmpEntry in snmpList)
            {
                _printerDevice.SnmpEntry = snmpEntry;
                // The first entry that validates is left assigned to the device and the method
                // returns.
                if (Statistic.ValidateSnmpCredential(_printerDevice))
                    return;
            }
            // When none validate, the device falls back to the first ordered entry, which is the
            // previous one if it is still in the list. An empty snmpEntries list makes First throw
            // InvalidOperationException.
            _printerDevice.SnmpEntry = snmpList.First();

            #endregion
        }
    }
}
