using System;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SamsungModels
{
    /// <summary>
    /// Samsung models that publish their billing counters as a JSON page (the path is given, for
    /// example /sws/app/information/counters/counters.json). When the page cannot be read, the
    /// Samsung SNMP counters are used instead.
    /// </summary>
    public class SamsungSCX5835FN : SamsungStatistics
    {
        private readonly string _countersPath;

        public SamsungSCX5835FN(PrinterDevice printerDevice, string countersPath)
        {
            _printerDevice = printerDevice;
            _countersPath = countersPath;
        }

        public override void LoadCountersList()
        {
            string json;
            try
            {
                json = new HttpInspector("http://" + _printerDevice.IpAddressResolved + _countersPath).RequestHTML();
            }
            catch
            {
                json = null;
            }

            if (string.IsNullOrEmpty(json) || json.Trim().Length == 0)
            {
                base.LoadCountersList();
                return;
            }

            Counter c = new Counter(CounterType.TotalPrinterImpressions);
            c.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            AddCounter(_printerDevice, c);

            c = new Counter(CounterType.TotalImpressons);
            c.Mono = GetValue("GXI_BILLING_SIMPLEX_BW_PRINT_CNT", json);
            c.Color = GetValue("GXI_BILLING_SIMPLEX_COLOR_PRINT_CNT", json);
            c.Total = c.Mono + c.Color;
            AddCounter(_printerDevice, c);

            c = new Counter(CounterType.TotalCopies);
            c.Mono = GetValue("GXI_BILLING_SIMPLEX_BW_COPY_CNT", json);
            c.Color = GetValue("GXI_BILLING_SIMPLEX_COLOR_COPY_CNT", json);
            c.Total = c.Mono + c.Color;
            AddCounter(_printerDevice, c);

            c = new Counter(CounterType.TotalPagesScanned);
            foreach (string key in new[] { "GXI_BILLING_SEND_TO_EMAIL_CNT", "GXI_BILLING_SEND_TO_SMB_CNT", "GXI_BILLING_SEND_TO_FTP_CNT", "GXI_BILLING_SEND_TO_USB_CNT", "GXI_BILLING_SEND_TO_PC_CNT" })
                c.Total += Math.Max(0, GetValue(key, json));
            AddCounter(_printerDevice, c);
        }

        /// <summary>
        /// The number after the key's colon (the page is not strict JSON: keys may be unquoted);
        /// 0 when the key is missing or its value is not a number.
        /// </summary>
        private static int GetValue(string key, string json)
        {
            int start = json.IndexOf(key);
            if (start < 0)
                return 0;
            start = json.IndexOf(':', start) + 1;
            if (start <= 0)
                return 0;

            int end = start;
            while (end < json.Length && (char.IsWhiteSpace(json[end]) || json[end] == '"'))
                end++;
            int digits = end;
            while (digits < json.Length && char.IsDigit(json[digits]))
                digits++;

            int value;
            return int.TryParse(json.Substring(end, digits - end), out value) ? value : 0;
        }
    }
}
