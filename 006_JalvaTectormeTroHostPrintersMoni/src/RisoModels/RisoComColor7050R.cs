/*
 * Reads page counters for this model over SNMP and registers each one with Statistic.AddCounter.
 * Supplies are loaded by the base class, and then their MaxCapacity is overwritten. The
 * constructor stores the device in the inherited _printerDevice field, and every later SNMP read
 * and registration uses that field. Apart from the general total, each counter is built by summing
 * several OID readings into Mono and Color and then setting Total to Mono + Color.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RisoModels
{
    class RisoComColor7050R : RisoStatistics
    {

        /// <summary>
        /// Only stores the device. No SNMP request is made until one of the Load methods is called.
        /// </summary>
        public RisoComColor7050R(JalvaTec.tormeTro.Host.Business.PrinterDevice printerDevice)
            : base()
        {
            base._printerDevice = printerDevice;
        }

        /// <summary>
        /// Método que retorna a lista de contadores da impressora
        /// </summary>
        /// <returns>Retorna a lista de contadores da impressora</returns>
        public override void LoadCountersList()
        {
            // Only Total is filled here, from the OID held in the base class's OIDGeneral. Mono
            // and Color are not assigned.
            var counterTotal = new Counter(CounterType.Total);
            counterTotal.Total = JalvaTec.tormeTro.Host.PrintersMonitor.Business.SnmpHelper.GetResponseInt32(base.OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, counterTotal);

            // Despite the variable name, this counter is registered as TotalScans. Mono adds the
            // two OIDs whose last index is 2, and Color adds the matching pair whose last index is
            // 1. Readings of 100 and 20 for Mono and 30 and 5 for Color give Mono 120, Color 35
            // and Total 155.
            var counterBW = new Counter(CounterType.TotalScans);
            counterBW.Mono = JalvaTec.tormeTro.Host.PrintersMonitor.Business.SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.24807.1.2.2.3.4.1.2.2", _printerDevice);
            counterBW.Mono += JalvaTec.tormeTro.Host.PrintersMonitor.Business.SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.24807.1.2.2.3.4.1.3.2", _printerDevice);
            counterBW.Color = JalvaTec.tormeTro.Host.PrintersMonitor.Business.SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.24807.1.2.2.3.4.1.2.1", _printerDevice);
            counterBW.Color += JalvaTec.tormeTro.Host.PrintersMonitor.Business.SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.24807.1.2.2.3.4.1.3.1", _printerDevice);
            // Total is computed locally rather than read from the device, so it always equals Mono
            // + Color.
            counterBW.Total = counterBW.Mono + counterBW.Color;
            Statistic.AddCounter(_printerDevice, counterBW);

            // TotalA3Simplex sums indices 9, 14 and 21 into Mono and indices 7 and 2 into Color,
            // all from the same table column that the duplex counter below reads.
            var counterA3 = new Counter(CounterType.TotalA3Simplex);
            counterA3.Mono = JalvaTec.tormeTro.Host.PrintersMonitor.Business.SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.24807.1.2.2.3.2.1.2.9", _printerDevice);
            counterA3.Mono += JalvaTec.tormeTro.Host.PrintersMonitor.Business.SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.24807.1.2.2.3.2.1.2.14", _printerDevice);
            counterA3.Mono += JalvaTec.tormeTro.Host.PrintersMonitor.Business.SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.24807.1.2.2.3.2.1.2.21", _printerDevice);
            counterA3.Color = JalvaTec.tormeTro.Host.PrintersMonitor.Business.SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.24807.1.2.2.3.2.1.2.7", _printerDevice);
            counterA3.Color += JalvaTec.tormeTro.Host.PrintersMonitor.Business.SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.24807.1.2.2.3.2.1.2.2", _printerDevice);
            counterA3.Total = counterA3.Mono + counterA3.Color;
            Statistic.AddCounter(_printerDevice, counterA3);

            // TotalA3Dup uses indices 8, 13 and 10 for Mono and 1, 3 and 6 for Color. None of
            // these overlap with the simplex counter above, so an index added to one list should
            // be checked against the other to keep a reading from being counted twice.
            var counterA3Dup = new Counter(CounterType.TotalA3Dup);
            counterA3Dup.Mono = JalvaTec.tormeTro.Host.PrintersMonitor.Business.SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.24807.1.2.2.3.2.1.2.8", _printerDevice);
            counterA3Dup.Mono += JalvaTec.tormeTro.Host.PrintersMonitor.Business.SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.24807.1.2.2.3.2.1.2.13", _printerDevice);
            counterA3Dup.Mono += JalvaTec.tormeTro.Host.PrintersMonitor.Business.SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.24807.1.2.2.3.2.1.2.10", _printerDevice);
            counterA3Dup.Color = JalvaTec.tormeTro.Host.PrintersMonitor.Business.SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.24807.1.2.2.3.2.1.2.1", _printerDevice);
            counterA3Dup.Color += JalvaTec.tormeTro.Host.PrintersMonitor.Business.SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.24807.1.2.2.3.2.1.2.3", _printerDevice);
            counterA3Dup.Color += JalvaTec.tormeTro.Host.PrintersMonitor.Business.SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.24807.1.2.2.3.2.1.2.6", _printerDevice);
            counterA3Dup.Total = counterA3Dup.Mono + counterA3Dup.Color;
            Statistic.AddCounter(_printerDevice, counterA3Dup);
        }

        /// <summary>
        /// Método que retorna a lista de consumíveis da impressora
        /// </summary>
        /// <returns>Retorna a lista de consumíveis da impressora</returns>
        public override void LoadSuppliesList()
        {
            // The base loads the supply list first. The loop then sets MaxCapacity to -2 on every
            // supply in the list, replacing whatever value the base set.
            base.LoadSuppliesList();

            foreach (var sup in _printerDevice.SuppliesList)
            {
                sup.MaxCapacity = -2;
            }
        }
    }
}
