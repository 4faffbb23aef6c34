/*
 * Gathers usage counters and supply details over SNMP for another printer model, using the same
 * base statistics class and device field. LoadCountersList first registers counters read from one
 * OID table, some with a Total derived from Mono plus Color. It then probes the OID at row index
 * 11 of the 6 column to choose between two row layouts of a second table. One layout spans indices
 * 1 to 12 and the other 1 to 9, with different categories at the same index. LoadSuppliesList
 * applies the same part-number fill-in rule as the sibling model.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    /// <summary>
    /// Overrides counters and supplies loading; everything else comes from JalrovikStatistics.
    /// </summary>
    class JalrovikFSC8025MFP : JalrovikStatistics
    {
        /// <summary>
        /// Stores the device in the inherited field that every SNMP read and AddCounter call below
        /// depends on.
        /// </summary>
        public JalrovikFSC8025MFP(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
        }

        /// <summary>
        /// Each counter is built with a new Counter instance, filled in, and passed to
        /// Statistic.AddCounter before the shared counterItem variable is pointed at the next one.
        /// </summary>
        public override void LoadCountersList()
        {
            // Device-wide total from the base class OIDGeneral; Mono and Color are not set.
            Counter counterItem = new Counter(CounterType.Device);
            counterItem.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, counterItem);

            // Here the total is derived rather than read. For example, Mono 300 and Color 50 give
            // Total 350.
            counterItem = new Counter(CounterType.Copier);
            counterItem.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.2.1", _printerDevice);
            counterItem.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.2.2", _printerDevice);
            counterItem.Total = counterItem.Mono + counterItem.Color;
            Statistic.AddCounter(_printerDevice, counterItem);

            // Same pattern as the copier counter, with Total as the sum of the two readings from a
            // different table.
            counterItem = new Counter(CounterType.Copy);
            counterItem.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.2.1.1.3.1.1", _printerDevice);
            counterItem.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.2.1.1.3.1.2", _printerDevice);
            counterItem.Total = counterItem.Mono + counterItem.Color;
            Statistic.AddCounter(_printerDevice, counterItem);

            counterItem = new Counter(CounterType.Printer_Copy);
            // A single reading is assigned to both Mono and Total by the chained assignment, and
            // Color is left unset.
            counterItem.Mono = counterItem.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.4", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterItem);

            // Print, Fax_Send and Fax_Receive each record only a Total from one OID.
            counterItem = new Counter(CounterType.Print);
            counterItem.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.3.1.1.2", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterItem);

            counterItem = new Counter(CounterType.Fax_Send);
            counterItem.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterItem);

            counterItem = new Counter(CounterType.Fax_Receive);
            counterItem.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.3.1.1.4", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterItem);

            // Holds the parsed value only to satisfy TryParse; what matters below is whether the
            // parse succeeds.
            int faxds = 0;
            // The response is turned into a string and parsed as an int. If row 11 yields an
            // integer, the code assumes the 12-row layout; otherwise it uses the 9-row layout. The
            // two branches read the same OIDs but file them under different categories, so an
            // index must be mapped per branch.
            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.11", _printerDevice).ToString(), out faxds))
            {
                #region  "Quando tem FAX"

                // In this layout, index 1 is filed as CounterType.SCAN, and each later category
                // sits one or more rows further down than in the other branch.
                counterItem = new Counter(CounterType.SCAN);
                counterItem.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.1", _printerDevice);
                counterItem.Mono = counterItem.Total;
                // Mono is overwritten here by its own column reading, so the value copied from
                // Total on the line above does not survive.
                counterItem.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.1", _printerDevice);
                counterItem.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.1", _printerDevice);
                Statistic.AddCounter(_printerDevice, counterItem);

                // Scan_To_Fax exists only in this layout, at index 2.
                counterItem = new Counter(CounterType.Scan_To_Fax);
                counterItem.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.2", _printerDevice);
                counterItem.Mono = counterItem.Total;
                counterItem.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.2", _printerDevice);
                counterItem.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.2", _printerDevice);
                Statistic.AddCounter(_printerDevice, counterItem);

                // Printer moves to index 3 here, while the other branch reads it from index 1.
                counterItem = new Counter(CounterType.Printer);
                counterItem.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.3", _printerDevice);
                counterItem.Mono = counterItem.Total;
                counterItem.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.3", _printerDevice);
                counterItem.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.3", _printerDevice);
                Statistic.AddCounter(_printerDevice, counterItem);

                counterItem = new Counter(CounterType.Printer_From_Email);
                counterItem.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.4", _printerDevice);
                counterItem.Mono = counterItem.Total;
                counterItem.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.4", _printerDevice);
                counterItem.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.4", _printerDevice);
                Statistic.AddCounter(_printerDevice, counterItem);

                counterItem = new Counter(CounterType.Fax);
                counterItem.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.5", _printerDevice);
                counterItem.Mono = counterItem.Total;
                counterItem.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.5", _printerDevice);
                counterItem.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.5", _printerDevice);
                Statistic.AddCounter(_printerDevice, counterItem);

                counterItem = new Counter(CounterType.Fax_Received);
                counterItem.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.6", _printerDevice);
                counterItem.Mono = counterItem.Total;
                counterItem.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.6", _printerDevice);
                counterItem.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.6", _printerDevice);
                Statistic.AddCounter(_printerDevice, counterItem);

                // Fax_Sent at index 7 also exists only in this branch; the other branch has no
                // equivalent row.
                counterItem = new Counter(CounterType.Fax_Sent);
                counterItem.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.7", _printerDevice);
                counterItem.Mono = counterItem.Total;
                counterItem.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.7", _printerDevice);
                counterItem.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.7", _printerDevice);
                Statistic.AddCounter(_printerDevice, counterItem);

                counterItem = new Counter(CounterType.Scan);
                counterItem.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.8", _printerDevice);
                counterItem.Mono = counterItem.Total;
                counterItem.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.8", _printerDevice);
                counterItem.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.8", _printerDevice);
                Statistic.AddCounter(_printerDevice, counterItem);

                counterItem = new Counter(CounterType.Scan_To_Ftp_Smb);
                counterItem.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.9", _printerDevice);
                counterItem.Mono = counterItem.Total;
                counterItem.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.9", _printerDevice);
                counterItem.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.9", _printerDevice);
                Statistic.AddCounter(_printerDevice, counterItem);

                counterItem = new Counter(CounterType.Scan_To_Email);
                counterItem.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.10", _printerDevice);
                counterItem.Mono = counterItem.Total;
                counterItem.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.10", _printerDevice);
                counterItem.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.10", _printerDevice);
                Statistic.AddCounter(_printerDevice, counterItem);

                // Totals from rows 11 and 12 are added together. Row 11 is the same OID that was
                // probed to choose this branch.
                counterItem = new Counter(CounterType.Scan_From_Box_and_Storage);
                counterItem.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.11", _printerDevice);
                counterItem.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.12", _printerDevice);

                counterItem.Mono = counterItem.Total;
                // As in the other blocks, the Mono copied from Total is replaced by the row 11
                // reading, and row 12 is added two lines below.
                counterItem.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.11", _printerDevice);
                counterItem.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.11", _printerDevice);

                // Adds the row 12 column values, so Mono and Color each become the sum of rows 11
                // and 12, for example 30 + 10 = 40.
                counterItem.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.12", _printerDevice);
                counterItem.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.12", _printerDevice);

                Statistic.AddCounter(_printerDevice, counterItem);

                #endregion
            }
            else
            {
                #region  "Quando não tem FAX"

                // This layout uses indices 1 to 9 and the same category order as the FSC5400DN
                // counters, without that model's fallback that copies Total into Mono.
                counterItem = new Counter(CounterType.Printer);
                counterItem.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.1", _printerDevice);
                counterItem.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.1", _printerDevice);
                counterItem.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.1", _printerDevice);
                Statistic.AddCounter(_printerDevice, counterItem);

                counterItem = new Counter(CounterType.Printer_From_Email);
                counterItem.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.2", _printerDevice);
                counterItem.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.2", _printerDevice);
                counterItem.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.2", _printerDevice);
                Statistic.AddCounter(_printerDevice, counterItem);

                counterItem = new Counter(CounterType.Fax);
                counterItem.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.3", _printerDevice);
                counterItem.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.3", _printerDevice);
                counterItem.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.3", _printerDevice);
                Statistic.AddCounter(_printerDevice, counterItem);

                counterItem = new Counter(CounterType.Fax_Received);
                counterItem.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.4", _printerDevice);
                counterItem.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.4", _printerDevice);
                counterItem.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.4", _printerDevice);
                Statistic.AddCounter(_printerDevice, counterItem);

                counterItem = new Counter(CounterType.Scan);
                counterItem.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.5", _printerDevice);
                counterItem.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.5", _printerDevice);
                counterItem.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.5", _printerDevice);
                Statistic.AddCounter(_printerDevice, counterItem);

                counterItem = new Counter(CounterType.Scan_To_Ftp_Smb);
                counterItem.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.6", _printerDevice);
                counterItem.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.6", _printerDevice);
                counterItem.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.6", _printerDevice);
                Statistic.AddCounter(_printerDevice, counterItem);

                counterItem = new Counter(CounterType.Scan_To_Email);
                counterItem.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.7", _printerDevice);
                counterItem.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.7", _printerDevice);
                counterItem.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.7", _printerDevice);
                Statistic.AddCounter(_printerDevice, counterItem);

                // Rows 8 and 9 are merged by adding them in each of the Total, Mono and Color
                // columns.
                counterItem = new Counter(CounterType.Scan_From_Box_and_Storage);
                counterItem.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.8", _printerDevice);
                counterItem.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.9", _printerDevice);

                counterItem.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.8", _printerDevice);
                counterItem.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.9", _printerDevice);

                counterItem.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.8", _printerDevice);
                counterItem.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.9", _printerDevice);

                Statistic.AddCounter(_printerDevice, counterItem);

                #endregion
            }
        }

        /// <summary>
        /// The base supply load runs first, and then entries on the device's list are updated in
        /// place.
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (var supplyItem in _printerDevice.SuppliesList)
            {
                // Matching ignores case because the description is lowered first. Only entries
                // with a null or empty part number are changed, and they take the full description
                // as their part number.
                if (supplyItem.Description.ToLower().Contains("tk") && string.IsNullOrEmpty(supplyItem.PartNumber))
                {
                    supplyItem.PartNumber = supplyItem.Description;
                }
            }
        }
    }
}
