/*
 * Adjusts the statistics that the base class gathers for this model. After the base loads
 * supplies, belt supplies are retyped and remaining-life supplies get a capacity of -2. After the
 * base loads counters, the colour split of the PrintPages counter is cleared, and printed, copy
 * and copy-by-colour counters read over SNMP are appended. Copier, duplex and scan support are set
 * to true without asking the device.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.OkidataModels
{
    internal class C931 : OkidataStatistics
    {
        public C931(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadSuppliesList()
        {
            // The base call has to run first because the loop below edits the supplies it has just
            // loaded.
            base.LoadSuppliesList();
            foreach (var supply in _printerDevice.SuppliesList)
            {
                // The match is a case-insensitive substring test, so a description such as
                // "Transfer Belt Unit" is retyped.
                if (supply.Description.ToLower().Contains("belt"))
                    supply.Type = SupplyType.TransferBelt;
                // Both tests run on each supply, so a belt that was retyped above is checked
                // against RemainLife using its new type.
                if (supply.Type == SupplyType.RemainLife)
                    supply.MaxCapacity = -2;
            }
        }

        public override void LoadCountersList()
        {
            base.LoadCountersList();
            foreach (var counter1 in _printerDevice.CountersList)
            {
                // Only Mono and Color are zeroed here, so the Total that the base put on
                // PrintPages is kept.
                if (counter1.Type == CounterType.PrintPages)
                    counter1.Mono = counter1.Color = 0;
            }

            Counter counter = new Counter(CounterType.PrintedPages);
            // Each half is the sum of two reads. For example, 100 + 50 for Mono and 200 + 30 for
            // Color give Mono 150, Color 230 and Total 380.
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.4.1", _printerDevice) +
                           SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.5.1",
                                                       _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.2.1", _printerDevice) +
                            SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.3.1",
                                                        _printerDevice);
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.CopyPages); /*Copy Pages*/
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.7.1", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.6.1", _printerDevice);
            // Total is read from its own OID rather than summed, so it does not have to equal Mono
            // + Color.
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.8.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            // This counter and CopyColor split the four reads behind PrintedPages (.4.1 and .2.1
            // here, .5.1 and .3.1 below). Their totals add up to the PrintedPages total when the
            // device values do not change between reads.
            counter = new Counter(CounterType.CopyMono);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.4.1", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.2.1", _printerDevice);
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.CopyColor);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.5.1", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.3.1", _printerDevice);
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);
        }

        /// <summary>
        /// These three capabilities are fixed for this model and are set without any SNMP query.
        /// </summary>
        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }
    }
}
