/*
 * Collects supply and counter data for a Samsung multifunction model. Supplies come from the base
 * list, with serial numbers upper-cased and stripped of ':CRUM-'. LoadCountersList requests
 * counters.json and falls back to the base counters on a failed request or a blank reply.
 * Otherwise it adds an SNMP page total plus print, copy, fax, embedded-fax, scan-send and duplex
 * counters. GetValueFromJsonResponse reads each value from the raw reply by string search.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Tracer;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SamsungModels
{
    public class SamsungCLX3300 : SamsungStatistics
    {
        private TraceHelper _trace;
        public SamsungCLX3300(PrinterDevice printerDevice)
        {
            _trace = new TraceHelper("Monitoration", printerDevice.AddressName);
            _printerDevice = printerDevice;
        }
        /// <summary>
        /// Carrega os suprimentos de acordo com o modelo
        /// </summary>
        /// 

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            // ##############################
            //  colorant sera reconstruido
            //  a partir do numero de serie
            // ##############################
            foreach (var supp in _printerDevice.SuppliesList)
            {
                // For example, ':crum-ab12' is upper-cased first and then loses the marker,
                // leaving 'AB12'.
                supp.SerialNumber = supp.SerialNumber.ToUpper().Replace(":CRUM-", "");
            }
        }


        public override void LoadCountersList()
        {
            string textResponse = "";
            Counter c;
            // A failed request or a blank reply also triggers the base counters. In that case the
            // JSON counters below are not added.
            try
            {
                // The URL has no port, so the request uses the default HTTP port.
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

            // A null reply skips this branch. The lookups below then fail inside
            // GetValueFromJsonResponse and each returns 0.
            if (textResponse != null && textResponse.Replace(" ", "").Length == 0)
            {
                _trace.Write("Número de itens do JSON == 0. Buscando pelo padrão da Samsung.");
                base.LoadCountersList();
                return;
            }


            c = new Counter(CounterType.TotalPrinterImpressions);
            // Both Total and Mono take the SNMP page total, so this counter reports every page as
            // mono.
            c.Total = c.Mono = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, c);



            c = new Counter(CounterType.TotalImpressons);
            c.Mono = GetValueFromJsonResponse("GXI_BILLING_SIMPLEX_BW_PRINT_CNT", textResponse);
            c.Color = GetValueFromJsonResponse("GXI_BILLING_SIMPLEX_COLOR_PRINT_CNT", textResponse);
            // Only simplex keys are read. For example, 900 mono and 100 colour give a Total of
            // 1000.
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(_printerDevice, c);


            c = new Counter(CounterType.TotalCopies);
            c.Color = GetValueFromJsonResponse("GXI_BILLING_SIMPLEX_COLOR_COPY_CNT", textResponse);
            c.Mono = GetValueFromJsonResponse("GXI_BILLING_SIMPLEX_BW_COPY_CNT", textResponse);
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(_printerDevice, c);


            c = new Counter(CounterType.FaxImpresses);
            c.Color = GetValueFromJsonResponse("GXI_BILLING_SIMPLEX_COLOR_FAX_CNT", textResponse);
            c.Mono = GetValueFromJsonResponse("GXI_BILLING_SIMPLEX_BW_FAX_CNT", textResponse);
            // Fax counts use only simplex keys, and Total is their sum.
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(_printerDevice, c);


            c = new Counter(CounterType.EmbeddedFaxImagesSent);
            // An absent key yields 0, so the counter is still added, with Total 0.
            c.Total = GetValueFromJsonResponse("GXI_BILLING_EMBEDDED_FAX_IMAGES_SENT", textResponse);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.TotalPagesScanned);
            int val = GetValueFromJsonResponse("GXI_BILLING_SEND_TO_EMAIL_CNT", textResponse);
            // A send-to reading is used only when it is positive, and a positive email value
            // assigns Total rather than adding to it. With email 4, SMB 6 and the rest 0, Total is
            // 10.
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

            c = new Counter(CounterType.TwoSides);
            // Only the duplex mono total is read, and Color stays unset.
            c.Total = c.Mono = GetValueFromJsonResponse("GXI_BILLING_DUPLEX_BW_TOTAL_CNT", textResponse);
            Statistic.AddCounter(_printerDevice, c);



        }

        /// <summary>
        /// Starts just after the first ':' that follows tagName. It ends at the next ',', or else
        /// at the next space after that point, or else at '}'. It then drops spaces and converts
        /// the text, so 'KEY": 56,' gives 56. A missing tag or a null reply makes a call throw, and
        /// any exception returns 0.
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
