/*
 * Epson model statistics that draw on several sources. Counters start from a separate
 * EpsonDefaultEngine given the same PrinterDevice, then a recent-page counter is added from a
 * vendor OID. Supplies come from the base class and are retyped in place. Firmware joins two
 * vendor strings, and the serial is read from a vendor OID and cleaned by ClearSerialNumber.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.EpsonModels
{
    internal class EpsonALM400 : EpsonStatistics
    {
        public EpsonALM400(PrinterDevice printer)
        {
            _printerDevice = printer;
        }

        public override string GetFirmwareVersion()
        {
            var str = SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.2.1.1.2.1.1", _printerDevice).ToString();
            var str1 = SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.2.1.1.2.1.3", _printerDevice).ToString();
            // The two parts are joined with one space, for example "1.00" and "2.01" give "1.00
            // 2.01".
            return str + " " + str1;
        }

        public override string GetSerialNumber()
        {
            string serialNumber = SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.1.1.1.5.1", _printerDevice).ToString();

            serialNumber = ClearSerialNumber(serialNumber);

            return serialNumber;
        }

        public override void LoadCountersList()
        {
            new EpsonDefaultEngine(_printerDevice).LoadCountersList();

            Counter counterBW = new Counter(CounterType.RecentPageCounter);
            // The chained assignment gives Mono the reading and Total the same value, while Color
            // keeps its default.
            counterBW.Total = counterBW.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.27.1.1.3.1.1", _printerDevice);

            Statistic.AddCounter(_printerDevice, counterBW);
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (Supply obj in _printerDevice.SuppliesList)
            {
                // Opc entries become Drum with no colorant, and Other becomes MaintenanceKit.
                // Since Drum is not Other, no entry is retyped twice.
                if (obj.Type == SupplyType.Opc)
                {
                    obj.Type = SupplyType.Drum;
                    obj.ColorantValue = "NoApply";
                }

                if (obj.Type == SupplyType.Other)
                {
                    obj.Type = SupplyType.MaintenanceKit;
                }
            }
        }
    }
}
