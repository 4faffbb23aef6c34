/*
 * Reports one Epson model with fixed capabilities (copier, fax, color and scan on, duplex off) and
 * a serial number read from a vendor OID. Supplies are the Printer MIB marker-supply rows 1 to 4.
 * Each row is read for type, description and level, given MaxCapacity -2, and labelled with a
 * colorant name fixed by its position. Counters come from EpsonDefaultEngine, after which the
 * first TotalScanner counter it produced is dropped.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.EpsonModels
{
    internal class EpsonL575 : EpsonStatistics
    {
        public EpsonL575(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override string GetSerialNumber()
        {
            return SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.1.1.1.5.1", _printerDevice).ToString();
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
            _printerDevice.IsColor = true;
        }

        public override void GetIsDuplex()
        {
            // Duplex is reported as unsupported for this model; it is the only capability set to
            // false here.
            _printerDevice.IsDuplex = false;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }

        public override void LoadSuppliesList()
        {
            Supply supply;

            // The colorant name comes from the row position (1 black, 2 cyan, 3 magenta, 4 yellow)
            // and is not read from the device.
            supply = new Supply();
            supply.MaxCapacity = -2;
            // The raw integer from the marker-supplies type column is cast straight to SupplyType,
            // so SupplyType's numeric values must line up with the values the device reports.
            supply.Type = (SupplyType)SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.5.1.1", _printerDevice);
            supply.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.1", _printerDevice).ToString();
            supply.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.1", _printerDevice);
            // StatusRemain mirrors Level rather than being read separately.
            supply.StatusRemain = supply.Level;
            supply.ColorantValue = "Black";
            Statistic.AddSupply(_printerDevice, supply);

            supply = new Supply();
            supply.MaxCapacity = -2;
            supply.Type = (SupplyType)SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.5.1.2", _printerDevice);
            supply.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.2", _printerDevice).ToString();
            supply.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.2", _printerDevice);
            supply.StatusRemain = supply.Level;
            supply.ColorantValue = "Cyan";
            Statistic.AddSupply(_printerDevice, supply);

            supply = new Supply();
            supply.MaxCapacity = -2;
            supply.Type = (SupplyType)SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.5.1.3", _printerDevice);
            supply.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.3", _printerDevice).ToString();
            supply.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.3", _printerDevice);
            supply.StatusRemain = supply.Level;
            supply.ColorantValue = "Magenta";
            Statistic.AddSupply(_printerDevice, supply);

            supply = new Supply();
            supply.MaxCapacity = -2;
            supply.Type = (SupplyType)SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.5.1.4", _printerDevice);
            supply.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.4", _printerDevice).ToString();
            supply.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.4", _printerDevice);
            supply.StatusRemain = supply.Level;
            supply.ColorantValue = "Yellow";
            Statistic.AddSupply(_printerDevice, supply);
        }

        public override void LoadCountersList()
        {
            // A new engine is created on each call; it fills _printerDevice.CountersList directly,
            // and the loop below then edits that list.
            EpsonDefaultEngine engine = new EpsonDefaultEngine(_printerDevice);
            engine.LoadCountersList();
            foreach (Counter contador in _printerDevice.CountersList)
            {
                // Only the first TotalScanner counter is removed. The break is required because
                // continuing a foreach over a List after Remove would throw
                // InvalidOperationException.
                if (contador.Type == CounterType.TotalScanner)
                {
                    _printerDevice.CountersList.Remove(contador);
                    break;
                }
            }
        }
    }
}
