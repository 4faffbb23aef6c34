/*
 * Reports one total-impressions counter whose total and mono values both come from the general
 * SNMP count. Every supply found by the base lookup gets a MaxCapacity of -2.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;


namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.CanonModels
{
    internal class IR2200 : CanonStatistics
    {

        public IR2200(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {

            Counter mono = new Counter(CounterType.TotalImpressions);
            // The chained assignment stores one reading in both Mono and Total, e.g. 5400 gives
            // both 5400.
            mono.Total = mono.Mono = SnmpHelper.GetResponseInt32(this.OIDGeneral, _printerDevice);
            Statistic.AddCounter(this._printerDevice, mono);
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            foreach (var item in _printerDevice.SuppliesList)
            {
                item.MaxCapacity = -2;
            }
        }
    }
}
