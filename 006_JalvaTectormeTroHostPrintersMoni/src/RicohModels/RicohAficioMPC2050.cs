/*
 * Sets one colour Ricoh model's capabilities as present. It extends the inherited counters with a
 * Color counter that holds only a Total read over SNMP.
 */
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    using tormeTro.Host.Business;
    using tormeTro.Host.Business.Counters;

    public class RicohAficioMPC2050 : RicohStatistics
    {
        public RicohAficioMPC2050(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            // The base must run first so that the CopyFax counters it creates exist for the loop
            // below to clear.
            base.LoadCountersList();

            Counter c = new Counter(CounterType.Color);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.23", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);
            foreach (Counter c1 in _printerDevice.CountersList)
            {
                if (c1.Type == CounterType.CopyFax)
                {
                    // CopyFax keeps its Total, but its Mono and Color split is zeroed. For
                    // example, Total 500 ends with Mono 0 and Color 0.
                    c1.Mono = 0;
                    c1.Color = 0;
                }
            }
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
    }
}
