/*
 * Collects a model-specific set of SNMP counters and a toner part number for one printer. Every
 * value is read through SnmpHelper against the device passed to the constructor. LoadCountersList
 * builds one Counter per reading, fills Total and sometimes Mono and Color, and hands it to
 * Statistic.AddCounter, so each CounterType registered here comes from the fixed OID paired with
 * it. LoadSuppliesList lets the base class build the supplies list first and then only patches
 * part numbers on it, so it depends on the base call running before its loop.
 */
using JalvaTec.Core.Net.Protocols;
using JalvaTec.Core.Net.Protocols.SNMP;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    /// <summary>
    /// Relies on the inherited _printerDevice field, which the constructor sets; every SNMP read in
    /// the overrides below targets that device.
    /// </summary>
    class JalrovikTASKalfa305 : JalrovikStatistics
    {
        public JalrovikTASKalfa305(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            //Atualiza contador geral.

            Counter c = new Counter(CounterType.TotalCounter);
            // OIDGeneral comes from the base class rather than a literal here, so the overall
            // total is read from whatever OID the base defines.
            c.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            //Atualiza contadores de impressão, tabela 2.2 do manual técnico

            c = new Counter(CounterType.PrintCounter);
            // The print, copy and fax readings share one table and differ only in the last index
            // (2 print, 1 copy, 4 fax). No colour split is read for them, so Mono is set equal to
            // Total and Color is left untouched.
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.2", _printerDevice);
            c.Mono = c.Total;
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.CopyCounter);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.1", _printerDevice);
            c.Mono = c.Total;
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.FaxCounter);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.4", _printerDevice);
            c.Mono = c.Total;
            Statistic.AddCounter(_printerDevice, c);

            // Runs after the job-type counters and before the detailed table, so any counters it
            // adds fall between them in the registration sequence.
            GetSpecificScans();

            //Atualiza contadores detalhados, tabela 2.3 do manual técnico
            // no 305 temos : D1 T1  / D2 T2  / D3 T3  / T4 e T5 de acordo com a tabela 2.3 do manual
            // T4 = soma punch

            c = new Counter(CounterType.Duplex1);//D1
            // Each detailed counter reads one row index from three columns: .6 for Total, .7 for
            // Mono and .8 for Color. For example, row 1 reads ...6.1.1, ...7.1.1 and ...8.1.1. The
            // Mono read from column .7 replaces the copy of Total assigned just before it.
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.1", _printerDevice); // Printer
            c.Mono = c.Total;
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.1", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            // The CounterType values do not follow the row order: row 2 goes to Duplex6, row 3 to
            // Duplex2, row 4 to Duplex3, and so on, matching the labels in the trailing comments.
            // Changing one type moves that reading into a different report slot.
            c = new Counter(CounterType.Duplex6);//D2
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.2", _printerDevice); // Printer
            c.Mono = c.Total;
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.2", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.2", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.Duplex2);//D3
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.3", _printerDevice); // Printer
            c.Mono = c.Total;
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.3", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.3", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.Duplex3);//T1
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.4", _printerDevice); // Printer
            c.Mono = c.Total;
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.4", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.4", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.Duplex7);//T2
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.5", _printerDevice); // Printer
            c.Mono = c.Total;
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.5", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.5", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.Duplex5);//T3
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.6", _printerDevice); // Printer
            c.Mono = c.Total;
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.6", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.6", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.Duplex9);//T4
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.7", _printerDevice); // Printer
            c.Mono = c.Total;
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.7", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.7", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.Duplex8);//T5
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.8", _printerDevice); // Printer
            c.Mono = c.Total;
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.8", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.8", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.Duplex10);//T1sort
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.9", _printerDevice); // Printer
            c.Mono = c.Total;
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.9", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.9", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            // Row 10 carries no label in the comments but is stored as Duplex11.
            c = new Counter(CounterType.Duplex11);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.10", _printerDevice); // Printer
            c.Mono = c.Total;
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.10", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.10", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            // Duplex4 combines rows 11 and 12: Total, Mono and Color are each the sum of both
            // rows, so Totals of 300 and 45 give 345. The += lines must come after the plain
            // assignments for row 11, or the row 12 value would be overwritten instead of added.
            c = new Counter(CounterType.Duplex4);//T4 + stapler + punch
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.11", _printerDevice); // Printer
            c.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.12", _printerDevice);
            c.Mono = c.Total;
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.11", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.11", _printerDevice);
            c.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.12", _printerDevice);
            c.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.12", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

        }

        /// <summary>
        /// Only adjusts entries that the base implementation has already placed in
        /// _printerDevice.SuppliesList; it adds and removes nothing.
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                // ToLower makes the colour match case-insensitive, so "Black" or "BLACK" also
                // qualify. Other supply types and colours keep their existing PartNumber.
                if (supply.Type == SupplyType.Toner
                    && supply.ColorantValue.ToLower() == "black")
                {
                    // Every matching black toner gets the value of this one OID, converted with
                    // ToString, so several black toner entries would all receive the same part
                    // number.
                    supply.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.1", _printerDevice).ToString();
                }
            }
        }
    }
}
