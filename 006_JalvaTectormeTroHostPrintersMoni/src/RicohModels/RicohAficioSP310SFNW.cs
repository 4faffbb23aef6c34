/*
 * Uses the inherited Ricoh loaders for one model. Firmware is only the system version, and the
 * black toner's remaining amount is refined from SNMP.
 */
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    using tormeTro.Host.Business;
    using tormeTro.Host.Business.Supplies;

    public class RicohAficioSP310SFNW : RicohStatistics
    {
        public override string GetFirmwareVersion()
        {
            return SnmpHelper.GetResponse(".1.3.6.1.4.1.367.3.2.1.1.1.2.0", _printerDevice).ToString();
        }
        public RicohAficioSP310SFNW(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            base.LoadCountersList();
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach(Supply supply in _printerDevice.SuppliesList)
            {
                // Only a TonerBlak supply whose ColorantValue is "black", in any letter case, gets
                // StatusRemain from SNMP. Level is left unchanged.
                if(supply.Type == SupplyType.TonerBlak && supply.ColorantValue.ToLower().Equals("black"))
                {
                    supply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.24.1.1.5.1", _printerDevice);
                }
            }
        }
    }
}
