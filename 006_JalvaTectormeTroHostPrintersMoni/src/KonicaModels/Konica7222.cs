/*
 * Rebuilds the device's counter list from just two counters, total pages and total copies. It does
 * not use Statistic.AddCounter. It collects counters in a local list and assigns that list to
 * _printerDevice.CountersList at the end, replacing whatever list the device held before.
 */
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.Core.Net.Protocols.SNMP;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.KonicaModels
{
    public class Konica7222 : KonicaStatistics
    {
        public Konica7222(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
        }

        /// <summary>
        /// If neither read parses to a positive number, CountersList becomes an empty list.
        /// </summary>
        public override void LoadCountersList()
        {
            int x = 0;
            List<Counter> lst = new List<Counter>();
            Counter counterAux = new Counter();

            counterAux = new Counter(CounterType.TotalPages);
            // A counter is kept only if the response parses as an int and is greater than zero. A
            // reply of "0" or a non-numeric reply leaves it out.
            if(int.TryParse(SnmpHelper.GetResponse(OIDGeneral, _printerDevice).ToString(), out x))
            {
                counterAux.Total = x;

                // Reads IsColor as it stands when this runs, so its value depends on whatever set
                // it earlier. Mono is filled only for non-color devices. For example, a mono
                // device reading 3000 gets Total 3000 and Mono 3000.
                if(!_printerDevice.IsColor)
                {
                    counterAux.Mono = counterAux.Total;
                }

                if(counterAux.Total > 0)
                {
                    lst.Add(counterAux);
                }
            }

            counterAux = new Counter(CounterType.TotalCopies);
            // x is reused from the step above. It is only read after a successful parse, so the
            // earlier value cannot leak in.
            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.2364.1.2.3.8.1.1.8.1.1", _printerDevice).ToString(), out x))
            {
                counterAux.Total = x;

                if (!_printerDevice.IsColor)
                {
                    counterAux.Mono = counterAux.Total;
                }

                if (counterAux.Total > 0)
                {
                    lst.Add(counterAux);
                }
            }

            // Assigns the list rather than merging it, so any counters added to the device before
            // this call are discarded.
            _printerDevice.CountersList = lst;
        }
    }
}
