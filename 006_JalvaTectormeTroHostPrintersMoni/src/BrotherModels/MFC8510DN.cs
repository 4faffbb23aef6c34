/*
 * Builds supplies for this model with the HL5340D loader on the same device, then removes up to
 * three entries by description: one each for toner/ink, fuser unit and laser unit. Counters come
 * from the base class, and afterwards every PagesPerDevice counter keeps only its Total, with Mono
 * and Color reset to zero.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels
{
    class MFC8510DN : BrotherStatistics
    {
        public MFC8510DN(PrinterDevice pd)
        {
            _printerDevice = pd;
        }
        

        public override void LoadSuppliesList()
        {            
            new HL5340D(_printerDevice).LoadSuppliesList();

            foreach (Supply sup in _printerDevice.SuppliesList)
            {
                // Breaking right after Remove keeps the foreach valid, because changing a List<T>
                // during enumeration makes the next MoveNext throw. It also means only the first
                // match for each phrase is removed.
                if (sup.Description.ToLower().IndexOf("toner/ink") > -1)
                {
                    _printerDevice.SuppliesList.Remove(sup);
                    break;
                }
            }

            foreach (Supply sup in _printerDevice.SuppliesList)
            {
                if (sup.Description.ToLower().IndexOf("fuser unit") > -1)
                {
                    _printerDevice.SuppliesList.Remove(sup);
                    break;
                }
            }

            foreach (Supply sup in _printerDevice.SuppliesList)
            {
                if (sup.Description.ToLower().IndexOf("laser unit") > -1)
                {
                    _printerDevice.SuppliesList.Remove(sup);
                    break;
                }
            }
        }

        public override void LoadCountersList()
        {
            base.LoadCountersList();            

            foreach (Counter c in _printerDevice.CountersList)
            {
                if (c.Type == CounterType.PagesPerDevice)
                {
                    c.Mono = 0;
                    c.Color = 0;
                }
            }                             
        }
    }
}
