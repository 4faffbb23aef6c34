/*
 * Picks a device-specific statistics handler for a printer and supplies the default SNMP reads
 * that handler subclasses inherit. GetRicohInstance stores the per-thread alternative-OID flag and
 * a new trace in static fields. It then resolves the handler from a few hard-coded model names,
 * then from the family identifier string the device returns, and falls back to RicohDefaultModel.
 * Each instance copies the flag when it is constructed and uses it to choose the device-name OID.
 * The default reads build counters through RicohDefaultHelper and walk the supply tables by
 * 1-based row index. ReadLevel then reconciles supply levels from two tables and passes them to a
 * setter chosen by the same family identifier, which GetRicohFamily reads again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels;
using JalvaTec.tormeTro.Host.Business.Tracer;
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers
{
    /// <summary>
    /// Abstract base for the handlers returned by GetRicohInstance. Concrete handlers inherit the
    /// name, firmware, serial, counter and supply reads below and can override them.
    /// </summary>
    public abstract class RicohStatistics : Statistic
    {
        /// <summary>
        /// Shared by every instance and replaced on each GetRicohInstance call. Of the constructors
        /// called here, only RicohSP3410SF receives it explicitly.
        /// </summary>
        private static TraceHelper _trace;
        /// <summary>
        /// Read once in GetRicohInstance to select the handler, and read again by GetRicohFamily
        /// when supply levels are loaded. Both callers strip leading dots before comparing the
        /// value against the switch labels.
        /// </summary>
        private const string OIDRicohFamily = ".1.3.6.1.4.1.367.3.2.1.1.1.5.0";
        [ThreadStatic]
        private static bool _isAlternativeOid = false;
        /// <summary>
        /// Initialised when the instance's field initialisers run during construction. Because the
        /// source field is thread-static, the copied value is whatever the constructing thread last
        /// stored, normally the value set just before in GetRicohInstance. After construction,
        /// later calls for other devices do not change it.
        /// </summary>
        private readonly bool _alternativeOid = _isAlternativeOid;

        /// <summary>
        /// Resolution order matters. The two empty-family special cases return first. Then the
        /// family string gets its model suffixes and loses its leading dot. The name-based Pro and
        /// Aficio checks come next, and only after those does the family switch run. A device
        /// matched by an earlier step never reaches the later ones.
        /// </summary>
        internal static RicohStatistics GetRicohInstance(PrinterDevice printerDevice, PrinterCustomFeatures customFeatures)
        {
            // The alternative-OID flag and the trace are static, so each call replaces the values
            // left by the previous device. When no custom features are given, the flag is cleared.
            // Each handler copies the flag when it is constructed.
            if (customFeatures != null)
            {
                // Because the field is thread-static, a concurrent call on another thread stores
                // its own flag and does not affect handlers built on this thread.
                _isAlternativeOid = customFeatures.IsRicohAlternativeOid;
                _trace = new TraceHelper("Monitoration", printerDevice.AddressName, customFeatures.EnableTrace);
            }
            else
            {
                _isAlternativeOid = false;
                _trace = new TraceHelper("Monitoration", printerDevice.AddressName);
            }

            // Runs before any test of printerDevice.Model below, so every model comparison in this
            // method sees the value as it stands after this call.
            LoadModelName(ref printerDevice);

            // Read before any model check so that the empty-family special cases below can tell
            // whether the device returned a family identifier at all.
            string ricohFamily = SnmpHelper.GetResponse(OIDRicohFamily, printerDevice).ToString();

            // Returns before the suffix and dot handling, so this model with an empty family never
            // reaches the switch. With a non-empty family it falls through to the normal path.
            if (printerDevice.Model.ToLower().Equals("rfg network printer") && string.IsNullOrEmpty(ricohFamily))
                return new JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels.RicohSP5100(printerDevice);

            // The suffix lets the switch tell this model apart from other devices that report the
            // same family. For example, family ".1.3.6.1.4.1.367.1.2.1.1.6.235" with model "9040"
            // becomes "1.3.6.1.4.1.367.1.2.1.1.6.235-9040" after the dot is stripped, and that
            // string matches the RicohSavin9040 case rather than the RicohDefaultModel group.
            if (printerDevice.Model.ToLower().Equals("9040"))
                ricohFamily += "-9040";

            // Same mechanism as the previous suffix. A family ending in ".6.259" plus this model
            // reaches the RicohSavinC4040 case instead of the RicohDefaultModel group. A suffixed
            // family that has no matching label, such as one ending in ".6.300-c4040", goes to the
            // default branch.
            if (printerDevice.Model.ToLower().Equals("c4040"))
                ricohFamily += "-c4040";

            // Only taken when the device returned an empty family. The model is overwritten before
            // the handler is constructed, so the handler and later readers see "3200SF" rather
            // than the reported name.
            if (printerDevice.Model.ToLower().Equals("mfp type 104") && string.IsNullOrEmpty(ricohFamily))
            {
                printerDevice.Model = "3200SF";
                return new RicohMFPType104(printerDevice);
            }

            // The model is replaced by the reading from OIDModel with the manufacturer text
            // removed and the result trimmed. Because this happens before CheckProModels,
            // CheckAficioModels and the model tests inside the switch, all of them compare against
            // the replaced name.
            if (printerDevice.Model.ToLower().Equals("lp231c/sp"))
                printerDevice.Model = SnmpHelper.GetResponse(OIDModel,printerDevice).ToString().Replace(printerDevice.Manufacturer, "").Trim();

            // Removes a single leading dot so the value matches the dot-less switch labels. This
            // happens after the suffixes are appended, which only touch the end of the string.
            if (ricohFamily.StartsWith("."))
                ricohFamily = ricohFamily.Substring(1);

            RicohStatistics ricoh = null;

            // Name-based matches win over the family identifier. For example, a device whose model
            // is "Pro 8120s" always gets RicohPro8110s, whatever family it reports.
            // CheckAficioModels is consulted only when CheckProModels returns null.
            ricoh = CheckProModels(printerDevice);
            if (ricoh == null)
                ricoh = CheckAficioModels(printerDevice);

            if (ricoh != null)
                return ricoh;

            // Only families that reach the switch are traced. Devices resolved by the early
            // returns or the name checks produce no trace line here.
            _trace.Write("RicohFamily " + ricohFamily);

            // Matching is exact and case-sensitive on the whole string, including any suffix. Any
            // value without a label, including an empty family that did not hit the early returns,
            // lands in the default branch.
            switch (ricohFamily)
            {
                case "1.3.6.1.4.1.367.1.2.1.1.6.1":
                case "1.3.6.1.4.1.367.1.2.1.1.6.2":
                case "1.3.6.1.4.1.367.1.2.1.1.6.3":
                case "1.3.6.1.4.1.367.1.2.1.1.6.4":
                case "1.3.6.1.4.1.367.1.2.1.1.6.5":
                case "1.3.6.1.4.1.367.1.2.1.1.6.6":
                case "1.3.6.1.4.1.367.1.2.1.1.6.7":
                case "1.3.6.1.4.1.367.1.2.1.1.6.8":
                case "1.3.6.1.4.1.367.1.2.1.1.6.9":
                case "1.3.6.1.4.1.367.1.2.1.1.6.10":
                case "1.3.6.1.4.1.367.1.2.1.1.6.17":
                case "1.3.6.1.4.1.367.1.2.1.1.6.18":
                case "1.3.6.1.4.1.367.1.2.1.1.6.19":
                case "1.3.6.1.4.1.367.1.2.1.1.6.20":
                case "1.3.6.1.4.1.367.1.2.1.1.6.21":
                case "1.3.6.1.4.1.367.1.2.1.1.6.46":
                case "1.3.6.1.4.1.367.1.2.1.1.6.87":
                case "1.3.6.1.4.1.367.1.2.1.1.6.88":
                case "1.3.6.1.4.1.367.1.2.1.1.6.89":
                case "1.3.6.1.4.1.367.1.2.1.1.6.47":
                case "1.3.6.1.4.1.367.1.2.1.1.6.48":
                case "1.3.6.1.4.1.367.1.2.1.1.6.90":
                case "1.3.6.1.4.1.367.1.2.1.1.6.91":
                case "1.3.6.1.4.1.367.1.2.1.1.6.49":
                case "1.3.6.1.4.1.367.1.2.1.1.6.50":
                case "1.3.6.1.4.1.367.1.2.1.1.6.64":
                case "1.3.6.1.4.1.367.1.2.1.1.6.65":
                case "1.3.6.1.4.1.367.1.2.1.1.6.66":
                case "1.3.6.1.4.1.367.1.2.1.1.6.67":
                case "1.3.6.1.4.1.367.1.2.1.1.6.68":
                case "1.3.6.1.4.1.367.1.2.1.1.6.82":
                case "1.3.6.1.4.1.367.1.2.1.1.6.83":
                case "1.3.6.1.4.1.367.1.2.1.1.6.84":
                case "1.3.6.1.4.1.367.1.2.1.1.6.85":
                case "1.3.6.1.4.1.367.1.2.1.1.6.86":
                case "1.3.6.1.4.1.367.1.2.1.1.6.114":
                case "1.3.6.1.4.1.367.1.2.1.1.6.177":
                case "1.3.6.1.4.1.367.1.2.1.1.6.178":
                case "1.3.6.1.4.1.367.1.2.1.1.6.179":
                case "1.3.6.1.4.1.367.1.2.1.1.6.44":
                case "1.3.6.1.4.1.367.1.2.1.1.6.45":
                case "1.3.6.1.4.1.367.1.2.1.1.6.30":
                case "1.3.6.1.4.1.367.1.2.1.1.6.31":
                case "1.3.6.1.4.1.367.1.2.1.1.6.32":
                case "1.3.6.1.4.1.367.1.2.1.1.6.33":
                case "1.3.6.1.4.1.367.1.2.1.1.6.34":
                case "1.3.6.1.4.1.367.1.2.1.1.6.22":
                case "1.3.6.1.4.1.367.1.2.1.1.6.23":
                case "1.3.6.1.4.1.367.1.2.1.1.6.60":
                case "1.3.6.1.4.1.367.1.2.1.1.6.61":
                case "1.3.6.1.4.1.367.1.2.1.1.6.62":
                case "1.3.6.1.4.1.367.1.2.1.1.6.63":
                case "1.3.6.1.4.1.367.1.2.1.1.6.70":
                case "1.3.6.1.4.1.367.1.2.1.1.6.144":
                case "1.3.6.1.4.1.367.1.2.1.1.6.72":
                case "1.3.6.1.4.1.367.1.2.1.1.6.73":
                case "1.3.6.1.4.1.367.1.2.1.1.6.37":
                case "1.3.6.1.4.1.367.1.2.1.1.6.38":
                case "1.3.6.1.4.1.367.1.2.1.1.6.74":
                case "1.3.6.1.4.1.367.1.2.1.1.6.75":
                case "1.3.6.1.4.1.367.1.2.1.1.6.39":
                case "1.3.6.1.4.1.367.1.2.1.1.6.40":
                case "1.3.6.1.4.1.367.1.2.1.1.6.51":
                case "1.3.6.1.4.1.367.1.2.1.1.6.52":
                case "1.3.6.1.4.1.367.1.2.1.1.6.106":
                case "1.3.6.1.4.1.367.1.2.1.1.6.108":
                case "1.3.6.1.4.1.367.1.2.1.1.6.109":
                case "1.3.6.1.4.1.367.1.2.1.1.6.209":
                case "1.3.6.1.4.1.367.1.2.1.1.6.210":
                case "1.3.6.1.4.1.367.1.2.1.1.6.211":
                case "1.3.6.1.4.1.367.1.2.1.1.6.212":
                case "1.3.6.1.4.1.367.1.2.1.1.6.155":
                case "1.3.6.1.4.1.367.1.2.1.1.6.156":
                case "1.3.6.1.4.1.367.1.2.1.1.6.158":
                case "1.3.6.1.4.1.367.1.2.1.1.6.157":
                case "1.3.6.1.4.1.367.1.2.1.1.6.159":
                case "1.3.6.1.4.1.367.1.2.1.1.6.160":
                case "1.3.6.1.4.1.367.1.2.1.1.6.162":
                case "1.3.6.1.4.1.367.1.2.1.1.6.161":
                case "1.3.6.1.4.1.367.1.2.1.1.6.163":
                case "1.3.6.1.4.1.367.1.2.1.1.6.181":
                case "1.3.6.1.4.1.367.1.2.1.1.6.183":
                case "1.3.6.1.4.1.367.1.2.1.1.6.184":
                case "1.3.6.1.4.1.367.1.2.1.1.6.265":
                case "1.3.6.1.4.1.367.1.2.1.1.6.266":
                case "1.3.6.1.4.1.367.1.2.1.1.6.206":
                case "1.3.6.1.4.1.367.1.2.1.1.6.207":
                case "1.3.6.1.4.1.367.1.2.1.1.6.234":
                case "1.3.6.1.4.1.367.1.2.1.1.6.236":
                case "1.3.6.1.4.1.367.1.2.1.1.6.238":
                case "1.3.6.1.4.1.367.1.2.1.1.6.240":
                case "1.3.6.1.4.1.367.1.2.1.1.6.241":
                case "1.3.6.1.4.1.367.1.2.1.1.6.295":
                case "1.3.6.1.4.1.367.1.2.1.1.6.298":
                case "1.3.6.1.4.1.367.1.2.1.1.6.300":
                case "1.3.6.1.4.1.367.1.2.1.1.6.297":
                case "1.3.6.1.4.1.367.1.2.1.1.6.299":
                case "1.3.6.1.4.1.367.1.2.1.1.6.301":
                case "1.3.6.1.4.1.367.1.2.1.1.1.88":
                    // Within this large group the model name decides between two handlers. Only
                    // the exact lowercase name "aficio mp 2000" selects RicohAficioMP2000, and
                    // every other device in the group gets RicohGelSprinterGXe3300N.
                    if (printerDevice.Model.ToLower().Equals("aficio mp 2000"))
                        ricoh = new RicohAficioMP2000(printerDevice);
                    else
                        ricoh = new RicohGelSprinterGXe3300N(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.302":
                    ricoh = new RicohAficioMP171(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.366":
                    ricoh = new RicohAficioMP201(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.98":
                case "1.3.6.1.4.1.367.1.2.1.1.6.99":
                case "1.3.6.1.4.1.367.1.2.1.1.6.100":
                case "1.3.6.1.4.1.367.1.2.1.1.6.103":
                case "1.3.6.1.4.1.367.1.2.1.1.6.104":
                case "1.3.6.1.4.1.367.1.2.1.1.6.115":
                case "1.3.6.1.4.1.367.1.2.1.1.6.116":
                case "1.3.6.1.4.1.367.1.2.1.1.6.117":
                case "1.3.6.1.4.1.367.1.2.1.1.6.174":
                case "1.3.6.1.4.1.367.1.2.1.1.6.175":
                    ricoh = new CounterType2(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.152":
                case "1.3.6.1.4.1.367.1.2.1.1.6.153":
                case "1.3.6.1.4.1.367.1.2.1.1.6.154":
                case "1.3.6.1.4.1.367.1.2.1.1.6.105":
                case "1.3.6.1.4.1.367.1.2.1.1.6.107":
                case "1.3.6.1.4.1.367.1.2.1.1.6.110":
                case "1.3.6.1.4.1.367.1.2.1.1.6.180":
                case "1.3.6.1.4.1.367.1.2.1.1.6.182":
                case "1.3.6.1.4.1.367.1.2.1.1.6.185":
                case "1.3.6.1.4.1.367.1.2.1.1.6.262":
                case "1.3.6.1.4.1.367.1.2.1.1.6.263":
                case "1.3.6.1.4.1.367.1.2.1.1.6.190":
                case "1.3.6.1.4.1.367.1.2.1.1.6.192":
                case "1.3.6.1.4.1.367.1.2.1.1.6.194":
                case "1.3.6.1.4.1.367.1.2.1.1.6.191":
                case "1.3.6.1.4.1.367.1.2.1.1.6.193":
                case "1.3.6.1.4.1.367.1.2.1.1.6.195":
                case "1.3.6.1.4.1.367.1.2.1.1.6.271":
                case "1.3.6.1.4.1.367.1.2.1.1.6.272":
                case "1.3.6.1.4.1.367.1.2.1.1.6.273":
                case "1.3.6.1.4.1.367.1.2.1.1.6.287":
                case "1.3.6.1.4.1.367.1.2.1.1.6.289":
                case "1.3.6.1.4.1.367.1.2.1.1.6.291":
                case "1.3.6.1.4.1.367.1.2.1.1.6.288":
                case "1.3.6.1.4.1.367.1.2.1.1.6.292":
                    ricoh = new CounterType3(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.720":
                    ricoh = new RicohIM430(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.11":
                case "1.3.6.1.4.1.367.1.2.1.1.6.28":
                case "1.3.6.1.4.1.367.1.2.1.1.6.53":
                case "1.3.6.1.4.1.367.1.2.1.1.6.29":
                case "1.3.6.1.4.1.367.1.2.1.1.6.13":
                case "1.3.6.1.4.1.367.1.2.1.1.6.14":
                case "1.3.6.1.4.1.367.1.2.1.1.6.16":
                case "1.3.6.1.4.1.367.1.2.1.1.6.35":
                case "1.3.6.1.4.1.367.1.2.1.1.6.36":
                case "1.3.6.1.4.1.367.1.2.1.1.6.131":
                case "1.3.6.1.4.1.367.1.2.1.1.6.132":
                case "1.3.6.1.4.1.367.1.2.1.1.6.55":
                case "1.3.6.1.4.1.367.1.2.1.1.6.56":
                case "1.3.6.1.4.1.367.1.2.1.1.6.57":
                case "1.3.6.1.4.1.367.1.2.1.1.6.102":
                case "1.3.6.1.4.1.367.1.2.1.1.6.58":
                case "1.3.6.1.4.1.367.1.2.1.1.6.92":
                case "1.3.6.1.4.1.367.1.2.1.1.6.93":
                case "1.3.6.1.4.1.367.1.2.1.1.6.166":
                case "1.3.6.1.4.1.367.1.2.1.1.6.126":
                case "1.3.6.1.4.1.367.1.2.1.1.6.136":
                case "1.3.6.1.4.1.367.1.2.1.1.6.293":
                    ricoh = new CounterType4(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.43":
                case "1.3.6.1.4.1.367.1.2.1.1.6.69":
                case "1.3.6.1.4.1.367.1.2.1.1.6.94":
                case "1.3.6.1.4.1.367.1.2.1.1.6.95":
                case "1.3.6.1.4.1.367.1.2.1.1.6.96":
                case "1.3.6.1.4.1.367.1.2.1.1.6.97":
                case "1.3.6.1.4.1.367.1.2.1.1.6.134":
                    ricoh = new CounterType5(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.4.133":
                    ricoh = new RicohSP221sf(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.24":
                case "1.3.6.1.4.1.367.1.2.1.1.6.25":
                case "1.3.6.1.4.1.367.1.2.1.1.6.26":
                case "1.3.6.1.4.1.367.1.2.1.1.6.27":
                case "1.3.6.1.4.1.367.1.2.1.1.6.133":
                    ricoh = new CounterType6(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.1.62":
                    ricoh = new CounterType7(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.130":
                case "1.3.6.1.4.1.367.1.2.1.1.6.165":
                case "1.3.6.1.4.1.367.1.2.1.1.6.137":
                case "1.3.6.1.4.1.367.1.2.1.1.6.138":
                case "1.3.6.1.4.1.367.1.2.1.1.6.128":
                case "1.3.6.1.4.1.367.1.2.1.1.6.129":
                case "1.3.6.1.4.1.367.1.2.1.1.6.199":
                case "1.3.6.1.4.1.367.1.2.1.1.6.200":
                case "1.3.6.1.4.1.367.1.2.1.1.6.204":
                case "1.3.6.1.4.1.367.1.2.1.1.6.205":
                case "1.3.6.1.4.1.367.1.2.1.1.6.248":
                case "1.3.6.1.4.1.367.1.2.1.1.6.363":
                    ricoh = new CounterType8(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.122":
                case "1.3.6.1.4.1.367.1.2.1.1.6.124":
                case "1.3.6.1.4.1.367.1.2.1.1.6.143":
                case "1.3.6.1.4.1.367.1.2.1.1.6.176":
                case "1.3.6.1.4.1.367.1.2.1.1.6.123":
                case "1.3.6.1.4.1.367.1.2.1.1.6.125":
                case "1.3.6.1.4.1.367.1.2.1.1.6.145":
                case "1.3.6.1.4.1.367.1.2.1.1.6.150":
                case "1.3.6.1.4.1.367.1.2.1.1.6.140":
                case "1.3.6.1.4.1.367.1.2.1.1.6.142":
                    ricoh = new CounterType9(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.118":
                case "1.3.6.1.4.1.367.1.2.1.1.6.120":
                case "1.3.6.1.4.1.367.1.2.1.1.6.119":
                case "1.3.6.1.4.1.367.1.2.1.1.6.121":
                    ricoh = new CounterType10(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.146":
                case "1.3.6.1.4.1.367.1.2.1.1.6.148":
                case "1.3.6.1.4.1.367.1.2.1.1.6.147":
                case "1.3.6.1.4.1.367.1.2.1.1.6.149":
                    ricoh = new CounterType12(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.1.102":
                    ricoh = new RicohC232DN(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.170":
                case "1.3.6.1.4.1.367.1.2.1.1.6.171":
                case "1.3.6.1.4.1.367.1.2.1.1.6.186":
                case "1.3.6.1.4.1.367.1.2.1.1.6.188":
                case "1.3.6.1.4.1.367.1.2.1.1.6.189":
                    ricoh = new CounterType13(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.172":
                case "1.3.6.1.4.1.367.1.2.1.1.6.173":
                    ricoh = new CounterType14(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.196":
                case "1.3.6.1.4.1.367.1.2.1.1.6.197":
                case "1.3.6.1.4.1.367.1.2.1.1.6.198":
                    ricoh = new CounterType15(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.201":
                case "1.3.6.1.4.1.367.1.2.1.1.6.202":
                case "1.3.6.1.4.1.367.1.2.1.1.6.203":
                case "1.3.6.1.4.1.367.1.2.1.1.6.223":
                    ricoh = new CounterType16(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.208":
                    ricoh = new CounterType17(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.222":
                    ricoh = new CounterType18(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.230":
                case "1.3.6.1.4.1.367.1.2.1.1.6.232":
                case "1.3.6.1.4.1.367.1.2.1.1.6.233":
                    ricoh = new CounterType19(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.249":
                    ricoh = new RicohSPC420dn(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.254":
                case "1.3.6.1.4.1.367.1.2.1.1.6.256":
                case "1.3.6.1.4.1.367.1.2.1.1.6.258":
                case "1.3.6.1.4.1.367.1.2.1.1.6.260":
                case "1.3.6.1.4.1.367.1.2.1.1.6.261":
                case "1.3.6.1.4.1.367.1.2.1.1.6.275":
                case "1.3.6.1.4.1.367.1.2.1.1.6.278":
                    ricoh = new CounterType21(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.4.134":
                    ricoh = new CounterType22(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.4.280":
                case "1.3.6.1.4.1.367.1.2.1.1.6.280":
                case "1.3.6.1.4.1.367.1.2.1.1.6.282":
                    ricoh = new CounterType23(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.357":
                    ricoh = new RicohAficioMPC300(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.215":
                    ricoh = new RicohPlotter(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.277":
                    ricoh = new Ricoh2030(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.274":
                    ricoh = new Ricoh2050(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.4.202":
                    ricoh = new RicohSP242sf(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.325":
                    ricoh = new RicohMP4001(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.326":
                    ricoh = new RicohMP5001(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.332":
                    ricoh = new RicohMP5200DN(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.327":
                    ricoh = new RicohSPC430DN(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.632":
                    ricoh = new RicohSP5300(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.237":
                case "1.3.6.1.4.1.367.1.2.1.1.6.239":
                case "1.3.6.1.4.1.367.1.2.1.1.6.324":
                    ricoh = new Ricoh2550_1(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.127":
                    ricoh = new RicohAP410(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.224":
                case "1.3.6.1.4.1.367.1.2.1.1.6.294":
                    ricoh = new RicohSP4100N(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.360":
                    ricoh = new RicohSP5210sr(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.370":
                    ricoh = new RicohMP2852(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.383":
                    ricoh = new RicohMP5002(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.169":
                    ricoh = new RicohC2500(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.168":
                    ricoh = new RicohC2000(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.385":
                    // This family is shared by two handlers. Only the exact lowercase model
                    // "aficio mp c3002" gets the colour handler, and any other model with this
                    // family gets RicohMP3002.
                    if (printerDevice.Model.ToLower().Equals("aficio mp c3002"))
                        ricoh = new RicohMPC3002(printerDevice);
                    else
                        ricoh = new RicohMP3002(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.420":
                    ricoh = new RicohMPC3003(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.257":
                    ricoh = new RicohMPC3300(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.4.127":
                    ricoh = new GelSprinterGX3050(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.331":
                    ricoh = new RicohW3601(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.424":
                case "1.3.6.1.4.1.367.1.2.1.1.6.393":
                case "1.3.6.1.4.1.367.1.2.1.1.6.395":
                    ricoh = new Ricoh4503(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.372":
                    // Only the exact lowercase model "mp 3352" gets its dedicated handler. Any
                    // other device reporting this family uses RicohDefaultEngine.
                    if (printerDevice.Model.ToLower().Equals("mp 3352"))
                        ricoh = new RicohMP3352(printerDevice);
                    else
                        ricoh = new RicohDefaultEngine(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.378":
                    ricoh = new RicohMP9002(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.436":
                    // Extra trace line emitted only for this family, in addition to the family
                    // trace written before the switch.
                    _trace.Write("Case MP2501 ");
                    ricoh = new RicohMP2501(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.402":
                    ricoh = new RicohMP301(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.452":
                    ricoh = new RicohPro8110s(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.410":
                    ricoh = new RicohAficioSP3510SF(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.422":
                    ricoh = new RicohMPC3503(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.482":
                    ricoh = new RicohMP2553(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.290":
                    ricoh = new RicohPro1107EX(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.446":
                    ricoh = new RicohMPC2003(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.389":
                    ricoh = new RicohAficioMPC4502(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.407":
                    ricoh = new RicohAficioSP3510DN(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.416":
                case "1.3.6.1.4.1.367.1.2.1.1.6.259":
                case "1.3.6.1.4.1.367.1.2.1.1.6.401":
                case "1.3.6.1.4.1.367.1.2.1.1.6.358":
                case "1.3.6.1.4.1.367.1.2.1.1.6.323":
                // The unsuffixed value goes to RicohDefaultModel. The suffixed form built for
                // model "9040" is matched separately by a later label.
                case "1.3.6.1.4.1.367.1.2.1.1.6.235":
                case "1.3.6.1.4.1.367.1.2.1.1.6.354":
                case "1.3.6.1.4.1.367.1.2.1.1.6.296":
                case "1.3.6.1.4.1.367.1.2.1.1.6.264":
                case "1.3.6.1.4.1.367.1.2.1.1.6.356":
                case "1.3.6.1.4.1.367.1.2.1.1.6.483":
                case "1.3.6.1.4.1.367.1.2.1.1.6.349":
                case "1.3.6.1.4.1.367.1.2.1.1.6.328":
                case "1.3.6.1.4.1.367.1.2.1.1.6.231":
                case "1.3.6.1.4.1.367.1.2.1.1.6.347":
                    // The same handler as the default branch, listed explicitly for these
                    // families.
                    ricoh = new RicohDefaultModel(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.343":
                    ricoh = new RicohMPC3001(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.454":
                    ricoh = new Ricoh8120S(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.4.167":
                    ricoh = new RicohAficioSP3410DN(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.187":
                    ricoh = new RicohSavinC3535(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.4.268":
                    ricoh = new RicohSPC252SF(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.603":
                    ricoh = new RicohSavinMPC6004(printerDevice);
                    break;
                // The concatenation of two constants is itself a constant, so it is valid as a
                // case label. It can only match when the model suffix was appended earlier in this
                // method.
                case "1.3.6.1.4.1.367.1.2.1.1.6.235" + "-9040":
                    ricoh = new RicohSavin9040(printerDevice);
                    break;
                // Reached only through the "-c4040" suffix. The bare family value is handled by
                // the RicohDefaultModel group above.
                case "1.3.6.1.4.1.367.1.2.1.1.6.259" + "-c4040":
                    ricoh = new RicohSavinC4040(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.521":
                    ricoh = new RicohMp4054(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.463":
                    ricoh = new RicohSP4510DN(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.458":
                    ricoh = new RicohSP4510SF(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.368":
                    ricoh = new RicohMP2352(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.713":
                    ricoh = new RicohSP377SFNwX(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.4.170":
                    // Unlike the other constructors here, this one also receives the shared trace
                    // created at the start of this call.
                    ricoh = new RicohSP3410SF(printerDevice, _trace);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.660":
                    ricoh = new RicohSPC842DN(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.498":
                    ricoh = new RicohAficioSP310SFNW(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.391":
                    ricoh = new RicohAficioMPC4502A(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.1.106":
                    ricoh = new RicohAficioSPC242DN(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.725":
                    ricoh = new RicohSP3710DN(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.374":
                    ricoh = new RicohAficioMP6002(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.711":
                    ricoh = new RicohSP377DNwX(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.276":
                    ricoh = new RicohAficioMPC2550(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.464":
                    ricoh = new RicohSP4520dn(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.1.165":
                    ricoh = new RicohSPC262DNw(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.4.357":
                    ricoh = new RicohSPC262SFNw(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.614":
                    ricoh = new RicohPro8110(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.4.356":
                    ricoh = new RicohSPC260SFNw(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.609":
                    ricoh = new RicohMPC306Z(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.477":
                    ricoh = new RicohSP3610SF(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.630":
                    ricoh = new RicohMP501(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.605":
                    ricoh = new RicohMPC2004ex(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.730":
                    ricoh = new RicohSP3710SF(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.769":
                    ricoh = new RicohP800(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.226":
                    ricoh = new RicohMP2500(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.473":
                    ricoh = new RicohSP3600DN(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.1.126":
                    ricoh = new RicohSPC252DN(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.255":
                    ricoh = new RicohAficioMPC2800(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.667":
                    ricoh = new RicohMP402SPF(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.428":
                    ricoh = new RicohMPC6003(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.717":
                    ricoh = new RicohSPC361SFNw(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.680":
                    ricoh = new RicohMPC307(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.752":
                    ricoh = new RicohIMC2000(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.504":
                    ricoh = new RicohSPC352DN(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.776":
                    ricoh = new RicohPC301W(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.329":
                    ricoh = new RicohAficioMPW2401(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.485":
                    ricoh = new RicohMP3353(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.718":
                    ricoh = new RicohIM350(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.744":
                    ricoh = new RicohIMC3500(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.768":
                    ricoh = new RicohIM600SR(printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.807":
                    ricoh = new RicohMC2000(printerDevice);
                    break;
                // Unrecognised families still get a usable handler rather than null, so this
                // method never returns null from the switch.
                default:
                    _trace.Write("Case Default ");
                    ricoh = new RicohDefaultModel(printerDevice);
                    break;
            }

            return ricoh;
        }

        /// <summary>
        /// Compares the lowercased model against exact lowercase names. Returning null signals "no
        /// match" and lets GetRicohInstance try the next check. Several names map to one handler;
        /// for example "pro 907ex", "pro 1357ex" and "pro 1107ex" all return RicohPro1107EX.
        /// </summary>
        private static RicohStatistics CheckProModels(PrinterDevice printerDevice)
        {
            RicohStatistics ricoh;

            switch (printerDevice.Model.ToLower())
            {
                case "pro 8100s":
                    ricoh = new RicohPro8100S(printerDevice);
                    break;
                case "pro 8110s":
                case "pro 8120s":
                    ricoh = new RicohPro8110s(printerDevice);
                    break;
                case "pro 8200s":
                    ricoh = new RicohPro8200s(printerDevice);
                    break;
                case "pro 907ex":
                case "pro 1357ex":
                case "pro 1107ex":
                    ricoh = new RicohPro1107EX(printerDevice);
                    break;
                default:
                    ricoh = null;
                    break;
            }

            return ricoh;
        }

        /// <summary>
        /// Same contract as CheckProModels: an exact lowercase model match returns a handler, and
        /// anything else returns null so the family switch decides.
        /// </summary>
        private static RicohStatistics CheckAficioModels(PrinterDevice printerDevice)
        {
            RicohStatistics ricoh;

            switch (printerDevice.Model.ToLower())
            {
                case "aficio mp c2050":
                case "aficio mp c2051":
                    ricoh = new RicohAficioMPC2050(printerDevice);
                    break;
                case "aficio mp 8001":
                    ricoh = new RicohAficioMP8001(printerDevice);
                    break;
                case "aficio mp c3502":
                    ricoh = new RicohAficioMPC3502(printerDevice);
                    break;
                default:
                    ricoh = null;
                    break;
            }

            return ricoh;
        }
        /// <summary>
        /// When the alternative flag was set at construction, the name is read from a vendor OID
        /// instead of the inherited source. SetPrinterDeviceNamed writes to the same OID, so a name
        /// that is set can be read back the same way.
        /// </summary>
        public override string GetPrinterDeviceNamedFromMib()
        {
            if (_alternativeOid)
                return SnmpHelper.GetResponse(".1.3.6.1.4.1.367.3.2.1.6.1.1.7.1", _printerDevice).ToString();
            else
                return base.GetPrinterDeviceNamedFromMib();
        }

        /// <summary>
        /// Mirrors GetPrinterDeviceNamedFromMib: the flag copied at construction picks between the
        /// vendor OID and the inherited write, keeping reads and writes on the same OID.
        /// </summary>
        public override void SetPrinterDeviceNamed(string name)
        {
            if (_alternativeOid)
                SnmpHelper.Set(".1.3.6.1.4.1.367.3.2.1.6.1.1.7.1", name, _printerDevice);
            else
                base.SetPrinterDeviceNamed(name);
        }

        /// <summary>
        /// Single vendor OID read with no fallback. The response is turned into text with ToString,
        /// whatever its type.
        /// </summary>
        public override string GetFirmwareVersion()
        {
            return SnmpHelper.GetResponse(".1.3.6.1.4.1.367.3.2.1.6.1.1.4.1", _printerDevice).ToString();
        }

        /// <summary>
        /// Handlers that do not override this method get the fixed counter set read by
        /// GetCountersListDefault.
        /// </summary>
        public override void LoadCountersList()
        {
            GetCountersListDefault();
        }

        /// <summary>
        /// Método para capturar as leituras de contador através do ping do mibII.
        /// </summary>
        private void GetCountersListDefault()
        {
            // The numbers passed to GetCounter below are keys the helper resolves, and each one
            // selects a single reading for one counter field. The existing comments in Portuguese
            // name the counter each block fills.
            RicohDefaultHelper hlpCountersRicoh = new RicohDefaultHelper(_printerDevice);

            Counter counter = new Counter(CounterType.Total);

            //Total de páginas de folha
            counter.Total = hlpCountersRicoh.GetCounter(10);
            // Total, mono and colour are read independently here, so Total is whatever the device
            // reports and is not recomputed from the two parts.
            counter.Mono = hlpCountersRicoh.GetCounter(609);
            counter.Color = hlpCountersRicoh.GetCounter(608);

            // Each block builds a new Counter and hands it to AddCounter before the variable is
            // reused, so the blocks do not share state.
            AddCounter(_printerDevice, counter);

            //Total de páginas A4
            counter = new Counter(CounterType.A4);
            counter.Total = hlpCountersRicoh.GetCounter(400);
            counter.Mono = hlpCountersRicoh.GetCounter(607);
            counter.Color = hlpCountersRicoh.GetCounter(606);

            AddCounter(_printerDevice, counter);

            //Total de páginas A3
            counter = new Counter(CounterType.A3);
            counter.Total = hlpCountersRicoh.GetCounter(200);
            counter.Mono = hlpCountersRicoh.GetCounter(605);
            counter.Color = hlpCountersRicoh.GetCounter(604);

            AddCounter(_printerDevice, counter);

            //Total de impressões
            counter = new Counter(CounterType.Print);
            // For this counter only the parts are read, and Total is their sum. For example, mono
            // 1200 and colour 300 give a total of 1500.
            counter.Mono = hlpCountersRicoh.GetCounter(300);
            counter.Color = hlpCountersRicoh.GetCounter(361);
            counter.Total = counter.Mono + counter.Color;

            AddCounter(_printerDevice, counter);

            //Total de fax
            counter = new Counter(CounterType.Fax);
            // The chained assignment stores the same reading in Total and Mono, and Color keeps
            // its default.
            counter.Total = counter.Mono = hlpCountersRicoh.GetCounter(872);

            AddCounter(_printerDevice, counter);

            //Total Impressão Verso em A4
            counter = new Counter(CounterType.PrintBack);
            // Built like the print counter: Total is the sum of the two readings.
            counter.Mono = hlpCountersRicoh.GetCounter(871);
            counter.Color = hlpCountersRicoh.GetCounter(870);
            counter.Total = counter.Mono + counter.Color;

            AddCounter(_printerDevice, counter);

            //Total Cópia Verso em A4
            counter = new Counter(CounterType.CopyBack);
            counter.Mono = hlpCountersRicoh.GetCounter(874);
            counter.Color = hlpCountersRicoh.GetCounter(873);
            counter.Total = counter.Mono + counter.Color;

            AddCounter(_printerDevice, counter);

            //Total de cópias
            counter = new Counter(CounterType.Copy);
            // Here Total and Color are read and Mono is derived. For example, Total 500 and Color
            // 120 give Mono 380.
            counter.Total = hlpCountersRicoh.GetCounter(700);
            counter.Color = hlpCountersRicoh.GetCounter(610);
            counter.Mono = counter.Total - counter.Color;


            // A colour reading larger than the total, such as Total 500 and Color 650, would give
            // Mono -150. Both parts are then set to 0 while Total keeps 500.
            if (counter.Mono < 0)
            {
                counter.Mono = 0;
                counter.Color = 0;
            }
            AddCounter(_printerDevice, counter);

            //Total Scan
            counter = new Counter(CounterType.Scan);
            // Only Total is filled for scans, so Mono and Color keep their defaults unless the
            // monochrome pass below changes Mono.
            counter.Total = hlpCountersRicoh.GetCounter(701);

            AddCounter(_printerDevice, counter);

            //Total Cópia em Cor de A4
            counter = new Counter(CounterType.CopyA4Color);
            // These three size-specific copy counters are colour-only: Color is set equal to Total
            // and Mono is left at its default.
            counter.Total = hlpCountersRicoh.GetCounter(854);
            counter.Color = counter.Total;

            AddCounter(_printerDevice, counter);

            //Total Cópia em Cor de A3
            counter = new Counter(CounterType.CopyA3Color);
            counter.Total = hlpCountersRicoh.GetCounter(855);
            counter.Color = counter.Total;

            AddCounter(_printerDevice, counter);

            //Total Cópia em Cor de A2
            counter = new Counter(CounterType.CopyA2Color);
            counter.Total = hlpCountersRicoh.GetCounter(856);
            counter.Color = counter.Total;

            AddCounter(_printerDevice, counter);


            // For a monochrome device this pass rewrites every counter in the device's list, not
            // only those added above, so Mono equals Total. That includes the copy counter zeroed
            // earlier and the colour-only counters. The two back-side counters keep the Mono
            // values read for them.
            if (!_printerDevice.IsColor)
            {
                foreach (Counter cnt in _printerDevice.CountersList)
                {
                    if (cnt.Type != CounterType.CopyBack && cnt.Type != CounterType.PrintBack)
                        cnt.Mono = cnt.Total;
                }
            }
        }

        /// <summary>
        /// Fills the supply list in four passes over the same 1-based row numbers: descriptions,
        /// colorant indexes, colour names, then unit and type. ReadLevel then sets the levels.
        /// Supply position c is always paired with row c+1, so the passes assume the list order
        /// matches the rows added in the first loop.
        /// </summary>
        public override void LoadSuppliesList()
        {
            #region Toners
            // Starts at row 1 and stops at the first row whose read throws or whose description is
            // empty. A device with three supplies therefore produces three entries and ends the
            // loop on row 4.
            string _oid = oIDDescriptionInitial;
            int cont = 1;

            while (true)
            {
                Supply supply = new Supply();

                try
                {
                    object value = SnmpHelper.GetResponse(_oid + cont.ToString(), _printerDevice);

                    if (value is String)
                    {
                        supply.Description = value.ToString();
                        // Every '?' becomes 'ç', including a real question mark in the
                        // description. '‡' also becomes 'ç' and 'Æ' becomes 'ã'.
                        supply.Description = supply.Description.Replace("?", "ç").Replace('‡', 'ç').Replace('Æ', 'ã');
                    }
                    else if (value is OctetString)
                    {
                        if ((value as OctetString) != null)
                            supply.Description = hexToString(value);

                        // Same character mapping as for plain string responses, applied after
                        // converting the octet string with hexToString.
                        supply.Description = supply.Description.Replace("?", "ç").Replace('‡', 'ç').Replace('Æ', 'ã');
                    }
                }
                catch
                {
                    break;
                }

                if (supply.Description.Length == 0)
                    break;

                // cont is only advanced after a successful add, so the next request targets the
                // next row.
                AddSupply(_printerDevice, supply);
                cont++;
            }

            _oid = ".1.3.6.1.2.1.43.11.1.1.3.1.";

            for (int c = 0; c < _printerDevice.SuppliesList.Count; c++)
            {
                Supply spl = _printerDevice.SuppliesList[c];

                try
                {
                    // Row c+1 of this table gives the colorant index for the supply at position c.
                    // ClientControlID is set only when the read succeeds, pointing back at the
                    // description row read in the first loop.
                    spl.ColorantIndex = SnmpHelper.GetResponseInt32(_oid + Convert.ToString(c + 1), _printerDevice);
                    spl.ClientControlID = oIDDescriptionInitial + Convert.ToString(c + 1);
                }
                catch
                {
                    // A failed read leaves ColorantIndex at 0, which makes the next loop infer the
                    // colour from the description instead of querying the device.
                    spl.ColorantIndex = 0;
                }
            }

            string OIDColorantValue = ".1.3.6.1.2.1.43.12.1.1.4.1.";

            for (int d = 0; d < _printerDevice.SuppliesList.Count; d++)
            {
                Supply spl = _printerDevice.SuppliesList[d];

                try
                {
                    if (spl.ColorantIndex == 0)
                    {
                        // The keyword tests run in a fixed order, so a description containing both
                        // "black" and "cyan" is classed as black. Matching is on lowercased
                        // substrings and accepts English plus the Spanish and Portuguese words
                        // checked here.
                        if (spl.Description.ToLower().IndexOf("black") > -1 || spl.Description.ToLower().Contains("negro") || spl.Description.ToLower().Contains("preto"))
                        {
                            spl.ColorantValue = "black";
                            continue;
                        }
                        else if (spl.Description.ToLower().IndexOf("cyan") > -1 || spl.Description.ToLower().Contains("ciano"))
                        {
                            spl.ColorantValue = "cyan";
                            continue;
                        }
                        else if (spl.Description.ToLower().IndexOf("magenta") > -1)
                        {
                            spl.ColorantValue = "magenta";
                            continue;
                        }
                        else if (spl.Description.ToLower().IndexOf("yellow") > -1 || spl.Description.ToLower().Contains("amarillo") || spl.Description.ToLower().Contains("amarelo"))
                        {
                            spl.ColorantValue = "yellow";
                            continue;
                        }
                        else
                        {
                            // Any zero-index supply whose description has none of the keywords,
                            // such as a waste or drum entry, is marked "NoApply".
                            spl.ColorantValue = "NoApply";
                            continue;
                        }
                    }
                    else
                    {
                        try
                        {
                            // A non-zero index selects the row of the colorant table to read. If
                            // that read fails, ColorantValue keeps whatever it held before.
                            spl.ColorantValue = SnmpHelper.GetResponse(OIDColorantValue + spl.ColorantIndex.ToString(), _printerDevice).ToString();
                        }
                        catch
                        {
                        }
                    }
                }
                catch
                {
                    // Reached when inspecting the description throws, for example if it is null.
                    // The supply is then marked "NoApply".
                    spl.ColorantValue = "NoApply";
                }
            }

            string _oidUnit = ".1.3.6.1.2.1.43.11.1.1.7.1.";
            string _oidType = ".1.3.6.1.2.1.43.11.1.1.5.1.";

            for (int i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                Supply value = _printerDevice.SuppliesList[i];

                // Every supply gets a MaxCapacity of -2 before the unit and type are read for the
                // same row.
                value.MaxCapacity = -2;

                value.Unit = SnmpHelper.GetResponseInt32(_oidUnit + Convert.ToString(i + 1), _printerDevice);
                // The integer is cast straight to SupplyType without checking that it names a
                // defined member.
                value.Type = (SupplyType)SnmpHelper.GetResponseInt32(_oidType + Convert.ToString(i + 1), _printerDevice);
            }

            // The family is read again from the device rather than reused from GetRicohInstance.
            // It carries no model suffix, so a device matched by suffix in the factory is matched
            // here by its bare family value.
            ReadLevel(_printerDevice.SuppliesList, GetRicohFamily());
            #endregion
        }

        /// <summary>
        /// The family identifier without the leading dot the agent may return, as the ReadLevel
        /// switches compare it.
        /// </summary>
        protected string GetRicohFamily()
        {
            // TrimStart removes every leading dot, not just one. For example,
            // ".1.3.6.1.4.1.367.1.2.1.1.6.294" becomes "1.3.6.1.4.1.367.1.2.1.1.6.294" and matches
            // the RicohSP4100N setter label in ReadLevel.
            return SnmpHelper.GetResponse(OIDRicohFamily, _printerDevice).ToString().TrimStart('.');
        }

        public override string GetSerialNumber()
        {
            // The vendor serial OID is tried first, and the second OID is read only when this one
            // returns an empty string.
            string serial = SnmpHelper.GetResponse(".1.3.6.1.4.1.367.3.2.1.2.1.4.0", _printerDevice).ToString();

            if (string.IsNullOrEmpty(serial))
            {
                serial = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.5.1.1.17.1", _printerDevice).ToString();

                // Dots are removed from the fallback value only. For example, "E1.23.456" becomes
                // "E123456" before ClearSerialNumber runs.
                if (serial.Contains("."))
                    serial = serial.Replace(".", "");
            }

            serial = ClearSerialNumber(serial);

            // The cleaned serial is stored on the device as well as returned, so callers that only
            // read the device property see the same value.
            _printerDevice.SerialNumber = serial;
            return serial;
        }

        public override void GetIsFax()
        {
            if (SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.25.3.2.1.2.4", _printerDevice).ToString() != string.Empty)
            {
                _printerDevice.IsFax = true;
            }
            else if (SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.25.3.2.1.2.5", _printerDevice).ToString() != string.Empty)
            {
                _printerDevice.IsFax = true;
            }
        }

        /// <summary>
        /// Leitura dos toners e unidade de imagens, inicia a leitura dos toners 
        /// pela OID original
        /// </summary>
        private void ReadLevel(List<Supply> supplies, string model)
        {
            // Builds one RicohToner per supply, reading by the same 1-based row as the supply
            // list, then copies matched toner levels back into the supplies and lets a
            // family-specific setter adjust the result.
            List<RicohToner> toners = new List<RicohToner>();
            IRicohSupplySetter setter;

            for (int c = 0; c < supplies.Count; c++)
            {
                RicohToner toner = new RicohToner();

                // The toner keeps the vendor description OID for its row as its ClientControlID,
                // and reads that row's description from the same OID.
                toner.ClientControlID = ".1.3.6.1.4.1.367.3.2.1.2.24.1.1.3." + (c + 1).ToString();
                toner.Description = SnmpHelper.GetResponse(".1.3.6.1.4.1.367.3.2.1.2.24.1.1.3." + (c + 1).ToString(), _printerDevice).ToString();

                int level = 0;

                // A parseable level from this table sets the toner level and the supply's Level
                // and StatusRemain. If it does not parse, the supply keeps its previous values.
                if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.9.1." + (c + 1).ToString(), _printerDevice).ToString(), out level))
                {
                    toner.Level = level;
                    supplies[c].Level = level;
                    supplies[c].StatusRemain = level;
                }

                // This second reading overwrites only the toner's level. For example, 80 from the
                // first table and 75 here leave the supply at 80 and the toner at 75 until the
                // matching pass below.
                if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.367.3.2.1.2.24.1.1.5." + (c + 1).ToString(), _printerDevice).ToString(), out level))
                {
                    toner.Level = level;
                }

                toners.Add(toner);
            }

            #region Com o insere no suppliesList corretamente
            for (int i = 0; i < supplies.Count; i++)
            {
                for (int j = 0; j < toners.Count; j++)
                {
                    // A toner and a supply match by text only when neither trimmed description
                    // contains a space and the two compare equal ignoring case. Otherwise
                    // RicohToner's Equals against the supply decides. The first matching toner
                    // wins, and its level overwrites the supply's Level and StatusRemain.
                    if (!toners[j].Description.Trim().Contains(" ") && !supplies[i].Description.Trim().Contains(" ") && toners[j].Description.ToLower() == supplies[i].Description.ToLower())
                    {
                        supplies[i].Level = toners[j].Level;
                        supplies[i].StatusRemain = supplies[i].Level;
                        break;
                    }
                    else if (toners[j].Equals(supplies[i]))
                    {
                        supplies[i].Level = toners[j].Level;
                        supplies[i].StatusRemain = supplies[i].Level;
                        break;
                    }
                }
            }
            #endregion

            // Families not listed below leave setter null, so the levels assigned above are final
            // for them.
            setter = null;

            switch (model)
            {
                case "1.3.6.1.4.1.367.1.2.1.1.6.294":
                    // The same handler type the factory uses for this family doubles as the supply
                    // setter and is given the device.
                    setter = new RicohSP4100N(_printerDevice);
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.4.134":
                    setter = new RicohSPC232SF();
                    break;
                case "1.3.6.1.4.1.367.1.2.1.1.6.302":
                case "1.3.6.1.4.1.367.1.2.1.1.6.157":
                case "1.3.6.1.4.1.367.1.2.1.1.6.366":
                case "1.3.6.1.4.1.367.1.2.1.1.6.179":
                case "1.3.6.1.4.1.367.1.2.1.1.6.114":
                case "1.3.6.1.4.1.367.1.2.1.1.6.207":
                case "1.3.6.1.4.1.367.1.2.1.1.6.208":
                case "1.3.6.1.4.1.367.1.2.1.1.6.209":
                case "1.3.6.1.4.1.367.1.2.1.1.6.211":
                case "1.3.6.1.4.1.367.1.2.1.1.6.239":
                case "1.3.6.1.4.1.367.1.2.1.1.6.323":
                case "1.3.6.1.4.1.367.1.2.1.1.6.324":
                case "1.3.6.1.4.1.367.1.2.1.1.6.331":
                case "1.3.6.1.4.1.367.1.2.1.1.6.370":
                case "1.3.6.1.4.1.367.1.2.1.1.6.235":
                    // All of these families share one setter that receives the supplies and the
                    // toner list built above.
                    setter = new RicohTonerLevelEvent();
                    break;
                default:
                    break;
            }

            if (setter != null)
            {
                try
                {
                    // An exception from SetSupply is caught, so the levels already assigned above
                    // remain and LoadSuppliesList completes.
                    setter.SetSupply(_printerDevice, supplies, toners);
                }
                catch
                {
                }
            }
        }

        private List<Supply> GetPrivateSuppList()
        {
            List<Supply> suppList = new List<Supply>();

            string description = ".1.3.6.1.4.1.367.3.2.1.2.24.1.1.3.";

            int cont = 1;

            while (true)
            {
                Supply supplyCol = new Supply();

                supplyCol.ClientControlID = description + cont.ToString();

                try
                {
                    object response = SnmpHelper.GetResponse(description + cont.ToString(), _printerDevice);

                    if (response is OctetString)
                        supplyCol.Description = hexToString(response);

                    supplyCol.Description = supplyCol.Description.Replace("?", "ç").Replace('‡', 'ç').Replace('Æ', 'ã');
                }
                catch
                {
                    break;
                }

                if (supplyCol.Description.Length == 0)
                    break;

                suppList.Add(supplyCol);
                cont++;
            }

            int level = -2;

            for (int i = 0; i < suppList.Count; i++)
            {
                Supply supply = suppList[i];

                if (!int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.367.3.2.1.2.24.1.1.5." + (i + 1).ToString(), _printerDevice).ToString(), out level))
                    int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.9.1." + (i + 1).ToString(), _printerDevice).ToString(), out level);

                supply.StatusRemain = level;
                supply.Level = level;
            }

            return suppList;
        }
    }
}
