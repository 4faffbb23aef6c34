/*
 * Adds a one-sided print count to the base Brother counters and zeroes Mono on the device total.
 * Supplies combine the base loader's entries with entries parsed from a maintenance string read
 * over SNMP. That string is converted to bytes and handed to PrivateMibInfoMaintenance. The
 * resulting list is then tidied by renaming toner entries and dropping the first entry containing
 * dr-.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels
{
    class MFC8660DN : BrotherStatistics
    {

        public MFC8660DN(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            base.LoadCountersList();            
            Counter counter = new Counter(CounterType.PagesPrint1Side);
            // Index 4 of the column-3 table is read directly, not through a code lookup.
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.1.1.3.4", _printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);
                                 

            foreach (Counter c in _printerDevice.CountersList)
            {
                if (c.Type == CounterType.PagesPerDevice)
                {
                    c.Mono = 0;
                }
            }      
            
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
                        
            string brInfoMaintenance = SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.8.0", _printerDevice).ToString();

            // A blank or whitespace-only reply skips parsing: the base loader runs a second time
            // and the method returns.
            if (brInfoMaintenance.Trim() == "")
            {
                base.LoadSuppliesList();
                return;
            }

            try
            {        
                string[] bytes = null;

                // Text that already contains " ff" or "-ff" is taken as hex. Anything else is
                // taken as raw characters, encoded with code page 28591 (ISO-8859-1, one byte per
                // character), and rendered as dash-separated hex pairs.
                if (!brInfoMaintenance.ToLower().Contains(" ff") && !brInfoMaintenance.ToLower().Contains("-ff"))
                {
                    brInfoMaintenance = BitConverter.ToString(Encoding.GetEncoding(28591).GetBytes(brInfoMaintenance.Trim()));

                        // Turns 20 bytes that follow 01-04, 01-03 and 01-02 into 00, longest
                        // pattern first. Replacing 01-04-20 first would turn 01-04-20-20-20 into
                        // 01-04-00-20-20 and leave two 20s behind.
                        brInfoMaintenance = brInfoMaintenance.Replace("01-04-20-20-20", "01-04-00-00-00").Replace("01-04-20-20", "01-04-00-00").Replace("01-04-20", "01-04-00");
                        brInfoMaintenance = brInfoMaintenance.Replace("01-03-20-20", "01-03-00-00").Replace("01-03-20", "01-03-00");
                        brInfoMaintenance = brInfoMaintenance.Replace("01-02-20", "01-02-00");
                }

                bytes = brInfoMaintenance.Trim().Split('-');

                // Space-separated hex such as "01 04 ff 10" has no dashes, so the dash split
                // yields one piece and the space split yields 0x01, 0x04, 0xFF and 0x10. Any piece
                // that is not a valid hex byte throws and is rewrapped below with the raw text.
                if (bytes.Length == 1)
                    bytes = brInfoMaintenance.Trim().Split(' ');

                List<byte> byteInfoMaintenance = new List<byte>();
                
                foreach (var s in bytes)
                {
                    byteInfoMaintenance.Add(byte.Parse(s, System.Globalization.NumberStyles.HexNumber));
                }

                PrivateMibInfoMaintenance p = new PrivateMibInfoMaintenance(byteInfoMaintenance);
                p.DoParser();

                _printerDevice.SuppliesList.AddRange(p.SuppliesList);
            }
            catch (Exception ex)
            {
                throw new Exception("brInfoMaintenance = " + brInfoMaintenance + "\r\nFalha ao realizar parser do info maintenance: " + ex.Message + " Stack trace: " + ex.StackTrace);
            }

            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                // The match ignores case and can fall anywhere in the text, so any description
                // containing tn becomes just Toner.
                if (supply.Description.ToLower().Contains("tn"))
                {
                    supply.Description = "Toner";
                }
            }

            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                if (supply.Description.ToLower().Contains("dr-"))
                {
                    _printerDevice.SuppliesList.Remove(supply);
                    break;
                }
            }         
        }
    }
}
