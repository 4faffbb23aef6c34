/*
 * Reads supply levels and counters for one device purely through SNMP, with no XML documents.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using System;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    public class HPOfficeJetPro8000 : HPStatistics
    {
        public HPOfficeJetPro8000(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            //Forma diferente de determinar a porcentagem
            string OIDCapacity = ".1.3.6.1.2.1.43.11.1.1.9.1.";
            // The level at row i+1 is stored directly as StatusRemain, with no division by a
            // maximum, and MaxCapacity is set to -2.
            for (int i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                _printerDevice.SuppliesList[i].MaxCapacity = -2;
                _printerDevice.SuppliesList[i].StatusRemain = SnmpHelper.GetResponseInt32(OIDCapacity + Convert.ToString(i + 1), _printerDevice);
            }
        }

        /// <summary>
        /// Does not call the base counter load. The MaintenanceKit total falls back to 0 when the
        /// reply is not an integer, because TryParse sets t to 0 on failure.
        /// </summary>
        public override void LoadCountersList()
        {
            Counter counter1 = new Counter(CounterType.MaintenanceKit);
            int t = 0;
            int.TryParse(SnmpHelper.GetResponse(OIDGeneral, _printerDevice).ToString(), out t);
            counter1.Total = t;
            Statistic.AddCounter(_printerDevice, counter1);

            counter1 = new Counter(CounterType.Pages);
            t = 0;
            // OIDGeneral is read a second time, and a Pages counter is added only when this reply
            // parses.
            if (int.TryParse(SnmpHelper.GetResponse(OIDGeneral, _printerDevice).ToString(), out t))
            {
                counter1.Total = t;
                counter1.Mono = counter1.Total;
                // With a parsed colour count, Mono is the remainder, so a total of 1000 and colour
                // of 300 give 700. Otherwise Mono stays equal to Total and Color is left unset.
                if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.2.7.0", _printerDevice).ToString(), out t))
                {
                    counter1.Color = t;
                    counter1.Mono = counter1.Total - counter1.Color;
                }
                Statistic.AddCounter(_printerDevice, counter1);
            }

        }
    }
}
