/*
 * Supplies a firmware version and a counter set for this Okidata model by reading OIDs over SNMP
 * from _printerDevice. LoadCountersList derives some counters from others built earlier in the
 * same call. The type 1000 counter feeds types 20 and 12, and a temporary type 5 counter feeds
 * type 1002. Each derived counter must therefore stay below the counter it reads from. Each
 * finished counter is passed to Statistic.AddCounter.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.OkidataModels
{
    internal class c831 : OkidataStatistics
    {
        public c831(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override string GetFirmwareVersion()
        {
            // Reads a single OID and returns its text form, replacing the inherited version.
            return SnmpHelper.GetResponse(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.51.1.3.2", _printerDevice).ToString();
        }

        /*Obs. As informaćoes de Box/Drawer e as informaćoes de output nćo est?o disponiveis.
          Estas informaćoes estćo no processamento posterior do countersList. As correćoes necessária estćo neste trecho.*/
        public override void LoadCountersList()
        {
            var counter = new Counter((CounterType)1000);
            // Color sums two OIDs and Mono sums two others. This counter therefore merges the
            // .2.3/.3.3 and .4.3/.5.3 values that the types 5 and 6 at the end of the method
            // report separately.
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.2.3", _printerDevice);
            counter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.3.3", _printerDevice);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.4.3", _printerDevice);
            counter.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.5.3", _printerDevice);
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            var counter1 = new Counter((CounterType)20);
            // Type 20 gets only a Total, equal to the type 1000 Total computed just above.
            counter1.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter1);

            var counter2 = new Counter((CounterType)12);
            // Color first accumulates the two reads to be subtracted, and is then replaced by the
            // derived value two lines down.
            counter2.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.7.100", _printerDevice, 0);
            counter2.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.8.100", _printerDevice, 0);
            // This is a doubled difference: with counter.Color 1000 and reads of 200 + 100, Color
            // becomes (1000 - 300) * 2 = 1400. If the reads exceed counter.Color, the result is
            // negative.
            counter2.Color = (counter.Color - counter2.Color) * 2;
            counter2.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.9.100", _printerDevice, 0);
            counter2.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.10.100", _printerDevice, 0);
            // Mono follows the same rule against counter.Mono, using the .9 and .10 OIDs.
            counter2.Mono = (counter.Mono - counter2.Mono) * 2;
            counter2.Total = counter2.Mono + counter2.Color;
            Statistic.AddCounter(_printerDevice, counter2);

            var counter3 = new Counter((CounterType)5);
            // This type 5 counter is never registered; it only supplies the base values for type
            // 1002. The variable is later reassigned to new counters that are registered.
            counter3.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.3.3", _printerDevice, 0);
            counter3.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.4.3", _printerDevice, 0);
            counter3.Total = counter3.Mono + counter3.Color;

            // counter2 now holds a new instance, so the registered type 12 counter keeps its
            // values.
            counter2 = new Counter((CounterType)1002);
            counter2.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.7.3", _printerDevice, 0);
            counter2.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.8.3", _printerDevice, 0);
            // Uses the same doubled difference as type 12, but against the temporary counter3:
            // Color 500 with reads of 150 + 50 gives (500 - 200) * 2 = 600.
            counter2.Color = (counter3.Color - counter2.Color) * 2;
            counter2.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.9.3", _printerDevice, 0);
            counter2.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.10.3", _printerDevice, 0);
            counter2.Mono = (counter3.Mono - counter2.Mono) * 2;
            counter2.Total = counter2.Mono + counter2.Color;
            Statistic.AddCounter(_printerDevice, counter2);

            var counter4 = new Counter((CounterType)1001);
            counter4.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.6.1", _printerDevice, 0);
            counter4.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.7.1", _printerDevice, 0);
            counter4.Total = counter4.Mono + counter4.Color;
            Statistic.AddCounter(_printerDevice, counter4);

            var counter5 = new Counter((CounterType)1003);
            counter5.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.14.1", _printerDevice, 0);
            counter5.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.16.1", _printerDevice, 0);
            counter5.Total = counter5.Mono + counter5.Color;
            Statistic.AddCounter(_printerDevice, counter5);

            var counter6 = new Counter((CounterType)1004);
            counter6.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.15.1", _printerDevice, 0);
            counter6.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.17.1", _printerDevice, 0);
            counter6.Total = counter6.Mono + counter6.Color;
            Statistic.AddCounter(_printerDevice, counter6);

            var counter7 = new Counter((CounterType)1007);
            // Types 1007, 1008 and 4 carry only a Total, each from one read.
            counter7.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.22.1", _printerDevice, 0);
            Statistic.AddCounter(_printerDevice, counter7);

            var counter8 = new Counter((CounterType)1008);
            counter8.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.23.1", _printerDevice, 0);
            Statistic.AddCounter(_printerDevice, counter8);

            counter3 = new Counter((CounterType)4);
            counter3.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.24.1", _printerDevice, 0);
            Statistic.AddCounter(_printerDevice, counter3);

            counter3 = new Counter((CounterType)5);
            // The registered type 5 counter reads the 170-branch OIDs, not the 150-branch ones
            // used by the temporary type 5 above, so the two can hold different values.
            counter3.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.2.3", _printerDevice, 0);
            counter3.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.4.3", _printerDevice, 0);
            counter3.Total = counter3.Mono + counter3.Color;
            Statistic.AddCounter(_printerDevice, counter3);

            counter3 = new Counter((CounterType)6);
            counter3.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.3.3", _printerDevice, 0);
            counter3.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.5.3", _printerDevice, 0);
            counter3.Total = counter3.Mono + counter3.Color;
            Statistic.AddCounter(_printerDevice, counter3);
        } 

    }
}
