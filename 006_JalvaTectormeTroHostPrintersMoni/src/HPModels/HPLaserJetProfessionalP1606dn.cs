/*
 * Reads the serial from an HP OID and clears the black toner's serial and part number after the
 * base supply load. Counters are tried first from `HPDefaultXMLModel`, and any exception it throws
 * is swallowed. All `General`, `Mono_Goal` and `Duplex` counters are then removed before
 * `HPFutureSmartDefault` loads counters for the same device.
 */
using System;
using System.Linq;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    internal class HPLaserJetProfessionalP1606dn : HPStatistics
    {
        public HPLaserJetProfessionalP1606dn(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override string GetSerialNumber()
        {
            return SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.3.0", _printerDevice).ToString();
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (var supply in _printerDevice.SuppliesList)
            {
                if (supply.Type == SupplyType.Toner && supply.ColorantValue.ToLower().Equals("black"))
                {
                    supply.SerialNumber = "";
                    supply.PartNumber = "";
                }
            }
        }

        public override void LoadCountersList()
        {
            try
            {
                // Any failure is ignored, so counter loading continues with whatever the list
                // already holds.
                new HPDefaultXMLModel(_printerDevice).LoadCountersList();
            }
            catch (Exception)
            {
            }

            // A snapshot is required because counters are removed from `CountersList` inside the
            // loop, and removing from a list while enumerating it directly throws. Every counter
            // of the three types is dropped, whether it came from the XML model or was already
            // present.
            foreach (var counter in _printerDevice.CountersList.ToList())
            {
                if (counter.Type.Equals(CounterType.General))
                {
                    _printerDevice.CountersList.Remove(counter);
                }

                if (counter.Type.Equals(CounterType.Mono_Goal))
                {
                    _printerDevice.CountersList.Remove(counter);
                }

                if (counter.Type.Equals(CounterType.Duplex))
                {
                    _printerDevice.CountersList.Remove(counter);
                }
            }

            // This runs after the removals, so the three counter types cannot be left over from
            // the earlier loaders.
            new HPFutureSmartDefault(_printerDevice).LoadCountersList();
        }
    }
}
