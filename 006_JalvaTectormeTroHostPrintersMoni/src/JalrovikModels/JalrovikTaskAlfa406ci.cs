/*
 * Builds the counter and supply lists for one model on top of JalrovikStatistics, with the five
 * capability flags fixed to true. Its LoadCountersList does not call the base. It adds its own
 * print, copy, fax and scan counters, most of them assembled from several SNMP reads. Supplies
 * come from the base and only get part numbers filled in from descriptions. Every method works on
 * the _printerDevice set by the constructor.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    public class JalrovikTaskAlfa406ci : JalrovikStatistics
    {
        /// <summary>
        /// The flag is fixed for this model rather than read from the device, and the same holds
        /// for the other four capability methods.
        /// </summary>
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
            _printerDevice.IsColor = true;
        }
        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }

        public JalrovikTaskAlfa406ci(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// This override does not call base.LoadCountersList, so none of the base counters are
        /// added by it.
        /// </summary>
        public override void LoadCountersList()
        {
            var c = new Counter(CounterType.PrintMono);
            c.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            // Copy counters are split into Mono and Color, with Total as their sum; reads of 500
            // and 120 give Mono 500, Color 120 and Total 620. Color uses += here, so the read is
            // added to whatever Color the new Counter starts with.
            c = new Counter(CounterType.CopyColor);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.2.1", _printerDevice);
            c.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.2.3", _printerDevice);
            c.Total = c.Color + c.Mono;
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.CopyMono);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.1.1", _printerDevice);
            c.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.1.3", _printerDevice);
            c.Total = c.Color + c.Mono;
            Statistic.AddCounter(_printerDevice, c);

            // Fax is counted as mono only, so Mono just mirrors Total.
            c = new Counter(CounterType.FaxMono);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.4", _printerDevice);
            c.Mono = c.Total;
            Statistic.AddCounter(_printerDevice, c);

            // The scan size counters set only Total and leave Mono and Color untouched.
            c = new Counter(CounterType.ScanA4);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.3.1.1.2", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.ScanA3);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.3", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);
            // ScanColor adds two separate reads into one Total.
            c = new Counter(CounterType.ScanColor);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.4", _printerDevice);
            c.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            // The five size counters below read the same three table columns (.7, .8 and .9) at
            // row suffixes 1, 4, 5, 7 and 9. Column 7 becomes Mono, and columns 8 and 9 are summed
            // into Color; CopyA4 reads of 300, 40 and 10 give Mono 300, Color 50 and Total 350.
            c = new Counter(CounterType.CopyA4);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.1", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.1", _printerDevice);
            c.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.9.1.1", _printerDevice);
            c.Total = c.Color + c.Mono;
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.CopyFax);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.4", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.4", _printerDevice);
            c.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.9.1.4", _printerDevice);
            c.Total = c.Color + c.Mono;
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.CopyA5);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.5", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.5", _printerDevice);
            c.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.9.1.5", _printerDevice);
            c.Total = c.Color + c.Mono;
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.CopyA3);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.7", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.7", _printerDevice);
            c.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.9.1.7", _printerDevice);
            c.Total = c.Color + c.Mono;
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.CopyLedger);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.9", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.9", _printerDevice);
            c.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.9.1.9", _printerDevice);
            c.Total = c.Color + c.Mono;
            Statistic.AddCounter(_printerDevice, c);

            // ScanAll is a single read with no mono/colour split.
            c = new Counter(CounterType.ScanAll);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.5.1.1.2.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

        }

       public override void LoadSuppliesList()
        {
            // Part numbers are filled only where the base left them empty, and only for supplies
            // whose lowercased description contains tk, so TK and Tk match too; the description
            // itself then becomes the part number.
            base.LoadSuppliesList();
            foreach (var sup in _printerDevice.SuppliesList)
            {
                if (sup.Description.ToLower().Contains("tk") && string.IsNullOrEmpty(sup.PartNumber))
                {
                    sup.PartNumber = sup.Description;
                }
            }
        }
    }
}
