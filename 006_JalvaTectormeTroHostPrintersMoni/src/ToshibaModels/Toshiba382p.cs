/*
 * Reads two supplies and a set of counters for one Toshiba model over SNMP. LoadSuppliesList
 * builds each supply in its own try block, so a failure while reading one drops only that supply,
 * and each completed supply goes to Statistic.AddSupply. LoadCountersList reads the raw counters
 * in sequence and accumulates copy totals in local variables as it goes. The final three counters
 * are built only from those accumulators, so they must stay after every block that feeds them.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;
using System.Linq;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.ToshibaModels
{
    public class Toshiba382p : ToshibaStatistics
    {
        public Toshiba382p(PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        public override void LoadSuppliesList()
        {
            Supply blackSupply = new Supply();
            try
            {
                // The description may come back as a plain string or as an OctetString. The octet
                // form is decoded through the inherited hexToString, and any other type leaves
                // Description unset and unmodified.
                object objTemp = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.1", _printerDevice);
                if (objTemp is string)
                {
                    blackSupply.Description = objTemp.ToString();
                    // Substitutes 'ç' for '?' and '‡', and 'ã' for 'Æ', in the returned text;
                    // every description read in this file gets the same substitution.
                    blackSupply.Description = blackSupply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                }
                else if (objTemp is JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.OctetString)
                {
                    Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.OctetString octetString = objTemp as JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.OctetString;
                    if (octetString != null)
                    {
                        blackSupply.Description = this.hexToString(objTemp);
                    }
                    blackSupply.Description = blackSupply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                }
                blackSupply.ClientControlID = ".1.3.6.1.2.1.43.11.1.1.6.1.1";
                blackSupply.ColorantValue = "black";
                blackSupply.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.100.3.1.1.110.1", _printerDevice);
                blackSupply.Unit = 7;
                blackSupply.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.1", _printerDevice);
                // Level normalisation: values below -3 other than -100 become -2, and -3 becomes
                // -100. For example, -5 becomes -2 and -3 becomes -100, while -100 and -1 pass
                // through unchanged.
                if (blackSupply.Level < -3 && blackSupply.Level != -100)
                {
                    blackSupply.Level = -2;
                }
                else if (blackSupply.Level == -3)
                {
                    blackSupply.Level = -100;
                }
                blackSupply.Unit = 19;

                // A zero or negative level triggers a second read of the same OID, again mapping
                // -3 to -100. If that reread is non-negative, Unit is set to 7, so the status is
                // computed by CalcStatusSupply instead of being copied from Level.
                if (blackSupply.Level <= 0)
                {
                    blackSupply.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.1", _printerDevice);
                    if (blackSupply.Level == -3)
                    {
                        blackSupply.Level = -100;
                    }
                    if (blackSupply.Level >= 0)
                    {
                        blackSupply.Unit = 7;
                    }
                }

                // With Unit 19 the level itself becomes StatusRemain; any other unit goes through
                // the parameterless CalcStatusSupply.
                if (blackSupply.Unit != 19)
                {
                    blackSupply.CalcStatusSupply();
                }
                else
                {
                    blackSupply.StatusRemain = blackSupply.Level;
                }
                blackSupply.Type = SupplyType.Retention;
                Statistic.AddSupply(_printerDevice, blackSupply);
            }
            catch { }
            // A fresh Supply is created so nothing from the first block, including an object left
            // half filled by an exception, carries into the second.
            blackSupply = new Supply();
            try
            {
                object responseObject = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.2", _printerDevice);
                JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.OctetString octetString = responseObject as JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3.OctetString;
                // An OctetString response is decoded with hexToString and anything else uses
                // ToString; an exception anywhere in this block is swallowed by the catch below
                // and this supply is skipped.
                if (octetString != null)
                {
                    blackSupply.Description = this.hexToString(responseObject);
                }
                else blackSupply.Description = responseObject.ToString();

                blackSupply.Description = blackSupply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                blackSupply.ClientControlID = ".1.3.6.1.2.1.43.11.1.1.6.1.2";
                blackSupply.ColorantValue = "NoApply";
                // The count-direction text decides how the raw level is used: a value containing
                // 'down' in any case means the level is replaced by MaxCapacity minus the reading
                // below.
                string countDirection = SnmpHelper.GetResponse(".1.3.6.1.4.1.2001.1.1.1.1.100.4.1.1.6.1", _printerDevice).ToString();
                blackSupply.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.100.4.1.1.4.1", _printerDevice);
                blackSupply.Unit = 7;
                blackSupply.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.100.4.1.1.3.1", _printerDevice);
                if (countDirection.ToLower().Contains("down") && blackSupply.Level >= 0)
                {
                    // Only non-negative readings are flipped, so negative markers survive. For
                    // example, MaxCapacity 1000 and a reading of 300 give Level 700.
                    blackSupply.Level = (blackSupply.MaxCapacity - blackSupply.Level);
                }
                if (blackSupply.Level == -3)
                {
                    blackSupply.Level = -100;
                }
                blackSupply.Type = SupplyType.TonnerCartridge;

                // Out-of-range levels skip the calculation. -1, -2 and -100 are copied to
                // StatusRemain unchanged, while any other negative value or a level above
                // MaxCapacity sets StatusRemain to 0. In-range levels go to CalcStatusSupply with
                // MaxCapacity and Level.
                if (blackSupply.Level > blackSupply.MaxCapacity || blackSupply.Level < 0)
                {
                    if (blackSupply.Level == -1 || blackSupply.Level == -2 || blackSupply.Level == -100)
                    {
                        blackSupply.StatusRemain = blackSupply.Level;
                    }
                    else blackSupply.StatusRemain = 0;
                }
                else
                {
                    blackSupply.CalcStatusSupply(blackSupply.MaxCapacity, blackSupply.Level, false);
                }
                Statistic.AddSupply(_printerDevice, blackSupply);
            }
            catch { }
        }

        public override void LoadCountersList()
        {
            // colorValue, copyFrontValue, copyBackValue and monoCopyValue are filled by the raw
            // counter blocks below and read only by the final three counters.
            int blackValue = 0;
            int colorValue = 0;
            int copyFrontValue = 0;
            int copyBackValue = 0;
            int monoCopyValue = 0;

            //General
            Counter general = new Counter(CounterType.Total);
            // general.Color is read here and reused for CopyOutColor below; the mono total goes
            // into a local for the same purpose and is not stored on general.
            general.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            general.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.140.0", _printerDevice);
            int mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.130.0", _printerDevice); //mono total
            Statistic.AddCounter(_printerDevice, general);

            //COPIER - MEDIA - 1000
            Counter total2 = new Counter(CounterType.Media); //Media Usage
            // Mono and Total are both set from the same single reading.
            total2.Mono = total2.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.5.100", _printerDevice);
            Statistic.AddCounter(_printerDevice, total2);

            //COPIER - 1001
            total2 = new Counter(CounterType.CopyOutColor);
            total2.Color = general.Color;
            total2.Mono = mono;
            total2.Total = total2.Mono + total2.Color;
            Statistic.AddCounter(_printerDevice, total2);

            //CopyInOut Color 1s1
            total2 = new Counter(CounterType.CopyInOutColor1S1);
            total2.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.14.1", _printerDevice);
            // colorValue starts as twice this color reading and then gains the 1s2 color reading.
            // For example, 40 and 15 give 40 * 2 + 15 = 95.
            colorValue = (total2.Color) * 2;
            total2.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.16.1", _printerDevice);
            total2.Total = (total2.Mono + total2.Color);
            Statistic.AddCounter(_printerDevice, total2);
            //CopyInOut Color 1s2
            total2 = new Counter(CounterType.CopyInOutColor1S2);
            total2.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.15.1", _printerDevice);
            colorValue += total2.Color;
            total2.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.17.1", _printerDevice);
            total2.Total = (total2.Mono + total2.Color);
            Statistic.AddCounter(_printerDevice, total2);
            //CopyInOut Color 2s2
            total2 = new Counter(CounterType.CopyInOutColor2S2);
            total2.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.18.1", _printerDevice);
            // copyBackValue and copyFrontValue start at twice the 2s2 color and mono readings and
            // then gain the single 2s1 readings. For example, 2s2 color 30 and 2s1 color 10 give
            // 30 * 2 + 10 = 70.
            copyBackValue = total2.Color * 2;
            total2.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.20.1", _printerDevice);
            copyFrontValue = total2.Mono * 2;
            total2.Total = (total2.Mono + total2.Color);
            Statistic.AddCounter(_printerDevice, total2);
            //CopyInOut Color 2s1
            total2 = new Counter(CounterType.CopyInOutColor2S1);
            total2.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.19.1", _printerDevice);
            copyBackValue += total2.Color;
            total2.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.21.1", _printerDevice);
            copyFrontValue += total2.Mono;
            total2.Total = (total2.Mono + total2.Color);
            Statistic.AddCounter(_printerDevice, total2);

            //CopyInOut Mono 1s1
            total2 = new Counter(CounterType.CopyInOutMono1s1);
            total2.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.23.1", _printerDevice);
            // monoCopyValue takes this 1s1 total once and the 1s2 total twice. For example, 100
            // and 25 give 100 + 25 * 2 = 150.
            monoCopyValue = total2.Total;
            total2.Mono = total2.Total;
            Statistic.AddCounter(_printerDevice, total2);
            //CopyInOut Mono 1s2
            total2 = new Counter(CounterType.CopyInOutMono1s2);
            total2.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.22.1", _printerDevice);
            total2.Mono = total2.Total;
            monoCopyValue += (total2.Total * 2);
            Statistic.AddCounter(_printerDevice, total2);

            //SCAN
            total2 = new Counter(CounterType.Scan);
            total2.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.4.2.1.3.10.0", _printerDevice);
            Statistic.AddCounter(_printerDevice, total2);

            //COPIER - DUPLEX
            total2 = new Counter(CounterType.OnlyColor);
            // Built from the accumulators alone, with no further SNMP reads: Color takes
            // copyBackValue and Mono takes copyFrontValue.
            total2.Color = copyBackValue;
            total2.Mono = copyFrontValue;
            total2.Total = (total2.Mono + total2.Color);
            Statistic.AddCounter(_printerDevice, total2);

            //COPIER - COLOR
            total2 = new Counter(CounterType.OnlyMono);
            // Color is the accumulated colorValue, and Total adds Mono to it.
            total2.Color = colorValue;
            total2.Mono = blackValue;
            total2.Total = (total2.Color + total2.Mono);
            Statistic.AddCounter(_printerDevice, total2);

            //COPIER - MONO
            total2 = new Counter(CounterType.OnlyDuplex);
            // Total and Mono both hold monoCopyValue; Color is not set.
            total2.Total = monoCopyValue;
            total2.Mono = total2.Total;
            Statistic.AddCounter(_printerDevice, total2);
        }
    }
}
