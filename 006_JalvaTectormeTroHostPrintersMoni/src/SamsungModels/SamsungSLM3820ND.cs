/*
 * Builds a combined firmware string from three SNMP values. Counters come from the base loader,
 * whose TotalSimplePageRead counter is then replaced by one computed from the device's
 * counters.json page. If that page cannot be read, the base counter is put back.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SamsungModels
{
    class SamsungSLM3820ND : SamsungStatistics
    {
        public SamsungSLM3820ND(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override string GetFirmwareVersion()
        {
            // Produces "Main:x¬Engine:y¬NetWork:z", with ¬ separating the three parts.
            return "Main:" + SnmpHelper.GetResponse(".1.3.6.1.4.1.236.11.5.1.1.1.2.0", _printerDevice).ToString()
                  + "¬Engine:" + SnmpHelper.GetResponse(".1.3.6.1.4.1.236.11.5.1.1.1.12.0", _printerDevice).ToString()
                  + "¬NetWork:" + SnmpHelper.GetResponse(".1.3.6.1.4.1.236.11.5.1.12.2.16.0", _printerDevice).ToString();
        }
        public override void LoadCountersList()
        {
            base.LoadCountersList();

            Counter removedCounter = null;
            // Only the first TotalSimplePageRead counter is taken out and kept. The break right
            // after Remove ends the foreach before it continues over a list changed during
            // enumeration, which would throw.
            foreach (Counter item in _printerDevice.CountersList)
            {
                if (item.Type == CounterType.TotalSimplePageRead)
                {
                    removedCounter = item;
                    _printerDevice.CountersList.Remove(item);
                    break;
                }
            }

            string response = "";
            try
            {
                HttpInspector httpInspector = new HttpInspector("http://" + _printerDevice.IpAddressResolved + "/sws/app/information/counters/counters.json");
                response = httpInspector.RequestHTML();
            }
            catch (Exception)
            {
                // A failed request leaves the response empty; the base counters loaded above are
                // kept as they are.
            }

            if (response == null || response.Replace(" ", "").Length == 0)
            {
                if (removedCounter != null)
                    Statistic.AddCounter(_printerDevice, removedCounter);
                return;
            }

            //Contador de Páginas de Relatório Impressas
            Counter counter = new Counter(CounterType.TotalSimplePageRead);
            // The report count is the sum of the simplex and duplex report keys; each unreadable
            // key adds 0.
            counter.Total = GetValueFromJsonResponse("GXI_BILLING_SIMPLEX_BW_REPORT_CNT", response) +
                            GetValueFromJsonResponse("GXI_BILLING_DUPLEX_BW_REPORT_CNT", response);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);
        }
        /// <summary>
        /// Uses the same lookup as the other JSON readers: the value runs from after the tag's
        /// colon up to a comma, a space or "}", and any failure returns 0.
        /// </summary>
        int GetValueFromJsonResponse(string tagName, string jsonResponse)
        {
            try
            {
                int indexStart = jsonResponse.IndexOf(tagName);
                indexStart = jsonResponse.IndexOf(":", indexStart) + 1;
                int indexEnd = jsonResponse.IndexOf(",", indexStart);
                if (indexEnd == -1)
                    indexEnd = jsonResponse.IndexOf(" ", indexStart + 1);
                if (indexEnd == -1)
                    indexEnd = jsonResponse.IndexOf("}", indexStart);

                string stringValue = jsonResponse.Substring(indexStart, indexEnd - indexStart);
                return Convert.ToInt32(stringValue.Replace(" ", "").Trim());

            }
            catch
            {
                return 0;
            }
        }

    }
}
