/*
 * Describes another HP colour MFP model whose capability flags are all fixed to true, with
 * supplies and counters taken from shared HP loaders and then corrected. Supplies come from
 * HPFutureSmartDefault rather than the base class, and four reported supply types are remapped to
 * the types this model uses. Counters come from HPDefaultModel, and its first duplex counter is
 * removed before HPDuplexEngine adds its own counters.
 */
using System.Linq;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    public class HPColorLaserJetMFPM680 : HPStatistics
    {
        public HPColorLaserJetMFPM680(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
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
        /// Obtém a lista com os dados referentes aos suplemntos.
        /// </summary>
        public override void LoadSuppliesList()
        {
            // The FutureSmart loader fills this device's SuppliesList, which the loop below then
            // edits in place.
            HPFutureSmartDefault hPFutureSmartDefaults = new HPFutureSmartDefault(this._printerDevice);
            hPFutureSmartDefaults.LoadSuppliesList();

            // The checks are separate ifs on the current type, so each one sees the type as left
            // by the checks before it in the same pass.
            foreach (Supply supItem in this._printerDevice.SuppliesList)
            {
                if (supItem.Type == SupplyType.TonerMagenta)
                {
                    supItem.Type = SupplyType.MaintMediaFeeder;
                }

                if (supItem.Type == SupplyType.PrintHead)
                {
                    supItem.Type = SupplyType.OtherSupplies;
                }

                if (supItem.Type == SupplyType.FuserCleaningPad)
                {
                    supItem.Type = SupplyType.Staples;
                }

                if (supItem.Type == SupplyType.Other)
                {
                    supItem.Type = SupplyType.MaintKit;
                }
            }
        }

        /// <summary>
        /// Obtém a lista com os dados referentes ao contador de UsePages.
        /// </summary>
        public override void LoadCountersList()
        {  
            HPDefaultModel hPDefaultModel = new HPDefaultModel(this._printerDevice);
            hPDefaultModel.LoadCountersList();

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
    }
}
