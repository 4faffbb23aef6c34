/*
 * Reads supplies and counters for one printer over SNMP into the PrinterDevice passed to the
 * constructor. Supply loading is delegated to a c6150 instance built on the same device. After
 * that, every ribbon entry in the device's SuppliesList gets capacity -2. LoadCountersList builds
 * six counters from its own reads, several of them sums of two or four values.
 */
using System;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
#region SNMP3INCLUDE
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3;
#endregion
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.OkidataModels
{
    /// <summary>
    /// Declared without an access modifier, so the class is internal to its assembly.
    /// </summary>
    class OkidataMC860 : OkidataStatistics
    {
        public OkidataMC860(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }
        public override void LoadSuppliesList()
        {
            // The loop below works on whatever this call leaves in the device's SuppliesList, so
            // it must run after it.
            new c6150(_printerDevice).LoadSuppliesList();

            foreach (var item in _printerDevice.SuppliesList)
            {
                if (item.Type == SupplyType.ribbon)
                {
                    // Only ribbons are touched, and only their MaxCapacity; StatusRemain from the
                    // delegated loader is not recomputed.
                    item.MaxCapacity = -2;
                }
            }
        }

        public override void LoadCountersList()
        {
            #region Total
            Counter counter = new Counter(CounterType.Total);
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);
            #endregion

            #region Total/Color/Mono
            counter = new Counter(CounterType.TotalColorMono_1000); // FULL Office
            // Color and mono each add two reads. For example, 1200 + 300 color and 4000 + 500 mono
            // give a total of 6000.
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.2.1", _printerDevice, 0); // Color Impressions
            counter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.3.1", _printerDevice, 0); // Color total Map
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.4.1", _printerDevice, 0); // B&W Impressions
            counter.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.5.1", _printerDevice, 0); // B&W total Map
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);
            #endregion
                        
            #region Total/Color/Mono
            counter = new Counter(CounterType.TotalColorMono_1001);// LessPapers
            // These two reads, like the first Total and the TotalImpPapC read, omit the third
            // argument 0 that the other reads pass.
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.140.0", _printerDevice);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.130.0", _printerDevice);
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);
            #endregion

            #region Total
            counter = new Counter(CounterType.TotalImpPapC);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.4.2.1.3.10.0", _printerDevice); // Clean Unit
            Statistic.AddCounter(_printerDevice, counter);
            #endregion

            #region Color Impressions

            counter = new Counter(CounterType.TotalCopies);
            // Copies and prints both sum their color and mono reads to get the total.
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.2.3", _printerDevice, 0);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.4.3", _printerDevice, 0);
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);
            #endregion

            #region Total Color/Total Mono
            counter = new Counter(CounterType.TotalPrints);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.3.3", _printerDevice, 0);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.5.3", _printerDevice, 0);
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);
            #endregion
        }

    }
}
