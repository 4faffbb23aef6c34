/*
 * Reads page counters and supply part numbers for one printer model over SNMP, and records them
 * through Statistic.AddCounter. The constructor only keeps the device, which every later query
 * uses. LoadSuppliesList runs the base loader, then fills missing part numbers from descriptions,
 * trimming one trailing 's'. LoadCountersList records, in fixed order, the general total, a mono
 * and colour aggregate whose Total comes from its own cell, and one counter per paper-size row
 * whose Total, Mono and Color come from columns 6, 7 and 8 of one table.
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
            /// Subclass of JalrovikStatistics that overrides supply loading and counter loading for
            /// this model.
            /// </summary>
            internal class JalrovikFSC5350DN : JalrovikStatistics
            {
                public JalrovikFSC5350DN(PrinterDevice printerDevice)
                {
                    // Stores the device in the inherited field; nothing is read from the printer
                    // until a Load method runs.
                    _printerDevice = printerDevice;
                }

                #region supplies
                public override void LoadSuppliesList()
                {
                    // The base loader must run first, because the loop below edits only supplies
                    // already present in SuppliesList.
                    base.LoadSuppliesList();
                    foreach (var supply in _printerDevice.SuppliesList)
                        if (supply.Description.ToLower().Contains("tk"))
                            if (string.IsNullOrEmpty(supply.PartNumber))
                            {
                                // The last 's' is searched for ignoring case and removed only when
                                // it ends the description. "TK-100S" (length 7, last 's' at index
                                // 6) becomes "TK-100", while "TK-100" is copied unchanged.
                                int index = supply.Description.ToLower().LastIndexOf('s');
                                if (index == supply.Description.Length - 1)
                                    supply.PartNumber = supply.Description.Substring(0, index);
                                else
                                    supply.PartNumber = supply.Description;
                            }
                }
                #endregion

                #region publics
                public override void LoadCountersList()
                {
                    Counter counter = new Counter(CounterType.Total);
                    // The overall count from OIDGeneral, defined in the base class, is recorded
                    // before the others.
                    counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
                    Statistic.AddCounter(_printerDevice, counter);

                    //Mono
                    counter = new Counter(CounterType.PrintMono);
                    // This Total is its own cell in another table, not Mono plus Color, so the
                    // three values can disagree.
                    counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.43.10.1.1.12.1.1", _printerDevice);
                    counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.2.1.1.3.1.1", _printerDevice);
                    counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.2.1.1.3.1.2", _printerDevice);

                    Statistic.AddCounter(_printerDevice, counter);
                    //A4
                    counter = new Counter(CounterType.PrintA4);
                    // Row 1 of columns 6, 7 and 8. Rows 2 to 7 below repeat the layout for the
                    // other paper sizes.
                    counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.1", _printerDevice);
                    counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.1", _printerDevice);
                    counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.1", _printerDevice);
                    // On a device not flagged as colour, a row reporting zero mono and zero colour
                    // has its Total taken as mono; Total 800 gives Mono 800. The other rows get no
                    // such fallback.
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
                    // Rows 8 and 9 are combined per column into the unknown counter; row Totals of
                    // 5 and 3 give 8.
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
