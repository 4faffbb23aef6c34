/*
 * Reads one device model's usage counters over SNMP, builds a Counter object for each and records
 * it through Statistic.AddCounter, and tags some supplies with a part number. LoadCountersList
 * first queries fixed OIDs for the job counters (total, copies, prints, scans, fax, lists and
 * pages), summing some values into one field. It then picks one of two paper-size table layouts,
 * depending on whether entry 11 of the size table yields an integer. LoadSuppliesList lets the
 * base class fill the device's supply list and then edits that list in place. Both methods work on
 * the _printerDevice stored by the constructor.
 */
using JalvaTec.Core.Net.Protocols.SNMP;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.FileSystem;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    //TASK ALFA 500CI.
    class JalrovikTaskAlfa500ci : JalrovikStatistics
    {
        /// <summary>
        /// Stores the device in the inherited _printerDevice field, which every SNMP query and
        /// every AddCounter call in this class targets.
        /// </summary>
        public JalrovikTaskAlfa500ci(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }
        /// <summary>
        /// Builds the counters one after another in a single local variable: a fresh Counter is
        /// created for each type, its fields are filled from SNMP, and it is handed to
        /// Statistic.AddCounter before the variable is reassigned. A field that a block does not
        /// set keeps whatever value the Counter constructor gives it.
        /// </summary>
        public override void LoadCountersList()
        {
            Counter counter;
            //Total Counter.
            counter = new Counter(CounterType.TotalPrints);
            // The grand total comes from OIDGeneral, an OID inherited from the base class, and
            // only Total is filled for this counter.
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            // The device is passed along with each counter, so every counter built here is
            // recorded against the same device.
            Statistic.AddCounter(_printerDevice, counter);
            // Copy print counter.
            counter = new Counter(CounterType.Copies);
            // For copies, Total, Mono and Color each come from their own OID, so the reported
            // Total is used as it is rather than computed as Mono plus Color.
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.2", _printerDevice);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.2.1", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.2.2", _printerDevice);
            // Color is the sum of two separate OIDs; for example, 300 from the .2.2 entry and 45
            // from the .2.3 entry give Color = 345.
            counter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.2.3", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);
            //Print Counter.
            counter = new Counter(CounterType.Prints);
            // Prints follow the same pattern as copies but read the .1 entry of each table instead
            // of the .2 entry, including the two summed Color values.
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.1", _printerDevice);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.1.1", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.1.2", _printerDevice);
            counter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.1.3", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);
            //Scan Counter.
            counter = new Counter(CounterType.TotalScans);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.3", _printerDevice);
            // Scans have a single reported value, so Mono mirrors Total and Color is left at its
            // default.
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);
            //Fax Counter.
            counter = new Counter(CounterType.FaxSent);
            // The fax and list counters carry only a Total.
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.3.1.1.2", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);
            //Lists Counter.
            counter = new Counter(CounterType.TotalLists);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.3", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);
            //Total Pages Counter.
            counter = new Counter(CounterType.TotalPagesPrinted);
            // TotalPagesPrinted adds two entries from the same table as the list counter; for
            // example, 1,200 plus 80 gives Total = 1,280.
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.4", _printerDevice);
            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);
            int num = 0;
            // Chooses the paper-size layout. If the value at index 11 of the .6 column parses as
            // an int, the twelve-index layout below is used (A5 through others, with sheet entries
            // at 11 and 12). Otherwise the else branch uses a nine-index layout without A5, A5R or
            // B5R. The same OID index therefore maps to different sizes in each branch; for
            // example, index 3 is A4 here but A3 in the else branch.
            if (int.TryParse(SnmpHelper
                .GetResponse(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.11", _printerDevice)
                .ToString(), out num))
            {
                //Size 1 = A5.
                counter = new Counter(CounterType.A5);
                // Each size row reads three columns of the same table at one index: .6 for Total,
                // .7 for Mono and .8 for Color.
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.1", _printerDevice);
                counter.Mono = counter.Total;
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.1", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.1", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);
                //Size 2 = A5R.
                counter = new Counter(CounterType.A5R);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.2", _printerDevice);
                counter.Mono = counter.Total;
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.2", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.2", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);
                //Size 3 = A4.
                counter = new Counter(CounterType.A4);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.3", _printerDevice);
                counter.Mono = counter.Total;
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.3", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.3", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);
                //Size 4 = A4R.
                counter = new Counter(CounterType.A4R);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.4", _printerDevice);
                counter.Mono = counter.Total;
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.4", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.4", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);
                //Size 5 = A3.
                counter = new Counter(CounterType.A3);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.5", _printerDevice);
                counter.Mono = counter.Total;
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.5", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.5", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);
                //Size 6 = B5.
                counter = new Counter(CounterType.B5);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.6", _printerDevice);
                counter.Mono = counter.Total;
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.6", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.6", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);
                //Size 7 = B5R.
                counter = new Counter(CounterType.B5R);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.7", _printerDevice);
                counter.Mono = counter.Total;
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.7", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.7", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);
                //Size 8 = B4.
                counter = new Counter(CounterType.B4);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.8", _printerDevice);
                counter.Mono = counter.Total;
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.8", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.8", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);
                //Size 9 = 13x19.
                counter = new Counter(CounterType.Thirteen);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.9", _printerDevice);
                counter.Mono = counter.Total;
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.9", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.9", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);
                //Size 10 = Other sizes.
                counter = new Counter(CounterType.Others);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.10", _printerDevice);
                counter.Mono = counter.Total;
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.10", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.10", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);
                //SheetCounter.
                counter = new Counter(CounterType.SheetCounter);
                // The sheet Total adds indexes 11 and 12 of the .6 column; for example, 5,000 plus
                // 700 gives 5,700.
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.11", _printerDevice);
                counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.12", _printerDevice);
                counter.Mono = counter.Total;
                // Mono and Color first take their index 11 values, and the += lines below then add
                // index 12, so these plain assignments must stay ahead of the += lines.
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.11", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.11", _printerDevice);
                counter.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.12", _printerDevice);
                counter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.12", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);
            }
            else
            {
                //Size 1 = A4.
                counter = new Counter(CounterType.A4);
                // In this layout the numbering shifts: index 1 is A4, and the sizes run up to
                // index 7 for other sizes.
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.1", _printerDevice);
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.1", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.1", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);
                //Size 2 = A4R.
                counter = new Counter(CounterType.A4R);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.2", _printerDevice);
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.2", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.2", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);
                //Size 3 = A3.
                counter = new Counter(CounterType.A3);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.3", _printerDevice);
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.3", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.3", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);
                //Size 4 = B5.
                counter = new Counter(CounterType.B5);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.4", _printerDevice);
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.4", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.4", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);
                //Size 5 = B4.
                counter = new Counter(CounterType.B4);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.5", _printerDevice);
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.5", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.5", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);
                //Size 6 = 13x19.
                counter = new Counter(CounterType.Thirteen);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.6", _printerDevice);
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.6", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.6", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);
                //Size 7 = Other sizes.
                counter = new Counter(CounterType.Others);
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.7", _printerDevice);
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.7", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.7", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);
                //SheetCounter.
                counter = new Counter(CounterType.SheetCounter);
                // Here the two sheet entries sit at indexes 8 and 9 and are summed in each of the
                // three columns; for example, 4,000 plus 600 gives Total = 4,600.
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.8", _printerDevice);
                counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.9", _printerDevice);
                // Mono is built from indexes 8 and 9 of the .7 column; for example, 900 plus 100
                // gives 1,000.
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.8", _printerDevice);
                counter.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.9", _printerDevice);
                // Color is summed from the .8 column in the same way, with index 8 assigned before
                // index 9 is added.
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.8", _printerDevice);
                counter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.9", _printerDevice);
                Statistic.AddCounter(_printerDevice, counter);
            }
        }
        /// <summary>
        /// Lets the base class build SuppliesList, then copies Description into PartNumber for each
        /// supply whose description contains tk in any letter case, overwriting any part number
        /// already set.
        /// </summary>
        public override void LoadSuppliesList()
        {
            // This has to run before the loop, because the loop only edits entries that the base
            // call has put into the list.
            base.LoadSuppliesList();
            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                // ToLower makes the match case-insensitive, and Contains accepts tk anywhere in
                // the text, not only at the start.
                if (supply.Description.ToLower().Contains("tk"))
                {
                    supply.PartNumber = supply.Description;
                }
            }
        }
    }
}
