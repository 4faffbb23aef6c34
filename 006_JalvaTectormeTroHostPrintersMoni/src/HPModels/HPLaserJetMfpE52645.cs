/*
 * Sets the HP LaserJet MFP E52645 capability flags, firmware version, counters and supply details.
 * Counters are read over SNMP after HPDefaultModel and HPDuplexEngine load theirs. Each supply
 * from the base load gets a part number cut from its description, and some supplies are retyped by
 * their description text.
 */
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    using JalvaTec.tormeTro.Host.Business;
    using JalvaTec.tormeTro.Host.Business.Counters;
    using JalvaTec.tormeTro.Host.Business.Supplies;

    /// <summary>
    /// Modelo de estatísticas do HP LaserJet MFP E52645
    /// </summary>
    public class HPLaserJetMFPE52645 : HPStatistics
    {
        public HPLaserJetMFPE52645(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
        }

        public override string GetFirmwareVersion()
        {
            // Uses the same two-value firmware read as the other HP models, but without a
            // try/catch, so a failed read or conversion propagates to the caller.
            return hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.5.0", this._printerDevice).ToString()).Remove(0, 2) + "¬" + hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.6.0", this._printerDevice).ToString()).Remove(0, 2);
        }

        /// <summary>
        /// Fixed flags: copier, fax, duplex and scanner are on, and colour is off.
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

        public override void GetIsDuplex()
        {
            this._printerDevice.IsDuplex = true;
        }

        public override void GetIsScan()
        {
            this._printerDevice.IsScan = true;
        }
      
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (var supply in this._printerDevice.SuppliesList)
            {
                // Every supply gets a part number here, overwriting whatever PartNumber held.
                supply.PartNumber = GetPartNumber(supply.Description);

                // Descriptions are lowercased before matching, so either phrase marks the supply
                // as a maintenance kit regardless of letter case.
                if (supply.Description.ToLower().Contains("kit aliment"))
                {
                    supply.Type = SupplyType.MaintenanceKit;
                }

                if (supply.Description.ToLower().Contains("limpar cilindros do alim"))
                {
                    supply.Type = SupplyType.MaintenanceKit;
                }
            }
        }

        public override void LoadCountersList()
        {
            HPDefaultModel m = new HPDefaultModel(this._printerDevice);
            m.LoadCountersList();


            new HPDuplexEngine(_printerDevice).LoadCountersList();
            // Five SNMP counters are added after the default and duplex loads. Each Counter's type
            // argument, not its variable name, decides what it is stored as.
            Counter counterBlackCopies = new Counter(CounterType.MedidorTotalCopies);
            counterBlackCopies.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.2.0", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, counterBlackCopies);

            Counter counterBlack5X7 = new Counter(CounterType.Medidor5X7);
            counterBlack5X7.Total = SnmpHelper.GetResponseInt32(" .1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.3.0", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, counterBlack5X7);

            Counter counterBlack = new Counter(CounterType.MedidorTotalPB);
            counterBlack.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.25.0", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, counterBlack);

            Counter counterBlackA4 = new Counter(CounterType.MedidorA4);
            counterBlackA4.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.26.0", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, counterBlackA4);

            Counter counterBlackTotal = new Counter(CounterType.MedidorTotalImpressao);
            counterBlackTotal.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.101.0", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, counterBlackTotal);
        }
      
        /// <summary>
        /// Keeps the text from the first case-sensitive "HP" and drops three characters, the "HP"
        /// and the one after it. Example: in "Cartucho HP X1", HP is found at 9, the method keeps
        /// "HP X1" and returns "X1". A remainder containing "none" in any case gives an empty
        /// string. With no "HP", Substring(-1, ...) throws; a bare "HP" makes Substring(3) throw.
        /// Both are caught and return empty.
        /// </summary>
        private string GetPartNumber(string desc)
        {
            try
            {
                int index = desc.IndexOf("HP");

                desc = desc.Substring(index, (desc.Length - index));

                if (desc.ToLower().Contains("hp"))
                {
                    desc = desc.Substring(3);
                }

                if (desc.ToLower().Contains("none"))
                {
                    return string.Empty;
                }
                else
                {
                    return desc;
                }
            }
            catch
            {
                return string.Empty;
            }
        }
    }
}
