/*
 * Picks the statistics reader that matches a Konica Minolta device's model and gives those readers
 * shared SNMP-based ways to read page counters, the serial number, and whether the device prints
 * in color, faxes or scans. GetKonicaInstance first lets LoadModelName and GetModelName settle the
 * model text. It then lowercases the model, matches it exactly against the strings in its switch,
 * and creates the KonicaModels class listed for that string, or KonicaDefaultEngine when nothing
 * matches. Each instance works on the one device held in _printerDevice, and its methods pass
 * results through that device's properties: GetIsColor writes IsColor, which LoadCountersList
 * reads when it fills Mono values. GetIsFax and GetIsScan each walk the same SNMP table through
 * GetKonicaFeatures and set one flag from the row texts found there.
 */
using System;
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.Core.Net.Protocols.SNMP;
using JalvaTec.tormeTro.Host.Business.Supply;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers
{
    #region KonicaStatistics

    /// <summary>
    /// Abstract base of the model classes the factory below creates. The overrides here are what a
    /// model class gets unless it replaces them, and each reads through SnmpHelper against
    /// _printerDevice.
    /// </summary>
    public abstract class KonicaStatistics : Statistic
    {
        #region Instance Factory

        /// <summary>
        /// Matching is case-insensitive only because the model is lowercased first, so every case
        /// label must stay in lowercase or it can never match. C# rejects duplicate case labels, so
        /// each model string leads to exactly one class.
        /// </summary>
        internal static KonicaStatistics GetKonicaInstance(PrinterDevice printerDevice)
        {
            // Both calls run before the switch and take the device by ref, so the model value they
            // leave behind is the one the switch sees. GetModelName runs second, so its rename is
            // applied after LoadModelName has run.
            LoadModelName(ref printerDevice);
            GetModelName(ref printerDevice);

            KonicaStatistics result = null;

            // A null or empty model becomes String.Empty, which no case lists, so it ends in the
            // fallback below. Any other model is matched as lowercased, with no trimming: "Minolta
            // Bizhub 421" reaches KonicaMono, while "minolta bizhub 421 " with a trailing space
            // falls through to KonicaDefaultEngine.
            switch ((String.IsNullOrEmpty(printerDevice.Model)) ? String.Empty : printerDevice.Model.ToLower())
            {
                #region Mono
                // Because the match is exact, each spelling needs its own label; for example
                // "minolta 421" and "minolta bizhub 421" are both listed for this class.
                case "minolta bizhub 421":
                case "minolta bizhub 423":
                case "minolta bizhub 501":
                case "minolta bizhub 500":
                case "minolta 751":
                case "minolta 601":
                case "minolta 920":
                case "minolta 1050":
                case "minolta 361":
                case "minolta 421":
                case "minolta 501":
                case "minolta 360":
                case "minolta 420":
                case "minolta 500":
                case "minolta 223":
                case "minolta 423":
                case "minolta 363":
                case "minolta bizhub 363":
                case "minolta 222":
                case "minolta 362":
                case "minolta 200":
                case "minolta 350":
                case "minolta bizhub pro 1200p":
                case "minolta bizhub pro 1200":
                case "minolta bizhub pro 1051p":
                case "minolta bizhub pro 1051":
                case "minolta bizhub pro 950":
                    {
                        result = new KonicaModels.KonicaMono(printerDevice);
                    }
                    break;
                #endregion

                #region Konica GDI PCL
                // The bare name and the form with a "generic " prefix are separate labels, and
                // both lead to the same class.
                case "42bw-2":
                case "36bw-2":
                case "generic 42bw-2":
                case "generic 36bw-2":
                    {
                        result = new KonicaModels.Konica42BW(printerDevice);
                    }
                    break;

                case "20bw-1":
                case "generic 20bw-1":
                case "20bw":
                    {
                        result = new KonicaModels.Konica20BW(printerDevice);
                    }
                    break;

                #endregion

                #region Color
                case "minolta bizhub c352":
                case "minolta bizhub c252":
                case "minolta bizhub c252p":
                case "minolta bizhub c450":
                case "minolta bizhub press c8000":
                case "minolta bizhub press ic-306":
                case "minolta bizhub press ic-413":
                case "minolta bizhub press c7000":
                case "minolta bizhub press ic-601":
                case "minolta bizhub pro c6500":
                case "minolta bizhub pro c6501":
                case "minolta bizhub pro c5500":
                case "minolta bizhub pro c5501":
                case "minolta bizhub pro c6501p":
                case "minolta bizhub pro c65hc":
                case "minolta bizhub c652":
                case "minolta bizhub c552":
                case "minolta bizhub c550":
                case "minolta bizhub c451":
                case "minolta bizhub c360":
                case "minolta bizhub c203":
                case "minolta bizhub c353":
                case "minolta bizhub c353p":
                case "minolta bizhub c351":
                case "minolta bizhub c200":
                case "minolta magicolor 4790mf":
                case "minolta magicolor 8650":
                case "minolta bizhub c35":
                case "minolta bizhub c364":
                case "minolta bizhub c20":
                case "minolta bizhub c250p":
                case "minolta bizhub c654":
                case "minolta bizhub c654e":
                case "minolta bizhub c754":
                case "minolta bizhub c554":
                case "minolta bizhub c554e":
                case "minolta bizhub c284":
                case "minolta bizhub c224":
                // Spellings without the "minolta" prefix, such as "bizhub c224e" and "minolta
                // c224e", reach KonicaColor here. "minolta bizhub c224e" is a separate label
                // further down that creates MinoltaBizhubc224e, so the exact prefix decides which
                // class handles a c224e.
                case "bizhub c224":
                case "bizhub c224e":
                case "minolta c224":
                case "minolta c224e":
                case "minolta bizhub c25":
                case "minolta bizhub 652":
                case "minolta bizhub 552":
                case "minolta bizhub 602":
                case "minolta bizhub 502":
                case "bizhub 652":
                case "bizhub 552":
                case "bizhub 602":
                case "bizhub 502":
                case "bizhub 215":
                case "bizhub 235":
                case "bizhub 195":
                case "minolta bizhub 42":
                case "minolta bizhub 36":
                case "minolta 240f":
                case "minolta d240f":
                case "minolta 4700p":
                case "minolta 4000p":
                case "minolta 3300p":
                    {
                        result = new KonicaModels.KonicaColor(printerDevice);
                    }
                    break;

                #endregion Color

                #region minolta bizhub press c7000p
                case "minolta bizhub press c7000p":
                    {
                        result = new KonicaModels.KonicaMinoltaBizHubPressC7000P(printerDevice);
                    }
                    break;
                #endregion

                #region minolta magicolor 5450
                case "minolta magicolor 5450":
                    {
                        result = new KonicaModels.MinoltaMagicolor5450(printerDevice);
                    }
                    break;
                #endregion

                #region bizhub c280
                // The full model name and the short "22c-6e" form both lead to BizhubC280.
                case "minolta bizhub c280":
                case "22c-6e":
                    {
                        result = new KonicaModels.BizhubC280(printerDevice);
                    }
                    break;
                #endregion

                #region minolta bizhub 181/163
                case "minolta bizhub 181":
                case "minolta bizhub 163":
                    {
                        result = new KonicaModels.Konica3(printerDevice);
                    }
                    break;
                #endregion

                #region minolta bizhub 283
                case "minolta bizhub 283":
                case "minolta 283":
                    {
                        result = new KonicaModels.Bizhub283(printerDevice);
                    }
                    break;
                #endregion

                #region konica minolta bizhub 20
                case "minolta bizhub 20":
                case "bizhub 20":
                case "bizhub 20p":
                    {
                        result = new KonicaModels.Bizhub20(printerDevice);
                    }
                    break;
                #endregion

                #region Konica 7222
                // Only these three short numeric names match here. The "7255" that GetModelName
                // substitutes for "ip controller" is not among them, so such a device reaches the
                // fallback after the switch and gets KonicaDefaultEngine.
                case "7222":
                case "7235":
                case "7145":
                    {
                        result = new KonicaModels.Konica7222(printerDevice);
                    }
                    break;
                #endregion

                #region minolta bizhub c250
                case "minolta bizhub c250":
                    {
                        result = new KonicaModels.KonicaMinoltaBizhubC250(printerDevice);
                    }
                    break;
                #endregion

                #region minolta_bizhub_c224e
                case "minolta bizhub c224e":
                    {
                        result = new KonicaModels.MinoltaBizhubc224e(printerDevice);
                    }
                    break;
                #endregion

                #region konica minolta bizhub 28bw-3 e 22bw-3
                case "generic 28bw-3":
                case "28bw-3":
                case "22bw-3":
                case "generic 22bw-3":
                    {
                        result = new KonicaModels.Konica28BW(printerDevice);
                    }
                    break;
                #endregion

                #region bizhub 4050
                case "minolta bizhub 4050":
                case "bw mf405-1":
                    {
                        result = new KonicaModels.Bizhub4050(printerDevice);
                    }
                    break;
                #endregion

                #region minolta bizhub c3350
                case "minolta bizhub c3350":
                    {
                        result = new KonicaModels.BizhubC3350(printerDevice);
                    }
                    break;
                #endregion

                #region konica minolta bizhub 352
                case "minolta bizhub 352":
                    {
                        result = new KonicaModels.BizhubC452(printerDevice);
                    }
                    break;
                #endregion

                #region konica minolta bizhub c364e
                case "minolta bizhub c364e":
                    {
                        result = new KonicaModels.BizhubC364e(printerDevice);
                    }
                    break;
                #endregion

                #region minolta bizhub 364e
                case "minolta bizhub 364e":
                    {
                        result = new KonicaModels.Bizhub364e(printerDevice);
                    }
                    break;
                #endregion

                #region minolta bizhub 284e
                case "minolta bizhub 284e":
                    {
                        result = new KonicaModels.Bizhub284e(printerDevice);
                    }
                    break;
                #endregion

                #region Minolta Bizhub 224e
                case "minolta bizhub 224e":
                    {
                        result = new KonicaModels.MinoltaBizhub224e(printerDevice);
                    }
                    break;
                #endregion

                #region Konica Minolta bizhub c284e
                case "minolta bizhub c284e":
                    {
                        result = new KonicaModels.BizhubC284e(printerDevice);
                    }
                    break;
                #endregion

                #region Minolta 250
                case "minolta 250":
                    {
                        result = new KonicaModels.Minolta250(printerDevice);
                    }
                    break;
                #endregion

                #region konica minolta bizhub 282
                case "minolta 282":
                    {
                        result = new KonicaModels.Minolta282(printerDevice);
                    }
                    break;
                #endregion

                #region konica minolta bizhub c221
                case "minolta bizhub c221":
                    {
                        result = new KonicaModels.BizhubC221(printerDevice);
                    }
                    break;
                #endregion

                #region konica minolta bizhub press 1250p
                case "minolta bizhub press 1250p":
                    {
                        result = new KonicaModels.MinoltaBizhubPress1250P(printerDevice);
                    }
                    break;
                #endregion

                #region konica minolta bizhub c454
                // The plain and "e" variants of the c454 share one class.
                case "minolta bizhub c454":
                case "minolta bizhub c454e":
                    {
                        result = new KonicaModels.MinoltaBizhubC454(printerDevice);
                    }
                    break;
                #endregion

                #region konica minolta bizhub 223
                case "minolta bizhub 223":
                    {
                        result = new KonicaModels.MinoltaBizhub223(printerDevice);
                    }
                    break;
                #endregion

                #region konica minolta bizhub 3320
                case "minolta bizhub 3320":
                    {
                        result = new KonicaModels.MinoltaBizhub3320(printerDevice);
                    }
                    break;
                #endregion

                #region konica minolta bizhub c308
                case "minolta bizhub c308":
                    {
                        result = new KonicaModels.MinoltaBizhubC308(printerDevice);
                    }
                    break;
                #endregion

                #region konica minolta bizhub c3850fs
                case "minolta bizhub c3850fs":
                    {
                        result = new KonicaModels.MinoltaBizhubC3850FS(printerDevice);
                    }
                    break;
                #endregion

                #region MiNOLTA_bizHUB_C253
                case "minolta bizhub c253":
                    {
                        result = new KonicaModels.MinoltabizhubC253(printerDevice);
                    }
                    break;
                #endregion

                #region konica minolta bizhub 4750
                case "minolta bizhub 4750":
                    {
                        result = new KonicaModels.KonicaMinoltaBizhub4750(printerDevice);
                    }
                    break;
                #endregion

                #region minolta_bizhub_press_c1100
                case "minolta bizhub press c1100":
                    {
                        result = new KonicaModels.KonicaMinoltabizhubPressC1100(printerDevice);
                    }
                    break;
                #endregion

                #region minolta_bizhub_40p
                case "minolta bizhub 40p":
                    {
                        result = new KonicaModels.KonicaMinoltaBizhub40p(printerDevice);
                    }
                    break;
                #endregion

                #region minolta_bizhub_c220
                case "minolta bizhub c220":
                    {
                        result = new KonicaModels.KonicaMinoltaBizhubc220(printerDevice);
                    }
                    break;
                #endregion

                #region minolta_bizhub_c3100p
                case "minolta bizhub c3100p":
                    {
                        result = new KonicaModels.KonicaMinoltaBizhubC3100p(printerDevice);
                    }
                    break;
                #endregion

                #region minolta_bizhub_211/minolta 211
                case "minolta bizhub 211":
                case "minolta 211":
                    {
                        result = new KonicaModels.KonicaMinoltaBizhub211(printerDevice);
                    }
                    break;
                #endregion

                #region minolta_bizhub_c35p
                case "minolta bizhub c35p":
                    {
                        result = new KonicaModels.KonicaMinoltaBizhubC35P(printerDevice);
                    }
                    break;
                #endregion

                #region Default Engine
                // These labels produce the same KonicaDefaultEngine that unlisted models get from
                // the null check after the switch. Removing them would not change the class these
                // models receive.
                case "minolta bizhub c754e":
                case "minolta bizhub c458":
                case "minolta bizhub c258":
                case "minolta bizhub c368":
                case "minolta bizhub 287":
                case "minolta bizhub 361":
                    {
                        result = new KonicaModels.KonicaDefaultEngine(printerDevice);
                        break;
                    }
                #endregion

                #region minolta_bizhub_c287
                case "minolta bizhub c287":
                    {
                        result = new KonicaModels.KonicaMinoltaBizhubC287(printerDevice);
                        break;
                    }
                #endregion

                #region minolta_bizhub_pro_951
                case "minolta bizhub pro 951":
                    {
                        result = new KonicaModels.KonicaMinoltaBizhubPro951(printerDevice);
                        break;
                    }
                #endregion

                #region konica minolta pro c1060l
                case "minolta bizhub pro c1060l":
                    {
                        result = new KonicaModels.KonicaMinoltaBizhubProC1060l(printerDevice);
                        break;
                    }
                #endregion

                #region konica minolta 28bw-4
                case "28bw-4":
                    {
                        result = new KonicaModels.Konica28bw4(printerDevice);
                        break;
                    }
                #endregion

                #region konica minolta 215
                case "minolta 215":
                    {
                        result = new KonicaModels.KonicaMinolta215(printerDevice);
                        break;
                    }
                #endregion

                #region konica minolta accurioprint c2060l
                case "minolta accurioprint c2060l":
                case "minolta accuriopress c2070p":
                    {
                        result = new KonicaModels.KonicaMinoltaAccurioPrintC2060L(printerDevice);
                        break;
                    }
                #endregion
                #region konica minolta bizhub 758
                case "minolta bizhub 758":
                    {
                        result = new KonicaModels.KonicaMinoltaBizhub758(printerDevice);
                        break;
                    }
                #endregion
                #region konica minolta bizhub c227
                case "minolta bizhub c227":
                    {
                        result = new KonicaModels.KonicaMinoltaBizhubC227(printerDevice);
                        break;
                    }
                #endregion

                #region konica minoltabizhub_C558_
                case "minolta bizhub c558":
                    {
                        result = new KonicaModels.KonicaMinoltaBizhubC558(printerDevice);
                        break;
                    }
                #endregion

                #region konica minolta_bizhub_654e
                case "minolta bizhub 654e":
                    {
                        result = new KonicaModels.KonicaMinoltaBizhub654e(printerDevice);
                        break;
                    }
                #endregion

                #region konica minolta bizhub 28 c-6e
                case "28c-6e":
                    {
                        result = new KonicaModels.Konica28c6e(printerDevice);
                        break;
                    }
                #endregion

                #region konica minolta bizhub accuriopress c6100
                case "minolta accuriopress c6100":
                    {
                        result = new KonicaModels.KonicaMinoltaAccurioPressC6100(printerDevice);
                        break;
                    }
                #endregion

                #region konica minolta bizhub accuriopress c3080p
                case "minolta accuriopress c3080p":
                    {
                        result = new KonicaModels.KonicaMinoltaAccurioPressC3080P(printerDevice);
                        break;
                    }
                #endregion

                #region konica minolta bizhubpress c1070p
                case "minolta bizhub press c1070p":
                    {
                        result = new KonicaModels.KonicaMinoltaBizhubPressC1070p(printerDevice);
                        break;
                    }
                #endregion
                #region konica minolta bizhub 5020i
                case "minolta bizhub 5020i":
                    {
                        result = new KonicaModels.KonicaMinoltaBizhub5020i(printerDevice);
                        break;
                    }
                #endregion
                #region konica minoltabizhub_c4050i
                case "minolta bizhub c4050i":
                    {
                        result = new KonicaModels.KonicaMinoltaBizhubC4050i(printerDevice);
                        break;
                    }
                #endregion
                #region konica minolta bizhub_c360i
                case "minolta bizhub c360i":
                    {
                        result = new KonicaModels.KonicaMinoltaBizhubC360i(printerDevice);
                        break;
                    }
                #endregion
                #region konica minoltabizhub 4000i
                case "minolta bizhub 4000i":
                    {
                        result = new KonicaModels.KonicaMinoltaBizhub4000i(printerDevice);
                        break;
                    }
                #endregion
                #region konica minolta bizhubpress c70hc
                case "minolta bizhub press c70hc":
                    {
                        result = new KonicaModels.KonicaMinoltaBizhubPressC70hc(printerDevice);
                        break;
                    }
                #endregion
                #region konica minolta bizhubpress c6000
                case "minolta bizhub press c6000":
                    {
                        result = new KonicaModels.KonicaMinoltaBizhubPressC6000(printerDevice);
                        break;
                    }
                #endregion
                #region konica minolta bizhub5000i
                case "minolta bizhub 5000i":
                    {
                        result = new KonicaModels.KonicaMinoltaBizhub5000i(printerDevice);
                        break;
                    }
                #endregion

                #region konica minolta bizhub300i
                case "minolta bizhub 300i":
                    {
                        result = new KonicaModels.KonicaBizhub300i(printerDevice);
                        break;
                    }
                    #endregion
            }

            // Catches every model no case matched, so the method never returns null and every
            // device gets at least KonicaDefaultEngine.
            if (result == null)
            {
                result = new KonicaModels.KonicaDefaultEngine(printerDevice);
            }

            return result;
        }

        #endregion

        /// <summary>
        /// Rewrites one reported model. A model equal to "ip controller" in any casing becomes
        /// "7255"; other values are left unchanged.
        /// </summary>
        private static void GetModelName(ref PrinterDevice printerDevice)
        {
            if (printerDevice.Model.ToLower().Equals("ip controller"))
                printerDevice.Model = "7255";
        }

        /// <summary>
        /// Builds four counters, each read from one OID and passed to AddCounter in this order:
        /// total pages, black and white prints, color prints, copies. Mono is filled only when
        /// _printerDevice.IsColor is false, so GetIsColor should have run on the same device
        /// beforehand for Mono values to follow the device's color state.
        /// </summary>
        public override void LoadCountersList()
        {

            // Total Printer PageCounter
            Counter counter = new Counter(CounterType.TotalPrinterPageCounter);
            // OIDGeneral is not defined here, so this total comes from whatever OID the base
            // supplies. The three counters below name their OIDs directly.
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);

            // On a non-color device the total is also recorded as Mono. On a color device Mono is
            // left unset for this counter.
            if (!_printerDevice.IsColor)
            {
                counter.Mono = counter.Total;
            }
            AddCounter(_printerDevice, counter);

            // Print B&W Counter
            counter = new Counter(CounterType.TotalPrinterCounterMono);
            // Same pattern as the total counter, read from a fixed OID. On a color device only
            // Total is set.
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2590.1.1.1.5.7.2.1.2.0", _printerDevice);

            if (!_printerDevice.IsColor)
            {
                counter.Mono = counter.Total;
            }
            AddCounter(_printerDevice, counter);

            // Print Color Counter
            counter = new Counter(CounterType.TotalPrinterCounterColor);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2590.1.1.1.5.7.2.1.3.0", _printerDevice);

            // The color counter follows the same rule, so on a non-color device whatever this OID
            // returns is also stored as Mono.
            if (!_printerDevice.IsColor)
            {
                counter.Mono = counter.Total;
            }
            AddCounter(_printerDevice, counter);

            // Total copy
            counter = new Counter(CounterType.TotalCopyPageCounter);
            // No IsColor check here, so the copy counter only ever gets Total.
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2590.1.1.1.5.7.2.1.5.0", _printerDevice);
            AddCounter(_printerDevice, counter);


        }
        /// <summary>
        /// Adds nothing to the base behavior; model classes can override it again.
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }

        /// <summary>
        /// Reads the serial first from an OID in the standard Printer MIB branch. It falls back to
        /// a second OID only when the value left after ClearSerialNumber is null or empty.
        /// </summary>
        public override string GetSerialNumber()
        {

            // The response is turned into text with ToString before any check, and
            // ClearSerialNumber works on that text.
            string serialnumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.5.1.1.17.1", _printerDevice).ToString();
            serialnumber = ClearSerialNumber(serialnumber);

            // The fallback value is returned as read, without going through ClearSerialNumber.
            if (string.IsNullOrEmpty(serialnumber))
                serialnumber = SnmpHelper.GetResponse(".1.3.6.1.4.1.901.1.1.6.5.0", _printerDevice).ToString();
            return serialnumber;
        }

        /// <summary>
        /// Only ever sets IsColor to true itself. When the reading is zero or lower, the decision,
        /// including any false, is left to base.GetIsColor.
        /// </summary>
        public override void GetIsColor()
        {
            // Any positive integer at this OID counts as color. For example, a response of 4 or of
            // 1 sets IsColor and skips the base check, while 0 goes to the base.
            if (SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.10.2.1.6.1.2", _printerDevice) > 0)
            {
                _printerDevice.IsColor = true;
            }
            else
                base.GetIsColor();
        }


        /// <summary>
        /// Each of GetIsFax and GetIsScan performs its own full table walk, so calling both runs
        /// the walk twice against the device.
        /// </summary>
        public override void GetIsFax()
        {
            _printerDevice.IsFax = GetKonicaFeatures("fax");
        }
        /// <summary>
        /// Rows mentioning "adf" also count as scan, as decided in GetKonicaFeatures.
        /// </summary>
        public override void GetIsScan()
        {
            _printerDevice.IsScan = GetKonicaFeatures("scan");
        }

        /// <summary>
        /// Walks the SNMP table under oidSearch with repeated get-next calls, reads the text of
        /// each row, and collects it by row index. It then reports whether any row text matches the
        /// feature named by p. Only "scan" and "fax" can ever produce true; p is compared
        /// case-sensitively, so "Scan" or any other value returns false.
        /// </summary>
        private bool GetKonicaFeatures(string p)
        {

            // Held without a leading dot: the walk compares against it with Contains, and the dot
            // is added only when a single value is read below. oidResult starts equal to it, so
            // the first get-next starts at this OID itself.
            var oidSearch = "1.3.6.1.4.1.18334.1.1.1.5.5.1.1.2";
            var oidResult = oidSearch;
            // nextOid holds the text of the last row read, not an OID; it keeps that text across
            // passes until a new read replaces it.
            var nextOid = string.Empty;
            var rowIndex = 0;
            Dictionary<int, string> _features = new Dictionary<int, string>();
            // Ends only through a break: when the walk leaves the subtree, when a walk step or the
            // index parse throws, or when adding a row throws.
            while (true)
            {
                try
                {
                    // oidResult is passed by ref. The loop treats the value left there as the OID
                    // just reached and starts the next step from it.
                    SnmpHelper.GetNextResponse(ref oidResult, _printerDevice);
                    // Once the returned OID no longer contains the column OID, the walk has left
                    // the table and stops.
                    if (!oidResult.Contains(oidSearch)) break;
                    // Extracts the last arc as the row index. For
                    // "1.3.6.1.4.1.18334.1.1.1.5.5.1.1.2.3", the text before the last dot is
                    // replaced by nothing, leaving ".3"; Remove(0, 1) drops the dot, and
                    // Convert.ToInt32 gives 3. Text that is not a number throws, and the catch
                    // ends the walk.
                    rowIndex = Convert.ToInt32(oidResult.Replace(oidResult.Substring(0, oidResult.LastIndexOf(".")), "").Remove(0, 1));
                }
                catch { break; }



                try
                {
                    // Index 0 skips the read, so nextOid still holds the previous row's text, or
                    // its starting value on the first pass, and that text is what gets stored
                    // under key 0.
                    if (rowIndex != 0)
                    {
                        // The row's value is read with a plain get on the OID just reached, with
                        // the leading dot added back.
                        nextOid = SnmpHelper.GetResponse("." + oidResult, _printerDevice).ToString();
                    }

                }
                catch
                {
                    // A failed read clears oidResult so the row is not stored below. The next pass
                    // then calls the walk step with a null OID, and if that throws, the first
                    // catch ends the loop.
                    oidResult = null;
                }
                try
                {
                    // Dictionary.Add throws on a key already present. An index seen twice
                    // therefore ends the walk instead of overwriting the earlier row or going
                    // around again.
                    if (oidResult != null)
                        _features.Add(rowIndex, nextOid);
                }
                catch { break; }
            }

            // Matching is case-insensitive through ToLower. A row containing "scan" or "adf"
            // counts only for scan and is never considered for fax, even if it also mentions fax:
            // "Scan to Fax" makes p == "scan" true but is skipped for p == "fax". A row with "fax"
            // and neither of the other words counts for fax. Any match returns at once, so the
            // order of rows does not change the result.
            foreach (var kvp in _features)
                if (kvp.Value.ToLower().IndexOf("scan") > -1 || kvp.Value.ToLower().IndexOf("adf") > -1)
                {
                    if (p == "scan")
                        return true;
                    else continue;
                }
                else if (kvp.Value.ToLower().IndexOf("fax") > -1 && p == "fax")
                    return true;

            // Reached when the table was empty, the walk stopped before storing any row, or no row
            // text matched p.
            return false;

        }
    }
    #endregion
}
