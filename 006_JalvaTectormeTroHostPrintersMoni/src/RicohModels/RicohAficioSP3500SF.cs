/*
 * Handles supplies only for one Ricoh model. The base class runs first, and LoadSuppliesList then
 * replaces the remaining level of each toner entry with an integer SNMP reading. Counters and
 * device flags keep their inherited behaviour.
 */
using System;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.Core.Net.Protocols.SNMP;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    class RicohAficioSP3500SF : RicohStatistics
    {

        public RicohAficioSP3500SF(PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (Supply s in _printerDevice.SuppliesList)
            {
                /*Supply implementation for Ricoh*/

                //8.x.x ricoh
                /*black*/
                if (s.Type == SupplyType.Toner)
                {
                    // GetResponseInt32 yields an int directly, so there is no separate parse step.
                    // Every toner in the list receives the same value.
                    s.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.367.3.2.1.2.24.1.1.5.1", _printerDevice);
                }
            }
        }

    }
}
