#region Imports

using System.Linq;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

#endregion

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    public class JalrovikTaskAlfa6003i : JalrovikStatistics
    {
        public JalrovikTaskAlfa6003i(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// Joins fifteen consecutive suffixes, 1 to 15, under one prefix. The check on i puts "¬"
        /// between values only, so there are fourteen separators and no trailing one.
        /// </summary>
        public override string GetFirmwareVersion()
        {
            const string oidGeneral = ".1.3.6.1.4.1.1347.42.5.11.1.3.";
            var          fvResult   = "";

            for (var i = 1; i <= 15; i++)
            {
                fvResult += SnmpHelper.GetResponse(oidGeneral + i, _printerDevice) + "";
                if (i != 15)
                    fvResult += "¬";
            }

            return fvResult;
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
        /// Reported as monochrome, matching the Mono = Total copies in LoadCountersList.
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
        /// Unlike the 6002i model there is no break, so every toner supply in the list gets the
        /// same part number from the first row of the Printer MIB supplies description column.
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (var supply in _printerDevice.SuppliesList)
            {
                if (supply.Type.Equals(SupplyType.Toner))
                    supply.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.1", _printerDevice).ToString();
            }

        }

        /// <summary>
        /// Base counters come first. The copy made by ToList lets the loop remove the Scanner
        /// counter from the live list safely.
        /// </summary>
        public override void LoadCountersList()
        {
            base.LoadCountersList();

            foreach (var objCount in _printerDevice.CountersList.ToList())
            {
                if (objCount.Type.Equals(CounterType.Scanner))
                    _printerDevice.CountersList.Remove(objCount);

                // Only Service1, Serv3Feed and Serv5Feed get Mono from Total. Every other base
                // counter keeps whatever Mono the base class set.
                if (objCount.Type.Equals(CounterType.Service1) || objCount.Type.Equals(CounterType.Serv3Feed) || objCount.Type.Equals(CounterType.Serv5Feed))
                    objCount.Mono = objCount.Total;

            }

            // Added after the loop, so the Mono rule does not touch it. Only Total is set for this
            // counter.
            var totalPagesPrinted = new Counter(CounterType.PrintedBlackAndChr);
            totalPagesPrinted.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, totalPagesPrinted);

            var pagesCopySwitch = new Counter(CounterType.PagesCopySwitch);
            pagesCopySwitch.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.5.1.1.2.1", _printerDevice);
            pagesCopySwitch.Mono = pagesCopySwitch.Total;
            Statistic.AddCounter(_printerDevice, pagesCopySwitch);

            // Total and Copier read the same vendor paths as the 6002i model, with Mono mirroring
            // Total.
            var total = new Counter(CounterType.Total);
            total.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.1", _printerDevice);
            total.Mono = total.Total;
            Statistic.AddCounter(_printerDevice, total);

            var copier = new Counter(CounterType.Copier);
            copier.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.2", _printerDevice);
            copier.Mono = copier.Total;
            Statistic.AddCounter(_printerDevice, copier);
        }
    }
}
