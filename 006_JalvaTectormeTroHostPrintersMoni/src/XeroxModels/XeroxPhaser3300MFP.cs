/*
 * Collects page, job, scan and fax counters and supply data for one printer over SNMP and stores
 * them through Statistic.AddCounter. LoadCountersList first calls GetSubUnit, which walks the
 * device table column under 1.3.6.1.2.1.25.3.2.1.3 and returns row indexes whose descriptions
 * mention copy, scanner or fax. Those indexes are spliced into counter OIDs under
 * .1.3.6.1.4.1.253.8.53.13.2.1.6. The constructor sets _printerDevice, and every SNMP call uses
 * it. LoadSuppliesList runs the base supply loading and then edits each supply it produced.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    public class XeroxPhaser3300MFP : XeroxStatistics
    {
        public XeroxPhaser3300MFP(PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        #region Extra Methods

        /// <summary>
        /// Walks the table with get-next from the OID in hrDesc and sorts rows by description into
        /// five slots. Each slot holds a row index as text, or "0" when nothing matched. Slot 0 is
        /// "copy", 1 is fax without "internet", 2 is fax with "internet", and 3 is "scann".
        /// Matching ignores case and follows that order, so a row mentioning both "copy" and "fax"
        /// lands only in slot 0.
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

                // The loop ends at the first get-next error, at an OID outside the subtree, at a
                // non-numeric last component, or at a duplicate index.
                while (true)
                    {
                    try
                    {
                        SnmpHelper.GetNextResponse(ref hrDesc, _printerDevice);
                        // The walk continues while the returned OID still contains the header
                        // minus its last component. For "1.3.6.1.2.1.25.3.2.1.3" that text is
                        // "1.3.6.1.2.1.25.3.2.1".
                        if (hrDesc.IndexOf(header.Substring(0, header.LastIndexOf("."))) == -1)
                            {
                            break;
                        }

                        // Keeps the last OID component as the row index:
                        // "1.3.6.1.2.1.25.3.2.1.3.5" is cut to ".5", and dropping the dot gives 5.
                        i = Convert.ToInt32(hrDesc.Replace(hrDesc.Substring(0, hrDesc.LastIndexOf(".")), "").Remove(0, 1));

                    }
                    catch
                    {
                        break;
                    }

                    try
                    {
                        // At index 0 no read happens, so the previous row's text (empty on the
                        // first row) is what gets stored.
                        if (i != 0)
                        {
                            deviceDescription = SnmpHelper.GetResponse("." + hrDesc, _printerDevice).ToString();
                        }
                    }
                    catch
                    {
                        // A failed description read clears hrDesc so that row is not added below.
                        hrDesc = null;
                    }

                    try
                    {
                        if (hrDesc != null)
                        {
                            // Add throws on an index already seen, and the catch below then ends
                            // the walk.
                            dicDeviceDescription.Add(i, deviceDescription);
                        }
                    }
                    catch
                    {
                        break;
                    }

                }

                // When several rows match the same kind, the one the enumeration reaches last
                // overwrites that slot.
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
            // copyValue stays "1", so the usage, print and job counters always read row 1 of the
            // counter table.
            string copyValue = "1";
            string scanValue = string.Empty;
            string faxValue = string.Empty;
            string internetFaxValue = string.Empty;
            string __groupAttributeFaxValue = string.Empty;
            string others = string.Empty;
            string oidSubUnitTree = "1.3.6.1.2.1.25.3.2.1.3";

            // The slots are never null or empty. Slots without a match hold "0": the copy and
            // scanner slots treat it as not found, the others carry "0" into the OIDs.
            arr = GetSubUnit(oidSubUnitTree);

            try
            {
                copyValue = "1";
                // scanValue takes slot 0, the row matched by "copy", and others takes slot 3, the
                // row matched by "scann". Both stay empty when their slot is "0", which skips the
                // blocks that depend on them.
                if (arr[0] != null && arr[0].Length > 0 && arr[0] != "0") scanValue = arr[0];
                // Fax slots are taken even when they hold "0", so the length checks on faxValue
                // and internetFaxValue further down always pass.
                if (arr[1] != null && arr[1].Length > 0) faxValue = arr[1];
                if (arr[2] != null && arr[2].Length > 0) internetFaxValue = arr[2];
                if (arr[3] != null && arr[3].Length > 0 && arr[3] != "0") others = arr[3];
                if (arr[4] != null && arr[4].Length > 0) __groupAttributeFaxValue = arr[4];

            }
            catch
            {
                //Isso se deve ao fato da impressora não poder listar a árvore SubUnit. Problema na impressora.
            }

            Counter counter = new Counter(CounterType.Total);
            // Total comes from the base OIDGeneral with Mono forced to 0.
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            counter.Mono = 0;

            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.Usage);
            // Usage adds three mono cells and two colour cells of the copy row. For example, 100 +
            // 20 + 5 mono and 40 + 0 colour give Mono 125, Color 40 and Total 165.
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + copyValue + ".20.7", _printerDevice);
            counter.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + copyValue + ".20.73", _printerDevice);
            counter.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + copyValue + ".20.74", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + copyValue + ".20.29", _printerDevice);
            counter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + copyValue + ".20.72", _printerDevice);
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            if (scanValue.Length > 0)
            {
                counter = new Counter(CounterType.Scan);
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + scanValue + ".20.3", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + scanValue + ".20.25", _printerDevice);
                counter.Total = counter.Mono + counter.Color;
                Statistic.AddCounter(_printerDevice, counter);
            }

            counter = new Counter(CounterType.Print);
            // When a scanValue row exists it seeds Print, and the copy row's cells 9 and 31 are
            // added on top.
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
            // ScanJobs takes Mono from cell 44 and Color from cell 43 of the copy row.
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
            // Lifetime pages come from the fixed row 9, whatever GetSubUnit found.
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.9.20.14", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            if (internetFaxValue.Length > 0)
            {
                counter = new Counter(CounterType.PagesSent);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + internetFaxValue + ".20.17", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);
            }

            // This block runs on every call, and an unmatched fax slot yields an OID with row 0.
            if (faxValue.Length > 0 || internetFaxValue.Length > 0)
            {
                counter = new Counter(CounterType.FaxScanJobs);
                // FaxScanJobs sums cell 13 of the fax row, the internet-fax row and the fixed rows
                // 138, 139 and 104.
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + faxValue + ".20.13", _printerDevice);
                counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + internetFaxValue + ".20.13", _printerDevice);
                counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.138.20.13", _printerDevice);
                counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.139.20.13", _printerDevice);
                counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.104.20.13", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);
            }

            if (others.Length > 0)
            {
                counter = new Counter(CounterType.ScannedPages);
                // ScannedPages sums cells 11, 12 and 21 of the scanner row; ScannedJobs reads its
                // cell 66.
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + others + ".20.11", _printerDevice);
                counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + others + ".20.12", _printerDevice);
                counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + others + ".20.21", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);

                counter = new Counter(CounterType.ScannedJobs);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + others + ".20.66", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);
            }
        }

        public override void LoadSuppliesList()
        {
            // The base must fill SuppliesList first, because the loop edits those entries.
            base.LoadSuppliesList();

            foreach (var item in _printerDevice.SuppliesList)
            {
                // Drops the first five characters of each part number. A part number shorter than
                // five characters makes Remove throw uncaught.
                item.PartNumber = item.PartNumber.Remove(0, 5);

                if (item.Type == SupplyType.TonerCartridge)
                {
                    item.Type = SupplyType.BlackDrumUnit;
                    item.ColorantValue = "Black";
                }
            }
        }
    }
}
