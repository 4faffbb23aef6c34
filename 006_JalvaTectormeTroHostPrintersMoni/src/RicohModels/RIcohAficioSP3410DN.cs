/*
 * Loads statistics for one Ricoh monochrome model. The constructor stores the device.
 * LoadSuppliesList lets the base class run first and then overwrites the remaining level of every
 * toner entry with a value read over SNMP.
 */
using System;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.Core.Net.Protocols.SNMP;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    class RicohAficioSP3410DN : RicohStatistics
    {

        public RicohAficioSP3410DN(PrinterDevice printer)
        {
            _printerDevice = printer;
        }

        public override void LoadSuppliesList()
        {

            // The base call has to come first: the loop below only revisits entries already in
            // _printerDevice.SuppliesList, and with an empty list no SNMP read happens.
            base.LoadSuppliesList();
            foreach (Supply s in _printerDevice.SuppliesList)
            {
                /*Supply implementation for Ricoh*/

                /*black*/
                if (s.Type == SupplyType.Toner)
                {
                    // Every toner supply gets the same single reading. The SNMP response is turned
                    // to text and parsed, so a reply that is not a number throws a FormatException
                    // out of this method.
                    s.StatusRemain = Convert.ToInt32(SnmpHelper.GetResponse(".1.3.6.1.4.1.367.3.2.1.2.24.1.1.5.1", _printerDevice).ToString());
                }
            }
        }

    }
}
