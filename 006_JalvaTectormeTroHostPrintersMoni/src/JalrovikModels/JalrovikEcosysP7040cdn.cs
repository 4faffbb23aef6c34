/*
 * Adjusts the base readings for a colour model. Cancelled items lose their colour split, and the
 * first Print counter is replaced by one built from mono and colour OIDs. An ID card counter is
 * added, and toner part numbers are taken from supply descriptions.
 */
using System;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    /// <summary>
    /// Jalrovik ECOSYS P7040cdn colour reader. It replaces the base print counter with a mono plus
    /// colour one.
    /// </summary>
    public class JalrovikEcosysP7040cdn : JalrovikStatistics
    {
        public JalrovikEcosysP7040cdn(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            base.LoadCountersList();

            foreach (Counter cntr in _printerDevice.CountersList)
            {
                if (cntr.Type == CounterType.CancelledItems)
                {
                    cntr.Mono = 0;
                    cntr.Color = 0;
                }
            }


            // Only the first Print entry is removed. The break ends the enumeration straight after
            // Remove, so the loop never moves on over the changed list.
            foreach (Counter count in _printerDevice.CountersList)
            {
                if (count.Type == CounterType.Print)
                {
                    _printerDevice.CountersList.Remove(count);
                    break;
                }
            }

            Counter printerCount = new Counter(CounterType.Print);
            printerCount.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.2.1.1.3.1.1", _printerDevice);
            printerCount.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.2.1.1.3.1.2", _printerDevice);
            // Total is derived, e.g. 800 mono plus 200 colour gives 1000.
            printerCount.Total = printerCount.Mono + printerCount.Color;
            Statistic.AddCounter(_printerDevice, printerCount);

            Counter idCount = new Counter(CounterType.IdCards);
            idCount.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.5.1.1.2.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, idCount);
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                // The "tk" test is case-insensitive and matches anywhere in Description; other
                // supplies keep the base PartNumber.
                if (supply.Description.ToLower().Contains("tk"))
                {
                    // A trailing "s" or "S" is dropped, so a description "TK12S" becomes "TK12",
                    // while "TK12" is copied unchanged.
                    if (supply.Description[supply.Description.Length - 1].ToString().ToLower() == "s")
                    {
                        supply.PartNumber = supply.Description.Remove(supply.Description.Length-1, 1);
                    }
                    else
                    {
                        supply.PartNumber = supply.Description;
                    }
                }
            }
        }
    }
}
