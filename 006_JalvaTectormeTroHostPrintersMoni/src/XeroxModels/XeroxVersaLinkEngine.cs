/*
 * Builds this engine's counter list entirely by SNMP, without calling the base counter logic. It
 * first walks a device description table to find which sub-unit indexes belong to the copy, fax,
 * internet fax and scanner functions. It then reads mono and colour values from vendor OIDs,
 * inserting either a fixed device index or a discovered sub-unit index. Counters tied to a
 * function are added only when that sub-unit was found. For some ColorQube and Phaser models it
 * finally appends colour-level counters from a model-specific IColorLevelBehavior. Supplies are
 * left to the base class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    public class XeroxVersaLinkEngine : XeroxStatistics
    {
        public XeroxVersaLinkEngine(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        #region LoadCountersList

        public override void LoadCountersList()
        {
            string[] subUnitId = new string[6];
            // Fixed device index inserted into the OIDs of counters that do not depend on a
            // discovered sub-unit.
            string hrDeviceId = "1";
            string descCopy = string.Empty;
            string descFax = string.Empty;
            string descFaxI = string.Empty;
            string descScanner = string.Empty;
            string descPrinter = string.Empty;
            // The table walk starts from this column OID; GetSubUnit treats everything under its
            // parent prefix as part of the table.
            string oidId = "1.3.6.1.2.1.25.3.2.1.3";

            // GetSubUnit returns five slots, each empty or holding a sub-unit index. The six-element
            // array created above is therefore discarded. The index [4] check still stays within
            // range.
            subUnitId = GetSubUnit(oidId);

            // Copies the discovered index strings into descCopy, descFax, descFaxI and
            // descScanner; an empty string in any of these means that function was not found.
            try
            {
                hrDeviceId = "1";

                // Slots default to empty, so the Length > 0 checks below skip a function that
                // was not found.
                if ((subUnitId[0] != null) && (subUnitId[0].Length > 0))
                    descCopy = subUnitId[0];
                if ((subUnitId[1] != null) && (subUnitId[1].Length > 0))
                    descFax = subUnitId[1];
                if ((subUnitId[2] != null) && (subUnitId[2].Length > 0))
                    descFaxI = subUnitId[2];
                if ((subUnitId[3] != null) && (subUnitId[3].Length > 0))
                    descScanner = subUnitId[3];
                if ((subUnitId[4] != null) && (subUnitId[4].Length > 0))
                    descPrinter = subUnitId[4];
            }
            catch
            {
            }
                
            // Only the total is read for the sheet counter; Mono and Color are set to zero
            // explicitly.
            Counter total = new Counter(CounterType.PrintSheetCounter);
            total.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            total.Mono = total.Color = 0;
            Statistic.AddCounter(_printerDevice, total);

            // Most counters from here on read a mono and a colour value and store their sum as
            // Total; mono 1200 and colour 300 give Total 1500.
            Counter image = new Counter(CounterType.PageCounter);
            image.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + hrDeviceId + ".20.7", _printerDevice);
            image.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + hrDeviceId + ".20.29", _printerDevice);
            image.Total = image.Mono +image.Color;
            Statistic.AddCounter(_printerDevice, image);

            if (descCopy.Length > 0)
            {
                Counter copy = new Counter(CounterType.CopyImageCounter);
                copy.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + descCopy + ".20.3", _printerDevice);
                copy.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + descCopy + ".20.25", _printerDevice);
                copy.Total = copy.Mono + copy.Color;
                Statistic.AddCounter(_printerDevice, copy);
            }

            // Print pages combine two sources: the copy sub-unit's values when that sub-unit
            // exists, plus the device-index values added with +=. With copy mono 100 and device
            // mono 50, Mono is 150; without a copy sub-unit only the 50 remains.
            Counter printerClientsList = new Counter(CounterType.PrintPageCounter);
            if (descCopy.Length > 0)
            {
                printerClientsList.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + descCopy + ".20.5", _printerDevice);
                printerClientsList.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + descCopy + ".20.27", _printerDevice);
            }
            printerClientsList.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + hrDeviceId + ".20.9", _printerDevice);
            printerClientsList.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + hrDeviceId + ".20.31", _printerDevice);
            printerClientsList.Total = printerClientsList.Mono + printerClientsList.Color;
            Statistic.AddCounter(_printerDevice, printerClientsList);

            Counter scanClientsList = new Counter(CounterType.ScanImageCounter);
            scanClientsList.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + hrDeviceId + ".20.44", _printerDevice);
            scanClientsList.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + hrDeviceId + ".20.43", _printerDevice);
            scanClientsList.Total = scanClientsList.Mono + scanClientsList.Color;
            Statistic.AddCounter(_printerDevice, scanClientsList);
            
            // Copy page counts come from the copy sub-unit only, so this counter is absent when no
            // copy function was discovered.
            if (descCopy.Length > 0)
            {
                Counter scanCopy = new Counter(CounterType.CopyPageCounter);
                scanCopy.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + descCopy + ".20.6", _printerDevice);
                scanCopy.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + descCopy + ".20.28", _printerDevice);
                scanCopy.Total = scanCopy.Mono + scanCopy.Color;
                Statistic.AddCounter(_printerDevice, scanCopy);
            }

            Counter scanPrint = new Counter(CounterType.PrintImageCounter);
            scanPrint.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + hrDeviceId + ".20.10", _printerDevice);
            scanPrint.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + hrDeviceId + ".20.32", _printerDevice);
            scanPrint.Total = scanPrint.Mono + scanPrint.Color;
            Statistic.AddCounter(_printerDevice, scanPrint);

            // The fax sheet total is always read from the fixed index 1, whether or not a fax
            // sub-unit was discovered.
            Counter faxCounters = new Counter(CounterType.FaxSheetsCounter);
            faxCounters.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.71", _printerDevice);
            faxCounters.Color = faxCounters.Mono = 0;
            Statistic.AddCounter(_printerDevice, faxCounters);

            // Internet fax pages need the discovered internet fax index; only Total is set on this
            // counter.
            if (descFaxI.Length > 0)
            {
                Counter internetFaxCounters = new Counter(CounterType.InternetFaxPageCounter);
                internetFaxCounters.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + descFaxI + ".20.17", _printerDevice);
                Statistic.AddCounter(_printerDevice, internetFaxCounters);
            }

            // Sums the .20.13 values of the discovered fax and internet fax indexes and of three
            // fixed indexes into one Total. The counter is added when at least one of the two fax
            // indexes was found.
            if ((descFax.Length > 0) || (descFaxI.Length > 0))
            {
                Counter allFaxCounters = new Counter(CounterType.TotalSheetCounter);
                allFaxCounters.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + descFax + ".20.13", _printerDevice);
                allFaxCounters.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + descFaxI + ".20.13", _printerDevice);
                allFaxCounters.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.138.20.13", _printerDevice);
                allFaxCounters.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.139.20.13", _printerDevice);
                allFaxCounters.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.104.20.13", _printerDevice);
                Statistic.AddCounter(_printerDevice, allFaxCounters);
            }

            // All five scanner counters require a discovered scanner sub-unit, but only the first
            // two use its index; the other three read the fixed index 102. Each keeps Mono and
            // Color at zero.
            if (descScanner.Length > 0)
            {
                Counter scanCounters = new Counter(CounterType.ScanCounter);
                scanCounters.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + descScanner + ".20.21", _printerDevice);
                scanCounters.Color = scanCounters.Mono = 0;
                Statistic.AddCounter(_printerDevice, scanCounters);

                Counter scanCopyCounters = new Counter(CounterType.ScanCopyCounter);
                scanCopyCounters.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + descScanner + ".20.66", _printerDevice);
                scanCopyCounters.Color = scanCopyCounters.Mono = 0;
                Statistic.AddCounter(_printerDevice, scanCopyCounters);

                Counter scanPrintCounters = new Counter(CounterType.ScanPageCounter);
                scanPrintCounters.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.102.20.11", _printerDevice);
                scanPrintCounters.Color = scanPrintCounters.Mono = 0;
                Statistic.AddCounter(_printerDevice, scanPrintCounters);

                Counter scanInspectorCounters = new Counter(CounterType.ScanPrintPageCounter);
                scanInspectorCounters.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.102.20.12", _printerDevice);
                scanInspectorCounters.Color = scanInspectorCounters.Mono = 0;
                Statistic.AddCounter(_printerDevice, scanInspectorCounters);

                Counter scanCustomConunters = new Counter(CounterType.TotalImageCounter);
                scanCustomConunters.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.102.20.23", _printerDevice);
                scanCustomConunters.Color = scanCustomConunters.Mono = 0;
                Statistic.AddCounter(_printerDevice, scanCustomConunters);
            }

            // Model names are matched in lowercase, and only the first matching branch runs. A
            // colour-level list is appended only when it is non-empty and its first counter has a
            // positive Total; otherwise the counters above stand alone.
            List<Counter> colorQubeList = new List<Counter>();

            // ColorQube 8900, 9201 and 9203 share the colorqube8900Type behaviour.
            if (_printerDevice.Model.ToLower().Contains("colorqube 8900") || _printerDevice.Model.ToLower().Contains("colorqube 9201") || _printerDevice.Model.ToLower().Contains("colorqube 9203"))
            {
                colorQubeList = GetColorLevelListCounters(ColorLevelType.colorqube8900Type);

                if (colorQubeList.Count > 0 && colorQubeList[0].Total > 0)
                {
                    _printerDevice.CountersList.AddRange(colorQubeList);
                    return;
                }
            }
            else if (_printerDevice.Model.ToLower().Contains("colorqube 8570dn"))
            {
                colorQubeList = GetColorLevelListCounters(ColorLevelType.colorqube8570Type);
                if (colorQubeList.Count > 0 && colorQubeList[0].Total > 0)
                {
                    _printerDevice.CountersList.AddRange(colorQubeList);
                    return;
                }
            }
            else if (_printerDevice.Model.ToLower().Contains("phaser 8860"))
            {
                colorQubeList = GetColorLevelListCounters(ColorLevelType.phaser8860Type);

                if (colorQubeList.Count > 0 && colorQubeList[0].Total > 0)
                {
                    _printerDevice.CountersList.AddRange(colorQubeList);
                    return;
                }
            }
            else if (_printerDevice.Model.ToLower().Contains("phaser 8560"))
            {
                colorQubeList = GetColorLevelListCounters(ColorLevelType.phaserNormalType);

                if (colorQubeList.Count > 0 && colorQubeList[0].Total > 0)
                {
                    _printerDevice.CountersList.AddRange(colorQubeList);
                }
            }
        }

        /// <summary>
        /// Maps the requested type to a model-specific IColorLevelBehavior built on the same device
        /// and returns its counters. Any type not listed, including phaserNormalType, falls through
        /// to the Phaser 8560DN behaviour.
        /// </summary>
        private List<Counter> GetColorLevelListCounters(ColorLevelType type)
        {
            IColorLevelBehavior colorLevelBehavior = null;
            List<Counter> counterList = new List<Counter>();
            Counter counter = new Counter();

            switch (type)
            {
                case ColorLevelType.colorqube8570Type:
                    colorLevelBehavior = new XeroxColorqube8570dn(_printerDevice);
                    break;
                case ColorLevelType.colorqube8900Type:
                    colorLevelBehavior = new XeroxColorQube8900S(_printerDevice);
                    break;
                case ColorLevelType.phaser8860Type:
                    colorLevelBehavior = new XeroxPhaser8860(_printerDevice);
                    break;
                default:
                    colorLevelBehavior = new XeroxPhaser8560DN(_printerDevice);
                    break;
            }

            return colorLevelBehavior.GetColorLevelListCounters();
        }

        /// <summary>
        /// Walks the table with GET-NEXT requests starting from hrDesc and records each row's index
        /// with its description text in listSubUnit. It then sorts the descriptions into the five
        /// result slots. The walk ends when the returned OID leaves the parent prefix of the start
        /// OID, when a request or parse fails, or when an index repeats.
        /// </summary>
        private string[] GetSubUnit(string hrDesc)
        {
            string hrDescAux = hrDesc;
            string sDesc = string.Empty;
            string[] subUnit = { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };
            int auxSubUnit = 0;

            Dictionary<int, string> listSubUnit = new Dictionary<int, string>();

            while (true)
            {
                try
                {
                    SnmpHelper.GetNextResponse(ref hrDesc, _printerDevice);

                    // The prefix is the start OID minus its last segment: "1.3.6.1.2.1.25.3.2.1.3"
                    // gives "1.3.6.1.2.1.25.3.2.1". The test therefore still passes in the next
                    // column of the same table.
                    if (hrDesc.IndexOf(hrDescAux.Substring(0, hrDescAux.LastIndexOf("."))) == -1)
                    {
                        break;
                    }

                    // Takes the last OID segment as the row index. For
                    // ".1.3.6.1.2.1.25.3.2.1.3.5", the text before the last dot is replaced away,
                    // leaving ".5", and removing the dot gives 5. A non-numeric segment throws and
                    // ends the walk.
                    auxSubUnit = Convert.ToInt32(hrDesc.Replace(hrDesc.Substring(0, hrDesc.LastIndexOf(".")), "").Remove(0, 1));
                }
                catch
                {
                    break;
                }
                try
                {
                    if (auxSubUnit != 0)
                    {
                        // The leading dot is stripped and then added back, so the GET always uses
                        // the OID with exactly one leading dot, whether or not GetNextResponse
                        // returned one.
                        if (hrDesc[0] == '.')
                        {
                            hrDesc = hrDesc.Remove(0, 1);
                        }

                        sDesc = SnmpHelper.GetResponse("." + hrDesc, _printerDevice).ToString();
                    }
                }
                catch
                {
                    // A failed read sets hrDesc to null so that this row is not stored.
                    hrDesc = null;
                }
                try
                {
                    if (hrDesc != null)
                    {
                        // Dictionary.Add throws on a key already present, which ends the walk.
                        // Indexes repeat once GET-NEXT moves from the description column into the
                        // next column, so rows are collected only up to that point.
                        listSubUnit.Add(auxSubUnit, sDesc);
                    }
                }
                catch
                {
                    break;
                }
            }

            // For each description the checks run in order: "copy" beats "scann", which beats fax.
            // A fax description containing "internet" goes to slot 2 and any other fax to slot 1.
            // When several rows match one slot, the last one enumerated overwrites it. Example:
            // rows 3 "Copy Engine" and 7 "Internet Fax" give slot 0 = "3" and slot 2 = "7".
            foreach (KeyValuePair<int, string> item in listSubUnit)
            {
                if (item.Value.ToLower().IndexOf("copy") > -1)
                {
                    subUnit[0] = item.Key.ToString();
                }
                else if (item.Value.ToLower().IndexOf("scann") > -1)
                {
                    subUnit[3] = item.Key.ToString();
                }
                else if (item.Value.ToLower().IndexOf("fax") > -1 && item.Value.ToLower().IndexOf("internet") == -1)
                {
                    subUnit[1] = item.Key.ToString();
                }
                else if (item.Value.ToLower().IndexOf("fax") > -1 && item.Value.ToLower().IndexOf("internet") > -1)
                {
                    subUnit[2] = item.Key.ToString();
                }
                else if (item.Value.ToLower().IndexOf("fax") > -1)
                {
                    subUnit[4] = item.Key.ToString();
                }
            }

            return subUnit;
        }

        #endregion

        #region LoadSuppliesList

        /// <summary>
        /// Supplies come entirely from the inherited implementation; this override adds nothing.
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }

        #endregion
    }
}
