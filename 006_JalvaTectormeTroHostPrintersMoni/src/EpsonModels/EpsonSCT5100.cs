/*
 * Reports a colour device with no copier, fax, scan or duplex capability, and reads its firmware,
 * serial number and supplies directly over SNMP. Firmware is two SNMP strings joined by a space.
 * The serial number tries one OID and uses a second only when the first returns an empty string.
 * Supplies are five entries from table indexes 1 to 5 with fixed colorant names, and counters come
 * entirely from a fresh EpsonDefaultEngine.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.EpsonModels
{
    class EpsonSCT5100 : EpsonStatistics
    {
        public EpsonSCT5100(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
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
            _printerDevice.IsColor = true;
        }
        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = false;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = false;
        }

        public override string GetFirmwareVersion()
        {
            // The two reads are joined with one space, so "AB12" and "CD34" give "AB12 CD34". If
            // both are empty, the result is a single space.
            return SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.2.1.1.2.1.1", _printerDevice).ToString() + " " + SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.2.1.1.2.1.3", _printerDevice).ToString();
        }
        public override string GetSerialNumber()
        {
            var result = SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.1.1.1.5.1", _printerDevice).ToString();
            // Only an exactly empty string triggers the fallback, so a whitespace-only reply is
            // returned as it is.
            if (result == String.Empty)
            {
                result = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.5.1.1.17.1", _printerDevice).ToString();
            }
            return result;
        }


        public override void LoadSuppliesList()
        {
            // Each supply takes StatusRemain straight from the SNMP reply and copies it into
            // Level. MaxCapacity is fixed at -2, the same value several other models here assign.
            Supply suppyInt = new Supply(SupplyType.BlackToner);
            suppyInt.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.1", _printerDevice).ToString();
            suppyInt.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.1", _printerDevice);
            suppyInt.Level = suppyInt.StatusRemain;
            suppyInt.MaxCapacity = -2;
            // Colorant names are fixed per index in lower case (black, magenta, yellow, cyan), so
            // the colour labels depend on the device keeping this index order.
            suppyInt.ColorantValue = "black";
            Statistic.AddSupply(_printerDevice, suppyInt);

            Supply suppyInt2 = new Supply(SupplyType.BlackToner);
            suppyInt2.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.2", _printerDevice).ToString();
            suppyInt2.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.2", _printerDevice);
            suppyInt2.Level = suppyInt2.StatusRemain;
            suppyInt2.MaxCapacity = -2;
            suppyInt2.ColorantValue = "magenta";
            Statistic.AddSupply(_printerDevice, suppyInt2);

            Supply suppyInt3 = new Supply(SupplyType.BlackToner);
            suppyInt3.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.3", _printerDevice).ToString();
            suppyInt3.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.3", _printerDevice);
            suppyInt3.Level = suppyInt3.StatusRemain;
            suppyInt3.MaxCapacity = -2;
            suppyInt3.ColorantValue = "yellow";
            Statistic.AddSupply(_printerDevice, suppyInt3);

            Supply suppyInt4 = new Supply(SupplyType.BlackToner);
            suppyInt4.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.4", _printerDevice).ToString();
            suppyInt4.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.4", _printerDevice);
            suppyInt4.Level = suppyInt4.StatusRemain;
            suppyInt4.MaxCapacity = -2;
            suppyInt4.ColorantValue = "cyan";
            Statistic.AddSupply(_printerDevice, suppyInt4);

            // The fifth entry is the only one typed as a maintenance kit, and its colorant is
            // "noApply".
            Supply suppyInt5 = new Supply(SupplyType.MaintenanceKit);
            suppyInt5.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.5", _printerDevice).ToString();
            suppyInt5.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.5", _printerDevice);
            suppyInt5.Level = suppyInt5.StatusRemain;
            suppyInt5.MaxCapacity = -2;
            suppyInt5.ColorantValue = "noApply";
            Statistic.AddSupply(_printerDevice, suppyInt5);




        }

        public override void LoadCountersList()
        {
            // Nothing is added or changed after the engine runs, so the counter list is whatever
            // the engine produces.
            EpsonDefaultEngine epsonDefaultEngine = new EpsonDefaultEngine(_printerDevice);
            epsonDefaultEngine.LoadCountersList();

        }
    }
}
