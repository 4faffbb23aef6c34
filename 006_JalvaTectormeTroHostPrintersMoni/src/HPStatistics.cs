/*
 * Builds a model-specific statistics object for a printer from SNMP readings, then fills it with
 * page counters, supply data, a model name and serial numbers. GetHPInstance first settles
 * printerDevice.Model, either from one USB-path reading or through LoadModelName followed by
 * GetModelName. It then picks a subclass by the lowercased model text, with HPDefaultModel as the
 * fallback. The instance methods share the _printerDevice field, so the model must be final before
 * the switch runs and before GetSerialNumber, which also keys on it. LoadSuppliesList relies on
 * supply list positions lining up with one-based SNMP row numbers.
 */
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers
{
    using tormeTro.Host.Business;
    using tormeTro.Host.Business.Tracer;
    using tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using Business = tormeTro.Host.Business;
    using Supplies = tormeTro.Host.Business.Supplies;

    /// <summary>
    /// Abstract base for the model-specific statistics types. The static factory below builds one
    /// of them, and the overrides here give the default counter, supply and serial logic. LoadModel
    /// stays virtual so a subclass can replace the name lookup.
    /// </summary>
    public abstract class HPStatistics : Statistic
    {
        /// <summary>
        /// Created anew at the start of every LoadSuppliesList call, tagged with the device's
        /// AddressName, and written only inside that method. It starts out null, so nothing may
        /// write to it before that method has run.
        /// </summary>
        TraceHelper _trace;

        /// <summary>
        /// Fixes printerDevice.Model and then maps it to a concrete subclass. The switch compares
        /// the lowercased model against exact labels, so any extra word or variant suffix falls
        /// through to the default. Several labels share one class; for example, four variants of
        /// one series all build the same type. The result is never null, because the default branch
        /// builds HPDefaultModel. IsUSB picks the model source, and it also chooses the class for
        /// the one case body that tests it.
        /// </summary>
        internal static HPStatistics GetHPInstance(PrinterDevice printerDevice, bool IsUSB = false)
        {
            HPStatistics returnHP;
            // The USB path reads one OID once and trims the result. Replace removes every
            // occurrence of the uppercase vendor literal, wherever it appears, not only at the
            // start. Because Replace is case-sensitive, a lowercase form of it survives into the
            // switch. None of the refinement in GetModelName runs on this path.
            if (IsUSB)
            {
                var Model = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.5.1.1.16.1", printerDevice).ToString();
                printerDevice.Model = Model.Replace(@"HP", "").Trim();
            }
            else
            {
                // The non-USB path must call LoadModelName before GetModelName. GetModelName
                // starts by calling ToLower on the current Model, so Model has to hold a value
                // when it runs, and every check it makes tests that value.
                Stopwatch s = new Stopwatch();
                s.Start();
                LoadModelName(ref printerDevice);
                GetModelName(ref printerDevice);
                s.Stop();
                TimeSpan t = s.Elapsed;
                s.Reset();
            }

            returnHP = null;

            // This switch sees whatever GetModelName left in Model, including a longer re-read
            // name that replaced a short series name. ToLower uses the current culture. A label
            // matches only if the whole lowercased string equals it.
            switch (printerDevice.Model.ToLower())
            {
                case "laserjet p3010": returnHP = new HPModels.HPP3010(printerDevice); break;
                case "laserjet 600": returnHP = new HPModels.HPLaserjet600(printerDevice); break;
                case "color laserjet cm4540 mfp": returnHP = new HPModels.HPColorLaserjetCM4540(printerDevice); break;
                case "laserjet cm1415fnw": returnHP = new HPModels.HPLaserJetCM1415fnw(printerDevice); break;
                case "officejet pro k5400": returnHP = new HPModels.HPOfficeJetProK5400(printerDevice); break;
                case "officejet pro k5400n": returnHP = new HPModels.HPOfficeJetProK5400(printerDevice); break;
                case "officejet pro k5400dn": returnHP = new HPModels.HPOfficeJetProK5400(printerDevice); break;
                case "officejet pro k5400dtn": returnHP = new HPModels.HPOfficeJetProK5400(printerDevice); break;
                case "officejet pro l7680": returnHP = new HPModels.HPOfficeJetProL7680(printerDevice); break;
                case "laserjet 9000": returnHP = new HPModels.HPLaserJet9000(printerDevice); break;
                case "laserjet 9000dn": returnHP = new HPModels.HPLaserJet9000(printerDevice); break;
                case "laserjet 9000hns": returnHP = new HPModels.HPLaserJet9000(printerDevice); break;
                case "laserjet 9000n": returnHP = new HPModels.HPLaserJet9000(printerDevice); break;
                case "laserjet 9040": returnHP = new HPModels.HPLaserJet9040(printerDevice); break;
                case "laserjet 9040n": returnHP = new HPModels.HPLaserJet9040n(printerDevice); break;
                case "laserjet 9040dn": returnHP = new HPModels.HPLaserJet9040n(printerDevice); break;
                case "cm8060": returnHP = new HPModels.HPCM8060Color(printerDevice); break;
                case "color laserjet cp6015de": returnHP = new HPModels.HPColorLaserJetCP6015(printerDevice); break;
                case "color laserjet cp6015dn": returnHP = new HPModels.HPColorLaserJetCP6015(printerDevice); break;
                case "color laserjet cp6015n": returnHP = new HPModels.HPColorLaserJetCP6015(printerDevice); break;
                case "color laserjet cp6015x": returnHP = new HPModels.HPColorLaserJetCP6015(printerDevice); break;
                case "color laserjet cp6015xh": returnHP = new HPModels.HPColorLaserJetCP6015(printerDevice); break;
                case "laserjet m3035": returnHP = new HPModels.HPLaserJetM3035(printerDevice); break;
                case "laserjet m3035xs": returnHP = new HPModels.HPLaserJetM3035(printerDevice); break;
                case "color laserjet 4730": returnHP = new HPModels.HPLaserJetCM4730(printerDevice); break;
                case "color laserjet 4730x": returnHP = new HPModels.HPLaserJetCM4730(printerDevice); break;
                case "color laserjet 4730xm": returnHP = new HPModels.HPLaserJetCM4730(printerDevice); break;
                case "color laserjet cm4730": returnHP = new HPModels.HPLaserJetCM4730(printerDevice); break;
                case "color laserjet cm4730f": returnHP = new HPModels.HPLaserJetCM4730(printerDevice); break;
                case "color laserjet cm4730fm": returnHP = new HPModels.HPLaserJetCM4730(printerDevice); break;
                case "color laserjet cm4730fsk": returnHP = new HPModels.HPLaserJetCM4730(printerDevice); break;
                case "laserjet m5035xs": returnHP = new HPModels.HPLaserJetCM4730(printerDevice); break;
                case "laserjet 1300": returnHP = new HPModels.HPLaserJet1300n(printerDevice); break;
                case "laserjet 1300n": returnHP = new HPModels.HPLaserJet1300n(printerDevice); break;
                case "laserjet 1300xi": returnHP = new HPModels.HPLaserJet1300n(printerDevice); break;
                case "laserjet 1320n": returnHP = new HPModels.HPLaserJet1320n(printerDevice); break;
                case "laserjet 1320nw": returnHP = new HPModels.HPLaserJet1320n(printerDevice); break;
                case "laserjet 1320tn": returnHP = new HPModels.HPLaserJet1320n(printerDevice); break;
                case "laserjet 1320 series": returnHP = new HPModels.HPLaserJet1320n(printerDevice); break;
                case "laserjet m2727nf": returnHP = new HPModels.HPLaserJet2727(printerDevice); break;
                case "laserjet m2727nfs": returnHP = new HPModels.HPLaserJet2727(printerDevice); break;
                case "laserjet m1522n": returnHP = new HPModels.HPLaserJet2727(printerDevice); break;
                case "designjet z3200ps": returnHP = new HPModels.DesignJetZ3200(printerDevice); break;
                case "designjet z3200": returnHP = new HPModels.DesignJetZ3200(printerDevice); break;
                case "designjet t620": returnHP = new HPModels.DesignJetZ3200(printerDevice); break;
                case "designjet z5200": returnHP = new HPModels.DesignJetZ3200(printerDevice); break;
                case "designjet t1200": returnHP = new HPModels.DesignJetZ3200(printerDevice); break;
                case "designjet t770": returnHP = new HPModels.DesignJetZ3200(printerDevice); break;
                case "designjet z2100": returnHP = new HPModels.DesignJetZ3200(printerDevice); break;
                case "designjet t830": returnHP = new HPModels.HPDesignjetT830(printerDevice); break;
                case "designjet t2300": returnHP = new HPModels.DesignJetT2300(printerDevice); break;
                case "designjet z6100ps": returnHP = new HPModels.DesignJetZ6100(printerDevice); break;
                case "designjet l25500": returnHP = new HPModels.DesignJetL25500(printerDevice); break;
                case "designjet l26500": returnHP = new HPModels.DesignJetL25500(printerDevice); break;
                case "designjet l28500": returnHP = new HPModels.DesignJetL25500(printerDevice); break;
                case "designjet 4520ps": returnHP = new HPModels.DesignJet4520ps(printerDevice); break;
                case "laserjet 4100": returnHP = new HPModels.HPLaserJet4100(printerDevice); break;
                case "color laserjet cm2320": returnHP = new HPModels.HPColorLaserJetCM2320(printerDevice); break;
                case "color laserjet cm2320nf": returnHP = new HPModels.HPColorLaserJetCM2320(printerDevice); break;
                case "officejet pro 8000 a809": returnHP = new HPModels.HPOfficeJetPro8000(printerDevice); break;
                case "color laserjet 2600n": returnHP = new HPModels.HPLaserJet2600n(printerDevice); break;
                case "laserjet p2015": returnHP = new HPModels.HPLaserJetP2015(printerDevice); break;
                case "color laserjet cp2025": returnHP = new HPModels.HPColorLaserjetCP2025(printerDevice); break;
                case "officejet pro 8500": returnHP = new HPModels.HPOfficeJet8500(printerDevice); break;
                case "color laserjet 3800": returnHP = new HPModels.HPColorLaserJet3800(printerDevice); break;
                case "officejet pro k550": returnHP = new HPModels.HPOfficejetProK550(printerDevice); break;
                case "officejet 6500": returnHP = new HPModels.HPOfficeJet6500(printerDevice); break;
                case "officejet 8500": returnHP = new HPModels.HPOfficeJet6500(printerDevice); break;
                case "officejet 7500 e910": returnHP = new HPModels.HPOfficeJet7500(printerDevice); break;
                case "officejet pro 8100 n811a": returnHP = new HPModels.HPOfficeJet8100(printerDevice); break;
                case "color laserjet 4700": returnHP = new HPModels.HPColorLaserJet4700(printerDevice); break;
                case "color laserjet flow e87660": returnHP = new HPModels.HPColorLaserJetFlowE87660(printerDevice); break;
                case "officejet pro 251dw": returnHP = new HPModels.HPOfficejetPro251dw(printerDevice); break;
                case "laserjet p2035n": returnHP = new HPModels.HPLaserJetP2035n(printerDevice); break;

                case "laserjet 500": returnHP = new HPModels.HPLaserjet500(printerDevice); break;
                case "laserjet 500 mfp m525": returnHP = new HPModels.HPLaserjet500(printerDevice); break;

                // Two labels share this body, and it is the only place in the switch where the
                // IsUSB flag matters. The flag chooses between a class built for the USB SNMP path
                // and the regular class.
                case "laserjet 500 color m551":
                case "fimp10":
                    if (IsUSB)
                    {
                        returnHP = new HPModels.HPLaserjet500ColorM551_SnmpUsb(printerDevice);
                    }
                    else
                    {
                        returnHP = new HPModels.HPLaserjet500Color(printerDevice);
                    }
                    break;
                case "laserjet sun": returnHP = new HPModels.HPLaserJet400(printerDevice); break;
                case "laserjet 400": returnHP = new HPModels.HPLaserJet400(printerDevice); break;
                case "laserjet 400 mfp m425dn": returnHP = new HPModels.HPLaserJet400(printerDevice); break;
                case "laserjet 400 color m451dw": returnHP = new HPModels.HPLaserJet400(printerDevice); break;
                case "officejet 7110": returnHP = new HPModels.HPOfficejet7110(printerDevice); break;
                case "laserjet m3027": returnHP = new HPModels.HPLaserJetM3027(printerDevice); break;
                case "laserjet p3005": returnHP = new HPModels.HPLaserJetP3005(printerDevice); break;
                case "laserjet m4345 mfp": returnHP = new HPModels.HPLaserJetM4345(printerDevice); break;
                case "laserjet p2055dn": returnHP = new HPModels.HPLaserJetP2055dn(printerDevice); break;
                case "laserjet m1536dnf": returnHP = new HPModels.HPLaserJetM1536dnf(printerDevice); break;
                case "color laserjet cp3505": returnHP = new HPModels.HPColorLaserjetcp3505(printerDevice); break;
                case "color laserjet 5550": returnHP = new HPModels.HPColorLaserJet5550(printerDevice); break;
                case "officejet pro 8610": returnHP = new HPModels.HPOfficejetPro8610(printerDevice); break;
                case "laserjet pro mfp m127fn": returnHP = new HPModels.HPLaserJetProMFPM127fn(printerDevice); break;
                case "laserjet 400 colormfp m475dn": returnHP = new HPModels.HPLaserJet400M401dne(printerDevice); break;
                case "laserjet 400 m401dne": returnHP = new HPModels.HPLaserJet400M401dne(printerDevice); break;
                case "officejet pro 8600": returnHP = new HPModels.HPOfficeJet8600(printerDevice); break;
                case "officejet pro 8630": returnHP = new HPModels.HPOfficeJet8630(printerDevice); break;
                case "laserjet 3055": returnHP = new HPModels.HPLaserjet3055(printerDevice); break;
                case "officejet pro x451dw printer": returnHP = new HPModels.HPOfficejetProX451dw(printerDevice); break;
                case "officejet pro 8500 a909a": returnHP = new HPModels.HPOfficejetPro8500A909a(printerDevice); break;
                case "officejet pro 8500 a910": returnHP = new HPModels.HPOfficejetPro8500A910(printerDevice); break;
                case "laserjet mfp m630": returnHP = new HPModels.HPLaserjetMFPM630(printerDevice); break;
                case "color laserjet pro mfp m177fw": returnHP = new HPModels.HPColorLaserJetProMFPM177fw(printerDevice); break;
                case "laserjet 200 color m251nw": returnHP = new HPModels.HPColorLaserjetMFPM476nw(printerDevice); break;
                case "laserjet 200": returnHP = new HPModels.HPColorLaserjetMFPM476nw(printerDevice); break;
                case "color laserjet mfp m476nw": returnHP = new HPModels.HPColorLaserjetMFPM476nw(printerDevice); break;
                case "laserjet professional m1212nf mfp": returnHP = new HPModels.HPLaserJetProfessionalM1212nf(printerDevice); break;
                case "business inkjet 2800": returnHP = new HPModels.HPBusinessInkjet2800(printerDevice); break;
                case "officejet pro x476dw": returnHP = new HPModels.HPOfficeJetProx476dw(printerDevice); break;
                case "officejet pro x476dn": returnHP = new HPModels.HPOfficeJetProx476dw(printerDevice); break;
                case "laserjet m1522nf": returnHP = new HPModels.HPLaserJetM1522nf(printerDevice); break;
                case "officejet pro 276dw": returnHP = new HPModels.HPOfficejetPro276dw(printerDevice); break;
                case "color laserjet pro mfp m176n": returnHP = new HPModels.HPColorLaserJetProMFPM176n(printerDevice); break;
                case "officejet 7612": returnHP = new HPModels.HPOfficejet7612(printerDevice); break;
                case "laserjet pro mfp m521dn": returnHP = new HPModels.HPLaserJetProMFPM521dn(printerDevice); break;
                case "laserjet pro mfp m225dw": returnHP = new HPModels.HPLaserJetProMFPM225DW(printerDevice); break;
                case "officejet pro 8000 enterprise a811a": returnHP = new HPModels.HPOfficejetPro8000EnterpriseA811A(printerDevice); break;
                case "laserjet 400 m401dn": returnHP = new HPModels.HPLaserJet400M401dn(printerDevice); break;
                case "laserjet 500 colormfp m570dn": returnHP = new HPModels.HPLaserJet500colorMFPM570dn(printerDevice); break;
                case "color laserjet mfp m277dw": returnHP = new HPModels.HPColorLaserJetMFPM277dw(printerDevice); break;
                case "officejet pro x576dw mfp": returnHP = new HPModels.HPOfficejetProX576dw(printerDevice); break;
                case "officejet pro 8600 n911a": returnHP = new HPModels.HPOfficejetPro8600n911a(printerDevice); break;
                case "officejet pro 8600 n911g": returnHP = new HPModels.HPOfficejetPro8600n911g(printerDevice); break;
                case "laserjet cp1525nw": returnHP = new HPModels.HPLaserJetCP1525nw(printerDevice); break;
                case "laserjet m5035 mfp": returnHP = new HPModels.HPLaserjetm5035mfp(printerDevice); break;
                case "color laserjet flow mfp m680": returnHP = new HPModels.HPColorLaserJetFlowMFPM680(printerDevice); break;
                case "color laserjet mfp m680": returnHP = new HPModels.HPColorLaserJetMFPM680(printerDevice); break;
                case "color laserjet mfp m477fdw": returnHP = new HPModels.HPColorLaserJetMFPM477fdw(printerDevice); break;
                case "laserjet professional p1102w": returnHP = new HPModels.HPLaserJetProfessionalP1102w(printerDevice); break;
                case "laserjet 1320": returnHP = new HPModels.HPLaserJet1320(printerDevice); break;
                case "laserjet p1505n": returnHP = new HPModels.HPLaserJetP1505n(printerDevice); break;
                case "laserjet mfp m426fdw": returnHP = new HPModels.HPLaserJetMFPM426fdw(printerDevice); break;
                case "deskjet ink advantage 5000": returnHP = new HPModels.HPDeskjetInkAdvantage5000(printerDevice); break;
                case "color laserjet flowmfp m577": returnHP = new HPModels.HPColorLaserJetFlowMFPM577(printerDevice); break;
                case "officejet pro 8620": returnHP = new HPModels.HPOfficejetPro8620(printerDevice); break;
                case "designjet t520 24in": returnHP = new HPModels.HPDesignjetT52024in(printerDevice); break;
                case "color laserjet cp3525": returnHP = new HPModels.HPColorLaserJetCP3525(printerDevice); break;
                case "laserjet 9050 mfp": returnHP = new HPModels.HPLaserjet9050MFP(printerDevice); break;
                case "officejet pro x551dw": returnHP = new HPModels.HPOfficeJetProX551dw(printerDevice); break;
                case "pagewide mfp p57750": returnHP = new HPModels.HPPageWideMFPP57750XC(printerDevice); break;
                case "color laserjet mfp m477fdn": returnHP = new HPModels.HPColorLaserJetMFPM477fdn(printerDevice); break;
                case "color laserjet m452dn": returnHP = new HPModels.HPColorLaserJetM452dn(printerDevice); break;
                case "color laserjet cm1312nfi": returnHP = new HPModels.HPColorLaserJetCM1312nfi(printerDevice); break;
                case "laserjet mfp m527": returnHP = new HPModels.HPLaserJetMFPM527(printerDevice); break;
                case "pagewide pro 477dw": returnHP = new HPModels.HPPageWidePro477dw(printerDevice); break;
                case "designjet t520 36in": returnHP = new HPModels.HPDesignjetT52036in(printerDevice); break;
                case "officejet pro 6830": returnHP = new HPModels.HPOfficejetPro6830(printerDevice); break;
                case "laserjet 4345 mfp": returnHP = new HPModels.HPLaserJet4345(printerDevice); break;
                case "laserjet m4555 mfp": returnHP = new HPModels.HPLaserJetM4555(printerDevice); break;
                case "laserjet 500 color mfp m575": returnHP = new HPModels.HPLaserJet500ColorMFPM575(printerDevice); break;
                case "color laserjet mfp m476dw": returnHP = new HPModels.HPColorLaserJetMFPM476dw(printerDevice); break;
                case "officejet pro 6970": returnHP = new HPModels.HPOfficeJetPro6970(printerDevice); break;
                case "laserjet 4350": returnHP = new HPModels.HPLaserJet4350(printerDevice); break;
                case "color laserjet cp6015": returnHP = new HPModels.HPLaserJetcp6015(printerDevice); break;
                case "color laserjet m750": returnHP = new HPModels.HPColorLaserJetM750(printerDevice); break;
                case "color laserjet m651": returnHP = new HPModels.HPColorLaserjetm651(printerDevice); break;
                case "laserjet 3052": returnHP = new HPModels.HPLaserjet3052(printerDevice); break;
                case "laserjet 700 color mfp m775": returnHP = new HPModels.HPLaserJet700ColorMFPM775(printerDevice); break;
                case "color laserjet flow mfp m880": returnHP = new HPModels.HPColorLaserJetFlowMFPM880(printerDevice); break;
                case "color laserjet cp1515n": returnHP = new HPModels.HPColorLaserJetCP1515n(printerDevice); break;
                case "color laserjet cp2025dn": returnHP = new HPModels.HPColorLaserJetCP2025dn(printerDevice); break;
                case "color laserjet 4650": returnHP = new HPModels.HPColorLaserJet4650(printerDevice); break;
                case "color laserjet 4600": returnHP = new HPModels.HPColorLaserJet4600(printerDevice); break;
                case "color laserjet 2605dn": returnHP = new HPModels.HPColorLaserJet2605dn(printerDevice); break;
                case "color laserjet 2605dtn": returnHP = new HPModels.HPColorLaserJet2605dtn(printerDevice); break;
                case "color laserjet cp4520": returnHP = new HPModels.HPColorLaserJetCP4520(printerDevice); break;
                case "laserjet m606": returnHP = new HPModels.HPLaserJetM606(printerDevice); break;
                case "laserjet flow mfp m830": returnHP = new HPModels.HPLaserJetflowMFPM830(printerDevice); break;
                case "color laserjet mfp m577": returnHP = new HPModels.HPColorLaserJetMFPM577(printerDevice); break;
                case "officejet pro 8710": returnHP = new HPModels.HPOfficeJetPro8710(printerDevice); break;
                case "officejet pro 7740": returnHP = new HPModels.HPOfficeJetPro7740(printerDevice); break;
                case "officejet pro 8210": returnHP = new HPModels.HPOfficeJetPro8210(printerDevice); break;
                case "laserjet m806": returnHP = new HPModels.HPLaserJetM806(printerDevice); break;
                case "officejet color x555": returnHP = new HPModels.HPFutureSmartDefault(printerDevice); break;
                case "laserjet 600 m602": returnHP = new HPModels.HPFutureSmartDefault(printerDevice); break;
                case "color laserjet m552": returnHP = new HPModels.HPFutureSmartDefault(printerDevice); break;
                case "officejet color mfp x585": returnHP = new HPModels.HPOfficejetColorMFPx585(printerDevice); break;
                case "pagewide color mfp 586": returnHP = new HPModels.HPPagewideColorMFP586(printerDevice); break;
                case "laserjet professional p1606dn": returnHP = new HPModels.HPLaserJetProfessionalP1606dn(printerDevice); break;
                case "color laserjet m452dw": returnHP = new HPModels.HPColorLaserJetM452dw(printerDevice); break;
                case "pagewide 352dw": returnHP = new HPModels.HPPageWide352dw(printerDevice); break;
                case "pagewide p55250": returnHP = new HPModels.HPPageWide352dw(printerDevice); break;
                case "laserjet m203dw": returnHP = new HPModels.HPLaserJetM203dw(printerDevice); break;
                case "laserjet m402dn": returnHP = new HPModels.HPLaserJetM402dn(printerDevice); break;
                case "laserjet m402dne": returnHP = new HPModels.HPLaserJetM402dn(printerDevice); break;
                case "color laserjet pro m252dw": returnHP = new HPModels.HPColorLaserJetProM252dw(printerDevice); break;
                case "laserjet mfp m426dw": returnHP = new HPModels.HPLaserJetMFPM426dw(printerDevice); break;
                case "laserjet mfp m725": returnHP = new HPModels.HPLaserJetMFPM725(printerDevice); break;
                case "laserjet pro m501n": returnHP = new HPModels.HPLaserJetProM501n(printerDevice); break;
                case "pagewide mfp p77740-60z": returnHP = new HPModels.HPPageWideMFPP7774060z(printerDevice); break;
                case "pagewide pro 452dw": returnHP = new HPModels.HPPageWidePro452dw(printerDevice); break;
                case "pagewide pro 452dw printer": returnHP = new HPModels.HPPageWidePro452dw(printerDevice); break;
                case "laserjet mfp e72535": returnHP = new HPModels.HPLaserJetMFPE72535(printerDevice); break;
                case "laserjet pro mfp m521dw": returnHP = new HPModels.HPLaserJetProMFPM521dw(printerDevice); break;
                case "pagewide managed mfp p77760z": returnHP = new HPModels.HPPageWideManagedMFPP7774060z(printerDevice); break;
                case "laserjet 400 colormfp m475dw": returnHP = new HPModels.HPLaserJet400colorMFPM475dw(printerDevice); break;
                case "pagewide managed mfp p77740dn": returnHP = new HPModels.HPPageWideManagedMFPP77740dn(printerDevice); break;
                case "pagewide managed mfp p77740dw": returnHP = new HPModels.HPPageWideManagedMFPP77740dn(printerDevice); break;
                case "color laserjet mfp e77830": returnHP = new HPModels.HPColorLaserJetMFPE77830(printerDevice); break;
                case "officejet 7510": returnHP = new HPModels.HPOfficeJet7510(printerDevice); break;
                case "laserjet mfp e82540": returnHP = new HPModels.HPLaserJetMFPE82540(printerDevice); break;
                case "laserjet e60055": returnHP = new HPModels.HPLaserJetE60055(printerDevice); break;
                case "color laserjet mfp e67550": returnHP = new HPModels.HPColorLaserJetMFPE67550(printerDevice); break;
                case "laserjet mfp e62555": returnHP = new HPModels.HPLaserJetMFPE62555(printerDevice); break;
                case "laserjet mfp e62655": returnHP = new HPModels.HPLaserJetMFPE62655(printerDevice); break;
                case "designjet t120": returnHP = new HPModels.HPDesignjetT120(printerDevice); break;
                case "color laserjet flowmfp m682": returnHP = new HPModels.HPColorLaserJetFlowMFPM682(printerDevice); break;
                case "officejet pro 8730": returnHP = new HPModels.HPOfficeJetPro8730(printerDevice); break;
                case "color laserjet m653": returnHP = new HPModels.HPColorLaserJetM653(printerDevice); break;
                case "laserjet m402n": returnHP = new HPModels.HPLaserJetM402n(printerDevice); break;
                case "pagewide color mfp e77650": returnHP = new HPModels.HPPagewideColorMFPE77650(printerDevice); break;
                case "pagewide managed mfp p77750z": returnHP = new HPModels.HPPageWideManagedMFPP77750z(printerDevice); break;
                case "laserjet flow mfp e62565": returnHP = new HPModels.HPLaserJetFlowMFPE62565(printerDevice); break;
                case "color laserjet cm6040 mfp": returnHP = new HPModels.HPColorLaserJetCM6040(printerDevice); break;
                case "pagewide color flow mfp 586": returnHP = new HPModels.HPPageWideColorFlowMFP586(printerDevice); break;
                case "designjet t1530": returnHP = new HPModels.HPDesignjetT1530(printerDevice); break;
                case "color laserjet mfp e77825": returnHP = new HPModels.HPColorLaserJetMFPE77825(printerDevice); break;
                case "laserjet mfp m632": returnHP = new HPModels.HPLaserJetMFPM632(printerDevice); break;
                case "laserjet mfp m631": returnHP = new HPModels.HPLaserJetMFPM631(printerDevice); break;
                case "color laserjet m254dw": returnHP = new HPModels.HPColorLaserJetM254dw(printerDevice); break;
                case "laserjet mfp e62565": returnHP = new HPModels.HPLaserJetMFPE62565(printerDevice); break;
                case "laserjet 700 m712": returnHP = new HPModels.HPLaserJet700M712(printerDevice); break;
                case "laserjet 200 colormfp m276nw": returnHP = new HPModels.HPLaserJet200colorMFPM276nw(printerDevice); break;
                case "laserjet p4014": returnHP = new HPModels.HPLaserJetP4014(printerDevice); break;
                case "laserjet p4015": returnHP = new HPModels.HPLaserJetP4015(printerDevice); break;
                case "pagewide color e55650": returnHP = new HPModels.HPPageWideColorE55650(printerDevice); break;
                case "laserjet 400 color m451dn": returnHP = new HPModels.HPLaserJet400ColorM451dn(printerDevice); break;
                case "officejet pro 8720": returnHP = new HPModels.HPOfficeJetPro8720(printerDevice); break;
                case "laserjet m506": returnHP = new HPModels.HPLaserJetM506(printerDevice); break;
                case "laserjet mfp e72525": returnHP = new HPModels.HPLaserJetMFPE72525(printerDevice); break;
                case "color laserjet m553": returnHP = new HPModels.HPColorLaserJetM553(printerDevice); break;
                case "laserjet m605": returnHP = new HPModels.HPLaserJetM605(printerDevice); break;
                case "color laserjet cp4020": returnHP = new HPModels.HPColorLaserJetCP4020(printerDevice); break;
                case "color laserjet cp4025": returnHP = new HPModels.HPColorLaserJetCP4020(printerDevice); break;
                case "laserjet 2200": returnHP = new HPModels.HPLaserJet2200(printerDevice); break;
                case "pagewide color mfp p77940": returnHP = new HPModels.HPPageWideColorMFPP77940(printerDevice); break;
                case "color laserjet cp5520": returnHP = new HPModels.HPColorLaserJetCP5520(printerDevice); break;
                case "laserjet e50045": returnHP = new HPModels.HPLaserJetE50045(printerDevice); break;
                case "laserjet flow mfp e72525": returnHP = new HPModels.HPLaserJetFlowMFPE72525(printerDevice); break;
                case "color laserjet cp4005": returnHP = new HPModels.HPColorLaserJetCP4005(printerDevice); break;
                case "designjet t1100ps": returnHP = new HPModels.HPDesignjetT790ps24in(printerDevice); break;
                case "designjet t790ps": returnHP = new HPModels.HPDesignjetT790ps24in(printerDevice); break;
                case "laserjet e60065": returnHP = new HPModels.HPLaserJetE60065(printerDevice); break;
                case "pagewide pro mfp 772dn": returnHP = new HPModels.HPPageWideProMFP772dn(printerDevice); break;
                case "designjet t2530": returnHP = new HPModels.HPDesignJetT2530(printerDevice); break;
                case "laserjet p4515": returnHP = new HPModels.HPLaserJetP4515(printerDevice); break;
                case "color laserjet pro mfp m479fdw": returnHP = new HPModels.HPColorLaserJetProMFPM479fdw(printerDevice); break;
                case "color laserjet mfp e57540": returnHP = new HPModels.HPColorLaserjetMFPE57540(printerDevice); break;
                case "color laserjet e55040": returnHP = new HPModels.HPColorLaserjetE55040(printerDevice); break;
                case "laserjet e50145": returnHP = new HPModels.HPColorLaserjetE50140(printerDevice); break;
                case "laserjet pro m404dw": returnHP = new HPModels.HPLaserJetProM404dw(printerDevice); break;
                case "color laserjet mfp e77822": returnHP = new HPModels.HPColorLaserJetMFPE77822(printerDevice); break;
                case "laserjet pro mfp m428fdw": returnHP = new HPModels.HPLaserJetProMFPM428fdw(printerDevice); break;
                case "laserjet mfp e52645": returnHP = new HPModels.HPLaserJetMFPE52645(printerDevice); break;
                case "pagewide color mfp p77440": returnHP = new HPModels.HPPageWideMFPP77440(printerDevice); break;
                case "designjet t730": returnHP = new HPModels.HPDesignJetT730(printerDevice); break;
                case "laserjet pro m201n": returnHP = new HPModels.HPLaserJetProM201n(printerDevice); break;
                case "color laserjet pro m454dn": returnHP = new HPModels.HPColorLaserJetProM454dn(printerDevice); break;
                case "color laserjet cp5225dn": returnHP = new HPModels.HPColorLaserJetCP5225dn(printerDevice); break;
                case "officejet pro 7720": returnHP = new HPModels.HPOfficeJetPro7720(printerDevice); break;
                case "neverstop laser mfp 1200w": returnHP = new HPModels.HPNeverstopLaserMFP1200w(printerDevice); break;
                case "color laserjet pro m454dw": returnHP = new HPModels.HPColorLaserJetProM454dw(printerDevice); break;
                case "laserjet pro mfp m125nw": returnHP = new HPModels.HPLaserJetProMFPM125nw(printerDevice); break;
                case "pagewide color mfp e58650": returnHP = new HPModels.HPPageWideColorMFPE58650(printerDevice); break;
                case "laser mfp 432fdn": returnHP = new HPModels.HPLaserMFP432FDN(printerDevice); break;
                case "laser 408dn": returnHP = new HPModels.HPLaser408dn(printerDevice); break;
                case "pagewide color mfp p77950": returnHP = new HPModels.HPPageWideColorMFPP77950(printerDevice); break;
                case "laserjet flow mfp m630": returnHP = new HPModels.HPLaserJetFlowMFPM630(printerDevice); break;
                case "color laserjet mfp e87640": returnHP = new HPModels.HPColorLaserJetMFPE87640(printerDevice); break;
                case "color laserjet mfp e87660": returnHP = new HPModels.HPColorLaserJetMFPE87660(printerDevice); break;
                case "designjet t530": returnHP = new HPModels.DesignJetT530(printerDevice); break;
                case "color laserjet flow e57540": returnHP = new HPModels.HPColorLaserjetFlowE57540(printerDevice); break;
                case "laserjet flow mfp e52645": returnHP = new HPModels.HPColorLaserjetFlowMFPE52645(printerDevice); break;
                case "color laserjet m751": returnHP = new HPModels.HPColorLaserJetM751(printerDevice); break;
                case "color laserjet mfp e67650": returnHP = new HPModels.HPColorLaserJetMFPE67650(printerDevice); break;
                case "designjet t7200": returnHP = new HPModels.HPDesignJetT7200(printerDevice); break;
                case "color laserjet flow e87640": returnHP = new HPModels.HPColorLaserJetFlowE87640(printerDevice); break;
                case "color laserjet e85055": returnHP = new HPModels.HPColorLaserJetE85055(printerDevice); break;
                case "laserjet e60165": returnHP = new HPModels.HPLaserJetE60165(printerDevice); break;
                case "laserjet flow mfp e82540": returnHP = new HPModels.HPLaserJetFlowMFPE82540(printerDevice); break;
                case "color laserjet flow e87650": returnHP = new HPModels.HPColorLaserJetFlowE87650(printerDevice); break;
                case "designjet t2600": returnHP = new HPModels.HPDesignJetT2600(printerDevice); break;
                case "designjet t650": returnHP = new HPModels.HPDesignJetT650(printerDevice); break;
                case "color laserjet mfp e87650": returnHP = new HPModels.ColorLaserJetMFPE87650(printerDevice); break;
                case "laserjet mfp m227fdw": returnHP = new HPModels.HPLaserJetMFPM227fdw(printerDevice); break;

                // Any model text not matched exactly, such as an unknown variant suffix or
                // leftover whitespace, lands here. Callers therefore always receive an instance,
                // never null.
                default:
                    returnHP = new HPModels.HPDefaultModel(printerDevice);
                    break;
            }

            return returnHP;
        }

        /// <summary>
        /// Refines a short series name by re-reading OIDModel when the current Model equals one of
        /// a fixed set of names. It then makes sure the result is not empty. The checks run top to
        /// bottom against the current Model, so a rewrite in one block is what every later block
        /// tests. Most blocks replace Model only when the re-read text carries a marker such as mfp
        /// or a suffix code. Otherwise the short name stays.
        /// </summary>
        static void GetModelName(ref PrinterDevice printerDevice)
        {
            // For these three series the re-read name is always taken. Everything up to and
            // including the manufacturer name is cut off, matched case-insensitively, plus one
            // following space. Example: Manufacturer "Abc" and response "Abc Jet 400 m1" give
            // initindex 0 + 3 = 3; the space at 3 moves it to 4, and Model becomes "Jet 400 m1".
            // If the manufacturer text is absent, the whole response is kept.
            if (printerDevice.Model.ToLower().Equals("laserjet 300") ||
                printerDevice.Model.ToLower().Equals("laserjet 400") ||
                printerDevice.Model.ToLower().Equals("laserjet 500"))
            {
                printerDevice.Model = SnmpHelper.GetResponse(OIDModel, printerDevice).ToString();
                var initindex = printerDevice.Model.ToLower().IndexOf(printerDevice.Manufacturer.ToLower());
                if (initindex > -1)
                {
                    initindex += printerDevice.Manufacturer.Length;
                    if (printerDevice.Model.Substring(initindex, 1) == " ")
                        initindex++;
                }
                else
                {
                    initindex = 0;
                }
                printerDevice.Model = printerDevice.Model.Substring(initindex);
            }

            // In this block and the other suffix-code blocks that do not call Replace, the re-read
            // text is stored unchanged, vendor literal and all. With two suffix tests in a row,
            // either match assigns the same modelName, so their order does not change the result.
            if (printerDevice.Model.ToLower().Equals("officejet pro 8000"))
            {
                var modelName = SnmpHelper.GetResponse(OIDModel, printerDevice).ToString();
                if (modelName.ToLower().Contains("a809"))
                    printerDevice.Model = modelName;
                if (modelName.ToLower().Contains("a811a"))
                    printerDevice.Model = modelName;
            }

            // Single-suffix form of the same pattern. A response without the suffix leaves Model
            // at the bare series name, which has no switch label of its own in GetHPInstance and
            // so reaches the default class.
            if (printerDevice.Model.ToLower().Equals("officejet pro 8100"))
            {
                var modelName = SnmpHelper.GetResponse(OIDModel, printerDevice).ToString();
                if (modelName.ToLower().Contains("n811a"))
                    printerDevice.Model = modelName;
            }

            if (printerDevice.Model.ToLower().Equals("officejet pro 8500"))
            {
                var modelName = SnmpHelper.GetResponse(OIDModel, printerDevice).ToString();
                if (modelName.ToLower().Contains("a909a"))
                    printerDevice.Model = modelName;
                if (modelName.ToLower().Contains("a910"))
                    printerDevice.Model = modelName;
            }

            // Blocks of this shape rewrite Model only when the re-read name contains mfp. That
            // test is case-insensitive, but the removal of the vendor literal is case-sensitive,
            // and the result is trimmed.
            if (printerDevice.Model.ToLower().Equals("officejet pro x576dw"))
            {
                var modelName = SnmpHelper.GetResponse(OIDModel, printerDevice).ToString();
                if (modelName.ToLower().Contains("mfp"))
                    printerDevice.Model = modelName.Replace("HP", "").Trim();
            }

            if (printerDevice.Model.ToLower().Equals("laserjet m4345"))
            {
                var modelName = SnmpHelper.GetResponse(OIDModel, printerDevice).ToString();
                if (modelName.ToLower().Contains("mfp"))
                    printerDevice.Model = modelName.Replace("HP", "").Trim();
            }

            if (printerDevice.Model.ToLower().Equals("designjet t520"))
            {
                var modelName = SnmpHelper.GetResponse(OIDModel, printerDevice).ToString();
                if (modelName.ToLower().Contains("t520"))
                    printerDevice.Model = modelName.Replace("HP", "").Trim();
            }

            if (printerDevice.Model.ToLower().Equals("officejet pro 8600"))
            {
                var modelName = SnmpHelper.GetResponse(OIDModel, printerDevice).ToString();
                if (modelName.ToLower().Contains("n911g"))
                    printerDevice.Model = modelName;
                if (modelName.ToLower().Contains("n911a"))
                    printerDevice.Model = modelName;
            }

            // Only a re-read name containing m602 replaces the series name. That can move the
            // device from the plain series label near the top of GetHPInstance to the longer m602
            // label further down, which builds a different class. Without the marker, the plain
            // series class is used.
            if (printerDevice.Model.ToLower().Equals("laserjet 600"))
            {
                var modelName = SnmpHelper.GetResponse(OIDModel, printerDevice).ToString();
                if (modelName.ToLower().Contains("m602"))
                    printerDevice.Model = modelName.Replace("HP", "").Trim();
            }

            if (printerDevice.Model.ToLower().Equals("laserjet m4555"))
            {
                var modelName = SnmpHelper.GetResponse(OIDModel, printerDevice).ToString();
                if (modelName.ToLower().Contains("mfp"))
                    printerDevice.Model = modelName.Replace("HP", "").Trim();
            }

            if (printerDevice.Model.ToLower().Equals("laserjet m5035"))
            {
                var modelName = SnmpHelper.GetResponse(OIDModel, printerDevice).ToString();
                if (modelName.ToLower().Contains("mfp"))
                    printerDevice.Model = modelName.Replace("HP", "").Trim();
            }

            // An unconditional rewrite: whatever the re-read name is, it replaces Model after the
            // literal is removed and the text is trimmed. For this series Model therefore always
            // ends up as the full reported name. The other blocks with no inner condition work the
            // same way.
            if (printerDevice.Model.ToLower().Equals("laserjet 700"))
            {
                var modelName = SnmpHelper.GetResponse(OIDModel, printerDevice).ToString();
                printerDevice.Model = modelName.Replace("HP", "").Trim();
            }

            if (printerDevice.Model.ToLower().Equals("officejet 7500"))
            {
                var modelName = SnmpHelper.GetResponse(OIDModel, printerDevice).ToString();
                if (modelName.ToLower().Contains("e910"))
                    printerDevice.Model = modelName;
            }

            if (printerDevice.Model.ToLower().Equals("laserjet 9050"))
            {
                var modelName = SnmpHelper.GetResponse(OIDModel, printerDevice).ToString();
                // The uppercase "HP" prefix is removed here.
                if (modelName.ToLower().Contains("9050"))
                    printerDevice.Model = modelName.Replace("HP", "").Trim();
            }

            if (printerDevice.Model.ToLower().Equals("laserjet 4345"))
            {
                var modelName = SnmpHelper.GetResponse(OIDModel, printerDevice).ToString();
                if (modelName.ToLower().Contains("4345"))
                    printerDevice.Model = modelName.Replace("HP", "").Trim();
            }

            // Like the series-700 block, this one and the two unconditional blocks after it take
            // the re-read name with no marker check.
            if (printerDevice.Model.ToLower().Equals("officejet pro x451dw"))
            {
                var modelName = SnmpHelper.GetResponse(OIDModel, printerDevice).ToString();
                printerDevice.Model = modelName.Replace("HP", "").Trim();
            }

            if (printerDevice.Model.ToLower().Equals("laserjet professional m1212nf"))
            {
                var modelName = SnmpHelper.GetResponse(OIDModel, printerDevice).ToString();
                printerDevice.Model = modelName.Replace("HP", "").Trim();
            }

            if (printerDevice.Model.ToLower().Equals("color laserjet cm4540"))
            {
                var modelName = SnmpHelper.GetResponse(OIDModel, printerDevice).ToString();
                if (modelName.ToLower().Contains("mfp"))
                    printerDevice.Model = modelName.Replace("HP", "").Trim();
            }

            if (printerDevice.Model.ToLower().Equals("laserjet 200"))
            {
                var modelName = SnmpHelper.GetResponse(OIDModel, printerDevice).ToString();
                if (modelName.ToLower().Contains("mfp"))
                    printerDevice.Model = modelName.Replace("HP", "").Trim();
            }

            if (printerDevice.Model.ToLower().Equals("color laserjet cm6040"))
            {
                var modelName = SnmpHelper.GetResponse(OIDModel, printerDevice).ToString();
                printerDevice.Model = modelName.Replace("HP", "").Trim();
            }

            // Unlike the other blocks, this test uses Contains. Any current name that includes
            // this series text, with or without extra words, triggers the unconditional re-read.
            if (printerDevice.Model.ToLower().Contains("pagewide pro 452dw"))
            {
                var modelName = SnmpHelper.GetResponse(OIDModel, printerDevice).ToString();
                printerDevice.Model = modelName.Replace("HP", "").Trim();
            }

            // A last resort, reached when every earlier step left Model empty. A second OID is
            // read and the 19 characters from index 11 are kept, that is positions 11 through 29.
            // The response must be at least 30 characters long, or Substring throws and the
            // exception leaves this method.
            if (string.IsNullOrEmpty(printerDevice.Model))
            {
                var OID = ".1.3.6.1.4.1.11.2.3.9.1.1.7.0";
                printerDevice.Model = SnmpHelper.GetResponse(OID, printerDevice).ToString().Substring(11, 19);
            }

            // A name that is still empty, or exactly one space, aborts with a plain Exception.
            // GetHPInstance does not catch it, so it reaches the caller and no instance is
            // created.
            if (string.IsNullOrEmpty(printerDevice.Model) || printerDevice.Model.Equals(" "))
                throw new Exception("Empty Model Name");
        }

        /// <summary>
        /// Builds one Counter per counter type from separate integer SNMP readings and passes each
        /// to AddCounter. Totals come straight from readings. Mono and Color are read, summed or
        /// derived by subtraction, and no result is clamped: a Color reading larger than Total
        /// gives a negative Mono.
        /// </summary>
        public override void LoadCountersList()
        {
            var counter = new Business.Counters.Counter();

            // Total counter: Mono starts as Total and is then reduced by the separately read Color
            // value. Example: Total 1000 and Color 300 give Mono 700. On a device that reports 0
            // for Color, Mono equals Total.
            counter = new Business.Counters.Counter(Business.Counters.CounterType.Total);
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            counter.Mono = counter.Total;

            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.2.7.0", _printerDevice);
            counter.Mono = counter.Total - counter.Color;

            AddCounter(_printerDevice, counter);

            // Copies, Prints, Filled and Scans each carry only a Total taken from one reading.
            // Each is added whatever the value, zero included.
            counter = new Business.Counters.Counter(Business.Counters.CounterType.Copies);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.2.2.1.63.0", _printerDevice);
            AddCounter(_printerDevice, counter);

            counter = new Business.Counters.Counter(Business.Counters.CounterType.Prints);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.2.2.1.21.0", _printerDevice);
            AddCounter(_printerDevice, counter);

            counter = new Business.Counters.Counter(Business.Counters.CounterType.Filled);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.3.7.1.32.0", _printerDevice);
            AddCounter(_printerDevice, counter);

            counter = new Business.Counters.Counter(Business.Counters.CounterType.Scans);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.3.7.2.11.0", _printerDevice);
            AddCounter(_printerDevice, counter);

            // Pages: Total is the sum of five readings and Color the sum of four. Mono keeps the
            // Total unless Color is positive. Example: readings 100, 50, 5, 0 and 2 give Total
            // 157. Color readings adding up to 40 then give Mono 117, while a zero Color sum
            // leaves Mono at 157.
            counter = new Business.Counters.Counter(Business.Counters.CounterType.Pages);
            /* Acumulado de impressões (Total Print of Job Accounting)
            + Acumulado de cópias (Total Print of Copy)
            + Relatórios (Total Print of Reports)
            + Imagens da Memória (Total Print of Memory)
            + Outros (Print of Other)           
            */
            counter.Total = SnmpHelper.GetResponseInt32(" .1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.1.3.2.0", _printerDevice);
            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.1.3.3.0", _printerDevice);
            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.1.3.10.0", _printerDevice);
            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.1.3.26.0", _printerDevice);
            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.1.3.27.0", _printerDevice);
            counter.Mono = counter.Total;

            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.3.1.3.2.0", _printerDevice);
            counter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.3.1.3.3.0", _printerDevice);
            counter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.3.1.3.10.0", _printerDevice);
            counter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.3.1.3.26.0", _printerDevice);
            if (counter.Color > 0)
                counter.Mono = counter.Total - counter.Color;


            AddCounter(_printerDevice, counter);

            // The per-size counters share one formula. Total comes from a per-size OID, and Mono
            // is the first reading plus twice the second plus the third. The last index before .0
            // (2 here, then 3, 1, 25, 26, 27) is the number GetCounterTypeFromOID maps to the same
            // counter type. Example: readings 200, 50 and 10 give Mono 200 + 100 + 10 = 310; with
            // Total 500 a color device gets Color 190.
            counter = new Business.Counters.Counter(Business.Counters.CounterType.BPages);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.2.0", _printerDevice);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.1.1.2.0", _printerDevice);
            counter.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.1.3.2.0", _printerDevice) * 2;
            counter.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.1.10.2.0", _printerDevice);
            // On a device that is not color, Color is never assigned, so it keeps whatever value
            // the new Counter was created with.
            if (_printerDevice.IsColor)
                counter.Color = counter.Total - counter.Mono;

            AddCounter(_printerDevice, counter);

            counter = new Business.Counters.Counter(Business.Counters.CounterType.A4Pages);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.3.0", _printerDevice);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.1.1.3.0", _printerDevice);
            counter.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.1.3.3.0", _printerDevice) * 2;
            counter.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.1.10.3.0", _printerDevice);
            if (_printerDevice.IsColor)
                counter.Color = counter.Total - counter.Mono;

            // A4Pages is the only size counter added conditionally: a Total of zero or less skips
            // AddCounter. The other sizes are added even when every reading is zero.
            if (counter.Total > 0)
            {
                AddCounter(_printerDevice, counter);
            }
            // Each block assigns a fresh Counter before filling it. Values from the previous size
            // never carry over, and a counter already passed to AddCounter is not touched again.
            counter = new Business.Counters.Counter(Business.Counters.CounterType.A3Pages);

            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.1.0", _printerDevice);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.1.1.1.0", _printerDevice);
            counter.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.1.3.1.0", _printerDevice) * 2;
            counter.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.1.10.1.0", _printerDevice);
            if (_printerDevice.IsColor)
                counter.Color = counter.Total - counter.Mono;

            AddCounter(_printerDevice, counter);


            counter = new Business.Counters.Counter(Business.Counters.CounterType.LegalPages);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.25.0", _printerDevice);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.1.1.25.0", _printerDevice);
            counter.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.1.3.25.0", _printerDevice) * 2;
            counter.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.1.10.25.0", _printerDevice);
            if (_printerDevice.IsColor)
                counter.Color = counter.Total - counter.Mono;

            AddCounter(_printerDevice, counter);

            counter = new Business.Counters.Counter(Business.Counters.CounterType.EnvelopePages);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.26.0", _printerDevice);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.1.1.26.0", _printerDevice);
            counter.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.1.3.26.0", _printerDevice) * 2;
            counter.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.1.10.26.0", _printerDevice);
            if (_printerDevice.IsColor)
                counter.Color = counter.Total - counter.Mono;

            AddCounter(_printerDevice, counter);

            counter = new Business.Counters.Counter(Business.Counters.CounterType.ExecutivePages);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.27.0", _printerDevice);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.1.1.27.0", _printerDevice);
            counter.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.1.3.27.0", _printerDevice) * 2;
            counter.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.1.10.27.0", _printerDevice);

            if (_printerDevice.IsColor)
                counter.Color = counter.Total - counter.Mono;

            AddCounter(_printerDevice, counter);
        }

        /// <summary>
        /// Builds the supply list in passes that must run in order. First it discovers supplies by
        /// description, then resolves colorants, then reads capacity, type, level and unit. It then
        /// converts units, guesses part numbers, applies known capacities, sets status, and finally
        /// fetches serials. Every pass after the first indexes SuppliesList by position j and
        /// queries SNMP row j + 1, so it relies on the list holding exactly the supplies the first
        /// pass added, in discovery order.
        /// </summary>
        public override void LoadSuppliesList()
        {
            // One trace helper per call, tagged with the device address; every trace line written
            // below goes through it.
            _trace = new TraceHelper("Monitoration", _printerDevice.AddressName);
            var i = 1;

            // Walks description rows 1, 2, 3 and on until a read throws or a description comes
            // back empty. Nothing else bounds the loop, so it ends only through one of the two
            // breaks. A row whose read throws is not added. Both branches apply the same three
            // character replacements, so plain-string and octet-string descriptions come out
            // alike.
            while (true)
            {
                var supply = new Supplies.Supply();
                try
                {
                    var SupplyDescriptionString = SnmpHelper.GetResponse(oIDDescriptionInitial + i.ToString(), _printerDevice);
                    // A plain string is used as returned, and an OctetString is first turned into
                    // text with hexToString. A response of any other type leaves Description as
                    // the new Supply had it, and the length check below then decides whether the
                    // loop ends.
                    if (SupplyDescriptionString is string)
                    {
                        supply.Description = SupplyDescriptionString.ToString();
                        supply.Description = supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                    }
                    else if (SupplyDescriptionString is Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.OctetString)
                    {
                        supply.Description = hexToString((Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.OctetString)SupplyDescriptionString);
                        supply.Description = supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                    }
                }
                catch
                {
                    break;
                }

                // An empty description marks the end of the table and is not added to the list.
                if (supply.Description.Length == 0) break;
                _trace.Write("Supply Description: " + supply.Description);
                AddSupply(_printerDevice, supply);
                i++;
            }

            // Obtém número da Cor
            var OIDSupplyIndex = ".1.3.6.1.2.1.43.11.1.1.3.1.";
            // Stores each supply's colorant index and builds its ClientControlID from the same
            // one-based row number. The ID string has no leading dot, unlike the OIDs queried in
            // this method.
            for (var j = 0; j < _printerDevice.SuppliesList.Count; j++)
            {
                var supply = _printerDevice.SuppliesList[j];
                supply.ColorantIndex = SnmpHelper.GetResponseInt32(OIDSupplyIndex + Convert.ToString(j + 1), _printerDevice);
                supply.ClientControlID = "1.3.6.1.2.1.43.11.1.1.6.1." + Convert.ToString(j + 1);
            }

            //Obter Cor do Suprimento
            var OIDRetrieveSupplyColor = ".1.3.6.1.2.1.43.12.1.1.4.1.";
            // Normalizes ColorantValue to black, cyan, magenta, yellow or NoApply. A zero index
            // means there is no colorant row to read, so the description is searched instead;
            // otherwise the colorant row's text is read and searched. The tests run in that order,
            // so text that mentions two colours takes the first match: a description with both
            // black and cyan becomes black. English, Spanish and Portuguese words are recognized.
            for (var j = 0; j < _printerDevice.SuppliesList.Count; j++)
            {
                var supply = _printerDevice.SuppliesList[j];

                if (supply.ColorantIndex == 0)
                {
                    if (supply.Description.ToLower().IndexOf("black") > -1 || supply.Description.ToLower().Contains("negro") || supply.Description.ToLower().Contains("preto"))
                        supply.ColorantValue = "black";
                    else if (supply.Description.ToLower().IndexOf("cyan") > -1 || supply.Description.ToLower().Contains("ciano"))
                        supply.ColorantValue = "cyan";
                    else if (supply.Description.ToLower().IndexOf("magenta") > -1)
                        supply.ColorantValue = "magenta";
                    else if (supply.Description.ToLower().IndexOf("yellow") > -1 || supply.Description.ToLower().Contains("amarillo") || supply.Description.ToLower().Contains("amarelo"))
                        supply.ColorantValue = "yellow";
                    else
                        supply.ColorantValue = "NoApply";
                }
                else
                {
                    // If reading the colorant row throws, the empty catch leaves ColorantValue as
                    // it was before this pass and goes on to the next supply.
                    try
                    {
                        supply.ColorantValue = SnmpHelper.GetResponse(OIDRetrieveSupplyColor + supply.ColorantIndex.ToString(), _printerDevice).ToString().Trim();

                        if (supply.ColorantValue.ToLower().IndexOf("black") > -1 || supply.ColorantValue.ToLower().Contains("negro") || supply.ColorantValue.ToLower().Contains("preto"))
                            supply.ColorantValue = "black";
                        else if (supply.ColorantValue.ToLower().IndexOf("cyan") > -1 || supply.ColorantValue.ToLower().Contains("ciano"))
                            supply.ColorantValue = "cyan";
                        else if (supply.ColorantValue.ToLower().IndexOf("magenta") > -1 || supply.ColorantValue.ToLower().Contains("magneta"))
                            supply.ColorantValue = "magenta";
                        else if (supply.ColorantValue.ToLower().IndexOf("yellow") > -1 || supply.ColorantValue.ToLower().Contains("amarillo") || supply.ColorantValue.ToLower().Contains("amarelo"))
                            supply.ColorantValue = "yellow";
                        else
                            supply.ColorantValue = "NoApply";
                    }
                    catch
                    { }
                }
            }

            // Reads the capacity, type, level and unit rows for each one-based index. Type is a
            // plain cast from the integer to SupplyType, so a number with no named enum member is
            // kept as that number rather than rejected.
            OIDSupplyIndex = ".1.3.6.1.2.1.43.11.1.1.8.1."; // Preenche o level nível maximo
            var OIDSupplyAmount = ".1.3.6.1.2.1.43.11.1.1.9.1.";
            var OIDTypeSupply = ".1.3.6.1.2.1.43.11.1.1.5.1.";
            var OIDUnit = ".1.3.6.1.2.1.43.11.1.1.7.1.";
            for (var j = 0; j < _printerDevice.SuppliesList.Count; j++)
            {
                var supply = _printerDevice.SuppliesList[j];
                supply.MaxCapacity = SnmpHelper.GetResponseInt32(OIDSupplyIndex + Convert.ToString(j + 1), _printerDevice);
                _trace.Write("Supply MaxCapacity: " + supply.MaxCapacity);
                supply.Type = (Supplies.SupplyType)SnmpHelper.GetResponseInt32(OIDTypeSupply + Convert.ToString(j + 1), _printerDevice);
                supply.Level = SnmpHelper.GetResponseInt32(OIDSupplyAmount + Convert.ToString(j + 1), _printerDevice);
                _trace.Write("Supply Level: " + supply.Level);
                supply.Unit = SnmpHelper.GetResponseInt32(OIDUnit + Convert.ToString(j + 1), _printerDevice);
            }

            // Unit conversion, part-number lookup and status run per supply in that order. The
            // part-number table below therefore overrides any capacity the unit conversion
            // produced.
            foreach (var supply in _printerDevice.SuppliesList)
            {
                // Both values are scaled by 2.5 and rounded by Convert.ToInt32, which rounds
                // halves to the even neighbour: 3 becomes 8 (7.5 rounds up), while 5 becomes 12
                // (12.5 rounds down). A result beyond the Int32 range throws OverflowException.
                // The empty catch swallows it, leaving that value unscaled.
                if (supply.Unit == 13) //Converte Picotliters para ml
                {
                    try
                    {
                        var maxCapacity = Convert.ToDouble(supply.MaxCapacity) * 2.5;
                        supply.MaxCapacity = Convert.ToInt32(maxCapacity);
                    }
                    catch { };
                    try
                    {
                        var level = Convert.ToDouble(supply.Level) * 2.5;
                        supply.Level = Convert.ToInt32(level);
                    }
                    catch { };
                }
                else if ((supply.Unit == 15) && (supply.MaxCapacity > 0))
                {
                    // For this unit, when capacity is positive, capacity is multiplied by 4 for
                    // black and by 7 for the three colours. The colours are matched in the
                    // description in this order. Level is then rescaled against the new capacity
                    // in integer arithmetic. Example: black with capacity 100 and level 40 gives
                    // capacity 400 and level 40 × 400 / 100 = 160. A description naming none of
                    // the colours leaves both values as read.
                    if (supply.Description.ToLower().IndexOf("black") > -1)
                    {
                        supply.MaxCapacity = supply.MaxCapacity * 4;
                        supply.Level = supply.Level * supply.MaxCapacity / 100;
                    }
                    else if (supply.Description.ToLower().IndexOf("cyan") > -1)
                    {
                        supply.MaxCapacity = supply.MaxCapacity * 7;
                        supply.Level = supply.Level * supply.MaxCapacity / 100;
                    }
                    else if (supply.Description.ToLower().IndexOf("yellow") > -1)
                    {
                        supply.MaxCapacity = supply.MaxCapacity * 7;
                        supply.Level = supply.Level * supply.MaxCapacity / 100;
                    }
                    else if (supply.Description.ToLower().IndexOf("magenta") > -1)
                    {
                        supply.MaxCapacity = supply.MaxCapacity * 7;
                        supply.Level = supply.Level * supply.MaxCapacity / 100;
                    }
                }
                else if (supply.Unit == 18) //Converte Footlength para Metro
                {
                    // Both values are divided by 2612.464 and rounded to the nearest integer. For
                    // example, 5000 gives about 1.91, stored as 2. Any value up to 1306 becomes 0,
                    // since it falls below half the divisor.
                    var maxCapacity = Convert.ToDouble(supply.MaxCapacity) / 2612.464;
                    supply.MaxCapacity = Convert.ToInt32(maxCapacity);
                    var level = Convert.ToDouble(supply.Level) / 2612.464;
                    supply.Level = Convert.ToInt32(level);
                }
                else if (supply.Unit == 19) //Horizontal Resolution Dots per Inch
                {
                    // Capacity is set to -2 as a marker for this unit. The status step below
                    // copies Level straight into StatusRemain for it instead of calling
                    // CalcStatusSupply.
                    supply.MaxCapacity = -2;
                }

                // Obter PartNumber na Descricao do Toner
                try
                {
                    // The candidate part number is the last space-separated word of the
                    // description. With no space at all, LastIndexOf returns -1, Substring throws,
                    // and the catch stores an empty part number. A description ending in a space
                    // yields an empty candidate that fails the test below.
                    var indiceInicialPartNumber = supply.Description.LastIndexOf(" ");
                    var tamanho = supply.Description.Length - indiceInicialPartNumber;
                    var PartNumberEstimado = supply.Description.Substring(indiceInicialPartNumber, tamanho).Trim();

                    _trace.Write("PartNumber : " + PartNumberEstimado);
                    // A candidate is kept only when it is exactly six characters long and matches
                    // two non-space characters, three digits and one more non-space character.
                    // AB123C passes; AB12C has too few digits. AB1234C contains the run B1234C, so
                    // IsMatch alone would accept it, and the length test is what rejects that
                    // seven-character word.
                    var reg = new System.Text.RegularExpressions.Regex(@"\S\S\d\d\d\S");
                    if (reg.IsMatch(PartNumberEstimado) && (PartNumberEstimado.Length == 6))
                    {
                        supply.PartNumber = PartNumberEstimado;
                        _trace.Write("Adicionou o PartNumber : " + PartNumberEstimado);
                    }

                    else
                    {
                        _trace.Write("Não adicionou o PartNumber : " + PartNumberEstimado);
                        supply.PartNumber = "";
                    }
                }
                catch
                {
                    supply.PartNumber = "";
                }

                // Known part numbers override MaxCapacity with a fixed figure. The comparison is
                // in lowercase, so letter case in the description does not matter. Only
                // MaxCapacity changes, and part numbers not listed keep the value read or
                // converted above.
                if (supply.PartNumber.Length > 0)
                {
                    switch (supply.PartNumber.ToLower())
                    {
                        case "c4127x":
                            supply.MaxCapacity = 10000;
                            break;
                        case "q1338a":
                            supply.MaxCapacity = 12000;
                            break;
                        case "c8061x":
                            supply.MaxCapacity = 10000;
                            break;
                        case "c8061a":
                            supply.MaxCapacity = 6000;
                            break;
                        case "c7115a":
                            supply.MaxCapacity = 2500;
                            break;
                        case "q2612a":
                            supply.MaxCapacity = 2000;
                            break;
                        case "c4092a":
                            supply.MaxCapacity = 2500;
                            break;
                        case "q2624a":
                            supply.MaxCapacity = 2500;
                            break;
                        case "q5949a":
                            supply.MaxCapacity = 2500;
                            break;
                        case "c7115x":
                            supply.MaxCapacity = 3500;
                            break;
                        case "q2613a":
                            supply.MaxCapacity = 2500;
                            break;
                        case "q2613x":
                            supply.MaxCapacity = 4000;
                            break;
                        case "q5949x":
                            supply.MaxCapacity = 6000;
                            break;
                        case "q7553a":
                            supply.MaxCapacity = 3000;
                            break;
                        case "q7553x":
                            supply.MaxCapacity = 7000;
                            break;
                        case "c4096a":
                            supply.MaxCapacity = 5000;
                            break;
                        case "q2610a":
                            supply.MaxCapacity = 6000;
                            break;
                        case "q6511a":
                            supply.MaxCapacity = 6000;
                            break;
                        case "q6511x":
                            supply.MaxCapacity = 12000;
                            break;
                        case "q7551a":
                            supply.MaxCapacity = 6500;
                            break;
                        case "q7551x":
                            supply.MaxCapacity = 13000;
                            break;
                        case "c3906a":
                            supply.MaxCapacity = 2500;
                            break;
                        case "ce255a":
                            supply.MaxCapacity = 6000;
                            break;
                        case "ce255x":
                            supply.MaxCapacity = 12000;
                            break;
                        case "cc530a":
                            supply.MaxCapacity = 3500;
                            break;
                        case "cc531a":
                            supply.MaxCapacity = 2800;
                            break;
                        case "cc532a":
                            supply.MaxCapacity = 2800;
                            break;
                        case "cc533a":
                            supply.MaxCapacity = 2800;
                            break;
                        case "ce505a":
                            supply.MaxCapacity = 2300;
                            break;
                        case "ce505x":    
                            supply.MaxCapacity = 6500;
                            break;
                    }
                }

                // The unit with the -2 capacity marker keeps its Level as the remaining status
                // directly. Every other unit gets its status from CalcStatusSupply, using the
                // values settled above.
                if (supply.Unit == 19)
                    supply.StatusRemain = supply.Level;
                else
                    supply.CalcStatusSupply();
            }

            // Obter Serial Number dos Itens de suprimento...
            for (var j = 0; j < _printerDevice.SuppliesList.Count; j++)
            {
                // Serial numbers come last, one SNMP read per supply using the same one-based row
                // number. A failed read stores an empty string instead of stopping the loop.
                _printerDevice.SuppliesList[j].SerialNumber = GetSerialNumberFromSupply(j + 1);
            }
        }

        /// <summary>
        /// Returns the text after the first occurrence of the uppercase vendor literal, dropping
        /// that literal and the one character that follows it. Example: a description with the
        /// literal at index 10 followed by " 12A" yields "12A". Without the literal, IndexOf gives
        /// -1, Substring throws, and String.Empty is returned; a null description also ends in the
        /// catch. Once Substring succeeds the Contains test always holds, since the slice starts
        /// with the literal.
        /// </summary>
        public static string GetPartNumberFromDescription(string supplyDescription)
        {

            try
            {
                var initindex = supplyDescription.IndexOf("HP");
                var tam = supplyDescription.Length - initindex;
                var PN = supplyDescription.Substring(initindex, tam);
                if (PN.Contains("HP"))
                    PN = PN.Remove(0, 3);
                return PN;
            }
            catch
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// Reads a supply's serial from an OID built from the one-based supplyID and drops the
        /// first two characters. If the rest contains crum- in any case, only the text after the
        /// first hyphen is kept: "xxCRUM-12345" gives "12345". By contrast, "xxA-CRUM-9" gives
        /// "CRUM-9", because the first hyphen comes earlier. A response shorter than two
        /// characters, or any failed read, returns an empty string.
        /// </summary>
        private string GetSerialNumberFromSupply(int supplyID)
        {
            try
            {
                var serialNumber = SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.10.1.1.3." + supplyID.ToString() + ".0", _printerDevice).ToString();
                serialNumber = serialNumber.Substring(2);
                if (serialNumber.ToLower().Contains("crum-"))
                {
                    serialNumber = serialNumber.Substring(serialNumber.IndexOf('-') + 1);
                    return serialNumber;
                }
                else return serialNumber;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns a serial from a model-specific reader when the lowercased model equals one of
        /// five labels, and otherwise from a chain of generic OIDs. The match is on exact text, so
        /// Model must already be final, as GetHPInstance leaves it, for a specific reader to be
        /// chosen. When nothing usable is found, the result is an empty string.
        /// </summary>
        public override string GetSerialNumber()
        {
            IHPSerialBehavior serialReader = null;
            switch (_printerDevice.Model.ToLower())
            {
                // Three of these labels share one reader type, the same class the factory builds
                // for one of them. Once a reader is chosen, its own GetSerialNumber supplies the
                // value and nothing below runs.
                case "business inkjet 2300": serialReader = new BusinessInkjet2300(_printerDevice); break;
                case "business inkjet 1200": serialReader = new BusinessInkjet1200(_printerDevice); break;
                case "laserjet 600": serialReader = new HPLaserjet600(_printerDevice); break;
                case "color laserjet cm4540 mfp": serialReader = new HPLaserjet600(_printerDevice); break;
                case "laserjet m4555": serialReader = new HPLaserjet600(_printerDevice); break;
            }

            if (serialReader != null)
                return serialReader.GetSerialNumber();


            // Alternativa para modelos que não tem serial no OID !!! 
            var serial = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.5.1.1.17.1", _printerDevice).ToString();
            // The generic value goes through ClearSerialNumber before it is tested. If only spaces
            // remain, a second OID is tried.
            serial = ClearSerialNumber(serial);

            if (serial.Replace(" ", string.Empty).Length == 0)
            {
                // The fallback response may be a plain string or an OctetString decoded with
                // hexToString. Any other type leaves serial at the blank value from the first
                // attempt. The first two characters are dropped only when the text is longer than
                // two, so a two-character response is kept intact.
                var Serial = SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.3.0", _printerDevice);
                if (Serial is string)
                    serial = Serial.ToString();
                else if (Serial is Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.OctetString)
                    serial = hexToString(Serial);
                if (serial.Length > 2) serial = serial.Substring(2);
            }

            // A serial made only of x or X characters, ignoring spaces around it, counts as a
            // placeholder and becomes empty; "XXXXXX" and " xx " both return "". This check covers
            // both the first and the fallback reading.
            if (serial.Trim().ToLower().Replace("x", string.Empty).Length == 0)
            {
                serial = "";
            }

            return serial;                        
        }

        /// <summary>
        /// Sets Model from OIDModel by cutting everything from the first "(" onward, dropping the
        /// character just before it, and removing every occurrence of the vendor literal with its
        /// trailing space. Example: "Vendor T100 (ABC)" has "(" at 12, becomes "Vendor T100 " and
        /// then "Vendor T100". With no "(", or with "(" at index 0, Remove gets -1 and throws, as
        /// it does when the read fails. The catch then runs LoadModel, so Model still gets a value.
        /// </summary>
        public void LoadModelNamePlotters()
        {
            // Versão para plotters (DesignJet T790)..
            try
            {
                var modelName = SnmpHelper.GetResponse(OIDModel, _printerDevice).ToString();
                var iParenteses = modelName.IndexOf("(");
                modelName = modelName.Remove(iParenteses, modelName.Length - iParenteses);
                modelName = modelName.Remove(modelName.Length - 1, 1); // removendo espaço;
                modelName = modelName.Replace("HP ", "");
                _printerDevice.Model = modelName;
            }
            catch
            {
                LoadModel();
            }
        }

        /// <summary>
        /// Sets Model to the bare model text. It reads OIDModel and falls back to other OIDs when
        /// that is nearly empty. It then strips the manufacturer prefix and cuts off trailing
        /// firmware or option text. LoadModelNamePlotters uses it as its fallback.
        /// </summary>
        public virtual void LoadModel()
        {

            _printerDevice.Model = SnmpHelper.GetResponse(OIDModel, _printerDevice).ToString();

            // A response of two characters or fewer, after trimming, is treated as missing. The
            // first fallback drops two leading characters only when it is longer than two. The
            // second fallback runs only when the first produced an empty string, so a one- or
            // two-character result is kept as it is.
            if (_printerDevice.Model.Trim().Length <= 2)
            {
                // [OID Alternativo. Ajustando OID para específico das impressoras HP]
                _printerDevice.Model = SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.2.0", _printerDevice).ToString();

                if (_printerDevice.Model.Length > 2)
                {
                    _printerDevice.Model = _printerDevice.Model.Substring(2);
                }

                if (string.IsNullOrEmpty(_printerDevice.Model))
                {
                    _printerDevice.Model = SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.1.1.18.0", _printerDevice).ToString();
                }
            }

            /* esperado para Modelo
             HP Color LaserJet CP6015; Embit 1.128 (ICC 110.353); EngCtrl 3.100; Kernel 0.44; EmbitRes 0.128+MinIVT; IvtModule 09.130.0; Engine QASG2345151;
             HP Laserjet P3005 - Multi Threaded Embosser 
             HP Color LaserJet M680 MFP; Embedded Jetdirect; CC36.28.001 EAI3 25-Feb-2015; NR
             HP DesignJet Z3200PS
             SHARP MX-4501N
            */

            var initindex = _printerDevice.Model.ToLower().IndexOf(_printerDevice.Manufacturer.ToLower());
            // initindex points just past the manufacturer name and one following space, matched
            // case-insensitively, or is 0 when the name is absent. Example: Manufacturer "Abc" and
            // Model "Abc Jet 45x; fw 2, rev 1" give 3, which the space moves to 4.
            if (initindex > -1)
            {
                initindex += _printerDevice.Manufacturer.Length;
                if (_printerDevice.Model.Substring(initindex, 1) == " ")
                    initindex++;
            }
            else
            {
                initindex = 0;
            }

            // When both a comma and a semicolon occur, Model is cut at whichever comes first. In
            // the example the semicolon is at 11 and the comma at 17, so Substring(4, 7) leaves
            // "Jet 45x". If only one of the two separators is present, this branch is skipped and
            // the digit scan below decides.
            var endindex = _printerDevice.Model.IndexOf(",");
            var enlindex2 = _printerDevice.Model.IndexOf(";");

            var final = 0;
            if (endindex > -1 && enlindex2 > -1)
            {
                if (endindex < enlindex2)
                    final = endindex;
                else
                    final = enlindex2;

                _printerDevice.Model = _printerDevice.Model.Substring(initindex, final - initindex);
                return;
            }

            // The digit scan starts at initindex. The first digit marks the model number, and
            // Model ends at the next space after it, or at the end of the text if there is none.
            // Any semicolon in the kept text is then removed. Example: "Abc Jet 45x; fw 2" finds
            // "4" at 8 and the next space at 12, keeps "Jet 45x;", and ends as "Jet 45x".
            for (int i = initindex; i < _printerDevice.Model.Length; i++)
            {
                if ("0123456789".IndexOf(_printerDevice.Model.Substring(i, 1)) > -1)
                {
                    final = _printerDevice.Model.IndexOf(" ", i);
                    if (final == -1)
                        _printerDevice.Model = _printerDevice.Model.Substring(initindex);
                    else
                        _printerDevice.Model = _printerDevice.Model.Substring(initindex, final - initindex);

                    if (_printerDevice.Model.Contains(";"))
                        _printerDevice.Model = _printerDevice.Model.Replace(";", string.Empty);

                    return;
                }
            }
            // With no digit after the prefix, everything after it is kept unchanged: "Abc Jet Pro"
            // becomes "Jet Pro".
            _printerDevice.Model = _printerDevice.Model.Substring(initindex);
        }



        /// <summary>
        /// Maps the last numeric index of a per-size OID to a counter type. It is protected so
        /// subclasses can turn such an index into a type. Indices 1, 2, 3, 25, 26 and 27 match the
        /// size counters LoadCountersList reads directly. Any index without a case, such as 0 or 5,
        /// gives OtherPages, so different unknown sizes share one type.
        /// </summary>
        protected static Business.Counters.CounterType GetCounterTypeFromOID(int lastIndexOID)
        {
            switch (lastIndexOID)
            {
                case 1: return Business.Counters.CounterType.A3Pages;
                case 2: return Business.Counters.CounterType.BPages;
                case 3: return Business.Counters.CounterType.A4Pages;
                case 10: return Business.Counters.CounterType.A4iPages;
                case 11: return Business.Counters.CounterType.BiPages;
                case 15: return Business.Counters.CounterType.LetterPages;
                case 17: return Business.Counters.CounterType.B5iPages;
                case 24: return Business.Counters.CounterType.TabloidPages;
                case 25: return Business.Counters.CounterType.LegalPages;
                case 26: return Business.Counters.CounterType.EnvelopePages;
                case 27: return Business.Counters.CounterType.ExecutivePages;
                case 34: return Business.Counters.CounterType.A4i2Pages;
                case 44: return Business.Counters.CounterType.Com10EnvelopePages;
                case 45: return Business.Counters.CounterType.B5EnvelopePages;
                case 46: return Business.Counters.CounterType.C5EnvelopePages;
                case 72: return Business.Counters.CounterType.OtherEnvelopePages;
                case 74: return Business.Counters.CounterType.OficioPages;
                case 75: return Business.Counters.CounterType.Oficio216Pages;
                case 78: return Business.Counters.CounterType.Folio216Pages;
                case 80: return Business.Counters.CounterType.Com9Pages;
                case 81: return Business.Counters.CounterType.Com10Pages;
                case 89: return Business.Counters.CounterType.Postcard148hagakiPages;
                case 90: return Business.Counters.CounterType.Postcard100hagakiPages;
                case 91: return Business.Counters.CounterType.MonarchPages;
                case 100: return Business.Counters.CounterType.B5jisPages;
                case 101: return Business.Counters.CounterType.A6Pages;
                case 118: return Business.Counters.CounterType.DLPages;
                case 122: return Business.Counters.CounterType.C6Pages;
                case 282: return Business.Counters.CounterType.CustomSizePages;

                default: return Business.Counters.CounterType.OtherPages;
            }
        }
    }
}
