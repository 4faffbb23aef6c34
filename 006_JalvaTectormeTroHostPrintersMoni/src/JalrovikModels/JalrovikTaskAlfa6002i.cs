/*
 * Gives a monochrome model fixed capability flags, a firmware string of nine SNMP values joined
 * with "¬", and a toner part number from the Printer MIB supplies table. Counters are loaded by
 * the base class first and then adjusted: the Scanner counter is removed, Mono is copied from
 * Total for most types, and four counters are read from vendor paths and added.
 */
#region Imports

using System.Linq;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

#endregion

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    /// <summary>
    /// Model statistics that run the base loaders first and then patch their results for this
    /// device.
    /// </summary>
    class JalrovikTaskAlfa6002i : JalrovikStatistics
    {
        public JalrovikTaskAlfa6002i(PrinterDevice printerDevice)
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

        /// <summary>
        /// This model is reported as monochrome, which is why the counters below set Mono to Total.
        /// </summary>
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

        /// <summary>
        /// Nine fixed suffixes, with separators only between values, so eight "¬" and no trailing
        /// one to strip.
        /// </summary>
        public override string GetFirmwareVersion()
        {
            return SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.1", _printerDevice) + "¬" +
                   SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.2", _printerDevice) + "¬" +
                   SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.3", _printerDevice) + "¬" +
                   SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.4", _printerDevice) + "¬" +
                   SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.5", _printerDevice) + "¬" +
                   SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.6", _printerDevice) + "¬" +
                   SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.7", _printerDevice) + "¬" +
                   SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.8", _printerDevice) + "¬" +
                   SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.9", _printerDevice);
        }

        /// <summary>
        /// Only the first toner in the list gets a part number: the break stops after it. The value
        /// comes from the first row of the Printer MIB marker supplies description column.
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (var supply in _printerDevice.SuppliesList)
            {
                if (supply.Type == SupplyType.Toner)
                {
                    supply.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.1", _printerDevice).ToString();
                    break;
                }
            }
        }


        public override void LoadCountersList()
        {
            base.LoadCountersList();
            // Loops over a copy of the list because removing from CountersList while enumerating
            // it directly would throw.
            foreach (var objCount in _printerDevice.CountersList.ToList())
            {
                if (objCount.Type.Equals(CounterType.Scanner))
                    _printerDevice.CountersList.Remove(objCount);

                // Print jobs, fax transmissions and pages-printed counters keep the Mono value the
                // base class set. Every other remaining counter gets Mono = Total.
                if (objCount.Type != CounterType.PrinterPrints && objCount.Type != CounterType.TransmissionFAX &&
                    objCount.Type != CounterType.PagesePringed)
                    objCount.Mono = objCount.Total;
            }

            // These counters are added after the loop, so they are not touched by the removal or
            // the Mono rule. Each one sets its own Mono, except PrintedBlackAndChr, which sets
            // only Total.
            var total = new Counter(CounterType.Total);
            total.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.1", _printerDevice);
            total.Mono = total.Total;
            Statistic.AddCounter(_printerDevice, total); 

            var copier = new Counter(CounterType.Copier);
            copier.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.2", _printerDevice);
            copier.Mono = copier.Total;
            Statistic.AddCounter(_printerDevice, copier);

            var pagesCopySwitch = new Counter(CounterType.PagesCopySwitch);
            pagesCopySwitch.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.5.1.1.2.1", _printerDevice);
            pagesCopySwitch.Mono = pagesCopySwitch.Total;
            Statistic.AddCounter(_printerDevice, pagesCopySwitch);

            var pagesPrinted = new Counter(CounterType.PrintedBlackAndChr);
            pagesPrinted.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, pagesPrinted);
        }
    }
}
