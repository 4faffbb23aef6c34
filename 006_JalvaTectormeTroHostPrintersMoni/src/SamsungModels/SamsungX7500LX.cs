/*
 * Describes a Samsung model that keeps the default Samsung counters, reports fixed capabilities
 * and retypes unknown supplies as rollers. It also adds a TOTAL_DUPLEX counter summed from sixteen
 * SNMP rows. LoadCountersList lets SamsungDefaultEngine fill the counters before it appends the
 * duplex one.
 */
using System;
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SamsungModels
{
    public class SamsungX7500LX: SamsungStatistics
    {
        /// <summary>
        /// Row indexes appended to the counter-table prefix in LoadCountersList. They form two runs
        /// of eight, 25–32 and 89–96.
        /// </summary>
        private List<int> oidDuplex = new List<int>() 
        {
            25, 26, 27, 28, 29, 30, 31, 32, 89, 90, 91, 92, 93, 94, 95, 96
        };

        public SamsungX7500LX(Host.Business.PrinterDevice pd)
        { 
            _printerDevice = pd;
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = true;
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
            _printerDevice.IsScan = true;
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            foreach (var s in _printerDevice.SuppliesList)
            {
                if (s.Type == Host.Business.Supplies.SupplyType.Unknown)
                    s.Type = Host.Business.Supplies.SupplyType.ROLLER;
            }
        }

        public override void LoadCountersList()
        {
            new SamsungDefaultEngine(_printerDevice).LoadCountersList();
            Host.Business.Counters.Counter totalDuplex = new Counter(CounterType.TOTAL_DUPLEX);
            foreach (int oid in oidDuplex)
            {
                // Only Total accumulates here; for example, sixteen rows of 3 pages each give 48.
                totalDuplex.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.236.11.5.11.53.11.2.1.7.1." + oid.ToString(), _printerDevice);
            }
            // Mono and Color are forced to 0 after the loop, so the duplex count is reported only
            // as a total, with no colour split.
            totalDuplex.Color = 0;
            totalDuplex.Mono = 0;
            Statistic.AddCounter(_printerDevice, totalDuplex);
        }
    }
}
