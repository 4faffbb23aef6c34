/*
 * Builds counters and supplies for one printer from the generic Xerox loading, plus a Usage
 * counter that is recorded as soon as an instance is constructed. LoadCountersList clears Mono and
 * Color on Total counters. LoadSuppliesList sets MaxCapacity to -2 on each supply and copies Level
 * into StatusRemain for waste toner boxes.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    internal class XeroxPhaser6360DN : XeroxStatistics
    {
        public XeroxPhaser6360DN(PrinterDevice device)
        {
            this._printerDevice = device;

            // Each new instance queries the printer and adds a Usage counter. Its Total is read
            // from cell 47 rather than summed from cells 43 and 44.
            Counter counter = new Counter(CounterType.Usage);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.43", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.44", _printerDevice);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.47", _printerDevice);

            Statistic.AddCounter(_printerDevice, counter);
        }

        public override void LoadCountersList()
        {
            base.LoadCountersList();

            foreach (var item in _printerDevice.CountersList)
            {
                if (item.Type == CounterType.Total)
                {
                    item.Mono = 0;
                    item.Color = 0;
                }
            }
        }


        public override void LoadSuppliesList()
        {
            // The base must fill SuppliesList first, because the loop edits those entries.
            base.LoadSuppliesList();

            foreach (Supply item in _printerDevice.SuppliesList)
            {
                item.MaxCapacity = -2;

                if (item.Type == SupplyType.WastetonerBox)
                {
                    item.StatusRemain = item.Level;
                }
            }
        }

    }
}
