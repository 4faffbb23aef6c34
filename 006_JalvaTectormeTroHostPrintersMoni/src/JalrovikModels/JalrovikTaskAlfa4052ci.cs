/*
 * Describes one device model: the copier, fax, colour, duplex and scan flags are forced on, and
 * firmware and counters are read over SNMP. Supplies and counters start from what
 * JalrovikStatistics loads and are then patched. Toner part numbers are taken from descriptions,
 * and three base counter types are swapped for values read here before per-size print and copy
 * counters are appended. All reads and writes go through the _printerDevice given to the
 * constructor.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    class JalrovikTaskAlfa4052ci : JalrovikStatistics
    {
        public JalrovikTaskAlfa4052ci(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// The flag is fixed for this model rather than queried from the device; this method and
        /// the four after it return nothing and only set their flag to true.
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

        /// <summary>
        /// Reads eight firmware OIDs (suffixes 1 to 5 and 11 to 13) and joins their text with ¬, so
        /// values a through h give a¬b¬c¬d¬e¬f¬g¬h with seven separators.
        /// </summary>
        public override string GetFirmwareVersion()
        {
            try
            {
                return SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.1", _printerDevice).ToString() + "¬" +
                   SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.2", _printerDevice).ToString() + "¬" +
                   SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.3", _printerDevice).ToString() + "¬" +
                   SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.4", _printerDevice).ToString() + "¬" +
                   SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.5", _printerDevice).ToString() + "¬" +
                   SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.11", _printerDevice).ToString() + "¬" +
                   SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.12", _printerDevice).ToString() + "¬" +
                   SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.13", _printerDevice).ToString();
            }
            catch
            {
                // An exception from any of the eight reads discards the values already read and
                // yields an empty string, so callers never get a partly built version.
                return string.Empty;
            }
        }

        public override void LoadSuppliesList()
        {
            // The base loads the supplies first, and the loop below only rewrites entries the base
            // produced.
            base.LoadSuppliesList();

            foreach (Supply supllies in _printerDevice.SuppliesList)
            {
                // Toner entries get their description copied into PartNumber every time, replacing
                // whatever part number the base set; other supply types are left as they are.
                if (supllies.Type == SupplyType.Toner)
                    supllies.PartNumber = supllies.Description;
            }
        }

        public override void LoadCountersList()
        {
            // Base counters are loaded first so the loop can prune them before this model's own
            // values are added.
            base.LoadCountersList();

            // ToList takes a snapshot, so removing from CountersList inside the loop does not
            // change the sequence being enumerated; every PrintMono, ScanMono and ScanColor entry
            // is dropped, duplicates included.
            foreach (Counter counter in _printerDevice.CountersList.ToList())
            {
                if (counter.Type == CounterType.PrintMono)
                {
                    _printerDevice.CountersList.Remove(counter);
                }

                if (counter.Type == CounterType.ScanMono)
                {
                    _printerDevice.CountersList.Remove(counter);
                }

                if (counter.Type == CounterType.ScanColor)
                {
                    _printerDevice.CountersList.Remove(counter);
                }
            }

            // These are replacements for the three removed types, read from this model's own OIDs;
            // PrintMono uses the inherited OIDGeneral.
            Counter counterA = new Counter(CounterType.PrintMono);
            counterA.Total = SnmpHelper.GetResponseInt32(this.OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, counterA);

            Counter counterB = new Counter(CounterType.ScanMono);
            counterB.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.3.1.1.3", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterB);

            Counter counterC = new Counter(CounterType.ScanColor);
            counterC.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterC);

            // ScanTotal adds three reads, and two of them repeat the ScanColor and ScanMono OIDs
            // above. With 120 from the colour OID, 80 from the mono OID and 15 from the .1.1.2
            // OID, the total is 215.
            Counter counterD = new Counter(CounterType.ScanTotal);
            counterD.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.1", _printerDevice);
            counterD.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.3.1.1.3", _printerDevice);
            counterD.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.3.1.1.2", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterD);

            // From here on, each counter is a single read stored as Total: first ScanAll, then
            // print and copy totals split by colour or mono and by A4, A3 or other size.
            Counter counterE = new Counter(CounterType.ScanAll);
            counterE.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.5.1.1.2.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterE);

            // The print OIDs differ only in their last two components. The second-to-last matches
            // the size in the type assigned (1 A4, 2 A3, 3 other), and the last matches colour (1)
            // or mono (2).
            Counter counterF = new Counter(CounterType.PrintColorA4);
            counterF.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.1.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterF);

            Counter counterG = new Counter(CounterType.PrintColorA3);
            counterG.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.2.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterG);

            Counter counterH = new Counter(CounterType.PrintColorOther);
            counterH.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.3.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterH);

            Counter counterI = new Counter(CounterType.PrintMonoA4);
            counterI.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.1.1.2", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterI);

            Counter counterU = new Counter(CounterType.PrintMonoA3);
            counterU.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.2.1.2", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterU);

            Counter counterJ = new Counter(CounterType.PrintMonoOther);
            counterJ.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.4.1.1.3.1.2", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterJ);

            // The copy OIDs follow the same layout, with the size in the component before .1 (10
            // A4, 11 A3, 12 other) and colour 1 or mono 3 at the end.
            Counter counterL = new Counter(CounterType.CopyColorA4);
            counterL.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.10.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterL);

            Counter counterK = new Counter(CounterType.CopyColorA3);
            counterK.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.11.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterK);

            Counter counterM = new Counter(CounterType.CopyColorOther);
            counterM.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.12.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterM);

            Counter counterN = new Counter(CounterType.CopyMonoA4);
            counterN.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.10.1.3", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterN);

            Counter counterO = new Counter(CounterType.CopyMonoA3);
            counterO.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.11.1.3", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterO);

            Counter counterP = new Counter(CounterType.CopyMonoOther);
            counterP.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.12.1.3", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterP);
        }
    }
}
