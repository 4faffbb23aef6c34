/*
 * Refines the base readings for one model. Firmware is two SNMP values joined into one labelled
 * string, and the counter load adjusts the base results before adding an extra black-and-white
 * counter.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using System;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    class JalrovikFS4300dn : JalrovikStatistics
    {
        public JalrovikFS4300dn(PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        public override string GetFirmwareVersion()
        {
            // The result reads "System:<value>¬Engine:<value>", so any code splitting it must
            // split on the ¬ character.
            return "System:" + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.1", _printerDevice).ToString() + "¬" + "Engine:" + SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.2", _printerDevice).ToString();
        }

        public override void LoadCountersList()
        {
            // This has to run first, because the loop only sees counters the base load has already
            // placed in CountersList.
            base.LoadCountersList();
            foreach (Counter item in _printerDevice.CountersList)
            {
                // Only A4 and Letter are forced to all mono, and other counters keep the base
                // values.
                if (item.Type == CounterType.TotalA4 || item.Type == CounterType.TotalLetter)
                {
                    item.Mono = item.Total;
                }
            }
            Counter c = new Counter(CounterType.TotalPagesBlackAndWhite);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.43.10.1.1.12.1.1", _printerDevice);
            c.Mono = c.Total;
            Statistic.AddCounter(_printerDevice, c);
        }
    }
}
