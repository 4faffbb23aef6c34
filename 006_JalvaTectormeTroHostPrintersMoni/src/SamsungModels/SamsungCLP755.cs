/*
 * Reads counters and toner part numbers for a colour Samsung model. The constructor marks the
 * device as colour and traces its identity. LoadCountersList fetches counters.json on the
 * configured HTTP port and strips all whitespace. It then uses Get to read each integer by key,
 * summing simplex and duplex figures, and registers each counter with Statistic.AddCounter, ending
 * with an SNMP page total. Request failures are only traced, and a missing or empty reply adds no
 * counters. LoadSuppliesList runs the base supply list and then fills toner part numbers from
 * per-colour SNMP OIDs.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Tracer;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SamsungModels
{
    class SamsungCLP755 : SamsungStatistics
    {
        private TraceHelper _trace;
        public SamsungCLP755(PrinterDevice pd)
        {
            // This is set before any load call, so the IsColor check in LoadSuppliesList passes
            // unless something clears the flag in between.
            pd.IsColor = true;
            _printerDevice = pd;

            _trace = new TraceHelper("Monitoration", pd.AddressName);
            _trace.Write("IP :" + pd.AddressName
                            + "Model:" + pd.Model
                            + "Manufacturer:" + pd.Manufacturer
                            + "MAC: " + pd.MacAddress
                            + "Serial:" + pd.SerialNumber);
        }

        public override void LoadCountersList()
        {
            string result = null;
            try
            {
                HttpInspector obj = new HttpInspector("http://" + _printerDevice.IpAddressResolved +
                    ":" + _printerDevice.HttpCredential.Port.ToString() +
                    "/sws/app/information/counters/counters.json");
                _trace.Write("Http URL:" + obj.Url);
                result = obj.RequestHTML();
                // If the reply is null, this ToString throws and the catch below only traces it.
                // Result then stays null, so the later check adds no counters.
                _trace.Write("Json :" + result.ToString());
            }
            catch (System.Exception ex)
            {
                _trace.Write("Exception :" + ex.Message);
            }


            if (!string.IsNullOrEmpty(result))
            {
                // All whitespace is removed so that Get can slice from the key to the next ',' or
                // '}' and get a bare number.
                result = result.Replace(" ", string.Empty)
                                                .Replace("\n", string.Empty)
                                                .Replace("\r", string.Empty)
                                                .Replace("\t", string.Empty);

                _trace.Write("json after  :" + result.ToString());

                Counter counterData = new Counter(CounterType.FaxImagesSent);
                // The send-to total is stored under the FaxImagesSent counter type.
                counterData.Total = this.Get(result, "GXI_BILLING_SEND_TO_TOTAL_CNT");
                Statistic.AddCounter(this._printerDevice, counterData);

                counterData = new Counter(CounterType.TotalImpressons);
                counterData.Mono = Get(result, "GXI_BILLING_SIMPLEX_BW_PRINT_CNT");
                counterData.Mono += Get(result, "GXI_BILLING_DUPLEX_BW_PRINT_CNT");
                counterData.Color = Get(result, "GXI_BILLING_SIMPLEX_COLOR_PRINT_CNT");
                counterData.Color += Get(result, "GXI_BILLING_DUPLEX_COLOR_PRINT_CNT");
                // Mono and Color each sum a simplex key and a duplex key. For example, BW 800 +
                // 200 and colour 150 + 50 give Mono 1000, Color 200 and Total 1200.
                counterData.Total = counterData.Mono + counterData.Color;
                Statistic.AddCounter(this._printerDevice, counterData);


                counterData = new Counter(CounterType.TotalCopies);
                counterData.Mono = Get(result, "GXI_BILLING_SIMPLEX_BW_COPY_CNT");
                counterData.Mono += Get(result, "GXI_BILLING_DUPLEX_BW_COPY_CNT");
                counterData.Color = Get(result, "GXI_BILLING_SIMPLEX_COLOR_COPY_CNT");
                counterData.Color += Get(result, "GXI_BILLING_DUPLEX_COLOR_COPY_CNT");
                counterData.Total = counterData.Mono + counterData.Color;
                Statistic.AddCounter(this._printerDevice, counterData);


                counterData = new Counter(CounterType.FaxImpresses);
                counterData.Mono = Get(result, "GXI_BILLING_FAX_TOTAL_IMP_CNT");
                // Fax prints are recorded as mono only, with Total equal to Mono.
                counterData.Total = counterData.Mono;
                Statistic.AddCounter(this._printerDevice, counterData);


                counterData = new Counter(CounterType.TwoSides);
                counterData.Mono = Get(result, "GXI_BILLING_DUPLEX_BW_TOTAL_CNT");
                counterData.Color = Get(result, "GXI_BILLING_DUPLEX_COLOR_TOTAL_CNT");
                counterData.Total = counterData.Mono + counterData.Color;
                Statistic.AddCounter(this._printerDevice, counterData);


                counterData = new Counter(CounterType.EmbeddedFaxImagesSent);
                counterData.Total = Get(result, "GXI_BILLING_EMBEDDED_FAX_SENT_CNT");
                Statistic.AddCounter(this._printerDevice, counterData);

                counterData = new Counter(CounterType.TotalReportsPrinted);
                // Total comes from its own key, not from Mono + Color, so the three values may
                // disagree.
                counterData.Total = Get(result, "GXI_BILLING_REPORT_TOTAL_IMP_CNT");
                counterData.Mono = Get(result, "GXI_BILLING_SIMPLEX_BW_REPORT_CNT");
                counterData.Mono += Get(result, "GXI_BILLING_DUPLEX_BW_REPORT_CNT");
                counterData.Color = Get(result, "GXI_BILLING_SIMPLEX_COLOR_REPORT_CNT");
                counterData.Color += Get(result, "GXI_BILLING_DUPLEX_COLOR_REPORT_CNT");
                Statistic.AddCounter(this._printerDevice, counterData);


                counterData = new Counter(CounterType.TotalPrinterImpressions);
                // This SNMP reading does not depend on the JSON, yet it is only taken when a
                // non-empty reply arrived.
                counterData.Total = SnmpHelper.GetResponseInt32(OIDGeneral, this._printerDevice);
                Statistic.AddCounter(this._printerDevice, counterData);





            }
        }

        // Get from json
        protected int Get(string json, string index)
        {

            // Finds the first occurrence of index in the whitespace-free text and keeps what
            // follows up to the next ',', or up to '}' when no comma remains. It then removes
            // colons and commas and parses the rest. For 'KEY:1234,NEXT:5' the slice is ':1234',
            // which becomes 1234. A null json, an absent key, unparsable text or any exception
            // gives 0. Each lookup and its result are traced.
            _trace.Write("Get :" + index.ToString());
            try
            {
                if (json != null)
                    if (json.Contains(index))
                    {


                        string isolateresult = json.Substring(json.IndexOf(index) + index.Length);
                        if (isolateresult.Contains(","))
                        {
                            isolateresult = isolateresult.Remove(isolateresult.IndexOf(","));


                        }
                        else
                        {
                            if (isolateresult.Contains("}"))
                            {
                                isolateresult = isolateresult.Remove(isolateresult.IndexOf("}"));


                            }

                        }
                        if (isolateresult.Contains(":"))
                        {
                            isolateresult = isolateresult.Replace(":", string.Empty);
                        }
                        isolateresult = isolateresult.Replace(",", string.Empty);


                        int result = 0;
                        int.TryParse(isolateresult, out result);
                        _trace.Write("Result :" + result.ToString());


                        return result;


                    }
                return 0;
            }
            catch (System.Exception ex)
            {
                _trace.Write("get exception :" + ex.Message);
                return 0;
            }
        }

        /// <summary>
        /// Carrega os suprimentos de acordo com o modelo
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            // Only toner cartridges are changed, and the colour match is exact and case-sensitive.
            // A colorant such as 'cyan' therefore keeps whatever part number the base list left.
            if (_printerDevice.IsColor)
            {
                foreach (Supply objSupply in _printerDevice.SuppliesList)
                {


                    if (objSupply.Type == SupplyType.TonerCartridge && objSupply.ColorantValue == "Cyan")
                    {
                        // Each colour reads its part number from its own SNMP OID. The four OIDs
                        // differ only in the last arc: 1 Cyan, 2 Magenta, 3 Yellow, 4 Black.
                        objSupply.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.4.1.236.11.5.11.53.61.5.2.1.6.1.1", _printerDevice).ToString();
                    }

                    if (objSupply.Type == SupplyType.TonerCartridge && objSupply.ColorantValue == "Magenta")
                    {
                        objSupply.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.4.1.236.11.5.11.53.61.5.2.1.6.1.2", _printerDevice).ToString();
                    }

                    if (objSupply.Type == SupplyType.TonerCartridge && objSupply.ColorantValue == "Yellow")
                    {
                        objSupply.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.4.1.236.11.5.11.53.61.5.2.1.6.1.3", _printerDevice).ToString();
                    }

                    if (objSupply.Type == SupplyType.TonerCartridge && objSupply.ColorantValue == "Black")
                    {
                        objSupply.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.4.1.236.11.5.11.53.61.5.2.1.6.1.4", _printerDevice).ToString();
                    }
                }
            }
        }

    }
}
