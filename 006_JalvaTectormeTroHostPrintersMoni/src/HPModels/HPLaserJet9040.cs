/*
 * Builds the device's counters from SNMP alone. It reads a general counter, then walks one OID
 * subtree for per-index mono counts and a second subtree for a duplex total, and derives a job
 * counter from both walks. Each walk calls GetNextResponseInt32 repeatedly, which advances
 * currentOID, and stops once the returned OID no longer contains the subtree prefix. Each step is
 * written to a trace helper named after the device address.
 */
using System;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels.HPWebParser;
using JalvaTec.tormeTro.Host.Business.Tracer;


namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    public class HPLaserJet9040 : HPStatistics
    {
        public HPLaserJet9040(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
            _trace = new TraceHelper("Monitoration", printerDevice.AddressName);
        }

        /// <summary>
        /// The field is static, so each new instance replaces the helper for every instance of this
        /// class.
        /// </summary>
        private static TraceHelper _trace;
        
        public override void LoadCountersList()
        {
            Counter pcCounter = new Counter();
            pcCounter = new Counter(CounterType.General);
            pcCounter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, pcCounter);
            _trace.Write("Add Counter Geral :" + pcCounter.Total.ToString());

            int valueMono = 0;

            // The A5Mono counter takes the general total as both its Mono and its Total.
            Counter newCounter = new Counter(CounterType.A5Mono);
            newCounter.Mono = pcCounter.Total;
            newCounter.Total = pcCounter.Total;
            Statistic.AddCounter(_printerDevice, newCounter);

            string currentOID = "1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.1.1";
            while (currentOID.Contains("1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.1.1"))
            {
                valueMono = SnmpHelper.GetNextResponseInt32(ref currentOID, _printerDevice);
                if (!currentOID.Contains("1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.1.1"))
                    break;
                
                _trace.Write("currentOID :" + currentOID);
                _trace.Write("valueMono :" + valueMono.ToString());
                
                // A reading of -1 counts as zero, so it creates no counter and adds nothing to the
                // sums.
                if (valueMono == -1)
                    valueMono = 0;

                // GetIndex strips the prefix and ".0", so "…16.1.1.1.5.0" becomes "5". An index
                // that is not a single integer makes Convert.ToInt32 throw.
                string index = GetIndex(currentOID);

                if (valueMono > 0)
                {
                    Counter currentCounter = new Counter(GetCounterTypeFromOID(Convert.ToInt32(index)));
                    currentCounter.Mono = valueMono;
                    currentCounter.Total = currentCounter.Mono;
                    Statistic.AddCounter(_printerDevice, currentCounter);
                }

                // pcCounter.Mono gathers the sum of all per-index values for the job counter
                // computed below.
                pcCounter.Mono += valueMono;
            }

            newCounter = new Counter(CounterType.Duplex);
            valueMono = 0;
            currentOID = "1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.1.3";
            _trace.Write("Duplex :");
            while (currentOID.Contains("1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.1.3"))
            {
                valueMono = SnmpHelper.GetNextResponseInt32(ref currentOID, _printerDevice);
                if (!currentOID.Contains("1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.1.3"))
                    break;
                _trace.Write("currentOID :" + currentOID);
                _trace.Write("valueMono :" + valueMono.ToString());
                if (valueMono == -1)
                    valueMono = 0;
               
                newCounter.Mono += valueMono;
            }
            newCounter.Total = newCounter.Mono;
            Statistic.AddCounter(_printerDevice, newCounter);

            Counter newCounter2 = new Counter(CounterType.Trabalho);
            // The job counter is the per-index sum plus twice the duplex count: with a sum of 100
            // and a duplex count of 30, it is 160.
            newCounter2.Total = pcCounter.Mono + (newCounter.Total * 2);
            newCounter2.Mono = newCounter2.Total;
            Statistic.AddCounter(_printerDevice, newCounter2);

            pcCounter.Mono = 0;

        }

        private string GetDuplexColorIndex(string oid)
        {
            return oid.Replace("1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.1.3.", "").Replace(".0","");
        }

        private string GetIndex(string oid)
        {
            return oid.Replace("1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.1.1.", "").Replace(".0", "");
        }
    }
}
