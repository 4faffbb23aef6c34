/*
 * Builds Brother-specific printer statistics. A factory maps the device's reported model name to a
 * statistics subclass. The instance methods then read counters, supplies, serial number, firmware
 * version and feature flags from the printer over SNMP through SnmpHelper, all against the
 * _printerDevice inherited from Statistic. GetBrotherInstance runs LoadModelName before any model
 * test, because the factory switch and the copier, fax and scan flags all key on
 * printerDevice.Model. LoadCountersList reads fixed paper-size counters first, then walks a device
 * table row by row until an empty reply, turning each row's numeric code into a counter type.
 * Supply loading defers to the base class, while GetSuppliesFromHex decodes three Brother hex
 * strings, tried in a fixed order, for LoadSuppliesList_Old.
 */
using System;
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels;
using JalvaTec.tormeTro.Host.Business.Supplies;


namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers

{
    /// <summary>
    /// Abstract base for the per-model Brother readers that GetBrotherInstance creates. It carries
    /// the SNMP reads these models share. Each subclass constructor is handed the PrinterDevice,
    /// and every member here reads or writes that device through _printerDevice.
    /// </summary>
    public abstract class BrotherStatistics : Statistic
    {
        /// <summary>
        /// Returns a statistics object chosen by the printer's model. Matching is exact on the
        /// upper-cased model string, so letter case is ignored but any other difference is not. For
        /// example, "hl-2130" becomes "HL-2130" and yields HL5340D, while "HL-2130 " with a
        /// trailing space falls through to BrotherDefaultModel. Because the default branch assigns
        /// too, the method never returns null. Many model strings share one class.
        /// </summary>
        internal static BrotherStatistics GetBrotherInstance(PrinterDevice printerDevice)
        {
            // LoadModelName takes the device by ref, so it may replace the reference as well as
            // fill in Model. The switch and every constructor below use whatever it leaves. Model
            // must be non-null afterwards, because calling ToUpper on null throws a
            // NullReferenceException.
            LoadModelName(ref printerDevice);

            // Starts as null, but every branch of the switch below assigns it, including the
            // default.
            BrotherStatistics device = null;

            // Every case label is written in upper case, so upper-casing the model here is what
            // lets lower- or mixed-case replies match. The feature-flag methods further down
            // instead lower-case the model and compare against lower-case labels.
            switch (printerDevice.Model.ToUpper())
            {
                case "DCP-7055":
                // Slash-joined labels such as this one match only when the printer reports that
                // exact text. The split spellings are listed as separate labels, so each form of a
                // reported name reaches the same class.
                case "DCP-7057/E":
                case "DCP-7057E":
                case "DCP-7060D":
                case "DCP-7070DW":
                case "DCP-8070D":
                case "DCP-9010CN":
                case "DCP-9055CDN":
                case "HL-3045CN":
                case "HL-3070CW":
                case "HL-3075CW":
                case "HL-2070N":
                case "HL-2130/R":
                case "HL-2130":
                case "HL-2130R":
                case "HL-2132/E/R":
                case "HL-2132ER":
                case "HL-2132":
                case "HL-2132E":
                case "HL-2132R":
                case "HL-2135W":
                case "HL-2220":
                case "HL-2230":
                case "HL-2240/D/R/DR":
                case "HL-2240D":
                case "HL-2240R":
                case "HL-2240DR":
                case "HL-2242D":
                case "HL-2250DN/R":
                case "HL-2250DNR":
                case "HL-2250DR":
                case "HL-2275DW":
                case "HL-5280DW":
                case "HL-4570CDW/T":
                case "HL-4570CDWT":
                case "HL-4570CDT":
                case "HL-5340D/L":
                case "HL-5340D":
                case "HL-5340L":
                case "HL-5340DL":
                case "HL-5370DW/T":
                case "HL-5370DWT":
                case "HL-5370DT":
                case "HL-5380DN":
                case "MFC-7360/N":
                case "MFC-7362N":
                case "MFC-7460DN":
                case "MFC-7470D":
                case "MFC-7860DN/DW":
                case "MFC-7860DN":
                case "MFC-7860DW":
                case "MFC-9465CDN":
                case "MFC-9560CDW":
                case "MFC-9120CN":
                case "MFC-9125CN":
                case "MFC-9325CW":
                case "MFC-8370DN":
                case "MFC-8380DN":
                case "MFC-8680DN":
                case "MFC-8690DW":
                case "MFC-8880DN":
                case "MFC-7840W":
                    // This is the largest shared group: every label above builds the same HL5340D
                    // reader, so all those models are read identically. Moving a model out of this
                    // group means giving it its own case with another class.
                    device = new HL5340D(printerDevice);
                    break;

                case "MFC-8890DW":
                    device = new MFC8890DW(printerDevice);
                    break;

                case "HL-3040CN":
                    device = new HL3040CN(printerDevice);
                    break;

                case "MFC-9320CW":
                    device = new MFC9320(printerDevice);
                    break;

                // HL-5350DN/LT and HL-5350LT use HL5350, while the plain HL-5350DN just below gets
                // its own HL5350DN class. Adding a new variant of this model means choosing which
                // of the two it should follow.
                case "HL-5350DN/LT":
                case "HL-5350LT":
                    device = new HL5350(printerDevice);
                    break;

                case "HL-5350DN":
                    device = new HL5350DN(printerDevice);
                    break;

                // Three models, two of them with a CDN suffix, share the HL4040CN reader.
                case "HL-4040CDN":
                case "HL-4040CN":
                case "HL-4050CDN":
                    device = new HL4040CN(printerDevice);
                    break;

                case "MFC-9460CDN":
                    device = new MFC_9460cdn(printerDevice);
                    break;

                case "MFC-J6510DW":
                    device = new MFC_J6510DW(printerDevice);
                    break;

                case "MFC-J6710DW":
                    device = new MFCJ6710DW(printerDevice);
                    break;


                // Three models from different series share the DCP8157DN reader.
                case "DCP-8157DN":
                case "MFC-7440N":
                case "HL-2270DW":
                    device = new DCP8157DN(printerDevice);
                    break;

                case "DCP-J140W":
                    device = new DCPJ140W(printerDevice);
                    break;

                case "HL-4150CDN":
                    device = new HL4150CDN(printerDevice);
                    break;

                case "DCP-8080DN":
                case "HL-4140CN":
                    device = new HL4140CN(printerDevice);
                    break;

                case "MFC-8912DW":
                    device = new MFC8912DW(printerDevice);
                    break;

                case "MFC-8860DN":
                    device = new MFC_8860DN(printerDevice);
                    break;

                case "DCP-8065DN":
                    device = new DCP8065DN(printerDevice);
                    break;

                case "HL-6180DW":
                    device = new HL6180DW(printerDevice);
                    break;

                case "MFC-J6920DW":
                    device = new MFCJ6920DW(printerDevice);
                    break;

                case "HL-5250DN":
                    device = new HL5250DN(printerDevice);
                    break;

                case "DCP-9040CN":
                    device = new DCP9040CN(printerDevice);
                    break;

                case "MFC-9330CDW":
                    device = new MFC9330CDW(printerDevice);
                    break;

                case "DCP-9045CDN":
                    device = new DCP9045CDN(printerDevice);
                    break;

                case "MFC-J4310DW":
                    device = new MFCJ4310DW(printerDevice);
                    break;

                case "HL-4070CDW":
                    device = new HL4070CDW(printerDevice);
                    break;

                case "DCP-8085DN":
                case "MFC-8480DN":
                    device = new DCP8085DN(printerDevice);
                    break;

                // Plain HL-5370DW maps to HL5370dw. The spellings "HL-5370DW/T", "HL-5370DWT" and
                // "HL-5370DT" are in the HL5340D group above, so the exact suffix decides which
                // class reads the printer.
                case "HL-5370DW":
                    device = new HL5370dw(printerDevice);
                    break;

                case "MFC-8660DN":
                    device = new MFC8660DN(printerDevice);
                    break;

                case "MFC-J6720DW":
                    device = new MFCJ6720DW(printerDevice);
                    break;

                case "HL-L9200CDW":
                    device = new HLL9200CDW(printerDevice);
                    break;

                case "DCP-9020CDN":
                    device = new DCP9020CDN(printerDevice);
                    break;

                case "HL-S7000DN":
                    device = new HLS7000DN(printerDevice);
                    break;

                case "MFC-L9550CDW":
                    device = new MFCL9550CDW(printerDevice);
                    break;

                // Both the 8950 and 8952 spellings build MFC8950DW.
                case "MFC-8950DW":
                case "MFC-8952DW":
                    device = new MFC8950DW(printerDevice);
                    break;

                case "MFC-J430W":
                    device = new MFCJ430W(printerDevice);
                    break;

                case "MFC-9010CN":
                    device = new MFC9010CN(printerDevice);
                    break;

                case "MFC-8510DN":
                    device = new MFC8510DN(printerDevice);
                    break;

                case "HL-5450DN":
                    device = new HL5450DN(printerDevice);
                    break;

                case "HL-L8350CDW":
                    device = new HLL8350CDW(printerDevice);
                    break;

                case "MFC-J6520DW":
                    device = new MFCJ6520DW(printerDevice);
                    break;

                case "DCP-T700W":
                    device = new DCPT700W(printerDevice);
                    break;

                case "DCP-J105":
                    device = new DCPJ105(printerDevice);
                    break;

                case "DCP-7065DN":
                    device = new DCP7065DN(printerDevice);
                    break;

                case "HL-L6400DW":
                    device = new HLL6400DW(printerDevice);
                    break;

                case "MFC-L6900DW":
                    device = new MFCL6900DW(printerDevice);
                    break;

                case "MFC-J6925DW":
                case "MFC-J5920DW":
                    device = new MFCJ6925DW(printerDevice);
                    break;

                case "DCP-8110DN":
                    device = new DCP8110DN(printerDevice);
                    break;

                case "DCP-8250DN":
                    device = new DCP8250DN(printerDevice);
                    break;

                case "HL-4570CDW":
                    device = new HL4570CDW(printerDevice);
                    break;

                case "MFC-9970CDW":
                    device = new MFC9970CDW(printerDevice);
                    break;

                case "MFC-L6800DW":
                    device = new MFCL6800DW(printerDevice);
                    break;

                case "MFC-L8850CDW":
                    device = new MFCL8850CDW(printerDevice);
                    break;

                // Three HL-L models share HLL6300DW, including the L5100 and L5200 series.
                case "HL-L6300DW":
                case "HL-L5100DN":
                case "HL-L5200DW":
                    device = new HLL6300DW(printerDevice);
                    break;

                case "DCP-L6600DW":
                case "MFC-L5750DW":
                case "DCP-L5500DN":
                case "MFC-L5700DN":
                    device = new DCPL6600DW(printerDevice);
                    break;

                case "HL-L8250CDN":
                case "HL-L9300CDW":
                    device = new HLL8250CDN(printerDevice);
                    break;

                // MFC-8520DN, HL-5470DW and HL-L2360D all share the MFC8520DN reader.
                case "MFC-8520DN":
                case "HL-5470DW":
                case "HL-L2360D":
                    device = new MFC8520DN(printerDevice);
                    break;

                case "DCP-L5652DN":
                case "MFC-L5902DW":
                case "MFC-L6902DW":
                case "MFC-L6702DW":
                    device = new DCPL5652DN(printerDevice);
                    break;

                case "HL-L6250DN":
                    device = new HLL6250DN(printerDevice);
                    break;

                case "DCP-9270CDN":
                    device = new DCP9270CDN(printerDevice);
                    break;

                case "HL-L6202DW":
                    device = new HLL6202DW(printerDevice);
                    break;

                case "DCP-L5502DN":
                    device = new DCPL5502DN(printerDevice);
                    break;

                case "HL-L5102DW":
                    device = new HLL5102DW(printerDevice);
                    break;

                case "MFC-J6935DW":
                case "MFC-J6930DW":
                case "MFC-J6530DW":
                    device = new MFCJ6935DW(printerDevice);
                    break;

                case "HL-L6402DW":
                    device = new HLL6402DW(printerDevice);
                    break;

                case "HL-L9310CDW":
                case "HL-L8360CDW":
                    device = new HLL8360CDW(printerDevice);
                    break;

                case "MFC-L9570CDW":
                    device = new MFCL9570CDW(printerDevice);
                    break;

                case "MFC-L8900CDW":
                    device = new MFCL8900CDW(printerDevice);
                    break;

                case "DCP-T500W":
                    device = new DCPT500W(printerDevice);
                    break;
                case "MFC-J5930DW":
                    device = new MFCJ5930DW(printerDevice);
                    break;
                case "ADS-3600W":
                    device = new ADS3600W(printerDevice);
                    break;
                case "MFC-L2720DW":
                    device = new MFCL2720DW(printerDevice);
                    break;
                case "ADS-2800W":
                    device = new ADS2800W(printerDevice);
                    break;
                case "MFC-8712DW":
                    device = new MFC8712DW(printerDevice);
                    break;
                case "DCP-L2540DW":
                    device = new DCPL2540DW(printerDevice);
                    break;
                case "HL-L5202DW":
                    device = new HLL5202DW(printerDevice);
                    break;
                case "MFC-L8610CDW":
                    device = new MFCL8610CDW(printerDevice);
                    break;
                case "MFC-L8600CDW":
                    device = new MFCL8600CDW(printerDevice);
                    break;
                case "MFC-J6945DW":
                    device = new MFCJ6945DW(printerDevice);
                    break;
                case "DCP-L5602DN":
                    device = new DCPL5602DN(printerDevice);
                    break;
                case "MFC-8512DN":
                    device = new MFC8512DN(printerDevice);
                    break;
                case "DCP-8112DN":
                    device = new DCP8112DN(printerDevice);
                    break;
                case "DCP-8152DN":
                    device = new DCP8152DN(printerDevice);
                    break;

                // Any model not listed, including an empty string, gets BrotherDefaultModel
                // instead of failing. A new model therefore needs a case here only if it must be
                // read differently from the default.
                default:
                    device = new BrotherDefaultModel(printerDevice);
                    break;
            }

            return device;

        }


        #region Overrides
        /// <summary>
        /// Returns the raw reply for a fixed firmware OID, converted with ToString. No parsing or
        /// trimming is done here.
        /// </summary>
        public override string GetFirmwareVersion()
        {

            return SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.4.3.1240.6.5.0", _printerDevice).ToString();
        }

        /// <summary>
        /// Fills the device counters in a fixed order: Total, A4, Copies, Letter and A4OrLetter,
        /// then one counter per recognised row of the dynamic table. Each block creates a fresh
        /// Counter, computes Total and usually Mono or Color, and hands it to AddCounter with
        /// _printerDevice. What AddCounter does with a repeated counter type is decided outside
        /// this method.
        /// </summary>
        public override void LoadCountersList()
        {
            #region Total

            Counter tot = new Counter(CounterType.Total);
            // Total comes from the base class's general page-count OID, not from a
            // Brother-specific one like the other counters.
            tot.Total = SnmpHelper.GetResponseInt32(base.OIDGeneral, _printerDevice);
            // Mono starts equal to Total, so a printer whose hex string holds neither a colour nor
            // a mono entry reports every page as mono. The split below overrides this when either
            // entry is found.
            tot.Mono = tot.Total;

            // This same OID is read as rawReplaceCount in GetSuppliesFromHex. Here it is parsed as
            // BrotherHexInfo entries to find the colour and mono totals.
            string printHex = SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.10.0", _printerDevice).ToString();

            // Remove(0, 2) deletes the first two characters whenever "0x" appears anywhere in the
            // text, so the prefix is expected at the start. For example, "0x0102..." becomes
            // "0102...".
            if (printHex.Contains("0x"))
            {
                printHex = printHex.Remove(0, 2);
            }

            // An empty reply skips the split, leaving Mono equal to Total and Color unset by this
            // block.
            if (!string.IsNullOrEmpty(printHex))
            {
                // Split receives a space separator and a count of 7. This method always passes 7,
                // whereas GetSuppliesFromHex passes 5 for MFC-J models.
                List<BrotherHexInfo> binfoList = BrotherHexInfo.Split(printHex, ' ', 7);

                foreach (BrotherHexInfo info in binfoList)
                {

                    // Whichever of the two entries is found, the other side is derived by
                    // subtracting from the SNMP total. For example, Total 1000 with a TotalColor
                    // value of 300 gives Color 300 and Mono 700. If both entries appear, the one
                    // later in the list decides, because each branch overwrites both fields.
                    if (info.Id == BrotherHexId.TotalColor)
                    {
                        tot.Color = info.Value;
                        tot.Mono = tot.Total - tot.Color;
                    }
                    else if (info.Id == BrotherHexId.TotalMono)
                    {
                        tot.Mono = info.Value;
                        tot.Color = tot.Total - tot.Mono;
                    }
                }

            }


            AddCounter(_printerDevice, tot);

            #endregion

            #region Total A4

            // The A4 total and the A4 colour count come from sibling OIDs in the 52.21 table, at
            // indexes 2 and 4.
            Counter a4 = new Counter(CounterType.A4);
            a4.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.2", _printerDevice);
            a4.Mono = a4.Total;
            // Color is read after Mono has been set to Total, so the subtraction below can correct
            // Mono.
            a4.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.4", _printerDevice);

            // Mono is reduced only when a positive colour count came back; a zero or negative
            // reply leaves Mono equal to Total. For example, Total 500 with Color 120 gives Mono
            // 380, while Color 0 keeps Mono at 500.
            if (a4.Color > 0)
            {
                a4.Mono = a4.Total - a4.Color;
            }

            AddCounter(_printerDevice, a4);

            #endregion

            #region Copies

            // Copies is the sum of three rows, indexes 1 to 3 of the 54.2.2 table. Only Total is
            // set, so Mono and Color keep whatever values the Counter constructor gives them.
            Counter c = new Counter(CounterType.Copies);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3.1", _printerDevice);
            // Each read adds onto the running Total. For example, replies of 40, 0 and 15 give a
            // Total of 55.
            c.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3.2", _printerDevice);
            c.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3.3", _printerDevice);

            AddCounter(_printerDevice, c);

            #endregion Copies


            #region Total Letter
            // Letter uses indexes 3 and 6 of the 52.21 table for its total and colour counts. It
            // follows the same positive-colour rule as A4.
            Counter lt = new Counter(CounterType.Letter);
            lt.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.3", _printerDevice);
            lt.Mono = lt.Total;
            // As with A4, Mono equals Total unless this colour read comes back positive.
            lt.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.6", _printerDevice);

            if (lt.Color > 0)
            {
                lt.Mono = lt.Total - lt.Color;
            }

            AddCounter(_printerDevice, lt);
            #endregion

            #region Total A4 o Letter

            // The combined A4-or-Letter count first reads index 1 of the 52.21 table.
            Counter tota = new Counter(CounterType.A4OrLetter);
            tota.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.1", _printerDevice);

            // A zero or negative reply triggers a second read from the 52.31 table, so printers
            // that expose only that table still get a total. A positive first reply is kept, and
            // the fallback is never queried.
            if (tota.Total <= 0)
            {
                tota.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.31.1.3.1", _printerDevice);
            }

            // Mono is copied from Total only for mono devices. On a colour device, Mono is set
            // only if the colour read below is positive.
            if (!_printerDevice.IsColor)
            {
                tota.Mono = tota.Total;
            }

            // Color is read whether or not the device is flagged as colour.
            tota.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.5", _printerDevice);

            // On a colour printer, Total 800 with Color 200 gives Mono 600. On a mono printer that
            // still reports Color 200, the Mono copied above is likewise overwritten to 600.
            if (tota.Color > 0)
            {
                tota.Mono = tota.Total - tota.Color;
            }

            AddCounter(_printerDevice, tota);

            #endregion

            #region Dynamic MIB

            // After the probe below, count is one past the last populated row index; iniCount
            // receives each row's parsed code.
            int count = 0;
            int iniCount = 0;


            // Probing starts at index 1, because count is incremented before the first request. It
            // stops at the first index whose reply text is empty, so a gap in the table ends the
            // scan there. For example, with rows 1 to 4 populated and row 5 empty, count finishes
            // at 5.
            do
            {
                count++;
            } while (!string.IsNullOrEmpty(SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.2." + count.ToString(), _printerDevice).ToString()));


            // Covers indexes 1 to count minus 1, which are exactly the rows the probe found
            // non-empty. If row 1 was empty, count is 1 and no rows are read. Each row's code is
            // requested a second time here rather than kept from the probe.
            for (int i = 1; i < count; i++)
            {
                // A reply that does not parse as an int skips the row. A parsed code with no
                // matching case below is ignored as well.
                if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.2." + i.ToString(), _printerDevice).ToString(), out iniCount))
                {

                    // Every case reads column 3 at the same row index and copies Total into Mono
                    // only for mono devices; Color is never set from this table. Several codes map
                    // to the same counter type, and two rows carrying such codes each cause a
                    // separate AddCounter call.
                    switch (iniCount)
                    {
                        // Code 999 is the only code mapped to N84.
                        case 999:
                            Counter cIbm = new Counter(CounterType.N84);
                            cIbm.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor)
                            {
                                cIbm.Mono = cIbm.Total;
                            }
                            AddCounter(_printerDevice, cIbm);
                            break;
                        // Número de impresiones A4 e IBM
                        // 894 = ibm 5219
                        case 26:
                        // Codes 26, 893 and 894 all produce an A4AndIBM counter.
                        case 893:
                        case 894:
                            Counter count1 = new Counter(CounterType.A4AndIBM);
                            count1.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor)
                            {
                                count1.Mono = count1.Total;
                            }
                            AddCounter(_printerDevice, count1);
                            break;

                        // Code 898 yields PrintIBM5219, while codes 45, 100 and 899 further down
                        // yield N5219, so these two similar-sounding counter types come from
                        // different codes.
                        case 898:
                            Counter c5219 = new Counter(CounterType.PrintIBM5219);
                            c5219.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor)
                            {
                                c5219.Mono = c5219.Total;
                            }
                            AddCounter(_printerDevice, c5219);
                            break;
                        // Número de impresiones Legal
                        case 27:
                            Counter count2 = new Counter(CounterType.Legal);
                            count2.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor)
                            {
                                count2.Mono = count2.Total;
                            }
                            AddCounter(_printerDevice, count2);
                            break;

                        // Número de impresiones B4
                        case 25:
                        case 910:
                            Counter count3 = new Counter(CounterType.B4);
                            count3.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor)
                            {
                                count3.Mono = count3.Total;
                            }
                            AddCounter(_printerDevice, count3);
                            break;

                        //Número de impresiones IBM
                        case 46:
                            // Code 46 alone maps to IBMA4.
                            Counter count5219 = new Counter(CounterType.IBMA4);
                            count5219.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor)
                            {
                                count5219.Mono = count5219.Total;
                            }

                            AddCounter(_printerDevice, count5219);
                            break;

                        case 45:
                        case 100:
                        case 899:
                            Counter countIBM = new Counter(CounterType.N5219); // IBM Proprinter Conversion
                            countIBM.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor)
                            {
                                countIBM.Mono = countIBM.Total;
                            }

                            AddCounter(_printerDevice, countIBM);
                            break;
                        // Número de impresiones Postal Card
                        case 890:
                            // PostCard and IndexCard come from single codes, 890 and 891.
                            Counter countPost = new Counter(CounterType.PostCard);
                            countPost.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor)
                            {
                                countPost.Mono = countPost.Total;
                            }
                            AddCounter(_printerDevice, countPost);
                            break;
                        // Número de impresiones Indexcard
                        case 891:
                            Counter countIndx = new Counter(CounterType.IndexCard);
                            countIndx.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor)
                            {
                                countIndx.Mono = countIndx.Total;
                            }
                            AddCounter(_printerDevice, countIndx);
                            break;
                        // Número de impresiones Exec
                        case 2:
                        case 892:
                            // Codes 2 and 892 both map to Executive. Likewise, 3 and 909 map to
                            // A3, and 1 and 895 map to Size16K below.
                            Counter count5 = new Counter(CounterType.Executive);
                            count5.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor)
                            {
                                count5.Mono = count5.Total;
                            }

                            AddCounter(_printerDevice, count5);
                            break;
                        // Número de impresiones A3
                        case 3:
                        case 909:
                            Counter count6 = new Counter(CounterType.A3);
                            count6.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor)
                            {
                                count6.Mono = count6.Total;
                            }
                            AddCounter(_printerDevice, count6);
                            break;
                        // Número de impresiones 16k
                        case 1:
                        case 895:
                            Counter count4 = new Counter(CounterType.Size16K);
                            count4.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor)
                            {
                                count4.Mono = count4.Total;
                            }
                            AddCounter(_printerDevice, count4);
                            break;
                        // Número de impresiones B5
                        case 903:
                            Counter countB5 = new Counter(CounterType.B5);
                            countB5.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + i.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor)
                            {
                                countB5.Mono = countB5.Total;
                            }
                            AddCounter(_printerDevice, countB5);
                            break;


                    }
                }

            }

            #endregion

        }


        /// <summary>
        /// Older supply loading. It parses the Brother hex strings, lets the base class build the
        /// standard supply list, and merges the hex readings into that list. For four models it
        /// then passes the result through a model-specific transform.
        /// </summary>
        private void LoadSuppliesList_Old()
        {
            // The hex list is read before base.LoadSuppliesList runs. It can be null when
            // GetSuppliesFromHex fails to parse, and it is passed on unchanged.
            List<Supply> hexSuppliesList = GetSuppliesFromHex();

            // The base call is what fills _printerDevice.SuppliesList, which the DeviceExtensions
            // calls below then work on.
            base.LoadSuppliesList();

            // SetStatusAndLevel receives the hex list and the device list together. It runs before
            // SetLevelFromPercent, so the percent-based pass sees the merged values.
            BrotherModels.DeviceExtensions.SetStatusAndLevel(hexSuppliesList, _printerDevice.SuppliesList);

            BrotherModels.DeviceExtensions.SetLevelFromPercent(_printerDevice.SuppliesList);


            IBrotherSupplyTransform supplyTransformer = null;

            // Matches lower-cased model names. Any other model leaves supplyTransformer null and
            // skips the transform.
            switch (_printerDevice.Model.ToLower())
            {
                case "hl-5350dn":
                case "hl-5370dw":
                case "hl-5250dn":
                case "hl-5280dw":
                    supplyTransformer = new HL5370();
                    break;
            }

            if (supplyTransformer != null)
            {

                // A failing transform is swallowed by the empty catch. The assignment happens only
                // when Transform returns, so SuppliesList stays as it was after the two
                // DeviceExtensions calls.
                try
                {
                    _printerDevice.SuppliesList = supplyTransformer.Transform(hexSuppliesList, _printerDevice.SuppliesList);
                }
                catch
                {
                    ;
                }
            }
        }

        /// <summary>
        /// Current supply loading only delegates to the base class. None of the Brother hex parsing
        /// in this class runs on this path.
        /// </summary>
        public override void LoadSuppliesList()
        {

            base.LoadSuppliesList();

        }

        /// <summary>
        /// Reads a serial-number OID as raw text and passes it through the base ClearSerialNumber
        /// before returning it.
        /// </summary>
        public override string GetSerialNumber()
        {
            string serial = SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.1.0", _printerDevice).ToString();
            serial = ClearSerialNumber(serial);
            return serial;
        }

        /// <summary>
        /// Sets IsCopier only for three models. For every other model the flag is never written, so
        /// it keeps whatever value the device already had rather than being reset to false.
        /// </summary>
        public override void GetIsCopier()
        {

            switch (_printerDevice.Model.ToLower())
            {
                case "mfc-9460cdn":
                case "mfc-7840w":
                case "mfc-8950dw":
                    _printerDevice.IsCopier = true;
                    break;
            }

        }

        /// <summary>
        /// Follows the same rule as GetIsCopier, with the same three models, but for IsFax.
        /// </summary>
        public override void GetIsFax()
        {

            switch (_printerDevice.Model.ToLower())
            {
                case "mfc-9460cdn":
                case "mfc-7840w":
                case "mfc-8950dw":
                    _printerDevice.IsFax = true;
                    break;
            }

        }

        /// <summary>
        /// Follows the same rule as GetIsCopier, with the same three models, but for IsScan.
        /// </summary>
        public override void GetIsScan()
        {

            switch (_printerDevice.Model.ToLower())
            {
                case "mfc-9460cdn":
                case "mfc-7840w":
                case "mfc-8950dw":
                    _printerDevice.IsScan = true;
                    break;
            }

        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Parses Brother-encoded status strings into Supply objects. Three strings are fetched,
        /// but only one is turned into supplies: the info string if its Split returns a list,
        /// otherwise the next-care string, otherwise the replace-count string. The method returns
        /// null when the info Split throws or when all three Splits return null, and an empty list
        /// when the info reply is empty.
        /// </summary>
        private List<Supply> GetSuppliesFromHex()
        {


            List<Supply> suppliesList = new List<Supply>();


            // Finding how many values are being get
            int numberOfValues = 0;

            // Model names containing "mfc-j" pass a count of 5 to every Split; all other models
            // pass 7.
            if (_printerDevice.Model.ToLower().Contains("mfc-j"))
            {
                numberOfValues = 5;
            }
            else
            {
                numberOfValues = 7;
            }

            // Getting and preparing the strings to be split
            string rawInfo = string.Empty;
            string rawReplaceCount = string.Empty;
            string rawNextCare = string.Empty;

            // All three strings are requested up front, even though only one is converted. The
            // replace-count OID is the same one LoadCountersList parses for colour and mono
            // totals.
            rawInfo = SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.8.0", _printerDevice).ToString();

            rawReplaceCount = SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.10.0", _printerDevice).ToString();
            rawNextCare = SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.11.0", _printerDevice).ToString();

            // Preparing variables to store and detect presence of different Split sentences
            List<BrotherHexInfo> binfoList = new List<BrotherHexInfo>();
            List<BrotherHexReplaceCount> rplList = new List<BrotherHexReplaceCount>();
            List<BrotherHexNextCare> nxtList = new List<BrotherHexNextCare>();

            // With an empty info reply no Split runs at all. binfoList stays the empty list
            // created above, so the info branch is taken and an empty list is returned, even if
            // the other two replies hold data.
            if (!string.IsNullOrEmpty(rawInfo))
            {
                // An exception from the info Split ends the method with null at once, without
                // trying the other two strings.
                try
                {
                    binfoList = BrotherHexInfo.Split(rawInfo, ' ', numberOfValues);

                }
                catch
                {
                    return null;
                }



                // The fallbacks run only when the info Split returns null, not when it returns an
                // empty list. An empty list goes to the info branch and yields no supplies.
                if (binfoList == null)
                {
                    // Next-care is tried second. Its Split result replaces the empty list created
                    // above, so null here is what sends control on to replace-count.
                    nxtList = BrotherHexNextCare.Split(rawNextCare, ' ', numberOfValues);

                    if (nxtList == null)
                    {

                        // Replace-count is reached only when next-care also returned null. A null
                        // result here means none of the three strings could be parsed, so the
                        // method returns null.
                        rplList = BrotherHexReplaceCount.Split(rawReplaceCount, ' ', numberOfValues);


                        if (rplList == null)
                        {
                            return null;
                        }
                    }
                }
            }



            // Setting values according to data values
            if (binfoList != null)
            {
                // binfoList is non-null here unless its Split returned null, so this branch is
                // used whenever the info string parsed, even to an empty list.
                foreach (BrotherHexInfo info in binfoList)
                {
                    Supply sup = new Supply();
                    // Every info-derived supply carries this same fixed ClientControlID string;
                    // the next-care and replace-count branches set none.
                    sup.ClientControlID = "1.3.6.1.2.1.43.11.1.1.6.1.1";
                    // The decoded value is used both as Level and as StatusRemain.
                    sup.Level = info.Value;
                    sup.StatusRemain = info.Value;

                    // Each recognised id sets a description, a colourant and a supply type. An id
                    // with no case goes to the default, which skips it.
                    switch (info.Id)
                    {
                        case BrotherHexId.TonerBlack:
                            sup.Description = "Black Toner Status";
                            sup.ColorantValue = "Black";
                            sup.Type = SupplyType.Toner;
                            break;

                        case BrotherHexId.TonerCyan:
                            sup.Description = "Cyan Toner Status";
                            sup.ColorantValue = "Cyan";
                            sup.Type = SupplyType.Toner;
                            break;

                        case BrotherHexId.TonerMagenta:
                            sup.Description = "Magenta Toner Status";
                            sup.ColorantValue = "Magenta";
                            sup.Type = SupplyType.Toner;
                            break;

                        case BrotherHexId.TonerYellow:
                            sup.Description = "Yellow Toner Status";
                            sup.ColorantValue = "Yellow";
                            sup.Type = SupplyType.Toner;
                            break;

                        case BrotherHexId.TonerLifeBlack:
                            sup.Description = "Toner Black Life";
                            sup.ColorantValue = "Black";
                            sup.Type = SupplyType.Toner;
                            break;

                        case BrotherHexId.TonerLifeCyan:
                            sup.Description = "Toner Cyan Life";
                            sup.ColorantValue = "Cyan";
                            sup.Type = SupplyType.Toner;
                            break;

                        case BrotherHexId.TonerLifeMagenta:
                            sup.Description = "Toner Magenta Life";
                            sup.ColorantValue = "Magenta";
                            sup.Type = SupplyType.Toner;
                            break;

                        case BrotherHexId.TonerLifeYellow:
                            sup.Description = "Toner Yellow Life";
                            sup.ColorantValue = "Yellow";
                            sup.Type = SupplyType.Toner;
                            break;
                        // Supplies not tied to one colour get the colourant string "NoApply".
                        case BrotherHexId.DrumUnit:
                            sup.Description = "Drum Unit Status";
                            sup.ColorantValue = "NoApply";
                            sup.Type = SupplyType.DrumCartridge;
                            break;

                        case BrotherHexId.DrumLife:
                            sup.Description = "Drum Life";
                            sup.ColorantValue = "Black";
                            sup.Type = SupplyType.DrumCartridge;
                            break;

                        case BrotherHexId.CyanDrumLife:
                            sup.Description = "Cyan Drum Life";
                            sup.ColorantValue = "Cyan";
                            sup.Type = SupplyType.DrumCartridge;
                            break;

                        case BrotherHexId.MagentaDrumLife:
                            sup.Description = "Magenta Drum Life";
                            sup.ColorantValue = "Magenta";
                            sup.Type = SupplyType.DrumCartridge;
                            break;

                        case BrotherHexId.YellowDrumLife:
                            sup.Description = "Yellow Drum Life";
                            sup.ColorantValue = "Yellow";
                            sup.Type = SupplyType.DrumCartridge;
                            break;
                        case BrotherHexId.WasteTonerPack:
                            sup.Description = "Waste Toner Status";
                            sup.ColorantValue = "NoApply";
                            sup.Type = SupplyType.WasteCarrier;
                            break;

                        case BrotherHexId.FuserLife:
                            sup.Description = "Fuser Life";
                            sup.ColorantValue = "NoApply";
                            sup.Type = SupplyType.Fuser;
                            break;

                        case BrotherHexId.InkCyan:
                            sup.Description = "Ink Cyan Life";
                            sup.ColorantValue = "Cyan";
                            sup.Type = SupplyType.InkCartridge;
                            break;

                        case BrotherHexId.InkMagenta:
                            sup.Description = "Ink Magenta Life";
                            sup.ColorantValue = "Magenta";
                            sup.Type = SupplyType.InkCartridge;
                            break;

                        case BrotherHexId.InkYellow:
                            sup.Description = "Ink Yellow Life";
                            sup.ColorantValue = "Yellow";
                            sup.Type = SupplyType.InkCartridge;
                            break;

                        case BrotherHexId.InkBlack:
                            sup.Description = "Ink Black Life";
                            sup.ColorantValue = "Black";
                            sup.Type = SupplyType.InkCartridge;
                            break;

                        // Ink_Cyan, Ink_Magenta and Ink_Yellow produce supplies identical to those
                        // from InkCyan, InkMagenta and InkYellow, so later code cannot tell which
                        // id a supply came from.
                        case BrotherHexId.Ink_Cyan:
                            sup.Description = "Ink Cyan Life";
                            sup.ColorantValue = "Cyan";
                            sup.Type = SupplyType.InkCartridge;
                            break;

                        case BrotherHexId.Ink_Magenta:
                            sup.Description = "Ink Magenta Life";
                            sup.ColorantValue = "Magenta";
                            sup.Type = SupplyType.InkCartridge;
                            break;

                        case BrotherHexId.Ink_Yellow:
                            sup.Description = "Ink Yellow Life";
                            sup.ColorantValue = "Yellow";
                            sup.Type = SupplyType.InkCartridge;
                            break;
                        case BrotherHexId.BeltLife:
                            sup.Description = "Belt Life";
                            sup.ColorantValue = "NoApply";
                            sup.Type = SupplyType.TransferUnit;
                            break;

                        case BrotherHexId.WasteTank:
                            sup.Description = "Waste Tank Life";
                            sup.ColorantValue = "NoApply";
                            sup.Type = SupplyType.WasteCarrier;
                            break;

                        case BrotherHexId.PF1Life:
                            sup.Description = "Paper Feed 1 Life";
                            sup.ColorantValue = "NoApply";
                            sup.Type = SupplyType.PaperFeed;
                            break;

                        case BrotherHexId.PF2Life:
                            sup.Description = "Paper Feed 2 Life";
                            sup.ColorantValue = "NoApply";
                            sup.Type = SupplyType.PaperFeed;
                            break;

                        case BrotherHexId.PFkit1:
                            sup.Description = "Paper Feed 1 Status";
                            sup.ColorantValue = "NoApply";
                            sup.Type = SupplyType.PaperFeed;
                            break;

                        case BrotherHexId.PFkit2:
                            sup.Description = "Paper Feed 2 Status";
                            sup.ColorantValue = "NoApply";
                            sup.Type = SupplyType.PaperFeed;
                            break;

                        case BrotherHexId.PFkit3:
                            sup.Description = "Paper Feed 3 Status";
                            sup.ColorantValue = "NoApply";
                            sup.Type = SupplyType.PaperFeed;
                            break;

                        case BrotherHexId.PFkitMP:
                            sup.Description = "Paper Feed Multipurpose Status";
                            sup.ColorantValue = "NoApply";
                            sup.Type = SupplyType.PaperFeed;
                            break;

                        case BrotherHexId.PFMpLife:
                            sup.Description = "Paper Feed Multipurpose Life";
                            sup.ColorantValue = "NoApply";
                            sup.Type = SupplyType.PaperFeed;
                            break;

                        case BrotherHexId.BlackDrumLife:
                            sup.Description = "Black Drum Life";
                            sup.ColorantValue = "NoApply";
                            sup.Type = SupplyType.PaperFeed;
                            break;

                        case BrotherHexId.DrumCount:
                            sup.Description = "Drum Black Count";
                            sup.ColorantValue = "Black";
                            sup.Type = SupplyType.PaperFeed;
                            break;

                        case BrotherHexId.DrumCountMagenta:
                            sup.Description = "Drum Magenta Count";
                            sup.ColorantValue = "Magenta";
                            sup.Type = SupplyType.PaperFeed;
                            break;

                        case BrotherHexId.DrumCountYellow:
                            sup.Description = "Drum Yellow Count";
                            sup.ColorantValue = "Yellow";
                            sup.Type = SupplyType.PaperFeed;
                            break;

                        // continue here moves to the next foreach entry, so the Add below runs
                        // only for matched ids.
                        default:
                            continue;

                    }

                    // Supplies are added in the order their ids appear in the parsed string.
                    suppliesList.Add(sup);


                }
            }
            else if (nxtList != null)
            {

                // This branch is reached only when the info Split returned null and next-care
                // parsed.
                foreach (BrotherHexNextCare info in nxtList)
                {

                    Supply sup = new Supply();

                    // Next-care entries set only Level from the decoded value, and no
                    // ClientControlID is assigned.
                    sup.Level = info.Value;

                    switch (info.Id)
                    {
                        case BrotherHexNextCareID.BeltUnit:
                            sup.Description = "Belt Unit";
                            sup.ColorantValue = "NoApply";
                            sup.Type = SupplyType.PaperFeed;
                            break;

                        case BrotherHexNextCareID.BlackToner:
                            sup.Description = "Black Toner";
                            sup.ColorantValue = "Black";
                            sup.Type = SupplyType.Toner;
                            break;
                        case BrotherHexNextCareID.CyanToner:
                            sup.Description = "Cyan Toner";
                            sup.ColorantValue = "Cyan";
                            sup.Type = SupplyType.Toner;
                            break;
                        case BrotherHexNextCareID.MagentaToner:
                            sup.Description = "Magenta Toner";
                            sup.ColorantValue = "Magenta";
                            sup.Type = SupplyType.Toner;
                            break;

                        case BrotherHexNextCareID.YellowToner:
                            sup.Description = "Yellow Toner";
                            sup.ColorantValue = "Yellow";
                            sup.Type = SupplyType.Toner;
                            break;


                        // DrumLife is the only next-care id that also sets StatusRemain.
                        case BrotherHexNextCareID.DrumLife:
                            sup.Description = "Drum Life";
                            sup.ColorantValue = "Black";
                            sup.Type = SupplyType.DrumCartridge;
                            sup.StatusRemain = info.Value;
                            break;

                        case BrotherHexNextCareID.DrumUnit0:
                            sup.Description = "Drum Unit 0";
                            sup.ColorantValue = "NoAplly";
                            sup.Type = SupplyType.DrumCartridge;
                            break;

                        case BrotherHexNextCareID.DrumUnit1:
                            sup.Description = "Drum Unit 1";
                            sup.ColorantValue = "NoAplly";
                            sup.Type = SupplyType.DrumCartridge;
                            break;

                        case BrotherHexNextCareID.DrumUnit2:
                            sup.Description = "Drum Unit 2";
                            sup.ColorantValue = "NoAplly";
                            sup.Type = SupplyType.DrumCartridge;
                            break;

                        case BrotherHexNextCareID.DrumUnit3:
                            sup.Description = "Drum Unit 3";
                            sup.ColorantValue = "NoAplly";
                            sup.Type = SupplyType.DrumCartridge;
                            break;

                        case BrotherHexNextCareID.DrumUnit4:
                            sup.Description = "Drum Unit 4";
                            sup.ColorantValue = "NoAplly";
                            sup.Type = SupplyType.DrumCartridge;
                            break;

                        case BrotherHexNextCareID.FCRoller:
                            sup.Description = "Fuser Roller";
                            sup.ColorantValue = "NoAplly";
                            sup.Type = SupplyType.Fuser;
                            break;

                        case BrotherHexNextCareID.LaserUnit:
                            sup.Description = "Laser Unit";
                            sup.ColorantValue = "NoAplly";
                            sup.Type = SupplyType.PaperFeed;
                            break;

                        case BrotherHexNextCareID.FuserUnit:
                            sup.Description = "Fuser Unit";
                            sup.ColorantValue = "NoAplly";
                            sup.Type = SupplyType.Fuser;
                            break;

                        case BrotherHexNextCareID.PaperFeedingKit2:
                            sup.Description = "Paper Feed Kit 2";
                            sup.ColorantValue = "NoApply";
                            sup.Type = SupplyType.PaperFeed;
                            break;

                        case BrotherHexNextCareID.PaperFeedingKit3:
                            sup.Description = "Paper Feed Kit 3";
                            sup.ColorantValue = "NoApply";
                            sup.Type = SupplyType.PaperFeed;
                            break;

                        case BrotherHexNextCareID.PaperFeedingKit4:
                            sup.Description = "Paper Feed Kit 4";
                            sup.ColorantValue = "NoApply";
                            sup.Type = SupplyType.PaperFeed;
                            break;

                        case BrotherHexNextCareID.PFkitMP:
                            sup.Description = "Paper Feed Multi Purpose";
                            sup.ColorantValue = "NoApply";
                            sup.Type = SupplyType.PaperFeed;
                            break;

                        case BrotherHexNextCareID.ScanerUnit:
                            sup.Description = "Scaner Unit";
                            sup.ColorantValue = "NoApply";
                            sup.Type = SupplyType.PaperFeed;
                            break;

                        case BrotherHexNextCareID.TransferUnit:
                            sup.Description = "Transfer Unit";
                            sup.ColorantValue = "NoApply";
                            sup.Type = SupplyType.TransferUnit;
                            break;

                        case BrotherHexNextCareID.WastTonerBox_BeltCleaner:
                            sup.Description = "Cleaner Kit";
                            sup.ColorantValue = "NoApply";
                            sup.Type = SupplyType.PaperFeed;
                            break;

                        default:
                            continue;
                    }

                    suppliesList.Add(sup);
                }

            }
            else if (rplList != null)
            {

                // Replace-count is the last fallback, reached only when both earlier Splits
                // returned null.
                foreach (BrotherHexReplaceCount info in rplList)
                {
                    Supply sup = new Supply();
                    // As with next-care, only Level is taken from the decoded value.
                    sup.Level = info.Value;



                    switch (info.Id)
                    {
                        case BrotherHexReplaceCountID.BlackTonerUnit:
                            {
                                sup.Description = "Black Toner Unit";
                                sup.ColorantValue = "Black";
                                sup.Type = SupplyType.Toner;
                                break;
                            }
                        case BrotherHexReplaceCountID.CyanTonerUnit:
                            {
                                sup.Description = "Cyan Toner Unit";
                                sup.ColorantValue = "Cyan";
                                sup.Type = SupplyType.Toner;
                                break;
                            }
                        case BrotherHexReplaceCountID.MagentaTonerUnit:
                            {
                                sup.Description = "Magenta Toner Unit";
                                sup.ColorantValue = "Magenta";
                                sup.Type = SupplyType.Toner;
                                break;
                            }
                        case BrotherHexReplaceCountID.YellowTonerUnit:
                            {
                                sup.Description = "Yellow Toner Unit";
                                sup.ColorantValue = "Yellow";
                                sup.Type = SupplyType.Toner;
                                break;
                            }
                        case BrotherHexReplaceCountID.DrumUnit0:
                            {
                                sup.Description = "Drum Unit 0";
                                sup.ColorantValue = "NoAplly";
                                sup.Type = SupplyType.PaperFeed;
                                break;
                            }
                        case BrotherHexReplaceCountID.DrumUnit1:
                            {
                                sup.Description = "Drum Unit 1";
                                sup.ColorantValue = "NoAplly";
                                sup.Type = SupplyType.PaperFeed;
                                break;
                            }
                        case BrotherHexReplaceCountID.DrumUnit2:
                            {
                                sup.Description = "Drum Unit 2";
                                sup.ColorantValue = "NoAplly";
                                sup.Type = SupplyType.PaperFeed;
                                break;
                            }
                        case BrotherHexReplaceCountID.DrumUnit3:
                            {
                                sup.Description = "Drum Unit 3";
                                sup.ColorantValue = "NoAplly";
                                sup.Type = SupplyType.PaperFeed;
                                break;
                            }
                        case BrotherHexReplaceCountID.DrumUnit4:
                            {
                                sup.Description = "Drum Unit 4";
                                sup.ColorantValue = "NoAplly";
                                sup.Type = SupplyType.PaperFeed;
                                break;
                            }
                        case BrotherHexReplaceCountID.FCRoller:
                            {
                                sup.Description = "Fuser Roller";
                                sup.ColorantValue = "NoAplly";
                                sup.Type = SupplyType.Fuser;
                                break;
                            }
                        case BrotherHexReplaceCountID.FeedingBelt:
                            {
                                sup.Description = "Feeding Belt";
                                sup.ColorantValue = "NoAplly";
                                sup.Type = SupplyType.PaperFeed;
                                break;
                            }
                        case BrotherHexReplaceCountID.FuserUnit:
                            {
                                sup.Description = "Fuser Unit";
                                sup.ColorantValue = "NoAplly";
                                sup.Type = SupplyType.Fuser;
                                break;
                            }
                        case BrotherHexReplaceCountID.PaperFeedingKit2:
                            {
                                sup.Description = "Paper Feed Kit 2";
                                sup.ColorantValue = "NoApply";
                                sup.Type = SupplyType.PaperFeed;
                                break;
                            }
                        case BrotherHexReplaceCountID.PaperFeedingKit3:
                            {
                                sup.Description = "Paper Feed Kit 3";
                                sup.ColorantValue = "NoApply";
                                sup.Type = SupplyType.PaperFeed;
                                break;
                            }
                        case BrotherHexReplaceCountID.PaperFeedingKit4:
                            {
                                sup.Description = "Paper Feed Kit 4";
                                sup.ColorantValue = "NoApply";
                                sup.Type = SupplyType.PaperFeed;
                                break;
                            }
                        case BrotherHexReplaceCountID.OPCBelt:
                            {
                                sup.Description = "Optional Counter Belt";
                                sup.ColorantValue = "NoApply";
                                sup.Type = SupplyType.PaperFeed;
                                break;
                            }

                        case BrotherHexReplaceCountID.ImageCountBlack:
                            {
                                sup.Description = "Image Counter Black";
                                sup.ColorantValue = "Black";
                                sup.Type = SupplyType.PaperFeed;
                                break;
                            }

                        case BrotherHexReplaceCountID.ImageCountCyan:
                            {
                                sup.Description = "Image Counter Cyan";
                                sup.ColorantValue = "Cyan";
                                sup.Type = SupplyType.TransferUnit;
                                break;
                            }

                        case BrotherHexReplaceCountID.ImageCountMagenta:
                            {
                                sup.Description = "Image Counter Magenta";
                                sup.ColorantValue = "Magenta";
                                sup.Type = SupplyType.PaperFeed;
                                break;
                            }

                        case BrotherHexReplaceCountID.ImageCountOfDrum:
                            {
                                sup.Description = "Image Count of Drum";
                                sup.ColorantValue = "NoApply";
                                sup.Type = SupplyType.PaperFeed;
                                break;
                            }

                        // Unknown replace-count ids are skipped with continue, the same rule the
                        // other two branches use.
                        default:
                            {

                                continue;
                            }
                    }

                    suppliesList.Add(sup);
                }


            }


            // Returns the list from whichever branch ran. It is empty when that source had no ids
            // with a matching case.
            return suppliesList;



        }

        /// <summary>
        /// Splits a part number on '/' and returns the pieces; for example, "ABC-1/ABC-2" gives two
        /// strings. partNumber must be non-null, because its Length is read first.
        /// </summary>
        private string[] SplitSupplyPartNumber(string partNumber)
        {

            string[] laserPart;

            // A string with no '/' comes back as a one-element array holding the whole string, and
            // an empty string gives one empty element.
            if (partNumber.Length > 0 && partNumber.Contains("-") == true)
            {
                laserPart = partNumber.Split(new char[] { '/' });
            }
            else
            {
                laserPart = partNumber.Split(new char[] { '/' });
            }

            return laserPart;
        }

        #endregion
    }
}
