/*
 * Provides fixed capability flags, toner part numbers and counters for this model on top of
 * JalrovikStatistics; firmware comes from the base because it is not overridden. LoadCountersList
 * first rewrites the base-produced counters, then appends four counters read from the device, so
 * the rewrite never touches these four.
 */
using System;

using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    public class JalrovikEcosysM3145idn : JalrovikStatistics
    {
        public JalrovikEcosysM3145idn(JalvaTec.tormeTro.Host.Business.PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = true;
        }

        public override void GetIsColor()
        {
            _printerDevice.IsColor = false;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (Supply s in _printerDevice.SuppliesList)
            {
                if (s.Type == SupplyType.Toner)
                {
                    // Every toner gets the value of this single fixed OID.
                    s.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.1", _printerDevice).ToString();
                }
            }
        }

        public override void LoadCountersList()
        {
            base.LoadCountersList();


            // Relabels base PrintColor counters as ScanMonoSpecificProtocol and sets Mono to Total
            // on EmailMono ones. The second test sees the updated type, but a relabelled counter
            // cannot match EmailMono, so at most one branch applies to any counter.
            foreach (Counter c in _printerDevice.CountersList)
            {
                if (c.Type == CounterType.PrintColor)
                {
                    c.Type = CounterType.ScanMonoSpecificProtocol;
                }

                if (c.Type == CounterType.EmailMono)
                {
                    c.Mono = c.Total;
                }
            }

            //scan
            var counter = new Counter(CounterType.ScanMonoFlatbed);
            // The scan, copy and total readings are each mirrored into Mono.
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.2",_printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            //Copy/impressão monocronmatica
            counter = new Counter(CounterType.CopyMono);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.1",_printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            //Total
            counter = new Counter(CounterType.Total);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.5.1.1.2.1" ,_printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            //scan xcolor ,1.3.6.1.4.1.1347.46.10.1.1.2.3.X 
            counter = new Counter(CounterType.ScanColorFlatbed);
            // Only Total is filled for the color flatbed scan counter; Mono stays unset, unlike
            // the three mono counters above it.
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.46.10.1.1.5.3",_printerDevice);
            Statistic.AddCounter(_printerDevice, counter);
            
        }


    }
}
