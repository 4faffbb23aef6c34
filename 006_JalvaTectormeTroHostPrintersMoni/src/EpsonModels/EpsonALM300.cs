/*
 * Adjusts the base Epson statistics for one model. For counters, the first impression counter's
 * total is copied to a new recent-page counter as mono pages, the impression counter's mono and
 * color are zeroed, and every MechCycles counter is dropped. For supplies, Opc and FuserKit
 * entries from the base list are removed. Two entries built from rows 2 and 3 of the Printer-MIB
 * supplies table are then appended, each with a percent from its own capacity reading. The serial
 * comes from the Printer-MIB general serial number.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.EpsonModels
{
    internal class EpsonALM300 : EpsonStatistics
    {
        public EpsonALM300(PrinterDevice printer)
        {
            _printerDevice = printer;
        }

        public override void LoadCountersList()
        {
            base.LoadCountersList();

            foreach (Counter counter in _printerDevice.CountersList)
            {
                if (counter.Type == CounterType.ImpCounter)
                {
                    // Example: an impression total of 5000 becomes a recent-page counter with Mono
                    // and Total 5000, and the impression counter is left with Mono and Color 0.
                    Counter counterRecentPage = new Counter(CounterType.RecentPageCounter);

                    counterRecentPage.Mono = counter.Total;
                    counterRecentPage.Total = counter.Total;

                    Statistic.AddCounter(_printerDevice, counterRecentPage);

                    counter.Mono = 0;
                    counter.Color = 0;

                    // Only the first impression counter is handled.
                    break;
                }                
            }

            // Enumerating a copy lets Remove change the real list, because removing from a List<T>
            // while a foreach walks it throws InvalidOperationException.
            foreach(Counter counter in new List<Counter>(_printerDevice.CountersList))
            {
                if(counter.Type == CounterType.MechCycles)
                {
                    _printerDevice.CountersList.Remove(counter);
                }
            }
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (Supply supply in new List<Supply>(_printerDevice.SuppliesList))
            {
                // The removal runs before the new FuserKit entry is appended below, so that entry
                // survives; swapping the order would drop it.
                if (supply.Type == SupplyType.Opc || supply.Type == SupplyType.FuserKit)
                {
                    // Remove os suprimentos que essa marca de impressora não trabalha
                    _printerDevice.SuppliesList.Remove(supply);
                }
            }

            // Holds row 2's capacity only for the percent; it is not stored on the supply.
            int maxCapacity = 0;

            // Configuração do e passando os dados da Primeira linha
            Supply supplyWasteToner = new Supply();
            supplyWasteToner.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.2", _printerDevice).ToString();
            maxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.2", _printerDevice);
            supplyWasteToner.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.2", _printerDevice);
            supplyWasteToner.MaxCapacity = -2;
            // Percent comes from the capacity read locally, while MaxCapacity stays the -2 marker.
            // Level 500 of 1000 gives 50; a zero capacity gives -2, the unknown value.
            supplyWasteToner.StatusRemain = maxCapacity != 0 ? (supplyWasteToner.Level * 100) / maxCapacity : -2;
            supplyWasteToner.Type = SupplyType.Drum;
            supplyWasteToner.ColorantValue = "Black";

            // Appended straight to SuppliesList instead of through Statistic.AddSupply, unlike the
            // base entries.
            _printerDevice.SuppliesList.Add(supplyWasteToner);

            // Configuração do e passando os dados da Segunda linha
            Supply supplyFuserKit = new Supply();
            supplyFuserKit.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.3", _printerDevice).ToString();
            int biGridCapacidade = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.3", _printerDevice);
            supplyFuserKit.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.3", _printerDevice);
            supplyFuserKit.MaxCapacity = -2;
            // Same formula as row 2: level 200 of capacity 800 gives 25, and a zero capacity gives
            // -2.
            supplyFuserKit.StatusRemain = biGridCapacidade != 0 ? (supplyFuserKit.Level * 100) / biGridCapacidade : -2;
            supplyFuserKit.Type = SupplyType.FuserKit;
            supplyFuserKit.ColorantValue = "NoApply";

            _printerDevice.SuppliesList.Add(supplyFuserKit);

        }

        public override string GetSerialNumber()
        {
            return SnmpHelper.GetResponse(".1.3.6.1.2.1.43.5.1.1.17.1", _printerDevice).ToString();
        }
    }
}
