/*
 * Fills in a mono duplex model: capability flags are fixed, and the firmware string joins two
 * system values. Toner part numbers come from each supply's own Description, and the base counters
 * get five more entries. Each Load override calls the base first, so the lists exist before they
 * are adjusted.
 */
using System;
using System.Linq;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    /// <summary>
    /// Jalrovik ECOSYS P3155dn reader. It takes toner part numbers from the supply description
    /// rather than from a separate OID.
    /// </summary>
    internal class JalrovikEcosysP3155dn : JalrovikStatistics
    {
        public JalrovikEcosysP3155dn(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// Capability flags are set as constants on _printerDevice; no SNMP read happens for them.
        /// </summary>
        public override void GetIsColor()
        {
            _printerDevice.IsColor = false;
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = false;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = false;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = false;
        }

        public override string GetFirmwareVersion()
        {
            try
            {
                // For system "S" and engine "E" this returns "S¬E". Any exception from either read
                // yields string.Empty instead of a partial value.
                return SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.1", _printerDevice).ToString() 
                    + "¬" + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.2", _printerDevice).ToString();
            }
            catch { return string.Empty; }
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                if (supply.Type == SupplyType.Toner)
                {
                    // Non-toner supplies keep whatever PartNumber the base load gave them.
                    supply.PartNumber = supply.Description;
                }
            }
        }

        public override void LoadCountersList()
        {
            base.LoadCountersList();
            // ToList enumerates a snapshot, and the break stops at the first Equipament entry.
            // Only that entry gets Mono = Total, even if the list holds more than one.
            foreach (Counter count in _printerDevice.CountersList.ToList())
            {
                if (count.Type.Equals(CounterType.Equipament))
                {
                    count.Mono = count.Total;
                    break;
                }
            }
            // These counters are added after the Equipament fix, so the loop above never sees
            // them.
            Counter printsCount = new Counter(CounterType.Print);
            printsCount.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.5.1.1.3.1", _printerDevice);
            printsCount.Mono = printsCount.Total; // all prints are accounted as mono
            Statistic.AddCounter(_printerDevice, printsCount);
            Counter idCount = new Counter(CounterType.IdCards);
            idCount.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.5.1.1.2.1", _printerDevice);
            idCount.Mono = idCount.Total; // all prints are accounted as mono
            Statistic.AddCounter(_printerDevice, idCount);

            // The next three counters read sibling OIDs ending .3, .5 and .6 in the same branch.
            // Each copies Total into Mono, like the print and ID card counters.
            Counter SimplexCount = new Counter(CounterType.PrintSimplex);
            SimplexCount.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.3", _printerDevice);
            SimplexCount.Mono = SimplexCount.Total; // all prints are accounted as mono
            Statistic.AddCounter(_printerDevice, SimplexCount);

            Counter DuplexCount = new Counter(CounterType.PrintDuplex);
            DuplexCount.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.5", _printerDevice);
            DuplexCount.Mono = DuplexCount.Total; // all prints are accounted as mono
            Statistic.AddCounter(_printerDevice, DuplexCount);

            Counter DuplexSimplexCount = new Counter(CounterType.PrintDuplexSimplex);
            DuplexSimplexCount.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.6", _printerDevice);
            DuplexSimplexCount.Mono = DuplexSimplexCount.Total; // all prints are accounted as mono
            Statistic.AddCounter(_printerDevice, DuplexSimplexCount);
        }
    }
}
