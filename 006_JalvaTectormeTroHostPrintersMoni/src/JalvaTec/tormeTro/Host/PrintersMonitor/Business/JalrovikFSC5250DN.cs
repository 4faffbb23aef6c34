/*
 * Reads page counters and supply part numbers for one printer model over SNMP, and records each
 * counter through Statistic.AddCounter. The constructor only stores the device. LoadSuppliesList
 * lets the base class fill the device's supply list, then derives missing part numbers from
 * descriptions. LoadCountersList builds one Counter per CounterType in a fixed order: the general
 * total, a mono and colour aggregate whose Total is read apart from its Mono and Color, and one
 * counter per paper-size row whose Total, Mono and Color come from columns 6, 7 and 8 of one
 * table.
 */
using System;
using System.Linq;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Tracer;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business
{
    namespace DeviceStatistics.Manufacturers
    {
        namespace JalrovikModels
        {
            /// <summary>
            /// Subclass of JalrovikStatistics with its own part-number rule and its own source for
            /// the aggregate counter.
            /// </summary>
            internal class JalrovikFSC5250DN : JalrovikStatistics
            {
                public JalrovikFSC5250DN(PrinterDevice printerDevice)
                {
                    // Only stores the device in the inherited field; no query runs until a Load
                    // method is called.
                    _printerDevice = printerDevice;
                }

                public override void LoadSuppliesList()
                {
                    // Must run before the loop, which rewrites only entries the base has already
                    // put into SuppliesList.
                    base.LoadSuppliesList();
                    foreach (var supply in _printerDevice.SuppliesList)
                        if (supply.Description.ToLower().Contains("tk"))
                            if (string.IsNullOrEmpty(supply.PartNumber))
                            {
                                // Finds the last 's' ignoring case and drops it only when it is
                                // the final character. "TK-100S" has length 7 with its last 's' at
                                // index 6, so PartNumber becomes "TK-100". A description without a
                                // trailing 's' is copied whole.
                                int index = supply.Description.ToLower().LastIndexOf('s');
                                if (index == supply.Description.Length - 1)
                                    supply.PartNumber = supply.Description.Substring(0, index);
                                else
                                    supply.PartNumber = supply.Description;
                            }
                }


                #region publics
                public override void LoadCountersList()
                {
                    Counter counter = new Counter(CounterType.Total);
                    // Overall count from OIDGeneral, which the base class defines, recorded first.
                    counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
                    Statistic.AddCounter(_printerDevice, counter);

                    //Mono
                    counter = new Counter(CounterType.PrintMono);
                    // Total is read from its own cell in another table rather than derived, so it
                    // need not equal Mono plus Color.
                    counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.43.10.1.1.12.1.1", _printerDevice);
                    // Mono and Color are rows 1 and 2 of a separate table, read as they stand with
                    // no fallback.
                    counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.2.1.1.3.1.1", _printerDevice);
                    counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.2.1.1.3.1.2", _printerDevice);

                    Statistic.AddCounter(_printerDevice, counter);
                    //A4
                    counter = new Counter(CounterType.PrintA4);
                    // Row 1 of columns 6, 7 and 8. Rows 2 to 7 below use the same layout, one
                    // paper size each.
                    counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.1", _printerDevice);
                    counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.1", _printerDevice);
                    counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.1", _printerDevice);
                    // A device not flagged as colour that reports zero mono and zero colour here
                    // gets Mono set to the row Total; Total 800 gives Mono 800. Only the A4 row
                    // has this fallback.
                    if (!this.PrinterDevice.IsColor && (((counter.Mono == 0) && (counter.Color == 0))))
                        counter.Mono = counter.Total;

                    Statistic.AddCounter(_printerDevice, counter);


                    //B5
                    counter = new Counter(CounterType.PrintB5);
                    counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.2", _printerDevice);
                    counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.2", _printerDevice);
                    counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.2", _printerDevice);

                    Statistic.AddCounter(_printerDevice, counter);

                    //A5
                    counter = new Counter(CounterType.PrintA5);
                    counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.3", _printerDevice);
                    counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.3", _printerDevice);
                    counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.3", _printerDevice);

                    Statistic.AddCounter(_printerDevice, counter);
                    //Folios
                    counter = new Counter(CounterType.PrintFolios);
                    counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.4", _printerDevice);
                    counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.4", _printerDevice);
                    counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.4", _printerDevice);

                    Statistic.AddCounter(_printerDevice, counter);
                    //Legal
                    counter = new Counter(CounterType.PrintLegal);
                    counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.5", _printerDevice);
                    counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.5", _printerDevice);
                    counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.5", _printerDevice);

                    Statistic.AddCounter(_printerDevice, counter);
                    //Letter
                    counter = new Counter(CounterType.PrintLetter);
                    counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.6", _printerDevice);
                    counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.6", _printerDevice);
                    counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.6", _printerDevice);

                    Statistic.AddCounter(_printerDevice, counter);
                    //Statement
                    counter = new Counter(CounterType.PrintStatement);
                    counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.7", _printerDevice);
                    counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.7", _printerDevice);
                    counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.7", _printerDevice);

                    Statistic.AddCounter(_printerDevice, counter);
                    //Unknow
                    counter = new Counter(CounterType.PrintUnknow);
                    // Rows 8 and 9 are summed per column into the one unknown counter; row Totals
                    // of 5 and 3 give 8.
                    counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.8", _printerDevice);
                    counter.Total = counter.Total + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.9", _printerDevice);
                    counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.8", _printerDevice);
                    counter.Mono = counter.Mono + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.9", _printerDevice);
                    counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.8", _printerDevice);
                    counter.Color = counter.Color + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.9", _printerDevice);

                    Statistic.AddCounter(_printerDevice, counter);
                }
                #endregion
            }
        }
    }
}
