/*
 * Supplies fixed capability flags for a color copier model and builds its counters in three stages
 * against the same device. RicohDefaultEngine adds the default counters and RicohA3FullColor adds
 * its own. Three color-only counters are then read through RicohDefaultHelper. Firmware text
 * appends the system OID reading to the base result after "¬".
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using Snmp = JalvaTec.tormeTro.Host.PrintersMonitor.Business;


namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    public class RicohIMC2000 : RicohStatistics
    {

        public RicohIMC2000(PrinterDevice printerDevice)
            : base()
        {
            this._printerDevice = printerDevice;
        }

        public override void GetIsColor()
        {
            this._printerDevice.IsColor = true;
        }
        public override void GetIsCopier()
        {
            this._printerDevice.IsCopier = true;
        }
        public override void GetIsDuplex()
        {
            this._printerDevice.IsDuplex = true;
        }
        public override void GetIsFax()
        {
            this._printerDevice.IsFax = true;
        }
        public override void GetIsScan()
        {
            this._printerDevice.IsScan = true;
        }

        public override string GetFirmwareVersion()
        {
            return base.GetFirmwareVersion() + "¬" +
                Snmp.SnmpHelper.GetResponse(".1.3.6.1.4.1.367.3.2.1.1.1.2.0", this._printerDevice).ToString();
        }

        public override void LoadSuppliesList()
        {
            // Behaves exactly as the base version; nothing is changed after the base load.
            base.LoadSuppliesList();
        }

        public override void LoadCountersList()
        {
            // The two engines run in this order against the same device, so counters from both are
            // in its list before the three below are added.
            RicohDefaultEngine engine = new RicohDefaultEngine(this._printerDevice);
            engine.LoadCountersList();

            RicohA3FullColor engine2 = new RicohA3FullColor(this._printerDevice);
            engine2.LoadCountersList();

            RicohDefaultHelper helper = new RicohDefaultHelper(this._printerDevice);

            //Total Printing Pages [Color] Counter
            Counter c = new Counter(CounterType.Totals_SR_Printing_Pages__Toners_23);
            c.Total = helper.GetCounter(854);
            // These three counters are color-only: Color copies Total and Mono keeps its default,
            // so a reading of 500 gives Total 500 and Color 500.
            c.Color = c.Total;
            Statistic.AddCounter(this._printerDevice, c);

            //Total Copy Pages [Color] Counter
            c = new Counter(CounterType.Copies_Mono_triple_Toners_24);
            c.Total = helper.GetCounter(855);
            c.Color = c.Total;
            Statistic.AddCounter(this._printerDevice, c);

            //Total Printer/Generation [Color] Counter
            c = new Counter(CounterType.Prints_Mono_triple_Toners_25);
            c.Total = helper.GetCounter(856);
            c.Color = c.Total;
            Statistic.AddCounter(this._printerDevice, c);
        }
    }
}
