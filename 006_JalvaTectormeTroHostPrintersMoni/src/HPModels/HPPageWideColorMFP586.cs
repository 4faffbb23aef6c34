/*
 * Gathers this model's statistics over SNMP. The firmware is two decoded SNMP strings joined into
 * one labelled value. Supplies come from the base list, with part numbers taken from descriptions
 * and feed-kit and roller-cleaning entries reclassified. Counters are built from float-encoded
 * impression values, whose mono and colour parts are also summed into a PrintsMono counter. The
 * fourth accent rule and the scan counters are added last.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using JalvaTec.Core.Net.Protocols.SNMP;
using JalvaTec.Core.Net.Protocols.SNMP.Datagram;
using JalvaTec.Core.Net.Protocols.SNMP.Pdu;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System.Globalization;
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    class HPPagewideColorMFP586 : HPStatistics
    {
        public HPPagewideColorMFP586(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }


        public override string GetFirmwareVersion()
        {
            try
            {
                // Both values go through the same steps: spaces removed, two characters dropped,
                // and, if "FD" is present, hex decoding followed by dropping two more characters.
                // The result has the form "FirmwareRevision:<a>¬FirmwareDataCode:<b>". If either
                // request or parse fails, the whole method returns an empty string.
                string firstR = (SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.6.0", _printerDevice).ToString().Replace(" ", "").Remove(0, 2));
                if (firstR.Contains("FD"))
                    firstR = HexStringToString(firstR).Remove(0, 2);

                string firstD = (SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.5.0", _printerDevice).ToString().Replace(" ", "").Remove(0, 2));
                if (firstD.Contains("FD"))
                    firstD = HexStringToString(firstD).Remove(0, 2);

                return "FirmwareRevision:" + firstR + "¬FirmwareDataCode:" + firstD;
            }
            catch
            {
                return "";
            }
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = true;
        }

        public override void GetIsColor()
        {
            _printerDevice.IsColor = true;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (Supply supply in _printerDevice.SuppliesList)
            {

                //teste pegar a partnumber na descrição
                try
                {
                    
                    // The part number is the last word of the description when it has at most 9
                    // characters. A longer last word clears it, and a last word containing "none"
                    // keeps the value from the base list. A description without a space makes
                    // Substring throw, and the catch clears the part number.
                    int indiceString = supply.Description.LastIndexOf(" ");
                    int tamanhoSubStr = (supply.Description.Length - indiceString);
                    string substr = supply.Description.Substring(indiceString, tamanhoSubStr).Trim();
                    if(substr.Length <= 9)
                    {
                        if (!substr.ToLower().Contains("none"))
                            supply.PartNumber = substr;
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


                // Description matching is a case-insensitive substring test. Any supply mentioning
                // "kit aliment" or "limpar cilindros" is reported as Other.
                foreach (Supply s in _printerDevice.SuppliesList)
                {
                    if (s.Description.ToLower().Contains("kit aliment"))
                    {
                        s.Type = SupplyType.Other;
                    }
                    if (s.Description.ToLower().Contains("limpar cilindros"))
                    {
                        s.Type = SupplyType.Other;
                    }
                }

            }
        }


        /// <summary>
        /// The SNMP bytes are reversed so that a value sent most significant byte first reads
        /// correctly through BitConverter on a little-endian host. The float is then rounded to an
        /// int: bytes 42 28 00 00 become 00 00 28 42, which reads as 42.0 and gives 42. A null
        /// response yields 0.
        /// </summary>
        private int GetValueFromByteArray(string oid)
        {
            int result = 0;
            byte[] ret;
            ret = (byte[])SnmpHelper.GetResponseArray(oid, _printerDevice);
            if (ret != null)
            {
                Array.Reverse(ret, 0, ret.Length);
                result = Convert.ToInt32(BitConverter.ToSingle(ret, 0), CultureInfo.InvariantCulture);
            }
            return result;
        }


        public override void LoadCountersList()
        {
            // Running sums feed the PrintsMono counter. Mono collects three readings and colour
            // collects two; for example, mono 100, 50 and 10 with colour 20 and 5 give Mono 160,
            // Color 25 and Total 185.
            int totalPaginasMono = 0, totalPaginasColor = 0;

            Counter countLifeTime = new Counter(CounterType.TotalLifeTimePages); //20
            countLifeTime.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, countLifeTime);

            Counter New = new Counter(CounterType.BlackEquivalentImpressionsDouble); //1006
            New.Mono = GetValueFromByteArray(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.44.1.1.0");
            totalPaginasMono = totalPaginasMono + New.Mono;


            New.Color = GetValueFromByteArray(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.44.2.1.0");
            totalPaginasColor = totalPaginasColor + New.Color;

            New.Total = New.Mono + New.Color;
            Statistic.AddCounter(_printerDevice, New);

            New = new Counter(CounterType.TotalEquivalentImpressionsDouble); //1004
            New.Mono = GetValueFromByteArray(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.44.1.2.0");
            totalPaginasMono = totalPaginasMono + New.Mono;

            New.Color = GetValueFromByteArray(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.44.2.2.0");
            totalPaginasColor = totalPaginasColor + New.Color;

            New.Total = New.Mono + New.Color;
            Statistic.AddCounter(_printerDevice, New);

            // Only a mono value is read for this counter, so it adds to the mono sum but not the
            // colour sum.
            New = new Counter(CounterType.TotalEquivalentImpressionSingleSheetDouble); //138
            New.Mono = GetValueFromByteArray(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.44.1.3.0");

            New.Total = New.Mono;
            totalPaginasMono = totalPaginasMono + New.Mono;
            Statistic.AddCounter(_printerDevice, New);

            New = new Counter(CounterType.PrintsMono); // 1001
            New.Mono = totalPaginasMono;
            New.Color = totalPaginasColor;
            New.Total = New.Mono + New.Color;
            Statistic.AddCounter(_printerDevice, New);

            // Total is the sum of the two duplex readings rather than a separate device value.
            New = new Counter(CounterType.PrintedDuplexPages); //128
            New.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.2.6.0", _printerDevice);
            New.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.2.7.0", _printerDevice);
            New.Total = New.Mono + New.Color;
            Statistic.AddCounter(_printerDevice, New);

            New = new Counter(CounterType.CopiedTotalPages); //12
            New.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.2.22.0", _printerDevice);
            Statistic.AddCounter(_printerDevice, New);

            // These rules run after all the SNMP counters above have been added.
            new HPFourthAccentCountersRule(_printerDevice).LoadCountersList();
            new HPScan(_printerDevice).LoadCountersList(); 
        }




        private string HexStringToString(string hexString)
        {
            var partialResult = from hex in Regex.Split(hexString, @"(?<=\G..)(?!$)")
                                select (char)Convert.ToByte(hex, 16);

            return string.Join(string.Empty, partialResult);
        }
    }
}
