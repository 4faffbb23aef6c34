/*
 * Describes one monochrome Lexmark model for the printer statistics collector. The constructor
 * binds the device, and the GetIs methods write fixed capability flags onto it. Firmware is read
 * by a single SNMP query. LoadSuppliesList must run the base load first, because its loop only
 * retypes supplies already in _printerDevice.SuppliesList.
 */
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels
{
    public class LexmarkMS621dn : LexmarkStatistics
    {
        public LexmarkMS621dn(JalvaTec.tormeTro.Host.Business.PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// Any exception from the SNMP query or from ToString yields an empty string instead of
        /// reaching the caller.
        /// </summary>
        public override string GetFirmwareVersion()
        {
            try
            {
                return (SnmpHelper.GetResponse(".1.3.6.1.4.1.641.1.1.1.0", _printerDevice).ToString());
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

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            foreach (Supply s in _printerDevice.SuppliesList)
            {
                if (s.Description.ToLower().Contains("imaging"))
                {
                    s.Type = SupplyType.Drum;
                }
                // This check runs after the imaging test, so a description containing both words
                // ends as MaintenanceKit.
                if (s.Description.ToLower().Contains("maintenance"))
                {
                    s.Type = SupplyType.MaintenanceKit;
                }
            }
        }
    }
}
