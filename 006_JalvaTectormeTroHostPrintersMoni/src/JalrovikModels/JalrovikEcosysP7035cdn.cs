/*
 * Runs the base loaders for this model, then clears Mono and Color on the TotalBlackAndWhiteCopies
 * entries and adds a UsedBlackAndWhiteCopiesFb counter. Unlike its sibling models, that counter's
 * Total is read separately instead of summed from Mono and Color. Supplies with a "tk" description
 * and no part number take the description unchanged.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    class JalrovikEcosysP7035CDN : JalrovikStatistics
    {
        public JalrovikEcosysP7035CDN(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            // The base load runs first, so the loop below finds its TotalBlackAndWhiteCopies
            // entries.
            base.LoadCountersList();

            foreach (Counter counter in _printerDevice.CountersList)
                if (counter.Type == CounterType.TotalBlackAndWhiteCopies)
                {
                    counter.Mono = 0;
                    counter.Color = 0;
                }

            Counter c = new Counter(CounterType.UsedBlackAndWhiteCopiesFb);
            // Total comes from its own reading, so it need not equal Mono plus Color. For example,
            // Total 1000 can sit alongside Mono 700 and Color 250.
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.43.10.1.1.12.1.1", _printerDevice);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.2.1.1.3.1.1", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.2.1.1.3.1.2", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            // The description is copied whole; this model does not strip a trailing "s".
            foreach (Supply supply in _printerDevice.SuppliesList)
                if (supply.Description.ToLower().Contains("tk") && string.IsNullOrEmpty(supply.PartNumber))
                    supply.PartNumber = supply.Description;
        }
    }
}
