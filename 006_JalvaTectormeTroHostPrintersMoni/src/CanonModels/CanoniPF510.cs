/*
 * Adjusts the generic Canon readings for a model whose serial comes from one vendor SNMP OID and
 * whose counters are reduced to a single total. Its supplies are retyped and named from their
 * description text after the base class has loaded them.
 */
using System;
using System.Linq;

using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

using JalvaTec.tormeTro.Host.PrintersMonitor.Business;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.Controllers.Snmp.Services;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.CanonModels
{
    class CanoniPF510 : CanonStatistics
    {
        public CanoniPF510(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
        }

        public override string GetSerialNumber()
        {
            return SnmpHelper.GetResponse(".1.3.6.1.4.1.1602.1.2.1.8.1.3.1.1", _printerDevice).ToString();
        }

        public override void LoadCountersList()
        {
            // Only one counter is produced, with its type taken from the numeric cast and Total
            // read from the inherited OIDGeneral; the base counters are not loaded.
            Counter counter = new Counter((CounterType)20);
            counter.Total = SnmpHelper.GetResponseInt32(this.OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            // Numbers matte black cartridges in list order so identical descriptions stay
            // distinct: the first gets " 01", the second " 02".
            int i = 1;
            foreach(Supply supply in _printerDevice.SuppliesList)
            {
                if (supply.Description.ToLower().Contains("cartridge"))
                {
                    supply.Type = SupplyType.INK_CARTRIDGE;
                }

                // Runs after the cartridge check, so a description containing both words ends up
                // as WASTE_INK.
                if (supply.Description.ToLower().Contains("waste"))
                {
                    supply.Type = SupplyType.WASTE_INK;
                }

                if (supply.Type == SupplyType.INK_CARTRIDGE)
                {
                    if (supply.Description.ToLower().Contains("mattblack"))
                    {
                        supply.ColorantValue = "MatteBlack";
                        supply.Description = supply.Description + " 0" + i.ToString();
                        i++;
                    }
                    else
                    {
                        // Removal is case-sensitive: "CyanInkCartridge" gives "Cyan", while any
                        // other casing leaves the description whole.
                        supply.ColorantValue = supply.Description.Replace("InkCartridge", "");
                    }
                }

                supply.MaxCapacity = -2;
            }
        }
    }
}
