/*
 * Reads four counters from a different OID subtree than the other models and records each through
 * Statistic.AddCounter. It defers supplies to the base class unchanged. For the page, print and
 * scan counters, Total and Mono are set to the same value, so the device is treated as mono-only.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.Core.Net.Protocols.SNMP;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.KonicaModels
{
    public class Konica3 : KonicaStatistics
    {
        public Konica3(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            // Mono mirrors Total. For example, a read of 5000 gives Total 5000 and Mono 5000.
            Counter counterAux = new Counter(CounterType.TotalPages);
            counterAux.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            counterAux.Mono = counterAux.Total;
            Statistic.AddCounter(_printerDevice, counterAux);

            counterAux = new Counter(CounterType.PrintPages);
            // Here the OID is read into Mono, and Total is copied from it, the reverse order of
            // the step above.
            counterAux.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2590.1.1.1.5.7.2.1.2.1.1", _printerDevice);
            counterAux.Total = counterAux.Mono;
            Statistic.AddCounter(_printerDevice, counterAux);

            counterAux = new Counter(CounterType.ScanPages);
            counterAux.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2590.1.1.1.5.7.2.1.3.1.1", _printerDevice);

            counterAux.Total = (int)counterAux.Mono;
            Statistic.AddCounter(_printerDevice, counterAux);

            // Fax pages sets only Total, leaving Mono unset, unlike the three counters above.
            counterAux = new Counter(CounterType.FaxPages);
            counterAux.Total = SnmpHelper.GetResponseInt32("1.3.6.1.4.1.2590.1.1.1.5.7.2.1.5.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterAux);
        }

        /// <summary>
        /// Adds nothing to the base implementation.
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }
    }
}
