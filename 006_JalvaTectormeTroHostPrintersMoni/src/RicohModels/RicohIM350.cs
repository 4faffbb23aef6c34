/*
 * Describes a model with fixed capabilities and reads its firmware text over SNMP. The Get...
 * overrides set the device flags to mono with copier, duplex, fax and scan instead of querying the
 * device. GetFirmwareVersion joins two firmware readings.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using Snmp = JalvaTec.tormeTro.Host.PrintersMonitor.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    class RicohIM350 : RicohStatistics
    {
        public RicohIM350(PrinterDevice printerDevice) 
            : base()
        {
            this._printerDevice = printerDevice;
        }

        public override void GetIsColor()
        {
            // The flags are constants, so the device reports these values whatever it would answer
            // over SNMP.
            this._printerDevice.IsColor = false;
        }
        public override void GetIsCopier()
        {
            this._printerDevice.IsCopier = true;
        }
        public override void GetIsDuplex()
        {
            this._printerDevice.IsDuplex = true;
        }
        public override void GetIsFax()
        {
            this._printerDevice.IsFax = true;
        }
        public override void GetIsScan()
        {
            this._printerDevice.IsScan = true;
        }

        public override string GetFirmwareVersion()
        {
            // Both reads sit in one try, so a failure in either returns an empty string rather
            // than half a version. On success the result is the system text, then "¬", then the
            // control text.
            try
            {
                string system = Snmp.SnmpHelper.GetResponse(".1.3.6.1.4.1.367.3.2.1.1.1.2.0", this._printerDevice).ToString();
                string control = Snmp.SnmpHelper.GetResponse(".1.3.6.1.4.1.367.3.2.1.6.1.1.4.1", this._printerDevice).ToString();

                return system + "¬" + control;
            }
            catch
            {
                return string.Empty;
            }
        }
    }
}
