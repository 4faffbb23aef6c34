/*
 * Describes a networked device model with fixed capability flags, reads its page counters over
 * SNMP via SnmpHelper, and hands supply loading to HL5340D. Each counter is filled from one
 * reading or derived from two, then passed to Statistic.AddCounter for the shared PrinterDevice;
 * the base counter load is not used.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Data;
using JalvaTec.Core.Net.Protocols.SNMP;
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels
{
    public class DCPJ140W : BrotherStatistics
    {
        #region Constructor

        public DCPJ140W(JalvaTec.tormeTro.Host.Business.PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;            
        }
        #endregion
        #region Methods

        /// <summary>
        /// Capability flags are fixed for this model; each of the five overrides sets its flag to
        /// true without querying.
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
            _printerDevice.IsColor = true;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }

        #endregion

        public override void LoadCountersList()
        {
            JalvaTec.tormeTro.Host.Business.Counters.Counter counter = new JalvaTec.tormeTro.Host.Business.Counters.Counter(JalvaTec.tormeTro.Host.Business.Counters.CounterType.TotalPages);
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new JalvaTec.tormeTro.Host.Business.Counters.Counter(JalvaTec.tormeTro.Host.Business.Counters.CounterType.TotalPageAsPrinter);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.1", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.5", _printerDevice);
            // Mono is derived rather than read: a total of 1200 with colour 300 gives mono 900. A
            // colour reading of zero or below is forced to 0, and the whole total counts as mono.
            if (counter.Color > 0)
            {
                counter.Mono = counter.Total - counter.Color;
            }
            else
            {
                counter.Color = 0;
                counter.Mono = counter.Total;
            }
            Statistic.AddCounter(_printerDevice, counter);

            counter = new JalvaTec.tormeTro.Host.Business.Counters.Counter(JalvaTec.tormeTro.Host.Business.Counters.CounterType.TotalPageAsScanner);
            // Only the scanner total is read. Mono and Color stay as the Counter constructor
            // leaves them.
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.7", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new JalvaTec.tormeTro.Host.Business.Counters.Counter(JalvaTec.tormeTro.Host.Business.Counters.CounterType.TotalPageAsCopier);
            // The copier total is the sum of its two readings, so mono 40 and colour 10 give 50.
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.3", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.2", _printerDevice);
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new JalvaTec.tormeTro.Host.Business.Counters.Counter(JalvaTec.tormeTro.Host.Business.Counters.CounterType.TotalPageAsFax);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);
        }

        public override void LoadSuppliesList()
        {
            // A new HL5340D is built on this same device, so its supply logic writes into this
            // device's list. No supply handling of this class's own runs.
            new HL5340D(_printerDevice).LoadSuppliesList();
        }      
    }
} 
