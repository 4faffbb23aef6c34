/*
 * Provides fixed capability flags, counters and a filtered supply list for one printer. The five
 * Get overrides write constant values into the shared PrinterDevice instead of querying it.
 * LoadCountersList reads fixed OIDs, splits the copy count into mono and colour parts, then scans
 * an indexed counter table whose row codes select the CounterType. LoadSuppliesList reuses
 * HL5340D's supply loading on the same device, then removes and retypes entries in whatever
 * _printerDevice.SuppliesList holds afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels
{
    public class HLL6400DW : BrotherStatistics
    {
        public HLL6400DW(PrinterDevice printerDevice)
        {
            // Every SNMP query and Statistic call in this class reads the device stored here.
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// Capability flags are constants: this model is reported as neither copier, fax, colour
        /// device nor scanner, but as duplex.
        /// </summary>
        public override void GetIsCopier()
        {
            Boolean result = false;
            _printerDevice.IsCopier = result;
        }

        public override void GetIsFax()
        {
            Boolean result = false;
            _printerDevice.IsFax = result;
        }

        /// <summary>
        /// Once this has run, IsColor is false, and every !IsColor branch in LoadCountersList
        /// copies Total into Mono.
        /// </summary>
        public override void GetIsColor()
        {
            Boolean result = false;
            _printerDevice.IsColor = result;
        }

        public override void GetIsDuplex()
        {
            Boolean result = true;
            _printerDevice.IsDuplex = result;
        }
        public override void GetIsScan()
        {
            Boolean result = false;
            _printerDevice.IsScan = result;
        }

        /// <summary>
        /// Fixed counters are registered first, then the table-driven ones in row order.
        /// </summary>
        public override void LoadCountersList()
        {
            Counter counter;

            counter = new Counter(CounterType.Total);
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            // PrintPage is the sum of three neighbouring OIDs. For example, 700 + 40 + 5 gives
            // 745.
            counter = new Counter(CounterType.PrintPage);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3.1", _printerDevice);
            counter.Total = counter.Total + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3.2", _printerDevice);
            counter.Total = counter.Total + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3.3", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.CopiedPage);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.1", _printerDevice);//Monocromatica
            // A zero or negative mono copy count falls back to the first entry of the other table,
            // and both paths store into the same Total.
            if (counter.Total <= 0)
            {
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.31.1.3.1", _printerDevice);//Colorida
            }

            // For a monochrome device, Mono starts out equal to the whole Total.
            if (!_printerDevice.IsColor)
            {
                counter.Mono = counter.Total;
            }
            
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.5", _printerDevice);//Color
            // A positive colour count overrides the Mono set just above with Total minus Color.
            // With Total 1200 and Color 200, Mono becomes 1000. When Color is zero or less, Mono
            // keeps the value from the previous step, or stays unset on a colour device.
            if (counter.Color > 0)
            {
                counter.Mono = counter.Total - counter.Color;
            }

            Statistic.AddCounter(_printerDevice, counter);

            // On this legal-size copy counter, Mono always equals Total.
            counter = new Counter(CounterType.CopiedPageLarge);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.2", _printerDevice);//Monocromatica Legal
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            // Sums columns .3 and .4. Mono is not set for this counter.
            counter = new Counter(CounterType.PrintLargePage);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.3", _printerDevice);
            counter.Total = counter.Total + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.4", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            // pegar dados do contador com chave inteira
            int index;
            int value;
            // maxValue ends one past the last row whose column .2 reply is non-empty, and index 0
            // is never probed. If rows 1 to 5 answer and row 6 is empty, maxValue is 6 and the
            // loop reads rows 1 to 5.
            int maxValue = 0;
            do
            {
                maxValue++;
            } while (!String.IsNullOrEmpty(SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.2." + maxValue.ToString(), _printerDevice).ToString()));

            // Each row's code is queried a second time. Codes that do not parse as integers are
            // skipped, and unlisted ones reach default.
            for (index = 1; index < maxValue; index++)
            {
                if (Int32.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.2." + index.ToString(), _printerDevice).ToString(), out value))
                {
                    // Several codes map to one CounterType. Each matching row calls AddCounter on
                    // its own, so codes 45 and 100 on the same device produce two CopyPage calls.
                    switch (value)
                    {
                        case 999:
                            counter = new Counter(CounterType.Jams);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + index.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor)
                            {
                                counter.Mono = counter.Total;
                            }
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case 26:
                        case 893:
                        case 894:
                            counter = new Counter(CounterType.PrintSheets);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + index.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor)
                            {
                                counter.Mono = counter.Total;
                            }
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case 898:
                            counter = new Counter(CounterType.CopiedSheetsLarge);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + index.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor)
                            {
                                counter.Mono = counter.Total;
                            }
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case 27:
                            counter = new Counter(CounterType.CopiedSheets);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + index.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor)
                            {
                                counter.Mono = counter.Total;
                            }
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case 25:
                        case 910:
                            counter = new Counter(CounterType.Sheets);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + index.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor)
                            {
                                counter.Mono = counter.Total;
                            }
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case 46:
                            counter = new Counter(CounterType.PageCopiesBlack);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + index.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor)
                            {
                                counter.Mono = counter.Total;
                            }
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case 45:
                        case 100:
                        case 899:
                            counter = new Counter(CounterType.CopyPage);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + index.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor)
                            {
                                counter.Mono = counter.Total;
                            }
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case 890:
                            counter = new Counter(CounterType.PrintSheetsBlack);
                            counter.Total = counter.Total + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + index.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor)
                            {
                                counter.Mono = counter.Total;
                            }
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case 891:
                            counter = new Counter(CounterType.PrintPageBlack);
                            counter.Total = counter.Total + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + index.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor)
                            {
                                counter.Mono = counter.Total;
                            }
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case 2:
                        case 892:
                            counter = new Counter(CounterType.PrintPageLarge);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + index.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor)
                            {
                                counter.Mono = counter.Total;
                            }
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case 3:
                        case 909:
                            counter = new Counter(CounterType.PrintedPage);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + index.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor)
                            {
                                counter.Mono = counter.Total;
                            }
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case 1:
                        case 895:
                            counter = new Counter(CounterType.PrintedLargePage);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + index.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor)
                            {
                                counter.Mono = counter.Total;
                            }
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        case 903:
                            counter = new Counter(CounterType.PrintPageBlackLarge);
                            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3." + index.ToString(), _printerDevice);
                            if (!_printerDevice.IsColor)
                            {
                                counter.Mono = counter.Total;
                            }
                            Statistic.AddCounter(_printerDevice, counter);
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        public override void LoadSuppliesList()
        {
            // Supply loading is delegated to a new HL5340D bound to the same PrinterDevice, so
            // whatever that call stores in _printerDevice.SuppliesList is what gets filtered
            // below.
            new HL5340D(_printerDevice).LoadSuppliesList();

            //Não permitir mostrar o cartucho recolhedor de toner e laser unit
            List<Supply> supplyList = _printerDevice.SuppliesList.ToList();
            // Looping over a ToList snapshot lets entries be removed from the device's list
            // without invalidating the enumeration.
            foreach (Supply supply in supplyList)
            {
                // Waste-toner boxes, and entries mentioning 'laser unit' or 'fuser unit' in any
                // case, are removed from the device list. The snapshot still holds them, so the
                // two checks below still run for those objects.
                if (supply.Type == SupplyType.TonnerWasteBox || supply.Description.ToLower().Contains("laser unit") || 
                    supply.Description.ToLower().Contains("fuser unit"))
                {
                    _printerDevice.SuppliesList.Remove(supply);
                }
                // An entry mentioning 'pf kit' is retyped as PaperFeeding.
                if (supply.Description.ToLower().Contains("pf kit"))
                {
                    supply.Type = SupplyType.PaperFeeding;
                }
                // Any description containing 'laser' becomes type Laser. This check runs after the
                // 'pf kit' one, so a description containing both ends up as Laser.
                if (supply.Description.ToLower().Contains("laser"))
                {
                    supply.Type = SupplyType.Laser;
                }
            }
        }
    }
}
