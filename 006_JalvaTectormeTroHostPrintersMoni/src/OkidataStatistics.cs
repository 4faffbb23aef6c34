/*
 * Chooses and drives a statistics reader for one family of networked printers over SNMP, filling
 * in the PrinterDevice it is given. GetOkidataInstance reads the device's model name and re-reads
 * it for three bare names. It then maps the lower-cased name to a model-specific subclass, with a
 * default class for anything unmatched. The overrides below read from and write to _printerDevice
 * through SnmpHelper. LoadCountersList reads page counters, using LoadOidList to find each tray's
 * table index, and derives three impression totals from local sums. LoadSuppliesList builds the
 * supply list in passes that rely on list position matching the SNMP index, and the remaining
 * overrides set firmware, serial number and the duplex, fax, scan and copier flags.
 */
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.OkidataModels;
using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers
{
    /// <summary>
    /// Abstract, so it is never created directly; GetOkidataInstance returns one of its model
    /// subclasses, which inherit the readings below.
    /// </summary>
    public abstract class OkidataStatistics : Statistic
    {
        #region Constructor
        protected OkidataStatistics()
        {
        }

        /// <summary>
        /// Loads the model name into printerDevice.Model and picks the subclass by an exact match
        /// on the lower-cased name. The device object is changed as a side effect, since Model may
        /// be overwritten by a fresh SNMP read before the switch. Model must be non-null once
        /// LoadModelName returns, because ToLower is called on it.
        /// </summary>
        internal static OkidataStatistics GetOkidataInstance(PrinterDevice printerDevice)
        {
            // Passed by ref, so LoadModelName can replace the printerDevice reference as well as
            // set its Model; every step after this uses whatever it leaves.
            LoadModelName(ref printerDevice);

            // The bare names cx3535, es7170 and es7470 have no case of their own in the switch, so
            // the model is re-read from OIDModel and the switch sees that reading instead.
            // Example: a re-read of "CX3535 MFP" lower-cases to "cx3535 mfp" and selects CX3535,
            // while a re-read that is still "cx3535" falls to the default class.
            if (printerDevice.Model.ToLower() == "cx3535")
            {
                printerDevice.Model = SnmpHelper.GetResponse(OIDModel, printerDevice).ToString();
            }

            if (printerDevice.Model.ToLower() == "es7170")
            {
                printerDevice.Model = SnmpHelper.GetResponse(OIDModel, printerDevice).ToString();
            }

            if (printerDevice.Model.ToLower() == "es7470")
            {
                printerDevice.Model = SnmpHelper.GetResponse(OIDModel, printerDevice).ToString();
            }

            OkidataStatistics printerStatistics;

            // Matching is exact after lower-casing, so a name with extra spaces or an unlisted
            // suffix lands in the default. Several names share one class; for example, "b410" and
            // "b440" both give Z016.
            switch (printerDevice.Model.ToLower())
            {
                case "es8460":
                case "es8461":
                case "es8451":
                    printerStatistics = new Z015(printerDevice);
                    break;
                case "b420":
                    printerStatistics = new b420(printerDevice);
                    break;
                case "b410":
                case "b440":
                    printerStatistics = new Z016(printerDevice);
                    break;
                case "b431":
                    printerStatistics = new b431(printerDevice);
                    break;
                case "b430":
                    printerStatistics = new b430(printerDevice);
                    break;
                case "c7400":
                case "c7200":
                case "c9400":
                case "c9200":
                case "ml 1032ps":
                case "ml1032ps":
                case "c7500":
                case "c7550":
                case "c7300":
                case "c7363":
                case "c9500":
                case "c9300":
                case "b4300":
                case "b4200":
                    printerStatistics = new Z001(printerDevice);
                    break;

                case "es4140":
                case "es9410":
                case "c9655":
                case "c810":
                case "c330":
                case "c310":
                case "b840":
                case "mb470":
                case "mc561":
                case "b720n":
                case "c9800":
                    printerStatistics = new Z013(printerDevice);
                    break;
                case "c610":
                case "c530":
                case "es6405":
                    printerStatistics = new C610(printerDevice);
                    break;
                case "c711":
                    printerStatistics = new OkidataC711(printerDevice);
                    break;
                case "mb491":
                    printerStatistics = new mb491(printerDevice);
                    break;
                case "c911":
                    printerStatistics = new c911(printerDevice);
                    break;
                case "c5100":
                case "c5300":
                case "c5200":
                case "c5150":
                case "c3200":
                case "c5510":
                case "c5250":
                case "c3100":
                case "c5400":
                case "c5540":
                case "c5450":
                case "c5600":
                    printerStatistics = new Z005(printerDevice);
                    break;
                case "mb780":
                    printerStatistics = new OKIMB780(printerDevice);
                    break;
                case "mb480":
                    printerStatistics = new mb480(printerDevice);
                    break;
                case "c5950":
                    printerStatistics = new Z002(printerDevice);
                    break;
                case "es5460":
                    printerStatistics = new Es5460(printerDevice);
                    break;
                case "b4350":
                case "b4250":
                    printerStatistics = new b4350(printerDevice);
                    break;
                case "cx3535 mfp":
                    printerStatistics = new CX3535(printerDevice);
                    break;
                case "data corp b6200":
                case "data corp b6300":
                    printerStatistics = new b6200(printerDevice);
                    break;
                case "b4600":
                    printerStatistics = new b4350(printerDevice);
                    break;
                case "es5461":
                case "es5451":
                    printerStatistics = new Es2032(printerDevice);
                    break;
                case "b930":
                    printerStatistics = new b930(printerDevice);
                    break;
                case "es2032":
                    printerStatistics = new Es5460(printerDevice);
                    break;
                case "es6150":
                    printerStatistics = new Es6150(printerDevice);
                    break;
                case "b730n":
                    printerStatistics = new b730n(printerDevice);
                    break;
                case "mc860":
                    printerStatistics = new OkidataMC860(printerDevice);
                    break;
                case "c710":
                    printerStatistics = new c710(printerDevice);
                    break;
                case "c831":
                    printerStatistics = new c831(printerDevice);
                    break;
                case "c830":
                    printerStatistics = new c830(printerDevice);
                    break;
                case "mps5501b":
                    printerStatistics = new MPS5501b(printerDevice);
                    break;
                case "c6150":
                case "c6100":
                case "mc560":
                    printerStatistics = new c6150(printerDevice);
                    break;
                case "mps5502mb":
                    printerStatistics = new MPS5502mb(printerDevice);
                    break;
                case "c910":
                    printerStatistics = new C910(printerDevice);
                    break;
                case "b6500":
                    printerStatistics = new b6500(printerDevice);
                    break;
                case "mc362":
                case "mc361":
                    printerStatistics = new MC362(printerDevice);
                    break;
                case "mc780":
                    printerStatistics = new MC780(printerDevice);
                    break;
                case "es8473":
                    printerStatistics = new ES8473(printerDevice);
                    break;
                case "c9650":
                    printerStatistics = new c9650(printerDevice);
                    break;
                case "es5112":
                    printerStatistics = new ES5112(printerDevice);
                    break;
                case "c941":
                    printerStatistics = new C941(printerDevice);
                    break;
                case "es4172lp":
                    printerStatistics = new ES4172LP(printerDevice);
                    break;
                case "es5162":
                    printerStatistics = new ES5162(printerDevice);
                    break;
                case "es7170 mfp":
                    printerStatistics = new ES7170MFP(printerDevice);
                    break;
                case "mc760":
                    printerStatistics = new MC760(printerDevice);
                    break;
                case "es7411":
                    printerStatistics = new ES7411(printerDevice);
                    break;
                case "es9541":
                    printerStatistics = new ES9541(printerDevice);
                    break;
                case "pro9542":
                    printerStatistics = new Pro9542(printerDevice);
                    break;
                case "pro9541":
                    printerStatistics = new Pro9541(printerDevice);
                    break;
                case "es6405ps":
                    printerStatistics = new ES6405PS(printerDevice);
                    break;
                case "c711wt":
                    printerStatistics = new C711WT(printerDevice);
                    break;
                case "c931":
                    printerStatistics = new C931(printerDevice);
                    break;
                case "es5162lp":
                    printerStatistics = new ES5162LP(printerDevice);
                    break;
                case "es7470 mfp":
                    printerStatistics = new ES7470MFP(printerDevice);
                    break;
                // Any unmatched name, including an empty one, still gets a reader, so the factory
                // never returns null.
                default:
                    printerStatistics = new OkidataDefaultModel(printerDevice);
                    break;
            }
            
            return printerStatistics;
            
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// A single vendor read, returned as the text of the reply.
        /// </summary>
        public override string GetFirmwareVersion()
        {
            return SnmpHelper.GetResponse(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.56.0", _printerDevice).ToString();
        }

        /// <summary>
        /// Reads each counter type and hands it to AddCounter, building running sums from the
        /// copier and scanner readings along the way. Those sums become the three derived counters
        /// at the end, so every read must come before them.
        /// </summary>
        public override void LoadCountersList()
        {
            int countMono = 0;
            int countColor = 0;

            int impressionsMono = 0;

            int scansMono = 0;
            int scansColor = 0;

            // Total comes from the general OID. Mono is first set equal to Total and then replaced
            // by its own reading, while Total is left as read. For example, general 1000, colour
            // 300 and mono 650 leave Total at 1000, not 950.
            Counter counter = new Counter(CounterType.Printer_Page_Count);

            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            counter.Mono = counter.Total;

            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.140.0", _printerDevice);
            // Negative replies are clamped to 0 so they cannot pull down this counter or the
            // running sums built from these values.
            if (counter.Color < 0)
                counter.Color = 0;

            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.130.0", _printerDevice);
            if (counter.Mono < 0)
                counter.Mono = 0;

            AddCounter(_printerDevice, counter);

            // A new Counter is made for each type because the previous object has already been
            // handed to AddCounter.
            counter = new Counter(CounterType.Copier_Page_Count);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.14.1", _printerDevice);
            if (counter.Color < 0)
                counter.Color = 0;
            // countColor is 2 x the first copier colour value plus the copier black-and-white
            // colour value; e.g. 10 and 5 give 25. countMono is built the same way from the two
            // mono values.
            countColor = counter.Color * 2;

            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.16.1", _printerDevice);
            if (counter.Mono < 0)
                counter.Mono = 0;
            countMono = counter.Mono * 2;

            // Each copier counter's Total is the sum of its two clamped parts, unlike the printer
            // counter above.
            counter.Total = counter.Mono + counter.Color;
            AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.Copier_BW_Page_Count);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.15.1", _printerDevice);
            if (counter.Color < 0)
                counter.Color = 0;
            countColor += counter.Color;

            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.17.1", _printerDevice);
            if (counter.Mono < 0)
                counter.Mono = 0;
            countMono += counter.Mono;

            counter.Total = counter.Mono + counter.Color;
            AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.Copier_Color_Page_Count);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.18.1", _printerDevice);
            if (counter.Color < 0)
                counter.Color = 0;
            // scansColor and scansMono follow the same pattern as the copier sums: twice this
            // counter plus the next one. For example, colour 7 here and 3 in the next counter give
            // scansColor 17. They end up in Printer_Impression_Count.
            scansColor = counter.Color * 2;

            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.20.1", _printerDevice);
            if (counter.Mono < 0)
                counter.Mono = 0;
            scansMono = counter.Mono * 2;

            counter.Total = counter.Mono + counter.Color;
            AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Copier_Color_Impression_Count);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.19.1", _printerDevice);
            if (counter.Color < 0)
                counter.Color = 0;
            scansColor += counter.Color;

            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.21.1", _printerDevice);
            if (counter.Mono < 0)
                counter.Mono = 0;
            scansMono += counter.Mono;

            counter.Total = counter.Mono + counter.Color;
            AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Scanner_Page_Count);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.23.1", _printerDevice);
            if (counter.Total < 0)
                counter.Total = 0;
            // impressionsMono starts with the clamped total here and adds twice the next counter's
            // total. For example, 40 and 15 give 70, which becomes Scanner_Impression_Count.
            impressionsMono = counter.Total;
            counter.Mono = counter.Total;

            AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Scanner_Single_Page_Count);
            // Unlike the readings above, this total is taken without clamping, so its raw value
            // also goes into impressionsMono.
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.22.1", _printerDevice);
            counter.Mono = counter.Total;
            impressionsMono += counter.Total * 2;

            AddCounter(_printerDevice, counter);
            

            counter = new Counter(CounterType.Fax_Page_Count);
            // Only Total is set for the fax counter, and it is taken as read.
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.4.2.1.3.10.0", _printerDevice);

            AddCounter(_printerDevice, counter);

            // Maps tray names to table indexes. Each known name appends its index to the same base
            // OID to address that tray's counter.
            var oidList = LoadOidList(_printerDevice);

            foreach (var oid in oidList)
            {
                // Keys are upper-cased, so tray names match regardless of case. Unlisted names are
                // skipped, and each tray yields at most one counter because dictionary keys are
                // unique. Tray totals are taken as read.
                switch (oid.Key.ToUpper())
                {
                    case "TRAY1":
                        counter = new Counter(CounterType.Tray_1_Page_Count);
                        counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.100.2.1.1.7." + oid.Value.ToString(), _printerDevice);
                        AddCounter(_printerDevice, counter);
                        break;
                    case "TRAY2":
                        counter = new Counter(CounterType.Tray_2_Page_Count);
                        counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.100.2.1.1.7." + oid.Value.ToString(), _printerDevice);
                        AddCounter(_printerDevice, counter);
                        break;
                    case "TRAY3":
                        counter = new Counter(CounterType.Tray_3_Page_Count);
                        counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.100.2.1.1.7." + oid.Value.ToString(), _printerDevice);
                        AddCounter(_printerDevice, counter);
                        break;
                    case "TRAY4":
                        counter = new Counter(CounterType.Tray_4_Page_Count);
                        counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.100.2.1.1.7." + oid.Value.ToString(), _printerDevice);
                        AddCounter(_printerDevice, counter);
                        break;
                    case "TRAY5":
                        counter = new Counter(CounterType.Tray_5_Page_Count);
                        counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.100.2.1.1.7." + oid.Value.ToString(), _printerDevice);
                        AddCounter(_printerDevice, counter);
                        break;
                    case "MPTRAY":
                        counter = new Counter(CounterType.Bypass_Manual_Tray_Page_Count);
                        counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.100.2.1.1.7." + oid.Value.ToString(), _printerDevice);
                        AddCounter(_printerDevice, counter);
                        break;
                    case "ENVELOPEFEEDER":
                        counter = new Counter(CounterType.Envelop_Feeder_Page_Count);
                        counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.100.2.1.1.7." + oid.Value.ToString(), _printerDevice);
                        AddCounter(_printerDevice, counter);
                        break;
                    default:
                        break;
                }
            }

            //Totalizando impressões
            counter = new Counter(CounterType.Printer_Impression_Count);
            // Filled from the scans sums rather than a fresh read: per colour, twice
            // Copier_Color_Page_Count plus Copier_Color_Impression_Count.
            counter.Color = scansColor;
            counter.Mono = scansMono;

            counter.Total = counter.Mono + counter.Color;
            AddCounter(_printerDevice, counter);

            //Totalizando cópias
            counter = new Counter(CounterType.Copier_Impression_Count);
            // Built from countColor and countMono, which are twice Copier_Page_Count plus
            // Copier_BW_Page_Count for each colour.
            counter.Color = countColor;
            counter.Mono = countMono;
            counter.Total = counter.Color + counter.Mono;
            AddCounter(_printerDevice, counter);

            //Totalizando digitalizações
            counter = new Counter(CounterType.Scanner_Impression_Count);
            // Mono-only total taken from impressionsMono.
            counter.Total = impressionsMono;
            counter.Mono = counter.Total;
            AddCounter(_printerDevice, counter);

        }

        /// <summary>
        /// Walks the tray name column with repeated get-next requests and returns a map from tray
        /// name to table index. GetNextResponse must advance oid through its ref argument: the loop
        /// test reads oid, so without that advance the walk would not leave the column.
        /// </summary>
        private Dictionary<string, int> LoadOidList(PrinterDevice printerDevice)
        {
            Dictionary<string, int> oidList = new Dictionary<string, int>();

            string oid = ".1.3.6.1.4.1.2001.1.1.1.1.100.2.1.1.2";
            object value = SnmpHelper.GetNextResponse(ref oid, _printerDevice);

            // The walk stops once the returned OID falls outside the name column or the reply
            // value is null.
            while (oid.Contains("1.3.6.1.4.1.2001.1.1.1.1.100.2.1.1.2"))
            {
                if (value == null)
                    break;

                // The index is the last arc of the OID; for example, "...100.2.1.1.2.3" gives 3. A
                // non-numeric last arc makes Convert.ToInt32 throw FormatException, which
                // propagates into LoadCountersList.
                int index = Convert.ToInt32(oid.Substring(oid.LastIndexOf(".") + 1));

                // When a name appears twice, the first index is kept.
                if (!oidList.ContainsKey(value.ToString()))
                {
                    oidList.Add(value.ToString(), index);
                }

                value = SnmpHelper.GetNextResponse(ref oid, _printerDevice);
            }

            return oidList;
        }

        /// <summary>
        /// Builds the supply list in four passes: descriptions until the table runs out, then
        /// colorant index, then colorant value, then capacity and level. The later passes read
        /// index i + 1 for list position i, so they assume SuppliesList holds only the supplies
        /// added by the first pass, in order.
        /// </summary>
        public override void LoadSuppliesList()
        {
            // Supply indexes start at 1.
            int count = 1;
            while (true)
            {
                Supply supply = new Supply();

                try
                {

                    // Any exception from this read ends the scan, as does an empty description
                    // below. The list therefore stops at the first missing index, and entries
                    // after a gap are not read.
                    object value = SnmpHelper.GetResponse(oIDDescriptionInitial + count.ToString(), _printerDevice);

                    if (value is string)
                    {
                        supply.Description = value.ToString();
                        supply.Description = supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                    }
                    else if (value is OctetString)
                    {
                        if ((value as OctetString) != null)
                        {
                            // OctetString replies are decoded through hexToString instead of
                            // ToString, then get the same character replacements as plain string
                            // replies.
                            supply.Description = hexToString(value);
                        }
                        supply.Description = supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                    }

                }
                catch (Exception)
                {
                    break;
                }

                if (supply.Description.Length == 0)
                    break;

                AddSupply(_printerDevice, supply);
                count++;
            }

            // Reads each supply's colorant index from row i + 1 of the standard printer supplies
            // table.
            var _OIDColorantIndex = ".1.3.6.1.2.1.43.11.1.1.3.1.";
            for (int i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                Supply supply = _printerDevice.SuppliesList[i];
                try
                {
                    // ClientControlID is set only when the index read succeeds. On failure the
                    // catch sets the index to 0 and leaves ClientControlID unchanged.
                    supply.ColorantIndex = SnmpHelper.GetResponseInt32(_OIDColorantIndex + Convert.ToString(i + 1), _printerDevice);
                    supply.ClientControlID = oIDDescriptionInitial + Convert.ToString(i + 1);
                }
                catch
                {
                    supply.ColorantIndex = 0;
                }
            }

            var _OIDColorantValue = ".1.3.6.1.2.1.43.12.1.1.4.1.";
            for (int i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                Supply supply = _printerDevice.SuppliesList[i];
                try
                {
                    // An index of 0, whether read as 0 or set by the catch above, marks a supply
                    // with no colorant. The continue inside try still moves on to the next supply.
                    if (supply.ColorantIndex == 0)
                    {
                        supply.ColorantValue = "NoApply";
                        continue;
                    }
                    // The key here is the colorant index itself, not the supply position; for
                    // example, supply 4 with index 2 reads the value at ...4.1.2.
                    supply.ColorantValue = SnmpHelper.GetResponse(_OIDColorantValue + supply.ColorantIndex.ToString(), _printerDevice).ToString();
                }
                catch
                {
                    supply.ColorantValue = "NoApply";
                }
            }


            var _OIDMaximumLevel = ".1.3.6.1.4.1.2001.1.1.1.1.100.3.1.1.100.";
            var _OIDLevel = ".1.3.6.1.4.1.2001.1.1.1.1.100.3.1.1.3.";
            var _OIDMaximumLevel2 = ".1.3.6.1.2.1.43.11.1.1.8.1.";
            var _OIDLevel2 = ".1.3.6.1.2.1.43.11.1.1.9.1.";
            var _oidType = ".1.3.6.1.2.1.43.11.1.1.5.1.";
            // Unlike the two passes above, these reads are not wrapped in try, so an exception
            // here propagates and leaves the remaining supplies without levels.
            for (int i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                Supply supply = _printerDevice.SuppliesList[i];
                // The vendor capacity is read first; a value of 0 or less switches to the standard
                // capacity column.
                supply.MaxCapacity = SnmpHelper.GetResponseInt32(_OIDMaximumLevel + Convert.ToString(i + 1), _printerDevice);
                supply.Unit = SupplyUnit.One;
                if (supply.MaxCapacity <= 0)
                {
                    supply.MaxCapacity = SnmpHelper.GetResponseInt32(_OIDMaximumLevel2 + Convert.ToString(i + 1), _printerDevice);
                    supply.Unit = SupplyUnit.TenThousands;
                }
                // The integer reply is cast without a range check, so any value becomes a
                // SupplyType even if no named member has it.
                supply.Type = (SupplyType)SnmpHelper.GetResponseInt32(_oidType + Convert.ToString(i + 1), _printerDevice);
                supply.Level = SnmpHelper.GetResponseInt32(_OIDLevel + Convert.ToString(i + 1), _printerDevice);
                // Normalises special level values. Anything below -3 other than -100 becomes -2
                // (for example, -5 becomes -2), and -3 becomes -100. The values -100, -2, -1, 0
                // and above are kept.
                if (supply.Level < -3 && supply.Level != -100)
                {
                    supply.Level = -2;
                }
                else if (supply.Level == -3)
                {
                    supply.Level = -100;
                }
                // Unit is reset here whatever the capacity branch chose. From here it ends up as
                // One only when the vendor level is 0 or less and the standard level then read is
                // 0 or more.
                supply.Unit = SupplyUnit.TenThousands;
                if (supply.Level <= 0)
                {
                    // Standard level column, with the same mapping of -3 to -100. For example,
                    // vendor -2 with standard 3000 gives Level 3000 and Unit One, while standard
                    // -3 gives -100 and leaves Unit at TenThousands.
                    supply.Level = SnmpHelper.GetResponseInt32(_OIDLevel2 + Convert.ToString(i + 1), _printerDevice);
                    if (supply.Level == -3)
                    {
                        supply.Level = -100;
                    }
                    if (supply.Level >= 0)
                    {
                        supply.Unit = SupplyUnit.One;
                    }
                }

                // Supplies with Unit One get CalcStatusSupply; the others take Level directly as
                // StatusRemain, so a vendor level of 45 gives StatusRemain 45.
                if (supply.Unit != SupplyUnit.TenThousands)
                {
                    supply.CalcStatusSupply();
                }
                else
                {
                    supply.StatusRemain = supply.Level;
                }
            }
        }

        /// <summary>
        /// Two vendor settings are checked in turn for "on", ignoring case. The first match sets
        /// IsDuplex and returns, and base.GetIsDuplex decides only when neither matches.
        /// </summary>
        public override void GetIsDuplex()
        {
            if (SnmpHelper.GetResponse(".1.3.6.1.4.1.2001.1.1.1.1.1.230.0", _printerDevice).ToString().ToLower() == "on")
            {
                _printerDevice.IsDuplex = true;
                return;
            }

            if (SnmpHelper.GetResponse(".1.3.6.1.4.1.2001.1.1.1.1.11.3.4.10.2.0", _printerDevice).ToString().ToLower() == "on")
            {
                _printerDevice.IsDuplex = true;
                return;
            }

            base.GetIsDuplex();
        }

        public override void GetIsFax()
        {
            // Fax is also set for any model named exactly mb480, whatever the reply says; the base
            // method is consulted only when neither test holds.
            if (SnmpHelper.GetResponse(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.300.0", _printerDevice).ToString().ToLower() == "true" || _printerDevice.Model.ToLower().Equals("mb480"))
            {
                _printerDevice.IsFax = true;
                return;
            }

            base.GetIsFax();
        }

        public override void GetIsScan()
        {
            // A reply of "true", in any case, sets IsScan; otherwise the base method decides.
            if (SnmpHelper.GetResponse(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.320.0", _printerDevice).ToString().ToLower() == "true")
            {
                _printerDevice.IsScan = true;
                return;
            }

            base.GetIsScan();
        }

        /// <summary>
        /// Copier support follows the fax result. GetIsFax runs first, possibly falling through to
        /// its base method, and IsCopier is set only when IsFax is true. Otherwise IsCopier keeps
        /// its previous value and base.GetIsCopier is not called.
        /// </summary>
        public override void GetIsCopier()
        {
            GetIsFax();
            if (_printerDevice.IsFax)
                _printerDevice.IsCopier = true;
        }

        #endregion

        /// <summary>
        /// Reads the vendor serial and trims it. When that is empty, it tries two model-based
        /// fallbacks, and the result in every case passes through ClearSerialNumber.
        /// </summary>
        public override string GetSerialNumber()
        {
            string serialNumber = SnmpHelper.GetResponse(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.45.0", _printerDevice)
                .ToString().Trim();

            if (string.IsNullOrEmpty(serialNumber))
            {
                // This is a substring test, so any model name containing mb780, such as "mb780
                // mfp", uses this OID. The switch below can overwrite the result only for the
                // exact name cx3535.
                if (_printerDevice.Model.ToLower().IndexOf("mb780") > -1)
                {
                    serialNumber = SnmpHelper.GetResponse(".1.3.6.1.4.1.641.2.1.2.1.6.1", _printerDevice).ToString();
                }

                switch (_printerDevice.Model.ToLower())
                {
                    case "cx3535":
                        // Standard printer table serial, used only for a model named exactly
                        // cx3535. Fallback values are not trimmed before ClearSerialNumber.
                        serialNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.5.1.1.17.1", _printerDevice).ToString();
                        break;

                    default:
                        break;
                }
            }

            serialNumber = ClearSerialNumber(serialNumber);

            return serialNumber;
        }
    }
}
