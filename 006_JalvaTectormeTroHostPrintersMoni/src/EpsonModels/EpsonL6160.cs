/*
 * Reports an Epson model with all capabilities fixed to true and five supplies read from one
 * vendor level table. Counters come from EpsonDefaultEngine, adjusted so scanning is reported as
 * TotalScanner and copies come from separate vendor OIDs. The serial number falls back to the
 * Printer MIB general serial when the base lookup returns an empty string. Each supply has a fixed
 * type, colorant and description, except the last, whose description is read from the device.
 */
using System;
using System.Linq;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.EpsonModels
{
    public class EpsonL6160 : EpsonStatistics
    {
        public EpsonL6160(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void GetIsColor()
        {
            _printerDevice.IsColor = true;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }

        public override string GetSerialNumber()
        {
            string SerialNumber = base.GetSerialNumber(); ;

            // Only an exactly empty string triggers the fallback; any non-empty base value, even
            // whitespace, is returned unchanged.
            if (SerialNumber.Equals(string.Empty))
            {
                SerialNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.5.1.1.17.1", _printerDevice).ToString();
            }

            return SerialNumber;
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        public override void LoadSuppliesList()
        {
            Supply supply = new Supply(SupplyType.Cartridge);

            // Rows 1 to 4 of the vendor level table are read as black, cyan, magenta and yellow
            // bottles; StatusRemain and Level are filled by two separate reads of the same OID.
            supply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.28.1.1.2.1.1", _printerDevice);
            supply.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.28.1.1.2.1.1", _printerDevice);
            supply.MaxCapacity = -2;
            supply.ColorantValue = "Black";
            supply.Description = "Black Ink Bottle";
            Statistic.AddSupply(_printerDevice, supply);

            supply = new Supply(SupplyType.Cartridge);
            supply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.28.1.1.2.1.2", _printerDevice);
            supply.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.28.1.1.2.1.2", _printerDevice);
            supply.MaxCapacity = -2;
            supply.ColorantValue = "Cyan";
            supply.Description = "Cyan Ink Bottle";
            Statistic.AddSupply(_printerDevice, supply);

            supply = new Supply(SupplyType.Cartridge);
            supply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.28.1.1.2.1.3", _printerDevice);
            supply.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.28.1.1.2.1.3", _printerDevice);
            supply.MaxCapacity = -2;
            supply.ColorantValue = "Magenta";
            supply.Description = "Magenta Ink Bottle";
            Statistic.AddSupply(_printerDevice, supply);

            supply = new Supply(SupplyType.Cartridge);
            supply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.28.1.1.2.1.4", _printerDevice);
            supply.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.28.1.1.2.1.4", _printerDevice);
            supply.MaxCapacity = -2;
            supply.ColorantValue = "Yellow";
            supply.Description = "Yellow Ink Bottle";
            Statistic.AddSupply(_printerDevice, supply);

            // Row 5 is treated as the print head cartridge; it has no colorant and takes its
            // description from the matching row of a second vendor table.
            supply = new Supply(SupplyType.PrintHeadCartridge);
            supply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.28.1.1.2.1.5", _printerDevice);
            supply.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.28.1.1.2.1.5", _printerDevice);
            supply.MaxCapacity = -2;
            supply.ColorantValue = "NoApply";
            supply.Description = SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.28.1.1.5.1.5", _printerDevice).ToString();
            Statistic.AddSupply(_printerDevice, supply);
        }

        public override void LoadCountersList()
        {
            EpsonDefaultEngine engine = new EpsonDefaultEngine(_printerDevice);
            engine.LoadCountersList();

            // Iterating a ToList snapshot lets counters be removed from the live list mid-loop.
            // TotalScanScanner counters are retyped in place, and every TotalCopies counter from
            // the engine is dropped so that only the one built below remains.
            foreach (Counter counter in _printerDevice.CountersList.ToList())
            {
                if (counter.Type.Equals(CounterType.TotalScanScanner))
                    counter.Type = CounterType.TotalScanner;

                if (counter.Type.Equals(CounterType.TotalCopies))
                    _printerDevice.CountersList.Remove(counter);
            }

            // Copies are read from a different vendor subtree; for example a total of 1200 and a
            // color count of 450 give Mono 750.
            Counter c = new Counter(CounterType.TotalCopies);
            int total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.4.2.6.1.1.4.3.1", this._printerDevice);
            int color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.4.2.6.1.1.7.3.1", this._printerDevice);
            c.Total = total;
            c.Color = color;
            c.Mono = c.Total - c.Color;
            Statistic.AddCounter(_printerDevice, c);
        }
    }
}
