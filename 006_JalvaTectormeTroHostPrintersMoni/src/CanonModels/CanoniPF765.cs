/*
 * Relabels the supply entries the base class loads for one ink model. Each description is matched
 * exactly after lowercasing, and a match sets ColorantValue and Type. Entries that match none of
 * the five names stay as the base produced them.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.CanonModels
{
    internal class CanoniPF765 : CanonStatistics
    {
        public CanoniPF765(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (var supply in _printerDevice.SuppliesList)
            {
                // Equals needs the whole description to match, so "Black Ink Cartridge" with
                // spaces does not match "blackinkcartridge". Only Type and ColorantValue change,
                // and MaxCapacity and levels stay as loaded.
                if (supply.Description.ToLower().Equals("blackinkcartridge"))
                {
                    supply.ColorantValue = "Black";
                    supply.Type = SupplyType.INK_CARTRIDGE;
                }

                if (supply.Description.ToLower().Equals("cyaninkcartridge"))
                {
                    supply.ColorantValue = "Cyan";
                    supply.Type = SupplyType.INK_CARTRIDGE;
                }

                if (supply.Description.ToLower().Equals("yellowinkcartridge"))
                {
                    supply.ColorantValue = "Yellow";
                    supply.Type = SupplyType.INK_CARTRIDGE;
                }

                if (supply.Description.ToLower().Equals("magentainkcartridge"))
                {
                    supply.ColorantValue = "Magenta";
                    supply.Type = SupplyType.INK_CARTRIDGE;
                }

                if (supply.Description.ToLower().Equals("wasteinktank"))
                {
                    supply.ColorantValue = "NoApply";
                    supply.Type = SupplyType.OpcKitWasteCollectionUnit;
                }
            }
        }
    }
}
