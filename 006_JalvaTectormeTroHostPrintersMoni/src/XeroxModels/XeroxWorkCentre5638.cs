/*
 * Records counters for a WorkCentre model as a flat series of SNMP reads from Xerox private OIDs
 * in sub-units 1, 11 and 12. Most of them copy the same value into Total and Mono and never assign
 * Color. TotalSides reads the OIDGeneral counter and is added last.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    public class XeroxWorkCentre5638 : XeroxStatistics
    {
        public XeroxWorkCentre5638(PrinterDevice pd)
        {
            _printerDevice = pd;
        }
       
        public override void LoadCountersList()
        {
            Counter c = new Counter(CounterType.PrintedFaces);
            c.Total =  c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.7", _printerDevice); //10/07/18 Removido Total Fax    
            Statistic.AddCounter(_printerDevice, c);
            // Each counter is a new Counter object, so no value carries over from the previous
            // one.
            c = new Counter(CounterType.FaxSend);
                c.Total =  c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.44", _printerDevice); // fax enviados;
            Statistic.AddCounter(_printerDevice, c);
            c = new Counter(CounterType.CopiedFaces);
                c.Total =  c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.11.20.3", _printerDevice); // total impressoes - 11/07/18 (TOALIMPR)
            Statistic.AddCounter(_printerDevice, c);
            c= new Counter(CounterType.SideSimplexCopy);
                c.Total =  c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.12.20.14", _printerDevice); // total scanned;
            Statistic.AddCounter(_printerDevice, c);
            c = new Counter(CounterType.DuplexCopy);
                // DuplexCopy assigns only Total; Mono is not set here, unlike in its neighbours.
                c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.12.20.13", _printerDevice); // impressoes duplex;
            Statistic.AddCounter(_printerDevice, c);
            c = new Counter(CounterType.ScannedFaces);
                c.Total =  c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.9", _printerDevice); // total paginas mono;
            Statistic.AddCounter(_printerDevice, c);
            c = new Counter(CounterType.TotalSides);
                // TotalSides fills only Total; Mono and Color are not assigned for it.
                c.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice); //09/08/18 inclusão de OIDGeneral para evitar atualização
            Statistic.AddCounter(_printerDevice, c);
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }

      
    }
}
