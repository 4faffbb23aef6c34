/*
 * Builds Sato label-printer statistics. The factory trims the model name and maps "ws2", in any
 * case, to SatoWS208, with the default model for everything else. Counters are one impressions
 * reading, counted entirely as mono, plus a Labels counter with the same total.
 */
using System;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SatoModels;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers

{
    public class SatoStatistics : Statistic
    {
        internal static SatoStatistics GetSatotInstance(JalvaTec.tormeTro.Host.Business.PrinterDevice printerDevice)
        {
            Statistic.LoadModelName(ref printerDevice);

            // Trimming matters because the switch compares the whole name, so padding would send
            // "ws2" to the default model.
            printerDevice.Model = printerDevice.Model.Trim();

            SatoStatistics statistics = null;

            switch (printerDevice.Model.ToLower())
            {
                case "ws2":
                    statistics = new SatoWS208(printerDevice);
                    break;
                default:
                    statistics = new SatoDefaultModel(printerDevice);
                    break;
            }

            return statistics;
        } 
       public override void LoadCountersList()
        {
            Counter counter = new Counter(CounterType.Impressions);
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            counter.Mono = counter.Total;
            AddCounter(_printerDevice, counter);
            //  MONTAR LISTA DE COUNTER
            Counter counterlabel = new Counter(CounterType.Labels); //NOVA VARIÁVAL
            // Labels is not read separately. It copies the impressions total, so both counters
            // always report the same number.
            counterlabel.Total = counter.Total; //NOVA VARIÁVAL
            AddCounter(_printerDevice, counterlabel); 
        }
    }
}
