/*
 * Reads page counters and supply part numbers for one printer model over SNMP, and records each
 * counter through Statistic.AddCounter. The constructor stores the device that every later query
 * and AddCounter call uses. LoadCountersList builds one Counter per CounterType in a fixed order.
 * First comes a general total, then a mono and colour aggregate, then one counter per paper-size
 * row whose Total, Mono and Color come from columns 6, 7 and 8 of one table. LoadSuppliesList lets
 * the base class fill the device's supply list first, then patches blank part numbers.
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
            /// Model-specific subclass of JalrovikStatistics that overrides only counter loading
            /// and supply loading.
            /// </summary>
            internal class JalrovikFSC5150DN : JalrovikStatistics
            {
                /// <summary>
                /// Keeps the device in the inherited _printerDevice field; nothing is queried until
                /// one of the Load methods runs.
                /// </summary>
                public JalrovikFSC5150DN(PrinterDevice printerDevice)
                {
                    _printerDevice = printerDevice;
                }

                public override void LoadCountersList()
                {
                    // The overall count comes from OIDGeneral, which the base class defines, and
                    // it is recorded before any other counter.
                    Counter counter = new Counter(CounterType.Total);
					counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
					Statistic.AddCounter(_printerDevice, counter);
					// A new Counter for each type keeps the previous type's values out of this
					// one, so each AddCounter call receives its own object.
					counter = new Counter(CounterType.PrintMono);
					// Sums column 6 over rows 1 to 9, the same cells read one by one below. For
					// example, rows of 100, 20 and 0 elsewhere give a Total of 120.
					for (int i = 1; i <= 9; i++)
						counter.Total = counter.Total +  SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1." + i.ToString(), _printerDevice);
					for (int i = 1; i <= 9; i++)
						counter.Mono = counter.Mono +  SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1." + i.ToString(), _printerDevice);
					// When the mono sum comes back zero or negative, the whole Total is taken as
					// mono: Total 120 with Mono 0 gives Mono 120. Color is summed afterwards and
					// is not affected.
					if (counter.Mono <= 0)
						counter.Mono = counter.Total;
                    for (int i = 1; i <= 9; i++)
						counter.Color = counter.Color + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1." + i.ToString(), _printerDevice);

					Statistic.AddCounter(_printerDevice, counter);
					counter = new Counter(CounterType.PrintA4);
					// Row 1 of columns 6, 7 and 8. Rows 2 to 7 below repeat this layout, one row
					// per paper size.
					counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.1", _printerDevice);
                    counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.1", _printerDevice);
                    counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.1", _printerDevice);
					// A device not flagged as colour that reports neither mono nor colour for this
					// row gets Mono set to the row Total. Only the A4 row has this fallback.
					if (!this.PrinterDevice.IsColor && (((counter.Mono == 0) && (counter.Color == 0))))
						counter.Mono = counter.Total;

					Statistic.AddCounter(_printerDevice, counter);
					counter = new Counter(CounterType.PrintB5);
					counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.2", _printerDevice);
					counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.2", _printerDevice);
					counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.2", _printerDevice);

					Statistic.AddCounter(_printerDevice, counter);
					counter = new Counter(CounterType.PrintA5);
					counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.3", _printerDevice);
					counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.3", _printerDevice);
					counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.3", _printerDevice);

					Statistic.AddCounter(_printerDevice, counter);
					counter = new Counter(CounterType.PrintFolios);
					counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.4", _printerDevice);
					counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.4", _printerDevice);
					counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.4", _printerDevice);

					Statistic.AddCounter(_printerDevice, counter);
					counter = new Counter(CounterType.PrintLegal);
					counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.5", _printerDevice);
					counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.5", _printerDevice);
					counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.5", _printerDevice);

					Statistic.AddCounter(_printerDevice, counter);
					counter = new Counter(CounterType.PrintLetter);
					counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.6", _printerDevice);
					counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.6", _printerDevice);
					counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.6", _printerDevice);

					Statistic.AddCounter(_printerDevice, counter);
					counter = new Counter(CounterType.PrintStatement);
					counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.7", _printerDevice);
					counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.7", _printerDevice);
					counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.7", _printerDevice);

					Statistic.AddCounter(_printerDevice, counter);
					counter = new Counter(CounterType.PrintUnknow);
					// Rows 8 and 9 are both folded into the unknown counter, with each column
					// summed separately; row Totals of 5 and 3 give 8.
					counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.8", _printerDevice);
					counter.Total = counter.Total + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.9", _printerDevice);
					counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.8", _printerDevice);
					counter.Mono = counter.Mono + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.9", _printerDevice);
					counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.8", _printerDevice);
					counter.Color = counter.Color + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.9", _printerDevice);

					Statistic.AddCounter(_printerDevice, counter);
                }

                public override void LoadSuppliesList()
                {
                    // The base implementation has to run first, because the loop only adjusts
                    // entries it has already put into SuppliesList.
                    base.LoadSuppliesList();
                    foreach (var supply in _printerDevice.SuppliesList)
                        if (supply.Description.ToLower().Contains("tk"))
                            if (string.IsNullOrEmpty(supply.PartNumber))
                                supply.PartNumber = supply.Description;
                }



            }
        }
    }
}
