/*
 * Builds the counter list for one model by first letting the XML-based default loader fill it. It
 * then replaces that loader's Total, Mono and Scan entries with values read over SNMP. Supplies
 * come straight from the base loader.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Tracer;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    public class HPLaserJetP2015 : HPStatistics
    {
        public HPLaserJetP2015(Host.Business.PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            #region Load Special Counter Values

            // Failures of the XML loader are swallowed so that the SNMP counters below are still
            // added.
            try
            {
                new HPDefaultXMLModel(_printerDevice).LoadCountersList();
            }
            catch (Exception)
            {
            }

            // ToList takes a snapshot, so removing items from CountersList inside the loop does
            // not break the enumeration. Every Total, Mono and Scan entry is dropped, not only the
            // first one.
            foreach (Counter counter in _printerDevice.CountersList.ToList())
            {
                if (counter.Type.Equals(CounterType.Total)) //Total
                    _printerDevice.CountersList.Remove(counter);

                if (counter.Type.Equals(CounterType.Mono))  //Total Mono Counter
                    _printerDevice.CountersList.Remove(counter);

                if (counter.Type.Equals(CounterType.Scan))  //Scan Counter
                    _printerDevice.CountersList.Remove(counter);
            }

            //Total
            Counter counterObject = new Counter(CounterType.Total);
            counterObject.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            counterObject.Mono = counterObject.Total;
            Statistic.AddCounter(_printerDevice, counterObject);

            //Total Mono Pages
            counterObject = new Counter(CounterType.Mono);
            counterObject.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.2.6.0", _printerDevice); //A4Equivalent Mono Counter
            counterObject.Total = counterObject.Mono;
            Statistic.AddCounter(_printerDevice, counterObject);

            //Total Scan Pages
            counterObject = new Counter(CounterType.Scan);
            // Only Total is set here; Mono keeps whatever value the Counter constructor gives it.
            counterObject.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.2.22.0", _printerDevice);  //A4Equivalent Scan Counter
            Statistic.AddCounter(_printerDevice, counterObject);

            #endregion Load Special Counter Values
        }

        public override void LoadSuppliesList()
        {
            // Makes no model-specific changes and only defers to the base loader.
            base.LoadSuppliesList();
        }
    }
}
