/*
 * Uses the inherited counter loading unchanged except that the Prints counter's Mono is cleared
 * afterwards.
 */
using System;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    public class XeroxWorkCentre5945 : XeroxStatistics
    {
        public XeroxWorkCentre5945(PrinterDevice printerDevice)
            
        {
            this._printerDevice = printerDevice;
        }

        #region Overrides

        public override void LoadCountersList()
        {

            base.LoadCountersList();

            // List.Find returns null when no Prints counter exists, so this relies on the base
            // having added one.
            Counter counter = _printerDevice.CountersList.Find(x => x.Type ==  CounterType.Prints);
            counter.Mono = 0;

        }

        #endregion
        
    }
}
