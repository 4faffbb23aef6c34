/*
 * Adjusts the generic Xerox counters and supplies for one printer. After base loading, every Total
 * counter has Mono and Color set to 0. Each toner cartridge is reported as a black drum unit, and
 * each part number is cut to the text after its last '-'.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    internal class XeroxPhaser3330 : XeroxStatistics
    {
        public XeroxPhaser3330(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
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
            base.LoadSuppliesList();

            foreach (var item in _printerDevice.SuppliesList)
            {
                if (item.Type == SupplyType.TonerCartridge)
                {
                    item.Type = SupplyType.BlackDrumUnit;
                    item.ColorantValue = "Black";
                }

                // "AB-12-345" becomes "345"; a part number without '-' is kept whole.
                string[] arr = item.PartNumber.Split('-');
                item.PartNumber = arr[arr.Length - 1];
            }
        }
    }
}
