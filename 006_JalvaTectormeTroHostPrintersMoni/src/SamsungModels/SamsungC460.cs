/*
 * Collects supply and counter data for one Samsung model. Supplies come from the base list, and
 * each serial number is then upper-cased with its ':CRUM-' marker removed. LoadCountersList
 * fetches counters.json over HTTP and falls back to the base counters when the request fails or
 * the reply is blank. Otherwise it adds an SNMP page total and several JSON-derived counters
 * through Statistic.AddCounter, using GetValueFromJsonResponse to cut single integers out of the
 * raw reply by string search.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Tracer;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SamsungModels
{
    class SamsungC460 : SamsungStatistics
    {
        private TraceHelper _trace;

        public SamsungC460(PrinterDevice printerDevice)
        {
            _trace = new TraceHelper("Monitoration", printerDevice.AddressName);
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// Carrega os suprimentos de acordo com o modelo
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            // ##############################
            //  colorant sera reconstruido
            //  a partir do numero de serie
            // ##############################
            foreach (var supp in _printerDevice.SuppliesList)
            {
                // Upper-casing runs first, so a lower-case marker is removed too: ':crum-ab12'
                // becomes ':CRUM-AB12' and then 'AB12'. Every occurrence is replaced, not only a
                // leading one.
                supp.SerialNumber = supp.SerialNumber.ToUpper().Replace(":CRUM-", "");
            }
        }

        /// <summary>
        ///   Carrega a lista de contadores
        /// </summary>
        public override void LoadCountersList()
        {
            string textResponse = "";
            Counter c;

            // A failed request or a blank reply also triggers the base counters. In that case the
            // JSON counters below are not added.
            try
            {
                // The URL has no port, so the request goes to the default HTTP port of the
                // resolved address.
                HttpInspector obj = new HttpInspector("http://" + _printerDevice.IpAddressResolved +
                                                      "/sws/app/information/counters/counters.json");
                textResponse = obj.RequestHTML();
            }
            catch (System.Exception ex)
            {
                _trace.Write("Falha ao carregar os contadores via JSON: " + ex.Message);
                base.LoadCountersList();
                return;
            }

            // A null reply does not enter this branch. Each lookup below then throws inside
            // GetValueFromJsonResponse, and its catch yields 0.
            if (textResponse != null && textResponse.Replace(" ", "").Length == 0)
            {
                _trace.Write("Número de itens do JSON == 0. Buscando pelo padrão da Samsung.");
                base.LoadCountersList();
                return;
            }


            c = new Counter(CounterType.TotalPrinterImpressions);
            // This total is read over SNMP through the inherited OIDGeneral, not from the JSON. It
            // is still only added on the JSON path.
            c.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.TotalImpressons);
            c.Mono = GetValueFromJsonResponse("GXI_BILLING_SIMPLEX_BW_PRINT_CNT", textResponse);
            c.Color = GetValueFromJsonResponse("GXI_BILLING_SIMPLEX_COLOR_PRINT_CNT", textResponse);
            // Only simplex keys are read, so 1000 mono and 250 colour give a Total of 1250.
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.TotalCopies);
            c.Color = GetValueFromJsonResponse("GXI_BILLING_SIMPLEX_COLOR_COPY_CNT", textResponse);
            c.Mono = GetValueFromJsonResponse("GXI_BILLING_SIMPLEX_BW_COPY_CNT", textResponse);
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(_printerDevice, c);

            // é o report de config
            c = new Counter(CounterType.ReportsPrinted);
            // Total and Mono come from separate keys and need not agree. Color is never set here.
            c.Total = GetValueFromJsonResponse("GXI_BILLING_REPORT_TOTAL_IMP_CNT", textResponse);
            c.Mono = GetValueFromJsonResponse("GXI_BILLING_SIMPLEX_BW_REPORT_CNT", textResponse);
            Statistic.AddCounter(_printerDevice, c);

            //  Send Pages
            c = new Counter(CounterType.TotalPagesScanned);
            int val = GetValueFromJsonResponse("GXI_BILLING_SEND_TO_EMAIL_CNT", textResponse);
            // Each send-to reading counts only when it is positive, and a positive email value
            // assigns Total instead of adding to it. With email 5, SMB 0, FTP 3 and the rest 0,
            // Total ends at 8.
            if (val > 0)
                c.Total = val;
            val = GetValueFromJsonResponse("GXI_BILLING_SEND_TO_SMB_CNT", textResponse);
            if (val > 0)
                c.Total += val;
            val = GetValueFromJsonResponse("GXI_BILLING_SEND_TO_FTP_CNT", textResponse);
            if (val > 0)
                c.Total += val;
            val = GetValueFromJsonResponse("GXI_BILLING_SEND_TO_USB_CNT", textResponse);
            if (val > 0)
                c.Total += val;
            val = GetValueFromJsonResponse("GXI_BILLING_SEND_TO_PC_CNT", textResponse);
            if (val > 0)
                c.Total += val;

            Statistic.AddCounter(_printerDevice, c);
        }

        /// <summary>
        /// Finds the tag and starts just after the next ':'. The slice ends at the next ',', or
        /// failing that at the next space or '}'. For 'KEY": 1234,' the slice is ' 1234', and with
        /// spaces dropped it returns 1234. A missing tag leaves startPosition at -1, which makes
        /// the next IndexOf throw. That exception, a null reply or non-numeric text all end in the
        /// catch and return 0.
        /// </summary>
        private int GetValueFromJsonResponse(string tagName, string jsonResponse)
        {
            try
            {
                int startPosition = jsonResponse.IndexOf(tagName);
                startPosition = jsonResponse.IndexOf(":", startPosition) + 1;
                int endPosition = jsonResponse.IndexOf(",", startPosition);
                if (endPosition == -1)
                    endPosition = jsonResponse.IndexOf(" ", startPosition + 1);
                if (endPosition == -1)
                    endPosition = jsonResponse.IndexOf("}", startPosition);

                return System.Convert.ToInt32(jsonResponse.Substring(startPosition, endPosition - startPosition).Replace(" ", "").Trim());
            }
            catch
            {
                return 0;
            }
        }
    }
}
