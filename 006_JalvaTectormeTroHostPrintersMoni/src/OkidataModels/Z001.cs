/*
 * Reports one overall page counter for a printer model over SNMP, using the device given to the
 * constructor; supplies come from OkidataStatistics unchanged.
 */
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.OkidataModels
{
    using JalvaTec.tormeTro.Host.Business;
    using JalvaTec.tormeTro.Host.Business.Counters;

    public class Z001 : OkidataStatistics
    {
        public Z001(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            Counter c = null;

            // General
            c = new Counter(CounterType.Total);
            c.Total = SnmpHelper.GetResponseInt32(OIDGeneral, this._printerDevice);

            // The whole count is copied into Mono only for a non-colour device; on a colour device
            // Mono and Color stay unset.
            if (!_printerDevice.IsColor)
            {
                c.Mono = c.Total;
            }

            Statistic.AddCounter(this._printerDevice, c);
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }
    }
}
