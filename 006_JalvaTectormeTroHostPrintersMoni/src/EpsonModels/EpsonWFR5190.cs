/*
 * Epson model statistics that take serial number, firmware, counters and supplies from a default
 * engine and then extend them. A TotalPrint counter is appended, and each supply gets a serial
 * number read from the device and a part number with leading whitespace removed.
 */
using System;
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.EpsonModels
{
    public class EpsonWFR5190 : EpsonStatistics
    {
        private EpsonDefaultEngine epsonDefaultEngine;

        public EpsonWFR5190(PrinterDevice printer)
        {
            _printerDevice = printer;
            epsonDefaultEngine = new EpsonDefaultEngine(_printerDevice);
        }

        public override string GetFirmwareVersion()
        {
            return epsonDefaultEngine.GetFirmwareVersion();
        }

        public override string GetSerialNumber()
        {
            return epsonDefaultEngine.GetSerialNumber();
        }

        public override void LoadCountersList()
        {
            epsonDefaultEngine.LoadCountersList();

            // Added after the engine's counters, with only Total set, from row 8 of the counter
            // column.
            var counter = new Counter(CounterType.TotalPrint);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.4.1.8", _printerDevice);

            Statistic.AddCounter(_printerDevice, counter);
        }

        public override void LoadSuppliesList()
        {
            epsonDefaultEngine.LoadSuppliesList();

            // Supplies are matched to device rows by position starting at row 1, so the engine's
            // list order decides which serial each supply receives.
            var times = 1;
            foreach (var item in _printerDevice.SuppliesList)
            {
                item.SerialNumber = GetSerialNumberSupplies(times);

                times++;

                item.PartNumber = item.PartNumber.TrimStart();
            }
        }

        private string GetSerialNumberSupplies(int index)
        {
            var serialNumber = SnmpHelper
                .GetResponse(".1.3.6.1.4.1.1248.1.2.2.28.1.1.9.1." + index.ToString(), _printerDevice).ToString();

            // A reply of "epson" in any letter case yields an empty serial.
            if (serialNumber.ToLower().Equals("epson")) return string.Empty;

            var charArray = serialNumber.ToCharArray();
            serialNumber = "";

            // Reverses the reply one character at a time, so "ABC123" becomes "321CBA".
            for (var i = charArray.Length - 1; i >= 0; i--) serialNumber += charArray[i].ToString();

            return serialNumber;
        }
    }
}
