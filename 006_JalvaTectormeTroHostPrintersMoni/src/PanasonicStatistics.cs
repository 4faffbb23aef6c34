/*
 * Builds Panasonic statistics over SNMP. The factory loads the model name, may replace it with a
 * second query, and picks either a model-specific subclass or the default one. Counter loading
 * adds five counters, each read from its own vendor OID or from a sum of OIDs. The serial number
 * has its spaces stripped when it contains a marker string.
 */
using System;

using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.PanasonicModels;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers

{
    public abstract class PanasonicStatistics : Statistic
    {
        internal static PanasonicStatistics GetPanasonicInstance(JalvaTec.tormeTro.Host.Business.PrinterDevice printerDevice)
        {
            Statistic.LoadModelName(ref printerDevice);

            // The comparison ignores case. Only for this base name is the model re-read from a
            // vendor OID, and that reply replaces the stored name and decides the switch below.
            if (printerDevice.Model.ToLower() == "kx-mb2545")
                printerDevice.Model = SnmpHelper.GetResponse(".1.3.6.1.4.1.258.1.2.1.2.0", printerDevice).ToString();

            PanasonicStatistics statistics = null;

            // Only "kx-mb2545la", in any letter case, gets its own class. Every other name,
            // including a "kx-mb2545" that was not refined, falls to the default model.
            switch (printerDevice.Model.ToLower())
            {
                case "kx-mb2545la":
                    statistics = new PanasonicKXmb2545la(printerDevice);
                    break;
                default:
                    statistics = new PanasonicDefaultModel(printerDevice);
                    break;
            }

            return statistics;
        }

        public override void LoadCountersList()
        {
            Counter counter = new Counter(CounterType.Impressions);
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            // The whole impressions total is counted as mono.
            counter.Mono = counter.Total;
            AddCounter(_printerDevice, counter);
            
            // Copies combine four readings, while fax, prints and scans below each take one. Every
            // counter is added whatever its value, zero included.
            counter = new Counter(CounterType.Copies);
            counter.Total =  SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.258.402.1.4.2.1.7.3", _printerDevice);
            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.258.402.1.4.2.1.7.4", _printerDevice);
            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.258.402.1.4.2.1.7.7", _printerDevice);
            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.258.402.1.4.2.1.7.8", _printerDevice);
            AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.Fax);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.258.402.1.4.2.1.7.9", _printerDevice);
            AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.Prints);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.258.402.1.4.2.1.7.5", _printerDevice);
            AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.Scans);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.258.402.1.4.2.1.7.6", _printerDevice);
            AddCounter(_printerDevice, counter);            
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }

        public override string GetSerialNumber()
        {
            string serialNumber = SnmpHelper.GetResponse(".1.3.6.1.4.1.258.405.1.1.1.4.0", _printerDevice).ToString();
            // Spaces are removed only when the reply contains "rlu" in any case. For example, "RLU
            // 12 34" becomes "RLU1234", and other serials pass through unchanged.
            if (serialNumber.ToLower().IndexOf("rlu") > -1)
                serialNumber = serialNumber.Replace(" ", "");

            return serialNumber;
        }        
    }
}
