/*
 * Collects page counters from a printer over SNMP in two ways. Most counters are read with
 * SnmpHelper.GetResponse, parsed with int.TryParse and kept only when positive. They are gathered
 * in a local list, along with counters picked by scanning a ten-row table of type codes and
 * values. That list then replaces the device's CountersList. After the replacement, four more
 * counters are read with GetResponseInt32 and recorded through Statistic.AddCounter. The scan
 * counters decide whether a fallback email counter is read at all.
 */
#region

using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;

#endregion

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.KonicaModels
{
    internal class BizhubC452 : KonicaStatistics
    {
        /// <summary>
        /// Stores the device in the inherited field used by every query and by the final list
        /// assignment.
        /// </summary>
        public BizhubC452(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            // Counters collected here reach the device only when the whole list is assigned near
            // the end of the method.
            List<Counter> lista = new List<Counter>();
            // Shared out target for every int.TryParse below. TryParse sets it to 0 on failure,
            // and the > 0 checks then leave the counter field untouched.
            int readValue = 0;

            Counter counter = new Counter(CounterType.TotalPages);
            // The response is turned into text and parsed. A reply that is not integer text, or
            // that is not positive, leaves Total at the value the new Counter already has.
            if (int.TryParse(SnmpHelper.GetResponse(OIDGeneral, _printerDevice).ToString(), out readValue))
            {
                if (readValue > 0)
                {
                    counter.Total = readValue;
                }
            }
            // TotalPages is added even when nothing was read. Every later counter in the local
            // list needs a positive Total to be kept.
            lista.Add(counter);

            counter = new Counter(CounterType.TotalCopyPages);
            if (int.TryParse(
                SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.1.3.0", _printerDevice).ToString(),
                out readValue))
            {
                if (readValue > 0)
                {
                    counter.Total = readValue;
                }
            }
            // Mono and Color come from two other OIDs, but only Total decides below whether the
            // counter is kept. A reading with split values and Total 0 is dropped with them.
            if (int.TryParse(
                SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.6.1.1", _printerDevice).ToString(),
                out readValue))
            {
                if (readValue > 0)
                {
                    counter.Mono = readValue;
                }
            }
            if (int.TryParse(
                SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.6.2.1", _printerDevice).ToString(),
                out readValue))
            {
                if (readValue > 0)
                {
                    counter.Color = readValue;
                }
            }
            if (counter.Total > 0)
            {
                lista.Add(counter);
            }

            // Set when any of the three scan counters below is kept. It gates the TotalEmailPages
            // fallback.
            bool hasEmailCounter = false;
            counter = new Counter(CounterType.TotalScanPages);
            if (int.TryParse(
                SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.7.0", _printerDevice).ToString(),
                out readValue))
            {
                if (readValue > 0)
                {
                    counter.Total = readValue;
                    hasEmailCounter = true;
                    // Each scan counter is added right where its value is found to be positive, so
                    // a non-positive or unparsable reading adds nothing.
                    lista.Add(counter);
                }
            }
            counter = new Counter(CounterType.TotalScanMailPages);
            if (int.TryParse(
                SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.9.0", _printerDevice).ToString(),
                out readValue))
            {
                if (readValue > 0)
                {
                    counter.Total = readValue;
                    hasEmailCounter = true;
                    lista.Add(counter);
                }
            }
            counter = new Counter(CounterType.TotalScanMailColorPages);
            if (int.TryParse(
                SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.10.0", _printerDevice).ToString(),
                out readValue))
            {
                if (readValue > 0)
                {
                    counter.Total = readValue;
                    hasEmailCounter = true;
                    lista.Add(counter);
                }
            }
            // The fallback OID is queried only when no scan counter was kept. For example, scan
            // readings 0, 0 and 0 lead to one more query, while any one positive reading skips it.
            if (!hasEmailCounter)
            {
                counter = new Counter(CounterType.TotalEmailPages);

                if (int.TryParse(
                    SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.1.5.0", _printerDevice).ToString(),
                    out readValue))
                {
                    if (readValue > 0)
                    {
                        counter.Total = readValue;
                        lista.Add(counter);
                    }
                }
            }

            // CopyPages Total is built as a running sum of four OIDs. The last three are then read
            // again to build Color, and Mono is what remains.
            counter = new Counter(CounterType.CopyPages);
            if (int.TryParse(
                SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.1.2", _printerDevice).ToString(),
                out readValue))
            {
                if (readValue > 0)
                {
                    counter.Total = readValue;
                }
            }            
            // Each of these readings is added to Total only when it parses and is positive, so a
            // failed or zero reading contributes nothing.
            if (int.TryParse(
                SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.2.2", _printerDevice).ToString(),
                out readValue))
            {
                if (readValue > 0)
                {
                    counter.Total += readValue;
                }
            }
            if (int.TryParse(
                SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.3.2", _printerDevice).ToString(),
                out readValue))
            {
                if (readValue > 0)
                {
                    counter.Total += readValue;
                }
            }
            if (int.TryParse(
                SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.4.2", _printerDevice).ToString(),
                out readValue))
            {
                if (readValue > 0)
                {
                    counter.Total += readValue;
                }
            }
            // The same three OIDs added to Total are queried a second time here. Color therefore
            // covers the part of Total that did not come from the first OID, provided both reads
            // return the same values.
            if (int.TryParse(
                SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.2.2", _printerDevice).ToString(),
                out readValue))
            {
                if (readValue > 0)
                {
                    counter.Color = readValue;
                }
            }
            if (int.TryParse(
                SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.3.2", _printerDevice).ToString(),
                out readValue))
            {
                if (readValue > 0)
                {
                    counter.Color = counter.Color + readValue;
                }
            }
            if (int.TryParse(
                SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.4.2", _printerDevice).ToString(),
                out readValue))
            {
                if (readValue > 0)
                {
                    counter.Color = counter.Color + readValue;
                }
            }
            // Example: readings 100, 30, 0 and 20 give Total 150 and Color 50, so Mono is 100, the
            // first OID's value.
            counter.Mono = counter.Total - counter.Color;
            if (counter.Total > 0)
            {
                lista.Add(counter);
            }

            // These two counters use OIDs ending in .1, next to the .0 OIDs read for the scan
            // counters above. They are kept on their own, whether or not those were.
            counter = new Counter(CounterType.TotalScanMail);
            if (int.TryParse(
                SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.9.1", _printerDevice).ToString(),
                out readValue))
            {
                if (readValue > 0)
                {
                    counter.Total = readValue;
                }
            }
            if (counter.Total > 0)
            {
                lista.Add(counter);
            }
            counter = new Counter(CounterType.TotalScanMailColors);
            if (int.TryParse(
                SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.10.1", _printerDevice).ToString(),
                out readValue))
            {
                if (readValue > 0)
                {
                    counter.Total = readValue;
                    // No color split is filled in; Mono simply mirrors Total.
                    counter.Mono = counter.Total;
                }
            }
            if (counter.Total > 0)
            {
                lista.Add(counter);
            }

            // Same construction as CopyPages, over the OIDs ending in .1 instead of .2. Four
            // positive readings are summed into Total, and the last three are reused for Color.
            counter = new Counter(CounterType.PrintingCopies);
            if (int.TryParse(
                SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.1.1", _printerDevice).ToString(),
                out readValue))
            {
                if (readValue > 0)
                {
                    counter.Total = readValue;
                }
            }
            
            if (int.TryParse(
                SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.2.1", _printerDevice).ToString(),
                out readValue))
            {
                if (readValue > 0)
                {
                    counter.Total += readValue;
                }
            }
            if (int.TryParse(
                SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.3.1", _printerDevice).ToString(),
                out readValue))
            {
                if (readValue > 0)
                {
                    counter.Total += readValue;
                }
            }
            if (int.TryParse(
                SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.4.1", _printerDevice).ToString(),
                out readValue))
            {
                if (readValue > 0)
                {
                    counter.Total += readValue;
                }
            }
            if (int.TryParse(
                SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.2.1", _printerDevice).ToString(),
                out readValue))
            {
                if (readValue > 0)
                {
                    counter.Color = readValue;
                }
            }
            
            // This reading and the next are added to Color whenever they parse, without the > 0
            // test used for the Total sums.
            if (int.TryParse(
                SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.3.1", _printerDevice).ToString(),
                out readValue))
            {                
                    counter.Color = counter.Color + readValue;
            }
            
            if (int.TryParse(
                SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.4.1", _printerDevice).ToString(),
                out readValue))
            {
                counter.Color = counter.Color + readValue;
            }

            // Mono is derived as the remainder. For example, readings 50, 20, 10 and 0 give Total
            // 80 and Color 30, so Mono is 50.
            counter.Mono = counter.Total - counter.Color;
            if (counter.Total > 0)
            {
                lista.Add(counter);
            }
           

            for (int i = 1; i <= 10; i++)
            {
                int valor = 0;

                // A row whose code does not parse, or whose code matches no case, is skipped. A
                // code that appears in two rows adds two counters of the same type.
                if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.4.1." + i.ToString(), _printerDevice).ToString(), out valor))
                {
                    // The parsed integer is turned back into text for the switch. A reading of
                    // 260, for example, matches the "260" case and becomes a TotalPrints counter.
                    switch (valor.ToString())
                    {
                        case "1":
                            counter = new Counter(CounterType.TotalPrintsRaster);
                            if (int.TryParse(
                                SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i.ToString(), _printerDevice).ToString(),
                                out readValue))
                            {
                                // Inside the table, values are assigned without filtering; only
                                // the Total > 0 test decides whether the counter is added.
                                counter.Total = readValue;
                                if (counter.Total > 0)
                                {
                                    lista.Add(counter);
                                }
                            }
                            break;
                        case "260":
                            counter = new Counter(CounterType.TotalPrints);
                            if (int.TryParse(
                                SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i.ToString(), _printerDevice).ToString(),
                                out readValue))
                            {
                                counter.Total = readValue;
                                if (counter.Total > 0)
                                {
                                    lista.Add(counter);
                                }
                            }
                            break;
                        case "259":
                            counter = new Counter(CounterType.TotalCopiesCounter);
                            if (int.TryParse(
                                SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i.ToString(), _printerDevice).ToString(),
                                out readValue))
                            {
                                counter.Total = readValue;
                                if (counter.Total > 0)
                                {
                                    lista.Add(counter);
                                }
                            }
                            break;
                        case "261":
                            counter = new Counter(CounterType.TotalFaxCounter);
                            if (int.TryParse(
                                SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i.ToString(), _printerDevice).ToString(),
                                out readValue))
                            {
                                counter.Total = readValue;
                                if (counter.Total > 0)
                                {
                                    lista.Add(counter);
                                }
                            }
                            break;
                        case "516":
                            counter = new Counter(CounterType.ColorPrints);
                            if (int.TryParse(
                                SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i.ToString(), _printerDevice).ToString(),
                                out readValue))
                            {
                                counter.Total = readValue;
                                if (counter.Total > 0)
                                {
                                    lista.Add(counter);
                                }
                            }
                            break;
                        case "517":
                            counter = new Counter(CounterType.TotalCopiesCounterColor);
                            if (int.TryParse(
                                SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i.ToString(), _printerDevice).ToString(),
                                out readValue))
                            {
                                counter.Total = readValue;
                                if (counter.Total > 0)
                                {
                                    lista.Add(counter);
                                }
                            }
                            break;
                        case "1541":
                            counter = new Counter(CounterType.TotalFaxCounterColor);
                            if (int.TryParse(
                                SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i.ToString(), _printerDevice).ToString(),
                                out readValue))
                            {
                                // Adds to Total instead of assigning it, starting from whatever
                                // the freshly created Counter holds.
                                counter.Total = counter.Total + readValue;
                                if (counter.Total > 0)
                                {
                                    lista.Add(counter);
                                }
                            }
                            break;
                        case "1540":
                            counter = new Counter(CounterType.TotalColorPagesPrinted);
                            if (int.TryParse(
                                SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i.ToString(), _printerDevice).ToString(),
                                out readValue))
                            {
                                counter.Total = counter.Total + readValue;
                                if (counter.Total > 0)
                                {
                                    lista.Add(counter);
                                }
                            }
                            break;
                        case "1551":
                            counter = new Counter(CounterType.TotalEmailColorPages);
                            if (int.TryParse(
                                SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i.ToString(), _printerDevice).ToString(),
                                out readValue))
                            {
                                counter.Total = readValue;
                                if (counter.Total > 0)
                                {
                                    lista.Add(counter);
                                }
                            }
                            break;
                        case "1547":
                            counter = new Counter(CounterType.TotalCopyPagesColor);
                            if (int.TryParse(
                                SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i.ToString(), _printerDevice).ToString(),
                                out readValue))
                            {
                                counter.Total = readValue;
                                if (counter.Total > 0)
                                {
                                    lista.Add(counter);
                                }
                            }
                            break;
                        case "1559":
                            counter = new Counter(CounterType.TotalDuplexCopies);
                            if (int.TryParse(
                                SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i.ToString(), _printerDevice).ToString(),
                                out readValue))
                            {
                                counter.Total = readValue;
                                if (counter.Total > 0)
                                {
                                    lista.Add(counter);
                                }
                            }
                            break;
                        case "1553":
                            counter = new Counter(CounterType.EmailCounterColor);
                            if (int.TryParse(
                                SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i.ToString(), _printerDevice).ToString(),
                                out readValue))
                            {
                                counter.Total = readValue;
                                if (counter.Total > 0)
                                {
                                    lista.Add(counter);
                                }
                            }
                            break;
                    }
                }
            }

            // Replaces the device's list with the one built here, including TotalPages even when
            // it is zero. The counters below are recorded through Statistic.AddCounter after this
            // assignment.
            _printerDevice.CountersList = lista;

            // From here on, values come from GetResponseInt32 without local filtering. Total is
            // derived as Mono + Color, with Color summing two OIDs: Mono 400 with color readings
            // 90 and 10 gives Total 500.
            counter = new Counter(CounterType.TotalCopies)
            {
                Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.1.2", _printerDevice),
                Color =
                    SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.2.2", _printerDevice) +
                    SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.4.2", _printerDevice)
            };
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.DuplexCopiesCounter)
            {
                Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.1.1", _printerDevice),
                Color=
                SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.2.1", _printerDevice) +
                SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.4.1", _printerDevice)
            };
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            // Two single-value counters close the method, and both are passed to AddCounter as
            // read.
            counter = new Counter(CounterType.TotalEmailSendPages)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.6.1", _printerDevice)
            };
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.TotalFaxPages)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.8.1", _printerDevice)
            };
            Statistic.AddCounter(_printerDevice, counter);
        }
    }
}
