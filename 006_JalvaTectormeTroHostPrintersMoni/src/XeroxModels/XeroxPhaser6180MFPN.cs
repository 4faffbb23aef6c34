/*
 * Collects page, job, scan and fax counters for one printer over SNMP and stores them through
 * Statistic.AddCounter. LoadCountersList first calls GetSubUnit, which walks the device table
 * column under 1.3.6.1.2.1.25.3.2.1.3 and returns row indexes for copy, scanner and fax subunits.
 * Those indexes, plus the fixed rows 1, 103 and 104, are spliced into counter OIDs under
 * .1.3.6.1.4.1.253.8.53.13.2.1.6. The printer comes from the constructor's _printerDevice.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    internal class XeroxPhaser6180MFPN : XeroxStatistics
    {
        public XeroxPhaser6180MFPN(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        #region Extra Methods

        /// <summary>
        /// Sorts the walked rows by description into five slots, each holding a row index as text
        /// or "0". Slot 0 is "copy", 1 is fax without "internet", 2 is fax with "internet", and 3
        /// is "scann". Matching ignores case and runs in that order, so a row with both "copy" and
        /// "fax" fills only slot 0.
        /// </summary>
        private string[] GetSubUnit(string hrDesc)
        {
            {
                string header = hrDesc;
                string deviceDescription = string.Empty;
                string[] groupAttributeValue = { "0", "0", "0", "0", "0" };

                //Dictionary para pesquisar pela chave quando o índice do OID está fora de ordem.
                int i = 0;

                Dictionary<int, string> dicDeviceDescription = new Dictionary<int, string>();

                // The walk ends at the first get-next error, at an OID outside the subtree, at a
                // non-numeric last component, or at a repeated index.
                while (true)
                {
                    try
                    {
                        SnmpHelper.GetNextResponse(ref hrDesc, _printerDevice);
                        // The subtree test looks for the header minus its last component, here
                        // "1.3.6.1.2.1.25.3.2.1", inside the returned OID.
                        if (hrDesc.IndexOf(header.Substring(0, header.LastIndexOf("."))) == -1)
                        {
                            break;
                        }

                        // "1.3.6.1.2.1.25.3.2.1.3.7" is cut to ".7", and removing the dot leaves
                        // row index 7.
                        i = Convert.ToInt32(hrDesc.Replace(hrDesc.Substring(0, hrDesc.LastIndexOf(".")), "").Remove(0, 1));

                    }
                    catch
                    {
                        break;
                    }

                    try
                    {
                        // At index 0 no read happens, and the previous row's description (empty at
                        // first) is stored under 0.
                        if (i != 0)
                        {
                            deviceDescription = SnmpHelper.GetResponse("." + hrDesc, _printerDevice).ToString();
                        }
                    }
                    catch
                    {
                        // A failed read clears hrDesc so the row is not added.
                        hrDesc = null;
                    }

                    try
                    {
                        if (hrDesc != null)
                        {
                            dicDeviceDescription.Add(i, deviceDescription);
                        }
                    }
                    catch
                    {
                        // Add throws on a repeated index, which lands here and stops the walk.
                        break;
                    }

                }

                // If several rows match one kind, the last one enumerated keeps the slot.
                foreach (var item in dicDeviceDescription)
                {
                    if (item.Value.ToLower().IndexOf("copy") > -1)
                    {
                        groupAttributeValue[0] = item.Key.ToString();
                    }
                    else if (item.Value.ToLower().IndexOf("scann") > -1)
                    {
                        groupAttributeValue[3] = item.Key.ToString();
                    }
                    else if (item.Value.ToLower().IndexOf("fax") > -1 && item.Value.ToLower().IndexOf("internet") == -1)
                    {
                        groupAttributeValue[1] = item.Key.ToString();
                    }
                    else if (item.Value.ToLower().IndexOf("fax") > -1 && item.Value.ToLower().IndexOf("internet") > -1)
                    {
                        groupAttributeValue[2] = item.Key.ToString();
                    }
                    else if (item.Value.ToLower().IndexOf("fax") > -1)
                    {
                        groupAttributeValue[4] = item.Key.ToString();
                    }

                }

                return groupAttributeValue;

            }

        }

        #endregion

        public override void LoadCountersList()
        {
            string[] arr = new string[6];
            // copyValue stays "1", so usage, print and job counters read row 1.
            string copyValue = "1";
            string scanValue = string.Empty;
            string faxValue = string.Empty;
            string internetFaxValue = string.Empty;
            string __groupAttributeFaxValue = string.Empty;
            string others = string.Empty;
            string oidSubUnitTree = "1.3.6.1.2.1.25.3.2.1.3";

            // The slots are never null or empty. Unmatched copy and scanner slots count as not
            // found; other unmatched ones pass "0" into the OIDs below.
            arr = GetSubUnit(oidSubUnitTree);

            try
            {
                copyValue = "1";
                // scanValue takes slot 0, the "copy" row, and others takes slot 3, the "scann"
                // row. Either stays empty when its slot is "0", which skips ScanOtherJobs, the
                // scan part of Print, and the scanned-page counters.
                if (arr[0] != null && arr[0].Length > 0 && arr[0] != "0") scanValue = arr[0];
                if (arr[1] != null && arr[1].Length > 0) faxValue = arr[1];
                // internetFaxValue takes slot 2 even when it is "0", so the PagesSent check below
                // always passes and may query row 0.
                if (arr[2] != null && arr[2].Length > 0) internetFaxValue = arr[2];
                if (arr[3] != null && arr[3].Length > 0 && arr[3] != "0") others = arr[3];
                if (arr[4] != null && arr[4].Length > 0) __groupAttributeFaxValue = arr[4];

            }
            catch
            {
                //Isso se deve ao fato da impressora não poder listar a árvore SubUnit. Problema na impressora.
            }

            Counter counter = new Counter(CounterType.Total);
            // Total keeps only the value from the base OIDGeneral.
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.Usage);
            // Usage adds mono cells 7, 73 and 74 and colour cells 29 and 72 of row 1. For example,
            // 50 + 10 + 0 mono and 30 + 5 colour give Total 95.
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + copyValue + ".20.7", _printerDevice);
            counter.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + copyValue + ".20.73", _printerDevice);
            counter.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + copyValue + ".20.74", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + copyValue + ".20.29", _printerDevice);
            counter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + copyValue + ".20.72", _printerDevice);
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.Scan);
            // Scan always reads the fixed row 103, whatever GetSubUnit returned.
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.103.20.3", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.103.20.25", _printerDevice);
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.Print);
            // When a scanValue row exists it seeds Print, and row 1's cells 9 and 31 are added on
            // top.
            if (scanValue.Length > 0)
            {
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + scanValue + ".20.5", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + scanValue + ".20.27", _printerDevice);
            }
            counter.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + copyValue + ".20.9", _printerDevice);
            counter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + copyValue + ".20.31", _printerDevice);
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.ScanJobs);
            // ScanJobs takes Mono from cell 44 and Color from cell 43 of row 1.
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + copyValue + ".20.44", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + copyValue + ".20.43", _printerDevice);
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            if (scanValue.Length > 0)
            {
                counter = new Counter(CounterType.ScanOtherJobs);
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + scanValue + ".20.6", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + scanValue + ".20.28", _printerDevice);
                counter.Total = counter.Mono + counter.Color;
                Statistic.AddCounter(_printerDevice, counter);
            }
            counter = new Counter(CounterType.PrintJobs);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + copyValue + ".20.10", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + copyValue + ".20.32", _printerDevice);
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.PagesPrintedAlltheTime);
            // Lifetime pages and FaxScanJobs both come from the fixed row 104.
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.104.20.14", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);


            if (internetFaxValue.Length > 0)
            {
                counter = new Counter(CounterType.PagesSent);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + internetFaxValue + ".20.17", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);
            }

            counter = new Counter(CounterType.FaxScanJobs);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.104.20.13", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            if (others.Length > 0)
            {
                counter = new Counter(CounterType.ScannedPages);
                // ScannedPages sums cells 11, 12 and 21 of the scanner row, and ScannedJobs reads
                // its cell 66.
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + others + ".20.11", _printerDevice);
                counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + others + ".20.12", _printerDevice);
                counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + others + ".20.21", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);

                counter = new Counter(CounterType.ScannedJobs);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + others + ".20.66", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);
            }
        }

    }
}
