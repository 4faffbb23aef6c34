/*
 * Configures the MX421ade for the collector. Duplex is forced true, while the other capability
 * flags are left to the base class. Firmware comes from one SNMP object, supplies are retyped by
 * keyword, and counters are gathered by two helper models that write to the same PrinterDevice.
 */
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels
{
    public class LexmarkMX421ade : LexmarkStatistics
    {
        public LexmarkMX421ade(JalvaTec.tormeTro.Host.Business.PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override string GetFirmwareVersion()
        {
            // Nothing here catches an exception from the query or from ToString, so it reaches the
            // caller.
            return (SnmpHelper.GetResponse(".1.3.6.1.4.1.641.1.1.1.0", _printerDevice).ToString());
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            foreach (Supply s in _printerDevice.SuppliesList)
            {
                if (s.Description.ToLower().Contains("imaging"))
                {
                    s.Type = SupplyType.Drum;
                }
                if (s.Description.ToLower().Contains("maintenance"))
                {
                    s.Type = SupplyType.MaintenanceKit;
                }
            }
        }

        /// <summary>
        /// Skips the base counter load. The default Lexmark counters are read first and the scan
        /// counters after, both through helpers that share _printerDevice.
        /// </summary>
        public override void LoadCountersList()
        {
            LexmarkDefaultModel lexmarkCounters = new LexmarkDefaultModel(_printerDevice);
            lexmarkCounters.LoadCountersList();

            LexmarkScan lexmarkScan = new LexmarkScan(_printerDevice);
            lexmarkScan.LoadCountersList();
        }
    }
}
