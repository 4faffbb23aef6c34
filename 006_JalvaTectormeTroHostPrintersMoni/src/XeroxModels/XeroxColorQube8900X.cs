/*
 * Collects firmware, supply and page-counter data for this model over SNMP. Firmware is eleven
 * software values joined with "¬". Supplies filled by the base loader are renamed through a
 * per-colour SNMP lookup and tagged with a colorant. Counter loading first calls GetSubUnit, which
 * walks the device-description table and sorts row indexes by keyword into slots; those indexes
 * become a middle arc of the counter OIDs, so some counters depend on which units were found. Each
 * counter goes to Statistic.AddCounter as soon as it is built.
 */
using System;
using System.Collections.Generic;

using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    public class XeroxColorQube8900X : XeroxStatistics
    {
        /// <summary>
        /// Every SNMP call below reads the device stored in the inherited _printerDevice field.
        /// </summary>
        public XeroxColorQube8900X(PrinterDevice pd)
        {
            this._printerDevice = pd;
        }

        public override string GetFirmwareVersion()
        {
            // In each of the eleven values every ";" is turned into ":" before joining, so "¬" is
            // the only separator between entries; entries follow the order of the listed OID
            // suffixes, not numeric order.
            return SnmpHelper.GetResponse(".1.3.6.1.2.1.25.6.3.1.2.2", this._printerDevice).ToString().Replace(";", ":") + "¬" +
                   SnmpHelper.GetResponse(".1.3.6.1.2.1.25.6.3.1.2.6", this._printerDevice).ToString().Replace(";", ":") + "¬" +
                   SnmpHelper.GetResponse(".1.3.6.1.2.1.25.6.3.1.2.13", this._printerDevice).ToString().Replace(";", ":") + "¬" +
                   SnmpHelper.GetResponse(".1.3.6.1.2.1.25.6.3.1.2.10", this._printerDevice).ToString().Replace(";", ":") + "¬" +
                   SnmpHelper.GetResponse(".1.3.6.1.2.1.25.6.3.1.2.11", this._printerDevice).ToString().Replace(";", ":") + "¬" +
                   SnmpHelper.GetResponse(".1.3.6.1.2.1.25.6.3.1.2.4", this._printerDevice).ToString().Replace(";", ":") + "¬" +
                   SnmpHelper.GetResponse(".1.3.6.1.2.1.25.6.3.1.2.9", this._printerDevice).ToString().Replace(";", ":") + "¬" +
                   SnmpHelper.GetResponse(".1.3.6.1.2.1.25.6.3.1.2.12", this._printerDevice).ToString().Replace(";", ":") + "¬" +
                   SnmpHelper.GetResponse(".1.3.6.1.2.1.25.6.3.1.2.8", this._printerDevice).ToString().Replace(";", ":") + "¬" +
                   SnmpHelper.GetResponse(".1.3.6.1.2.1.25.6.3.1.2.5", this._printerDevice).ToString().Replace(";", ":") + "¬" +
                   SnmpHelper.GetResponse(".1.3.6.1.2.1.25.6.3.1.2.3", this._printerDevice).ToString().Replace(";", ":");
        }

        public override void LoadSuppliesList()
        {
            // SuppliesList is filled by the base first; the loop only rewrites entries that the
            // base loader created.
            base.LoadSuppliesList();
            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                //Descrição - está apontando para o número de série
                if (supply.Description.ToLower().Contains("black"))
                {
                    // The description is replaced with the value read for this colour's supply
                    // entry; the keyword match is case-insensitive through ToLower.
                    supply.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.1", this._printerDevice).ToString();
                    supply.ColorantValue = "Black";
                }
                // These checks are not else-linked, and each one reads Description after any
                // earlier rewrite, so a fetched value that contains a later keyword such as "cyan"
                // is rewritten again by that branch.
                if (supply.Description.ToLower().Contains("cyan"))
                {
                    supply.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.2", this._printerDevice).ToString();
                    supply.ColorantValue = "Cyan";
                }
                if (supply.Description.ToLower().Contains("magenta"))
                {
                    supply.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.3", this._printerDevice).ToString();
                    supply.ColorantValue = "Magenta";
                }
                if (supply.Description.ToLower().Contains("yellow"))
                {
                    supply.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.4", this._printerDevice).ToString();
                    supply.ColorantValue = "Yellow";
                }
                if (supply.Description.ToLower().Contains("wastetray"))
                {
                    supply.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.5", this._printerDevice).ToString();
                    // Waste tray and cleaning supplies get the colorant marker "NoApply" instead
                    // of a colour name.
                    supply.ColorantValue = "NoApply";
                }
                if (supply.Description.ToLower().Contains("cleaning"))
                {
                    supply.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.6", this._printerDevice).ToString();
                    supply.ColorantValue = "NoApply";
                }
            }
        }

        public override void LoadCountersList()
        {
            // Replaced by GetSubUnit's five-slot array: 0 copy, 1 fax, 2 fax mentioning internet,
            // 3 scanner, 4 other fax.
            string[] subUnits = new String[6];
            // Unit "1" is used for several counters whatever the walk finds.
            string ADMEUnit = "1";
            string copySubUnit = string.Empty;
            string faxSubUnit = string.Empty;
            string scrSubUnit = string.Empty;
            string finishSubUnit = string.Empty;
            // The parent of this column bounds the GETNEXT walk in GetSubUnit.
            string oidDeviceDescription = "1.3.6.1.2.1.25.3.2.1.3";

            subUnits = GetSubUnit(oidDeviceDescription);
            // Any exception here leaves the remaining unit strings empty, which disables their
            // conditional counters below.
            try
            {
                ADMEUnit = "1";
                // Copy and slot 3 also reject "0", the slot default when no description matched.
                // Fax and slot 2 only need a non-empty string, so with defaults they become "0".
                if (subUnits[0] != null &&
                subUnits[0].Length > 0 && subUnits[0] != "0")
                {
                    copySubUnit = subUnits[0];
                }
                if (subUnits[1] != null &&
                subUnits[1].Length > 0)
                {
                    faxSubUnit = subUnits[1];
                }
                if (subUnits[2] != null &&
                subUnits[2].Length > 0)
                {
                    // scrSubUnit takes slot 2, the row whose description has both "fax" and
                    // "internet".
                    scrSubUnit = subUnits[2];
                }
                if (subUnits[3] != null &&
                subUnits[3].Length > 0 && subUnits[3] != "0")
                {
                    // finishSubUnit takes slot 3, the row matched by "scann".
                    finishSubUnit = subUnits[3];
                }
            }
            catch
            {
            }

            Counter c = new Counter(CounterType.MeterTotal);
            // OIDGeneral comes from the base class; only Total is set here.
            c.Total = SnmpHelper.GetResponseInt32(OIDGeneral, this._printerDevice);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.MeterHardCopy);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.8", this._printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.30", this._printerDevice);
            // Total is the sum of both reads, e.g. Mono 1200 and Color 800 give 2000.
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.MeterCopy);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.11.20.4", this._printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.11.20.26", this._printerDevice);
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(this._printerDevice, c);

            // Copy 
            c = new Counter(CounterType.A3HardCopy);
            if (copySubUnit.Length > 0)
            {
                // The copy unit forms the middle arc; with unit "5" the mono OID is
                // .1.3.6.1.4.1.253.8.53.13.2.1.6.5.20.5.
                c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + copySubUnit + ".20.5", this._printerDevice);
                c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + copySubUnit + ".20.27", this._printerDevice);
            }
            // Unit 1 readings are added with +=. With a copy unit, e.g. mono 300 from it and 120
            // from unit 1, Mono is 420. Without one, unit 1 adds onto the counter's initial
            // values.
            c.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + ADMEUnit + ".20.9", this._printerDevice);
            c.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + ADMEUnit + ".20.31", this._printerDevice);
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(this._printerDevice, c);

            // ADME 
            c = new Counter(CounterType.ColorIIcolorMeterA3HardCopy);
            // Read from unit 1 only, with no copy-unit contribution.
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + ADMEUnit + ".20.44", this._printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + ADMEUnit + ".20.43", this._printerDevice);
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(this._printerDevice, c);

            if (copySubUnit.Length > 0)
            {
                // Created only when a copy unit was found.
                c = new Counter(CounterType.ColorIIcolorMeterA4HardCopy);
                c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + copySubUnit + ".20.6", this._printerDevice);
                c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + copySubUnit + ".20.28", this._printerDevice);
                c.Total = c.Mono + c.Color;
                Statistic.AddCounter(this._printerDevice, c);
            }

            c = new Counter(CounterType.A4HardCopy);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + ADMEUnit + ".20.10", this._printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + ADMEUnit + ".20.32", this._printerDevice);
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.MeterPrint);
            // Read from the fixed arc 12, not from a discovered unit.
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.12.20.19", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, c);

            // Runs whenever scrSubUnit is non-empty, and that includes the default "0".
            if (scrSubUnit.Length > 0)
            {
                c = new Counter(CounterType.ScanningMeter);
                c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + scrSubUnit + ".20.17", this._printerDevice);
                Statistic.AddCounter(this._printerDevice, c);
            }

            if (faxSubUnit.Length > 0 || scrSubUnit.Length > 0)
            {
                // Total sums five readings: the fax unit, the slot-2 unit and the fixed arcs 138,
                // 139 and 104. If only one of fax or slot 2 is set, the other gives an OID with an
                // empty arc, e.g. ".6..20.13".
                c = new Counter(CounterType.MeterFaxOut);
                c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + faxSubUnit + ".20.13", this._printerDevice);
                c.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + scrSubUnit + ".20.13", this._printerDevice);
                c.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.138.20.13", this._printerDevice);
                c.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.139.20.13", this._printerDevice);
                c.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.104.20.13", this._printerDevice);
                Statistic.AddCounter(this._printerDevice, c);
            }

            // Both counters here use the slot-3 unit; the finishing total sums its .11, .12 and
            // .21 readings.
            if (finishSubUnit.Length > 0)
            {
                c = new Counter(CounterType.MeterExternalFinishing);
                c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + finishSubUnit + ".20.11", this._printerDevice);
                c.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + finishSubUnit + ".20.12", this._printerDevice);
                c.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + finishSubUnit + ".20.21", this._printerDevice);
                Statistic.AddCounter(this._printerDevice, c);

                c = new Counter(CounterType.ScanningMeterSubUnitC);
                c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + finishSubUnit + ".20.66", this._printerDevice);
                Statistic.AddCounter(this._printerDevice, c);
            }

            // The three colour counters read unit 1 directly and are always added.
            c = new Counter(CounterType.ColorFullFaceUp);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.80", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.ColorSingleFaceUp);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.81", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.ColorMonoPageRT);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.82", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, c);
        }
               
        /// <summary>
        /// Walks SNMP GETNEXT from hrDesc while the OIDs stay under the start OID's parent prefix,
        /// records each row index with its text, and then classifies the texts by keyword into a
        /// five-slot array whose slots default to "0".
        /// </summary>
        private string[] GetSubUnit(string hrDesc)
        {
            string desc = hrDesc;
            string deviceType = string.Empty;
            string[] subUnitsID = new string[] { "0", "0", "0", "0", "0" };
            int hrDeviceIndex = 0;
            Dictionary<int, string> listaDescricoes = new Dictionary<int, string>();

            while (true)
            {
                try
                {
                    // GetNextResponse moves hrDesc, passed by reference, on to the next OID the
                    // device returns.
                    SnmpHelper.GetNextResponse(ref hrDesc, this._printerDevice);
                    // The walk stops when the returned OID no longer contains the start's parent,
                    // e.g. "1.3.6.1.2.1.25.3.2.1" for the column used above; any exception also
                    // ends it.
                    if (hrDesc.IndexOf(desc.Substring(0, desc.LastIndexOf("."))) == -1)
                    {
                        break;
                    }
                    // The last arc becomes the index. For "1.3.6.1.2.1.25.3.2.1.3.5", removing the
                    // text up to the last dot leaves ".5", and dropping the dot gives 5.
                    hrDeviceIndex = Convert.ToInt32(hrDesc.Replace(hrDesc.Substring(0, hrDesc.LastIndexOf(".")), "").Remove(0, 1));
                }
                catch
                {
                    break;
                }
                try
                {
                    // An index of 0 skips the fetch, so deviceType keeps the previous row's text
                    // and is stored under key 0.
                    if (hrDeviceIndex != 0)
                    {
                        // The OID from the walk has no leading dot, while GetResponse is always
                        // called with one here, so a dot is added.
                        deviceType = SnmpHelper.GetResponse("." + hrDesc, this._printerDevice).ToString();
                    }
                }
                catch { hrDesc = null; }
                try
                {
                    // A failed fetch sets hrDesc to null, so that row is not stored.
                    if (hrDesc != null)
                    {
                        // Dictionary.Add throws on a repeated index; the catch below then ends the
                        // walk.
                        listaDescricoes.Add(hrDeviceIndex, deviceType);
                    }
                }
                catch
                {
                    break;
                }
            }

            foreach (KeyValuePair<int, string> subUnit in listaDescricoes)
            {
                // The checks run in order and the first match wins for each row, so a text with
                // both "copy" and "fax" counts as copy. When several rows match one slot, the last
                // row enumerated sets it.
                if (subUnit.Value.ToLower().IndexOf("copy") > -1)
                {
                    subUnitsID[0] = subUnit.Key.ToString();
                }
                else
                    if (subUnit.Value.ToLower().IndexOf("scann") > -1)
                    {
                        subUnitsID[3] = subUnit.Key.ToString();
                    }
                    else
                        if (subUnit.Value.ToLower().IndexOf("fax") > -1 && subUnit.Value.ToLower().IndexOf("internet") == -1)
                        {
                            // Fax without "internet" goes to slot 1, and fax with "internet" goes
                            // to slot 2.
                            subUnitsID[1] = subUnit.Key.ToString();
                        }
                        else
                            if (subUnit.Value.ToLower().IndexOf("fax") > -1 && subUnit.Value.ToLower().IndexOf("internet") > -1)
                            {
                                subUnitsID[2] = subUnit.Key.ToString();
                            }
                            else
                                if (subUnit.Value.ToLower().IndexOf("fax") > -1)
                                {
                                    subUnitsID[4] = subUnit.Key.ToString();
                                }
            }

            return subUnitsID;
        }
    }
}
