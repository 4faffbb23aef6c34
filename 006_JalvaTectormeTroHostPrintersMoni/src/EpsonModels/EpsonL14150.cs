/*
 * Builds the supply list of a four-ink model in three steps. The Epson base routine loads its
 * supplies first. Every entry whose description names one of the four colors is then removed. The
 * colors are added back with levels from vendor-private OIDs, together with a maintenance kit.
 * Firmware text joins two vendor values, the serial number is read raw, and counters are delegated
 * to EpsonDefaultEngine on the same device.
 */
using System.Linq;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Extensions;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.EpsonModels
{
    class EpsonL14150 : EpsonStatistics
    {

        public EpsonL14150(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override string GetFirmwareVersion()
        {
            return SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.2.1.1.2.1.1", _printerDevice).ToString()
                + " " + SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.2.1.1.2.1.3", _printerDevice).ToString();
        }

        public override string GetSerialNumber()
        {
            return SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.1.1.1.5.1", _printerDevice).ToString();

        }

        public override void LoadSuppliesList()
        {
            // Chama método padrão da classe Epson
            base.LoadSuppliesList();

            // Remove os supplies de cada cor para recriá-los a seguir
            foreach (var __sup in _printerDevice.SuppliesList.ToList())
            {
                // Iterating a ToList copy lets entries be removed from the live list without
                // breaking the enumeration. The tests are lowercase substring matches against
                // color words in several languages. Any description containing, for instance,
                // "sort" or "gul" anywhere is therefore removed as well.
                if (__sup.Description.ToLower().Contains("black") || __sup.Description.ToLower().Contains("preto") ||
                    __sup.Description.ToLower().Contains("negro") || __sup.Description.ToLower().Contains("noir") ||
                    __sup.Description.ToLower().Contains("negre") || __sup.Description.ToLower().Contains("nero") ||
                    __sup.Description.ToLower().Contains("czarny") || __sup.Description.ToLower().Contains("svart") ||
                    __sup.Description.ToLower().Contains("sort"))
                {
                    _printerDevice.SuppliesList.Remove(__sup);
                }

                if (__sup.Description.ToLower().Contains("cyan") || __sup.Description.ToLower().Contains("ciano") ||
                    __sup.Description.ToLower().Contains("cian") || __sup.Description.ToLower().Contains("cyjan"))
                {
                    _printerDevice.SuppliesList.Remove(__sup);
                }

                if (__sup.Description.ToLower().Contains("magenta"))
                {
                    _printerDevice.SuppliesList.Remove(__sup);
                }

                if (__sup.Description.ToLower().Contains("yellow") || __sup.Description.ToLower().Contains("amarelo") ||
                    __sup.Description.ToLower().Contains("amarillo") || __sup.Description.ToLower().Contains("jaune") ||
                    __sup.Description.ToLower().Contains("groc") || __sup.Description.ToLower().Contains("giallo") ||
                    __sup.Description.ToLower().Contains("żółty") || __sup.Description.ToLower().Contains("gul"))
                {
                    _printerDevice.SuppliesList.Remove(__sup);
                }
            }

            // Black
            Supply __supply = new Supply();
            // Descriptions still come from the standard supplies table. StatusRemain, however, is
            // read from vendor-private rows 1 to 4 instead of column 9, and Level copies it.
            __supply.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.1", _printerDevice).ToString();
            __supply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.28.1.1.2.1.1", PrinterDevice);
            __supply.MaxCapacity = -2;
            __supply.Level = __supply.StatusRemain;
            __supply.Type = SupplyType.TonnerCartridge;
            __supply.ColorantValue = "Black";

            // These supplies are appended straight to SuppliesList rather than through AddSupply.
            _printerDevice.SuppliesList.Add(__supply);

            // Cian
            __supply = new Supply();
            __supply.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.2", _printerDevice).ToString();
            __supply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.28.1.1.2.1.2", PrinterDevice);
            __supply.MaxCapacity = -2;
            __supply.Level = __supply.StatusRemain;
            __supply.Type = SupplyType.TonnerCartridge;
            __supply.ColorantValue = "Cyan";

            _printerDevice.SuppliesList.Add(__supply);

            // Magenta
            __supply = new Supply();
            __supply.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.3", _printerDevice).ToString();
            __supply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.28.1.1.2.1.3", PrinterDevice);
            __supply.MaxCapacity = -2;
            __supply.Level = __supply.StatusRemain;
            __supply.Type = SupplyType.TonnerCartridge;
            __supply.ColorantValue = "Magenta";

            _printerDevice.SuppliesList.Add(__supply);

            // Yellow
            __supply = new Supply();
            __supply.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.4", _printerDevice).ToString();
            __supply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.28.1.1.2.1.4", PrinterDevice);
            __supply.MaxCapacity = -2;
            __supply.Level = __supply.StatusRemain;
            __supply.Type = SupplyType.TonnerCartridge;
            __supply.ColorantValue = "Yellow";

            _printerDevice.SuppliesList.Add(__supply);

            // MaintenceKit
            __supply = new Supply();

            // The maintenance kit uses vendor row 5 for both its description and its level. Its
            // part number is parsed from the description.
            __supply.Description = SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.28.1.1.5.1.5", _printerDevice).ToString();
            __supply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.28.1.1.2.1.5", PrinterDevice);
            __supply.MaxCapacity = -2;
            __supply.Level = __supply.StatusRemain;
            __supply.Type = SupplyType.MaintenanceKit;
            __supply.PartNumber = GetPartnumberFromDescription(__supply.Description);
            __supply.ColorantValue = "NoApply";

            _printerDevice.SuppliesList.Add(__supply);
        }

        public override void LoadCountersList()
        {
            //Chama o método padrão para criar o total e a lista de jobs
            new EpsonDefaultEngine(_printerDevice).LoadCountersList();
        }

        /// <summary>
        /// Keeps the trimmed text after the last space, so "Maintenance Box C9345" gives "C9345".
        /// With no space, LastIndexOf is -1, Remove(0, -1) throws, and the catch returns an empty
        /// string.
        /// </summary>
        private string GetPartnumberFromDescription(string description)
        {
            try
            {
                int pos = description.LastIndexOf(" ");

                return description.Remove(0, pos).Trim();
            }
            catch { return string.Empty; }
        }
    }
}
