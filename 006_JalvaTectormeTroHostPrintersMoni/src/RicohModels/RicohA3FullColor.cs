/*
 * Finds one counter by scanning the description entries at indices 0 to 199 for the text 'total
 * prints: full color a3', ignoring case. At the first match, it reads the counter at the same
 * index, records it as type _2303 and stops. When no description matches, nothing is added.
 */
using System;
using System.Linq;



using JalvaTec.Core.Classes;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    public class RicohA3FullColor : RicohStatistics
    {
        public RicohA3FullColor(PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        public override void LoadCountersList()
        {
            string OIDDescription = ".1.3.6.1.4.1.367.3.2.1.2.19.5.1.5.";
            string OIDCounter = ".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.";
            for (int i = 0 ; i< 200; i++)
            {
                if (SnmpHelper.GetResponse(OIDDescription+i.ToString(),_printerDevice).ToString().ToLower().Contains("total prints: full color a3" ))
                {
                    Counter c = new Counter(CounterType._2303);
                    c.Total = SnmpHelper.GetResponseInt32(OIDCounter + i.ToString(), _printerDevice);
                    Statistic.AddCounter(_printerDevice, c);
                    return;
                }
            }
        }

        
    }
}
