/*
 * Reads page counters, firmware versions, supplies and capability flags for one printer model over
 * SNMP, and stores the results for the PrinterDevice passed to the constructor. Every query goes
 * through SnmpHelper with that stored device, so the constructor has to run before any override is
 * used. LoadCountersList builds one new Counter per counter type, fills its Total, Mono or Color
 * from one or more OIDs, and passes it to Statistic.AddCounter. Which table index maps to which
 * paper size depends on a probe of the device. LoadSuppliesList adjusts the list the base class
 * builds, and the Get* capability methods set constant flags without contacting the device.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using System;
using System.Net.NetworkInformation;
using HtmlAgilityPack;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    /// <summary>
    /// http://www.jalrovikdocumentsolutions.eu/index/products/mopy_a_multifunkcyjne/taskalfa_service-plus/taskalfa-2551ci.html
    /// </summary>
    class JalrovikTaskAlfa2551ci : JalrovikStatistics
    {
        /// <summary>
        /// Keeps the device so that the later overrides can query it and record results against it;
        /// nothing is read from the device at construction time.
        /// </summary>
        public JalrovikTaskAlfa2551ci(PrinterDevice printerDevice)
        {
            // This inherited field is the target of every SNMP read and every Statistic.AddCounter
            // call in this class, so replacing it changes which device all later calls query and
            // update.
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// Builds a single string from four SNMP reads, each with a fixed label, separated by the
        /// '¬' character.
        /// </summary>
        public override string GetFirmwareVersion()
        {
            string result = string.Empty;

            // For responses A, B, C and D the finished string is
            // "System:A¬Mechanism:B¬Panel:C¬Scanner:D". Anything that splits this string on '¬'
            // depends on the labels and their order staying as they are.
            result = "System:" + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.1", _printerDevice).ToString();
            result += "¬" + "Mechanism:" + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.2", _printerDevice).ToString();
            result += "¬" + "Panel:" + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.3", _printerDevice).ToString();
            result += "¬" + "Scanner:" + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.4", _printerDevice).ToString();

            return result;
        }
        /// <summary>
        /// Each block below creates a fresh Counter before it fills the fields and adds it, so one
        /// reused variable never carries values into the next counter. Counters are added in the
        /// order they appear.
        /// </summary>
        public override void LoadCountersList()
        {
            Counter counter;
        
            counter = new Counter(CounterType.CopierCounterMonoColor);
            // OIDGeneral is inherited, and this counter gets only a Total.
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);

            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.TotalCountPages);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.2.1", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.2.3", _printerDevice);
            counter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.2.2", _printerDevice);
            counter.Total = counter.Mono + counter.Color;

            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.PrintCounterMonoColor);
            // Same scheme as the block above on a neighbouring table column. Color adds two OIDs
            // and Total is recomputed as Mono + Color.
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.1.1", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.1.3", _printerDevice);
            counter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.1.2", _printerDevice);
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.TotalPagesPrinted);
            // The chained assignment reads the OID once and gives Mono and Total the same value,
            // while Color is not set.
            counter.Mono = counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.4", _printerDevice); 
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.CopierCounterMonoChangeSize);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.3.1.1.2", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.CopierCounterMonoPrintSheets);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.CopierCounterMono);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.3.1.1.4", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            // result is only the out target of the probe. Its parsed value is never used later.
            int result = 0;
            // The probe is whether index 11 of this table returns an integer. If it parses, the
            // device is treated as having the longer table with indices 1 to 12, and the first
            // branch maps them. If it does not parse, the else branch uses a shorter, shifted
            // mapping, so the same index names a different counter type in each branch.
            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.11", _printerDevice).ToString(), out result))
            {
                // In this branch index 1 is TotalA3_Copied. Column 6 gives Total, column 7 gives
                // Mono and column 8 gives Color, so Total is read directly and is not computed
                // from Mono and Color.
                counter = new Counter(CounterType.TotalA3_Copied);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.1", _printerDevice);
                counter.Mono = counter.Total;
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.1", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.1", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);

                counter = new Counter(CounterType.TotalA3_CopiedDuplex);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.2", _printerDevice);
                counter.Mono = counter.Total;
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.2", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.2", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);

                // Index 3 is A4 here, while the else branch puts A4 at index 1. A maintainer
                // adding a size must keep both branches' index lists consistent with their own
                // mapping.
                counter = new Counter(CounterType.TotalA4_Copied);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.3", _printerDevice);
                counter.Mono = counter.Total;
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.3", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.3", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);

                counter = new Counter(CounterType.TotalA4_CopiedDuplex);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.4", _printerDevice);
                counter.Mono = counter.Total;
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.4", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.4", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);

                counter = new Counter(CounterType.TotalA5_Copied);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.5", _printerDevice);
                counter.Mono = counter.Total;
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.5", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.5", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);

                counter = new Counter(CounterType.TotalA5_CopiedDuplex);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.6", _printerDevice);
                counter.Mono = counter.Total;
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.6", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.6", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);

                // TotalB4_Copied is added only in this branch. The else branch has no B4 or A3
                // per-size counters.
                counter = new Counter(CounterType.TotalB4_Copied);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.7", _printerDevice);
                counter.Mono = counter.Total;
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.7", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.7", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);

                counter = new Counter(CounterType.TotalA6_Copied);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.8", _printerDevice);
                counter.Mono = counter.Total;
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.8", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.8", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);

                counter = new Counter(CounterType.TotalA6_CopiedDuplex);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.9", _printerDevice);
                counter.Mono = counter.Total;
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.9", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.9", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);

                counter = new Counter(CounterType.TotalB5_Copied);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.10", _printerDevice);
                counter.Mono = counter.Total;
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.10", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.10", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);

                counter = new Counter(CounterType.TotalA3_Format_Copied);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.11", _printerDevice);
                counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.12", _printerDevice);
                counter.Mono = counter.Total;
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.11", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.11", _printerDevice);

                counter.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.12", _printerDevice);
                counter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.12", _printerDevice);

                Statistic.AddCounter(_printerDevice, counter);
            }
            else
            {
                // The fallback mapping starts at index 1 with A4, so each size sits two positions
                // lower than in the first branch (A4 at 1 instead of 3), and the list ends at
                // index 9.
                counter = new Counter(CounterType.TotalA4_Copied);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.1", _printerDevice);
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.1", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.1", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);

                counter = new Counter(CounterType.TotalA4_CopiedDuplex);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.2", _printerDevice);
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.2", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.2", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);

                counter = new Counter(CounterType.TotalA5_Copied);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.3", _printerDevice);
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.3", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.3", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);

                counter = new Counter(CounterType.TotalA5_CopiedDuplex);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.4", _printerDevice);
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.4", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.4", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);

                counter = new Counter(CounterType.TotalA6_Copied);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.5", _printerDevice);
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.5", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.5", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);

                counter = new Counter(CounterType.TotalA6_CopiedDuplex);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.6", _printerDevice);
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.6", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.6", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);

                counter = new Counter(CounterType.TotalB5_Copied);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.7", _printerDevice);
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.7", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.7", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);

                // The fallback form of the A3 sum uses indices 8 and 9, and each of Total, Mono
                // and Color adds its two entries. This mirrors indices 11 and 12 in the first
                // branch.
                counter = new Counter(CounterType.TotalA3_Format_Copied);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.8", _printerDevice);
                counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.9", _printerDevice);
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.8", _printerDevice);
                counter.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.9", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.8", _printerDevice);
                counter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.9", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);
            }

            // Copies in A4
            counter = new Counter(CounterType.CopiesA4);
            // This and the following single-OID blocks set only Total, and Mono and Color are left
            // unset. They run after the branch, so they are recorded whichever table layout the
            // probe picked.
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.5.1.1.2.1", _printerDevice); 
            Statistic.AddCounter(_printerDevice, counter);

            // Copies Color A4 Fax
            counter = new Counter(CounterType.TotalB4_CopiedDuplex);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.1.1.2", _printerDevice); 
            Statistic.AddCounter(_printerDevice, counter);

            // Copies Color Scan
            counter = new Counter(CounterType.CopiesColorScan);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.2.1.2", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            // Copies Color Secure
            counter = new Counter(CounterType.CopiesColorSecure);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.3.1.2", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            // Copies Color Net Fax
            counter = new Counter(CounterType.CopiesColorNetFax);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.1.1.1", _printerDevice); 
            Statistic.AddCounter(_printerDevice, counter);

            // Copies Color Facsimile
            counter = new Counter(CounterType.CopiesColorFacsimile);
            // These two blocks read entry 1 of rows 2 and 3, which completes a 3-by-2 grid of
            // single-OID reads together with the blocks above.
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.2.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            // Copies Color Print
            counter = new Counter(CounterType.CopierCounterColor);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.3.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            // Copies Mono A3
            counter = new Counter(CounterType.TotalPagesPrintedMonoFromCopierAddressed);
            // Columns 10, 11 and 12 of the per-size table are each read at index 1 here and at
            // index 3 in the three blocks after this one. These reads do not depend on the probe
            // result.
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.10.1.1", _printerDevice); 
            Statistic.AddCounter(_printerDevice, counter);

            // Copies Mono A3 W
            counter = new Counter(CounterType.PrintPages_Executed_Mono);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.11.1.1", _printerDevice); 
            Statistic.AddCounter(_printerDevice, counter);

            // Copies Mono A3 SEF
            counter = new Counter(CounterType.PrintPages_Executed_Color);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.12.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            // Copies Color A3
            counter = new Counter(CounterType.ReportsPrinted);
            // The same three columns as above, now at index 3, again stored as Total only.
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.10.1.3", _printerDevice); 
            Statistic.AddCounter(_printerDevice, counter);

            // Copies Color A3 W
            counter = new Counter(CounterType.SumTotalScanCounter);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.11.1.3", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            // Copies Color A3 SEF
            counter = new Counter(CounterType.CopierCounterColorPrintPages);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.12.1.3", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);
        }
        /// <summary>
        /// Lets the base class build the supplies list first, then fills in missing part numbers on
        /// that list.
        /// </summary>
        public override void LoadSuppliesList()
        {
            // The base call has to come first, because the loop below only changes entries that
            // are already in _printerDevice.SuppliesList.
            base.LoadSuppliesList();

            foreach (var item in _printerDevice.SuppliesList)
            {
                // The match is case-insensitive and finds "tk" anywhere in the description. Only
                // entries whose PartNumber is null or empty are changed, so a part number that is
                // already set is never overwritten.
                if (item.Description.ToLower().Contains("tk") && string.IsNullOrEmpty(item.PartNumber))
                {
                    // The whole description is copied as it stands. Example: a description of
                    // "TK-1234 Black" becomes the part number "TK-1234 Black", including the extra
                    // word.
                    item.PartNumber = item.Description;
                }
            }
        }
        /// <summary>
        /// The capability flags for this model are constants. None of these methods sends an SNMP
        /// request, so the values do not depend on how the device is configured.
        /// </summary>
        public override void GetIsColor()
        {
            _printerDevice.IsColor = true;
        }
        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }
        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }
        public override void GetIsFax()
        {
            // IsFax is set to false, while color, duplex, copier and scan are all set to true.
            // Fax-named counters are still read in LoadCountersList, independent of this flag.
            _printerDevice.IsFax = false;
        }
        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }
    }
}
