/*
 * Reads usage counters for one multifunction printer over SNMP and records them against a
 * PrinterDevice, and also sets that device's fixed capability flags, supply part numbers and
 * firmware string. The constructor binds the device, and every later SNMP request and every
 * Statistic.AddCounter call is made against that same instance. LoadCountersList checks whether
 * one table entry parses as an integer, then picks one of two paper-size table layouts.
 * LoadSuppliesList lets the base class fill the supply list and then edits it in place.
 * GetFirmwareVersion joins four component versions into one delimited string.
 */
using System;
using System.Linq;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    /// <summary>
    /// _printerDevice, OIDGeneral and the base LoadSuppliesList are not declared here, so they come
    /// from JalrovikStatistics; this class overrides the per-model behaviour.
    /// </summary>
    class JalrovikTaskAlfa5501i : JalrovikStatistics
    {
        /// <summary>
        /// The stored device is the only state the other methods use, so it must be set before any
        /// Get*, Load* or firmware call; a null device makes the flag setters throw
        /// NullReferenceException.
        /// </summary>
        public JalrovikTaskAlfa5501i(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// None of the capability methods query the device; each writes a fixed value, so the flags
        /// stay the same whatever the printer reports.
        /// </summary>
        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = true;
        }

        /// <summary>
        /// IsColor is forced to false, yet the paper-size counters below still read and store a
        /// Color column.
        /// </summary>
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
        /// Each counter is built with a Total read from SNMP, optionally given Mono and Color, and
        /// handed to Statistic.AddCounter; a counter is never reused after it is added, because the
        /// variable is reassigned to a fresh instance.
        /// </summary>
        public override void LoadCountersList()
        {
            Counter counter;

            #region Get Counters

            // The overall page count comes from OIDGeneral, which is defined outside this class,
            // rather than from a literal OID like the other counters.
            counter = new Counter(CounterType.Pages) { Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice) };
            Statistic.AddCounter(_printerDevice, counter);

            // Copy, BlackAndWhiteTotal and several later counters copy Total into Mono, so their
            // whole count is recorded as monochrome.
            counter = new Counter(CounterType.Copy) { Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.2", _printerDevice) };
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.BlackAndWhiteTotal) { Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.1", _printerDevice) };
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            // Print and Send_Fax only set Total; Mono and Color keep whatever defaults Counter
            // gives them.
            counter = new Counter(CounterType.Print) { Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.3.1.1.2", _printerDevice) };
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.Send_Fax) { Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.3", _printerDevice) };
            Statistic.AddCounter(_printerDevice, counter);

            // Write_to_Media adds two separate OIDs into one Total; for example, replies of 30 and
            // 12 give a Total of 42.
            counter = new Counter(CounterType.Write_to_Media) { Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.4", _printerDevice) };
            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            // Only whether the parse succeeds matters below; the parsed value in scanNumber is not
            // read again.
            var scanNumber = 0;

            // If the reply at index 11 of the 6.1 column parses as an integer, the twelve-row size
            // layout in this branch is used; otherwise the else branch reads a nine-row layout
            // whose row numbers map to different paper sizes.
            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.11", _printerDevice).ToString(), out scanNumber))
            {
                #region A4

                // Every size counter reads the same row n from three columns: 6.1.n for Total,
                // 7.1.n for Mono and 8.1.n for Color. Mono ends up holding the 7.1.n value,
                // because that assignment comes after the copy from Total.
                counter = new Counter(CounterType.A4) { Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.1", _printerDevice) };
                counter.Mono = counter.Total;
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.1", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.1", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);

                #endregion

                #region A5

                counter = new Counter(CounterType.A5) { Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.2", _printerDevice) };
                counter.Mono = counter.Total;
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.2", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.2", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);

                #endregion

                #region A4 Long

                counter = new Counter(CounterType.A4_Long) { Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.3", _printerDevice) };
                counter.Mono = counter.Total;
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.3", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.3", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);

                #endregion

                #region A4 Wide

                counter = new Counter(CounterType.A4_Wide) { Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.4", _printerDevice) };
                counter.Mono = counter.Total;
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.4", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.4", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);

                #endregion

                #region Letter

                counter = new Counter(CounterType.Letter) { Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.5", _printerDevice) };
                counter.Mono = counter.Total;
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.5", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.5", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);

                #endregion

                #region Letter Long

                counter = new Counter(CounterType.Letter_Long) { Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.6", _printerDevice) };
                counter.Mono = counter.Total;
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.6", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.6", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);

                #endregion

                #region Letter Wide

                counter = new Counter(CounterType.Letter_Wide) { Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.7", _printerDevice) };
                counter.Mono = counter.Total;
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.7", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.7", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);

                #endregion

                #region Folio

                counter = new Counter(CounterType.Folio) { Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.8", _printerDevice) };
                counter.Mono = counter.Total;
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.8", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.8", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);

                #endregion

                #region 11x17

                // Row 9 of this layout is recorded as OtherSizes.
                counter = new Counter(CounterType.OtherSizes) { Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.9", _printerDevice) };
                counter.Mono = counter.Total;
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.9", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.9", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);

                #endregion

                #region Legal

                counter = new Counter(CounterType.Legal) { Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.10", _printerDevice) };
                counter.Mono = counter.Total;
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.10", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.10", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);

                #endregion

                #region Double Letter

                // Double_Letter merges rows 11 and 12. For example, totals of 5 and 3 give 8, and
                // Mono and Color are summed row by row in the same way.
                counter = new Counter(CounterType.Double_Letter) { 
                    Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.11", _printerDevice),
                    Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.11", _printerDevice),
                    Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.11", _printerDevice)
                };

                // These additions must come after the initializer, because they add to the row-11
                // values already stored in the counter.
                counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.12", _printerDevice);
                counter.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.12", _printerDevice);
                counter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.12", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);

                #endregion
            }
            else
            {
                // In the nine-row layout, row 1 is booked as A4_Long, and each later size moves up
                // one row. No A4, A5, A4 Long or Letter_Wide rows are read from the twelve-row
                // positions, and Mono is set straight from 7.1.n without first copying Total.
                counter = new Counter(CounterType.A4_Long) { Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.1", _printerDevice) };
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.1", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.1", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);

                counter = new Counter(CounterType.A4_Wide) { Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.2", _printerDevice) };
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.2", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.2", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);

                counter = new Counter(CounterType.Letter) { Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.3", _printerDevice) };
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.3", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.3", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);

                counter = new Counter(CounterType.Letter_Long) { Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.4", _printerDevice) };
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.4", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.4", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);

                counter = new Counter(CounterType.Folio) { Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.5", _printerDevice) };
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.5", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.5", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);

                counter = new Counter(CounterType.OtherSizes) { Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.6", _printerDevice) };
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.6", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.6", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);

                counter = new Counter(CounterType.Legal) { Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.7", _printerDevice) };
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.7", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.7", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);

                // Here Double_Letter merges rows 8 and 9 instead of rows 11 and 12.
                counter = new Counter(CounterType.Double_Letter)
                {
                    Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.8", _printerDevice),
                    Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.8", _printerDevice),
                    Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.8", _printerDevice)
                };
                counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.9", _printerDevice);
                counter.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.9", _printerDevice);
                counter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.9", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);
            }

            // Receive, Scanned_Pages and JobsTotal are added after the size counters whichever
            // branch ran, so the same three counters are always recorded last.
            Counter receiveCounter = new Counter(CounterType.Receive) { Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.3.1.1.4", _printerDevice) };
            Statistic.AddCounter(_printerDevice, receiveCounter);

            // As with Copy, the scanned total is also recorded as Mono.
            Counter scannedCounter = new Counter(CounterType.Scanned_Pages) { Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.4", _printerDevice) };
            scannedCounter.Mono = scannedCounter.Total;
            Statistic.AddCounter(_printerDevice, scannedCounter);

            // JobsTotal reads a single entry from a different subtree than the page counters, and
            // its Mono is set to equal Total.
            Counter jobsCounter = new Counter(CounterType.JobsTotal) { Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.5.1.1.2.1", _printerDevice) };
            jobsCounter.Mono = jobsCounter.Total;
            Statistic.AddCounter(_printerDevice, jobsCounter);

            #endregion
        }

        /// <summary>
        /// Supplies are first loaded by the base class, and only then changed in place, so this
        /// method depends on the base call having filled SuppliesList.
        /// </summary>
        public override void LoadSuppliesList()
        {
            // The base call has to run first. Otherwise the loop would work on whatever list was
            // already on the device, which might be empty or left over from an earlier load.
            base.LoadSuppliesList();

            foreach (var supplie in _printerDevice.SuppliesList)
            {
                // The match ignores case, because the description is lowered before Contains runs.
                // "TK-1234 Toner" and "tk toner" both match, while a description without those two
                // letters keeps the PartNumber the base set. A null Description would throw at
                // ToLower.
                if (supplie.Description.ToLower().Contains("tk"))
                {
                    // The full description becomes the part number, not just the matched part of
                    // it.
                    supplie.PartNumber = supplie.Description;
                }
            }
        }

        /// <summary>
        /// Four SNMP requests are sent, one for each component, and their replies are joined with
        /// '¬' as the separator, for example "System:A¬Mechanism:B¬Panel:C¬Scanner:D". Callers that
        /// split on '¬' get four labelled parts in this fixed order.
        /// </summary>
        public override string GetFirmwareVersion()
        {
            // Each reply is turned into text with ToString, so the result holds whatever
            // SnmpHelper.GetResponse returns in text form, with no parsing.
            var response = "System:" + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.1", _printerDevice).ToString();
            response += "¬Mechanism:" + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.2", _printerDevice).ToString();
            response += "¬Panel:" + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.3", _printerDevice).ToString();
            response += "¬Scanner:" + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.4", _printerDevice).ToString();

            return response;
        }
    }
}
