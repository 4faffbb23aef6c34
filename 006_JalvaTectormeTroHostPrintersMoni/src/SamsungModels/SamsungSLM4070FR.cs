/*
 * Describes one monochrome printer model that reports duplex, scan, fax and copy capability as
 * fixed flags. Firmware comes from one SNMP value, supplies are retyped after the base loader
 * runs, and counters come from SamsungDefaultEngine on the same device.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Tracer;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SamsungModels
{
    public class SamsungSLM4070FR : SamsungStatistics
    {
        TraceHelper _trace;
        public SamsungSLM4070FR(PrinterDevice printerDevice)
        {
            _trace = new TraceHelper("Monitoration", printerDevice.AddressName);
            _printerDevice = printerDevice;
        }
        public override string GetFirmwareVersion()
        {
            return SnmpHelper.GetResponse(".1.3.6.1.4.1.236.11.5.1.1.1.2.0", _printerDevice).ToString();
        }
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            foreach (Supply item in _printerDevice.SuppliesList)
            {
                if (item.ColorantValue.ToLower() == "black" && item.Type == SupplyType.Toner)
                    item.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.4.1.236.11.5.11.53.61.5.2.1.19.1.1", _printerDevice).ToString();
                // Unlike in the related models, this match does not require type Other. Any supply
                // whose description mentions a transfer roller becomes a TransferKit, even a
                // toner.
                if (item.Description.ToLower().Contains("transfer roller"))
                    item.Type = SupplyType.TransferKit;
                // Runs after the transfer roller check, so only items still typed Other become
                // Drum.
                if (item.Type == SupplyType.Other)
                    item.Type = SupplyType.Drum;
            }
        }
        public override void LoadCountersList()
        {
            SamsungDefaultEngine samsungEngine = new SamsungDefaultEngine(_printerDevice);
            samsungEngine.LoadCountersList();
            
        }
        /// <summary>
        /// All five flags are constant; only color is reported as false.
        /// </summary>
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
        public override void GetIsFax()
        {
            _printerDevice.IsFax = true;
        }
        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }
    }
}
