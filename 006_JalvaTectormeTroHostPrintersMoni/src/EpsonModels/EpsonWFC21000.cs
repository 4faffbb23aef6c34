/*
 * Gives an Epson colour model fixed capability flags, vendor SNMP serial and firmware values, and
 * supply and counter lists built from two engines. Supplies come from EpsonDefaultEngineV2 and
 * counters from EpsonDefaultEngine. Supplies described as black ink are swapped for two black
 * entries read from rows 1 and 2 of the standard supply table. A scanner counter summing two
 * vendor rows is appended to the default counters.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System.Linq;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.EpsonModels
{
    internal class EpsonWFC21000 : EpsonStatistics
    {
        public EpsonWFC21000(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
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
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }

        public override string GetFirmwareVersion()
        {
            return SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.2.1.1.2.1.1", _printerDevice).ToString() + " " +
                SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.2.1.1.2.1.3", _printerDevice).ToString();
        }

        public override string GetSerialNumber()
        {
            return SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.1.1.1.5.1", _printerDevice).ToString();
        }

        public override void LoadSuppliesList()
        {
            new EpsonDefaultEngineV2(_printerDevice).LoadSuppliesList();

            // A ToList copy is enumerated so removals change only the live list; the match is a
            // lowered substring test for "black ink".
            foreach (Supply s in _printerDevice.SuppliesList.ToList())
            {
                if (s.Description.ToLower().Contains("black ink"))
                {
                    _printerDevice.SuppliesList.Remove(s);
                }
            }


            Supply s1 = new Supply(SupplyType.generic);
            // The " [K1]" and " [K2]" suffixes distinguish the two black entries, which otherwise
            // carry the same colorant.
            s1.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.1", _printerDevice).ToString() + " [K1]";
            s1.ColorantValue = "Black";
            s1.MaxCapacity = -2;
            // GetResponseInt32 reads the remaining value as an integer, and Level is then set to
            // the same reading.
            s1.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.1", _printerDevice);
            s1.Level = s1.StatusRemain;
            // These entries go through Statistic.AddSupply rather than being added to SuppliesList
            // directly.
            Statistic.AddSupply(_printerDevice, s1);

            Supply s2 = new Supply(SupplyType.generic);
            s2.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.2", _printerDevice).ToString() + " [K2]";
            s2.ColorantValue = "Black";
            s2.MaxCapacity = -2;
            s2.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.2", _printerDevice);
            s2.Level = s2.StatusRemain;
            Statistic.AddSupply(_printerDevice, s2);
        }

        public override void LoadCountersList()
        {
            // Default counters load first and the scanner counter is appended; existing scanner
            // counters are not removed here.
            new EpsonDefaultEngine(_printerDevice).LoadCountersList();
            Counter c = new Counter(CounterType.Scanner);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.4.2.6.1.1.4.3.1", _printerDevice)
                        + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.4.2.6.1.1.4.3.2", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.4.2.6.1.1.7.3.1", _printerDevice)
                        + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.4.2.6.1.1.7.3.2", _printerDevice);
            // Mono is derived; for example, a total of 1000 and color of 400 give 600.
            c.Mono = c.Total - c.Color;
            Statistic.AddCounter(_printerDevice, c);
        }
    }
}
