/*
 * Reads an Olivetti-branded Jalrovik device's page counters, supply levels, firmware list and
 * fixed capability flags over SNMP, and hands the results to Statistic. The constructor rewrites
 * the shared PrinterDevice's Model and Manufacturer, and every later method reads and writes that
 * same device through _printerDevice. LoadCountersList makes one SNMP read per value and builds a
 * fresh Counter for each counter type. Which set of per-size counters it emits depends on whether
 * one probe OID parses as an integer. The Get methods set flags without querying the device, while
 * GetFirmwareVersion joins several SNMP strings into one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.Core.Net.Protocols.SNMP;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    using Business = JalvaTec.tormeTro.Host.Business;
    /// <summary>
    /// Counter and supply reader for the Olivetti-branded 284mf, a Jalrovik model read through the
    /// Jalrovik private SNMP tree.
    /// </summary>
    class JalrovikOlivetti284mf : JalrovikStatistics
    {
        /// <summary>
        /// Stores the device that all later SNMP calls target and prefixes its model once per
        /// construction, e.g. a Model of 284mf becomes Olivetti 284mf; Manufacturer is overwritten,
        /// not appended to.
        /// </summary>
        public JalrovikOlivetti284mf(PrinterDevice pd)
        {
            _printerDevice = pd;
            _printerDevice.Model = "Olivetti " + _printerDevice.Model;
            _printerDevice.Manufacturer = "Jalrovik";
        }

        /// <summary>
        /// Builds counters in a fixed order: TotalMade, then the copy and scan totals, then a
        /// per-paper-size block. Each counter is a new object passed to Statistic.AddCounter, so
        /// reassigning c afterwards never alters one already added. Every value comes from its own
        /// SNMP read against _printerDevice, so one call makes many requests to the device.
        /// </summary>
        public override void LoadCountersList()
        {
            Business.Counters.Counter c = new Business.Counters.Counter(Business.Counters.CounterType.TotalMade);
            // Total comes from the base class's OIDGeneral and is the figure that Color is later
            // derived from.
            c.Total = SnmpHelper.GetResponseInt32(this.OIDGeneral, _printerDevice);
            if (_printerDevice.IsColor == false)
                c.Mono = c.Total;
            // The loop below runs only when IsColor is not false, so the order above matters: IsColor has to be
            // known before this method runs for the seeding to take effect.
            else
            for (int n = 1; n <= 9; n++)
            {
                // Adds the nine per-size mono counters (column 7, indexes 1 to 9) to Mono. When
                // IsColor is false, Mono is taken from Total and this sum is not made.
                c.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1." + n.ToString(), _printerDevice);
            }
            // Color is only the part of Total beyond Mono. When Mono meets or exceeds Total, e.g.
            // Total 1000 and Mono 1000, Color is 0 and Mono is kept.
            if (c.Total > c.Mono)
                c.Color = c.Total - c.Mono;
            else
                c.Color = 0;

            Statistic.AddCounter(_printerDevice, c);

            // These copy and scan counters from the Jalrovik copier table set Total and Mono from
            // a single reading through the chained assignment, so the two are equal and Color is
            // not set.
            c = new Business.Counters.Counter(Business.Counters.CounterType.ColorCopies);
            c.Total = c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.2", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Business.Counters.Counter(Business.Counters.CounterType.MonoCopies);
            c.Total = c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.1", _printerDevice); 
            Statistic.AddCounter(_printerDevice, c);

            c = new Business.Counters.Counter(Business.Counters.CounterType.TotalScannedA4);
            c.Mono = c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.4", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            // From here the copy and scan counters set only Total; Mono and Color are left as the
            // Counter constructor leaves them.
            c = new Business.Counters.Counter(Business.Counters.CounterType.TotalCopiesA4);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.3.1.1.2", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);
            c = new Business.Counters.Counter(Business.Counters.CounterType.TotalScannedDuplex);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Business.Counters.Counter(Business.Counters.CounterType.TotalCopiesA3);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.3.1.1.4", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);
            // The branch depends only on whether the text of the response at column 6, index 11
            // parses as an integer. If it does, indexes 1 to 12 are read with the A4 and A3
            // counters first. Otherwise a nine-index layout is read that starts at CLT and yields
            // no A4, A3 or colour CLT counter.
            int cardDetected = 0;
            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.11", _printerDevice).ToString(), out cardDetected))
            {
                c = new Business.Counters.Counter(Business.Counters.CounterType.TotalMonoA4);
                // For each size index k in this branch, Total is column 6 at index k, and Mono and
                // Color end up as columns 7 and 8 at the same index; for example, index 4 feeds
                // TotalMonoLetter from 6.1.4, 7.1.4 and 8.1.4.
                c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.1", _printerDevice);
                c.Mono = c.Total;
                c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.1", _printerDevice);
                c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.1", _printerDevice);
                Statistic.AddCounter(_printerDevice, c);

                c = new Business.Counters.Counter(Business.Counters.CounterType.TotalColorA3);
                c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.2", _printerDevice);
                c.Mono = c.Total;
                c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.2", _printerDevice);
                c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.2", _printerDevice);
                Statistic.AddCounter(_printerDevice, c);

                c = new Business.Counters.Counter(Business.Counters.CounterType.TotalMonoCLT);
                // Index 3 is the one size in this branch read only from column 6, so its Mono
                // mirrors Total and Color is not set.
                c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.3", _printerDevice);
                c.Mono = c.Total;
                Statistic.AddCounter(_printerDevice, c);

                c = new Business.Counters.Counter(Business.Counters.CounterType.TotalMonoLetter);
                c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.4", _printerDevice);
                c.Mono = c.Total;
                c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.4", _printerDevice);
                c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.4", _printerDevice);
                Statistic.AddCounter(_printerDevice, c);

                c = new Business.Counters.Counter(Business.Counters.CounterType.TotalColorLetter);
                c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.5", _printerDevice);
                c.Mono = c.Total;
                c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.5", _printerDevice);
                c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.5", _printerDevice);
                Statistic.AddCounter(_printerDevice, c);

                c = new Business.Counters.Counter(Business.Counters.CounterType.TotalMonoCLE);
                c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.6", _printerDevice);
                c.Mono = c.Total;
                c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.6", _printerDevice);
                c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.6", _printerDevice);
                Statistic.AddCounter(_printerDevice, c);

                c = new Business.Counters.Counter(Business.Counters.CounterType.TotalColorCLT);
                c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.7", _printerDevice);
                c.Mono = c.Total;
                c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.7", _printerDevice);
                c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.7", _printerDevice);
                Statistic.AddCounter(_printerDevice, c);

                c = new Business.Counters.Counter(Business.Counters.CounterType.TotalMonoLedger);
                c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.8", _printerDevice);
                c.Mono = c.Total;
                c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.8", _printerDevice);
                c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.8", _printerDevice);
                Statistic.AddCounter(_printerDevice, c);

                c = new Business.Counters.Counter(Business.Counters.CounterType.TotalColorLedger);
                c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.9", _printerDevice);
                c.Mono = c.Total;
                c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.9", _printerDevice);
                c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.9", _printerDevice);
                Statistic.AddCounter(_printerDevice, c);

                c = new Business.Counters.Counter(Business.Counters.CounterType.TotalColorCLE);
                c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.10", _printerDevice);
                c.Mono = c.Total;
                c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.10", _printerDevice);
                c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.10", _printerDevice);
                Statistic.AddCounter(_printerDevice, c);

                c = new Business.Counters.Counter(Business.Counters.CounterType.TotalMonoPostcard);
                // Postcard merges indexes 11 and 12 in all three columns, e.g. column 6 values 30
                // and 12 give a Total of 42; Mono and Color are each summed the same way after
                // their index 11 reading is stored.
                c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.11", _printerDevice) +
                    SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.12", _printerDevice);
                c.Mono = c.Total;
                c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.11", _printerDevice);
                c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.11", _printerDevice);
                c.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.12", _printerDevice);
                c.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.12", _printerDevice);
                Statistic.AddCounter(_printerDevice, c);

            }
            else
            {

                // Without the integer response the size indexes shift: index 1 is CLT, and indexes
                // 2 to 7 feed MonoLetter, ColorLetter, MonoCLE, MonoLedger, ColorLedger and
                // ColorCLE in turn, each reading columns 6, 7 and 8 at its own index.
                c = new Business.Counters.Counter(Business.Counters.CounterType.TotalMonoCLT);
                c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.1", _printerDevice);
                c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.1", _printerDevice);
                c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.1", _printerDevice);
                Statistic.AddCounter(_printerDevice, c);

                c = new Business.Counters.Counter(Business.Counters.CounterType.TotalMonoLetter);
                c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.2", _printerDevice);
                c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.2", _printerDevice);
                c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.2", _printerDevice);
                Statistic.AddCounter(_printerDevice, c);

                c = new Business.Counters.Counter(Business.Counters.CounterType.TotalColorLetter);
                c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.3", _printerDevice);
                c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.3", _printerDevice);
                c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.3", _printerDevice);
                Statistic.AddCounter(_printerDevice, c);

                c = new Business.Counters.Counter(Business.Counters.CounterType.TotalMonoCLE);
                c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.4", _printerDevice);
                c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.4", _printerDevice);
                c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.4", _printerDevice);
                Statistic.AddCounter(_printerDevice, c);

                c = new Business.Counters.Counter(Business.Counters.CounterType.TotalMonoLedger);
                c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.5", _printerDevice);
                c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.5", _printerDevice);
                c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.5", _printerDevice);
                Statistic.AddCounter(_printerDevice, c);

                c = new Business.Counters.Counter(Business.Counters.CounterType.TotalColorLedger);
                c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.6", _printerDevice);
                c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.6", _printerDevice);
                c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.6", _printerDevice);
                Statistic.AddCounter(_printerDevice, c);

                c = new Business.Counters.Counter(Business.Counters.CounterType.TotalColorCLE);
                c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.7", _printerDevice);
                c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.7", _printerDevice);
                c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.7", _printerDevice);
                Statistic.AddCounter(_printerDevice, c);

                c = new Business.Counters.Counter(Business.Counters.CounterType.TotalMonoPostcard);
                // Postcard here sums indexes 8 and 9 in each column, e.g. a 6.1.8 reading of 20
                // plus a 6.1.9 reading of 5 gives a Total of 25, with Mono and Color built the
                // same way from columns 7 and 8.
                c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.8", _printerDevice) +
                    SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.9", _printerDevice);
                c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.8", _printerDevice) +
                    SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.9", _printerDevice);
                c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.8", _printerDevice) +
                    SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.9", _printerDevice);
                Statistic.AddCounter(_printerDevice, c);
            }
        }


        /// <summary>
        /// Adds two supplies from rows 1 and 2 of the standard Printer MIB marker-supplies table,
        /// reading column 6 as description, 7 as unit, 8 as maximum capacity and 9 as level. Level
        /// and StatusRemain receive the same reading for each supply.
        /// </summary>
        public override void LoadSuppliesList()
        {

            Business.Supplies.Supply s = new Business.Supplies.Supply(Business.Supplies.SupplyType.Toner);
            string oidValue = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.1", _printerDevice).ToString();
            // An empty description, or one whose text contains octetstring in any letter case, is
            // replaced by the fixed label Toner; any other text is kept as the device sent it.
            if (string.IsNullOrEmpty(oidValue) || oidValue.ToLower().Contains("octetstring"))
                s.Description = "Toner";
            else
                s.Description = oidValue;

            s.Unit = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.7.1.1", _printerDevice);
            s.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.1", _printerDevice);
            s.Level = s.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.1", _printerDevice);
            // The colourant is fixed rather than read, matching GetIsColor reporting a mono
            // device.
            s.ColorantValue = "Black";
            Statistic.AddSupply(_printerDevice, s);

            Business.Supplies.Supply ds = new Business.Supplies.Supply(Business.Supplies.SupplyType.StapleCartridge);
            // Unlike the toner row, the staple description has no fallback and is stored exactly
            // as its text form reads.
            ds.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.2", _printerDevice).ToString();
            ds.Unit = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.7.1.2", _printerDevice);
            ds.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.2", _printerDevice);
            ds.Level = ds.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.2", _printerDevice);
            Statistic.AddSupply(_printerDevice, ds);

        }

        /// <summary>
        /// The capability flags below are fixed for this model and send no SNMP request.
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
            // If this runs before LoadCountersList, TotalMade takes Mono straight from Total
            // instead of summing the per-size mono readings.
            _printerDevice.IsColor = false;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = false;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = false;
        }
        /// <summary>
        /// Reads six firmware entries at indexes 1 to 6 and joins them with the ¬ character, e.g.
        /// entries a through f give a¬b¬c¬d¬e¬f. Empty entries still add a separator, and the final
        /// Remove drops the one trailing ¬, which is always present because the loop runs six
        /// times.
        /// </summary>
        public override string GetFirmwareVersion()
        {
            string baseOID = ".1.3.6.1.4.1.1347.42.5.4.1.5.";
            string versoes = "";
            for (int n = 1; n <= 6; n++)
            {
                versoes += SnmpHelper.GetResponse(baseOID + n.ToString(), _printerDevice).ToString() + "¬";
            }
            versoes = versoes.Remove(versoes.Length - 1, 1);
            return versoes;

        }
    }
}
