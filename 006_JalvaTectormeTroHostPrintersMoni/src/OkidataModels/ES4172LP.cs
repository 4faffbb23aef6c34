/*
 * Reads this model's page and scan counters over SNMP and registers them on the printer device.
 * Supplies, capabilities and firmware handling come from the inherited OkidataStatistics
 * behaviour. The constructor stores the device that every query and AddCounter call targets.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using HtmlAgilityPack;
using JalvaTec.Core.Net.Protocols.SNMP;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.OkidataModels
{
    class ES4172LP : OkidataStatistics
    {
        public ES4172LP(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            Counter objCounter = new Counter(CounterType.General);
            objCounter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, this._printerDevice);
            Statistic.AddCounter(this._printerDevice, objCounter);

            // Total and Mono come from sibling OIDs that differ only in the last index, 1 for
            // Total and 3 for Mono. The sheets counter below follows the same pattern under column
            // 7 instead of column 5.
            objCounter = new Counter(CounterType.Total);
            objCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.5.1", this._printerDevice);
            objCounter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.5.3", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, objCounter);

            objCounter = new Counter(CounterType.SCANNER_OPERATION);
            objCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.4.2.1.3.10.0", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, objCounter);

            objCounter = new Counter(CounterType.ALL_SHEETS_PRINTED);
            objCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.7.1", this._printerDevice);
            objCounter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.7.3", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, objCounter);
        }
    }
}
