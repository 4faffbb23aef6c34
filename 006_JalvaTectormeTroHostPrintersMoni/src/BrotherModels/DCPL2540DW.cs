/*
 * Describes a monochrome networked device model with fixed capability flags, and adjusts what
 * BrotherStatistics loads into the shared PrinterDevice. Supplies and counters are loaded by the
 * base first and then patched: drums get a black colorant, two fax counters are read over SNMP via
 * SnmpHelper and added, and existing counters are zeroed, retyped or summed. The firmware version
 * combines two readings into one string.
 */
using System;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Data;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels
{
    public class DCPL2540DW : BrotherStatistics
    {
        #region Constructor
        public DCPL2540DW(JalvaTec.tormeTro.Host.Business.PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }
        #endregion
        #region Methods

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = false;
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

        /// <summary>
        /// Returns "MAIN a¬SUB1 b" for readings a and b, with ¬ separating the parts. Any exception
        /// during either read returns an empty string instead of a partial value.
        /// </summary>
        public override string GetFirmwareVersion()
        {
            try
            {
                string mainString = "MAIN " + SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.17.0", _printerDevice).ToString();
                string sub1String = "SUB1 " + SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.24.0", _printerDevice).ToString();

                return mainString + "¬" + sub1String;
            }
            catch
            {
                return "";
            }
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            // Drums are labelled Black, matching the IsColor false this model reports.
            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                if (supply.Type == SupplyType.BlackAndWhiteDrum)
                {
                    supply.ColorantValue = "Black";
                }
            }
        }

        public override void LoadCountersList()
        {
            // The base load must run first, because the loop below only modifies counters already
            // in CountersList.
            base.LoadCountersList();

            // The two fax readings are kept in local counters so the loop can reuse their totals
            // after AddCounter.
            Counter counter = new Counter(JalvaTec.tormeTro.Host.Business.Counters.CounterType.TotalPageAsJobFax);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            Counter counterTxNoPrint = new Counter(JalvaTec.tormeTro.Host.Business.Counters.CounterType.TotalPageAsFaxReceived);
            counterTxNoPrint.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3.2", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterTxNoPrint);

            foreach (Counter cnt in _printerDevice.CountersList)
            {
                // The summary counter keeps its Total, but its Mono and Color split is cleared to
                // 0.
                if (cnt.Type == CounterType.TotalPages)
                {
                    cnt.Mono = 0;
                    cnt.Color = 0;
                }

                // The scanner counter is retyped in place and keeps its values.
                if (cnt.Type == CounterType.TotalPageAsScanner)
                    cnt.Type = CounterType.TotalPageAsJobScan;

                // The fax counter's total becomes the sum of the two readings above, so 12 and 30
                // give 42. If CountersList holds no TotalPageAsFax, nothing is summed.
                if (cnt.Type == CounterType.TotalPageAsFax)
                    cnt.Total = (counter.Total + counterTxNoPrint.Total);
            }
        }

        #endregion
    }
}
