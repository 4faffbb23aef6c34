/*
 * Gives this model its own firmware string, counter set and supply capacities, using SNMP reads
 * against the device held in the inherited _printerDevice field. Firmware is built from three
 * separate readings, supplies come from the base class with MaxCapacity overwritten, and each
 * counter is filled from one or two OIDs and then registered through Statistic.AddCounter.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RisoModels
{
    public class RisoComColor7150R : RisoStatistics
    {

        /// <summary>
        /// Only stores the device. All SNMP access happens later, in the overrides.
        /// </summary>
        public RisoComColor7150R(JalvaTec.tormeTro.Host.Business.PrinterDevice printerDevice)
            : base()
        {
            base._printerDevice = printerDevice;
        }

        /// <summary>
        /// Joins three readings with a "¬" separator, in the fixed order of indices 1, 11 and 12,
        /// for example "A¬B¬C". A consumer has to split on "¬" to recover the three parts.
        /// </summary>
        public override string GetFirmwareVersion()
        {
            return JalvaTec.tormeTro.Host.PrintersMonitor.Business.SnmpHelper.GetResponse(".1.3.6.1.4.1.24807.1.2.2.2.2.1.3.1", _printerDevice).ToString() + "¬" +
                JalvaTec.tormeTro.Host.PrintersMonitor.Business.SnmpHelper.GetResponse(".1.3.6.1.4.1.24807.1.2.2.2.2.1.3.11", _printerDevice).ToString() + "¬" +
                JalvaTec.tormeTro.Host.PrintersMonitor.Business.SnmpHelper.GetResponse(".1.3.6.1.4.1.24807.1.2.2.2.2.1.3.12", _printerDevice).ToString();
        }

        /// <summary>
        /// Método que retorna a lista de consumíveis da impressora
        /// </summary>
        /// <returns>Retorna a lista de consumíveis da impressora</returns>
        public override void LoadSuppliesList()
        {
            // After the base load, every supply's MaxCapacity is set to -2, the same as in the
            // base list of values.
            base.LoadSuppliesList();

            foreach (var sup in _printerDevice.SuppliesList)
            {
                sup.MaxCapacity = -2;
            }
        }


        public override void LoadCountersList()
        {
            // Only Total is set, read through the base class's OIDGeneral.
            var counterTotal = new Counter(CounterType.Total);
            counterTotal.Total = JalvaTec.tormeTro.Host.PrintersMonitor.Business.SnmpHelper.GetResponseInt32(base.OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, counterTotal);

            // The scan counter comes from a single scalar OID, and only its Total is set.
            var counterScan = new Counter(CounterType.TotalScans);
            counterScan.Total = JalvaTec.tormeTro.Host.PrintersMonitor.Business.SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.24807.1.2.2.3.1.0", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterScan);

            // Index 9 is stored as Mono and index 2 as Color under ColorOnlyDuplex, and Total is
            // their sum, for example 40 + 60 = 100.
            var counterColor = new Counter(CounterType.ColorOnlyDuplex);
            counterColor.Mono = JalvaTec.tormeTro.Host.PrintersMonitor.Business.SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.24807.1.2.2.3.2.1.2.9", _printerDevice);
            counterColor.Color = JalvaTec.tormeTro.Host.PrintersMonitor.Business.SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.24807.1.2.2.3.2.1.2.2", _printerDevice);
            counterColor.Total = counterColor.Mono + counterColor.Color;
            Statistic.AddCounter(_printerDevice, counterColor);

            // Registered as TotalA3, with index 8 as Mono and index 1 as Color.
            var counterBW = new Counter(CounterType.TotalA3);
            counterBW.Mono = JalvaTec.tormeTro.Host.PrintersMonitor.Business.SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.24807.1.2.2.3.2.1.2.8", _printerDevice);
            counterBW.Color = JalvaTec.tormeTro.Host.PrintersMonitor.Business.SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.24807.1.2.2.3.2.1.2.1", _printerDevice);
            counterBW.Total = counterBW.Mono + counterBW.Color;
            Statistic.AddCounter(_printerDevice, counterBW);

            // Duplex2KBlack and Duplex2KColor each take a single OID straight into Total, so their
            // Mono and Color are not assigned.
            var counterA3Dup = new Counter(CounterType.Duplex2KBlack);
            counterA3Dup.Total = JalvaTec.tormeTro.Host.PrintersMonitor.Business.SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.24807.1.2.2.3.2.1.2.16", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterA3Dup);

            var counterA3DupColor = new Counter(CounterType.Duplex2KColor);
            counterA3DupColor.Total = JalvaTec.tormeTro.Host.PrintersMonitor.Business.SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.24807.1.2.2.3.2.1.2.15", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterA3DupColor);
        }
    }
}
