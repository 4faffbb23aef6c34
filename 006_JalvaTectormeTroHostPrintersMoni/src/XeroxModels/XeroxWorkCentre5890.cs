/*
 * Adjusts the counters produced by the inherited LoadCountersList for this model by editing
 * matching entries of CountersList in place.
 */
using System;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    public class XeroxWorkCentre5890 : XeroxStatistics
    {
        public XeroxWorkCentre5890(PrinterDevice printerDevice)
            
        {
            this._printerDevice = printerDevice;
        }

        #region Overrides

        /// <summary>
        /// Nothing new is created, so a counter type the base did not add stays absent. Prints
        /// keeps its Total but loses Mono and Color.
        /// </summary>
        public override void LoadCountersList()
         {
             base.LoadCountersList();

             foreach (Counter counter in _printerDevice.CountersList)
             {
                 //Total de paginas na unidade copiadora
                 if (counter.Type == CounterType.Prints)
                     counter.Mono = counter.Color = 0;

                 //Total de paginas progressivas 
                 if (counter.Type == CounterType.PrintImages)
                 {
                     // PrintImages becomes counter 7 of sub-unit 1, with Total set to Mono alone.
                     counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.7", this._printerDevice);
                     counter.Total = counter.Mono;
                 }
                 //Total de paginas das unidade de digitalizacao  de todos os MIBS
                 if (counter.Type == CounterType.ScanImages)
                 {
                     // ScanImages sums counter 5 of sub-unit 11 and counter 9 of sub-unit 1, again
                     // with Total equal to Mono.
                     counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.11.20.5", this._printerDevice);
                     counter.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.9", this._printerDevice);
                     counter.Total = counter.Mono;
                 }

             }
         }

        #endregion
       
    }
}
