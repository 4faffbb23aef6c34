/*
 * Reports a color multifunction model by combining other model helpers with direct SNMP reads. The
 * feature flags are fixed rather than queried. Supplies come from HPDefaultModel and are then
 * completed per color from SNMP. Counters are loaded by HPDefaultXMLModel and then HPScan, both
 * working on the same device object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Common;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels.HPWebParser;
using JalvaTec.Core.Net.Protocols.SNMP;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    public class HPOfficeJetPro8720 : HPStatistics
    {
        public HPOfficeJetPro8720(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        #region GetFirmware
        public override string GetFirmwareVersion()
        {
            try
            {
                // Any failure in the SNMP read, including ToString on a null response, returns an
                // empty string instead of an exception.
                return SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.6.0", _printerDevice).ToString();
            }
            catch
            {
                return "";
            }
        }
        #endregion

        /// <summary>
        /// Capabilities are hard-coded for this model: copier, fax, color, duplex and scan are all
        /// set to true.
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

        #region Supplies
        public override void LoadSuppliesList()
        {
            new HPDefaultModel(_printerDevice).LoadSuppliesList();
            // Every supply gets MaxCapacity -2. The color is found by substring in the lowercased
            // Description, so a description with two color words passes both branches and the
            // later one wins.
            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                supply.MaxCapacity = -2;
                if (supply.Description.ToLower().Contains("cyan"))
                {
                    // SNMP index 1 is read for cyan, 2 for magenta, 3 for yellow and 4 for black.
                    // Each response has a fixed number of leading characters removed (12, 15, 14
                    // or 13), and Remove throws if the text is shorter than that.
                    supply.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.1", _printerDevice).ToString().Remove(0, 12);
                    supply.StatusRemain = supply.Level = getLevel(1);
                }
                if (supply.Description.ToLower().Contains("magenta"))
                {
                    supply.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.2", _printerDevice).ToString().Remove(0, 15);
                    supply.StatusRemain = supply.Level = getLevel(2);
                }
                if (supply.Description.ToLower().Contains("yellow"))
                {
                    supply.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.3", _printerDevice).ToString().Remove(0, 14);
                    supply.StatusRemain = supply.Level = getLevel(3);
                }
                if (supply.Description.ToLower().Contains("black"))
                {
                    supply.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.4", _printerDevice).ToString().Remove(0, 13);
                    supply.StatusRemain = supply.Level = getLevel(4);
                }
            }
        }
        /// <summary>
        /// Returns the current level as a whole percent of the maximum, with both values read from
        /// SNMP at the given index. Integer arithmetic truncates: a maximum of 500 and a current
        /// value of 123 give 12300 / 500 = 24. levelMax must not be zero.
        /// </summary>
        private int getLevel(int indexOid)
        {
            int levelMax = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1." + indexOid.ToString(), _printerDevice);
            int levelCurrent = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1." + indexOid.ToString(), _printerDevice);
            return levelCurrent * 100 / levelMax;
        }
        #endregion

        #region Counters
        public override void LoadCountersList()
        {
            // The default XML counters are loaded first, and then HPScan adds its counters to the
            // same device.
            new HPDefaultXMLModel(_printerDevice).LoadCountersList();
            new HPScan(_printerDevice).LoadCountersList();
        }
        #endregion
    }
}
