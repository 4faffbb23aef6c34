/*
 * Describes one HP colour MFP model whose capability flags are all set to true unconditionally,
 * with counters and supplies taken from shared HP loaders and then corrected for this model.
 * Counters are built by running HPFutureSmartDefault and HPScan against the same device, dropping
 * one duplex counter, and then letting HPDuplexEngine load its own. Supplies start from the base
 * list and are then retyped by colour or by Portuguese description text, with part numbers read
 * over SNMP per supply index. Firmware data is read over SNMP and reformatted into a single
 * labelled string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.Core.Net.Protocols.SNMP;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.Core.Cache;

using JalvaTec.tormeTro.Host.Business.Logging;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels.HPWebParser;
using System.Text.RegularExpressions;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    internal class HPColorLaserJetMFPM577 : HPStatistics
    {
        public HPColorLaserJetMFPM577(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
        }

        public override string GetFirmwareVersion()
        {
            string FirmwareRevision;
            string FirmwareDataCode;

            try
            {
                // Spaces are stripped and the first two characters are dropped. When the rest
                // contains "FD" it is treated as hex, decoded, and two more leading characters are
                // removed. Any failure in either read, such as a response shorter than two
                // characters, makes the whole method return an empty string.
                FirmwareRevision = SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.6.0", this._printerDevice).ToString().Replace(" ", "").Remove(0, 2);

                if (FirmwareRevision.Contains("FD"))
                    FirmwareRevision = HexStringToString(FirmwareRevision).Remove(0, 2);

                FirmwareDataCode = SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.5.0", this._printerDevice).ToString().Replace(" ", "").Remove(0, 2);

                if (FirmwareDataCode.Contains("FD"))
                    FirmwareDataCode = HexStringToString(FirmwareDataCode).Remove(0, 2);

                // The two parts are joined with "¬", giving for example
                // "FirmwareRevision:X¬FirmwareDataCode:Y".
                return "FirmwareRevision:" + FirmwareRevision + "¬" + "FirmwareDataCode:" + FirmwareDataCode;
            }
            catch
            {
                return "";
            }
        }

        private string HexStringToString(string hexString)
        {
            // The regex splits after every two characters without producing a trailing empty
            // piece, so "414243" becomes "41", "42", "43". Each pair is parsed as a base-16 byte
            // and cast to a char, giving "ABC". An odd length leaves a one-character last block,
            // and non-hex text makes Convert.ToByte throw FormatException.
            var blocks = Regex.Split(hexString, "(?<=\\G..)(?!$)")
                              .Select(hex => (char)Convert.ToByte(hex, 16));

            return string.Join(string.Empty, blocks);
        }

        public override void GetIsCopier()
        {
            this._printerDevice.IsCopier = true;
        }

        public override void GetIsFax()
        {
            this._printerDevice.IsFax = true;
        }

        public override void GetIsColor()
        {
            this._printerDevice.IsColor = true;
        }

        public override void GetIsDuplex()
        {
            this._printerDevice.IsDuplex = true;
        }

        public override void GetIsScan()
        {
            this._printerDevice.IsScan = true;
        }

        /// <summary>
        /// Obtém a lista com os dados referentes ao contador de UsePages.
        /// </summary>
        public override void LoadCountersList()
        {
            HPFutureSmartDefault hPFutureSmartDefault = new HPFutureSmartDefault(this._printerDevice);
            hPFutureSmartDefault.LoadCountersList();

            HPScan hpscan = new HPScan(this._printerDevice);
            hpscan.LoadCountersList();

            //Remove o contador de DUPLEX(contador errado).
            foreach (Counter item in this._printerDevice.CountersList.ToList())
            {
                if (item.Type.Equals(CounterType.DuplexCounter))
                {
                    this._printerDevice.CountersList.Remove(item);
                    break;
                }
            }
            
            HPDuplexEngine hPDuplexEngine = new HPDuplexEngine(this._printerDevice);
            hPDuplexEngine.LoadCountersList();
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (Supply suppItem in this._printerDevice.SuppliesList)
            {
                // MaintenanceKit entries are retyped to Toner first, so the toner checks below
                // also apply to them in the same pass.
                if (suppItem.Type == SupplyType.MaintenanceKit)
                    suppItem.Type = SupplyType.Toner;
                
                if (suppItem.Type == SupplyType.Toner && suppItem.ColorantValue.ToLower() == "black") {
                    // The part number is the last space-separated token of the SNMP reply; for
                    // example, a reply ending in " ABC123" gives "ABC123". The final OID index
                    // selects the supply: 1 to 4 for black, cyan, magenta and yellow.
                    // ColorantValue and Description must be non-null, or ToLower throws.
                    string[] ret = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.1", this._printerDevice).ToString().Split(" ".ToCharArray());
                    suppItem.PartNumber = ret[ret.Length - 1];
                }
                
                if (suppItem.Type == SupplyType.Toner && suppItem.ColorantValue.ToLower() == "cyan") {
                    string[] ret = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.2", this._printerDevice).ToString().Split(" ".ToCharArray());
                    suppItem.PartNumber = ret[ret.Length - 1];
                }
                
                if (suppItem.Type == SupplyType.Toner && suppItem.ColorantValue.ToLower() == "magenta") {
                    string[] ret = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.3", this._printerDevice).ToString().Split(" ".ToCharArray());
                    suppItem.PartNumber = ret[ret.Length - 1];
                }
                
                if (suppItem.Type == SupplyType.Toner && suppItem.ColorantValue.ToLower() == "yellow") {
                    string[] ret = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.4", this._printerDevice).ToString().Split(" ".ToCharArray());
                    suppItem.PartNumber = ret[ret.Length - 1];
                }

                // The description checks run after the type checks and can overwrite them, with
                // later matches winning. Text containing "limpar cilindros" therefore always ends
                // as MaintKit.
                if (suppItem.Description.ToLower().Contains("kit aliment. documentos")) {
                    string[] ret = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.7", this._printerDevice).ToString().Split(" ".ToCharArray());
                    suppItem.PartNumber = ret[ret.Length - 1];
                    suppItem.Type = SupplyType.MaintKit;
                }

                if (suppItem.Description.ToLower().Contains("fusor"))
                    suppItem.Type = SupplyType.OtherSupplies;

                if (suppItem.Description.ToLower().Contains("coleta de toner")) {
                    suppItem.Type = SupplyType.TonerCollector;
                    string[] ret = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.6", this._printerDevice).ToString().Split(" ".ToCharArray());
                    suppItem.PartNumber = ret[ret.Length - 1];
                }
                
                if (suppItem.Description.ToLower().Contains("limpar cilindros"))
                    suppItem.Type = SupplyType.MaintKit;
            }
        }    
    }
}
