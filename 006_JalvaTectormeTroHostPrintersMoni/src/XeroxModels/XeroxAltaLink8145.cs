/*
 * Adjusts the supply and counter data that XeroxAltaLinkEngine loads into the PrinterDevice held
 * in the inherited _printerDevice field. LoadSuppliesList lets the engine fill SuppliesList. It
 * then assigns colorants to toners and drums from description keywords. For waste, belt-cleaner
 * and second-bias entries it derives a part number with GetPartNumberFromDescription and blanks
 * the serial number. LoadCountersList lets the engine fill CountersList, drops a Scan counter and
 * appends a duplex counter read over SNMP. In both methods the engine call must come first,
 * because every later step edits what it produced.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System.Linq;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    internal class XeroxAltaLink8145 : XeroxStatistics
    {
        /// <summary>
        /// Stores the device in the inherited field; every other method dereferences that same
        /// object.
        /// </summary>
        public XeroxAltaLink8145(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadSuppliesList()
        {
            // Uses a fresh engine on the same device rather than base.LoadSuppliesList, so the
            // loop below edits whatever the engine leaves in SuppliesList.
            var engine = new XeroxAltaLinkEngine(_printerDevice);
            engine.LoadSuppliesList();

            // ToList copies only references, so the property changes made to each Supply land on
            // the objects in the device's own list.
            foreach (Supply supply in _printerDevice.SuppliesList.ToList())
            {
                // The colour checks are separate ifs on lowercase substrings, so the last matching
                // block wins; a description containing both 'black' and 'yellow' ends up Yellow.
                if (supply.Type == SupplyType.Toner)
                {
                    if (
                        supply.Description.ToLower().Contains("black") ||
                        supply.Description.ToLower().Contains("negro") ||
                        supply.Description.ToLower().Contains("preto") ||
                        supply.Description.ToLower().Contains("czarny") ||
                        supply.Description.ToLower().Contains("sort") ||
                        supply.Description.ToLower().Contains("svart") ||
                        supply.Description.ToLower().Contains("negre") ||
                        supply.Description.ToLower().Contains("nero") |
                        supply.Description.ToLower().Contains("noir")
                        )
                    {
                        supply.ColorantValue = "Black";
                    }

                    if (
                        supply.Description.ToLower().Contains("cyan") ||
                        supply.Description.ToLower().Contains("ciano") ||
                        supply.Description.ToLower().Contains("cyjan") ||
                        supply.Description.ToLower().Contains("cian")
                        )
                    {
                        supply.ColorantValue = "Cyan";
                    }

                    if (
                        supply.Description.ToLower().Contains("magenta")
                        )
                    {
                        supply.ColorantValue = "Magenta";
                    }

                    if (
                       supply.Description.ToLower().Contains("yellow") ||
                       supply.Description.ToLower().Contains("amarillo ") ||
                       supply.Description.ToLower().Contains("amarelo") ||
                       supply.Description.ToLower().Contains("żółty") ||
                       supply.Description.ToLower().Contains("gul") ||
                       supply.Description.ToLower().Contains("groc") ||
                       supply.Description.ToLower().Contains("giallo") ||
                       supply.Description.ToLower().Contains("jaune")
                       )
                    {
                        supply.ColorantValue = "Yellow";
                    }
                }

                // Drum markers r1 to r4 map in order to Black, Cyan, Magenta and Yellow; a drum
                // with no marker keeps the colorant the engine set.
                if (supply.Type == SupplyType.Drum)
                {
                    if (
                        supply.Description.ToLower().Contains("r1")
                        )
                    {
                        supply.ColorantValue = "Black";
                    }

                    if (
                        supply.Description.ToLower().Contains("r2")
                        )
                    {
                        supply.ColorantValue = "Cyan";
                    }

                    if (
                        supply.Description.ToLower().Contains("r3")
                        )
                    {
                        supply.ColorantValue = "Magenta";
                    }

                    if (
                       supply.Description.ToLower().Contains("r4")
                       )
                    {
                        supply.ColorantValue = "Yellow";
                    }
                }
                // This check and the two below ignore Type, so any supply can match; a waste entry
                // keeps its type but gets a parsed part number and an empty serial number.
                if (supply.Description.ToLower().Contains("waste") ||
                    supply.Description.ToLower().Contains("desperdicio") ||
                    supply.Description.ToLower().Contains("desperdício") ||
                    supply.Description.ToLower().Contains("marnotrawstwo") ||
                    supply.Description.ToLower().Contains("spild") ||
                    supply.Description.ToLower().Contains("avfall") ||
                    supply.Description.ToLower().Contains("malbaratament") ||
                    supply.Description.ToLower().Contains("sciupare") ||
                    supply.Description.ToLower().Contains("gaspillage"))
                {
                    supply.PartNumber = GetPartNumberFromDescription(supply.Description);
                    supply.SerialNumber = string.Empty;
                }

                // The retype to BeltCleaner happens after the toner and drum blocks, so it cannot
                // influence this supply's colour.
                if (supply.Description.ToLower().Contains("belt cleaner"))
                {
                    supply.PartNumber = GetPartNumberFromDescription(supply.Description);
                    supply.Type = SupplyType.BeltCleaner;
                    supply.SerialNumber = string.Empty;
                }

                // Runs after the belt-cleaner check, so a description matching both ends with Type
                // Bias.
                if (supply.Description.ToLower().Contains("second bias"))
                {
                    supply.PartNumber = GetPartNumberFromDescription(supply.Description);
                    supply.Type = SupplyType.Bias;
                    supply.SerialNumber = string.Empty;
                }
            }
        }

        public override void LoadCountersList()
        {
            var engine = new XeroxAltaLinkEngine(_printerDevice);
            engine.LoadCountersList();

            // Walks a copy so Remove can change the live CountersList without disturbing the
            // enumeration; the break means only the first Scan counter found is removed.
            foreach (Counter item in _printerDevice.CountersList.ToList())
            {
                if (item.Type == CounterType.Scan)
                {
                    _printerDevice.CountersList.Remove(item);
                    break;
                }
            }

            // The three SNMP responses below become Total, Mono and Color of one
            // DuplexCounters_3Fx counter.
            var duplexCounters = new Counter(CounterType.DuplexCounters_3Fx)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.200", _printerDevice),
                Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.201", _printerDevice),
                Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.202", _printerDevice),
            };

            Statistic.AddCounter(_printerDevice, duplexCounters);
        }

        /// <summary>
        /// Returns the text from the first space-followed-by-'0' to the end, trimmed: for 'Waste
        /// Cartridge 0123' the match is at 15, Remove(0, 15) leaves ' 0123' and Trim gives '0123'.
        /// </summary>
        private string GetPartNumberFromDescription(string description)
        {
            try
            {
                // Without ' 0', IndexOf gives -1 and Remove(0, -1) throws
                // ArgumentOutOfRangeException. The catch turns that, or a null description, into
                // an empty string.
                int start = description.IndexOf(" 0");
                return description.Remove(0, start).Trim();
            }
            catch
            {
                return string.Empty;
            }
        }
    }
}
