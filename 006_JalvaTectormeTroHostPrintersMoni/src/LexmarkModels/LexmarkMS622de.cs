/*
 * Supplies one monochrome Lexmark model to the statistics collector with hard-coded capability
 * flags, a firmware string read from one SNMP object, and supply types corrected by keyword.
 * Counters come unchanged from the base class. Supplies are first loaded by the base and then
 * retyped in place on the shared device.
 */
using System;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels
{
    public class LexmarkMS622de : LexmarkStatistics
    {
        public LexmarkMS622de(JalvaTec.tormeTro.Host.Business.PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override string GetFirmwareVersion()
        {
            try
            {
                // Reads a single entry of a numbered firmware table; a failure in the query or in
                // ToString returns an empty string.
                return (SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.7.1.5", _printerDevice).ToString());
            }
            catch
            {
                return "";
            }
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = false;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = false;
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
            _printerDevice.IsScan = false;
        }

        /// <summary>
        /// This override only delegates, so counter loading matches LexmarkStatistics exactly.
        /// </summary>
        public override void LoadCountersList()
        {
            base.LoadCountersList();
        }
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            foreach (JalvaTec.tormeTro.Host.Business.Supplies.Supply s in _printerDevice.SuppliesList)
            {
                if (s.Description.ToLower().Contains("imaging"))
                {
                    s.Type = JalvaTec.tormeTro.Host.Business.Supplies.SupplyType.Drum;
                }
                // Runs after the imaging check, so MaintenanceKit wins when a description holds
                // both words; other supplies keep the type the base assigned.
                if (s.Description.ToLower().Contains("maintenance"))
                {
                    s.Type = JalvaTec.tormeTro.Host.Business.Supplies.SupplyType.MaintenanceKit;
                }
            }
        }
    }
}
