/*
 * Describes a Lexmark model that overrides only the duplex flag among the capabilities. Firmware
 * text pairs fixed component labels with values from one SNMP column. Toner and OPC units get part
 * numbers, and two other kinds are retyped by description. Counters are the base list followed by
 * the LexmarkScan load.
 */
using JalvaTec.tormeTro.Host.Business.Supplies;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels
{
    public class LexmarkCX625adn : LexmarkStatistics
    {
        public LexmarkCX625adn(JalvaTec.tormeTro.Host.Business.PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override string GetFirmwareVersion()
        {
            string strVersion = string.Empty;
            string snmpName = ".1.3.6.1.4.1.641.6.3.3.1.7.1.";

            Dictionary<string, int> dictionary = new Dictionary<string, int>();

            dictionary.Add("Base", 1);
            dictionary.Add("\u00acFont", 2);
            dictionary.Add("\u00acEngine", 3);
            dictionary.Add("\u00acGreenMicro", 4);
            dictionary.Add("\u00acKernel", 5);
            dictionary.Add("\u00acLoader", 6);
            dictionary.Add("\u00acPanel", 7);

            foreach (var item in dictionary)
            {
                // Only column 7 is read for each row, and the label is written in front of its
                // value.
                strVersion += item.Key + " " + SnmpHelper.GetResponse(snmpName + item.Value, _printerDevice).ToString();
            }

            return strVersion;
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                // Colorant is compared with Equals after lowercasing, so "Black" matches but
                // "black toner" does not. Toner rows are 1, 2, 5 and 8, and the OPC unit reads row
                // 4.
                if (supply.Type.Equals(SupplyType.Toner))
                {
                    if (supply.ColorantValue.ToLower().Equals("black"))
                        supply.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.4.4.1.1.7.1.1", _printerDevice).ToString();
                    if (supply.ColorantValue.ToLower().Equals("cyan"))
                        supply.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.4.4.1.1.7.1.2", _printerDevice).ToString();
                    if (supply.ColorantValue.ToLower().Equals("magenta"))
                        supply.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.4.4.1.1.7.1.5", _printerDevice).ToString();
                    if (supply.ColorantValue.ToLower().Equals("yellow"))
                        supply.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.4.4.1.1.7.1.8", _printerDevice).ToString();
                }
                if (supply.Type.Equals(SupplyType.OpcUnit))
                {
                    supply.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.4.4.1.1.7.1.4", _printerDevice).ToString();
                }

                // These retypings come after the part-number reads, so those reads see the type
                // set by the base load.
                if (supply.Description.ToLower().Contains("transfer module"))
                    supply.Type = SupplyType.TransferModule;
                if (supply.Description.ToLower().Contains("maintenance kit"))
                    supply.Type = SupplyType.MaintenanceKit;

            }
        }

        public override void LoadCountersList()
        {
            base.LoadCountersList();
            LexmarkScan lexmarkScan = new LexmarkScan(_printerDevice);
            lexmarkScan.LoadCountersList();
        }
    }
}
