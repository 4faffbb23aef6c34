/*
 * Selects a per-model statistics class for a device and supplies the counter-reading logic those
 * classes inherit. GetCanonInstance first lets LoadModelName fill the device's model. It folds any
 * name containing "ir-adv c5035" into that exact string, then matches the lowercased model against
 * a table of names, falling back to CanonDefaultEngine2. LoadCountersList queries SNMP values one
 * counter at a time, treats a zero reply as absent where a second OID exists, and registers each
 * finished counter with AddCounter. The GetIs* overrides force the copier, fax and scan flags on
 * for models containing "ir c2880" and defer to the base class otherwise.
 */
using System;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.Core.Protocols;
using JalvaTec.Core.Logs;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.CanonModels;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers
{
    /// <summary>
    /// Abstract base for the per-model classes built by GetCanonInstance; they inherit the counter
    /// and capability logic below unless they override it.
    /// </summary>
    public abstract class CanonStatistics : Statistic
    {
        /// <summary>
        /// Returns a new statistics object for the device, and the default branch means the result
        /// is never null. Model must be non-null once LoadModelName returns, because ToLower is
        /// called on it before any match. Several names share a class: "mf742c/744c", "mf742c" and
        /// "mf744c" all build CanonMF742C, and "default2" plus every unlisted name build
        /// CanonDefaultEngine2.
        /// </summary>
        internal static CanonStatistics GetCanonInstance(PrinterDevice printerDevice)
        {
            LoadModelName(ref printerDevice);
            CanonStatistics result = null;
            // The substring check runs before the switch so that longer reported names still reach
            // a case. A model of "iR-ADV C5035 Series" lowercases to contain "ir-adv c5035", is
            // overwritten with that exact text, and then matches the case that builds
            // IRADVC5035B1.
            if (printerDevice.Model.ToLower().Contains("ir-adv c5035"))
            {
                printerDevice.Model = "ir-adv c5035";
            }

            // Matching is on the lowercased model, so every case label must be written in lower
            // case; a label with a capital letter could never match.
            switch (printerDevice.Model.ToLower())
            {
                case "lbp7660c":
                    result = new CanonModels.LBP7660C(printerDevice);
                    break;
                case "ir-adv c5051-b1":
                    result = new CanonModels.IrAdvC5051B1(printerDevice);
                    break;
                case "lbp6670":
                    result = new CanonModels.LBP6670(printerDevice);
                    break;
                case "ir-adv 8105-u1":
                    result = new CanonModels.IrAdv8105U1(printerDevice);
                    break;
                case "ir1730":
                    result = new CanonModels.iR1730(printerDevice);
                    break;
                case "ir1740":
                    result = new CanonModels.iR1740IF(printerDevice);
                    break;
                case "ipr c1-q2":
                    result = new IPRC1Q2(printerDevice);
                    break;
                case "ir1023":
                    result = new IR1023(printerDevice);
                    break;
                case "ir 3100c":
                    result = new IR3100C(printerDevice);
                    break;
                case "ir-adv c5035-b1":
                case "ir-adv c5035":
                    result = new IRADVC5035B1(printerDevice);
                    break;
                case "ir2200":
                    result = new IR2200(printerDevice);
                    break;
                case "ipr c1-t1":
                    result = new IPRC1T1(printerDevice);
                    break;
                case "ir5055":
                    result = new IR5055(printerDevice);
                    break;
                case "ir3245":
                    result = new IR3245(printerDevice);
                    break;
                case "ir1750":
                    result = new IR1750(printerDevice);
                    break;
                case "ir1025":
                    result = new IR1025(printerDevice);
                    break;
                case "ir-adv c2225":
                    result = new IRADVC2225(printerDevice);
                    break;
                case "ipr c700-f200":
                    result = new C700(printerDevice);
                    break;
                case "ir3235":
                    result = new IR3235(printerDevice);
                    break;
                // The literal "default" is a model name here, separate from the default branch at
                // the end of the switch.
                case "default":
                    result = new CanonDefaultEngine(printerDevice);
                    break;
                case "ipr c1plus-t1":
                    result = new IPRC1Plus(printerDevice);
                    break;
                case "lbp5460":
                    result = new LBP5460(printerDevice);
                    break;
                case "default2":
                case "ir-adv 6565":
                case "ir-adv c7260":
                case "ir-adv 6255":
                case "ir-adv c3325":
                case "ir-adv c5235":
                case "ir-adv c5240":
                case "ir-adv 8505":
                case "ipf825":
                case "ir2525":
                case "ir2530":
                case "ir3320":
                case "ir-adv 400":
                case "ir-adv 4025":
                case "ir-adv 4035":
                case "ir-adv 4051":
                case "ir-adv 4225":
                case "ir-adv 4235":
                case "ir-adv 4245":
                case "ir-adv 4251":
                case "ir-adv 6055":
                case "ir-adv 6075":
                case "ir-adv 6265":
                case "ir-adv 6275":
                case "ir-adv 6575":
                case "ir-adv 8295":
                case "ir-adv 8595":
                case "ir-adv c2020":
                case "ir-adv c2030":
                case "ir-adv c2230":
                case "ir-adv c3330":
                case "ir-adv c5051":
                case "ir-adv c5250":
                case "ir-adv c5255":
                case "ir-adv c5535":
                case "ir-adv c5560":
                case "ir-adv c7065":
                case "ir-adv c7270":
                case "ir-adv c9280":
                    result = new CanonDefaultEngine2(printerDevice);
                    break;
                case "ipr c60-g100":
                    result = new IPRC60G100(printerDevice);
                    break;
                case "lbp252":
                    result = new LBP252(printerDevice);
                    break;
                case "ir7105-s2":
                    result = new IR7105S2(printerDevice);
                    break;
                case "ir7095-s2":
                    result = new IR7095S2(printerDevice);
                    break;
                case "mb5100":
                case "mb2700":
                case "mb5400":
                    result = new CanonMaxifyEngine(printerDevice);
                    break;
                case "ir-adv c350":
                    result = new IRADVC350(printerDevice);
                    break;
                case "ir-adv c5045":
                    result = new IRADVC5045(printerDevice);
                    break;
                case "ipf770":
                    result = new CanoniPF770(printerDevice);
                    break;
                case "ipf6400s":
                    result = new CanoniPF6400s(printerDevice);
                    break;
                case "ir c3025":
                    result = new IRC3025(printerDevice);
                    break;
                case "ipf670":
                    result = new CanoniPF670(printerDevice);
                    break;
                case "pro-1000":
                    result = new CanonPRO1000(printerDevice);
                    break;
                case "ir-adv c5550":
                case "ir-adv c3530":
                case "ir-adv c355":
                    result = new CanoniRADVC5550(printerDevice);
                    break;
                case "ipf510":
                    result = new CanoniPF510(printerDevice);
                    break;
                case "pro-2000":
                    result = new CanonPRO2000(printerDevice);
                    break;
                case "lbp211/212":
                    result = new CanonLBP211(printerDevice);
                    break;
                case "ipf785":
                    result = new CanoniPF785(printerDevice);
                    break;
                case "ipf755":
                    result = new CanoniPF755(printerDevice);
                    break;
                case "lbp215":
                    result = new CanonLBP215(printerDevice);
                    break;
                case "mf732c/734c/735c":
                    result = new CanonMF732c(printerDevice);
                    break;
                case "lbp653c/654c":
                    result = new CanonLBP653c(printerDevice);
                    break;
                case "lbp214":
                    result = new CanonLBP214(printerDevice);
                    break;
                case "mf520":
                    result = new CanonMF520(printerDevice);
                    break;
                case "g6000":
                    result = new CanonG6000(printerDevice);
                    break;
                case "wg7000":
                    result = new CanonWG7000(printerDevice);
                    break;
                case "lbp6650":
                    result = new CanonLBP6650(printerDevice);
                    break;
                case "ipf605":
                    result = new CanoniPF605(printerDevice);
                    break;
                case "mf720c":
                    result = new CanonMF720c(printerDevice);
                    break;
                case "mf742c/744c":
                case "mf742c":
                case "mf744c":
                    result = new CanonMF742C(printerDevice);
                    break;
                case "ir1643i":
                    result = new CanoniR1643i(printerDevice);
                    break;
                case "ir-adv c250":
                    result = new CanoniRADVC250(printerDevice);
                    break;
                case "ir1435":
                    result = new CanoniR1435(printerDevice);
                    break;
                case "mf440":
                    result = new CanonMF440(printerDevice);
                    break;
                case "lbp7210c":
                    result = new CanonLBP7210C(printerDevice);
                    break;
                case "ir c2380":
                    result = new CanoniRC2380(printerDevice);
                    break;
                case "gx7000":
                    result = new CanonGX7000(printerDevice);
                    break;
                case "gx6000":
                    result = new CanonGX6000(printerDevice);
                    break;
                case "g7000":
                    result = new CanonG7000(printerDevice);
                    break;
                case "ir-adv c3730":
                    result = new CanoniRADVC3730(printerDevice);
                    break;
                case "ipf765":
                    result = new CanoniRADVC3730(printerDevice);
                    break;
                case "g3060":
                    result = new CanonG3060(printerDevice);
                    break;
                case "tm-300":
                    result = new CanonTM300(printerDevice);
                    break;
                case "mf741c/743c":
                    result = new CanonMF741C_743C(printerDevice);
                    break;
                case "ipf710":
                    result = new CanoniPF710(printerDevice);
                    break;
                // Any model not listed gets CanonDefaultEngine2, the same class the "default2"
                // group builds.
                default:
                    result = new CanonDefaultEngine2(printerDevice);
                    break;
            }

            return result;
        }

        #region LoadCountersList
        /// <summary>
        /// Builds six counters in a fixed order: printed, copied, email, scanned, fax and printed
        /// jobs. Each is read over SNMP from _printerDevice and passed to AddCounter once filled.
        /// Wherever a fallback OID follows, a reply of 0 counts as no data, so a device that really
        /// reports zero gets a second query.
        /// </summary>
        public override void LoadCountersList()
        {
            Counter printedCounter = new Counter(CounterType.Printed);
            // OIDGeneral comes from Statistic; its reading survives only when the mono and color
            // reads below sum to 0 or agree with it.
            printedCounter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);

            printedCounter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1602.1.11.2.1.1.3.3", _printerDevice);
            if (printedCounter.Color == 0)
                printedCounter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1602.1.11.1.3.1.4.124", _printerDevice);

            // Mono uses the same primary-then-fallback pattern as color, and both must be final
            // before the sum check below.
            printedCounter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1602.1.11.2.1.1.3.5", _printerDevice);
            if (printedCounter.Mono == 0)
                printedCounter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1602.1.11.1.3.1.4.109", _printerDevice);

            // A positive mono plus color sum overrides a differing general total: a total of 1000
            // with mono 700 and color 250 is stored as 950. If both parts read 0, the general
            // total stands.
            Int32 printedResult = printedCounter.Mono + printedCounter.Color;
            if (printedResult > 0 && printedCounter.Total != printedResult)
            {
                printedCounter.Total = printedResult;
            }

            // The printed counter is added only after reconciliation, so the stored total is the
            // corrected one.
            AddCounter(_printerDevice, printedCounter);
            Counter copiedCounter = new Counter(CounterType.Copied);
            copiedCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1602.1.11.1.3.1.4.103", _printerDevice);

            // The second copy OID is queried only when the first returns 0.
            if (copiedCounter.Total == 0)
                copiedCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1602.1.11.1.3.1.4.112", _printerDevice);

            AddCounter(_printerDevice, copiedCounter);
            // Email, fax and printed-jobs totals each come from a single OID with no fallback, so
            // a 0 reply is stored as is.
            Counter emailCounter = new Counter(CounterType.EMAIL);
            emailCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1602.1.11.1.3.1.4.201", _printerDevice);

            AddCounter(_printerDevice, emailCounter);
            Counter scannedCounter = new Counter(CounterType.Scanned);
            scannedCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1602.1.11.1.3.1.4.203", _printerDevice);


            // Same zero-means-missing fallback for the scan total.
            if (scannedCounter.Total == 0)
                scannedCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1602.1.11.1.4.1.4.202", _printerDevice);

            // Color and mono scan figures are filled only when a total was found; with a total of
            // 0 they keep their initial values.
            if (scannedCounter.Total > 0)
            {
                scannedCounter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1602.1.11.1.4.1.4.203", _printerDevice);

                // Mono is derived, not queried: a total of 500 with color 120 gives mono 380, and
                // with no color reading the whole total counts as mono.
                if (scannedCounter.Color > 0)
                    scannedCounter.Mono = scannedCounter.Total - scannedCounter.Color;
                else
                    scannedCounter.Mono = scannedCounter.Total;
            }

            AddCounter(_printerDevice, scannedCounter);

            Counter faxCounter = new Counter(CounterType.Fax);
            faxCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1602.1.11.1.3.1.4.301", _printerDevice);

            AddCounter(_printerDevice, faxCounter);
            Counter printedJobsCounter = new Counter(CounterType.PrintedJobs);
            printedJobsCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1602.1.11.1.3.1.4.501", _printerDevice);

            AddCounter(_printerDevice, printedJobsCounter);
        }
        #endregion

        /// <summary>
        /// Adds nothing to the inherited supply loading.
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }

        /// <summary>
        /// Models containing "ir c2880" are marked as copiers whatever the base check would decide;
        /// every other model uses the base logic.
        /// </summary>
        public override void GetIsCopier()
        {
            if (_printerDevice.Model.ToLower().Contains("ir c2880"))
            {
                _printerDevice.IsCopier = true;
            }
            else
            {
                base.GetIsCopier();
            }
        }

        /// <summary>
        /// Same "ir c2880" override as GetIsCopier, applied to the fax flag.
        /// </summary>
        public override void GetIsFax()
        {
            if (_printerDevice.Model.ToLower().Contains("ir c2880"))
            {
                _printerDevice.IsFax = true;
            }
            else
            {
                base.GetIsFax();
            }
        }

        /// <summary>
        /// Same override again, for the scan flag.
        /// </summary>
        public override void GetIsScan()
        {
            if (_printerDevice.Model.ToLower().Contains("ir c2880"))
            {
                _printerDevice.IsScan = true;
            }
            else
            {
                base.GetIsScan();
            }
        }
    }
}
