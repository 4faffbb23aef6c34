/*
 * Collects counters and toner level for one Ricoh monochrome model over SNMP. LoadCountersList
 * registers a Total counter from the general OID and a Copy counter from two separate table
 * entries, each through Statistic.AddCounter. LoadSuppliesList lets the base class run first and
 * then sets every toner's remaining level from one OID.
 */
using System;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.Core.Net.Protocols.SNMP;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    class RicohAficioSP3510DN : RicohStatistics
    {

        public RicohAficioSP3510DN(PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        public override void LoadCountersList()
        {
            Counter cUnique = new Counter(CounterType.Total);

            // Total and Mono share the single general reading; Color stays at whatever the Counter
            // constructor sets.
            cUnique.Total =
            cUnique.Mono = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);

            Statistic.AddCounter(_printerDevice, cUnique);

            Counter c = new Counter(CounterType.Copy);

            // Here Total and Mono come from two different entries of the same SNMP table (indexes
            // 1 and 2), so they can differ.
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.1", _printerDevice);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.19.5.1.9.2", _printerDevice);

            Statistic.AddCounter(_printerDevice, c);
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            // Runs after the base call so the toner entries already exist. Each toner receives the
            // same reading.
            foreach (Supply s in _printerDevice.SuppliesList)
            {
                /*Supply implementation for Ricoh*/

                //8.x.x ricoh
                /*black*/
                if (s.Type == SupplyType.Toner)
                {
                    s.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.24.1.1.5.1", _printerDevice);
                }
            }
        }

    }
}
