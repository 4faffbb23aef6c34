/*
 * Reads statistics for a device through direct SNMP queries, without a default engine. Serial
 * number and firmware are each one SNMP string, and counters are a single ImpCounter taken from
 * OIDGeneral. Supplies are five entries read the same way from table indexes 1 to 5: four ink
 * cartridges and a maintenance kit. Each entry gets a description, a level, a percent remaining
 * from GetStatusRemain and a colour name mapped from a colorant index by getColorValue. Capability
 * flags are not overridden here, so the EpsonStatistics implementations apply.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.EpsonModels
{
    internal class EpsonSCS40600 : EpsonStatistics
    {
        public EpsonSCS40600(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }
        public override string GetSerialNumber()
        {
            return SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.1.1.1.5.1", _printerDevice).ToString();
        }
        public override string GetFirmwareVersion()
        {
            return SnmpHelper.GetResponse(".1.3.6.1.2.1.43.15.1.1.6.1.1", _printerDevice).ToString();
        }

        public override void LoadCountersList()
        {
            // Only Total is set here; Mono and Color are not touched.
            Counter counter = new Counter(CounterType.ImpCounter);
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);
        }

        public override void LoadSuppliesList()
        {
            // Each block keeps the same order: level and capacity are read before GetStatusRemain
            // uses them, and the colorant index is read before getColorValue maps it.
            Supply supply = new Supply(SupplyType.InkCartridge);
            supply.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.1", _printerDevice).ToString();
            supply.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.1", _printerDevice);
            int maxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.1", _printerDevice);
            // Percent left is Level*100/max, e.g. 30 of 120 gives 25. Integer division truncates,
            // a max of 0 gives -2, and the read capacity is then replaced by
            // -2 below.
            supply.StatusRemain = GetStatusRemain(supply.Level, maxCapacity);
            supply.ColorantIndex = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.3.1.1", _printerDevice);
            supply.ColorantValue = getColorValue(supply.ColorantIndex);
            supply.MaxCapacity = -2;
            Statistic.AddSupply(_printerDevice, supply);

            Supply supply1 = new Supply(SupplyType.InkCartridge);
            supply1.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.2", _printerDevice).ToString();
            supply1.Level = SnmpHelper.GetResponseInt32("1.3.6.1.2.1.43.11.1.1.9.1.2", _printerDevice);
            maxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.2", _printerDevice);
            supply1.StatusRemain = GetStatusRemain(supply1.Level, maxCapacity);
            supply1.ColorantIndex = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.3.1.2", _printerDevice);
            supply1.ColorantValue = getColorValue(supply1.ColorantIndex);
            supply1.MaxCapacity = -2;
            Statistic.AddSupply(_printerDevice, supply1);

            Supply supply2 = new Supply(SupplyType.InkCartridge);
            supply2.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.3", _printerDevice).ToString();
            supply2.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.3", _printerDevice);
            maxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.3", _printerDevice);
            supply2.StatusRemain = GetStatusRemain(supply2.Level, maxCapacity);
            supply2.ColorantIndex = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.3.1.3", _printerDevice);
            supply2.ColorantValue = getColorValue(supply2.ColorantIndex);
            supply2.MaxCapacity = -2;
            Statistic.AddSupply(_printerDevice, supply2);

            Supply supply3 = new Supply(SupplyType.InkCartridge);
            supply3.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.4", _printerDevice).ToString();
            supply3.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.4", _printerDevice);
            maxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.4", _printerDevice);
            supply3.StatusRemain = GetStatusRemain(supply3.Level, maxCapacity);
            supply3.ColorantIndex = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.3.1.4", _printerDevice);
            supply3.ColorantValue = getColorValue(supply3.ColorantIndex);
            supply3.MaxCapacity = -2;
            Statistic.AddSupply(_printerDevice, supply3);

            // The fifth index is typed as a maintenance kit. Its colorant index goes through the
            // same mapping, so any value outside 1 to 4 yields "NoApply".
            Supply supply4 = new Supply(SupplyType.MaintenanceKit);
            supply4.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.5", _printerDevice).ToString();
            supply4.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.5", _printerDevice);
            maxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.5", _printerDevice);
            supply4.StatusRemain = GetStatusRemain(supply4.Level, maxCapacity);
            supply4.ColorantIndex = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.3.1.5", _printerDevice);
            supply4.ColorantValue = getColorValue(supply4.ColorantIndex);
            supply4.MaxCapacity = -2;
            Statistic.AddSupply(_printerDevice, supply4);
        }

        /// <summary>
        /// Avoids dividing by a zero capacity; otherwise it returns the integer percent, truncated
        /// toward zero. Negative inputs pass through the division, so a level of -3 with a capacity
        /// of 100 gives -3. Level*100 is unchecked int arithmetic, so a level above about 21
        /// million wraps around.
        /// </summary>
        private static int GetStatusRemain(int level, int maxCapacity)
        {
            return maxCapacity != 0 ? level * 100 / maxCapacity : -2;
        }




        /// <summary>
        /// Maps colorant indexes 1 to 4 to "Black", "Cyan", "magenta" and "Yellow" with the casing
        /// shown. Every other index, including 0 and negatives, gives "NoApply".
        /// </summary>
        public string getColorValue(int colorantIndex)
        {
            string str = "";
            if (colorantIndex == 1)
            {
                str = "Black";
            }
            else if (colorantIndex == 2)
            {
                str = "Cyan";
            }
            else if (colorantIndex == 3)
            {
                str = "magenta";
            }
            else if (colorantIndex == 4)
            {
                str = "Yellow";
            }
            else
            {
                str = "NoApply";
            }
            return str;
        }
    }
}
