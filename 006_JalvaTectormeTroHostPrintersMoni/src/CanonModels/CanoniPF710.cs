/*
 * Reworks the base supply list for one color model and appends two black entries read directly
 * over SNMP. Capability flags are fixed values, and serial number and firmware are single SNMP
 * reads that return an empty string on any exception. LoadSuppliesList first lets the base fill
 * _printerDevice.SuppliesList. It then removes entries containing "mattblack" and reclassifies the
 * rest by keywords in several languages. Last, it appends K1 and K2 entries whose levels come from
 * two readings per table index.
 */
using System.Linq;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.CanonModels
{
    internal class CanoniPF710 : CanonStatistics
    {
        public CanoniPF710(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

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
            _printerDevice.IsDuplex = false;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = false;
        }

        public override string GetSerialNumber()
        {
            try
            {
                // A failed read, including ToString on a null reply, yields an empty string and
                // does not throw.
                return SnmpHelper.GetResponse(".1.3.6.1.4.1.1602.1.2.1.8.1.3.1.1", _printerDevice).ToString();
            }
            catch
            {
                return string.Empty;
            }
        }

        public override string GetFirmwareVersion()
        {
            try
            {
                return SnmpHelper.GetResponse(".1.3.6.1.4.1.1602.1.1.1.4.0", _printerDevice).ToString();
            }
            catch
            {
                return string.Empty;
            }
        }
        
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            // The loop walks a ToList copy, so removing from SuppliesList inside it does not break
            // the enumeration. A removed entry still passes through the checks below, but changes
            // to it no longer reach the list.
            foreach (var supply in _printerDevice.SuppliesList.ToList())
            {
                if (supply.Description.ToLower().Contains("mattblack"))
                    _printerDevice.SuppliesList.Remove(supply);

                // The groups are separate ifs, not else-ifs, so a description that matches several
                // keyword sets ends with the values of the last matching group. For example, text
                // containing both "black" and "tank" ends as WasteWater with "NoApply". Each match
                // is a substring test on the lowercased description.
                if (supply.Description.ToLower().Contains("black") ||
                    supply.Description.ToLower().Contains("negro") ||
                    supply.Description.ToLower().Contains("preto") ||
                    supply.Description.ToLower().Contains("czarny") ||
                    supply.Description.ToLower().Contains("sort") ||
                    supply.Description.ToLower().Contains("svart") ||
                    supply.Description.ToLower().Contains("negre") ||
                    supply.Description.ToLower().Contains("nero") ||
                    supply.Description.ToLower().Contains("noir"))
                {
                    supply.Type = SupplyType.TonerCartridge;
                    supply.MaxCapacity = -2;
                    supply.ColorantValue = "Black";
                }

                if (supply.Description.ToLower().Contains("yellow") ||
                    supply.Description.ToLower().Contains("amarillo") ||
                    supply.Description.ToLower().Contains("amarelo") ||
                    supply.Description.ToLower().Contains("żółty") ||
                    supply.Description.ToLower().Contains("gul") ||
                    supply.Description.ToLower().Contains("groc") ||
                    supply.Description.ToLower().Contains("giallo") ||
                    supply.Description.ToLower().Contains("jaune"))
                {
                    supply.Type = SupplyType.TonerCartridge;
                    supply.MaxCapacity = -2;
                    supply.ColorantValue = "Yellow";
                }

                if (supply.Description.ToLower().Contains("cyan") ||
                    supply.Description.ToLower().Contains("cian") ||
                    supply.Description.ToLower().Contains("ciano") ||
                    supply.Description.ToLower().Contains("cyjan"))
                {
                    supply.Type = SupplyType.TonerCartridge;
                    supply.MaxCapacity = -2;
                    supply.ColorantValue = "Cyan";
                }

                if (supply.Description.ToLower().Contains("magenta"))
                {
                    supply.Type = SupplyType.TonerCartridge;
                    supply.MaxCapacity = -2;
                    supply.ColorantValue = "Magenta";
                }

                // Matched entries are typed WasteWater instead of a cartridge, with ColorantValue
                // "NoApply".
                if (supply.Description.ToLower().Contains("tank") ||
                    supply.Description.ToLower().Contains("tanque") ||
                    supply.Description.ToLower().Contains("zbiornik") ||
                    supply.Description.ToLower().Contains("tanc") ||
                    supply.Description.ToLower().Contains("carro armato") ||
                    supply.Description.ToLower().Contains("char"))
                {
                    supply.Type = SupplyType.WasteWater;
                    supply.MaxCapacity = -2;
                    supply.ColorantValue = "NoApply";
                }
            }
            

            // These are two readings at index 4 of two SNMP tables: the first is the divisor and
            // the second is the amount left for the K1 entry.
            var total = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.4", _printerDevice);
            var leftlevel = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.4", _printerDevice);

            // Integer percentage that truncates. For example, 37 left of 120 gives 3700 / 120 =
            // 30. A total of 0 gives -2, the unknown value.
            var levelK1 = total != 0 ? (leftlevel * 100) / total : -2;
            
            // K1 is built new rather than taken from the base list. Its description is the
            // device's own text plus " [K1]", and Level copies the computed StatusRemain.
            var supplyK1 = new Supply(SupplyType.TonerCartridge);
            supplyK1.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.4", _printerDevice).ToString();
            supplyK1.Description = supplyK1.Description + " [K1]";
            supplyK1.StatusRemain = levelK1;
            supplyK1.MaxCapacity = -2;
            supplyK1.ColorantValue = "MatteBlack";
            supplyK1.Level = supplyK1.StatusRemain;
            _printerDevice.SuppliesList.Add(supplyK1);        
            

            // K2 repeats the K1 steps with index 5 in place of 4. For example, 90 left of 300
            // gives 9000 / 300 = 30, and a total of 0 gives -2.
            var total2 = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.5", _printerDevice);
            var leftlevel2 = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.5", _printerDevice);

            var levelK2 = total2 != 0 ? (leftlevel2 * 100) / total2 : -2;
            
            var supplyK2 = new Supply(SupplyType.TonerCartridge);
            supplyK2.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.5", _printerDevice).ToString();
            supplyK2.Description = supplyK2.Description + " [K2]";
            supplyK2.StatusRemain = levelK2;
            supplyK2.MaxCapacity = -2;
            supplyK2.ColorantValue = "MatteBlack";
            supplyK2.Level = supplyK2.StatusRemain;
            // Both new entries go after the reworked base entries, so the list order is base
            // entries, then K1, then K2.
            _printerDevice.SuppliesList.Add(supplyK2);
        }
    }
}
