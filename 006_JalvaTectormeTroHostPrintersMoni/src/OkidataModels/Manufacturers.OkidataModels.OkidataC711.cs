/*
 * Reads supplies and a wider set of counters for one printer over SNMP into the PrinterDevice
 * given to the constructor. LoadSuppliesList lets the base class build the supply list and then
 * corrects entries in place. Kits without a colorant get their remaining status recomputed from
 * capacity and level, non-ribbon entries whose Unit is not 7 get capacity -2, and belt or fuser
 * entries have their remaining value inverted. LoadCountersList builds a series of color/mono
 * counters, mostly as sums of two reads. One derived counter reuses the copies counter read just
 * before it, so those two blocks must keep their order.
 */
using System;
using System.Linq;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
#region SNMP3INCLUDE
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3;
#endregion

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.OkidataModels
{
    public class OkidataC711 : OkidataStatistics
    {

        #region Constructor

        public OkidataC711(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        #endregion

        #region Overrides

        public override void LoadSuppliesList()
        {
            // The supply entries come from the base implementation; everything below only adjusts
            // the entries it left in SuppliesList.
            base.LoadSuppliesList();

            //Adjusting NoApply supplies
            foreach (var item in _printerDevice.SuppliesList)
            {
                // ColorantValue is lowercased before the comparison, so NoApply matches in any
                // casing. Both kit types then recompute StatusRemain through the three-argument
                // CalcStatusSupply overload, passing false as the last argument.
                if (item.Type == SupplyType.MaintenanceKit && item.ColorantValue.ToLower() == "noapply")
                {
                    //Fuser using MaxCapacity and level, because it isn't informed on IndexDescription
                    item.StatusRemain = item.CalcStatusSupply(item.MaxCapacity, item.Level, false) ;
                }
                if (item.Type == SupplyType.TransferKit && item.ColorantValue.ToLower() == "noapply")
                {
                    //Fuser using MaxCapacity and level, because it isn't informed on IndexDescription
                    item.StatusRemain = item.CalcStatusSupply(item.MaxCapacity, item.Level, false); 
                }
                // Capacity is set to -2 only after StatusRemain has been handled above, so this
                // line does not change the remaining value computed in this pass.
                if (item.Unit != 7 && item.Type != SupplyType.ribbon) //Unit Equal 7 means its a supply and 19 means its a: other, not a supply e.g.: Waste, paper input ...)
                {
                    item.MaxCapacity = -2;
                }
                // Belt and fuser entries, found by substring in the lowercased description, have
                // StatusRemain flipped, so 30 becomes 70. This step runs after the kit
                // recalculation, so a kit whose description mentions fuser is recalculated first
                // and then flipped.
                if (item.Description.ToLower().Contains("belt") || item.Description.ToLower().Contains("fuser"))
                    item.StatusRemain = 100 - item.StatusRemain;
            }
           
        }

        public override void LoadCountersList()
        {
            #region Total
            Counter counter = new Counter(CounterType.Total);
            // Most reads in this method pass a third argument of 0 to GetResponseInt32; only the
            // two Print reads omit it.
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice, 0);
            Statistic.AddCounter(_printerDevice, counter);
            #endregion

            #region Total/Color/Mono
            counter = new Counter(CounterType.TotalColorMono_1000);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.3.1", _printerDevice, 0);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.5.1", _printerDevice, 0);
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);
            #endregion

            #region Total Copies
            // The copies counter is kept in its own variable because the next block subtracts from
            // its Color and Mono values.
            Counter copiesCounter = new Counter(CounterType.TotalCopies);
            copiesCounter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.3.3", _printerDevice, 0);
            copiesCounter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.4.3", _printerDevice, 0);
            copiesCounter.Total = copiesCounter.Mono + copiesCounter.Color;
            Statistic.AddCounter(_printerDevice, copiesCounter);
            #endregion

            #region Total Impressouttio scan/fax
            counter = new Counter(CounterType.TotalColorMono_1002);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.7.3", _printerDevice, 0);
            counter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.8.3", _printerDevice, 0);
            // Color becomes twice the copies color minus the sum of the two reads above. For
            // example, copies color 500 with reads of 100 and 50 gives (500 - 150) * 2 = 700. Mono
            // follows the same formula with its own two reads.
            counter.Color = (copiesCounter.Color - counter.Color) * 2; // Total Print
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.9.3", _printerDevice, 0);
            counter.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.10.3", _printerDevice, 0);
            counter.Mono = (copiesCounter.Mono - counter.Mono) * 2; // Total Print
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);
            #endregion

            #region Print
            counter = new Counter(CounterType.TotalColorMono_1001);
            // These two reads call GetResponseInt32 without the third argument 0 used everywhere
            // else in this method.
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.6.1", _printerDevice);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.7.1", _printerDevice); 
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);
            #endregion

            #region Copy
            counter = new Counter(CounterType.TotalColorMono_1003);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.14.1", _printerDevice, 0);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.16.1", _printerDevice, 0);
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);
            #endregion

            #region Send
            counter = new Counter(CounterType.TotalColorMono_1004);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.15.1", _printerDevice, 0);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.17.1", _printerDevice, 0);
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);
            #endregion

            #region Scan
            counter = new Counter(CounterType.TotalColorMono_1005);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.18.1", _printerDevice, 0);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.20.1", _printerDevice, 0);
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);
            #endregion

            #region Fax
            counter = new Counter(CounterType.TotalColorMono_1006);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.19.1", _printerDevice, 0);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.21.1", _printerDevice, 0);
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);
            #endregion

            #region Post Transmit
            // The Post Transmit, stored fax and paper counters hold only a Total value.
            counter = new Counter(CounterType.TotalColorMono_1007);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.22.1", _printerDevice, 0);
            Statistic.AddCounter(_printerDevice, counter);
            #endregion

            #region Sto Reg Fax Rx Prints
            counter = new Counter(CounterType.TotalColorMono_1008);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.23.1", _printerDevice, 0);
            Statistic.AddCounter(_printerDevice, counter);
            #endregion

            #region Total Paper
            counter = new Counter(CounterType.TotalImpPapC);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.24.1", _printerDevice, 0);
            Statistic.AddCounter(_printerDevice, counter);
            #endregion
        }

        #endregion
    }
}
