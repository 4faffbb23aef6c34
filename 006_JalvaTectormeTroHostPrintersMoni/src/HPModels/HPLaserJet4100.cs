/*
 * Reads the single supply and the page counter of one printer over SNMP. LoadSuppliesList fills
 * one Supply from row 1 of the Printer MIB supplies table and scales capacity and level by the
 * unit code. It takes the serial number from a separate OID, guesses a part number from the last
 * word of the description, then adds the supply with Statistic.AddSupply. LoadCountersList adds
 * one total counter whose mono value equals its total.
 */
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;
using System.Text.RegularExpressions;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    public class HPLaserJet4100 : HPStatistics
    {
        public HPLaserJet4100(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
        }

        public override void LoadSuppliesList()
        {
            // Colorant index and value are fixed to 1 and 'black' below rather than read from the
            // device.
            Supply supply = new Supply();

            // Description is column 6 of supplies row 1. Text replies are used as they are,
            // OctetString replies are decoded by hexToString, and the same character substitutions
            // apply to both.
            object oidResponse = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.1", _printerDevice);
            if (oidResponse is string)
            {
                supply.Description = oidResponse.ToString();
                supply.Description = supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
            }
            else if (oidResponse is OctetString)
            {
                if (oidResponse as OctetString != null)
                    supply.Description = hexToString(oidResponse);

                supply.Description = supply.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
            }

            supply.ColorantIndex = 1;
            supply.ColorantValue = "black";

            try
            {
                supply.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.1", _printerDevice);
                supply.Unit = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.7.1.1", _printerDevice);
                if (supply.Unit == 13) // 13 equivale a paginas usar calculo de 2,5 gr/páginas
                {
                    // For example, a capacity of 6000 becomes 15000; the level is scaled the same
                    // way below so both stay in one unit.
                    var divider = Convert.ToDouble(supply.MaxCapacity) * 2.5;
                    supply.MaxCapacity = Convert.ToInt32(divider);
                }
                else if (supply.Unit == 19)                                      // 19 significa porcentagem portanto o MaxCapacity = -2 e o valor atual utiliza o OID de level direto.
                {
                    supply.MaxCapacity = -2;
                }
            }
            catch
            {
                // -999 marks a failed read; Unit keeps whatever was read before the failure.
                supply.MaxCapacity = -999;
            }

            try
            {
                supply.Type = (SupplyType)SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.5.1.1", _printerDevice);
            }
            catch
            {
                supply.Type = SupplyType.Toner;
            }

            try
            {
                supply.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.1", _printerDevice);//Carga atual
                if (supply.Unit == 13)
                {
                    var divider = Convert.ToDouble(supply.Level) * 2.5;
                    supply.Level = Convert.ToInt32(divider);
                }
            }
            catch
            {
                supply.Level = -999;
            }

            if (supply.Unit != 19)
                supply.CalcStatusSupply();

            //OID para Part Number e Serial no Hp PJL
            string responseSerial = "";
            responseSerial = SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.10.1.3.0", _printerDevice).ToString();
            // The first two characters of the reply are dropped before it is stored as the serial.
            responseSerial = responseSerial.Substring(2);
            supply.SerialNumber = responseSerial;

            try
            {
                // Takes the text after the last space, so a description ending in ' X1234Y' yields
                // 'X1234Y', which passes both the regex and the six-character check. A description
                // with no space, or a null one, throws and is caught, leaving an empty part
                // number.
                var x1 = supply.Description.LastIndexOf(" ");
                var x2 = supply.Description.Length - x1;
                var partPossibility = supply.Description.Substring(x1, x2).Trim();
                Regex rg1 = new Regex(@"\S\d\d\d\d\S");
                if (rg1.IsMatch(partPossibility) && partPossibility.Length == 6)
                {
                    supply.PartNumber = partPossibility;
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
           
            Statistic.AddSupply(_printerDevice, supply);
        }

        public override void LoadCountersList()
        {
            //Core
            Counter counter = new Counter(CounterType.PrintOut);//Counter = 20
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            // Mono equals Total, so the whole count is reported as monochrome.
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);
        }
    }
}
