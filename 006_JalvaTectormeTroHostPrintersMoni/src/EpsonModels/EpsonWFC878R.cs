/*
 * Reports an Epson multifunction model with fixed capability flags, firmware built from two vendor
 * SNMP values, and a serial number that is read and then passed through ClearSerialNumber.
 * Supplies come unchanged from a new EpsonDefaultEngine. Counters come from another instance,
 * after which the first scanner counter is replaced.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;
using System.Linq;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.EpsonModels
{
    internal class EpsonWFC878R : EpsonStatistics
    {     
        public EpsonWFC878R(PrinterDevice printerDevice)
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
            // Firmware is the two replies joined by one space.
            return SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.2.1.1.2.1.1", _printerDevice).ToString() + " "
                + SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.2.1.1.2.1.3", _printerDevice).ToString();
        }
            
        public override string GetSerialNumber()
        {
            String serialNumber = SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.1.1.1.5.1", _printerDevice).ToString();
            serialNumber = ClearSerialNumber(serialNumber);
            return serialNumber;
        }

        public override void LoadSuppliesList()
        {
            new EpsonDefaultEngine(_printerDevice).LoadSuppliesList();
        }


        public override void LoadCountersList()
        {
            new EpsonDefaultEngine(_printerDevice).LoadCountersList();

            // Because of the break, only the first scanner counter is removed.
            foreach (Counter s in _printerDevice.CountersList.ToList())
            {
                if (s.Type == CounterType.Scanner)
                {
                    _printerDevice.CountersList.Remove(s);
                    break;
                }
            }
            Counter c = new Counter();
            c.Type = CounterType.Scanner;
            // Unlike the other models here, total and color each read only row 1; Convert.ToInt32
            // throws FormatException when a reply is not numeric text. Mono follows as total minus
            // color, e.g. 700 and 250 give 450.
            c.Total = Convert.ToInt32(SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.4.2.6.1.1.4.3.1", _printerDevice).ToString());
            c.Color = Convert.ToInt32(SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.4.2.6.1.1.7.3.1", _printerDevice).ToString());
            c.Mono = c.Total - c.Color;
            Statistic.AddCounter(_printerDevice, c);
        }
    }

}
