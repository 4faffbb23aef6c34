/*
 * Adapts the shared HP statistics to one colour model. It reports fixed capability flags, reads
 * the firmware from two vendor OIDs as hex-encoded text, and retypes supplies after the base class
 * has loaded them. Counters are built by summing many vendor SNMP counters. The Mono figures come
 * from the 16.1 branch of the vendor tree and the Color figures from the 16.3 branch, each branch
 * having two column prefixes ending in .3. and .1. Two key lists pick which rows are added: one of
 * six keys and one of eighteen.
 */
using System;
using System.Text;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    public class HPColorLaserJetCP4005 : HPStatistics
    {
        public HPColorLaserJetCP4005(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// Each firmware part is decoded by ConvertHexToString and then loses its first two
        /// characters, and the two parts are joined by a space. Any exception, such as an
        /// odd-length hex string, returns an empty string.
        /// </summary>
        public override string GetFirmwareVersion()
        {
            try
            {
                string firmwareVersion = ConvertHexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.5.0", _printerDevice).ToString());
                string firmwareVersion2 = ConvertHexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.6.0", _printerDevice).ToString());
                return firmwareVersion.Remove(0, 2) + " " + firmwareVersion2.Remove(0, 2);
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// The capability flags in this class are fixed values and are not read from the device.
        /// </summary>
        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = false;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = false;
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
            _printerDevice.IsScan = false;
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                // The three checks run in order, so a description match overrides the type change
                // from NotificationsSupply to Toner; a supply described as "image fuser" always
                // ends up as Fuser.
                if (supply.Type == SupplyType.NotificationsSupply)//21 = Cartucho de impress?o e fluxo de trabalho
                    supply.Type = SupplyType.Toner;
                if (supply.Description.ToLower().Contains("image transfer"))
                    supply.Type = SupplyType.IntermediateTransferKit;
                if (supply.Description.ToLower().Contains("image fuser"))
                    supply.Type = SupplyType.Fuser;
            }
        }

        public override void LoadCountersList()
        {
            string oidDuplexPrefix = ".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.1.3.";
            string oidSimplexPrefix = ".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.3.1.3.";
            string oidDuplexPrefix2 = ".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.1.1.";
            string oidSimplexPrefix2 = ".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.3.1.1.";

            #region OIDS de contadores relacionados a papel
            // The six paper keys are read under the .3. column prefixes, and the longer list is
            // read under the .1. column prefixes.
            List<string> prefixes_Paper = new List<string>() { "1", "2", "3", "10", "26", "45" };
            #endregion

            #region OIDS de contadores NÃO relacionados a papel
            List<string> prefixes = new List<string>() { "1", "2", "3", "10", "15", "17", "18", "25", "26", "45", "72", "80", "81", "90", "91", "100", "101", "32767" };
            #endregion

            // Total
            Counter counter0 = new Counter(CounterType.PagesTotal);
            // The total comes from OIDGeneral, inherited from the base class, and Mono and Color
            // are left at 0.
            counter0.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            counter0.Color = 0;
            counter0.Mono = 0;
            Statistic.AddCounter(_printerDevice, counter0);

            // Páginas consideradas como impressão.
            Counter counter1 = new Counter(CounterType.PagesPaper);
            counter1.Mono = GetCountersValue(oidDuplexPrefix, oidDuplexPrefix2, prefixes_Paper, prefixes, false);
            counter1.Color = GetCountersValue(oidSimplexPrefix, oidSimplexPrefix2, prefixes_Paper, prefixes, false);
            counter1.Total = counter1.Mono + counter1.Color;
            Statistic.AddCounter(_printerDevice, counter1);

            // Páginas geral.
            Counter counter2 = new Counter(CounterType.Pages);
            // Same as PagesPaper, except the .3. sum is doubled first; for example, a .3. sum of
            // 100 and a .1. sum of 50 give 250 instead of 150.
            counter2.Mono = GetCountersValue(oidDuplexPrefix, oidDuplexPrefix2, prefixes_Paper, prefixes, true);
            counter2.Color = GetCountersValue(oidSimplexPrefix, oidSimplexPrefix2, prefixes_Paper, prefixes, true);
            counter2.Total = counter2.Mono + counter2.Color;
            Statistic.AddCounter(_printerDevice, counter2);

            // Duplex
            Counter counter3 = new Counter(CounterType.Duplex);
            // Duplex uses only the six paper keys under the .3. column prefixes, without doubling.
            counter3.Mono = GetCountersValue(oidDuplexPrefix, prefixes_Paper);
            counter3.Color = GetCountersValue(oidSimplexPrefix, prefixes_Paper);
            counter3.Total = counter3.Mono + counter3.Color;
            Statistic.AddCounter(_printerDevice, counter3);

            // Copias
            Counter counter4 = new Counter(CounterType.CopyLetter);
            // Copy counts use key 26 only, adding the .1. and .3. columns of each branch.
            counter4.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.1.1.26.0", _printerDevice) + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.1.3.26.0", _printerDevice);
            counter4.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.3.1.1.26.0", _printerDevice) + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.3.1.3.26.0", _printerDevice);
            counter4.Total = counter4.Mono + counter4.Color;
            Statistic.AddCounter(_printerDevice, counter4);
        }

        private int GetCountersValue(string oidDuplex, List<string> oidKeyDuplex)
        {
            int counter = 0;
            foreach (string key in oidKeyDuplex)
            {
                counter += SnmpHelper.GetResponseInt32(oidDuplex + key + ".0", _printerDevice);
            }
            return counter;
        }

        /// <summary>
        /// The first list is read under oidDuplex, and the sum is doubled when duplicateDuplex is
        /// true. Then every key of the second list under oidSimplex is added without doubling.
        /// </summary>
        private int GetCountersValue(string oidDuplex, string oidSimplex, List<string> oidKeyDuplex, List<string> oidKeySimplex, bool duplicateDuplex)
        {
            int counter = 0;
            foreach (string key in oidKeyDuplex)
            {
                counter += SnmpHelper.GetResponseInt32(oidDuplex + key + ".0", _printerDevice);
            }
            if (duplicateDuplex)
            {
                counter = counter * 2;
            }
            foreach (string key in oidKeySimplex)
            {
                counter += SnmpHelper.GetResponseInt32(oidSimplex + key + ".0", _printerDevice);
            }
            return counter;
        }

        /// <summary>
        /// Removes spaces and, only if "0x" appears, decodes the text two characters at a time,
        /// skipping any pair that is itself "0x". For example, "0x 41 42" becomes "0x4142", which
        /// gives pairs "0x", "41", "42" and the result "AB". Text without "0x" is returned with
        /// spaces removed but not decoded.
        /// </summary>
        private string ConvertHexToString(string hexString)
        {
            hexString = hexString.Replace(" ", "");
            if (hexString.ToLower().Contains("0x"))
            {
                StringBuilder result = new StringBuilder();
                // An odd-length string makes the last Substring throw, and this method does not
                // catch it.
                for (int i = 0; i < hexString.Length; i += 2)
                {
                    string hexPair = hexString.Substring(i, 2);
                    if (!hexPair.ToLower().Contains("0x"))
                    {
                        result.Append((char)Convert.ToByte(hexPair, 16));
                    }
                }
                return result.ToString();
            }
            return hexString;
        }
    }
}
