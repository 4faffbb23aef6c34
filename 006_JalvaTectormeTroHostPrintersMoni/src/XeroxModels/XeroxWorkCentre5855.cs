/*
 * Builds this model's counter list from SNMP reads. It first walks the hrDeviceDescr device table
 * to learn which sub-unit index holds the copy, fax, internet-fax and scanner roles. It then reads
 * vendor counters at OIDs shaped <table>.<sub-unit>.20.<counter> and sums them into Counter
 * objects, each passed to Statistic.AddCounter once filled. Sub-unit 1 is always read for print
 * and scan images, while the discovered indexes gate the fax, scan-email and per-size counters.
 * For a few color models matched by name, counters from a color-level behavior object are appended
 * at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    /// <summary>
    /// Overrides LoadCountersList without calling the base version, so every counter this model
    /// reports comes from the reads in this class.
    /// </summary>
    class XeroxWorkCentre5855 : XeroxStatistics
    {
        /// <summary>
        /// Stores the device in the inherited field that every SNMP call here reads; nothing is
        /// queried until LoadCountersList runs.
        /// </summary>
        public XeroxWorkCentre5855(PrinterDevice printerDevice)

        {
            this._printerDevice = printerDevice;
        }

        #region Private Methods
        /// <summary>
        /// Walks the table below hrDesc with GET-NEXT and returns sub-unit indexes by role: [0]
        /// copy, [1] fax without "internet", [2] fax with "internet", [3] scanner, [4] is never set
        /// because the branch before it catches every "fax" description. Unmatched slots stay empty.
        /// </summary>
        private string[] GetSubUnit(string hrDesc)
        {
            // Keeps the starting OID because hrDesc is advanced by reference; for
            // "1.3.6.1.2.1.25.3.2.1.3" the stop prefix is "1.3.6.1.2.1.25.3.2.1".
            string strFixa = hrDesc;
            string devDesc = string.Empty;
            // Every slot starts as an empty string, so callers can test Length without a null
            // check.
            string[] result = { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };

            int iTemp = 0;
            // Row index to description, filled during the walk and classified only after it ends.
            Dictionary<int, string> list = new Dictionary<int, string>();

            while (true)
            {
                try
                {
                    // GetNextResponse replaces hrDesc, through ref, with the OID that follows it,
                    // so each pass moves one step along the table.
                    SnmpHelper.GetNextResponse(ref hrDesc, this._printerDevice);

                    // Stops once the returned OID no longer contains the starting OID minus its
                    // last component.
                    if (!hrDesc.Contains(strFixa.Substring(0, strFixa.LastIndexOf("."))))
                        break;

                    // Takes the last OID component as the row index: for
                    // "1.3.6.1.2.1.25.3.2.1.3.5", removing everything before the final dot leaves
                    // ".5", and Remove(0, 1) drops the dot to give 5. A non-numeric tail makes
                    // Convert throw, which ends the walk.
                    iTemp = Convert.ToInt32(hrDesc.Replace(hrDesc.Substring(0, hrDesc.LastIndexOf(".")), string.Empty).Remove(0, 1));
                }
                catch
                {
                    // Any failure of the walk step or the index parse ends the walk, keeping the
                    // rows collected so far.
                    break;
                }

                try
                {
                    // For index 0 the GET is skipped, so devDesc keeps the previous row's text.
                    if (iTemp != 0)
                        devDesc = SnmpHelper.GetResponse("." + hrDesc, this._printerDevice).ToString();
                }
                catch
                {
                    // A failed GET nulls hrDesc so the block below does not record this row.
                    hrDesc = null;
                }

                try
                {
                    // Dictionary.Add throws on an index already present, and the catch below then
                    // stops the walk.
                    if (hrDesc != null)
                        list.Add(iTemp, devDesc);

                }
                catch
                {
                    break;
                }
            }            

            // Tests run on the lower-cased text in the order copy, "scann", fax without
            // "internet", fax with "internet". A description containing both "copy" and "fax"
            // therefore counts as copy, and when two rows match one role, the one enumerated later
            // overwrites the slot.
            foreach (KeyValuePair<int, string> kvp in list)
            {

                if (kvp.Value.ToLower().IndexOf("copy") > -1)
                    result[0] = kvp.Key.ToString();

                else if (kvp.Value.ToLower().IndexOf("scann") > -1)
                    result[3] = kvp.Key.ToString();

                else if (kvp.Value.ToLower().IndexOf("fax") > -1 && kvp.Value.ToLower().IndexOf("internet") == -1)
                    result[1] = kvp.Key.ToString();

                else if (kvp.Value.ToLower().IndexOf("fax") > -1 && kvp.Value.ToLower().IndexOf("internet") > -1)
                    result[2] = kvp.Key.ToString();

                else if (kvp.Value.ToLower().IndexOf("fax") > -1)
                    result[4] = kvp.Key.ToString();
            }

            return result;
        }
        #endregion
        #region Public Methods
        
        #region Counters
        /// <summary>
        /// Reads every counter fresh on each call. The role indexes from GetSubUnit decide which
        /// optional counters are added, while sub-unit "1" is read whatever the walk finds.
        /// </summary>
        public override void LoadCountersList()
         {
            string[] srtSubUnit = new string[6];

            // Fixed sub-unit index used for print images and several scan counters, independent of
            // the walk result.
            string totalAmigudCopy = "1";
            string totalOfCopy = string.Empty;
            string totalOfFaxes = string.Empty;
            string totalInternetFax = string.Empty;
            string totalOFScanLoc = string.Empty;
            string totalOfScanInternet = string.Empty;

            // Column of the HOST-RESOURCES-MIB device table holding each device's description;
            // GetSubUnit walks forward from here.
            string hrDesc = "1.3.6.1.2.1.25.3.2.1.3";
            // GetSubUnit leaves every slot it cannot match empty, so the Length checks below
            // skip unmatched roles.
            srtSubUnit = GetSubUnit(hrDesc);

            try
            {
                totalAmigudCopy = "1";
                if (srtSubUnit[0] != null && srtSubUnit[0].Length > 0)
                    totalOfCopy = srtSubUnit[0];
                if (srtSubUnit[1] != null && srtSubUnit[1].Length > 0)
                    totalOfFaxes = srtSubUnit[1];
                if (srtSubUnit[2] != null && srtSubUnit[2].Length > 0)
                    totalInternetFax = srtSubUnit[2];
                if (srtSubUnit[3] != null && srtSubUnit[3].Length > 0)
                    totalOFScanLoc = srtSubUnit[3];
                if (srtSubUnit[4] != null && srtSubUnit[4].Length > 0)
                    totalOfScanInternet = srtSubUnit[4];
            }
            catch { }

            Counter counter = new Counter(CounterType.Prints);
            // Only Total is filled, from the inherited OIDGeneral; Mono and Color are not set for
            // this counter.
            counter.Total = SnmpHelper.GetResponseInt32(this.OIDGeneral, this._printerDevice);

            Statistic.AddCounter(this._printerDevice, counter);

            counter = new Counter(CounterType.PrintImages);

            // Mono is the sum of counters 7, 73 and 74 on sub-unit 1, and color is the sum of 29
            // and 72. For example, 100 + 5 + 0 mono and 40 + 2 color give a Total of 147.
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + totalAmigudCopy + ".20.7", this._printerDevice);
            counter.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + totalAmigudCopy + ".20.73", this._printerDevice);
            counter.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + totalAmigudCopy + ".20.74", this._printerDevice);
            
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + totalAmigudCopy + ".20.29", this._printerDevice);
            counter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + totalAmigudCopy + ".20.72", this._printerDevice);

            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(this._printerDevice, counter);

            // Added only when a copy role was found, read from that copy sub-unit's counters 3
            // (mono) and 25 (color).
            if (totalOfCopy.Length > 0)
            {

                counter = new Counter(CounterType.FaxImages);
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + totalOfCopy + ".20.3", this._printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + totalOfCopy + ".20.25", this._printerDevice);
                counter.Total = counter.Mono + counter.Color;
                Statistic.AddCounter(this._printerDevice, counter);
            }

            counter = new Counter(CounterType.ScanImages);

            // Scan images start from the copy sub-unit's counters 5 and 27 when it exists.
            // Counters 9 and 31 of sub-unit 1 are then added in every case, so without a copy unit
            // only sub-unit 1 contributes.
            if (totalOfCopy.Length > 0)
            {
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + totalOfCopy + ".20.5", this._printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + totalOfCopy + ".20.27", this._printerDevice);
            }

            counter.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + totalAmigudCopy + ".20.9", this._printerDevice);
            counter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + totalAmigudCopy + ".20.31", this._printerDevice);
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(this._printerDevice, counter);

            // Read from sub-unit 1 on every device, unlike the A4 block below, which needs a copy
            // unit.
            counter = new Counter(CounterType.ScanImagesA3);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + totalAmigudCopy + ".20.44", this._printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + totalAmigudCopy + ".20.43", this._printerDevice);
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(this._printerDevice, counter);

            if (totalOfCopy.Length > 0)
            {
                counter = new Counter(CounterType.ScanImagesA4);
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + totalOfCopy + ".20.6", this._printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + totalOfCopy + ".20.28", this._printerDevice);
                counter.Total = counter.Mono + counter.Color;
                Statistic.AddCounter(this._printerDevice, counter);
            }

            counter = new Counter(CounterType.ScanImagesA5);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + totalAmigudCopy + ".20.10", this._printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + totalAmigudCopy + ".20.32", this._printerDevice);
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(this._printerDevice, counter);

            ////////////////////////
            //Fax
            ////////////////////////
            if (totalOfFaxes.Length > 0 || totalInternetFax.Length > 0 || totalOfScanInternet.Length > 0)
            {
                // Total only. It sums counter 14 of each fax-related slot, counters 16, 17 and 19
                // of the plain-fax sub-unit, and counters 14 and 15 of fixed sub-unit 104.
                counter = new Counter(CounterType.FaxImagesA4L);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + totalOfFaxes + ".20.14", this._printerDevice);
                counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + totalInternetFax + ".20.14", this._printerDevice);
                counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + totalOfScanInternet + ".20.14", this._printerDevice);

                counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + totalOfFaxes + ".20.16", this._printerDevice);
                counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + totalOfFaxes + ".20.17", this._printerDevice);
                counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + totalOfFaxes + ".20.19", this._printerDevice);

                counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.104.20.14", this._printerDevice);
                counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.104.20.15", this._printerDevice);          

                Statistic.AddCounter(this._printerDevice, counter);
            }

            if (totalInternetFax.Length > 0)
            {
                // Only the internet-fax sub-unit's counter 17 feeds this total.
                counter = new Counter(CounterType.FaxImagesA4);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + totalInternetFax + ".20.17", this._printerDevice);
                Statistic.AddCounter(this._printerDevice, counter);
            }

            if (totalOfFaxes.Length > 0 || totalInternetFax.Length > 0)
            {
                // Adds counter 13 of the plain-fax and internet-fax sub-units and of fixed
                // sub-units 138, 139 and 104.
                counter = new Counter(CounterType.FaxImagesLetter);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + totalOfFaxes + ".20.13", this._printerDevice);
                counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + totalInternetFax + ".20.13", this._printerDevice);
                counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.138.20.13", this._printerDevice);
                counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.139.20.13", this._printerDevice);
                counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.104.20.13", this._printerDevice);
                Statistic.AddCounter(this._printerDevice, counter);

            }

            //Envio de Email
            if (totalOFScanLoc.Length > 0)
            {
                // Both scan counters need the scanner role: scan-to-email sums counters 11, 12 and
                // 21 of that sub-unit, and the internet scan count is its counter 66.
                counter = new Counter(CounterType.ScanEmail);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + totalOFScanLoc + ".20.11", this._printerDevice);
                counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + totalOFScanLoc + ".20.12", this._printerDevice);
                counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + totalOFScanLoc + ".20.21", this._printerDevice);
                Statistic.AddCounter(this._printerDevice, counter);

                counter = new Counter(CounterType.ScanImagesInternet);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + totalOFScanLoc + ".20.66", this._printerDevice);
                Statistic.AddCounter(this._printerDevice, counter);
            }

            List<Counter> listNet = new List<Counter>();

            // Model names are matched case-insensitively by substring, and only the first matching
            // branch runs; other models get nothing more. A branch appends the behavior's counters
            // straight to CountersList, not through Statistic.AddCounter, and only when the list
            // is non-empty and its first counter's Total is above zero.
            if (this._printerDevice.Model.ToLower().Contains("colorqube 8900") || 
                this._printerDevice.Model.ToLower().Contains("colorqube 9201") ||
                this._printerDevice.Model.ToLower().Contains("colorqube 9203"))
            {
                listNet = GetColorLevelListCounters(ColorLevelType.colorqube8900Type);

                if (listNet.Count > 0 && listNet[0].Total > 0)
                {
                    _printerDevice.CountersList.AddRange(listNet);
                    return;
                }
            }

            else if (this._printerDevice.Model.ToLower().Contains("colorqube 8570dn"))
            {
                listNet = GetColorLevelListCounters(ColorLevelType.colorqube8570Type);

                if (listNet.Count > 0 && listNet[0].Total > 0)
                {
                    _printerDevice.CountersList.AddRange(listNet);
                    return;
                }
            }


            else if (this._printerDevice.Model.ToLower().Contains("phaser 8860"))
            {
                listNet = GetColorLevelListCounters(ColorLevelType.phaser8860Type);

                if (listNet.Count > 0 && listNet[0].Total > 0)
                {
                    _printerDevice.CountersList.AddRange(listNet);
                    return;
                }
            }


            //phaser normal type 
            else if (this._printerDevice.Model.ToLower().Contains("phaser 8560"))
            {
                listNet = GetColorLevelListCounters(ColorLevelType.phaserNormalType);

                if (listNet.Count > 0 && listNet[0].Total > 0)
                {
                    _printerDevice.CountersList.AddRange(listNet);
                    return;
                }
            }
            
        }

        /// <summary>
        /// Maps the enum to a color-level behavior built on the same device and returns that
        /// behavior's counters.
        /// </summary>
        private List<Counter> GetColorLevelListCounters(ColorLevelType type)
        {

            IColorLevelBehavior colorLevelBehavior = null;

            switch (type)
            {
                case ColorLevelType.colorqube8570Type:
                    colorLevelBehavior = new XeroxColorqube8570dn(this._printerDevice);
                    break;
                case ColorLevelType.colorqube8900Type:
                    colorLevelBehavior = new XeroxColorQube8900S(this._printerDevice);
                    break;
                case ColorLevelType.phaser8860Type:
                    colorLevelBehavior = new XeroxPhaser8860(this._printerDevice);
                    break;
                // phaserNormalType and any value without its own case fall to XeroxPhaser8560DN.
                default:
                    colorLevelBehavior = new XeroxPhaser8560DN(this._printerDevice);
                    break;

            }

            return colorLevelBehavior.GetColorLevelListCounters();

        }

        #endregion

        #endregion
    }
}
