/*
 * Describes one Infotec model using the PrinterDevice stored at construction. Capability methods
 * write fixed flags instead of querying, while firmware and serial number come from live SNMP
 * reads, with the two firmware readings joined by '¬'. Counters are gathered by a
 * RicohDefaultEngine on the same device, and supplies stay with the base class.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.Infraestructure;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.Infotec
{
    public class InfotecIS2215 : InfotecStatistics
    {
        public InfotecIS2215(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// These are fixed values, not queried: copier, fax, duplex and scan are set true and color
        /// false on every call.
        /// </summary>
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
            string sysVersion = SnmpHelper.GetResponse(".1.3.6.1.4.1.367.3.2.1.1.1.2.0", _printerDevice).ToString();
            string ctrVersion = SnmpHelper.GetResponse(".1.3.6.1.4.1.367.3.2.1.6.1.1.4.1", _printerDevice).ToString();
            return sysVersion + "¬" + ctrVersion;
        }

        public override string GetSerialNumber()
        {
            return SnmpHelper.GetResponse(".1.3.6.1.4.1.367.3.2.1.2.1.4.0", _printerDevice).ToString();
        }

        /// <summary>
        /// Nothing is kept from the engine, which is built on the same PrinterDevice and dropped
        /// once its LoadCountersList returns.
        /// </summary>
        public override void LoadCountersList()
        {
            var properties = new RicohDefaultEngine(_printerDevice);
            properties.LoadCountersList();
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }
    }
}
