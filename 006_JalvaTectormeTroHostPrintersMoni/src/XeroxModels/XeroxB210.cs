/*
 * Reports fixed capabilities for the B210 (duplex only, no copy, fax, colour or scan) and adds
 * model-specific handling on top of XeroxStatistics. GetFirmwareVersion joins fourteen vendor OID
 * strings with "¬". LoadSuppliesList runs the base load, then rewrites the developer and toner
 * entries from their Printer-MIB description strings. LoadCountersList adds one duplex counter
 * after the base counters.
 */
using System;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    internal class XeroxB210 : XeroxStatistics
    {
        public XeroxB210(PrinterDevice pd)
        {
            _printerDevice = pd;
        }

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
            _printerDevice.IsColor = false;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = false;
        }

        /// <summary>
        /// Reads entries 1 to 14 of the .1.3.6.1.4.1.236.11.5.11.53.31.2.1.4 table and joins them
        /// with "¬"; only the first three are trimmed before joining.
        /// </summary>
        public override String GetFirmwareVersion()
        {
            var x = SnmpHelper.GetResponse(".1.3.6.1.4.1.236.11.5.11.53.31.2.1.4.1", _printerDevice).ToString().Trim() + "¬";
            var y = SnmpHelper.GetResponse(".1.3.6.1.4.1.236.11.5.11.53.31.2.1.4.2", _printerDevice).ToString().Trim() + "¬";
            var z = SnmpHelper.GetResponse(".1.3.6.1.4.1.236.11.5.11.53.31.2.1.4.3", _printerDevice).ToString().Trim() + "¬";
            var w = SnmpHelper.GetResponse(".1.3.6.1.4.1.236.11.5.11.53.31.2.1.4.4", _printerDevice).ToString() + "¬";
            var t = SnmpHelper.GetResponse(".1.3.6.1.4.1.236.11.5.11.53.31.2.1.4.5", _printerDevice).ToString() + "¬";
            var s = SnmpHelper.GetResponse(".1.3.6.1.4.1.236.11.5.11.53.31.2.1.4.6", _printerDevice).ToString() + "¬";
            var v = SnmpHelper.GetResponse(".1.3.6.1.4.1.236.11.5.11.53.31.2.1.4.7", _printerDevice).ToString() + "¬";
            var u = SnmpHelper.GetResponse(".1.3.6.1.4.1.236.11.5.11.53.31.2.1.4.8", _printerDevice).ToString() + "¬";
            var a = SnmpHelper.GetResponse(".1.3.6.1.4.1.236.11.5.11.53.31.2.1.4.9", _printerDevice).ToString() + "¬";
            var ab = SnmpHelper.GetResponse(".1.3.6.1.4.1.236.11.5.11.53.31.2.1.4.10", _printerDevice).ToString() + "¬";
            var ac = SnmpHelper.GetResponse(".1.3.6.1.4.1.236.11.5.11.53.31.2.1.4.11", _printerDevice).ToString() + "¬";
            var ad = SnmpHelper.GetResponse(".1.3.6.1.4.1.236.11.5.11.53.31.2.1.4.12", _printerDevice).ToString() + "¬";
            var ae = SnmpHelper.GetResponse(".1.3.6.1.4.1.236.11.5.11.53.31.2.1.4.13", _printerDevice).ToString() + "¬";
            var af = SnmpHelper.GetResponse(".1.3.6.1.4.1.236.11.5.11.53.31.2.1.4.14", _printerDevice).ToString();
            var firmwareVersion = x + y + z + w + t + s + v + u + a + ab + ac + ad + ae + af;
            // The whole result is lowercased before the replace, so the model phrase is removed
            // whatever casing the device uses, and the returned version text is always lowercase.
            firmwareVersion = firmwareVersion.ToLower().Replace("xerox xerox b210 printer", "").Trim();
            return firmwareVersion;
        }

        public override void LoadSuppliesList()
        {
            // The base load fills SuppliesList; the loop below only rewrites the entries it finds
            // there.
            base.LoadSuppliesList();
            foreach (var suprimento in _printerDevice.SuppliesList)
            {
                try
                {
                    // A Developer entry is reported as black MatteToner, and its part and serial
                    // numbers are cut from supply description 1.2.
                    if (suprimento.Type == SupplyType.Developer)
                    {
                        suprimento.ColorantValue = "Black";
                        suprimento.Type = SupplyType.MatteToner;
                        var description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.2", _printerDevice).ToString();
                        // Takes the text after "PN" and cuts it at the first ';'. For example,
                        // "abc PN 12; M-34" gives " 12; M-34", which is trimmed and then cut to
                        // "12". If "PN" is absent, IndexOf gives -1 and the text starts at index
                        // 1.
                        suprimento.PartNumber = description.Substring(description.IndexOf("PN") + 2).Trim();
                        // With no ';' present, Remove(-1) throws. The catch then blanks
                        // PartNumber, and SerialNumber below is never set, while the colour and
                        // type changes above stay.
                        suprimento.PartNumber = suprimento.PartNumber.Remove(suprimento.PartNumber.IndexOf(';'));
                        // The serial is the text after the first "M-", which is "34" in the
                        // example above.
                        suprimento.SerialNumber = description.Substring(description.IndexOf("M-") + 2).Trim();
                    }

                    if (suprimento.Type == SupplyType.Toner)
                    {
                        var description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.1", _printerDevice).ToString();
                        // Toner uses description 1.1 and takes the text after the last "M-" rather
                        // than the first.
                        suprimento.SerialNumber = description.Substring(description.LastIndexOf("M-") + 2).Trim();
                    }
                }
                catch
                {
                    suprimento.PartNumber = string.Empty;
                }
            }
        }

        public override void LoadCountersList()
        {
            // Base counters are registered first, then one extra counter.
            base.LoadCountersList();

            var ctTotalImagePrintedDuplex = new Counter(CounterType.TotalImagePrintedDuplex);
            // Only Total is set, from item 9 of subunit 1.
            ctTotalImagePrintedDuplex.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.9", _printerDevice);
            Statistic.AddCounter(_printerDevice, ctTotalImagePrintedDuplex);
        }
    }
}
