/*
 * Adjusts the X464de supply list using values read next to labels on the status page. If any
 * supply is described as "cilindro fotocondutor", the list is left unchanged. Otherwise the
 * percentage is copied into an existing maintenance supply, and a "Unidade FC" supply is added
 * from the "pckit" value.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels
{
    public class LexmarkX464de : LexmarkStatistics, ILexmarkSupplySetter
    {
        public LexmarkX464de(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
        }

        public void SetSupplies(HtmlHelper parser, List<Supply> supplies)
        {
            foreach(Supply supply in supplies)
            {
                string desc = supply.Description.ToLower();
                if(desc.Contains("cilindro fotocondutor"))
                {
                    return;
                }
            }

            if (parser.GetValueAtRigthOf("maintenance"))
            {
                Supply maintenance = LexmarkWebWrapper.GetTarget(supplies, "maintenance");
                
                if (maintenance != null)
                {
                    maintenance.StatusRemain = parser.ValueBuffer;

                    // The level is the remaining percentage of capacity. For example, 40 remaining
                    // with a capacity of 5000 gives 2000.
                    maintenance.Level = maintenance.StatusRemain * maintenance.MaxCapacity / 100;
                }
            }

            if (parser.GetValueAtRigthOf("pckit"))
            {
                Supply fc = new Supply();

                fc.StatusRemain = parser.ValueBuffer;
                fc.Description = "Unidade FC";
                fc.ColorantValue = "Black";
                fc.MaxCapacity = 30000;
                // The capacity is fixed at 30000, so a remaining value of 50 gives a level of
                // 15000.
                fc.Level = fc.MaxCapacity * fc.StatusRemain / 100;
                fc.Type = SupplyType.FcPrintUnit;

                supplies.Add(fc);
            }
        }

        
    }
}
