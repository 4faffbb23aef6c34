/*
 * Marks one Ricoh model as duplex, loads its counters from RicohDefaultModel and then appends a
 * Color counter read over SNMP. Supplies come from the base loader unchanged.
 */
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    using tormeTro.Host.Business;
    using tormeTro.Host.Business.Counters;

    public class RicohAficioMPC2550 : RicohStatistics
    {
        public RicohAficioMPC2550(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
        }
        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }

        public override void LoadCountersList()
        {
            // The base counter loader is not called here. RicohDefaultModel supplies the whole
            // list before the Color counter is added.
            new RicohDefaultModel(PrinterDevice).LoadCountersList();
            Counter c = new Counter(CounterType.Color);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.23", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);
        }
    }
}
