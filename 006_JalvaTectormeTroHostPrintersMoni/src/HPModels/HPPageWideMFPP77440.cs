/*
 * Gathers status for another multifunction device model. The capability flags are fixed to true,
 * and the firmware text joins two vendor values. Supplies come from the base class loader and are
 * then post-processed for part numbers and roller kit types. Counters combine three shared counter
 * loaders with seven counters read directly over SNMP and added through Statistic.AddCounter.
 */
using JalvaTec.Core.Extensions.String;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    public class HPPageWideMFPP77440 : HPStatistics
    {
        public HPPageWideMFPP77440(JalvaTec.tormeTro.Host.Business.PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override string GetFirmwareVersion()
        {
            // Each value is hex-decoded and loses its first two characters, and the two parts are
            // joined with '¬'. There is no try here, so a failed read or a value shorter than two
            // characters throws to the caller.
            return hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.6.0", _printerDevice).ToString()).Remove(0, 2) + "¬" + hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.5.0", _printerDevice).ToString()).Remove(0, 2);
        }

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

        public override void LoadSuppliesList()
        {
            // The base loader fills SuppliesList first; the loop below only rewrites PartNumber
            // and Type on the entries it added.
            base.LoadSuppliesList();

            foreach(Supply s in _printerDevice.SuppliesList)
            {

                // For descriptions containing '1 hp', the last word, with NUL characters removed,
                // is kept as the part number only if it is exactly 6 characters long.
                if (s.Description.ToLower().Contains("1 hp"))
                {
                    try
                    {
                        int index = s.Description.LastIndexOf(" ");
                        int indexLength = s.Description.Length - index;
                        string partNumber = s.Description.Substring(index, indexLength);
                        partNumber = partNumber.Trim().Replace("\0", "");
                        if (partNumber.Length == 6)
                        {
                            s.PartNumber = partNumber;
                        }
                        else
                        {
                            s.PartNumber = "";
                        }
                    }
                    catch
                    {
                        s.PartNumber = "";
                    }
                }
                // Spanish cartridge, container, feeder and head-cleaner descriptions take the text
                // after 'HP' instead. This check runs after the block above, so its result wins
                // when both match.
                if (s.Description.ToLower().Contains("cartucho") || s.Description.ToLower().Contains("contenedor") || s.Description.ToLower().Contains("kit alimentador documentos") || s.Description.ToLower().Contains("limpiador cabezal"))
                {
                    s.PartNumber = GetPartNumber(s.Description);
                }
                // Feeder and roller kit descriptions, matched by Spanish keywords, get the
                // RollerKit type whatever type the device reported.
                if (s.Description.ToLower().Contains("kit alimentador") || s.Description.ToLower().Contains("kit de rodillos") || s.Description.ToLower().Contains("kit rodillo") || s.Description.ToLower().Contains("limpiar rodillos"))
                {
                    s.Type = SupplyType.RollerKit;
                }
            }
        }

        public override void LoadCountersList()
        {

            new HPFutureSmartDefault(_printerDevice).LoadCountersList();
            new HPScan(_printerDevice).LoadCountersList();
            new HPDuplexEngine(_printerDevice).LoadCountersList();

            // Each of these counters is one SNMP integer, added in this order after the counters
            // from the shared loaders.
            Counter counter_colour = new Counter(CounterType.Color1Pages) { Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.2.0", _printerDevice) };
            Statistic.AddCounter(_printerDevice, counter_colour);

            Counter counter_total = new Counter(CounterType.BlackPages) { Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.3.0", _printerDevice) };
            Statistic.AddCounter(_printerDevice, counter_total);

            Counter counter_TotalMonochrome = new Counter(CounterType.CopyBWPages) { Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.10.0", _printerDevice) };
            Statistic.AddCounter(_printerDevice, counter_TotalMonochrome);


            Counter totalA3Monochrome = new Counter(CounterType.BlackAreaCoverage) { Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.25.0", _printerDevice) };
            Statistic.AddCounter(_printerDevice, totalA3Monochrome);

            // Colour area coverage is the sum of two separate device values.
            Counter counter_A3Colour = new Counter(CounterType.ColorAreaCoverage)
            {
                Total =
                    SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.282.0",
                        _printerDevice) +
                    SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.26.0", _printerDevice)
            };
            Statistic.AddCounter(_printerDevice, counter_A3Colour);

            Counter counter_A3Total = new Counter(CounterType.LargeBWPages) { Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.27.0", _printerDevice) };
            Statistic.AddCounter(_printerDevice, counter_A3Total);

            Counter largeFormatBlackCoveragePages = new Counter(CounterType.LargeFormatBlackCoveragePages)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.101.0",
                    _printerDevice)
            };
            Statistic.AddCounter(_printerDevice, largeFormatBlackCoveragePages);
        }

        /// <summary>
        /// Returns the text after the first case-sensitive 'HP' plus the following character; for
        /// example, 'Cartucho negro HP 981A' gives '981A'. With no 'HP', IndexOf returns -1,
        /// Substring throws, and the result is empty. The result is also empty when the remainder
        /// contains 'none' in any case.
        /// </summary>
        private string GetPartNumber(string desc)
        {
            try
            {
                int index = desc.IndexOf("HP");
                desc = desc.Substring(index, desc.Length - index);

                if (desc.ToLower().Contains("hp"))
                {
                    desc = desc.Substring(3);
                }
                if (desc.ToLower().Contains("none"))
                {
                    return string.Empty;
                }
                return desc;
            }
            catch
            {
                return string.Empty;
            }
        }
    }
}
