using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    /// <summary>
    /// Reads the Ricoh counter table (ricohEngCounter, .1.3.6.1.4.1.367.3.2.1.2.19.5.1) by
    /// counter type: 10 is the total, 608/609 its colour and mono parts, and so on. The type
    /// column is walked once per helper to find the row of each type.
    /// </summary>
    public class RicohDefaultHelper
    {
        private const string OIDCounterType = ".1.3.6.1.4.1.367.3.2.1.2.19.5.1.2";
        private const string OIDCounterValue = ".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.";

        private readonly PrinterDevice _printerDevice;
        private Dictionary<int, string> _rowByType;

        public RicohDefaultHelper(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// Value of the counter of this type; 0 when the device has no such counter.
        /// </summary>
        public int GetCounter(int counterType)
        {
            if (_rowByType == null)
                _rowByType = LoadRows();

            string row;
            if (!_rowByType.TryGetValue(counterType, out row))
                return 0;

            return SnmpHelper.GetResponseInt32(OIDCounterValue + row, _printerDevice);
        }

        /// <summary>
        /// Walks the type column; the last OID part is the row. A type that appears twice keeps
        /// its first row.
        /// </summary>
        private Dictionary<int, string> LoadRows()
        {
            Dictionary<int, string> rows = new Dictionary<int, string>();
            string oid = OIDCounterType;

            while (true)
            {
                // A failed read leaves the OID where it was, which also ends the walk.
                string previous = oid;
                object response = SnmpHelper.GetNextResponse(ref oid, _printerDevice);
                if (response == null || oid == null || oid == previous || !oid.TrimStart('.').StartsWith(OIDCounterType.TrimStart('.') + "."))
                    break;

                int type;
                if (int.TryParse(response.ToString(), out type) && !rows.ContainsKey(type))
                    rows.Add(type, oid.Substring(oid.LastIndexOf('.') + 1));
            }

            return rows;
        }
    }
}
