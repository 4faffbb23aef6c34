/*
 * Builds the supply list through the base class, adjusts it for this model, and zeroes one counter
 * type after the base class has loaded the counters. Toner capacities are read again from fixed
 * rows of the max-capacity column, chosen by colour. Opc supplies get their colour from keywords
 * in the description.
 */
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;
using System.Linq;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    class XeroxPhaser6510 : XeroxStatistics 
    {
        public XeroxPhaser6510(Host.Business.PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            // Each toner's MaxCapacity is read again from a fixed row picked by colour (black 1,
            // yellow 2, magenta 3, cyan 4), not from the supply's own index. ColorantValue is
            // lower-cased before comparing, so "Black" matches.
            foreach(Supply e in _printerDevice.SuppliesList)
            {
                if (e.Type == SupplyType.Toner && e.ColorantValue.ToLower() == "black")
                {
                    e.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.1", _printerDevice);
                }

                if (e.Type == SupplyType.Toner && e.ColorantValue.ToLower() == "yellow")
                {
                    e.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.2", _printerDevice);
                }

                if (e.Type == SupplyType.Toner && e.ColorantValue.ToLower() == "magenta")
                {
                    e.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.3", _printerDevice);
                }

                if (e.Type == SupplyType.Toner && e.ColorantValue.ToLower() == "cyan")
                {
                    e.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.4", _printerDevice);
                }

                // The checks do not exclude each other, so a description naming two colours ends
                // with the later match, and cyan is tested last.
                if (e.Type == SupplyType.Opc)
                {
                    if (e.Description.ToLower().Contains("negro") || e.Description.ToLower().Contains("black") || e.Description.ToLower().Contains("preto"))
                    {
                        e.ColorantValue = "Black";
                    }

                    if (e.Description.ToLower().Contains("amarillo") || e.Description.ToLower().Contains("yellow") || e.Description.ToLower().Contains("amarelo"))
                    {
                        e.ColorantValue = "Yellow";
                    }

                    if (e.Description.ToLower().Contains("magenta"))
                    {
                        e.ColorantValue = "Magenta";
                    }

                    if (e.Description.ToLower().Contains("cian") || e.Description.ToLower().Contains("cyan") || e.Description.ToLower().Contains("ciano"))
                    {
                        e.ColorantValue = "Cyan";
                    }
                }
            }
        }

        /// <summary>
        /// Zeroes Mono and Color on every MonoA4EquivalentImpressions counter that the base class
        /// loaded.
        /// </summary>
        public override void LoadCountersList()
        {
            base.LoadCountersList();

            foreach (Counter e in _printerDevice.CountersList)
            {
                if (e.Type == CounterType.MonoA4EquivalentImpressions)
                {
                    e.Mono = e.Color = 0;
                }
            }
        }
    }
}
