/*
 * Describes one monochrome copier model to the monitoring host through fixed capability flags, a
 * combined firmware string, and a set of SNMP counters read from the device given to the
 * constructor. The capability overrides set flags directly instead of querying the device, so
 * every unit of this model reports the same answers. LoadCountersList registers each reading
 * through Statistic.AddCounter with Color always 0, which agrees with IsColor being false. Where
 * Mono is filled, it mirrors Total. Supplies are left entirely to the base class.
 */
using JalvaTec.Core.Net.Protocols;
using JalvaTec.Core.Net.Protocols.SNMP;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Reports;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    public class JalrovikTaskAlfa3010i : JalrovikStatistics
    {
        public JalrovikTaskAlfa3010i(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// Each capability override writes a constant onto _printerDevice rather than reading SNMP;
        /// IsColor is the only one set to false.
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

        /// <summary>
        /// Joins four readings from one table (indices 1 to 4) with the ¬ character, giving a
        /// result such as "A¬B¬C¬D". A caller that splits on ¬ gets four parts in index order.
        /// </summary>
        public override string GetFirmwareVersion()
        {

            try
            {
                return SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.1", _printerDevice).ToString() + "¬"
                       + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.2", _printerDevice).ToString() + "¬"
                       + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.3", _printerDevice).ToString() + "¬"
                       + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.4", _printerDevice).ToString();
            }
            catch
            {
                // An exception from any of the four reads discards the whole result, so the caller
                // gets an empty string rather than a partly built one.
                return string.Empty;
            }
        }

        /// <summary>
        /// Overrides only to call the base implementation, so supplies behave exactly as in the
        /// base class.
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }

        public override void LoadCountersList()
        {
            // The overall total uses the inherited OIDGeneral and sets only Total.
            Counter c = new Counter(CounterType.TotalCounter);
            c.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            // Copy and print use indices 1 and 2 of the same job-type table. Because the model is
            // monochrome, Color is forced to 0 and Mono copies Total.
            Counter c2 = new Counter(CounterType.CopyCounter);
            c2.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.1", _printerDevice);
            c2.Color = 0;
            c2.Mono = c2.Total;
            Statistic.AddCounter(_printerDevice, c2);

            Counter c3 = new Counter(CounterType.PrintCounter);
            c3.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.2", _printerDevice);
            c3.Color = 0;
            c3.Mono = c3.Total;
            Statistic.AddCounter(_printerDevice, c3);

            // Fax print, scan and the later tray, A4-equivalent and flatbed counters fill only
            // Total; Mono and Color are both 0, so reports see no split for them.
            Counter c4 = new Counter(CounterType.FaxPrintCounter);
            c4.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.3", _printerDevice);
            c4.Color = 0;
            c4.Mono = 0;
            Statistic.AddCounter(_printerDevice, c4);
            
            Counter c5 = new Counter(CounterType.ScanCounter);
            c5.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.5.1.1.2.1", _printerDevice);
            c5.Color = 0;
            c5.Mono = 0;
            Statistic.AddCounter(_printerDevice, c5);


            // The detailed counters read only the .6 column of each row and derive Mono from it.
            // Rows are added out of numeric order (row 1 to Duplex1, row 3 to Duplex2, row 6 to
            // Duplex5, row 11 to Duplex4), so the CounterType, not the position in this method,
            // decides where each reading lands.
            Counter c6 = new Counter(CounterType.Duplex1);
            c6.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.1", _printerDevice); // Printer			
            c6.Color = 0;
            c6.Mono = c6.Total;
            Statistic.AddCounter(_printerDevice, c6);

            Counter c7 = new Counter(CounterType.Duplex2);
            c7.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.3", _printerDevice); // Printer			
            c7.Color = 0;
            c7.Mono = c7.Total;
            Statistic.AddCounter(_printerDevice, c7);

            Counter c8 = new Counter(CounterType.Duplex5);
            c8.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.6", _printerDevice); // Printer			
            c8.Color = 0;
            c8.Mono = c8.Total;
            Statistic.AddCounter(_printerDevice, c8);

            // Duplex4 takes row 11 alone; row 12 is not read here.
            Counter c9 = new Counter(CounterType.Duplex4);
            c9.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.11", _printerDevice); // Printer			
            c9.Color = 0;
            c9.Mono = c9.Total;
            Statistic.AddCounter(_printerDevice, c9);

            Counter c10 = new Counter(CounterType.Duplex6);
            c10.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.2", _printerDevice); // Printer			
            c10.Color = 0;
            c10.Mono = c10.Total;
            Statistic.AddCounter(_printerDevice, c10);

            Counter c11 = new Counter(CounterType.Duplex3);
            c11.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.4", _printerDevice); // Printer			
            c11.Color = 0;
            c11.Mono = c11.Total;
            Statistic.AddCounter(_printerDevice, c11);

            Counter c12 = new Counter(CounterType.Duplex7);
            c12.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.5", _printerDevice); // Printer			
            c12.Color = 0;
            c12.Mono = c12.Total;
            Statistic.AddCounter(_printerDevice, c12);

            // Slots 7 and 8 are registered as Duplex9 and Duplex8 respectively.
            Counter c13 = new Counter(CounterType.Duplex9);
            c13.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.7", _printerDevice); // Printer			
            c13.Color = 0;
            c13.Mono = c13.Total;
            Statistic.AddCounter(_printerDevice, c13);

            Counter c14 = new Counter(CounterType.Duplex8);
            c14.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.8", _printerDevice); // Printer			
            c14.Color = 0;
            c14.Mono = c14.Total;
            Statistic.AddCounter(_printerDevice, c14);

            Counter c15 = new Counter(CounterType.Duplex10);
            c15.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.9", _printerDevice); // Printer			
            c15.Color = 0;
            c15.Mono = c15.Total;
            Statistic.AddCounter(_printerDevice, c15);

            Counter c16 = new Counter(CounterType.Duplex11);
            c16.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.10", _printerDevice); // Printer			
            c16.Color = 0;
            c16.Mono = c16.Total;
            Statistic.AddCounter(_printerDevice, c16);

            // TrayLarge is read from the ...1347.46 subtree, unlike the other counters here, which
            // all sit under ...1347.42.
            Counter c17 = new Counter(CounterType.TrayLarge);
            c17.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.46.10.1.1.5.3", _printerDevice); // Printer			
            c17.Color = 0;
            c17.Mono = 0;
            Statistic.AddCounter(_printerDevice, c17);

            // The A4-equivalent counters put print at index 2 and copy at index 3, unlike the
            // job-type table above, where copy is 1 and print is 2.
            Counter c18 = new Counter(CounterType.PrintA4Equivalent);
            c18.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.3.1.1.2", _printerDevice); // Printer			
            c18.Color = 0;
            c18.Mono = 0;
            Statistic.AddCounter(_printerDevice, c18);

            Counter c19 = new Counter(CounterType.CopyA4Equivalent);
            c19.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.3.1.1.3", _printerDevice); // Printer			
            c19.Color = 0;
            c19.Mono = 0;
            Statistic.AddCounter(_printerDevice, c19);

            // Flatbed is the last counter registered and reads index 1 of a further table.
            Counter c20 = new Counter(CounterType.Flatbed);
            c20.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.1", _printerDevice); // Printer			
            c20.Color = 0;
            c20.Mono = 0;
            Statistic.AddCounter(_printerDevice, c20);
        }
    }
}
