/*
 * Builds every counter for one colour Ricoh model directly from SNMP, without the base loader. The
 * firmware string extends the base version with two more values separated by ¬. Where the device
 * reports a total and one part, the other part is the difference; where it reports both parts, the
 * total is their sum.
 */
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    using tormeTro.Host.Business;
    using tormeTro.Host.Business.Counters;

    public class RicohAficioMPC4502A : RicohStatistics
    {
        public RicohAficioMPC4502A(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
        }

        public override string GetFirmwareVersion()
        {
            // The three parts are joined by ¬. None of the replies is guarded, so any failing
            // request propagates.
            return base.GetFirmwareVersion() + "¬" + 
                SnmpHelper.GetResponse(".1.3.6.1.4.1.367.3.2.1.2.20.1.2.1.1.2", _printerDevice).ToString() + "¬" +
                SnmpHelper.GetResponse(".1.3.6.1.2.1.43.15.1.1.6.1.6", _printerDevice).ToString();
        }

        public override void LoadCountersList()
        { 
            // Counters are added in a fixed order: Other, Copy, Print, Plotter, Fax, Image,
            // CopyMono, Color.
            Counter c = new Counter(CounterType.Other);
            c.Total = SnmpHelper.GetResponseInt32(this.OIDGeneral, this._printerDevice);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.22", this._printerDevice);
            // Color is the remainder. For example, Total 5000 and Mono 3200 give 1800.
            c.Color = c.Total - c.Mono;
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.Copy);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.19", this._printerDevice);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.20", this._printerDevice);
            // Copy, Print and Image each read colour and mono separately and add them. For
            // example, 300 plus 700 gives 1000.
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.Print);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.17", this._printerDevice);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.18", this._printerDevice);
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.Plotter);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.6", this._printerDevice);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.7", this._printerDevice);
            // Plotter follows the same remainder rule as Other.
            c.Color = c.Total - c.Mono;
            Statistic.AddCounter(_printerDevice, c);

            // Fax, CopyMono and Color below carry only a Total.
            c = new Counter(CounterType.Fax);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.47", this._printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.Image);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.74", this._printerDevice);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.75", this._printerDevice);
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.CopyMono);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.46", this._printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.Color);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.23", this._printerDevice);
            Statistic.AddCounter(_printerDevice, c);
        }
    }
}
