/*
 * Adjusts the inherited Xerox supplies and counters for a colour model. Supply colorants are
 * inferred from description keywords, Cartridge-type supplies become photoconductors, and the
 * print sheet counter keeps only its total. Capability flags are fixed constants.
 */
using System.Linq;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    public class XeroxWorkCenter7775 : XeroxStatistics
    {
        public XeroxWorkCenter7775(PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        #region LoadSuppliesList

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                // The checks run in order and later matches overwrite earlier ones, so the
                // "r1"–"r4" tests win over colour names: "Drum R2" ends as "Cyan". Entries with no
                // match keep the colorant set by the base class.
                if (supply.Description.ToLower().Contains("black"))
                    supply.ColorantValue = "Black";
                if (supply.Description.ToLower().Contains("cyan"))
                    supply.ColorantValue = "Cyan";
                if (supply.Description.ToLower().Contains("magenta"))
                    supply.ColorantValue = "Magenta";
                if (supply.Description.ToLower().Contains("yellow"))
                    supply.ColorantValue = "Yellow";

                if (supply.Description.ToLower().Contains("r1"))
                    supply.ColorantValue = "Black";
                if (supply.Description.ToLower().Contains("r2"))
                    supply.ColorantValue = "Cyan";
                if (supply.Description.ToLower().Contains("r3"))
                    supply.ColorantValue = "Magenta";
                if (supply.Description.ToLower().Contains("r4"))
                    supply.ColorantValue = "Yellow";
                // The retyping comes after the colorant checks, which do not depend on the type.
                if (supply.Type == SupplyType.Cartridge)
                    supply.Type = SupplyType.PhotoConductor;
            }
        }

        #endregion

        #region LoadCounterList

        public override void LoadCountersList()
        {
            base.LoadCountersList();

            // Only Mono and Color are cleared; the sheet counter's Total from the base class is
            // kept.
            foreach (Counter counter in _printerDevice.CountersList)
            { 
                if (counter.Type == CounterType.PrintSheetCounter)
                {
                    counter.Mono = 0;
                    counter.Color = 0;
                }
            }
        }

        #endregion

        #region GetIs

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsColor()
        {
            _printerDevice.IsColor = true;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }

        #endregion
    }
}
