/*
 * Loads counters for a model that reports one page count. The general counter OID is read once
 * over SNMP and reused for both a Total counter and a Copy counter, with Mono equal to Total in
 * each. Supplies come unchanged from the base class.
 */
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.Core.Net.Protocols.SNMP;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    public class RicohAP410 : RicohStatistics
    {

        public RicohAP410(PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        public override void LoadCountersList()
        {
            Counter cUnique = new Counter(CounterType.Total);

            // Chained assignment: Mono and Total both take the one SNMP reading.
            cUnique.Mono =
            cUnique.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);

            Statistic.AddCounter(_printerDevice, cUnique);

            Counter c = new Counter(CounterType.Copy);

            // There is no second SNMP call: the Copy counter repeats the Total counter's value.
            // For example, a reading of 12000 gives Total 12000 and Mono 12000 on both counters.
            c.Mono =
            c.Total = cUnique.Total;

            Statistic.AddCounter(_printerDevice, c);
        }

        public override void LoadSuppliesList()
        {

            base.LoadSuppliesList();
        }

    }
}
