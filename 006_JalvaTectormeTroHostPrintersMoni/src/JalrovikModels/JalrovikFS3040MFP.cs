using System;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    /// <summary>
    /// Consulta as leituras das impresoras Jalrovik
    /// </summary>
    public class JalrovikFS3040MFP : JalrovikStatistics
    {
        /// <summary>
        /// Consulta as leituras das impresoras Jalrovik
        /// </summary>
        /// <param name="printerDevice"></param>
        public JalrovikFS3040MFP(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// Método utilizado para carregar a lista de todos os contadores de páginas do dispositivo Jalrovik
        /// </summary>
        override public void LoadCountersList()
        {
            Counter c = new Counter(CounterType.CountPagesTotal);
            // This model is treated as monochrome only. Every counter copies Total into Mono, and
            // Color is never set.
            c.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            c.Mono = c.Total;
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.CountPagesMonoPrints);
            c.Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.3.1.1.1.1.2", _printerDevice);
            c.Mono = c.Total;
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.CountPagesPrinted);
            c.Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.3.1.1.1.1.1", _printerDevice);
            c.Mono = c.Total;
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.CountPagesPrintedDuplex);
            c.Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.3.1.1.1.1.4", _printerDevice);
            c.Mono = c.Total;
            Statistic.AddCounter(_printerDevice, c);

            // The scan counters are loaded between the duplex counter and the paper-size walk.
            // They are added to the same counter list.
            GetSpecificScans();


            string tamanhoPapel = null;
            int index = 1;
            // The size table is walked by index until the size name comes back empty. The counter
            // for each row is chosen from that name, so the row order of the device does not
            // matter. A device that never returns an empty name would loop forever.
            while (true)
            {
                tamanhoPapel = SnmpHelper.GetResponse(@".1.3.6.1.4.1.1347.42.2.1.1.1.2.1." + index, _printerDevice).ToString();
                if (string.IsNullOrEmpty(tamanhoPapel))
                {
                    break;
                }

                // A name that matches no case is skipped and the walk moves to the next index.
                switch (tamanhoPapel.ToLower())
                {
                    case "a4":
                        {
                            c = new Counter(CounterType.CountPagesPrintedA4);
                            break;
                        }
                    case "b5":
                        {
                            c = new Counter(CounterType.CountPagesPrintedB5);
                            break;
                        }
                    case "a5":
                        {
                            c = new Counter(CounterType.CountPagesPrintedA5);
                            break;
                        }
                    case "folio":
                        {
                            c = new Counter(CounterType.CountPagesPrintedFolio);
                            break;
                        }
                    case "legal":
                        {
                            c = new Counter(CounterType.CountPagesPrintedLegal);
                            break;
                        }
                    case "letter":
                        {
                            c = new Counter(CounterType.CountPagesPrintedLetter);
                            break;
                        }
                    case "statement":
                        {
                            c = new Counter(CounterType.CountPagesPrintedStatement);
                            break;
                        }
                    case "other1":
                        {
                            c = new Counter(CounterType.CountPagesPrintedOther);
                            break;
                        }
                    // Rows named "other2" do not add a counter of their own. They reuse the
                    // "Other" counter already in CountersList, which assumes "other1" came first.
                    // The value from this row is added to that counter's Total. If there is no
                    // such counter, nothing is recorded, and the index still
                    // advances so the walk can continue.
                    case "other2":
                    {
                        foreach (Counter counterx in _printerDevice.CountersList)
                        {
                            if (counterx.Type == CounterType.CountPagesPrintedOther)
                            {
                                c = counterx;
                                c.Total += SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.6.1." + index, _printerDevice);
                                c.Mono = c.Total;
                                break;
                            }
                        }
                        index++;
                        continue;
                    }
                    default:
                    {
                        index++;
                        continue;
                    }
                }

                c.Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1347.42.2.1.1.1.6.1." + index, _printerDevice);
                c.Mono = c.Total;
                Statistic.AddCounter(_printerDevice, c);
                index++;
            }
        }

        /// <summary>
        /// Método para carregar a lista de todos os status dos suprimentos do dispositivo Jalrovik
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            foreach (var c in _printerDevice.CountersList)
            {
                // Once the supplies have been loaded, the Mono and Color split of the total
                // counter is cleared, leaving only Total.
                if (c.Type == CounterType.CountPagesTotal)
                {
                    c.Mono = c.Color = 0;
                }

                // Any DuplexTumble counter in the list is relabeled as a jam counter. This runs
                // after base.LoadSuppliesList, so it affects whatever counters exist at that
                // point.
                if (c.Type == CounterType.CountPagesPrintedDuplexTumble)
                {
                    c.Type = CounterType.CountPagesJam;
                }
            }
        }

    }
}
