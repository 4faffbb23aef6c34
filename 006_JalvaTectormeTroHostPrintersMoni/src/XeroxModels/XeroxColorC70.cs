/*
 * Adjusts the base class's counters and supplies for this model. Documents counters lose their
 * mono and colour split, image units are retyped as waste toner coloured by the first word of
 * their description, and black toner gets a fixed colorant.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    class XeroxColorC70 : XeroxStatistics
    {
        public XeroxColorC70(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }              

        public override void LoadCountersList()
        {
            base.LoadCountersList();

            foreach (Counter counter in _printerDevice.CountersList)
            {
                if (counter.Type == CounterType.DocumentsCount)
                {
                    counter.Mono = 0;
                    counter.Color = 0;
                }
            }
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                // Example: an image unit described as "Cyan Drum Cartridge" becomes WasteToner
                // with colorant "Cyan". Because it is retyped first, it no longer matches the
                // toner check below.
                if (supply.Type == SupplyType.ImageUnit)
                {
                    supply.Type = SupplyType.WasteToner;
                    var separeteDescription = supply.Description.Split(' ');
                    supply.ColorantValue = separeteDescription[0];
                }

                if (supply.Type == SupplyType.TonerCartridge && supply.Description.ToLower().Contains("black"))
                {
                    supply.ColorantValue = "Black";
                }
            }
        }
    }
}
