/*
 * Describes a monochrome model whose copy, fax, duplex and scan support are fixed values rather
 * than probed from the device. The constructor runs HPXmlHelper.GetProductUsageDyn on creation and
 * keeps the XML document. The firmware version comes from an SNMP object under the enterprise
 * branch .1.3.6.1.4.1.11. Supplies come from the base load with a toner capacity override, and
 * counters come from HPDefaultModel.
 */
using JalvaTec.Core.Net.Protocols.SNMP;
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System.Xml;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels.HPWebParser;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    public class HPLaserJet400 : HPStatistics
    {
        private XmlDocument xmlDoc;

        public HPLaserJet400(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
            var hpXmlHelper = new HPXmlHelper(_printerDevice, null);
            xmlDoc = hpXmlHelper.GetProductUsageDyn();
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
            try
            {
                // The response text goes through hexToString and its first two characters are
                // removed. Any failure, including text shorter than two characters, gives an empty
                // version.
                return hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.5.0", _printerDevice).ToString()).Remove(0, 2);
            }
            catch
            {
                return string.Empty;
            }
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                if (supply.Type == SupplyType.Toner)
                {
                    // Every toner entry gets the capacity of supply row 1, whatever its own row.
                    supply.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.1", _printerDevice);
                }
            }
        }

        public override void LoadCountersList()
        {
            var defaultModel = new HPDefaultModel(_printerDevice);
            // Counters come entirely from a separate HPDefaultModel built for the same device.
            defaultModel.LoadCountersList();
        }
    }
}
