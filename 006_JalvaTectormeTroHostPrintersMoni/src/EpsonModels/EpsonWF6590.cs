/*
 * Starts from the base class supply and counter loading and then rewrites the results for this
 * model. Every supply is retyped as BlackToner with MaxCapacity -2. On the counter side, the
 * ScanQtde counter has its Mono and Color zeroed and OriginalQtde counters are renamed to
 * CopyQtde. Three counters are then added from SNMP: two copy counters whose Mono is Total minus
 * Color, and a form count computed as the difference of two reads.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.EpsonModels
{
    public class EpsonWF6590 : EpsonStatistics
    {
        public EpsonWF6590(PrinterDevice printer)
        {
            _printerDevice = printer;
        }

        public override void LoadSuppliesList()
        {
            // The loop below rewrites every supply in the list, not only those the base call just
            // added.
            base.LoadSuppliesList(); 
            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                supply.MaxCapacity = -2;
                supply.Type = SupplyType.BlackToner;
            }
        }

        public override void LoadCountersList()
        {
            base.LoadCountersList();
            // Find returns the first ScanQtde counter. If the list has none, it returns null and
            // the next line throws.
            Counter counterScanQtdeColor = _printerDevice.CountersList.Find(counter => counter.Type == CounterType.ScanQtde);
            // The chained assignment sets Color to 0 and assigns that same 0 to Mono; Total is
            // left unchanged.
            counterScanQtdeColor.Mono = counterScanQtdeColor.Color = 0;
            
            foreach(Counter counter in _printerDevice.CountersList)
            {
                if(counter.Type == CounterType.OriginalQtde)
                {
                    counter.Type = CounterType.CopyQtde;
                }
            }

            Counter copyMonoCounter = new Counter(CounterType.CopyFrente);
            copyMonoCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.27.6.1.4.1.1.1", _printerDevice);
            copyMonoCounter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.27.6.1.5.1.1.1", _printerDevice);
            // Mono is derived from the two reads, so a Total of 500 with a Color of 120 gives a
            // Mono of 380.
            copyMonoCounter.Mono = copyMonoCounter.Total - copyMonoCounter.Color;
            Statistic.AddCounter(_printerDevice, copyMonoCounter);

            Counter copyColorCounter = new Counter(CounterType.CopyVerso);
            copyColorCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.27.6.1.4.1.1.2", _printerDevice);
            copyColorCounter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.27.6.1.5.1.1.2", _printerDevice);
            copyColorCounter.Mono = copyColorCounter.Total - copyColorCounter.Color;
            Statistic.AddCounter(_printerDevice, copyColorCounter);

            Counter formQtdCounter = new Counter(CounterType.FormQtde);
            // The form count is the first read minus the second, so 900 and 150 give 750. It is
            // negative if the second read is larger.
            formQtdCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.4.1.2", _printerDevice) - SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.7.1.2", _printerDevice);
            Statistic.AddCounter(_printerDevice, formQtdCounter);

        }

    }
}
