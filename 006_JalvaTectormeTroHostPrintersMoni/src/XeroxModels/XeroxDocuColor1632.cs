/*
 * Reads the overall page count and the fax-sent count of one Xerox model over SNMP and registers
 * both counters; supplies come from the base class.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    //http://support.xerox.com/support/docucolor-1632-digital-color-press/snmp-management-information-base-mib-7/enus.html
    public class XeroxDocuColor1632 : XeroxStatistics
    {
        public XeroxDocuColor1632(PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        public override void LoadCountersList()
        {
            Counter cTotal = new Counter(CounterType.Total);
            cTotal.Total =
                SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            cTotal.Mono =
                SnmpHelper.GetResponseInt32(
                ".1.3.6.1.4.1.253.8.53.13.2.1.8.101.20.2", _printerDevice);
            // Color is derived, not read; for example, a Total of 10000 and a Mono of 7000 give a
            // Color of 3000.
            cTotal.Color = cTotal.Total - cTotal.Mono;
            Statistic.AddCounter(_printerDevice, cTotal);


            // Only Total is set on the fax counter.
            Counter cFax = new Counter(CounterType.Fax_Sent);
            cFax.Total =
                SnmpHelper.GetResponseInt32(
                ".1.3.6.1.4.1.253.8.53.13.2.1.8.101.20.3", _printerDevice);
            Statistic.AddCounter(_printerDevice, cFax);
        }
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }
    }
}
