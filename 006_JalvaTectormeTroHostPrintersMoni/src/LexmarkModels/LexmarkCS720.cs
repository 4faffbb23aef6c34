/*
 * Adapts the shared statistics class to another color model with fixed capability flags (color and
 * duplex on; copier, fax and scan off). After the base class loads the supplies, it corrects their
 * types.
 */
using System;
using System.Xml.XPath;

using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.HtmlHelpers;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels
{
    class LexmarkCS720 : LexmarkStatistics
    {
        #region constructors
        public LexmarkCS720(PrinterDevice printerDevice)
            : base()
        {
            // Stores the device in the inherited field that every override reads or writes.
            _printerDevice = printerDevice;
        }
        #endregion

        #region Load Attributes



        public override void GetIsColor()
        {
            // Always is a color printer
            _printerDevice.IsColor = true;
        }

        public override void GetIsDuplex()
        {
            // Always is duplex
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsCopier()
        {
            // Always is not a copier
            _printerDevice.IsCopier = false;
        }

        public override void GetIsFax()
        {
            // Always is not a fax
            _printerDevice.IsFax = false;
        }

        public override void GetIsScan()
        {
            // Always is not scan
            _printerDevice.IsScan = false;
        }

        /// <summary>
        /// Only supplies the base class left as Other are re-examined. A description containing
        /// "imag", "gene" or "trait" makes the supply an imaging kit, and since all three give the
        /// same type, their order does not matter. Types already set by the base class, and every
        /// ColorantValue, stay unchanged.
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            // Filtrando descrições para tipo
            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                // Quando descritivo é other, faz testes por texto para alterar tipo
                if (supply.Type == SupplyType.Other)
                {
                    if (supply.Description.ToLower().Contains("imag"))
                        supply.Type = SupplyType.ImagingKitCartridge;

                    if (supply.Description.ToLower().Contains("gene"))
                        supply.Type = SupplyType.ImagingKitCartridge;

                    if (supply.Description.ToLower().Contains("trait"))
                        supply.Type = SupplyType.ImagingKitCartridge;
                }
            }
        }
        #endregion
    }
}
