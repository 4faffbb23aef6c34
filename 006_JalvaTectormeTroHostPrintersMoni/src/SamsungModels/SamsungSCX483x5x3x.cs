/*
 * Reads counters for a Samsung model family whose colour handling follows the device's IsColor
 * flag. The constructor traces the device identity. LoadCountersList fetches counters.json on the
 * configured HTTP port and removes all whitespace. It then reads send-to, print, copy, fax,
 * duplex, embedded-fax and report figures through Get. Colour keys are read only for colour
 * devices, and an SNMP page total is added last. A failed request is only traced, and a missing or
 * empty reply adds no counters. Supplies are left to the base class.
 */
using System;
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Tracer;
using HtmlAgilityPack;
using System.Resources;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SamsungModels
{
    internal class SamsungSCX483x5x3x : SamsungStatistics
    {
        private TraceHelper _trace;


        public SamsungSCX483x5x3x(PrinterDevice pd)
        {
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
                // Unlike the port-less URLs used for other models, this one includes the port from
                // the device's HTTP credential.
                HttpInspector obj = new HttpInspector("http://" + _printerDevice.IpAddressResolved +
                    ":" +
                    _printerDevice.HttpCredential.Port.ToString() +
                    "/sws/app/information/counters/counters.json");
                _trace.Write("Http URL:" + obj.Url);
                result = obj.RequestHTML();
                // A null reply makes this ToString throw. The catch below only traces it, and
                // result stays null, so no counters are added.
                _trace.Write("Json :" + result.ToString());
            }
            catch (Exception ex)
            {
                _trace.Write("Exception :" + ex.Message);
            }


            if (!string.IsNullOrEmpty(result))
            {
                // Whitespace is removed so that Get's slice holds just the separator and the
                // number.
                result = result.Replace(" ", string.Empty)
                                                .Replace("\n", string.Empty)
                                                .Replace("\r", string.Empty)
                                                .Replace("\t", string.Empty);

                _trace.Write("json after  :" + result.ToString());

                Counter counterData = new Counter(CounterType.FaxImagesSent);
                // The send-to total is recorded under the FaxImagesSent counter type.
                counterData.Total = Get(result, "GXI_BILLING_SEND_TO_TOTAL_CNT");
                Statistic.AddCounter(this._printerDevice, counterData);

                counterData = new Counter(CounterType.TotalImpressons);
                counterData.Mono = Get(result, "GXI_BILLING_SIMPLEX_BW_PRINT_CNT");
                counterData.Mono += Get(result, "GXI_BILLING_DUPLEX_BW_PRINT_CNT");

                // Colour keys are read only when the device is flagged as colour; otherwise Color
                // stays unset and Total is the mono sum. For example, with BW 700 + 100 and colour
                // 40 + 10, a colour device gets Total 850 and a mono device gets 800.
                if (this._printerDevice.IsColor)
                {
                    counterData.Color = Get(result, "GXI_BILLING_SIMPLEX_COLOR_PRINT_CNT");
                    counterData.Color += Get(result, "GXI_BILLING_DUPLEX_COLOR_PRINT_CNT");
                    counterData.Total = counterData.Mono + counterData.Color;
                }
                else
                {
                    counterData.Total = counterData.Mono;
                }

                Statistic.AddCounter(this._printerDevice, counterData);

                counterData = new Counter(CounterType.TotalCopies);
                counterData.Mono = Get(result, "GXI_BILLING_SIMPLEX_BW_COPY_CNT");
                counterData.Mono += Get(result, "GXI_BILLING_DUPLEX_BW_COPY_CNT");

                // Copies follow the same colour rule as impressions above.
                if (this._printerDevice.IsColor)
                {
                    counterData.Color = Get(result, "GXI_BILLING_SIMPLEX_COLOR_COPY_CNT");
                    counterData.Color += Get(result, "GXI_BILLING_DUPLEX_COLOR_COPY_CNT");
                    counterData.Total = counterData.Mono + counterData.Color;
                }
                else
                {
                    counterData.Total = counterData.Mono;
                }

                Statistic.AddCounter(this._printerDevice, counterData);

                counterData = new Counter(CounterType.FaxImpresses);
                counterData.Mono = Get(result, "GXI_BILLING_FAX_TOTAL_IMP_CNT");
                // Fax prints are counted as mono only.
                counterData.Total = counterData.Mono;
                Statistic.AddCounter(this._printerDevice, counterData);

                counterData = new Counter(CounterType.TwoSides);
                counterData.Mono = Get(result, "GXI_BILLING_DUPLEX_BW_TOTAL_CNT");
                // For colour devices, Total is duplex mono plus duplex colour. Otherwise Total is
                // the duplex mono count alone.
                if (this._printerDevice.IsColor)
                {
                    counterData.Color = Get(result, "GXI_BILLING_DUPLEX_COLOR_TOTAL_CNT");
                    counterData.Total = counterData.Mono + counterData.Color;
                }
                else
                {
                    counterData.Total = counterData.Mono;
                }

                Statistic.AddCounter(this._printerDevice, counterData);

                counterData = new Counter(CounterType.EmbeddedFaxImagesSent);
                counterData.Total = Get(result, "GXI_BILLING_EMBEDDED_FAX_SENT_CNT");
                Statistic.AddCounter(this._printerDevice, counterData);

                counterData = new Counter(CounterType.TotalReportsPrinted);
                // Only Total is set for reports.
                counterData.Total = Get(result, "GXI_BILLING_REPORT_TOTAL_IMP_CNT");
                Statistic.AddCounter(this._printerDevice, counterData);

                counterData = new Counter(CounterType.TotalPrinterImpressions);
                // This SNMP reading does not depend on the JSON but is only taken when a reply
                // arrived.
                counterData.Total = SnmpHelper.GetResponseInt32(OIDGeneral, this._printerDevice);
                Statistic.AddCounter(this._printerDevice, counterData);
            }
        }


        // Get from json
        protected int Get(string json, string index)
        {

            // Finds the first occurrence of index and keeps the text after it up to the next ',',
            // or up to '}' if there is no comma. It removes colons and commas and parses the rest,
            // so 'KEY:1234,NEXT' gives 1234. A null json, an absent key, unparsable text or an
            // exception gives 0. Every lookup and its parsed result are traced.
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
                        Int32.TryParse(isolateresult, out result);
                        _trace.Write("Result :" + result.ToString());


                        return result;


                    }
                return 0;
            }
            catch (Exception ex)
            {
                _trace.Write("get exception :" + ex.Message);
                return 0;
            }
        }


        // Get from json
        [Obsolete("Substituida por JalvaTec.nBilling.nInventory.MonitorRules.Devices.SamsungModelsRules.SamsumgSCX483x.Get(string, string)")]
        protected int GetInJson(string json, string index)
        {
            // Slices the text the same way as Get, but removes only commas, not colons, and writes
            // no trace. A null json, an absent key, unparsable text or any exception gives 0.
            try
            {
                if (json != null)
                    if (json.Contains(index))
                    {


                        string isolateresult = json.Substring(json.IndexOf(index) + index.Length);
                        if (isolateresult.Contains(","))
                        {
                            isolateresult = isolateresult.Remove(isolateresult.IndexOf(','));


                        }
                        else
                        {
                            if (isolateresult.Contains("}"))
                            {
                                isolateresult = isolateresult.Remove(isolateresult.IndexOf('}'));


                            }

                        }

                        isolateresult = isolateresult.Replace(",", string.Empty);
                        int result = 0;
                        Int32.TryParse(isolateresult, out result);



                        return result;


                    }
                return 0;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Carrega os suprimentos de acordo com o modelo
        /// </summary>
        public override void LoadSuppliesList()
        {
            // No handling is added beyond the base supply list.
            base.LoadSuppliesList();
        }

    }
}
