/*
 * Records counters for a WorkCentre model from Xerox private SNMP OIDs in sub-units 1, 12 and 13.
 * Most counters copy one read into Total and Mono, and Color is never assigned. Copied faces read
 * sub-unit 13. Scanned faces sum a sub-unit 1 counter and a sub-unit 13 counter. TotalSides reads
 * OIDGeneral and is added last, and supplies load unchanged from the base class.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    public class XeroxWorkCentre5645 : XeroxStatistics
    {
        public XeroxWorkCentre5645(PrinterDevice pd)
        {
            _printerDevice = pd;
        }
        public override void LoadCountersList()
        {
            Counter c = new Counter(CounterType.PrintedFaces);
            c.Total = c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.7", _printerDevice); //10/07/18 Removido Total Fax    
            Statistic.AddCounter(_printerDevice, c);
            c = new Counter(CounterType.FaxSend);
            c.Total =  c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.44", _printerDevice); // fax enviados;
            Statistic.AddCounter(_printerDevice, c);
            c = new Counter(CounterType.CopiedFaces);
            c.Total =  c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.13.20.3", _printerDevice); // total impressoes - 11/07/18 (TOALIMPR)
            Statistic.AddCounter(_printerDevice, c);
            c = new Counter(CounterType.SideSimplexCopy);
            c.Total =  c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.12.20.14", _printerDevice); // total scanned;
            Statistic.AddCounter(_printerDevice, c);
            c = new Counter(CounterType.DuplexCopy);
            // Only Total is assigned for DuplexCopy, so Mono is left unset here.
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.12.20.13", _printerDevice); // impressoes duplex; - 11/07/18 CP anterior (VIATIMPR)
            Statistic.AddCounter(_printerDevice, c);
            c = new Counter(CounterType.ScannedFaces);
            // The two reads are added before the chained assignment, so Total and Mono both hold
            // the sum; for example, 300 + 120 gives 420 in each.
            c.Total =  c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.9", _printerDevice)+ SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.13.20.5", _printerDevice); // total paginas mono - soma -> total mono 5645/ DigitalCopyMono 5755 (VIATIMPBM);
            Statistic.AddCounter(_printerDevice, c);          
            c = new Counter(CounterType.TotalSides);
            c.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice); //09/08/18 inclusão de OIDGeneral para evitar atualização
            Statistic.AddCounter(_printerDevice, c);           
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }


    }
}
