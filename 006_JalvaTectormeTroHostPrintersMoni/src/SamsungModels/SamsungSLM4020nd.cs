/*
 * Describes one printer model. Firmware comes from a single SNMP value, and the capability flags
 * are fixed with only duplex true. Supplies are retyped after the base loader runs, and counters
 * are loaded by SamsungDefaultEngine on the same device.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SamsungModels
{
    public class SamsungSLM4020nd : SamsungStatistics
    {
        public SamsungSLM4020nd(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override string GetFirmwareVersion()
        {
            return SnmpHelper.GetResponse(".1.3.6.1.4.1.236.11.5.1.1.1.2.0", _printerDevice).ToString();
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
            foreach (Supply item in _printerDevice.SuppliesList)
            {
                // Every black toner item gets the part number, unlike models that stop at the
                // first; colorant values are left as loaded.
                if (item.ColorantValue.ToLower() == "black" && item.Type == SupplyType.Toner)
                    item.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.4.1.236.11.5.11.53.61.5.2.1.19.1.1", _printerDevice).ToString();
                // This check must stay ahead of the Other fallback; otherwise a transfer roller
                // reported as Other would become a Drum.
                if (item.Description.ToLower().Contains("transfer roller") && item.Type == SupplyType.Other)
                    item.Type = SupplyType.TransferKit;
                if (item.Type == SupplyType.Other)
                    item.Type = SupplyType.Drum;
            }
        }
        public override void LoadCountersList()
        {
            // Counters bypass the base LoadCountersList and come only from the default engine.
            SamsungDefaultEngine samsungEngine = new SamsungDefaultEngine(_printerDevice);
            samsungEngine.LoadCountersList();
        }
    }
}
