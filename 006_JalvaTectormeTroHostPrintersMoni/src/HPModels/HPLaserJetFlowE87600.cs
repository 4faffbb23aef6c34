/*
 * Marks one HP model as copier, fax, color, duplex and scanner through fixed flags. All counters
 * come from HPFutureSmartDefault, and missing colorant values are filled in from supply
 * descriptions.
 */
using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    class HPLaserJetFlowE87600 : HPStatistics
    {
        public HPLaserJetFlowE87600(PrinterDevice pd) { this._printerDevice = pd; }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = true;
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
            _printerDevice.IsScan = true;
        }

        /// <summary>
        /// Only supplies whose ColorantValue is exactly "NoApply" are touched. All others keep the
        /// value the base class set.
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            foreach (var supply in _printerDevice.SuppliesList)
            {
                if (supply.ColorantValue.Equals("NoApply"))
                {
                    // The checks run in the order black, cyan, magenta, yellow, each using
                    // English, Spanish or Portuguese words, and the first hit wins. A description
                    // naming both black and cyan becomes "black". With no hit, the value stays
                    // "NoApply".
                    if (supply.Description.ToLower().IndexOf("black") > -1 || supply.Description.ToLower().Contains("negro") || supply.Description.ToLower().Contains("preto"))
                    {
                        supply.ColorantValue = "black";
                    }
                    else if (supply.Description.ToLower().IndexOf("cyan") > -1 || supply.Description.ToLower().Contains("ciano") || supply.Description.ToLower().Contains("cian"))
                    {
                        supply.ColorantValue = "cyan";
                    }
                    else if (supply.Description.ToLower().IndexOf("magenta") > -1)
                    {
                        supply.ColorantValue = "magenta";
                    }
                    else if (supply.Description.ToLower().IndexOf("yellow") > -1 || supply.Description.ToLower().Contains("amarillo") || supply.Description.ToLower().Contains("amarelo"))
                    {
                        supply.ColorantValue = "yellow";
                    }
                    else
                    {
                        supply.ColorantValue = "NoApply";
                    }
                }
            }
        }

        /// <summary>
        /// Every counter comes from HPFutureSmartDefault; nothing model-specific is added.
        /// </summary>
        public override void LoadCountersList()
        {
            new HPFutureSmartDefault(_printerDevice).LoadCountersList();
        }
    }
}
