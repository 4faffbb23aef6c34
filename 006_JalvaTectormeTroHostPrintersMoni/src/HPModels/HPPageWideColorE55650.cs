/*
 * Reports statistics for this model by handing counters and supplies to HPDefaultModel, then
 * blanking every supply's part number and fixing the capability flags to constants. The firmware
 * string is read over SNMP and decoded from hex pairs when it looks hex-encoded.
 */
using JalvaTec.tormeTro.Host.Business;
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.tormeTro.Host.Business.Counters;
using System.Text.RegularExpressions;
using JalvaTec.tormeTro.Host.Business.Supplies;
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    public class HPPageWideColorE55650 : HPStatistics
    {
        public HPPageWideColorE55650(PrinterDevice pd)
        {
            this._printerDevice = pd;
        }

        public override string GetFirmwareVersion()
        {
            try
            {
                // Spaces are stripped and the first two characters are dropped. If the remainder
                // contains "FD", it is decoded as hex pairs and its first two decoded characters
                // are dropped as well. Any failure, such as a response shorter than two
                // characters, returns an empty string.
                string firm = SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.6.0", _printerDevice).ToString().Replace(" ", "").Remove(0, 2);
                if(firm.Contains("FD"))
                    firm = HexStringToString(firm).Remove(0, 2);
                return firm;
            }
            catch
            {
                return ""; 
            }
        }



        public override void LoadCountersList()
        {
            new HPDefaultModel(_printerDevice).LoadCountersList();
        }

        public override void LoadSuppliesList()
        {
            new HPDefaultModel(_printerDevice).LoadSuppliesList();
            // Whatever part numbers the default model found are cleared on every supply.
            foreach (Supply s in _printerDevice.SuppliesList)
            {
                s.PartNumber = "";
            }
        }

        public override void GetIsCopier()
        {
            this._printerDevice.IsCopier = false;
        }

        public override void GetIsDuplex()
        {
            this._printerDevice.IsDuplex = true;
        }

        public override void GetIsColor()
        {
            this._printerDevice.IsColor = true;
        }

        public override void GetIsFax()
        {
            this._printerDevice.IsFax = false;
        }

        public override void GetIsScan()
        {
            this._printerDevice.IsScan = false;
        }

        /// <summary>
        /// The regex splits the text after every second character except at the end, and each piece
        /// becomes one character. For example, "414243" gives "41", "42", "43" and then "ABC"; with
        /// an odd length, the last digit is parsed on its own.
        /// </summary>
        private string HexStringToString(string hexString)
        {
            var partialResult = from hex in Regex.Split(hexString, @"(?<=\G..)(?!$)")
                                select (char)Convert.ToByte(hex, 16);

            return string.Join(string.Empty, partialResult);
        }
    }
}
