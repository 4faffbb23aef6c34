/*
 * Describes one Brother model to the monitor. It marks the device as copier, fax, color, duplex
 * and scanner, reads its page counters over SNMP, and builds its supply list from a maintenance
 * block read from the printer. The constructor stores the device in the inherited _printerDevice,
 * which every method reads or writes. LoadCountersList fills one new Counter per category and
 * hands each to Statistic.AddCounter. LoadSuppliesList turns the maintenance reply into bytes for
 * PrivateMibInfoMaintenance, then filters and relabels the parsed entries; when the reply is blank
 * it falls back to the base class.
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
    internal class MFCJ6935DW : BrotherStatistics
    {
        public MFCJ6935DW(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        #region Capacity
        /// <summary>
        /// The capability overrides set their flag to true without reading anything from the
        /// device.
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
            // Other pages has no single reading, so Total adds up three readings, and Color and
            // Mono are left as the new Counter sets them.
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
            c = new Counter(CounterType.TotalGeneralDeviceFax); // > Fax
            // The fax total likewise adds three readings from a separate OID branch, with no color
            // or mono split.
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3.1", _printerDevice);
            c.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3.2", _printerDevice);
            c.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.54.2.2.1.3.3", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            //Imagens / Digitalizadas
            c = new Counter(CounterType.TotalGeneralDeviceScan); // > Total Digitalizadas
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3.1", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3.2", _printerDevice);
            // Total is derived rather than read: for example, Mono 120 and Color 30 give Total
            // 150.
            c.Total = c.Mono + c.Color;
            Statistic.AddCounter(_printerDevice, c);

            // Impressões Digitalizada ou Digitalizações
            c = new Counter(CounterType.TotalScans);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.2.1.3.7", _printerDevice);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.2.1.3.8", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.2.1.3.9", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.TotalPagesPrintFromCamera);  // Paginas impressas a partir da câmera
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.2.1.3.16", _printerDevice);
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.2.1.3.17", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.2.1.3.18", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);
        }

        public override void LoadSuppliesList()
        {
            // An empty or blank reply makes the base class build the supply list instead.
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
                    // When no "ff" follows a space or hyphen, the reply is taken as raw
                    // characters. Code page 28591 (ISO-8859-1) turns each character into one byte,
                    // and BitConverter writes the bytes as hyphenated hex such as 01-04-20.
                    brInfoMaintenance = BitConverter.ToString(Encoding.GetEncoding(28591).GetBytes(brInfoMaintenance.Trim()));

                    // Up to three 20 bytes after 01-04 become 00, then up to two after 01-03 and
                    // one after 01-02. The longest pattern goes first: replacing 01-04-20 first
                    // would leave 01-04-00-20-20, which the longer patterns no longer match.
                    brInfoMaintenance = brInfoMaintenance.Replace("01-04-20-20-20", "01-04-00-00-00").
                                                          Replace("01-04-20-20", "01-04-00-00").
                                                          Replace("01-04-20", "01-04-00");

                    brInfoMaintenance = brInfoMaintenance.Replace("01-03-20-20", "01-03-00-00").
                                                          Replace("01-03-20", "01-03-00");

                    brInfoMaintenance = brInfoMaintenance.Replace("01-02-20", "01-02-00");

                }

                // BitConverter output splits on hyphens. A single piece means there were no
                // hyphens, so the reply is treated as a space-separated hex dump.
                NumBrMaintenace = (brInfoMaintenance.Trim()).Split('-');


                if (NumBrMaintenace.Length == 1)
                {
                    NumBrMaintenace = brInfoMaintenance.Trim().Split(' ');
                }

                List<byte> b = new List<byte>();
                foreach (string s in NumBrMaintenace)
                {
                    // Each piece must be a hex byte. An empty piece, such as one left by two
                    // adjacent spaces, or any other text makes byte.Parse throw.
                    b.Add(byte.Parse(s, NumberStyles.HexNumber));
                }

                PrivateMibInfoMaintenance Pm = new PrivateMibInfoMaintenance(b);
                Pm.DoParser();

                // The loop walks a copy so entries can be removed from Pm.SuppliesList during
                // iteration. Entries whose description contains "ink" or "unit", in any case, are
                // dropped. Toner entries are relabelled and retyped, so "Toner Black" becomes "Ink
                // Black" with type Ink.
                foreach (Supply s in new List<Supply>(Pm.SuppliesList)) 
                {
                    if (s.Description.ToLower().Contains("ink") || s.Description.ToLower().Contains("unit"))
                    {
                        Pm.SuppliesList.Remove(s);
                    }

                    if (s.Type == SupplyType.Toner)
                    {
                        // The check ignores case but Replace does not, so a description with a
                        // lowercase "toner" keeps its text and only its type changes.
                        if (s.Description.ToLower().Contains("toner"))
                        {
                            s.Description = s.Description.Replace("Toner", "Ink");
                        }
                    }
                    
                    if (s.Type == SupplyType.Toner) s.Type = SupplyType.Ink;
                }

                _printerDevice.SuppliesList = Pm.SuppliesList;
            }
            catch (Exception ex)
            {
                // Any conversion or parse failure is rethrown as a new Exception. Its message
                // carries the reply string as it stood when the failure happened, plus the
                // original message and stack trace.
                throw new Exception("brInfoMaintenance = " + brInfoMaintenance + "\r\n" + "Falha ao realizar parser do info maintenance: " + ex.Message + " Stack trace: " + ex.StackTrace);
            }
        }

    }
}
