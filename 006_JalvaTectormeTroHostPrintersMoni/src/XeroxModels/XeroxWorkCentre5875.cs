/*
 * Reads this model's counters from vendor OIDs shaped <table>.<sub-unit>.20.<counter>, mostly at
 * fixed sub-units 1, 10 and 12. An SNMP walk of the hrDeviceDescr table runs first, but only the
 * copy role it finds is used: that index gates the fax-image counter and adds to the scan-image
 * counter. Each finished Counter goes to Statistic.AddCounter in the order built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    /// <summary>
    /// Replaces the base counter logic entirely; no base method is called.
    /// </summary>
    class XeroxWorkCentre5875 : XeroxStatistics
    {
        /// <summary>
        /// Only stores the device for the SNMP calls made by LoadCountersList and GetSubUnit.
        /// </summary>
        public XeroxWorkCentre5875(PrinterDevice printerDevice)
            
        {
            this._printerDevice = printerDevice;
        }

        #region Overrides
        public override void LoadCountersList()
        {

            string[] srtSubUnit = new string[6];

            // Holds the copy sub-unit index as text; it stays empty if the walk finds no copy row.
            string totalAmigudCopy = string.Empty;

            // HOST-RESOURCES-MIB device description column that the walk starts from.
            string hrDesc = "1.3.6.1.2.1.25.3.2.1.3";
            // Only slot 0 (the copy role) is used here. Unmatched slots come back empty, so a
            // missing copy unit skips the counters below.
            srtSubUnit = GetSubUnit(hrDesc);

            try
            {

                if (srtSubUnit[0] != null && srtSubUnit[0].Length > 0)
                    totalAmigudCopy = srtSubUnit[0];

            }
            catch { }




            Counter counter = new Counter(CounterType.Prints);
            // Total and Mono both take the OIDGeneral value. Mono is then overwritten from counter
            // 34 and Color read from counter 33 on sub-unit 1, and Total is not recomputed, so it
            // need not equal Mono + Color.
            counter.Total = counter.Mono = SnmpHelper.GetResponseInt32(this.OIDGeneral, this._printerDevice);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.34", this._printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.33", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, counter);

            counter = new Counter(CounterType.PrintImages);

            // Sub-unit 1 is written directly into these OIDs: mono is counters 7 + 73 + 74, color
            // is 29 + 72, and Total is their sum.
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.7", this._printerDevice);
            counter.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.73", this._printerDevice);
            counter.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.74", this._printerDevice);

            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.29", this._printerDevice);
            counter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.72", this._printerDevice);

            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(this._printerDevice, counter);

            if (totalAmigudCopy.Length > 0)
            {
                counter = new Counter(CounterType.FaxImages);
                
                // Fax images come from the copy sub-unit's counters 3 (mono) and 25 (color).
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + totalAmigudCopy + ".20.3", this._printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + totalAmigudCopy + ".20.25", this._printerDevice);
                counter.Total = counter.Mono + counter.Color;
                Statistic.AddCounter(this._printerDevice, counter);

            }
          
            counter = new Counter(CounterType.ScanImages);
            // Copy sub-unit counters 5 and 27 seed the values when present; counters 9 and 31 of
            // sub-unit 1 are added in every case.
            if (totalAmigudCopy.Length > 0)
            {
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + totalAmigudCopy + ".20.5", this._printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + totalAmigudCopy + ".20.27", this._printerDevice);
            }

            counter.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.9", this._printerDevice);
            counter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.31", this._printerDevice);
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(this._printerDevice, counter);

            // The fax size counters below use fixed sub-unit 12 and are added whether or not a fax
            // row was found: counter 13 letter, 14 A4L, 16 A3, 17 legal, each as a Total only.
            counter = new Counter(CounterType.FaxImagesLetter);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.12.20.13", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, counter);


            counter = new Counter(CounterType.FaxImagesA4L) ;
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.12.20.14", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, counter);


            counter = new Counter(CounterType.FaxImagesA3);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.12.20.16", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, counter);

            counter = new Counter(CounterType.FaxImagesLegal);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.12.20.17", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, counter);


            // Scan-to-email sums counters 11 and 12 of fixed sub-unit 10.
            counter = new Counter(CounterType.ScanEmail);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.10.20.11", this._printerDevice);
            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.10.20.12", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, counter);

            counter = new Counter(CounterType.ScanImagesA3);
            // A3 scan images come from sub-unit 1, counter 44 mono and counter 43 color.
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.44", this._printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.43", this._printerDevice);
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(this._printerDevice, counter);
            
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Walks with GET-NEXT from hrDesc while the returned OID contains the start OID minus its
        /// last component, recording each row's last component and description. Afterwards, ordered
        /// substring tests assign row indexes to slots 0 copy, 1 plain fax, 2 internet fax and 3
        /// scanner. Errors end the walk quietly, keeping the rows already read.
        /// </summary>
        private string[] GetSubUnit(string hrDesc)
        {
            string strFixa = hrDesc;
            string devDesc = string.Empty;
            string[] result = { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };

            int iTemp = 0;
            Dictionary<int, string> list = new Dictionary<int, string>();

            while (true)
            {
                try
                {
                    // hrDesc is passed by ref and comes back as the next OID in the table.
                    SnmpHelper.GetNextResponse(ref hrDesc, this._printerDevice);

                    if (!hrDesc.Contains(strFixa.Substring(0, strFixa.LastIndexOf("."))))
                        break;

                    // The row index is the text after the last dot, so an OID ending in ".3.7"
                    // gives 7; a non-number throws and ends the walk.
                    iTemp = Convert.ToInt32(hrDesc.Replace(hrDesc.Substring(0, hrDesc.LastIndexOf(".")), string.Empty).Remove(0, 1));
                }
                catch
                {
                    break;
                }

                try
                {
                    if (iTemp != 0)
                        devDesc = SnmpHelper.GetResponse("." + hrDesc, this._printerDevice).ToString();
                }
                catch
                {
                    // A null hrDesc keeps this row out of the list.
                    hrDesc = null;
                }

                try
                {
                    // A repeated row index makes Add throw, and the catch stops the walk.
                    if (hrDesc != null)
                        list.Add(iTemp, devDesc);

                }
                catch
                {
                    break;
                }
            }


            foreach (KeyValuePair<int, string> kvp in list)
            {

                // Copy is tested first, then "scann", so a description matching several words goes
                // to the earliest role.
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
    }
}
