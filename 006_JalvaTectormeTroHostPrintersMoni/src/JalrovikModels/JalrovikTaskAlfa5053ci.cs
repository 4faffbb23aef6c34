/*
 * Adapts the shared statistics logic to another device model. The capability flags are fixed to
 * true instead of being queried, the firmware text is read from two OIDs, and the base counter and
 * supply lists are adjusted afterwards. LoadCountersList relies on the base implementation filling
 * CountersList first, then rewrites some entries and appends a fax counter.
 */
using JalvaTec.Core.Net.Protocols.SNMP;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.FileSystem;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;
using System.Linq;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    //TASK ALFA 5053ci.
    class JalrovikTaskAlfa5053ci : JalrovikStatistics
    {
        public JalrovikTaskAlfa5053ci(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// Each of the five capability overrides sets its flag to true without contacting the
        /// device.
        /// </summary>
        public override void GetIsColor()
        {
            _printerDevice.IsColor = true;
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }

        /// <summary>
        /// Joins two firmware OID values with a ¬ separator, so values A and B give A¬B; an
        /// exception from either query or ToString returns an empty string instead of a partial
        /// value.
        /// </summary>
        public override string GetFirmwareVersion()
        {
            try
            {
                return 
                    SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.1", _printerDevice).ToString() + 
                    "¬" + 
                    SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.2", _printerDevice).ToString();
            }
            catch
            {
                return string.Empty;
            }
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                // Only toner supplies get a part number, copied verbatim from the description and
                // overwriting any existing one.
                if (supply.Type == SupplyType.Toner)
                {
                    supply.PartNumber = supply.Description;
                }
            }
        }

        public override void LoadCountersList()
        {
            base.LoadCountersList();
            Counter counter;
            // Walks a ToList copy of the list; the Counter objects are shared with the device's
            // list, so the edits below change the recorded counters.
            foreach (Counter item in _printerDevice.CountersList.ToList())
            {
                if (item.Type.Equals(CounterType.TotalPrints))
                {
                    // TotalPrints keeps only its Total, and any Mono and Color split set by the
                    // base is cleared to zero.
                    item.Mono = 0;
                    item.Color = 0;
                }

                if (item.Type.Equals(CounterType.FaxReceived))
                {
                    // A counter the base filed as FaxReceived is relabelled TotalPagesPrinted and
                    // keeps its values.
                    item.Type = CounterType.TotalPagesPrinted;
                }
            }

            //Fax.
            counter = new Counter(CounterType.Fax);
            // The new Fax counter is added after the loop, so the rewriting above never touches
            // it.
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.5.1.1.2.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);
        }
    }
}
