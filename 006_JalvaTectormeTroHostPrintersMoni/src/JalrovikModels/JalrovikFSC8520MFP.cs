/*
 * Adjusts, for one device model, the counter and supply lists that the base statistics class
 * fills. Counters of type Total are left with only their total, and a supply whose description
 * contains "tk" in any case but has no part number gets one derived from that description.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    class JalrovikFSC8520MFP : JalrovikStatistics
    {
        public JalrovikFSC8520MFP(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            base.LoadCountersList();

            //Contadores gerais
            foreach (var counter in _printerDevice.CountersList)
            {
                //zera cores falsas
                if (counter.Type == CounterType.Total)
                {
                    counter.Mono = 0;
                    counter.Color = 0;
                }
            }
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (var supply in _printerDevice.SuppliesList)
            {
                if (supply.Description.ToLower().Contains("tk") && string.IsNullOrEmpty(supply.PartNumber))
                {

                    // Drops the final character of the description, so "TK-100X" becomes "TK-100".
                    // The "tk" match guarantees at least two characters, so Remove is never asked
                    // to cut from an empty string.
                    supply.PartNumber = supply.Description.Remove(supply.Description.Length - 1, 1);
                }
            }
        }
    }
}
