/*
 * Adapts the shared Xerox statistics to this model. Firmware is built from five labelled SNMP
 * values, and counters come from the base loader with the mono and color split removed from total
 * meters.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    internal class XeroxColorQube8880DN : XeroxStatistics
    {
        public XeroxColorQube8880DN(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// Each value comes from its own SNMP call, and the values are joined with "¬", e.g.
        /// "System:a¬Operating System:b¬PostScript:c¬Engine:d¬Network:e".
        /// </summary>
        public override string GetFirmwareVersion()
        {
            return "System:" + SnmpHelper.GetResponse(".1.3.6.1.2.1.25.6.3.1.2.2500", _printerDevice).ToString() + "¬" +
                   "Operating System:" + SnmpHelper.GetResponse(".1.3.6.1.2.1.25.6.3.1.2.4", _printerDevice).ToString() + "¬" +
                   "PostScript:" + SnmpHelper.GetResponse(".1.3.6.1.2.1.25.6.3.1.2.1", _printerDevice).ToString() + "¬" +
                   "Engine:" + SnmpHelper.GetResponse(".1.3.6.1.2.1.25.6.3.1.2.3", _printerDevice).ToString() + "¬" +
                   "Network:" + SnmpHelper.GetResponse(".1.3.6.1.2.1.25.6.3.1.2.2", _printerDevice).ToString();
        }

        public override void LoadCountersList()
        {
            // The base loader must run first so that CountersList is filled before the loop
            // adjusts it.
            base.LoadCountersList();

            foreach (var counter in _printerDevice.CountersList)
            {
                if (counter.Type == CounterType.MeterTotal)
                {
                    // MeterTotal counters keep only Total; their Mono and Color values from the
                    // base are reset to 0.
                    counter.Mono = counter.Color = 0;
                }
            }
        }
    }
}
