/*
 * Gives one colour Ricoh model fixed capabilities and a firmware string made of the system version
 * alone. Counters start from RicohDefaultModel and gain a Color total. Every Print counter is then
 * swapped for one built from separate colour and mono SNMP reads.
 */
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    using tormeTro.Host.Business;
    using tormeTro.Host.Business.Counters;
    using System.Linq;

    public class RicohAficioMPC2800 : RicohStatistics
    {
        public RicohAficioMPC2800(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
        }

        public override string GetFirmwareVersion()
        {
            return SnmpHelper.GetResponse(".1.3.6.1.4.1.367.3.2.1.1.1.2.0", _printerDevice).ToString();

        }
        public override void GetIsColor()
        {
            _printerDevice.IsColor = true;
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }
        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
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
            base.LoadSuppliesList();
        }

        public override void LoadCountersList()
        {
            // The base counter loader is skipped, and RicohDefaultModel fills the list that the
            // steps below adjust.
            new RicohDefaultModel(_printerDevice).LoadCountersList();

            Counter c = new Counter(CounterType.Color)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.23", _printerDevice)
            };
            Statistic.AddCounter(_printerDevice, c);

            // ToList iterates over a snapshot, so Print counters can be removed from the live list
            // during the loop without an enumeration error.
            foreach (Counter c1 in _printerDevice.CountersList.ToList())
            {
                if (c1.Type.Equals(CounterType.Print))
                {
                    // Removing these leaves the Print counter built below as the only Print entry.
                    _printerDevice.CountersList.Remove(c1);
                }
            }

            Counter c2 = new Counter(CounterType.Print)
            {
                Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.17", _printerDevice),
                Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.18", _printerDevice),                
            };
            // Total is derived from the two reads. For example, Color 300 and Mono 700 give 1000.
            c2.Total = c2.Color + c2.Mono;
            Statistic.AddCounter(_printerDevice, c2);
        }
    }
}
