/*
 * Adjusts firmware text and supply levels for one model on top of RicohStatistics. The firmware
 * string is the base result with the system OID reading appended after "¬". Supply levels are
 * re-read from two fixed OIDs after the base builds the supply list.
 */
using System;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using Snmp = JalvaTec.tormeTro.Host.PrintersMonitor.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    class RicohIM430 : RicohStatistics
    {
        public RicohIM430(PrinterDevice printerDevice)
            : base()
        {
            this._printerDevice = printerDevice;
        }

        public override string GetFirmwareVersion()
        {
            return base.GetFirmwareVersion() + "¬" +
                Snmp.SnmpHelper.GetResponse(".1.3.6.1.4.1.367.3.2.1.1.1.2.0", this._printerDevice).ToString();
        }
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (Supply s in this._printerDevice.SuppliesList)
            {
                if (s.Type == SupplyType.TonerCartridge)
                {
                    // Every toner cartridge entry receives this same reading, and every waste
                    // cartridge entry shares the second OID, so one value is applied per supply
                    // type.
                    s.StatusRemain = Snmp.SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.1", this._printerDevice);
                }
                if (s.Type == SupplyType.WasteCartridge)
                {
                    s.StatusRemain = Snmp.SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.2", this._printerDevice);
                }
            }
        }
    }
}
