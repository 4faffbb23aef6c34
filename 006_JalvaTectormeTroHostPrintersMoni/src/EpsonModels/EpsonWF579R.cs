/*
 * Supplies Epson statistics for one multifunction printer model. The capability methods set fixed
 * flags on the shared PrinterDevice without querying the printer. The serial number and firmware
 * come straight from vendor SNMP replies. Supplies and counters are filled by a new
 * EpsonDefaultEngine on each call, and a scanner counter is appended after the counters. Every
 * method reads or writes the PrinterDevice given to the constructor.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.EpsonModels
{
    internal class EpsonWF579R : EpsonStatistics
    {
        public EpsonWF579R(PrinterDevice printerDevice)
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
            // Firmware is the two replies joined by a single space, so if either reply is empty
            // the result starts or ends with that space.
            return SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.2.1.1.2.1.1", _printerDevice).ToString() + " "
                + SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.2.1.1.2.1.3", _printerDevice).ToString();
        }

        public override void LoadSuppliesList()
        {
            new EpsonDefaultEngine(_printerDevice).LoadSuppliesList();
        }

        public override void LoadCountersList()
        {
            // The default engine runs first, so the scanner counter is added after its counters;
            // no existing scanner counter is removed here.
            new EpsonDefaultEngine(_printerDevice).LoadCountersList();
            Counter c = new Counter();
            c.Type = CounterType.Scanner;
            // Each figure sums rows 1 and 2 of the same table; Convert.ToInt32 throws
            // FormatException if a reply's text is not an integer.
            c.Total = Convert.ToInt32(SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.4.2.6.1.1.4.3.1", _printerDevice).ToString()) 
                + Convert.ToInt32(SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.4.2.6.1.1.4.3.2", _printerDevice).ToString());
            c.Color = Convert.ToInt32(SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.4.2.6.1.1.7.3.1", _printerDevice).ToString()) 
                + Convert.ToInt32(SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.4.2.6.1.1.7.3.2", _printerDevice).ToString());
            // Mono is what remains after color; for example, a total of 500 and color of 200 give
            // mono 300.
            c.Mono = c.Total - c.Color;
            Statistic.AddCounter(_printerDevice, c);
        }
    }
}
