/*
 * Describes one networked device model through fixed capability flags, and adjusts over SNMP (via
 * SnmpHelper) what the BrotherStatistics base loads into the shared PrinterDevice.
 * LoadCountersList lets the base build the counter list, then overwrites the per-function counters
 * with readings from one table. LoadSuppliesList parses a maintenance octet string through
 * PrivateMibInfoMaintenance and makes the parsed list the device's supply list, dropping entries
 * described as units. It falls back to the base load only when the reply is blank.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Data;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels
{
    class DCP9270CDN : BrotherStatistics
    {
        #region Properties

        #endregion

        #region Constructor

        public DCP9270CDN(JalvaTec.tormeTro.Host.Business.PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Capability flags are fixed for this model; each of the five overrides sets its flag to
        /// true without querying the device.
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

        public override void LoadCountersList()
        {
            // The base must run first. The loop only adjusts counters the base already added, so a
            // type the base did not add is not created here.
            base.LoadCountersList();

            foreach (JalvaTec.tormeTro.Host.Business.Counters.Counter counter in _printerDevice.CountersList)
            {


                // The summary counter keeps its Total, but its Mono and Color split is cleared to
                // 0.
                if (counter.Type == CounterType.TotalPages)
                {
                    counter.Mono = 0;
                    counter.Color = 0;
                }


                // Each per-function counter is overwritten from one table: printer at indexes 1-3,
                // copier at 4-6 and scanner at 7-9, read as total, colour and mono in index order.
                // Only properties change, so editing them inside the foreach is allowed.
                if (counter.Type == CounterType.TotalPageAsPrinter)
                {
                    counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.3", _printerDevice);
                    counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.2", _printerDevice);
                    counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.1", _printerDevice);
                }

                if (counter.Type == CounterType.TotalPageAsCopier)
                {
                    counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.6", _printerDevice);
                    counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.5", _printerDevice);
                    counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.4", _printerDevice);
                }

                if (counter.Type == CounterType.TotalPageAsScanner)
                {
                    counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.9", _printerDevice);
                    counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.8", _printerDevice);
                    counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.7", _printerDevice);
                }
            }
        }

        
        public override void LoadSuppliesList()
        {
            string brInfoMaintenance = SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.8.0", _printerDevice).ToString();

            // Unlike the parsed path, which replaces the list, this is the only place the base
            // supply load runs.
            if (brInfoMaintenance.Trim() == "")
            {
                base.LoadSuppliesList();
                return;
            }
            
            try
            {
                string[] brInfoMaintenanceArray = null;

                // Same normalisation as the other models. Raw character replies become hyphenated
                // hex via code page 28591, and 20 bytes after 01-04, 01-03 and 01-02 become 00,
                // longest pattern first.
                if (!(brInfoMaintenance.ToLower().Contains(" ff") || brInfoMaintenance.ToLower().Contains("-ff")))
                {
                    brInfoMaintenance = BitConverter.ToString((Encoding.GetEncoding(28591)).GetBytes(brInfoMaintenance.Trim()));
                    brInfoMaintenance = brInfoMaintenance.Replace("01-04-20-20-20", "01-04-00-00-00");
                    brInfoMaintenance = brInfoMaintenance.Replace("01-04-20-20", "01-04-00-00");
                    brInfoMaintenance = brInfoMaintenance.Replace("01-04-20", "01-04-00");

                    brInfoMaintenance = brInfoMaintenance.Replace("01-03-20-20", "01-03-00-00");
                    brInfoMaintenance = brInfoMaintenance.Replace("01-03-20", "01-03-00");

                    brInfoMaintenance = brInfoMaintenance.Replace("01-02-20", "01-02-00");
                }

                brInfoMaintenanceArray = brInfoMaintenance.Trim().Split('-');


                // A reply with no hyphens yields a single element here, so it is split on spaces
                // instead.
                if (brInfoMaintenanceArray.Length == 1)
                {
                    brInfoMaintenanceArray = brInfoMaintenance.Trim().Split(' ');
                }


                List<byte> sourceData = new List<byte>();

                foreach (string stringByte in brInfoMaintenanceArray)
                {
                    sourceData.Add(byte.Parse(stringByte, System.Globalization.NumberStyles.HexNumber));
                }

                PrivateMibInfoMaintenance brPrivateMibInfoMaintenance = new PrivateMibInfoMaintenance(sourceData);
                brPrivateMibInfoMaintenance.DoParser();

                // The device now holds the parser's own list object, so a removal below also
                // removes from brPrivateMibInfoMaintenance.SuppliesList. The loop walks a copy
                // because removing from the list being enumerated would throw
                // InvalidOperationException.
                _printerDevice.SuppliesList = brPrivateMibInfoMaintenance.SuppliesList;

                foreach (Host.Business.Supplies.Supply supply in new List<Host.Business.Supplies.Supply>(brPrivateMibInfoMaintenance.SuppliesList))
                {
                    // The match is case-insensitive: any description containing "unit" is removed.
                    if (supply.Description.ToLower().Contains("unit"))
                        _printerDevice.SuppliesList.Remove(supply);
                }
            }

            catch (Exception ex)
            {
                // Rethrows as a new Exception whose message carries the reply, the original
                // message and its stack trace as text. The original is not attached as
                // InnerException, and the reply appears in whatever form it had reached when the
                // failure happened, raw or hex.
                throw new Exception("brInfoMaintenance = " + brInfoMaintenance + "\r\nFalha ao realizar parser do info maintenance: " + ex.Message + " Stack trace: " + ex.StackTrace);
            }
        }
        #endregion      
    }
}
