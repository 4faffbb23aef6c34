/*
 * Collects page counters and supply part numbers for one printer model over SNMP. Each counter is
 * recorded through Statistic.AddCounter and its total is written to a trace. The constructor
 * stores the device and creates the tracer. LoadCountersList then builds one Counter per
 * CounterType in a fixed order: the general total, a mono and colour aggregate from a separate
 * pair of values, and one counter per paper-size row whose Total, Mono and Color come from columns
 * 6, 7 and 8 of one table. LoadSuppliesList lets the base class fill the device's supply list,
 * then fills in blank part numbers.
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
            /// Subclass of JalrovikStatistics that writes a trace line for each counter it loads.
            /// </summary>
            internal class JalrovikFSc5200dn : JalrovikStatistics
            {
                /// <summary>
                /// This field is static, so every instance of the class shares it. Each constructor
                /// call replaces it, and all instances then write through the tracer created last,
                /// labelled with that device's AddressName.
                /// </summary>
                private static TraceHelper _trace;

                public JalrovikFSc5200dn(PrinterDevice printerDevice)
                {
                    _printerDevice = printerDevice;
                    // The tracer is created here, before any Load call, so LoadCountersList can
                    // use it directly. It is tagged with the "Monitoration" category and the
                    // device's AddressName.
                    _trace = new TraceHelper("Monitoration", printerDevice.AddressName);
                }

                #region publics
                public override void LoadCountersList()
                {
                    // The first counter is the overall count, read from the base class's
                    // OIDGeneral.
                    Counter counter = new Counter(CounterType.Total);
                    counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
                    Statistic.AddCounter(_printerDevice, counter);

                    // Each trace line is a label followed by the Total of the counter just built;
                    // Mono and Color are never traced.
                    _trace.Write("Geral :" + counter.Total.ToString());

                    //Mono
                    counter = new Counter(CounterType.PrintMono);
                    // Mono and Color are read as rows 1 and 2 of a separate table. Total is
                    // derived rather than read: Mono 1200 and Color 300 give a Total of 1500.
                    counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.2.1.1.3.1.1", _printerDevice);
                    counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.2.1.1.3.1.2", _printerDevice);
                    counter.Total = counter.Mono + counter.Color;

                    _trace.Write("Print Total :" + counter.Total.ToString());
                    Statistic.AddCounter(_printerDevice, counter);

                    //A4
                    counter = new Counter(CounterType.PrintA4);
                    // Row 1 of columns 6, 7 and 8. Rows 2 to 7 below follow the same layout, one
                    // row per paper size.
                    counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.1", _printerDevice);
                    counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.1", _printerDevice);
                    counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.1", _printerDevice);
                    // If the device is not flagged as colour and this row reports zero for both
                    // mono and colour, the row Total is booked as mono; Total 800 gives Mono 800.
                    // Only A4 has this fallback.
                    if (!this.PrinterDevice.IsColor && (((counter.Mono == 0) && (counter.Color == 0))))
                        counter.Mono = counter.Total;

                    _trace.Write("Total A4 :" + counter.Total.ToString());

                    Statistic.AddCounter(_printerDevice, counter);

                    //B5
                    counter = new Counter(CounterType.PrintB5);
                    counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.2", _printerDevice);
                    counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.2", _printerDevice);
                    counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.2", _printerDevice);


                    Statistic.AddCounter(_printerDevice, counter);
                    _trace.Write("Total B5 :" + counter.Total.ToString());

                    //A5
                    counter = new Counter(CounterType.PrintA5);
                    counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.3", _printerDevice);
                    counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.3", _printerDevice);
                    counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.3", _printerDevice);

                    Statistic.AddCounter(_printerDevice, counter);
                    _trace.Write("Total A5 :" + counter.Total.ToString());

                    //Folios
                    counter = new Counter(CounterType.PrintFolios);
                    counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.4", _printerDevice);
                    counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.4", _printerDevice);
                    counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.4", _printerDevice);


                    Statistic.AddCounter(_printerDevice, counter);
                    _trace.Write("Total Folio :" + counter.Total.ToString());

                    //Legal
                    counter = new Counter(CounterType.PrintLegal);
                    counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.5", _printerDevice);
                    counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.5", _printerDevice);
                    counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.5", _printerDevice);


                    Statistic.AddCounter(_printerDevice, counter);
                    _trace.Write("Total Legal :" + counter.Total.ToString());

                    //Letter
                    counter = new Counter(CounterType.PrintLetter);
                    counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.6", _printerDevice);
                    counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.6", _printerDevice);
                    counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.6", _printerDevice);


                    Statistic.AddCounter(_printerDevice, counter);
                    _trace.Write("Total Letter :" + counter.Total.ToString());

                    //Statement
                    counter = new Counter(CounterType.PrintStatement);
                    counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.7", _printerDevice);
                    counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.7", _printerDevice);
                    counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.7", _printerDevice);


                    Statistic.AddCounter(_printerDevice, counter);
                    _trace.Write("Total Statement :" + counter.Total.ToString());

                    //Unknow
                    counter = new Counter(CounterType.PrintUnknow);
                    // Rows 8 and 9 are merged into the unknown counter column by column; row
                    // Totals of 5 and 3 give 8, and the trace shows that merged Total.
                    counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.8", _printerDevice);
                    counter.Total = counter.Total + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.9", _printerDevice);
                    counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.8", _printerDevice);
                    counter.Mono = counter.Mono + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.9", _printerDevice);
                    counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.8", _printerDevice);
                    counter.Color = counter.Color + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.9", _printerDevice);

                    Statistic.AddCounter(_printerDevice, counter);
                    _trace.Write("Total Unknow :" + counter.Total.ToString());
                }

                public override void LoadSuppliesList()
                {
                    // The base call has to come first, because the loop only edits supplies
                    // already placed in SuppliesList.
                    base.LoadSuppliesList();
                    foreach (var supply in _printerDevice.SuppliesList)
                        if (supply.Description.ToLower().Contains("tk"))
                            if (string.IsNullOrEmpty(supply.PartNumber))
                                supply.PartNumber = supply.Description;
                }
                #endregion
            }
        }
    }
}
