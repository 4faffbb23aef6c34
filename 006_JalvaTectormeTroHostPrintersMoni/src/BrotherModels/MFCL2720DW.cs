/*
 * Adjusts the base Brother behaviour for one model. Counters come from the base class, but the
 * total counter's color and mono fields are zeroed. Supplies come from the device's maintenance
 * block, which is normalized to hex, turned into bytes by ReadbyteInfoMaintenace and parsed by
 * PrivateMibInfoMaintenance. The first ink entry is then dropped before the list is stored on
 * _printerDevice.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using System;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels
{
    internal class MFCL2720DW : BrotherStatistics
    {
        public MFCL2720DW(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        #region Methodos Loaders
        public override void LoadCountersList()
        {
            // The base loader fills _printerDevice.CountersList first, and the loop then edits
            // those entries in place.
            base.LoadCountersList();

            foreach (Counter c in _printerDevice.CountersList)
            {
                if (c.Type == CounterType.TotalCounter)
                {
                    // Only the total is kept for TotalCounter entries; any mono or color split the
                    // base class set is cleared.
                    c.Mono = 0;
                    c.Color = 0;
                }
                
            }
        }

        public override void LoadSuppliesList()
        {
            string brInfoMaintenance = SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.8.0", _printerDevice).ToString();

            // A blank reply leaves supply loading to the base class.
            if (brInfoMaintenance.Trim() == "")
            {
                base.LoadSuppliesList();
                return;
            }

            try
            {
                //Correção de OID em modelos com bug do fabricante
                if (!brInfoMaintenance.ToLower().Contains(" ff") && !brInfoMaintenance.ToLower().Contains("-ff"))
                {
                    // Unless "ff" already follows a space or hyphen, the raw characters become
                    // bytes via ISO-8859-1 and hyphenated hex. Runs of 20 after 01-04, 01-03 and
                    // 01-02 are then zeroed, longest pattern first.
                    brInfoMaintenance = BitConverter.ToString(Encoding.GetEncoding(28591).GetBytes(brInfoMaintenance.Trim()));

                    brInfoMaintenance = brInfoMaintenance.Replace("01-04-20-20-20", "01-04-00-00-00").
                                                          Replace("01-04-20-20", "01-04-00-00").
                                                          Replace("01-04-20", "01-04-00");

                    brInfoMaintenance = brInfoMaintenance.Replace("01-03-20-20", "01-03-00-00").
                                                          Replace("01-03-20", "01-03-00");

                    brInfoMaintenance = brInfoMaintenance.Replace("01-02-20", "01-02-00");

                }

                PrivateMibInfoMaintenance Pm = new PrivateMibInfoMaintenance(ReadbyteInfoMaintenace(brInfoMaintenance));
                Pm.DoParser();

                // The loop walks a copy of the list. It removes only the first Ink-typed entry and
                // then stops, so any later ink entries stay.
                foreach (Supply s in new List<Supply>(Pm.SuppliesList)) 
                {
                    if (s.Type == SupplyType.Ink)
                    {
                        Pm.SuppliesList.Remove(s);
                        break;
                    }
                }

                _printerDevice.SuppliesList = Pm.SuppliesList;
            }
            catch (Exception ex)
            {
                // Failures are rethrown with the reply string plus the original message and stack
                // trace.
                throw new Exception("brInfoMaintenance = " + brInfoMaintenance + "\r\n" + "Falha ao realizar parser do info maintenance: " + ex.Message + " Stack trace: " + ex.StackTrace);
            }
        }
        #endregion

        private List<byte> ReadbyteInfoMaintenace(string brInfoMaintenance)
        {
            List<byte> values = new List<byte>();
            string[] NumBrMaintenace = null;
            
            // The reply is split on hyphens, or on spaces when that yields a single piece.
            NumBrMaintenace = (brInfoMaintenance.Trim()).Split('-');

            if (NumBrMaintenace.Length == 1)
            {
                NumBrMaintenace = brInfoMaintenance.Trim().Split(' ');
            }

            foreach (string s in NumBrMaintenace)
            {
                // Each piece is parsed as hex. An empty piece from doubled spaces, or any non-hex
                // text, throws to the caller's catch.
                values.Add(byte.Parse(s, NumberStyles.HexNumber));
            }
            return values;
        }
    }
}
