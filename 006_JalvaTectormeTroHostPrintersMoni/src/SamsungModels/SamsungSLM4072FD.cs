/*
 * Loads counters for one printer model by combining the base SNMP loader with the device's
 * counters.json page. The base counters are copied, the five counter types the JSON page supplies
 * are removed from the live list, and then the page is fetched. If the fetch fails or the page is
 * blank, the copy is restored without its scan counter; otherwise four counters are read from JSON
 * keys. In either case the scan counter from the base loader is not kept.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Tracer;
using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SamsungModels
{
    class SamsungSLM4072FD : SamsungStatistics
    {
        TraceHelper _trace;
        public SamsungSLM4072FD(PrinterDevice printerDevice)
        {
            _trace = new TraceHelper("Monitoration", printerDevice.AddressName);
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            base.LoadCountersList();
            //Remove os contadores que serão recontados.
            List<Counter> cloneList = new List<Counter>(_printerDevice.CountersList);
            foreach (Counter item in cloneList)
                if (item.Type == CounterType.SimplexPrintReportBw || item.Type == CounterType.SimplexCopyBw || item.Type == CounterType.TotalSimplePageRead || item.Type == CounterType.TotalDuplexSheetBw || item.Type == CounterType.TotalSimplexScanBw)
                    _printerDevice.CountersList.Remove(item);

            string response = "";
            try
            {
                HttpInspector httpInspector = new HttpInspector("http://" + _printerDevice.IpAddressResolved + "/sws/app/information/counters/counters.json");
                response = httpInspector.RequestHTML();
            }
            catch (Exception ex)
            {
                _trace.Write("Falha ao carregar os contadores via JSON: " + ex.Message);
                _trace.Write("Será realizar coleta de contadores através de SNMP");
                // Without JSON, the SNMP counters loaded above are kept, all but the scan counter.
                _printerDevice.CountersList = cloneList;
                //Remove o contador de digitalização trazido pelo SNMP
                foreach (Counter item in _printerDevice.CountersList)
                    if (item.Type == CounterType.TotalSimplexScanBw)
                    {
                        // The break right after Remove ends the foreach before it resumes over the
                        // changed list, so only the first scan counter is removed.
                        _printerDevice.CountersList.Remove(item);
                        break;
                    }
                return;
            }

            if (response != null && response.Replace(" ", "").Length == 0)
            {
                _trace.Write("Número de itens do JSON == 0. Buscando pelo padrão da Samsung.");
                // An empty response keeps the SNMP counters loaded above, all but the scan counter.
                _printerDevice.CountersList = cloneList;
                foreach (Counter item in _printerDevice.CountersList)
                    if (item.Type == CounterType.TotalSimplexScanBw)
                    {
                        _printerDevice.CountersList.Remove(item);
                        break;
                    }
                return;
            }

            // CONTADOR DUPLEX SHEETS
            Counter counter = new Counter(CounterType.TotalDuplexSheetBw);
            // The duplex count here is one total key, not a sum of per-function keys.
            int iniIndexPlaten = GetValueFromJsonResponse("GXI_BILLING_DUPLEX_BW_TOTAL_CNT", response);
            counter.Total = iniIndexPlaten;
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            //Contador de Páginas Impressas
            counter = new Counter(CounterType.SimplexPrintReportBw);
            int printTotal = GetValueFromJsonResponse("GXI_BILLING_PRINT_TOTAL_IMP_CNT", response);
            counter.Total = printTotal;
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

             counter = new Counter(CounterType.SimplexCopyBw);
            int simplexCopyBw = GetValueFromJsonResponse("GXI_BILLING_COPY_TOTAL_IMP_CNT", response);
            counter.Total = simplexCopyBw;
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            // Páginas Impressas
            counter = new Counter(CounterType.TotalSimplePageRead);
            int simplexPrintReportBw = GetValueFromJsonResponse("GXI_BILLING_REPORT_TOTAL_IMP_CNT", response);
            counter.Total = simplexPrintReportBw;
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);
        }
        /// <summary>
        /// Unlike the other readers, the value must end at a comma. If no comma follows anywhere
        /// after the colon, IndexOf gives -1, the length goes negative, Substring throws and 0 is
        /// returned. For "\"A\": 75," the slice is " 75"; spaces are removed and the result is 75.
        /// A missing tag also gives 0.
        /// </summary>
        int GetValueFromJsonResponse(string tagName, string jsonResponse)
        {
            try
            {
                int indexStart = jsonResponse.IndexOf(tagName);
                indexStart = jsonResponse.IndexOf(":", indexStart) + 1;
                int indexEnd = jsonResponse.IndexOf(",", indexStart);

                string stringValue = jsonResponse.Substring(indexStart, indexEnd - indexStart);
                return Convert.ToInt32(stringValue.Replace(" ", ""));

            }
            catch
            {
                return 0;
            }
        }
    }
}
