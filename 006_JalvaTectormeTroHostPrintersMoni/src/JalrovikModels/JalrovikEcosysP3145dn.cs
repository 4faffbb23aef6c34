/*
 * Reads counters, supplies and firmware for a mono duplex model. The capability overrides write
 * fixed values to _printerDevice rather than querying the device. LoadCountersList runs the base
 * load first and copies Total into Mono for Equipament entries. It then adds ID card, print,
 * simplex and duplex-simplex counters through Statistic.AddCounter.
 */
using System;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    /// <summary>
    /// Jalrovik ECOSYS P3145dn reader. It is a mono duplex printer whose firmware string is made of
    /// 15 fields joined by "¬".
    /// </summary>
    public class JalrovikEcosysP3145dn : JalrovikStatistics
    {
        public JalrovikEcosysP3145dn(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override string GetFirmwareVersion()
        {
            string system = ".1.3.6.1.4.1.1347.42.5.4.1.5.";
            string completeStr = "";
            // Each of the first three system values is followed by "¬", so the separator count
            // stays fixed whatever the device returns.
            for (int i = 1; i <= 3; ++i)
            {
                // With ?. a null response gives a null string, which concatenation treats as
                // empty, so a missing value leaves an empty field but keeps its separator.
                completeStr += SnmpHelper.GetResponse(system + i.ToString(), _printerDevice)?.ToString() + "¬";
            }

            system = ".1.3.6.1.4.1.1347.42.5.11.1.3.";
            // The twelve detail values get "¬" between them but not after the last. With all reads
            // present the result has 15 fields and 14 separators, e.g. "a¬b¬c¬d1¬…¬d12".
            for (int i = 1; i <= 12; ++i)
            {
                completeStr += SnmpHelper.GetResponse(system + i.ToString(), _printerDevice)?.ToString();
                if (i != 12) {
                    completeStr += "¬";
                }
            }
            // There is no try/catch here, so any exception thrown by SnmpHelper reaches the
            // caller.
            return completeStr; ;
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
            _printerDevice.IsColor = false;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = false;
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                // Every toner entry is given the value of the same OID, so several toners would
                // all receive one part number.
                if (supply.Type.Equals(SupplyType.Toner))
                {
                    supply.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.1", _printerDevice).ToString();
                }
            }
        }

        public override void LoadCountersList()
        {
            base.LoadCountersList();

            foreach (Counter count in _printerDevice.CountersList)
            {
                // Equals on the enum compares values as == does. The whole Total is copied into
                // Mono and Color is left as it was.
                if (count.Type.Equals(CounterType.Equipament))
                {
                    count.Mono = count.Total;
                }
            }

            Counter idCount = new Counter(CounterType.IdCards);
            idCount.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.5.1.1.2.1", _printerDevice);
            idCount.Mono = idCount.Total; // all prints are accounted as mono
            Statistic.AddCounter(_printerDevice, idCount);
            Counter printsCount = new Counter(CounterType.Print);
            printsCount.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.43.10.1.1.12.1.1", _printerDevice);
            printsCount.Mono = printsCount.Total; // all prints are accounted as mono
            Statistic.AddCounter(_printerDevice, printsCount);

            Counter SimplexCount = new Counter(CounterType.PrintSimplex);
            SimplexCount.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.3", _printerDevice);
            SimplexCount.Mono = SimplexCount.Total; // all prints are accounted as mono
            Statistic.AddCounter(_printerDevice, SimplexCount);

            Counter DuplexSimplexCount = new Counter(CounterType.PrintDuplexSimplex);
            DuplexSimplexCount.Total = SnmpHelper.GetResponseInt32("1.3.6.1.4.1.1347.42.2.1.1.1.6.1.6", _printerDevice);
            DuplexSimplexCount.Mono = DuplexSimplexCount.Total; // all prints are accounted as mono
            Statistic.AddCounter(_printerDevice, DuplexSimplexCount);
        }
    }
}
