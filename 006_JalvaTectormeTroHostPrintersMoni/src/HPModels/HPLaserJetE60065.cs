/*
 * Fills a shared PrinterDevice with counters, supplies and fixed capability flags for one HP
 * monochrome duplex model over SNMP. Counters come from HPDefaultModel, then six model-specific
 * OID reads, then HPDuplexEngine, all added to the same device. The base class builds the supply
 * list, which is then adjusted. Cartridges get a part number parsed from their description, and
 * maintenance kits named in several languages are retyped as fuser kits.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    public class HPLaserJetE60065 : HPStatistics
    {
        #region Constructors
        public HPLaserJetE60065(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }
        #endregion

        /// <summary>
        /// Here ToString is applied to the SNMP reply before hexToString. Each converted part loses
        /// its first two characters, and the parts are joined with "¬". Any exception returns an
        /// empty string.
        /// </summary>
        public override string GetFirmwareVersion()
        {
            try
            {
                return hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.5.0", _printerDevice).ToString()).Remove(0, 2) + "¬" + hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.6.0", _printerDevice).ToString()).Remove(0, 2);
            }
            catch { return string.Empty; }
        }

        public override void LoadCountersList()
        {
            new HPDefaultModel(_printerDevice).LoadCountersList();

            // These counters set only Total. Color and Mono keep whatever the Counter constructor
            // leaves.
            Counter counterTON = new Counter(CounterType.dualPages)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.25.0", _printerDevice)
            };
            Statistic.AddCounter(_printerDevice, counterTON);

            Counter partsCounter = new Counter(CounterType.partsReplaced)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.2.0", _printerDevice)
            };
            Statistic.AddCounter(_printerDevice, partsCounter);

            Counter pagesCounter = new Counter(CounterType.Pages)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.3.0", _printerDevice)
            };
            Statistic.AddCounter(_printerDevice, pagesCounter);

            Counter srcPagesCountr = new Counter(CounterType.ScannedPages)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.10.0", _printerDevice)
            };
            Statistic.AddCounter(_printerDevice, srcPagesCountr);

            Counter printedPagesCounter = new Counter(CounterType.PrintedPages)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.26.0", _printerDevice)
            };
            Statistic.AddCounter(_printerDevice, printedPagesCounter);

            Counter pagesCounter2 = new Counter(CounterType.epcPrintedPages)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.101.0", _printerDevice)
            };
            Statistic.AddCounter(_printerDevice, pagesCounter2);

            // HPDuplexEngine runs after the model-specific counters, so its counters are added
            // last.
            new HPDuplexEngine(_printerDevice).LoadCountersList();
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            // The two checks run independently for every supply. A cartridge whose description
            // also names a maintenance kit gets both a part number and the new type.
            foreach (Supply sup in _printerDevice.SuppliesList)
            {
                if (sup.Type.Equals(SupplyType.Cartridge))
                {
                    sup.PartNumber = HPStatistics.GetPartNumberFromDescription(sup.Description);
                }

                // Matches lowercased maintenance-kit phrases in several languages. The Portuguese
                // phrase stops at "manuten", so its accented ending never has to match. Any hit
                // sets the type to FuserKit, whatever type the base class assigned.
                if (sup.Description.ToLower().Contains("kit de manuten") || sup.Description.ToLower().Contains("maintenance kit") || sup.Description.ToLower().Contains("kit de mantenimiento") || sup.Description.ToLower().Contains("kit de maintenance") || sup.Description.ToLower().Contains("kit de manteniment") || sup.Description.ToLower().Contains("vedligeholdelsessæt") || sup.Description.ToLower().Contains("vedlikeholdssett") || sup.Description.ToLower().Contains("zestaw konserwacyjny"))
                {
                    sup.Type = SupplyType.FuserKit;
                }
            }
        }

        /// <summary>
        /// The fixed capabilities are mono and duplex, with no copier, scanner or fax.
        /// </summary>
        public override void GetIsColor()
        {
            _printerDevice.IsColor = false;
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = false;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = false;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = false;
        }
    }
}
