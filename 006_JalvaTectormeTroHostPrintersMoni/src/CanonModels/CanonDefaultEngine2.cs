/*
 * Reads a printer's usage counters over SNMP: it walks two index-keyed counter tables once, then
 * maps numbered indices onto named counter types. The constructor runs both walks through
 * LoadOidList. Each table is kept as a dictionary from the OID string that came back to its value
 * text, and the tables are not walked again after that. LoadCountersList then builds one Counter
 * per counter type, fills it through GetCounterFromList and passes it to Statistic.AddCounter for
 * the device. GetCounterFromList tries the primary table first and uses the secondary table only
 * when the primary gives nothing or zero, so the constructor must have finished before any counter
 * is read.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.CanonModels
{
    /// <summary>
    /// Derives from CanonStatistics and uses its _printerDevice and OIDGeneral members, which this
    /// class does not declare. An instance is tied to one PrinterDevice. The table-based counters
    /// reflect the device as it was when the object was built, because the tables are filled only
    /// in the constructor. Only the Job counter is read from the device each time LoadCountersList
    /// runs.
    /// </summary>
    public class CanonDefaultEngine2 : CanonStatistics
    {
        /// <summary>
        /// Two caches, each mapping every OID string returned by a walk to its value as text.
        /// GetCounterFromList reads Count on both, so both must be assigned before any counter is
        /// read. The constructor assigns both from LoadOidList, which returns a dictionary in every
        /// case where it does not throw, possibly an empty one.
        /// </summary>
        private Dictionary<string, string> _PrimaryCounterList,
            _SecundaryCounterList = null;

        /// <summary>
        /// The device is assigned before either walk because LoadOidList sends its requests to the
        /// _printerDevice field, not to its own argument. Putting the walks first would query
        /// whatever the field held before. Both walks run synchronously here, so building the
        /// object costs two full SNMP table traversals, and construction fails if either walk
        /// throws.
        /// </summary>
        public CanonDefaultEngine2(PrinterDevice pd)
        {
            // This inherited field is the device that every SNMP call in this class passes to
            // SnmpHelper, including the direct Job read in LoadCountersList.
            this._printerDevice = pd;
            // The table root is passed without a leading dot. LoadOidList adds a dot only for its
            // first request and uses the undotted text for its subtree test. GetCounterFromList
            // later rebuilds lookup keys from this same root text, so the two places must agree if
            // the root ever changes.
            _PrimaryCounterList = LoadOidList(this._printerDevice, "1.3.6.1.4.1.1602.1.11.1.4.1.4");
            // Secondary table; it is read only when the primary table lacks a non-zero value for
            // an index.
            _SecundaryCounterList = LoadOidList(this._printerDevice, "1.3.6.1.4.1.1602.1.11.1.3.1.4");
        }

        /// <summary>
        /// Walks one SNMP subtree with repeated get-next requests and returns every value found,
        /// keyed by the full OID string that came back. It relies on GetNextResponse to replace
        /// nextOID by reference with the OID it answered; that is what moves the walk forward and
        /// what the loop condition tests. For a table holding indices 101 and 108, the result would
        /// hold two entries whose keys end in .101 and .108. The walk stops at the first reply
        /// outside the root.
        /// </summary>
        private Dictionary<string, string> LoadOidList(PrinterDevice printerDevice, string oid)
        {
            // A new dictionary is created on each call, so the primary and secondary caches never
            // share storage. The return value is therefore never null, which GetCounterFromList
            // depends on when it reads Count.
            Dictionary<string, string> oidDictionary = new Dictionary<string, string>();

            // The first request starts from the table root itself, written with a leading dot. A
            // get-next on the root answers with the first object beneath it, not the root.
            string nextOID = "." + oid;
            // This first call sits outside the loop so the loop can test the returned OID before
            // storing anything. If the device has no such table, the first reply's OID is outside
            // the subtree and the loop body never runs.
            object oidValue = SnmpHelper.GetNextResponse(ref nextOID, _printerDevice);
            // A substring match on the undotted root, so it accepts returned OIDs written with or
            // without a leading dot. There is no count limit: the walk ends only when a reply
            // falls outside the subtree or carries no value, normally when get-next steps past the
            // table's last entry.
            while (nextOID.Contains(oid))
            {
                // A null or empty value ends the whole walk, not only that entry. Entries after it
                // in the table are never read, and GetCounterFromList treats their indices as
                // absent, which gives 0 unless the other table has them.
                if (oidValue == null || oidValue.ToString() == string.Empty)
                    break;

                // A repeated OID is ignored and the first value seen is kept. Without this check,
                // Dictionary.Add would throw on the duplicate and the exception would leave the
                // constructor.
                if (!oidDictionary.ContainsKey(nextOID))
                    oidDictionary.Add(nextOID, oidValue.ToString());

                // Asks for the successor of the OID just handled. nextOID is updated again by
                // reference, so the next loop test sees the new position.
                oidValue = SnmpHelper.GetNextResponse(ref nextOID, _printerDevice);
            }
            // The result is empty when the first response is already outside the subtree or has no
            // value. GetCounterFromList then finds no value in this table for any index.
            return oidDictionary;
        }

        /// <summary>
        /// Builds and registers every counter this engine reports for the device. Apart from the
        /// Job counter, every value comes from the tables cached by the constructor, so the Job
        /// read is the only direct device query here. Several indices feed more than one counter
        /// type. Each such read is a separate dictionary lookup and returns the same number as the
        /// other reads of that index.
        /// </summary>
        public override void LoadCountersList()
        {
            // Job is the one counter read with a direct get on OIDGeneral instead of from the
            // walked tables. Its Total reflects the device at call time, not at construction.
            Counter c = new Counter(CounterType.Job);
            c.Total = SnmpHelper.GetResponseInt32(OIDGeneral, this._printerDevice);
            // Each counter is registered right after it is filled. An exception while filling a
            // later counter leaves the AddCounter calls already made in place and skips all the
            // ones after it.
            Statistic.AddCounter(this._printerDevice, c);

            // Pages carries three figures: index 101 for Total, 108 for Mono, and the sum of 122
            // and 123 for Color. For example, if 122 resolves to 40 and 123 to 5, Color ends as
            // 45. An index absent from both tables adds 0.
            c = new Counter(CounterType.Pages);
            c.Total = GetCounterFromList(101);
            c.Mono = GetCounterFromList(108);
            c.Color = GetCounterFromList(122);
            // The += must come after the plain assignment above. Swapping the two lines would let
            // index 122's value overwrite index 123's instead of adding to it.
            c.Color += GetCounterFromList(123);
            Statistic.AddCounter(this._printerDevice, c);

            // Sheets uses index 103 for Total and 112 for Mono. Color reads index 122 alone,
            // without the 123 term that Pages adds.
            c = new Counter(CounterType.Sheets);
            c.Total = GetCounterFromList(103);
            c.Mono = GetCounterFromList(112);
            c.Color = GetCounterFromList(122);
            // Indices 103, 112 and 122 used for Sheets are read again further down for Magenta,
            // CopyBlackDuplex and PrintersNetworkMagentaDuplex, so those counters repeat these
            // numbers.
            Statistic.AddCounter(this._printerDevice, c);

            // From here on each counter sets only Total, from a single index. Mono and Color keep
            // whatever value the Counter constructor gives them.
            c = new Counter(CounterType.Scan);
            c.Total = GetCounterFromList(114);
            Statistic.AddCounter(this._printerDevice, c);

            // Copy reads index 501, the same index GeneralTotalCopy reads further down, so both
            // counters always carry equal totals.
            c = new Counter(CounterType.Copy);
            c.Total = GetCounterFromList(501);
            Statistic.AddCounter(this._printerDevice, c);

            // Duplex reads index 801, which CanonCounter801 reads again later. Both lookups hit
            // the same cached entry and agree.
            c = new Counter(CounterType.Duplex);
            c.Total = GetCounterFromList(801);
            Statistic.AddCounter(this._printerDevice, c);

            // Indices 101 to 104 map to Black, Yellow, Magenta and Cyan in that order. 101 and 103
            // are the indices already used above for the Pages and Sheets totals.
            c = new Counter(CounterType.Black);
            c.Total = GetCounterFromList(101);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.Yellow);
            c.Total = GetCounterFromList(102);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.Magenta);
            c.Total = GetCounterFromList(103);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.Cyan);
            c.Total = GetCounterFromList(104);
            Statistic.AddCounter(this._printerDevice, c);

            // Indices 105 and 106 feed the two scan counters, BlackScan then ColorScan.
            c = new Counter(CounterType.BlackScan);
            c.Total = GetCounterFromList(105);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.ColorScan);
            c.Total = GetCounterFromList(106);
            Statistic.AddCounter(this._printerDevice, c);

            // Indices 108 to 115 fill the Copy colour counters. 108 to 111 are the single-sided
            // set and 112 to 115 the duplex set, each in black, yellow, magenta, cyan order.
            c = new Counter(CounterType.CopyBlack);
            c.Total = GetCounterFromList(108);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CopyYellow);
            c.Total = GetCounterFromList(109);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CopyMagenta);
            c.Total = GetCounterFromList(110);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CopyCyan);
            c.Total = GetCounterFromList(111);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CopyBlackDuplex);
            c.Total = GetCounterFromList(112);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CopyYellowDuplex);
            c.Total = GetCounterFromList(113);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CopyMagentaDuplex);
            c.Total = GetCounterFromList(114);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CopyCyanDuplex);
            c.Total = GetCounterFromList(115);
            Statistic.AddCounter(this._printerDevice, c);

            // Indices 116 to 123 fill the PrintersNetwork counters, plain then duplex, in the same
            // colour order as the Copy set.
            c = new Counter(CounterType.PrintersNetworkBlack);
            c.Total = GetCounterFromList(116);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.PrintersNetworkYellow);
            c.Total = GetCounterFromList(117);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.PrintersNetworkMagenta);
            c.Total = GetCounterFromList(118);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.PrintersNetworkCyan);
            c.Total = GetCounterFromList(119);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.PrintersNetworkBlackDuplex);
            c.Total = GetCounterFromList(120);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.PrintersNetworkYellowDuplex);
            c.Total = GetCounterFromList(121);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.PrintersNetworkMagentaDuplex);
            c.Total = GetCounterFromList(122);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.PrintersNetworkCyanDuplex);
            c.Total = GetCounterFromList(123);
            Statistic.AddCounter(this._printerDevice, c);

            // Indices 124 to 131 repeat that eight-counter pattern for PrintersLocal: four
            // colours, then the same four duplex.
            c = new Counter(CounterType.PrintersLocalBlack);
            c.Total = GetCounterFromList(124);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.PrintersLocalYellow);
            c.Total = GetCounterFromList(125);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.PrintersLocalMagenta);
            c.Total = GetCounterFromList(126);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.PrintersLocalCyan);
            c.Total = GetCounterFromList(127);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.PrintersLocalBlackDuplex);
            c.Total = GetCounterFromList(128);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.PrintersLocalYellowDuplex);
            c.Total = GetCounterFromList(129);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.PrintersLocalMagentaDuplex);
            c.Total = GetCounterFromList(130);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.PrintersLocalCyanDuplex);
            c.Total = GetCounterFromList(131);
            Statistic.AddCounter(this._printerDevice, c);

            // Indices 132 and 133 feed the two MIBScan counters, black then colour.
            c = new Counter(CounterType.MIBScanBlack);
            c.Total = GetCounterFromList(132);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.MIBScanColor);
            c.Total = GetCounterFromList(133);
            Statistic.AddCounter(this._printerDevice, c);

            // Indices 134 to 141 follow the same colour and duplex pattern for the AMBL counters.
            c = new Counter(CounterType.AMBLBlack);
            c.Total = GetCounterFromList(134);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.AMBLYellow);
            c.Total = GetCounterFromList(135);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.AMBLMagenta);
            c.Total = GetCounterFromList(136);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.AMBLCyan);
            c.Total = GetCounterFromList(137);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.AMBLBlackDuplex);
            c.Total = GetCounterFromList(138);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.AMBLYellowDuplex);
            c.Total = GetCounterFromList(139);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.AMBLMagentaDuplex);
            c.Total = GetCounterFromList(140);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.AMBLCyanDuplex);
            c.Total = GetCounterFromList(141);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.LBPCopyYellow);
            c.Total = GetCounterFromList(120);
            Statistic.AddCounter(this._printerDevice, c);

            // Indices 143 to 150 fill the FaxCopy set: four colours, then the same four duplex, in
            // black, yellow, magenta, cyan order.
            c = new Counter(CounterType.FaxCopyBlack);
            c.Total = GetCounterFromList(143);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.FaxCopyYellow);
            c.Total = GetCounterFromList(144);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.FaxCopyMagenta);
            c.Total = GetCounterFromList(145);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.FaxCopyCyan);
            c.Total = GetCounterFromList(146);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.FaxCopyBlackDuplex);
            c.Total = GetCounterFromList(147);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.FaxCopyYellowDuplex);
            c.Total = GetCounterFromList(148);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.FaxCopyMagentaDuplex);
            c.Total = GetCounterFromList(149);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.FaxCopyCyanDuplex);
            c.Total = GetCounterFromList(150);
            Statistic.AddCounter(this._printerDevice, c);

            // Index 151 feeds CopyPicture. Indices 152 to 159 then fill the RecycleCopy set, whose
            // colour order is black, cyan, magenta, yellow, unlike the black, yellow, magenta,
            // cyan order of the earlier groups.
            c = new Counter(CounterType.CopyPicture);
            c.Total = GetCounterFromList(151);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.RecycleCopyBlack);
            c.Total = GetCounterFromList(152);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.RecycleCopyCyan);
            c.Total = GetCounterFromList(153);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.RecycleCopyMagenta);
            c.Total = GetCounterFromList(154);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.RecycleCopyYellow);
            c.Total = GetCounterFromList(155);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.RecycleCopyDuplexBlack);
            c.Total = GetCounterFromList(156);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.RecycleCopyDuplexCyan);
            c.Total = GetCounterFromList(157);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.RecycleCopyDuplexMagenta);
            c.Total = GetCounterFromList(158);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.RecycleCopyDuplexYellow);
            c.Total = GetCounterFromList(159);
            Statistic.AddCounter(this._printerDevice, c);

            // Index 160 feeds Report. Indices 161 to 171 feed the IDCopy family: four colours, a
            // total at 165, two auto-off variants at 166 and 167, then four SingleColorPlus
            // colours.
            c = new Counter(CounterType.Report);
            c.Total = GetCounterFromList(160);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.IDCopyBlack);
            c.Total = GetCounterFromList(161);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.IDCopyCyan);
            c.Total = GetCounterFromList(162);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.IDCopyMagenta);
            c.Total = GetCounterFromList(163);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.IDCopyYellow);
            c.Total = GetCounterFromList(164);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.IDCopy);
            c.Total = GetCounterFromList(165);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.IDCopyAutoOffClor);
            c.Total = GetCounterFromList(166);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.IDCopyAutoOffMonochrome);
            c.Total = GetCounterFromList(167);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.IDCopyBlackSingleColorPlus);
            c.Total = GetCounterFromList(168);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.IDCopyCyanSingleColorPlus);
            c.Total = GetCounterFromList(169);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.IDCopyMagentaSingleColorPlus);
            c.Total = GetCounterFromList(170);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.IDCopyYellowSingleColorPlus);
            c.Total = GetCounterFromList(171);
            Statistic.AddCounter(this._printerDevice, c);

            // Indices 172 and 173 feed the two CoTRunMode counters. Numbering then jumps to 181
            // and 182 for the RectoVerso pair and to 183 and 184 for the two SheetTape counters.
            c = new Counter(CounterType.CoTRunModeBlack);
            c.Total = GetCounterFromList(172);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CoTRunModeCyan);
            c.Total = GetCounterFromList(173);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.RectoVersoMonochromatic);
            c.Total = GetCounterFromList(181);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.RectoVersoColor);
            c.Total = GetCounterFromList(182);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.SheetTapeScan);
            c.Total = GetCounterFromList(183);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.SheetTape);
            c.Total = GetCounterFromList(184);
            Statistic.AddCounter(this._printerDevice, c);

            // The 200 range starts here at index 201. Indices such as 205 and 213 to 216 are not
            // requested by these explicit blocks.
            c = new Counter(CounterType.PrintReserveDocument);
            c.Total = GetCounterFromList(201);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.ScanMenuOfficeScan);
            c.Total = GetCounterFromList(202);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.TotalOfficeScan);
            c.Total = GetCounterFromList(203);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.ReportSinglePage);
            c.Total = GetCounterFromList(204);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.SheetCopyDuplex);
            c.Total = GetCounterFromList(206);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CopyBookletFinisher);
            c.Total = GetCounterFromList(207);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CopyBookletFinisherDuplex);
            c.Total = GetCounterFromList(208);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.SheetSinglePage);
            c.Total = GetCounterFromList(209);
            Statistic.AddCounter(this._printerDevice, c);

            // The jam counters use 210 to 212, then 217 and 219 to 222. Index 218 is not requested
            // between them.
            c = new Counter(CounterType.JamClearMessageBlack);
            c.Total = GetCounterFromList(210);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.JamClearMessageCyan);
            c.Total = GetCounterFromList(211);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.JamClearMessageMagenta);
            c.Total = GetCounterFromList(212);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.JamCounterBlackYellow);
            c.Total = GetCounterFromList(217);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.JamCounterMagenta);
            c.Total = GetCounterFromList(219);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.JamCounterYellow);
            c.Total = GetCounterFromList(220);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.JamCounterMultiColor);
            c.Total = GetCounterFromList(221);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.JamCounterMultiColorAndBlack);
            c.Total = GetCounterFromList(222);
            Statistic.AddCounter(this._printerDevice, c);

            // From index 223 the counters come in groups of four covering colour, black and their
            // face-to-face forms, for scanning file, frame erase, booklet copy and single copy.
            // The order of the two face-to-face entries changes in the single copy group at 237
            // and 238.
            c = new Counter(CounterType.ColorScanningFile);
            c.Total = GetCounterFromList(223);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.BlackScanningFile);
            c.Total = GetCounterFromList(224);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.BlackFaceToFaceScanningFile);
            c.Total = GetCounterFromList(225);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.ColorFaceToFaceScanningFile);
            c.Total = GetCounterFromList(226);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.ColorCopyFrameErase);
            c.Total = GetCounterFromList(227);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.BlackCopyFrameErase);
            c.Total = GetCounterFromList(228);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.BlackFaceToFaceCopyFrameErase);
            c.Total = GetCounterFromList(229);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.ColorFaceToFaceCopyFrameErase);
            c.Total = GetCounterFromList(230);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.ColorBookletCopy);
            c.Total = GetCounterFromList(231);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.BlackBookletCopy);
            c.Total = GetCounterFromList(232);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.BlackFaceToFaceBookletCopy);
            c.Total = GetCounterFromList(233);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.ColorFaceToFaceBookletCopy);
            c.Total = GetCounterFromList(234);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.ColorSingleCopy);
            c.Total = GetCounterFromList(235);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.BlackSingleCopy);
            c.Total = GetCounterFromList(236);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.ColorFaceToFaceSingleCopy);
            c.Total = GetCounterFromList(237);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.BlackFaceToFaceSingleCopy);
            c.Total = GetCounterFromList(238);
            Statistic.AddCounter(this._printerDevice, c);

            // Indices 245 to 260 cover the 2Up, 4Up, 8Up and 16Up copies, four per layout, in
            // colour, black, colour face-to-face, black face-to-face order.
            c = new Counter(CounterType.ColorCopy2Up);
            c.Total = GetCounterFromList(245);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.BlackCopy2Up);
            c.Total = GetCounterFromList(246);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.ColorFaceToFaceCopy2Up);
            c.Total = GetCounterFromList(247);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.BlackFaceToFaceCopy2Up);
            c.Total = GetCounterFromList(248);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.ColorCopy4Up);
            c.Total = GetCounterFromList(249);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.BlackCopy4Up);
            c.Total = GetCounterFromList(250);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.ColorFaceToFaceCopy4Up);
            c.Total = GetCounterFromList(251);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.BlackFaceToFaceCopy4Up);
            c.Total = GetCounterFromList(252);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.ColorCopy8Up);
            c.Total = GetCounterFromList(253);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.BlackCopy8Up);
            c.Total = GetCounterFromList(254);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.ColorFaceToFaceCopy8Up);
            c.Total = GetCounterFromList(255);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.BlackFaceToFaceCopy8Up);
            c.Total = GetCounterFromList(256);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.ColorCopy16Up);
            c.Total = GetCounterFromList(257);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.BlackCopy16Up);
            c.Total = GetCounterFromList(258);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.ColorFaceToFaceCopy16Up);
            c.Total = GetCounterFromList(259);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.BlackFaceToFaceCopy16Up);
            c.Total = GetCounterFromList(260);
            Statistic.AddCounter(this._printerDevice, c);

            // Indices 261 to 264 cover chain edit in the same four-way split, and 265 and 266
            // cover colour and black overlay edit. The numbering then jumps to 273.
            c = new Counter(CounterType.ColorChainEdit);
            c.Total = GetCounterFromList(261);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.BlackChainEdit);
            c.Total = GetCounterFromList(262);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.ColorFaceToFaceChainEdit);
            c.Total = GetCounterFromList(263);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.BlackFaceToFaceChainEdit);
            c.Total = GetCounterFromList(264);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.ColorOverlayEdit);
            c.Total = GetCounterFromList(265);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.BlackOverlayEdit);
            c.Total = GetCounterFromList(266);
            Statistic.AddCounter(this._printerDevice, c);

            // Indices 273 to 294 repeat the booklet, single and N-up layouts with the
            // StampAndFrameErase suffix. The 16Up group stops after its two plain entries at 294;
            // its face-to-face forms are read later from 403 and 404.
            c = new Counter(CounterType.ColorBookletCopyStampAndFrameErase);
            c.Total = GetCounterFromList(273);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.BlackBookletCopyStampAndFrameErase);
            c.Total = GetCounterFromList(274);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.ColorFaceToFaceBookletCopyStampAndFrameErase);
            c.Total = GetCounterFromList(275);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.BlackFaceToFaceBookletCopyStampAndFrameErase);
            c.Total = GetCounterFromList(276);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.ColorSingleCopyStampAndFrameErase);
            c.Total = GetCounterFromList(277);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.BlackSingleCopyStampAndFrameErase);
            c.Total = GetCounterFromList(278);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.ColorFaceToFaceSingleCopyStampAndFrameErase);
            c.Total = GetCounterFromList(279);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.BlackFaceToFaceSingleCopyStampAndFrameErase);
            c.Total = GetCounterFromList(280);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.ColorCopy2UpStampAndFrameErase);
            c.Total = GetCounterFromList(281);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.BlackCopy2UpStampAndFrameErase);
            c.Total = GetCounterFromList(282);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.ColorFaceToFaceCopy2UpStampAndFrameErase);
            c.Total = GetCounterFromList(283);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.BlackFaceToFaceCopy2UpStampAndFrameErase);
            c.Total = GetCounterFromList(284);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.ColorCopy4UpStampAndFrameErase);
            c.Total = GetCounterFromList(285);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.BlackCopy4UpStampAndFrameErase);
            c.Total = GetCounterFromList(286);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.ColorFaceToFaceCopy4UpStampAndFrameErase);
            c.Total = GetCounterFromList(287);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.BlackFaceToFaceCopy4UpStampAndFrameErase);
            c.Total = GetCounterFromList(288);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.ColorCopy8UpStampAndFrameErase);
            c.Total = GetCounterFromList(289);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.BlackCopy8UpStampAndFrameErase);
            c.Total = GetCounterFromList(290);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.ColorFaceToFaceCopy8UpStampAndFrameErase);
            c.Total = GetCounterFromList(291);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.BlackFaceToFaceCopy8UpStampAndFrameErase);
            c.Total = GetCounterFromList(292);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.ColorCopy16UpStampAndFrameErase);
            c.Total = GetCounterFromList(293);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.BlackCopy16UpStampAndFrameErase);
            c.Total = GetCounterFromList(294);
            Statistic.AddCounter(this._printerDevice, c);

            // Indices 301 to 304 cover overlay edit with stamp and frame erase, in colour, black
            // and both face-to-face forms.
            c = new Counter(CounterType.ColorOverlayEditStampAndFrameErase);
            c.Total = GetCounterFromList(301);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.BlackOverlayEditStampAndFrameErase);
            c.Total = GetCounterFromList(302);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.ColorFaceToFaceOverlayEditStampAndFrameErase);
            c.Total = GetCounterFromList(303);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.BlackFaceToFaceOverlayEditSFrameErase);
            c.Total = GetCounterFromList(304);
            Statistic.AddCounter(this._printerDevice, c);

            // Indices 305 to 340 run the whole sequence again with the StampFrameErase suffix,
            // four counters each: plain copy, booklet, single, the four N-up layouts, chain edit
            // and overlay edit. Nine groups of four give the 36 indices.
            c = new Counter(CounterType.ColorCopyStampFrameErase);
            c.Total = GetCounterFromList(305);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.BlackCopyStampFrameErase);
            c.Total = GetCounterFromList(306);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.ColorFaceToFaceCopyStampFrameErase);
            c.Total = GetCounterFromList(307);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.BlackFaceToFaceCopyStampFrameErase);
            c.Total = GetCounterFromList(308);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.ColorBookletCopyStampFrameErase);
            c.Total = GetCounterFromList(309);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.BlackBookletCopyStampFrameErase);
            c.Total = GetCounterFromList(310);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.ColorFaceToFaceBookletCopyStampFrameErase);
            c.Total = GetCounterFromList(311);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.BlackFaceToFaceBookletCopyStampFrameErase);
            c.Total = GetCounterFromList(312);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.ColorSingleCopyStampFrameErase);
            c.Total = GetCounterFromList(313);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.BlackSingleCopyStampFrameErase);
            c.Total = GetCounterFromList(314);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.ColorFaceToFaceSingleCopyStampFrameErase);
            c.Total = GetCounterFromList(315);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.BlackFaceToFaceSingleCopyStampFrameErase);
            c.Total = GetCounterFromList(316);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.ColorCopy2UpStampFrameErase);
            c.Total = GetCounterFromList(317);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.BlackCopy2UpStampFrameErase);
            c.Total = GetCounterFromList(318);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.ColorFaceToFaceCopy2UpStampFrameErase);
            c.Total = GetCounterFromList(319);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.BlackFaceToFaceCopy2UpStampFrameErase);
            c.Total = GetCounterFromList(320);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.ColorCopy4UpStampFrameErase);
            c.Total = GetCounterFromList(321);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.BlackCopy4UpStampFrameErase);
            c.Total = GetCounterFromList(322);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.ColorFaceToFaceCopy4UpStampFrameErase);
            c.Total = GetCounterFromList(323);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.BlackFaceToFaceCopy4UpStampFrameErase);
            c.Total = GetCounterFromList(324);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.ColorCopy8UpStampFrameErase);
            c.Total = GetCounterFromList(325);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.BlackCopy8UpStampFrameErase);
            c.Total = GetCounterFromList(326);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.ColorFaceToFaceCopy8UpStampFrameErase);
            c.Total = GetCounterFromList(327);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.BlackFaceToFaceCopy8UpStampFrameErase);
            c.Total = GetCounterFromList(328);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.ColorCopy16UpStampFrameErase);
            c.Total = GetCounterFromList(329);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.BlackCopy16UpStampFrameErase);
            c.Total = GetCounterFromList(330);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.ColorFaceToFaceCopy16UpStampFrameErase);
            c.Total = GetCounterFromList(331);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.BlackFaceToFaceCopy16UpStampFrameErase);
            c.Total = GetCounterFromList(332);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.ColorChainEditStampFrameErase);
            c.Total = GetCounterFromList(333);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.BlackChainEditStampFrameErase);
            c.Total = GetCounterFromList(334);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.ColorFaceToFaceChainEditStampFrameErase);
            c.Total = GetCounterFromList(335);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.BlackFaceToFaceChainEditStampFrameErase);
            c.Total = GetCounterFromList(336);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.ColorOverlayEditStampFrameErase);
            c.Total = GetCounterFromList(337);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.BlackOverlayEditStampFrameErase);
            c.Total = GetCounterFromList(338);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.ColorFaceToFaceOverlayEditStampFrameErase);
            c.Total = GetCounterFromList(339);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.BlackFaceToFaceOverlayEditSSFrameErase);
            c.Total = GetCounterFromList(340);
            Statistic.AddCounter(this._printerDevice, c);

            // Indices 341 to 355 hold a FrameAndStampErase series. The explicit blocks request 341
            // to 346 and then 351 to 355; 347 to 350 are not among them.
            c = new Counter(CounterType.ColorCopyFrameAndStampErase);
            c.Total = GetCounterFromList(341);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.BlackCopyFrameAndStampErase);
            c.Total = GetCounterFromList(342);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.ColorFaceToFaceCopyFrameAndStampErase);
            c.Total = GetCounterFromList(343);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.BlackFaceToFaceCopyFrameAndStampErase);
            c.Total = GetCounterFromList(344);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.ColorBookletCopyFrameAndStampErase);
            c.Total = GetCounterFromList(345);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.BlackBookletCopyFrameAndStampErase);
            c.Total = GetCounterFromList(346);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.ColorFaceToFaceSingleCopyFrameAndStampErase);
            c.Total = GetCounterFromList(351);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.BlackFaceToFaceSingleCopyFrameAndStampErase);
            c.Total = GetCounterFromList(352);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.ColorCopy2UpFrameAndStampErase);
            c.Total = GetCounterFromList(353);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.BlackCopy2UpFrameAndStampErase);
            c.Total = GetCounterFromList(354);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.ColorFaceToFaceCopy2UpFrameAndStampErase);
            c.Total = GetCounterFromList(355);
            Statistic.AddCounter(this._printerDevice, c);

            // The 400 range mixes numbered CanonCounter types with named ones: 401, 402 and 409 to
            // 411 use numbered types, while 403 to 408 and 412 to 422 use named types.
            c = new Counter(CounterType.CanonCounter401);
            c.Total = GetCounterFromList(401);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter402);
            c.Total = GetCounterFromList(402);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.ColorFaceToFaceCopy16UpStampAndFrameErase);
            c.Total = GetCounterFromList(403);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.BlackFaceToFaceCopy16UpStampAndFrameErase);
            c.Total = GetCounterFromList(404);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.ColorChainEditStampAndFrameErase);
            c.Total = GetCounterFromList(405);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.BlackChainEditStampAndFrameErase);
            c.Total = GetCounterFromList(406);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.ColorFaceToFaceChainEditStampAndFrameErase);
            c.Total = GetCounterFromList(407);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.BlackFaceToFaceChainEditStampAndFrameErase);
            c.Total = GetCounterFromList(408);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter409);
            c.Total = GetCounterFromList(409);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter410);
            c.Total = GetCounterFromList(410);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter411);
            c.Total = GetCounterFromList(411);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.BlackFaceToFaceOverlayEditFrameAndStampErase);
            c.Total = GetCounterFromList(412);
            Statistic.AddCounter(this._printerDevice, c);

            // Indices 413 to 422 cover the Edit, Report and RectoVerso erase counters, one index
            // each, with no gaps.
            c = new Counter(CounterType.EditFrameErase);
            c.Total = GetCounterFromList(413);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.EditStampErase);
            c.Total = GetCounterFromList(414);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.EditFrameAndStampErase);
            c.Total = GetCounterFromList(415);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.ReportFrameErase);
            c.Total = GetCounterFromList(416);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.RectoVersoCopyFrameErase);
            c.Total = GetCounterFromList(417);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.RectoVersoCopyStampErase);
            c.Total = GetCounterFromList(418);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.RectoVersoCopyFrameAndStampErase);
            c.Total = GetCounterFromList(419);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.RectoVersoCopyFrameAndStampErase2);
            c.Total = GetCounterFromList(420);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.RectoVersoCopyStampFrameErase);
            c.Total = GetCounterFromList(421);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.RectoVersoCopyStampAndFrameErase);
            c.Total = GetCounterFromList(422);
            Statistic.AddCounter(this._printerDevice, c);

            // Indices 501 to 512 cover the copy totals and end with the scan total. 501 is read a
            // second time here, after the Copy counter near the top of the method.
            c = new Counter(CounterType.GeneralTotalCopy);
            c.Total = GetCounterFromList(501);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.ColorTotalCopy);
            c.Total = GetCounterFromList(502);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.BlackTotalCopy);
            c.Total = GetCounterFromList(503);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.BlackFaceToFaceTotalCopy);
            c.Total = GetCounterFromList(504);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.ColorFaceToFaceTotalCopy);
            c.Total = GetCounterFromList(505);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.MonochromeTotalCopy);
            c.Total = GetCounterFromList(506);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.BlackTotalCopies);
            c.Total = GetCounterFromList(507);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.BlackFaceToFaceTotalCopies);
            c.Total = GetCounterFromList(508);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.ColorFaceToFaceTotalCopies);
            c.Total = GetCounterFromList(509);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.MonochromeTotalCopies);
            c.Total = GetCounterFromList(510);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.TotalCopies);
            c.Total = GetCounterFromList(511);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.ScanTotal);
            c.Total = GetCounterFromList(512);
            Statistic.AddCounter(this._printerDevice, c);

            // From 601 onward every counter type is named CanonCounter followed by its own index,
            // so the type name and the requested index match in these blocks. Some indices are
            // skipped, for example 627 to 630.
            c = new Counter(CounterType.CanonCounter601);
            c.Total = GetCounterFromList(601);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter602);
            c.Total = GetCounterFromList(602);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter603);
            c.Total = GetCounterFromList(603);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter604);
            c.Total = GetCounterFromList(604);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter605);
            c.Total = GetCounterFromList(605);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter606);
            c.Total = GetCounterFromList(606);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter607);
            c.Total = GetCounterFromList(607);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter608);
            c.Total = GetCounterFromList(608);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter609);
            c.Total = GetCounterFromList(609);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter610);
            c.Total = GetCounterFromList(610);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter611);
            c.Total = GetCounterFromList(611);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter612);
            c.Total = GetCounterFromList(612);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter613);
            c.Total = GetCounterFromList(613);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter614);
            c.Total = GetCounterFromList(614);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter615);
            c.Total = GetCounterFromList(615);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter616);
            c.Total = GetCounterFromList(616);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter617);
            c.Total = GetCounterFromList(617);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter618);
            c.Total = GetCounterFromList(618);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter619);
            c.Total = GetCounterFromList(619);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter620);
            c.Total = GetCounterFromList(620);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter621);
            c.Total = GetCounterFromList(621);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter622);
            c.Total = GetCounterFromList(622);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter623);
            c.Total = GetCounterFromList(623);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter624);
            c.Total = GetCounterFromList(624);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter625);
            c.Total = GetCounterFromList(625);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter626);
            c.Total = GetCounterFromList(626);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter631);
            c.Total = GetCounterFromList(631);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter632);
            c.Total = GetCounterFromList(632);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter633);
            c.Total = GetCounterFromList(633);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter634);
            c.Total = GetCounterFromList(634);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter635);
            c.Total = GetCounterFromList(635);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter636);
            c.Total = GetCounterFromList(636);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter639);
            c.Total = GetCounterFromList(639);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter640);
            c.Total = GetCounterFromList(640);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter641);
            c.Total = GetCounterFromList(641);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter642);
            c.Total = GetCounterFromList(642);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter645);
            c.Total = GetCounterFromList(645);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter646);
            c.Total = GetCounterFromList(646);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter651);
            c.Total = GetCounterFromList(651);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter652);
            c.Total = GetCounterFromList(652);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter655);
            c.Total = GetCounterFromList(655);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter656);
            c.Total = GetCounterFromList(656);
            Statistic.AddCounter(this._printerDevice, c);

            // The 700 range follows the same naming rule, with gaps such as 707 and 708 and the
            // run from 727 to 742.
            c = new Counter(CounterType.CanonCounter701);
            c.Total = GetCounterFromList(701);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter702);
            c.Total = GetCounterFromList(702);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter703);
            c.Total = GetCounterFromList(703);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter704);
            c.Total = GetCounterFromList(704);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter705);
            c.Total = GetCounterFromList(705);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter706);
            c.Total = GetCounterFromList(706);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter709);
            c.Total = GetCounterFromList(709);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter710);
            c.Total = GetCounterFromList(710);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter711);
            c.Total = GetCounterFromList(711);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter712);
            c.Total = GetCounterFromList(712);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter715);
            c.Total = GetCounterFromList(715);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter716);
            c.Total = GetCounterFromList(716);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter721);
            c.Total = GetCounterFromList(721);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter722);
            c.Total = GetCounterFromList(722);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter725);
            c.Total = GetCounterFromList(725);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter726);
            c.Total = GetCounterFromList(726);
            Statistic.AddCounter(this._printerDevice, c);

            // From 743 to 774 the indices are contiguous, 32 counters in a row.
            c = new Counter(CounterType.CanonCounter743);
            c.Total = GetCounterFromList(743);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter744);
            c.Total = GetCounterFromList(744);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter745);
            c.Total = GetCounterFromList(745);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter746);
            c.Total = GetCounterFromList(746);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter747);
            c.Total = GetCounterFromList(747);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter748);
            c.Total = GetCounterFromList(748);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter749);
            c.Total = GetCounterFromList(749);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter750);
            c.Total = GetCounterFromList(750);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter751);
            c.Total = GetCounterFromList(751);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter752);
            c.Total = GetCounterFromList(752);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter753);
            c.Total = GetCounterFromList(753);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter754);
            c.Total = GetCounterFromList(754);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter755);
            c.Total = GetCounterFromList(755);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter756);
            c.Total = GetCounterFromList(756);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter757);
            c.Total = GetCounterFromList(757);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter758);
            c.Total = GetCounterFromList(758);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter759);
            c.Total = GetCounterFromList(759);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter760);
            c.Total = GetCounterFromList(760);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter761);
            c.Total = GetCounterFromList(761);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter762);
            c.Total = GetCounterFromList(762);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter763);
            c.Total = GetCounterFromList(763);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter764);
            c.Total = GetCounterFromList(764);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter765);
            c.Total = GetCounterFromList(765);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter766);
            c.Total = GetCounterFromList(766);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter767);
            c.Total = GetCounterFromList(767);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter768);
            c.Total = GetCounterFromList(768);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter769);
            c.Total = GetCounterFromList(769);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter770);
            c.Total = GetCounterFromList(770);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter771);
            c.Total = GetCounterFromList(771);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter772);
            c.Total = GetCounterFromList(772);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter773);
            c.Total = GetCounterFromList(773);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter774);
            c.Total = GetCounterFromList(774);
            Statistic.AddCounter(this._printerDevice, c);

            // The 800 range keeps the same naming rule with gaps and ends at 826. The next
            // explicit block jumps to 915.
            c = new Counter(CounterType.CanonCounter801);
            c.Total = GetCounterFromList(801);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter802);
            c.Total = GetCounterFromList(802);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter803);
            c.Total = GetCounterFromList(803);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter804);
            c.Total = GetCounterFromList(804);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter805);
            c.Total = GetCounterFromList(805);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter806);
            c.Total = GetCounterFromList(806);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter809);
            c.Total = GetCounterFromList(809);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter810);
            c.Total = GetCounterFromList(810);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter811);
            c.Total = GetCounterFromList(811);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter812);
            c.Total = GetCounterFromList(812);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter815);
            c.Total = GetCounterFromList(815);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter816);
            c.Total = GetCounterFromList(816);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter821);
            c.Total = GetCounterFromList(821);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter822);
            c.Total = GetCounterFromList(822);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter825);
            c.Total = GetCounterFromList(825);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter826);
            c.Total = GetCounterFromList(826);
            Statistic.AddCounter(this._printerDevice, c);

            // The last explicit blocks request pairs in the 900 range, from 915 to 946. After them
            // only the enum-driven counters remain.
            c = new Counter(CounterType.CanonCounter915);
            c.Total = GetCounterFromList(915);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter916);
            c.Total = GetCounterFromList(916);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter917);
            c.Total = GetCounterFromList(917);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter918);
            c.Total = GetCounterFromList(918);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter921);
            c.Total = GetCounterFromList(921);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter922);
            c.Total = GetCounterFromList(922);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter929);
            c.Total = GetCounterFromList(929);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter930);
            c.Total = GetCounterFromList(930);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter937);
            c.Total = GetCounterFromList(937);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter938);
            c.Total = GetCounterFromList(938);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter939);
            c.Total = GetCounterFromList(939);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter940);
            c.Total = GetCounterFromList(940);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter945);
            c.Total = GetCounterFromList(945);
            Statistic.AddCounter(this._printerDevice, c);

            c = new Counter(CounterType.CanonCounter946);
            c.Total = GetCounterFromList(946);
            Statistic.AddCounter(this._printerDevice, c);

            // After the explicit blocks, every member of CanonDeaultEngineExtraCounters becomes
            // one more counter. The member name does double duty: it must match a CounterType
            // name, and what remains after removing "c_" must be the table index. A counter of
            // this kind can be added with just a new enum member, provided CounterType has a
            // member of the same name.
            foreach (Enum e in Enum.GetValues(typeof(CanonDeaultEngineExtraCounters)))
            {
                // Enum.Parse matches the whole member name, prefix included, ignoring case. If
                // CounterType has no such name it throws ArgumentException, the loop stops, and
                // the extra counters after it are not registered.
                c = new Counter((CounterType)Enum.Parse(typeof(CounterType), e.ToString(), true));
                // The name is lowercased before "c_" is removed, so an upper-case prefix is
                // stripped too. For a member of the form C_950 the steps are "C_950", "c_950",
                // "950", then 950. Replace removes every "c_" in the text, not only a leading one.
                // Anything left that is not a decimal integer makes Convert.ToInt32 throw
                // FormatException.
                int tmp = Convert.ToInt32(e.ToString().ToLower().Replace("c_", ""));
                // Extra counters use the same primary-then-secondary lookup as the explicit
                // blocks. An index missing from both tables therefore registers a counter whose
                // Total is 0.
                c.Total = GetCounterFromList(tmp);
                Statistic.AddCounter(this._printerDevice, c);
            }
        }

        /// <summary>
        /// Turns a table index into a counter value. It builds the OID key from the table root plus
        /// the index, so index 101 becomes the primary key ending in .1.4.1.4.101. It tries the
        /// primary table and, when that yields null or the text "0", tries the same index under the
        /// secondary root. For index 122: primary "0" and secondary "17" give 17; primary "250"
        /// gives 250 and the secondary is never read.
        /// </summary>
        private int GetCounterFromList(int v)
        {
            // Starts at "0" so that two empty tables yield 0 without any lookup. An empty primary
            // table still lets the secondary table be consulted.
            string value = "0";

            // The secondary fallback sits inside this block, so it is reached only when either
            // walk returned at least one entry.
            if (_PrimaryCounterList.Count > 0 || _SecundaryCounterList.Count > 0)
            {
                // Keys are stored exactly as GetNextResponse wrote them back, which may or may not
                // include a leading dot, so the undotted form is tried first and the dotted form
                // second. When neither is present, TryGetValue sets value to null. That overwrites
                // the initial "0" and sends the lookup on to the secondary table.
                if (_PrimaryCounterList.ContainsKey("1.3.6.1.4.1.1602.1.11.1.4.1.4." + v))
                    _PrimaryCounterList.TryGetValue("1.3.6.1.4.1.1602.1.11.1.4.1.4." + v, out value);
                else _PrimaryCounterList.TryGetValue(".1.3.6.1.4.1.1602.1.11.1.4.1.4." + v, out value);

                // The zero test is an exact string comparison, so only the text "0" or a missing
                // entry triggers the fallback. A primary zero therefore never hides a non-zero
                // secondary value, and a non-zero primary value always wins.
                if (value == null || value == "0")
                {
                    // The same two-form lookup against the secondary root. If the secondary also
                    // lacks the index, value becomes null; if it holds "0", the result stays zero.
                    if (_SecundaryCounterList.ContainsKey("1.3.6.1.4.1.1602.1.11.1.3.1.4." + v))
                        _SecundaryCounterList.TryGetValue("1.3.6.1.4.1.1602.1.11.1.3.1.4." + v, out value);
                    else _SecundaryCounterList.TryGetValue(".1.3.6.1.4.1.1602.1.11.1.3.1.4." + v, out value);
                }
            }

            // Convert.ToInt32 returns 0 for a null string, so an index missing from both tables
            // yields 0. Text that is not a decimal integer throws FormatException, and a number
            // outside the int range throws OverflowException. Either exception leaves
            // LoadCountersList and stops the remaining counters from being added.
            return Convert.ToInt32(value);
        }
    }
}
