/*
 * Sets the HP LaserJet MFP E62565 flags and adjusts the supplies loaded by the base class. Part
 * numbers come from Printer-MIB supply descriptions, selected by supply index. Counters come
 * entirely from HPFutureSmartDefault.
 */
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    using JalvaTec.tormeTro.Host.Business;
    using JalvaTec.tormeTro.Host.Business.Supplies;

    /// <summary>
    /// Modelo de estatísticas do HP LaserJet MFP E62565
    /// </summary>
    internal class HPLaserJetMFPE62565 : HPStatistics
    {
        public HPLaserJetMFPE62565(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (var supply in this._printerDevice.SuppliesList)
            {
                // Each branch tests Type, and the retyped values Maintenance and MaintenanceKit
                // match no later test, so each supply is changed by at most one branch.
                if (supply.Type == SupplyType.ImageUnit)
                {
                    supply.PartNumber = GetPartNumber(".1.3.6.1.2.1.43.11.1.1.6.1.1");
                }

                if (supply.Type == SupplyType.Fuser)
                {
                    supply.Type = SupplyType.Maintenance;
                }

                if (supply.Type == SupplyType.Trasnferkit)
                {
                    supply.Type = SupplyType.MaintenanceKit;

                    // A transfer kit takes the part number from the index-3 description only when
                    // its own description contains "kit".
                    if (supply.Description.ToLower().Contains("kit"))
                    {
                        supply.PartNumber = GetPartNumber(".1.3.6.1.2.1.43.11.1.1.6.1.3");
                    }
                }

                if (supply.Type == SupplyType.StapleCartridge)
                {
                    // Staple cartridges get MaxCapacity -2, and StatusRemain is read from the
                    // Printer-MIB supply level at index 5.
                    supply.PartNumber = GetPartNumber(".1.3.6.1.2.1.43.11.1.1.6.1.5");
                    supply.MaxCapacity = -2;
                    supply.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.5", this._printerDevice);
                }
            }
        }

        public override void LoadCountersList()
        {
            HPFutureSmartDefault f = new HPFutureSmartDefault(this._printerDevice);

            f.LoadCountersList();
        }

        /// <summary>
        /// Returns the trimmed last space-separated word of the SNMP reply, or the whole trimmed
        /// reply when it has no space.
        /// </summary>
        private string GetPartNumber(string oid)
        {
            var partNumber = SnmpHelper.GetResponse(oid, this._printerDevice).ToString().Split(' ');
            return partNumber[partNumber.Length - 1].Trim();
        }

        /// <summary>
        /// Fixed flags: copier, fax and scanner are on, and colour is off.
        /// </summary>
        public override void GetIsCopier()
        {
            this._printerDevice.IsCopier = true;
        }

        public override void GetIsFax()
        {
            this._printerDevice.IsFax = true;
        }

        public override void GetIsColor()
        {
            this._printerDevice.IsColor = false;
        }

        public override void GetIsScan()
        {
            this._printerDevice.IsScan = true;
        }
    }
}
