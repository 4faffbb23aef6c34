/*
 * Adjusts this model's counters and supplies on top of the base loaders. After the base counter
 * load, Mono and Color of the TotalBlackAndWhiteCopies entries are zeroed, and a
 * UsedBlackAndWhiteCopiesFb counter is added from two SNMP reads. After the base supply load, part
 * numbers are derived from "tk" descriptions, with a trailing "s" removed.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    class JalrovikEcosysP6021cdn : JalrovikStatistics
    {
        public JalrovikEcosysP6021cdn(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            // The base load runs first, because the loop below edits the counters it places in
            // CountersList.
            base.LoadCountersList();

            foreach (Counter counter in _printerDevice.CountersList)
            {
                if (counter.Type == CounterType.TotalBlackAndWhiteCopies)
                {
                    // Only Mono and Color are cleared; Total keeps the base value.
                    counter.Mono = 0;
                    counter.Color = 0;
                }
            }

            //Correção

            Counter c = new Counter(CounterType.UsedBlackAndWhiteCopiesFb);
            // Mono and Color come from index 1 of columns 7 and 8 of the per-size table, and Total
            // is their sum: 1200 + 300 gives 1500.
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.1", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.1", _printerDevice);
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(_printerDevice, c);
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (Supply supply in _printerDevice.SuppliesList)
                if (supply.Description.ToLower().Contains("tk") && string.IsNullOrEmpty(supply.PartNumber))
                {
                    // "tk" matching guarantees a description of at least two characters, so the
                    // last-character index is valid. A final "s" or "S" is dropped, so "Tkx1S"
                    // becomes "Tkx1".
                    if (supply.Description[supply.Description.Length - 1].ToString().ToLower() == "s")
                        supply.PartNumber = supply.Description.Remove(supply.Description.Length - 1, 1);
                    else
                        supply.PartNumber = supply.Description;
                }
        }

    }
}
