/*
 * Adjusts Ricoh supply data for one model and takes its counters from RicohDefaultModel instead of
 * the inherited loader.
 */
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    using tormeTro.Host.Business;
    using tormeTro.Host.Business.Supplies;

    public class RicohAficioMP6002 : RicohStatistics
    {
        public RicohAficioMP6002(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                if (supply.Type == SupplyType.TonerBlak)
                {
                    // The black toner's remaining amount comes from one device reading, and Level
                    // is set to the same number.
                    supply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.24.1.1.5.1", _printerDevice);
                    supply.Level = supply.StatusRemain;
                }
                if (supply.Type == SupplyType.SpecificInformation) supply.ColorantValue = "NoApply";
            }
        }

        public override void LoadCountersList()
        {
            // Counter loading is handed entirely to a new RicohDefaultModel on the same device,
            // and base.LoadCountersList is skipped.
            new RicohDefaultModel(_printerDevice).LoadCountersList();
        }
    }
}
