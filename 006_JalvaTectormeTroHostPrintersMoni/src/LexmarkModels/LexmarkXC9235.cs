/*
 * Sets every capability flag to true. Supply and counter loading go to a separate
 * LexmarkDefaultModel on the same device instead of the base implementation, and the results are
 * then adjusted. Counters get an extra LexmarkScan pass. Supplies are retyped by lowercased
 * description.
 */
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels
{
    using JalvaTec.tormeTro.Host.Business;
    using JalvaTec.tormeTro.Host.Business.Supplies;

    public class LexmarkXC9235 : LexmarkStatistics
    {
        public LexmarkXC9235(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsColor()
        {
            _printerDevice.IsColor = true;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }

        public override void LoadSuppliesList()
        {
            // The loop below edits whatever the device's SuppliesList holds after the default
            // model has run.
            new LexmarkDefaultModel(_printerDevice).LoadSuppliesList();

            foreach (Supply s in _printerDevice.SuppliesList)
            {
                if (s.Description.ToLower().Contains("developer"))
                {
                    s.Type = SupplyType.PrintHeads;
                }

                if (s.Description.ToLower().Contains("photoconductor"))
                {
                    s.Type = SupplyType.ImagingUnit;
                }

                // The checks run in order, so a description matching developer, photoconductor and
                // maintenance ends as MaintanceKit.
                if (s.Description.ToLower().Contains("maintenance"))
                {
                    s.Type = SupplyType.MaintanceKit;
                }
            }
        }

        public override void LoadCountersList()
        {
            new LexmarkDefaultModel(_printerDevice).LoadCountersList();
            new LexmarkScan(_printerDevice).LoadCountersList();
        }
    }
}
