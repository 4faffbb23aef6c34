/*
 * Describes one model reported as color, duplex, fax, scanner and copier, using fixed flags on
 * _printerDevice. Supplies come from the base class, with ADF maintenance kit entries retyped.
 * Counters are passed to a CanonDefaultEngine2 built for the same device.
 */
using System.Linq;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.CanonModels
{
    public class CanoniRADVC3730 : CanonStatistics
    {
        public CanoniRADVC3730(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void GetIsColor()
        {
            _printerDevice.IsColor = true;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (var supply in _printerDevice.SuppliesList)
            {
                // Looks for the kit's name in several languages as lowercase substrings. A match
                // changes only Type to CleanerKit and leaves description, colorant and levels as
                // loaded. Entries without any of these phrases are untouched.
                if (supply.Description.ToLower().Contains("adf maintenance kit") ||
                    supply.Description.ToLower().Contains("kit de manutenção adf") ||
                    supply.Description.ToLower().Contains("kit de mantenimiento adf") ||
                    supply.Description.ToLower().Contains("adf vedlikeholdssett") ||
                    supply.Description.ToLower().Contains("adf vedligeholdelsessæt") ||
                    supply.Description.ToLower().Contains("kit de manteniment adf") ||
                    supply.Description.ToLower().Contains("zestaw do konserwacji adf") ||
                    supply.Description.ToLower().Contains("kit di manutenzione adf") ||
                    supply.Description.ToLower().Contains("kit d'entretien adf"))
                {
                    supply.Type = SupplyType.CleanerKit;
                }
            }
        }

        public override void LoadCountersList()
        {
            // Each call creates a new CanonDefaultEngine2 that fills counters for _printerDevice.
            // The base counter logic is not called here.
            new CanonDefaultEngine2(_printerDevice).LoadCountersList();            
        }
    }
}
