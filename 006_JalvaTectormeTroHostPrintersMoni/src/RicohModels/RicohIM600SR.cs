/*
 * Overrides firmware text and counters for one model. Firmware is the control reading, then "¬",
 * then the system reading, or an empty string if either read fails. Counters come entirely from
 * RicohDefaultEngine.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using Snmp = JalvaTec.tormeTro.Host.PrintersMonitor.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    class RicohIM600SR : RicohStatistics
    {
        public RicohIM600SR(PrinterDevice printerDevice)
            : base()
        {
            this._printerDevice = printerDevice;
        }

        public override string GetFirmwareVersion()
        {
            try
            {
                string control = Snmp.SnmpHelper.GetResponse(".1.3.6.1.4.1.367.3.2.1.6.1.1.4.1", this._printerDevice).ToString();
                string system = Snmp.SnmpHelper.GetResponse(".1.3.6.1.4.1.367.3.2.1.1.1.2.0", this._printerDevice).ToString();

                return control + "¬" + system;
            }
            catch
            {
                return string.Empty;
            }
        }

        public override void LoadCountersList()
        {
            // base.LoadCountersList is not called, so the counter list holds only what the engine
            // adds for this device.
            RicohDefaultEngine engine = new RicohDefaultEngine(this._printerDevice);
            engine.LoadCountersList();
            
        }
    }
}
