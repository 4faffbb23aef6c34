/*
 * Describes a monochrome HP multifunction model. The capability flags are fixed, the firmware
 * string is built from two labelled SNMP values, counters are handed to two shared loaders, and
 * supplies are extended and retyped. LoadSuppliesList lets the base class build the list, then
 * adds five maintenance items read from supply rows 12 to 16. It then walks SuppliesList, setting
 * types and part numbers from Portuguese description fragments and per-row description OIDs.
 */
using System.Collections.Generic;
using System.Linq;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    public class HPLaserJetMFPE72525 : HPStatistics
    {
        public HPLaserJetMFPE72525(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }
        public override string GetFirmwareVersion()
        {
            try
            {
                // Revision comes from .6.0 and the data code from .5.0, the reverse of the order
                // in the unlabelled E62655 and E72535 strings. Each value loses its first two
                // characters after hexToString, and any failure returns an empty string.
                var firmwareRevision = hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.6.0", _printerDevice)).ToString().Remove(0, 2);
                var dataCode = hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.5.0", _printerDevice)).ToString().Remove(0, 2);

                return "FirmwareRevision:" + firmwareRevision
                       + "¬FirmwareDataCode:" + dataCode;
            }
            catch
            {
                return "";
            }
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

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            // Each added kit takes its description and its level from the same row index of two
            // SNMP columns. MaxCapacity is fixed at -2, Level and StatusRemain hold the same
            // reading, and ColorantValue is set to 'NoApply'. None of these reads is in a try, so
            // an SNMP failure ends the method before the later kits are added.
            var pickupRollerKit = new Supply(SupplyType.Maintenance);
            pickupRollerKit.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.12", _printerDevice).ToString();
            pickupRollerKit.MaxCapacity = -2;
            pickupRollerKit.Level = pickupRollerKit.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.12", _printerDevice);
            pickupRollerKit.ColorantValue = "NoApply";
            Statistic.AddSupply(_printerDevice, pickupRollerKit);

            var separationPadKit = new Supply(SupplyType.Maintenance);
            separationPadKit.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.13", _printerDevice).ToString();
            separationPadKit.MaxCapacity = -2;
            separationPadKit.Level = separationPadKit.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.13", _printerDevice);
            separationPadKit.ColorantValue = "NoApply";
            Statistic.AddSupply(_printerDevice, separationPadKit);

            var transferFuserEventLogInk = new Supply(SupplyType.Maintenance);
            transferFuserEventLogInk.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.14", _printerDevice).ToString();
            transferFuserEventLogInk.MaxCapacity = -2;
            transferFuserEventLogInk.Level = transferFuserEventLogInk.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.14", _printerDevice);
            transferFuserEventLogInk.ColorantValue = "NoApply";
            Statistic.AddSupply(_printerDevice, transferFuserEventLogInk);

            var transferRullerKit = new Supply(SupplyType.Maintenance);
            transferRullerKit.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.15", _printerDevice).ToString();
            transferRullerKit.MaxCapacity = -2;
            transferRullerKit.Level = transferRullerKit.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.15", _printerDevice);
            transferRullerKit.ColorantValue = "NoApply";
            Statistic.AddSupply(_printerDevice, transferRullerKit);

            var fankit = new Supply(SupplyType.Maintenance);
            fankit.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.16", _printerDevice).ToString();
            fankit.MaxCapacity = -2;
            fankit.Level = fankit.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.16", _printerDevice);
            fankit.ColorantValue = "NoApply";
            Statistic.AddSupply(_printerDevice, fankit);

            // The description checks are separate ifs, so a later match overwrites the type set by
            // an earlier one.
            foreach (var supply in _printerDevice.SuppliesList)
            {
                if (supply.Description.ToLower().Contains("transferir roletes"))
                {
                    supply.Type = SupplyType.InkAcquisitionUnit;
                    // The part number comes from a fixed row of the description column, with a
                    // fixed count of leading characters removed (22 here). Remove throws when the
                    // response is shorter than that count, and this method does not catch it.
                    supply.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.4", _printerDevice).ToString().Remove(0, 22);
                }
                if (supply.Description.ToLower().Contains("kit do fusor"))
                {
                    supply.Type = SupplyType.FuserKit;
                }
                if (supply.Description.ToLower().Contains("unid col toner"))
                {
                    supply.Type = SupplyType.WASTE_TONER_BOTTLE;
                    supply.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.6", _printerDevice).ToString().Remove(0, 18);
                }
                if (supply.Description.ToLower().Contains("rolete coletor"))
                {
                    supply.Type = SupplyType.Maintenance;
                    supply.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.7", _printerDevice).ToString().Remove(0, 22);
                }
                if (supply.Description.ToLower().Contains("rolete separador"))
                {
                    supply.Type = SupplyType.Maintenance;
                    supply.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.8", _printerDevice).ToString().Remove(0, 24);
                }
                // These type checks see each supply's type as it stands after the description
                // checks above, and each type uses its own row and prefix length.
                if (supply.Type == SupplyType.Toner)
                {
                    supply.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.1", _printerDevice).ToString().Remove(0, 18);
                }
                if (supply.Type == SupplyType.Ink)
                {
                    // Ink entries are set to the 'Black' colorant before their part number is
                    // read.
                    supply.ColorantValue = "Black";
                    supply.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.2", _printerDevice).ToString().Remove(0, 16);
                }
                if (supply.Type == SupplyType.Drum)
                {
                    supply.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.3", _printerDevice).ToString().Remove(0, 19);
                }
            }
        }

        public override void LoadCountersList()
        {
            // The FutureSmart default counters load before the scan counters, and both loaders
            // write to the same device.
            new HPFutureSmartDefault(_printerDevice).LoadCountersList();
            new HPScan(_printerDevice).LoadCountersList();
        }
    }
}
