/*
 * Reads the total, hard-copy and A3 counters for this model over SNMP, then the colour-level
 * counters, and hands each one to Statistic.AddCounter as it is built. The base counter loader is
 * not called here, so every counter this method creates is built in this class.
 */
using System.Collections.Generic;

using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    internal class XeroxColorqube8870 : XeroxStatistics, IColorLevelBehavior
    {
        public XeroxColorqube8870(PrinterDevice pd)
        {
            _printerDevice = pd;
        }
        
        public override void LoadCountersList()
        {
            Counter c = new Counter(CounterType.MeterTotal);
            // OIDGeneral comes from the base class.
            c.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.MeterHardCopy);
            // Total is read from its own OID instead of being summed, so it need not equal Mono +
            // Color.
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.1", _printerDevice);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.34", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.33", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            // A3
            c = new Counter(CounterType.A3HardCopy);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.9", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.31", _printerDevice);
            // Total is computed from both reads, then Mono and Color are cleared so only the A3
            // total remains; e.g. 40 + 60 stores Total 100 with Mono and Color 0.
            c.Total = c.Mono + c.Color;
            // HardCopy A3
            c.Color = c.Mono = 0;
            Statistic.AddCounter(_printerDevice, c);
            
            // The returned list is never filled, so AddRange adds nothing; the colour counters
            // reach the device through Statistic.AddCounter inside the call.
            this.PrinterDevice.CountersList.AddRange(GetColorLevelListCounters());
        }

        /// <summary>
        /// Builds five colour-level counters from fixed unit-1 OIDs and registers each through
        /// Statistic.AddCounter; the returned local list stays empty.
        /// </summary>
        public List<Counter> GetColorLevelListCounters()
        {
            List<Counter> counters = new List<Counter>();
            Counter c = new Counter();

            c = new Counter(CounterType.ColorFullFaceUp);
            // The face-up counters read suffixes .90 to .92, while the external counters read .80
            // and .81.
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.90", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.ColorSingleFaceUp);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.91", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.ColorMonoPageRT);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.92", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.ColorExternalColorPrinted);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.80", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);
            
            c = new Counter(CounterType.ColorExternalOneColorPrinted);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.81", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            return counters;
        }
    }
}
