/*
 * Reports the page counters and ink levels of one networked device over SNMP via SnmpHelper,
 * keeping the capability checks of BrotherStatistics. LoadCountersList reads four fixed counters
 * and passes each to Statistic.AddCounter without the base counter load. LoadSuppliesList traces
 * the maintenance reply, converts it into bytes for PrivateMibInfoMaintenance, and rebuilds the
 * supply list from the parsed ink entries. It uses the base supply load only when the reply is
 * blank.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Tracer;
using JalvaTec.tormeTro.Host.Business.Data;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels
{
    class DCPJ105 : BrotherStatistics
    {
        #region PrivateVariables

        /// <summary>
        /// Trace writer for this device, created in the constructor. LoadSuppliesList writes the
        /// maintenance reply to it before and after the hex conversion.
        /// </summary>
        private TraceHelper _trace;

        #endregion

        public DCPJ105(PrinterDevice printerDevice)
        {

            // Reads printerDevice.AddressName before the device is stored, so a null device fails
            // here rather than on the first query.
            _trace = new TraceHelper("Monitoration", printerDevice.AddressName);
            _printerDevice = printerDevice;
        }

        #region Methods

        public override void LoadCountersList()
        {
            // Counters are added in this order: summary, printer, copier, then the 7-9 group. Each
            // per-function group takes its total, colour and mono from consecutive indexes of one
            // table.
            JalvaTec.tormeTro.Host.Business.Counters.Counter counter = new JalvaTec.tormeTro.Host.Business.Counters.Counter(CounterType.TotalPages);
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new JalvaTec.tormeTro.Host.Business.Counters.Counter(CounterType.TotalPageAsPrinter);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.1", _printerDevice);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.3", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.2", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new JalvaTec.tormeTro.Host.Business.Counters.Counter(CounterType.TotalPageAsCopier);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.4", _printerDevice);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.6", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.5", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            // Indexes 7-9 are recorded as TotalPageAsGTSW here, where other models in this folder
            // use TotalPageAsScanner for the same indexes.
            counter = new JalvaTec.tormeTro.Host.Business.Counters.Counter(CounterType.TotalPageAsGTSW);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.7", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.8", _printerDevice);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.9", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);
        }


        
        public override void LoadSuppliesList()
        {
            string brInfoMaintenance = SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.8.0", _printerDevice).ToString();
            // Logged before any check, so even a blank reply is traced.
            _trace.Write("brInfoMaintenance = " + brInfoMaintenance);

            if (brInfoMaintenance.Trim() == "")
            {
                base.LoadSuppliesList();
                return;
            }

            try
            {
                string[] brInfoMaintenanceArray = null;

                // A reply already showing " ff" or "-ff" is treated as hex text. Any other reply
                // is raw characters, turned into hex pairs through code page 28591.
                if (!(brInfoMaintenance.ToLower().Contains(" ff") || brInfoMaintenance.ToLower().Contains("-ff")))
                {
                    brInfoMaintenance = BitConverter.ToString((Encoding.GetEncoding(28591)).GetBytes(brInfoMaintenance.Trim()));
                    // Traced after the hex conversion but before the 20-to-00 rewrites, so the log
                    // shows the bytes as they were received.
                    _trace.Write("brInfoMaintenance02 = " + brInfoMaintenance);

                    // Longest pattern first, so 01-04-20-20-20 becomes 01-04-00-00-00. Run
                    // shortest-first, the longer patterns would no longer match.
                    brInfoMaintenance = brInfoMaintenance.Replace("01-04-20-20-20", "01-04-00-00-00");
                    brInfoMaintenance = brInfoMaintenance.Replace("01-04-20-20", "01-04-00-00");
                    brInfoMaintenance = brInfoMaintenance.Replace("01-04-20", "01-04-00");

                    brInfoMaintenance = brInfoMaintenance.Replace("01-03-20-20", "01-03-00-00");
                    brInfoMaintenance = brInfoMaintenance.Replace("01-03-20", "01-03-00");

                    brInfoMaintenance = brInfoMaintenance.Replace("01-02-20", "01-02-00");
                }

                brInfoMaintenanceArray = brInfoMaintenance.Trim().Split('-');


                // A single element means the text had no hyphens, so it is re-split on spaces.
                if (brInfoMaintenanceArray.Length == 1)
                {
                    brInfoMaintenanceArray = brInfoMaintenance.Trim().Split(' ');
                }


                List<byte> sourceData = new List<byte>();

                foreach (string stringByte in brInfoMaintenanceArray)
                {
                    // A piece that is not a valid hex byte throws, and the catch below rethrows it
                    // with the reply attached.
                    sourceData.Add(byte.Parse(stringByte, System.Globalization.NumberStyles.HexNumber));
                }

                PrivateMibInfoMaintenance brPrivateMibInfoMaintenance = new PrivateMibInfoMaintenance(sourceData);
                brPrivateMibInfoMaintenance.DoParser();

                // Starts an empty list, so only the ink entries kept below remain and nothing from
                // an earlier load is carried over.
                PrinterDevice.SuppliesList = new List<Supply>();
                foreach (Supply supply in brPrivateMibInfoMaintenance.SuppliesList)
                {
                    // Only the ink levels, which the parser types as toner or ink, are kept, and
                    // each is relabelled as an ink cartridge named after its colorant.
                    if (supply.Type == SupplyType.Toner || supply.Type == SupplyType.Ink)
                    {
                        // A parsed toner entry with ColorantValue "Cyan" becomes an InkCartridge
                        // described as "Ink Cyan". The supply object is changed in place, so the
                        // parser's entry shows the same edit.
                        supply.Description = "Ink " + supply.ColorantValue;
                        supply.Type = SupplyType.InkCartridge;
                        PrinterDevice.SuppliesList.Add(supply);
                    }
                }
            }

            catch (Exception ex)
            {
                // Rethrows with the reply, the original message and its stack trace flattened into
                // the text; the original exception object is not kept.
                throw new Exception("brInfoMaintenance = " + brInfoMaintenance + "\r\nFalha ao realizar parser do info maintenance: " + ex.Message + " Stack trace: " + ex.StackTrace);
            }
        }

        #endregion      
    }
}
