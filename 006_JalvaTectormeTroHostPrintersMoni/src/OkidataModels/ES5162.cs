/*
 * Customises the Okidata base loaders for this model. Supplies come from the base implementation,
 * with every OpcWasteInk entry relabelled as Drum. Counters are built from SNMP reads, and the
 * Total counter is derived from the General reading rather than fetched again.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.OkidataModels
{
    class ES5162 : OkidataStatistics
    {
        public ES5162(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            // The loop has no break, so it visits the whole list and every OpcWasteInk supply
            // becomes a Drum. Capacity and level stay as the base loader set them.
            foreach (Supply objSupply in _printerDevice.SuppliesList)
            {
                if (objSupply.Type == SupplyType.OpcWasteInk)
                {
                    objSupply.Type = SupplyType.Drum;
                }
            }
        }

        public override void LoadCountersList()
        {
            Counter objCounter = new Counter(CounterType.General);
            objCounter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, this._printerDevice);
            Statistic.AddCounter(this._printerDevice, objCounter);

            // Total reuses the General counter's value, so Total and General always agree within
            // one load, and Mono equals Total. For example, a General reading of 12000 gives Total
            // 12000 and Mono 12000.
            Counter generalCounter = objCounter;
            objCounter = new Counter(CounterType.Total);
            objCounter.Total = generalCounter.Total;
            objCounter.Mono = objCounter.Total;
            Statistic.AddCounter(this._printerDevice, objCounter);

            objCounter = new Counter(CounterType.ALL_SHEETS_PRINTED);
            objCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.5.1", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, objCounter);

            objCounter = new Counter(CounterType.SCANNER_PAGES);
            objCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.21.1", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, objCounter);

            objCounter = new Counter(CounterType.Fax_Sent);
            objCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.17.1", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, objCounter);

            objCounter = new Counter(CounterType.Scan_To_Email);
            objCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.23.1", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, objCounter);
        }
    }
}
