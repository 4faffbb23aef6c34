/*
 * Loads counters for one printer model from SNMP only. After the base supply loader runs, it gives
 * the black toner a part number read over SNMP.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SamsungModels
{
    public class SamsungSLM3325ND : SamsungStatistics
    {
        public SamsungSLM3325ND(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }
        public override void LoadCountersList()
        {
            Counter counter = new Counter(CounterType.TotalOfPagePrinted);
            counter.Total = counter.Mono = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            // Duplex sheets are the sum of two SNMP values; the sum is built in Mono and then
            // copied to Total.
            counter = new Counter(CounterType.TotalDuplexSheetBw);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.236.11.5.11.53.11.2.1.7.1.7", _printerDevice);
            counter.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.236.11.5.11.53.11.2.1.7.1.15", _printerDevice);
            counter.Total = counter.Mono;
            Statistic.AddCounter(_printerDevice, counter);

        }
        
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            foreach (Supply item in _printerDevice.SuppliesList)
                if (item.ColorantValue.ToLower() == "black" && item.Type == SupplyType.Toner)
                {
                    item.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.4.1.236.11.5.11.53.61.5.2.1.19.1.1", _printerDevice).ToString();
                    // Returns after the first black toner, so any further black toner items keep
                    // their loaded part number.
                    return;
                }
        }
    }
}
