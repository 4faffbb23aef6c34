using System;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.EpsonModels
{
    /// <summary>
    /// Capabilities are fixed to true for this model, and supplies come straight from the default
    /// engine; only the scanner counter is assembled here from two device rows.
    /// </summary>
    internal class EpsonWFC879R : EpsonStatistics
    {
        public EpsonWFC879R(PrinterDevice printerDevice)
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

        public override string GetSerialNumber()
        {
            return SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.1.1.1.5.1", _printerDevice).ToString();
        }

        public override string GetFirmwareVersion()
        {
            return SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.2.1.1.2.1.1", _printerDevice).ToString() + " " +
                   SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.2.1.1.2.1.3", _printerDevice).ToString();
        }

        public override void LoadSuppliesList()
        {
            new EpsonDefaultEngine(_printerDevice).LoadSuppliesList();
        }

        public override void LoadCountersList()
        {
            // The default engine runs first so the scanner counter built below is added after the
            // counters it loads.
            new EpsonDefaultEngine(_printerDevice).LoadCountersList();

            var counter = new Counter();
            counter.Type = CounterType.Scanner;

            // Total is the sum of rows 1 and 2 of the same counter column. Convert.ToInt32 throws
            // on a non-numeric or out-of-range reply, and then no scanner counter is added.
            counter.Total = Convert.ToInt32(
                                   SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.4.2.6.1.1.4.3.1", _printerDevice)
                                       .ToString()) +
                           Convert.ToInt32(
                               SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.4.2.6.1.1.4.3.2", _printerDevice)
                                   .ToString());

            counter.Color =
                Convert.ToInt32(
                    SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.4.2.6.1.1.7.3.1", _printerDevice)
                        .ToString()) +
                Convert.ToInt32(
                    SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.4.2.6.1.1.7.3.2", _printerDevice)
                        .ToString());

            // Mono is derived, not read: a total of 1000 with 300 color gives 700 mono.
            counter.Mono = counter.Total - counter.Color;

            Statistic.AddCounter(_printerDevice, counter);
        }
    }
}
