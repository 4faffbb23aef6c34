/*
 * Collects usage counters for one printer over SNMP and records them as Counter objects. The
 * constructor walks one SNMP subtree once with GetNext requests and caches each returned value as
 * text, keyed by its OID. LoadCountersList then turns numbered entries of that cache into typed
 * counters through GetCounterFromList and passes each to Statistic.AddCounter together with the
 * device. Only PagesPrinted is fetched live by a separate query; every other counter comes from
 * the snapshot taken at construction. An index the device did not return reads as 0, so its
 * counter is still added rather than skipped. A final loop over the OceDefaultEngineExtraCounters
 * enum adds more counters whose indices come from the enum member names.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using System;
using System.Collections.Generic;
using System.Linq;


namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.OceModels
{
    /// <summary>
    /// Supplies the LoadCountersList override for its OceStatistics base. _printerDevice is not
    /// declared here, so it comes from the base. _counterList is assigned only in the constructor,
    /// so one instance reports the same walked values on every LoadCountersList call, while
    /// PagesPrinted is re-queried each time.
    /// </summary>
    public class OceDefaultModel : OceStatistics
    {
        /// <summary>
        /// Walk cache filled once by the constructor and read only by GetCounterFromList. Each key
        /// is the OID text exactly as GetNextResponse left it in the ref variable, which may or may
        /// not start with a dot. Each value is the response's ToString() text, so conversion to int
        /// happens later, one index at a time.
        /// </summary>
        private Dictionary<string, string> _counterList;

        /// <summary>
        /// Network work happens here: the whole SNMP walk runs inside the constructor, so creating
        /// an instance takes as long as the walk. Any exception raised by SnmpHelper during the
        /// walk leaves the constructor, and no instance is produced.
        /// </summary>
        public OceDefaultModel(PrinterDevice printerDevice)
        {
            // Must run before LoadOidList. That method sends its requests through the
            // _printerDevice field, not through its parameter, so the field has to hold the device
            // before the first GetNext request is made.
            this._printerDevice = printerDevice;
            // The returned dictionary is kept for every later LoadCountersList call. If the walk
            // returns nothing, for example because the first response is null, the cache is empty
            // and every cached counter reads as 0.
            _counterList = LoadOidList(_printerDevice);

            
        }


        /// <summary>
        /// Walks the table below the base OID with repeated GetNext requests and returns the values
        /// as strings keyed by OID. The printerDevice parameter is never read; each request uses
        /// the _printerDevice field, which the constructor has already set to the same object. The
        /// walk stops on a null response, on a repeated OID, or when the returned OID leaves the
        /// subtree.
        /// </summary>
        private Dictionary<string, string> LoadOidList(PrinterDevice printerDevice)
        {
            // A new dictionary for each walk. It comes back empty when the first response is null
            // or already lies outside the subtree, and GetCounterFromList then gives 0 for every
            // index.
            Dictionary<string, string> counterList = new Dictionary<string, string>();
            // Starting point of the walk, written with a leading dot. The variable is passed by
            // ref, so after each call it holds whatever OID the helper stores back. That updated
            // text becomes both the dictionary key and the start of the next request.
            string oid = ".1.3.6.1.4.1.1552.21.4.1.3.1.4";
            // The first request is made before the loop so that the loop condition tests the OID
            // returned by this call rather than the starting OID itself.
            var result = SnmpHelper.GetNextResponse(ref oid, _printerDevice);

            // The prefix tested here has no leading dot, so it matches a returned OID with or
            // without one. Example: a returned key ending in .1.4.101 passes and is stored on this
            // pass. A returned OID from outside this subtree fails the test, ends the walk, and is
            // not stored.
            while (oid.Contains("1.3.6.1.4.1.1552.21.4.1.3.1.4"))
            {
                // A null response ends the walk even while the OID is still inside the subtree.
                // Entries collected before that point are kept and returned.
                if (result == null)
                    break;

                // Only the first value for an oid is kept. A repeated oid ends the walk, so
                // Dictionary.Add never throws on a duplicate key.
                if (!counterList.ContainsKey(oid))
                {
                    // The value is stored as the response's ToString() text and converted only
                    // when GetCounterFromList reads this index. A non-numeric response therefore
                    // causes no error here; the error appears later, when that index is read.
                    counterList.Add(oid, result.ToString());
                }
                else
                    break;

                // Advances the walk. The same oid variable is sent again, so each request
                // continues from the last OID the device returned, and the loop condition then
                // checks the new value.
                result = SnmpHelper.GetNextResponse(ref oid, _printerDevice);
            }

            // Returns whatever was collected, including a partial set when the walk stopped early
            // on a null response or a repeated OID.
            return counterList;
        }

 


        /// <summary>
        /// Builds one Counter per counter type and hands each to Statistic.AddCounter with the
        /// device, in a fixed order: the summary counters, the long detailed list, then one counter
        /// per member of OceDefaultEngineExtraCounters. For each enum member, the name is parsed
        /// case-insensitively into a CounterType, and its index is the name lowercased with every
        /// "c_" removed. Example: a member named C_905 reads index 905. A name with no matching
        /// CounterType makes Enum.Parse throw ArgumentException. Leftover text that is not an
        /// integer makes Convert.ToInt32 throw FormatException. Either exception stops the method
        /// with earlier counters already added.
        /// </summary>
        public override void LoadCountersList()
        {
            // One variable is reused for every counter. Each block assigns a new Counter before
            // setting its values, so no later assignment in this method goes to an object that has
            // already been passed to AddCounter.
            Counter counter; 

             

            // PagesPrinted is the only counter here that does not come from the walked cache.
            counter = new Counter(CounterType.PagesPrinted);
            // GetResponseInt32 queries OIDGeneral on the device at call time, so this value is
            // current even though the cached counters date from construction. OIDGeneral is not
            // declared in this class.
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            // Each AddCounter call receives the device along with the counter. Every block below
            // repeats this same create, fill and add sequence.
            Statistic.AddCounter(_printerDevice, counter);


            // Total Prints
            counter = new Counter(CounterType.TOTAL_PRINTS);
            // Worked example: if the cache holds 101 → 5000, 108 → 3000, 122 → 1200 and 123 → 800,
            // this counter gets Total 5000, Mono 3000 and Color 1200 + 800 = 2000. Index 101 is
            // read again below for DouplexA4CopiesPrinted, so both counters carry 5000.
            counter.Total = GetCounterFromList(101);
            // Index 108 is read again for MonochromeCopiesPrinted. Each GetCounterFromList call
            // rereads the same cache, so both counters get the same value within one run.
            counter.Mono = GetCounterFromList(108);
            // Color is the sum of two separate lookups, and an absent index counts as 0. With only
            // 122 → 1200 present, Color is 1200; with neither index present, Color is 0.
            counter.Color = GetCounterFromList(122) + GetCounterFromList(123);
            Statistic.AddCounter(_printerDevice, counter);


            // Single Sided Prints
            counter = new Counter(CounterType.SINGLE_SIDED_PRINTS);
            // Index 103 is also read for DouplexA2CopiesPrinted, and index 112 below also feeds
            // ColorA1CopiesPrinted, so these figures appear twice among the added counters.
            counter.Total = GetCounterFromList(103);
            counter.Mono = GetCounterFromList(112);
            // Color here uses index 122 alone. With 122 → 1200 and 123 → 800, this Color is 1200
            // while the TOTAL_PRINTS Color is 2000. Index 122 is also read for Sorted10Trays.
            counter.Color = GetCounterFromList(122);
            Statistic.AddCounter(_printerDevice, counter);

 
            // Total Finished Jobs
            counter = new Counter(CounterType.JOBS);
            // Index 114 is shared with ColorLargerThanA0CopiesPrinted. Only Total is set, so this
            // method leaves Mono and Color untouched on this counter.
            counter.Total = GetCounterFromList(114);
            Statistic.AddCounter(_printerDevice, counter);


            // POD Copies Printed
            counter = new Counter(CounterType.PODCopiesPrinted);
            // Index 501 is read again for Aggregated15_TrayA4, so both counters carry the same
            // value from the cache.
            counter.Total = GetCounterFromList(501);
            Statistic.AddCounter(_printerDevice, counter);


            // Total Scan Jobs
            counter = new Counter(CounterType.ScanRicohInternalMemory);
            // Index 801 is also read near the end of the detailed list for MBST12_TabStapling, so
            // that counter repeats this figure.
            counter.Total =   GetCounterFromList(801);
            Statistic.AddCounter(_printerDevice, counter);

            #region Detailed Counters

            // Detailed counters: each block reads one index from the cache into Total only.
            // Indices 101 to 106 are consecutive; 107 is skipped, and the sequence resumes at 108.
            counter = new Counter(CounterType.DouplexA4CopiesPrinted);
            // Trace for index 101: GetCounterFromList first tries the key
            // 1.3.6.1.4.1.1552.21.4.1.3.1.4.101, then the same key with a leading dot. If neither
            // key exists, this Total is 0.
            counter.Total = GetCounterFromList(101);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.DouplexA3CopiesPrinted);
            // Index 102 is read only here. Its value comes from the same snapshot as every other
            // cached counter, so it stays unchanged between LoadCountersList calls on one
            // instance.
            counter.Total = GetCounterFromList(102);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.DouplexA2CopiesPrinted);
            // Index 103 duplicates the Total of SINGLE_SIDED_PRINTS set earlier in this method.
            counter.Total = GetCounterFromList(103);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.DouplexA1CopiesPrinted);
            counter.Total = GetCounterFromList(104);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.DouplexA0CopiesPrinted);
            // Index 105 follows the same lookup as its neighbours. An absent entry yields Total 0,
            // and the counter is still added.
            counter.Total =  GetCounterFromList(105);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.DouplexLargerThanA0CopiesPrinted);
            counter.Total = GetCounterFromList(106);
            Statistic.AddCounter(_printerDevice, counter);

            // Index 108 is the same entry used for the TOTAL_PRINTS Mono value, so this counter
            // repeats that figure.
            counter = new Counter(CounterType.MonochromeCopiesPrinted);
            counter.Total = GetCounterFromList(108);
            Statistic.AddCounter(_printerDevice, counter);


            // Indices 109 to 114 repeat the order of 101 to 106 above, going through the same
            // sizes for the Color counters.
            counter = new Counter(CounterType.ColorA4CopiesPrinted);
            counter.Total = GetCounterFromList(109);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.ColorA3CopiesPrinted);
            counter.Total = GetCounterFromList(110);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.ColorA2CopiesPrinted);
            counter.Total =  GetCounterFromList(111);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.ColorA1CopiesPrinted);
            // Index 112 is also the Mono value of SINGLE_SIDED_PRINTS.
            counter.Total = GetCounterFromList(112);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.ColorA0CopiesPrinted);
            counter.Total = GetCounterFromList(113);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.ColorLargerThanA0CopiesPrinted);
            // Index 114 is also the Total of the JOBS counter.
            counter.Total = GetCounterFromList(114);
            Statistic.AddCounter(_printerDevice, counter);


            // Indices 115 to 119 follow one per counter. A missing index still adds a counter with
            // Total 0, so the full set of types is added whether or not the device reports them.
            counter = new Counter(CounterType.StitchingCopiesPrinted);
            counter.Total = GetCounterFromList(115);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.FoldingCopiesPrinted);
            counter.Total =  GetCounterFromList(116);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.HolePunchingCopiesPrinted);
            counter.Total = GetCounterFromList(117);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.StackingCopiesPrinted);
            counter.Total = GetCounterFromList(118);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.ShiftingCopiesPrinted);
            counter.Total = GetCounterFromList(119);
            Statistic.AddCounter(_printerDevice, counter);


            // From 120 the indices run one per counter, without gaps, up to 173.
            counter = new Counter(CounterType.Nonsorted2Trays);
            counter.Total = GetCounterFromList(120);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.Stack5Trays);
            counter.Total =  GetCounterFromList(121);
            Statistic.AddCounter(_printerDevice, counter);


            // Index 122 here is the same entry used in the Color values of TOTAL_PRINTS and
            // SINGLE_SIDED_PRINTS.
            counter = new Counter(CounterType.Sorted10Trays);
            counter.Total = GetCounterFromList(122);
            Statistic.AddCounter(_printerDevice, counter);

            // Index 123 here is the second addend of the TOTAL_PRINTS Color value.
            counter = new Counter(CounterType.Staple20Trays);
            counter.Total = GetCounterFromList(123);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Multiple2HolesTray);
            counter.Total = GetCounterFromList(124);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Multiple3HolesTray);
            counter.Total = GetCounterFromList(125);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.Multiple4HolesTray);
            counter.Total =  GetCounterFromList(126);
            Statistic.AddCounter(_printerDevice, counter);


            // Indices 124 to 139 continue the consecutive run. Moving a block or changing its
            // number changes which cached entry its counter reports.
            counter = new Counter(CounterType.Double2HolesTray);
            counter.Total = GetCounterFromList(127);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.Single2HolesTray);
            counter.Total = GetCounterFromList(128);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Single3HolesTray);
            counter.Total = GetCounterFromList(129);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Single4HolesTray);
            counter.Total = GetCounterFromList(130);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.CreasingTray);
            counter.Total =  GetCounterFromList(131);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Multiple2HolesDoubleTray);
            counter.Total = GetCounterFromList(132);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.Cross3X3_3HolesTray);
            counter.Total = GetCounterFromList(133);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Multiple4HolesDoubleTray);
            counter.Total = GetCounterFromList(134);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Double3HolesTray);
            counter.Total = GetCounterFromList(135);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.Double4HolesTray);
            counter.Total =  GetCounterFromList(136);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Single2HolesDoubleTray);
            counter.Total = GetCounterFromList(137);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.Single3HolesDoubleTray);
            counter.Total = GetCounterFromList(138);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Single4HolesDoubleTray);
            counter.Total = GetCounterFromList(139);
            Statistic.AddCounter(_printerDevice, counter);


            // Indices 140 to 151 keep the one-step sequence. Each call does two key lookups at
            // most, with no further SNMP traffic.
            counter = new Counter(CounterType.Staple1Stitch);
            counter.Total = GetCounterFromList(140);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.Stitch2Staples);
            counter.Total =  GetCounterFromList(141);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Fold_CenterfoldTray);
            counter.Total = GetCounterFromList(142);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.C6Z_FoldTray);
            counter.Total = GetCounterFromList(143);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.C4Z_FoldTray);
            counter.Total = GetCounterFromList(144);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Double_FoldTray);
            counter.Total = GetCounterFromList(145);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.Fold_InletfoldTray);
            counter.Total =  GetCounterFromList(146);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Fold_OutletfoldTray);
            counter.Total = GetCounterFromList(147);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.Fold_Flyer_TopTray);
            counter.Total = GetCounterFromList(148);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Fold_Flyer_BottomTray);
            counter.Total = GetCounterFromList(149);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.FoldZ_2Fold);
            counter.Total = GetCounterFromList(150);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.FoldZ_3Fold);
            counter.Total =  GetCounterFromList(151);
            Statistic.AddCounter(_printerDevice, counter);


            // Indices 152 to 173 finish the unbroken run that started at 120.
            counter = new Counter(CounterType.HoleDrilling_9MmTabTray);
            counter.Total = GetCounterFromList(152);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.HoleDrilling_11MmTabTray);
            counter.Total = GetCounterFromList(153);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Stacker_VerticalTray);
            counter.Total = GetCounterFromList(154);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Nonsorted3Trays);
            counter.Total = GetCounterFromList(155);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.Stack6Trays);
            counter.Total =  GetCounterFromList(156);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Sorted12Trays);
            counter.Total = GetCounterFromList(157);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.Aggregated15Trays);
            counter.Total = GetCounterFromList(158);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Posting38Trays);
            counter.Total = GetCounterFromList(159);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Posting50Trays);
            counter.Total = GetCounterFromList(160);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.Single2Holes);
            counter.Total =  GetCounterFromList(161);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Single3Holes);
            counter.Total = GetCounterFromList(162);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.Single4Holes);
            counter.Total = GetCounterFromList(163);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trifold);
            counter.Total = GetCounterFromList(164);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.CustomEdging);
            counter.Total = GetCounterFromList(165);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.Wire2LobesTray);
            counter.Total =  GetCounterFromList(166);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Wire3LobesTray);
            counter.Total = GetCounterFromList(167);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.Wire4LobesTray);
            counter.Total = GetCounterFromList(168);
            Statistic.AddCounter(_printerDevice, counter);


            // Indices 169 to 173 are the last of the run; the next block jumps to 181.
            counter = new Counter(CounterType.TrimsA4SmallSheet);
            counter.Total = GetCounterFromList(169);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.TrimsA3SmallSheet);
            counter.Total = GetCounterFromList(170);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.TrimsA2SmallSheet);
            counter.Total =  GetCounterFromList(171);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.TrimsSLETTERSmallSheet);
            counter.Total = GetCounterFromList(172);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.TrimsLTRSmallSheet);
            counter.Total = GetCounterFromList(173);
            Statistic.AddCounter(_printerDevice, counter);


            // Indices 174 to 180 are not read by any block in this list. Reading resumes at 181
            // and runs to 184.
            counter = new Counter(CounterType.TrimsLWideSheet_8Oct5Sep2011);
            counter.Total =  GetCounterFromList(181);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.TrimsXLLetterWideSheet);
            counter.Total = GetCounterFromList(182);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.TrimsXLLegalWideSheet);
            counter.Total = GetCounterFromList(183);
            Statistic.AddCounter(_printerDevice, counter);
       

            counter = new Counter(CounterType.SquareFoldingCopiesPrinted);
            counter.Total = GetCounterFromList(184);
            Statistic.AddCounter(_printerDevice, counter);


            // The next run starts at 201, so 185 to 200 are not read here. Within 201 to 212,
            // index 205 is skipped.
            counter = new Counter(CounterType.Staple5TabA3Tray);
            counter.Total = GetCounterFromList(201);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Stitch1Staple);
            counter.Total = GetCounterFromList(202);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Stitch2StaplesKMOP);
            counter.Total = GetCounterFromList(203);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trifold_CurveTray);
            counter.Total = GetCounterFromList(204);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trifold_Flyer_BottomTray);
            counter.Total = GetCounterFromList(206);
            Statistic.AddCounter(_printerDevice, counter);


            // Indices 207 to 212 are consecutive. Each is converted separately, so one unreadable
            // value stops the method at its own block.
            counter = new Counter(CounterType.Ring_4_3mmHolesTray);
            counter.Total = GetCounterFromList(207);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Ring_4_4TabTray);
            counter.Total = GetCounterFromList(208);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Ring_4_5mmHolesTray);
            counter.Total = GetCounterFromList(209);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Ring_5_3mmHolesTray);
            counter.Total = GetCounterFromList(210);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Ring_5_4TabTray);
            counter.Total = GetCounterFromList(211);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Ring_5_5mmHolesTray);
            counter.Total = GetCounterFromList(212);
            Statistic.AddCounter(_printerDevice, counter);


            // Indices 217 to 238 follow, with 218 skipped; the rest of that range is read one per
            // counter.
            counter = new Counter(CounterType.DF_1Holes11mmTray);
            counter.Total = GetCounterFromList(217);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.DF_2Holes11mmTray);
            counter.Total = GetCounterFromList(219);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.DF_4Holes9mmTray);
            counter.Total = GetCounterFromList(220);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.DF_4Holes11mmTray);
            counter.Total = GetCounterFromList(221);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.DF_2Holes15mmTray);
            counter.Total = GetCounterFromList(222);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.DF_GrommetTray);
            counter.Total = GetCounterFromList(223);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.DF_CreaseBreakerTray);
            counter.Total = GetCounterFromList(224);
            Statistic.AddCounter(_printerDevice, counter);


            // Indices 225 to 238 run without gaps.
            counter = new Counter(CounterType.Trim_SSmallA0SizeSheet);
            counter.Total = GetCounterFromList(225);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_SSmallLEDGERSizeSheet);
            counter.Total = GetCounterFromList(226);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_SSmallLGLSizeSheet);
            counter.Total = GetCounterFromList(227);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_SSmallA1SizeSheet);
            counter.Total = GetCounterFromList(228);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_LSizeSheetA2);
            counter.Total = GetCounterFromList(229);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_LSizeSheetLETTER);
            counter.Total = GetCounterFromList(230);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_LSizeSheetLTR);
            counter.Total = GetCounterFromList(231);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_XLSizeSheetLetter);
            counter.Total = GetCounterFromList(232);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_XLSizeSheetLegal);
            counter.Total = GetCounterFromList(233);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_XLSizeSheetLGL);
            counter.Total = GetCounterFromList(234);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_XLSizeSheetA0);
            counter.Total = GetCounterFromList(235);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_XLSizeSheetA1);
            counter.Total = GetCounterFromList(236);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_XLSizeSheetA2);
            counter.Total = GetCounterFromList(237);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Matrix_1Stitch);
            counter.Total = GetCounterFromList(238);
            Statistic.AddCounter(_printerDevice, counter);


            // The sequence jumps from 238 to 245; indices 239 to 244 are not read. Indices 245 to
            // 266 then run without gaps.
            counter = new Counter(CounterType.Cross3X3_2HolesTray);
            counter.Total = GetCounterFromList(245);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Cross2X5_2HolesTray);
            counter.Total = GetCounterFromList(246);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Pattern1_2HolesTray);
            counter.Total = GetCounterFromList(247);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Pattern2_2HolesTray);
            counter.Total = GetCounterFromList(248);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Pattern3_2HolesTray);
            counter.Total = GetCounterFromList(249);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Pattern4_2HolesTray);
            counter.Total = GetCounterFromList(250);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Single4HolesCrossTray);
            counter.Total = GetCounterFromList(251);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Single4HolesPattern1Tray);
            counter.Total = GetCounterFromList(252);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Single4HolesPattern2Tray);
            counter.Total = GetCounterFromList(253);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Single4HolesPattern3Tray);
            counter.Total = GetCounterFromList(254);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Single4HolesPattern4Tray);
            counter.Total = GetCounterFromList(255);
            Statistic.AddCounter(_printerDevice, counter);


            // Indices 256 to 266 continue the run begun at 245.
            counter = new Counter(CounterType.Double4HolesCrossTray);
            counter.Total = GetCounterFromList(256);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Double4HolesPattern1Tray);
            counter.Total = GetCounterFromList(257);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Double4HolesPattern2Tray);
            counter.Total = GetCounterFromList(258);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Double4HolesPattern3Tray);
            counter.Total = GetCounterFromList(259);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Double4HolesPattern4Tray);
            counter.Total = GetCounterFromList(260);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Double3HolesCrossTray);
            counter.Total = GetCounterFromList(261);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Double3HolesPattern1Tray);
            counter.Total = GetCounterFromList(262);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Double3HolesPattern2Tray);
            counter.Total = GetCounterFromList(263);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Double3HolesPattern3Tray);
            counter.Total = GetCounterFromList(264);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Double3HolesPattern4Tray);
            counter.Total = GetCounterFromList(265);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Double3HolesPattern5Tray);
            counter.Total = GetCounterFromList(266);
            Statistic.AddCounter(_printerDevice, counter);


            // Indices 267 to 272 are not read. Indices 273 to 294 follow without gaps.
            counter = new Counter(CounterType.Multiple2HolesCrossTray);
            counter.Total = GetCounterFromList(273);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Multiple2HolesPattern1Tray);
            counter.Total = GetCounterFromList(274);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Multiple2HolesPattern2Tray);
            counter.Total = GetCounterFromList(275);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Multiple2HolesPattern3Tray);
            counter.Total = GetCounterFromList(276);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Multiple2HolesPattern4Tray);
            counter.Total = GetCounterFromList(277);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Multiple3HolesCrossTray);
            counter.Total = GetCounterFromList(278);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Multiple3HolesPattern1Tray);
            counter.Total = GetCounterFromList(279);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Multiple3HolesPattern2Tray);
            counter.Total = GetCounterFromList(280);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Multiple3HolesPattern3Tray);
            counter.Total = GetCounterFromList(281);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Multiple3HolesPattern4Tray);
            counter.Total = GetCounterFromList(282);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Multiple4HolesCrossTray);
            counter.Total = GetCounterFromList(283);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Multiple4HolesPattern1Tray);
            counter.Total = GetCounterFromList(284);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Multiple4HolesPattern2Tray);
            counter.Total = GetCounterFromList(285);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Multiple4HolesPattern3Tray);
            counter.Total = GetCounterFromList(286);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Multiple4HolesPattern4Tray);
            counter.Total = GetCounterFromList(287);
            Statistic.AddCounter(_printerDevice, counter);


            // Indices 288 to 294 close this run; the next block starts at 301.
            counter = new Counter(CounterType.Double2HolesCrossTray);
            counter.Total = GetCounterFromList(288);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Double2HolesPattern1Tray);
            counter.Total = GetCounterFromList(289);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Double2HolesPattern2Tray);
            counter.Total = GetCounterFromList(290);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Double2HolesPattern3Tray);
            counter.Total = GetCounterFromList(291);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Double2HolesPattern4Tray);
            counter.Total = GetCounterFromList(292);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Single2HolesCrossTray);
            counter.Total = GetCounterFromList(293);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Single2HolesPattern1Tray);
            counter.Total = GetCounterFromList(294);
            Statistic.AddCounter(_printerDevice, counter);


            // Indices 301 to 346 run without gaps across the next three sets of Trim counters: 301
            // to 317, 318 to 334 and 335 to 346.
            counter = new Counter(CounterType.Trim_ExtraLargeA0Size);
            counter.Total = GetCounterFromList(301);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_ExtraLargeA1Size);
            counter.Total = GetCounterFromList(302);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_ExtraLargeA2Size);
            counter.Total = GetCounterFromList(303);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_ExtraLargeA3Size);
            counter.Total = GetCounterFromList(304);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_ExtraLargeA4Size);
            counter.Total = GetCounterFromList(305);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_ExtraLargeCSize);
            counter.Total = GetCounterFromList(306);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_ExtraLargeD1Size);
            counter.Total = GetCounterFromList(307);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_ExtraLargeArchBSize);
            counter.Total = GetCounterFromList(308);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_ExtraLargeArchCSize);
            counter.Total = GetCounterFromList(309);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_ExtraLargeArchDSize);
            counter.Total = GetCounterFromList(310);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_ExtraLargeArchESize);
            counter.Total = GetCounterFromList(311);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_ExtraLargeLedgerSize);
            counter.Total = GetCounterFromList(312);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_ExtraLargeLetterSize);
            counter.Total = GetCounterFromList(313);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_ExtraLargeLegalSize);
            counter.Total = GetCounterFromList(314);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_ExtraLargeSLetterSize);
            counter.Total = GetCounterFromList(315);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_ExtraLargeLtrSize);
            counter.Total = GetCounterFromList(316);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_ExtraLargeLglSize);
            counter.Total = GetCounterFromList(317);
            Statistic.AddCounter(_printerDevice, counter);


            // Index 318 begins the second of the three sets. The lookup and the zero-on-absence
            // behaviour are the same as above.
            counter = new Counter(CounterType.Trim_LargeA0Size);
            counter.Total = GetCounterFromList(318);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_LargeA1Size);
            counter.Total = GetCounterFromList(319);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_LargeA2Size);
            counter.Total = GetCounterFromList(320);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_LargeA3Size);
            counter.Total = GetCounterFromList(321);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_LargeA4Size);
            counter.Total = GetCounterFromList(322);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_LargeCSize);
            counter.Total = GetCounterFromList(323);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_LargeD1Size);
            counter.Total = GetCounterFromList(324);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_LargeArchBSize);
            counter.Total = GetCounterFromList(325);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_LargeArchCSize);
            counter.Total = GetCounterFromList(326);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_LargeArchDSize);
            counter.Total = GetCounterFromList(327);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_LargeArchESize);
            counter.Total = GetCounterFromList(328);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_LargeLedgerSize);
            counter.Total = GetCounterFromList(329);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_LargeLetterSize);
            counter.Total = GetCounterFromList(330);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_LargeLegalSize);
            counter.Total = GetCounterFromList(331);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_LargeSLetterSize);
            counter.Total = GetCounterFromList(332);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_LargeLtrSize);
            counter.Total = GetCounterFromList(333);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_LargeLglSize);
            counter.Total = GetCounterFromList(334);
            Statistic.AddCounter(_printerDevice, counter);


            // Index 335 begins the third set, which ends at 346.
            counter = new Counter(CounterType.Trim_SmallA0Size);
            counter.Total = GetCounterFromList(335);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_SmallA1Size);
            counter.Total = GetCounterFromList(336);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_SmallA2Size);
            counter.Total = GetCounterFromList(337);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_SmallA3Size);
            counter.Total = GetCounterFromList(338);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_SmallA4Size);
            counter.Total = GetCounterFromList(339);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_SmallCSize);
            counter.Total = GetCounterFromList(340);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_SmallD1Size);
            counter.Total = GetCounterFromList(341);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_SmallArchBSize);
            counter.Total = GetCounterFromList(342);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_SmallArchCSize);
            counter.Total = GetCounterFromList(343);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_SmallArchDSize);
            counter.Total = GetCounterFromList(344);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Tirm_SmallArchESize);
            counter.Total = GetCounterFromList(345);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_SmallLegalSize);
            counter.Total = GetCounterFromList(346);
            Statistic.AddCounter(_printerDevice, counter);


            // Indices 347 to 350 are not read. Indices 351 to 355 follow.
            counter = new Counter(CounterType.Trim_XLargeA2Size);
            counter.Total = GetCounterFromList(351);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_XLargeA3Size);
            counter.Total = GetCounterFromList(352);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_XLargeA4Size);
            counter.Total = GetCounterFromList(353);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_XLargeCSize);
            counter.Total = GetCounterFromList(354);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_XLargeD1Size);
            counter.Total = GetCounterFromList(355);
            Statistic.AddCounter(_printerDevice, counter);


            // Indices 401 to 422 are read without gaps. Indices 356 to 400 are skipped.
            counter = new Counter(CounterType.Punch_TopBindingA3);
            counter.Total = GetCounterFromList(401);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Punch_TopBindingA4);
            counter.Total = GetCounterFromList(402);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Punch_TopBindingLedger);
            counter.Total = GetCounterFromList(403);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Punch_TopBindingA3WideSheet);
            counter.Total = GetCounterFromList(404);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Punch_TopBindingA4WideSheet);
            counter.Total = GetCounterFromList(405);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Punch_TopBindingLedgerSSheet);
            counter.Total = GetCounterFromList(406);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Punch_SidebindingA4);
            counter.Total = GetCounterFromList(407);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Punch_SidebindingLetter);
            counter.Total = GetCounterFromList(408);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Punch_SidebindingLegal);
            counter.Total = GetCounterFromList(409);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Punch_SidebindingLegalA4Wide);
            counter.Total = GetCounterFromList(410);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Punch_SidebindingA5Wide);
            counter.Total = GetCounterFromList(411);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Punch_TopbindingA4Wide);
            counter.Total = GetCounterFromList(412);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Punch_TopbindingA5Wide);
            counter.Total = GetCounterFromList(413);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Punch_TopbindingA4);
            counter.Total = GetCounterFromList(414);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Punch_TopbindingA5);
            counter.Total = GetCounterFromList(415);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Punch_TopbindingLetter);
            counter.Total = GetCounterFromList(416);
            Statistic.AddCounter(_printerDevice, counter);


            // Index 417 is read like its neighbours. The CounterType member name is used as it
            // stands.
            counter = new Counter(CounterType.Punch_TopbindingLetterm);
            counter.Total = GetCounterFromList(417);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Punch_TopbindingLegal);
            counter.Total = GetCounterFromList(418);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Punch_TopbindingLegalWide);
            counter.Total = GetCounterFromList(419);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Punch_TopbindingLedgerSSheet);
            counter.Total = GetCounterFromList(420);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Punch_SidebindingA4Wide);
            counter.Total = GetCounterFromList(421);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Punch_TopbindingLedgerLSheet);
            counter.Total = GetCounterFromList(422);
            Statistic.AddCounter(_printerDevice, counter);


            // Indices 501 to 512 follow without gaps. Index 501 is the same entry already reported
            // as POD Copies Printed near the top of the method.
            counter = new Counter(CounterType.Aggregated15_TrayA4);
            counter.Total = GetCounterFromList(501);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Aggregated15_TrayA3);
            counter.Total = GetCounterFromList(502);
            Statistic.AddCounter(_printerDevice, counter);


            // Indices 503 to 512 are read once each.
            counter = new Counter(CounterType.DF_StackerSmallSheetsMore519N);
            counter.Total = GetCounterFromList(503);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.DF_StackerSmallSheetsLess519N);
            counter.Total = GetCounterFromList(504);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.DF_StackerSmallSheetsLess416N);
            counter.Total = GetCounterFromList(505);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.DF_StackerLargeSheets);
            counter.Total = GetCounterFromList(506);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.DF_StapleTabTop);
            counter.Total = GetCounterFromList(507);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.DF_StapleTabLeft);
            counter.Total = GetCounterFromList(508);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.DF_StapleTabLeftDouble);
            counter.Total = GetCounterFromList(509);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.DF_SSameTab90degreeDegreeUp);
            counter.Total = GetCounterFromList(510);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.DF_Punch2_1MM_d);
            counter.Total = GetCounterFromList(511);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.DF_Punch2_5MM_d);
            counter.Total = GetCounterFromList(512);
            Statistic.AddCounter(_printerDevice, counter);


            // Indices 601 to 626 run without gaps, then 631 to 636. The sequence skips 627 to 630.
            counter = new Counter(CounterType.Trim_SSmallArchA5Size);
            counter.Total = GetCounterFromList(601);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_SSmallArchA6SizeSheet);
            counter.Total = GetCounterFromList(602);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_SSmallArchSLetterSizeSheet);
            counter.Total = GetCounterFromList(603);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_SSmallArchB4);
            counter.Total = GetCounterFromList(604);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_SSmallArchDLSize);
            counter.Total = GetCounterFromList(605);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_SSmallSquareA5Size);
            counter.Total = GetCounterFromList(606);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_SSmallSquareA6Size);
            counter.Total = GetCounterFromList(607);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_SSmallSquareA7Size);
            counter.Total = GetCounterFromList(608);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_SSmallSquareA8Size);
            counter.Total = GetCounterFromList(609);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_SSmallSquareALBSize);
            counter.Total = GetCounterFromList(610);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_SSmallSquareCSize);
            counter.Total = GetCounterFromList(611);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_SSmallSquareDLSize);
            counter.Total = GetCounterFromList(612);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_SSmallSquareDSize);
            counter.Total = GetCounterFromList(613);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_SSmallSquareHLSize);
            counter.Total = GetCounterFromList(614);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_SSmallSquareHSize);
            counter.Total = GetCounterFromList(615);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_SSmallSquareLetterSize);
            counter.Total = GetCounterFromList(616);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_SSmallSquareLTRSize);
            counter.Total = GetCounterFromList(617);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_SSmallSquareSLetterSize);
            counter.Total = GetCounterFromList(618);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_SSmallRoundHLSize);
            counter.Total = GetCounterFromList(619);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_SSmallRoundHSize);
            counter.Total = GetCounterFromList(620);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_SSmallRoundLetterSize);
            counter.Total = GetCounterFromList(621);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_SSmallRoundLTRSize);
            counter.Total = GetCounterFromList(622);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_SSmallRoundSLetterSize);
            counter.Total = GetCounterFromList(623);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_SSmallArchEDoubleSize);
            counter.Total = GetCounterFromList(624);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_SSmallArchE1DoubleSize);
            counter.Total = GetCounterFromList(625);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_SSmallArchE2DoubleSize);
            counter.Total = GetCounterFromList(626);
            Statistic.AddCounter(_printerDevice, counter);


            // Index 631 resumes after the gap, and the run continues through 636.
            counter = new Counter(CounterType.Trim_SSmallArchE3DoubleSize);
            counter.Total = GetCounterFromList(631);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_SSmallArchE4DoubleSize);
            counter.Total = GetCounterFromList(632);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_SmallArchE1);
            counter.Total = GetCounterFromList(633);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_SmallArchE2);
            counter.Total = GetCounterFromList(634);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_SmallArchE3);
            counter.Total = GetCounterFromList(635);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_SmallArchE4);
            counter.Total = GetCounterFromList(636);
            Statistic.AddCounter(_printerDevice, counter);


            // Indices 639 to 642 are read next, then 645 and 646, then 651 and 652, then 655 and
            // 656.
            counter = new Counter(CounterType.DF_BarcodeTabDDTray);
            counter.Total = GetCounterFromList(639);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.DF_BarcodeTab_2ndTray);
            counter.Total = GetCounterFromList(640);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.DF_BarcodeTab_3rdTray);
            counter.Total = GetCounterFromList(641);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.DF_BarcodeTabDDTrayOutside);
            counter.Total = GetCounterFromList(642);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.DF_SelectStackerD1Size);
            counter.Total = GetCounterFromList(645);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.DF_SelectStackerSLetterSize);
            counter.Total = GetCounterFromList(646);
            Statistic.AddCounter(_printerDevice, counter);


            // Indices 651 and 652 are read here; 647 to 650 are not read.
            counter = new Counter(CounterType.Trim_SmallLetterSize);
            counter.Total = GetCounterFromList(651);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_SmallLtrSize);
            counter.Total = GetCounterFromList(652);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.DF_Select10_6StStackerD1Size);
            counter.Total = GetCounterFromList(655);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.DF_Select10_6StStackerSLetterSize);
            counter.Total = GetCounterFromList(656);
            Statistic.AddCounter(_printerDevice, counter);


            // Indices 701 to 706, 709 to 712, 715 and 716, 721 and 722, and 725 and 726 are read
            // in that order.
            counter = new Counter(CounterType.TrimsSmall_LA0);
            counter.Total = GetCounterFromList(701);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.TrimsSmall_LA1);
            counter.Total = GetCounterFromList(702);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.TrimsSmall_LA2);
            counter.Total = GetCounterFromList(703);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.TrimsSmall_LA3);
            counter.Total = GetCounterFromList(704);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.TrimsSmall_LA4);
            counter.Total = GetCounterFromList(705);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.TrimsSmall_Larch_B);
            counter.Total = GetCounterFromList(706);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.TrimsSmall_LArchC);
            counter.Total = GetCounterFromList(709);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.TrimsSmall_LArchD);
            counter.Total = GetCounterFromList(710);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.TrimsSmall_LArchE);
            counter.Total = GetCounterFromList(711);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.TrimsSmall_LArch_8_5_x_12);
            counter.Total = GetCounterFromList(712);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_Sml_ASizeLtrSheet);
            counter.Total = GetCounterFromList(715);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_Sml_ASizeLgSheet);
            counter.Total = GetCounterFromList(716);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_Sml_UnsupportedA0);
            counter.Total = GetCounterFromList(721);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_Sml_UnsupportedA1);
            counter.Total = GetCounterFromList(722);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_LargeStdRoundEdge);
            counter.Total = GetCounterFromList(725);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_LargeStdRoundEdge2);
            counter.Total = GetCounterFromList(726);
            Statistic.AddCounter(_printerDevice, counter);


            // The sequence jumps from 726 to 743, and 743 to 765 then run without gaps.
            counter = new Counter(CounterType.Trim_XLargeStdRoundAArchB);
            counter.Total = GetCounterFromList(743);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_XLargeStdRoundAArchC);
            counter.Total = GetCounterFromList(744);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_XLargeStdRoundAArchD);
            counter.Total = GetCounterFromList(745);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_XLargeStdRoundAArchE);
            counter.Total = GetCounterFromList(746);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_XLargeStdRoundAArch_8_5x12);
            counter.Total = GetCounterFromList(747);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_LargeStdRoundAArchB);
            counter.Total = GetCounterFromList(748);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_LargeStdRoundAArchC);
            counter.Total = GetCounterFromList(749);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_LargeStdRoundAArchD);
            counter.Total = GetCounterFromList(750);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_LargeStdRoundAArchE);
            counter.Total = GetCounterFromList(751);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_LargeStdRoundAArch_8_5x12);
            counter.Total = GetCounterFromList(752);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_SmallStdRoundAArchB);
            counter.Total = GetCounterFromList(753);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_SmallStdRoundAArchC);
            counter.Total = GetCounterFromList(754);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_SmallStdRoundAArchD);
            counter.Total = GetCounterFromList(755);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_SmallStdRoundAArchE);
            counter.Total = GetCounterFromList(756);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_SmallStdRoundAArch_8_5x12);
            counter.Total = GetCounterFromList(757);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_SmallStdRoundAA3);
            counter.Total = GetCounterFromList(758);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_SmallStdRoundAA4);
            counter.Total = GetCounterFromList(759);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_SmallStdRoundALetter);
            counter.Total = GetCounterFromList(760);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_SmallStdRoundALeger);
            counter.Total = GetCounterFromList(761);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_LargeStdRoundALetter);
            counter.Total = GetCounterFromList(762);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_LargeStdRoundALeger);
            counter.Total = GetCounterFromList(763);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_XLargeStdRoundAALetter);
            counter.Total = GetCounterFromList(764);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Trim_XLargeStdRoundAALeger);
            counter.Total = GetCounterFromList(765);
            Statistic.AddCounter(_printerDevice, counter);


            // Indices 766 to 774 follow directly after 765.
            counter = new Counter(CounterType.LIL_Outisde1PunchTray);
            counter.Total = GetCounterFromList(766);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.LIL_Outisde2PunchTray);
            counter.Total = GetCounterFromList(767);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.LIL_Outisde3PunchTray);
            counter.Total = GetCounterFromList(768);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.LIL_Outisde4PunchTray);
            counter.Total = GetCounterFromList(769);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.MBST_TabStapling);
            counter.Total = GetCounterFromList(770);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.MBST_Probe_Single);
            counter.Total = GetCounterFromList(771);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.MBST_Probe_1and2);
            counter.Total = GetCounterFromList(772);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.MBST_Probe_1and3);
            counter.Total = GetCounterFromList(773);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.MBST_Probe_Merge);
            counter.Total = GetCounterFromList(774);
            Statistic.AddCounter(_printerDevice, counter);


            // Indices 801 to 806 are read next. Index 801 is the same entry used for
            // ScanRicohInternalMemory near the top, so both counters get one value.
            counter = new Counter(CounterType.MBST12_TabStapling);
            counter.Total = GetCounterFromList(801);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.MBST12_Probe_Single);
            counter.Total = GetCounterFromList(802);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.MBST12_Probe_1and2);
            counter.Total = GetCounterFromList(803);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.MBST12_Probe_1and3);
            counter.Total = GetCounterFromList(804);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.MBST12_Probe_Merge);
            counter.Total = GetCounterFromList(805);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.LIL_StaplePunch_Outside);
            counter.Total = GetCounterFromList(806);
            Statistic.AddCounter(_printerDevice, counter);


            // Indices 809 to 812 are read after 807 and 808 are skipped.
            counter = new Counter(CounterType.LIL_StaplePunch_B2);
            counter.Total = GetCounterFromList(809);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.LIL_StaplePunch_C2Rinon);
            counter.Total = GetCounterFromList(810);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.LIL_StaplePunch_D2);
            counter.Total = GetCounterFromList(811);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.LIL_StaplePunch_ES);
            counter.Total = GetCounterFromList(812);
            Statistic.AddCounter(_printerDevice, counter);


            // Indices 815 and 816, then 821 and 822, then 825 and 826 are read in this order.
            counter = new Counter(CounterType.Staple2Tab11by17Trays);
            counter.Total = GetCounterFromList(815);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Staple3Tab11by17Trays);
            counter.Total = GetCounterFromList(816);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Staple4Tab11by17Trays);
            counter.Total = GetCounterFromList(821);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Staple5Tab11by17Trays);
            counter.Total = GetCounterFromList(822);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.FinishingA3NGStapleHoles);
            counter.Total = GetCounterFromList(825);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.FinishingA4NGStapleHoles);
            counter.Total = GetCounterFromList(826);
            Statistic.AddCounter(_printerDevice, counter);


            // Indices 915 to 918, 921 and 922, 929 and 930, 937 to 940, and 945 and 946 are read
            // in that order. Indices 827 to 914 are not read by these blocks.
            counter = new Counter(CounterType.Punch_BarCode4_4cm_TopA4);
            counter.Total = GetCounterFromList(915);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Punch_BarCode5_5cm_TopA4);
            counter.Total = GetCounterFromList(916);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Punch_BarCode6cm_TopA4);
            counter.Total = GetCounterFromList(917);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Punch_BarCode7cm_TopA4);
            counter.Total = GetCounterFromList(918);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Punch_Barcode8cm_Topa4);
            counter.Total = GetCounterFromList(921);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Punch_Barcode9cm_Topa4);
            counter.Total = GetCounterFromList(922);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Punch_BarCode4_Top11x17);
            counter.Total = GetCounterFromList(929);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Punch_BarCode5_5cm_Top11by17);
            counter.Total = GetCounterFromList(930);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Punch_BarCode6cm_Top11by17);
            counter.Total = GetCounterFromList(937);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Punch_BarCode7cm_Top11by17);
            counter.Total = GetCounterFromList(938);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Punch_Barcode8cm_Top11by17);
            counter.Total = GetCounterFromList(939);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.Punch_Barcode9cm_Top11by17);
            counter.Total = GetCounterFromList(940);
            Statistic.AddCounter(_printerDevice, counter);


            counter = new Counter(CounterType.FinishingA3NGPunchHoles);
            counter.Total = GetCounterFromList(945);
            Statistic.AddCounter(_printerDevice, counter);


            // This is the last block with a fixed index. After it, the loop over
            // OceDefaultEngineExtraCounters adds one more counter per enum member, using the same
            // GetCounterFromList lookup.
            counter = new Counter(CounterType.FinishingA4NGPunchHoles);
            counter.Total = GetCounterFromList(946);
            Statistic.AddCounter(_printerDevice, counter);


            // Additional Counters
            // Add counters to collection and use enum "OceDefaultEngineExtraCounters" and take index from list to match counter
            foreach (var counterType in Enum.GetValues(typeof(OceDefaultEngineExtraCounters)))
            {
                // Get counter type
                counter = new Counter((CounterType)Enum.Parse(typeof(CounterType), counterType.ToString(), true));

                // Get counter index
                // Try to convert skipping letter "C_" 
                var index = Convert.ToInt32(counterType.ToString().ToLower().Replace("c_", ""));

                // Get counter value
                counter.Total = GetCounterFromList(index);

                // Add to counter collection
                Statistic.AddCounter(_printerDevice, counter);
            }
            #endregion



        }

        /// <summary>
        /// Turns a counter index into an int from the walked cache. It tries the undotted key
        /// first, then the dotted one, because the walk stores whatever form GetNextResponse
        /// returned. Example: v = 114 looks up 1.3.6.1.4.1.1552.21.4.1.3.1.4.114, then the same
        /// text with a leading dot. If neither exists, or the cache is empty, the result is 0.
        /// </summary>
        private int GetCounterFromList(int v)
        {
            // This default survives only when the cache is empty. When the cache has entries but
            // lacks this key, the TryGetValue below replaces it with null.
            string counterValue = "0";

            // An empty cache means the constructor's walk stored nothing. Every lookup then
            // returns 0 without searching the dictionary.
            if (_counterList.Count > 0)
            {
                // The undotted form is checked first. When it exists, the dotted form is never
                // consulted, so if the cache held both forms for one index the undotted value is
                // the one used.
                if (_counterList.ContainsKey("1.3.6.1.4.1.1552.21.4.1.3.1.4." + v.ToString()))
                {
                    // The key is already known to exist here, so TryGetValue succeeds and copies
                    // the stored text.
                    _counterList.TryGetValue("1.3.6.1.4.1.1552.21.4.1.3.1.4." + v.ToString(), out counterValue);
                }
                else
                {
                    // There is no existence check on this path. When the dotted key is missing
                    // too, TryGetValue sets counterValue to null.
                    _counterList.TryGetValue(".1.3.6.1.4.1.1552.21.4.1.3.1.4." + v.ToString(), out counterValue);
                }
            }

            // Convert.ToInt32 turns null into 0, which is how an absent index becomes 0. Text that
            // is not an integer throws FormatException, and a value outside the int range throws
            // OverflowException. Neither is caught here, so LoadCountersList stops at that
            // counter, with the earlier counters already added.
            return Convert.ToInt32(counterValue);
        }

     
    }
}
