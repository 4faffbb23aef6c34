/*
 * Sets the HP LaserJet MFP E62555 capability flags, firmware version, counters and supply details.
 * After HPDefaultModel loads its counters, six more are read over SNMP from an HP enterprise
 * subtree sharing the prefix ending in 38.13. Supplies from the base load get part numbers through
 * GetPartNumberFromDescription and are retyped by their description text.
 */
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    using JalvaTec.tormeTro.Host.Business;
    using JalvaTec.tormeTro.Host.Business.Counters;
    using JalvaTec.tormeTro.Host.Business.Supplies;
    public class HPLaserJetMFPE62555 : HPStatistics
    {
        public HPLaserJetMFPE62555(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
        }

        public override string GetFirmwareVersion()
        {
            try
            {
                // Joins two converted SNMP values with ¬ after dropping the first two characters
                // of each. Any exception returns an empty string.
                return hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.5.0", this._printerDevice)).ToString().Remove(0, 2) + "¬" 
                    + hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.6.0", this._printerDevice)).ToString().Remove(0, 2);
            }
            catch
            {
                return string.Empty;
            }
        }

        public override void LoadCountersList()
        {
            HPDefaultModel m = new HPDefaultModel(this._printerDevice);

            m.LoadCountersList();

            // Each OID differs only in its second-to-last component. The stored type comes from
            // the CounterType argument, so counterBlack9X13 is stored as MedidorA3.
            Counter counterBlackCopies = new Counter(CounterType.MedidorTotalCopies);
            counterBlackCopies.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.13.2.0", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, counterBlackCopies);

            Counter counterBlack5X7 = new Counter(CounterType.Medidor5X7);
            counterBlack5X7.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.13.3.0", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, counterBlack5X7);

            Counter counterBlack9X13 = new Counter(CounterType.MedidorA3);
            counterBlack9X13.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.13.10.0", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, counterBlack9X13);

            Counter counterBlack = new Counter(CounterType.MedidorTotalPB);
            counterBlack.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.13.25.0", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, counterBlack);

            Counter counterBlackA4 = new Counter(CounterType.MedidorA4);
            counterBlackA4.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.13.26.0", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, counterBlackA4);

            Counter counterBlackTotal = new Counter(CounterType.MedidorTotalImpressao);
            counterBlackTotal.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.13.101.0", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, counterBlackTotal);
        }
      
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            // The checks are independent and run in order, so when a description matches several
            // phrases, the last matching one sets the type. Matching ignores letter case because
            // the description is lowercased first.
            foreach (var supply in this._printerDevice.SuppliesList)
            {
                if (supply.Type == SupplyType.ImageUnit)
                {
                    // Only image units and "kit aliment" entries get a part number in this loop.
                    // Other supplies keep whatever PartNumber already held.
                    supply.PartNumber = GetPartNumberFromDescription(supply.Description);
                }

                if (supply.Description.ToLower().Contains("kit aliment"))
                {
                    supply.PartNumber = GetPartNumberFromDescription(supply.Description);
                    supply.Type = SupplyType.MaintenanceKit;
                }

                if (supply.Description.ToLower().Contains("kit de manuten"))
                {
                    supply.Type = SupplyType.Maintenance;
                }

                if (supply.Description.ToLower().Contains("limpar cilindros"))
                {
                    supply.Type = SupplyType.MaintenanceKit;
                }
            }
        }

        public override void GetIsColor()
        {
           // Fixed flags: monochrome, with copier, duplex, scanner and fax all on.
           _printerDevice.IsColor = false;
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = true;
        }
    }
}
