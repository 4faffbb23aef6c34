/*
 * Reads page and usage counters from a printer over SNMP and records them as Counter objects for
 * that printer. The constructor walks two OID subtrees once, page by page through
 * SnmpHelper.GetBulkResponse, and caches each as a string-to-string map from OID to value.
 * LoadCountersList then builds the counters: one from a single GetResponseInt32 request on
 * OIDGeneral, the rest by numeric index through GetCounterFromList. GetCounterFromList looks each
 * index up in the first cached map and falls back to the second when the first gives nothing or
 * "0". Each finished Counter goes to Statistic.AddCounter together with the device, so the
 * reported values reflect the cached maps taken when the engine was constructed.
 */
using System;
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Business;
using System.Linq;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.CanonModels
{
    /// <summary>
    /// CanonDefaultEngine extends CanonStatistics and provides LoadCountersList; it relies on the
    /// inherited _printerDevice field and OIDGeneral and on the shared SnmpHelper and Statistic
    /// helpers. All subtree walking happens in the constructor, so creating an instance is what
    /// costs network traffic, while LoadCountersList makes one request and otherwise reads the two
    /// cached dictionaries.
    /// </summary>
    public class CanonDefaultEngine : CanonStatistics
    {
        /// <summary>
        /// Pairs from the subtree rooted at 1.3.6.1.4.1.1602.1.11.1.4.1.4, keyed by the full OID
        /// string in whatever form SnmpHelper returns it, with or without a leading dot. It is
        /// assigned only in the constructor, so it is a snapshot; GetCounterFromList reads it first
        /// for every index.
        /// </summary>
        private Dictionary<string, string> _PrimaryCounterList;
        /// <summary>
        /// Pairs from the subtree rooted at 1.3.6.1.4.1.1602.1.11.1.3.1.4, filled the same way as
        /// the primary list. GetCounterFromList reads it only as a fallback, when the primary list
        /// is non-empty but gives null or "0" for an index.
        /// </summary>
        private Dictionary<string, string> _SecundaryCounterList;

        /// <summary>
        /// Both lists are loaded eagerly here, so the cost of the two subtree walks is paid when
        /// the engine is built, before LoadCountersList is ever called.
        /// </summary>
        public CanonDefaultEngine(PrinterDevice pd)
        {
            // LoadOidList sends its requests with the _printerDevice field, so this assignment has
            // to come before the two loads below; swapping the order would query whatever device
            // the field held before.
            _printerDevice = pd;
            // Primary walk. GetCounterFromList builds its lookup keys by appending "." and an
            // index to this same root string, so a change to the root here has to be matched there
            // or every lookup misses.
            _PrimaryCounterList = LoadOidList(_printerDevice, "1.3.6.1.4.1.1602.1.11.1.4.1.4");
            // Secondary walk over a second root. The same rule applies: the fallback keys in
            // GetCounterFromList repeat this root string literally.
            _SecundaryCounterList = LoadOidList(_printerDevice, "1.3.6.1.4.1.1602.1.11.1.3.1.4");
        }

        /// <summary>
        /// Walks one OID subtree by repeated bulk requests and merges every returned pair into one
        /// dictionary. Each request resumes from the last key of the previous reply, and the walk
        /// stops when that key no longer contains the root string, when a reply is null or empty,
        /// or at once if the first reply is empty. For example, with root R, if the first reply
        /// ends at R.130 and the second ends on a key outside R, two requests are sent and the
        /// pairs of both replies are kept.
        /// </summary>
        private Dictionary<string, string> LoadOidList(PrinterDevice printerDevice, string oid)
        {
            // The first request names the root with a leading dot; later requests reuse keys in
            // whatever form the helper returned them, and GetCounterFromList tries both the dotted
            // and the undotted key form so either style is matched.
            string counter = "." + oid;
            // The reply is cast straight to Dictionary<string, string>, so a reply of any other
            // runtime type throws InvalidCastException. The 0 and 30 arguments are the same on
            // every page of the walk, so each page holds whatever the helper returns for them.
            Dictionary<string, string> result = (Dictionary<string, string>)SnmpHelper.GetBulkResponse(new string[] { counter }, 0, 30, _printerDevice);

            // An empty first reply skips the walk and the empty dictionary is returned; for the
            // primary list this makes GetCounterFromList return 0 for every index without looking
            // at the secondary list.
            if (result.Count > 0)
            {
                // The last key in the reply's enumeration order becomes the resume point for the
                // next request.
                counter = result.Last().Key;

                // Contains is a plain substring test against the root without its leading dot, so
                // it matches both dotted and undotted keys. A key such as one ending in
                // 1.11.1.4.1.5.1 does not contain a root ending in 1.11.1.4.1.4, so a reply that
                // ends there ends the loop.
                while (counter.Contains(oid))
                {
                    if (result == null)
                        break;

                    // Each page starts at the last key seen, so successive pages move through the
                    // subtree in the order the device reports its keys.
                    Dictionary<string, string> result2 = (Dictionary<string, string>)SnmpHelper.GetBulkResponse(new string[] { counter }, 0, 30, _printerDevice);
                    // A null or empty reply ends the walk with what has been gathered so far
                    // instead of raising. A device that stops answering partway therefore leaves a
                    // partial list, and the missing indices later read as 0 or fall back to the
                    // secondary list.
                    if (result2 == null || result2.Count == 0)
                        break;
                    // Merge step: only keys not yet present are added, so when two pages overlap
                    // the value from the earlier page is kept and Add never throws on a duplicate
                    // key.
                    foreach (KeyValuePair<string, string> item in result2)
                    {
                        if (!result.ContainsKey(item.Key))
                        {
                            result.Add(item.Key, item.Value);
                        }
                    }
                    // The next page resumes from the last key of the reply just received. When
                    // every key of that reply was already present, result gains nothing, so its
                    // own last entry would not move; result2 is the reply that shows where the
                    // device stopped.
                    counter = result2.Last().Key;
                }
            }
            // Returns the merged dictionary. It can hold pairs past the root taken from the final
            // page, but GetCounterFromList only looks up exact keys under each root, so those
            // extra pairs are never read.
            return result;
        }

        /// <summary>
        /// Builds every counter for the device and hands each to Statistic.AddCounter in turn. Only
        /// the first counter makes a new request, GetResponseInt32 on OIDGeneral; all the others
        /// are lookups in the two lists cached by the constructor, so calling this twice on one
        /// instance reports the same values for them. A missing or zero index still produces a
        /// counter with Total 0 that is passed to AddCounter rather than skipped.
        /// </summary>
        public override void LoadCountersList()
        {
            // tmpCounter is reassigned to a new Counter for every entry, so each AddCounter call
            // receives its own object and later assignments do not touch counters already handed
            // over.
            Counter tmpCounter = new Counter(CounterType.TotalPagesCount);
            // The total page count comes from the single value at OIDGeneral, which is inherited
            // from CanonStatistics, and not from either cached list; it is the only live request
            // this method makes.
            tmpCounter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            // FullColor combines four indices: Total from 101, Mono from 108, and Color as the sum
            // of 122 and 123. For example, if index 122 reads 500 and 123 reads 20, Color becomes
            // 520; a missing index adds 0 to the sum.
            tmpCounter = new Counter(CounterType.FullColor);
            tmpCounter.Total = GetCounterFromList(101);
            // Index 108 is read again below as the total of c_1Cyan, so these two values always
            // match.
            tmpCounter.Mono = GetCounterFromList(108);
            tmpCounter.Color = GetCounterFromList(122);
            // Color is first set from 122 and then increased by 123. Each read goes through its
            // own primary-then-secondary lookup, so the two halves of the sum can come from
            // different lists.
            tmpCounter.Color += GetCounterFromList(123);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            // AccumulatedCoverage reads 103, 112 and 122. Index 122 is also half of the FullColor
            // Color sum above, so the same cached value feeds both counters.
            tmpCounter = new Counter(CounterType.AccumulatedCoverage);
            tmpCounter.Total = GetCounterFromList(103);
            tmpCounter.Mono = GetCounterFromList(112);
            // Only index 122 is used here, not the 122 plus 123 sum that FullColor uses for its
            // Color.
            tmpCounter.Color = GetCounterFromList(122);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            // BlackBlack sets only Total, from index 114, which is read again further down as the
            // total of c_2Cyan.
            tmpCounter = new Counter(CounterType.BlackBlack);
            tmpCounter.Total = GetCounterFromList(114);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            // AnyPagesCount reads index 501, the same index later used for c_48Mono, so both
            // counters always carry equal totals.
            tmpCounter = new Counter(CounterType.AnyPagesCount);
            tmpCounter.Total = GetCounterFromList(501);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            // CyanChannel reads index 801, the same index later used for c_67FullColor.
            tmpCounter = new Counter(CounterType.CyanChannel);
            tmpCounter.Total = GetCounterFromList(801);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            // From here each CounterType named c_N plus a channel gets only a Total, read from one
            // index. c_0 takes indices 101 to 106 in the order Cyan, Magenta, Yellow, Black, Mono,
            // FullColor; 101 is also the FullColor total and 103 the AccumulatedCoverage total
            // above.
            tmpCounter = new Counter(CounterType.c_0Cyan);
            tmpCounter.Total = GetCounterFromList(101);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_0Magenta);
            tmpCounter.Total = GetCounterFromList(102);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_0Yellow);
            tmpCounter.Total = GetCounterFromList(103);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_0Black);
            tmpCounter.Total = GetCounterFromList(104);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_0Mono);
            tmpCounter.Total = GetCounterFromList(105);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_0FullColor);
            tmpCounter.Total = GetCounterFromList(106);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            // c_1 takes 108 to 113, so index 107 is not read. Its Cyan (108) equals the FullColor
            // Mono value and its Mono (112) equals the AccumulatedCoverage Mono value.
            tmpCounter = new Counter(CounterType.c_1Cyan);
            tmpCounter.Total = GetCounterFromList(108);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_1Magenta);
            tmpCounter.Total = GetCounterFromList(109);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_1Yellow);
            tmpCounter.Total = GetCounterFromList(110);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_1Black);
            tmpCounter.Total = GetCounterFromList(111);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_1Mono);
            tmpCounter.Total = GetCounterFromList(112);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_1FullColor);
            tmpCounter.Total = GetCounterFromList(113);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            // c_2 takes 114 to 119; its Cyan shares index 114 with BlackBlack.
            tmpCounter = new Counter(CounterType.c_2Cyan);
            tmpCounter.Total = GetCounterFromList(114);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_2Magenta);
            tmpCounter.Total = GetCounterFromList(115);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_2Yellow);
            tmpCounter.Total = GetCounterFromList(116);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_2Black);
            tmpCounter.Total = GetCounterFromList(117);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_2Mono);
            tmpCounter.Total = GetCounterFromList(118);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_2FullColor);
            tmpCounter.Total = GetCounterFromList(119);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            // c_3 takes 120 to 125. Its Yellow and Black, 122 and 123, are the same two indices
            // summed for the FullColor Color value.
            tmpCounter = new Counter(CounterType.c_3Cyan);
            tmpCounter.Total = GetCounterFromList(120);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_3Magenta);
            tmpCounter.Total = GetCounterFromList(121);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_3Yellow);
            tmpCounter.Total = GetCounterFromList(122);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_3Black);
            tmpCounter.Total = GetCounterFromList(123);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_3Mono);
            tmpCounter.Total = GetCounterFromList(124);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_3FullColor);
            tmpCounter.Total = GetCounterFromList(125);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            // c_4 takes 126 to 131. From c_1 through c_11 each group takes the next six indices,
            // so group N starts at 102 + 6N; for c_4 that is 102 + 24 = 126.
            tmpCounter = new Counter(CounterType.c_4Cyan);
            tmpCounter.Total = GetCounterFromList(126);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_4Magenta);
            tmpCounter.Total = GetCounterFromList(127);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_4Yellow);
            tmpCounter.Total = GetCounterFromList(128);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_4Black);
            tmpCounter.Total = GetCounterFromList(129);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_4Mono);
            tmpCounter.Total = GetCounterFromList(130);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_4FullColor);
            tmpCounter.Total = GetCounterFromList(131);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            // c_5 takes 132 to 137, following the six-per-group run.
            tmpCounter = new Counter(CounterType.c_5Cyan);
            tmpCounter.Total = GetCounterFromList(132);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_5Magenta);
            tmpCounter.Total = GetCounterFromList(133);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_5Yellow);
            tmpCounter.Total = GetCounterFromList(134);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_5Black);
            tmpCounter.Total = GetCounterFromList(135);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_5Mono);
            tmpCounter.Total = GetCounterFromList(136);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_5FullColor);
            tmpCounter.Total = GetCounterFromList(137);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            // c_6 takes 138 to 143.
            tmpCounter = new Counter(CounterType.c_6Cyan);
            tmpCounter.Total = GetCounterFromList(138);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_6Magenta);
            tmpCounter.Total = GetCounterFromList(139);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_6Yellow);
            tmpCounter.Total = GetCounterFromList(140);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_6Black);
            tmpCounter.Total = GetCounterFromList(141);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_6Mono);
            tmpCounter.Total = GetCounterFromList(142);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_6FullColor);
            tmpCounter.Total = GetCounterFromList(143);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            // c_7 takes 144 to 149.
            tmpCounter = new Counter(CounterType.c_7Cyan);
            tmpCounter.Total = GetCounterFromList(144);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_7Magenta);
            tmpCounter.Total = GetCounterFromList(145);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_7Yellow);
            tmpCounter.Total = GetCounterFromList(146);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_7Black);
            tmpCounter.Total = GetCounterFromList(147);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_7Mono);
            tmpCounter.Total = GetCounterFromList(148);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_7FullColor);
            tmpCounter.Total = GetCounterFromList(149);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            // c_8 takes 150 to 155.
            tmpCounter = new Counter(CounterType.c_8Cyan);
            tmpCounter.Total = GetCounterFromList(150);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_8Magenta);
            tmpCounter.Total = GetCounterFromList(151);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_8Yellow);
            tmpCounter.Total = GetCounterFromList(152);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_8Black);
            tmpCounter.Total = GetCounterFromList(153);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_8Mono);
            tmpCounter.Total = GetCounterFromList(154);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_8FullColor);
            tmpCounter.Total = GetCounterFromList(155);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            // c_9 takes 156 to 161.
            tmpCounter = new Counter(CounterType.c_9Cyan);
            tmpCounter.Total = GetCounterFromList(156);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_9Magenta);
            tmpCounter.Total = GetCounterFromList(157);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_9Yellow);
            tmpCounter.Total = GetCounterFromList(158);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_9Black);
            tmpCounter.Total = GetCounterFromList(159);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_9Mono);
            tmpCounter.Total = GetCounterFromList(160);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_9FullColor);
            tmpCounter.Total = GetCounterFromList(161);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            // c_10 takes 162 to 167, that is 102 + 60 for its Cyan.
            tmpCounter = new Counter(CounterType.c_10Cyan);
            tmpCounter.Total = GetCounterFromList(162);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_10Magenta);
            tmpCounter.Total = GetCounterFromList(163);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_10Yellow);
            tmpCounter.Total = GetCounterFromList(164);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_10Black);
            tmpCounter.Total = GetCounterFromList(165);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_10Mono);
            tmpCounter.Total = GetCounterFromList(166);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_10FullColor);
            tmpCounter.Total = GetCounterFromList(167);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            // c_11 takes 168 to 173 and is the last group of the 102 + 6N run.
            tmpCounter = new Counter(CounterType.c_11Cyan);
            tmpCounter.Total = GetCounterFromList(168);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_11Magenta);
            tmpCounter.Total = GetCounterFromList(169);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_11Yellow);
            tmpCounter.Total = GetCounterFromList(170);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_11Black);
            tmpCounter.Total = GetCounterFromList(171);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_11Mono);
            tmpCounter.Total = GetCounterFromList(172);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_11FullColor);
            tmpCounter.Total = GetCounterFromList(173);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            // c_12 breaks the run: Cyan to Black take 181 to 184, then Mono and FullColor jump to
            // 201 and 202. Indices 174 to 180 and 185 to 200 are not read by the explicit list.
            tmpCounter = new Counter(CounterType.c_12Cyan);
            tmpCounter.Total = GetCounterFromList(181);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_12Magenta);
            tmpCounter.Total = GetCounterFromList(182);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_12Yellow);
            tmpCounter.Total = GetCounterFromList(183);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_12Black);
            tmpCounter.Total = GetCounterFromList(184);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_12Mono);
            tmpCounter.Total = GetCounterFromList(201);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_12FullColor);
            tmpCounter.Total = GetCounterFromList(202);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            // c_13 takes 203 and 204, then Yellow skips to 206, leaving 205 unread, and Black,
            // Mono and FullColor take 207 to 209.
            tmpCounter = new Counter(CounterType.c_13Cyan);
            tmpCounter.Total = GetCounterFromList(203);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_13Magenta);
            tmpCounter.Total = GetCounterFromList(204);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_13Yellow);
            tmpCounter.Total = GetCounterFromList(206);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_13Black);
            tmpCounter.Total = GetCounterFromList(207);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_13Mono);
            tmpCounter.Total = GetCounterFromList(208);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_13FullColor);
            tmpCounter.Total = GetCounterFromList(209);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            // c_14 takes 210 to 212 for Cyan, Magenta and Yellow, then Black at 217, Mono at 219
            // and FullColor at 220; 213 to 216 and 218 are not read.
            tmpCounter = new Counter(CounterType.c_14Cyan);
            tmpCounter.Total = GetCounterFromList(210);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_14Magenta);
            tmpCounter.Total = GetCounterFromList(211);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_14Yellow);
            tmpCounter.Total = GetCounterFromList(212);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_14Black);
            tmpCounter.Total = GetCounterFromList(217);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_14Mono);
            tmpCounter.Total = GetCounterFromList(219);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_14FullColor);
            tmpCounter.Total = GetCounterFromList(220);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            // c_15 takes 221 to 226 without gaps.
            tmpCounter = new Counter(CounterType.c_15Cyan);
            tmpCounter.Total = GetCounterFromList(221);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_15Magenta);
            tmpCounter.Total = GetCounterFromList(222);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_15Yellow);
            tmpCounter.Total = GetCounterFromList(223);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_15Black);
            tmpCounter.Total = GetCounterFromList(224);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_15Mono);
            tmpCounter.Total = GetCounterFromList(225);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_15FullColor);
            tmpCounter.Total = GetCounterFromList(226);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            // c_16 takes 227 to 232.
            tmpCounter = new Counter(CounterType.c_16Cyan);
            tmpCounter.Total = GetCounterFromList(227);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_16Magenta);
            tmpCounter.Total = GetCounterFromList(228);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_16Yellow);
            tmpCounter.Total = GetCounterFromList(229);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_16Black);
            tmpCounter.Total = GetCounterFromList(230);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_16Mono);
            tmpCounter.Total = GetCounterFromList(231);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_16FullColor);
            tmpCounter.Total = GetCounterFromList(232);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            // c_17 takes 233 to 238.
            tmpCounter = new Counter(CounterType.c_17Cyan);
            tmpCounter.Total = GetCounterFromList(233);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_17Magenta);
            tmpCounter.Total = GetCounterFromList(234);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_17Yellow);
            tmpCounter.Total = GetCounterFromList(235);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_17Black);
            tmpCounter.Total = GetCounterFromList(236);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_17Mono);
            tmpCounter.Total = GetCounterFromList(237);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_17FullColor);
            tmpCounter.Total = GetCounterFromList(238);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            // c_18 resumes after a gap at 245 to 250; 239 to 244 are not read.
            tmpCounter = new Counter(CounterType.c_18Cyan);
            tmpCounter.Total = GetCounterFromList(245);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_18Magenta);
            tmpCounter.Total = GetCounterFromList(246);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_18Yellow);
            tmpCounter.Total = GetCounterFromList(247);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_18Black);
            tmpCounter.Total = GetCounterFromList(248);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_18Mono);
            tmpCounter.Total = GetCounterFromList(249);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_18FullColor);
            tmpCounter.Total = GetCounterFromList(250);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            // c_19 takes 251 to 256.
            tmpCounter = new Counter(CounterType.c_19Cyan);
            tmpCounter.Total = GetCounterFromList(251);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_19Magenta);
            tmpCounter.Total = GetCounterFromList(252);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_19Yellow);
            tmpCounter.Total = GetCounterFromList(253);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_19Black);
            tmpCounter.Total = GetCounterFromList(254);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_19Mono);
            tmpCounter.Total = GetCounterFromList(255);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_19FullColor);
            tmpCounter.Total = GetCounterFromList(256);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            // c_20 takes 257 to 262.
            tmpCounter = new Counter(CounterType.c_20Cyan);
            tmpCounter.Total = GetCounterFromList(257);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_20Magenta);
            tmpCounter.Total = GetCounterFromList(258);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_20Yellow);
            tmpCounter.Total = GetCounterFromList(259);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_20Black);
            tmpCounter.Total = GetCounterFromList(260);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_20Mono);
            tmpCounter.Total = GetCounterFromList(261);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_20FullColor);
            tmpCounter.Total = GetCounterFromList(262);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            // c_21 takes 263 to 266 for Cyan to Black, then Mono and FullColor at 273 and 274; 267
            // to 272 are not read.
            tmpCounter = new Counter(CounterType.c_21Cyan);
            tmpCounter.Total = GetCounterFromList(263);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_21Magenta);
            tmpCounter.Total = GetCounterFromList(264);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_21Yellow);
            tmpCounter.Total = GetCounterFromList(265);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_21Black);
            tmpCounter.Total = GetCounterFromList(266);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_21Mono);
            tmpCounter.Total = GetCounterFromList(273);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_21FullColor);
            tmpCounter.Total = GetCounterFromList(274);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            // c_22 takes 275 to 280.
            tmpCounter = new Counter(CounterType.c_22Cyan);
            tmpCounter.Total = GetCounterFromList(275);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_22Magenta);
            tmpCounter.Total = GetCounterFromList(276);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_22Yellow);
            tmpCounter.Total = GetCounterFromList(277);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_22Black);
            tmpCounter.Total = GetCounterFromList(278);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_22Mono);
            tmpCounter.Total = GetCounterFromList(279);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_22FullColor);
            tmpCounter.Total = GetCounterFromList(280);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            // c_23 takes 281 to 286.
            tmpCounter = new Counter(CounterType.c_23Cyan);
            tmpCounter.Total = GetCounterFromList(281);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_23Magenta);
            tmpCounter.Total = GetCounterFromList(282);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_23Yellow);
            tmpCounter.Total = GetCounterFromList(283);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_23Black);
            tmpCounter.Total = GetCounterFromList(284);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_23Mono);
            tmpCounter.Total = GetCounterFromList(285);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_23FullColor);
            tmpCounter.Total = GetCounterFromList(286);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            // c_24 takes 287 to 292.
            tmpCounter = new Counter(CounterType.c_24Cyan);
            tmpCounter.Total = GetCounterFromList(287);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_24Magenta);
            tmpCounter.Total = GetCounterFromList(288);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_24Yellow);
            tmpCounter.Total = GetCounterFromList(289);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_24Black);
            tmpCounter.Total = GetCounterFromList(290);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_24Mono);
            tmpCounter.Total = GetCounterFromList(291);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_24FullColor);
            tmpCounter.Total = GetCounterFromList(292);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            // c_25 takes 293 and 294 for Cyan and Magenta, then Yellow to FullColor jump to 301 to
            // 304; 295 to 300 are not read.
            tmpCounter = new Counter(CounterType.c_25Cyan);
            tmpCounter.Total = GetCounterFromList(293);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_25Magenta);
            tmpCounter.Total = GetCounterFromList(294);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_25Yellow);
            tmpCounter.Total = GetCounterFromList(301);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_25Black);
            tmpCounter.Total = GetCounterFromList(302);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_25Mono);
            tmpCounter.Total = GetCounterFromList(303);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_25FullColor);
            tmpCounter.Total = GetCounterFromList(304);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            // c_26 takes 305 to 310. From c_25's Yellow through c_32 the indices run without a
            // gap, so index 301 + 6 × (N − 26) + 4 is the Cyan of c_N, for example 305 for c_26.
            tmpCounter = new Counter(CounterType.c_26Cyan);
            tmpCounter.Total = GetCounterFromList(305);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_26Magenta);
            tmpCounter.Total = GetCounterFromList(306);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_26Yellow);
            tmpCounter.Total = GetCounterFromList(307);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_26Black);
            tmpCounter.Total = GetCounterFromList(308);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_26Mono);
            tmpCounter.Total = GetCounterFromList(309);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_26FullColor);
            tmpCounter.Total = GetCounterFromList(310);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            // c_27 takes 311 to 316.
            tmpCounter = new Counter(CounterType.c_27Cyan);
            tmpCounter.Total = GetCounterFromList(311);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_27Magenta);
            tmpCounter.Total = GetCounterFromList(312);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_27Yellow);
            tmpCounter.Total = GetCounterFromList(313);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_27Black);
            tmpCounter.Total = GetCounterFromList(314);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_27Mono);
            tmpCounter.Total = GetCounterFromList(315);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_27FullColor);
            tmpCounter.Total = GetCounterFromList(316);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            // c_28 takes 317 to 322.
            tmpCounter = new Counter(CounterType.c_28Cyan);
            tmpCounter.Total = GetCounterFromList(317);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_28Magenta);
            tmpCounter.Total = GetCounterFromList(318);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_28Yellow);
            tmpCounter.Total = GetCounterFromList(319);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_28Black);
            tmpCounter.Total = GetCounterFromList(320);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_28Mono);
            tmpCounter.Total = GetCounterFromList(321);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_28FullColor);
            tmpCounter.Total = GetCounterFromList(322);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            // c_29 takes 323 to 328.
            tmpCounter = new Counter(CounterType.c_29Cyan);
            tmpCounter.Total = GetCounterFromList(323);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_29Magenta);
            tmpCounter.Total = GetCounterFromList(324);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_29Yellow);
            tmpCounter.Total = GetCounterFromList(325);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_29Black);
            tmpCounter.Total = GetCounterFromList(326);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_29Mono);
            tmpCounter.Total = GetCounterFromList(327);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_29FullColor);
            tmpCounter.Total = GetCounterFromList(328);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            // c_30 takes 329 to 334.
            tmpCounter = new Counter(CounterType.c_30Cyan);
            tmpCounter.Total = GetCounterFromList(329);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_30Magenta);
            tmpCounter.Total = GetCounterFromList(330);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_30Yellow);
            tmpCounter.Total = GetCounterFromList(331);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_30Black);
            tmpCounter.Total = GetCounterFromList(332);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_30Mono);
            tmpCounter.Total = GetCounterFromList(333);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_30FullColor);
            tmpCounter.Total = GetCounterFromList(334);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            // c_31 takes 335 to 340.
            tmpCounter = new Counter(CounterType.c_31Cyan);
            tmpCounter.Total = GetCounterFromList(335);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_31Magenta);
            tmpCounter.Total = GetCounterFromList(336);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_31Yellow);
            tmpCounter.Total = GetCounterFromList(337);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_31Black);
            tmpCounter.Total = GetCounterFromList(338);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_31Mono);
            tmpCounter.Total = GetCounterFromList(339);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_31FullColor);
            tmpCounter.Total = GetCounterFromList(340);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            // c_32 takes 341 to 346, the end of the gapless run.
            tmpCounter = new Counter(CounterType.c_32Cyan);
            tmpCounter.Total = GetCounterFromList(341);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_32Magenta);
            tmpCounter.Total = GetCounterFromList(342);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_32Yellow);
            tmpCounter.Total = GetCounterFromList(343);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_32Black);
            tmpCounter.Total = GetCounterFromList(344);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_32Mono);
            tmpCounter.Total = GetCounterFromList(345);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_32FullColor);
            tmpCounter.Total = GetCounterFromList(346);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            // c_33 takes 351 to 355 for Cyan to Mono, then FullColor at 401; 347 to 350 and 356 to
            // 400 are not read.
            tmpCounter = new Counter(CounterType.c_33Cyan);
            tmpCounter.Total = GetCounterFromList(351);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_33Magenta);
            tmpCounter.Total = GetCounterFromList(352);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_33Yellow);
            tmpCounter.Total = GetCounterFromList(353);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_33Black);
            tmpCounter.Total = GetCounterFromList(354);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_33Mono);
            tmpCounter.Total = GetCounterFromList(355);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_33FullColor);
            tmpCounter.Total = GetCounterFromList(401);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            // c_34 takes 402 to 407.
            tmpCounter = new Counter(CounterType.c_34Cyan);
            tmpCounter.Total = GetCounterFromList(402);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_34Magenta);
            tmpCounter.Total = GetCounterFromList(403);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_34Yellow);
            tmpCounter.Total = GetCounterFromList(404);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_34Black);
            tmpCounter.Total = GetCounterFromList(405);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_34Mono);
            tmpCounter.Total = GetCounterFromList(406);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_34FullColor);
            tmpCounter.Total = GetCounterFromList(407);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            // c_35 takes 408 to 413.
            tmpCounter = new Counter(CounterType.c_35Cyan);
            tmpCounter.Total = GetCounterFromList(408);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_35Magenta);
            tmpCounter.Total = GetCounterFromList(409);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_35Yellow);
            tmpCounter.Total = GetCounterFromList(410);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_35Black);
            tmpCounter.Total = GetCounterFromList(411);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_35Mono);
            tmpCounter.Total = GetCounterFromList(412);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_35FullColor);
            tmpCounter.Total = GetCounterFromList(413);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            // c_36 takes 414 to 419.
            tmpCounter = new Counter(CounterType.c_36Cyan);
            tmpCounter.Total = GetCounterFromList(414);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_36Magenta);
            tmpCounter.Total = GetCounterFromList(415);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_36Yellow);
            tmpCounter.Total = GetCounterFromList(416);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_36Black);
            tmpCounter.Total = GetCounterFromList(417);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_36Mono);
            tmpCounter.Total = GetCounterFromList(418);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_36FullColor);
            tmpCounter.Total = GetCounterFromList(419);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            // c_37 has only Cyan, Magenta and Yellow, at 420 to 422; no Black, Mono or FullColor
            // counter is built for it here.
            tmpCounter = new Counter(CounterType.c_37Cyan);
            tmpCounter.Total = GetCounterFromList(420);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_37Magenta);
            tmpCounter.Total = GetCounterFromList(421);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_37Yellow);
            tmpCounter.Total = GetCounterFromList(422);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            // After c_37 the explicit list jumps to c_48; no c_38 to c_47 types appear in it.
            // Groups from here use Mono, SpotColorOne to SpotColorFour and FullColor instead of
            // the four process colours; c_48 takes 501 to 506, with 501 shared with AnyPagesCount.
            tmpCounter = new Counter(CounterType.c_48Mono);
            tmpCounter.Total = GetCounterFromList(501);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_48SpotColorOne);
            tmpCounter.Total = GetCounterFromList(502);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_48SpotColorTwo);
            tmpCounter.Total = GetCounterFromList(503);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_48SpotColorThree);
            tmpCounter.Total = GetCounterFromList(504);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_48SpotColorFour);
            tmpCounter.Total = GetCounterFromList(505);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_48FullColor);
            tmpCounter.Total = GetCounterFromList(506);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            // c_49 takes 507 to 512 in the same six-counter spot-colour order.
            tmpCounter = new Counter(CounterType.c_49Mono);
            tmpCounter.Total = GetCounterFromList(507);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_49SpotColorOne);
            tmpCounter.Total = GetCounterFromList(508);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_49SpotColorTwo);
            tmpCounter.Total = GetCounterFromList(509);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_49SpotColorThree);
            tmpCounter.Total = GetCounterFromList(510);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_49SpotColorFour);
            tmpCounter.Total = GetCounterFromList(511);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_49FullColor);
            tmpCounter.Total = GetCounterFromList(512);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            // c_50 starts a new block at 601 and takes 601 to 606; 513 to 600 are not read.
            tmpCounter = new Counter(CounterType.c_50Mono);
            tmpCounter.Total = GetCounterFromList(601);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_50SpotColorOne);
            tmpCounter.Total = GetCounterFromList(602);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_50SpotColorTwo);
            tmpCounter.Total = GetCounterFromList(603);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_50SpotColorThree);
            tmpCounter.Total = GetCounterFromList(604);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_50SpotColorFour);
            tmpCounter.Total = GetCounterFromList(605);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_50FullColor);
            tmpCounter.Total = GetCounterFromList(606);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            // c_51 returns to the Cyan to FullColor naming and takes 607 to 612.
            tmpCounter = new Counter(CounterType.c_51Cyan);
            tmpCounter.Total = GetCounterFromList(607);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_51Magenta);
            tmpCounter.Total = GetCounterFromList(608);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_51Yellow);
            tmpCounter.Total = GetCounterFromList(609);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_51Black);
            tmpCounter.Total = GetCounterFromList(610);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_51Mono);
            tmpCounter.Total = GetCounterFromList(611);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_51FullColor);
            tmpCounter.Total = GetCounterFromList(612);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            // c_52 takes 613 to 618.
            tmpCounter = new Counter(CounterType.c_52Cyan);
            tmpCounter.Total = GetCounterFromList(613);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_52Magenta);
            tmpCounter.Total = GetCounterFromList(614);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_52Yellow);
            tmpCounter.Total = GetCounterFromList(615);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_52Black);
            tmpCounter.Total = GetCounterFromList(616);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_52Mono);
            tmpCounter.Total = GetCounterFromList(617);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_52FullColor);
            tmpCounter.Total = GetCounterFromList(618);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            // c_53 takes 619 to 624.
            tmpCounter = new Counter(CounterType.c_53Cyan);
            tmpCounter.Total = GetCounterFromList(619);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_53Magenta);
            tmpCounter.Total = GetCounterFromList(620);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_53Yellow);
            tmpCounter.Total = GetCounterFromList(621);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_53Black);
            tmpCounter.Total = GetCounterFromList(622);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_53Mono);
            tmpCounter.Total = GetCounterFromList(623);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_53FullColor);
            tmpCounter.Total = GetCounterFromList(624);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            // c_54 takes 625 and 626, then Yellow to FullColor at 631 to 634; 627 to 630 are not
            // read.
            tmpCounter = new Counter(CounterType.c_54Cyan);
            tmpCounter.Total = GetCounterFromList(625);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_54Magenta);
            tmpCounter.Total = GetCounterFromList(626);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_54Yellow);
            tmpCounter.Total = GetCounterFromList(631);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_54Black);
            tmpCounter.Total = GetCounterFromList(632);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_54Mono);
            tmpCounter.Total = GetCounterFromList(633);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_54FullColor);
            tmpCounter.Total = GetCounterFromList(634);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            // c_55 takes 635 and 636, then Yellow to FullColor at 639 to 642; 637 and 638 are not
            // read.
            tmpCounter = new Counter(CounterType.c_55Cyan);
            tmpCounter.Total = GetCounterFromList(635);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_55Magenta);
            tmpCounter.Total = GetCounterFromList(636);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_55Yellow);
            tmpCounter.Total = GetCounterFromList(639);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_55Black);
            tmpCounter.Total = GetCounterFromList(640);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_55Mono);
            tmpCounter.Total = GetCounterFromList(641);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_55FullColor);
            tmpCounter.Total = GetCounterFromList(642);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            // c_56 builds only four counters, at 645, 646, 651 and 652; it has no Mono or
            // FullColor entry.
            tmpCounter = new Counter(CounterType.c_56Cyan);
            tmpCounter.Total = GetCounterFromList(645);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_56Magenta);
            tmpCounter.Total = GetCounterFromList(646);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_56Yellow);
            tmpCounter.Total = GetCounterFromList(651);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_56Black);
            tmpCounter.Total = GetCounterFromList(652);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            // c_57 builds only Cyan and Magenta, at 655 and 656.
            tmpCounter = new Counter(CounterType.c_57Cyan);
            tmpCounter.Total = GetCounterFromList(655);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_57Magenta);
            tmpCounter.Total = GetCounterFromList(656);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            // c_58 is a spot-colour group at 701 to 706; 657 to 700 are not read.
            tmpCounter = new Counter(CounterType.c_58Mono);
            tmpCounter.Total = GetCounterFromList(701);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_58SpotColorOne);
            tmpCounter.Total = GetCounterFromList(702);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_58SpotColorTwo);
            tmpCounter.Total = GetCounterFromList(703);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_58SpotColorThree);
            tmpCounter.Total = GetCounterFromList(704);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_58SpotColorFour);
            tmpCounter.Total = GetCounterFromList(705);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_58FullColor);
            tmpCounter.Total = GetCounterFromList(706);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            // c_59 takes 709 to 712 for Cyan to Black, then Mono at 715 and FullColor at 716.
            tmpCounter = new Counter(CounterType.c_59Cyan);
            tmpCounter.Total = GetCounterFromList(709);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_59Magenta);
            tmpCounter.Total = GetCounterFromList(710);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_59Yellow);
            tmpCounter.Total = GetCounterFromList(711);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_59Black);
            tmpCounter.Total = GetCounterFromList(712);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_59Mono);
            tmpCounter.Total = GetCounterFromList(715);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_59FullColor);
            tmpCounter.Total = GetCounterFromList(716);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            // c_60 builds only Cyan and Magenta, at 721 and 722.
            tmpCounter = new Counter(CounterType.c_60Cyan);
            tmpCounter.Total = GetCounterFromList(721);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_60Magenta);
            tmpCounter.Total = GetCounterFromList(722);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            // c_61 builds only Cyan and Magenta, at 725 and 726.
            tmpCounter = new Counter(CounterType.c_61Cyan);
            tmpCounter.Total = GetCounterFromList(725);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_61Magenta);
            tmpCounter.Total = GetCounterFromList(726);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            // c_62 is a spot-colour group starting at 743 and takes 743 to 748; 727 to 742 are not
            // read.
            tmpCounter = new Counter(CounterType.c_62Mono);
            tmpCounter.Total = GetCounterFromList(743);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_62SpotColorOne);
            tmpCounter.Total = GetCounterFromList(744);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_62SpotColorTwo);
            tmpCounter.Total = GetCounterFromList(745);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_62SpotColorThree);
            tmpCounter.Total = GetCounterFromList(746);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_62SpotColorFour);
            tmpCounter.Total = GetCounterFromList(747);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_62FullColor);
            tmpCounter.Total = GetCounterFromList(748);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            // c_63 takes 749 to 754. From c_62 to c_66 each group takes the next six indices, so
            // c_N starts at 743 + 6 × (N − 62); for c_66 that is 743 + 24 = 767.
            tmpCounter = new Counter(CounterType.c_63Mono);
            tmpCounter.Total = GetCounterFromList(749);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_63SpotColorOne);
            tmpCounter.Total = GetCounterFromList(750);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_63SpotColorTwo);
            tmpCounter.Total = GetCounterFromList(751);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_63SpotColorThree);
            tmpCounter.Total = GetCounterFromList(752);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_63SpotColorFour);
            tmpCounter.Total = GetCounterFromList(753);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_63FullColor);
            tmpCounter.Total = GetCounterFromList(754);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            // c_64 takes 755 to 760.
            tmpCounter = new Counter(CounterType.c_64Mono);
            tmpCounter.Total = GetCounterFromList(755);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_64SpotColorOne);
            tmpCounter.Total = GetCounterFromList(756);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_64SpotColorTwo);
            tmpCounter.Total = GetCounterFromList(757);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_64SpotColorThree);
            tmpCounter.Total = GetCounterFromList(758);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_64SpotColorFour);
            tmpCounter.Total = GetCounterFromList(759);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_64FullColor);
            tmpCounter.Total = GetCounterFromList(760);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            // c_65 takes 761 to 766.
            tmpCounter = new Counter(CounterType.c_65Mono);
            tmpCounter.Total = GetCounterFromList(761);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_65SpotColorOne);
            tmpCounter.Total = GetCounterFromList(762);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_65SpotColorTwo);
            tmpCounter.Total = GetCounterFromList(763);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_65SpotColorThree);
            tmpCounter.Total = GetCounterFromList(764);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_65SpotColorFour);
            tmpCounter.Total = GetCounterFromList(765);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_65FullColor);
            tmpCounter.Total = GetCounterFromList(766);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            // c_66 takes 767 to 772, the last group of that run.
            tmpCounter = new Counter(CounterType.c_66Mono);
            tmpCounter.Total = GetCounterFromList(767);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_66SpotColorOne);
            tmpCounter.Total = GetCounterFromList(768);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_66SpotColorTwo);
            tmpCounter.Total = GetCounterFromList(769);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_66SpotColorThree);
            tmpCounter.Total = GetCounterFromList(770);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_66SpotColorFour);
            tmpCounter.Total = GetCounterFromList(771);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_66FullColor);
            tmpCounter.Total = GetCounterFromList(772);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            // c_67 takes Mono at 773 and SpotColorOne at 774, then FullColor jumps to 801, which
            // it shares with CyanChannel; no SpotColorTwo to Four are built for c_67.
            tmpCounter = new Counter(CounterType.c_67Mono);
            tmpCounter.Total = GetCounterFromList(773);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_67SpotColorOne);
            tmpCounter.Total = GetCounterFromList(774);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_67FullColor);
            tmpCounter.Total = GetCounterFromList(801);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            // c_68 is the largest group, with eleven counters: Cyan to Mono at 802 to 806,
            // FullColor at 809, TwoColor at 810, SpotColorOne and Two at 811 and 812, and
            // SpotColorThree and Four at 815 and 816. Indices 807, 808, 813 and 814 are not read.
            tmpCounter = new Counter(CounterType.c_68Cyan);
            tmpCounter.Total = GetCounterFromList(802);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_68Magenta);
            tmpCounter.Total = GetCounterFromList(803);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_68Yellow);
            tmpCounter.Total = GetCounterFromList(804);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_68Black);
            tmpCounter.Total = GetCounterFromList(805);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_68Mono);
            tmpCounter.Total = GetCounterFromList(806);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_68FullColor);
            tmpCounter.Total = GetCounterFromList(809);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_68TwoColor);
            tmpCounter.Total = GetCounterFromList(810);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_68SpotColorOne);
            tmpCounter.Total = GetCounterFromList(811);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_68SpotColorTwo);
            tmpCounter.Total = GetCounterFromList(812);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_68SpotColorThree);
            tmpCounter.Total = GetCounterFromList(815);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_68SpotColorFour);
            tmpCounter.Total = GetCounterFromList(816);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            // c_69 builds only Cyan and Magenta, at 821 and 822.
            tmpCounter = new Counter(CounterType.c_69Cyan);
            tmpCounter.Total = GetCounterFromList(821);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_69Magenta);
            tmpCounter.Total = GetCounterFromList(822);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            // c_70 builds only Cyan and Magenta, at 825 and 826.
            tmpCounter = new Counter(CounterType.c_70Cyan);
            tmpCounter.Total = GetCounterFromList(825);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_70Magenta);
            tmpCounter.Total = GetCounterFromList(826);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            // c_71 takes 915 to 918 for Mono to SpotColorThree, then SpotColorFour at 921 and
            // FullColor at 922; 827 to 914 are not read.
            tmpCounter = new Counter(CounterType.c_71Mono);
            tmpCounter.Total = GetCounterFromList(915);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_71SpotColorOne);
            tmpCounter.Total = GetCounterFromList(916);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_71SpotColorTwo);
            tmpCounter.Total = GetCounterFromList(917);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_71SpotColorThree);
            tmpCounter.Total = GetCounterFromList(918);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_71SpotColorFour);
            tmpCounter.Total = GetCounterFromList(921);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_71FullColor);
            tmpCounter.Total = GetCounterFromList(922);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            // c_72 builds only Mono and SpotColorOne, at 929 and 930.
            tmpCounter = new Counter(CounterType.c_72Mono);
            tmpCounter.Total = GetCounterFromList(929);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_72SpotColorOne);
            tmpCounter.Total = GetCounterFromList(930);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            // c_73 takes 937 to 940, then SpotColorFour at 945 and FullColor at 946; it is the
            // last explicitly written entry.
            tmpCounter = new Counter(CounterType.c_73Mono);
            tmpCounter.Total = GetCounterFromList(937);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_73SpotColorOne);
            tmpCounter.Total = GetCounterFromList(938);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_73SpotColorTwo);
            tmpCounter.Total = GetCounterFromList(939);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_73SpotColorThree);
            tmpCounter.Total = GetCounterFromList(940);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_73SpotColorFour);
            tmpCounter.Total = GetCounterFromList(945);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            tmpCounter = new Counter(CounterType.c_73FullColor);
            tmpCounter.Total = GetCounterFromList(946);
            Statistic.AddCounter(_printerDevice, tmpCounter);

            // Further counters come from the CanonDeaultEngineExtraCounters enum instead of being
            // written out, so adding a member there adds a counter here with no change to this
            // method. Each member name must be "c_" followed by digits and must also name a
            // CounterType member; otherwise Enum.Parse throws ArgumentException or Convert.ToInt32
            // throws FormatException, and the remaining members are not added.
            foreach (CanonDeaultEngineExtraCounters c in Enum.GetValues(typeof(CanonDeaultEngineExtraCounters)))
            {
                // The member is matched to CounterType by name, not by numeric value, so the two
                // enums can number their members differently; ignoreCase true lets a name such as
                // "c_905" match a CounterType member spelled "C_905".
                tmpCounter = new Counter((CounterType)Enum.Parse(typeof(CounterType), c.ToString(), true));
                // The index is the part of the name after "c_": lowercasing first turns "C_905"
                // into "c_905", and the Replace then leaves "905", so index 905 is read. Replace
                // removes every "c_" in the name, not only a leading one.
                int i = Convert.ToInt32(c.ToString().ToLower().Replace("c_", ""));
                // The same lookup as the explicit entries: the primary list first, the secondary
                // list on null or "0", and 0 when neither holds a value.
                tmpCounter.Total = GetCounterFromList(i);
                // These counters are added after all explicit ones, in the order Enum.GetValues
                // returns the members, which is sorted by their underlying values.
                Statistic.AddCounter(_printerDevice, tmpCounter);
            }
        }

        /// <summary>
        /// Maps a numeric index v to an integer counter value by looking up the root plus "." plus
        /// v in the cached lists. It tries the primary key without a leading dot, then with one; if
        /// that gives null or "0" it repeats the same two-form lookup in the secondary list. For v
        /// = 101 with primary "0" and secondary "77" it returns 77; with primary "12345" it returns
        /// 12345 and never reads the secondary list.
        /// </summary>
        private int GetCounterFromList(int v)
        {
            // Starting at "0" means an empty primary list skips both lookups and returns 0, even
            // when the secondary list holds a value for v.
            string res = "0";

            // The secondary list is consulted only inside this check, so it works purely as a
            // fallback for a non-empty primary list.
            if (_PrimaryCounterList.Count > 0)
            {
                // ContainsKey picks the key form to read: the undotted form if it is present,
                // otherwise the dotted form, so either key style from SnmpHelper is matched.
                if (_PrimaryCounterList.ContainsKey("1.3.6.1.4.1.1602.1.11.1.4.1.4." + v.ToString()))
                {
                    _PrimaryCounterList.TryGetValue("1.3.6.1.4.1.1602.1.11.1.4.1.4." + v.ToString(), out res);
                }
                else
                {
                    // When the dotted key is also missing, TryGetValue sets res to null, the
                    // default for string, which the check below treats the same as "0".
                    _PrimaryCounterList.TryGetValue(".1.3.6.1.4.1.1602.1.11.1.4.1.4." + v.ToString(), out res);
                }

                // Both a missing entry and the exact string "0" fall through to the secondary
                // list; any other primary string, such as "00", skips the fallback and goes
                // straight to the conversion.
                if (res == null || res == "0")
                {
                    // The same two-form lookup against the secondary root; if neither form exists,
                    // res becomes null again.
                    if (_SecundaryCounterList.ContainsKey("1.3.6.1.4.1.1602.1.11.1.3.1.4." + v.ToString()))
                    {
                        _SecundaryCounterList.TryGetValue("1.3.6.1.4.1.1602.1.11.1.3.1.4." + v.ToString(), out res);
                    }
                    else
                    {
                        _SecundaryCounterList.TryGetValue(".1.3.6.1.4.1.1602.1.11.1.3.1.4." + v.ToString(), out res);
                    }
                }
            }
            // Convert.ToInt32 returns 0 for a null string, so a missing index yields 0. A value
            // that is not an integer throws FormatException and one beyond Int32 range throws
            // OverflowException; either propagates out of LoadCountersList after the counters
            // before it have already been added.
            return Convert.ToInt32(res);
        }
    }
}
