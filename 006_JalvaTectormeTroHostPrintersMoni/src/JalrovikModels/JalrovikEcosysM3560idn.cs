/*
 * Builds the statistics for this model from fixed capability flags, a four-part firmware string
 * and a counter list largely replaced with values read from the device. LoadCountersList lets the
 * base class fill the list, strips four counter types from it, then appends twelve counters. Four
 * of those are of the removed types, so those types carry this model's readings rather than the
 * base ones. Supplies come unchanged from the base class, since LoadSuppliesList is not
 * overridden.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    class JalrovikEcosysM3560idn : JalrovikStatistics
    {
        /// <summary>
        /// Keeps the device in the inherited _printerDevice field that all overrides use.
        /// </summary>
        public JalrovikEcosysM3560idn(JalvaTec.tormeTro.Host.Business.PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// Capability flags are fixed per model; none of these five methods reads from the device.
        /// </summary>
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
            _printerDevice.IsColor = false;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }

        public override string GetFirmwareVersion()
        {
            try
            {
                // Four readings are joined with ¬, giving three separators. A null reply or a
                // failed query throws into the catch and yields an empty string, never a partial
                // one.
                return SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.1", _printerDevice).ToString() + "¬" +
                    SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.2", _printerDevice).ToString() + "¬" +
                    SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.3", _printerDevice).ToString() + "¬" +
                    SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.4", _printerDevice).ToString();
            }
            catch
            {
                return string.Empty;
            }
        }

        public override void LoadCountersList()
        {
            base.LoadCountersList();

            // ToList iterates a copy, so Remove on CountersList does not disturb the loop. Every
            // entry of the four listed types is dropped, whatever base reading it held.
            foreach (Counter c in _printerDevice.CountersList.ToList())
            {
                if (c.Type == CounterType.FlatbedCopyColor)
                {
                    // Removal finishes before the additions below, so the new counters of these
                    // same types stay in the list.
                    _printerDevice.CountersList.Remove(c);
                }
                if (c.Type == CounterType.PrintColor)
                {
                    _printerDevice.CountersList.Remove(c);
                }
                if (c.Type == CounterType.EmailMono)
                {
                    _printerDevice.CountersList.Remove(c);
                }
                if (c.Type == CounterType.Fax)
                {
                    _printerDevice.CountersList.Remove(c);
                }
            }

            //Copy Mono
            var counter = new Counter(CounterType.CopyMono);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.1", _printerDevice);
            counter.Mono = counter.Total;
            // Copy, scan, copy color and total each mirror Total into Mono before being added.
            Statistic.AddCounter(_printerDevice, counter);

            //Scan Mono
            counter = new Counter(CounterType.ScanMonoFlatbed);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.2", _printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            //copy/impressão colorida
            counter = new Counter(CounterType.CopyColor);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.4", _printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            //Total
            counter = new Counter(CounterType.Total);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.5.1.1.2.1", _printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            //Copy fullscan
            counter = new Counter(CounterType.FlatbedCopyColor);
            // From here on each counter sets only Total, so Mono is left unset on all eight,
            // including the four types removed above and re-added.
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.3.1.1.2", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);
            
            counter = new Counter(CounterType.PrintColor);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.3.1.1.4", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            // Total impressões coloridas
            counter = new Counter(CounterType.ScanMonoSpecificProtocol);
            // ScanMonoSpecificProtocol is read directly here, where other models relabel a
            // PrintColor counter to this type.
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            //scan não colorida e-mail
            counter = new Counter(CounterType.EmailMono);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            //scan colorida e-mail
            counter = new Counter(CounterType.EmailColor);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.3", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);


            //scan não colorida HDD
            counter = new Counter(CounterType.ScanMonoHD);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.5", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            //scan  colorida HDD
            counter = new Counter(CounterType.ScanColorHD);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.6", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            //Envio de FAX
            counter = new Counter(CounterType.Fax);
            // Fax is the sum of two readings, so 30 and 12 give a Total of 42. Both reads happen
            // before the single AddCounter call.
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.8", _printerDevice);
            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.9", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

        }


    }
}
