/*
 * Reads two supplies of a single-ink model over SNMP, a maintenance kit and one black ink
 * cartridge, and adds them to the PrinterDevice given to the constructor. Every other statistic
 * comes from EpsonStatistics.
 */
using System;

using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Extensions;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.EpsonModels
{
    internal class EpsonETM3180 : EpsonStatistics
    {
        public EpsonETM3180(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadSuppliesList()
        {

            // MaintenceKit
            Supply __supplyMaintenceKit = new Supply(SupplyType.MaintenanceKit);

            // Kit values come from vendor-private OIDs at row 2, and Level mirrors the
            // StatusRemain read here.
            __supplyMaintenceKit.Description = SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.28.1.1.5.1.2", _printerDevice).ToString();
            __supplyMaintenceKit.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.28.1.1.2.1.2", _printerDevice);
            __supplyMaintenceKit.ColorantValue = "NoApply";
            __supplyMaintenceKit.MaxCapacity = -2;
            __supplyMaintenceKit.Level = __supplyMaintenceKit.StatusRemain;
            __supplyMaintenceKit.PartNumber = GetPartnumberFromDescription(__supplyMaintenceKit.Description);

            AddSupply(_printerDevice, __supplyMaintenceKit);


            // Ink Cartridge - Black

            Supply __supplyBlack = new Supply(SupplyType.TonnerCartridge);

            __supplyBlack.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.1", _printerDevice).ToString();
            __supplyBlack.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.1", _printerDevice);
            __supplyBlack.ColorantValue = "Black";
            // Unlike the kit, whose MaxCapacity is fixed at -2, the black cartridge reads its
            // capacity from column 8 of the standard supplies table.
            __supplyBlack.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.1", _printerDevice);
            __supplyBlack.Level = __supplyBlack.StatusRemain;

            AddSupply(_printerDevice, __supplyBlack);
        }

        /// <summary>
        /// Returns the trimmed text after the last space. In "Maintenance Box C9345" the last space
        /// is at 15, so Remove(0, 15) leaves " C9345" and trimming gives "C9345". With no space,
        /// LastIndexOf returns -1, Remove throws, and the catch returns an empty string; a null
        /// description ends the same way.
        /// </summary>
        private string GetPartnumberFromDescription(string description)
        {
            try
            {
                int pos = description.LastIndexOf(" ");

                return description.Remove(0, pos).TrimStart().TrimEnd();
            }
            catch { return string.Empty; }
        }

    }
}
