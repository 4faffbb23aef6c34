/*
 * Adjusts the base readings for a colour duplex model. After the base counter load, cancelled
 * items lose their Mono and Color values and every existing Print counter is removed. A new Print
 * counter built from separate mono and colour OIDs is added, along with an ID card counter. Toner
 * part numbers are picked per colorant from four OIDs, and firmware is a single OID read with no
 * exception handling.
 */
using System;
using System.Linq;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    /// <summary>
    /// Jalrovik ECOSYS P5021cdn colour reader. It replaces the base print counter with one that is
    /// split into mono and colour.
    /// </summary>
    public class JalrovikEcosysP5021cdn : JalrovikStatistics
    {
        public JalrovikEcosysP5021cdn(PrinterDevice printerDevice)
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

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = false;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = false;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = false;
        }

        public override string GetFirmwareVersion()
        {
            return SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.43.5.4.1.5.1.1", _printerDevice).ToString();
        }

        public override void LoadCountersList()
        {
            base.LoadCountersList();

            // The loop walks a ToList copy, so removing from CountersList inside it does not
            // disturb the enumeration. Every Print entry is removed, not just the first.
            foreach (Counter count in _printerDevice.CountersList.ToList())
            {
                if (count.Type.Equals(CounterType.CancelledItems))
                {
                    count.Color = count.Mono = 0;
                }
                if (count.Type.Equals(CounterType.Print))
                {
                    _printerDevice.CountersList.Remove(count);
                }
            }

            Counter prints = new Counter(CounterType.Print);

            prints.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.2.1.1.3.1.1", _printerDevice);
            prints.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.2.1.1.3.1.2", _printerDevice);
            // Total is the sum of the two reads, e.g. 1200 mono plus 300 colour gives 1500.
            prints.Total = prints.Color + prints.Mono;
            Statistic.AddCounter(_printerDevice, prints);

            Counter idCount = new Counter(CounterType.IdCards);
            idCount.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.5.1.1.2.1", _printerDevice);
            // Only Total is set on the ID card counter.
            Statistic.AddCounter(_printerDevice, idCount);
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                if (supply.Type.Equals(SupplyType.Toner))
                {
                    // ColorantValue is lowercased before comparing, so "Cyan" or "CYAN" also
                    // match. A toner whose colorant is none of the four names keeps its base
                    // PartNumber.
                    if (supply.ColorantValue.ToLower().Equals("cyan"))
                    {
                        // Cyan, magenta, yellow and black read the part-number OIDs ending .1, .2,
                        // .3 and .4 respectively.
                        supply.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.1", _printerDevice).ToString();
                    }
                    if (supply.ColorantValue.ToLower().Equals("magenta"))
                    {
                        supply.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.2", _printerDevice).ToString();
                    }
                    if (supply.ColorantValue.ToLower().Equals("yellow"))
                    {
                        supply.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.3", _printerDevice).ToString();
                    }
                    if (supply.ColorantValue.ToLower().Equals("black"))
                    {
                        supply.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.4", _printerDevice).ToString();
                    }
                }
            }
        }
    }
}
