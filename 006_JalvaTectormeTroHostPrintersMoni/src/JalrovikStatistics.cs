/*
 * Picks a model-specific statistics handler for a Jalrovik printer and supplies the default SNMP
 * readings that the handlers inherit. GetJalrovikInstance first resolves the model through
 * LoadModelName, which can overwrite printerDevice.Model with a name read from the device. It then
 * maps the lower-cased name to a subclass, falling back to JalrovikDefaultModel. The overrides
 * read OIDs through SnmpHelper against the inherited _printerDevice and record results with
 * AddCounter, AddSupply or device flags. LoadCountersList depends on IsColor already being set,
 * which GetIsColor does, and the static _trace is replaced on every GetJalrovikInstance call.
 */
using JalvaTec.Core.Net.Protocols.SNMP;
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Tracer;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels;
using System;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers
{
    /// <summary>
    /// Abstract base for the Jalrovik model handlers. It holds the factory that chooses a subclass
    /// and the SNMP readings that subclasses inherit unless they override them. Every method works
    /// on the _printerDevice field and on helpers such as AddCounter, AddSupply, OIDGeneral and
    /// OIDModel, all inherited from Statistic.
    /// </summary>
    public abstract class JalrovikStatistics : Statistic
    {
        /// <summary>
        /// Static, so one tracer is shared by every handler. Each GetJalrovikInstance call replaces
        /// it with one tagged with that device's AddressName, and LoadModelName writes through
        /// whichever instance is current.
        /// </summary>
        private static TraceHelper _trace;

        /// <summary>
        /// Resolves the device's model name and returns the handler for it. The result is never
        /// null, because any name without a matching label reaches the default branch.
        /// printerDevice.Model may change as a side effect, since LoadModelName can replace it with
        /// a name read from the device.
        /// </summary>
        internal static JalrovikStatistics GetJalrovikInstance(PrinterDevice printerDevice)
        {
            // Must come before LoadModelName, which writes trace lines through _trace; on the
            // first call the field would otherwise still be null.
            _trace = new TraceHelper("Monitoration", printerDevice.AddressName);
            // Runs before the switch, so when LoadModelName finds a name the labels are compared
            // against what the device reports rather than the value passed in.
            LoadModelName(ref printerDevice);
            JalrovikStatistics jalrovikStatistics = null;

            // Logged after resolution, so the trace shows the exact string the switch will
            // lower-case and compare.
            _trace.Write("Jalrovik Model :" + printerDevice.Model);

            // Matching uses the lower-cased name without trimming, so a name with a trailing
            // space, such as "ABC-1 ", matches no label and gets the default handler. Every label
            // is written in lower case, and a new label with an upper-case letter could never
            // match.
            switch (printerDevice.Model.ToLower())
            {
                // Only a few branches write their own trace line; the rest rely on the line logged
                // before the switch.
                case "km-2560":
                    _trace.Write("Jalrovik 2560 :" + printerDevice.Model);
                    jalrovikStatistics = new JalrovikKM2560(printerDevice);
                    break;

                // Labels stacked with no statement between them fall through to one constructor
                // call, so these twelve names share the JalrovikKM3060 handler. Adding a name to a
                // group is enough to route it there.
                case "km-3060":
                case "fs-1300d":
                case "fs-6030mfp":
                case "taskalfa 205c":
                case "fs-c8020mfp":
                case "km-6030":
                case "km-8030":
                case "km-3050":
                case "km-4050":
                case "km-5050":
                case "fs-6530mfp":
                case "km-3035":
                    jalrovikStatistics = new JalrovikKM3060(printerDevice);
                    break;

                case "taskalfa 255":
                    jalrovikStatistics = new JalrovikTaskAlfa255(printerDevice);
                    break;

                case "taskalfa 420i":
                    jalrovikStatistics = new JalrovikTaskAlfa420i(printerDevice);
                    break;

                case "taskalfa 520i":
                    jalrovikStatistics = new JalrovikTaskAlfa520i(printerDevice);
                    break;

                case "km-c3225":
                case "km-c2525e":
                case "taskalfa 400ci":
                case "taskalfa 300i":
                case "km-c4035e":
                case "km-c3225e":
                    jalrovikStatistics = new JalrovikKMC3225(printerDevice);
                    break;

                case "taskalfa 300ci":
                    jalrovikStatistics = new JalrovikTaskalfa300ci(printerDevice);
                    break;

                case "taskalfa 250ci":
                    jalrovikStatistics = new JalrovikTaskAlfa250ci(printerDevice);
                    break;


                case "fs-c5015n":
                case "fs-c5025n":
                case "fs-c5020n":
                    jalrovikStatistics = new JalrovikFSC5015N(printerDevice);
                    break;

                case "km-2810":
                    jalrovikStatistics = new JalrovikKM2810(printerDevice);
                    break;

                case "km-2820":
                    jalrovikStatistics = new JalrovikKM2820(printerDevice);
                    break;

                case "km-1820":
                    jalrovikStatistics = new JalrovikKM1820(printerDevice);
                    break;

                // A name added to any group must not already appear elsewhere in this switch,
                // because C# rejects duplicate case labels at compile time.
                case "2gp-40":
                case "2gn-30":
                case "fs-3040mfp":
                case "fs-3040mfp+":
                case "fs-3140mfp":
                case "fs-1135mfp":
                    jalrovikStatistics = new JalrovikFS3040MFP(printerDevice);
                    break;

                case "fs-1035mfp":
                    jalrovikStatistics = new JalrovikFS1035MFP(printerDevice);
                    break;

                case "fs-1118mfp":
                    jalrovikStatistics = new JalrovikFS1118MFP(printerDevice);
                    break;

                case "fs-c1020mfp":
                    jalrovikStatistics = new JalrovikFSC1020MFP(printerDevice);
                    break;

                // The largest group: seventeen names route to JalrovikFS2126MFP.
                case "fs-c2026mfp":
                case "fs-c2026mfp+":
                case "taskalfa 620":
                case "taskalfa 820":
                case "taskalfa 5550ci":
                case "taskalfa 4550ci":
                case "taskalfa 3550ci":
                case "taskalfa 7550ci":
                case "taskalfa 6550ci":
                case "fs-c2526mfp":
                case "fs-c2626mfp":
                case "fs-1920":
                case "fs-3830n":
                case "fs-3820n":
                case "taskalfa 3050ci":
                case "taskalfa 2550ci":
                case "taskalfa 3051ci":
                    jalrovikStatistics = new JalrovikFS2126MFP(printerDevice);
                    break;

                case "fs-4000dn":
                    jalrovikStatistics = new JalrovikFS4000DN(printerDevice);
                    break;

                case "km-1650":
                case "km-2550":
                    jalrovikStatistics = new KM1650(printerDevice);
                    break;

                case "taskalfa 181":
                case "taskalfa 221":
                    jalrovikStatistics = new JalrovikTaskAlfa181(printerDevice);
                    break;

                case "fs-2000d":
                    jalrovikStatistics = new Jalrovik2000D(printerDevice);
                    break;

                case "taskalfa 3500i":
                    jalrovikStatistics = new JalrovikTaskAlfa3500(printerDevice);
                    break;

                case "taskalfa 5500i":
                case "taskalfa 4500i":
                case "taskalfa 8000i":
                case "taskalfa 6500i":
                    jalrovikStatistics = new JalrovikTaskAlfa4500i(printerDevice);
                    break;

                case "fs-3540mfp":
                    jalrovikStatistics = new JalrovikFS3540(printerDevice);
                    break;

                case "fs-3640mfp":
                    jalrovikStatistics = new JalrovikFS3640(printerDevice);
                    break;

                case "fs-4020dn":
                case "fs-2020d":
                case "fs-1350dn":
                case "fs-3920dn":
                case "fs-6970dn":
                case "fs-4200dn":
                case "fs-2100dn":
                    jalrovikStatistics = new JalrovikFS4020DN(printerDevice);
                    break;

                case "fs-9130dn":
                    jalrovikStatistics = new Jalrovik9130DN(printerDevice);
                    break;

                case "fs-9530dn":
                case "fs-3900dn":
                    jalrovikStatistics = new Jalrovik3900DN(printerDevice);
                    break;

                case "fs-c5030n":
                    jalrovikStatistics = new JalrovikFS5030N(printerDevice);
                    break;

                case "ecosys m3540idn":
                    jalrovikStatistics = new JalrovikEcosysM3540idn(printerDevice);
                    break;

                case "fs-c5250dn":
                    jalrovikStatistics = new JalrovikFSC5250DN(printerDevice);
                    break;

                case "cs 4002i":
                    jalrovikStatistics = new JalrovikCS4002i(printerDevice);
                    break;

                case "fs-c5350dn":
                    jalrovikStatistics = new JalrovikFSC5350DN(printerDevice);
                    break;

                case "fs-c5400dn":
                    jalrovikStatistics = new JalrovikFSC5400DN(printerDevice);
                    break;

                case "fs-c5150dn":
                case "fs-c5300dn":
                    jalrovikStatistics = new JalrovikFSC5150DN(printerDevice);
                    break;

                case "fs-c8525mfp":
                    jalrovikStatistics = new JalrovikFSC8525MFP(printerDevice);
                    break;

                case "fs-c8025mfp":
                    jalrovikStatistics = new JalrovikFSC8025MFP(printerDevice);
                    break;

                case "ecosys m6526cdn":
                    jalrovikStatistics = new JalrovikM6526CDN(printerDevice);
                    break;

                // Like a few branches further down, this one logs its own line before
                // construction, so the trace confirms which handler was picked.
                case "km-3530":
                    _trace.Write("Jalrovik KM 3530 :" + printerDevice.Model);
                    jalrovikStatistics = new JalrovikKM3530(printerDevice);
                    break;

                case "taskalfa 2551ci":
                    jalrovikStatistics = new JalrovikTaskAlfa2551ci(printerDevice);
                    break;

                case "fs-6025mfp":
                    _trace.Write("Jalrovik 6025mfp :" + printerDevice.Model);
                    jalrovikStatistics = new JalrovikFS6025MFP(printerDevice);
                    break;

                case "fs-1320d":
                    jalrovikStatistics = new JalrovikFS1320D(printerDevice);
                    break;

                case "fs-6525mfp":
                    jalrovikStatistics = new JalrovikFS6525MFP(printerDevice);
                    break;

                // These labels build the same JalrovikFS2126MFP handler as the large group above.
                case "fs-c2126mfp":
                case "fs-c2126mfp+":
                    jalrovikStatistics = new JalrovikFS2126MFP(printerDevice);
                    break;

                case "fs-1128mfp":
                    _trace.Write("Jalrovik 1128mfp :" + printerDevice.Model);

                    jalrovikStatistics = new JalrovikFS1128MFP(printerDevice);
                    break;

                case "fs-1370dn":
                case "fs-4100dn":
                    _trace.Write("Jalrovik 1370dn :" + printerDevice.Model);

                    jalrovikStatistics = new JalrovikFS1370DN(printerDevice);
                    break;

                // "fs-3140mfp+" is also listed in the JalrovikFS3040MFP group above, and C# does
                // not allow duplicate case labels in one switch. This label has to stay out of
                // that group.
                case "fs-3140mfp+":
                    _trace.Write("Jalrovik 3140mfp :" + printerDevice.Model);
                    jalrovikStatistics = new JalrovikFS3140MFP(printerDevice);
                    break;

                case "ecosys p7035cdn":
                    _trace.Write("Jalrovik p7035cdn :" + printerDevice.Model);
                    jalrovikStatistics = new JalrovikEcosysP7035CDN(printerDevice);
                    break;

                case "km-c3232":
                case "km-c3232e":
                    jalrovikStatistics = new JalrovikKMC3232(printerDevice);
                    break;

                case "ecosys m2035dn":
                case "ecosys m2535dn":
                    jalrovikStatistics = new JalrovikEcosysM2035dn(printerDevice);
                    break;

                case "cd 1330_dc 2330":
                    jalrovikStatistics = new JalrovikCD1330_DC2330(printerDevice);
                    break;

                case "taskalfa 265ci":
                    jalrovikStatistics = new JalrovikTaskAlfa265ci(printerDevice);
                    break;

                case "taskalfa 3510i":
                    jalrovikStatistics = new JalrovikTaskalfa3510i(printerDevice);
                    break;

                case "taskalfa 5551ci":
                    jalrovikStatistics = new JalrovikTaskAlfa5551ci(printerDevice);
                    break;

                case "fs-c5100dn":
                    jalrovikStatistics = new JalrovikFS5100DN(printerDevice);
                    break;

                case "taskalfa 266ci":
                    jalrovikStatistics = new JalrovikTaskAlfa266ci(printerDevice);
                    break;

                case "ecosys p2135dn":
                    jalrovikStatistics = new JalrovikEcosysP2135dn(printerDevice);
                    break;

                case "ecosys p6026cdn":
                case "ecosys p6130cdn":
                case "ecosys p6030cdn":
                    jalrovikStatistics = new JalrovikEcosysP6026cdn(printerDevice);
                    break;

                case "ecosys m3040idn":
                    jalrovikStatistics = new JalrovikEcosysM3040idn(printerDevice);
                    break;

                case "taskalfa 4501i":
                    jalrovikStatistics = new JalrovikTaskAlfa4501i(printerDevice);
                    break;

                case "fs-c8520mfp":
                    jalrovikStatistics = new JalrovikFSC8520MFP(printerDevice);
                    break;

                case "ecosys m6026cidn":
                    jalrovikStatistics = new JalrovikEcosysM6026cidn(printerDevice);
                    break;

                case "ecosys m6526cidn":
                    jalrovikStatistics = new JalrovikEcosysM6526cidn(printerDevice);
                    break;

                case "taskalfa 255c":
                    jalrovikStatistics = new JalrovikTaskAlfa255C(printerDevice);
                    break;

                case "fs-c5200dn":
                    jalrovikStatistics = new JalrovikFSc5200dn(printerDevice);
                    break;

                case "taskalfa 500ci":
                    jalrovikStatistics = new JalrovikTaskAlfa500ci(printerDevice);
                    break;

                case "taskalfa 5501i":
                    jalrovikStatistics = new JalrovikTaskAlfa5501i(printerDevice);
                    break;

                case "fs-c8500dn":
                    jalrovikStatistics = new JalrovikFSc8500dn(printerDevice);
                    break;

                case "taskalfa 4551ci":
                    jalrovikStatistics = new JalrovikTaskAlfa4551ci(printerDevice);
                    break;

                case "ecosys m3550idn":
                    jalrovikStatistics = new JalrovikEcosysM3550idn(printerDevice);
                    break;

                case "ecosys p6035cdn":
                    jalrovikStatistics = new JalrovikEcosysP6035cdn(printerDevice);
                    break;

                case "ecosys p6021cdn":
                    jalrovikStatistics = new JalrovikEcosysP6021cdn(printerDevice);
                    break;

                case "taskalfa 356ci":
                    jalrovikStatistics = new JalrovikTaskAlfa356ci(printerDevice);
                    break;

                case "taskalfa 3501i":
                    jalrovikStatistics = new JalrovikTaskAlfa3501i(printerDevice);
                    break;

                case "ecosys p7040cdn":
                    jalrovikStatistics = new JalrovikEcosysP7040cdn(printerDevice);
                    break;

                case "taskalfa 2552ci":
                    jalrovikStatistics = new JalrovikTaskAlfa2552ci(printerDevice);
                    break;

                case "km-2050":
                    jalrovikStatistics = new JalrovikKM2050(printerDevice);
                    break;

                case "taskalfa 305":
                    jalrovikStatistics = new JalrovikTASKalfa305(printerDevice);
                    break;

                case "ecosys m2040dn":
                    jalrovikStatistics = new JalrovikEcosysM2040dn(printerDevice);
                    break;

                case "ecosys m2640idw":
                    jalrovikStatistics = new JalrovikEcosysM2640idw(printerDevice);
                    break;

                case "ecosys p3060dn":
                    jalrovikStatistics = new JalrovikEcosysP3060dn(printerDevice);
                    break;

                case "fs-4300dn":
                    jalrovikStatistics = new JalrovikFS4300dn(printerDevice);
                    break;

                case "taskalfa 306ci":
                    jalrovikStatistics = new JalrovikTASKalfa306ci(printerDevice);
                    break;

                case "ecosys p3055dn":
                    jalrovikStatistics = new JalrovikEcoSysP3055dn(printerDevice);
                    break;

                case "ecosys m6035cidn":
                    jalrovikStatistics = new JalrovikEcoSysM6035cidn(printerDevice);
                    break;

                case "taskalfa 406ci":
                    jalrovikStatistics = new JalrovikTaskAlfa406ci(printerDevice);
                    break;

                case "ecosys m3660idn":
                    jalrovikStatistics = new JalrovikEcosysM3660idn(printerDevice);
                    break;

                case "taskalfa 4012i":
                    jalrovikStatistics = new JalrovikTaskAlfa4012i(printerDevice);
                    break;

                case "ecosys m6230cidn":
                    jalrovikStatistics = new JalrovikEcosysM6230cidn(printerDevice);
                    break;

                case "d-copia 4200mf":
                    jalrovikStatistics = new JalrovikOlivetti4200mf(printerDevice);
                    break;

                case "d-copia 284mf":
                    jalrovikStatistics = new JalrovikOlivetti284mf(printerDevice);
                    break;

                case "ecosys p7240cdn":
                    jalrovikStatistics = new JalrovikEcosysP7240cdn(printerDevice);
                    break;

                case "ecosys p2040dw":
                    jalrovikStatistics = new JalrovikEcosysP2040dw(printerDevice);
                    break;

                case "ecosys m6235cidn":
                    jalrovikStatistics = new JalrovikEcosysM6235cidn(printerDevice);
                    break;

                case "ecosys m3655idn":
                    jalrovikStatistics = new JalrovikEcosysM3655idn(printerDevice);
                    break;

                case "ecosys m3145idn":
                    jalrovikStatistics = new JalrovikEcosysM3145idn(printerDevice);
                    break;

                case "ecosys p3045dn":
                    jalrovikStatistics = new JalrovikEcosysP3045dn(printerDevice);
                    break;

                case "ecosys m6635cidn":
                    jalrovikStatistics = new JalrovikEcosysM6635cidn(printerDevice);
                    break;

                case "ecosys m4125idn":
                    jalrovikStatistics = new JalrovikEcosysM4125idn(printerDevice);
                    break;

                case "ecosys m5526cdw":
                    jalrovikStatistics = new JalrovikEcosysM5526cdw(printerDevice);
                    break;

                case "cs 3252ci":
                    jalrovikStatistics = new JalrovikCS3252ci(printerDevice);
                    break;

                case "ecosys p6235cdn":
                    jalrovikStatistics = new JalrovikEcosysP6235cdn(printerDevice);
                    break;

                case "ecosys p5021cdn":
                    jalrovikStatistics = new JalrovikEcosysP5021cdn(printerDevice);
                    break;

                case "taskalfa 3010i":
                    jalrovikStatistics = new JalrovikTaskAlfa3010i(printerDevice);
                    break;

                case "taskalfa 6053ci":
                    jalrovikStatistics = new JalrovikTaskAlfa6053ci(printerDevice);
                    break;

                case "taskalfa 4053ci":
                    jalrovikStatistics = new JalrovikTaskAlfa4053ci(printerDevice);
                    break;

                case "taskalfa 308ci":
                    jalrovikStatistics = new JalrovikTaskAlfa308ci(printerDevice);
                    break;

                case "taskalfa 3212i":
                    jalrovikStatistics = new JalrovikTaskAlfa3212i(printerDevice);
                    break;

                case "taskalfa 5003i":
                    jalrovikStatistics = new JalrovikTaskAlfa5003i(printerDevice);
                    break;

                case "taskalfa 2553ci":
                    jalrovikStatistics = new JalrovikTaskAlfa2553ci(printerDevice);
                    break;

                case "taskalfa 6003i":
                    jalrovikStatistics = new JalrovikTaskAlfa6003i(printerDevice);
                    break;

                case "ecosys p3145dn":
                    jalrovikStatistics = new JalrovikEcosysP3145dn(printerDevice);
                    break;

                case "ecosys m3145dn":
                    jalrovikStatistics = new JalrovikEcosysM3145dn(printerDevice);
                    break;

                case "ecosys m5521cdn":
                    jalrovikStatistics = new JalrovikEcosysM5521cdn(printerDevice);
                    break;

                case "ecosys m2540dn":
                    jalrovikStatistics = new JalrovikEcosysM2540dn(printerDevice);
                    break;

                case "ecosys p3155dn":
                    jalrovikStatistics = new JalrovikEcosysP3155dn(printerDevice);
                    break;

                case "taskalfa 5053ci":
                    jalrovikStatistics = new JalrovikTaskAlfa5053ci(printerDevice);
                    break;

                case "taskalfa 4052ci":
                    jalrovikStatistics = new JalrovikTaskAlfa4052ci(printerDevice);
                    break;

                case "ecosys m3560idn":
                    jalrovikStatistics = new JalrovikEcosysM3560idn(printerDevice);
                    break;

                case "taskalfa 6002i":
                    jalrovikStatistics = new JalrovikTaskAlfa6002i(printerDevice);
                    break;

                case "taskalfa 6052ci":
                    jalrovikStatistics = new JalrovikTaskAlfa6052ci(printerDevice);
                    break;

                case "taskalfa 408ci":
                    jalrovikStatistics = new JalrovikTaskAlfa408(printerDevice);
                    break;

                case "taskalfa 4002i":
                    jalrovikStatistics = new JalrovikTaskAlfa4002i(printerDevice);
                    break;

                case "taskalfa 3552ci":
                    jalrovikStatistics = new JalrovikTaskAlfa3552ci(printerDevice);
                    break;

                // Any unmatched name, including an empty one left by LoadModelName, lands here and
                // is logged before JalrovikDefaultModel is built.
                default:
                    _trace.Write("Jalrovik Model default :" + printerDevice.Model);
                    jalrovikStatistics = new JalrovikDefaultModel(printerDevice);
                    break;
            }

            // Returned as soon as it is constructed; no counters, supplies or flags are read
            // inside this method.
            return jalrovikStatistics;
        }

        /// <summary>
        /// Converts the single OID response with ToString and applies no parsing or trimming, so
        /// the device's text is passed through unchanged.
        /// </summary>
        public override string GetFirmwareVersion()
        {
            return SnmpHelper.GetResponse("1.3.6.1.4.1.1347.43.5.4.1.5.1.1", _printerDevice).ToString();
        }

        /// <summary>
        /// Builds the counters in a fixed order: the overall billing meter, three billing-meter
        /// breakdowns, the scan counters from GetSpecificScans, and then per-function page counters
        /// whose table layout depends on a probe of one entry. Each counter is a fresh Counter
        /// object handed to AddCounter once its fields are filled. The local variable is reused
        /// only as a handle for the next object.
        /// </summary>
        public override void LoadCountersList()
        {
            Counter counter = null;

            #region .:: Billing Meter ::.
            // Total comes from OIDGeneral, which is inherited from Statistic. Mono and Color are
            // derived from it rather than read directly.
            counter = new Counter(CounterType.BillingMeter);

            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);

            // For a mono device, Mono equals Total and the per-function counters are not added.
            if (_printerDevice.IsColor == false)
            {
                // IsColor must already be set, for example by GetIsColor. If it still holds false
                // for a colour device, that device's whole Total is counted as Mono and the next
                // step sets Color to 0.
                counter.Mono = counter.Total;
            }

            // A colour device adds the mono counts of the per-function table, entries 1 through 9.
            else
            for (Int32 i = 1; i <= 9; i++)
            {
                // Adds onto the Mono value that the Counter constructor left, summing entries 1 to
                // 9 of the .7.1 branch, which the per-function counters below also read one by
                // one. Example: entries of 100, 50 and 20 with zero elsewhere give Mono 170, and
                // with Total 1000 the next step sets Color to 830.
                counter.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1." + i.ToString(), _printerDevice);
            }

            // Color is Total minus Mono unless Mono is larger. For example, Total 1000 and
            // Mono 700 give Color 300. Otherwise Mono is set to 0 and Color keeps the value it had
            // on construction.
            if (counter.Total >= counter.Mono)
            {
                counter.Color = counter.Total - counter.Mono;
            }
            else
            {
                counter.Mono = 0;
            }

            // The overall billing meter is added first, and nothing later in the method changes
            // it.
            AddCounter(_printerDevice, counter);
            #endregion

            #region .:: Mono Billing Meter ::.
            // Each breakdown meter reads one row of a small table. Mono comes from the entry
            // ending .1, Color is the sum of the entries ending .3 and .2, and Total is computed
            // from Mono and Color rather than read from the device. Example: readings of 500, 200
            // and 100 give Mono 500, Color 300 and Total 800.
            counter = new Counter(CounterType.BillingMeterMono);

            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.2.1", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.2.3", _printerDevice);
            counter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.2.2", _printerDevice);

            // Total is always Mono plus Color here, unlike the overall meter, where Color is
            // derived from Total.
            counter.Total = counter.Mono + counter.Color;

            AddCounter(_printerDevice, counter);
            #endregion

            #region .:: Color Billing Meter ::.
            // Same layout as the block above, read from the sibling row whose prefix ends .1.1.1
            // instead of .1.1.2.
            counter = new Counter(CounterType.BillingMeterColor);

            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.1.1", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.1.3", _printerDevice);
            counter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.1.2", _printerDevice);

            counter.Total = counter.Mono + counter.Color;

            AddCounter(_printerDevice, counter);
            #endregion

            #region .:: Full Color Billing Meter ::.
            // The third row of the same table, ending .1.1.3. Total is again the sum of Mono and
            // Color.
            counter = new Counter(CounterType.BillingMeterFullColor);

            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.3.1", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.3.3", _printerDevice);
            counter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.3.2", _printerDevice);

            counter.Total = counter.Mono + counter.Color;

            AddCounter(_printerDevice, counter);
            #endregion

            // Called at this point, so the scan counters reach AddCounter after the billing meters
            // and before the per-function counters.
            GetSpecificScans();

            #region .:: Total Page Counter ::.

            // Only whether the probe parses matters; the parsed number is never used.
            Int32 Test = 0;

            // Chooses between two table layouts by probing entry 11 of the .6 branch. If the
            // response text parses as an Int32, the twelve-entry layout is used. Any response that
            // does not parse, such as non-numeric text, selects the nine-entry layout that starts
            // at the fax counter.
            if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.11", _printerDevice).ToString(), out Test))
            {
                // In this layout, counter n reads entry n of three parallel branches: Total from
                // .6.1.n, Mono from .7.1.n and Color from .8.1.n. n runs from 1 for this counter
                // up to 10 for ImpressoOutros.
                counter = new Counter(CounterType.TotalPageCounter);

                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.1", _printerDevice);
                counter.Mono = counter.Total;
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.1", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.1", _printerDevice);

                AddCounter(_printerDevice, counter);

                #region .:: Copiado ::.
                // Entry 2 of the parallel branches. Each block that follows advances the entry by
                // one.
                counter = new Counter(CounterType.Copiado);

                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.2", _printerDevice);
                counter.Mono = counter.Total;
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.2", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.2", _printerDevice);

                AddCounter(_printerDevice, counter);
                #endregion

                #region .:: Impresso por Fax ::.
                counter = new Counter(CounterType.ImpressoFax);

                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.3", _printerDevice);
                counter.Mono = counter.Total;
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.3", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.3", _printerDevice);

                AddCounter(_printerDevice, counter);
                #endregion

                #region .:: Cópia Papel Fax ::.
                counter = new Counter(CounterType.CopiaPapelFax);

                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.4", _printerDevice);
                counter.Mono = counter.Total;
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.4", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.4", _printerDevice);

                AddCounter(_printerDevice, counter);
                #endregion

                #region .:: Impresso como Computador ::.
                counter = new Counter(CounterType.ImpressoComputador);

                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.5", _printerDevice);
                counter.Mono = counter.Total;
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.5", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.5", _printerDevice);

                AddCounter(_printerDevice, counter);
                #endregion

                #region .:: Cópia Papel Computador ::.
                counter = new Counter(CounterType.CopiaPapelComputador);

                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.6", _printerDevice);
                counter.Mono = counter.Total;
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.6", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.6", _printerDevice);

                AddCounter(_printerDevice, counter);
                #endregion

                #region .:: Impresso Computador Papel ::.
                counter = new Counter(CounterType.ImpressoComputadorPapel);

                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.7", _printerDevice);
                counter.Mono = counter.Total;
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.7", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.7", _printerDevice);

                AddCounter(_printerDevice, counter);
                #endregion

                #region .:: Impresso Scan ::.
                // Scanning uses entry 8 in this layout. It is separate from the ScanTotal counter
                // that GetSpecificScans has already added from another table.
                counter = new Counter(CounterType.Scanning);

                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.8", _printerDevice);
                counter.Mono = counter.Total;
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.8", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.8", _printerDevice);

                AddCounter(_printerDevice, counter);
                #endregion

                #region .:: Impresso como Fax ::.
                counter = new Counter(CounterType.ImpressoComoFax);

                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.9", _printerDevice);
                counter.Mono = counter.Total;
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.9", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.9", _printerDevice);

                AddCounter(_printerDevice, counter);
                #endregion

                #region .:: Impresso Outros ::.
                counter = new Counter(CounterType.ImpressoOutros);

                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.10", _printerDevice);
                counter.Mono = counter.Total;
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.10", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.10", _printerDevice);

                AddCounter(_printerDevice, counter);
                #endregion

                #region .:: Compartilhado ::.
                // Shared combines two entries. Total, Mono and Color are each the sum of entries
                // 11 and 12 of their branch. Example: Mono readings of 40 and 60 with Color
                // readings of 5 and 15 give Mono 100 and Color 20.
                counter = new Counter(CounterType.Shared);

                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.11", _printerDevice);
                counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.12", _printerDevice);
                counter.Mono = counter.Total;
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.11", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.11", _printerDevice);
                counter.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.12", _printerDevice);
                counter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.12", _printerDevice);

                AddCounter(_printerDevice, counter);
                #endregion
            }
            else
            {
                #region .:: Impresso por Fax ::.
                // In the shorter layout, the same counter types come from lower entries, from
                // ImpressoFax at entry 1 up to ImpressoOutros at entry 7. No TotalPageCounter or
                // Copiado counter is added on this path.
                counter = new Counter(CounterType.ImpressoFax);

                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.1", _printerDevice);
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.1", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.1", _printerDevice);

                AddCounter(_printerDevice, counter);
                #endregion

                #region .:: Cópia Papel Fax ::.
                counter = new Counter(CounterType.CopiaPapelFax);

                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.2", _printerDevice);
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.2", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.2", _printerDevice);

                AddCounter(_printerDevice, counter);
                #endregion

                #region .:: Impresso como Computador ::.
                counter = new Counter(CounterType.ImpressoComputador);

                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.3", _printerDevice);
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.3", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.3", _printerDevice);

                AddCounter(_printerDevice, counter);
                #endregion

                #region .:: Cópia Papel Computador ::.
                counter = new Counter(CounterType.CopiaPapelComputador);

                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.4", _printerDevice);
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.4", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.4", _printerDevice);

                AddCounter(_printerDevice, counter);
                #endregion

                #region .:: Impresso Scan ::.
                counter = new Counter(CounterType.Scanning);

                // Scanning comes from entry 5 here, against entry 8 in the longer layout, so the
                // same counter type reads different entries depending on the probe.
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.5", _printerDevice);
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.5", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.5", _printerDevice);

                AddCounter(_printerDevice, counter);
                #endregion

                #region .:: Impresso como Fax ::.
                counter = new Counter(CounterType.ImpressoComoFax);

                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.6", _printerDevice);
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.6", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.6", _printerDevice);

                AddCounter(_printerDevice, counter);
                #endregion

                #region .:: Impresso Outros ::.
                counter = new Counter(CounterType.ImpressoOutros);

                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.7", _printerDevice);
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.7", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.7", _printerDevice);

                AddCounter(_printerDevice, counter);
                #endregion

                #region .:: Compartilhado ::.
                counter = new Counter(CounterType.Shared);

                // Shared again sums two entries, 8 and 9 in this layout instead of 11 and 12, for
                // Total, Mono and Color alike.
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.8", _printerDevice);
                counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.9", _printerDevice);
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.8", _printerDevice);
                counter.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.9", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.8", _printerDevice);
                counter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.9", _printerDevice);

                AddCounter(_printerDevice, counter);
                #endregion
            }
            #endregion
        }

        /// <summary>
        /// Fills SuppliesList in four passes that must run in this order: discover supply rows by
        /// walking their descriptions, read colorant indexes, resolve colorant names, then read
        /// capacity, type and level and set the status. The later passes match list position i to
        /// table row i + 1. They therefore rely on the list holding the rows from the first pass in
        /// index order, starting at 1.
        /// </summary>
        public override void LoadSuppliesList()
        {
            if (_printerDevice.Model.ToLower() == "fs-c1020mfp")
            {
                JalrovikFSC1020MFP _JalrovikOBJ = new JalrovikFSC1020MFP(_printerDevice);
            }

            // Base of the per-row supply type column; the row number is appended. The last pass
            // reuses it to set Type.
            string OIDSuppliesType = ".1.3.6.1.2.1.43.11.1.1.5.1.";
            int Counter = 0;

            // Walks rows 1, 2, 3 and so on with no upper bound. The loop ends only through break:
            // when a description read throws, or when a row has an empty description and no
            // positive type.
            while (true)
            {
                var Supply = new Supply();

                Counter++;

                try
                {
                    // oIDDescriptionInitial is inherited from Statistic. Any exception from this
                    // read ends discovery at the previous row, and the current Supply is not
                    // added.
                    object _Supply = SnmpHelper.GetResponse(oIDDescriptionInitial + Counter.ToString(), _printerDevice);

                    // A plain string response is used directly, while an OctetString is converted
                    // through hexToString. Both then go through the same replacements: each "?"
                    // and "‡" becomes "ç" and each "Æ" becomes "ã".
                    if (_Supply is string)
                    {
                        Supply.Description = _Supply.ToString();
                        Supply.Description = Supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                    }
                    else if (_Supply is OctetString)
                    {
                        if (_Supply as OctetString != null)
                        {
                            Supply.Description = hexToString(_Supply);
                        }

                        Supply.Description = Supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");

                    }
                }
                catch
                {
                    break;
                }

                // A row with an empty description is kept only if its type column is positive. The
                // type is then stored and its enum text becomes the description, which is the
                // member name, or the number itself when the value has no named SupplyType member.
                // A type of 0 or below ends discovery.
                if (Supply.Description.Length == 0)
                {
                    Int32 iSupplyType = SnmpHelper.GetResponseInt32(OIDSuppliesType + Counter.ToString(), _printerDevice);

                    if (iSupplyType > 0)
                    {
                        Supply.Type = (SupplyType)iSupplyType;
                        Supply.Description = Supply.Type.ToString();
                    }
                    else
                    {
                        break;
                    }
                }

                // Added in discovery order, which is the row order the later passes rely on.
                AddSupply(_printerDevice, Supply);
            }

            // Base of the per-row colorant index column; list position i reads row i + 1.
            string OIDColorantIndex = ".1.3.6.1.2.1.43.11.1.1.3.1.";
            for (int i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                var supply = _printerDevice.SuppliesList[i];
                try
                {
                    // ClientControlID is set to the row's OID under the .6 branch, written without
                    // a leading dot, and only when the index read succeeds. On failure the index
                    // becomes 0, which sends the supply to the name-based fallback in the next
                    // pass.
                    supply.ColorantIndex = SnmpHelper.GetResponseInt32(OIDColorantIndex + Convert.ToString(i + 1), _printerDevice);
                    supply.ClientControlID = "1.3.6.1.2.1.43.11.1.1.6.1." + Convert.ToString(i + 1);
                }
                catch
                {
                    supply.ColorantIndex = 0;
                }
            }

            // Base of the colorant value column. It is indexed by the colorant index read above,
            // not by the supply row.
            string OIDColorantValue = ".1.3.6.1.2.1.43.12.1.1.4.1.";
            for (int i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                var supply = _printerDevice.SuppliesList[i];
                try
                {
                    // An index of 0, from a failed read or from the device, skips the SNMP lookup.
                    // The colour is guessed from keywords in the lower-cased description, tested
                    // in the order black, cyan, magenta, yellow, waste, and a description matching
                    // none becomes "black". Example: "Waste Toner Box" matches no colour but
                    // contains "waste", so it gets "NoApply".
                    if (supply.ColorantIndex == 0)
                    {
                        if (supply.Description.ToLower().IndexOf("black") > -1)
                        {
                            supply.ColorantValue = "black";
                        }
                        else if (supply.Description.ToLower().IndexOf("cyan") > -1)
                        {
                            supply.ColorantValue = "cyan";
                        }
                        else if (supply.Description.ToLower().IndexOf("magenta") > -1)
                        {
                            supply.ColorantValue = "magenta";
                        }
                        else if (supply.Description.ToLower().IndexOf("yellow") > -1)
                        {
                            supply.ColorantValue = "yellow";
                        }
                        else if (supply.Description.ToLower().IndexOf("waste") > -1)
                        {
                            supply.ColorantValue = "NoApply";
                        }
                        else
                        {
                            supply.ColorantValue = "black";
                        }

                        // Skips the colorant lookup for this row only; the loop continues with the
                        // next supply.
                        continue;
                    }

                    try
                    {
                        // Reads from the colorant table at the supply's colorant index. An empty
                        // answer for index 1 is treated as "black", while an empty answer for any
                        // other index stays empty.
                        supply.ColorantValue = SnmpHelper.GetResponse(OIDColorantValue + supply.ColorantIndex.ToString(), _printerDevice).ToString();

                        if (supply.ColorantValue == "" && supply.ColorantIndex == 1)
                        {
                            supply.ColorantValue = "black";
                        }
                    }
                    catch
                    {
                    }
                }
                catch
                {
                    // Reached when something outside the inner try throws, for example in the
                    // keyword checks on the description, and the supply is then marked "NoApply".
                    // A failure of the lookup itself is absorbed by the inner catch and leaves
                    // ColorantValue as it was.
                    supply.ColorantValue = "NoApply";
                }
            }

            // Bases of the capacity, level and unit columns. Like the earlier passes, each is
            // indexed by row i + 1.
            string OIDSuppliesMaxCapacity = ".1.3.6.1.2.1.43.11.1.1.8.1.";
            string OIDSuppliesLevel = ".1.3.6.1.2.1.43.11.1.1.9.1.";
            string OIDSuppliesUnit = ".1.3.6.1.2.1.43.11.1.1.7.1.";
            for (int i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                var supply = _printerDevice.SuppliesList[i];
                try
                {
                    supply.MaxCapacity = SnmpHelper.GetResponseInt32(OIDSuppliesMaxCapacity + Convert.ToString(i + 1), _printerDevice);
                    supply.Unit = SnmpHelper.GetResponseInt32(OIDSuppliesUnit + Convert.ToString(i + 1), _printerDevice);

                    // Unit 19 replaces the capacity with -2, and further down the raw level is
                    // copied into StatusRemain instead of calling CalcStatusSupply. The -2 here
                    // and the -999 values below are markers set by this code, not readings from
                    // the device.
                    if (supply.Unit == 19)
                    {
                        supply.MaxCapacity = -2;
                    }
                }
                catch
                {
                    // If the capacity or unit read throws, the capacity becomes -999. If it was
                    // the unit read that failed, Unit keeps its earlier value, and that value
                    // decides the status branch further down.
                    supply.MaxCapacity = -999;
                }

                try
                {
                    // Type is read again from the same column used during discovery. A failed read
                    // falls back to Toner.
                    supply.Type = (SupplyType)SnmpHelper.GetResponseInt32(OIDSuppliesType + Convert.ToString(i + 1), _printerDevice);
                }
                catch
                {
                    supply.Type = SupplyType.Toner;
                }

                try
                {
                    supply.Level = SnmpHelper.GetResponseInt32(OIDSuppliesLevel + Convert.ToString(i + 1), _printerDevice);
                }
                catch
                {
                    // A failed level read uses the same -999 marker as a failed capacity read.
                    supply.Level = -999;
                }

                // For any unit other than 19, CalcStatusSupply is called to set the status. For
                // unit 19 the level is copied as it is: unit 19 with level 40 gives StatusRemain
                // 40 and MaxCapacity -2.
                if (supply.Unit != 19)
                {
                    supply.CalcStatusSupply();
                }
                else
                {
                    supply.StatusRemain = supply.Level;
                }

                // Runs after the branch above, so for any model name containing "series printer"
                // the raw level overrides whatever status CalcStatusSupply produced.
                if (_printerDevice.Model.ToLower().IndexOf("series printer") > -1)
                {
                    supply.StatusRemain = supply.Level;
                }
            }
        }

        /// <summary>
        /// Reads the serial from up to three OIDs and passes each result through ClearSerialNumber
        /// before its length is checked, so a value that cleans to empty counts as missing.
        /// </summary>
        public override string GetSerialNumber()
        {
            var result = "";

            // The model test is a substring search, so any name containing this text reads a
            // separate OID and returns at once. That path has no fallback when the cleaned result
            // is empty.
            if (_printerDevice.Model.ToLower().IndexOf("fs-c1020mfp") > -1)
            {
                result = SnmpHelper.GetResponse(".1.3.6.1.4.1.367.3.2.1.2.1.4.0", _printerDevice).ToString();
                result = ClearSerialNumber(result);
                return result;
            }

            result = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.5.1.1.17.1", _printerDevice).ToString();
            result = ClearSerialNumber(result);

            // If the standard serial OID yields nothing after cleaning, the Jalrovik-specific OID
            // is tried.
            if (result.Length == 0)
            {
                result = SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.43.5.1.1.28.1", _printerDevice).ToString();
                result = ClearSerialNumber(result);
            }

            // An empty string is returned when both remaining reads clean to empty.
            return result;
        }

        /// <summary>
        /// Sets IsColor from one numeric reading, where any value above 1 means colour. Example: 4
        /// gives true, while 1, 0 or a negative value give false.
        /// </summary>
        public override void GetIsColor()
        {
            bool result = false;

            if (SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.10.2.1.6.1.1", _printerDevice) > 1)
            {
                result = true;
            }
            else
            {
                result = false;
            }

            // Written on every call, so an earlier true is overwritten when the reading is 1 or
            // below.
            _printerDevice.IsColor = result;
        }

        /// <summary>
        /// Only two model names set IsScan to true. For every other name the flag is left as it was
        /// rather than cleared, so a value set elsewhere survives.
        /// </summary>
        public override void GetIsScan()
        {
            switch (_printerDevice.Model.ToLower())
            {
                case "fs-3540mfp":
                case "taskalfa 520i":
                    _printerDevice.IsScan = true;
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Mirrors GetIsScan with the same two names, but sets IsFax.
        /// </summary>
        public override void GetIsFax()
        {
            switch (_printerDevice.Model.ToLower())
            {
                case "fs-3540mfp":
                case "taskalfa 520i":
                    _printerDevice.IsFax = true;
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Replaces printerDevice.Model with a name read from the device through a chain of OIDs,
        /// each tried only when the previous one gave nothing usable. GetJalrovikInstance then runs
        /// its switch on the result.
        /// </summary>
        private static void LoadModelName(ref PrinterDevice printerDevice)
        {
            // Logged before any replacement, so together with the later trace lines the log shows
            // the name before and after resolution.
            _trace.Write("Jalrovik M :" + printerDevice.Model.ToString());

            if (!printerDevice.Model.ToLower().Trim().Contains("km")
                || !printerDevice.Model.ToLower().Trim().Contains("task")
                || !printerDevice.Model.ToLower().Trim().Contains("fs")
                || !printerDevice.Model.ToLower().Trim().Contains("2gp-40")
                || !printerDevice.Model.ToLower().Trim().Contains("2gn-30"))
            {
                // The first candidate is accepted only if it contains one of the listed fragments.
                // The first five checks are case-sensitive, and only the last lower-cases the
                // value first. Example: "KM-C3232E" fails the five case-sensitive checks and
                // passes only through the last one.
                string _model42 = SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.1.1.2.1", printerDevice).ToString();
                _trace.Write("Jalrovik priv02 :" + _model42);

                if (_model42.Contains("km")
                    || _model42.Contains("task")
                    || _model42.Contains("fs")
                    || _model42.Contains("2gp-40")
                    || _model42.Contains("2gn-30")
                    || _model42.ToLower().Contains("km-c3232e"))
                {
                    _trace.Write("Jalrovik priv02 add model :" + _model42);

                    // An accepted candidate is stored as it was read, without lower-casing or
                    // trimming.
                    printerDevice.Model = _model42;
                }
                else
                {
                    // Used whenever the first candidate is rejected, with no content check. An
                    // empty result here moves on to the next fallback.
                    printerDevice.Model = SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.1.1.1.1", printerDevice).ToString();
                    _trace.Write("Jalrovik 42.5.1.1.1.1 :" + printerDevice.Model);
                }

                // Only an exactly empty string triggers the fallbacks; whitespace or any other
                // text is kept as the model.
                if (printerDevice.Model == "")
                {
                    printerDevice.Model = SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.43.5.1.1.36.1", printerDevice).ToString();
                    _trace.Write("Jalrovik 43.5.1.1.36.1 :" + printerDevice.Model);
                }

                // The last fallback reads OIDModel, inherited from Statistic. It is the only
                // source whose result has the manufacturer name removed.
                if (printerDevice.Model == "")
                {
                    printerDevice.Model = SnmpHelper.GetResponse(OIDModel, printerDevice).ToString();
                    _trace.Write("Jalrovik 25.3.2.1.3.1 :" + printerDevice.Model);

                    // Strips the manufacturer name from the generic model string so it can match
                    // the lower-case cases in GetJalrovikInstance. The result is upper case, which
                    // the switch handles through ToLower.
                    if (printerDevice.Model.ToLower().Contains(printerDevice.Manufacturer.ToLower()))
                    {
                        // Example: Model "Jalrovik ABC-1" with Manufacturer "Jalrovik" is
                        // upper-cased to "JALROVIK ABC-1" and becomes "ABC-1" after the removal
                        // and Trim.
                        printerDevice.Model = printerDevice.Model.ToUpper().
                                                        Replace(printerDevice.Manufacturer.ToUpper(), "").Trim();
                    }
                }
            }
        }

        /// <summary>
        /// Adds three scan counters, each with only Total filled. LoadCountersList calls it between
        /// the billing meters and the per-function page counters, which fixes where these counters
        /// sit in the order.
        /// </summary>
        public void GetSpecificScans()
        {
            Counter counter = new Counter(CounterType.ScanTotal);

            // Read from a different table than the Scanning counter in LoadCountersList, so both
            // counters can appear side by side.
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.3.1.1.2", _printerDevice);

            AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.ScanPageTumble);

            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.3", _printerDevice);

            AddCounter(_printerDevice, counter);

            // Totaladf
            counter = new Counter(CounterType.TotalADF);

            // TotalADF adds the entries ending .4 and .1 of the same row; for example, 120 and 30
            // give 150.
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.4", _printerDevice);
            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.1", _printerDevice);

            AddCounter(_printerDevice, counter);
        }

        /// <summary>
        /// Adds six level counters with only Total filled: three RGB readings from entries ending
        /// .1 and three mono readings from the matching entries ending .2. Nothing in this class
        /// calls it, so LoadCountersList never produces these counters.
        /// </summary>
        public void GetSpecificColorLevel()
        {
            Counter counter = new Counter(CounterType.RGBImageQualityLevel);

            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.1.1.1", _printerDevice);

            AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.RGBFileFormatLevel);

            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.2.1.1", _printerDevice);

            AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.RGBColorSpecsLevel);

            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.3.1.1", _printerDevice);

            AddCounter(_printerDevice, counter);

            // The mono counters read the same three columns as the RGB ones above, with the last
            // sub-identifier changed from 1 to 2.
            counter = new Counter(CounterType.MonoImageQualityLevel);

            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.1.1.2", _printerDevice);

            AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.MonoFileFormatLevel);

            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.2.1.2", _printerDevice);

            AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.MonoColorSpecsLevel);

            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.3.1.2", _printerDevice);

            AddCounter(_printerDevice, counter);
        }
    }
}
