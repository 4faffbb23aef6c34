/*
 * Adjusts the shared Jalrovik counters and supply part numbers for one model. Printing counters
 * keep only their total. The base fax-scan counter becomes a sheet counter, and a new fax-scan
 * counter is read after it, so both types end up present.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

using System;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    class JalrovikEcosysM6526cidn : JalrovikStatistics
    {
        public JalrovikEcosysM6526cidn(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            base.LoadCountersList();

            foreach (var c in _printerDevice.CountersList)
            {
                if (c.Type == CounterType.Impressao)
                {
                    c.Mono = 0;
                    c.Color = 0;
                }

                if (c.Type == CounterType.FAX_DIGITALIZACAO)
                    c.Type = CounterType.FOLHAS;
            }

            // This is added after the loop has retyped the base entry to FOLHAS, so the new value
            // stays as FAX_DIGITALIZACAO.
            var counter = new Counter(CounterType.FAX_DIGITALIZACAO);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.3.1.1.4", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (var supplie in _printerDevice.SuppliesList)
            {
                if (supplie.Description.ToLower().Contains("tk") && string.IsNullOrEmpty(supplie.PartNumber))
                {
                    // A description containing "tk" has at least two characters, so the
                    // last-character index is valid. A trailing "s" of either case is removed,
                    // e.g. "Black TK-9s" becomes "Black TK-9", while "Black TK-9" is copied
                    // unchanged.
                    if (supplie.Description[supplie.Description.Length - 1].ToString().ToLower() == "s")
                        supplie.PartNumber = supplie.Description.Remove(supplie.Description.Length - 1, 1);
                    else
                        supplie.PartNumber = supplie.Description;
                }
            }
        }
    }
}
