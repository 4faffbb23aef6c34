/*
 * Reads a printer's page, paper-size and tray counters over SNMP and records each one with
 * Statistic.AddCounter against _printerDevice. The constructor stores the device, and every query
 * and every recorded counter in both load methods goes through that same reference, so it must be
 * set before either method runs. LoadCountersList builds one Counter per reading, fills Total,
 * Mono and Color from one or more SNMP values, and records it before building the next. The
 * paper-size block reads one of two row layouts of the same table, chosen at run time.
 * LoadSuppliesList runs the inherited supply loading, then fills empty part numbers from the
 * supply descriptions.
 */
using System;
using System.Linq;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    /// <summary>
    /// Consulta as leituras das impresoras Jalrovik
    /// </summary>
    public class JalrovikFS2126MFP : JalrovikStatistics
    {
        /// <summary>
        /// Consulta as leituras das impresoras Jalrovik
        /// </summary>
        /// <param name="printerDevice"></param>
        public JalrovikFS2126MFP(PrinterDevice printerDevice)
        {
            // Keeps the device that every later SnmpHelper query and every Statistic.AddCounter
            // call in this class is given, so the load methods read from and record against this
            // one printer.
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// Método utilizado para carregar a lista de todos os contadores de páginas do dispositivo Jalrovik
        /// </summary>
        override public void LoadCountersList()
        {
            // The overall page count comes from OIDGeneral, the inherited OID, rather than from a
            // literal in this method.
            Counter c = new Counter(CounterType.CountPagesTotal);
            c.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            // Only a device that is not colour gets Mono copied from Total here; for a colour
            // device this counter is recorded with Mono left unset by this method.
            if (!_printerDevice.IsColor)
                c.Mono = c.Total;
            Statistic.AddCounter(_printerDevice, c);

            // Total is not read from the printer; it is derived as Mono plus the two colour
            // readings, e.g. Mono 100 and colour values 20 and 5 give Color 25 and Total 125.
            c = new Counter(CounterType.CountPagesMonoPrints);
            c.Mono = Convert.ToInt32(SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.3.1.2.1.1.2.1", _printerDevice));
            c.Color = Convert.ToInt32(SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.3.1.2.1.1.2.3", _printerDevice));
            // Two separate readings are added into Color, so Color is the sum of both colour
            // entries of this counter group.
            c.Color += Convert.ToInt32(SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.3.1.2.1.1.2.2", _printerDevice));
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(_printerDevice, c);

            // Same pattern as the previous counter, from the neighbouring group of entries: one
            // mono reading, two colour readings summed, and Total derived from both.
            c = new Counter(CounterType.CountPagesPrinted);
            c.Mono = Convert.ToInt32(SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.3.1.2.1.1.1.1", _printerDevice));
            c.Color = Convert.ToInt32(SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.3.1.2.1.1.1.3", _printerDevice));
            c.Color += Convert.ToInt32(SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.3.1.2.1.1.1.2", _printerDevice));
            c.Total = c.Color + c.Mono;
            // A zero sum is treated as "per-colour figures not available": Total is then taken
            // from a different OID and copied into Mono. E.g. all three readings 0 and the other
            // OID 4000 give Total 4000 and Mono 4000, while Color keeps the value it was given
            // above.
            if (c.Total == 0)
            {
                c.Total = Convert.ToInt32(SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.43.18.4.1.2.1.1", _printerDevice));
                c.Mono = c.Total;
            }
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.CountPagesPrintedDuplex);
            c.Mono = Convert.ToInt32(SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.3.1.2.1.1.3.1", _printerDevice));
            c.Color = Convert.ToInt32(SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.3.1.2.1.1.3.3", _printerDevice));
            c.Color += Convert.ToInt32(SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.3.1.2.1.1.3.2", _printerDevice));
            // Total comes from its own OID, and the next line copies it into Mono, so after this
            // block Mono equals Total and Color is the sum of the two colour readings.
            c.Total = Convert.ToInt32(SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.3.1.1.1.1.4", _printerDevice));
            c.Mono = c.Total;
            Statistic.AddCounter(_printerDevice, c);

            // This counter and the two after it record only Total, each from a single reading.
            c = new Counter(CounterType.CountPagesPrintedSimplex);
            c.Total = Convert.ToInt32(SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.3.1.3.1.1.2", _printerDevice));
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.CountPagesJam);
            c.Total = Convert.ToInt32(SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.3.1.4.1.1.1", _printerDevice));
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.CountPagesPrintedDuplexTumble);
            c.Total = Convert.ToInt32(SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.3.1.3.1.1.4", _printerDevice));
            Statistic.AddCounter(_printerDevice, c);

            // countSizes only serves as the out argument of the parse.
            int countSizes = 0;
            // Whether the response for row 11 of the paper-size table parses as an integer picks
            // the layout: success reads rows 1 to 12 in the order 4x6, B4, A4, B5, A5, Folio,
            // 8x10, Legal, Letter, Statement and two rows for Other; failure reads rows 1 to 9 in
            // the order A4, B5, A5, Folio, Legal, Letter, Statement and two rows for Other.
            if (int.TryParse(SnmpHelper.GetResponse(@".1.3.6.1.4.1.1347.42.2.1.1.1.6.1." + 11, _printerDevice).ToString(), out countSizes))
            {
                // For each row N, Total is read from the column ending .6.1.N, Mono from .7.1.N
                // and Color from .8.1.N. The copy of Total into Mono is replaced by the next
                // assignment, so Mono ends up holding the .7 reading.
                c = new Counter(CounterType.CountPagesPrinted4x6);
                c.Total = Convert.ToInt32(SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.6.1." + 1, _printerDevice));
                c.Mono = c.Total;
                c.Mono = Convert.ToInt32(SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.7.1." + 1, _printerDevice));
                c.Color = Convert.ToInt32(SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.8.1." + 1, _printerDevice));
                Statistic.AddCounter(_printerDevice, c);

                c = new Counter(CounterType.CountPagesPrintedB4);
                c.Total = Convert.ToInt32(SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.6.1." + 2, _printerDevice));
                c.Mono = c.Total;
                c.Mono = Convert.ToInt32(SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.7.1." + 2, _printerDevice));
                c.Color = Convert.ToInt32(SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.8.1." + 2, _printerDevice));
                Statistic.AddCounter(_printerDevice, c);

                // A4 is row 3 in this layout but row 1 in the other one, so the same counter type
                // is read from different row indexes depending on the branch taken.
                c = new Counter(CounterType.CountPagesPrintedA4);
                c.Total = Convert.ToInt32(SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.6.1." + 3, _printerDevice));
                c.Mono = c.Total;
                c.Mono = Convert.ToInt32(SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.7.1." + 3, _printerDevice));
                c.Color = Convert.ToInt32(SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.8.1." + 3, _printerDevice));
                Statistic.AddCounter(_printerDevice, c);

                c = new Counter(CounterType.CountPagesPrintedB5);
                c.Total = Convert.ToInt32(SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.6.1." + 4, _printerDevice));
                c.Mono = c.Total;
                c.Mono = Convert.ToInt32(SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.7.1." + 4, _printerDevice));
                c.Color = Convert.ToInt32(SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.8.1." + 4, _printerDevice));
                Statistic.AddCounter(_printerDevice, c);

                c = new Counter(CounterType.CountPagesPrintedA5);
                c.Total = Convert.ToInt32(SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.6.1." + 5, _printerDevice));
                c.Mono = c.Total;
                c.Mono = Convert.ToInt32(SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.7.1." + 5, _printerDevice));
                c.Color = Convert.ToInt32(SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.8.1." + 5, _printerDevice));
                Statistic.AddCounter(_printerDevice, c);

                c = new Counter(CounterType.CountPagesPrintedFolio);
                c.Total = Convert.ToInt32(SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.6.1." + 6, _printerDevice));
                c.Mono = c.Total;
                c.Mono = Convert.ToInt32(SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.7.1." + 6, _printerDevice));
                c.Color = Convert.ToInt32(SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.8.1." + 6, _printerDevice));
                Statistic.AddCounter(_printerDevice, c);

                // This block records its counter under CountPages8x10 from row 7.
                c = new Counter(CounterType.CountPages8x10);
                c.Total = Convert.ToInt32(SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.6.1." + 7, _printerDevice));
                c.Mono = c.Total;
                c.Mono = Convert.ToInt32(SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.7.1." + 7, _printerDevice));
                c.Color = Convert.ToInt32(SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.8.1." + 7, _printerDevice));
                Statistic.AddCounter(_printerDevice, c);

                c = new Counter(CounterType.CountPagesPrintedLegal);
                c.Total = Convert.ToInt32(SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.6.1." + 8, _printerDevice));
                c.Mono = c.Total;
                c.Mono = Convert.ToInt32(SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.7.1." + 8, _printerDevice));
                c.Color = Convert.ToInt32(SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.8.1." + 8, _printerDevice));
                Statistic.AddCounter(_printerDevice, c);

                c = new Counter(CounterType.CountPagesPrintedLetter);
                c.Total = Convert.ToInt32(SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.6.1." + 9, _printerDevice));
                c.Mono = c.Total;
                c.Mono = Convert.ToInt32(SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.7.1." + 9, _printerDevice));
                c.Color = Convert.ToInt32(SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.8.1." + 9, _printerDevice));
                Statistic.AddCounter(_printerDevice, c);

                c = new Counter(CounterType.CountPagesPrintedStatement);
                c.Total = Convert.ToInt32(SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.6.1." + 10, _printerDevice));
                c.Mono = c.Total;
                c.Mono = Convert.ToInt32(SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.7.1." + 10, _printerDevice));
                c.Color = Convert.ToInt32(SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.8.1." + 10, _printerDevice));
                Statistic.AddCounter(_printerDevice, c);

                // Rows 11 and 12 are combined into the single Other counter, field by field. E.g.
                // totals 3 and 4, mono 2 and 1, colour 1 and 3 give Total 7, Mono 3 and Color 4.
                c = new Counter(CounterType.CountPagesPrintedOther);
                c.Total = Convert.ToInt32(SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.6.1." + 11, _printerDevice));
                c.Total += Convert.ToInt32(SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.6.1." + 12, _printerDevice));
                // Mono is first set to the combined Total, then replaced by the row 11 mono
                // reading, and then the row 12 mono reading is added to it.
                c.Mono = c.Total;
                c.Mono = Convert.ToInt32(SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.7.1." + 11, _printerDevice));
                c.Color = Convert.ToInt32(SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.8.1." + 11, _printerDevice));
                c.Mono += Convert.ToInt32(SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.7.1." + 12, _printerDevice));
                c.Color += Convert.ToInt32(SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.8.1." + 12, _printerDevice));
                Statistic.AddCounter(_printerDevice, c);
            }
            else //Otro Jalrovik
            {
                // In this layout each row is read once per column with no copy of Total into Mono,
                // and 4x6, B4 and 8x10 get no counter at all.
                c = new Counter(CounterType.CountPagesPrintedA4);
                c.Total = Convert.ToInt32(SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.6.1." + 1, _printerDevice));
                c.Mono = Convert.ToInt32(SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.7.1." + 1, _printerDevice));
                c.Color = Convert.ToInt32(SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.8.1." + 1, _printerDevice));
                Statistic.AddCounter(_printerDevice, c);

                c = new Counter(CounterType.CountPagesPrintedB5);
                c.Total = Convert.ToInt32(SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.6.1." + 2, _printerDevice));
                c.Mono = Convert.ToInt32(SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.7.1." + 2, _printerDevice));
                c.Color = Convert.ToInt32(SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.8.1." + 2, _printerDevice));
                Statistic.AddCounter(_printerDevice, c);

                c = new Counter(CounterType.CountPagesPrintedA5);
                c.Total = Convert.ToInt32(SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.6.1." + 3, _printerDevice));
                c.Mono = Convert.ToInt32(SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.7.1." + 3, _printerDevice));
                c.Color = Convert.ToInt32(SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.8.1." + 3, _printerDevice));
                Statistic.AddCounter(_printerDevice, c);

                c = new Counter(CounterType.CountPagesPrintedFolio);
                c.Total = Convert.ToInt32(SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.6.1." + 4, _printerDevice));
                c.Mono = Convert.ToInt32(SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.7.1." + 4, _printerDevice));
                c.Color = Convert.ToInt32(SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.8.1." + 4, _printerDevice));
                Statistic.AddCounter(_printerDevice, c);

                // Legal, Letter and Statement sit at rows 5, 6 and 7 here, against rows 8, 9 and
                // 10 in the 12-row layout.
                c = new Counter(CounterType.CountPagesPrintedLegal);
                c.Total = Convert.ToInt32(SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.6.1." + 5, _printerDevice));
                c.Mono = Convert.ToInt32(SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.7.1." + 5, _printerDevice));
                c.Color = Convert.ToInt32(SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.8.1." + 5, _printerDevice));
                Statistic.AddCounter(_printerDevice, c);

                c = new Counter(CounterType.CountPagesPrintedLetter);
                c.Total = Convert.ToInt32(SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.6.1." + 6, _printerDevice));
                c.Mono = Convert.ToInt32(SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.7.1." + 6, _printerDevice));
                c.Color = Convert.ToInt32(SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.8.1." + 6, _printerDevice));
                Statistic.AddCounter(_printerDevice, c);

                c = new Counter(CounterType.CountPagesPrintedStatement);
                c.Total = Convert.ToInt32(SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.6.1." + 7, _printerDevice));
                c.Mono = Convert.ToInt32(SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.7.1." + 7, _printerDevice));
                c.Color = Convert.ToInt32(SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.8.1." + 7, _printerDevice));
                Statistic.AddCounter(_printerDevice, c);

                // As in the other layout, the last two rows, here 8 and 9, are summed into one
                // Other counter, separately for Total, Mono and Color.
                c = new Counter(CounterType.CountPagesPrintedOther);
                c.Total = Convert.ToInt32(SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.6.1." + 8, _printerDevice));
                c.Total += Convert.ToInt32(SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.6.1." + 9, _printerDevice));
                c.Mono = Convert.ToInt32(SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.7.1." + 8, _printerDevice));
                c.Mono += Convert.ToInt32(SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.7.1." + 9, _printerDevice));
                c.Color = Convert.ToInt32(SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.8.1." + 8, _printerDevice));
                c.Color += Convert.ToInt32(SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.8.1." + 9, _printerDevice));

                Statistic.AddCounter(_printerDevice, c);
            }

            // Tray counters are read the same way for both layouts and record only Total. The
            // input trays A, B and manual use the entries ending .1.1.2, .2.1.2 and .3.1.2.
            c = new Counter(CounterType.InputTrayA);
            c.Total = Convert.ToInt32(SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.4.1.1.1.1.2", _printerDevice));
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.InputTrayB);
            c.Total = Convert.ToInt32(SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.4.1.1.2.1.2", _printerDevice));
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.InputManual);
            c.Total = Convert.ToInt32(SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.4.1.1.3.1.2", _printerDevice));
            Statistic.AddCounter(_printerDevice, c);

            // The output counters use the same three tray indexes as the input counters above, but
            // read the entries ending .1 instead of .2, e.g. tray A output comes from .1.1.1 and
            // tray A input from .1.1.2.
            c = new Counter(CounterType.OutTrayA);
            c.Total = Convert.ToInt32(SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.4.1.1.1.1.1", _printerDevice));
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.OutTrayB);
            c.Total = Convert.ToInt32(SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.4.1.1.2.1.1", _printerDevice));
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.OutManual);
            c.Total = Convert.ToInt32(SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.4.1.1.3.1.1", _printerDevice));
            Statistic.AddCounter(_printerDevice, c); 
        }

        /// <summary>
        /// Método para carregar a lista de todos os status dos suprimentos do dispositivo Jalrovik
        /// </summary>
        public override void LoadSuppliesList()
        {
            // The inherited loading runs first, and the loop then works over whatever
            // _printerDevice.SuppliesList holds once it returns.
            base.LoadSuppliesList();
            foreach (var sup in _printerDevice.SuppliesList)
            {
                // The check on the description ignores case because it is lowered before the
                // Contains test. A supply that already has a part number keeps it, and only one
                // whose part number is null or empty gets its whole description copied in.
                if (sup.Description.ToLower().Contains("tk") && string.IsNullOrEmpty(sup.PartNumber))
                {
                    sup.PartNumber = sup.Description;
                }
            }
        }

    }
}
