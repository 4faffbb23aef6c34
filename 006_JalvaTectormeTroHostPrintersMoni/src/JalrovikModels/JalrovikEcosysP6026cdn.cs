/*
 * Runs the base loaders for this model, then zeroes Mono and Color on the TotalBlackAndWhiteCopies
 * entries and adds a UsedBlackAndWhiteCopiesFb counter. That counter's Mono and Color come from
 * two entries of a vendor table and its Total is their sum. Supply part numbers are filled from
 * "tk" descriptions that have none, with one trailing "s" removed in any case.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    class JalrovikEcosysP6026cdn : JalrovikStatistics
    {
        public JalrovikEcosysP6026cdn(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            // The base load must run first, because the loop below changes counters it has already
            // put in CountersList.
            base.LoadCountersList();

            foreach (Counter counter in _printerDevice.CountersList)
                if (counter.Type == CounterType.TotalBlackAndWhiteCopies)
                {
                    counter.Mono = 0;
                    counter.Color = 0;
                }

            //Correção
            Counter c = new Counter(CounterType.UsedBlackAndWhiteCopiesFb);
            // Index 1 gives Mono and index 2 gives Color, and Total is computed as their sum: 800
            // + 200 gives 1000.
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.2.1.1.3.1.1", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.2.1.1.3.1.2", _printerDevice);
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(_printerDevice, c);
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                if (supply.Description.ToLower().Contains("tk") && string.IsNullOrEmpty(supply.PartNumber))
                {
                    // The "tk" match means the description has at least two characters, so
                    // indexing the last one is valid. "Tkx1s" becomes "Tkx1", while "Tkx1" is
                    // copied as it is.
                    if (supply.Description[supply.Description.Length - 1].ToString().ToLower() == "s")
                        supply.PartNumber = supply.Description.Remove(supply.Description.Length - 1, 1);
                    else
                        supply.PartNumber = supply.Description;
                }
            }
        }

    }
}
