/*
 * Loads counters for one printer model from the device's counters.json page. The page text is
 * fetched over HTTP. A request failure or a whitespace-only reply hands over to the base loader.
 * Otherwise the overall page total comes from SNMP, and every other counter is read from a named
 * JSON key by plain string search. Duplex counters are sums of four keys each, and any key that
 * cannot be read counts as 0.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Tracer;
using System;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SamsungModels
{
    class SamsungSCX8128 : SamsungStatistics
    {
        /// <summary>
        /// Trace named for this device's address; it records why the JSON path was abandoned.
        /// </summary>
        TraceHelper _trace;
        public SamsungSCX8128(PrinterDevice printerDevice)
        {
            _trace = new TraceHelper("Monitoration", printerDevice.AddressName);
            _printerDevice = printerDevice;
        }
        public override void LoadCountersList()
        {
            string response = "";
            try
            {
                HttpInspector httpInspector = new HttpInspector("http://" + _printerDevice.IpAddressResolved + "/sws/app/information/counters/counters.json");
                response = httpInspector.RequestHTML();
            }
            catch(Exception ex)
            {
                _trace.Write("Falha ao carregar os contadores via JSON: " + ex.Message);
                // The base loader runs on failure and the JSON counters below are not added.
                base.LoadCountersList();
                return;
            }

            // A whitespace-only response also falls back to the base loader, and no JSON
            // counters are added afterwards.
            if(response != null && response.Replace(" ", "").Length == 0)
            {
                _trace.Write("Número de itens do JSON == 0. Buscando pelo padrão da Samsung.");
                base.LoadCountersList();
                return;
            }



            // Total Impresso
            Counter counter = new Counter(CounterType.TotalOfPagePrinted);
            // Mono is not assigned here, unlike in the counters below.
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);


            // Every JSON counter below is added even when its key is missing, with a value of 0.
            counter = new Counter(CounterType.SimplexPrintReportBw);
            counter.Total = GetValueFromJsonResponse("GXI_BILLING_PRINT_TOTAL_IMP_CNT", response);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            //Contadores de BW copiado

            counter = new Counter(CounterType.SimplexCopyBw);
            counter.Total = GetValueFromJsonResponse("GXI_BILLING_COPY_TOTAL_IMP_CNT", response);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            //Contadores de Páginas Digitalizadas SEND TO PC

            counter = new Counter(CounterType.Simplex_SendTo_SMB_Bw);
            counter.Total = GetValueFromJsonResponse("GXI_BILLING_SEND_TO_SMB_CNT", response);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);


            //Folhas de Impressão Frente e Verso
            counter = new Counter(CounterType.TotalDuplexSheetBw);
            // Sums the print, copy, fax and report duplex keys, and each unreadable key adds 0. So
            // values of 1000, 200, missing and 5 give 1205 rather than failing the counter.
            counter.Total = GetValueFromJsonResponse("GXI_BILLING_DUPLEX_BW_PRINT_CNT", response);
            counter.Total += GetValueFromJsonResponse("GXI_BILLING_DUPLEX_BW_COPY_CNT", response);
            counter.Total += GetValueFromJsonResponse("GXI_BILLING_DUPLEX_BW_FAX_CNT", response);
            counter.Total += GetValueFromJsonResponse("GXI_BILLING_DUPLEX_BW_REPORT_CNT", response);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            //Contadores de páginas grandes monocromáticas
            counter = new Counter(CounterType.LargePrintBw);
            // The large-paper keys start with GXI_LARGE_ and do not contain the GXI_BILLING_ keys
            // as substrings, so the two sets do not collide in the search.
            counter.Total = GetValueFromJsonResponse("GXI_LARGE_BILLING_PRINT_TOTAL_IMP_CNT", response);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);
            counter = new Counter(CounterType.LargeSimplexCopyBw);
            counter.Total = GetValueFromJsonResponse("GXI_LARGE_BILLING_SIMPLEX_BW_COPY_CNT", response);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.LargeSimplexPrintReportBw);
            counter.Total = GetValueFromJsonResponse("GXI_LARGE_BILLING_SIMPLEX_BW_REPORT_CNT", response);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            //Contador de digitalização enviada por e-mail
            counter = new Counter(CounterType.Simplex_SendTo_Email_Bw);
            counter.Total = GetValueFromJsonResponse("GXI_BILLING_SEND_TO_EMAIL_CNT", response);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);




            counter = new Counter(CounterType.TotalSimplePageRead);
            counter.Total = GetValueFromJsonResponse("GXI_BILLING_REPORT_TOTAL_IMP_CNT", response);
            // Mono comes from a different key than Total, so the two values can differ.
            counter.Mono = GetValueFromJsonResponse("GXI_BILLING_SIMPLEX_BW_REPORT_CNT", response);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.LargeTotalDuplexSheetBw);
            counter.Total = GetValueFromJsonResponse("GXI_LARGE_BILLING_DUPLEX_BW_PRINT_CNT", response);
            counter.Total += GetValueFromJsonResponse("GXI_LARGE_BILLING_DUPLEX_BW_COPY_CNT", response);
            counter.Total += GetValueFromJsonResponse("GXI_LARGE_BILLING_DUPLEX_BW_FAX_CNT", response);
            counter.Total += GetValueFromJsonResponse("GXI_LARGE_BILLING_DUPLEX_BW_REPORT_CNT", response);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);


        }
        /// <summary>
        /// Pulls one numeric value out of the JSON text without a parser. It finds the first
        /// occurrence of tagName as a plain substring and skips to the next colon. The value ends
        /// at the next comma, else at the first space after the following character, else at the
        /// next "}". For "\"A\": 12 }", the start is the space after the colon; the space search
        /// begins one character further and stops after 12, giving " 12", which converts to 12. A
        /// missing tag makes IndexOf throw on a -1 start, and any failure returns 0.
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
