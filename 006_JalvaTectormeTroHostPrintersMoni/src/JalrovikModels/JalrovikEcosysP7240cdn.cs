/*
 * Fixes this model's capability flags to constant values and reads firmware, supply part numbers
 * and counters over SNMP. The supply load sets each toner's part number from a fixed marker-supply
 * index chosen by its colour. The counter load edits the base counters, replaces every
 * UsedBlackAndWhiteCopiesFb entry with one built from fresh readings, and adds a PrintedPages
 * total.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;
using System.Linq;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    public class JalrovikEcosysP7240cdn : JalrovikStatistics
    {
        public JalrovikEcosysP7240cdn(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// The five capability overrides set constant flags without querying the device: not a
        /// copier, duplex, colour, no fax and no scan.
        /// </summary>
        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = false;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsColor()
        {
            _printerDevice.IsColor = true;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = false;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = false;
        }

        /// <summary>
        /// Returns the text form of a single SNMP value.
        /// </summary>
        public override string GetFirmwareVersion()
        {
            object obj = SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.43.5.4.1.5.1.1", _printerDevice);
            return obj.ToString();
        }

        /// <summary>
        /// After the base load, each toner whose colorant matches case-insensitively gets its part
        /// number from one index: cyan 1, magenta 2, yellow 3, black 4. This replaces any part
        /// number the base load set, and toners with other colorants are left unchanged.
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                if (supply.Type == SupplyType.Toner && supply.ColorantValue.ToLower() == "cyan")//Cyan
                {

                    object obj = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.1", _printerDevice);
                    supply.PartNumber = obj.ToString();
                }

                if (supply.Type == SupplyType.Toner && supply.ColorantValue.ToLower() == "magenta")//Magenta
                {

                    object obj = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.2", _printerDevice);
                    supply.PartNumber = obj.ToString();
                }


                if (supply.Type == SupplyType.Toner && supply.ColorantValue.ToLower() == "yellow")//Yellow
                {

                    object obj = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.3", _printerDevice);
                    supply.PartNumber = obj.ToString();
                }

                if (supply.Type == SupplyType.Toner && supply.ColorantValue.ToLower() == "black")//Black
                {
                    object obj = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.4", _printerDevice);
                    supply.PartNumber = obj.ToString();
                }

            }
        }


        /// <summary>
        /// The base counters are loaded first. The loop then edits or removes some of them before
        /// new counters are added.
        /// </summary>
        public override void LoadCountersList()
        {
            base.LoadCountersList();


            // The loop walks a ToList snapshot, so removing entries from CountersList inside the
            // loop does not disturb the enumeration.
            foreach (Counter counter in _printerDevice.CountersList.ToList())
            {
                if (counter.Type == CounterType.TotalBlackAndWhiteCopies)
                {
                    counter.Mono = 0;
                    counter.Color = 0;
                }

                if (counter.Type == CounterType.UsedBlackAndWhiteCopiesFb)
                {
                    // Every UsedBlackAndWhiteCopiesFb entry from the base load is removed, leaving
                    // the one added below as the only entry of that type.
                    _printerDevice.CountersList.Remove(counter);
                }
            }

            Counter c;
            c = new Counter(CounterType.UsedBlackAndWhiteCopiesFb);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.2.1.1.3.1.1", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.2.1.1.3.1.2", _printerDevice);
            // Total comes from its own reading, not from Mono plus Color.
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.5.1.1.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            Counter pt;
            pt = new Counter(CounterType.PrintedPages);
            // Only Total is set on this counter; Mono and Color keep whatever values a new Counter
            // starts with.
            pt.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.5.1.1.2.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, pt);
        }
    }
}
