/*
 * Reads a printer's page counters over SNMP, passes them to the shared Statistic store, and hands
 * supply loading to the Phaser 5550DN handler. LoadCountersList first calls GetSubUnit, which
 * walks the HOST-RESOURCES device-description column and records the row indexes whose text
 * mentions copy, fax or scan. Each counter is then built from OIDs made of a fixed vendor prefix,
 * a row index and a column suffix. The row index is either the fixed base row "1" or one of the
 * found indexes, and counters tied to a function are skipped when its index is empty. Last, a
 * model-name match may append color-level counters from a per-model behavior object, and every
 * read goes through the _printerDevice stored by the constructor.
 */
using System;
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    public class XeroxWorkCentre7435 : XeroxStatistics
    {
        /// <summary>
        /// Stores the device that every SNMP read and every added counter in this class uses.
        /// </summary>
        public XeroxWorkCentre7435(PrinterDevice pd)
        {
            _printerDevice = pd;
        }
        #region Implementation of abstract class.

        #region Print the complete list of counters available in printer

        /// <summary>
        /// Runs in three steps: index discovery, level-1 counters added one by one through
        /// Statistic.AddCounter, then an optional level-2 block appended straight to CountersList.
        /// </summary>
        public override void LoadCountersList()
        {
            // OIDs are this prefix, a row index and a column suffix. For example, base row "1"
            // with ".20.34" gives ".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.34".
            const string prefixOIDGeneral = ".1.3.6.1.4.1.253.8.53.13.2.1.6.";
            string[] subUnits = new string[6];
            // Base row used by counters that do not depend on a discovered function.
            string larIndex = "1";
            string copyIndex = string.Empty;
            string faxIndex = string.Empty;
            string scannIndex = string.Empty;
            string networkFaxIndex = string.Empty;
            string localFaxIndex = string.Empty;
            #region Gets index for each function like copy, fax, scann nFax and lFax
            // GetSubUnit starts its walk here and keeps going while returned OIDs still contain
            // this text up to its last dot.
            string functionsOID = "1.3.6.1.2.1.25.3.2.1.3";
            // GetSubUnit returns five entries, each empty by default, so the Length checks below
            // skip a function that was not found.
            subUnits = GetSubUnit(functionsOID);
            #endregion
            // An exception here leaves any index not yet copied empty, so the counters gated on it
            // are skipped.
            try
            {
                #region Atributes to each "function"
                larIndex = "1";

                if (subUnits[0] != null && subUnits[0].Length > 0)
                {
                    copyIndex = subUnits[0];
                }
                if (subUnits[1] != null && subUnits[1].Length > 0)
                {
                    faxIndex = subUnits[1];
                }
                if (subUnits[2] != null && subUnits[2].Length > 0)
                {
                    scannIndex = subUnits[2];
                }
                if (subUnits[3] != null && subUnits[3].Length > 0)
                {
                    networkFaxIndex = subUnits[3];
                }
                if (subUnits[4] != null && subUnits[4].Length > 0)
                {
                    localFaxIndex = subUnits[4];
                }
                #endregion

            }
            catch
            {
            }

            #region Level 1 Tree Counters
            // Total comes from the inherited OIDGeneral while Mono and Color come from two
            // base-row columns, so Total need not equal Mono + Color.
            Counter total6 = new Counter(CounterType.Total6);
            total6.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            total6.Mono = total6.Total;
            total6.Mono = SnmpHelper.GetResponseInt32(prefixOIDGeneral + larIndex + ".20.34", _printerDevice);
            total6.Color = SnmpHelper.GetResponseInt32(prefixOIDGeneral + larIndex + ".20.33", _printerDevice);
            Statistic.AddCounter(_printerDevice, total6);

            // Reuses the variable for a new counter. Mono sums three columns and Color two; for
            // example, reads of 100, 5, 0 and 40, 2 give Mono 105, Color 42, Total 147.
            total6 = new Counter(CounterType.Total);
            total6.Mono = SnmpHelper.GetResponseInt32(prefixOIDGeneral + larIndex + ".20.7", _printerDevice);
            total6.Mono += SnmpHelper.GetResponseInt32(prefixOIDGeneral + larIndex + ".20.73", _printerDevice);
            total6.Mono += SnmpHelper.GetResponseInt32(prefixOIDGeneral + larIndex + ".20.74", _printerDevice);
            total6.Color = SnmpHelper.GetResponseInt32(prefixOIDGeneral + larIndex + ".20.29", _printerDevice);
            total6.Color += SnmpHelper.GetResponseInt32(prefixOIDGeneral + larIndex + ".20.72", _printerDevice);
            total6.Total = total6.Mono + total6.Color;
            Statistic.AddCounter(_printerDevice, total6);

            // Copy counter exists only when a copy row was found.
            if (copyIndex.Length > 0)
            {
                total6 = new Counter(CounterType.Copy);
                total6.Mono = SnmpHelper.GetResponseInt32(prefixOIDGeneral + copyIndex + ".20.3", _printerDevice);
                total6.Color = SnmpHelper.GetResponseInt32(prefixOIDGeneral + copyIndex + ".20.25", _printerDevice);
                total6.Total = total6.Mono + total6.Color;
                Statistic.AddCounter(_printerDevice, total6);
            }

            // Mono and Color start from the copy row when it exists, then add the base-row reads.
            // For example, copy Mono 10 plus base Mono 90 gives 100. Total is read from its own
            // column, so it can differ from Mono + Color.
            total6 = new Counter(CounterType.Print);
            if (copyIndex.Length > 0)
            {
                total6.Mono = SnmpHelper.GetResponseInt32(prefixOIDGeneral + copyIndex + ".20.5", _printerDevice);
                total6.Color = SnmpHelper.GetResponseInt32(prefixOIDGeneral + copyIndex + ".20.27", _printerDevice);
            }
            total6.Mono += SnmpHelper.GetResponseInt32(prefixOIDGeneral + larIndex + ".20.9", _printerDevice);
            total6.Color += SnmpHelper.GetResponseInt32(prefixOIDGeneral + larIndex + ".20.31", _printerDevice);
            total6.Total = SnmpHelper.GetResponseInt32(prefixOIDGeneral + larIndex + ".20.39", _printerDevice); 
            Statistic.AddCounter(_printerDevice, total6);

            // Always added, with no dependence on discovered indexes.
            total6 = new Counter(CounterType.DeliveredSheetsOfDigitalCopier);
            total6.Mono = SnmpHelper.GetResponseInt32(prefixOIDGeneral + larIndex + ".20.44", _printerDevice);
            total6.Color = SnmpHelper.GetResponseInt32(prefixOIDGeneral + larIndex + ".20.43", _printerDevice);
            total6.Total = total6.Mono + total6.Color;
            Statistic.AddCounter(_printerDevice, total6);

            if (copyIndex.Length > 0)
            {
                total6 = new Counter(CounterType.DeliveredSheetsOfCopier);
                total6.Mono = SnmpHelper.GetResponseInt32(prefixOIDGeneral + copyIndex + ".20.6", _printerDevice);
                total6.Color = SnmpHelper.GetResponseInt32(prefixOIDGeneral + copyIndex + ".20.28", _printerDevice);
                total6.Total = total6.Mono + total6.Color;
                Statistic.AddCounter(_printerDevice, total6);
            }

            // Always added, read from the base row only.
            total6 = new Counter(CounterType.DeliveredSheetsOfPrinter);
            total6.Mono = SnmpHelper.GetResponseInt32(prefixOIDGeneral + larIndex + ".20.10", _printerDevice);
            total6.Color = SnmpHelper.GetResponseInt32(prefixOIDGeneral + larIndex + ".20.32", _printerDevice);
            total6.Total = total6.Mono + total6.Color;
            Statistic.AddCounter(_printerDevice, total6);

            // Added when any of the scan, fax or local-fax rows exists. It sums column reads from
            // those rows plus two reads at fixed row 104 that do not depend on discovery.
            if (scannIndex.Length > 0 || faxIndex.Length > 0 || localFaxIndex.Length > 0)
            {
                total6 = new Counter(CounterType.Scan);
                // An empty index gives a malformed OID with a doubled dot, which reads as 0 and adds nothing.
                total6.Total = SnmpHelper.GetResponseInt32(prefixOIDGeneral + faxIndex + ".20.14", _printerDevice); //server fax
                total6.Total += SnmpHelper.GetResponseInt32(prefixOIDGeneral + scannIndex + ".20.14", _printerDevice); //scan
                total6.Total += SnmpHelper.GetResponseInt32(prefixOIDGeneral + localFaxIndex + ".20.14", _printerDevice);//Local Fax
                //Impressões da FAX
                total6.Total += SnmpHelper.GetResponseInt32(prefixOIDGeneral + faxIndex + ".20.16", _printerDevice);
                total6.Total += SnmpHelper.GetResponseInt32(prefixOIDGeneral + faxIndex + ".20.17", _printerDevice);
                total6.Total += SnmpHelper.GetResponseInt32(prefixOIDGeneral + faxIndex + ".20.19", _printerDevice);
                total6.Total += SnmpHelper.GetResponseInt32(prefixOIDGeneral + "104.20.14", _printerDevice);
                total6.Total += SnmpHelper.GetResponseInt32(prefixOIDGeneral + "104.20.15", _printerDevice); 
                Statistic.AddCounter(_printerDevice, total6);
            }
            // Single-read counter, added only when scannIndex is set.
            if (scannIndex.Length > 0)
            {
                total6 = new Counter(CounterType.Fax);
                total6.Total = SnmpHelper.GetResponseInt32(prefixOIDGeneral + scannIndex + ".20.17", _printerDevice);
                Statistic.AddCounter(_printerDevice, total6);
            }

            if (scannIndex.Length > 0 || faxIndex.Length > 0)
            {
                // Sums the fax and scan rows plus fixed rows 138, 139 and 104.
                total6 = new Counter(CounterType.PagesPerSheet);
                total6.Total = SnmpHelper.GetResponseInt32(prefixOIDGeneral + faxIndex + ".20.13", _printerDevice); //server fax
                total6.Total += SnmpHelper.GetResponseInt32(prefixOIDGeneral + scannIndex + ".20.13", _printerDevice);
                total6.Total += SnmpHelper.GetResponseInt32(prefixOIDGeneral + "138.20.13", _printerDevice);
                total6.Total += SnmpHelper.GetResponseInt32(prefixOIDGeneral + "139.20.13", _printerDevice);
                total6.Total += SnmpHelper.GetResponseInt32(prefixOIDGeneral + "104.20.13", _printerDevice);

                Statistic.AddCounter(_printerDevice, total6);
            }
            //Podem registrar na rede
            if (networkFaxIndex.Length > 0)
            {
                // This counter and FaxErrorCounter share the network-fax gate; here the total is
                // columns .20.11 and .20.21 added together.
                total6 = new Counter(CounterType.FromNetworkFaxes);
                total6.Total = SnmpHelper.GetResponseInt32(prefixOIDGeneral + networkFaxIndex + ".20.11", _printerDevice);
                total6.Total += SnmpHelper.GetResponseInt32(prefixOIDGeneral + networkFaxIndex + ".20.21", _printerDevice);
                Statistic.AddCounter(_printerDevice, total6);
                //Packet arrival count, of network fax, know as fax erro counter.
                total6 = new Counter(CounterType.FaxErrorCounter);
                total6.Total = SnmpHelper.GetResponseInt32(prefixOIDGeneral + networkFaxIndex + ".20.66", _printerDevice);
                Statistic.AddCounter(_printerDevice, total6);
            }
            #endregion

            #region Level 2 Tree Counters

            List<Counter> list = new List<Counter>();

         
            // The model name is lowercased and only the first matching branch runs; a model
            // matching none of them gets no level-2 counters.
            if (this._printerDevice.Model.ToLower().Contains("colorqube 8900") || this._printerDevice.Model.ToLower().Contains("colorqube 9201") || this._printerDevice.Model.ToLower().Contains("colorqube 9203"))
            {
                list = this.GetColorLevelListCounters(ColorLevelType.colorqube8900Type);
                // The list is kept only if it is non-empty and its first counter's Total is above
                // zero; otherwise nothing is appended.
                if (list.Count > 0 && list[0].Total > 0)
                {
                   
                    _printerDevice.CountersList.AddRange(list);
                    return;
                }
                
            }
            else if (this._printerDevice.Model.ToLower().Contains("colorqube 8570dn"))
            {
                list = this.GetColorLevelListCounters(ColorLevelType.colorqube8570Type);
                if (list.Count > 0 && list[0].Total > 0)
                {
                    
                    _printerDevice.CountersList.AddRange(list);
                    return;
                }

               
            }
            else if (this._printerDevice.Model.ToLower().Contains("phaser 8860"))
            {
                list = this.GetColorLevelListCounters(ColorLevelType.phaser8860Type);
                if (list.Count > 0 && list[0].Total > 0)
                {
                    _printerDevice.CountersList.AddRange(list);
                    return;
                }
            }
            else if (this._printerDevice.Model.ToLower().Contains("phaser 8560"))
            {
                // Phaser 8560 uses the phaserNormalType value, which the factory sends to its
                // default branch.
                list = this.GetColorLevelListCounters(ColorLevelType.phaserNormalType);
                if (list.Count > 0 && list[0].Total > 0)
                {
                    _printerDevice.CountersList.AddRange(list);
                }
            }
            #endregion
        }
        #endregion

        /// <summary>
        /// Builds a Phaser 5550DN handler around the same device object and lets it fill that
        /// device's supplies.
        /// </summary>
        public override void LoadSuppliesList()
        {
            new XeroxPhaser5550DN(_printerDevice).LoadSuppliesList();

        }
        #endregion
        #region Specific Method of Xerox 7435

        /// <summary>
        /// Walks the table column that starts at hrDesc with GetNextResponse, reads each row's
        /// description, then returns row indexes as strings chosen by keyword.
        /// </summary>
        private string[] GetSubUnit(string hrDesc)
        {
            string hrDescRef = hrDesc;
            string retVal = string.Empty;
            string[] hrDeviceIndex = new string[5] { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };
            int hrDeviceIndexInt = 0;

            // Row index to description text, filled during the walk and classified afterwards.
            Dictionary<int, string> lstIndexDesc = new Dictionary<int, string>();
            do
            {
                try
                {
                    // GetNextResponse advances hrDesc by reference to the next OID in the walk.
                    SnmpHelper.GetNextResponse(ref hrDesc, _printerDevice);
                    // Stops once the returned OID no longer contains the parent of the starting
                    // OID, i.e. the walk has left the table.
                    if (hrDesc.IndexOf(hrDescRef.Substring(0, hrDescRef.LastIndexOf("."))) == -1)
                    {
                        break;
                    }
                    // Keeps only the text after the last dot. For "1.3.6.1.2.1.25.3.2.1.3.5",
                    // removing everything before that dot leaves ".5", and Remove(0, 1) gives 5. A
                    // non-numeric tail throws and ends the walk.
                    hrDeviceIndexInt = Convert.ToInt32(hrDesc.Replace(hrDesc.Substring(0, hrDesc.LastIndexOf(".")), "").Remove(0, 1));
                }
                catch
                {
                    break;
                }

                try
                {
                    // Row 0 is not read, so retVal keeps its previous value for it.
                    if (hrDeviceIndexInt != 0)
                    {
                        retVal = SnmpHelper.GetResponse("." + hrDesc, _printerDevice).ToString();
                    }
                }
                catch
                {
                    // A failed read sets hrDesc to null so this row is not recorded.
                    hrDesc = null;
                }
                try
                {
                    if (hrDesc != null)
                    {
                        // Dictionary.Add throws on a duplicate key, so a repeated row index ends
                        // the walk through the catch below.
                        lstIndexDesc.Add(hrDeviceIndexInt, retVal); //adiciona no array
                    }
                }
                catch
                {
                    break;
                }
            }
            while (true);

            // The tests are case-insensitive substring checks, and the first matching branch wins
            // for each row. If several rows match the same test, the one enumerated last sets the
            // slot.
            foreach (KeyValuePair<int, string> kvp in lstIndexDesc)
            {
                if (kvp.Value.ToLower().IndexOf("copy") > -1)
                {
                    hrDeviceIndex[0] = kvp.Key.ToString();
                }
                else if (kvp.Value.ToLower().IndexOf("scann") > -1)
                {
                    hrDeviceIndex[3] = kvp.Key.ToString();
                }
                else if (kvp.Value.ToLower().IndexOf("fax") > -1 && kvp.Value.ToLower().IndexOf("internet") == -1)
                {
                    hrDeviceIndex[1] = kvp.Key.ToString();
                }
                else if (kvp.Value.ToLower().IndexOf("fax") > -1 && kvp.Value.ToLower().IndexOf("internet") > -1)
                {
                    hrDeviceIndex[2] = kvp.Key.ToString();
                }
                else if (kvp.Value.ToLower().IndexOf("fax") > -1)
                {
                    hrDeviceIndex[4] = kvp.Key.ToString();
                }

            }
            return hrDeviceIndex;
        }

        /// <summary>
        /// Selects which color-level behavior GetColorLevelListCounters builds.
        /// </summary>
        enum ColorLevelType
        {
            colorqube8900Type = 1,
            colorqube8570Type = 2,
            phaser8860Type = 3,
            phaserNormalType = 4
        }
        /// <summary>
        /// Factory that picks an IColorLevelBehavior for the type, all on the same device, and
        /// returns that behavior's counter list unchanged.
        /// </summary>
        private List<Counter> GetColorLevelListCounters(ColorLevelType type)
        {
            IColorLevelBehavior behavior = null;
            switch(type)
            {
                case ColorLevelType.colorqube8570Type:
                    behavior = new XeroxColorqube8570dn(this._printerDevice);
                    break;
    
                case ColorLevelType.colorqube8900Type:
                    behavior = new XeroxColorQube8900S(_printerDevice);
                    break;
                case ColorLevelType.phaser8860Type:
                    behavior = new XeroxPhaser8860(_printerDevice);
                    break;
                // Catches phaserNormalType and any other value.
                default:
                    behavior = new XeroxPhaser8560DN(_printerDevice);
                    break;
            }
            return behavior.GetColorLevelListCounters();

        }
        #endregion
    }
}
