/*
 * Loads the base counters for the device, then rebuilds its Copies counter: the general total is
 * split into color and mono using a vendor page-counter reply decoded with BrotherHexInfo. The
 * supply list is loaded through HL5340D and then adjusted, with the same steps as in HL4140CN.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels
{
    public class HL4150CDN : BrotherStatistics
    {
        public HL4150CDN(PrinterDevice printerDevice)        
        {
            _printerDevice = printerDevice;
        }

        #region LoadCountersList

        public override void LoadCountersList()
        {
            // The base load must fill CountersList first, because the two loops below edit the
            // counters it adds.
            base.LoadCountersList();

            foreach (var item in _printerDevice.CountersList)
            {
                if (item.Type == CounterType.hcmMarkerCounter)
                {
                    // The marker counter keeps only its Total; its Mono and Color are set to zero.
                    item.Mono = item.Color = 0;
                    break;
                }
            }

            foreach (var item in _printerDevice.CountersList)
            {
                if (item.Type == CounterType.Copies)
                {
                    // Only the first Copies counter is removed. The break is required, because the
                    // foreach enumerator throws once the list has changed.
                    _printerDevice.CountersList.Remove(item);
                    break;
                }
            }

            Counter counter = new Counter(CounterType.Copies);

            var cntPageCounters = SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.10.0", _printerDevice).ToString();

            // The raw reply is turned into dashed hex through ISO-8859-1, one byte per character.
            // It is then handed to BrotherHexInfo.Split with a separator and the value 7 as given.
            string wcsHex = BitConverter.ToString(Encoding.GetEncoding("iso-8859-1").GetBytes(cntPageCounters.Trim()));

            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            BrotherHexId? reportedId = null;

            if (!string.IsNullOrEmpty(cntPageCounters))
            {
                List<BrotherHexInfo> brotherHexInfo = BrotherHexInfo.Split(wcsHex, ' ', 7);

                // If the space split gives fewer than two entries, the dash separator is tried
                // instead.
                if (brotherHexInfo.Count < 2)
                    brotherHexInfo = BrotherHexInfo.Split(wcsHex, '-', 7);

                foreach (var item in brotherHexInfo)
                {
                    // The reported half is stored and the other half is derived from Total.
                    // Example: Total 1000 with TotalColor 300 gives Color 300 and Mono 700. If
                    // both IDs appear, the later entry wins and reportedId names it.
                    if (item.Id == BrotherHexId.TotalColor)
                    {
                        counter.Color = item.Value;
                        counter.Mono = counter.Total - counter.Color;
                        reportedId = item.Id;
                    }
                    else if (item.Id == BrotherHexId.TotalMono)
                    {
                        counter.Mono = item.Value;
                        counter.Color = counter.Total - counter.Mono;
                        reportedId = item.Id;
                    }
                }
            }

            // When OIDGeneral gives no positive total, the vendor table is read instead, and the
            // counterpart of the reported color or mono is made again from that total.
            if (counter.Total <= 0)
            {
                // Example: OIDGeneral gives 0 and TotalColor is 300, so Mono was set to -300. With
                // a table total of 1000, Mono becomes 700.
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.31.1.3.1", _printerDevice);
                if (reportedId == BrotherHexId.TotalColor)
                    counter.Mono = counter.Total - counter.Color;
                else if (reportedId == BrotherHexId.TotalMono)
                    counter.Color = counter.Total - counter.Mono;
            }

            // For a device not flagged as color, Mono is set to the whole Total, overriding any
            // split made above.
            if (!_printerDevice.IsColor)
                counter.Mono = counter.Total;

            Statistic.AddCounter(_printerDevice, counter);
        }

        #endregion

        #region LoadSuppliesList
        public override void LoadSuppliesList()
        {
            new HL5340D(_printerDevice).LoadSuppliesList();
            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                // Returning right after the removal keeps the enumerator from stepping over the
                // changed list. Entries after it then get no belt or drum capacity.
                if (supply.Type == SupplyType.LF_KitMaintenance && supply.Description.ToLower().Contains(" unit"))
                {
                    _printerDevice.SuppliesList.Remove(supply);
                    return;
                }

                if (supply.Description.ToLower().Contains("belt"))
                {
                    try
                    {
                        supply.MaxCapacity = Convert.ToInt32(SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.8.1.6", PrinterDevice));
                    }
                    catch { };
                }
                if (supply.Description.ToLower().Contains("drum"))
                {
                    try
                    {
                        supply.MaxCapacity = Convert.ToInt32(SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.8.1.7", PrinterDevice));
                    }
                    catch { };
                }

            }
        }

        #endregion

    }

}
