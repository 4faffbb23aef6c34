/*
 * Describes another model through fixed capability flags and reuses shared counter helpers instead
 * of reading counters itself. Firmware reads the same two OIDs as HPPageWideColorMFPE58650 but in
 * the opposite order, .6.0 first, joined by "¬". Supply loading runs the base class and then
 * retypes every supply still marked Other as MaintenanceKit.
 */
#region Using
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business;
#endregion

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    public class HPPageWideColorMFPP77940 : HPStatistics
    {
        public HPPageWideColorMFPP77940(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsColor()
        {
            _printerDevice.IsColor = true;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }

        public override string GetFirmwareVersion()
        {
            try
            {
                // Each part is the hexToString output minus its first two characters; any
                // exception returns an empty string.
                string hexFirmware_1 = hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.6.0", _printerDevice).ToString()).Remove(0, 2);

                string hexFirmware_2 = hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.5.0", _printerDevice).ToString()).Remove(0, 2);

                return hexFirmware_1 + "¬" + hexFirmware_2;

            }
            catch
            {
                return "";
            }

        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                if (supply.Type == SupplyType.Other)
                {
                    supply.Type = SupplyType.MaintenanceKit;
                }
            }
        }

        public override void LoadCountersList()
        {
            // Three helpers run in sequence against the same device, and each adds its own
            // counters through its own LoadCountersList.
            new HPFutureSmartDefault(_printerDevice).LoadCountersList();
            new HPFourthAccentCountersRule(_printerDevice).LoadCountersList();
            //Scan Jobs 
            new HPScan(_printerDevice).LoadCountersList();
        }
    }
}
