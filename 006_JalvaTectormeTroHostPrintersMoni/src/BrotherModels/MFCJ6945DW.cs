/*
 * Describes another Brother model the same way: it sets fixed capability flags, reads counters and
 * firmware text over SNMP, and builds supplies from the device's maintenance block. The
 * constructor stores the device in the inherited _printerDevice, which all methods share. The
 * supply step parses the maintenance bytes with PrivateMibInfoMaintenance. It also runs the base
 * class's supply loader so it can take the waste-ink entry from that list. It then rebuilds the
 * list from the parsed ink levels, with that waste-ink entry added last.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels
{
    public class MFCJ6945DW : BrotherStatistics
    {
        public MFCJ6945DW(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        #region Capacity
        /// <summary>
        /// Each capability flag is set to true without querying the device.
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

        /// <summary>
        /// Builds the reported firmware by joining the base firmware, a "¬" separator, and then the
        /// custom and main version values separated by a space.
        /// </summary>
        public override string GetFirmwareVersion()
        {
            try
            {
                string originalFirmware = SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.4.3.1240.6.5.0", _printerDevice).ToString().Trim();
                string customVersion = SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.4.3.99.3.1.6.1.2.5", _printerDevice).ToString();
                string mainversion = SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.4.3.99.3.1.6.1.2.6", _printerDevice).ToString();

                // The value is taken from two characters past the first '='. Quotes are turned
                // into spaces and trimmed, so `x = "A1"` gives A1. Without an '=', IndexOf gives
                // -1 and only the first character is skipped.
                customVersion = customVersion.Substring(customVersion.IndexOf('=') + 2).Replace('"', ' ').Trim();
                mainversion = mainversion.Substring(mainversion.IndexOf('=') + 2).Replace('"', ' ').Trim();

                return originalFirmware + "¬" + customVersion + " " + mainversion;
            }
            catch (System.Exception)
            {
                // Any failure, including a Substring past the end when '=' is the last character,
                // yields an empty string instead of throwing.
                return "";
            }
        }

        public override void LoadCountersList()
        {
            Counter c = new Counter(CounterType.TotalCounter);
            // Only this first counter uses the inherited OIDGeneral; each of the others reads OIDs
            // specific to this model.
            c.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            //Impressoras / Impressao
            c = new Counter(CounterType.TotalGeneralDevicePrint); // > Printer Total
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.1", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.2", _printerDevice);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.3", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.TotalPagesGeneralDevicePrint); // > Printed Pages Total
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.4", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.5", _printerDevice);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.6", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.TotalOtherPagesGeneralDevicePrint); // > Other Pages
            // Other pages adds three readings into Total, with no color or mono split.
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.11", _printerDevice);
            c.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.14", _printerDevice);
            c.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.23", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            //Impressoras / Copias
            c = new Counter(CounterType.TotalGeneralDeviceCopy); // > Copy
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.7", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.8", _printerDevice);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.9", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            //Impressoras / FAX
            c = new Counter(CounterType.TotalGeneralDeviceFaxPages);   // > Fax Print
            // Unlike MFCJ6935DW, this model reports fax pages and the fax total as two separate
            // counters, each from a single reading.
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3.2", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.TotalGeneralDeviceFax); // > Fax Total
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3.4", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            //Imagens / Digitalizadas
            c = new Counter(CounterType.ImagesScansTotal); // > Total Digitalizadas
            // All three fields are read directly here, so Total is not forced to equal Color +
            // Mono.
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3.5", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3.2", _printerDevice);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            // Impressões Digitalizada ou Digitalizações
            c = new Counter(CounterType.TotalScans);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3.6", _printerDevice); // Pages Scanned
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3.4", _printerDevice);
            // Mono is derived as the remainder: for example, Total 200 and Color 50 give Mono 150.
            c.Mono = c.Total - c.Color;
            Statistic.AddCounter(_printerDevice, c);
        }

        public override void LoadSuppliesList()
        {
            // A blank reply leaves supply loading entirely to the base class.
            string brInfoMaintenance = SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.8.0", _printerDevice).ToString();

            if (brInfoMaintenance.Trim() == "")
            {
                base.LoadSuppliesList();
                return;
            }

            try
            {
                string[] NumBrMaintenace = null;

                //Correção de OID em modelos com bug do fabricante
                if (!brInfoMaintenance.ToLower().Contains(" ff") && !brInfoMaintenance.ToLower().Contains("-ff"))
                {
                    // When no "ff" follows a space or hyphen, the reply is read as raw characters.
                    // Code page 28591 (ISO-8859-1) maps each character to one byte, and
                    // BitConverter writes them as hyphenated hex.
                    brInfoMaintenance = BitConverter.ToString(Encoding.GetEncoding(28591).GetBytes(brInfoMaintenance.Trim()));

                    // Up to three 20 bytes after 01-04 become 00, then up to two after 01-03 and
                    // one after 01-02. Longer patterns run first, because a shorter pattern would
                    // otherwise change the start of a longer one before it is matched.
                    brInfoMaintenance = brInfoMaintenance.Replace("01-04-20-20-20", "01-04-00-00-00").
                                                          Replace("01-04-20-20", "01-04-00-00").
                                                          Replace("01-04-20", "01-04-00");

                    brInfoMaintenance = brInfoMaintenance.Replace("01-03-20-20", "01-03-00-00").
                                                          Replace("01-03-20", "01-03-00");

                    brInfoMaintenance = brInfoMaintenance.Replace("01-02-20", "01-02-00");
                }

                // Hyphens split BitConverter output; a single piece means the reply was a
                // space-separated dump instead.
                NumBrMaintenace = (brInfoMaintenance.Trim()).Split('-');

                if (NumBrMaintenace.Length == 1)
                {
                    NumBrMaintenace = brInfoMaintenance.Trim().Split(' ');
                }

                List<byte> b = new List<byte>();
                foreach (string s in NumBrMaintenace)
                {
                    // A non-hex or empty piece makes byte.Parse throw, and the catch below reports
                    // it.
                    b.Add(byte.Parse(s, NumberStyles.HexNumber));
                }

                PrivateMibInfoMaintenance Pm = new PrivateMibInfoMaintenance(b);
                Pm.DoParser();

                Supply supplyInk = new Supply();
                // The base loader runs only after parsing succeeds. Its list is used only to find
                // the waste-ink entry, because that list is replaced below.
                base.LoadSuppliesList();

                // Only the first WasteInk entry is taken. If none exists, supplyInk remains the
                // blank Supply created above.
                foreach (Supply s in _printerDevice.SuppliesList)
                {
                    if (s.Type == SupplyType.WasteInk)
                    {
                        supplyInk = s;
                        break;
                    }
                }

                
                // The list is replaced through PrinterDevice; the waste-ink entry survives in
                // supplyInk.
                PrinterDevice.SuppliesList = new List<Supply>();

                foreach (Supply s in Pm.SuppliesList)
                {
                    // Only the ink levels, which the parser types as toner, are kept, and each
                    // is relabelled "Ink <colorant>".
                    if (s.Type == SupplyType.Toner)
                    {
                        s.Description = "Ink " + s.ColorantValue;
                        s.Type = SupplyType.Ink;
                        PrinterDevice.SuppliesList.Add(s);
                    }
                }
                // The waste-ink entry is always appended last, even when it is the blank Supply
                // because none was found.
                _printerDevice.SuppliesList.Add(supplyInk);
            }
            catch (Exception ex)
            {
                // Failures are rethrown with the reply string as it stood, plus the original
                // message and stack trace.
                throw new Exception("brInfoMaintenance = " + brInfoMaintenance + "\r\n" + "Falha ao realizar parser do info maintenance: " + ex.Message + " Stack trace: " + ex.StackTrace);
            }
        }
    }
}
