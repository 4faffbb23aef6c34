/*
 * Collects status data for one printer over SNMP and writes it into the PrinterDevice given to the
 * constructor. The firmware version comes from a vendor OID, and any failure becomes an empty
 * string. The base class loads the supplies first, and then each supply gets a part number cut out
 * of a Printer MIB supply description. The counters are read one OID each and passed to
 * Statistic.AddCounter in a fixed order.
 */
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.CanonModels
{
    public class CanonLBP211 : CanonStatistics
    {

        /// <summary>
        /// Every override reads and writes the device through the inherited _printerDevice field.
        /// </summary>
        public CanonLBP211(JalvaTec.tormeTro.Host.Business.PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        public override string GetFirmwareVersion()
        {
            try
            {
                return SnmpHelper.GetResponse(".1.3.6.1.4.1.1602.1.1.1.4.0", _printerDevice).ToString();
            }
            catch
            {
                return "";
            }

        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (Supply s in _printerDevice.SuppliesList)
            {
                try
                {
                    // The index 1.1 is fixed, so every supply in the list gets the part number
                    // taken from the first description entry.
                    string CodeNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.1", _printerDevice).ToString();

                    // Drops the first six characters, then twelve characters starting at position
                    // six. A 30-character string keeps original characters 6–11 and 24–29, 12 in
                    // all. A string shorter than 24 characters makes Remove throw, and the catch
                    // turns that into an empty part number.
                    CodeNumber = CodeNumber.Remove(0, 6).Remove(6, 12);
                    s.PartNumber = CodeNumber;

                }
                catch
                {
                    s.PartNumber = "";
                }
            }
        }

        public override void LoadCountersList()
        {
            //=========================================

            Counter c_ = new Counter(CounterType.Transactionalpagecounter);
            c_.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            c_.Mono = c_.Color = 0;
            Statistic.AddCounter(_printerDevice, c_);

            //=========================================

            Counter c = new Counter(CounterType.GeneralTotal);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1602.1.11.2.1.1.3.1", _printerDevice);
            // The whole general total is booked as mono pages, and color is forced to zero.
            c.Mono = c.Total;
            c.Color = 0;
            Statistic.AddCounter(_printerDevice, c);

            //=========================================

            Counter c2 = new Counter(CounterType.FaxTotal);
            // Only Total is set for the fax counter, so Mono and Color keep whatever a new Counter
            // starts with.
            c2.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1602.1.11.2.1.1.3.10", _printerDevice);
            Statistic.AddCounter(_printerDevice, c2);
        }
    }  

}
