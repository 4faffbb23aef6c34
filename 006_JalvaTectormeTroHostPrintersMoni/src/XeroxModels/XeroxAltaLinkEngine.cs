/*
 * Collects a Xerox device's usage counters over SNMP and registers each one with
 * Statistic.AddCounter. LoadCountersList first calls GetSubUnit. GetSubUnit walks the
 * HOST-RESOURCES device table and matches words in each description to find the copy and scanner
 * subunit indexes. Those indexes are put into OIDs of the form
 * .1.3.6.1.4.1.253.8.53.13.2.1.6.<subunit>.20.<item>, while print counters always use subunit 1.
 * Copy, copy-duplex and fax counters are added only when their subunit was found.
 * GetColorLevelListCounters picks a model class by ColorLevelType and returns that class's
 * colour-level counters.
 */
using System;
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    public class XeroxAltaLinkEngine : XeroxStatistics
    {
        /// <summary>
        /// Stores the device that every SNMP query and AddCounter call in this class targets;
        /// nothing is read until LoadCountersList runs.
        /// </summary>
        public XeroxAltaLinkEngine(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            string[] listSubunit = new string[6];

            string hrDesc = "1.3.6.1.2.1.25.3.2.1.3";

            // Subunit indexes are kept as strings because they are joined straight into OIDs; an
            // empty string means "not found", which is what the Length > 0 checks below test.
            string sisPrintEngineNumber = "1";
            string sisCopyEngineNumber = string.Empty;
            string sisScanEngineNumber = string.Empty;

            // The result has five slots: 0 copy, 1 fax, 2 internet fax, 3 scanner, 4 other fax.
            // Unmatched slots hold "0", which is treated as empty below.
            listSubunit = GetSubUnit(hrDesc);

            // Any exception while reading the slots is swallowed, leaving print at "1" and copy
            // and scan empty, so the counter reads below still run.
            try
            {

                sisPrintEngineNumber = "1";
                // Null, empty and "0" all mean there is no copy subunit; a slot of "103" becomes
                // the copy index, and a slot of "0" leaves it empty.
                if (listSubunit[0] != null && listSubunit[0].Length > 0 && listSubunit[0] != "0")
                {
                    sisCopyEngineNumber = listSubunit[0];
                }

                if (listSubunit[3] != null && listSubunit[3].Length > 0 && listSubunit[3] != "0")
                {
                    sisScanEngineNumber = listSubunit[3];
                }
            }
            catch
            {
            }

            #region Total
            // The grand total comes from the base class's OIDGeneral; this counter has no
            // mono/colour split, so both are set to 0.
            var pfCounter = new Counter(CounterType.TotalMarkCounter)
            {
                Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice),
                Mono = 0,
                Color = 0
            };
            Statistic.AddCounter(_printerDevice, pfCounter);
            #endregion

            #region Impressao B/P
            // Print readings use subunit 1, item 7 for mono and item 29 for colour.
            var sisPrintCounter = new Counter(CounterType.PrinterCounter)
            {
                Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + sisPrintEngineNumber + ".20.7", _printerDevice),
                Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + sisPrintEngineNumber + ".20.29", _printerDevice)
            };
            // Total is derived rather than read; for example, 1200 mono + 300 colour gives 1500.
            sisPrintCounter.Total = sisPrintCounter.Mono + sisPrintCounter.Color;
            Statistic.AddCounter(_printerDevice, sisPrintCounter);
            #endregion

            #region Copias B/P
            // Without a discovered copy subunit, no copy counter is registered at all, rather than
            // one holding zeros.
            if (sisCopyEngineNumber.Length > 0)
            {
                var sisCopyCounter = new Counter(CounterType.CopyCounter)
                {
                    Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + sisCopyEngineNumber + ".20.3", _printerDevice),
                    Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + sisCopyEngineNumber + ".20.25", _printerDevice)
                };
                sisCopyCounter.Total = sisCopyCounter.Mono + sisCopyCounter.Color;
                Statistic.AddCounter(_printerDevice, sisCopyCounter);
            }
            #endregion

            #region Frente/Verso
            // Two-sided counts combine both engines: copy items 5 and 27 are read when a copy
            // subunit exists, then print items 9 and 31 are added on top.
            var sisDuplexCounter = new Counter(CounterType.Print2Sided);
            if (sisCopyEngineNumber.Length > 0)
            {
                sisDuplexCounter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + sisCopyEngineNumber + ".20.5", _printerDevice);
                sisDuplexCounter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + sisCopyEngineNumber + ".20.27", _printerDevice);
            }
            // The += adds the print-engine readings to any copy values already set; copy mono 40
            // plus print mono 60 gives Mono 100.
            sisDuplexCounter.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + sisPrintEngineNumber + ".20.9", _printerDevice);
            sisDuplexCounter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + sisPrintEngineNumber + ".20.31", _printerDevice);
            sisDuplexCounter.Total = sisDuplexCounter.Mono + sisDuplexCounter.Color;
            Statistic.AddCounter(_printerDevice, sisDuplexCounter);
            #endregion

            #region Scanner
            // The scan counter is read from the discovered scanner subunit, or from subunit 12
            // when none was found.
            var sisScanCounter = new Counter(CounterType.Scan2Email_Storage)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + (sisScanEngineNumber.Length > 0 ? sisScanEngineNumber : "12") + ".20.14", _printerDevice),
                Color = 0,
                Mono = 0
            };
            Statistic.AddCounter(_printerDevice, sisScanCounter);
            #endregion

            #region FolhasColor
            // Mono is read from item 44 and Color from item 43, the reverse of their numeric
            // order.
            var sisColorSheetsCounter = new Counter(CounterType.ColorSheetsCounter)
            {
                Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + sisPrintEngineNumber + ".20.44", _printerDevice),
                Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + sisPrintEngineNumber + ".20.43", _printerDevice)
            };
            sisColorSheetsCounter.Total = sisColorSheetsCounter.Mono + sisColorSheetsCounter.Color;
            Statistic.AddCounter(_printerDevice, sisColorSheetsCounter);
            #endregion

            #region ImpressaoFrente/Verso
            // Unlike the Print2Sided counter above, this one reads only the print subunit, items
            // 10 and 32.
            var sisImpDuplexCounter = new Counter(CounterType.Print2SidedSheets)
            {
                Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + sisPrintEngineNumber + ".20.10", _printerDevice),
                Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + sisPrintEngineNumber + ".20.32", _printerDevice)
            };
            sisImpDuplexCounter.Total = sisImpDuplexCounter.Mono + sisImpDuplexCounter.Color;
            Statistic.AddCounter(_printerDevice, sisImpDuplexCounter);
            #endregion

            #region Copia Frente/Verso
            if (sisCopyEngineNumber.Length > 0)
            {
                // Copy duplex uses items 6 and 28 on the copy subunit and is skipped with the
                // other copy counters when no copy subunit exists.
                var sisCopyDuplexCounter = new Counter(CounterType.CopyImagesPrintedDuplex)
                {
                    Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + sisCopyEngineNumber + ".20.6", _printerDevice),
                    Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + sisCopyEngineNumber + ".20.28", _printerDevice)
                };
                sisCopyDuplexCounter.Total = sisCopyDuplexCounter.Mono + sisCopyDuplexCounter.Color;
                Statistic.AddCounter(_printerDevice, sisCopyDuplexCounter);
            }
            #endregion

            #region FaxSent
            // Fax sent (item 11) and received (item 12) are read on the scanner subunit index, and
            // unlike the scan counter they are left out when no scanner subunit was found.
            if (sisScanEngineNumber.Length > 0)
            {
                var sisFaxSentCounter = new Counter(CounterType.FaxSent)
                {
                    Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + sisScanEngineNumber + ".20.11", _printerDevice),
                    Color = 0,
                    Mono = 0
                };
                Statistic.AddCounter(_printerDevice, sisFaxSentCounter);

                var sisFaxRecievedCounter = new Counter(CounterType.FaxReceived)
                {
                    Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + sisScanEngineNumber + ".20.12", _printerDevice),
                    Color = 0,
                    Mono = 0
                };
                Statistic.AddCounter(_printerDevice, sisFaxRecievedCounter);
            }
            #endregion
        }

        /// <summary>
        /// Maps a ColorLevelType to a model class and delegates to its GetColorLevelListCounters;
        /// any type not listed falls through to XeroxPhaser8560DN.
        /// </summary>
        private List<Counter> GetColorLevelListCounters(ColorLevelType type)
        {
            IColorLevelBehavior printBehavior = null;

            switch (type)
            {
                case ColorLevelType.colorqube8570Type:
                    printBehavior = new XeroxColorqube8570dn(_printerDevice);
                    break;

                case ColorLevelType.colorqube8900Type:
                    printBehavior = new XeroxColorQube8900S(_printerDevice);
                    break;

                case ColorLevelType.phaser8860Type:
                    printBehavior = new XeroxPhaser8860(_printerDevice);
                    break;

                default:
                    printBehavior = new XeroxPhaser8560DN(_printerDevice);
                    break;
            }

            return printBehavior.GetColorLevelListCounters();
        }

        /// <summary>
        /// Walks the table under the given column OID, one GetNextResponse at a time, collecting
        /// each row index with its description text. It then sorts the descriptions into the slot
        /// array by keyword.
        /// </summary>
        private string[] GetSubUnit(string hrDesc)
        {
            // counterSearch keeps the starting OID because hrDesc is overwritten by each
            // GetNextResponse.
            string counterSearch = hrDesc;
            string intHrDesc = string.Empty;

            string[] listSubunit = { "0", "0", "0", "0", "0" };
            int cont = 0;
            // Maps each row index to its description text.
            var colorLevelList = new Dictionary<int, string>();
            while (true)
            {
                try
                {
                    // GetNextResponse replaces hrDesc by reference with the next OID after it,
                    // which is how the loop advances.
                    SnmpHelper.GetNextResponse(ref hrDesc, _printerDevice);

                    // The walk stops once the returned OID no longer contains the start OID minus
                    // its last arc (1.3.6.1.2.1.25.3.2.1), that is, once it has left the table;
                    // any exception during the walk also ends it.
                    if (hrDesc.IndexOf(counterSearch.Substring(0, counterSearch.LastIndexOf("."))) == -1)
                    {
                        break;
                    }

                    // The row index is the last arc. For 1.3.6.1.2.1.25.3.2.1.3.103, everything up
                    // to the last dot is replaced away, leaving ".103"; the dot is then dropped
                    // and 103 is parsed. A non-numeric arc throws, which ends the walk.
                    cont = Convert.ToInt32(hrDesc.Replace(hrDesc.Substring(0, hrDesc.LastIndexOf(".")), "").Remove(0, 1));
                }
                catch
                {
                    break;
                }

                try
                {
                    // When cont is 0, no description is fetched, so intHrDesc still holds the
                    // previous row's text.
                    if (cont != 0)
                    {
                        // Strips a leading dot so that the query below always has exactly one.
                        if (hrDesc[0] == '.')
                        {
                            hrDesc = hrDesc.Remove(0, 1);
                        }
                        intHrDesc = SnmpHelper.GetResponse("." + hrDesc, _printerDevice).ToString();
                    }
                }
                catch
                {
                    // A failed description read sets hrDesc to null so that the row is not
                    // recorded below.
                    hrDesc = null;
                }

                try
                {
                    if (hrDesc != null)
                    {
                        // Dictionary.Add throws on a repeated index, and the catch then ends the
                        // walk.
                        colorLevelList.Add(cont, intHrDesc);
                    }
                }
                catch
                {
                    break;
                }
            }
            // Matching is case-insensitive and ordered. "copy" is checked first, so a description
            // holding both "copy" and "fax" fills only slot 0. A fax description goes to slot 2
            // when it also contains "internet", and to slot 1 otherwise. When several rows match
            // the same slot, the one enumerated later overwrites the earlier one.
            foreach (var listHrDesc in colorLevelList)
            {
                if (listHrDesc.Value.ToLower().IndexOf("copy") > -1)
                {
                    // For example, row 103 described as "Copy Engine" sets slot 0 to "103".
                    listSubunit[0] = listHrDesc.Key.ToString();
                }
                else if (listHrDesc.Value.ToLower().IndexOf("scann") > -1)
                {
                    listSubunit[3] = listHrDesc.Key.ToString();
                }
                else if (listHrDesc.Value.ToLower().IndexOf("fax") > -1 && listHrDesc.Value.ToLower().IndexOf("internet") == -1)
                {
                    listSubunit[1] = listHrDesc.Key.ToString();
                }
                else if (listHrDesc.Value.ToLower().IndexOf("fax") > -1 && listHrDesc.Value.ToLower().IndexOf("internet") > -1)
                {
                    listSubunit[2] = listHrDesc.Key.ToString();
                }
                else if (listHrDesc.Value.ToLower().IndexOf("fax") > -1)
                {
                    listSubunit[4] = listHrDesc.Key.ToString();
                }
            }
            // Slots with no matching row still hold "0".
            return listSubunit;
        }
    }
}
