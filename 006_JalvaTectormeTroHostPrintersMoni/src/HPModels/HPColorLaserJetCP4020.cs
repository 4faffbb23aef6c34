/*
 * Specialises HP statistics for a colour model with fixed capability flags. Firmware is read as
 * text that may be hex-encoded. After the base supply load, part numbers and types are set by
 * matching colorant or description. Counters are gathered by running the HPNewA4Units and
 * HPFutureSmartDefault loaders one after the other on the same device.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    public class HPColorLaserJetCP4020 : HPStatistics
    {
        public HPColorLaserJetCP4020(PrinterDevice pd)
        {
            this._printerDevice = pd;
        }

        public override string GetFirmwareVersion()
        {
            try
            {
                // Removes spaces and drops the first two characters before deciding whether the
                // text still needs hex decoding.
                string firmwareVersion = SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.5.0", _printerDevice).ToString().Replace(" ", "").Remove(0, 2);
                // If the text contains the literal checked here, it is returned as it is;
                // otherwise it is decoded from hex pairs and loses two more leading characters.
                // Any exception returns an empty string.
                if (!firmwareVersion.Contains("20140127"))
                {
                    firmwareVersion = HexStringToString(firmwareVersion).Remove(0, 2);
                }
                return firmwareVersion;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// These flags are constants for this model and are not queried.
        /// </summary>
        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = false;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = false;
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
            _printerDevice.IsScan = false;
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            string oidPartNumber = ".1.3.6.1.2.1.43.11.1.1.6.1.";
            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                // Each toner colour is tied to a fixed row of the description column, black 1 to
                // yellow 4, and the full reply is stored as the part number. This relies on
                // ColorantValue being set by the base load, and nothing here catches a failed
                // read.
                if (supply.Type == SupplyType.Toner && supply.ColorantValue.ToLower().Equals("black"))
                {
                    supply.PartNumber = SnmpHelper.GetResponse(oidPartNumber + "1", _printerDevice).ToString();
                }
                if (supply.Type == SupplyType.Toner && supply.ColorantValue.ToLower().Equals("cyan"))
                {
                    supply.PartNumber = SnmpHelper.GetResponse(oidPartNumber + "2", _printerDevice).ToString();
                }
                if (supply.Type == SupplyType.Toner && supply.ColorantValue.ToLower().Equals("magenta"))
                {
                    supply.PartNumber = SnmpHelper.GetResponse(oidPartNumber + "3", _printerDevice).ToString();
                }
                if (supply.Type == SupplyType.Toner && supply.ColorantValue.ToLower().Equals("yellow"))
                {
                    supply.PartNumber = SnmpHelper.GetResponse(oidPartNumber + "4", _printerDevice).ToString();
                }

                if (supply.Description.ToLower().Contains("image transfer kit"))
                {
                    // The transfer-kit and collection-unit part numbers are what remains after
                    // cutting a fixed 22 or 25 leading characters from rows 5 and 7. A shorter
                    // reply makes Remove throw out of this method.
                    supply.PartNumber = SnmpHelper.GetResponse(oidPartNumber + "5", _printerDevice).ToString().Remove(0, 22);
                    supply.Type = SupplyType.IntermediateTransferKit;
                }

                if (supply.Description.ToLower().Contains("image fuser kit"))
                {
                    supply.Type = SupplyType.Fuser;
                }

                if (supply.Description.ToLower().Contains("toner collection unit"))
                {
                    supply.PartNumber = SnmpHelper.GetResponse(oidPartNumber + "7", _printerDevice).ToString().Remove(0, 25);
                    supply.Type = SupplyType.TonerCollector;
                }
            }
        }

        public override void LoadCountersList()
        {
            // Both loaders add their counters to the same device, in this order.
            new HPNewA4Units(_printerDevice).LoadCountersList();
            new HPFutureSmartDefault(_printerDevice).LoadCountersList();
        }

        string HexStringToString(string hexString)
        {
            // The regex splits after every second character except at the end, so "414243" becomes
            // "41", "42", "43" and then "ABC". An odd-length string leaves a one-character final
            // chunk, which is still parsed as hex.
            var myBytearray = Regex.Split(hexString, "(?<=\\G..)(?!$)")
                                   .Select(hex => (char)Convert.ToByte(hex, 16));
            return String.Join(String.Empty, myBytearray);
        }
    }
}
