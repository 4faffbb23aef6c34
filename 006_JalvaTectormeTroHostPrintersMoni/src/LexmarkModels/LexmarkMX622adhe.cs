/*
 * Covers the MX622adhe with fixed flags marking a monochrome duplex copier with fax and scan.
 * Firmware comes from one SNMP object, with an empty-string fallback. Counters come from the base
 * class followed by LexmarkScan, and a single supply is renamed after the base load.
 */
using System;
using System.ComponentModel;
using System.Linq;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels
{
    public class LexmarkMX622adhe : LexmarkStatistics
    {
        public LexmarkMX622adhe(JalvaTec.tormeTro.Host.Business.PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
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
            // A failed query or ToString gives string.Empty instead of an exception.
            try
            {
                return (SnmpHelper.GetResponse(".1.3.6.1.4.1.641.1.1.1.0", _printerDevice).ToString());
            }
            catch
            {
                return string.Empty;
            }
        }

        public override void LoadCountersList()
        {
            base.LoadCountersList();

            // Runs second, after the base load, on the same PrinterDevice.
            LexmarkScan lexmarkScan = new LexmarkScan(_printerDevice);
            lexmarkScan.LoadCountersList();
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            foreach (Supply s in _printerDevice.SuppliesList)
            {
                if (s.Description.ToLower().Contains("maintenance"))
                {
                    s.Type = SupplyType.MaintenanceKit;
                    // Stops at the first supply whose description mentions maintenance, so any
                    // later match keeps its base type.
                    break;
                }
            }
        }
    }
}
