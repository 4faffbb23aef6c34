/*
 * Loads counters through OceDefaultModel for the same device, then adjusts the resulting list so
 * that both black-paper counter types report their Total as Mono.
 */
using System;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.OceModels
{
    internal class OceVarioPrint110 : OceStatistics
    {
        public OceVarioPrint110(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            var default_model = new OceDefaultModel(_printerDevice);
            default_model.LoadCountersList();
            // Because this walks every counter on the device after loading, it also touches any
            // counters that were already in the list.
            foreach (var o_counter in _printerDevice.CountersList)
            {
                if (o_counter.Type == CounterType.PrintedBlackPaper || o_counter.Type == CounterType.PrintedBlackPaperDouble)
                {
                    o_counter.Mono = o_counter.Total;
                }
            }
        }

    }
}
