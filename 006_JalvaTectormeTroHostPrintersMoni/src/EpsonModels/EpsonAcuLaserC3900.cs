/*
 * Reports fixed capability flags for a colour, duplex printer with no copy, fax or scan function,
 * and reads page counters and supply details over SNMP on top of what the Epson base class loads.
 * Both list loaders call the base first and then extend or adjust its results. Counters gain a
 * total-pages entry summed from mono and colour values and an A4 page entry. Supplies are read by
 * a 1-based position index, so the order of the base-built supply list must match the device's
 * supply table.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using System;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.EpsonModels
{
    internal class EpsonAcuLaserC3900 : EpsonStatistics
    {
        public EpsonAcuLaserC3900(PrinterDevice printer)
        {
            _printerDevice = printer;
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = false;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = false;
        }

        public override void GetIsColor()
        {
            _printerDevice.IsColor = true;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = false;
        }

        public override void LoadCountersList()
        {
            // The base runs first so its counters are already in the list when the UsagePage loop
            // below looks for one.
            base.LoadCountersList();

            Counter usagePage = new Counter(CounterType.TotalPages);
            usagePage.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.1.1", _printerDevice);
            usagePage.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.2.1", _printerDevice);
            // The total is the sum of the two reads, for example 1200 mono plus 800 colour gives
            // 2000.
            usagePage.Total = usagePage.Mono + usagePage.Color;
            Statistic.AddCounter(_printerDevice, usagePage);

            Counter pages = new Counter( CounterType.PagesA4);
            pages.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1.4", _printerDevice);
            Statistic.AddCounter(_printerDevice, pages);

            // Only the first UsagePage counter found has its Mono cleared, because the return ends
            // the method; if there is none, nothing changes.
            foreach (Counter c in _printerDevice.CountersList)
            {
                if (c.Type == CounterType.UsagePage)
                {
                    c.Mono = 0;
                    return;
                }
            }
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            // cont is the 1-based OID suffix, so the n-th supply in the list is queried with index
            // n.
            var cont = 1;
            foreach (var supply in _printerDevice.SuppliesList)
            {
                #region Supply Properties
                // Convert.ToInt32 throws on a non-numeric response, and nothing here catches it.
                supply.MaxCapacity = Convert.ToInt32(SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.8.1." + cont.ToString(), _printerDevice).ToString());
                supply.Description = SnmpHelper.GetResponse(oIDDescriptionInitial + cont.ToString(), _printerDevice).ToString();
                supply.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1." + cont.ToString(), _printerDevice);

                // Level as a percentage of capacity; for example 3000 of 6000 gives 50. A capacity
                // of 0 is treated as out of range, and SNMP's negative "unknown" levels fall outside the range.
                Int32 remain = supply.MaxCapacity != 0 ? Convert.ToInt32((supply.Level * 100) / supply.MaxCapacity) : -3;
                // Out-of-range results leave StatusRemain at whatever it held before; only values
                // from 0 to 100 are stored.
                if (remain > 100 || remain < 0)
                {
                    remain = -3;
                }
                else
                {
                    supply.StatusRemain = remain;
                }
                #endregion

                // The match ignores case, and any description containing "belt" becomes a transfer
                // unit; other supplies keep the type the base assigned.
                if (supply.Description.ToLower().Contains("belt"))
                {
                    supply.Type = JalvaTec.tormeTro.Host.Business.Supplies.SupplyType.TransferUnit;
                }
                cont++;
            }
        }

        public override string GetSerialNumber()
        {
            // The serial number is returned as the raw SNMP response text.
            return SnmpHelper.GetResponse(".1.3.6.1.2.1.43.5.1.1.17.1", _printerDevice).ToString();
        }
    }
}
