/*
 * Picks the Xerox model handler for a printer and reads its counters, supplies, serial number,
 * firmware and capability flags over SNMP. GetXeroxInstance cleans up the model text the device
 * reports and maps it to a model subclass, falling back to XeroxDefaultModel; the subclasses
 * inherit the readers here and override what differs. Every reader works on the inherited
 * _printerDevice and writes into its counter and supply lists or its IsScan, IsFax, IsCopier and
 * IsColor flags. LoadCountersList depends on GetSubUnit to learn which device-table indices hold
 * the copy, scan and fax units. LoadSuppliesList walks the supply table first, then rewrites
 * descriptions, part numbers, capacities and status in a second pass.
 */
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers
{
    #region Usings
    using Host.Business;
    using Host.Business.Counters;
    using Host.Business.Supplies;
    using Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels;
    using JalvaTec.Core.Net.Protocols.SNMP;
    using System;
    using System.Collections.Generic;
    #endregion Usings

    #region Summary
    /// <summary>
    /// Xerox specifics.
    /// 
    /// To add a new model of Xerox printers, inherited from this class and
    /// override the necessary members.
    /// </summary>
    #endregion Summary
    public abstract class XeroxStatistics : Statistic
    {
        /// <summary>
        /// Retorna uma instância para de impressora de acordo com o seu modelo.
        /// </summary>
        /// <param name="printerDevice"></param>
        /// <returns></returns>
        internal static XeroxStatistics GetXeroxInstance(PrinterDevice printerDevice)
        {
            // LoadModelName runs first because every step below reads and may rewrite
            // printerDevice.Model.
            LoadModelName(ref printerDevice);

            // A model containing a comma anywhere loses only its last character, so "WorkCentre
            // Pro 55," becomes "WorkCentre Pro 55".
            if (printerDevice.Model.Contains(","))
                printerDevice.Model = printerDevice.Model.Substring(0, printerDevice.Model.Length - 1);
            // A bare "700" is replaced by the text read from a second OID. The switch below then
            // needs that text to match a case, such as "700/700i digital color press"; any other
            // text sends the device to the default handler.
            if (printerDevice.Model == "700")
                printerDevice.Model = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.5.1.1.16.1", printerDevice).ToString();
            // For "4112" the model is read again from another OID and cut down to its last
            // colon-separated piece with double quotes removed, e.g. a:b:"4112 EPS" becomes 4112
            // EPS, which the switch then matches case-insensitively.
            if (printerDevice.Model == "4112")
            {
                var model = SnmpHelper.GetResponse(".1.3.6.1.4.1.2699.1.2.1.2.1.1.3.1", printerDevice).ToString().Split(':');
                printerDevice.Model = model[model.Length - 1].Replace("\"", "");
            }

            // Every path through the switch, including default, assigns this variable, so the
            // method does not return null.
            XeroxStatistics instance = null;

            // Matching is exact on the lower-cased model, so extra spaces or extra words miss
            // every case and fall to the default handler. Stacked case labels send several model
            // names to one handler class.
            switch (printerDevice.Model.ToLower())
            {
                case "phaser 6180mfp-d":
                    instance = new XeroxPhaser6180MFP_D(printerDevice);
                    break;

                case "phaser 3200mfp":
                    instance = new XeroxPhaser3200MFP(printerDevice);
                    break;
                case "phaser 4510n":
                    instance = new XeroxPhaser4510N(printerDevice);
                    break;
                case "phaser 6300n":
                case "phaser 6300dn":
                    instance = new XeroxPhaser6300DN(printerDevice);
                    break;
                case "workcentre 7232":
                    instance = new XeroxWorkCentre7232(printerDevice);
                    break;
                case "workcentre 4150":
                    instance = new XeroxWorkCentre4150(printerDevice);
                    break;
                case "workcentre pro 238":
                    instance = new XeroxWorkCentrePro238(printerDevice);
                    break;
                case "workcentre pro 35":
                    instance = new XeroxWorkCentrePro35(printerDevice);
                    break;
                case "workcentre m20i":
                    instance = new XeroxWorkCentreM20i(printerDevice);
                    break;
                case "workcentre 24":
                    instance = new XeroxWorkCentre24(printerDevice);
                    break;
                case "workcentre 7132":
                    instance = new XeroxWorkCentre7132(printerDevice);
                    break;
                case "docucolor 1632":
                    instance = new XeroxDocuColor1632(printerDevice);
                    break;
                case "phaser 8860":
                    instance = new XeroxPhaser8860(printerDevice);
                    break;
                case "phaser 3250":
                    instance = new XeroxPhaser3250(printerDevice);
                    break;
                case "colorqube 9203":
                    instance = new XeroxColorQube_9203(printerDevice);
                    break;
                case "phaser 3300mfp":
                    instance = new XeroxPhaser3300MFP(printerDevice);
                    break;
                case "phaser 3635mfp":
                    instance = new XeroxPhaser3635MFP(printerDevice);
                    break;
                case "d125":
                    instance = new XeroxD125(printerDevice);
                    break;
                case "colorqube 8570dn":
                    instance = new XeroxColorqube8570dn(printerDevice);
                    break;
                // Both WorkCentre Pro 55 spellings share the WorkCentre 6400X handler.
                case "workcentre 6400x":
                case "workcentre pro 55,":
                case "workcentre pro 55":
                    instance = new XeroxWorkCentre6400X(printerDevice);
                    break;
                case "workcentre 7845":
                    instance = new XeroxWorkCentre7845(printerDevice);
                    break;
                case "phaser 7500dn":
                    instance = new XeroxPhaser7500DN(printerDevice);
                    break;
                case "phaser 5550dn":
                    instance = new XeroxPhaser5550DN(printerDevice);
                    break;
                case "workcentre 5230":
                    instance = new XeroxWorkCentre5230(printerDevice);
                    break;
                case "workcentre pro 123":
                    instance = new XeroxWorkCenterPro123(printerDevice);
                    break;
                case "phaser 6280dn":
                    instance = new XeroxPhaser6280dn(printerDevice);
                    break;
                case "workcentre 7435":
                    instance = new XeroxWorkCentre7435(printerDevice);
                    break;
                case "workcentre 7556":
                    instance = new XeroxWorkCentre7556(printerDevice);
                    break;
                case "workcentre 5755":
                    instance = new XeroxWorkCentre5755(printerDevice);
                    break;
                case "workcentre 5845":
                    instance = new XeroxWorkCentre5845(printerDevice);
                    break;
                case "workcentre 5875":
                    instance = new XeroxWorkCentre5875(printerDevice);
                    break;
                case "workcentre ec7856":
                    instance = new XeroxWorkCentreEC7856(printerDevice);
                    break;
                case "workcentre 7970":
                    instance = new XeroxWorkCentre7970(printerDevice);
                    break;
                case "phaser 8560dn":
                    instance = new XeroxPhaser8560DN(printerDevice);
                    break;
                case "workcentre 7835":
                    instance = new XeroxWorkCentre7835(printerDevice);
                    break;
                case "workcentre 7665":
                    instance = new XeroxWorkCentre7665(printerDevice);
                    break;
                case "phaser 8860mfp":
                    instance = new XeroxPhaser8860MFP(printerDevice);
                    break;
                case "colorqube 8870":
                    instance = new XeroxColorqube8870(printerDevice);
                    break;
                case "workcentre 3550":
                    instance = new XeroxWorkCentre3550(printerDevice);
                    break;
                case "workcentre 3655x":
                    instance = new XeroxWorkCentre3655X(printerDevice);
                    break;
                case "workcentre 6655":
                    instance = new XeroxWorkCentre6655(printerDevice);
                    break;
                case "workcentre 7535":
                    instance = new XeroxWorkCentre7535(printerDevice);
                    break;
                case "workcentre 7335":
                    instance = new XeroxWorkCentre7335(printerDevice);
                    break;
                // The 7120 and 7125 models share one handler, as do the 7525 and 7545 further
                // down.
                case "workcentre 7120":
                case "workcentre 7125":
                    instance = new XeroxWorkCentre7120(printerDevice);
                    break;
                case "workcentre 7225":
                    instance = new XeroxWorkCentre7225(printerDevice);
                    break;
                case "workcentre 4250":
                    instance = new XeroxWorkCentre4250(printerDevice);
                    break;
                case "workcentre 7855":
                    instance = new XeroxWorkCentre7855(printerDevice);
                    break;
                case "phaser 6360dn":
                    instance = new XeroxPhaser6360DN(printerDevice);
                    break;
                case "docucolor 252":
                    instance = new XeroxDocuColor252(printerDevice);
                    break;
                case "color c75":
                    instance = new XeroxColorC75(printerDevice);
                    break;
                case "phaser 6180mfp-n":
                    instance = new XeroxPhaser6180MFPN(printerDevice);
                    break;
                case "phaser 7800dn":
                    instance = new XeroxPhaser7800DN(printerDevice);
                    break;
                case "phaser 6500n":
                    instance = new XeroxPhaser6500N(printerDevice);
                    break;
                case "phaser 4600":
                    instance = new XeroxPhaser4600(printerDevice);
                    break;
                case "phaser 6700dn":
                    instance = new XeroxPhaser6700DN(printerDevice);
                    break;
                case "workcentre 7830":
                    instance = new XeroxWorkCentre7830(printerDevice);
                    break;
                case "workcentre 3655s":
                    instance = new XeroxWorkCentre3655s(printerDevice);
                    break;
                case "colorqube 9301":
                    instance = new XeroxColorQube9301(printerDevice);
                    break;
                case "workcentre 5855":
                    instance = new XeroxWorkCentre5855(printerDevice);
                    break;
                case "workcentre 3210":
                    instance = new XeroxWorkCentre3210(printerDevice);
                    break;
                case "workcentre 7220":
                    instance = new XeroxWorkCentre7220(printerDevice);
                    break;
                // A device that first reported "700" reaches this case only if the second OID read
                // above returned exactly this text, ignoring case.
                case "700/700i digital color press":
                    instance = new Xerox700DigitalColorPress(printerDevice);
                    break;
                case "d95":
                    instance = new XeroxD95(printerDevice);
                    break;
                case "workcentre m123":
                    instance = new XeroxWorkCentreM123(printerDevice);
                    break;
                case "workcentre 5945":
                    instance = new XeroxWorkCentre5945(printerDevice);
                    break;
                case "workcentre 5890":
                    instance = new XeroxWorkCentre5890(printerDevice);
                    break;
                case "color c70":
                    instance = new XeroxColorC70(printerDevice);
                    break;
                case "phaser 3260":
                    instance = new XeroxPhaser3260(printerDevice);
                    break;
                case "workcentre 5955":
                    instance = new XeroxWorkCentre5955(printerDevice);
                    break;
                case "phaser 3330":
                    instance = new XeroxPhaser3330(printerDevice);
                    break;
                case "versalink b400":
                    instance = new XeroxVersaLinkB400(printerDevice);
                    break;
                case "versalink c400":
                    instance = new XeroxVersaLinkC400(printerDevice);
                    break;
                case "workcentre 3335":
                    instance = new XeroxWorkCentre3335(printerDevice);
                    break;
                case "versalink c405":
                    instance = new XeroxVersaLinkC405(printerDevice);
                    break;
                case "phaser 6510":
                    instance = new XeroxPhaser6510(printerDevice);
                    break;
                case "workcentre 6515":
                    instance = new XeroxWorkCentre6515(printerDevice);
                    break;
                case "workcentre 6605dn":
                    instance = new XeroxWorkCentre6605dn(printerDevice);
                    break;
                case "workcentre 3345":
                    instance = new XeroxWorkCentre3345(printerDevice);
                    break;
                case "colorqube 8900x":
                    instance = new XeroxColorQube8900X(printerDevice);
                    break;
                case "color ex c60-c70":
                    instance = new XeroxColorEXC60C70(printerDevice);
                    break;
                case "colorqube 8880dn":
                    instance = new XeroxColorQube8880DN(printerDevice);
                    break;
                case "workcentre 7525":
                case "workcentre 7545":
                    instance = new XeroxWorkCentre7525(printerDevice);
                    break;
                // The raw "4112" and names produced by the re-read above, such as "4112 eps", land
                // here together with the 4127 spellings, all on one handler.
                case "4112":
                case "4112 eps":
                case "x4127":
                case "4127eps":
                case "4127":
                    instance = new Xerox4112Eps(printerDevice);
                    break;
                // Four AltaLink B names are spread over two handlers: B8045, B8065 and B8090 share
                // XeroxAltaLinkB8090, while B8075 and B8055 each have their own.
                case "altalink b8075":
                    instance = new XeroxAltaLinkB8075(printerDevice);
                    break;
                case "altalink b8045":
                case "altalink b8065":
                case "altalink b8090":
                    instance = new XeroxAltaLinkB8090(printerDevice);
                    break;
                case "altalink b8055":
                    instance = new XeroxAltaLinkB8055(printerDevice);
                    break;
                case "altalink c8030":
                case "altalink c8035":
                case "altalink c8045":
                    instance = new XeroxAltaLinkC8035(printerDevice);
                    break;
                case "altalink c8055":
                    instance = new XeroxAltaLinkC8055(printerDevice);
                    break;
                case "altalink c8070":
                    instance = new XeroxAltaLinkC8070(printerDevice); ;
                    break;
                case "versalink b405":
                case "versalink b405dn mfp":
                    instance = new XeroxVersalinkB405(printerDevice); ;
                    break;
                case "versalink b600":
                case "versalink b600dn":
                    instance = new XeroxVersalinkB600(printerDevice);
                    break;
                case "workcentre 7775":
                    instance = new XeroxWorkCenter7775(printerDevice);
                    break;
                case "workcentre 3225":
                    instance = new XeroxWorkCenter3225(printerDevice);
                    break;
                case "color 570":
                    instance = new XeroxColor570(printerDevice);
                    break;
                // Short names and full DocuPrint or DocuCentre names all go to
                // XeroxFujiDocuPrintCM405df, so "m455" and "docuprint m455 df" are treated the
                // same.
                case "sc2020":
                case "m455":
                case "cm415":
                case "c5005":
                case "p455":
                case "m465":
                case "cm405":
                case "docucentre sc2020":
                case "docuprint m455 df":
                case "docuprint cm415":
                case "docuprint cm415 ap":
                case "docuprint c5005":
                case "docuprint c5005d":
                case "docuprint p455d":
                case "docuprint m465":
                case "docuprint m465 ap":
                case "docuprint cm405 df":
                    instance = new XeroxFujiDocuPrintCM405df(printerDevice);
                    break;
                case "workcentre 3325":
                    instance = new XeroxWorkCenter3325(printerDevice);
                    break;
                case "versalink c600":
                    instance = new XeroxVersalinkC600(printerDevice);
                    break;
                case "versalink c7030":
                    instance = new XeroxVersaLinkC7030(printerDevice);
                    break;
                case "phaser 4620":
                    instance = new XeroxPhaser4620(printerDevice);
                    break;
                case "versalink b605":
                case "versalink b605s mfp":
                    instance = new XeroxVersaLinkB605(printerDevice);
                    break;
                case "phaser 4622":
                    instance = new XeroxPhaser4622(printerDevice);
                    break;
                case "color 560":
                    instance = new XeroxColor560(printerDevice);
                    break;
                case "colorqube 8580dn":
                    instance = new XeroxColorQube8580DN(printerDevice);
                    break;
                case "colorqube 9303":
                    instance = new XeroxColorQube9303(printerDevice);
                    break;
                case "b210":
                    instance = new XeroxB210(printerDevice);
                    break;
                case "versalink c7020":
                    instance = new XeroxVersaLinkC7020(printerDevice);
                    break;
                case "altalink c8155":
                    instance = new XeroxAltaLinkC8155(printerDevice);
                    break;
                case "altalink c8170":
                    instance = new XeroxAltaLinkC8170(printerDevice);
                    break;
                case "altalink c8135":
                    instance = new XeroxAltaLinkC8135(printerDevice);
                    break;
                case "versalink c505":
                    instance = new XeroxVersaLinkC505S(printerDevice);
                    break;
                case "altalink c8145":
                    instance = new XeroxAltaLink8145(printerDevice);
                    break;
                // Any model not listed, including an empty string, gets XeroxDefaultModel.
                default:
                    instance = new XeroxDefaultModel(printerDevice);
                    break;
            }

            return instance;
        }



        /// <summary>
        /// Gets the firmware version.
        /// </summary>
        /// <returns></returns>
        public override string GetFirmwareVersion()
        {
            // The firmware version is the raw text of one SNMP value, returned without trimming or
            // parsing.
            return SnmpHelper.GetResponse(".1.3.6.1.2.1.25.6.3.1.2.2", _printerDevice).ToString();
        }

        #region Loads

        #region LoadCountersList
        /// <summary>
        /// Loads the counters list.
        /// </summary>
        public override void LoadCountersList()
        {
            // VersaLink devices are handled entirely by XeroxVersaLinkEngine, and none of the
            // sub-unit or color-level logic below runs for them. The test is a case-insensitive
            // substring test, so any model name containing "versalink" takes this path.
            if (_printerDevice.Model.ToLower().Contains("versalink"))
            {
                var xeroxVersaLinkEngine = new XeroxVersaLinkEngine(_printerDevice);
                xeroxVersaLinkEngine.LoadCountersList();
            }
            else
            {
                string[] SubUnit = new string[6];
                string hwUnit = "1";
                string Copy = string.Empty;
                string Fax = string.Empty;
                string FaxInternet = string.Empty;
                string Scan = string.Empty;
                string FaxOther = string.Empty;
                string hrDesc = "1.3.6.1.2.1.25.3.2.1.3";
                // GetSubUnit walks the device description table from this OID and returns the
                // indices of the copy, fax, internet fax, scan and other fax units in positions 0
                // to 4. Those indices become the unit component of the counter OIDs below.
                SubUnit = GetSubUnit(hrDesc);

                try
                {
                    // hwUnit is the device index used for the engine-wide counters. It stays "1"
                    // for every model that reaches this branch.
                    hwUnit = "1";
                    // GetSubUnit returns "0" for any sub-unit it did not find. Fax and the rest
                    // then hold "0"; Copy and Scan treat "0" as not found.
                    if (SubUnit[0] != null && SubUnit[0].Length > 0 && SubUnit[0] != "0")
                        Copy = SubUnit[0];
                    // A fax slot that was not found still holds "0", which passes these checks, so
                    // the fax counters below are built with unit index 0 in its place.
                    if (SubUnit[1] != null && SubUnit[1].Length > 0)
                        Fax = SubUnit[1];
                    if (SubUnit[2] != null && SubUnit[2].Length > 0)
                        FaxInternet = SubUnit[2];
                    if (SubUnit[3] != null && SubUnit[3].Length > 0 && SubUnit[3] != "0")
                        Scan = SubUnit[3];
                    if (SubUnit[4] != null && SubUnit[4].Length > 0)
                        FaxOther = SubUnit[4];
                }
                catch { }

                // The first counter carries only the overall total from OIDGeneral, with Color and
                // Mono forced to 0.
                Counter counter = new Counter(CounterType.All);
                counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
                counter.Color = 0;
                counter.Mono = 0;
                AddCounter(_printerDevice, counter);

                //Printer Engine
                counter = new Counter(CounterType.NORMAL);
                // Counter OIDs are built from the base prefix, a unit index, ".20." and a counter
                // number; here unit 1 gives counter 7 for mono and counter 29 for color. Every
                // counter below sums its two parts rather than reading a total, e.g. mono 1200 and
                // color 300 give a Total of 1500.
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + hwUnit + ".20.7", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + hwUnit + ".20.29", _printerDevice);
                counter.Total = counter.Mono + counter.Color;
                AddCounter(_printerDevice, counter);

                // COPY
                if (Copy.Length > 0)
                {
                    // NORMAL_COPY is added only when a copy unit was found. Its OIDs use the copy
                    // unit index instead of hwUnit.
                    counter = new Counter(CounterType.NORMAL_COPY);
                    counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + Copy + ".20.3", _printerDevice);
                    counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + Copy + ".20.25", _printerDevice);
                    counter.Total = counter.Mono + counter.Color;
                    AddCounter(_printerDevice, counter);
                }

                // The Copy counter is added whether or not a copy unit exists. With one, counters
                // 5 and 27 of the copy unit are read first and the engine's counters 9 and 31 are
                // added on top, e.g. 400 + 100 mono gives 500. Without one, it holds only the
                // engine values.
                counter = new Counter(CounterType.Copy);
                if (Copy.Length > 0)
                {
                    counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + Copy + ".20.5", _printerDevice);
                    counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + Copy + ".20.27", _printerDevice);
                }
                counter.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + hwUnit + ".20.9", _printerDevice);
                counter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + hwUnit + ".20.31", _printerDevice);
                counter.Total = counter.Mono + counter.Color;
                AddCounter(_printerDevice, counter);

                // COPY_PRINT reads both parts from the engine unit: mono from counter 44 and color
                // from counter 43.
                counter = new Counter(CounterType.COPY_PRINT);
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + hwUnit + ".20.44", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + hwUnit + ".20.43", _printerDevice);
                counter.Total = counter.Mono + counter.Color;
                AddCounter(_printerDevice, counter);

                // PRINTER
                if (Copy.Length > 0)
                {
                    // NORMAL_PRINT, like NORMAL_COPY, needs a copy unit and reads counters 6 and
                    // 28 of that unit.
                    counter = new Counter(CounterType.NORMAL_PRINT);
                    counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + Copy + ".20.6", _printerDevice);
                    counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + Copy + ".20.28", _printerDevice);
                    counter.Total = counter.Mono + counter.Color;
                    AddCounter(_printerDevice, counter);
                }

                // The Printer counter is added in every case, from engine counters 10 and 32.
                counter = new Counter(CounterType.Printer);
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + hwUnit + ".20.10", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + hwUnit + ".20.32", _printerDevice);
                counter.Total = counter.Mono + counter.Color;
                AddCounter(_printerDevice, counter);

                // DIGITALIZATION SIMPLE SIDED
                if ((Fax.Length > 0) || (FaxInternet.Length > 0) || (FaxOther.Length > 0))
                {
                    // Only Total is set here. It sums counter 14 of the fax, internet fax and
                    // other fax units, counters 16, 17 and 19 of the fax unit, and counters 14 and
                    // 15 at the fixed index 104.
                    counter = new Counter(CounterType.DIGITALIZATION_SIMPLE_SIDED);
                    counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + Fax + ".20.14", _printerDevice);
                    counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + FaxInternet + ".20.14", _printerDevice);
                    counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + FaxOther + ".20.14", _printerDevice);
                    counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + Fax + ".20.16", _printerDevice);
                    counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + Fax + ".20.17", _printerDevice);
                    counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + Fax + ".20.19", _printerDevice);
                    counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.104.20.14", _printerDevice);
                    counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.104.20.15", _printerDevice);
                    AddCounter(_printerDevice, counter);
                }

                // DIGITALIZATION DOUBLE SIDED
                if (FaxInternet.Length > 0)
                {
                    // Counter 17 of the internet fax unit alone forms the double-sided fax
                    // digitalization counter.
                    counter = new Counter(CounterType.DIGITALIZATION_DOUBLE_SIDED_FAX);
                    counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + FaxInternet + ".20.17", _printerDevice);
                    AddCounter(_printerDevice, counter);
                }

                if ((Fax.Length > 0) || (FaxInternet.Length > 0))
                {
                    // Counter 13 is summed over the fax and internet fax units and the fixed
                    // indices 138, 139 and 104.
                    counter = new Counter(CounterType.DIGITALIZATION_DOUBLE_SIDED);
                    counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + Fax + ".20.13", _printerDevice);
                    counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + FaxInternet + ".20.13", _printerDevice);
                    counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.138.20.13", _printerDevice);
                    counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.139.20.13", _printerDevice);
                    counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.104.20.13", _printerDevice);
                    AddCounter(_printerDevice, counter);
                }

                // EMAIL
                if (Scan.Length > 0)
                {
                    // EMAIL needs a scan unit and sums counters 11, 12 and 21 of that unit.
                    // EMAIL_SHEETS reads counter 66 of the same unit.
                    counter = new Counter(CounterType.EMAIL);
                    counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + Scan + ".20.11", _printerDevice);
                    counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + Scan + ".20.12", _printerDevice);
                    counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + Scan + ".20.21", _printerDevice);
                    AddCounter(_printerDevice, counter);

                    counter = new Counter(CounterType.EMAIL_SHEETS);
                    counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6." + Scan + ".20.66", _printerDevice);
                    AddCounter(_printerDevice, counter);
                }

                // For a few models, a color-level counter list is appended after the standard
                // counters. It is kept only when it is non-empty and its first counter's Total is
                // above 0. Otherwise it is dropped and the counters added above stand alone.
                List<Counter> list = new List<Counter>();
                // The model checks run in this order and stop at the first match. They are
                // substring tests, so "phaser 8860" also covers "Phaser 8860MFP", and the
                // ColorQube 8900, 9201 and 9203 share one handler.
                if (_printerDevice.Model.ToLower().Contains("colorqube 8900") || _printerDevice.Model.ToLower().Contains("colorqube 9201") || _printerDevice.Model.ToLower().Contains("colorqube 9203"))
                {
                    list = GetColorLevelListCounters(ColorLevelType.colorqube8900Type);
                    if (list.Count > 0 && list[0].Total > 0)
                    {
                        _printerDevice.CountersList.AddRange(list);
                        return;
                    }
                }
                else if (_printerDevice.Model.ToLower().Contains("colorqube 8570dn"))
                {
                    list = GetColorLevelListCounters(ColorLevelType.colorqube8570Type);
                    if (list.Count > 0 && list[0].Total > 0)
                    {
                        _printerDevice.CountersList.AddRange(list);
                        return;
                    }
                }
                else if (_printerDevice.Model.ToLower().Contains("phaser 8860"))
                {
                    list = GetColorLevelListCounters(ColorLevelType.phaser8860Type);
                    if (list.Count > 0 && list[0].Total > 0)
                    {
                        _printerDevice.CountersList.AddRange(list);
                        return;
                    }
                }
                else if (_printerDevice.Model.ToLower().Contains("phaser 8560"))
                {
                    // The Phaser 8560 uses phaserNormalType, which GetColorLevelListCounters
                    // serves from its default branch.
                    list = GetColorLevelListCounters(ColorLevelType.phaserNormalType);
                    if (list.Count > 0 && list[0].Total > 0)
                    {
                        _printerDevice.CountersList.AddRange(list);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Builds a short-lived model handler for the inherited _printerDevice and returns that
        /// handler's color-level counters. Any ColorLevelType without its own case, including
        /// phaserNormalType, gets the XeroxPhaser8560DN handler.
        /// </summary>
        private List<Counter> GetColorLevelListCounters(ColorLevelType type)
        {
            IColorLevelBehavior xerox = null;

            switch (type)
            {
                case ColorLevelType.colorqube8570Type:
                    xerox = new XeroxColorqube8570dn(_printerDevice);
                    break;
                case ColorLevelType.colorqube8900Type:
                    xerox = new XeroxColorQube8900S(_printerDevice);
                    break;
                case ColorLevelType.phaser8860Type:
                    xerox = new XeroxPhaser8860(_printerDevice);
                    break;
                default:
                    xerox = new XeroxPhaser8560DN(_printerDevice);
                    break;
            }

            return xerox.GetColorLevelListCounters();
        }
        #endregion LoadCountersList

        #region LoadXeroxUnitID
        /// <summary>
        /// Walks the table under hrDesc with repeated GetNext calls and records each row's index
        /// and description text. It then sorts the descriptions into five slots: 0 copy, 1 fax, 2
        /// internet fax, 3 scan, 4 other fax. Slots with no match keep "0".
        /// </summary>
        private string[] GetSubUnit(string hrDesc)
        {
            string hrOLD = hrDesc;
            string hrStr = string.Empty;
            string[] SubUnit = new string[] { "0", "0", "0", "0", "0" };
            int hrIndex = 0;
            var Dic = new Dictionary<int, string>();
            do
            {
                try
                {
                    SnmpHelper.GetNextResponse(ref hrDesc, _printerDevice);
                    // The walk stops once the returned OID no longer contains the start OID minus
                    // its last component. For the start 1.3.6.1.2.1.25.3.2.1.3 that prefix is
                    // 1.3.6.1.2.1.25.3.2.1, so the walk can go on into neighbouring columns of the
                    // same table.
                    if (hrDesc.IndexOf(hrOLD.Substring(0, hrOLD.LastIndexOf("."))) == -1)
                        break;
                    // The row index is the last OID component. For ...25.3.2.1.3.101, the text up
                    // to the last dot is removed, leaving ".101", and dropping the dot gives 101.
                    // A non-numeric tail throws and ends the walk.
                    hrIndex = Convert.ToInt32(hrDesc.Replace(hrDesc.Substring(0, hrDesc.LastIndexOf(".")), "").Remove(0, 1));
                }
                catch
                {
                    break;
                }
                try
                {
                    // Index 0 skips the read, so hrStr keeps the previous row's text, and that
                    // text is stored under key 0.
                    if (hrIndex != 0)
                    {
                        // The OID is given exactly one leading dot before the read, whether or not
                        // GetNextResponse returned one.
                        hrDesc = (hrDesc[0] == '.') ? hrDesc.Remove(0, 1) : hrDesc;
                        hrStr = SnmpHelper.GetResponse("." + hrDesc, _printerDevice).ToString();
                    }
                }
                catch
                {
                    // A failed read sets hrDesc to null, which keeps this row out of the
                    // dictionary below.
                    hrDesc = null;
                }
                try
                {
                    // Dictionary.Add throws on an index it already holds, and that exception ends
                    // the walk. So the loop also stops when the walk comes back to an index it has
                    // seen, such as the first row of the next column.
                    if (hrDesc != null)
                        Dic.Add(hrIndex, hrStr);
                }
                catch
                { break; }
            }
            while (true);
            // The tests run in order for each description, so a text containing both "copy" and
            // "fax" counts as copy. When several rows fit one slot, the row enumerated last
            // overwrites the earlier ones.
            foreach (KeyValuePair<int, string> item in Dic)
            {
                if (item.Value.ToLower().IndexOf("copy") > -1)
                {
                    SubUnit[0] = item.Key.ToString();
                }
                else if (item.Value.ToLower().IndexOf("scann") > -1)
                {
                    SubUnit[3] = item.Key.ToString();
                }
                else if (item.Value.ToLower().IndexOf("fax") > -1 && item.Value.ToLower().IndexOf("internet") == -1)
                {
                    SubUnit[1] = item.Key.ToString();
                }
                else if ((item.Value.ToLower().IndexOf("fax") > -1 && item.Value.ToLower().IndexOf("internet") > -1))
                {
                    SubUnit[2] = item.Key.ToString();
                }
                else if ((item.Value.ToLower().IndexOf("fax") > -1))
                {
                    SubUnit[4] = item.Key.ToString();
                }
            }
            return SubUnit;
        }
        #endregion LoadXeroxUnitID

        #region State Actions

        #region GetColorantValue
        /// <summary>
        /// Gets the colorant value.
        /// </summary>
        /// <param name="lexColorValue">The lexColorValue.</param>
        /// <returns></returns>
        public string GetColorantValue(string lexColorValue)
        {
            // Maps a colorant name to a fixed English color by case-insensitive substring, and
            // also accepts Spanish and Portuguese words, e.g. "Amarelo" gives "Yellow". The tests
            // run top to bottom and the first hit wins. Text matching nothing gives "NoApply", and
            // a null argument throws.
            if (lexColorValue.ToLower().Contains("black") || lexColorValue.ToLower().Contains("negro") || lexColorValue.ToLower().Contains("preto"))
            {
                return "Black";
            }
            else if (lexColorValue.ToLower().Contains("cyan") || lexColorValue.ToLower().Contains("ciano"))
            {
                return "Cyan";
            }
            else if (lexColorValue.ToLower().Contains("magenta"))
            {
                return "Magenta";
            }
            else if (lexColorValue.ToLower().Contains("yellow") || lexColorValue.ToLower().Contains("amarillo") || lexColorValue.ToLower().Contains("amarelo"))
            {
                return "Yellow";
            }
            // This test is a plain if rather than an else-if. Every branch above returns, so the
            // order of checks is the same either way.
            if (lexColorValue.ToLower().Contains("white"))
            {
                return "White";
            }
            else if (lexColorValue.ToLower().Contains("red"))
            {
                return "Red";
            }
            else if (lexColorValue.ToLower().Contains("green"))
            {
                return "Green";
            }
            else if (lexColorValue.ToLower().Contains("blue"))
            {
                return "Blue";
            }
            
            return "NoApply";
        }

        #endregion GetColorantValue

        #region LoadSuppliesList
        /// <summary>
        /// Loads the supplies list.
        /// </summary>
        public override void LoadSuppliesList()
        {
            //InkLevel
            string prtAlertDescription = ".1.3.6.1.2.1.43.11.1.1.6.1";
            // The MaxCapacity, Level, Type and Unit prefixes end in "." and take the supply index
            // taken from the description walk, the Colorant prefix the supply's colorant index;
            // prtAlertDescription has no trailing '.' because GetNext replaces it.
            string prtMarkerSuppliesMaxCapacity = ".1.3.6.1.2.1.43.11.1.1.8.1.";
            string prtMarkerSuppliesLevel = ".1.3.6.1.2.1.43.11.1.1.9.1.";
            string prtMarkerSuppliesType = ".1.3.6.1.2.1.43.11.1.1.5.1.";
            string prtMarkerSuppliesSupplyUnit = ".1.3.6.1.2.1.43.11.1.1.7.1.";
            string strColorant = ".1.3.6.1.2.1.43.12.1.1.4.1.";

            // Walks the supply description column with GetNext and builds one Supply per row. The
            // loop ends when the returned OID leaves that column, when an SNMP call outside the
            // inner try throws, or when a description comes back empty.
            do
            {
                Supply supply = new Supply();
                try
                {
                    // GetNextResponse advances prtAlertDescription in place, so the next pass
                    // continues from this row.
                    supply.Description = SnmpHelper.GetNextResponse(ref prtAlertDescription, _printerDevice).ToString();
                    if(!prtAlertDescription.Contains("1.3.6.1.2.1.43.11.1.1.6.1"))
                    {
                        break;
                    }
                    if (supply.Description != null)
                    {
                        // Every "?" and "‡" in the description becomes "ç", and every "Æ" becomes
                        // "ã".
                        supply.Description = supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                        // The row index is the text after the last dot of the returned OID, e.g.
                        // ...43.11.1.1.6.1.3 gives 3. It is appended to each prefix above and also
                        // stored as ClientControlID.
                        int OIDIndex = Convert.ToInt32(prtAlertDescription.Substring(prtAlertDescription.LastIndexOf(".") + 1));
                        supply.ClientControlID = OIDIndex.ToString();
                        supply.Type = (SupplyType)SnmpHelper.GetResponseInt32((prtMarkerSuppliesType + OIDIndex.ToString()), _printerDevice);
                        // The colorant name is looked up by the colorant index read from the
                        // supply row, not by the supply index. GetColorantValue then maps that
                        // name to a color.
                        supply.ColorantIndex = SnmpHelper.GetResponseInt32((".1.3.6.1.2.1.43.11.1.1.3.1." + OIDIndex.ToString()), _printerDevice);
                        supply.ColorantValue = GetColorantValue(SnmpHelper.GetResponse((strColorant + supply.ColorantIndex.ToString()), _printerDevice).ToString());
                        supply.Level = SnmpHelper.GetResponseInt32((prtMarkerSuppliesLevel + OIDIndex.ToString()), _printerDevice);
                        supply.Unit = SnmpHelper.GetResponseInt32((prtMarkerSuppliesSupplyUnit + OIDIndex.ToString()), _printerDevice);
                        supply.MaxCapacity = SnmpHelper.GetResponseInt32((prtMarkerSuppliesMaxCapacity + OIDIndex.ToString()), _printerDevice);
                        // A unit of 19 sets the capacity to -2. Supplies with unit 19 never reach
                        // CalcStatusSupply in the second pass; their StatusRemain falls back to
                        // Level there instead.
                        if (supply.Unit == 19)
                        {
                            supply.MaxCapacity = -2;
                        }
                        try
                        {
                            // A negative level other than -3 is replaced by a value from a
                            // separate OID, and that value also becomes StatusRemain. A level of
                            // -3 is kept as it is.
                            if (supply.Level < 0 && supply.Level != -3)
                            {
                                supply.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.236.11.5.1.1.9.14.0", _printerDevice);
                                supply.StatusRemain = supply.Level;
                            }

                            // A level above 100 with no positive capacity is marked -3 in both
                            // Level and StatusRemain.
                            if (supply.Level > 100 && supply.MaxCapacity <= 0)
                            {
                                supply.Level = -3;
                                supply.StatusRemain = -3;
                            }

                            // When both are above 100, the level becomes a percentage, e.g. Level
                            // 4500 of MaxCapacity 9000 gives StatusRemain 50. MaxCapacity then
                            // becomes -2, so the second pass computes status again only if the
                            // part-number table sets a capacity.
                            if (supply.Level > 100 && supply.MaxCapacity > 100)
                            {
                                supply.StatusRemain = Convert.ToInt32(((double)supply.Level / (double)supply.MaxCapacity) * 100);
                                supply.MaxCapacity = -2;
                            }
                        }
                        catch { supply.Level = -999; }
                    }
                }
                catch { break; }

                // This check sits outside the try, after the supply was filled. An empty
                // description ends the walk without adding that supply.
                if (supply.Description.Length == 0)
                    break;

                AddSupply(_printerDevice, supply);
            }
            while (true);


            
            
            // The second pass parses each supply's description for a part number or serial number,
            // rewrites the description, applies known capacities by part number and settles
            // StatusRemain. The description branches are tried in order, and only the first match
            // runs.
            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                try
                {
                    // The branches that rebuild the description take the text before the first
                    // comma. Without a comma, IndexOf gives -1, Substring throws, and the catch
                    // below clears the part number.
                    if (supply.Description.ToLower().IndexOf("p/n") > -1)
                    {
                        int I = supply.Description.LastIndexOf(" ");
                        int L = supply.Description.Length;

                        if (supply.Description.IndexOf("(") == -1)
                        {
                            // Without "(", the part number is the last word: "Black Toner, P/N
                            // 106R01294" gives PartNumber 106R01294 and description "Black Toner
                            // (106R01294)".
                            L = supply.Description.Length - I;
                            string value = supply.Description.Substring(I, L).Trim();
                            supply.PartNumber = value;
                            supply.Description = supply.Description.Substring(0, supply.Description.IndexOf(",")) + " (" + supply.PartNumber + ")";
                        }
                        else
                        {
                            // A description mentioning "110 v" takes its part number from 14
                            // characters before the last space up to the last "(". The continue
                            // then skips the separator cleanup, capacity table and status steps
                            // below for this supply.
                            if (supply.Description.ToLower().IndexOf("110 v") > -1)
                            {
                                I -= 14;
                                L = supply.Description.LastIndexOf("(");
                                supply.PartNumber = supply.Description.Substring(I, L - I).Trim();
                                supply.Description = supply.Description.Substring(0, supply.Description.IndexOf(",")) + " (" + supply.PartNumber + ")";
                                continue;
                            }
                            else
                            {
                                // Otherwise the part number is the text between the last space and
                                // the first "(". If that "(" comes before the last space, the
                                // length is negative, Substring throws, and the catch clears the
                                // part number.
                                L = (supply.Description.IndexOf("(") - I);
                            }
                        }

                        // This block runs only while no part number has been set. After the no-"("
                        // path above, one has been set.
                        if (supply.PartNumber.Length == 0)
                        {
                            string value = supply.Description.Substring(I, L).Trim();
                            supply.PartNumber = value;
                            supply.Description = supply.Description.Substring(0, supply.Description.IndexOf(",")) + " (" + supply.PartNumber + ")";
                            // When the description contains "genuine xerox" and none of the listed
                            // part numbers, everything up to and including "genuine xerox" plus
                            // one following character is cut, e.g. "Genuine Xerox Cyan Toner (X)"
                            // becomes "Cyan Toner (X)".
                            if (supply.Description.ToLower().IndexOf("108r00723") == -1 &&
                                supply.Description.ToLower().IndexOf("108r00724") == -1 &&
                                supply.Description.ToLower().IndexOf("108r00725") == -1 &&
                                supply.Description.ToLower().IndexOf("108r00727") == -1 &&
                                supply.Description.ToLower().IndexOf("108r00676") == -1 &&
                                supply.Description.ToLower().IndexOf("109r00754") == -1 &&
                                supply.Description.ToLower().IndexOf("genuine xerox") > -1)
                            {
                                I = supply.Description.ToLower().IndexOf("genuine xerox") + "genuine xerox".Length + 1;
                                L = supply.Description.Length - I;
                                supply.Description = supply.Description.Substring(I, L).Trim();
                            }
                        }
                    }
                    else if (supply.Description.ToLower().IndexOf("sn") > -1)
                    {
                        // The "sn" test ignores case and matches anywhere, including inside words.
                        // The text after "sn" becomes SerialNumber, and the text before it, with
                        // semicolons turned to spaces, becomes the description: "Drum;SN1234"
                        // gives "1234" and "Drum ".
                        int I = supply.Description.ToLower().IndexOf("sn");
                        supply.SerialNumber = supply.Description.Substring(I + 2);
                        supply.Description = supply.Description.Substring(0, I);
                        supply.Description = supply.Description.Replace(";", " ");
                    }
                    else if (supply.Description.ToLower().IndexOf("s/n:crum") > -1)
                    {
                        // This skips the 8 characters of "s/n:crum" plus one more, so "Drum
                        // S/N:CRUM-ABC" gives SerialNumber "ABC" and description "Drum ".
                        int I = supply.Description.ToLower().IndexOf("s/n:crum");
                        supply.SerialNumber = supply.Description.Substring(I + 9);
                        supply.Description = supply.Description.Substring(0, I);
                    }
                    else if (supply.Description.ToLower().IndexOf("s/n") > -1)
                    {
                        // Here SerialNumber keeps the "S/N" marker itself, because Substring
                        // starts at the match.
                        int I = supply.Description.ToLower().IndexOf("s/n");
                        supply.SerialNumber = supply.Description.Substring(I);
                        supply.Description = supply.Description.Substring(0, I);
                    }

                    else if (supply.Description.ToLower().IndexOf(", pn") > -1)
                    {
                        // The ", pn" branch follows the "p/n" one with two differences. In its "("
                        // case the part number is set directly and the description is left
                        // unchanged, and no "genuine xerox" trimming follows.
                        int I = supply.Description.LastIndexOf(" ");
                        int L = supply.Description.Length;

                        if (supply.Description.IndexOf("(") == -1)
                        {
                            L = supply.Description.Length - I;
                            string value = supply.Description.Substring(I, L).Trim();
                            supply.PartNumber = value;
                            supply.Description = supply.Description.Substring(0, supply.Description.IndexOf(",")) + " (" + supply.PartNumber + ")";
                        }
                        else
                        {
                            if (supply.Description.ToLower().IndexOf("110 v") > -1)
                            {
                                I -= 14;
                                L = supply.Description.LastIndexOf("(");
                                supply.PartNumber = supply.Description.Substring(I, L - I).Trim();
                                supply.Description = supply.Description.Substring(0, supply.Description.IndexOf(",")) + " (" + supply.PartNumber + ")";
                                continue;
                            }
                            else
                            {
                                L = (supply.Description.IndexOf("(") - I);
                                supply.PartNumber = supply.Description.Substring(I, L).Trim();
                            }
                        }
                    }
                    else if (supply.Description.ToLower().IndexOf("reorder number") > -1 && supply.Description.ToLower().IndexOf("reorder numbers") == -1)
                    {
                        // The last word becomes the part number, and unlike the branches above no
                        // space goes before "(": "Black Toner, Reorder Number 106R01294" becomes
                        // "Black Toner(106R01294)".
                        supply.PartNumber = supply.Description.Substring(supply.Description.LastIndexOf(" ")).Trim();
                        supply.Description = supply.Description.Substring(0, supply.Description.IndexOf(",")) + "(" + supply.PartNumber + ")";
                    }
                    else if (supply.Description.ToLower().IndexOf("reorder numbers") > -1)
                    {
                        // For "(standard capacity)" the part number is the word between the last
                        // space and the last comma. Otherwise it is the text after the last comma.
                        if (supply.Description.ToLower().IndexOf("(standard capacity)") > -1)
                        {
                            supply.PartNumber = supply.Description.Substring(supply.Description.LastIndexOf(" "), supply.Description.LastIndexOf(",") - supply.Description.LastIndexOf(" ")).Trim().Replace(",", "");
                        }
                        else supply.PartNumber = supply.Description.Substring(supply.Description.LastIndexOf(",") + 1).Trim();

                        // As in the singular form, the rebuilt description has no space before
                        // "(".
                        supply.Description = supply.Description.Substring(0, supply.Description.IndexOf(",")) + "(" + supply.PartNumber + ")";
                    }
                }
                catch { supply.PartNumber = ""; };


                // Commas and semicolons are stripped from every part number, including ones set by
                // branches that did not trim them.
                supply.PartNumber = supply.PartNumber.Replace(",", "").Replace(";", "");

                if (supply.PartNumber.Length > 0)
                {
                    // The capacity table is skipped only for toner on a model named exactly
                    // "workcentre 6400x". Every other supply with a part number goes through it.
                    if (_printerDevice.Model.ToLower() != "workcentre 6400x" || supply.Type != SupplyType.Toner)
                    {
                        // Known part numbers get a fixed MaxCapacity, matched case-insensitively.
                        // An unlisted number keeps the capacity read from the device or set in the
                        // first pass, including -2.
                        switch (supply.PartNumber.ToLower())
                        {
                            case "108r00668":
                            case "108r00669":
                            case "108r00670":
                            case "108r00671":
                                supply.MaxCapacity = 3000;
                                break;
                            case "108r00672":
                                supply.MaxCapacity = 6000;
                                break;
                            case "108r00688":
                                supply.MaxCapacity = 1000;
                                break;
                            case "108r00723":
                            case "108r00724":
                            case "108r00725":
                            case "108r00727":
                                supply.MaxCapacity = 3400;
                                break;
                            case "113r00711":
                            case "108r00796":
                            case "108r00675":
                                supply.MaxCapacity = 10000;
                                break;
                            case "113r00712":
                                supply.MaxCapacity = 19000;
                                break;
                            case "108r00717":
                            case "108r00718":
                                supply.MaxCapacity = 200000;
                                break;
                            case "006r01275":
                                supply.MaxCapacity = 20000;
                                break;
                            case "106r01294":
                                supply.MaxCapacity = 35000;
                                break;
                            case "108r00746":
                            case "108r00747":
                            case "108r00748":
                            case "108r00749":
                            case "106r01317":
                            case "106r01318":
                            case "106r01319":
                                supply.MaxCapacity = 14000;
                                break;
                            case "113r00736":
                            case "108r00676":
                            case "108r00774":
                            case "108r00775":
                            case "108r00776":
                            case "108r00777":
                                supply.MaxCapacity = 30000;
                                break;
                            case "106r01218":
                            case "106r01219":
                            case "106r01220":
                            case "106r01316":
                                supply.MaxCapacity = 12000;
                                break;
                            case "106r01221":
                                supply.MaxCapacity = 18000;
                                break;
                            case "115r00055":
                            case "115r00056":
                                supply.MaxCapacity = 100000;
                                break;
                            case "115r00059":
                                supply.MaxCapacity = 150000;
                                break;
                            case "106r01368":
                                supply.MaxCapacity = 22000;
                                break;
                            case "108r00815":
                            case "108r00816":
                                supply.MaxCapacity = 120000;
                                break;
                            case "604k62200":
                            case "604k62210":
                                supply.MaxCapacity = 600000;
                                break;
                            default:
                                break;
                        }
                    }
                }
                else if (_printerDevice.Model.ToLower().Contains("workcentre 5020"))
                {
                    // Without a part number, a WorkCentre 5020 takes its capacity from the
                    // description: 12000 for toner and 22000 for drum, with toner tested first.
                    if (supply.Description.ToLower().Contains("toner"))
                        supply.MaxCapacity = 12000;
                    else if (supply.Description.ToLower().Contains("drum"))
                        supply.MaxCapacity = 22000;
                }

                // Status is settled in one of three ways. CalcStatusSupply runs when the unit is
                // not 19 and the capacity is positive. Level and StatusRemain become -3 when
                // capacity is 0, the level is above 100 and the unit is 7. Otherwise StatusRemain
                // falls back to Level when it is 0 or below, e.g. unit 19, Level 80 and
                // StatusRemain 0 give 80.
                if (supply.Unit != 19 && supply.MaxCapacity > 0)
                {
                    supply.CalcStatusSupply();
                }
                else if (supply.MaxCapacity == 0 && supply.Level > 100 && supply.Unit == 7)
                {
                    supply.StatusRemain = -3;
                    supply.Level = -3;
                }
                else  if(supply.StatusRemain <= 0)
                {
                    supply.StatusRemain = supply.Level;
                }
            }
        }
        #endregion LoadSuppliesList

        #region GetSerialNumber
        /// <summary>
        /// Gets the serial number.
        /// </summary>
        /// <returns></returns>
        public override string GetSerialNumber()
        {
            // When the serial text contains "rlu" in any case, every space is removed, so "RLU 123
            // 456" becomes "RLU123456". Other values are returned unchanged.
            string sn = SnmpHelper.GetResponse(".1.3.6.1.4.1.253.8.53.3.2.1.3.1",_printerDevice).ToString();
            if (sn.ToLower().IndexOf("rlu") > -1)
            {
                sn = sn.Replace(" ", "");
            }
            return sn;
        }

        #endregion GetSerialNumber

        #region GetIsScan
        /// <summary>
        /// Gets the is scan.
        /// </summary>
        /// <returns></returns>        
        public override void GetIsScan()
        {
            // Walks the description column from this OID and sets IsScan true at the first
            // description containing "scanner", ignoring case.
            string OID = "1.3.6.1.2.1.25.3.2.1.3";
            string SNMPResult = "";
            do
            {
                try
                {
                    SnmpHelper.GetNextResponse(ref OID, _printerDevice);
                    // Here the whole start OID is the prefix, so the walk stays inside this one
                    // column, unlike the walk in GetSubUnit.
                    if (OID.IndexOf("1.3.6.1.2.1.25.3.2.1.3") == -1)
                        break;
                }
                catch
                {
                    // When GetNextResponse throws, IsScan is set false but the loop still goes on
                    // to read the current OID. The while test ends the walk once a read returns
                    // empty text.
                    _printerDevice.IsScan = false;
                }

                try
                {
                    // A failed read ends the walk and leaves IsScan false.
                    SNMPResult = SnmpHelper.GetResponse("." + OID, _printerDevice).ToString();
                    if (SNMPResult.ToLower().IndexOf("scanner") > -1)
                    {
                        _printerDevice.IsScan = true;
                        return;
                    }
                }
                catch { break; }
            }
            while (SNMPResult.Length != 0);
            // This is reached when the column ends, or a read fails or returns empty text, without
            // any "scanner" match.
            _printerDevice.IsScan = false;
        }
        #endregion GetIsScan

        #region GetIsFax
        /// <summary>
        /// Gets the is fax.
        /// </summary>
        /// <returns></returns>
        public override void GetIsFax()
        {
            // This is the same walk as GetIsScan, matching "fax" anywhere, so an internet fax
            // description also sets IsFax.
            string OID = "1.3.6.1.2.1.25.3.2.1.3";
            string SNMPResult = "";
            do
            {
                try
                {
                    SnmpHelper.GetNextResponse(ref OID, _printerDevice);
                    if (OID.IndexOf("1.3.6.1.2.1.25.3.2.1.3") == -1)
                        break;
                }
                catch
                {
                    _printerDevice.IsFax = false;
                }

                try
                {

                    SNMPResult = SnmpHelper.GetResponse("." + OID, _printerDevice).ToString();
                    if (SNMPResult.ToLower().IndexOf("fax") > -1)
                    {
                        _printerDevice.IsFax = true;
                        return;
                    }
                }
                catch { break; }
            }
            while (SNMPResult.Length != 0);
            _printerDevice.IsFax = false;
        }
        #endregion GetIsFax

        #region GetIsCopier
        /// <summary>
        /// Gets the is copier.
        /// </summary>
        /// <returns></returns>
        public override void GetIsCopier()
        {
            // This is the same walk again, matching "copy" or "copier". "copier" does not contain
            // "copy", so both tests are needed.
            string OID = "1.3.6.1.2.1.25.3.2.1.3";
            string SNMPResult = "";
            do
            {
                try
                {
                    SnmpHelper.GetNextResponse(ref OID, _printerDevice);
                    if (OID.IndexOf("1.3.6.1.2.1.25.3.2.1.3") == -1)
                        break;
                }
                catch
                {
                    _printerDevice.IsCopier = false;
                }

                try
                {

                    // Unlike GetIsScan and GetIsFax, the OID is passed to GetResponse as
                    // GetNextResponse returned it, without adding a leading dot.
                    SNMPResult = SnmpHelper.GetResponse(OID, _printerDevice).ToString();
                    if (SNMPResult.ToLower().IndexOf("copy") > -1 || SNMPResult.ToLower().IndexOf("copier") > -1)
                    {
                        _printerDevice.IsCopier = true;
                        return;
                    }
                }
                catch { break; }
            }
            while (SNMPResult.Length != 0);
            _printerDevice.IsCopier = false;
        }
        #endregion GetIsCopier

        #region GetIsColor
        /// <summary>
        /// Gets the is color.
        /// </summary>
        /// <returns></returns>
        public override void GetIsColor()
        {
            // prtMarkerSuppliesMaxCapacity only holds the row index 1 that is appended to the OID
            // below.
            int prtMarkerSuppliesMaxCapacity = 1;
            try
            {
                // A value above 1 at this OID sets IsColor true, e.g. 4 means color. A value of 1
                // or 0, or a failed read, leaves IsColor false.
                if (SnmpHelper.GetResponseInt32((".1.3.6.1.2.1.43.10.2.1.6.1." + prtMarkerSuppliesMaxCapacity.ToString()), _printerDevice) > 1)
                {
                    _printerDevice.IsColor = true;
                    return;
                }
            }
            catch
            {
                _printerDevice.IsColor = false;
            }
            _printerDevice.IsColor = false;
        }
        #endregion GetIsColor
        #endregion State Actions

        #endregion Loads

        /// <summary>
        /// Object initialization.
        /// </summary>
        protected XeroxStatistics() { }

        /// <summary>
        /// Selects which model handler GetColorLevelListCounters builds. LoadCountersList passes
        /// one value for each model family it checks.
        /// </summary>
        protected enum ColorLevelType
        {
            colorqube8900Type = 1,
            colorqube8570Type = 2,
            phaser8860Type = 3,
            phaserNormalType = 4,
        }
    }
}
