/*
 * Model profile that reads the serial number from its own SNMP value and post-processes the base
 * supply list.
 */
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.CanonModels
{
    using JalvaTec.Core.Net.Protocols.SNMP;
    using JalvaTec.tormeTro.Host.Business;
    using JalvaTec.tormeTro.Host.Business.Supplies;
    using System;

    internal class CanonPRO2000 : CanonStatistics
    {
        public CanonPRO2000(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override string GetSerialNumber()
        {
            return SnmpHelper.GetResponse(".1.3.6.1.4.1.1602.1.2.1.8.1.3.1.1", _printerDevice).ToString();
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            // This runs after the base load. Spaces are removed from each supply's colorant, so
            // "Photo Black" becomes "PhotoBlack". Each supply also gets MaxCapacity -2, and waste
            // tanks get NoApply as their colorant.
            foreach (var item in _printerDevice.SuppliesList)
            {
                item.ColorantValue = item.ColorantValue.Replace(" ", "");
                item.MaxCapacity = -2;

                if (item.Type == SupplyType.WasteTank)
                {
                    item.ColorantValue = "NoApply";
                }
            }
        }
    }
}
