/*
 * Epson model statistics that take supplies and counters from a default engine and replace the
 * engine's color reproduction counter with a copy counter read from the device. Firmware and a
 * cleaned serial number are read directly.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.EpsonModels
{
    internal class EpsonWP4092 : EpsonStatistics
    {
        public EpsonWP4092(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadSuppliesList()
        {
            new EpsonDefaultEngine(_printerDevice).LoadSuppliesList();
        }

        public override void LoadCountersList()
        {
            new EpsonDefaultEngine(_printerDevice).LoadCountersList();

            // Only the first ColorReproduction counter is removed. The break right after Remove
            // stops the foreach before it steps over the changed list, which would throw.
            foreach (var counter in _printerDevice.CountersList)
                if (counter.Type == CounterType.ColorReproduction)
                {
                    _printerDevice.CountersList.Remove(counter);
                    break;
                }

            // Reads row 1 of the total and color columns, with Mono as the difference, so 500 and
            // 120 give 380.
            var counterBlack = new Counter(CounterType.TotalCopy);
            counterBlack.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.4.1.1",
                _printerDevice);
            counterBlack.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.5.1.1",
                _printerDevice);
            counterBlack.Mono = counterBlack.Total - counterBlack.Color;

            Statistic.AddCounter(_printerDevice, counterBlack);
        }

        public override string GetFirmwareVersion()
        {
            // Joins the replies from two rows of the same table with one space between them.
            return SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.2.1.1.2.1.1", _printerDevice).ToString() + " " +
                   SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.2.1.1.2.1.3",
                       _printerDevice).ToString();
        }

        public override string GetSerialNumber()
        {
            var serialNumber = SnmpHelper
                .GetResponse(".1.3.6.1.4.1.1248.1.2.2.1.1.1.5.1",
                    _printerDevice).ToString();

            // The raw reply is passed through ClearSerialNumber before it is returned.
            serialNumber = ClearSerialNumber(serialNumber);

            return serialNumber;
        }
    }
}
