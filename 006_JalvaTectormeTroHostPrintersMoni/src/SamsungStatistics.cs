/*
 * Collects device data for one printer family over SNMP. A static factory reads and normalizes the
 * model text, then picks a model-specific subclass, falling back to a default class for unlisted
 * models. The instance methods are called through the base Statistic type. They read firmware, MAC
 * address, serial number, color capability, page counters and supplies from the device held in the
 * inherited _printerDevice field. The model must be normalized before the factory switch, because
 * the switch matches exact lowercase strings. LoadCountersList sums rows of a vendor counter table
 * into per-category Counter objects, and LoadSuppliesList post-processes the supply list filled by
 * the base class, splitting serial and part numbers out of descriptions.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using HtmlAgilityPack;
using JalvaTec.Core.Net.Protocols.SNMP;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Tracer;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SamsungModels;
using System.Linq;
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers
{
    /// <summary>
    /// Printer class
    /// </summary>
    public abstract class SamsungStatistics : Statistic
    {
        #region Private

        private TraceHelper _trace;

        /// <summary>
        /// Gera o modelo da impressora, pois os três primeiros digitos traz se ela é color,fax, copiadora e scanner
        /// </summary>
        private static void ModelType(ref PrinterDevice pd)
        {
            // Takes the lowercased model, keeps the text before its first hyphen, and sets
            // capability flags from that prefix. Models without a hyphen, and prefixes with no
            // case, leave the flags untouched. For example, a model starting "CLX-" gives the
            // prefix "clx", which sets color, fax, copier and scan. Flags are only ever set to
            // true here, never cleared.
            var model = pd.Model.ToLower();

            //Verificar se no nome tem o traço(-), se tiver apaga a propria string a partir do traco
            if (model.Contains("-"))
            {
                // Remove(index) keeps only the characters before the first hyphen. The Contains
                // test above guarantees IndexOf is not -1, so Remove gets a valid index.
                model = model.Remove(model.IndexOf("-"));

                switch (model)
                {
                    case "clp":
                        pd.IsColor = true;
                        break;

                    // This prefix is recognized but sets no flag, so such devices keep whatever
                    // values the PrinterDevice flags already had.
                    case "ml":
                        break;

                    case "clx":
                        //define impressora colorida
                        pd.IsColor = true;
                        //Define ser fax,copiadora e scaneavel
                        pd.IsFax = true;
                        pd.IsCopier = true;
                        pd.IsScan = true;
                        break;

                    case "scx":
                        pd.IsFax = true;
                        pd.IsCopier = true;
                        pd.IsScan = true;
                        break;

                    default:
                        break;
                }
            }
        }

        #endregion Private

        #region Construtor

        #endregion Construtor

        #region Métodos

        /// <summary>
        /// Cria a instancia do objeto samsung
        /// </summary>
        internal static SamsungStatistics GetSamsungInstance(PrinterDevice printerDevice, bool IsUSB = false)
        {
            // Resolves the model text and returns the matching statistics object. The device's
            // Manufacturer must already be set, because the model cleanup on both paths uses it.
            // On the USB path the model comes from a vendor OID with only the word "Series"
            // removed, and ModelType is not called, so the capability flags are not set on this
            // path.
            if (IsUSB)
            {
                printerDevice.Model = SnmpHelper.GetResponse(".1.3.6.1.4.1.236.11.5.1.1.1.1.0", printerDevice).ToString();
                printerDevice.Model = printerDevice.Model.Replace("Series", "").Trim();
            }
            else
            {
                // Network devices derive the model from the general description string, then set
                // the color, fax, copier and scan flags from its prefix before the model is
                // matched below.
                LoadModelName(ref printerDevice);
                ModelType(ref printerDevice);
            }

            SamsungStatistics statistic = null;
            // Generic family names are re-read from the inherited OIDModel value with the
            // manufacturer text removed. That way the switch below sees the more specific text the
            // device reports there. If that text matches no case, the default model class is used.
            if (printerDevice.Model.ToLower().Equals("scx-483x"))
            {
                // String.Replace is case-sensitive, so the manufacturer text is only removed when
                // its case matches exactly what the device reports.
                printerDevice.Model = SnmpHelper.GetResponse(OIDModel, printerDevice).ToString().Replace(printerDevice.Manufacturer, "").Trim();
                printerDevice.Model = printerDevice.Model.Replace("Series", "").Trim();
            }
            if (printerDevice.Model.ToLower().Equals("ml-451x"))
            {
                printerDevice.Model = SnmpHelper.GetResponse(OIDModel, printerDevice).ToString().Replace(printerDevice.Manufacturer, "").Trim();
                printerDevice.Model = printerDevice.Model.Replace("Series", "").Trim();
            }
            // These two names are replaced by the raw value of another vendor OID, without
            // trimming or removing the manufacturer or "Series".
            if (printerDevice.Model.ToLower().Equals("m403x") || printerDevice.Model.ToLower().Equals("c48x"))
            {
                printerDevice.Model = SnmpHelper.GetResponse(".1.3.6.1.4.1.236.11.5.11.53.31.1.4.0", printerDevice).ToString();
            }
            // The switch compares the lowercased model, so every case label must be lowercase and
            // match the normalized text exactly, including the spaces in combined family names
            // such as "m332x 382x 402x".
            switch (printerDevice.Model.ToLower())
            {
                case "scx-6545":
                case "scx-6545nx":
                case "scx-6545x":
                case "scx-6555":
                case "scx-6x45":
                case "scx-6x45x":
                    statistic = new SamsungModels.SamsungSCX6545x(printerDevice);
                    break;

                case "clx-8385x":
                    statistic = new SamsungModels.SamsungCLX8385X(printerDevice);
                    break;

                case "clx-8385":
                    statistic = new SamsungModels.SamsungCLX8385(printerDevice);
                    break;

                case "clx-3300":
                    statistic = new SamsungModels.SamsungCLX3300(printerDevice);
                    break;

                case "scx-5835_5935":
                    statistic = new SamsungModels.SamsungSCX5835FN(printerDevice, "/sws/app/information/counters/counters.json");
                    break;

                case "scx-5835_5935x":
                    statistic = new SamsungModels.SamsungSCX5835_5935x(printerDevice);
                    break;

                case "clx-9350":
                case "scx-8030":
                    statistic = new SamsungJsonModelArray(printerDevice, SamsumgModelType.ColorMultifunctional);
                    break;

                case "clx-9251":
                    statistic = new SamsungModels.SamsungCLX9251(printerDevice);
                    break;

                case "scx-483x":
                    statistic = new SamsungModels.SamsungSCX483x(printerDevice);
                    break;

                case "ml-551x":
                    statistic = new SamsungModels.SamsungML551X(printerDevice);
                    break;

                case "ml-451x 501x":
                    statistic = new SamsungModels.SamsungML451x(printerDevice);
                    break;

                // Several cases choose a separate _SnmpUsb class when IsUSB is true, so the same
                // model text maps to different reading classes depending on how the device is
                // connected.
                case "clp-775":
                    if (IsUSB)
                    {
                        statistic = new DeviceStatistics.Manufacturers.SamsungModels.SamsungCLP755_SnmpUsb(printerDevice);
                    }
                    else
                    {
                        statistic = new DeviceStatistics.Manufacturers.SamsungModels.SamsungCLP755(printerDevice);
                    }
                    break;

                case "ml-371x":
                    statistic = new DeviceStatistics.Manufacturers.SamsungModels.SamsungML371X(printerDevice);
                    break;

                case "sl-m4070fr":
                    statistic = new DeviceStatistics.Manufacturers.SamsungModels.SamsungSLM4070FR(printerDevice);
                    break;

                case "sl-m3325nd":
                    statistic = new DeviceStatistics.Manufacturers.SamsungModels.SamsungSLM3325ND(printerDevice);
                    break;

                case "clx-6260":if (IsUSB)
                    {
                        statistic = new DeviceStatistics.Manufacturers.SamsungModels.SamsungCLX6260_SnmpUsb(printerDevice);
                    }
                    else
                    {
                        statistic = new DeviceStatistics.Manufacturers.SamsungModels.SamsungCLX6260(printerDevice);
                    }
                    break;

                case "x7400lx":
                    statistic = new DeviceStatistics.Manufacturers.SamsungModels.SamsungX7400LX(printerDevice);
                    break;

                case "x7500lx":
                    statistic = new DeviceStatistics.Manufacturers.SamsungModels.SamsungX7500LX(printerDevice);
                    break;

                case "m4580fx":
                    if (IsUSB)
                    {
                        statistic = new DeviceStatistics.Manufacturers.SamsungModels.SamsungM4580FX_SnmpUsb(printerDevice);
                    }
                    else
                    {
                        statistic = new DeviceStatistics.Manufacturers.SamsungModels.SamsungM4580FX(printerDevice);
                    }
                    break;

                case "c460":
                    statistic = new DeviceStatistics.Manufacturers.SamsungModels.SamsungC460(printerDevice);
                    break;

                case "m5370lx":
                case "clx-9250":
                case "scx-4x28":
                    statistic = new DeviceStatistics.Manufacturers.SamsungModels.SamsungDefaultEngine(printerDevice);
                    break;

                case "x4300lx":
                    statistic = new DeviceStatistics.Manufacturers.SamsungModels.Samsungx4300lx(printerDevice);
                    break;

                case "ml-375x":
                    statistic = new DeviceStatistics.Manufacturers.SamsungModels.SamsungML375x(printerDevice);
                    break;

                case "ml-2850":
                    statistic = new DeviceStatistics.Manufacturers.SamsungModels.SamsungML2850(printerDevice);
                    break;

                case "scx-5635":
                    statistic = new DeviceStatistics.Manufacturers.SamsungModels.SamsungSCX5635(printerDevice);
                    break;

                case "scx-8128":
                    statistic = new DeviceStatistics.Manufacturers.SamsungModels.SamsungSCX8128(printerDevice);
                    break;

                case "m4370lx":
                    statistic = new DeviceStatistics.Manufacturers.SamsungModels.SamsungM4370LX(printerDevice);
                    break;

                case "m4080fx":
                    if (IsUSB)
                    {
                        statistic = new DeviceStatistics.Manufacturers.SamsungModels.SamsungM4080FX_SnmpUsb(printerDevice);
                    }
                    else
                    {
                        statistic = new DeviceStatistics.Manufacturers.SamsungModels.SamsungM4080FX(printerDevice);
                    }
                    break;

                case "scx-6x55x":
                    statistic = new DeviceStatistics.Manufacturers.SamsungModels.SamsungSCX6x55X(printerDevice);
                    break;

                case "scx-483x 5x3x":
                    statistic = new DeviceStatistics.Manufacturers.SamsungModels.SamsungSCX483x5x3x(printerDevice);
                    break;

                case "scx-6x55":
                    statistic = new DeviceStatistics.Manufacturers.SamsungModels.SamsungSCX6x55(printerDevice);
                    break;

                case "x4220rx":
                    statistic = new DeviceStatistics.Manufacturers.SamsungModels.Samsungx4220rx(printerDevice);
                    break;

                case "m283x":
                    statistic = new DeviceStatistics.Manufacturers.SamsungModels.SamsungM283x(printerDevice);
                    break;

                case "k7500lx":
                    statistic = new DeviceStatistics.Manufacturers.SamsungModels.SamsungK7500LX(printerDevice);
                    break;

                case "sl-m4072fd":
                    statistic = new DeviceStatistics.Manufacturers.SamsungModels.SamsungSLM4072FD(printerDevice);
                    break;

                case "sl-m3820nd":
                    statistic = new DeviceStatistics.Manufacturers.SamsungModels.SamsungSLM3820ND(printerDevice);
                    break;

                case "c4062fx":
                    statistic = new DeviceStatistics.Manufacturers.SamsungModels.SamsungC4062FX(printerDevice);
                    break;

                case "k7400lx":
                    statistic = new DeviceStatistics.Manufacturers.SamsungModels.SamsungK7400LX(printerDevice);
                    break;

                case "m5360rx":
                    if (IsUSB)
                    {
                        statistic = new DeviceStatistics.Manufacturers.SamsungModels.SamsungM5360RX_SnmpUsb(printerDevice);
                    }
                    else
                    {
                        statistic = new DeviceStatistics.Manufacturers.SamsungModels.SamsungM5360RX(printerDevice);
                    }
                    break;

                case "k4250rx":
                    statistic = new DeviceStatistics.Manufacturers.SamsungModels.SamsungK4250RX(printerDevice);
                    break;

                case "c480w":
                    statistic = new DeviceStatistics.Manufacturers.SamsungModels.SamsungC480W(printerDevice);
                    break;

                case "scx-472x":
                    if (IsUSB)
                    {
                        statistic = new DeviceStatistics.Manufacturers.SamsungModels.SamsungSCX472_SnmpUsb(printerDevice);
                    }
                    else
                    {
                        statistic = new DeviceStatistics.Manufacturers.SamsungModels.SamsungSCX472x(printerDevice);
                    }
                    break;

                case "3060":
                case "c3060":
                case "c3060fr":
                    statistic = new SamsungModels.SamsungC3060FR(printerDevice);
                    break;

                case "sl-m4020nd":
                    statistic = new SamsungModels.SamsungSLM4020nd(printerDevice);
                    break;

                // These two families have only USB classes. On a network device statistic stays
                // null, and the method returns null to the caller.
                case "m332x 382x 402x":
                    if (IsUSB)
                    {
                        statistic = new SamsungModels.SamsungM332x382x402x_SnmpUsb(printerDevice);
                    }
                    break;

                case "m337x 387x 407x":
                    if (IsUSB)
                    {
                        statistic = new SamsungModels.SamsungM337x387x407x_SnmpUsb(printerDevice);
                    }
                    break;
                case "c4010nd":
                case "c401x":
                case "c401":
                    if (IsUSB)
                    {
                        statistic = new SamsungModels.SamsungC4010ND_SnmpUsb(printerDevice);
                    }
                    else
                    {
                        statistic = new SamsungModels.SamsungC4010ND(printerDevice);
                    }
                    break;

                case "m453x":
                case "m4530":
                case "m4530nd":
                    if (IsUSB)
                    {
                        statistic = new SamsungModels.SamsungM4530ND_SnmpUsb(printerDevice);
                    }
                    else
                    {
                        statistic = new SamsungModels.SamsungM4530ND(printerDevice);
                    }
                    break;

                case "x7600lx":
                    statistic = new DeviceStatistics.Manufacturers.SamsungModels.SamsungX7600LX(printerDevice);
                    break;

                // Unlisted models fall back to the default model class, so the method returns a
                // non-null object for every model text except the two USB-only cases above on a
                // network device.
                default:
                    statistic = new DeviceStatistics.Manufacturers.SamsungModels.SamsungDefaultModel(printerDevice);
                    break;
            }

            return statistic;
        }

        public override string GetFirmwareVersion()
        {
            // Reads a single vendor OID and returns the response's string form without parsing or
            // any fallback.
            return SnmpHelper.GetResponse(".1.3.6.1.4.1.236.11.5.11.53.31.1.7.0", _printerDevice).ToString();
        }

        /// <summary>
        /// This method loads the model of printer o snmp
        /// </summary>
        public static void LoadModelName(ref PrinterDevice printerDevice)
        {
            // Cuts the model out of the device's general description text. The cut starts right
            // after the manufacturer name plus one following space. It ends at the earlier of a
            // comma or semicolon when both are present; otherwise it ends at the first space after
            // the first digit. Example with Manufacturer "Vendor" and text "Vendor AB-100, Ver 1;
            // X": the start is 7, the comma at 13 comes before the semicolon, so the model is
            // "AB-100".
            printerDevice.Model = SnmpHelper.GetResponse(".1.3.6.1.2.1.1.1.0", printerDevice).ToString();

            int indxInicio, indxFim = 0;

            // The manufacturer search is case-insensitive because both sides are lowercased. When
            // the name is absent, the model is cut from the start of the string.
            indxInicio = printerDevice.Model.ToLower().IndexOf(printerDevice.Manufacturer.ToLower());

            if (indxInicio > -1)
            {
                indxInicio += printerDevice.Manufacturer.Length;

                // Skips one space after the manufacturer name so the model does not begin with it.
                // Only the two return paths that call Trim remove any further spaces.
                if (printerDevice.Model.Substring(indxInicio, 1) == " ")
                {
                    indxInicio += 1;
                }
            }
            else
            {
                indxInicio = 0;
            }

            int indxVirgula = printerDevice.Model.IndexOf(",");

            int indxDhsPonloy = printerDevice.Model.IndexOf(";");

            indxFim = 0;

            // The separator rule applies only when both a comma and a semicolon occur. With just
            // one of them, the digit scan in the else branch is used instead.
            if (indxVirgula > -1 && indxDhsPonloy > -1)
            {
                if (indxVirgula < indxDhsPonloy)
                {
                    indxFim = indxVirgula;
                }
                else
                {
                    indxFim = indxDhsPonloy;
                }

                printerDevice.Model = printerDevice.Model.Substring(indxInicio, (indxFim - indxInicio));

                // Removes the literal vendor word, with or without a trailing space, wherever it
                // remains in the cut text, then trims the result.
                printerDevice.Model = printerDevice.Model.Replace("Samsung ", "").Replace("Samsung", "").Trim();

                return;
            }
            else
            {
                // Scans from the start position for the first digit, then ends the model at the
                // next space after it. For "Vendor AB-100 Series" the first digit is at 10 and the
                // next space at 13, giving "AB-100". When no space follows the digit, everything
                // from the start is kept.
                for (int i = indxInicio; i < printerDevice.Model.Length; i++)
                {
                    if ("0123456789".IndexOf(printerDevice.Model.Substring(i, 1)) > -1)
                    {
                        indxFim = printerDevice.Model.IndexOf(" ", i);

                        if (indxFim == -1)
                        {
                            printerDevice.Model = printerDevice.Model.Substring(indxInicio);
                        }
                        else
                        {
                            printerDevice.Model = printerDevice.Model.Substring(indxInicio, (indxFim - indxInicio));
                        }

                        // Semicolons inside the cut text are dropped, because a space-based end
                        // can still include one, as in "AB-100;".
                        if (printerDevice.Model.Contains(";"))
                        {
                            printerDevice.Model = printerDevice.Model.Replace(";", string.Empty);
                        }

                        printerDevice.Model = printerDevice.Model.Replace("Samsung ", "").Replace("Samsung", "").Trim();

                        return;
                    }
                }

                // With no digit after the start position, everything from the start is kept. This
                // path skips the vendor-word removal and trimming done on the other paths.
                printerDevice.Model = printerDevice.Model.Substring(indxInicio);
            }
        }

        /// <summary>
        /// Traz o endereço MAC da interface de rede embarcada da impressora
        /// </summary>
        public override string GetMacAddress(PrinterDevice printerDevice)
        {
            // Checks interface entries 1 and 2 in each of up to ten rounds and returns the first
            // address that matches the six-pair hyphenated pattern. The SNMP reads use the
            // _printerDevice field, while the address check and the base fallback use the
            // printerDevice argument.
            for (int tentativa = 1; tentativa <= 10; tentativa++)
            {
                for (int indiceInterface = 1; indiceInterface <= 2; indiceInterface++)
                {
                    string descricaoInterface = SnmpHelper.GetResponse(".1.3.6.1.2.1.2.2.1.2." + indiceInterface.ToString(), _printerDevice).ToString().ToLower();

                    // The interface description is lowercased, so the text match is
                    // case-insensitive. Interfaces that don't match are skipped without reading
                    // their address. A device with other descriptions on both entries therefore
                    // runs all ten rounds and ends with the base result.
                    if (!descricaoInterface.Contains("embedded ethernet controller"))
                    {
                        continue;
                    }

                    string macAddress = string.Empty;
                    string macOriginal = string.Empty;

                    Regex regexIp = new Regex("\\b(?:\\d{1,3}\\.){3}\\d{1,3}\\b");
                    // When the resolved address is not in dotted IPv4 form, a DNS lookup runs. Its
                    // result is not stored, and because the call is outside the try block, any
                    // exception it throws reaches the caller.
                    if (!regexIp.IsMatch(printerDevice.IpAddressResolved))
                    {
                        Dns.GetHostEntry(printerDevice.IpAddressResolved);
                    }

                    // The pattern is not anchored, so a longer string that contains six
                    // hyphen-separated hex pairs also matches and is returned whole.
                    Regex regexMac = new Regex("([0-9a-fA-F][0-9a-fA-F]-){5}([0-9a-fA-F][0-9a-fA-F])", RegexOptions.IgnoreCase);

                    try
                    {
                        macOriginal = SnmpHelper.GetResponse(".1.3.6.1.2.1.2.2.1.6." + indiceInterface.ToString(), _printerDevice).ToString();
                        macAddress = macOriginal.Trim();

                        //MAC zerado ou preenchido com FF é descartado
                        if (macAddress.Replace("0", "").Replace("-", "").Replace(" ", "").Replace("f", "").Replace("F", "").Length == 0)
                        {
                            // Example: "00 00 00 00 00 00" and "ff-ff-ff-ff-ff-ff" leave nothing
                            // once zeros, F in either case, hyphens and spaces are removed. The
                            // value is cleared, so it cannot match the pattern below.
                            macAddress = "";
                        }

                        // Space-separated text such as "00 1A 2B 3C 4D 5E" becomes
                        // "00-1A-2B-3C-4D-5E", which matches the pattern. Leading spaces were
                        // already removed by Trim, so the index test only sees inner spaces.
                        if (macAddress.IndexOf(' ') > 0)
                        {
                            macAddress = macAddress.Replace(' ', '-');
                        }

                        if (regexMac.IsMatch(macAddress))
                        {
                            return macAddress;
                        }

                        // When the value is not hex text, the original untrimmed string is treated
                        // as raw bytes. ISO-8859-1 encodes each character as one byte, and
                        // BitConverter.ToString writes the bytes as uppercase pairs joined by
                        // hyphens, so six raw characters become a form like "00-1A-2B-3C-4D-5E".
                        if (!isHex(macAddress))
                        {
                            macAddress = BitConverter.ToString(Encoding.GetEncoding("iso-8859-1").GetBytes(macOriginal));

                            if (regexMac.IsMatch(macAddress))
                            {
                                return macAddress;
                            }
                        }
                    }
                    catch
                    {
                        // Any exception while reading or converting ends the search at once with
                        // the base implementation's result, without trying the other interface or
                        // the remaining rounds.
                        return base.GetMacAddress(printerDevice);
                    }
                }
            }

            return base.GetMacAddress(printerDevice);
        }

        /// <summary>
        /// Traz o numero de serie da impressora
        /// </summary>
        /// <returns>Serial</returns>
        public override string GetSerialNumber()
        {
            // The serial is read from a primary OID and, when that value is blank after trimming,
            // from a second OID. The result then goes through ClearSerialNumber, and an
            // eleven-zero serial is returned as an empty string.
            string serialnumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.5.1.1.17.1", _printerDevice).ToString();

            if (serialnumber.Trim().Length == 0)
            {
                serialnumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.5.1.1.17.1.1", _printerDevice).ToString();
            }

            serialnumber = ClearSerialNumber(serialnumber);

            if (serialnumber == "00000000000")
            {
                serialnumber = "";
            }

            return serialnumber;
        }

        /// <summary>
        /// Define se a impressor é colorida ou não.
        /// OID extraido do Frmware da impressora BR
        /// </summary>
        public override void GetIsColor()
        {
            // Decides color from the first entry of a device table. A numeric value other than "1"
            // means color; a value of exactly "1" leads to a check of entries 2 to 4. A
            // non-numeric value or a failed read gives false. The result overwrites
            // _printerDevice.IsColor, replacing any value ModelType set.
            bool isColor = false;

            string OIDnumber = ".1.3.6.1.2.1.43.10.2.1.6.1.";
            int index = 1;

            try
            {
                string value = SnmpHelper.GetResponse(OIDnumber + index.ToString(), _printerDevice).ToString();
                // The conversion result is discarded. The call only makes a non-numeric answer
                // throw into the outer catch, which sets false.
                System.Convert.ToInt32(value);

                // The comparison uses the original text, so a value such as "01" converts as
                // numeric but still counts as color.
                if (value != "1")
                {
                    isColor = true;
                }
                else // Verify in the multiple OIDs, to find a color OID
                {
                    try
                    {
                        // Trace: if entry 2 is empty, the loop breaks with index 2 and the result
                        // stays false. If entry 3 or 4 is empty, or none is, index ends at 3, 4 or
                        // 5, and the check below sets true, replacing the false set at the break.
                        for (index = 2; index <= 4; index++)
                        {
                            if (SnmpHelper.GetResponse(OIDnumber + index.ToString(), _printerDevice).ToString() == "")
                            {
                                isColor = false;
                                break;
                            }
                        }

                        if (index > 2)
                        {
                            isColor = true;
                        }
                    }
                    catch
                    {
                        isColor = false;
                    }
                }
            }
            catch
            {
                isColor = false;
            }

            _printerDevice.IsColor = isColor;
        }

        /// <summary>
        /// Left empty, like the fax and scan overrides below. On network devices these flags keep
        /// whatever ModelType set during instance creation; on USB devices this class does not set
        /// them at all.
        /// </summary>
        public override void GetIsCopier()
        {
        }

        public override void GetIsFax()
        {
        }

        public override void GetIsScan()
        {
        }

        /// <summary>
        /// Carrega a lista de contadores da impressora.
        /// </summary>
        public override void LoadCountersList()
        {
            //Totais
            Counter c = new Counter(CounterType.TotalPages);
            // The TotalPages counter is read directly from the inherited OIDGeneral value and is
            // independent of the row sums below. The method then scans rows 1 to 99 of five
            // parallel vendor tables that share one row index. Each row's value is added to
            // category counters chosen by its type, color and size codes, and each counter's Total
            // is computed only after the scan.
            c.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            AddCounter(_printerDevice, c);

            //Mapeamento do Status do Contador
            string oidTipo = ".1.3.6.1.4.1.236.11.5.11.53.11.2.1.2.1.";      //Array :: Tipo de contagem, impressão, leitura, sacanner, etc
            string oidSimplexDuplex = ".1.3.6.1.4.1.236.11.5.11.53.11.2.1.3.1.";      //Array :: Contadora de impressões Simplex e Duplex
            string oidCor = ".1.3.6.1.4.1.236.11.5.11.53.11.2.1.5.1.";      //Array :: Cor mono ou cor
            string oidTamanio = ".1.3.6.1.4.1.236.11.5.11.53.11.2.1.6.1.";      //Array :: Tamanho da impressão
            string oidValor = ".1.3.6.1.4.1.236.11.5.11.53.11.2.1.7.1.";      //Array :: Valor do contador

            Counter cntTotal = new Counter(CounterType.TotalImpressoes);
            Counter cntTotalDuplex = new Counter(CounterType.TotalDuplex);
            Counter cntCopiaTotal = new Counter(CounterType.TotalCopias);
            Counter cntFax = new Counter(CounterType.TotalFax);
            Counter cntScan = new Counter(CounterType.TotalScan);
            Counter cntFilmes = new Counter(CounterType.TotalFilmes);
            Counter cntEtiquetas = new Counter(CounterType.TotalEtiquetas);
            Counter cntOutros = new Counter(CounterType.TotalOutros);
            Counter cntOficio = new Counter(CounterType.TotalOficio);
            Counter cntTotaisOficio = new Counter(CounterType.TotalOficio_);

            // The do-while runs with index 1 through 99, so 99 rows are examined no matter how
            // many the device has. Each row costs four SNMP reads plus one more for each add, and
            // rows whose codes match no branch add nothing.
            int index = 1;
            do
            {
                int tpPrint = 0;
                int tpColor = 0;
                int tpTamanio = 0;
                int qtde = 0;
                //Type
                tpPrint = SnmpHelper.GetResponseInt32(oidTipo + index.ToString(), _printerDevice);

                //cor
                tpColor = SnmpHelper.GetResponseInt32(oidCor + index.ToString(), _printerDevice);

                //Tamanio
                tpTamanio = SnmpHelper.GetResponseInt32(oidTamanio + index.ToString(), _printerDevice);

                //Simplex(1 page ) or Duplex (2 pages)
                int iFace = SnmpHelper.GetResponseInt32(oidSimplexDuplex + index.ToString(), _printerDevice);

                // In every branch, size code 3 adds to the Mono field and size code 1 to the Color
                // field. Rows with other size codes are read but not summed. For types 1, 2, 5 and
                // 6, color code 2 also adds to the fax counter; for type 3, color code 3 does.
                // Types 11, 12 and 21 treat color codes 1 and 2 alike.
                switch (tpPrint)
                {
                    case 1: // COPY
                        if (tpColor == 1)
                        {
                            if (tpTamanio == 3) // MONO
                            {
                                qtde = SnmpHelper.GetResponseInt32(oidValor + index.ToString(), _printerDevice);
                                cntTotal.Mono = cntTotal.Mono + qtde;

                                // Face code 2 also adds the row's value to the duplex counter.
                                // Example: a row with type 1, color 1, size 3, face 2 and value
                                // 500 adds 500 to cntTotal.Mono and 500 to cntTotalDuplex.Mono.
                                // Types 5, 11, 12 and 21 never add to duplex.
                                if (iFace == 2)
                                {
                                    cntTotalDuplex.Mono = cntTotalDuplex.Mono + qtde;
                                }
                            }

                            if (tpTamanio == 1)
                            {
                                int iQtdColor = SnmpHelper.GetResponseInt32(oidValor + index.ToString(), _printerDevice);
                                cntTotal.Color = cntTotal.Color + iQtdColor;

                                if (iFace == 2)
                                {
                                    cntTotalDuplex.Color = cntTotalDuplex.Color + iQtdColor;
                                }
                            }
                        }
                        if (tpColor == 2)
                        {
                            if (tpTamanio == 3) // MONO
                            {
                                int iQtdMono = SnmpHelper.GetResponseInt32(oidValor + index.ToString(), _printerDevice);
                                cntFax.Mono = cntFax.Mono + iQtdMono;
                                cntTotal.Mono = cntTotal.Mono + iQtdMono;

                                if (iFace == 2)
                                {
                                    cntTotalDuplex.Mono = cntTotalDuplex.Mono + iQtdMono;
                                }
                            }
                            if (tpTamanio == 1)
                            {
                                int iQtdColor = SnmpHelper.GetResponseInt32(oidValor + index.ToString(), _printerDevice);
                                cntFax.Color = cntFax.Color + iQtdColor;
                                cntTotal.Color = cntTotal.Color + iQtdColor;

                                if (iFace == 2)
                                {
                                    cntTotalDuplex.Color = cntTotalDuplex.Color + iQtdColor;
                                }
                            }
                        }
                        break;

                    // Type 2 rows add to cntCopiaTotal (TotalCopias) rather than cntTotal, so
                    // cntTotal holds only the sums from type 1 rows.
                    case 2: //PRINT
                        if (tpColor == 1)
                        {
                            if (tpTamanio == 3) // MONO
                            {
                                int iQtdMono = SnmpHelper.GetResponseInt32(oidValor + index.ToString(), _printerDevice);
                                cntCopiaTotal.Mono = cntCopiaTotal.Mono + iQtdMono;

                                if (iFace == 2) //Totais Duplex
                                {
                                    cntTotalDuplex.Mono = cntTotalDuplex.Mono + iQtdMono;
                                }
                            }
                            if (tpTamanio == 1)
                            {
                                int iQtdColor = SnmpHelper.GetResponseInt32(oidValor + index.ToString(), _printerDevice);
                                cntCopiaTotal.Color = cntCopiaTotal.Color + iQtdColor;

                                if (iFace == 2)
                                {
                                    cntTotalDuplex.Color = cntTotalDuplex.Color + iQtdColor;
                                }
                            }
                        }
                        if (tpColor == 2)
                        {
                            if (tpTamanio == 3) // MONO
                            {
                                int iQtdMono = SnmpHelper.GetResponseInt32(oidValor + index.ToString(), _printerDevice);
                                cntFax.Mono = cntFax.Mono + iQtdMono;
                                cntCopiaTotal.Mono = cntCopiaTotal.Mono + iQtdMono;

                                if (iFace == 2)
                                {
                                    cntTotalDuplex.Mono = cntTotalDuplex.Mono + iQtdMono;
                                }
                            }
                            if (tpTamanio == 1)
                            {
                                int iQtdColor = SnmpHelper.GetResponseInt32(oidValor + index.ToString(), _printerDevice);
                                cntFax.Color = cntFax.Color + iQtdColor;
                                cntCopiaTotal.Color = cntCopiaTotal.Color + iQtdColor;

                                if (iFace == 2)
                                {
                                    cntTotalDuplex.Color = cntTotalDuplex.Color + iQtdColor;
                                }
                            }
                        }
                        break;

                    // Type 3 rows add to cntScan. Here the fax branch is color code 3, and rows
                    // with color code 2 add to no counter.
                    case 3: //FAX
                        if (tpColor == 1)
                        {
                            if (tpTamanio == 3) // MONO
                            {
                                int iQtdMono = SnmpHelper.GetResponseInt32(oidValor + index.ToString(), _printerDevice);
                                cntScan.Mono = cntScan.Mono + iQtdMono;

                                if (iFace == 2) //Totais Duplex
                                {
                                    cntTotalDuplex.Mono = cntTotalDuplex.Mono + iQtdMono;
                                }
                            }
                            if (tpTamanio == 1)
                            {
                                int iQtdColor = SnmpHelper.GetResponseInt32(oidValor + index.ToString(), _printerDevice);
                                cntScan.Color = cntScan.Color + iQtdColor;

                                if (iFace == 2) //Totais Duplex
                                {
                                    cntTotalDuplex.Color = cntTotalDuplex.Color + iQtdColor;
                                }
                            }
                        }

                        if (tpColor == 3)
                        {
                            if (tpTamanio == 3) // MONO
                            {
                                int iQtdMono = SnmpHelper.GetResponseInt32(oidValor + index.ToString(), _printerDevice);
                                cntFax.Mono = cntFax.Mono + iQtdMono;
                                cntScan.Mono = cntScan.Mono + iQtdMono;

                                if (iFace == 2) //Totais Duplex
                                {
                                    cntTotalDuplex.Mono = cntTotalDuplex.Mono + iQtdMono;
                                }
                            }
                            if (tpTamanio == 1)
                            {
                                int iQtdColor = SnmpHelper.GetResponseInt32(oidValor + index.ToString(), _printerDevice);
                                cntFax.Color = cntFax.Color + iQtdColor;
                                cntScan.Color = cntScan.Color + iQtdColor;

                                if (iFace == 2) //Totais Duplex
                                {
                                    cntTotalDuplex.Color = cntTotalDuplex.Color + iQtdColor;
                                }
                            }
                        }
                        break;

                    // Type 4 rows are read but add to no counter.
                    case 4: // SCAN
                        break;

                    case 5: // FILM
                        // Type 5 rows add to cntEtiquetas (TotalEtiquetas) and never to duplex.
                        // Each add issues its own SNMP read of the value, so the fax and label
                        // sums for one row come from two separate reads.
                        if (tpColor == 1)
                        {
                            if (tpTamanio == 3)
                            { // MONO
                                cntEtiquetas.Mono = cntEtiquetas.Mono + SnmpHelper.GetResponseInt32(oidValor + index.ToString(), _printerDevice);
                            }
                            if (tpTamanio == 1)
                            {
                                cntEtiquetas.Color = cntEtiquetas.Color + SnmpHelper.GetResponseInt32(oidValor + index.ToString(), _printerDevice);
                            }
                        }
                        if (tpColor == 2)
                        {
                            if (tpTamanio == 3)
                            { // MONO
                                cntFax.Mono = cntFax.Mono + SnmpHelper.GetResponseInt32(oidValor + index.ToString(), _printerDevice);
                                cntEtiquetas.Mono = cntEtiquetas.Mono + SnmpHelper.GetResponseInt32(oidValor + index.ToString(), _printerDevice);
                            }
                            if (tpTamanio == 1)
                            {
                                cntFax.Color = cntFax.Color + SnmpHelper.GetResponseInt32(oidValor + index.ToString(), _printerDevice);
                                cntEtiquetas.Color = cntEtiquetas.Color + SnmpHelper.GetResponseInt32(oidValor + index.ToString(), _printerDevice);
                            }
                        }
                        break;

                    // Type 6 rows add to cntFilmes (TotalFilmes), with the same duplex and fax
                    // handling as types 1 and 2.
                    case 6: //Labels - Não encontrado na impressora
                        if (tpColor == 1)
                        {
                            if (tpTamanio == 3)
                            { // MONO
                                int iQtdMono = SnmpHelper.GetResponseInt32(oidValor + index.ToString(), _printerDevice);
                                cntFilmes.Mono = cntFilmes.Mono + iQtdMono;

                                if (iFace == 2)
                                { //Totais Duplex
                                    cntTotalDuplex.Mono = cntTotalDuplex.Mono + iQtdMono;
                                }
                            }
                            if (tpTamanio == 1)
                            {
                                int iQtdColor = SnmpHelper.GetResponseInt32(oidValor + index.ToString(), _printerDevice);
                                cntFilmes.Color = cntFilmes.Color + iQtdColor;

                                if (iFace == 2)
                                { //Totais Duplex
                                    cntTotalDuplex.Color = cntTotalDuplex.Color + iQtdColor;
                                }
                            }
                        }
                        if (tpColor == 2)
                        {
                            if (tpTamanio == 3)
                            { // MONO
                                int iQtdMono = SnmpHelper.GetResponseInt32(oidValor + index.ToString(), _printerDevice);
                                cntFax.Mono = cntFax.Mono + iQtdMono;
                                cntFilmes.Mono = cntFilmes.Mono + iQtdMono;

                                if (iFace == 2)
                                { //Totais Duplex
                                    cntTotalDuplex.Mono = cntTotalDuplex.Mono + iQtdMono;
                                }
                            }

                            if (tpTamanio == 1)
                            {
                                int iQtdColor = SnmpHelper.GetResponseInt32(oidValor + index.ToString(), _printerDevice);
                                cntFax.Color = cntFax.Color + iQtdColor;
                                cntFilmes.Color = cntFilmes.Color + iQtdColor;

                                if (iFace == 2)
                                { //Totais Duplex
                                    cntTotalDuplex.Color = cntTotalDuplex.Color + iQtdColor;
                                }
                            }
                        }
                        break;

                    case 7: //Type page not supported
                        break;

                    case 8: // Banner page - Não encontrado na impressora
                        break;

                    case 9: //Digital certificate - Não encontrado na impressora
                        break;

                    case 10: //Job Acct page - Não encontrado na impressora
                        break;

                    // Type 11 rows add to cntOutros. Color codes 1 and 2 are handled identically,
                    // with no fax or duplex contribution.
                    case 11: // Report
                        if (tpColor == 1)
                        {
                            if (tpTamanio == 3) // MONO
                            {
                                int iQtdMono = SnmpHelper.GetResponseInt32(oidValor + index.ToString(), _printerDevice);
                                cntOutros.Mono = cntOutros.Mono + iQtdMono;
                            }
                            if (tpTamanio == 1)
                            {
                                int iQtdColor = SnmpHelper.GetResponseInt32(oidValor + index.ToString(), _printerDevice);
                                cntOutros.Color = cntOutros.Color + iQtdColor;
                            }
                        }
                        if (tpColor == 2)
                        {
                            if (tpTamanio == 3)
                            { // MONO
                                int iQtdMono = SnmpHelper.GetResponseInt32(oidValor + index.ToString(), _printerDevice);
                                cntOutros.Mono = cntOutros.Mono + iQtdMono;
                            }
                            if (tpTamanio == 1)
                            {
                                int iQtdColor = SnmpHelper.GetResponseInt32(oidValor + index.ToString(), _printerDevice);
                                cntOutros.Color = cntOutros.Color + iQtdColor;
                            }
                        }
                        break;

                    // Types 12 and 21 share cntOficio. As with type 11, color codes 1 and 2 add
                    // the same way.
                    case 12:
                    case 21: // EMAIL
                        if (tpColor == 1)
                        {
                            if (tpTamanio == 3)
                            { // MONO
                                int iQtdMono = SnmpHelper.GetResponseInt32(oidValor + index.ToString(), _printerDevice);
                                cntOficio.Mono = cntOficio.Mono + iQtdMono;
                            }
                            if (tpTamanio == 1)
                            {
                                int iQtdColor = SnmpHelper.GetResponseInt32(oidValor + index.ToString(), _printerDevice);
                                cntOficio.Color = cntOficio.Color + iQtdColor;
                            }
                        }
                        if (tpColor == 2)
                        {
                            if (tpTamanio == 3)
                            { // MONO
                                int iQtdMono = SnmpHelper.GetResponseInt32(oidValor + index.ToString(), _printerDevice);
                                cntOficio.Mono = cntOficio.Mono + iQtdMono;
                            }
                            if (tpTamanio == 1)
                            {
                                int iQtdColor = SnmpHelper.GetResponseInt32(oidValor + index.ToString(), _printerDevice);
                                cntOficio.Color = cntOficio.Color + iQtdColor;
                            }
                        }
                        break;

                    default:
                        break;
                }
                index += 1;
            }
            while (index < 100);

            // Totals are computed after the scan from the accumulated parts. cntTotaisOficio is
            // never touched in the loop, so its Total is just the sum of its initial Mono and
            // Color values.
            cntTotal.Total = cntTotal.Mono + cntTotal.Color;
            cntTotalDuplex.Total = cntTotalDuplex.Mono + cntTotalDuplex.Color;
            cntCopiaTotal.Total = cntCopiaTotal.Mono + cntCopiaTotal.Color;
            cntFax.Total = cntFax.Mono + cntFax.Color;
            cntScan.Total = cntScan.Mono + cntScan.Color;
            cntTotaisOficio.Total = cntTotaisOficio.Mono + cntTotaisOficio.Color;
            cntOficio.Total = cntOficio.Mono + cntOficio.Color;
            cntFilmes.Total = cntFilmes.Mono + cntFilmes.Color;
            cntEtiquetas.Total = cntEtiquetas.Mono + cntEtiquetas.Color;
            cntOutros.Total = cntOutros.Mono + cntOutros.Color;

            // The counters reach AddCounter in this fixed order, after the TotalPages counter
            // added at the top of the method.
            AddCounter(_printerDevice, cntTotal);
            AddCounter(_printerDevice, cntCopiaTotal);
            AddCounter(_printerDevice, cntScan);
            AddCounter(_printerDevice, cntFilmes);
            AddCounter(_printerDevice, cntFax);
            AddCounter(_printerDevice, cntTotalDuplex);
            AddCounter(_printerDevice, cntEtiquetas);
            AddCounter(_printerDevice, cntOutros);
            AddCounter(_printerDevice, cntOficio);
            AddCounter(_printerDevice, cntTotaisOficio);
        }

        public override void LoadSuppliesList()
        {
            // base.LoadSuppliesList fills _printerDevice.SuppliesList first. The loop then adjusts
            // each entry in place: capacity for one model family, the OPC level, serial and part
            // numbers split from the description, and capacity from known part numbers.
            base.LoadSuppliesList();
            foreach (Supply asupply in _printerDevice.SuppliesList)
            {
                //Exceção para scx-5x30
                if ((asupply.Unit == SupplyUnit.TonnerUnit) && _printerDevice.Model.ToLower().Contains("scx-5x30"))
                {
                    // Toner units on models whose text contains "scx-5x30" get a fixed capacity of
                    // 8000. The part-number table below can still overwrite it when a part number
                    // matches.
                    asupply.MaxCapacity = 8000;
                }

                if (asupply.Unit == SupplyUnit.OPC)
                {
                    try
                    {
                        // The OPC level is derived from capacity, not read from the device: a
                        // MaxCapacity of 100 gives 309 after rounding to whole units. If the
                        // conversion throws, for example on overflow, the existing level is
                        // tripled instead.
                        double x = (System.Convert.ToDouble(asupply.MaxCapacity) * 3.09);
                        asupply.Level = System.Convert.ToInt32(System.Math.Round(System.Convert.ToDecimal(x), 0));
                    }
                    catch
                    {
                        asupply.Level = asupply.Level * 3;
                    }
                }

                //tratando S/N do toner
                try
                {
                    // Descriptions containing "s/n:crum" are split in place. Example: "Toner
                    // P/N:AB-123 S/N:CRUM-XYZ" gives serial "XYZ" and description "Toner
                    // P/N:AB-123 ". The colon split then gives part number "AB-123" and
                    // description "Toner P/N", which the P/N cut reduces to "Toner".
                    if (asupply.Description.ToLower().IndexOf("s/n:crum") > -1)
                    {
                        //********************************************************************
                        //carregando o S/N
                        //********************************************************************
                        int snpos = asupply.Description.ToLower().IndexOf("s/n:crum");
                        // The serial starts nine characters after the marker start: the
                        // eight-character marker plus one more character. If the marker ends the
                        // text, that offset is past the end, Substring throws, and the outer catch
                        // clears SerialNumber, leaving the description unsplit.
                        asupply.SerialNumber = asupply.Description.Substring(snpos + 9);

                        //********************************************************************
                        //apagando o S/N da string da descrição
                        //********************************************************************
                        asupply.Description = asupply.Description.Substring(0, snpos);

                        //********************************************************************
                        //carregando o P/N
                        //********************************************************************
                        try
                        {
                            // The part number is everything after the first colon. With no colon,
                            // IndexOf gives -1, so the whole text becomes the part number; the
                            // next line's Substring(0, -1) then throws, and the catch resets
                            // PartNumber to empty while the description stays as cut above.
                            asupply.PartNumber = asupply.Description.Substring(asupply.Description.ToLower().IndexOf(":") + 1).Trim();
                            asupply.Description = asupply.Description.Substring(0, asupply.Description.ToLower().IndexOf(":")).Trim();
                            //********************************************************************
                            //sem o P/N , traz a posição da palavra P/N e apaga
                            //********************************************************************
                            if ((asupply.Description.ToLower().Contains("p/n")))
                            {
                                asupply.Description = asupply.Description.Substring(0, asupply.Description.ToLower().IndexOf("p/n")).Trim();
                            }
                        }
                        catch
                        {
                            asupply.PartNumber = "";
                        }
                    }

                    // Same split for the marker variant with a space before the colon. The serial
                    // offset is 10 because this marker is one character longer.
                    if (asupply.Description.ToLower().IndexOf("s/n :crum") > -1)
                    {
                        int snpos = asupply.Description.ToLower().IndexOf("s/n :crum");
                        asupply.SerialNumber = asupply.Description.Substring(snpos + 10);
                        asupply.Description = asupply.Description.Substring(0, snpos);

                        //carregando o Part number e ajustando a descrição
                        try
                        {
                            asupply.PartNumber = asupply.Description.Substring(asupply.Description.ToLower().IndexOf(":") + 1).Trim();
                            asupply.Description = asupply.Description.Substring(0, asupply.Description.ToLower().IndexOf(":")).Trim();
                            //********************************************************************
                            //sem o P/N , traz a posição da palavra P/N e apaga
                            //********************************************************************
                            if ((asupply.Description.ToLower().Contains("p/n")))
                            {
                                asupply.Description = asupply.Description.Substring(0, asupply.Description.ToLower().IndexOf("p/n")).Trim();
                            }
                        }
                        catch
                        {
                            asupply.PartNumber = "";
                        }
                    }

                    // A serial given as "none" is stored as empty, and the description is cut at
                    // the "s/n" marker.
                    if (asupply.Description.ToLower().IndexOf("s/n:none") > -1)
                    {
                        int snpos = asupply.Description.ToLower().IndexOf("s/n");
                        asupply.SerialNumber = "";
                        asupply.Description = asupply.Description.Substring(0, snpos);
                    }

                    //trata para outras impressoras samsung o s/n
                    if (asupply.Description.ToLower().IndexOf("s/n") > -1)
                    {
                        // Treats any remaining "s/n" as a serial marker with a four-character
                        // prefix. The blocks above have already cut their markers out of the
                        // description, so this applies to other forms. Example: "Drum S/N:123"
                        // gives serial "123" and description "Drum ".
                        int snpos = asupply.Description.ToLower().IndexOf("s/n");

                        asupply.SerialNumber = asupply.Description.Substring((snpos + ("S/N:".Length)));

                        asupply.Description = asupply.Description.Substring(0, snpos);
                    }

                    //carregando a capacidade do toner
                    if (asupply.PartNumber.Length > 0 && asupply.PartNumber != "00000000000")
                    {
                        // Capacity is looked up by part number only when the part number is
                        // non-empty and not eleven zeros; otherwise the part number is cleared.
                        // Part numbers missing from the table keep the capacity set earlier,
                        // including the 8000 override.
                        switch (asupply.PartNumber.ToLower())
                        {
                            case "clp-c660":
                                asupply.MaxCapacity = 5000;
                                break;

                            case "clp-m660":
                                asupply.MaxCapacity = 5000;
                                break;

                            case "clp-y660":
                                asupply.MaxCapacity = 5000;
                                break;

                            case "clp-k660":
                                asupply.MaxCapacity = 5500;
                                break;

                            case "clp-t660":
                                asupply.MaxCapacity = 35000;
                                break;

                            case "scx-4720":
                                asupply.MaxCapacity = 5000;
                                break;

                            default:
                                break;
                        }
                    }
                    else
                    {
                        asupply.PartNumber = "";
                    }
                }
                catch
                {
                    // Any other failure in the parsing above clears only the serial. Description
                    // and part number keep whatever was assigned before the exception.
                    asupply.SerialNumber = "";
                }
            }
        }

        #endregion Métodos
    }
}
