/*
 * Fills a printer device record for one Jalrovik model with fixed capability flags, a firmware
 * string, and supply and counter lists read over SNMP. The constructor stores the device, and
 * every override reads or writes that shared instance. The supply and counter overrides first run
 * the base loaders and then correct what those produced. Colour cartridges get new part numbers,
 * and the base scan and send counters are dropped and re-added from vendor values.
 */
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    using JalvaTec.tormeTro.Host.Business;
    using JalvaTec.tormeTro.Host.Business.Counters;
    using JalvaTec.tormeTro.Host.Business.Managers;
    using JalvaTec.tormeTro.Host.Business.Supplies;
    using System.Linq;

    internal class JalrovikTaskAlfa3552ci : JalrovikStatistics
    {
        /// <summary>
        /// Keeps the device that every override below reads from and writes to.
        /// </summary>
        public JalrovikTaskAlfa3552ci(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// The capability flags are set to true outright, without querying the device.
        /// </summary>
        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsColor()
        {
            _printerDevice.IsColor = true;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }

        /// <summary>
        /// Obtém a versão do firmware
        /// </summary>
        public override string GetFirmwareVersion()
        {
            /*
            1.3.6.1.4.1.1347.42.5.4.1.5.1     Jalrovik-Description
            1.3.6.1.4.1.1347.42.5.4.1.5.2     Jalrovik-Mechanism-Version
            1.3.6.1.4.1.1347.42.5.4.1.5.3     Jalrovik-Panel-Version
            1.3.6.1.4.1.1347.42.5.4.1.5.4     Jalrovik-Browser-Language
            1.3.6.1.4.1.1347.42.5.4.1.5.5     Jalrovik-Copy-Control-Version
            1.3.6.1.4.1.1347.42.5.4.1.5.6     Jalrovik-Internet-Browser-Version
            1.3.6.1.4.1.1347.42.5.4.1.5.7     Jalrovik-Printer-Version
            1.3.6.1.2.1.43.5.1.1.17.1         printer-firmware 
            */

            return SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.1", _printerDevice).ToString() + "¬" +
                   SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.2", _printerDevice).ToString() + "¬" +
                   SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.3", _printerDevice).ToString() + "¬" +
                   SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.4", _printerDevice).ToString() + "¬" +
                   SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.5", _printerDevice).ToString() + "¬" +
                   SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.6", _printerDevice).ToString() + "¬" +
                   SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.5.4.1.5.7", _printerDevice).ToString(); ;
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (Supply s in _printerDevice.SuppliesList.ToList())
            {
                // The colour tests are separate ifs rather than else-ifs, but ColorantValue is
                // lower-cased for each test, so at most one can match. Cartridges with any other
                // colorant keep whatever part number they already had.
                if (s.Type == SupplyType.ContinuousCartridge)
                {
                    // Row indexes of the Printer MIB supplies description column are fixed per
                    // colour: black reads row 4, cyan row 1, magenta row 2 and yellow row 3.
                    if (s.ColorantValue.ToLower() == "black")
                        s.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.4", _printerDevice).ToString();

                    if (s.ColorantValue.ToLower() == "cyan")
                        s.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.1", _printerDevice).ToString();

                    if (s.ColorantValue.ToLower() == "magenta")
                        s.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.2", _printerDevice).ToString();

                    if (s.ColorantValue.ToLower() == "yellow")
                        s.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.3", _printerDevice).ToString();


                }
            }
        }

        public override void LoadCountersList()
        {
            base.LoadCountersList();

            // Iterating a ToList copy lets the loop remove entries from CountersList; removing
            // from the list being enumerated directly would throw InvalidOperationException.
            foreach (Counter c in _printerDevice.CountersList.ToList())
            {
                // The coverage counter stays in the list with Mono and Color zeroed, and its Total
                // is left as it was.
                if (c.Type == CounterType.TotalLargeBlackCoverage)
                {
                    c.Mono = 0;
                    c.Color = 0;
                }

                // The scan and send counters from the base loader are removed here because
                // counters of the same types, read from vendor OIDs, are added below.
                if (c.Type == CounterType.TotalScanned)
                {
                    _printerDevice.CountersList.Remove(c);
                }

                if (c.Type == CounterType.TotalSent)
                {
                    _printerDevice.CountersList.Remove(c);
                }
            }

            // The printed total comes from a vendor OID, and only Total is set on this counter.
            Counter counterTopoPrint = new Counter(CounterType.TotalPrinter);
            counterTopoPrint.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.5.1.1.2.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterTopoPrint);

            Counter counterScannerTotal = new Counter(CounterType.TotalScanned);
            counterScannerTotal.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.3.1.1.3", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterScannerTotal);

            Counter counterFaxTotalSend = new Counter(CounterType.TotalSent);
            counterFaxTotalSend.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterFaxTotalSend);

            // The all-functions total sums the scan OID, the send OID and a third entry of the
            // same table, each queried again rather than reused from the counters above. For
            // example, scans 100, sent 20 and 300 from the third entry give 420.
            Counter counterTodasFunsTotal = new Counter(CounterType.TotalAnyFunction);
            counterTodasFunsTotal.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.3.1.1.3", _printerDevice) +
                                          SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.1", _printerDevice) +
                                          SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.3.1.1.2", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterTodasFunsTotal);
        }
    }
}
