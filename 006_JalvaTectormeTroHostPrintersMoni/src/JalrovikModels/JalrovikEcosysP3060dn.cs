/*
 * Reads the base counters and supplies, then corrects them for this mono model and builds a
 * firmware string. The counter fixes run after base.LoadCountersList, so they act on the base
 * entries before the print and ID card counters are added. The firmware text comes from walking
 * one SNMP subtree plus two single reads.
 */
using System;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    /// <summary>
    /// Jalrovik ECOSYS P3060dn reader. It adjusts the base counters and returns a firmware string
    /// built from several parts joined by "¬".
    /// </summary>
    internal class JalrovikEcosysP3060dn : JalrovikStatistics
    {
        public JalrovikEcosysP3060dn(PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        public override void LoadCountersList()
        {
            base.LoadCountersList();

            foreach (Counter count in _printerDevice.CountersList)
            {
                // Cancelled items keep their Total, but both Mono and Color are forced to zero.
                if (count.Type == CounterType.CancelledItems)
                {
                    count.Mono = count.Color = 0;
                }
                // For these two types the whole Total is copied into Mono; Color is not touched.
                if (count.Type == CounterType.Equipament || count.Type == CounterType.PrintSimplex)
                {
                    count.Mono = count.Total;
                }
            }

            Counter countJobs = new Counter(CounterType.Print);
            countJobs.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.43.10.1.1.12.1.1", _printerDevice);
            countJobs.Mono = countJobs.Total;//all prints are accounted as BW
            Statistic.AddCounter(_printerDevice, countJobs);

            Counter idCountJobs = new Counter(CounterType.IdCards);
            idCountJobs.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.5.1.1.2.1", _printerDevice);
            idCountJobs.Mono = idCountJobs.Total;//all prints are accounted as BW
            Statistic.AddCounter(_printerDevice, idCountJobs);
        }

        public override string GetFirmwareVersion()
        {
            string s;
            string groupedList = "";
            string oid = ".1.3.6.1.4.1.1347.42.5.11.1.3";
            // GetNextResponse takes oid by ref, and the loop relies on it replacing oid with the
            // next OID in the walk. The value read once oid has left the subtree is dropped, and
            // the loop then stops.
            while (oid.Contains("1.3.6.1.4.1.1347.42.5.11.1.3"))
            {
                s = SnmpHelper.GetNextResponse(ref oid, _printerDevice).ToString();
                if (oid.Contains("1.3.6.1.4.1.1347.42.5.11.1.3"))
                {
                    // The "¬" goes only between values, so reads of "A" and "B" give "A¬B", and an
                    // empty subtree leaves groupedList as "".
                    if (groupedList != "")
                    {
                        groupedList = groupedList + "¬" + s;
                    }
                    else
                    {
                        groupedList = s;
                    }
                }
            }
            string system = SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.1", _printerDevice).ToString();
            string engine = SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.2", _printerDevice).ToString();
            // For system "S", details "A¬B" and engine "E", this returns "System: S¬Details:
            // A¬B¬Engine: E".
            return "System: " + system + "¬Details: " + groupedList + "¬Engine: " + engine;
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                if (supply.Type == SupplyType.Toner)
                {
                    supply.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.1", _printerDevice).ToString();
                    // Because of the break, only the first toner in SuppliesList receives the part
                    // number.
                    break;
                }
            }
        }
    }
}
