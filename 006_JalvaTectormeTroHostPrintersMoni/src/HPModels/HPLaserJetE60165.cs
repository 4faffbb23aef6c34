/*
 * Fills a shared PrinterDevice with supplies and counters for one HP monochrome model over SNMP;
 * no capability flag is overridden here. Black supplies are recognised by the word for black in
 * several languages and get a part number cut from their description. Maintenance kits are retyped
 * as fuser kits. Counter loading calls the base implementation and HPDefaultModel, and copies the
 * first MonoPrints total into its Mono field. It then adds seven counters read from fixed OIDs,
 * each with Mono equal to Total.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    class HPLaserJetE60165 : HPStatistics
    {
        #region Constructors
        public HPLaserJetE60165(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        #endregion

        /// <summary>
        /// Drops the first two characters of each converted firmware part and joins the parts with
        /// "¬". Any exception returns an empty string.
        /// </summary>
        public override string GetFirmwareVersion()
        {
            try
            {
                return hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.5.0", _printerDevice)).ToString().Remove(0, 2) + "¬" + hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.6.0", _printerDevice)).ToString().Remove(0, 2);
            }
            catch
            {
                return "";
            }
        }



        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (Supply sup in _printerDevice.SuppliesList)
            {
                // Matches the word for black in several languages. This check and the next are
                // separate ifs, so one supply can match both.
                if (sup.Description.ToLower().Contains("noir") || sup.Description.ToLower().Contains("black") || sup.Description.ToLower().Contains("negro") || sup.Description.ToLower().Contains("zwarte") || sup.Description.ToLower().Contains("czarny") || sup.Description.ToLower().Contains("negre") || sup.Description.ToLower().Contains("nero") || sup.Description.ToLower().Contains("dubh") || sup.Description.ToLower().Contains("preto"))
                {
                    sup.PartNumber = GetPartNumberOnSupply(sup.Description);
                }
                // Maintenance-kit phrases in several languages turn the supply into a FuserKit.
                if (sup.Description.ToLower().Contains("kit de manuten") || sup.Description.ToLower().Contains("maintenance kit") || sup.Description.ToLower().Contains("kit de mantenimiento") || sup.Description.ToLower().Contains("onderhoudskit") || sup.Description.ToLower().Contains("zestaw konserwacyjny") || sup.Description.ToLower().Contains("kit de manteniment") || sup.Description.ToLower().Contains("kit di manutenzione") || sup.Description.ToLower().Contains("trealamh cothabhála") || sup.Description.ToLower().Contains("kit de maintenance"))
                {
                    sup.Type = SupplyType.FuserKit;
                }
            }
        }

        public override void LoadCountersList()
        {
            // The base counter loading and HPDefaultModel run before the loop below, so any
            // MonoPrints counter they add exists when the loop looks for it.
            base.LoadCountersList();

            new HPDefaultModel(_printerDevice).LoadCountersList();

            // Walks a copy of the list and stops at the first MonoPrints counter. If there is
            // none, nothing changes.
            foreach (Counter count in _printerDevice.CountersList.ToList())
            {
                if (count.Type.Equals(CounterType.MonoPrints))
                {
                    count.Mono = count.Total;
                    break;
                }
            }
            // Every counter added below copies its Total into Mono, so all counts are recorded as
            // monochrome.
            Counter partsCounter = new Counter(CounterType.partsReplaced);
            partsCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.2.0", _printerDevice);
            partsCounter.Mono = partsCounter.Total;
            Statistic.AddCounter(_printerDevice, partsCounter);

            Counter pagesCounter = new Counter(CounterType.Pages);
            // Pages is read from an OID in a different branch from the other counters in this
            // method.
            pagesCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.1.3.0", _printerDevice);
            pagesCounter.Mono = pagesCounter.Total;
            Statistic.AddCounter(_printerDevice, pagesCounter);

            Counter srcPagesCountr = new Counter(CounterType.ScannedPages);
            srcPagesCountr.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.10.0", _printerDevice);
            srcPagesCountr.Mono = srcPagesCountr.Total;
            Statistic.AddCounter(_printerDevice, srcPagesCountr);

            // Despite the variable name, this counter is stored with type pagesSended.
            Counter copiedPagesCounter = new Counter(CounterType.pagesSended);
            copiedPagesCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.27.0", _printerDevice);
            copiedPagesCounter.Mono = copiedPagesCounter.Total;
            Statistic.AddCounter(_printerDevice, copiedPagesCounter);

            Counter printedPagesCounter = new Counter(CounterType.PrintedPages);
            printedPagesCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.26.0", _printerDevice);
            printedPagesCounter.Mono = printedPagesCounter.Total;
            Statistic.AddCounter(_printerDevice, printedPagesCounter);

            // Duplex pages are the sum of two OIDs. Readings of 1200 and 300 give a Total and Mono
            // of 1500.
            Counter duplexCounter = new Counter(CounterType.dualPages);
            duplexCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.25.0", _printerDevice);
            duplexCounter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.281.0", _printerDevice);
            duplexCounter.Mono = duplexCounter.Total;
            Statistic.AddCounter(_printerDevice, duplexCounter);

            Counter pagesCounter2 = new Counter(CounterType.epcPrintedPages);
            pagesCounter2.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.101.0", _printerDevice);
            pagesCounter2.Mono = pagesCounter2.Total;
            Statistic.AddCounter(_printerDevice, pagesCounter2);
        }

        /// <summary>
        /// Returns the trimmed text after the first uppercase "HP", so "Black Cartridge HP 89A"
        /// gives "89A". A description with no "hp" in any case returns an empty string.
        /// </summary>
        private string GetPartNumberOnSupply(string description)
        {
            if (description.ToLower().Contains("hp"))
            {
                return description.Substring(description.IndexOf("HP") + 2).Trim();
            }
            return string.Empty;
        }
    }
}
