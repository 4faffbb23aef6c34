/*
 * Reads supplies and counters for one model, building on the shared Konica statistics base.
 * LoadSuppliesList lets the base fill SuppliesList, then renames every Transfer_Belt supply to
 * Image_Transfer_Belt. LoadCountersList reads page, print, copy, duplex, scan and fax-received
 * values with GetResponseInt32 and passes each counter to Statistic.AddCounter. Print and copy
 * each build Total as the sum of a mono reply and a colour reply.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;
using JalvaTec.tormeTro.Host.Business.Tracer;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.KonicaModels
{
    class MinoltaBizhubC3850FS : KonicaStatistics
    {
        private TraceHelper _trace;
        public MinoltaBizhubC3850FS(PrinterDevice printerDevice)
        {
            _trace = new TraceHelper("Monitoration", printerDevice.AddressName);
            this._printerDevice = printerDevice;
        }

        public override void LoadSuppliesList()
        {

            base.LoadSuppliesList();
            foreach (var supply in _printerDevice.SuppliesList)
            {
                // Only the type changes; description and other fields are left as the base class
                // set them.
                if (supply.Type == SupplyType.Transfer_Belt)
                {
                    supply.Type = SupplyType.Image_Transfer_Belt;
                }
            }
        }
        public override void LoadCountersList()
        {
            Counter counter;

            #region pages

            counter = new Counter(CounterType.Page);
            // OIDGeneral is inherited from the base class, and the reply is used as the total page
            // count without filtering.
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            #endregion

            #region printer page-color-mono
            counter = new Counter(CounterType.Print);
            // Total is the sum of the two replies; for example, mono 800 and colour 150 give 950.
            // Copy below follows the same pattern with OIDs ending in .1 instead of .2.
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.1.2", _printerDevice);
            counter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.2.2", _printerDevice);
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            #endregion

            #region copy page-color-mono

            counter = new Counter(CounterType.Copy);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.1.1", _printerDevice);
            counter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.2.1", _printerDevice);
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            #endregion
            
            #region duplex

            counter = new Counter(CounterType.Print_Duplex);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.1.3.0", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            #endregion

            #region scan
            // Scan has no colour split stored on the counter; the mono and colour replies are only
            // summed into Total.
            counter = new Counter(CounterType.Scan);
            int scanMono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.5.1", _printerDevice);
            int scanColor = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.5.2", _printerDevice);
            counter.Total = scanMono + scanColor;
            Statistic.AddCounter(_printerDevice, counter);

            #endregion

            #region fax

            // Only the received fax count is read for this model; no Fax_Sent counter is added.
            counter = new Counter(CounterType.Fax_Recived);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.7.2", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            #endregion

        }


    }

}
