/*
 * Reads the page, fax and scan counters of another device model over SNMP and registers each
 * through Statistic.AddCounter. It also copies part numbers into some of the supplies the base
 * class loads. LoadCountersList first reads fixed totals, several of them built by adding
 * per-colour readings. It then probes slot 11 of the .6 segment column: if the reply parses as an
 * integer it reads a twelve-slot segment layout, otherwise a nine-slot one, and in both cases it
 * finishes with the scan table under .42.2.4. The same CounterType sits at different slot indices
 * in the two layouts.
 */
using System;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Tracer;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    /// <summary>
    /// Unlike the KM1820 class it keeps no tracer; its only state is the inherited _printerDevice
    /// set by the constructor.
    /// </summary>
    class JalrovikKM2050 : JalrovikStatistics
    {
        /// <summary>
        /// Every SNMP read and AddCounter call uses the stored device, so it must be set before
        /// either Load method runs.
        /// </summary>
        public JalrovikKM2050(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            Counter c = new Counter(CounterType.Total);
            c.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            // Mono is set to 0 explicitly, so the overall count is reported only under Total.
            c.Mono = 0;
            Statistic.AddCounter(_printerDevice, c);

            // Total is derived, not read. Mono comes from the .2.1 reading, Color is .2.3 plus
            // .2.2, and Total is their sum; for example, 500 + 40 + 10 gives Color 50 and Total
            // 550.
            c = new Counter(CounterType.TotalPrint);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.2.1", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.2.3", _printerDevice);
            c.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.2.2", _printerDevice);
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.TotalCopy);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.1.1", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.1.3", _printerDevice);
            c.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.1.2", _printerDevice);
            c.Total = c.Mono + c.Color;
            // When the three readings sum to 0, the code falls back to a single OID in the .43
            // branch and treats it as all mono. For example, 0 + 0 + 0 followed by a fallback
            // reading of 1200 gives Total 1200 and Mono 1200, while Color keeps its summed value.
            if (c.Total == 0)
            {
                c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.43.18.4.1.2.1.1", _printerDevice);
                c.Mono = c.Total;
            }
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.Fax);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.3.1", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.3.3", _printerDevice);
            c.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.3.2", _printerDevice);
            // The per-colour readings are taken first, but Total then comes from the same OID the
            // KM1820 class uses for Fax, and Mono is overwritten with it. Only Color keeps the
            // per-colour sum, so readings of 30, 4 and 1 with a total of 40 end as Mono 40, Color
            // 5 and Total 40.
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.4", _printerDevice);
            c.Mono = c.Total;
            Statistic.AddCounter(_printerDevice, c);

            // FaxPrint, TotalScan and ScanFax each take a single reading into Total only.
            c = new Counter(CounterType.FaxPrint);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.3.1.1.2", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.TotalScan);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.ScanFax);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.3.1.1.4", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            Int32 totalPrintCount = 0;
            // The layout is chosen by whether the reply for slot 11 of the .6 column, converted to
            // text, parses as an Int32. Any reply that does not parse sends control to the
            // nine-slot branch below.
            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.11", _printerDevice).ToString(),out totalPrintCount))
            {
                #region Counters Per Segment Mono/Color

                // PageCount - Mono
                c = new Counter(CounterType.TotalBW);
                // Slots here run from 1 to 12, with columns .6 for Total, .7 for Mono and .8 for
                // Color. Mono finishes as the .7 reading, so Total is read, not computed.
                c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.1", _printerDevice);
                c.Mono = c.Total;
                c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.1", _printerDevice);
                c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.1", _printerDevice);
                Statistic.AddCounter(_printerDevice, c);

                c = new Counter(CounterType.CopyBW);
                c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.2", _printerDevice);
                c.Mono = c.Total;
                c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.2", _printerDevice);
                c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.2", _printerDevice);
                Statistic.AddCounter(_printerDevice, c);

                c = new Counter(CounterType.PrintColor);
                c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.3", _printerDevice);
                c.Mono = c.Total;
                c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.3", _printerDevice);
                c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.3", _printerDevice);
                Statistic.AddCounter(_printerDevice, c);

                // Copy, Print, Report, Download, ScanToEmail and ScanToFTPSMB sit at slots 4 to 10
                // in this layout, with ScanToEmailBW at 7. In the other branch they sit at slots 2
                // to 7, so any index change must be made per branch.
                c = new Counter(CounterType.Copy);
                c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.4", _printerDevice);
                c.Mono = c.Total;
                c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.4", _printerDevice);
                c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.4", _printerDevice);
                Statistic.AddCounter(_printerDevice, c);

                c = new Counter(CounterType.Print);
                c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.5", _printerDevice);
                c.Mono = c.Total;
                c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.5", _printerDevice);
                c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.5", _printerDevice);
                Statistic.AddCounter(_printerDevice, c);

                c = new Counter(CounterType.Report);
                c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.6", _printerDevice);
                c.Mono = c.Total;
                c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.6", _printerDevice);
                c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.6", _printerDevice);
                Statistic.AddCounter(_printerDevice, c);

                c = new Counter(CounterType.ScanToEmailBW);
                c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.7", _printerDevice);
                c.Mono = c.Total;
                c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.7", _printerDevice);
                c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.7", _printerDevice);
                Statistic.AddCounter(_printerDevice, c);

                c = new Counter(CounterType.Download);
                c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.8", _printerDevice);
                c.Mono = c.Total;
                c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.8", _printerDevice);
                c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.8", _printerDevice);
                Statistic.AddCounter(_printerDevice, c);

                c = new Counter(CounterType.ScanToEmail);
                c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.9", _printerDevice);
                c.Mono = c.Total;
                c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.9", _printerDevice);
                c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.9", _printerDevice);
                Statistic.AddCounter(_printerDevice, c);

                c = new Counter(CounterType.ScanToFTPSMB);
                c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.10", _printerDevice);
                c.Mono = c.Total;
                c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.10", _printerDevice);
                c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.10", _printerDevice);
                Statistic.AddCounter(_printerDevice, c);

                c = new Counter(CounterType.Unknown);    // Count 1 + 2
                // Slots 11 and 12 are added in every column, each addition following its column's
                // first read. For example, Total 20 + 5 = 25, Mono 18 + 5 = 23 and Color 2 + 0 =
                // 2.
                c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.11", _printerDevice);
                c.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.12", _printerDevice);
                c.Mono = c.Total;
                c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.11", _printerDevice);
                c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.11", _printerDevice);
                c.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.12", _printerDevice);
                c.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.12", _printerDevice);
                Statistic.AddCounter(_printerDevice, c);
                #endregion
            }
            else    // Banyan
            {
                #region Counters Per Segment Together

                // PageCount
                c = new Counter(CounterType.PrintColor);
                // This nine-slot layout has no TotalBW, CopyBW or ScanToEmailBW counters. Each
                // block reads the three columns directly without the Mono copy used in the other
                // branch.
                c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.1", _printerDevice);
                c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.1", _printerDevice);
                c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.1", _printerDevice);
                Statistic.AddCounter(_printerDevice, c);

                c = new Counter(CounterType.Copy);
                c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.2", _printerDevice);
                c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.2", _printerDevice);
                c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.2", _printerDevice);
                Statistic.AddCounter(_printerDevice, c);

                c = new Counter(CounterType.Print);
                c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.3", _printerDevice);
                c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.3", _printerDevice);
                c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.3", _printerDevice);
                Statistic.AddCounter(_printerDevice, c);

                c = new Counter(CounterType.Report);
                c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.4", _printerDevice);
                c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.4", _printerDevice);
                c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.4", _printerDevice);
                Statistic.AddCounter(_printerDevice, c);

                c = new Counter(CounterType.Download);
                c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.5", _printerDevice);
                c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.5", _printerDevice);
                c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.5", _printerDevice);
                Statistic.AddCounter(_printerDevice, c);

                c = new Counter(CounterType.ScanToEmail);
                c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.6", _printerDevice);
                c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.6", _printerDevice);
                c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.6", _printerDevice);
                Statistic.AddCounter(_printerDevice, c);

                c = new Counter(CounterType.ScanToFTPSMB);
                c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.7", _printerDevice);
                c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.7", _printerDevice);
                c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.7", _printerDevice);
                Statistic.AddCounter(_printerDevice, c);

                c = new Counter(CounterType.Unknown);    // Count 1 + 2
                // Unknown sums slots 8 and 9 here, in the same role as slots 11 and 12 in the
                // other layout. Each column adds its own pair; for example, Total 30 + 6 gives 36.
                c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.8", _printerDevice);
                c.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.9", _printerDevice);
                c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.8", _printerDevice);
                c.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.9", _printerDevice);
                c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.8", _printerDevice);
                c.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.9", _printerDevice);
                Statistic.AddCounter(_printerDevice, c);
                #endregion
            }
            #region Scan Counters

            // The scan table is read whichever layout was chosen above. Scan, ScanBW and ScanColor
            // come from rows 1 to 3 of its .2 column, each into Total only.
            c = new Counter(CounterType.Scan);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.1.1.2", _printerDevice);    
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.ScanBW);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.2.1.2", _printerDevice);    
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.ScanColor);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.3.1.2", _printerDevice);    
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.SetScanBW);
            // The Set counters read the same three rows from the .1 column, so SetScanBW,
            // SetScanBW300dpi and SetScanBW600dpi pair row by row with Scan, ScanBW and ScanColor.
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.1.1.1", _printerDevice); 
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.SetScanBW300dpi);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.2.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.SetScanBW600dpi);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.3.1.1", _printerDevice); 
            Statistic.AddCounter(_printerDevice, c);
            #endregion
        }

        public override void LoadSuppliesList()
        {
            // The base call must come first, because the loop below edits the supplies it places
            // in _printerDevice.SuppliesList.
            base.LoadSuppliesList();

			foreach (Supply s in _printerDevice.SuppliesList)
			{
				// A supply whose description contains "tk" in any letter case, and whose
				// PartNumber is null or empty, gets its description copied as its part number. For
				// example, a description of "TK-12 Toner" becomes the PartNumber. Supplies that
				// already have a part number are left untouched.
				if(s.Description.ToLower().Contains("tk") && string.IsNullOrEmpty(s.PartNumber))
				{
					s.PartNumber = s.Description;
				}
			}
		}
    }
}
