/*
 * Gathers supplies and counters for a color multifunction model. Part numbers and colorants are
 * parsed from supply description text. Counters come from three sources: plain SNMP integers, SNMP
 * values sent as byte arrays holding floats, and the device's usage web page read through
 * HPCountersWebHelper. LoadCountersList builds every counter itself instead of starting from a
 * default loader. It keeps running mono and color sums so that it can add an aggregate counter.
 * Copier and scan capability are reported as present.
 */
using System;
using System.Globalization;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels.HPWebParser;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    class HPColorLaserJetFlowMFPM880 : HPStatistics
    {
        public HPColorLaserJetFlowMFPM880(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        /*O descritivo dos suprimentos estao contendo o Partnumber depois o nome do supply conforme anexo*/
        public override void LoadSuppliesList()
        {
            // The base loader fills SuppliesList first; each description is then expected to end
            // in a part number, as the comment above states.
            base.LoadSuppliesList();

            foreach (var supply in _printerDevice.SuppliesList)
            {
                try
                {
                    // The last space-separated token is taken, and Trim removes the leading space
                    // that Substring keeps. Example: "Toner preto XY123A" yields "XY123A". A
                    // description with no space gives index -1 and a length one past the end, so
                    // Substring throws and the catch sets "".
                    var index = supply.Description.LastIndexOf(" ");

                    var size = supply.Description.Length - index;

                    var partNumber = supply.Description.Substring(index, size).Trim();

                    // A token of up to nine characters is used unless it contains "none", in which
                    // case PartNumber keeps its previous value. A longer token clears the part
                    // number.
                    if (partNumber.Length <= 9)
                    {
                        if (!partNumber.ToLower().Contains("none"))
                        {
                            supply.PartNumber = partNumber;
                        }
                    }
                    else
                    {
                        supply.PartNumber = "";
                    }
                }
                catch 
                {
                    supply.PartNumber = "";
                }

                // For Opc supplies the colorant is inferred from Spanish, Portuguese or English
                // colour words. The checks run in order, so a description naming two colours keeps
                // the later one.
                if (supply.Type == SupplyType.Opc)
                {
                    if (supply.Description.ToLower().Contains("negro") ||
                        supply.Description.ToLower().Contains("preto") ||
                        supply.Description.ToLower().Contains("black"))
                    {
                        supply.ColorantValue = "Black";
                    }

                    if (supply.Description.ToLower().Contains("cian") ||
                        supply.Description.ToLower().Contains("ciano") ||
                        supply.Description.ToLower().Contains("cyan"))
                    {
                        supply.ColorantValue = "Cyan";
                    }

                    if (supply.Description.ToLower().Contains("magenta"))
                    {
                        supply.ColorantValue = "Magenta";
                    }

                    if (supply.Description.ToLower().Contains("amarillo") ||
                        supply.Description.ToLower().Contains("amarelo") ||
                        supply.Description.ToLower().Contains("yellow"))
                    {
                        supply.ColorantValue = "Yellow";
                    }


                }
            }
        }

        /// <summary>
        /// Fetches an SNMP byte array, reverses it, reads a float from the first four bytes and
        /// rounds it to an int. A null response gives 0. Example: 44 7A 00 00 reversed to 00 00 7A
        /// 44 reads as 1000.0 and returns 1000.
        /// </summary>
        private int GetValueFromByteArray(string oid)
        {
            int returnValue = 0;

            var response = (byte[]) SnmpHelper.GetResponseArray(oid, _printerDevice);

            if (response != null)
            {
                // BitConverter reads in the machine's byte order, so the bytes are reversed to
                // match a little-endian host; for arrays longer than four bytes, the float comes
                // from what were the last four bytes.
                Array.Reverse(response, 0, response.Length);

                // Convert rounds to the nearest integer instead of truncating, and a float outside
                // the int range throws OverflowException, which is not caught here.
                returnValue = Convert.ToInt32(BitConverter.ToSingle(response, 0),
                    CultureInfo.InvariantCulture);
            }

            return returnValue;
        }

        /*Contadores totais não funcionais, foram necessárias adequações em seu código, 
         * todos os COUNTERS estão descritos abaixo*/
        public override void LoadCountersList()
        {
            // These sums collect the mono and color parts of the three transmission counters below
            // and feed the aggregate counter.
            int iMonoTotalImpressions = 0;
            int iColorTotalImpressions = 0;

            var return20 = new Counter(CounterType.Total);
            // OIDGeneral is inherited from the base class and gives the overall total as a plain
            // integer.
            return20.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, return20);

            // Scans, faxes and copy-workflow scans are read through GetValueFromByteArray. Each
            // one's Total is its Mono plus Color, and copy-workflow scans have a mono part only.
            var return1010 = new Counter(CounterType.TransmissionMonochromaticScans);
            return1010.Mono = GetValueFromByteArray(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.44.1.1.0");
            iMonoTotalImpressions += return1010.Mono;

            return1010.Color = GetValueFromByteArray(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.44.2.1.0");
            iColorTotalImpressions += return1010.Color;

            return1010.Total = return1010.Mono + return1010.Color;
            Statistic.AddCounter(_printerDevice, return1010);

            var return1012 = new Counter(CounterType.TransmissionFaxes);
            return1012.Mono = GetValueFromByteArray(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.44.1.2.0");
            iMonoTotalImpressions += return1012.Mono;

            return1012.Color = GetValueFromByteArray(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.44.2.2.0");
            iColorTotalImpressions += return1012.Color;

            return1012.Total = return1012.Mono + return1012.Color;
            Statistic.AddCounter(_printerDevice, return1012);

            var return1014 = new Counter(CounterType.CopyWorkflowScans);
            return1014.Mono = GetValueFromByteArray(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.44.1.3.0");
            return1014.Total = return1014.Mono;
            iMonoTotalImpressions += return1014.Mono;
            Statistic.AddCounter(_printerDevice, return1014);

            var return11 = new Counter(CounterType.TransmissionOrCopyMonochromatic);

            
            // The aggregate is the sum of the three counters above. Example: scans 100 mono and 20
            // color, faxes 5 and 0, and copy workflow 50 mono give Mono 155, Color 20 and Total
            // 175.
            return11.Mono = iMonoTotalImpressions;
            return11.Color = iColorTotalImpressions;
            return11.Total = return11.Mono + return11.Color;
            Statistic.AddCounter(_printerDevice, return11);

            /******** COUNTERS WEB PAGE ***********/

            var return128 = new Counter(CounterType.Copies);
            // Copies take mono and color from two integer OIDs, and their Total is the sum of the
            // two.
            return128.Mono =
                SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.2.6.0", _printerDevice);

            return128.Color =
                SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.2.7.0", _printerDevice);
            return128.Total = return128.Mono + return128.Color;
            Statistic.AddCounter(_printerDevice, return128);

            // Scanner, PFCA4 and AutomaticDuplexing are single integer totals with no mono or
            // color split.
            var return12 = new Counter(CounterType.Scanner);
            return12.Total =
               SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.2.22.0", _printerDevice);
            Statistic.AddCounter(_printerDevice, return12);

            var return33 = new Counter(CounterType.PFCA4);
            return33.Total =
                SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.2.2.1.61.0", _printerDevice);
            Statistic.AddCounter(_printerDevice, return33);

            var return109 = new Counter(CounterType.AutomaticDuplexing);
            return109.Total =
               SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.2.2.1.62.0", _printerDevice);
            Statistic.AddCounter(_printerDevice, return109);

            /*Webpage com contador de itens impressos e copiados!
             Optou-se por equalizar os descritivos, ampliando a condição que já existia
             Outro ponto importante é que varias impressoras podem vir com configurações regionais diferentes*/

            var a4 = new Counter(CounterType.PrintA4);
            var a3 = new Counter(CounterType.PrintA3);

            // The helper reads the device's usage page; UsePtBrHtml picks the Portuguese section
            // names "Imprimir" and "Copiar" instead of "Print" and "Copy".
            var helper = new HPCountersWebHelper(_printerDevice);

            if (helper.UsePtBrHtml)
            {
                // Each HPWebCounterType value builds the key
                // "UsagePage.ImpressionsByMediaSizeTable.<section>.<type>" followed by ".Total",
                // ".Monochrome" and ".Color". Values for types other than A4, A4Rotated and A3 are
                // fetched and then ignored.
                foreach (HPWebCounterType counterType in Enum.GetValues(typeof(HPWebCounterType)))
                {
                    var pageTotal = helper.GetCounterValue(
                        "UsagePage.ImpressionsByMediaSizeTable.Imprimir." + counterType.ToString() +
                        ".Total");
                    var pageMono = helper.GetCounterValue(
                        "UsagePage.ImpressionsByMediaSizeTable.Imprimir." + counterType.ToString() +
                        ".Monochrome");
                    var pageColor = helper.GetCounterValue(
                        "UsagePage.ImpressionsByMediaSizeTable.Imprimir." + counterType.ToString() +
                        ".Color");

                    // A4 and A4Rotated are summed into the same counter.
                    if ((counterType == HPWebCounterType.A4Rotated) || (counterType == HPWebCounterType.A4))
                    {
                        a4.Total += pageTotal;
                        a4.Mono += pageMono;
                        a4.Color += pageColor;
                    }

                    if (counterType == HPWebCounterType.A3)
                    {
                        a3.Total += pageTotal;
                        a3.Mono += pageMono;
                        a3.Color += pageColor;
                    }
                }

                // The copy section adds into the same a4 and a3 counters, so they hold prints plus
                // copies. Example: print A4 500, A4Rotated 20 and copy A4 80 give a4.Total 600.
                foreach (HPWebCounterType counterType in Enum.GetValues(typeof(HPWebCounterType)))
                {
                    var copyTotal = helper.GetCounterValue(
                        "UsagePage.ImpressionsByMediaSizeTable.Copiar." + counterType.ToString() +
                        ".Total");
                    var copyMono = helper.GetCounterValue(
                        "UsagePage.ImpressionsByMediaSizeTable.Copiar." + counterType.ToString() +
                        ".Monochrome");
                    var copyColor = helper.GetCounterValue(
                        "UsagePage.ImpressionsByMediaSizeTable.Copiar." + counterType.ToString() +
                        ".Color");

                    if ((counterType == HPWebCounterType.A4Rotated) || (counterType == HPWebCounterType.A4))
                    {
                        a4.Total += copyTotal;
                        a4.Mono += copyMono;
                        a4.Color += copyColor;
                    }

                    if (counterType == HPWebCounterType.A3)
                    {
                        a3.Total += copyTotal;
                        a3.Mono += copyMono;
                        a3.Color += copyColor;
                    }
                }
            }
            else
            {
                // This branch uses the same accumulation with English section names.
                foreach (HPWebCounterType counterType in Enum.GetValues(typeof(HPWebCounterType)))
                {
                    var pageTotal = helper.GetCounterValue(
                        "UsagePage.ImpressionsByMediaSizeTable.Print." + counterType.ToString() +
                        ".Total");
                    var pageMono = helper.GetCounterValue(
                        "UsagePage.ImpressionsByMediaSizeTable.Print." + counterType.ToString() +
                        ".Monochrome");
                    var pageColor = helper.GetCounterValue(
                        "UsagePage.ImpressionsByMediaSizeTable.Print." + counterType.ToString() +
                        ".Color");

                    if ((counterType == HPWebCounterType.A4Rotated) || (counterType == HPWebCounterType.A4))
                    {
                        a4.Total += pageTotal;
                        a4.Mono += pageMono;
                        a4.Color += pageColor;
                    }

                    if (counterType == HPWebCounterType.A3)
                    {
                        a3.Total += pageTotal;
                        a3.Mono += pageMono;
                        a3.Color += pageColor;
                    }
                }

                foreach (HPWebCounterType counterType in Enum.GetValues(typeof(HPWebCounterType)))
                {
                    var copyTotal = helper.GetCounterValue(
                        "UsagePage.ImpressionsByMediaSizeTable.Copy." + counterType.ToString() +
                        ".Total");
                    var copyMono = helper.GetCounterValue(
                        "UsagePage.ImpressionsByMediaSizeTable.Copy." + counterType.ToString() +
                        ".Monochrome");
                    var copyColor = helper.GetCounterValue(
                        "UsagePage.ImpressionsByMediaSizeTable.Copy." + counterType.ToString() +
                        ".Color");
                    if ((counterType == HPWebCounterType.A4Rotated) || (counterType == HPWebCounterType.A4))
                    {
                        a4.Total += copyTotal;
                        a4.Mono += copyMono;
                        a4.Color += copyColor;
                    }

                    if (counterType == HPWebCounterType.A3)
                    {
                        a3.Total += copyTotal;
                        a3.Mono += copyMono;
                        a3.Color += copyColor;
                    }
                }
            }

            // Both media-size counters are added even if no web values were found, keeping
            // whatever += produced from their initial values.
            Statistic.AddCounter(_printerDevice, a4);
            Statistic.AddCounter(_printerDevice, a3);
        }

        /// <summary>
        /// This model reports itself as both copier and scanner.
        /// </summary>
        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }
    }
}
