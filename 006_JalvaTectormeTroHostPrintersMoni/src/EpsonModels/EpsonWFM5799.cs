/*
 * Epson model statistics that fix the device as copier, duplex, fax and scan but not color, and
 * take serial number, firmware and supplies from a default engine. Counters also start from that
 * engine. The Total counter is then filled with the sum of two device rows, or added when the
 * engine produced none.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.EpsonModels
{
    public class EpsonWFM5799 : EpsonStatistics
    {
        private readonly EpsonDefaultEngine epsonDefaultEngine;

        public EpsonWFM5799(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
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

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsColor()
        {
            // Unlike the other fixed capabilities, color is reported as absent.
            _printerDevice.IsColor = false;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }

        public override void LoadSuppliesList()
        {
            epsonDefaultEngine.LoadSuppliesList();
        }

        public override void LoadCountersList()
        {
            Counter counter;

            // Records whether the engine produced any Total counter, so the fallback below adds
            // one only when it did not.
            var foundTotal = false;

            epsonDefaultEngine.LoadCountersList();

            foreach (var item in _printerDevice.CountersList)
                if (item.Type.Equals(CounterType.Total))
                {
                    foundTotal = true;

                    // Each Total counter found is overwritten, not added to. For example, rows 1
                    // and 2 reading 300 and 200 give Total 500, whatever the engine had set.
                    item.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.4.2.6.1.1.4.3.1", _printerDevice);

                    item.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.4.2.6.1.1.4.3.2", _printerDevice);
                }

            if (!foundTotal)
            {
                // Same two-row sum as above, put on a new counter that is added only in this
                // fallback case.
                counter = new Counter(CounterType.Total)
                {
                    Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.4.2.6.1.1.4.3.1", _printerDevice)
                };
                counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.4.2.6.1.1.4.3.2", _printerDevice);

                Statistic.AddCounter(_printerDevice, counter);
            }
        }
    }
}
