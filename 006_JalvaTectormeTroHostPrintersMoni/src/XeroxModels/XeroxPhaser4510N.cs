/*
 * Reads two counters for one device over SNMP, setting only Total on each: EngineCycles from the
 * base class's OIDGeneral and Total from a model-specific OID. Supply loading is left entirely to
 * the base class.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    public class XeroxPhaser4510N : XeroxStatistics
    {
        public XeroxPhaser4510N(PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        public override void LoadCountersList()
        {
            #region EngineCycles
            Counter counter = new Counter(CounterType.EngineCycles);
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);

            Statistic.AddCounter(_printerDevice, counter);
            #endregion

            #region Total
            counter = new Counter(CounterType.Total);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.16", _printerDevice);

            Statistic.AddCounter(_printerDevice, counter);
            #endregion
        }

        public override void LoadSuppliesList()
        {
            // Overriding only to call the base leaves supply loading exactly as the base class
            // performs it.
            base.LoadSuppliesList();
        }
    }
}
