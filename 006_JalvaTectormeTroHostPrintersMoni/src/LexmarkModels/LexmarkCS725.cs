/*
 * Adapts the shared statistics class to one more model, changing only how supply types are
 * assigned after the base class loads them.
 */
using System;
using System.Xml.XPath;

using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.HtmlHelpers;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels
{
    class LexmarkCS725 : LexmarkStatistics
    {
        #region constructors
        public LexmarkCS725(PrinterDevice pd): base()
        {
            _printerDevice = pd;
        }
        #endregion

        #region Load Attributes
        /// <summary>
        /// A phrase match overrides whatever type the base class chose. The second check then sees
        /// only supplies still typed Other and turns one with colorant "black" into an imaging kit.
        /// ColorantValue must be non-null at that point, or the loop throws.
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            // Filtrando descrições para tipo
            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                // Faz testes por texto para alterar tipo
                if ((supply.Description.ToLower().Contains("imaging unit")) ||
                    (supply.Description.ToLower().Contains("imaging kit")) ||
                    (supply.Description.ToLower().Contains("kit de")))
                {
                    supply.Type = SupplyType.ImagingKitCartridge;
                }

                // Não é possivel identificar as cores, pois só retorna valores padrões em
                if ((supply.Type == SupplyType.Other) && (supply.ColorantValue.ToLower() == "black"))
                    supply.Type = SupplyType.ImagingKitCartridge;
            }
        }
        #endregion
    }
}
