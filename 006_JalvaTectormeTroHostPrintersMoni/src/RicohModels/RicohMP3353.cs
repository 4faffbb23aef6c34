using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    /// <summary>
    /// Fixes the capabilities of a mono Ricoh model with copier, fax, duplex and scan.
    /// GetFirmwareVersion reads two SNMP values and joins them with "¬". LoadSuppliesList lets the
    /// base class load supplies, then replaces the drum's StatusRemain with a separate reading.
    /// Counters come from RicohStatistics.
    /// </summary>
    internal class RicohMP3353 : RicohStatistics
    {
        public RicohMP3353(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = true;
        }

        public override void GetIsColor()
        {
            _printerDevice.IsColor = false;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }

        public override string GetFirmwareVersion()
        {
            // There is no catch, so a failed read reaches the caller instead of yielding partial
            // text.
            return SnmpHelper.GetResponse(".1.3.6.1.4.1.367.3.2.1.1.1.2.0", this._printerDevice).ToString() + "¬" + SnmpHelper.GetResponse(".1.3.6.1.4.1.367.3.2.1.6.1.1.4.1", this._printerDevice).ToString();
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            foreach (Supply supply in this._printerDevice.SuppliesList)
            {
                if (supply.Type == SupplyType.Drume)
                {
                    // Only StatusRemain is replaced; Level keeps whatever the base class assigned.
                    // Each drum entry costs one SNMP request.
                    supply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.1", this._printerDevice);
                }
            }
        }
    }
}
