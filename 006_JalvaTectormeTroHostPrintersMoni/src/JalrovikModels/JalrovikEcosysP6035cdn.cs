/*
 * Extends the base loaders for this model. After the base counters load, the
 * TotalBlackAndWhiteCopies entries keep only their Total, and a UsedBlackAndWhiteCopiesFb counter
 * is added whose Total is the sum of two SNMP readings. Supply part numbers are copied from "tk"
 * descriptions when missing, with a final "s" removed.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    class JalrovikEcosysP6035cdn : JalrovikStatistics
    {
        public JalrovikEcosysP6035cdn(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            // The base counters must exist before the loop below zeroes Mono and Color on them.
            base.LoadCountersList();

            foreach (Counter counter in _printerDevice.CountersList)
                if (counter.Type == CounterType.TotalBlackAndWhiteCopies)
                {
                    counter.Mono = 0;
                    counter.Color = 0;
                }

            Counter c = new Counter(CounterType.UsedBlackAndWhiteCopiesFb);
            // Mono is index 1 and Color is index 2 of the same column, and Total is their sum.
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.2.1.1.3.1.1", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.2.1.1.3.1.2", _printerDevice);
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(_printerDevice, c);
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (Supply supply in _printerDevice.SuppliesList)
                if (supply.Description.ToLower().Contains("tk") && string.IsNullOrEmpty(supply.PartNumber))
                {
                    // A description containing "tk" has at least two characters, so this
                    // last-character check cannot index an empty string. Only one trailing "s" is
                    // removed.
                    if (supply.Description[supply.Description.Length - 1].ToString().ToLower() == "s")
                        supply.PartNumber = supply.Description.Remove(supply.Description.Length - 1, 1);
                    else
                        supply.PartNumber = supply.Description;
                }
        }

    }
}
