using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    /// <summary>
    /// Phaser 8860 MFP: uses the base supply and counter reading, then clears the total counter's
    /// mono and color split and pulls part numbers out of "P/N" descriptions.
    /// </summary>
    class XeroxPhaser8860MFP : XeroxStatistics
    {
        #region [Constructor]
        public XeroxPhaser8860MFP(PrinterDevice pd)
        {
            _printerDevice = pd;
        }
        #endregion

        #region [Method]
        /// <summary>
        /// Methdo to application get information of counter (page counter)
        /// </summary>
        public override void LoadCountersList()
        {
            base.LoadCountersList();
            foreach (Counter counter in _printerDevice.CountersList)
            {
                if (counter.Type == CounterType.PRINT_TOTAL_PAGE)
                {
                    counter.Mono = 0;
                    counter.Color = 0;
                }
            }
        }

        /// <summary>
        /// Method to application get information of supply (toners and drums)
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                try
                {
                    #region [PN - Part Number]
                    //Exemplo: P/N 113R00736, 110 V
                    if (supply.Description.ToLower().IndexOf("p/n") > -1)
                    {
                        int inicioPN = supply.Description.LastIndexOf(" ", supply.Description.IndexOf(","));
                        int tamanhoPN = supply.Description.Length;

                        // The part number is the word before the first comma and the description is cut at the first
                        // comma. A description with no comma throws, and the catch leaves that
                        // supply unchanged.
                        tamanhoPN = supply.Description.IndexOf(",") - inicioPN;
                        string stringPN = supply.Description.Substring(inicioPN, tamanhoPN).Trim();
                        supply.PartNumber = stringPN;
                        supply.Description = supply.Description.Substring(0, supply.Description.IndexOf(",")) + " (" + supply.PartNumber + ")";
                    }
                    #endregion
                }
                catch (Exception) { }
            }
        }
        #endregion
    }
}
